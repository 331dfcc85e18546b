/*
 * Builds, as chains of F# async closures, the workflow behind a network drive letters dialog. When
 * OpenDrivePanelHandler.Invoke runs as a routed event handler, drive letters are loaded through
 * sqlServerInterop.ccr_toDel and NetworkDriveLettersLoader, and a new wndFileStreamDrives is
 * filled with them and shown modally over the file panel. The dialog's save button starts a second
 * workflow: it disables the window, sends the chosen letters to
 * dbFunctionsWithTransactions.uiSetNetworkDrivesOrgLevel, then either shows a message box for
 * result code 1 or closes the window, and re-enables the window in a finally step. Each workflow
 * is wrapped in Delay, so its side effects happen only when StartImmediate starts it, and each
 * Bind or TryFinally step is an activation class handed to AsyncPrimitives.MakeAsync.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Db;
using TaggerLibCSharp;

public static partial class MiscAfterDb
{
    /// <summary>
    /// Activation for a bind step: it runs the unit computation first and then the binder, whose
    /// string list becomes the result of the whole step.
    /// </summary>
    internal sealed class AsyncBindListActivation : FSharpFunc<AsyncActivation<FSharpList<string>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpList<string>>> binder;

        internal AsyncBindListActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<string>> ctxt)
        {
            // AsyncPrimitives.Bind runs computation inside ctxt and passes its unit result to
            // binder; the list from binder's async goes to ctxt's continuation.
            return AsyncPrimitives.Bind<FSharpList<string>, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body of the per-entities load: it waits for the workflow from Tabbles_decl.bg() and
    /// only then runs NetworkDriveLettersLoader with the same uid and entities context.
    /// </summary>
    internal sealed class LoadPagesWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpList<string>>>
    {
        public Tabbles_decl.userData uid;
        public tabblesEntities dd;

        internal LoadPagesWorkflow(Tabbles_decl.userData uid, tabblesEntities dd)
        {
            this.uid = uid;
            this.dd = dd;
        }

        public override FSharpAsync<FSharpList<string>> Invoke(Unit unitVar)
        {
            // The workflow from Tabbles_decl.bg() is built here, but it only runs when the
            // returned async is started and reaches the bind.
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<FSharpList<string>>> loader = new NetworkDriveLettersLoader(uid, dd);
            return AsyncPrimitives.MakeAsync<FSharpList<string>>(new AsyncBindListActivation(background, loader));
        }
    }

    /// <summary>
    /// Adapts uid into the function from tabblesEntities to an async list that
    /// sqlServerInterop.ccr_toDel takes, so ccr_toDel supplies the entities object dd.
    /// </summary>
    internal sealed class PagesForEntitiesFunc : FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<string>>>
    {
        public Tabbles_decl.userData uid;

        internal PagesForEntitiesFunc(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<string>> Invoke(tabblesEntities dd)
        {
            // Delay defers creating LoadPagesWorkflow until the async runs, so the call to bg()
            // happens on each run and not when ccr_toDel calls this function.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<string>>(new LoadPagesWorkflow(uid, dd));
        }
    }

    /// <summary>
    /// Body of the letters fetch that LoadDriveLettersWorkflow delays; it hands the entities-based
    /// loader to ccr_toDel.
    /// </summary>
    internal sealed class FetchPagesDelayed : FSharpFunc<Unit, FSharpAsync<FSharpList<string>>>
    {
        public Tabbles_decl.userData uid;

        internal FetchPagesDelayed(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<string>> Invoke(Unit unitVar)
        {
            return sqlServerInterop.ccr_toDel<FSharpList<string>>(new PagesForEntitiesFunc(uid));
        }
    }

    /// <summary>
    /// Add-handler function for CreateEvent: it attaches a delegate to the captured button's Click
    /// event.
    /// </summary>
    internal sealed class AddButtonClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal AddButtonClickHandler2(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            // F# represents the unit value as null, so every Unit-returning Invoke in this file
            // returns null.
            return null;
        }
    }

    /// <summary>
    /// Remove-handler counterpart of AddButtonClickHandler2, detaching the delegate from the same
    /// button's Click.
    /// </summary>
    internal sealed class RemoveButtonClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal RemoveButtonClickHandler2(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback so it can be exposed as a RoutedEventHandler method.
    /// </summary>
    internal sealed class WindowEventForwarder
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public WindowEventForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs e)
        {
            // InvokeFast applies both curried arguments in one call instead of building the
            // partial application for sender first.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Create-handler function for CreateEvent, turning an F# callback into a RoutedEventHandler;
    /// CreateEvent uses it only when an F# function is subscribed, not when a delegate is passed to
    /// AddHandler.
    /// </summary>
    internal sealed class WindowEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal WindowEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new WindowEventForwarder(callback).Invoke);
        }

        /// <summary>
        /// The factory has no state, so one shared instance serves every event built in
        /// ApplyLettersAndShowDialog.
        /// </summary>
        internal static readonly WindowEventHandlerFactory Instance = new WindowEventHandlerFactory();
    }

    /// <summary>
    /// Continuation after the save call, choosing between keeping the dialog open with an error and
    /// closing it based on the returned int.
    /// </summary>
    internal sealed class CloseOnErrorContinuation : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public wndFileStreamDrives wnd;

        internal CloseOnErrorContinuation(wndFileStreamDrives wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(int error)
        {
            // Only code 1 keeps the dialog open and shows the not-supervisor message; 0 and every
            // other value fall through to Close.
            if (error == 1)
            {
                TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.youAreNotSupervisor2), Tabbles_decl.sd(Resource1.error), wnd, MessageBoxButton.OK, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            wnd.Close();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step from the int result of the save call to CloseOnErrorContinuation.
    /// </summary>
    internal sealed class ErrorCodeBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<int> computation;
        public FSharpFunc<int, FSharpAsync<Unit>> binder;

        internal ErrorCodeBindActivation(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, int>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed save body: reads the letters the user picked and binds the save result to the
    /// close-or-report continuation.
    /// </summary>
    internal sealed class SetNetworkDrivesWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndFileStreamDrives wnd;

        internal SetNetworkDrivesWorkflow(wndFileStreamDrives wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The letters are read when the workflow runs, after the window has been disabled, so
            // they reflect the selection at the moment of the click.
            string[] letters = wnd.chosenLetters();
            FSharpAsync<int> save = dbFunctionsWithTransactions.uiSetNetworkDrivesOrgLevel(letters);
            FSharpFunc<int, FSharpAsync<Unit>> onResult = new CloseOnErrorContinuation(wnd);
            return AsyncPrimitives.MakeAsync<Unit>(new ErrorCodeBindActivation(save, onResult));
        }
    }

    /// <summary>
    /// Finally action that turns the dialog back on; it runs whether the save succeeds, reports an
    /// error or throws.
    /// </summary>
    internal sealed class EnableWindowAction : FSharpFunc<Unit, Unit>
    {
        public wndFileStreamDrives wnd;

        internal EnableWindowAction(wndFileStreamDrives wnd)
        {
            this.wnd = wnd;
        }

        public override Unit Invoke(Unit unitVar)
        {
            wnd.IsEnabled = true;
            return null;
        }
    }

    /// <summary>
    /// Wraps a unit computation so compensation runs after it ends, including when it raises an
    /// exception or is cancelled.
    /// </summary>
    internal sealed class TryFinallyActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, Unit> compensation;

        internal TryFinallyActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryFinally<Unit>(ctxt, computation, compensation);
        }
    }

    /// <summary>
    /// Click workflow body: disables the window first so the user cannot click save again while the
    /// save is running.
    /// </summary>
    internal sealed class DisableWindowWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndFileStreamDrives wnd;

        internal DisableWindowWorkflow(wndFileStreamDrives wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wnd.IsEnabled = false;
            FSharpAsync<Unit> save = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SetNetworkDrivesWorkflow(wnd));
            FSharpFunc<Unit, Unit> reenable = new EnableWindowAction(wnd);
            // With TryFinally, an exception inside the save still re-enables the window before it
            // propagates to the crash handler wrapping this workflow.
            return AsyncPrimitives.MakeAsync<Unit>(new TryFinallyActivation(save, reenable));
        }
    }

    /// <summary>
    /// Click handler for btnSave; each click builds a fresh delayed workflow and starts it.
    /// </summary>
    internal sealed class RunDrivesDialogHandler
    {
        public wndFileStreamDrives wnd;

        public RunDrivesDialogHandler(wndFileStreamDrives wnd)
        {
            this.wnd = wnd;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DisableWindowWorkflow(wnd));
            // StartImmediate begins running the workflow synchronously on the clicking thread, so
            // IsEnabled is set to false before Invoke returns.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// Continuation that receives the loaded letters, wires the save button and shows the dialog.
    /// </summary>
    internal sealed class ApplyLettersAndShowDialog : FSharpFunc<FSharpList<string>, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public wndFileStreamDrives wnd;

        internal ApplyLettersAndShowDialog(wnd_file_panel fp, wndFileStreamDrives wnd)
        {
            this.fp = fp;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<string> letters)
        {
            wnd.setLetters(letters.ToArray());
            Button saveButton = wnd.btnSave;
            // CreateEvent's AddHandler passes the delegate straight to AddButtonClickHandler2, so
            // RunDrivesDialogHandler.Invoke is attached to btnSave.Click; the remove function and
            // the factory are not used on this path.
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                new AddButtonClickHandler2(saveButton),
                new RemoveButtonClickHandler2(saveButton),
                WindowEventHandlerFactory.Instance)
                .AddHandler(new RoutedEventHandler(new RunDrivesDialogHandler(wnd).Invoke));
            Misc.setOwnerSafe(wnd, fp);
            // ShowDialog returns only after the window closes, so the outer workflow completes
            // with Zero once the dialog is gone.
            wnd.ShowDialog();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step from the loaded letter list to ApplyLettersAndShowDialog.
    /// </summary>
    internal sealed class BindLettersActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<string>> computation;
        public FSharpFunc<FSharpList<string>, FSharpAsync<Unit>> binder;

        internal BindLettersActivation(FSharpAsync<FSharpList<string>> computation, FSharpFunc<FSharpList<string>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<string>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body started by OpenDrivePanelHandler: it creates the dialog window, then binds the
    /// letter fetch to showing it.
    /// </summary>
    internal sealed class LoadDriveLettersWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        internal LoadDriveLettersWorkflow(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A new window is created for every run, so the save handler attached later belongs to
            // this instance only.
            wndFileStreamDrives wnd = new wndFileStreamDrives();
            FSharpAsync<FSharpList<string>> letters = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<string>>(new FetchPagesDelayed(uid));
            FSharpFunc<FSharpList<string>, FSharpAsync<Unit>> showDialog = new ApplyLettersAndShowDialog(fp, wnd);
            return AsyncPrimitives.MakeAsync<Unit>(new BindLettersActivation(letters, showDialog));
        }
    }

    /// <summary>
    /// Routed event handler that starts the letters-load workflow for the captured file panel and
    /// user data.
    /// </summary>
    internal sealed class OpenDrivePanelHandler
    {
        public wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        public OpenDrivePanelHandler(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoadDriveLettersWorkflow(fp, uid));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// Add-handler function for CreateEvent that attaches a delegate to the captured menu item's
    /// Click.
    /// </summary>
    internal sealed class AddMenuItemClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem miS;

        internal AddMenuItemClickHandler(MenuItem miS)
        {
            this.miS = miS;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            miS.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove-handler counterpart that detaches the delegate from the same menu item.
    /// </summary>
    internal sealed class RemoveMenuItemClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem miS;

        internal RemoveMenuItemClickHandler(MenuItem miS)
        {
            this.miS = miS;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            miS.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same forwarding as WindowEventForwarder: it exposes a curried F# callback as a
    /// RoutedEventHandler method.
    /// </summary>
    internal sealed class ForwardRoutedHandler
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ForwardRoutedHandler(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs e)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    internal sealed partial class CallbackHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        /// <summary>
        /// The constructor takes no arguments, so the factory carries no captured state.
        /// </summary>
        internal CallbackHandlerFactory2()
        {
        }
    }
}
