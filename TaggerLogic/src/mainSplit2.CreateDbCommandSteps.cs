/*
 * Builds, as chains of F# async closures, the step that creates a database from a SQL script, or
 * skips creation when only filling is requested. CreateOrFillDbAsync is the entry point: it either
 * completes at once with CdeOk or defers ExecuteCreateDbScript under a catch-all handler.
 * ExecuteCreateDbScript opens the connection, fills in the script template and builds a SqlCommand
 * that an outer try-finally disposes whatever the outcome. Inside that, Misc0.tryFinallyDisp wraps
 * a step that first awaits Tabbles_decl.bg() and then runs the command under
 * DbNameExceptionHandler. The small Success-only closures each finish an activation with a value
 * fixed when they are constructed.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.Operators;
using static TaggerLibCSharp.ResourcesNotToLocalize;

public static partial class mainSplit2 {
  /// <summary>
  /// Runs the command's async under an F# try-with whose handler is a DbNameExceptionHandler built
  /// with the chosen name, so a failure of the command itself is handled there first, inside the
  /// outer catch-all.
  /// </summary>
  internal sealed class TryWithCreateDb : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    public string dbnameChosen;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<createDbResult> computation;
    
    [DebuggerNonUserCode]
    internal TryWithCreateDb(string dbnameChosen, FSharpAsync<createDbResult> computation) {
      this.dbnameChosen = dbnameChosen;
      this.computation = computation;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.TryWith<createDbResult>(ctxt, computation, new DbNameExceptionHandler(dbnameChosen));
    }
  }
  
  /// <summary>
  /// Binder called once Tabbles_decl.bg() has completed. Because of the Delay, ExecuteCommandAsync
  /// is not started until the returned async actually runs, so building it here does not touch the
  /// database.
  /// </summary>
  internal sealed class DelayedCreateDbCommand : FSharpFunc<Unit,FSharpAsync<createDbResult>> {
    public string dbnameChosen;
    
    public SqlCommand cmd;
    
    [DebuggerNonUserCode]
    internal DelayedCreateDbCommand(string dbnameChosen, SqlCommand cmd) {
      this.dbnameChosen = dbnameChosen;
      this.cmd = cmd;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit _arg1) {
      FSharpAsync<createDbResult> a = DefaultAsyncBuilder.Delay<createDbResult>(new ExecuteCommandAsync(cmd));
      return AsyncPrimitives.MakeAsync<createDbResult>(new TryWithCreateDb(dbnameChosen, a));
    }
  }
  
  /// <summary>
  /// Sequences two steps: the unit computation finishes first, then binder is called to produce the
  /// creation async, and that async's result becomes this activation's result.
  /// </summary>
  internal sealed class BindUnitThenCreate : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<createDbResult>> binder;
    
    [DebuggerNonUserCode]
    internal BindUnitThenCreate(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<createDbResult>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.Bind<createDbResult,Unit>(ctxt, computation, binder);
    }
  }
  
  /// <summary>
  /// Orders the creation after Tabbles_decl.bg(). Swapping the two would run ExecuteCommandAsync
  /// before that step has finished.
  /// </summary>
  internal sealed class CreateDbAfterSetup : FSharpFunc<Unit,FSharpAsync<createDbResult>> {
    public string dbnameChosen;
    
    public SqlCommand cmd;
    
    [DebuggerNonUserCode]
    internal CreateDbAfterSetup(string dbnameChosen, SqlCommand cmd) {
      this.dbnameChosen = dbnameChosen;
      this.cmd = cmd;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar) {
      FSharpAsync<Unit> a = Tabbles_decl.bg();
      FSharpFunc<Unit,FSharpAsync<createDbResult>> b = new DelayedCreateDbCommand(dbnameChosen, cmd);
      return AsyncPrimitives.MakeAsync<createDbResult>(new BindUnitThenCreate(a, b));
    }
  }
  
  /// <summary>
  /// Completes the activation with the stored result at once, without awaiting anything.
  /// </summary>
  internal sealed class ReturnCreateDbResult : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    public createDbResult resultCreateDb;
    
    [DebuggerNonUserCode]
    internal ReturnCreateDbResult(createDbResult resultCreateDb) {
      this.resultCreateDb = resultCreateDb;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, resultCreateDb);
    }
  }
  
  /// <summary>
  /// Together with BindCreateDbResult, rebinds the creation result to an async that returns it
  /// unchanged, so the value coming out of Misc0.tryFinallyDisp passes through as it is.
  /// </summary>
  internal sealed class WrapCreateDbResult : FSharpFunc<createDbResult,FSharpAsync<createDbResult>> {
    /// <summary>
    /// Holds no state, so one shared instance serves every bind.
    /// </summary>
    internal static readonly WrapCreateDbResult Instance = new WrapCreateDbResult();
    
    [DebuggerNonUserCode]
    internal WrapCreateDbResult() {
    }
    
    public override FSharpAsync<createDbResult> Invoke(createDbResult resultCreateDb) {
      return AsyncPrimitives.MakeAsync<createDbResult>(new ReturnCreateDbResult(resultCreateDb));
    }
  }
  
  internal sealed class BindCreateDbResult : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<createDbResult> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<createDbResult,FSharpAsync<createDbResult>> binder;
    
    [DebuggerNonUserCode]
    internal BindCreateDbResult(FSharpAsync<createDbResult> computation, FSharpFunc<createDbResult,FSharpAsync<createDbResult>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.Bind<createDbResult,createDbResult>(ctxt, computation, binder);
    }
  }
  
  /// <summary>
  /// Wraps the delayed creation in Misc0.tryFinallyDisp, then binds the outcome through
  /// WrapCreateDbResult. This is the body that the outer try-finally built in ExecuteCreateDbScript
  /// protects.
  /// </summary>
  internal sealed class TryFinallyCreateDb : FSharpFunc<Unit,FSharpAsync<createDbResult>> {
    public string dbnameChosen;
    
    public SqlCommand cmd;
    
    [DebuggerNonUserCode]
    internal TryFinallyCreateDb(string dbnameChosen, SqlCommand cmd) {
      this.dbnameChosen = dbnameChosen;
      this.cmd = cmd;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar) {
      FSharpAsync<createDbResult> a = Misc0.tryFinallyDisp<createDbResult>(DefaultAsyncBuilder.Delay<createDbResult>(new CreateDbAfterSetup(dbnameChosen, cmd)));
      FSharpFunc<createDbResult,FSharpAsync<createDbResult>> b = WrapCreateDbResult.Instance;
      return AsyncPrimitives.MakeAsync<createDbResult>(new BindCreateDbResult(a, b));
    }
  }
  
  /// <summary>
  /// Compensation for the outer try-finally: it hands the command to myLog.disposeSafe and returns
  /// null, which is how the F# unit value is represented.
  /// </summary>
  internal sealed class DisposeCommand2 : FSharpFunc<Unit,Unit> {
    public SqlCommand cmd;
    
    [DebuggerNonUserCode]
    internal DisposeCommand2(SqlCommand cmd) {
      this.cmd = cmd;
    }
    
    public override Unit Invoke(Unit unitVar) {
      myLog.disposeSafe(cmd);
      return null;
    }
  }
  
  /// <summary>
  /// F# try-finally: the compensation runs whether computation succeeds, fails or is cancelled, and
  /// the computation's own outcome is then passed on.
  /// </summary>
  internal sealed class TryFinallyWithCompensation : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<createDbResult> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,Unit> compensation;
    
    [DebuggerNonUserCode]
    internal TryFinallyWithCompensation(FSharpAsync<createDbResult> computation, FSharpFunc<Unit,Unit> compensation) {
      this.computation = computation;
      this.compensation = compensation;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.TryFinally<createDbResult>(ctxt, computation, compensation);
    }
  }
  
  /// <summary>
  /// Delayed body of the creation step. Because it runs inside the Delay set up by
  /// CreateOrFillDbAsync, exceptions from Open, from the unsupported-target throw or from building
  /// the command reach ExceptionToNoneHandler rather than the caller.
  /// </summary>
  internal sealed class ExecuteCreateDbScript : FSharpFunc<Unit,FSharpAsync<createDbResult>> {
    public createDbWhere createDbWhere;
    
    public string dbnameChosen;
    
    public SqlConnection conNoDbTimeoutBreve;
    
    [DebuggerNonUserCode]
    internal ExecuteCreateDbScript(createDbWhere createDbWhere, string dbnameChosen, SqlConnection conNoDbTimeoutBreve) {
      this.createDbWhere = createDbWhere;
      this.dbnameChosen = dbnameChosen;
      this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar) {
      // Runs synchronously when the async starts; if the server cannot be reached, the exception
      // goes to the catch-all handler in TryWithNoneHandler.
      conNoDbTimeoutBreve.Open();
      object obj = this.createDbWhere;
      string a;
      // Picks the script template by target case: the non-local case uses createDb with only
      // {DBNAME} filled in, the local case uses createDbLocal with {DBNAME} and the case's _dbDir
      // as {DBDIR}, and any other case throws.
      if (obj is createDbWhere._CdbwNonLocal) {
        a = createDb.Replace("{DBNAME}", dbnameChosen);
      }
      else if (obj is createDbWhere.CdbwLocal) {
        createDbWhere.CdbwLocal obj2 = (createDbWhere.CdbwLocal) obj;
        string connLocalDir = obj2._dbDir;
        // Replace substitutes every occurrence. For example, with dbnameChosen = "tags" and _dbDir
        // = "dir1", each "{DBNAME}" becomes "tags" and each "{DBDIR}" becomes "dir1".
        a = createDbLocal.Replace("{DBNAME}", dbnameChosen).Replace("{DBDIR}", connLocalDir);
      }
      else {
        // Any case other than the two above fails here, and the message tells the user that the
        // database must be created by hand.
        throw new Exception("with azure you need to create the db yourself");
      }
      string a2 = a;
      // Logs the full script text after substitution, so the logged text is exactly what is sent
      // to the server.
      myLog.logPrint(string.Format("creating db with script: {0}", a2), null, false);
      // Created before the try-finally is set up, so the command already exists when the
      // compensation that disposes it is registered.
      SqlCommand cmd = new SqlCommand(a2, conNoDbTimeoutBreve);
      FSharpAsync<createDbResult> a3 = DefaultAsyncBuilder.Delay<createDbResult>(new TryFinallyCreateDb(dbnameChosen, cmd));
      FSharpFunc<Unit,Unit> compensation = new DisposeCommand2(cmd);
      // Outer try-finally: DisposeCommand2 disposes cmd after the creation async finishes, fails
      // or is cancelled.
      return AsyncPrimitives.MakeAsync<createDbResult>(new TryFinallyWithCompensation(a3, compensation));
    }
  }
  
  /// <summary>
  /// Completes the activation immediately with value. NoPermissionWindowsAuthAsync,
  /// SqlErrorGenericAsync and LocalDbOverflowAsync below have the same body and differ only in
  /// name.
  /// </summary>
  internal sealed class WindowsAuthNotSupportedAsync : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal WindowsAuthNotSupportedAsync(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  internal sealed class NoPermissionWindowsAuthAsync : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal NoPermissionWindowsAuthAsync(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  internal sealed class SqlErrorGenericAsync : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal SqlErrorGenericAsync(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  internal sealed class LocalDbOverflowAsync : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal LocalDbOverflowAsync(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  /// <summary>
  /// Catch-all handler: it returns Some for every exception, so every failure of the creation step
  /// is treated as handled, and the replacement async is whatever CreateDbWindowsAuthErrorAsync(x)
  /// builds from that exception.
  /// </summary>
  internal sealed class ExceptionToNoneHandler : FSharpFunc<Exception,FSharpOption<FSharpAsync<createDbResult>>> {
    internal static readonly ExceptionToNoneHandler Instance = new ExceptionToNoneHandler();
    
    [DebuggerNonUserCode]
    internal ExceptionToNoneHandler() {
    }
    
    public override FSharpOption<FSharpAsync<createDbResult>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<createDbResult>>.Some(CreateDbWindowsAuthErrorAsync(x));
    }
  }
  
  /// <summary>
  /// Try-with around the whole script path; it pairs the delayed ExecuteCreateDbScript with the
  /// shared ExceptionToNoneHandler.
  /// </summary>
  internal sealed class TryWithNoneHandler : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<createDbResult> computation;
    
    [DebuggerNonUserCode]
    internal TryWithNoneHandler(FSharpAsync<createDbResult> computation) {
      this.computation = computation;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncPrimitives.TryWith<createDbResult>(ctxt, computation, ExceptionToNoneHandler.Instance);
    }
  }
  
  /// <summary>
  /// Entry step. When justFillDbNotCreate is true, the step completes with CdeOk without opening
  /// the connection; otherwise the script path runs under the catch-all handler.
  /// </summary>
  internal sealed class CreateOrFillDbAsync : FSharpFunc<Unit,FSharpAsync<createDbResult>> {
    public createDbWhere createDbWhere;
    
    public bool justFillDbNotCreate;
    
    public string dbnameChosen;
    
    public SqlConnection conNoDbTimeoutBreve;
    
    [DebuggerNonUserCode]
    internal CreateOrFillDbAsync(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, SqlConnection conNoDbTimeoutBreve) {
      this.createDbWhere = createDbWhere;
      this.justFillDbNotCreate = justFillDbNotCreate;
      this.dbnameChosen = dbnameChosen;
      this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
    }
    
    public override FSharpAsync<createDbResult> Invoke(Unit unitVar) {
      // This branch builds no script, does not open the connection and creates no command.
      if (justFillDbNotCreate) {
        createDbResult a = createDbResult.CdeOk;
        return AsyncPrimitives.MakeAsync<createDbResult>(new CreateDbResultSuccessA(a));
      }
      // The Delay keeps ExecuteCreateDbScript from opening the connection until the returned async
      // is started.
      FSharpAsync<createDbResult> a2 = DefaultAsyncBuilder.Delay<createDbResult>(new ExecuteCreateDbScript(this.createDbWhere, dbnameChosen, conNoDbTimeoutBreve));
      return AsyncPrimitives.MakeAsync<createDbResult>(new TryWithNoneHandler(a2));
    }
  }
  
  /// <summary>
  /// Same immediate-success shape as the closures above; SucceedWithResultF through
  /// SucceedWithResultI below repeat it, each completing with the value given at construction.
  /// </summary>
  internal sealed class SucceedWithResultE : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal SucceedWithResultE(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  internal sealed class SucceedWithResultF : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal SucceedWithResultF(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  internal sealed class SucceedWithResultG : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal SucceedWithResultG(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  internal sealed class SucceedWithResultH : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal SucceedWithResultH(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
  
  internal sealed class SucceedWithResultI : FSharpFunc<AsyncActivation<createDbResult>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public createDbResult value;
    
    [DebuggerNonUserCode]
    internal SucceedWithResultI(createDbResult value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt) {
      return AsyncActivation<createDbResult>.Success(ctxt, value);
    }
  }
}
