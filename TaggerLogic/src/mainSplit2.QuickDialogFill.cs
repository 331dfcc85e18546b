/*
 * Builds chained async workflows for filling the quick tabble selector dialog, with each
 * FSharpFunc subclass acting as a closure that stores its inputs in public fields at construction
 * and does its work only in Invoke. The bind classes pass a computation and a continuation to
 * AsyncPrimitives.Bind, and AsyncPrimitives.MakeAsync wraps them, so no step runs until the
 * resulting async is started. UniqueIdCriticalSectionAsync first awaits Tabbles_decl.critSec, then
 * hands its optional long result, together with the stored unique id, to DrawQuickCheck.
 * QuickDialogFillAsync receives an optional suggested-tabbles result, does nothing on None, and
 * otherwise feeds it with the stored dialog state into a fifteen-argument curried tree-fill
 * function. The remaining singletons supply immediate unit completions, the global tabble snapshot
 * and a text-match predicate.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

public static partial class mainSplit2
{
    internal sealed partial class AsyncBindLongOption : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs the stored computation until it yields an optional long, then passes that value to
        /// the stored binder; the binder's async result becomes the result of this step in the
        /// caller's activation context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpOption<long>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Unit-taking step that puts the critical-section wait in front of DrawQuickCheck for one
    /// unique id.
    /// </summary>
    [Serializable]
    internal sealed class UniqueIdCriticalSectionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Id stored at construction and handed to a new DrawQuickCheck on every Invoke.
        /// </summary>
        public long myUniqueId;

        [DebuggerNonUserCode]
        internal UniqueIdCriticalSectionAsync(long myUniqueId)
        {
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The critical-section async comes first in the chain, so DrawQuickCheck starts only
            // after it has produced its optional long.
            FSharpAsync<FSharpOption<long>> a = Tabbles_decl.critSec(EntitledThreadProvider.Instance);
            FSharpFunc<FSharpOption<long>, FSharpAsync<Unit>> b = new DrawQuickCheck(myUniqueId);

            // Each Invoke builds a fresh async from the pair, and starting it runs a and then b.
            return AsyncPrimitives.MakeAsync(new AsyncBindLongOption(a, b));
        }
    }

    /// <summary>
    /// Captures the unique id so the recent-tags fill, QuickFillTreeAsync, can be started later as a unit-taking
    /// async step.
    /// </summary>
    [Serializable]
    internal sealed class RecentTabblesClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public long myUniqueId;

        [DebuggerNonUserCode]
        internal RecentTabblesClosure(long myUniqueId)
        {
            this.myUniqueId = myUniqueId;
        }

        /// <summary>
        /// Forwards the stored id and the unit argument, so each call yields a new async from
        /// QuickFillTreeAsync.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return QuickFillTreeAsync(myUniqueId, unitVar0);
        }
    }

    /// <summary>
    /// Singleton that reads Misc.gAllTabblesWithTheirParentChildRels when invoked, not when
    /// created, so each call sees whatever the global holds at that moment, which may be None.
    /// </summary>
    [Serializable]
    internal sealed class AllTabblesProvider2 : FSharpFunc<Unit, FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>
    {
        internal static readonly AllTabblesProvider2 Instance = new AllTabblesProvider2();

        [DebuggerNonUserCode]
        internal AllTabblesProvider2()
        {
        }

        public override FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> Invoke(Unit unitVar0)
        {
            return Misc.gAllTabblesWithTheirParentChildRels;
        }
    }

    /// <summary>
    /// Async body that finishes at once; null is the F# representation of unit, so Success(ctxt,
    /// null) reports a normal completion without doing any work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncUnitSuccess Instance = new AsyncUnitSuccess();

        [DebuggerNonUserCode]
        internal AsyncUnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the immediate-success async;
    /// QuickDialogFillAsync binds it after the tree fill so that the combined workflow ends with
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly AsyncUnitFactory Instance = new AsyncUnitFactory();

        [DebuggerNonUserCode]
        internal AsyncUnitFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg5)
        {
            return AsyncPrimitives.MakeAsync(AsyncUnitSuccess.Instance);
        }
    }

    /// <summary>
    /// Sequences two unit asyncs: the stored computation runs to completion first, and its unit
    /// result is then passed to binder, whose async finishes the step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitBind2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncUnitBind2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation that takes the optional suggested-tabbles result and starts the background tree
    /// fill of the quick dialog, using the dialog state stored in its fields.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogFillAsync : FSharpFunc<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried fill function of fifteen arguments, applied in Invoke in this order: termination
        /// function, typing state, tabbles result, user data, dispatcher priority, tree view, wrap
        /// panel, selector, typed flag, pattern, matching criterion, window, arrange mode, item
        /// style and dropdown setting.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;

        /// <summary>
        /// Selector control; its tv_cats and wp_tabbles are read in Invoke, so the fill uses
        /// whichever controls the selector holds at that time.
        /// </summary>
        public TaggerLibCSharp.uc_quick_tabble_selector ts;

        public Window dialog_win;

        public Tabbles_decl.arrange_mode_quick_dialog arm;

        /// <summary>
        /// Unit-to-async function that is passed unchanged as the first argument to
        /// quickFillTreeBg.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public Tabbles_decl.userData uid;

        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;

        public string pat;

        public bool ho_digitato_qualcosa;

        public Misc.matching_criterion mc;

        public Style tviStyle;

        [DebuggerNonUserCode]
        internal QuickDialogFillAsync(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, TaggerLibCSharp.uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.userData uid, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, string pat, bool ho_digitato_qualcosa, Misc.matching_criterion mc, Style tviStyle)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.uid = uid;
            this.ccsddt = ccsddt;
            this.pat = pat;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.mc = mc;
            this.tviStyle = tviStyle;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> allTa)
        {
            // A null FSharpOption is None, so with no suggested-tabbles result there is nothing to
            // draw, and the step returns the builder's Zero, an async that completes at once with
            // unit.
            if (allTa == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> fSharpOption = allTa;
            Tabbles_decl.suggestedTabblesComputationResult value = fSharpOption.Value;
            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> o = quickFillTreeBg;
            FSharpFunc<Unit, FSharpAsync<Unit>> p = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            Misc.che_cosa_sto_digitando_da_tastiera q = ccsddt;
            Tabbles_decl.suggestedTabblesComputationResult r = value;
            Tabbles_decl.userData s = uid;
            // The priority is fixed here rather than taken from a field, so every fill started
            // through this closure is queued at Background.
            DispatcherPriority t = DispatcherPriority.Background;
            TreeView u = ts.tv_cats;
            WrapPanel v = ts.wp_tabbles;
            TaggerLibCSharp.uc_quick_tabble_selector w = ts;
            bool x = ho_digitato_qualcosa;
            string y = pat;
            Misc.matching_criterion z = mc;
            Window ab = dialog_win;
            Tabbles_decl.arrange_mode_quick_dialog ak = arm;
            Style an = tviStyle;
            FSharpAsync<Unit> item;
            // The dropdown setting is likewise fixed, always passing Qod_enableDropdownMenu.
            Misc.QuickOpenDisableDropDownMenu item2 = Misc.QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu;
            Style style = an;
            Tabbles_decl.arrange_mode_quick_dialog item3 = ak;
            Window item4 = ab;
            Misc.matching_criterion item5 = z;
            string item6 = y;
            bool item7 = x;
            TaggerLibCSharp.uc_quick_tabble_selector item8 = w;
            WrapPanel item9 = v;
            TreeView item10 = u;
            // InvokeFast applies five arguments per call: the innermost call supplies p through t,
            // the middle call supplies the tree view, panel, selector, flag and pattern, and the
            // outer call supplies mc, the window, the arrange mode, the style and the dropdown
            // setting, fifteen in all, leaving the async that performs the fill.
            item = FSharpFunc<Misc.matching_criterion, Window>.InvokeFast(FSharpFunc<TreeView, WrapPanel>.InvokeFast(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, Misc.che_cosa_sto_digitando_da_tastiera>.InvokeFast(o, p, q, r, s, t), item10, item9, item8, item7, item6), item5, item4, item3, style, item2);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncUnitFactory.Instance;

            // Binding the fill to AsyncUnitFactory yields a unit async that completes only after
            // the fill async has completed.
            return AsyncPrimitives.MakeAsync(new AsyncUnitBind2(item, binder));
        }
    }

    /// <summary>
    /// Runs an async that yields an optional suggested-tabbles result and passes that option, None
    /// included, to binder; the binder type matches QuickDialogFillAsync, which handles None
    /// itself.
    /// </summary>
    [Serializable]
    internal sealed class AsyncOptionBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncOptionBind(FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> computation, FSharpFunc<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class SortedTabbleListSupplier : FSharpFunc<Unit, FSharpList<Tabbles_decl.logicalTabbleWithInitData>>
    {
        /// <summary>
        /// State stored for a supplier whose result type is a list of logicalTabbleWithInitData.
        /// </summary>
        public Tabbles_decl.userData uid;

        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;

        public FSharpList<Tabbles_decl.logicalTabbleWithInitData> fksOrdinati;

        [DebuggerNonUserCode]
        internal SortedTabbleListSupplier(Tabbles_decl.userData uid, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, FSharpList<Tabbles_decl.logicalTabbleWithInitData> fksOrdinati)
        {
            this.uid = uid;
            this.ccsddt = ccsddt;
            this.fksOrdinati = fksOrdinati;
        }
    }

    /// <summary>
    /// Predicate over tabbles with init data that tests only each entry's ltiLt against the stored
    /// pattern and matching criterion through Misc.tabbleMatchesTextFilterLeafInQuickDialog, so the
    /// init data plays no part in the match; its FSharpFunc-to-bool shape fits F# list filtering.
    /// </summary>
    [Serializable]
    internal sealed class MatchingTabbleFilter : FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, bool>
    {
        public string pat;

        public Misc.matching_criterion mc;

        [DebuggerNonUserCode]
        internal MatchingTabbleFilter(string pat, Misc.matching_criterion mc)
        {
            this.pat = pat;
            this.mc = mc;
        }

        /// <summary>
        /// Returns the result of the match call unchanged, so an entry is kept exactly when the
        /// text filter accepts its ltiLt.
        /// </summary>
        public override bool Invoke(Tabbles_decl.logicalTabbleWithInitData ak)
        {
            return Misc.tabbleMatchesTextFilterLeafInQuickDialog(ak.ltiLt, pat, mc);
        }
    }

    /// <summary>
    /// Same immediate unit success as AsyncUnitSuccess, kept as its own singleton.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncUnitCompletion Instance = new AsyncUnitCompletion();

        [DebuggerNonUserCode]
        internal AsyncUnitCompletion()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation that discards its unit argument and returns the AsyncUnitCompletion async, so a
    /// chain that ends with it finishes with unit as soon as the preceding step has finished.
    /// </summary>
    [Serializable]
    internal sealed class AsyncCompletionFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly AsyncCompletionFactory Instance = new AsyncCompletionFactory();

        [DebuggerNonUserCode]
        internal AsyncCompletionFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            return AsyncPrimitives.MakeAsync(AsyncUnitCompletion.Instance);
        }
    }

    /// <summary>
    /// Unit-to-unit bind like AsyncUnitBind2: computation runs to completion before binder is
    /// called with its unit result.
    /// </summary>
    [Serializable]
    internal sealed class AsyncChainedComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncChainedComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class FillRecentTabblesDialogStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried fill function for the recent-tabbles list, taking fourteen arguments that end
        /// with user data; besides the dialog state it takes a ListView, a compact_sort and a list
        /// of tabbles with init data.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

        public TaggerLibCSharp.uc_quick_tabble_selector ts;

        public Window dialog_win;

        public Tabbles_decl.arrange_mode_quick_dialog arm;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public Tabbles_decl.userData uid;

        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;

        public string pat;

        public bool ho_digitato_qualcosa;

        public Misc.matching_criterion mc;

        /// <summary>
        /// Sort value whose type matches the compact_sort argument of the fill function above.
        /// </summary>
        public Tabbles_decl.compact_sort cs;

        /// <summary>
        /// List of tabbles with init data whose type matches the list argument of the fill function
        /// above.
        /// </summary>
        public FSharpList<Tabbles_decl.logicalTabbleWithInitData> aksCompatibiliColGoalDellUtente;
    }
}
