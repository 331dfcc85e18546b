/*
 * Builds the new-color flow for the manage-colors window out of F# async workflows that are
 * assembled from function objects. A click runs CreateColorClickHandler, which starts
 * ColorCreationWorkflow on the calling thread. That workflow shows a modal category-edit dialog,
 * and only if the dialog returns true does it store the chosen RGB and optional name through
 * createColor and then rerun color_editing_bottom_panel for the same user and window.
 * ColorListDialogLoader is a separate path: it fetches the user's palette, already ordered, and
 * hands it to ManageColorsListFiller. The remaining types are small adapters: bind steps that
 * chain one async after another, a step that finishes at once with unit, pairs that attach or
 * detach a RoutedEventHandler on a Button's Click, and factories that turn a curried F# callback
 * into a RoutedEventHandler.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainSplit2
{
    /// <summary>
    /// Body of the new-color workflow. It runs through Delay, so nothing happens until the async is
    /// started, not even creating the dialog. All three captured fields are fixed at construction.
    /// </summary>
    [Serializable]
    internal sealed class ColorCreationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Passed to init_cat_conf as its third argument. The edit dialog itself is attached to
        /// ManageColorsWindow, not to this window.
        /// </summary>
        public Window owner;

        public userData uid;

        public wnd_manage_colors ManageColorsWindow;

        [DebuggerNonUserCode]
        internal ColorCreationWorkflow(Window owner, userData uid, wnd_manage_colors ManageColorsWindow)
        {
            this.owner = owner;
            this.uid = uid;
            this.ManageColorsWindow = ManageColorsWindow;
        }

        /// <summary>
        /// Returns the async to run rather than running it. On confirm that async is createColor
        /// followed by ManageColorsThenComplete; otherwise it is an empty workflow that completes
        /// with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wnd_category_edit editWindow = new wnd_category_edit();
            Misc.setOwnerSafe(editWindow, ManageColorsWindow);
            editWindow.Title = sd(TaggerLibCSharp.Resource1.new_color);
            MiscAfterDb.cad_dialog initialConfig;
            // A null FSharpOption stands for None, so the dialog opens with no name.
            FSharpOption<string> name = null;
            // Starting color for a new entry: red 43, green 61, blue 136.
            initialConfig = new MiscAfterDb.cad_dialog(Color.FromRgb(43, 61, 136), name);
            mainSplit1.init_cat_conf(editWindow.cat_conf, initialConfig, owner);
            // Wires the Create button before ShowDialog, which blocks until the dialog closes.
            // AddCreateClickHandler subscribes the delegate to btn_create.Click, and
            // CategoryEditConfirmHandler sets DialogResult to true and closes the window. Without
            // this wiring, a click on Create would not confirm the dialog.
            Button btn_create = editWindow.cat_conf.btn_create;
            ((IDelegateEvent<RoutedEventHandler>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>((FSharpFunc<RoutedEventHandler, Unit>)new AddCreateClickHandler(btn_create), new RemoveCreateClickHandler(btn_create), (FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>)RoutedEventHandlerRelayFactory.Instance)).AddHandler(new RoutedEventHandler(new CategoryEditConfirmHandler(editWindow).Invoke));
            // The nullable result is true when the Create handler has set DialogResult.
            bool? flag = editWindow.ShowDialog();
            // Misc.nullableIsTrue picks the branch. Any result it rejects falls through to the
            // empty workflow at the end, so nothing is saved.
            if (Misc.nullableIsTrue(flag))
            {
                // cdd_of_cat_config turns the dialog's cat_conf back into the same cad_dialog
                // shape that initialConfig used. It is read from the closed dialog.
                MiscAfterDb.cad_dialog cad_dialog = MiscAfterDb.cdd_of_cat_config(editWindow.cat_conf);
                string text = colors.desat_invert(editWindow.cat_conf.colorPicker.SelectedColor).ToString();
                // The values are read from the dialog's config after it has closed: the RGB
                // channels from Color and the optional name from Name.
                FSharpAsync<Unit> computation = dbFunctionsWithTransactions.createColor(cad_dialog.Color.R, cad_dialog.Color.G, cad_dialog.Color.B, cad_dialog.Name);
                // Runs only after createColor completes. If createColor throws, Bind passes the
                // exception on and the refresh is skipped, so the failure reaches the wrapper
                // installed by CreateColorClickHandler.
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ManageColorsThenComplete(uid, ManageColorsWindow);
                // UnitAsyncSequence performs the bind when the async is activated, so nothing is
                // written until the caller starts this workflow.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new UnitAsyncSequence(computation, binder));
            }
            // Empty workflow: a dialog that was not confirmed saves nothing and does not refresh
            // the panel.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }


    /// <summary>
    /// Click handler that captures owner, user and window once. It starts a fresh
    /// ColorCreationWorkflow on every click.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CreateColorClickHandler
    {
        public Window owner;

        public userData uid;

        public wnd_manage_colors ManageColorsWindow;

        public CreateColorClickHandler(Window owner, userData uid, wnd_manage_colors ManageColorsWindow)
        {
            this.owner = owner;
            this.uid = uid;
            this.ManageColorsWindow = ManageColorsWindow;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers ColorCreationWorkflow.Invoke until the async starts, so each click
            // builds its own dialog and config.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColorCreationWorkflow(owner, uid, ManageColorsWindow));
            // StartImmediate runs the workflow on the calling thread, which for a WPF Click is the
            // UI thread, up to its first asynchronous wait; ShowDialog therefore runs there. The
            // Misc wrapper handles exceptions that escape the workflow. The null argument gives no
            // cancellation token, so the default one is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Activation step for the palette load. When run, it starts computation and, once the list
    /// arrives, calls binder with it in the same async context. A failure in computation skips
    /// binder.
    /// </summary>
    [Serializable]
    internal sealed class ColorListBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ColorListBindStep(FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> computation, FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// This loads the user's palette colors and hands the list to ManageColorsListFiller for display.
    /// </summary>
    [Serializable]
    internal sealed class ColorListDialogLoader : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Only udUid is read from it, as the key for the palette query.
        /// </summary>
        public userData uid;

        /// <summary>
        /// Target that ManageColorsListFiller fills with the fetched colors.
        /// </summary>
        public wnd_manage_colors ManageColorsWindow;

        [DebuggerNonUserCode]
        internal ColorListDialogLoader(userData uid, wnd_manage_colors ManageColorsWindow)
        {
            this.uid = uid;
            this.ManageColorsWindow = ManageColorsWindow;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The colors are fetched for the user identified by udUid. They arrive already ordered
            // for the dialog, and ManageColorsListFiller then fills ManageColorsWindow with them.
            FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> computation = dbFunctionsWithTransactions.getColorsOrderedForDialog(uid.udUid);
            FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>> binder = new ManageColorsListFiller(ManageColorsWindow);

            // Wrapping the step in MakeAsync means the query runs only when the returned async is
            // started, not when Invoke is called.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new ColorListBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Adapts color_editing_bottom_panel to a function of a CancellationToken. The token is
    /// ignored, and null is passed as the third argument, as ManageColorsThenComplete also does.
    /// </summary>
    [Serializable]
    internal sealed class ManageColorsStarter : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public userData uid;

        public wnd_manage_colors ManageColorsWindow;

        [DebuggerNonUserCode]
        internal ManageColorsStarter(userData uid, wnd_manage_colors ManageColorsWindow)
        {
            this.uid = uid;
            this.ManageColorsWindow = ManageColorsWindow;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken _arg1)
        {
            return color_editing_bottom_panel(uid, ManageColorsWindow, null);
        }
    }

    /// <summary>
    /// Subscribe half of an add/remove pair for a Button's Click. The returned null is F# unit,
    /// which is all the FSharpFunc signature requires.
    /// </summary>
    [Serializable]
    internal sealed class AddClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal AddClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }



    /// <summary>
    /// Unsubscribe half. The -= operator detaches the delegate only if that same delegate is
    /// currently subscribed; otherwise Click is left unchanged.
    /// </summary>
    [Serializable]
    internal sealed class RemoveClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal RemoveClickHandler(Button eventTarget)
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
    /// Holds a curried F# callback so that it can be exposed as a RoutedEventHandler.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// InvokeFast applies the curried callback to the sender and then to the args, taking the
        /// direct two-argument path when the callback supports it. The unit result is discarded.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converts a curried callback into a RoutedEventHandler. Each call wraps the callback in a new
    /// RoutedEventCallback, so two handlers built from one callback are distinct delegates, and
    /// removing one does not remove the other.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallback(callback).Invoke);
        }

        /// <summary>
        /// Single shared instance; the factory has no state.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
    }

    /// <summary>
    /// Same subscribe step as AddClickHandler. ColorCreationWorkflow passes it the dialog's
    /// btn_create.
    /// </summary>
    [Serializable]
    internal sealed class AddCreateClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal AddCreateClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Paired with AddCreateClickHandler in the CreateEvent call in ColorCreationWorkflow. That
    /// code discards the event object after AddHandler, so it never calls this.
    /// </summary>
    [Serializable]
    internal sealed class RemoveCreateClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal RemoveCreateClickHandler(Button eventTarget)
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
    /// Same adapter as RoutedEventCallback, built by RoutedEventHandlerRelayFactory.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallbackRelay
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackRelay(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Given to CreateEvent in ColorCreationWorkflow as its callback-to-handler conversion. The
    /// AddHandler call there passes a ready-made RoutedEventHandler, so that handler is not built
    /// by this conversion.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerRelayFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerRelayFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackRelay(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerRelayFactory Instance = new RoutedEventHandlerRelayFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CategoryEditConfirmHandler
    {
        public wnd_category_edit win;

        public CategoryEditConfirmHandler(wnd_category_edit win)
        {
            this.win = win;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Setting DialogResult to true is what makes ShowDialog in ColorCreationWorkflow
            // return true. A window closed without it takes the branch that saves nothing.
            win.DialogResult = true;
            win.Close();
        }
    }

    /// <summary>
    /// Finishes the async at once with unit (null) and does no work.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedAsyncStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Shared, stateless instance.
        /// </summary>
        internal static readonly CompletedAsyncStep Instance = new CompletedAsyncStep();
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns the instantly completing async, so binding
    /// to it simply ends a chain.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg5)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)CompletedAsyncStep.Instance);
        }

        internal static readonly CompletedAsyncFactory Instance = new CompletedAsyncFactory();
    }

    /// <summary>
    /// Runs computation, then calls binder with its unit result. ManageColorsThenComplete uses it
    /// to run the panel refresh and then finish.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitAsyncBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation after a color is saved. It ignores the unit from createColor, reruns
    /// color_editing_bottom_panel for the same user and window, and then completes through
    /// CompletedAsyncFactory.
    /// </summary>
    [Serializable]
    internal sealed class ManageColorsThenComplete : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public wnd_manage_colors ManageColorsWindow;

        [DebuggerNonUserCode]
        internal ManageColorsThenComplete(userData uid, wnd_manage_colors ManageColorsWindow)
        {
            this.uid = uid;
            this.ManageColorsWindow = ManageColorsWindow;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            FSharpAsync<Unit> computation = color_editing_bottom_panel(uid, ManageColorsWindow, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = CompletedAsyncFactory.Instance;

            // The refresh starts only when this async is activated by the enclosing bind, which
            // happens after createColor has succeeded.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new UnitAsyncBind(computation, binder));
        }
    }

    /// <summary>
    /// Same bind step as UnitAsyncBind. ColorCreationWorkflow uses this one to place createColor
    /// before ManageColorsThenComplete.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitAsyncSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Another Click subscribe step that behaves like AddClickHandler and AddCreateClickHandler.
    /// </summary>
    [Serializable]
    internal sealed class AddDialogClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal AddDialogClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribe counterpart of AddDialogClickHandler; -= has no effect if the delegate is not
    /// subscribed.
    /// </summary>
    [Serializable]
    internal sealed class RemoveDialogClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal RemoveDialogClickHandler(Button eventTarget)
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
    /// Curried-callback adapter that behaves like RoutedEventCallback.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CreateColorCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CreateColorCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Wraps a callback in a new CreateColorCallback on each call, so handlers built from the same
    /// callback are distinct delegates.
    /// </summary>
    [Serializable]
    internal sealed class CreateColorHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal CreateColorHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CreateColorCallback(callback).Invoke);
        }

        /// <summary>
        /// Shared, stateless instance.
        /// </summary>
        internal static readonly CreateColorHandlerFactory Instance = new CreateColorHandlerFactory();
    }
}
