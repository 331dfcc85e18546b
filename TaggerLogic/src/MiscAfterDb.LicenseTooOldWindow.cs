/*
 * A window that stays open until a license activation has been removed, with small function and
 * delegate objects that glue F# async code and curried functions to WPF events. When a routed
 * event reaches WindowEventStarter, it starts an async chain. The chain calls
 * activation.removeActivationInBothDatabasesForCurrentUser, which yields two failure flags. It
 * then runs disp, shows a warning box or an info popup chosen by the flags, and last sets the
 * shared canClose cell and closes the window. CloseGuard cancels every Closing event while that
 * cell is false, so the chain's final step is the way this code lets the window close.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using IntrinsicOperators = Microsoft.FSharp.Core.Operators;
using Operators = Microsoft.FSharp.Core.ExtraTopLevelOperators;
using PrintfModule = Microsoft.FSharp.Core.PrintfModule;
using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TaggerLibCSharp;

public static partial class MiscAfterDb
{
  /// <summary>
  /// Turns a curried F# callback taking sender then RoutedEventArgs into a method that fits the
  /// RoutedEventHandler signature.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RoutedEventCallbackAdapter
  {
    /// <summary>
    /// Curried function that receives the sender first and the event args second; it is applied to
    /// both in a single call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    
    public RoutedEventCallbackAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    
    /// <summary>
    /// InvokeFast applies both arguments in one step instead of first building the partial function
    /// for the sender and then calling that.
    /// </summary>
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }
  
  /// <summary>
  /// F# function value mapping a curried routed-event callback to a real RoutedEventHandler
  /// delegate, for code that attaches handlers through F# event helpers.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal RoutedEventHandlerFactory2()
    {
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      // Each call makes a new adapter, so two conversions of the same callback give two distinct
      // delegates; removing a handler needs the same delegate instance that was added.
      return new RoutedEventCallbackAdapter(callback).Invoke;
    }
    
    /// <summary>
    /// The factory has no state, so one shared instance serves every conversion.
    /// </summary>
    internal static readonly RoutedEventHandlerFactory2 RoutedEventHandlerFactoryInstance = new RoutedEventHandlerFactory2();
  }
  
  /// <summary>
  /// Final step of the async chain: it allows closing and then closes the window.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class CloseWindowAction2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    /// <summary>
    /// Mutable cell shared with CloseGuard and the other closures, so a write here is seen by the
    /// Closing handler.
    /// </summary>
    public FSharpRef<bool> canClose;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal CloseWindowAction2(wndLicenseTooOldForThisVersionOfTabbles wx, FSharpRef<bool> canClose)
    {
      this.wx = wx;
      this.canClose = canClose;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      bool item;
      item = true;
      // Must be set before Close, because Close raises Closing synchronously and CloseGuard would
      // cancel it while the cell is still false, leaving the window open.
      this.canClose.contents = item;
      ((Window)this.wx).Close();
      // Zero is an async that completes at once with unit, so the chain ends here with nothing
      // left to run.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  
  /// <summary>
  /// Binder that ignores the unit result of the step before it and continues with a stored
  /// computation, which sequences two async steps.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal ReturnComputation2(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      // The stored computation is delayed, so its body starts only when this returned async is
      // run, after the earlier step has finished.
      return this.computation2;
    }
  }
  
  /// <summary>
  /// Async body that runs computation1 and then hands its unit result to part2, continuing inside
  /// the caller's activation context.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AsyncBindWithPart2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal AsyncBindWithPart2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Bind wires continuation, exception and cancellation through ctxt, so a failure in either
      // step reaches whatever catches the outer async.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }
  }
  
  /// <summary>
  /// Chooses and shows the user message for the outcome of removing the activation, then chains the
  /// window close after it.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class LicenseMessageAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    public FSharpRef<bool> canClose;
    
    /// <summary>
    /// True when removing the activation failed for an internet reason, as reported by the first
    /// tuple item.
    /// </summary>
    public bool licenzaNonLiberataPerErroreInternet;
    
    /// <summary>
    /// True for any other failure; it is checked first, so it wins when both flags are set.
    /// </summary>
    public bool licenzaNonLiberataPerErroreAltro;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal LicenseMessageAsync(wndLicenseTooOldForThisVersionOfTabbles wx, FSharpRef<bool> canClose, bool licenzaNonLiberataPerErroreInternet, bool licenzaNonLiberataPerErroreAltro)
    {
      this.wx = wx;
      this.canClose = canClose;
      this.licenzaNonLiberataPerErroreInternet = licenzaNonLiberataPerErroreInternet;
      this.licenzaNonLiberataPerErroreAltro = licenzaNonLiberataPerErroreAltro;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override FSharpAsync<Unit> Invoke(Unit _arg2)
    {
      FSharpAsync<Unit> part_;
      // Example: flags (true, true) show only the other-error warning; (true, false) show the
      // internet warning; (false, false) show the info popup.
      if (this.licenzaNonLiberataPerErroreAltro)
      {
        // The result is not read; the box offers only OK and passes a null owner window.
        MessageBoxResult item64 = global::TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.activationKeyNotFreedOtherError), Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.warning), (Window)null, MessageBoxButton.OK, true);
        part_ = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        bool licenzaNonLiberataPerErroreInternet = this.licenzaNonLiberataPerErroreInternet;
        if (licenzaNonLiberataPerErroreInternet)
        {
          MessageBoxResult item65 = global::TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.activationKeyNotFreedInternet), Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.warning), (Window)null, MessageBoxButton.OK, true);
          part_ = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          // Neither flag is set, so the removal succeeded and an info popup with an empty list of
          // extra actions is shown in place of a warning box.
          popup.showPopup(Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.infoShort), Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.freeVersion_2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
          part_ = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
      // Whichever branch ran, the message has already been shown while Invoke ran; the async built
      // below only sequences the close after it.
      FSharpAsync<Unit> computation_ = part_;
      FSharpFunc<Unit, FSharpAsync<Unit>> part_2 = new MiscAfterDb.CloseWindowAction2(this.wx, this.canClose);
      // Delay wraps the close so it does not run now, while the async is being built, but only
      // when the bind reaches it.
      FSharpAsync<Unit> computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(part_2);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.ReturnComputation2(computation);
      // Result: run the empty message step, then the delayed close; the window closes whichever
      // message was shown.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindWithPart2(computation_, binder));
    }
  }
  
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AsyncBindWithBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal AsyncBindWithBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// Receives the two failure flags from the activation removal, runs disp first and then the
  /// message-and-close step.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class LicenseCheckResultHandler : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>>
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    public FSharpRef<bool> canClose;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal LicenseCheckResultHandler(wndLicenseTooOldForThisVersionOfTabbles wx, FSharpRef<bool> canClose)
    {
      this.wx = wx;
      this.canClose = canClose;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override FSharpAsync<Unit> Invoke(Tuple<bool, bool> _arg1)
    {
      // Item1 is the internet failure flag and Item2 the other-failure flag; the order must match
      // what the removal call returns.
      bool licenzaNonLiberataPerErroreInternet = _arg1.Item1;
      bool licenzaNonLiberataPerErroreAltro = _arg1.Item2;
      // disp runs to completion before LicenseMessageAsync is invoked, so the message code runs
      // only after it.
      FSharpAsync<Unit> computation_ = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> part_ = new MiscAfterDb.LicenseMessageAsync(this.wx, this.canClose, licenzaNonLiberataPerErroreInternet, licenzaNonLiberataPerErroreAltro);
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindWithBinder(computation_, part_));
    }
  }
  
  /// <summary>
  /// Async body that runs the activation removal and passes its flag pair to the result handler in
  /// the same context.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RemoveActivationBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<bool, bool>> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal RemoveActivationBindStep(FSharpAsync<Tuple<bool, bool>> computation, FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Tuple<bool, bool>>(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// Start of the chain: requests removal of the activation for the current user and routes the
  /// outcome to LicenseCheckResultHandler.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RemoveActivationOnClose : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    public FSharpRef<bool> canClose;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal RemoveActivationOnClose(wndLicenseTooOldForThisVersionOfTabbles wx, FSharpRef<bool> canClose)
    {
      this.wx = wx;
      this.canClose = canClose;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Called only when this function runs, which is when the delayed async built in
      // WindowEventStarter is started.
      FSharpAsync<Tuple<bool, bool>> computation_ = activation.removeActivationInBothDatabasesForCurrentUser();
      FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder = new MiscAfterDb.LicenseCheckResultHandler(this.wx, this.canClose);
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.RemoveActivationBindStep(computation_, binder));
    }
  }
  
  /// <summary>
  /// Routed-event handler that starts the whole remove-activation, message and close sequence.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class WindowEventStarter
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    public FSharpRef<bool> canClose;
    
    public WindowEventStarter(wndLicenseTooOldForThisVersionOfTabbles wx, FSharpRef<bool> canClose)
    {
      this.wx = wx;
      this.canClose = canClose;
    }
    
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpFunc<Unit, FSharpAsync<Unit>> part0_ = new MiscAfterDb.RemoveActivationOnClose(this.wx, this.canClose);
      FSharpAsync<Unit> item;
      // Delay keeps the removal call from running while the async is being built; it starts only
      // when the computation is run.
      item = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(part0_);
      FSharpAsync<Unit> computation = item;
      // StartImmediate runs the first synchronous part on the calling thread, here the UI thread
      // of the event; exceptions other than cancellation go through the crash-report wrapper
      // rather than escaping unobserved.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }
  
  /// <summary>
  /// F# function that subscribes a CancelEventHandler to the window's Closing event; it pairs with
  /// RemoveClosingHandler.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AddClosingHandler : FSharpFunc<global::System.ComponentModel.CancelEventHandler, Unit>
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal AddClosingHandler(wndLicenseTooOldForThisVersionOfTabbles wx)
    {
      this.wx = wx;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override Unit Invoke(global::System.ComponentModel.CancelEventHandler eventDelegate)
    {
      ((Window)this.wx).Closing += eventDelegate;
      // Null is the runtime value of F#'s unit, the only result this function has.
      return null;
    }
  }
  
  /// <summary>
  /// Unsubscribes from Closing; it removes only a delegate instance equal to the one that was
  /// added.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RemoveClosingHandler : FSharpFunc<global::System.ComponentModel.CancelEventHandler, Unit>
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal RemoveClosingHandler(wndLicenseTooOldForThisVersionOfTabbles wx)
    {
      this.wx = wx;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override Unit Invoke(global::System.ComponentModel.CancelEventHandler eventDelegate)
    {
      ((Window)this.wx).Closing -= eventDelegate;
      return null;
    }
  }
  
  /// <summary>
  /// Turns a curried F# callback on sender and CancelEventArgs into a method that fits
  /// CancelEventHandler.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class CancelEventCallbackAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<global::System.ComponentModel.CancelEventArgs, Unit>> callback;
    
    public CancelEventCallbackAdapter(FSharpFunc<object, FSharpFunc<global::System.ComponentModel.CancelEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    
    internal void Invoke(object delegateArg0, global::System.ComponentModel.CancelEventArgs delegateArg1)
    {
      // The callback gets the same CancelEventArgs instance, so setting Cancel inside it affects
      // the pending close.
      FSharpFunc<object, global::System.ComponentModel.CancelEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }
  
  /// <summary>
  /// Stateless F# function that makes CancelEventHandler delegates from curried callbacks, one new
  /// delegate per call.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class CancelEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<global::System.ComponentModel.CancelEventArgs, Unit>>, global::System.ComponentModel.CancelEventHandler>
  {
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal CancelEventHandlerFactory()
    {
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override global::System.ComponentModel.CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.ComponentModel.CancelEventArgs, Unit>> callback)
    {
      return new MiscAfterDb.CancelEventCallbackAdapter(callback).Invoke;
    }
    
    internal static readonly CancelEventHandlerFactory CancelEventHandlerFactoryInstance = new CancelEventHandlerFactory();
  }
  
  /// <summary>
  /// Closing handler that blocks any close of the window, including the system close button, until
  /// canClose is true.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class CloseGuard
  {
    public FSharpRef<bool> canClose;
    
    public CloseGuard(FSharpRef<bool> canClose)
    {
      this.canClose = canClose;
    }
    
    internal void Invoke(object s, global::System.ComponentModel.CancelEventArgs ea)
    {
      // Read on each Closing event, so a close attempted after CloseWindowAction2 has set the cell
      // goes through.
      bool canClose = this.canClose.contents;
      if (!canClose)
      {
        // Cancel keeps the window open; when the cell is true the event is left alone and closing
        // goes ahead.
        ea.Cancel = true;
        return;
      }
    }
  }
  
  /// <summary>
  /// Subscribes an EventHandler to the Tick event of the captured DispatcherTimer.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AddTimerTickHandler : FSharpFunc<global::System.EventHandler, Unit>
  {
    public global::System.Windows.Threading.DispatcherTimer dt;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal AddTimerTickHandler(global::System.Windows.Threading.DispatcherTimer dt)
    {
      this.dt = dt;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override Unit Invoke(global::System.EventHandler eventDelegate)
    {
      this.dt.Tick += eventDelegate;
      return null;
    }
  }
  
  /// <summary>
  /// Unsubscribes from Tick; it needs the same delegate instance that was added to take effect.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RemoveTimerTickHandler : FSharpFunc<global::System.EventHandler, Unit>
  {
    public global::System.Windows.Threading.DispatcherTimer dt;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal RemoveTimerTickHandler(global::System.Windows.Threading.DispatcherTimer dt)
    {
      this.dt = dt;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override Unit Invoke(global::System.EventHandler eventDelegate)
    {
      this.dt.Tick -= eventDelegate;
      return null;
    }
  }
  
  /// <summary>
  /// Turns a curried F# callback on sender and EventArgs into a method that fits EventHandler, as
  /// used for timer ticks.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class EventCallbackAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<global::System.EventArgs, Unit>> callback;
    
    public EventCallbackAdapter(FSharpFunc<object, FSharpFunc<global::System.EventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    
    internal void Invoke(object delegateArg0, global::System.EventArgs delegateArg1)
    {
      FSharpFunc<object, global::System.EventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }
  
  /// <summary>
  /// Stateless F# function that wraps curried EventArgs callbacks into new EventHandler delegates,
  /// one per call.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class EventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<global::System.EventArgs, Unit>>, global::System.EventHandler>
  {
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal EventHandlerFactory2()
    {
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override global::System.EventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.EventArgs, Unit>> callback)
    {
      return new MiscAfterDb.EventCallbackAdapter(callback).Invoke;
    }
    
    internal static readonly EventHandlerFactory2 EventHandlerFactoryInstance = new EventHandlerFactory2();
  }
  
  /// <summary>
  /// Holds the window, a DispatcherTimer, a start-time cell and the shared canClose cell together
  /// as one captured state object.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class TimerState
  {
    public wndLicenseTooOldForThisVersionOfTabbles wx;
    
    public global::System.Windows.Threading.DispatcherTimer dt;
    
    /// <summary>
    /// A ref cell rather than a plain field, so a new DateTime written through it is seen by every
    /// holder of the same cell.
    /// </summary>
    public FSharpRef<DateTime> startTime;
    
    public FSharpRef<bool> canClose;
    
    public TimerState(wndLicenseTooOldForThisVersionOfTabbles wx, global::System.Windows.Threading.DispatcherTimer dt, FSharpRef<DateTime> startTime, FSharpRef<bool> canClose)
    {
      this.wx = wx;
      this.dt = dt;
      this.startTime = startTime;
      this.canClose = canClose;
    }
  }
  
  /// <summary>
  /// Subscribes a RoutedEventHandler to the Click event of the captured Button through its
  /// ButtonBase event.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AddButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal AddButtonClickHandler(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      ((ButtonBase)this.eventTarget).Click += eventDelegate;
      return null;
    }
  }
  
  /// <summary>
  /// Unsubscribes from the button's Click event; it must receive the same delegate instance that
  /// was added.
  /// </summary>
  [Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RemoveButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Button eventTarget;
    
    [DebuggerNonUserCode, global::System.Runtime.CompilerServices.CompilerGenerated]
    internal RemoveButtonClickHandler(global::System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      ((ButtonBase)this.eventTarget).Click -= eventDelegate;
      return null;
    }
  }
}
