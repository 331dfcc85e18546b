/*
 * Prepares and opens the quick-combine dialog as a chain of F# async steps, each written as a
 * closure class whose Invoke builds the next step. QuickCombineInit binds Tabbles_decl.disp() to
 * QuickCombinePrefill, which configures the window, hooks text changes and applies the optional
 * prefill, then delays QuickCombineWireEvents. That step creates the shared result cell, attaches
 * the key, button and label handlers, binds disp() again and hands off to QuickCombineDialogState,
 * which focuses and positions the window before delaying QuickCombineWindowShower. The window,
 * user data, optional parent and panel and the after-close continuation are copied from each
 * closure to the next. The order matters because the handlers are attached, and the result cell
 * exists, before the shower step is reached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using DialogContinuation = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpRef<Misc.quick_dialog_result>, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_quick_combine, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>;

public static partial class mainRec
{
    // Positions the dialog, focuses the text box and hands over to the step that shows it.
    internal sealed partial class QuickCombineDialogState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Reached through the second disp() step of QuickCombineWireEvents, so focus, owner and
        /// startup location are all set before the shower step is even built.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg354)
        {
            Tabbles_decl.setFocus(wnd.ts.txt_tabble);

            // An F# option of None is null at runtime, so a null parent means no owner, and the
            // window is centred on the screen instead.
            if (parent != null)
            {
                Misc.setOwnerSafe(wnd, parent.Value);
            }
            else
            {
                wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            // Zero completes at once with unit; binding it to a ConstantAsync4 simply moves on to
            // the delayed shower step.
            FSharpAsync<Unit> ownerStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Delay defers building QuickCombineWindowShower's computation until the chain reaches
            // this point; it receives the same result cell created in QuickCombineWireEvents,
            // together with the continuation, the panel option and the user data.
            FSharpAsync<Unit> showStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new QuickCombineWindowShower(mfp, continuationAfterUserClosesDialog, uid, wnd, result));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ConstantAsync4(showStep);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep17(ownerStep, rest));
        }
    }

    /// <summary>
    /// Async step that runs computation and then the async returned by binder for its unit result;
    /// it links disp() or Zero to the next dialog step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep17 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep17(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs computation within the current activation and, when it completes, calls
            // binder with its unit result to obtain the async that continues the chain.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    // Wires the keyboard, OK, menu and "create new" handlers of the dialog.
    [Serializable]
    internal sealed class QuickCombineWireEvents : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Values carried over from QuickCombinePrefill; prefill is not kept because it has already
        /// been written into the text box.
        /// </summary>
        public FSharpOption<Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        /// <summary>
        /// Takes the result cell, the window, the optional file panel and the user data, and
        /// returns async unit; it is only passed along here until QuickCombineWindowShower receives
        /// it.
        /// </summary>
        public DialogContinuation continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;
        public wnd_quick_combine wnd;

        internal QuickCombineWireEvents(FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, DialogContinuation continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd)
        {
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Result cell handed to the key handler, the OK handler and later the shower; it
            // starts as Qdr_canceled, so unless a handler replaces it the dialog reports a cancel.
            var result = new FSharpRef<Misc.quick_dialog_result>(Misc.quick_dialog_result.Qdr_canceled);
            // This close action is given only to the key handler; the OK handler receives the
            // window itself.
            FSharpFunc<Unit, Unit> closeWindow = new CloseWindowAction(wnd);

            // CreateEvent builds an F# event from the add and remove delegates plus the handler
            // factory, and AddHandler attaches the key handler with the user data, window, result
            // cell and close action.
            RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(
                    new AddPreviewKeyDownHandler(wnd),
                    new RemovePreviewKeyDownHandler(wnd),
                    KeyEventHandlerFactory3.KeyEventHandlerFactoryInstance)
                .AddHandler(new KeyEventHandler(new TextBoxKeyDownHandler(uid, wnd, result, closeWindow).Invoke));

            // The OK button handler gets the window and the result cell, but not the user data.
            Button okButton = wnd.ts.btn_ok;
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                    new AddButtonClickHandler(okButton),
                    new RemoveButtonClickHandler(okButton),
                    RoutedEventHandlerFactory8.RoutedEventHandlerFactoryInstance)
                .AddHandler(new RoutedEventHandler(new CloseWithMainActionHandler(wnd, result).Invoke));

            // The menu button is hooked through a mouse-button event; its handler gets the
            // dropdown-disabling value, the user data and the window.
            Button menuButton = wnd.ts.btn_menu;
            RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new AddPreviewMouseLeftButtonDownHandler(menuButton),
                    new RemovePreviewMouseLeftButtonDownHandler(menuButton),
                    MouseButtonEventHandlerFactory2.MouseButtonEventHandlerFactoryInstance)
                .AddHandler(new MouseButtonEventHandler(new MouseClickHandler(disableDropdownMenu, uid, wnd).Invoke));

            // The create-new label gets its own mouse-button handler with only the user data and
            // window, so it never sees the result cell.
            TextBlock createNewLabel = wnd.ts.lblCreateNew;
            RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new TextBlockMouseDownSubscriber(createNewLabel),
                    new TextBlockMouseLeftButtonDownRemover(createNewLabel),
                    MouseButtonHandlerFactory3.SharedFactory)
                .AddHandler(new MouseButtonEventHandler(new TabbleCreateOnClickHandler(uid, wnd).Invoke));

            // A second disp() step sits between wiring the handlers and the focus and positioning
            // done by QuickCombineDialogState.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            // The result cell is the only value added to what this closure received; everything
            // else is forwarded unchanged.
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new QuickCombineDialogState(parent, mfp, continuationAfterUserClosesDialog, uid, wnd, result);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep17(dispatch, rest));
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and always returns the async it was built with,
    /// turning a fixed next step into the function shape Bind expects.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsync4 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ConstantAsync4(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind as AsyncBindStep17; QuickCombinePrefill uses it to run Zero and then the delayed
    /// event wiring.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequence4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncSequence4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    // Hides the category tree, sets the picker mode and pre-fills the search text.
    [Serializable]
    internal sealed class QuickCombinePrefill : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured inputs, all forwarded from QuickCombineInit; prefill and parent are F# options,
        /// null when absent.
        /// </summary>
        public FSharpOption<string> prefill;
        public FSharpOption<Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public DialogContinuation continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;
        public wnd_quick_combine wnd;

        internal QuickCombinePrefill(FSharpOption<string> prefill, FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, DialogContinuation continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd)
        {
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg351)
        {
            // The category tree is hidden because this dialog only works in combo-tabble mode.
            wnd.ts.tv_cats.Visibility = Visibility.Hidden;
            // The picker is arranged for combo-tabble mode, and the same mode is stored in the
            // shared QuickDialogSettings.gCcs, so other code reading that setting sees the mode
            // chosen here.
            initComboArrangeQuick(wnd.ts, Misc.che_cosa_sto_digitando_da_tastiera.Ccsddt_combo_tabble, wnd);
            Misc.QuickDialogSettings.gCcs = FSharpOption<Misc.che_cosa_sto_digitando_da_tastiera>.Some(Misc.che_cosa_sto_digitando_da_tastiera.Ccsddt_combo_tabble);

            TextBox tabbleText = wnd.ts.txt_tabble;
            // The text-changed handler is attached before the prefill is applied.
            RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(
                    new AddTextChangedHandler(tabbleText),
                    new RemoveTextChangedHandler(tabbleText),
                    TextChangedHandlerFactory.Instance)
                .AddHandler(new TextChangedEventHandler(new TextChangedHandler2(disableDropdownMenu, wnd).Invoke));

            // Because the handler is already attached, writing the prefill raises TextChanged
            // whenever the text actually changes, just as typing would; a None prefill leaves the
            // box untouched.
            if (prefill != null)
            {
                wnd.ts.txt_tabble.Text = prefill.Value;
            }
            FSharpAsync<Unit> prefillStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Delay means QuickCombineWireEvents.Invoke runs only when the chain reaches it, after
            // this method has already returned.
            FSharpAsync<Unit> wireEvents = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new QuickCombineWireEvents(parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid, wnd));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ConstantAsync4(wireEvents);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequence4(prefillStep, rest));
        }
    }

    /// <summary>
    /// First link of the chain, built by QuickCombineInit: it runs disp() and then the async
    /// returned by QuickCombinePrefill.
    /// </summary>
    [Serializable]
    internal sealed class QuickCombineStart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal QuickCombineStart(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    // Switches to the UI thread before preparing the dialog.
    [Serializable]
    internal sealed class QuickCombineInit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Inputs forwarded unchanged to QuickCombinePrefill; prefill, parent and mfp are F#
        /// options, where None is null.
        /// </summary>
        public FSharpOption<string> prefill;
        public FSharpOption<Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public DialogContinuation continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;
        public wnd_quick_combine wnd;

        internal QuickCombineInit(FSharpOption<string> prefill, FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, DialogContinuation continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd)
        {
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
            this.wnd = wnd;
        }

        /// <summary>
        /// Only builds the first link; none of the window setup runs until the returned async is
        /// executed and disp() has completed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg350)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new QuickCombinePrefill(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid, wnd);
            return AsyncPrimitives.MakeAsync<Unit>(new QuickCombineStart(dispatch, rest));
        }
    }

    /// <summary>
    /// Same bind shape as AsyncBindStep17, QuickCombineStart and AsyncSequence4: run computation,
    /// then the binder's async.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindWrapper : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindWrapper(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class QuickCombineState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The same seven captured values as QuickCombineInit, with prefill, parent and mfp as F#
        /// options that are null when absent.
        /// </summary>
        public FSharpOption<string> prefill;
        public FSharpOption<Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public DialogContinuation continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;
        public wnd_quick_combine wnd;
    }
}
