/*
 * These F# function objects wire up a tabble tree made of WPF TreeViewItems to async workflows.
 * Subscriber and unsubscriber pairs attach WPF event handlers to an item's Loaded event or to the
 * tree's PreviewMouseRightButtonDown event, and the handler factories turn curried F# callbacks
 * into WPF delegates. A click runs through TabbleSearchClickHandler, which starts
 * DialogSearchAsync on the calling thread. That delays a TabbleSearchClosure and guards it with a
 * try-with bound to the dialog window. The other small types are reusable async steps that
 * complete with unit, bind two unit computations, or catch exceptions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainRec {

    internal sealed partial class TabbleEqualityPredicate : FSharpFunc<phTabble, bool> {
        internal TabbleEqualityPredicate(phTabble tabble) {
            this.tabble = tabble;
        }
        /// <summary>
        /// Uses F# generic equality through Equals(object, IEqualityComparer), so structural
        /// equality applies to the captured tabble and the argument. This lets the object serve as
        /// a phTabble predicate for searches that look for the captured tabble.
        /// </summary>
        public override bool Invoke(phTabble pa) {
            return tabble.Equals((object)pa, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Async body that completes at once with unit; null is how F# represents the Unit value.
    /// AsyncReturnUnit and AsyncSuccessEmpty below have the same behaviour.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessUnit3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal AsyncSuccessUnit3() {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly AsyncSuccessUnit3 Instance = new AsyncSuccessUnit3();
    }

    /// <summary>
    /// Ignores its argument and wraps the shared AsyncSuccessUnit3 body in a new async. Running
    /// that async does nothing and yields unit, so it acts as the empty "else" or "zero" step of a
    /// workflow.
    /// </summary>
    [Serializable]
    internal sealed class ZeroAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal ZeroAsyncFactory() {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg271) {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessUnit3.Instance);
        }
        internal static readonly ZeroAsyncFactory Instance = new ZeroAsyncFactory();
    }

    /// <summary>
    /// Async body for sequencing: when run, it starts computation and, only after that succeeds,
    /// calls binder with the unit result to get the next async. A failure or cancellation in
    /// computation skips binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContinuation6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal AsyncBindContinuation6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        /// <summary>
        /// Bind hands the activation's continuations on to both steps, so success, error and
        /// cancellation all still reach the caller.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class AsyncReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal AsyncReturnUnit() {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly AsyncReturnUnit Instance = new AsyncReturnUnit();
    }

    [Serializable]
    internal sealed class AsyncReturnUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal AsyncReturnUnitFactory() {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg272) {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncReturnUnit.Instance);
        }
        internal static readonly AsyncReturnUnitFactory Instance = new AsyncReturnUnitFactory();
    }

    /// <summary>
    /// Same shape as AsyncBindContinuation6: computation runs first and binder receives its unit
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal AsyncBindStep6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Attaches a handler to the captured item's Loaded event. Removing the handler with
    /// LoadedUnsubscriber only works when the same delegate instance is passed, because delegate
    /// removal matches on target and method.
    /// </summary>
    [Serializable]
    internal sealed class LoadedSubscriber : FSharpFunc<RoutedEventHandler, Unit> {
        public TreeViewItem tvi;
        internal LoadedSubscriber(TreeViewItem tvi) {
            this.tvi = tvi;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            ((FrameworkElement)tvi).Loaded += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches the given delegate from the item's Loaded event. If the delegate was never added,
    /// the removal does nothing.
    /// </summary>
    [Serializable]
    internal sealed class LoadedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit> {
        public TreeViewItem tvi;
        internal LoadedUnsubscriber(TreeViewItem tvi) {
            this.tvi = tvi;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            ((FrameworkElement)tvi).Loaded -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback (sender, then event args) to WPF's two-argument handler
    /// signature.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventCallbackWrapper2 {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public RoutedEventCallbackWrapper2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            this.callback = callback;
        }
        /// <summary>
        /// InvokeFast applies both arguments in one call when the callback is a two-argument
        /// closure, and otherwise applies them one at a time.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory7 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
        internal RoutedEventHandlerFactory7() {
        }
        /// <summary>
        /// Each call builds a new wrapper, so two calls with the same callback give delegates that
        /// are not equal. Only the returned delegate can be used to unsubscribe.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            return new RoutedEventHandler(new RoutedEventCallbackWrapper2(callback).Invoke);
        }
        internal static readonly RoutedEventHandlerFactory7 Instance = new RoutedEventHandlerFactory7();
    }

    [Serializable]
    internal sealed class HideTriangleAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public TreeViewItem tvi;
        internal HideTriangleAsync(TreeViewItem tvi) {
            this.tvi = tvi;
        }
        /// <summary>
        /// The triangle is hidden only when the async is run, not when this object is built. After
        /// that the workflow ends with an empty (unit) result.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            Misc.tviSetVisibilityOfTriangle(tvi, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class ExceptionToAsyncOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
        internal ExceptionToAsyncOption() {
        }
        /// <summary>
        /// Always returns Some, so TryWith treats every exception as handled and continues with
        /// IgnoreNullReferenceAsync's workflow instead of passing the exception on directly.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
            return FSharpOption<FSharpAsync<Unit>>.Some(IgnoreNullReferenceAsync(x));
        }
        internal static readonly ExceptionToAsyncOption Instance = new ExceptionToAsyncOption();
    }

    [Serializable]
    internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        internal TryWithAsync(FSharpAsync<Unit> computation) {
            this.computation = computation;
        }
        /// <summary>
        /// Runs computation; any exception it raises goes to ExceptionToAsyncOption, and a normal
        /// result passes through unchanged.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToAsyncOption.Instance);
        }
    }

    [Serializable]
    internal sealed partial class TabbleSearchClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// Captured state for one tree item's search: the suggestion data, the compatibility
        /// predicate, the tabble and the item it belongs to.
        /// </summary>
        public suggestedTabblesComputationResult treeData;
        public FSharpFunc<phTabble, bool> akCompatibileConLObiettivo;
        public phTabble tabble;
        public TreeViewItem tvi;
        internal TabbleSearchClosure(suggestedTabblesComputationResult treeData, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, phTabble tabble, TreeViewItem tvi) {
            this.treeData = treeData;
            this.akCompatibileConLObiettivo = akCompatibileConLObiettivo;
            this.tabble = tabble;
            this.tvi = tvi;
        }
    }

    /// <summary>
    /// Completes the activation successfully with unit, with no other effect.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal AsyncSuccessEmpty() {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly AsyncSuccessEmpty Instance = new AsyncSuccessEmpty();
    }

    [Serializable]
    internal sealed class AsyncSuccessEmptyFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal AsyncSuccessEmptyFactory() {
        }
        /// <summary>
        /// Returns a new async around the shared AsyncSuccessEmpty body, so it can serve as the
        /// "nothing to do" branch of a workflow.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg278) {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessEmpty.Instance);
        }
        internal static readonly AsyncSuccessEmptyFactory Instance = new AsyncSuccessEmptyFactory();
    }

    [Serializable]
    internal sealed partial class AsyncBindPending : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        /// <summary>
        /// The computation to run first and the binder that receives its unit result to produce the
        /// next async.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal AsyncBindPending(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
    }

    [Serializable]
    internal sealed class DialogExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
        public Window dialog_win;
        internal DialogExceptionHandler(Window dialog_win) {
            this.dialog_win = dialog_win;
        }
        /// <summary>
        /// Always returns Some and passes the dialog window along with the exception, so the error
        /// is handled by HandleDialogExceptionAsync in the context of that window.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleDialogExceptionAsync(dialog_win, x));
        }
    }

    [Serializable]
    internal sealed class DialogTryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public Window dialog_win;
        public FSharpAsync<Unit> computation;
        internal DialogTryWithAsync(Window dialog_win, FSharpAsync<Unit> computation) {
            this.dialog_win = dialog_win;
            this.computation = computation;
        }
        /// <summary>
        /// A new DialogExceptionHandler is built on each run, so it always refers to the window
        /// captured here.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new DialogExceptionHandler(dialog_win));
        }
    }

    [Serializable]
    internal sealed class DialogSearchAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public suggestedTabblesComputationResult treeData;
        public FSharpFunc<phTabble, bool> akCompatibileConLObiettivo;
        public Window dialog_win;
        public phTabble tabble;
        public TreeViewItem tvi;
        internal DialogSearchAsync(suggestedTabblesComputationResult treeData, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, Window dialog_win, phTabble tabble, TreeViewItem tvi) {
            this.treeData = treeData;
            this.akCompatibileConLObiettivo = akCompatibileConLObiettivo;
            this.dialog_win = dialog_win;
            this.tabble = tabble;
            this.tvi = tvi;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // Delay postpones building and running the search until the outer async actually
            // starts. Because of that, exceptions thrown while the search sets up are also caught
            // by the try-with wrapped around it on the next line.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TabbleSearchClosure(treeData, akCompatibileConLObiettivo, tabble, tvi));
            return AsyncPrimitives.MakeAsync<Unit>(new DialogTryWithAsync(dialog_win, computation2));
        }
    }

    [Serializable]
    internal sealed class TabbleSearchClickHandler {
        public suggestedTabblesComputationResult treeData;
        public FSharpFunc<phTabble, bool> akCompatibileConLObiettivo;
        public Window dialog_win;
        public phTabble tabble;
        public TreeViewItem tvi;
        public TabbleSearchClickHandler(suggestedTabblesComputationResult treeData, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, Window dialog_win, phTabble tabble, TreeViewItem tvi) {
            this.treeData = treeData;
            this.akCompatibileConLObiettivo = akCompatibileConLObiettivo;
            this.dialog_win = dialog_win;
            this.tabble = tabble;
            this.tvi = tvi;
        }
        /// <summary>
        /// The WPF click delegate; it ignores sender and event args and uses only the state
        /// captured at construction.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea) {
            // Wrapping in Delay means each click builds a fresh DialogSearchAsync run rather than
            // reusing an already-started workflow.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DialogSearchAsync(treeData, akCompatibileConLObiettivo, dialog_win, tabble, tvi));
            // StartImmediate runs the workflow synchronously on the calling (UI) thread until its
            // first asynchronous wait. Passing null means no cancellation token is supplied, so
            // the default one is used. The inner dialog try-with sees exceptions first, and only
            // those it lets through reach the outer crash handler, which ignores cancellation.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    [Serializable]
    internal sealed class RightButtonDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit> {
        public ucTabbleTree kit;
        internal RightButtonDownSubscriber(ucTabbleTree kit) {
            this.kit = kit;
        }
        /// <summary>
        /// Preview events tunnel, so this handler runs before the tree's children receive the
        /// right-button press and can mark it handled before they react.
        /// </summary>
        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            ((UIElement)kit).PreviewMouseRightButtonDown += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class RightButtonDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit> {
        public ucTabbleTree kit;
        internal RightButtonDownUnsubscriber(ucTabbleTree kit) {
            this.kit = kit;
        }
        /// <summary>
        /// Removal needs the same delegate instance that was added; a new one from
        /// MouseButtonEventHandlerFactory does not match.
        /// </summary>
        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            ((UIElement)kit).PreviewMouseRightButtonDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MouseButtonCallbackWrapper {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
        public MouseButtonCallbackWrapper(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            this.callback = callback;
        }
        /// <summary>
        /// Passes sender and mouse args to the curried callback in one InvokeFast call, mirroring
        /// RoutedEventCallbackWrapper2 for mouse-button events.
        /// </summary>
        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1) {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class MouseButtonEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
        internal MouseButtonEventHandlerFactory() {
        }
        /// <summary>
        /// Each call gives a new delegate, so keep the returned instance if the handler must later
        /// be detached.
        /// </summary>
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            return new MouseButtonEventHandler(new MouseButtonCallbackWrapper(callback).Invoke);
        }
        internal static readonly MouseButtonEventHandlerFactory Instance = new MouseButtonEventHandlerFactory();
    }

    [Serializable]
    internal sealed class UnitIdentity2 : FSharpFunc<Unit, Unit> {
        internal UnitIdentity2() {
        }
        /// <summary>
        /// Discards its argument and returns unit, a no-op continuation that fits wherever a
        /// Unit-to-Unit function is expected.
        /// </summary>
        public override Unit Invoke(Unit a) {
            return null;
        }
        internal static readonly UnitIdentity2 Instance = new UnitIdentity2();
    }
}
