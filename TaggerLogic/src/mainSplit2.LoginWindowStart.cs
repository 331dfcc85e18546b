/*
 * Runs the local-database branch of the login window as an F# async workflow built from function
 * objects, and adapts F# callbacks into WPF event handlers. A click handler starts the workflow on
 * the calling thread. The workflow sets the global mode to local and runs Tabbles_decl.disp(). It
 * then checks for the SqlLocalDB tool, creates a local instance and branches on the outcome:
 * failures are logged into the window and re-enable steps follow, while success logs instance info
 * and moves on to a local connection step. Each Bind* class chains one computation to the next
 * function, so step order is fixed by what gets passed to their constructors. The shared lUid
 * reference and the window wndLog are handed unchanged down the chain.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class mainSplit2
{
  internal sealed partial class LoginContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Runs after the instance info step: it writes a separator line to the window log, then hands
    /// lUid, wndLog, nameEmail and doCommand unchanged to LocalConnectionStep, so the separator
    /// comes before anything that step logs.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = mainSplit2.logLocal("----------------------", wndLog);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LocalConnectionStep(lUid, wndLog, nameEmail, doCommand);

      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new ComposedBindStep(computation, binder));
    }
  }

  /// <summary>
  /// Lets a prebuilt async serve as a Bind continuation: the unit result of the previous step is
  /// ignored, and the same computation2 instance is returned on every call.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation4 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ReturnComputation4(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Runs computation1 inside the given activation and, when it finishes, calls part2 with its unit
  /// result; CreateErrorHandler uses it to order the guarded info step before the login
  /// continuation.
  /// </summary>
  [Serializable]
  internal sealed class BindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal BindContinuation2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Chooses what follows the instance-create command. The result is a nested option: None means
  /// success, Some(Some ex) means an exception, and Some(None) means a non-zero exit code.
  /// </summary>
  [Serializable]
  internal sealed class CreateErrorHandler : FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>>
  {
    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    public TaggerLibCSharp.wndLogin wndLog;
    public string nameEmail;
    public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand;
    [DebuggerNonUserCode]
    internal CreateErrorHandler(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog, string nameEmail, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand)
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
      this.nameEmail = nameEmail;
      this.doCommand = doCommand;
    }
    public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpOption<Exception>> err)
    {
      // An F# None is held as null, so this test separates success from failure; a null err.Value
      // is the inner None, meaning the exit-code case.
      if (err != null)
      {
        if (err.Value != null)
        {
          // Neither failure branch reaches LoginContinuation: each logs a message and then runs a
          // window step (EnableWindowAsync here, EnableWindowDelayed below) after the disable done
          // in LocalDbInstallStep.
          FSharpAsync<Unit> logError = mainSplit2.logLocal("error create: " + Tabbles_decl.stringOfException(err.Value.Value), wndLog);
          return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep3(logError, new EnableWindowAsync(wndLog)));
        }
        FSharpAsync<Unit> logExitCode = mainSplit2.logLocal("error create: exit code non zero", wndLog);
        return AsyncPrimitives.MakeAsync<Unit>(new AsyncUnitBind(logExitCode, new EnableWindowDelayed(wndLog)));
      }
      // Success path. Delay builds the info step without running it, and TryWithErrorLogging wraps
      // it with the same window.
      FSharpAsync<Unit> instanceInfo = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LogLocalDbInstanceInfo(wndLog));
      FSharpAsync<Unit> guarded = AsyncPrimitives.MakeAsync<Unit>(new TryWithErrorLogging(wndLog, instanceInfo));
      FSharpAsync<Unit> continuation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoginContinuation(lUid, wndLog, nameEmail, doCommand));
      // The login continuation starts only after the guarded info step completes;
      // ReturnComputation4 adapts the prebuilt continuation into a binder.
      return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation2(guarded, new ReturnComputation4(continuation)));
    }
  }

  /// <summary>
  /// Runs the instance-create computation and passes its nested-option outcome to binder, which is
  /// CreateErrorHandler in LocalDbInstallStep.
  /// </summary>
  [Serializable]
  internal sealed class BindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<FSharpOption<Exception>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindStep4(FSharpAsync<FSharpOption<FSharpOption<Exception>>> computation, FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpOption<FSharpOption<Exception>>>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class LocalDbInstallStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    public TaggerLibCSharp.wndLogin wndLog;
    [DebuggerNonUserCode]
    internal LocalDbInstallStep(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Shows and clears the log box and disables the window while the async steps run. The
      // missing-tool branch below re-enables it itself, and CreateErrorHandler's failure branches
      // follow up afterwards.
      wndLog.txtLogLocal.Visibility = Visibility.Visible;
      wndLog.IsEnabled = false;
      wndLog.txtLogLocal.Clear();

      // Only this one fixed path is checked; if the tool is not there, no instance is created.
      if (!System.IO.File.Exists(@"C:\Program Files\Microsoft SQL Server\120\Tools\Binn\SqlLocalDB.exe"))
      {
        TaggerLibCSharp.wndInstallLocaldbManually wnd = new TaggerLibCSharp.wndInstallLocaldbManually();
        wnd.Owner = wndLog;
        wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        // ShowDialog blocks until the manual-install window closes. The login window is then
        // re-enabled and an empty async ends the workflow.
        wnd.ShowDialog();
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      // nameEmail depends only on the global gIsConfid flag. It is not used here but travels
      // through CreateErrorHandler to the later steps.
      string nameEmail = Tabbles_decl.gIsConfid ? "confidential" : "tabbles4";
      FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand = new RunLocalDbCommand(wndLog);
      // Builds the create command from dNomeIstanzaLocalDb; in SqlLocalDB command syntax, -s also
      // starts the instance after creating it.
      FSharpAsync<FSharpOption<FSharpOption<Exception>>> createInstance = mainSplit2.TryLoginAsync(wndLog, "create " + mainSplit2.dNomeIstanzaLocalDb + " -s");
      FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>> binder = new CreateErrorHandler(lUid, wndLog, nameEmail, doCommand);
      return AsyncPrimitives.MakeAsync<Unit>(new BindStep4(createInstance, binder));
    }
  }

  /// <summary>
  /// Unit-to-unit bind that LoginWindowStart uses to run Tabbles_decl.disp() before
  /// LocalDbInstallStep.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  internal sealed class LoginWindowStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    public TaggerLibCSharp.wndLogin wndLog;
    [DebuggerNonUserCode]
    internal  LoginWindowStart(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The mode is set before any other step, so it stays set to local even when the install
      // check ends the workflow early.
      Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(Tabbles_decl.tabblesMode.TmLocal);
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LocalDbInstallStep(lUid, wndLog);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new BindUnitStep4(computation, binder));
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class LoginClickHandler
  {
    public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    public TaggerLibCSharp.wndLogin wndLog;
    public LoginClickHandler(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
    }
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // Delay keeps the body from running until it is started. StartImmediate starts it on the
      // current (UI) thread, and later steps touch WPF controls directly. The null option passes
      // None, so no explicit cancellation token is used.
      FSharpAsync<Unit> fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new LoginWindowStart(lUid, wndLog));
      Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fSharpAsync), (FSharpOption<System.Threading.CancellationToken>) null);
    }
  }

  /// <summary>
  /// The add half of a Click event pair; it returns the F# unit value, which is null.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    [DebuggerNonUserCode]
    internal  ButtonClickSubscriber(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Click += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// The remove half; the delegate passed in must be the same instance that was added, or the
  /// handler stays attached.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    [DebuggerNonUserCode]
    internal  ButtonClickUnsubscriber(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Bridges a curried F# callback (sender, then args) to the two-argument delegate WPF calls;
  /// InvokeFast applies both arguments in one call.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RoutedEventHandlerAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public  RoutedEventHandlerAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Turns a callback into a RoutedEventHandler. Each call creates a new adapter, so two calls with
  /// the same callback give delegates that do not compare equal. Instance is a shared, stateless
  /// object.
  /// </summary>
  [Serializable]
  internal sealed class RoutedEventHandlerFactory7 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal  RoutedEventHandlerFactory7()
    {
    }
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new RoutedEventHandlerAdapter(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory7 Instance = new RoutedEventHandlerFactory7();
  }

  /// <summary>
  /// Closes the login window when the subscribed routed event fires.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CloseWindowHandler
  {
    public TaggerLibCSharp.wndLogin wndLog;
    public  CloseWindowHandler(TaggerLibCSharp.wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }
    internal void Invoke(object s, RoutedEventArgs ea) => this.wndLog.Close();
  }

  /// <summary>
  /// The add half of a MouseLeftButtonDown pair on a TextBlock; it returns unit as null.
  /// </summary>
  [Serializable]
  internal sealed class TextBlockMouseDownSubscriber : FSharpFunc<global::System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.TextBlock eventTarget;
    [DebuggerNonUserCode]
    internal  TextBlockMouseDownSubscriber(global::System.Windows.Controls.TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(global::System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      eventTarget.MouseLeftButtonDown += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// The remove half of the TextBlock pair; it needs the same delegate instance that was added.
  /// </summary>
  [Serializable]
  internal sealed class TextBlockMouseDownUnsubscriber : FSharpFunc<global::System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.TextBlock eventTarget;
    [DebuggerNonUserCode]
    internal  TextBlockMouseDownUnsubscriber(global::System.Windows.Controls.TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(global::System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      eventTarget.MouseLeftButtonDown -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Same bridge as RoutedEventHandlerAdapter, but for mouse-button events.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MouseButtonEventAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
    public  MouseButtonEventAdapter(FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(object delegateArg0, global::System.Windows.Input.MouseButtonEventArgs delegateArg1)
    {
      FSharpFunc<object, global::System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Wraps each callback in a new MouseButtonEventAdapter; Instance is shared.
  /// </summary>
  [Serializable]
  internal sealed class MouseButtonHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>>, global::System.Windows.Input.MouseButtonEventHandler>
  {
    [DebuggerNonUserCode]
    internal  MouseButtonHandlerFactory3()
    {
    }
    public override global::System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
    {
      return new global::System.Windows.Input.MouseButtonEventHandler(new MouseButtonEventAdapter(callback).Invoke);
    }

    internal static readonly MouseButtonHandlerFactory3 Instance = new MouseButtonHandlerFactory3();
  }

  /// <summary>
  /// Closes the login window on a left mouse press on the subscribed element.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CloseOnMouseHandler
  {
    public TaggerLibCSharp.wndLogin wndLog;
    public  CloseOnMouseHandler(TaggerLibCSharp.wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }
    internal void Invoke(object s, global::System.Windows.Input.MouseButtonEventArgs ea)
    {
      this.wndLog.Close();
    }
  }

  [Serializable]
  internal sealed partial class AttachClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
  {
    /// <summary>
    /// The button whose Click event this subscriber targets.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
  }
}
