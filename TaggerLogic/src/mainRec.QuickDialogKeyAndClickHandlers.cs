/*
 * Provides the F# function objects and delegate adapters behind the quick-open dialog window
 * `wnd_quick_combine`. Text changes, key presses in the text box, and button or mouse clicks each
 * start an F# async with `StartImmediate`, wrapped by
 * `Misc.catchAsyncExcAndShowCrashExceptCanceled`. The Add/Remove classes attach and detach one
 * delegate on a fixed event source. The factory singletons turn curried F# callbacks into WPF
 * delegates. Handlers that choose the main action write `Qdr_main_action` into a shared
 * `FSharpRef` result cell before closing the window, so whoever holds that cell can read the
 * choice once the window is gone.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainRec {
  /// <summary>
  /// Body of the async started on every text change: it rebuilds the dialog list and then runs
  /// `RebuildListContinuation`, using the drop-down setting and window captured at construction.
  /// </summary>
  internal sealed class QuickDialogRebuildListJob : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
    public wnd_quick_combine wnd;
    [DebuggerNonUserCode]
    internal QuickDialogRebuildListJob(Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, wnd_quick_combine wnd) {
      this.disableDropdownMenu = disableDropdownMenu;
      this.wnd = wnd;
    }

    /// <summary>
    /// Nothing runs here; the method only builds an async. `a` rebuilds the list from the window's
    /// current `ts` in the quick-open arrange mode, and `b` is bound after it.
    /// `AsyncBindContinuation7` defers the bind until the async is started. Because
    /// `TextChangedHandler2` wraps this in `Delay`, `wnd.ts` is read when each run begins, not when
    /// the handler was created.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      FSharpAsync<Unit> a = mainSplit2.onTextChangedInQuickDialog_RebuildList<Misc.QuickOpenDisableDropDownMenu>(TreeClosureFactory.Instance, ListClosureFactory.Instance, this.wnd.ts, this.wnd, Misc.gArrangeModeQuickOpen, this.disableDropdownMenu);
      FSharpFunc<Unit, FSharpAsync<Unit>> b = RebuildListContinuation.ContinuationInstance;
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation7(a, b));
    }
  }

  internal sealed class TextChangedHandler2 {
    public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
    public wnd_quick_combine wnd;
    public TextChangedHandler2(Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, wnd_quick_combine wnd) {
      this.disableDropdownMenu = disableDropdownMenu;
      this.wnd = wnd;
    }

    /// <summary>
    /// Each TextChanged event builds and starts a fresh job. `StartImmediate` runs it on the
    /// raising thread up to its first asynchronous wait, so the rebuild begins before this method
    /// returns.
    /// </summary>
    internal void Invoke(object s, TextChangedEventArgs ea) {
      FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickDialogRebuildListJob(this.disableDropdownMenu, this.wnd));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
    }
  }

  /// <summary>
  /// Closes the captured window when applied. Returning null is how the F# unit value is
  /// represented in C#.
  /// </summary>
  internal sealed class CloseWindowAction : FSharpFunc<Unit, Unit> {
    public wnd_quick_combine wnd;
    [DebuggerNonUserCode]
    internal CloseWindowAction(wnd_quick_combine wnd) {
      this.wnd = wnd;
    }

    public override Unit Invoke(Unit unitVar0) {
      this.wnd.Close();
      return null;
    }
  }

  /// <summary>
  /// Subscribe half of a pair with `RemovePreviewKeyDownHandler`. The delegate given to the remove
  /// side must be this same instance, otherwise `-=` leaves the handler attached.
  /// </summary>
  internal sealed class AddPreviewKeyDownHandler : FSharpFunc<KeyEventHandler, Unit> {
    public wnd_quick_combine wnd;
    [DebuggerNonUserCode]
    internal AddPreviewKeyDownHandler(wnd_quick_combine wnd) {
      this.wnd = wnd;
    }

    public override Unit Invoke(KeyEventHandler eventDelegate) {
      this.wnd.PreviewKeyDown += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscribe half of the `PreviewKeyDown` pair. Removing a delegate that was never added leaves
  /// the event unchanged.
  /// </summary>
  internal sealed class RemovePreviewKeyDownHandler : FSharpFunc<KeyEventHandler, Unit> {
    public wnd_quick_combine wnd;
    [DebuggerNonUserCode]
    internal RemovePreviewKeyDownHandler(wnd_quick_combine wnd) {
      this.wnd = wnd;
    }

    public override Unit Invoke(KeyEventHandler eventDelegate) {
      this.wnd.PreviewKeyDown -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# callback (sender, then args) to the two-argument `KeyEventHandler` shape.
  /// `InvokeFast` applies both arguments in one call when the closure supports it and falls back to
  /// applying them one at a time otherwise.
  /// </summary>
  internal sealed class KeyEventCallbackInvoker2 {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;
    public KeyEventCallbackInvoker2(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback) {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, KeyEventArgs delegateArg1) {
      FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless, so a single shared instance serves every conversion. Each call still wraps the
  /// callback in a new invoker and delegate.
  /// </summary>
  internal sealed class KeyEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler> {
    [DebuggerNonUserCode]
    internal KeyEventHandlerFactory3() {
    }

    public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback) {
      return new KeyEventHandler(new KeyEventCallbackInvoker2(callback).Invoke);
    }

    internal static readonly KeyEventHandlerFactory3 KeyEventHandlerFactoryInstance = new KeyEventHandlerFactory3();
  }

  /// <summary>
  /// Main-action continuation handed to the key handler. It records the result, closes the window,
  /// and completes with the empty async.
  /// </summary>
  internal sealed class SetMainActionAndCloseAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public wnd_quick_combine wnd;
    public FSharpRef<Misc.quick_dialog_result> result;
    [DebuggerNonUserCode]
    internal SetMainActionAndCloseAsync(wnd_quick_combine wnd, FSharpRef<Misc.quick_dialog_result> result) {
      this.wnd = wnd;
      this.result = result;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // The result must be written before `Close`. Code that reads the shared cell once the window
      // has closed would otherwise see the previous value.
      this.result.contents = Misc.quick_dialog_result.Qdr_main_action;
      this.wnd.Close();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Key handler for the dialog's text box. It holds the user data, the window, the shared result
  /// cell and the Esc callback, all of which are passed to `onTextBoxKeyDownQuick`.
  /// </summary>
  internal sealed class TextBoxKeyDownHandler {
    public Tabbles_decl.userData uid;
    public wnd_quick_combine wnd;
    public FSharpRef<Misc.quick_dialog_result> result;
    public FSharpFunc<Unit, Unit> onEscPressed;
    public TextBoxKeyDownHandler(Tabbles_decl.userData uid, wnd_quick_combine wnd, FSharpRef<Misc.quick_dialog_result> result, FSharpFunc<Unit, Unit> onEscPressed) {
      this.uid = uid;
      this.wnd = wnd;
      this.result = result;
      this.onEscPressed = onEscPressed;
    }

    internal void Invoke(object s, KeyEventArgs ea) {
      // The main action is delayed, so the result is set and the window closed only if
      // `onTextBoxKeyDownQuick` actually runs `a`. The two `true` arguments are passed as they are
      // on every key press.
      FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SetMainActionAndCloseAsync(this.wnd, this.result));
      FSharpAsync<Unit> b = onTextBoxKeyDownQuick(ea, this.wnd.ts, true, true, this.wnd, a, Misc.gArrangeModeQuickOpen, this.onEscPressed, this.uid);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(b), null);
    }
  }

  /// <summary>
  /// Subscribe half of the button Click pair; it attaches the given delegate to the button captured
  /// at construction.
  /// </summary>
  internal sealed class AddButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    [DebuggerNonUserCode]
    internal AddButtonClickHandler(Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate) {
      this.eventTarget.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscribe half of the button Click pair; it must receive the same delegate instance that was
  /// added.
  /// </summary>
  internal sealed class RemoveButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    [DebuggerNonUserCode]
    internal RemoveButtonClickHandler(Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate) {
      this.eventTarget.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Same currying adapter as `KeyEventCallbackInvoker2`, but for `RoutedEventHandler`.
  /// </summary>
  internal sealed class RoutedEventCallbackInvoker {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public RoutedEventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Singleton factory producing `RoutedEventHandler` delegates from curried F# callbacks.
  /// </summary>
  internal sealed class RoutedEventHandlerFactory8 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
    [DebuggerNonUserCode]
    internal RoutedEventHandlerFactory8() {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
      return new RoutedEventHandler(new RoutedEventCallbackInvoker(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory8 RoutedEventHandlerFactoryInstance = new RoutedEventHandlerFactory8();
  }

  /// <summary>
  /// Synchronous counterpart of `SetMainActionAndCloseAsync` for routed events such as Click. It
  /// keeps the same order: write the result, then close the window.
  /// </summary>
  internal sealed class CloseWithMainActionHandler {
    public wnd_quick_combine wnd;
    public FSharpRef<Misc.quick_dialog_result> result;
    public CloseWithMainActionHandler(wnd_quick_combine wnd, FSharpRef<Misc.quick_dialog_result> result) {
      this.wnd = wnd;
      this.result = result;
    }

    internal void Invoke(object s, RoutedEventArgs ea) {
      this.result.contents = Misc.quick_dialog_result.Qdr_main_action;
      this.wnd.Close();
    }
  }

  /// <summary>
  /// Subscribe half of the button's `PreviewMouseLeftButtonDown` pair.
  /// </summary>
  internal sealed class AddPreviewMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    [DebuggerNonUserCode]
    internal AddPreviewMouseLeftButtonDownHandler(Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
      this.eventTarget.PreviewMouseLeftButtonDown += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscribe half of the `PreviewMouseLeftButtonDown` pair; it needs the same delegate instance
  /// that was added.
  /// </summary>
  internal sealed class RemovePreviewMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    [DebuggerNonUserCode]
    internal RemovePreviewMouseLeftButtonDownHandler(Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
      this.eventTarget.PreviewMouseLeftButtonDown -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Currying adapter for `MouseButtonEventHandler`, matching the key and routed variants above.
  /// </summary>
  internal sealed class MouseButtonEventCallbackInvoker {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
    public MouseButtonEventCallbackInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1) {
      FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Singleton factory that wraps curried callbacks as `MouseButtonEventHandler` delegates.
  /// </summary>
  internal sealed class MouseButtonEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
    [DebuggerNonUserCode]
    internal MouseButtonEventHandlerFactory2() {
    }

    public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
      return new MouseButtonEventHandler(new MouseButtonEventCallbackInvoker(callback).Invoke);
    }

    internal static readonly MouseButtonEventHandlerFactory2 MouseButtonEventHandlerFactoryInstance = new MouseButtonEventHandlerFactory2();
  }

  /// <summary>
  /// Supplies a new enumerator over a panel's child collection on each call. Together with the two
  /// classes below, it lets the collection be walked as a sequence of `UIElement` values.
  /// </summary>
  internal sealed class GetChildrenEnumerator : FSharpFunc<Unit, IEnumerator> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public UIElementCollection inputSequence;
    [DebuggerNonUserCode]
    internal GetChildrenEnumerator(UIElementCollection inputSequence) {
      this.inputSequence = inputSequence;
    }

    public override IEnumerator Invoke(Unit unitVar) {
      return this.inputSequence.GetEnumerator();
    }
  }

  internal sealed class EnumeratorMoveNext2 : FSharpFunc<IEnumerator, bool> {
    [DebuggerNonUserCode]
    internal EnumeratorMoveNext2() {
    }

    /// <summary>
    /// Returns false once the collection is exhausted, which ends the walk. For an empty collection
    /// it is false on the first call.
    /// </summary>
    public override bool Invoke(IEnumerator enumerator) {
      return enumerator.MoveNext();
    }

    internal static readonly EnumeratorMoveNext2 EnumeratorMoveNextInstance = new EnumeratorMoveNext2();
  }

  internal sealed class EnumeratorCurrentElement2 : FSharpFunc<IEnumerator, UIElement> {
    [DebuggerNonUserCode]
    internal EnumeratorCurrentElement2() {
    }

    /// <summary>
    /// The non-generic enumerator yields `object`, so each child is cast back to `UIElement`.
    /// </summary>
    public override UIElement Invoke(IEnumerator enumerator) {
      return (UIElement)enumerator.Current;
    }

    internal static readonly EnumeratorCurrentElement2 EnumeratorCurrentElementInstance = new EnumeratorCurrentElement2();
  }

  /// <summary>
  /// Builds an `AkaEntry` from a tree control's `m_ak` and `mInitTabbleElementData`. The target is
  /// always the dialog canvas, the origin is always `AkpOther`, and the final flag is always false.
  /// </summary>
  internal sealed class TabbleDialogArgsFactory : FSharpFunc<ucTabbleTree, Misc.AkaEntry> {
    [DebuggerNonUserCode]
    internal TabbleDialogArgsFactory() {
    }

    public override Misc.AkaEntry Invoke(ucTabbleTree uc) {
      return new Misc.AkaEntry(uc.m_ak, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, uc.mInitTabbleElementData, false);
    }

    internal static readonly TabbleDialogArgsFactory TabbleDialogArgsFactoryInstance = new TabbleDialogArgsFactory();
  }

  /// <summary>
  /// Does nothing and returns unit. One shared instance is used wherever a callback is required but
  /// no action is wanted.
  /// </summary>
  internal sealed class NullUnitFunction : FSharpFunc<Unit, Unit> {
    [DebuggerNonUserCode]
    internal NullUnitFunction() {
    }

    public override Unit Invoke(Unit a) {
      return null;
    }

    internal static readonly NullUnitFunction NullUnitFunctionInstance = new NullUnitFunction();
  }

  /// <summary>
  /// Completes the async activation at once with the unit result, without doing any work.
  /// </summary>
  internal sealed class AsyncSuccessReturn2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal AsyncSuccessReturn2() {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly AsyncSuccessReturn2 AsyncSuccessReturnInstance = new AsyncSuccessReturn2();
  }

  /// <summary>
  /// Produces an async that finishes immediately. Each call makes a new async wrapper around the
  /// shared success step.
  /// </summary>
  internal sealed class EmptyAsyncFactory3 : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal EmptyAsyncFactory3() {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessReturn2.AsyncSuccessReturnInstance);
    }

    internal static readonly EmptyAsyncFactory3 EmptyAsyncFactoryInstance = new EmptyAsyncFactory3();
  }

  /// <summary>
  /// Bind step for hand-built asyncs. It runs `computation` and then applies `binder` to its result
  /// within the same activation, so cancellation and exceptions from either part reach the caller's
  /// context.
  /// </summary>
  internal sealed class AsyncBindContinuation7 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindContinuation7(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  internal sealed partial class MouseClickAsyncComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// The drop-down setting, user data and window are captured together because the async body
    /// needs all three. They are read when the delayed computation runs.
    /// </summary>
    public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
    public Tabbles_decl.userData uid;
    public wnd_quick_combine wnd;
    [DebuggerNonUserCode]
    internal MouseClickAsyncComputation(Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd) {
      this.disableDropdownMenu = disableDropdownMenu;
      this.uid = uid;
      this.wnd = wnd;
    }
  }

  internal sealed class MouseClickHandler {
    public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
    public Tabbles_decl.userData uid;
    public wnd_quick_combine wnd;
    public MouseClickHandler(Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd) {
      this.disableDropdownMenu = disableDropdownMenu;
      this.uid = uid;
      this.wnd = wnd;
    }

    /// <summary>
    /// Each mouse-button event creates and starts a new delayed computation, under the same
    /// exception wrapper and immediate start used for text and key events.
    /// </summary>
    internal void Invoke(object s, MouseButtonEventArgs ea) {
      FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MouseClickAsyncComputation(this.disableDropdownMenu, this.uid, this.wnd));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
    }
  }

  [Serializable]
  internal sealed partial class TextBlockMouseDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit> {
    /// <summary>
    /// Element captured at construction. Because the class is marked `Serializable`, this field
    /// forms part of its serialized state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;
    [DebuggerNonUserCode]
    internal TextBlockMouseDownSubscriber(TextBlock eventTarget) {
      this.eventTarget = eventTarget;
    }
  }
}
