/*
 * Connects the file panel's Tools menu and its clipboard and select-all commands to WPF routed
 * events through F# function objects. Each wiring follows one pattern: a factory turns a curried
 * F# callback (sender, then args) into a RoutedEventHandler by way of an invoker object, and
 * paired subscriber and unsubscriber functions add or remove that delegate on a MenuItem's Click
 * or SubmenuOpened event. The handler classes capture the panel, and the user data where needed,
 * and take no input from sender or args. The async handlers start their work at once on the
 * raising thread, wrapped in Misc.catchAsyncExcAndShowCrashExceptCanceled.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit3
{
    /// <summary>
    /// Bridges a curried F# callback to the two-argument RoutedEventHandler signature; the factory
    /// below uses this object's Invoke as the delegate target.
    /// </summary>
    internal sealed class RoutedHandlerInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedHandlerInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs e)
        {
            // InvokeFast passes both arguments in one call when the callback is an optimized
            // two-argument closure, and otherwise applies them one at a time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Stateless, so it is shared through Instance. Each call wraps the callback in a new invoker,
    /// so two calls with the same callback give delegates that are not equal. Removing a handler
    /// with -= therefore needs the exact delegate that was added.
    /// </summary>
    internal sealed class RoutedHandlerFactory6 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedHandlerFactory6()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedHandlerInvoker(callback).Invoke);
        }

        internal static readonly RoutedHandlerFactory6 Instance = new RoutedHandlerFactory6();
    }

    /// <summary>
    /// Handles a click by opening the tools menu. It passes the panel's own miTools item together
    /// with the panel and the captured user data.
    /// </summary>
    internal sealed class OpenToolsMenuHandler
    {
        public wnd_file_panel fp;
        public userData uid;

        public OpenToolsMenuHandler(wnd_file_panel fp, userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            mainRec.openToolsMenu(fp.miTools, fp, uid);
        }
    }

    /// <summary>
    /// Add half of an F# add/remove event pair for SubmenuOpened. Returning null is how F#
    /// represents Unit.
    /// </summary>
    internal sealed class SubmenuOpenedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem eventTarget;

        internal SubmenuOpenedAdder(MenuItem eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.SubmenuOpened += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove half of the SubmenuOpened pair. It only detaches a handler if given the same delegate
    /// instance the adder received.
    /// </summary>
    internal sealed class SubmenuOpenedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem eventTarget;

        internal SubmenuOpenedRemover(MenuItem eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.SubmenuOpened -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same shape as RoutedHandlerInvoker: it applies the curried callback to sender and args in
    /// one step.
    /// </summary>
    internal sealed class MenuHandlerInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public MenuHandlerInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs e)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Produces a new delegate for each call, backed by a MenuHandlerInvoker.
    /// </summary>
    internal sealed class MenuHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal MenuHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new MenuHandlerInvoker(callback).Invoke);
        }

        internal static readonly MenuHandlerFactory Instance = new MenuHandlerFactory();
    }

    /// <summary>
    /// Subscribes a delegate to the Click event of the captured menu item.
    /// </summary>
    internal sealed class MenuClickSubscriber3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        internal MenuClickSubscriber3(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Counterpart to MenuClickSubscriber3; it needs the delegate instance that was subscribed.
    /// </summary>
    internal sealed class MenuClickUnsubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        internal MenuClickUnsubscriber2(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Invoker backing the delegates made by ItemHandlerFactory.
    /// </summary>
    internal sealed class ItemHandlerInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ItemHandlerInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs e)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    internal sealed class ItemHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal ItemHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new ItemHandlerInvoker(callback).Invoke);
        }

        internal static readonly ItemHandlerFactory Instance = new ItemHandlerFactory();
    }

    /// <summary>
    /// Projection used with ListModule.Map; it takes the CurrentTab of each entry's atdAt.
    /// </summary>
    internal sealed class TabbleSelector2 : FSharpFunc<activeTabbleAndData, phTabble>
    {
        internal TabbleSelector2()
        {
        }

        public override phTabble Invoke(activeTabbleAndData at)
        {
            return at.atdAt.CurrentTab;
        }

        internal static readonly TabbleSelector2 Instance = new TabbleSelector2();
    }

    /// <summary>
    /// Click handler that fills the panel's current tabbles from the clipboard, using the captured
    /// panel and user data.
    /// </summary>
    internal sealed class ClipboardFillHandler
    {
        public wnd_file_panel fp;
        public userData uid;

        public ClipboardFillHandler(wnd_file_panel fp, userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Map keeps the order of fp.ats. An empty fp.ats gives an empty list, and that empty
            // list is still passed on.
            FSharpList<phTabble> tabbles = ListModule.Map<activeTabbleAndData, phTabble>(TabbleSelector2.Instance, fp.ats);
            FSharpAsync<Unit> fill = mainRec.ui_riempi_tabble_da_clipboard(tabbles, fp, uid);
            // StartImmediate runs the async on the current thread, here the thread that raised the
            // click, up to its first asynchronous wait. The null cancellation token option selects
            // the default token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fill), null);
        }
    }

    /// <summary>
    /// Click subscriber for the clipboard command's menu item.
    /// </summary>
    internal sealed class ClipboardClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        internal ClipboardClickSubscriber(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Click unsubscriber for the clipboard command; it needs the delegate instance that was
    /// subscribed.
    /// </summary>
    internal sealed class ClipboardClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        internal ClipboardClickUnsubscriber(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Invoker backing the delegates made by ClipboardHandlerFactory.
    /// </summary>
    internal sealed class ClipboardHandlerInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ClipboardHandlerInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs e)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    internal sealed class ClipboardHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal ClipboardHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new ClipboardHandlerInvoker(callback).Invoke);
        }

        internal static readonly ClipboardHandlerFactory Instance = new ClipboardHandlerFactory();
    }

    /// <summary>
    /// Async body that completes at once with unit; the null result is F#'s Unit.
    /// </summary>
    internal sealed class AsyncSuccessReturn4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncSuccessReturn4()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly AsyncSuccessReturn4 Instance = new AsyncSuccessReturn4();
    }

    /// <summary>
    /// Ignores its unit argument and returns the async that succeeds at once. It serves as the
    /// continuation that ends a bind chain with unit.
    /// </summary>
    internal sealed class AsyncUnitMaker : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncUnitMaker()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessReturn4.Instance);
        }

        internal static readonly AsyncUnitMaker Instance = new AsyncUnitMaker();
    }

    /// <summary>
    /// Async body that runs computation and then continues with the async that binder returns, with
    /// the result flowing through ctxt.
    /// </summary>
    internal sealed class AsyncBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Delayed body of the select-all command; it makes every cached item the selection.
    /// </summary>
    internal sealed class SelectedCtsSyncAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        internal SelectedCtsSyncAsync(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<ctInDbFormat> cts = fp.ctsCached;
            // selected_cts is set before the item-state update is composed and run, so the field
            // already holds the cached list even if that later update fails or is cancelled.
            fp.selected_cts = cts;
            FSharpAsync<Unit> markSelected = Misc.setta_stato_selected_di_tutti_i_ct_item(cts, fp);
            // Binding to AsyncUnitMaker makes the returned async finish with unit once the marking
            // step completes.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBinder(markSelected, AsyncUnitMaker.Instance));
        }
    }

    /// <summary>
    /// Click handler that starts the select-all work for the captured panel.
    /// </summary>
    internal sealed class AsyncStartHandler
    {
        public wnd_file_panel fp;

        public AsyncStartHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers reading fp.ctsCached until the async runs, so exceptions from that body
            // occur inside the async and reach the exception wrapper.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SelectedCtsSyncAsync(fp));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// Click subscriber for the select-all menu item.
    /// </summary>
    internal sealed class ToolsClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        internal ToolsClickSubscriber(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Click unsubscriber for the select-all item; it needs the subscribed delegate instance.
    /// </summary>
    internal sealed class ToolsClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        internal ToolsClickUnsubscriber(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Invoker backing the delegates made by PanelHandlerFactory.
    /// </summary>
    internal sealed class PanelHandlerInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public PanelHandlerInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs e)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Produces a new delegate for each call, so unsubscribing needs the instance that was returned
    /// here.
    /// </summary>
    internal sealed class PanelHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal PanelHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new PanelHandlerInvoker(callback).Invoke);
        }

        internal static readonly PanelHandlerFactory Instance = new PanelHandlerFactory();
    }

    /// <summary>
    /// Async body that succeeds at once with unit; used to finish a chain.
    /// </summary>
    internal sealed class AsyncCompletion2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncCompletion2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly AsyncCompletion2 Instance = new AsyncCompletion2();
    }

    /// <summary>
    /// Continuation that ignores unit and returns the immediately completing async built from
    /// AsyncCompletion2.
    /// </summary>
    internal sealed class AsyncCompletionMaker : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncCompletionMaker()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncCompletion2.Instance);
        }

        internal static readonly AsyncCompletionMaker Instance = new AsyncCompletionMaker();
    }

    /// <summary>
    /// Runs computation, then the async that binder yields. This is the same bind step as
    /// AsyncBinder.
    /// </summary>
    internal sealed class AsyncChainBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncChainBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class DeselectAllItemsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Panel captured by this function object, as SelectedCtsSyncAsync captures its panel.
        /// </summary>
        public wnd_file_panel fp;
    }
}
