/*
 * Wires a file panel window's closing, history submenu and mouse handling to asynchronous F# work.
 * On Closing, FilePanelClosingHandler starts a computation built by AsyncStartupFlow, which first
 * runs Tabbles_decl.bg(). It then binds CriticalSectionAsync, which runs FilePanelClosingWork(fp)
 * inside Tabbles_decl.critSec and continues with ClosingContinuation.Instance. Subscriber and
 * unsubscriber pairs each add or remove a delegate on one WPF event, and the factory classes turn
 * curried F# callbacks into those delegates. RecentMenuFiller hands three singleton activators to
 * mainSplit2.fillHistoryMenu, and every computation started here goes through
 * Misc.catchAsyncExcAndShowCrashExceptCanceled before StartImmediate.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using static Misc;

public static partial class mainSplit3
{
  /// <summary>
  /// One bind step of the closing flow. When activated, it runs computation and feeds its unit
  /// result to binder, all within the caller's async context ctxt, so continuations and the
  /// cancellation token carry through.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Computation to run first, set once in the constructor; CriticalSectionAsync supplies the
    /// critSec-wrapped closing work.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    /// <summary>
    /// Continuation applied after computation finishes; CriticalSectionAsync passes
    /// ClosingContinuation.Instance here.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Second stage of the closing flow, reached after Tabbles_decl.bg() completes. Each call builds
  /// a fresh async that runs the panel's closing work under Tabbles_decl.critSec and then
  /// ClosingContinuation.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CriticalSectionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal CriticalSectionAsync(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    /// <summary>
    /// unitArg is the result of bg() and is not used.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      // A new FilePanelClosingWork is made per call around the same panel; critSec turns it into
      // the async that must finish before the binder runs.
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new FilePanelClosingWork(fp));
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = ClosingContinuation.Instance;
      // MakeAsync only wraps the bind step, so nothing runs until the enclosing Bind starts the
      // returned async.
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep4(computation, binder));
    }
  }

  /// <summary>
  /// Same bind pattern as AsyncBindStep4, used for the outer stage: computation is
  /// Tabbles_decl.bg() and binder is a CriticalSectionAsync for the same panel.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindThenStart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindThenStart(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Entry stage of the closing flow. Because it is passed to Delay, the async chain is created
  /// when the computation starts, not when the handler builds it.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncStartupFlow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal AsyncStartupFlow(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    /// <summary>
    /// The chain is bg() followed by CriticalSectionAsync(fp), so the closing work starts only
    /// after bg() has produced its result.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      // The binder captures the same fp, so every stage acts on the panel held by the handler.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new CriticalSectionAsync(fp);
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindThenStart(computation, binder));
    }
  }

  /// <summary>
  /// Target of the Closing delegate for one file panel; it keeps the panel so the async flow can
  /// still reach it after the event handler returns.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.SpecialName]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class FilePanelClosingHandler
  {
    public wnd_file_panel fp;

    public FilePanelClosingHandler(wnd_file_panel fp)
    {
      this.fp = fp;
    }

    /// <summary>
    /// Returns without touching ea.Cancel, so this handler never cancels the close; s is not used.
    /// </summary>
    internal void Invoke(object s, System.ComponentModel.CancelEventArgs ea)
    {
      // Delay defers AsyncStartupFlow.Invoke until StartImmediate begins the computation.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncStartupFlow(fp));
      // StartImmediate runs on the calling thread until the first asynchronous wait; then the
      // Closing handler returns while the rest continues. Passing null gives no cancellation
      // token, so the default token is used.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Adds a delegate to the panel's Closed event; ClosedUnsubscriber removes it, so together they
  /// let a caller attach and later detach one handler.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ClosedSubscriber : FSharpFunc<EventHandler, Unit>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal ClosedSubscriber(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    /// <summary>
    /// The cast selects the Closed event declared on System.Windows.Window.
    /// </summary>
    public override Unit Invoke(EventHandler eventDelegate)
    {
      ((System.Windows.Window)fp).Closed += eventDelegate;
      // F# represents unit as null, so null is the unit result.
      return null;
    }
  }

  /// <summary>
  /// -= matches by delegate equality. It removes a handler only when given a delegate equal to the
  /// one added; otherwise the event is left unchanged.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ClosedUnsubscriber : FSharpFunc<EventHandler, Unit>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal ClosedUnsubscriber(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    public override Unit Invoke(EventHandler eventDelegate)
    {
      ((System.Windows.Window)fp).Closed -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Bridges a curried F# callback to the two-argument EventHandler signature. While the delegate
  /// is subscribed, it keeps this adapter and the callback alive.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.SpecialName]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class EventHandlerAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.EventArgs, Unit>> callback;

    public EventHandlerAdapter(FSharpFunc<object, FSharpFunc<System.EventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.EventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call. It uses the direct two-argument path when
      // callback is an optimized closure, and otherwise applies the sender and then the args.
      FSharpFunc<object, System.EventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless converter from an F# callback to an EventHandler. Each call makes a new adapter, so
  /// two calls on the same callback give unequal delegates, and one cannot be used to unsubscribe
  /// the other.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.EventArgs, Unit>>, EventHandler>
  {
    [DebuggerNonUserCode]
    internal EventHandlerFactory2() : base()
    {
    }

    public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<System.EventArgs, Unit>> callback)
    {
      return new EventHandler(new EventHandlerAdapter(callback).Invoke);
    }

    /// <summary>
    /// The factory has no fields, so one shared instance is enough.
    /// </summary>
    internal static readonly EventHandlerFactory2 Instance = new EventHandlerFactory2();
  }

  /// <summary>
  /// EventArgs handler that empties the item collection of the panel's tv control.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.SpecialName]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ClearTreeItemsHandler
  {
    public wnd_file_panel fp;

    public ClearTreeItemsHandler(wnd_file_panel fp)
    {
      this.fp = fp;
    }

    /// <summary>
    /// s and ea are not used. WPF's Items.Clear throws InvalidOperationException while the
    /// control's ItemsSource is set.
    /// </summary>
    internal void Invoke(object s, System.EventArgs ea)
    {
      ((System.Windows.Controls.ItemsControl)fp.tv).Items.Clear();
    }
  }

  /// <summary>
  /// Adds a handler to SubmenuOpened on the MenuItem given at construction;
  /// SubmenuOpenedUnsubscriber removes it.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SubmenuOpenedSubscriber : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public System.Windows.Controls.MenuItem eventTarget;

    [DebuggerNonUserCode]
    internal SubmenuOpenedSubscriber(System.Windows.Controls.MenuItem eventTarget) : base()
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      eventTarget.SubmenuOpened += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removal counterpart on the same MenuItem; only a delegate equal to the one added is removed.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SubmenuOpenedUnsubscriber : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public System.Windows.Controls.MenuItem eventTarget;

    [DebuggerNonUserCode]
    internal SubmenuOpenedUnsubscriber(System.Windows.Controls.MenuItem eventTarget) : base()
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      eventTarget.SubmenuOpened -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Same adapter pattern as EventHandlerAdapter, for RoutedEventHandler.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.SpecialName]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class RoutedEventAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

    public RoutedEventAdapter(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Builds a new RoutedEventHandler on each call; as with EventHandlerFactory2, separate calls
  /// give unequal delegates.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RoutedEventHandlerFactory5 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal RoutedEventHandlerFactory5() : base()
    {
    }

    public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      return new System.Windows.RoutedEventHandler(new RoutedEventAdapter(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory5 Instance = new RoutedEventHandlerFactory5();
  }

  /// <summary>
  /// Stateless five-argument function that forwards to mainRec.activateSearchDesktop; it is the
  /// first function passed to fillHistoryMenu.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SearchDesktopActivator : OptimizedClosures.FSharpFunc<FSharpOption<string>, logicalTabbleWithInitData, TabOrigin, FSharpOption<ctToHighlight>, userData, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal SearchDesktopActivator() : base()
    {
    }

    /// <summary>
    /// Arguments pass through unchanged and in order; the returned async is not started here.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpOption<string> mPrefillSearch, logicalTabbleWithInitData ak, TabOrigin htwa, FSharpOption<ctToHighlight> ctToHighlight, userData uid)
    {
      return mainRec.activateSearchDesktop(mPrefillSearch, ak, htwa, ctToHighlight, uid);
    }

    internal static readonly SearchDesktopActivator Instance = new SearchDesktopActivator();
  }

  /// <summary>
  /// Curried function for file panel search. The first call captures ak, htwa, save_undo_info, fp
  /// and ctToHighlight, and returns a SearchFpActivator that waits for the remaining three values.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SearchFpActivatorFactory : OptimizedClosures.FSharpFunc<phTabble, TabOrigin, bool, wnd_file_panel, FSharpOption<ctToHighlight>, FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>
  {
    [DebuggerNonUserCode]
    internal SearchFpActivatorFactory() : base()
    {
    }

    /// <summary>
    /// Example: Invoke(ak, htwa, true, fp, None) returns a closure; applying that closure to rf,
    /// uid and dat calls activateSearchFp with all eight values.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>> Invoke(phTabble ak, TabOrigin htwa, bool save_undo_info, wnd_file_panel fp, FSharpOption<ctToHighlight> ctToHighlight)
    {
      return new SearchFpActivator(this, ak, htwa, save_undo_info, fp, ctToHighlight);
    }

    internal static readonly SearchFpActivatorFactory Instance = new SearchFpActivatorFactory();
  }

  /// <summary>
  /// Holds the five values captured by SearchFpActivatorFactory. One instance can be applied many
  /// times, and each application yields a new async.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SearchFpActivator : OptimizedClosures.FSharpFunc<reset_file_filter, userData, initTabbleElementData, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public SearchFpActivatorFactory Parent;

    public phTabble ak;

    public TabOrigin htwa;

    public bool save_undo_info;

    public wnd_file_panel fp;

    public FSharpOption<ctToHighlight> ctToHighlight;

    [DebuggerNonUserCode]
    internal SearchFpActivator(SearchFpActivatorFactory parent, phTabble ak, TabOrigin htwa, bool save_undo_info, wnd_file_panel fp, FSharpOption<ctToHighlight> ctToHighlight) : base()
    {
      this.Parent = parent;
      this.ak = ak;
      this.htwa = htwa;
      this.save_undo_info = save_undo_info;
      this.fp = fp;
      this.ctToHighlight = ctToHighlight;
    }

    /// <summary>
    /// Forwards the five captured values first, then rf, uid and dat; it starts no async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(reset_file_filter rf, userData uid, initTabbleElementData dat)
    {
      phTabble ak = this.ak;
      TabOrigin htwa = this.htwa;
      bool save_undo_info = this.save_undo_info;
      wnd_file_panel fp = this.fp;
      FSharpOption<ctToHighlight> ctToHighlight = this.ctToHighlight;
      return mainRec.activateSearchFp(ak, htwa, save_undo_info, fp, ctToHighlight, rf, uid, dat);
    }
  }

  /// <summary>
  /// Stateless five-argument function that forwards to mainSplit2b.createComboSearchFp; it is the
  /// third function handed to fillHistoryMenu.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ComboSearchCreator : OptimizedClosures.FSharpFunc<bool, FSharpList<AkaEntry>, bool, wnd_file_panel, userData, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ComboSearchCreator() : base()
    {
    }

    /// <summary>
    /// Arguments pass through unchanged; the result is an async that has not been started.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool resetTextFilter, FSharpList<AkaEntry> akas, bool save_undo_info, wnd_file_panel fp, userData uid)
    {
      return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
    }

    internal static readonly ComboSearchCreator Instance = new ComboSearchCreator();
  }

  /// <summary>
  /// Routed-event handler, tied to one panel and one userData, that runs mainSplit2.fillHistoryMenu
  /// on the panel's miRecent menu item.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.SpecialName]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class RecentMenuFiller
  {
    public wnd_file_panel fp;

    public userData uid;

    public RecentMenuFiller(wnd_file_panel fp, userData uid)
    {
      this.fp = fp;
      this.uid = uid;
    }

    /// <summary>
    /// s and ea are not used. Every call starts a new fill, and a fill that is still running is
    /// neither awaited nor cancelled.
    /// </summary>
    internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
    {
      // fillHistoryMenu receives the desktop activator, the file panel activator factory, the
      // combo creator, fp.miRecent, fp wrapped in Some, and uid. Its generic parameters are fixed
      // to string, ctToHighlight and ctToHighlight.
      FSharpAsync<Unit> computation = mainSplit2.fillHistoryMenu<string, ctToHighlight, ctToHighlight>(SearchDesktopActivator.Instance, SearchFpActivatorFactory.Instance, ComboSearchCreator.Instance, fp.miRecent, FSharpOption<wnd_file_panel>.Some(fp), uid);
      // Started like the closing flow: it runs on the current thread up to its first asynchronous
      // wait and uses the default cancellation token.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Adds a delegate to the panel's MouseMove event, reached through the UIElement base;
  /// MouseMoveUnsubscriber removes it.
  /// </summary>
  [global::System.Serializable]
  internal sealed class MouseMoveSubscriber : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal MouseMoveSubscriber(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
    {
      ((System.Windows.UIElement)fp).MouseMove += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removal counterpart; only a delegate equal to the one added is removed.
  /// </summary>
  [global::System.Serializable]
  internal sealed class MouseMoveUnsubscriber : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal MouseMoveUnsubscriber(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
    {
      ((System.Windows.UIElement)fp).MouseMove -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Same adapter pattern as EventHandlerAdapter, for MouseEventHandler.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.SpecialName]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MouseEventAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback;

    public MouseEventAdapter(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.Input.MouseEventArgs delegateArg1)
    {
      FSharpFunc<object, System.Windows.Input.MouseEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless converter to MouseEventHandler; each call yields a new delegate that is not equal to
  /// earlier ones.
  /// </summary>
  [global::System.Serializable]
  internal sealed class MouseEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>>, System.Windows.Input.MouseEventHandler>
  {
    [DebuggerNonUserCode]
    internal MouseEventHandlerFactory() : base()
    {
    }

    public override System.Windows.Input.MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
    {
      return new System.Windows.Input.MouseEventHandler(new MouseEventAdapter(callback).Invoke);
    }

    internal static readonly MouseEventHandlerFactory Instance = new MouseEventHandlerFactory();
  }

  /// <summary>
  /// MouseMove target for one panel that passes each event to MiscAfterDb2.onMouseMovedFp.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.SpecialName]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MouseMoveHandler
  {
    public wnd_file_panel fp;

    public MouseMoveHandler(wnd_file_panel fp)
    {
      this.fp = fp;
    }

    /// <summary>
    /// s is not used; ea is passed on unchanged.
    /// </summary>
    internal void Invoke(object s, System.Windows.Input.MouseEventArgs ea)
    {
      // A new async is built for every mouse move. Because none is awaited or cancelled here,
      // computations that wait can overlap while the mouse keeps moving.
      FSharpAsync<Unit> computation = MiscAfterDb2.onMouseMovedFp(ea, fp);
      // Runs synchronously on the event's thread up to the first asynchronous wait, so any work
      // before that wait delays the return from the MouseMove handler.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Adds a delegate to the panel's PreviewMouseLeftButtonUp. This tunnelling event reaches the
  /// panel before its child elements see the button release.
  /// </summary>
  [global::System.Serializable]
  internal sealed class PreviewMouseUpSubscriber : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal PreviewMouseUpSubscriber(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      ((System.Windows.UIElement)fp).PreviewMouseLeftButtonUp += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removal counterpart for PreviewMouseLeftButtonUp; only an equal delegate is removed.
  /// </summary>
  [global::System.Serializable]
  internal sealed class PreviewMouseUpUnsubscriber : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal PreviewMouseUpUnsubscriber(wnd_file_panel fp) : base()
    {
      this.fp = fp;
    }

    /// <summary>
    /// Returns null as the F# unit value, as every subscriber and unsubscriber here does.
    /// </summary>
    public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      ((System.Windows.UIElement)fp).PreviewMouseLeftButtonUp -= eventDelegate;
      return null;
    }
  }
}
