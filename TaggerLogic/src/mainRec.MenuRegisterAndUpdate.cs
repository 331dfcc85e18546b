/*
 * Connects menu items to their click actions: opening the registration window, checking for
 * updates, opening a wizard dialog, opening the manual and re-enabling hints. Each action has a
 * handler whose Invoke method matches the RoutedEventHandler signature. Alongside the handlers sit
 * function objects that add or remove a delegate on a MenuItem's Click event, and converters that
 * turn a curried F# callback of sender and event args into a RoutedEventHandler through a
 * forwarder object. The update and hints handlers build F# async computations and start them on
 * the calling thread, wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled. Handlers that need
 * a parent window hold the wnd_file_panel given to their constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class MenuClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// Adds the given delegate to the Click event of this instance's Menu item; the null return
        /// is how F# represents unit, so the caller gets unit back.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Counterpart of MenuClickAttacher that removes a delegate from Click. Removal only takes
    /// effect for a delegate equal to one already added, which means the same target object and
    /// method, so the caller must pass the very handler that was attached.
    /// </summary>
    [Serializable]
    internal sealed class MenuClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        /// <summary>
        /// The menu item is fixed at construction; a null Menu makes Invoke throw
        /// NullReferenceException when it touches Click.
        /// </summary>
        internal MenuClickDetacher(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback and exposes it as an instance method with the (object,
    /// RoutedEventArgs) shape that a RoutedEventHandler delegate can bind to.
    /// </summary>
    [Serializable]
    internal sealed class CallbackEventForwarder
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies sender and args in one call, using a direct two-argument path
            // when the callback supports it instead of first building a partial application for
            // sender.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Turns a curried callback into a RoutedEventHandler. Each call creates a new forwarder, so
    /// converting the same callback twice gives two unequal delegates, and one of them cannot
    /// remove the other from an event.
    /// </summary>
    [Serializable]
    internal sealed class CallbackToHandlerConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal CallbackToHandlerConverter()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackEventForwarder(callback).Invoke);
        }

        /// <summary>
        /// The converter keeps no state, so a single shared instance serves every conversion.
        /// </summary>
        internal static readonly CallbackToHandlerConverter Instance = new CallbackToHandlerConverter();
    }

    /// <summary>
    /// F# function from unit to unit that does nothing and returns unit; RegisterWindowHandler
    /// passes it as the function argument of ui_show_register_wnd_no_registry.
    /// </summary>
    [Serializable]
    internal sealed class UnitPassThrough : FSharpFunc<Unit, Unit>
    {
        internal UnitPassThrough()
        {
        }

        public override Unit Invoke(Unit unitVar)
        {
            return null;
        }

        internal static readonly UnitPassThrough Instance = new UnitPassThrough();
    }

    internal static class RegisterWindowHandler
    {
        /// <summary>
        /// Static because it captures nothing; it ignores sender and event args and opens the
        /// registration window through MiscAfterDb with UnitPassThrough as its argument.
        /// </summary>
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            MiscAfterDb.ui_show_register_wnd_no_registry(UnitPassThrough.Instance);
        }
    }

    /// <summary>
    /// Same add-to-Click behavior as MenuClickAttacher, but bound to the MenuItem passed to this
    /// constructor; MenuClickUnsubscriber below removes a delegate from the same kind of item.
    /// </summary>
    [Serializable]
    internal sealed class MenuClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickSubscriber(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickUnsubscriber(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same forwarding as CallbackEventForwarder; CallbackToHandlerConverterB creates one per
    /// conversion.
    /// </summary>
    [Serializable]
    internal sealed class CallbackEventForwarderB
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarderB(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class CallbackToHandlerConverterB : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal CallbackToHandlerConverterB()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackEventForwarderB(callback).Invoke);
        }

        internal static readonly CallbackToHandlerConverterB Instance = new CallbackToHandlerConverterB();
    }

    /// <summary>
    /// Async body that completes at once by reporting success with unit (null) to the activation
    /// context, scheduling no further work.
    /// </summary>
    [Serializable]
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
    /// Binder used after the update check. It ignores the check's unit result and returns an async
    /// that just succeeds, so the combined computation ends with unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncUnitComputation()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessReturn4.Instance);
        }

        internal static readonly AsyncUnitComputation Instance = new AsyncUnitComputation();
    }

    [Serializable]
    internal sealed class AsyncBindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation, then feeds its result to binder and continues with the async that
        /// binder returns; ctxt carries the caller's continuations and cancellation into both
        /// steps.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body given to the async builder's Delay, so it runs only when the async is started, once for
    /// each click, and each run makes a fresh update check.
    /// </summary>
    [Serializable]
    internal sealed class StartupUpdateComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;

        internal StartupUpdateComputation(wnd_file_panel filePanel)
        {
            this.FilePanel = filePanel;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The panel is wrapped in Some because check_update_connect_internet takes an option;
            // the true flag is passed through unchanged.
            FSharpAsync<Unit> check = mainSplit1.check_update_connect_internet<wnd_file_panel>(true, FSharpOption<wnd_file_panel>.Some(FilePanel));
            // Sequences the check with AsyncUnitComputation, giving an async that performs the
            // check and then returns unit.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindComputation(check, AsyncUnitComputation.Instance));
        }
    }

    [Serializable]
    internal sealed class StartupUpdateHandler
    {
        public wnd_file_panel FilePanel;

        public StartupUpdateHandler(wnd_file_panel filePanel)
        {
            this.FilePanel = filePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers the call to check_update_connect_internet until the async is started,
            // so building the async here does no work by itself.
            FSharpAsync<Unit> update = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartupUpdateComputation(FilePanel));
            // StartImmediate runs the computation on the calling UI thread until its first
            // asynchronous wait, so the click handler can return while later steps continue. The
            // null argument is F# None for the cancellation token, so no token is supplied.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(update), null);
        }
    }

    [Serializable]
    internal sealed class MenuClickAttacherB : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickAttacherB(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuClickDetacherB : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickDetacherB(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CallbackEventForwarderC
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarderC(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Converter for the wizard menu; like the others, it wraps each callback in a new
    /// CallbackEventForwarderC.
    /// </summary>
    [Serializable]
    internal sealed class CallbackToHandlerConverterC : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal CallbackToHandlerConverterC()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackEventForwarderC(callback).Invoke);
        }

        internal static readonly CallbackToHandlerConverterC Instance = new CallbackToHandlerConverterC();
    }

    /// <summary>
    /// Click handler that opens a wndWizard2 as a dialog over the captured file panel.
    /// </summary>
    [Serializable]
    internal sealed class WizardOpenHandler
    {
        public wnd_file_panel FilePanel;

        public WizardOpenHandler(wnd_file_panel filePanel)
        {
            this.FilePanel = filePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // A new wizard window is created on every click, so no wizard state carries over
            // between openings.
            wndWizard2 wizard = new wndWizard2();
            Misc.setOwnerSafe(wizard, FilePanel);
            // ShowDialog blocks this handler until the wizard closes, and the wizard's result is
            // discarded.
            wizard.ShowDialog();
        }
    }

    [Serializable]
    internal sealed class MenuClickAttacherC : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickAttacherC(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuClickDetacherC : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickDetacherC(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CallbackEventForwarderD
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarderD(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Converter for the manual menu, producing a delegate over a new CallbackEventForwarderD for
    /// each callback.
    /// </summary>
    [Serializable]
    internal sealed class CallbackToHandlerConverterD : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal CallbackToHandlerConverterD()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackEventForwarderD(callback).Invoke);
        }

        internal static readonly CallbackToHandlerConverterD Instance = new CallbackToHandlerConverterD();
    }

    /// <summary>
    /// Static handler with no captured state; sender and event args are ignored.
    /// </summary>
    internal static class ManualOpenHandler
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            string url;
            // Tabbles_decl.gIsConfid alone selects which manual address is opened. Both branches
            // go through the same browser helper.
            if (Tabbles_decl.gIsConfid)
            {
                url = "http://docs.example/manual";
            }
            else
            {
                url = "http://www.wiki.example/wiki/index.php?title=Manual_(EN)";
            }
            Tabbles_decl.openUrlInBrowserSafe(url);
        }
    }

    [Serializable]
    internal sealed class MenuClickAttacherD : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickAttacherD(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuClickDetacherD : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickDetacherD(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CallbackEventForwarderE
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarderE(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Converter for the hints menu; delegates it returns forward sender and args to the stored
    /// callback through CallbackEventForwarderE.
    /// </summary>
    [Serializable]
    internal sealed class CallbackToHandlerConverterE : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal CallbackToHandlerConverterE()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackEventForwarderE(callback).Invoke);
        }

        internal static readonly CallbackToHandlerConverterE Instance = new CallbackToHandlerConverterE();
    }

    /// <summary>
    /// Click handler that re-enables hints and confirmations for the captured file panel.
    /// </summary>
    [Serializable]
    internal sealed class HintsReenableHandler
    {
        public wnd_file_panel FilePanel;

        public HintsReenableHandler(wnd_file_panel filePanel)
        {
            this.FilePanel = filePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Calling reenable_all_hints_and_confirmations only builds the async; nothing runs
            // until StartImmediate starts it on the next line.
            FSharpAsync<Unit> reenable = mainSplit1.reenable_all_hints_and_confirmations(FilePanel);
            // Started and wrapped in the same way as the update check, so the click returns at the
            // async's first wait and no cancellation token is supplied.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(reenable), null);
        }
    }

    [Serializable]
    internal sealed class MenuClickAttacherE : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickAttacherE(MenuItem menu)
        {
            this.Menu = menu;
        }

        /// <summary>
        /// Adds the given delegate to this menu item's Click event; MenuClickDetacherE removes it
        /// again when given the same delegate instance.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuClickDetacherE : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal MenuClickDetacherE(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same forwarding shape as the other CallbackEventForwarder classes: on each Click, the stored
    /// callback receives sender and args in one InvokeFast call.
    /// </summary>
    [Serializable]
    internal sealed class CallbackEventForwarderF
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarderF(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }
}
