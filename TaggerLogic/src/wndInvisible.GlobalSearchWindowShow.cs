/*
 * Builds the async workflows behind the global search window, each as a chain of F# function
 * objects. One chain runs critSec over EnableIndexSearch.Instance when the window loads. Another
 * runs critSec over a toggle of the advanced-options flag, then shows or hides those options and
 * focuses the search box. A third shows, activates and focuses the window, then starts a separate
 * chain of bg(), a 3000 ms sleep, disp() and a second activate-and-focus without waiting for it.
 * In each chain a step object returns MakeAsync over a bind object, and the bind object binds its
 * stored computation to its stored binder, so each step runs only after the one before it
 * completes.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Shapes;
using Microsoft.VisualBasic.FileIO;
using Path = System.IO.Path;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using System.Windows.Threading;

public static partial class wndInvisible
{
    /// <summary>
    /// Continuation body that ends the async at once with the unit result; it keeps no state, so
    /// the one shared SucceedInstance serves every caller.
    /// </summary>
    internal sealed class SucceedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // null is how F# represents the unit value, so this reports success without producing
            // data.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedAsync SucceedInstance = new SucceedAsync();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async that finishes immediately; it ends
    /// the loaded-handler chain so the critSec result is discarded.
    /// </summary>
    internal sealed class CompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal CompletedAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SucceedAsync.SucceedInstance);
        }

        internal static readonly CompletedAsync CompletedInstance = new CompletedAsync();
    }

    /// <summary>
    /// Bind step for the loaded-handler workflow: when activated, it runs computation and passes
    /// the unit result to binder within the same activation context.
    /// </summary>
    internal sealed class AsyncBindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind chains the continuation, so binder is called only after computation succeeds;
            // an exception or cancellation in computation goes to ctxt's handlers and binder is
            // skipped.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class CriticalSectionAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal CriticalSectionAsync3()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // critSec receives EnableIndexSearch.Instance as the function to run; how that run is
            // guarded is up to critSec.
            FSharpAsync<Unit> critSecAsync = critSec<Unit>(EnableIndexSearch.Instance);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep4(critSecAsync, CompletedAsync.CompletedInstance));
        }

        internal static readonly CriticalSectionAsync3 CriticalSectionInstance = new CriticalSectionAsync3();
    }

    internal static class WndLoadedHandler
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay postpones building the chain until the workflow starts, so each Loaded event
            // makes a fresh critSec call rather than reusing one built earlier.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(CriticalSectionAsync3.CriticalSectionInstance);
            // StartImmediate runs the first steps synchronously on the thread raising Loaded; the
            // null option means no cancellation token is supplied, so the default one is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), (FSharpOption<System.Threading.CancellationToken>)null);
        }
    }

    /// <summary>
    /// Adds a delegate to the panel's MouseLeftButtonDown event; paired with
    /// RemoveMouseLeftButtonDownHandler so an F# event wrapper can both subscribe and unsubscribe.
    /// </summary>
    internal sealed class AddMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public DockPanel eventTarget;

        internal AddMouseLeftButtonDownHandler(DockPanel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            // Returns null as the F# unit value.
            return null;
        }
    }

    /// <summary>
    /// Reverse of the add handler; as with any .NET event, removing a delegate that was never added
    /// changes nothing.
    /// </summary>
    internal sealed class RemoveMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public DockPanel eventTarget;

        internal RemoveMouseLeftButtonDownHandler(DockPanel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried callback taking sender and then event args, and exposes an Invoke with the
    /// two-argument delegate shape WPF expects.
    /// </summary>
    internal sealed class MouseButtonCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the callback supports it,
            // avoiding the intermediate partial application that
            // callback.Invoke(sender).Invoke(args) would create.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns a curried callback into a MouseButtonEventHandler; each call wraps a new invoker, so
    /// two delegates built from one callback are unequal and removing one leaves the other
    /// subscribed.
    /// </summary>
    internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackInvoker(callback).Invoke);
        }

        internal static readonly MouseButtonHandlerFactory MouseHandlerFactoryInstance = new MouseButtonHandlerFactory();
    }

    /// <summary>
    /// Flips the global configFile.gShowAdvancedSearchOptionsInAltS flag; two runs restore it, e.g.
    /// false becomes true, then false again.
    /// </summary>
    internal sealed class ToggleAdvancedSearchOptions : FSharpFunc<Unit, Unit>
    {
        internal ToggleAdvancedSearchOptions()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            configFile.gShowAdvancedSearchOptionsInAltS = !configFile.gShowAdvancedSearchOptionsInAltS;
            return null;
        }

        internal static readonly ToggleAdvancedSearchOptions ToggleOptionsInstance = new ToggleAdvancedSearchOptions();
    }

    /// <summary>
    /// Continuation after the toggle: showOrHideAdvancedSearchOptions gets the window and null as
    /// unit, then the search text box gets focus.
    /// </summary>
    internal sealed class ShowSearchAndFocus : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        internal ShowSearchAndFocus(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            showOrHideAdvancedSearchOptions(wndSearch, null);
            setFocus(wndSearch.txtSearch);
            // Zero yields an already-completed unit async, so the workflow ends here.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step that runs the critSec toggle before ShowSearchAndFocus, so the options panel is
    /// updated only after the flag has changed.
    /// </summary>
    internal sealed class ToggleSearchOptionsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ToggleSearchOptionsBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Builds the click workflow for one window: critSec over the toggle, then ShowSearchAndFocus
    /// for this same window.
    /// </summary>
    internal sealed class ToggleSearchOptionsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        internal ToggleSearchOptionsAsync(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> critSecAsync = critSec<Unit>(ToggleAdvancedSearchOptions.ToggleOptionsInstance);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ShowSearchAndFocus(wndSearch);
            return AsyncPrimitives.MakeAsync<Unit>(new ToggleSearchOptionsBind(critSecAsync, binder));
        }
    }

    /// <summary>
    /// Mouse handler bound to one search window; each click builds and starts its own toggle
    /// workflow.
    /// </summary>
    internal sealed class ToggleSearchOptionsHandler
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        public ToggleSearchOptionsHandler(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ToggleSearchOptionsAsync(wndSearch));
            // Nothing waits for an earlier click's workflow, so rapid clicks start several; each
            // passes its toggle to critSec separately.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), (FSharpOption<System.Threading.CancellationToken>)null);
        }
    }

    /// <summary>
    /// Last step of the delayed chain: activates the window again and puts focus back on txtSearch.
    /// </summary>
    internal sealed class ActivateSearchWindow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        internal ActivateSearchWindow(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wndSearch.Activate();
            setFocus(wndSearch.txtSearch);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step ordering disp() before ActivateSearchWindow.
    /// </summary>
    internal sealed class ActivateSearchBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ActivateSearchBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Runs disp() and then ActivateSearchWindow, so Activate and setFocus wait until disp()
    /// completes.
    /// </summary>
    internal sealed class DispatchActivateAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        internal DispatchActivateAsync(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // This follows bg() and the sleep; WPF windows may only be touched from the thread
            // that owns them, and the window calls are placed after this step rather than straight
            // after the sleep.
            FSharpAsync<Unit> toUiThread = disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ActivateSearchWindow(wndSearch);
            return AsyncPrimitives.MakeAsync<Unit>(new ActivateSearchBind(toUiThread, binder));
        }
    }

    /// <summary>
    /// Bind step that waits for the sleep before running DispatchActivateAsync.
    /// </summary>
    internal sealed class DispatchActivateBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DispatchActivateBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class DelayedActivateAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        internal DelayedActivateAsync(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Async.Sleep waits 3000 ms (3 s) on a timer without holding a thread.
            FSharpAsync<Unit> source = FSharpAsync.Sleep(3000);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DispatchActivateAsync(wndSearch);
            return AsyncPrimitives.MakeAsync<Unit>(new DispatchActivateBind(source, binder));
        }
    }

    /// <summary>
    /// Bind step that runs bg() before DelayedActivateAsync.
    /// </summary>
    internal sealed class DelayedActivateBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DelayedActivateBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Head of the reactivation chain: bg(), then the 3000 ms sleep, then disp(), then activate and
    /// focus, so the second activation comes at least 3 s after the chain starts.
    /// </summary>
    internal sealed class BackgroundDelayAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        internal BackgroundDelayAsync(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> toBackground = bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DelayedActivateAsync(wndSearch);
            return AsyncPrimitives.MakeAsync<Unit>(new DelayedActivateBind(toBackground, binder));
        }
    }

    /// <summary>
    /// Shows, activates and focuses the search window, then starts the delayed reactivation and
    /// returns without waiting for it.
    /// </summary>
    internal sealed class ShowSearchWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndGlobalSearch wndSearch;

        internal ShowSearchWindowAsync(TaggerLibCSharp.wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wndSearch.Show();
            wndSearch.Activate();
            setFocus(wndSearch.txtSearch);
            FSharpAsync<Unit> reactivate = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new BackgroundDelayAsync(wndSearch));
            // Start queues the reactivation on the thread pool, so this step completes at once;
            // the second activation happens about 3 s later, and errors there go through the crash
            // wrapper, not to this caller.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(reactivate), (FSharpOption<System.Threading.CancellationToken>)null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class PendingAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Unit async computation held by this step object.
        /// </summary>
        public FSharpAsync<Unit> computation2;
    }
}
