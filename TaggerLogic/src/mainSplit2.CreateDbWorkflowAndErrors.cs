/*
 * Joins an earlier createDbResult to the rest of the database set-up as a chain of F# async steps.
 * The chain stops early on any error case. On CdeOk it runs the script pieces and then the
 * creation step. ErrorHandlerFunc awaits Tabbles_decl.disp() and then hands the result to
 * HandleCreateDbError. On CdeOk, HandleCreateDbError awaits Tabbles_decl.disp() again and moves to
 * InitializeProgressStep, which sets the progress bar, awaits Tabbles_decl.bg() and starts
 * CreateDatabaseWorkflow2. Each Bind* class only joins one computation to the next step inside the
 * caller's activation context, and the same ten settings are forwarded unchanged from closure to
 * closure.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit2 {
  /// <summary>
  /// A binder that ignores its unit argument and returns the computation it was built with, so a
  /// fixed async can follow a unit computation in Bind. Every call returns the same object. Because
  /// createDb is built with Delay, CreateDbAsync's body runs when that computation is started, not
  /// when this object is made.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsyncFunc3 : FSharpFunc<Unit, FSharpAsync<createDbResult>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<createDbResult> computation2;
    
    [DebuggerNonUserCode]
    internal ConstantAsyncFunc3(FSharpAsync<createDbResult> computation2) {
      this.computation2 = computation2;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// The activation body for the workflow's two halves. Bind runs computation1 under ctxt and, once
  /// it completes, calls part2 with unit and continues with the async it returns in the same
  /// context. This means createDb starts only after every script piece has finished. If
  /// computation1 throws, the exception goes to ctxt and part2 is never called.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncActivation2 : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<createDbResult>> part2;
    
    [DebuggerNonUserCode]
    internal BindAsyncActivation2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<createDbResult>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.Bind<createDbResult, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// A closure that, when invoked, builds the two-stage computation: all script pieces first, then
  /// the database-creation step. Of these settings, CreateDbAsync receives only createDbWhere,
  /// justFillDbNotCreate, dbnameChosen and conNoDbTimeoutBreve, while ScriptPieceRunner receives
  /// all of them.
  /// </summary>
  [Serializable]
  internal sealed class CreateDatabaseWorkflow2 : FSharpFunc<Unit, FSharpAsync<createDbResult>> {
    public createDbWhere createDbWhere;
    
    public bool justFillDbNotCreate;
    
    public string dbnameChosen;
    
    public bool createLoginWithRestrictedPermissions;
    
    public string[] pieces;
    
    public ProgressBar ProgressIndicator;
    
    public SqlConnection conNoDbTimeoutLungo;
    
    public SqlConnection conNoDbTimeoutBreve;
    
    /// <summary>
    /// The optional connections may be None. This class forwards them without looking at them.
    /// </summary>
    public FSharpOption<SqlConnection> mConConDbTimeoutLungo;
    
    public FSharpOption<SqlConnection> mConConDbTimeoutBreve;
    
    [DebuggerNonUserCode]
    internal CreateDatabaseWorkflow2(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, bool createLoginWithRestrictedPermissions, string[] pieces, ProgressBar pb, SqlConnection conNoDbTimeoutLungo, SqlConnection conNoDbTimeoutBreve, FSharpOption<SqlConnection> mConConDbTimeoutLungo, FSharpOption<SqlConnection> mConConDbTimeoutBreve) {
      this.createDbWhere = createDbWhere;
      this.justFillDbNotCreate = justFillDbNotCreate;
      this.dbnameChosen = dbnameChosen;
      this.createLoginWithRestrictedPermissions = createLoginWithRestrictedPermissions;
      this.pieces = pieces;
      this.ProgressIndicator = pb;
      this.conNoDbTimeoutLungo = conNoDbTimeoutLungo;
      this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
      this.mConConDbTimeoutLungo = mConConDbTimeoutLungo;
      this.mConConDbTimeoutBreve = mConConDbTimeoutBreve;
    }
    
    /// <summary>
    /// Each call allocates a fresh result cell and stop counter, so invoking this closure twice
    /// gives two runs that share no mutable state.
    /// </summary>
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar) {
      // One ref cell, starting at CdeOk, is handed to both ScriptPieceRunner and CreateDbAsync.
      // Since both hold the same object, a value the piece runner stores there is visible to
      // CreateDbAsync.
      FSharpRef<createDbResult> firstPartResult;
      try {
        firstPartResult = new FSharpRef<createDbResult>(createDbResult.CdeOk);
      } catch (SqlException ex) when (ex.Number == 18452) {
        firstPartResult = new FSharpRef<createDbResult>(createDbResult.CdeNoPermissionWindowsAuth);
      }
      
      // An int ref starting at 0, given only to ScriptPieceRunner, so it is shared by every
      // iteration over pieces within this one run.
      FSharpRef<int> stopFlag = new FSharpRef<int>(0);
      // For over the array runs the runner for each piece in array order and waits for each async
      // to finish before starting the next. For pieces {a, b, c} it handles a, then b, then c. An
      // empty array completes at once, and the chain still goes on to createDb.
      FSharpAsync<Unit> runPieces = ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>(((IEnumerable<string>) pieces), new ScriptPieceRunner(this.createDbWhere, justFillDbNotCreate, dbnameChosen, createLoginWithRestrictedPermissions, ProgressIndicator, conNoDbTimeoutLungo, conNoDbTimeoutBreve, mConConDbTimeoutLungo, mConConDbTimeoutBreve, firstPartResult, stopFlag));
      // Delay defers calling CreateDbAsync until the bind starts createDb, which is after the last
      // piece. Without it, any work done while building that computation would happen now, before
      // any piece runs.
      FSharpAsync<createDbResult> createDb = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<createDbResult>(new CreateDbAsync(this.createDbWhere, justFillDbNotCreate, dbnameChosen, conNoDbTimeoutBreve, firstPartResult));
      FSharpFunc<Unit, FSharpAsync<createDbResult>> part2 = new ConstantAsyncFunc3(createDb);
      // MakeAsync only wraps the activation. Nothing runs until the returned async is started by
      // the caller's bind.
      return AsyncPrimitives.MakeAsync<createDbResult>(new BindAsyncActivation2(runPieces, part2));
    }
  }

  /// <summary>
  /// Joins the Tabbles_decl.bg() computation to CreateDatabaseWorkflow2. The binder is called with
  /// unit after the computation completes, in the same activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncStep7 : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<createDbResult>> binder;
    
    [DebuggerNonUserCode]
    internal BindAsyncStep7(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<createDbResult>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.Bind<createDbResult, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Sets the progress bar, awaits Tabbles_decl.bg(), and only then starts CreateDatabaseWorkflow2.
  /// </summary>
  [Serializable]
  internal sealed class InitializeProgressStep : FSharpFunc<Unit, FSharpAsync<createDbResult>> {
    /// <summary>
    /// These are the settings forwarded from ErrorHandlerFunc through HandleCreateDbError. The
    /// ProgressBar is the only one this step uses itself.
    /// </summary>
    public createDbWhere createDbWhere;
    
    public bool justFillDbNotCreate;
    
    public string dbnameChosen;
    
    public bool createLoginWithRestrictedPermissions;
    
    public string[] pieces;
    
    public ProgressBar ProgressIndicator;
    
    public SqlConnection conNoDbTimeoutLungo;
    
    public SqlConnection conNoDbTimeoutBreve;
    
    public FSharpOption<SqlConnection> mConConDbTimeoutLungo;
    
    public FSharpOption<SqlConnection> mConConDbTimeoutBreve;
    
    [DebuggerNonUserCode]
    internal InitializeProgressStep(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, bool createLoginWithRestrictedPermissions, string[] pieces, ProgressBar pb, SqlConnection conNoDbTimeoutLungo, SqlConnection conNoDbTimeoutBreve, FSharpOption<SqlConnection> mConConDbTimeoutLungo, FSharpOption<SqlConnection> mConConDbTimeoutBreve) {
      this.createDbWhere = createDbWhere;
      this.justFillDbNotCreate = justFillDbNotCreate;
      this.dbnameChosen = dbnameChosen;
      this.createLoginWithRestrictedPermissions = createLoginWithRestrictedPermissions;
      this.pieces = pieces;
      this.ProgressIndicator = pb;
      this.conNoDbTimeoutLungo = conNoDbTimeoutLungo;
      this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
      this.mConConDbTimeoutLungo = mConConDbTimeoutLungo;
      this.mConConDbTimeoutBreve = mConConDbTimeoutBreve;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar) {
      // This setter runs after Tabbles_decl.disp() and before Tabbles_decl.bg(). WPF throws when a control is
      // used from a thread other than the one that created it, so moving this line past the
      // Background bind would touch the bar from whatever thread that step resumes on.
      ProgressIndicator.Value = 1;
      // Everything in CreateDatabaseWorkflow2, including the script pieces, starts only after
      // Tabbles_decl.bg() completes.
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      // The workflow object is only constructed here. Its Invoke, which allocates the shared cells
      // and builds the piece loop, runs after bg completes.
      FSharpFunc<Unit, FSharpAsync<createDbResult>> next = new CreateDatabaseWorkflow2(this.createDbWhere, justFillDbNotCreate, dbnameChosen, createLoginWithRestrictedPermissions, pieces, ProgressIndicator, conNoDbTimeoutLungo, conNoDbTimeoutBreve, mConConDbTimeoutLungo, mConConDbTimeoutBreve);
      return AsyncPrimitives.MakeAsync<createDbResult>(new BindAsyncStep7(background, next));
    }
  }

  /// <summary>
  /// Runs the Tabbles_decl.disp() computation, then the progress-initialisation step, within the same
  /// activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindDisposeThenInit : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<createDbResult>> binder;
    
    [DebuggerNonUserCode]
    internal BindDisposeThenInit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<createDbResult>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.Bind<createDbResult, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Branches on the case of the earlier result. CdeOk continues to the progress and workflow
  /// steps. Every other case ends the chain with an async that yields that same case, without
  /// running disp, bg, any piece or the creation step.
  /// </summary>
  [Serializable]
  internal sealed class HandleCreateDbError : FSharpFunc<Unit, FSharpAsync<createDbResult>> {
    public createDbWhere createDbWhere;
    
    public bool justFillDbNotCreate;
    
    public string dbnameChosen;
    
    public bool createLoginWithRestrictedPermissions;
    
    public string[] pieces;
    
    public ProgressBar ProgressIndicator;
    
    public SqlConnection conNoDbTimeoutLungo;
    
    public SqlConnection conNoDbTimeoutBreve;
    
    public FSharpOption<SqlConnection> mConConDbTimeoutLungo;
    
    public FSharpOption<SqlConnection> mConConDbTimeoutBreve;
    
    /// <summary>
    /// The result passed to ErrorHandlerFunc. It is read once, in Invoke, to pick the branch.
    /// </summary>
    public createDbResult errCreateDbPart1;
    
    [DebuggerNonUserCode]
    internal HandleCreateDbError(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, bool createLoginWithRestrictedPermissions, string[] pieces, ProgressBar pb, SqlConnection conNoDbTimeoutLungo, SqlConnection conNoDbTimeoutBreve, FSharpOption<SqlConnection> mConConDbTimeoutLungo, FSharpOption<SqlConnection> mConConDbTimeoutBreve, createDbResult errCreateDbPart1) {
      this.createDbWhere = createDbWhere;
      this.justFillDbNotCreate = justFillDbNotCreate;
      this.dbnameChosen = dbnameChosen;
      this.createLoginWithRestrictedPermissions = createLoginWithRestrictedPermissions;
      this.pieces = pieces;
      this.ProgressIndicator = pb;
      this.conNoDbTimeoutLungo = conNoDbTimeoutLungo;
      this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
      this.mConConDbTimeoutLungo = mConConDbTimeoutLungo;
      this.mConConDbTimeoutBreve = mConConDbTimeoutBreve;
      this.errCreateDbPart1 = errCreateDbPart1;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar) {
      createDbResult result;
      switch (errCreateDbPart1.Tag) {
        case createDbResult.Tags.CdeOk:
        {
          // On CdeOk, Tabbles_decl.disp() is awaited a second time, after the await in
          // ErrorHandlerFunc, and the progress bar is set only once this one completes.
          FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
          FSharpFunc<Unit, FSharpAsync<createDbResult>> next = new InitializeProgressStep(this.createDbWhere, justFillDbNotCreate, dbnameChosen, createLoginWithRestrictedPermissions, pieces, ProgressIndicator, conNoDbTimeoutLungo, conNoDbTimeoutBreve, mConConDbTimeoutLungo, mConConDbTimeoutBreve);
          return AsyncPrimitives.MakeAsync<createDbResult>(new BindDisposeThenInit(dispatch, next));
        }
        
        // Cases without a payload return a fresh value of the same case, so the caller sees
        // exactly the case that came in.
        case createDbResult.Tags.CdeOverFlowExceptionOpeningConnectionLocalDB:
          result = createDbResult.CdeOverFlowExceptionOpeningConnectionLocalDB;
          return AsyncPrimitives.MakeAsync<createDbResult>(new SucceedWithResultF(result));
        case createDbResult.Tags.CdeConnectionStringIsWrong:
          result = createDbResult.CdeConnectionStringIsWrong;
          return AsyncPrimitives.MakeAsync<createDbResult>(new SucceedWithResultG(result));
        case createDbResult.Tags.CdeDbIsAlreadyInitializedNotEmpty:
          result = createDbResult.CdeDbIsAlreadyInitializedNotEmpty;
          return AsyncPrimitives.MakeAsync<createDbResult>(new SucceedWithResultH(result));
        case createDbResult.Tags.CdeLoginAlreadyExists:
        {
          // Payload cases copy the item into a new value of the same case. For example,
          // CdeLoginAlreadyExists(x) comes back as CdeLoginAlreadyExists(x) with the same string.
          createDbResult.CdeLoginAlreadyExists loginExists = ((createDbResult.CdeLoginAlreadyExists) errCreateDbPart1);
          string item = loginExists.item;
          result = createDbResult.NewCdeLoginAlreadyExists(item);
          return AsyncPrimitives.MakeAsync<createDbResult>(new SucceedWithResultI(result));
        }
        case createDbResult.Tags.CdeDatabaseWithThisNameAlreadyExists:
        {
          createDbResult.CdeDatabaseWithThisNameAlreadyExists dbExists = ((createDbResult.CdeDatabaseWithThisNameAlreadyExists) errCreateDbPart1);
          string item = dbExists.item;
          result = createDbResult.NewCdeDatabaseWithThisNameAlreadyExists(item);
          return AsyncPrimitives.MakeAsync<createDbResult>(new CreateDbResultReturnOne(result));
        }
        case createDbResult.Tags.CdeMdfAlreadyExists:
        {
          createDbResult.CdeMdfAlreadyExists mdfExists = ((createDbResult.CdeMdfAlreadyExists) errCreateDbPart1);
          string item = mdfExists.item;
          result = createDbResult.NewCdeMdfAlreadyExists(item);
          return AsyncPrimitives.MakeAsync<createDbResult>(new CreateDbResultReturnTwo(result));
        }
        case createDbResult.Tags.CdeNoPermissionWindowsAuth:
          result = createDbResult.CdeNoPermissionWindowsAuth;
          return AsyncPrimitives.MakeAsync<createDbResult>(new CreateDbResultReturnThree(result));
        case createDbResult.Tags.CdeSqlErrorGeneric:
        {
          // The SqlException reference itself is reused, not copied, so its Number and message
          // stay available to whoever receives the result.
          createDbResult.CdeSqlErrorGeneric sqlError = ((createDbResult.CdeSqlErrorGeneric) errCreateDbPart1);
          SqlException exception = sqlError.item;
          result = createDbResult.NewCdeSqlErrorGeneric(exception);
          return AsyncPrimitives.MakeAsync<createDbResult>(new CreateDbResultReturnFour(result));
        }
        
        // This case and any tag not matched above both yield
        // CdeWindowsAuthNotSupportedOnThisServer, so a case without its own branch comes back as
        // this value rather than as itself.
        case createDbResult.Tags.CdeWindowsAuthNotSupportedOnThisServer:
        default:
          result = createDbResult.CdeWindowsAuthNotSupportedOnThisServer;
          return AsyncPrimitives.MakeAsync<createDbResult>(new SucceedWithResultE(result));
      }
    }
  }

  /// <summary>
  /// Runs the Tabbles_decl.disp() computation, then HandleCreateDbError, within the same activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindDisposeThenHandleError : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<createDbResult>> binder;
    
    [DebuggerNonUserCode]
    internal BindDisposeThenHandleError(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<createDbResult>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.Bind<createDbResult, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Entry step for an earlier createDbResult. It awaits Tabbles_decl.disp() before HandleCreateDbError
  /// looks at the result, so the CdeOk path sets the progress bar only after that await.
  /// </summary>
  [Serializable]
  internal sealed class ErrorHandlerFunc : FSharpFunc<createDbResult, FSharpAsync<createDbResult>> {
    /// <summary>
    /// These are the same ten settings HandleCreateDbError holds. The earlier result is not stored
    /// here because it arrives as the Invoke argument.
    /// </summary>
    public createDbWhere createDbWhere;
    
    public bool justFillDbNotCreate;
    
    public string dbnameChosen;
    
    public bool createLoginWithRestrictedPermissions;
    
    public string[] pieces;
    
    public ProgressBar ProgressIndicator;
    
    public SqlConnection conNoDbTimeoutLungo;
    
    public SqlConnection conNoDbTimeoutBreve;
    
    public FSharpOption<SqlConnection> mConConDbTimeoutLungo;
    
    public FSharpOption<SqlConnection> mConConDbTimeoutBreve;
    
    [DebuggerNonUserCode]
    internal ErrorHandlerFunc(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, bool createLoginWithRestrictedPermissions, string[] pieces, ProgressBar pb, SqlConnection conNoDbTimeoutLungo, SqlConnection conNoDbTimeoutBreve, FSharpOption<SqlConnection> mConConDbTimeoutLungo, FSharpOption<SqlConnection> mConConDbTimeoutBreve) {
      this.createDbWhere = createDbWhere;
      this.justFillDbNotCreate = justFillDbNotCreate;
      this.dbnameChosen = dbnameChosen;
      this.createLoginWithRestrictedPermissions = createLoginWithRestrictedPermissions;
      this.pieces = pieces;
      this.ProgressIndicator = pb;
      this.conNoDbTimeoutLungo = conNoDbTimeoutLungo;
      this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
      this.mConConDbTimeoutLungo = mConConDbTimeoutLungo;
      this.mConConDbTimeoutBreve = mConConDbTimeoutBreve;
    }
    
    public override FSharpAsync<createDbResult> Invoke(createDbResult errCreateDbPart1) {
      // Tabbles_decl.disp() is awaited on every path, including the error paths that return at once.
      FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
      // errCreateDbPart1 is captured now but examined only after disp completes, inside
      // HandleCreateDbError.Invoke.
      FSharpFunc<Unit, FSharpAsync<createDbResult>> next = new HandleCreateDbError(this.createDbWhere, justFillDbNotCreate, dbnameChosen, createLoginWithRestrictedPermissions, pieces, ProgressIndicator, conNoDbTimeoutLungo, conNoDbTimeoutBreve, mConConDbTimeoutLungo, mConConDbTimeoutBreve, errCreateDbPart1);
      return AsyncPrimitives.MakeAsync<createDbResult>(new BindDisposeThenHandleError(dispatch, next));
    }
  }

  /// <summary>
  /// An activation body that runs a computation yielding a createDbResult and passes that value to
  /// binder, continuing in the same context. ErrorHandlerFunc has exactly the binder type expected
  /// here. If the computation throws, the binder is not called and the exception goes to ctxt.
  /// </summary>
  [Serializable]
  internal sealed class BindCreateDbResult2 : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<createDbResult> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<createDbResult, FSharpAsync<createDbResult>> binder;
    
    [DebuggerNonUserCode]
    internal BindCreateDbResult2(FSharpAsync<createDbResult> computation, FSharpFunc<createDbResult, FSharpAsync<createDbResult>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.Bind<createDbResult, createDbResult>(ctxt, computation, binder);
    }
  }
}
