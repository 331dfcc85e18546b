/*
 * Builds, as chained closure objects, an F# async workflow that creates a local user through a
 * stored procedure, along with steps that drop a SQL login and log to a window.
 * CreateUserLocalDelayed is the entry point. It delays CreateUserStartAsync inside a try-with, and
 * that step first awaits Tabbles_decl.bg(). ExecuteCreateUserProc then runs the stored procedure
 * and hands its integer code to ResultByErrorCode, which turns it into a createUserLocalRet. Any
 * exception on that path is caught and passed to CreateUserLocalErrorAsync. The other closures log
 * a message to myLog and to the window's local log box, or issue DROP LOGIN, with
 * TryFinallyComputation running a cleanup closure such as DisposeConnection after the wrapped
 * step.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

  public static partial class mainSplit2
  {
    /// <summary>
    /// Async body that completes at once with the result fixed at construction. ResultByErrorCode
    /// uses it for return code 4.
    /// </summary>
    [Serializable]
    internal sealed class FailedResultNotSupervisor : FSharpFunc<AsyncActivation<createUserLocalRet>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public mainSplit2.createUserLocalRet value;
      [DebuggerNonUserCode]
      internal FailedResultNotSupervisor(mainSplit2.createUserLocalRet value)
      {
        this.value = value;
      }
      public override AsyncReturn Invoke(AsyncActivation<mainSplit2.createUserLocalRet> ctxt)
      {
        return AsyncActivation<mainSplit2.createUserLocalRet>.Success(ctxt, this.value);
      }
    }
    /// <summary>
    /// Same constant-result body as FailedResultNotSupervisor. ResultByErrorCode uses it for any
    /// return code other than 0 to 4.
    /// </summary>
    [Serializable]
    internal sealed class FailedResultDefault : FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public mainSplit2.createUserLocalRet value;
      [DebuggerNonUserCode]
      internal FailedResultDefault(mainSplit2.createUserLocalRet value)
      {
        this.value = value;
      }
      public override AsyncReturn Invoke(AsyncActivation<mainSplit2.createUserLocalRet> ctxt)
      {
        return AsyncActivation<mainSplit2.createUserLocalRet>.Success(ctxt, this.value);
      }
    }
    /// <summary>
    /// Binder from the stored procedure's integer return code to an async createUserLocalRet. It
    /// holds no state, so the single shared ErrorCodeMapper instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class ResultByErrorCode : FSharpFunc<int, FSharpAsync<createUserLocalRet>>
    {
      [DebuggerNonUserCode]
      internal ResultByErrorCode()
      {
      }
      public override FSharpAsync<mainSplit2.createUserLocalRet> Invoke(int err)
      {
        mainSplit2.createUserLocalRet result;
        // In each branch the result value is computed as soon as the binder runs, before the
        // returned async starts. Only the wrapping closure class and the fail2 message tag differ
        // between codes.
        if (err == 1)
        {
          result = Tabbles_decl.fail2<mainSplit2.createUserLocalRet>("already user impossible local  v9f9vrjm");
          return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.FailedResultUserExists(result));
        }
        if (err == 2)
        {
          result = Tabbles_decl.fail2<mainSplit2.createUserLocalRet>("already user impossible local  h69g5j5i");
          return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.FailedResultUserExists2(result));
        }
        // Code 0 is the only success path and yields CluOk. Codes 1 and 2 (user already there), 3
        // (superuser not found) and 4 (not supervisor) each get their own fail2 tag.
        if (err == 0)
        {
          result = mainSplit2.createUserLocalRet.CluOk;
          return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.SucceededResult(result));
        }
        if (err == 3)
        {
          result = Tabbles_decl.fail2<mainSplit2.createUserLocalRet>("superuser not found - impossible local g8jt58jf");
          return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.FailedResultSuperuserNotFound(result));
        }
        if (err == 4)
        {
          result = Tabbles_decl.fail2<mainSplit2.createUserLocalRet>("not superv - impossible local v9jfijkdf");
          return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.FailedResultNotSupervisor(result));
        }
        // Fallthrough for every other code, for example -1 or 5, so the binder always returns an
        // async and never throws for an unknown code itself.
        result = Tabbles_decl.fail2<mainSplit2.createUserLocalRet>("bgt9uieiferjkhjr");
        return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.FailedResultDefault(result));
      }
      internal static readonly mainSplit2.ResultByErrorCode ErrorCodeMapper = new mainSplit2.ResultByErrorCode();
    }
    /// <summary>
    /// Runs the int-producing computation and then feeds its value to the binder, passing the
    /// caller's activation context along. Cancellation and exceptions therefore reach the enclosing
    /// try-with.
    /// </summary>
    [Serializable]
    internal sealed class BindResultComputation : FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<int> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpAsync<mainSplit2.createUserLocalRet>> binder;
      [DebuggerNonUserCode]
      internal BindResultComputation(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<mainSplit2.createUserLocalRet>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<mainSplit2.createUserLocalRet> ctxt)
      {
        return AsyncPrimitives.Bind<mainSplit2.createUserLocalRet, int>(ctxt, this.computation, this.binder);
      }
    }
    /// <summary>
    /// Continuation run after Tabbles_decl.bg() finishes. It captures the credentials and builds
    /// the stored-procedure call for them.
    /// </summary>
    [Serializable]
    internal sealed class ExecuteCreateUserProc : FSharpFunc<Unit, FSharpAsync<createUserLocalRet>>
    {
      public string nameEmail;
      public string pwd;
      [DebuggerNonUserCode]
      internal ExecuteCreateUserProc(string nameEmail, string pwd)
      {
        this.nameEmail = nameEmail;
        this.pwd = pwd;
      }
      public override FSharpAsync<mainSplit2.createUserLocalRet> Invoke(Unit _arg1)
      {
        FSharpAsync<int> computation;
        // AddUserFactory gets the name and password and, given an entities context, produces the
        // async that yields the procedure's return code.
        FSharpFunc<Db.tabblesEntities, FSharpAsync<int>> generator = new mainSplit2.AddUserFactory(nameEmail, pwd);
        // The connection string comes from configFile.getConnectionStringSqlDirect() on each
        // invocation. The meaning of the leading true belongs to execStoredProcWithLinqAux.
        computation = sqlServerInterop.execStoredProcWithLinqAux<int>(true, configFile.getConnectionStringSqlDirect(), generator);
        FSharpFunc<int, FSharpAsync<mainSplit2.createUserLocalRet>> binder = mainSplit2.ResultByErrorCode.ErrorCodeMapper;
        // No database work happens here. The procedure runs only when the returned async is
        // started and BindResultComputation binds its result to ErrorCodeMapper.
        return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.BindResultComputation(computation, binder));
      }
    }
    /// <summary>
    /// Binds a unit-returning computation to a continuation that produces createUserLocalRet.
    /// CreateUserStartAsync uses it to sequence Tabbles_decl.bg() before the procedure call.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitComputation2 : FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<mainSplit2.createUserLocalRet>> binder;
      [DebuggerNonUserCode]
      internal BindUnitComputation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<mainSplit2.createUserLocalRet>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<mainSplit2.createUserLocalRet> ctxt)
      {
        return AsyncPrimitives.Bind<mainSplit2.createUserLocalRet, Unit>(ctxt, this.computation, this.binder);
      }
    }
    /// <summary>
    /// Body that CreateUserLocalDelayed delays. It awaits Tabbles_decl.bg() first, then continues
    /// into ExecuteCreateUserProc with the same name and password.
    /// </summary>
    [Serializable]
    internal sealed class CreateUserStartAsync : FSharpFunc<Unit, FSharpAsync<createUserLocalRet>>
    {
      public string nameEmail;
      public string pwd;
      [DebuggerNonUserCode]
      internal CreateUserStartAsync(string nameEmail, string pwd)
      {
        this.nameEmail = nameEmail;
        this.pwd = pwd;
      }
      public override FSharpAsync<mainSplit2.createUserLocalRet> Invoke(Unit unitVar)
      {
        FSharpAsync<Unit> computation = Tabbles_decl.bg();
        FSharpFunc<Unit, FSharpAsync<mainSplit2.createUserLocalRet>> binder = new mainSplit2.ExecuteCreateUserProc(this.nameEmail, this.pwd);
        return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.BindUnitComputation2(computation, binder));
      }
    }
    /// <summary>
    /// Constant-result async body for createUserLocalRet, the same shape as the Failed* classes
    /// above.
    /// </summary>
    [Serializable]
    internal sealed class CreateUserLocalSqlErrorAsync : FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public mainSplit2.createUserLocalRet value;
      [DebuggerNonUserCode]
      internal CreateUserLocalSqlErrorAsync(mainSplit2.createUserLocalRet value)
      {
        this.value = value;
      }
      public override AsyncReturn Invoke(AsyncActivation<mainSplit2.createUserLocalRet> ctxt)
      {
        return AsyncActivation<mainSplit2.createUserLocalRet>.Success(ctxt, this.value);
      }
    }
    /// <summary>
    /// Exception filter for TryWith. Because it returns Some for every exception, no exception is
    /// rethrown. The workflow continues with whatever CreateUserLocalErrorAsync(x) produces.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<createUserLocalRet>>>
    {
      [DebuggerNonUserCode]
      internal ExceptionToOption()
      {
      }
      public override FSharpOption<FSharpAsync<mainSplit2.createUserLocalRet>> Invoke(Exception x)
      {
        return FSharpOption<FSharpAsync<mainSplit2.createUserLocalRet>>.Some(mainSplit2.CreateUserLocalErrorAsync(x));
      }
      internal static readonly mainSplit2.ExceptionToOption ExceptionOptionMapper = new mainSplit2.ExceptionToOption();
    }
    /// <summary>
    /// Wraps a createUserLocalRet computation in F#'s async try-with, using the shared
    /// ExceptionOptionMapper as the handler.
    /// </summary>
    [Serializable]
    internal sealed class TryWithComputation : FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<mainSplit2.createUserLocalRet> computation;
      [DebuggerNonUserCode]
      internal TryWithComputation(FSharpAsync<mainSplit2.createUserLocalRet> computation)
      {
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<mainSplit2.createUserLocalRet> ctxt)
      {
        return AsyncPrimitives.TryWith<mainSplit2.createUserLocalRet>(ctxt, this.computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<mainSplit2.createUserLocalRet>>>) mainSplit2.ExceptionToOption.ExceptionOptionMapper);
      }
    }
    /// <summary>
    /// Entry closure for creating a local user. Invoking it builds the guarded workflow; nothing
    /// runs against the database until that async is started.
    /// </summary>
    [Serializable]
    internal sealed class CreateUserLocalDelayed : FSharpFunc<Unit, FSharpAsync<mainSplit2.createUserLocalRet>>
    {
      public string nameEmail;
      public string pwd;
      [DebuggerNonUserCode]
      internal CreateUserLocalDelayed(string nameEmail, string pwd)
      {
        this.nameEmail = nameEmail;
        this.pwd = pwd;
      }
      public override FSharpAsync<mainSplit2.createUserLocalRet> Invoke(Unit unitVar)
      {
        // Delay postpones calling CreateUserStartAsync.Invoke until the async runs. An exception
        // thrown while building the body, for example inside Tabbles_decl.bg() or the
        // stored-procedure setup, is then raised inside TryWithComputation and handled there.
        FSharpAsync<mainSplit2.createUserLocalRet> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<mainSplit2.createUserLocalRet>((FSharpFunc<Unit, FSharpAsync<mainSplit2.createUserLocalRet>>) new mainSplit2.CreateUserStartAsync(this.nameEmail, this.pwd));
        return AsyncPrimitives.MakeAsync<mainSplit2.createUserLocalRet>((FSharpFunc<AsyncActivation<mainSplit2.createUserLocalRet>, AsyncReturn>) new mainSplit2.TryWithComputation(computation));
      }
    }
    /// <summary>
    /// Continuation that writes one message to the login window's local log box.
    /// </summary>
    [Serializable]
    internal sealed class AppendLogText : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public string str;
      public wndLogin wndLog;
      [DebuggerNonUserCode]
      internal AppendLogText(string str, wndLogin wndLog)
      {
        this.str = str;
        this.wndLog = wndLog;
      }
      public override FSharpAsync<Unit> Invoke(Unit _arg1)
      {
        // Two Misc.nl separators leave a blank line between entries, and ScrollToEnd keeps the
        // newest entry in view. The step then completes with unit through Zero.
        this.wndLog.txtLogLocal.AppendText(this.str + Misc.nl + Misc.nl);
        this.wndLog.txtLogLocal.ScrollToEnd();
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Binds a unit computation to a unit continuation. LogAndDisposeStep uses it to append to the
    /// text box only after Tabbles_decl.disp() completes.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitWithLog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindUnitWithLog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      }
    }
    /// <summary>
    /// Logging step that records the message in two places in a fixed order.
    /// </summary>
    [Serializable]
    internal sealed class LogAndDisposeStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public string str;
      public wndLogin wndLog;
      [DebuggerNonUserCode]
      internal LogAndDisposeStep(string str, wndLogin wndLog)
      {
        this.str = str;
        this.wndLog = wndLog;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // logPrint runs synchronously as soon as this closure is invoked, before disp. The text
        // box is written only afterwards, by AppendLogText, once the disp computation has
        // finished.
        myLog.logPrint(this.str, null, false);
        FSharpAsync<Unit> computation = Tabbles_decl.disp();
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit2.AppendLogText(this.str, this.wndLog);
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2.BindUnitWithLog(computation, binder));
      }
    }
    /// <summary>
    /// Step that drops the SQL login whose name is held in gDbNameTabblesLocal, using a connection
    /// supplied by the caller.
    /// </summary>
    [Serializable]
    internal sealed class DropLoginCommand : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public System.Data.SqlClient.SqlConnection con;
      [DebuggerNonUserCode]
      internal DropLoginCommand(System.Data.SqlClient.SqlConnection con)
      {
        this.con = con;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // All work runs synchronously inside Invoke. The connection is opened here, so it must not
        // already be open, and "use master" switches this connection to master before the DROP
        // LOGIN.
        this.con.Open();
        System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand("use master", this.con);
        int num = sqlCommand.ExecuteNonQuery();
        // The name is bracket-quoted with each ] doubled, so it cannot end the identifier early.
        // For example, a]b becomes DROP LOGIN [a]]b]. A null name becomes an empty identifier, and
        // the affected-row counts are ignored.
        System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand("DROP LOGIN [" + (mainSplit2.gDbNameTabblesLocal ?? "").Replace("]", "]]") + "]", this.con);
        int num2 = sqlCommand2.ExecuteNonQuery();
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Cleanup closure that releases the connection through myLog.disposeSafe and returns unit.
    /// </summary>
    [Serializable]
    internal sealed class DisposeConnection : FSharpFunc<Unit, Unit>
    {
      public System.Data.SqlClient.SqlConnection con;
      [DebuggerNonUserCode]
      internal DisposeConnection(System.Data.SqlClient.SqlConnection con)
      {
        this.con = con;
      }
      public override Unit Invoke(Unit unitVar)
      {
        myLog.disposeSafe(this.con);
        return (Unit) null;
      }
    }
    /// <summary>
    /// Runs the compensation after the computation ends, whether the computation returns, throws or
    /// is cancelled. The connection is therefore disposed even when a step such as DROP LOGIN
    /// fails.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, Unit> compensation;
      [DebuggerNonUserCode]
      internal TryFinallyComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> compensation)
      {
        this.computation = computation;
        this.compensation = compensation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.TryFinally<Unit>(ctxt, this.computation, this.compensation);
      }
    }
    /// <summary>
    /// Async body that completes immediately with unit. The single shared instance is reused
    /// because it holds no state.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessValue : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerNonUserCode]
      internal UnitSuccessValue()
      {
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
      }
      internal static readonly mainSplit2.UnitSuccessValue UnitSuccessInstance = new mainSplit2.UnitSuccessValue();
    }
    /// <summary>
    /// Continuation that ignores its unit argument and returns the already-completed unit async. It
    /// is used to end a bind chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerNonUserCode]
      internal UnitEmptyAsync()
      {
      }
      public override FSharpAsync<Unit> Invoke(Unit _arg8)
      {
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit2.UnitSuccessValue.UnitSuccessInstance);
      }
      internal static readonly mainSplit2.UnitEmptyAsync UnitEmptyInstance = new mainSplit2.UnitEmptyAsync();
    }
    /// <summary>
    /// Binds a unit computation to a unit continuation. LogLoginDeletedStep pairs it with
    /// UnitEmptyAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitCompensation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindUnitCompensation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      }
    }
    /// <summary>
    /// Step that logs the successful login deletion to the window.
    /// </summary>
    [Serializable]
    internal sealed class LogLoginDeletedStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public wndLogin wndLog;
      [DebuggerNonUserCode]
      internal LogLoginDeletedStep(wndLogin wndLog)
      {
        this.wndLog = wndLog;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // The logLocal message is awaited, and binding to UnitEmptyAsync then makes the step's own
        // result unit.
        FSharpAsync<Unit> computation = mainSplit2.logLocal("...login deleted correctly.  ", this.wndLog);
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2.UnitEmptyAsync.UnitEmptyInstance;
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2.BindUnitCompensation(computation, binder));
      }
    }
  }
