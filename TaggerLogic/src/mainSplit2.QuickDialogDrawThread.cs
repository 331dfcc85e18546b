/*
 * Closure objects that together form an F# async workflow for refreshing the quick dialog, written
 * out as explicit FSharpFunc subclasses. CriticalSectionFill takes a long id and first runs
 * DrawThreadGrant through Tabbles_decl.critSec, which stores that id in
 * Misc.gThreadEntitledToDrawQuick. BindAsyncStep6 then chains StartQuickFill, which launches
 * RebuildQuickDialogListAsync as a separate background async and completes at once.
 * BindLongAsyncStep has the shape needed to feed a computed long into a binder such as
 * CriticalSectionFill. DelayedQuickDialog builds a separate delayed workflow from
 * QuickDialogWorkflow. The same two curried fill functions and the dialog objects are copied
 * unchanged from closure to closure.
 */
using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TaggerLibCSharp;

using Db;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using static Misc;
using static Tabbles_decl;

public static partial class mainSplit2
{
    /// <summary>Serializable class.</summary>
    [Serializable]
    internal sealed class DelayedQuickDialog : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried function that takes 15 arguments one at a time, ending with a
        /// QuickOpenDisableDropDownMenu, and yields an async. It is stored here only so it can be
        /// handed on to QuickDialogWorkflow.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;
        /// <summary>
        /// Curried function that takes 14 arguments one at a time, ending with userData, and yields
        /// an async. Like quickFillTreeBg, it is only passed through.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;
        public uc_quick_tabble_selector ts;
        public Window dialog_win;
        public arrange_mode_quick_dialog arm;
        /// <summary>
        /// Id captured with the other values and given to QuickDialogWorkflow when Invoke runs.
        /// </summary>
        public long myUniqueId;

        [DebuggerNonUserCode]
        internal DelayedQuickDialog(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg,
            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg,
            uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm, long myUniqueId)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.myUniqueId = myUniqueId;
        }
        /// <summary>
        /// Invoking with unit does not run anything yet. It returns a new async that, when started,
        /// creates the QuickDialogWorkflow body and runs it inside TryWithAsyncWorkflow.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay postpones invoking the QuickDialogWorkflow closure until the returned async is
            // run. Each run therefore builds the body afresh from the captured fields.
            FSharpAsync<Unit> a = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2.QuickDialogWorkflow(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm, myUniqueId));
            // MakeAsync turns the TryWithAsyncWorkflow closure, which takes an AsyncActivation,
            // into an FSharpAsync<Unit>. That closure receives the delayed body so it can run it.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.TryWithAsyncWorkflow(a));
        }
    }

    /// <summary>Serializable class.</summary>
    [Serializable]
    internal sealed class DrawThreadGrant : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Id that Invoke publishes as the one currently allowed to draw the quick dialog.
        /// </summary>
        public long idOfNewAsync;

        [DebuggerNonUserCode]
        internal DrawThreadGrant(long idOfNewAsync)
        {
            this.idOfNewAsync = idOfNewAsync;
        }
        /// <summary>
        /// Plain synchronous function run through Tabbles_decl.critSec in CriticalSectionFill. Its
        /// only effect is the assignment of the global below.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            // The global is replaced, not merged. An earlier id stored there is overwritten by the
            // most recent grant.
            Misc.gThreadEntitledToDrawQuick = FSharpOption<long>.Some(idOfNewAsync);
            // F# represents the unit value as null, so returning null is the normal unit result.
            return null;
        }
    }

    /// <summary>Serializable class.</summary>
    [Serializable]
    internal sealed class StartQuickFill : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;
        public uc_quick_tabble_selector ts;
        public Window dialog_win;
        public arrange_mode_quick_dialog arm;
        /// <summary>
        /// Id handed to RebuildQuickDialogListAsync together with the dialog objects. It matches
        /// the id stored by DrawThreadGrant in the same CriticalSectionFill step.
        /// </summary>
        public long idOfNewAsync;

        [DebuggerNonUserCode]
        internal StartQuickFill(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg,
            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg,
            uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm, long idOfNewAsync)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.idOfNewAsync = idOfNewAsync;
        }
        /// <summary>
        /// The unit argument is ignored. The method starts the rebuild and returns without waiting
        /// for it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg11)
        {
            // Builds the rebuild workflow and passes it through
            // Misc.catchAsyncExcAndShowCrashExceptCanceled before it is started.
            FSharpAsync<Unit> a = Misc.catchAsyncExcAndShowCrashExceptCanceled(mainSplit2.RebuildQuickDialogListAsync(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm, idOfNewAsync));
            // FSharpAsync.Start queues the workflow on the thread pool. A null cancellation-token
            // option means the default token is used. The rebuild runs independently of the
            // workflow that called this method.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
            // Zero is an async that completes immediately with unit. Control goes back to the
            // enclosing workflow while the rebuild is still running.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>Serializable class.</summary>
    [Serializable]
    internal sealed class BindAsyncStep6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// First computation of the bind. It must finish before binder is called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Continuation that receives the unit result of computation and supplies the next async.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncStep6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Called with the activation context when the async made by MakeAsync in
        /// CriticalSectionFill runs.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // AsyncPrimitives.Bind runs computation under ctxt and passes its result to binder.
            // This gives the order grant first, then start the fill.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>Serializable class.</summary>
    [Serializable]
    internal sealed class CriticalSectionFill : FSharpFunc<long, FSharpAsync<Unit>>
    {
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;
        public uc_quick_tabble_selector ts;
        public Window dialog_win;
        public arrange_mode_quick_dialog arm;

        [DebuggerNonUserCode]
        internal CriticalSectionFill(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg,
            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg,
            uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
        }
        /// <summary>
        /// The result, once run, first records idOfNewAsync as the draw owner and only then
        /// launches the fill. This order means the global already holds the id when
        /// RebuildQuickDialogListAsync starts.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(long idOfNewAsync)
        {
            // Synchronous step that writes idOfNewAsync into Misc.gThreadEntitledToDrawQuick.
            FSharpFunc<Unit, Unit> critSec_arg00 = new mainSplit2.DrawThreadGrant(idOfNewAsync);
            // Tabbles_decl.critSec wraps that step in an FSharpAsync<Unit>, so it can be the first
            // half of the bind below.
            FSharpAsync<Unit> a = Tabbles_decl.critSec<Unit>(critSec_arg00);
            // Second step. It captures the same id so the background rebuild gets the value that
            // was just granted.
            FSharpFunc<Unit, FSharpAsync<Unit>> b = new mainSplit2.StartQuickFill(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm, idOfNewAsync);
            // Building this async does not start anything. The grant and the launch happen only
            // when the caller runs the returned async.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindAsyncStep6(a, b));
        }
    }

    /// <summary>Serializable class.</summary>
    [Serializable]
    internal sealed class BindLongAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Async whose long result, for example an id for a new redraw, is passed to binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<long> computation;

        /// <summary>
        /// Function from that long to the rest of the workflow. CriticalSectionFill has exactly
        /// this type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<long, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindLongAsyncStep(FSharpAsync<long> computation, FSharpFunc<long, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Called with the activation context when the async wrapping this closure runs.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation and, once its long result arrives, calls binder with it and
            // continues in the same context. The overall result type stays Unit.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, long>(ctxt, this.computation, this.binder);
        }
    }
}
