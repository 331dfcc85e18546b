/*
 * Builds the local database creation sequence as a chain of F# async continuation objects. The
 * chain logs a dashed separator, then a "Creating db" line, then runs createDbCommon against the
 * local mdf folder. CreateDbResultHandler then routes the resulting createDbResult by its Tag to
 * one of three follow-ups. Each step captures the login window, the command runner, the
 * name/email, the password and the shared lUid cell, and passes them unchanged to the step it
 * creates. Building these objects runs nothing: work starts only when the outer async is started,
 * and whichever branch is taken, the chain ends with a Zero so it completes with unit.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.IO;

public static partial class mainSplit2
{
  internal sealed partial class EmptyAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Completes at once by handing unit, which F# represents as null, to the success continuation,
    /// without doing any work.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return ctxt.OnSuccess(null);
    }

    /// <summary>
    /// The class has no fields, so one shared instance serves every caller.
    /// </summary>
    internal static readonly EmptyAsyncStep SucceedInstance = new EmptyAsyncStep();
  }

  [Serializable]
  internal sealed class UnitToEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Ignores its argument and wraps the shared succeed step. The result is an async that finishes
    /// immediately with unit, used as the continuation after the dialog handling when the .mdf file
    /// is present.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      return AsyncPrimitives.MakeAsync<Unit>(EmptyAsyncStep.SucceedInstance);
    }

    /// <summary>
    /// Stateless, so a single instance is reused rather than allocated per result.
    /// </summary>
    internal static readonly UnitToEmptyAsync EmptyFactoryInstance = new UnitToEmptyAsync();

    internal UnitToEmptyAsync()
    {
    }
  }

  [Serializable]
  internal sealed class BindToUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    /// <summary>
    /// Runs computation and, if it succeeds, passes its unit result to binder and continues with
    /// the async binder returns. A failure or cancellation in computation goes to ctxt's error
    /// paths, and binder is never called.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }

    /// <summary>
    /// Only stores both parts; nothing runs until the async machinery calls Invoke.
    /// </summary>
    internal BindToUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class ZeroAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Returns the builder's Zero, an async that completes with unit, used as the continuation for
    /// the catch-all branch of the result handler.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly ZeroAsyncFunc ZeroInstance = new ZeroAsyncFunc();

    internal ZeroAsyncFunc()
    {
    }
  }

  [Serializable]
  internal sealed class BindToZeroAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    /// <summary>
    /// Same bind as BindToUnitAsync: computation first, then binder on success; here it serves the
    /// branch for every Tag other than 0 and 4.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }

    internal BindToZeroAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class DelayZeroAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Produces the Zero async each time the delayed computation built from it is started, so no
    /// work is done when the Delay is created.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly DelayZeroAsync DelayZeroInstance = new DelayZeroAsync();

    internal DelayZeroAsync()
    {
    }
  }

  [Serializable]
  internal sealed class ConstantAsyncFunc2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    /// <summary>
    /// Returns the same stored async whatever argument it gets, which lets a ready-made computation
    /// act as a binder.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }

    internal ConstantAsyncFunc2(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
  }

  [Serializable]
  internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs the branch chosen by the result handler and starts part2, whose async is the delayed
      // Zero, only after that branch succeeds.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }

    internal SequenceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
  }

  [Serializable]
  internal sealed class CreateDbResultHandler<TError> : FSharpFunc<createDbResult, FSharpAsync<Unit>> where TError : Exception
  {
    public TaggerLibCSharp.wndLogin wndLog;

    /// <summary>
    /// Runs a command string asynchronously; its nested option result is not inspected in this
    /// file, only forwarded to later steps.
    /// </summary>
    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand;

    public string nameEmail;

    public string pwd;

    /// <summary>
    /// Shared mutable cell holding an optional login result; the same reference goes to
    /// LogDbCreatedStep, so any write through it is seen by every holder of the cell.
    /// </summary>
    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

    /// <summary>
    /// Called with the outcome of createDbCommon; it builds, but does not start, the async for the
    /// matching branch.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(createDbResult res)
    {
      FSharpAsync<Unit> computation;
      // Tag 0: Tabbles_decl.disp() runs first, then LogDbCreatedStep continues with the window,
      // runner, credentials and lUid cell. The name/email, password and lUid reach only this
      // branch.
      if (res.Tag == 0)
      {
        FSharpAsync<Unit> computation2 = Tabbles_decl.disp();
        FSharpFunc<Unit, FSharpAsync<Unit>> part = new LogDbCreatedStep<TError>(wndLog, doCommand, nameEmail, pwd, lUid);
        computation = AsyncPrimitives.MakeAsync<Unit>(new BindToUnitAsync(computation2, part));
      }
      else if (res.Tag == 4)
      {
        // Tag 4 checks disk for the file named gDbNameTabblesLocal plus ".mdf" inside the local
        // mdf folder; for a folder F and name N the checked path is F combined with "N.mdf".
        if (File.Exists(Path.Combine(Misc.gFolderContainingMdfTabblesLocal, gDbNameTabblesLocal + ".mdf")))
        {
          // When the file exists, the result goes to the dialog handler and only an immediately
          // completing step follows.
          FSharpAsync<Unit> computation5 = handleResultCreateDbWithDialogs(wndLog, res);
          FSharpFunc<Unit, FSharpAsync<Unit>> part3 = UnitToEmptyAsync.EmptyFactoryInstance;
          computation = AsyncPrimitives.MakeAsync<Unit>(new BindToUnitAsync(computation5, part3));
        }
        else
        {
          // When the file is missing, the mismatch is logged and StopInstanceLogStep2 continues
          // with only the window and command runner. It is joined through ContinueAfterStop rather
          // than the bind classes above.
          FSharpAsync<Unit> computation4 = logLocal("database exists but mdf does not.", wndLog);
          FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new StopInstanceLogStep2<TError>(wndLog, doCommand);
          computation = AsyncPrimitives.MakeAsync<Unit>(new ContinueAfterStop(computation4, part2));
        }
      }
      else
      {
        // Every other Tag goes straight to the dialog handler, followed by Zero.
        FSharpAsync<Unit> computation6 = handleResultCreateDbWithDialogs(wndLog, res);
        FSharpFunc<Unit, FSharpAsync<Unit>> part4 = ZeroAsyncFunc.ZeroInstance;
        computation = AsyncPrimitives.MakeAsync<Unit>(new BindToZeroAsync(computation6, part4));
      }
      FSharpAsync<Unit> computation7 = computation;
      // Whichever branch was built, it is sequenced before a delayed Zero, so the handler's async
      // ends with unit once the branch succeeds.
      FSharpAsync<Unit> computation8 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(DelayZeroAsync.DelayZeroInstance);
      FSharpFunc<Unit, FSharpAsync<Unit>> part5 = new ConstantAsyncFunc2(computation8);
      return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync(computation7, part5));
    }

    /// <summary>
    /// Stores the captured values as given; none are checked for null here.
    /// </summary>
    internal CreateDbResultHandler(TaggerLibCSharp.wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
    {
      this.wndLog = wndLog;
      this.doCommand = doCommand;
      this.nameEmail = nameEmail;
      this.pwd = pwd;
      this.lUid = lUid;
    }
  }

  [Serializable]
  internal sealed class BindCreateDbResultAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<createDbResult> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<createDbResult, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs createDbCommon's async and passes the createDbResult to the handler; if that async
      // fails, the handler does not run.
      return AsyncPrimitives.Bind<Unit, createDbResult>(ctxt, computation, binder);
    }

    internal BindCreateDbResultAsync(FSharpAsync<createDbResult> computation, FSharpFunc<createDbResult, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class CreateDbCommandAsync<TError> : FSharpFunc<Unit, FSharpAsync<Unit>> where TError : Exception
  {
    public TaggerLibCSharp.wndLogin wndLog;

    public string connStringLocalForCreateDb;

    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand;

    public string nameEmail;

    public string pwd;

    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

    /// <summary>
    /// Invoked with unit once the "Creating db" line has been logged.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      // The local database is created, not only filled (false), with a login of restricted
      // permissions (true); the handler below decides what to do with each outcome.
      FSharpAsync<createDbResult> computation = createDbCommon(createDbWhere.NewCdbwLocal(Misc.gFolderContainingMdfTabblesLocal), false, connStringLocalForCreateDb, gDbNameTabblesLocal, wndLog, true);
      // A new handler is made per call so that it captures this step's window, runner, credentials
      // and lUid cell.
      FSharpFunc<createDbResult, FSharpAsync<Unit>> binder = new CreateDbResultHandler<TError>(wndLog, doCommand, nameEmail, pwd, lUid);
      // Wrapping in MakeAsync defers the creation itself until the surrounding bind starts this
      // async.
      return AsyncPrimitives.MakeAsync<Unit>(new BindCreateDbResultAsync(computation, binder));
    }

    internal CreateDbCommandAsync(TaggerLibCSharp.wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
    {
      this.wndLog = wndLog;
      this.connStringLocalForCreateDb = connStringLocalForCreateDb;
      this.doCommand = doCommand;
      this.nameEmail = nameEmail;
      this.pwd = pwd;
      this.lUid = lUid;
    }
  }

  [Serializable]
  internal sealed class BindUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs the logging computation, then the database creation step it is bound to.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }

    internal BindUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class LogCreatingDbAsync<TError> : FSharpFunc<Unit, FSharpAsync<Unit>> where TError : Exception
  {
    public TaggerLibCSharp.wndLogin wndLog;

    public string connStringLocalForCreateDb;

    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand;

    public string nameEmail;

    public string pwd;

    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      // Logs the database name in quotes; for a name N the line reads Creating db "N"..., and the
      // create step is bound to run after it.
      FSharpAsync<Unit> computation = logLocal("Creating db \"" + gDbNameTabblesLocal + "\"...", wndLog);
      FSharpFunc<Unit, FSharpAsync<Unit>> part = new CreateDbCommandAsync<TError>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
      // The connection string is handed on here and used only by CreateDbCommandAsync; later steps
      // no longer carry it.
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync2(computation, part));
    }

    internal LogCreatingDbAsync(TaggerLibCSharp.wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
    {
      this.wndLog = wndLog;
      this.connStringLocalForCreateDb = connStringLocalForCreateDb;
      this.doCommand = doCommand;
      this.nameEmail = nameEmail;
      this.pwd = pwd;
      this.lUid = lUid;
    }
  }

  [Serializable]
  internal sealed class BindLogAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs the separator log, then hands unit to LogCreatingDbAsync.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }

    internal BindLogAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class LogSeparatorAsync<TError> : FSharpFunc<Unit, FSharpAsync<Unit>> where TError : Exception
  {
    public TaggerLibCSharp.wndLogin wndLog;

    public string connStringLocalForCreateDb;

    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand;

    public string nameEmail;

    public string pwd;

    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      // Writes a dashed separator line before the "Creating db" line, then continues with
      // LogCreatingDbAsync.
      FSharpAsync<Unit> computation = logLocal("-------------------------------- ", wndLog);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LogCreatingDbAsync<TError>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
      // As in the other steps, only the structure is built here; the log write happens when the
      // returned async runs.
      return AsyncPrimitives.MakeAsync<Unit>(new BindLogAsync(computation, binder));
    }

    internal LogSeparatorAsync(TaggerLibCSharp.wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TError>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
    {
      this.wndLog = wndLog;
      this.connStringLocalForCreateDb = connStringLocalForCreateDb;
      this.doCommand = doCommand;
      this.nameEmail = nameEmail;
      this.pwd = pwd;
      this.lUid = lUid;
    }
  }

  [Serializable]
  internal sealed partial class BindTryFinallyStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    /// <summary>
    /// Stores the computation and binder pair in the same shape as the bind classes above.
    /// </summary>
    internal BindTryFinallyStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }
}
