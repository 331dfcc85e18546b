/*
 * Adapts F# curried functions to WPF and WinForms event delegates, and builds by hand the async
 * chains run from the tray icon and its menu. Factory singletons wrap a callback in a forwarder
 * whose Invoke matches the delegate signature. Adder and remover pairs attach or detach a delegate
 * on a MenuItem's Click or a NotifyIcon's BalloonTipClicked. Each async step is a Delay body that
 * does its synchronous work, then returns MakeAsync around a Bind class that runs one computation
 * and passes its result to a binder. The hide path hides and disposes the tray icon, saves the
 * database, runs disp, then calls shutdown2.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using System.Windows.Controls;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Turns an F# curried callback (sender, then args) into a WPF RoutedEventHandler. It relies on
    /// RoutedEventForwarder to forward each event.
    /// </summary>
    internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedHandlerFactory()
        {
        }

        /// <summary>
        /// Each call allocates a new RoutedEventForwarder, so two calls with the same callback give
        /// delegates that do not compare equal. Unsubscribing with -= therefore needs the very
        /// delegate instance this call returned.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventForwarder(callback).Invoke);
        }

        /// <summary>
        /// The factory holds no state, so this one shared instance serves every caller.
        /// </summary>
        internal static readonly RoutedHandlerFactory Instance = new RoutedHandlerFactory();
    }

    internal static class ShowMainWindowHandler
    {
        /// <summary>
        /// WindowState is set back to Normal before Show and Activate, because Show alone does not
        /// change WindowState and a minimized window would stay minimized.
        /// </summary>
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            if (MiscAfterDb.gWndAppliedRules.WindowState == WindowState.Minimized)
            {
                MiscAfterDb.gWndAppliedRules.WindowState = WindowState.Normal;
            }
            MiscAfterDb.gWndAppliedRules.Show();
            MiscAfterDb.gWndAppliedRules.Activate();
        }
    }

    /// <summary>
    /// This is the add half of a subscription pair with ClickRemover. Both must capture the same
    /// MenuItem and be given the same delegate for a removal to take effect.
    /// </summary>
    internal sealed class ClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem menuItem;

        internal ClickAdder(MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            menuItem.Click += eventDelegate;
            // F# represents Unit as null, so null is the normal return value here.
            return null;
        }
    }

    internal sealed class ClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem menuItem;

        internal ClickRemover(MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            menuItem.Click -= eventDelegate;
            return null;
        }
    }

    internal sealed class RoutedEventForwarder
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies sender and args in one call. The result is the same as applying
            // them one at a time, but it can skip the intermediate closure.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Builds handlers exactly as RoutedHandlerFactory does. It is a separate singleton with the
    /// same behaviour.
    /// </summary>
    internal sealed class RoutedEventForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventForwarderFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventForwarder(callback).Invoke);
        }

        internal static readonly RoutedEventForwarderFactory Instance = new RoutedEventForwarderFactory();
    }

    internal sealed class ShutdownAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ShutdownAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // This runs only when Bind calls this binder, which happens after the disp computation
            // has completed.
            Misc.shutdown2(Misc.restartOrShutdown.RosShutdown, true);
            // Zero is an async that completes at once with unit, so the chain ends right after
            // shutdown2 returns.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly ShutdownAsync Instance = new ShutdownAsync();
    }

    /// <summary>
    /// Used as the body given to MakeAsync. When started with an activation context, it runs the
    /// computation and then continues in the same context with the async returned by binder.
    /// </summary>
    internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class ShutdownRequestAsync : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        internal ShutdownRequestAsync()
        {
        }

        /// <summary>
        /// The bool from the save is not read, so disp and the shutdown follow whether it is true
        /// or false.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool saved)
        {
            // disp() is called as soon as this binder runs. Its returned async is what Bind then
            // awaits before it calls ShutdownAsync.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = ShutdownAsync.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep2(computation, binder));
        }

        internal static readonly ShutdownRequestAsync Instance = new ShutdownRequestAsync();
    }

    /// <summary>
    /// Same as AsyncBindStep2, but the first computation yields a bool, which Bind passes to the
    /// binder.
    /// </summary>
    internal sealed class AsyncBindBool : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal AsyncBindBool(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    internal sealed class HideTrayIconAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal HideTrayIconAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The icon is hidden before it is disposed. Afterward Misc.gTrayIcon is null, so any
            // later code that reads it must expect null.
            Misc.gTrayIcon.Visible = false;
            myLog.disposeSafe(Misc.gTrayIcon);
            Misc.gTrayIcon = null;
            // Everything up to this point, the save call included, runs synchronously when the
            // delayed body starts. Only the async that saveDbBlocking returns is awaited through
            // Bind.
            FSharpAsync<bool> computation = mainSplit1.saveDbBlocking(Misc.gUid2);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = ShutdownRequestAsync.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindBool(computation, binder));
        }

        internal static readonly HideTrayIconAsync Instance = new HideTrayIconAsync();
    }

    internal static class HideTrayIconHandler
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers HideTrayIconAsync.Invoke until the workflow starts. StartImmediate then
            // runs that body on the thread that raised the event, up to its first asynchronous
            // wait. The null argument is an F# None, so the default cancellation token is used.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(HideTrayIconAsync.Instance);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// An async body that completes immediately with unit. It is used as a no-op last step.
    /// </summary>
    internal sealed class AsyncUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncUnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly AsyncUnitSuccess Instance = new AsyncUnitSuccess();
    }

    internal sealed class AsyncUnitSuccessFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncUnitSuccessFactory()
        {
        }

        /// <summary>
        /// Ignores the unit result of the step before it and finishes the chain. Each call wraps
        /// the shared AsyncUnitSuccess body.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncUnitSuccess.Instance);
        }

        internal static readonly AsyncUnitSuccessFactory Instance = new AsyncUnitSuccessFactory();
    }

    /// <summary>
    /// Runs the computation, then continues in the same context with whatever binder returns.
    /// </summary>
    internal sealed class AsyncBindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class TrayClickAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Each click builds its own TrayClickAsync, so uid and ea belong to that one click.
        /// </summary>
        public Tabbles_decl.userData uid;
        public System.Windows.Forms.MouseEventArgs ea;

        internal TrayClickAsync(Tabbles_decl.userData uid, System.Windows.Forms.MouseEventArgs ea)
        {
            this.uid = uid;
            this.ea = ea;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A right-click opens the tray menu and the main panel is not opened. Any other
            // button, including the middle one, falls through to createOrActivateFp.
            myLog.logPrint("tray clicked", null, false);
            // A right-click opens the tray menu, and the main panel is not opened. Any
            // other button, including the middle one, falls through to createOrActivateFp.
            if (ea.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The tray menu's async is returned directly, with no trailing step.
                return openTrayMenu(uid);
            }
            FSharpAsync<Unit> computation = mainRec.createOrActivateFp(uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncUnitSuccessFactory.Instance;
            // For example, a left click binds createOrActivateFp(uid) and then finishes through
            // AsyncUnitSuccess.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitStep(computation, binder));
        }
    }

    internal sealed class TrayClickHandler
    {
        public Tabbles_decl.userData uid;

        public TrayClickHandler(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Its signature matches the WinForms MouseEventHandler, so a bound Invoke can subscribe to
        /// NotifyIcon mouse events.
        /// </summary>
        internal void Invoke(object s, System.Windows.Forms.MouseEventArgs ea)
        {
            // Wrapping the work in Misc.catchAsyncExcAndShowCrashExceptCanceled before
            // StartImmediate keeps exceptions from the click's async inside that wrapper.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TrayClickAsync(uid, ea));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// This is the add half of a pair with BalloonTipRemover, which must be given the same delegate
    /// instance for a removal to take effect.
    /// </summary>
    internal sealed class BalloonTipAdder : FSharpFunc<EventHandler, Unit>
    {
        public System.Windows.Forms.NotifyIcon eventTarget;

        internal BalloonTipAdder(System.Windows.Forms.NotifyIcon eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            eventTarget.BalloonTipClicked += eventDelegate;
            return null;
        }
    }

    internal sealed class BalloonTipRemover : FSharpFunc<EventHandler, Unit>
    {
        public System.Windows.Forms.NotifyIcon eventTarget;

        internal BalloonTipRemover(System.Windows.Forms.NotifyIcon eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            eventTarget.BalloonTipClicked -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Does for plain EventArgs what RoutedEventForwarder does for RoutedEventArgs.
    /// </summary>
    internal sealed class EventForwarder
    {
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public EventForwarder(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, EventArgs args)
        {
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class EventForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal EventForwarderFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            // As with the routed factory, each call allocates a new forwarder, so the returned
            // EventHandler must be kept in order to detach it later.
            return new EventHandler(new EventForwarder(callback).Invoke);
        }

        internal static readonly EventForwarderFactory Instance = new EventForwarderFactory();
    }

    /// <summary>
    /// Same behaviour as AsyncUnitSuccess: it completes at once with unit.
    /// </summary>
    internal sealed class AsyncUnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncUnitCompletion()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly AsyncUnitCompletion Instance = new AsyncUnitCompletion();
    }

    internal sealed class AsyncUnitCompletionFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncUnitCompletionFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncUnitCompletion.Instance);
        }

        internal static readonly AsyncUnitCompletionFactory Instance = new AsyncUnitCompletionFactory();
    }

    internal sealed class AsyncBindUnitChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindUnitChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class CreateOrActivateAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal CreateOrActivateAsync(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Here createOrActivateFp's computation is wrapped in
            // Misc.intercettaEccezioneAsyncEMostraCrashDialog before it is bound. The tray-click
            // path instead wraps only the whole workflow.
            FSharpAsync<Unit> computation = Misc.intercettaEccezioneAsyncEMostraCrashDialog(mainRec.createOrActivateFp(uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncUnitCompletionFactory.Instance;
            // The chain ends with AsyncUnitCompletionFactory, which discards the unit result and
            // completes.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitChain(computation, binder));
        }
    }

    internal sealed partial class TrayBalloonClickHandler
    {
        /// <summary>
        /// The user data this handler works with, set once in the constructor.
        /// </summary>
        public Tabbles_decl.userData uid;

        public TrayBalloonClickHandler(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }
    }
}
