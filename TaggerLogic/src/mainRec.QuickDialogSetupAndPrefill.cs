/*
 * Builds the start-up sequences for a wnd_create_bookmark window as F# async values: one through
 * QuickDialogSetup and one through PrefillDialogSetup. Each sequence is a chain of small
 * FSharpFunc objects. A setup object attaches WPF event handlers as soon as it is invoked, then
 * returns an async built with AsyncPrimitives.MakeAsync from a bind step, which runs one
 * computation and passes its unit result to the next function. When the quick chain is started, it
 * runs the flat-mode ordering if that mode is selected, then the list rebuild, then
 * Tabbles_decl.disp(), then SetOwnerAsyncClosure. When the prefill chain is started, it runs
 * Tabbles_decl.disp() and then PrefillDialogState. Owner, window and user data are carried as
 * fields from object to object; Misc.gArrangeModeQuickTag is the one global value read along the
 * way, and it is read at two points.
 */
#nullable enable
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    internal sealed partial class AsyncBindStateClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Takes the computation to run first and the function that receives its unit result;
        /// Invoke combines the two.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindStateClosure(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind runs computation in the caller's activation context. When
        /// computation completes, Bind calls binder with the unit result and continues with the
        /// async that binder returns. If computation fails or is cancelled, binder is skipped.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Last step of the quick chain: it first awaits Tabbles_decl.disp() and then hands owner, wnd
    /// and uid to SetOwnerAsyncClosure.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<System.Windows.Window> owner;
        public wnd_create_bookmark wnd;
        public userData uid;

        [System.Diagnostics.DebuggerNonUserCode]
        internal QuickDialogStarter(FSharpOption<System.Windows.Window> owner, wnd_create_bookmark wnd, userData uid)
        {
            this.owner = owner;
            this.wnd = wnd;
            this.uid = uid;
        }

        /// <summary>
        /// The unit argument is ignored. Each call builds a new async, and nothing inside it runs
        /// until that async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg256)
        {
            var computation = new AsyncBindStateClosure(Tabbles_decl.disp(), new SetOwnerAsyncClosure(owner, wnd, uid));

            return AsyncPrimitives.MakeAsync(computation);
        }
    }

    /// <summary>
    /// Performs the same bind as AsyncBindStateClosure; here it runs the list rebuild before
    /// QuickDialogStarter.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedRebuildBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Hidden from debugger variable views, like every field marked this way in this class.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TextChangedRebuildBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Middle step of the quick chain. It is created through Delay, so its Invoke, and with it the
    /// reads of wnd.ts and Misc.gArrangeModeQuickTag, happens only when the chain reaches this
    /// step.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogRebuildStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<System.Windows.Window> owner;
        public wnd_create_bookmark wnd;
        public userData uid;
        /// <summary>
        /// Set by QuickDialogSetup to Qod_disableDropdownMenu and forwarded unchanged to the
        /// rebuild call.
        /// </summary>
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

        [System.Diagnostics.DebuggerNonUserCode]
        internal QuickDialogRebuildStep(FSharpOption<System.Windows.Window> owner, wnd_create_bookmark wnd, userData uid, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            this.owner = owner;
            this.wnd = wnd;
            this.uid = uid;
            this.disableDropdownMenu = disableDropdownMenu;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Misc.gArrangeModeQuickTag is read again here. If the mode changed after
            // QuickDialogSetup chose part1, the rebuild uses the newer mode. QuickOpenInnerState
            // and RecentListClosureFactory are passed as shared Instance objects.
            var computation = mainSplit2.onTextChangedInQuickDialog_RebuildList(
                QuickOpenInnerState.Instance,
                RecentListClosureFactory.Instance,
                wnd.ts,
                wnd,
                Misc.gArrangeModeQuickTag,
                disableDropdownMenu);

            // Runs the rebuild first and QuickDialogStarter second; an exception from the rebuild
            // stops the chain before the owner is set.
            return AsyncPrimitives.MakeAsync(new TextChangedRebuildBindStep(computation, new QuickDialogStarter(owner, wnd, uid)));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns the delayed rebuild async, so
    /// SequencedBindStep starts that async only after part1 finishes.
    /// </summary>
    [Serializable]
    internal sealed class ComputationPassthrough2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ComputationPassthrough2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs part1 from QuickDialogSetup and then part2, with the same Bind behaviour as the other
    /// bind steps in this class.
    /// </summary>
    [Serializable]
    internal sealed class SequencedBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SequencedBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Entry step of the quick chain: it attaches input handlers to wnd, then returns the async
    /// that orders the list, rebuilds it and finally sets the owner.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogSetup : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<System.Windows.Window> owner;
        public wnd_create_bookmark wnd;
        public userData uid;
        /// <summary>
        /// dialog_close and onEscPressed are only handed on to QuickKeyDownHandler; this class
        /// never runs them itself.
        /// </summary>
        public FSharpAsync<Unit> dialog_close;
        public FSharpFunc<Unit, Unit> onEscPressed;

        [System.Diagnostics.DebuggerNonUserCode]
        internal QuickDialogSetup(
            FSharpOption<System.Windows.Window> owner,
            wnd_create_bookmark wnd,
            userData uid,
            FSharpAsync<Unit> dialog_close,
            FSharpFunc<Unit, Unit> onEscPressed)
        {
            this.owner = owner;
            this.wnd = wnd;
            this.uid = uid;
            this.dialog_close = dialog_close;
            this.onEscPressed = onEscPressed;
        }

        /// <summary>
        /// Handlers are attached when Invoke is called, before the returned async starts, so text
        /// and key events can arrive while the list is still being prepared. Each call subscribes
        /// new handlers, so invoking twice for the same window attaches every handler twice.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var textBox = wnd.ts.txt_tabble;

            // CreateEvent wraps the add and remove delegates for the text box's TextChanged event
            // into an F# event; AddHandler then subscribes a TextChangedHandler built from wnd.
            RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(
                new AddTextChangedHandler(textBox),
                new RemoveTextChangedHandler(textBox),
                TextChangedHandlerFactory.Instance).AddHandler(new TextChangedEventHandler(new TextChangedHandler(wnd).Invoke));

            // Same pattern for PreviewKeyDown on the window, with a handler that also receives
            // uid, dialog_close and onEscPressed.
            RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(
                new PreviewKeyDownAttacher(wnd),
                new PreviewKeyDownDetacher(wnd),
                KeyEventHandlerFactory2.Instance).AddHandler(new KeyEventHandler(new QuickKeyDownHandler(wnd, uid, dialog_close, onEscPressed).Invoke));

            var disableDropdownMenu = Misc.QuickOpenDisableDropDownMenu.Qod_disableDropdownMenu;

            FSharpAsync<Unit> part1;
            // The arrange mode is read once here to choose part1; QuickDialogRebuildStep reads it
            // again later.
            arrange_mode_quick_dialog match_value = Misc.gArrangeModeQuickTag;
            // Example: if the mode is AmqFlat carrying sort c, part1 runs
            // computeOrderedTabblesForQuickFlat(c, uid) and then DelayedUnitSuccess. For any other
            // mode, part1 is Zero, which completes at once with unit, and the chain goes straight
            // to the rebuild.
            if (match_value.IsAmqFlat)
            {
                var orderbyquick_enum = (arrange_mode_quick_dialog.AmqFlat)match_value;
                compact_sort c = orderbyquick_enum.Item;
                var computation = mainSplit2.computeOrderedTabblesForQuickFlat(c, uid);

                part1 = AsyncPrimitives.MakeAsync(new AsyncBindChain2(computation, DelayedUnitSuccess.Instance));
            }
            else
            {
                part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay postpones building the rebuild async until the chain reaches this step.
            var computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new QuickDialogRebuildStep(owner, wnd, uid, disableDropdownMenu));
            var part2 = new ComputationPassthrough2(computation2);
            // Order once the async is started: part1, list rebuild, Tabbles_decl.disp(),
            // SetOwnerAsyncClosure.
            var computation1 = AsyncPrimitives.MakeAsync(new SequencedBindStep(part1, part2));

            return computation1;
        }
    }

    /// <summary>
    /// Returns the stored async for whatever unit it receives.
    /// </summary>
    [Serializable]
    internal sealed class ComputationPassthroughAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ComputationPassthroughAlt(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Performs the same bind as the other bind steps in this class.
    /// </summary>
    [Serializable]
    internal sealed class SequencedBindStepTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SequencedBindStepTwo(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class PrefillDialogState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Continuation of PrefillDialogSetup, holding owner, mPrefill, wnd and the uid read by
        /// Misc.getUid().
        /// </summary>
        public FSharpOption<System.Windows.Window> owner;
        /// <summary>
        /// An optional pair of strings, passed on unchanged from PrefillDialogSetup.
        /// </summary>
        public FSharpOption<Tuple<string, string>> mPrefill;
        public wnd_create_bookmark wnd;
        public userData uid;

        [System.Diagnostics.DebuggerNonUserCode]
        internal PrefillDialogState(FSharpOption<System.Windows.Window> owner, FSharpOption<Tuple<string, string>> mPrefill, wnd_create_bookmark wnd, userData uid)
        {
            this.owner = owner;
            this.mPrefill = mPrefill;
            this.wnd = wnd;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Runs Tabbles_decl.disp() and then PrefillDialogState, using the same Bind behaviour as
    /// AsyncBindStateClosure.
    /// </summary>
    [Serializable]
    internal sealed class PrefillBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal PrefillBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry step of the prefill chain. Unlike QuickDialogSetup, it keeps no uid field and fetches
    /// the uid when invoked.
    /// </summary>
    [Serializable]
    internal sealed class PrefillDialogSetup : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<System.Windows.Window> owner;
        public FSharpOption<Tuple<string, string>> mPrefill;
        public wnd_create_bookmark wnd;

        [System.Diagnostics.DebuggerNonUserCode]
        internal PrefillDialogSetup(FSharpOption<System.Windows.Window> owner, FSharpOption<Tuple<string, string>> mPrefill, wnd_create_bookmark wnd)
        {
            this.owner = owner;
            this.mPrefill = mPrefill;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Subscribes a BookmarkSizeRecorder built from wnd to the window's SizeChanged event.
            // As with the handlers in QuickDialogSetup, this happens on each Invoke, before the
            // async starts.
            RuntimeHelpers.CreateEvent<SizeChangedEventHandler, SizeChangedEventArgs>(
                new AddSizeChangedHandler(wnd),
                new RemoveSizeChangedHandler(wnd),
                SizeChangedHandlerFactory.Instance).AddHandler(new SizeChangedEventHandler(new BookmarkSizeRecorder(wnd).Invoke));

            // Sets the OK button's label to the Resource1.create string passed through
            // Tabbles_decl.sd.
            wnd.ts.lbl_btn_ok.Text = Tabbles_decl.sd(Resource1.create);

            // Read at Invoke time rather than stored on this object, so PrefillDialogState
            // receives the value current when setup runs.
            var uid = Misc.getUid();

            // Configures the arrange combo on wnd.ts for the Ccsddt_tabbles_to_add_to_files input
            // mode; like the lines above, this runs before any async step.
            initComboArrangeQuick(wnd.ts, Misc.che_cosa_sto_digitando_da_tastiera.Ccsddt_tabbles_to_add_to_files, wnd);

            var computation2 = Tabbles_decl.disp();

            var part2 = new PrefillDialogState(owner, mPrefill, wnd, uid);

            // Once started, the async waits for disp() to complete and then invokes
            // PrefillDialogState with unit.
            var computation1 = AsyncPrimitives.MakeAsync(new PrefillBindStep(computation2, part2));
            return computation1;
        }
    }

    /// <summary>
    /// Returns its stored async regardless of input, like ComputationPassthrough2.
    /// </summary>
    [Serializable]
    internal sealed class ComputationPassthroughThird : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ComputationPassthroughThird(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Uses the same bind pattern as SequencedBindStep.
    /// </summary>
    [Serializable]
    internal sealed class SequencedBindStepThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SequencedBindStepThree(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class PrefillDialogArgs : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds owner, mPrefill and wnd, the same values PrefillDialogSetup takes, with no uid.
        /// </summary>
        public FSharpOption<System.Windows.Window> owner;
        public FSharpOption<Tuple<string, string>> mPrefill;
        public wnd_create_bookmark wnd;

        [System.Diagnostics.DebuggerNonUserCode]
        internal PrefillDialogArgs(FSharpOption<System.Windows.Window> owner, FSharpOption<Tuple<string, string>> mPrefill, wnd_create_bookmark wnd)
        {
            this.owner = owner;
            this.mPrefill = mPrefill;
            this.wnd = wnd;
        }
    }
}
