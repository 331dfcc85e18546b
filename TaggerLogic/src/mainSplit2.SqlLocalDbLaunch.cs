/*
 * Runs the SqlLocalDB command-line tool for one argument string as an F# async chain written out
 * as closure classes, and reports the outcome as a nested option of Exception.
 * LogSeparatorThenLaunch logs a separator line, LogAndLaunch logs the command line, and
 * LaunchSqlLocalDb builds a hidden process with redirected output and runs StartProcessAsync
 * inside a try-with whose handler turns any exception into WrapExceptionAsync's result.
 * StartProcessAsync starts the process, launches two independent loggers for its output and error
 * streams, awaits Tabbles_decl.bg() and then hands over to ProcessMonitor. ProcessExitCheck maps
 * the exit code to None or Some(None), and the two Enable classes set the wndLogin window enabled
 * again.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainSplit2
{
  internal sealed partial class ProcessExitCheck : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
  {
    /// <summary>
    /// Reads LaunchedProcess.ExitCode, which Process only allows once the process has exited
    /// (otherwise it throws InvalidOperationException), so this step has to run after the tool has
    /// ended; for example, exit code 1 skips the first branch and yields Some(None).
    /// </summary>
    public override FSharpAsync<FSharpOption<FSharpOption<Exception>>> Invoke(Unit _arg11)
    {
      // Result encoding: None means exit code 0. Some(None) means the tool ran but exited with a
      // non-zero code. WrapExceptionAsync builds the value for an exception.
      if (LaunchedProcess.ExitCode == 0)
      {
        // A null FSharpOption is how F# represents None at runtime, so t0 is None, the value for a
        // clean exit.
        var t0 = (FSharpOption<FSharpOption<Exception>>)null;
        return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Exception>>>((FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>)new ResultSuccess2(t0));
      }
      // err is None, so t1 is Some(None): a failed run with no exception attached.
      FSharpOption<Exception> err = (FSharpOption<Exception>)null;
      var t1 = FSharpOption<FSharpOption<Exception>>.Some(err);
      return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Exception>>>((FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>)new ResultSuccessAlt(t1));
    }
  }

  /// <summary>
  /// Continuation for a do! step: Bind runs computation and, when it finishes with unit, calls
  /// binder and continues ctxt with the nested-option result; an exception or cancellation in
  /// computation goes to ctxt without reaching binder.
  /// </summary>
  [Serializable]
  internal sealed class BindStep3 : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder;

    [DebuggerNonUserCode]
    internal BindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<FSharpOption<Exception>>, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class ProcessMonitor : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
  {
    /// <summary>
    /// Holds the window and the started process so the monitoring step can reach both after
    /// StartProcessAsync has returned.
    /// </summary>
    public wndLogin wndLog;
    public Process TargetProcess;

    [DebuggerNonUserCode]
    internal ProcessMonitor(wndLogin wndLog, Process p)
    {
      this.wndLog = wndLog;
      this.TargetProcess = p;
    }
  }

  /// <summary>
  /// Same Bind shape as BindStep3; StartProcessAsync uses it to await Tabbles_decl.bg() before
  /// ProcessMonitor runs.
  /// </summary>
  [Serializable]
  internal sealed class AwaitThenMonitor : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder;

    [DebuggerNonUserCode]
    internal AwaitThenMonitor(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<FSharpOption<Exception>>, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class StartProcessAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
  {
    /// <summary>
    /// TargetProcess is the same Process object that LaunchSqlLocalDb configured, not yet started.
    /// </summary>
    public wndLogin wndLog;
    public Process TargetProcess;

    [DebuggerNonUserCode]
    internal StartProcessAsync(wndLogin wndLog, Process p)
    {
      this.wndLog = wndLog;
      this.TargetProcess = p;
    }

    public override FSharpAsync<FSharpOption<FSharpOption<Exception>>> Invoke(Unit unitVar)
    {
      // Start runs first, so the process exists before the loggers that take it are launched; if
      // it throws, nothing below runs and the enclosing TryWith takes over.
      var t0 = TargetProcess.Start();
      FSharpAsync<Unit> t1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new ProcessOutputLogger(wndLog, TargetProcess));
      // Fire-and-forget: FSharpAsync.Start schedules the logger with the default cancellation
      // token and does not wait, so output logging runs alongside the rest of this chain.
      // catchAsyncExcAndShowCrashExceptCanceled wraps it, so a logger failure is handled there and
      // not by this chain's TryWith.
      FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(t1), (FSharpOption<System.Threading.CancellationToken>)null);
      // The error-stream logger is started the same way and on its own, so neither logger waits on
      // the other.
      FSharpAsync<Unit> t2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new ProcessErrorLogger(wndLog, TargetProcess));
      FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(t2), (FSharpOption<System.Threading.CancellationToken>)null);
      var t3 = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder = (FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>)new ProcessMonitor(wndLog, TargetProcess);
      // Nothing after Start runs until t3 completes; only then does ProcessMonitor get the window
      // and the process.
      return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Exception>>>((FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>)new AwaitThenMonitor(t3, binder));
    }
  }

  /// <summary>
  /// Completes ctxt at once with a fixed nested-option value, the compiled form of a plain return.
  /// </summary>
  [Serializable]
  internal sealed class ReturnValue : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpOption<FSharpOption<Exception>> value;

    [DebuggerNonUserCode]
    internal ReturnValue(FSharpOption<FSharpOption<Exception>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
    {
      return AsyncActivation<FSharpOption<FSharpOption<Exception>>>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class ExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<FSharpOption<Exception>>>>>
  {
    /// <summary>
    /// Holds no state, so one shared instance serves every TryWithHandler.
    /// </summary>
    internal static readonly ExceptionHandler Instance = new ExceptionHandler();

    [DebuggerNonUserCode]
    internal ExceptionHandler()
    {
    }

    /// <summary>
    /// Returning Some for every exception type means the TryWith handles all of them rather than
    /// rethrowing; the async from WrapExceptionAsync then supplies the result, and only an
    /// exception inside that async would reach the caller.
    /// </summary>
    public override FSharpOption<FSharpAsync<FSharpOption<FSharpOption<Exception>>>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<FSharpOption<FSharpOption<Exception>>>>.Some(WrapExceptionAsync(x));
    }
  }

  [Serializable]
  internal sealed class TryWithHandler : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<FSharpOption<Exception>>> computation;

    [DebuggerNonUserCode]
    internal TryWithHandler(FSharpAsync<FSharpOption<FSharpOption<Exception>>> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
    {
      // Any exception thrown while starting or monitoring the tool, including a failed Start,
      // becomes the async produced by WrapExceptionAsync rather than propagating.
      return AsyncPrimitives.TryWith<FSharpOption<FSharpOption<Exception>>>(ctxt, computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<FSharpOption<Exception>>>>>)ExceptionHandler.Instance);
    }
  }

  [Serializable]
  internal sealed class LaunchSqlLocalDb : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
  {
    public wndLogin wndLog;
    public string arg;

    [DebuggerNonUserCode]
    internal LaunchSqlLocalDb(wndLogin wndLog, string arg)
    {
      this.wndLog = wndLog;
      this.arg = arg;
    }

    public override FSharpAsync<FSharpOption<FSharpOption<Exception>>> Invoke(Unit _arg7)
    {
      // A new Process for each call, so each argument string gets its own process and its own
      // output pipes.
      var p = new Process();
      // The tool path is fixed to one install folder; if the tool lives elsewhere, Start throws
      // and the surrounding TryWith turns that into the WrapExceptionAsync result.
      p.StartInfo.FileName = "C:\\Program Files\\Microsoft SQL Server\\120\\Tools\\Binn\\SqlLocalDB.exe";
      // arg is passed verbatim: "info" gives the command line SqlLocalDB.exe info, and an argument
      // containing spaces must already be quoted by the caller.
      p.StartInfo.Arguments = arg;
      // Redirecting standard output and error requires UseShellExecute to be false; the output
      // then comes back through pipes rather than a console window.
      p.StartInfo.UseShellExecute = false;
      p.StartInfo.RedirectStandardOutput = true;
      p.StartInfo.RedirectStandardError = true;
      p.StartInfo.CreateNoWindow = true;
      // Delay keeps StartProcessAsync, and with it Start, from running until the async executes,
      // so a throw lands inside the TryWith built on the next line and not in this method.
      FSharpAsync<FSharpOption<FSharpOption<Exception>>> t31 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpOption<Exception>>>((FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>)new StartProcessAsync(wndLog, p));
      return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Exception>>>((FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>)new TryWithHandler(t31));
    }
  }

  /// <summary>
  /// Bind step used by LogAndLaunch so that writing the command-line log entry finishes before
  /// LaunchSqlLocalDb builds the process.
  /// </summary>
  [Serializable]
  internal sealed class BindLogThenLaunch : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder;

    [DebuggerNonUserCode]
    internal BindLogThenLaunch(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<FSharpOption<Exception>>, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class LogAndLaunch : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
  {
    public wndLogin wndLog;
    public string arg;

    [DebuggerNonUserCode]
    internal LogAndLaunch(wndLogin wndLog, string arg)
    {
      this.wndLog = wndLog;
      this.arg = arg;
    }

    public override FSharpAsync<FSharpOption<FSharpOption<Exception>>> Invoke(Unit _arg6)
    {
      // For arg "info" this logs calling : SqlLocalDB.exe info, written before any process exists,
      // so the line appears even when Start later fails.
      FSharpAsync<Unit> t21 = logLocal("calling : SqlLocalDB.exe " + arg, wndLog);
      FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder = (FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>)new LaunchSqlLocalDb(wndLog, arg);
      return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Exception>>>((FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>)new BindLogThenLaunch(t21, binder));
    }
  }

  /// <summary>
  /// Bind step used by LogSeparatorThenLaunch so the separator is logged before the command line.
  /// </summary>
  [Serializable]
  internal sealed class LogBindContinuation : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder;

    [DebuggerNonUserCode]
    internal LogBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<FSharpOption<Exception>>, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class LogSeparatorThenLaunch : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
  {
    public wndLogin wndLog;
    public string arg;

    [DebuggerNonUserCode]
    internal LogSeparatorThenLaunch(wndLogin wndLog, string arg)
    {
      this.wndLog = wndLog;
      this.arg = arg;
    }

    public override FSharpAsync<FSharpOption<FSharpOption<Exception>>> Invoke(Unit unitVar)
    {
      // With arg "info" the log gets the dashes first and then the calling line, so each run
      // begins a visibly separate block in the window's log.
      FSharpAsync<Unit> t18 = logLocal("----------------------", wndLog);
      FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> binder = (FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>)new LogAndLaunch(wndLog, arg);
      return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Exception>>>((FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>)new LogBindContinuation(t18, binder));
    }
  }

  [Serializable]
  internal sealed class RunLocalDbCommand : FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
  {
    /// <summary>
    /// Captured once and reused for every argument string this function is applied to.
    /// </summary>
    public wndLogin wndLog;

    [DebuggerNonUserCode]
    internal RunLocalDbCommand(wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }

    public override FSharpAsync<FSharpOption<FSharpOption<Exception>>> Invoke(string arg)
    {
      // Each argument string gets its own run through TryLoginAsync with the same window; the window is not
      // disabled here.
      return TryLoginAsync(wndLog, arg);
    }
  }

  [Serializable]
  internal sealed class EnableWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLogin wndLog;

    [DebuggerNonUserCode]
    internal EnableWindowAsync(wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }

    /// <summary>
    /// IsEnabled is a WPF property, so this must run on the window's dispatcher thread or WPF
    /// throws; Zero then completes at once with unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg14)
    {
      ((UIElement)wndLog).IsEnabled = true;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Unit-returning variant of the Bind steps above: binder's unit result completes ctxt directly.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class EnableWindowDelayed : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLogin wndLog;

    [DebuggerNonUserCode]
    internal EnableWindowDelayed(wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }

    /// <summary>
    /// Same effect as EnableWindowAsync, so the same dispatcher-thread rule applies; it re-enables
    /// the window and completes with unit straight away.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg15)
    {
      ((UIElement)wndLog).IsEnabled = true;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
}
