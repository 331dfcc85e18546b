/*
 * Builds the F# async pipeline that refreshes the quick tabble selector dialog.
 * RecentTabblesFillContinuation sorts the caller's tabble list inside
 * DriveLogger.warnIfTakesTooLong. It then uses AsyncBindSuggestedFill to run the async from
 * QuickFillTreeAsync first and FillRecentTabblesDialogStep after it. That step filters the sorted
 * list by the typed pattern and matching criterion. It hands the result, with the selector's
 * recent list view and wrap panel, to the curried riempi_lista_tabble_recenti_per_dialog_bg at
 * Background dispatcher priority. AsyncBindTreeFill has the same bind shape, and QuickFillTreeStep
 * captures the inputs for quickFillTreeBg, a curried function that takes a TreeView.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
    internal sealed partial class FillRecentTabblesDialogStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures every input the fill needs so the closure can run later, when the async bound
        /// before it completes. RecentTabblesFillContinuation passes its sorted list as
        /// aksCompatibiliColGoalDellUtente.
        /// </summary>
        public FillRecentTabblesDialogStep(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.userData uid, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, string pat, bool ho_digitato_qualcosa, Misc.matching_criterion mc, Tabbles_decl.compact_sort cs, FSharpList<Tabbles_decl.logicalTabbleWithInitData> aksCompatibiliColGoalDellUtente)
        {
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.uid = uid;
            this.ccsddt = ccsddt;
            this.pat = pat;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.mc = mc;
            this.cs = cs;
            this.aksCompatibiliColGoalDellUtente = aksCompatibiliColGoalDellUtente;
        }

        /// <summary>
        /// Filtering and curried application happen each time this binder is invoked, not when the
        /// step is constructed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Keeps only the tabbles that MatchingTabbleFilter accepts for the current pattern and
            // matching criterion. List.filter keeps the order produced by the earlier sort, and an
            // empty input gives an empty list.
            FSharpList<Tabbles_decl.logicalTabbleWithInitData> val = ListModule.Filter<Tabbles_decl.logicalTabbleWithInitData>(new MatchingTabbleFilter(pat, mc), aksCompatibiliColGoalDellUtente);
            bool flag;
            // Maps the typing state to the show-all flag. Only union tag 0 gives false. Tags 1 and
            // 3 give true explicitly, and any other tag, for example 2, falls to default and also
            // gives true.
            switch (ccsddt.Tag)
            {
            case 0:
                flag = false;
                break;
            case 1:
            case 3:
                flag = true;
                break;
            default:
                flag = true;
                break;
            }
            bool isShowAll = flag;
            // Background priority is below WPF input and render priorities, so pending input and
            // drawing are handled before the refill work.
            DispatcherPriority priority = DispatcherPriority.Background;
            // The curried function is applied in three InvokeFast batches because each InvokeFast
            // overload takes at most five arguments. This first batch supplies the termination
            // callback, the priority, the recent list view, the show-all flag and the wrap panel.
            FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>> withPanels = FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, DispatcherPriority>.InvokeFast(riempi_lista_tabble_recenti_per_dialog_bg, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, priority, ts.lv_recent_tabbles, isShowAll, ts.wp_tabbles);
            // Second batch: the selector, the sort mode, the filtered list (not the full sorted
            // one), whether anything was typed, and the pattern.
            FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> withFilter = FSharpFunc<uc_quick_tabble_selector, Tabbles_decl.compact_sort>.InvokeFast(withPanels, ts, cs, val, ho_digitato_qualcosa, pat);
            // Final batch of criterion, dialog window, arrange mode and user data completes all
            // fourteen arguments and yields the fill async.
            FSharpAsync<Unit> fillList = FSharpFunc<Misc.matching_criterion, Window>.InvokeFast(withFilter, mc, dialog_win, arm, uid);
            // The fill async is wrapped in a new async built from AsyncChainedComputation and
            // AsyncCompletionFactory.Instance, and that wrapper is what the bind continues with.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncChainedComputation(fillList, AsyncCompletionFactory.Instance));
        }
    }

    /// <summary>
    /// Async bind body. When started with an activation context, it runs computation, then passes
    /// its unit result to binder. The binder's async therefore starts only after computation
    /// finishes, and under F# async bind semantics an exception in computation skips binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindSuggestedFill : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs first; in RecentTabblesFillContinuation this is the async returned by
        /// QuickFillTreeAsync.
        /// </summary>
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Called with unit once computation completes, and returns the async to continue with.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        public AsyncBindSuggestedFill(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder-shaped closure. When invoked with unit, it sorts fksOrdinati and returns an async
    /// that runs the QuickFillTreeAsync computation before filling the recent list.
    /// </summary>
    [Serializable]
    internal sealed class RecentTabblesFillContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

        public uc_quick_tabble_selector ts;

        public Window dialog_win;

        public Tabbles_decl.arrange_mode_quick_dialog arm;

        /// <summary>
        /// Identifier passed to QuickFillTreeAsync; QuickFillTreeStep stores a field of the same
        /// name and type.
        /// </summary>
        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public Tabbles_decl.userData uid;

        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;

        public string pat;

        public bool ho_digitato_qualcosa;

        public Misc.matching_criterion mc;

        public Tabbles_decl.compact_sort cs;

        /// <summary>
        /// Input handed to SortedTabbleListSupplier together with uid and ccsddt. The sorted
        /// result, not this list, reaches FillRecentTabblesDialogStep.
        /// </summary>
        public FSharpList<Tabbles_decl.logicalTabbleWithInitData> fksOrdinati;

        public RecentTabblesFillContinuation(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.userData uid, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, string pat, bool ho_digitato_qualcosa, Misc.matching_criterion mc, Tabbles_decl.compact_sort cs, FSharpList<Tabbles_decl.logicalTabbleWithInitData> fksOrdinati)
        {
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.uid = uid;
            this.ccsddt = ccsddt;
            this.pat = pat;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.mc = mc;
            this.cs = cs;
            this.fksOrdinati = fksOrdinati;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Sorting runs synchronously inside this Invoke, wrapped by
            // DriveLogger.warnIfTakesTooLong, before either async below is started.
            FSharpList<Tabbles_decl.logicalTabbleWithInitData> sorted = DriveLogger.warnIfTakesTooLong<FSharpList<Tabbles_decl.logicalTabbleWithInitData>>(new SortedTabbleListSupplier(uid, ccsddt, fksOrdinati));
            // Called with null as its second argument; the async it returns is the first half of
            // the bind.
            FSharpAsync<Unit> check = mainSplit2.QuickFillTreeAsync(myUniqueId, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> fill = new FillRecentTabblesDialogStep(riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, uid, ccsddt, pat, ho_digitato_qualcosa, mc, cs, sorted);
            // Order matters here: check completes before fill is invoked. The recent list is
            // therefore filtered and drawn only after the QuickFillTreeAsync computation finishes,
            // and not at all if that computation fails.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindSuggestedFill(check, fill));
        }
    }

    /// <summary>
    /// Same bind as AsyncBindSuggestedFill: it runs computation, then calls binder with its unit
    /// result, in the caller's activation context.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindTreeFill : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        public AsyncBindTreeFill(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class QuickFillTreeStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried background tree fill of fifteen arguments that ends in an async. Its arguments
        /// include the termination callback, the typing state, a suggested-tabbles result, user
        /// data, a priority, a TreeView, a WrapPanel, a Style and a drop-down disable setting.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;

        /// <summary>
        /// Same curried recent-list fill that FillRecentTabblesDialogStep applies in three
        /// InvokeFast batches.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

        public uc_quick_tabble_selector ts;

        public Window dialog_win;

        public Tabbles_decl.arrange_mode_quick_dialog arm;

        public long myUniqueId;

        /// <summary>
        /// Its type matches the first parameter of both quickFillTreeBg and
        /// riempi_lista_tabble_recenti_per_dialog_bg.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public Tabbles_decl.userData uid;

        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;

        /// <summary>
        /// Only stores its arguments. Unlike RecentTabblesFillContinuation, it takes no pattern,
        /// matching criterion, sort mode or tabble list.
        /// </summary>
        public QuickFillTreeStep(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.userData uid, Misc.che_cosa_sto_digitando_da_tastiera ccsddt)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.uid = uid;
            this.ccsddt = ccsddt;
        }
    }
}
