/*
 * Connects mouse clicks on tabble elements in a quick dialog to F# async workflows: one opens a
 * tabble's context menu in its quick-dialog form, one animates a tabble into the dialog, and one
 * animates a tabble out before taking it off its panel. Each click handler keeps the UI objects
 * and user data it needs as fields. On a click it builds an FSharpAsync, wraps it with
 * catchAsyncExcAndShowCrashExceptCanceled and starts it with FSharpAsync.StartImmediate, so the
 * workflow's first steps run on the thread that raised the mouse event. Small FSharpFunc
 * subclasses subscribe or unsubscribe a MouseButtonEventHandler on a Border or a ucTabbleTree.
 * Singleton factories turn a curried F# callback into such a handler. Each bind step runs one
 * computation and then passes its unit result to a continuation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.Linq;
using System.Net.Http;
using Db;
using System.Xml.Linq;
using TaggerLibCSharp;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Windows.Shell;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static MiscBeforeDb;
using static Tabbles_decl;
using static Misc;
using static mainSplit2;

public static partial class mainRec
{

  /// <summary>
  /// Click handler that opens the tabble context menu for a single tabble in quick-dialog mode; its
  /// Invoke method matches the MouseButtonEventHandler signature, so it can be attached directly to
  /// a mouse event.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
  internal sealed class TabbleMenuClickHandler
  {
    /// <summary>
    /// The constructor fills these four fields, and Invoke only reads them, so every click on the
    /// same handler opens the menu with the same user, dialog window, tabble and init data.
    /// </summary>
    public Tabbles_decl.userData uid;

    public System.Windows.Window dialog_win;

    public Tabbles_decl.phTabble ak;

    public Tabbles_decl.initTabbleElementData dat;

    public TabbleMenuClickHandler(Tabbles_decl.userData uid, System.Windows.Window dialog_win, Tabbles_decl.phTabble ak, Tabbles_decl.initTabbleElementData dat)
    {
      this.uid = uid;
      this.dialog_win = dialog_win;
      this.ak = ak;
      this.dat = dat;
    }

    /// <summary>
    /// Ignores the sender and the event args; the click only starts the menu workflow and does not
    /// set Handled on the event.
    /// </summary>
    internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
    {
      // One-element F# list holding ak paired with dat; it is handed to the quick dialog context
      // below, so that context describes exactly this tabble.
      FSharpList<Tabbles_decl.logicalTabbleWithInitData> ak_elem = FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Cons(new Tabbles_decl.logicalTabbleWithInitData(ak, dat), FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Empty);
      // One-element launch list for the menu: the same tabble and data, marked for the dialog
      // canvas (Wctpti_dialog) and the AkpOther list origin.
      FSharpList<global::Misc.AkaEntry> launch_data2 = FSharpList<global::Misc.AkaEntry>.Cons(new Misc.AkaEntry(ak, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, global::Misc.ListItemOrigin.AkpOther, dat, false), FSharpList<global::Misc.AkaEntry>.Empty);
      // The dialog window and the one-tabble list go into the context; the first argument is
      // passed as null.
      global::Misc.QuickDialogContext quick_dialog_args = new Misc.QuickDialogContext(null, dialog_win, ak_elem);
      // Only builds the menu workflow and does not run it; the quick-dialog menu kind carries the
      // context built above, and uid is passed last.
      FSharpAsync<Microsoft.FSharp.Core.Unit> rd = mainRec.openTabbleContextMenu2(launch_data2, null, Misc.tabble_menu_kind.NewTkm_quick_dialog(quick_dialog_args), null, mainRec.UnitIdentity2.Instance, uid);
      // StartImmediate runs the workflow's synchronous part right away and returns at its first
      // asynchronous wait; the wrapper gives the workflow the exception handling it names.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(rd), null);
    }
  }

  /// <summary>
  /// F# function value that subscribes the given delegate to the captured Border's
  /// MouseLeftButtonDown; it returns null, which is how F# represents unit.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AddLeftButtonDownHandler : global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Border eventTarget;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AddLeftButtonDownHandler(System.Windows.Controls.Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      // Every call adds another subscription, so passing the same delegate twice makes the handler
      // run twice per click.
      eventTarget.MouseLeftButtonDown += eventDelegate;
      return null;
    }

  }

  /// <summary>
  /// Counterpart of AddLeftButtonDownHandler for the same Border. Unsubscribing only works with the
  /// same delegate instance that was added; a new delegate from a factory below will not match.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RemoveLeftButtonDownHandler : global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Border eventTarget;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RemoveLeftButtonDownHandler(System.Windows.Controls.Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      eventTarget.MouseLeftButtonDown -= eventDelegate;
      return null;
    }

  }

  /// <summary>
  /// Adapts a curried F# callback (sender, then event args) to the two-argument shape of
  /// MouseButtonEventHandler.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
  internal sealed class MouseButtonCallbackInvoker
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>> callback;

    public MouseButtonCallbackInvoker(global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
    {
      // InvokeFast supplies both arguments in one call when the callback supports two-argument
      // application, and otherwise applies the arguments one at a time, so either way the callback
      // sees the sender and then the args.
      FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Singleton F# function that turns a curried callback into a MouseButtonEventHandler; Instance
  /// is set once in the static constructor.
  /// </summary>
  [global::System.Serializable]
  internal sealed class MouseButtonHandlerFactory2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>>, System.Windows.Input.MouseButtonEventHandler>
  {
    internal static readonly mainRec.MouseButtonHandlerFactory2 Instance;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal MouseButtonHandlerFactory2()
    {
    }

    public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
    {
      // Each call wraps the callback in a new invoker object, so two calls with the same callback
      // return delegates that do not compare equal. To unsubscribe later, keep the delegate
      // returned here.
      return (System.Windows.Input.MouseButtonEventHandler)(new mainRec.MouseButtonCallbackInvoker(callback).Invoke);
    }

    static MouseButtonHandlerFactory2()
    {
      mainRec.MouseButtonHandlerFactory2.Instance = new mainRec.MouseButtonHandlerFactory2();
    }
  }

  /// <summary>
  /// Singleton F# function that takes a ref cell holding an optional curried tabble-building
  /// function and returns the function obtained through MiscBeforeDb.callRef. The returned function
  /// takes the tabble, parents, canvas, flag, optional file panel, user and init data, and yields
  /// an async TabbleControl.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CallRefFunction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.phTabble, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.labParentsForMoving, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.initTabbleElementData, global::Microsoft.FSharp.Control.FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.phTabble, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.labParentsForMoving, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.initTabbleElementData, global::Microsoft.FSharp.Control.FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>
  {
    internal static readonly mainRec.CallRefFunction Instance;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CallRefFunction()
    {
    }

    public override FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>> Invoke(global::Microsoft.FSharp.Core.FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>> mf)
    {
      // The ref cell is read on every call, so a function stored in it after this object was
      // created is still picked up.
      return MiscBeforeDb.callRef(mf);
    }

    static CallRefFunction()
    {
      mainRec.CallRefFunction.Instance = new mainRec.CallRefFunction();
    }
  }

  /// <summary>
  /// Same as AddLeftButtonDownHandler, but it subscribes to the captured ucTabbleTree item.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AddNewItemMouseHandler : global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    public TaggerLibCSharp.ucTabbleTree new_item;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AddNewItemMouseHandler(TaggerLibCSharp.ucTabbleTree new_item)
    {
      this.new_item = new_item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      this.new_item.MouseLeftButtonDown += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscribes from the captured ucTabbleTree item; this only has effect for the same delegate
  /// instance that was added.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RemoveNewItemMouseHandler : global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventHandler, global::Microsoft.FSharp.Core.Unit>
  {
    public TaggerLibCSharp.ucTabbleTree new_item;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RemoveNewItemMouseHandler(TaggerLibCSharp.ucTabbleTree new_item)
    {
      this.new_item = new_item;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      this.new_item.MouseLeftButtonDown -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Same adapter as MouseButtonCallbackInvoker: it forwards the sender and event args to a curried
  /// F# callback.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
  internal sealed class MouseButtonCallbackForwarder
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>> callback;

    public MouseButtonCallbackForwarder(global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
    {
      // Both arguments are passed in one InvokeFast call, as in MouseButtonCallbackInvoker.
      FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Singleton factory matching MouseButtonHandlerFactory2. Each Invoke call builds a new
  /// forwarder, so the returned delegates are distinct even for the same callback.
  /// </summary>
  [global::System.Serializable]
  internal sealed class MouseButtonCallbackForwarderFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>>, System.Windows.Input.MouseButtonEventHandler>
  {
    internal static readonly mainRec.MouseButtonCallbackForwarderFactory Instance;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal MouseButtonCallbackForwarderFactory()
    {
    }

    public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
    {
      return (System.Windows.Input.MouseButtonEventHandler)(new mainRec.MouseButtonCallbackForwarder(callback).Invoke);
    }

    static MouseButtonCallbackForwarderFactory()
    {
      mainRec.MouseButtonCallbackForwarderFactory.Instance = new mainRec.MouseButtonCallbackForwarderFactory();
    }
  }

  /// <summary>
  /// Continuation that runs after the removal animation. It takes the item off its panel,
  /// recomputes the selector's buttons and reactivates the items that need it, all synchronously
  /// inside Invoke.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RemoveItemFromPanelAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// The selector whose buttons and items are refreshed after the removal.
    /// </summary>
    public TaggerLibCSharp.uc_quick_tabble_selector ts;

    /// <summary>
    /// The panel that holds the tabble items; new_item is removed from its Children.
    /// </summary>
    public System.Windows.Controls.Panel wp_tabbles;

    public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

    public TaggerLibCSharp.ucTabbleTree new_item;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RemoveItemFromPanelAsync(TaggerLibCSharp.uc_quick_tabble_selector ts, System.Windows.Controls.Panel wp_tabbles, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, TaggerLibCSharp.ucTabbleTree new_item)
    {
      this.ts = ts;
      this.wp_tabbles = wp_tabbles;
      this.disableDropdownMenu = disableDropdownMenu;
      this.new_item = new_item;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg280)
    {
      // The item is removed before the buttons are refreshed, so UpdateQuickSelectorButtons runs
      // on the panel without it. If the item is no longer a child, Children.Remove does nothing
      // and the refresh still happens.
      this.wp_tabbles.Children.Remove(this.new_item);
      // The third argument is passed as null.
      mainRec.UpdateQuickSelectorButtons(this.ts, this.disableDropdownMenu, null);
      mainSplit2.wnd_riattiva_gli_item_che_lo_richiedono(this.ts);
      // Zero yields an async that finishes at once with unit; all the work has already been done
      // above.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Async step that runs computation and then feeds its unit result to binder, as in F#'s let!
  /// followed by the rest of the workflow.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindStep7 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindStep7(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      // AsyncPrimitives.Bind starts computation in the given activation context; binder is only
      // called if computation succeeds, so a failure or cancellation skips it.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Body of the removal workflow; it is wrapped in Delay, so Invoke runs only when the workflow
  /// starts, not when the click handler builds it.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RemoveTabbleFromQuickDialogAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// These six fields are copied from RemoveTabbleClickHandler; the first four feed the
    /// animation, and ts, wp_tabbles, disableDropdownMenu and new_item also go to the continuation.
    /// </summary>
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.uc_quick_tabble_selector ts;

    public Tabbles_decl.arrange_mode_quick_dialog arm;

    public System.Windows.Controls.Panel wp_tabbles;

    public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

    public TaggerLibCSharp.ucTabbleTree new_item;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RemoveTabbleFromQuickDialogAsync(Tabbles_decl.userData uid, TaggerLibCSharp.uc_quick_tabble_selector ts, Tabbles_decl.arrange_mode_quick_dialog arm, System.Windows.Controls.Panel wp_tabbles, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, TaggerLibCSharp.ucTabbleTree new_item)
    {
      this.uid = uid;
      this.ts = ts;
      this.arm = arm;
      this.wp_tabbles = wp_tabbles;
      this.disableDropdownMenu = disableDropdownMenu;
      this.new_item = new_item;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Only builds the animation workflow; nothing runs until the bind step below starts it.
      FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainRec.animateTabbleRemovedFromQuickDialog(this.new_item, this.ts, this.arm, this.uid);
      // The item must stay in wp_tabbles while the animation plays, so the panel change goes into
      // the continuation instead of running here.
      FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new mainRec.RemoveItemFromPanelAsync(this.ts, this.wp_tabbles, this.disableDropdownMenu, this.new_item);
      // Builds an async that, when started, runs the animation and then RemoveItemFromPanelAsync,
      // strictly in that order.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.AsyncBindStep7(computation, binder));
    }
  }

  /// <summary>
  /// Click handler that removes one tabble item from the quick dialog: first an animation, then
  /// removal from the panel and a refresh of the selector.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
  internal sealed class RemoveTabbleClickHandler
  {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.uc_quick_tabble_selector ts;

    public Tabbles_decl.arrange_mode_quick_dialog arm;

    public System.Windows.Controls.Panel wp_tabbles;

    public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

    /// <summary>
    /// The item that the click removes; the same object is animated, taken off wp_tabbles and
    /// passed to the refresh steps.
    /// </summary>
    public TaggerLibCSharp.ucTabbleTree new_item;

    public RemoveTabbleClickHandler(Tabbles_decl.userData uid, TaggerLibCSharp.uc_quick_tabble_selector ts, Tabbles_decl.arrange_mode_quick_dialog arm, System.Windows.Controls.Panel wp_tabbles, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, TaggerLibCSharp.ucTabbleTree new_item)
    {
      this.uid = uid;
      this.ts = ts;
      this.arm = arm;
      this.wp_tabbles = wp_tabbles;
      this.disableDropdownMenu = disableDropdownMenu;
      this.new_item = new_item;
    }

    internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
    {
      // Delay postpones RemoveTabbleFromQuickDialogAsync until start, so
      // animateTabbleRemovedFromQuickDialog is called on each run and not while the handler is
      // building the workflow.
      FSharpAsync<Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainRec.RemoveTabbleFromQuickDialogAsync(this.uid, this.ts, this.arm, this.wp_tabbles, this.disableDropdownMenu, this.new_item));
      // Started immediately, so the synchronous part of the removal begins during the mouse event;
      // the same wrapper as the menu handler's covers it.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Async step that completes at once with unit (null) in the given activation context; the shared
  /// Instance is used by ReturnUnitAsync3.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncSuccessStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    internal static readonly mainRec.AsyncSuccessStep Instance;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncSuccessStep()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      // Success reports the result to the activation's continuation; null is the unit value.
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }

    static AsyncSuccessStep()
    {
      mainRec.AsyncSuccessStep.Instance = new mainRec.AsyncSuccessStep();
    }
  }

  /// <summary>
  /// Continuation that ignores its unit argument and returns an async that completes at once, like
  /// return () at the end of an F# async block.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnUnitAsync3 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    internal static readonly mainRec.ReturnUnitAsync3 Instance;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnUnitAsync3()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg281)
    {
      // The same AsyncSuccessStep instance is wrapped on every call; only the async wrapper object
      // is new.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainRec.AsyncSuccessStep.Instance);
    }

    static ReturnUnitAsync3()
    {
      mainRec.ReturnUnitAsync3.Instance = new mainRec.ReturnUnitAsync3();
    }
  }

  /// <summary>
  /// Bind step for the add workflow with the same behavior as AsyncBindStep7: run computation, then
  /// call binder on success.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindAddedStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindAddedStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Body of the add workflow: it scrolls the new item into view, then animates from the source
  /// tree item kit to the new item.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AddTabbleToQuickDialogAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.uc_quick_tabble_selector ts;

    /// <summary>
    /// Source tree item; its m_ak and m_ak_str are read when the workflow runs, not when this
    /// object is built.
    /// </summary>
    public TaggerLibCSharp.ucTabbleTree kit;

    /// <summary>
    /// The item the animation moves to; it must already be in the visual tree for BringIntoView to
    /// scroll to it.
    /// </summary>
    public TaggerLibCSharp.ucTabbleTree new_item;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AddTabbleToQuickDialogAsync(Tabbles_decl.userData uid, TaggerLibCSharp.uc_quick_tabble_selector ts, TaggerLibCSharp.ucTabbleTree kit, TaggerLibCSharp.ucTabbleTree new_item)
    {
      this.uid = uid;
      this.ts = ts;
      this.kit = kit;
      this.new_item = new_item;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Scrolling happens before the animation is built, so the animation runs toward where
      // new_item sits once it is in view.
      this.new_item.BringIntoView();
      // kit's m_ak and m_ak_str are passed alongside kit itself; nothing runs until the bind step
      // starts this computation.
      FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 = mainRec.animateTabbleAddedToQuickDialog(this.kit, this.kit.m_ak, this.kit.m_ak_str, this.ts, this.new_item, this.uid);
      // The continuation just completes with unit, so the add workflow ends as soon as the
      // animation ends.
      FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = mainRec.ReturnUnitAsync3.Instance;
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.AsyncBindAddedStep(computation1, part2));
    }
  }

  /// <summary>
  /// F# function that ignores its unit argument and returns the same stored computation each time.
  /// An F# async does not run until started, so each start runs it again.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantAsync2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantAsync2(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
    {
      // Returns the stored object as is; no copy is made.
      return this.computation2;
    }
  }

  [global::System.Serializable]
  internal sealed partial class AsyncSequenceStep2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// First computation of the sequence; it runs before part2 is applied.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

    /// <summary>
    /// Continuation applied to the unit result of computation1; it returns the next async to run.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
  }
}
