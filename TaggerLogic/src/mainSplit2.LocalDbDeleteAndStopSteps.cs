/*
 * Stops a LocalDb instance and then deletes it as one asynchronous chain, logging each stage to a
 * login window's log. A caller-supplied doCommand runs a command string and yields a nested
 * option: None for success, Some(Some ex) when the command raised ex, and Some(None) for a nonzero
 * exit code. StopInstanceLogStep2 logs, StopInstanceStep2 issues "stop", and StopResultHandler
 * picks the next step. On success, DeleteInstanceStep issues "delete" and DeleteResultHandler
 * reports the outcome. Small binder classes each run one computation through AsyncPrimitives.Bind
 * and pass its result to the next function.
 */
using System;
using System.Data.Common;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;
using static System.Math;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Control.FSharpAsync;

public static partial class mainSplit2
{
  internal sealed partial class DeleteFailedNotice : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Runs only when the delete command raised an exception, after that exception has been logged.
    /// It shows a blocking error box with the OK button and returns an already-completed async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg37)
    {
      TaggerLibCSharp.MessageBox.Show(
          "The database was present but the mdf was not. Failed deleting the instance and the db. Please contact us at support@helpdesk.example.",
          sd(Resource1.error),
          (Window)null,
          MessageBoxButton.OK,
          false);
      return DefaultAsyncBuilder.Zero();
    }
    /// <summary>
    /// A single shared instance is enough because the notice captures no state.
    /// </summary>
    internal static readonly DeleteFailedNotice Instance = new DeleteFailedNotice();
  }
  /// <summary>
  /// Binds a unit-valued computation to a unit continuation. DeleteResultHandler uses it so the
  /// failure notice appears only after the log write finishes.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindThen(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }
    /// <summary>
    /// AsyncPrimitives.Bind runs computation in ctxt and then invokes binder with its result, so
    /// the two steps never overlap.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
  /// <summary>
  /// Turns the nested-option result of the "delete" command into a log entry, an error box or a
  /// success message.
  /// </summary>
  [Serializable]
  internal sealed class DeleteResultHandler<b> : FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> where b : Exception
  {
    public wndLogin wndLog;
    [DebuggerNonUserCode]
    internal DeleteResultHandler(wndLogin wndLog) : base() => this.wndLog = wndLog;
    /// <summary>
    /// Trace: Some(Some ex) logs the exception text and then shows DeleteFailedNotice. Some(None)
    /// logs only the nonzero exit code. None (a null reference for FSharpOption) means the delete
    /// succeeded.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpOption<b>> err)
    {
      if (err != null)
        if (err.Value != null)
          return AsyncPrimitives.MakeAsync<Unit>(
              new AsyncBindThen(
                  logLocal($"error delete instance: {stringOfException(err.Value.Value)}", this.wndLog),
                  DeleteFailedNotice.Instance));
        else
          return AsyncPrimitives.MakeAsync<Unit>(
              new BindUnitStepC(
                  logLocal("error delete: exit code non zero", this.wndLog),
                  CompletedUnitStepAlt.Instance));
      else
      {
        // Only the full success path reaches this message. It asks the user to press "Go" again
        // and does not restart anything itself.
        TaggerLibCSharp.MessageBox.Show(
            "I have successfully setup the database. Please press \"Go\" again.",
            "Press \"GO\" again",
            (Window)null,
            MessageBoxButton.OK,
            false);
        return DefaultAsyncBuilder.Zero();
      }
    }
  }
  /// <summary>
  /// Binds the delete command's async result to DeleteResultHandler. The generic type b carries the
  /// exception type produced by doCommand.
  /// </summary>
  [Serializable]
  internal sealed class DeleteResultBind<b> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> where b : Exception
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<FSharpOption<b>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal DeleteResultBind(FSharpAsync<FSharpOption<FSharpOption<b>>> computation, FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, FSharpOption<FSharpOption<b>>>(ctxt, this.computation, this.binder);
  }
  /// <summary>
  /// Issues the delete command once the "Deleting" log entry has been written.
  /// </summary>
  [Serializable]
  internal sealed class DeleteInstanceStep<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception
  {
    public wndLogin wndLog;
    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;
    [DebuggerNonUserCode]
    internal DeleteInstanceStep(wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand) : base()
    {
      this.wndLog = wndLog;
      this.doCommand = doCommand;
    }
    /// <summary>
    /// The command text is "delete " followed by dNomeIstanzaLocalDb, so stop and delete always
    /// target the same instance name.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg34) =>
      AsyncPrimitives.MakeAsync<Unit>(
          new DeleteResultBind<b>(
              this.doCommand.Invoke($"delete {dNomeIstanzaLocalDb}"),
              new DeleteResultHandler<b>(this.wndLog)));
  }
  /// <summary>
  /// Sequences the "Deleting the LocalDb instance..." log write ahead of DeleteInstanceStep.
  /// </summary>
  [Serializable]
  internal sealed class ContinueAfterDelete : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal ContinueAfterDelete(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
  /// <summary>
  /// The final step of the stop branch, which sets the window's IsEnabled back to true.
  /// </summary>
  [Serializable]
  internal sealed class EnableWindowStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLogin wndLog;
    [DebuggerNonUserCode]
    internal EnableWindowStep(wndLogin wndLog) : base() => this.wndLog = wndLog;
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // This runs after every outcome of the stop command, including the whole delete sequence on
      // success.
      this.wndLog.IsEnabled = true;
      return DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Ignores its unit argument and returns the computation it was built with. This lets a
  /// ready-made async stand in as the continuation of a bind.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ReturnComputation3(FSharpAsync<Unit> computation2) : base() => this.computation2 = computation2;
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }
  /// <summary>
  /// Runs computation1 and then part2. StopResultHandler uses it to attach the window-enable step
  /// after whichever branch it chose.
  /// </summary>
  [Serializable]
  internal sealed class SequencedStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal SequencedStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) : base()
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
  }
  /// <summary>
  /// Decides what follows the "stop" command, then always re-enables the window after that branch
  /// completes.
  /// </summary>
  [Serializable]
  internal sealed class StopResultHandler<b> : FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> where b : Exception
  {
    public wndLogin wndLog;
    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;
    [DebuggerNonUserCode]
    internal StopResultHandler(wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand) : base()
    {
      this.wndLog = wndLog;
      this.doCommand = doCommand;
    }
    public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpOption<b>> err)
    {
      // Holds the branch chosen from err. It is built first and then wrapped so the enable step
      // runs after it.
      FSharpAsync<Unit> afterStop;
      // Some(Some ex) logs the exception text and shows the mdf-missing message. Some(None) logs a
      // nonzero exit code. None logs "Deleting..." and continues to the delete step using the same
      // doCommand.
      if (err != null)
        if (err.Value != null)
          afterStop = AsyncPrimitives.MakeAsync<Unit>(
              new BindUnitStepB(
                  logLocal($"error stop instance: {stringOfException(err.Value.Value)}", this.wndLog),
                  ShowMdfMissingMessage.Instance));
        else
          afterStop = AsyncPrimitives.MakeAsync<Unit>(
              new BindUnitStepAlt(
                  logLocal("error stop: exit code non zero", this.wndLog),
                  CompletedUnitStep.Instance));
      else
        afterStop = AsyncPrimitives.MakeAsync<Unit>(
            new ContinueAfterDelete(
                logLocal("Deleting the LocalDb instance...", this.wndLog),
                new DeleteInstanceStep<b>(this.wndLog, this.doCommand)));
      // Delay defers setting IsEnabled until the chain actually reaches this step. Without it, the
      // window would be enabled while the stop and delete commands are still running.
      return AsyncPrimitives.MakeAsync<Unit>(
          new SequencedStep(
              afterStop,
              new ReturnComputation3(
                  DefaultAsyncBuilder.Delay<Unit>(new EnableWindowStep(this.wndLog)))));
    }
  }
  /// <summary>
  /// Binds the stop command's async result to StopResultHandler, with the same nested-option shape
  /// as the delete result.
  /// </summary>
  [Serializable]
  internal sealed class StopResultBind<b> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> where b : Exception
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<FSharpOption<b>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal StopResultBind(FSharpAsync<FSharpOption<FSharpOption<b>>> computation, FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, FSharpOption<FSharpOption<b>>>(ctxt, this.computation, this.binder);
  }
  /// <summary>
  /// Issues the stop command and routes its result to StopResultHandler. The handler receives the
  /// same doCommand so the later delete runs through the same channel.
  /// </summary>
  [Serializable]
  internal sealed class StopInstanceStep2<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception
  {
    public wndLogin wndLog;
    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;
    [DebuggerNonUserCode]
    internal StopInstanceStep2(wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand) : base()
    {
      this.wndLog = wndLog;
      this.doCommand = doCommand;
    }
    /// <summary>
    /// The command text is "stop " followed by dNomeIstanzaLocalDb. The instance is stopped before
    /// it is deleted.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg30) =>
      AsyncPrimitives.MakeAsync<Unit>(
          new StopResultBind<b>(
              this.doCommand.Invoke($"stop {dNomeIstanzaLocalDb}"),
              new StopResultHandler<b>(this.wndLog, this.doCommand)));
  }
  /// <summary>
  /// Sequences the "Stopping the instance..." log write ahead of StopInstanceStep2.
  /// </summary>
  [Serializable]
  internal sealed class ContinueAfterLog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal ContinueAfterLog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
  /// <summary>
  /// Entry step of this chain: it logs first and then stops the instance. Each log write finishes
  /// before the command starts.
  /// </summary>
  [Serializable]
  internal sealed class StopInstanceLogStep2<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception
  {
    public wndLogin wndLog;
    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;
    [DebuggerNonUserCode]
    internal StopInstanceLogStep2(wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand) : base()
    {
      this.wndLog = wndLog;
      this.doCommand = doCommand;
    }
    /// <summary>
    /// The log computation is created here but only runs when the returned async is started.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg29) =>
      AsyncPrimitives.MakeAsync<Unit>(
          new ContinueAfterLog(
              logLocal("Stopping the instance...", this.wndLog),
              new StopInstanceStep2<b>(this.wndLog, this.doCommand)));
  }
  /// <summary>
  /// Another unit-to-unit bind of the same shape as ContinueAfterLog. It runs computation and then
  /// passes the unit result to binder.
  /// </summary>
  [Serializable]
  internal sealed class ContinueAfterStop : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal ContinueAfterStop(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
  [Serializable]
  internal sealed partial class EmptyAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Captures no fields, so the constructor only calls the base FSharpFunc constructor.
    /// </summary>
    [DebuggerNonUserCode]
    internal EmptyAsyncStep() : base()
    {
    }
  }
}
