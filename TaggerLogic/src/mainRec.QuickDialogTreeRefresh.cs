/*
 * Builds F# async workflows for two UI refresh paths, out of small function objects that each hold
 * their captured values as fields. The first path starts at AksActionsAsync: it checks that the
 * action list is not empty, then RecalcDelayClosure rebuilds the global tabble cache only in the
 * slow mode and then runs CriticalSectionRefresh. The second path starts at
 * QuickDialogRefreshAsync: it fills the quick dialog tree through addOneAkToTreeQuick, runs the
 * stored termination check, runs the workflow from disp, and finally AddNoMatchPlaceholder may add
 * a "nothing found" row. Each link is one of the Bind wrappers (BindActivation, BindComputation3,
 * BindAfterDelay, BindNextStep), which all run one workflow and then pass its unit result to the
 * next step. The steps therefore run strictly in sequence, and a step that throws or is cancelled
 * stops every step after it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed partial class RecalcDelayClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Selects the refresh mode. Only SLOW_AccedeAlDb_AggiornaPrimaAlberoDeiTabblesERelazioni
        /// makes Invoke rebuild the global cache before refreshing, and any other value skips that
        /// rebuild.
        /// </summary>
        public Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni;

        /// <summary>
        /// One entry per action: a tabble, an optional second tabble, and a bringIntoView value.
        /// The whole list is handed unchanged to CriticalSectionRefresh.
        /// </summary>
        public FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>> aksActions;

        /// <summary>
        /// User context, forwarded unchanged to CriticalSectionRefresh.
        /// </summary>
        public userData uid;

        [CompilerGenerated]
        [DebuggerHidden]
        internal RecalcDelayClosure(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>> aksActions, userData uid)
        {
            this.primaRicalcolaTuttiITabbleELeLoroRelazioni = primaRicalcolaTuttiITabbleELeLoroRelazioni;
            this.aksActions = aksActions;
            this.uid = uid;
        }

        /// <summary>
        /// Rebuilds the global tree of tabbles and their relations first when asked to, then
        /// refreshes the desktop and the file panels for every action.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> recalc;
            // Equals compares the mode value itself, so only the one slow case triggers the
            // database-backed cache rebuild.
            if (primaRicalcolaTuttiITabbleELeLoroRelazioni.Equals(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.SLOW_AccedeAlDb_AggiornaPrimaAlberoDeiTabblesERelazioni))
            {
                // This only builds the rebuild workflow. Nothing runs until the async returned by
                // Invoke is started.
                recalc = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("onAksModifiedInDbUpdateDesktopAndFps");
            }
            else
            {
                // Zero completes at once with unit, so in the fast mode the sequence goes straight
                // on to the refresh.
                recalc = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay keeps CriticalSectionRefresh from building its workflow until the sequence
            // reaches it. Its work therefore starts only after recalc has finished and sees the
            // rebuilt cache.
            FSharpAsync<Unit> refresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CriticalSectionRefresh(aksActions, uid));
            // recalc goes in as the first step and refresh, wrapped in ReturnAsyncStep, as the
            // second, so the result is one async that the caller starts once.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep6(recalc, new ReturnAsyncStep(refresh)));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the same stored workflow on every
    /// call. It lets an already built async serve as the second half of a bind.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class ConstantComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [CompilerGenerated]
        [DebuggerHidden]
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal ConstantComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }
    }

    /// <summary>
    /// Started with an async activation context, it runs computation1 and then hands its unit
    /// result to part2 through AsyncPrimitives.Bind. If computation1 fails or is cancelled, part2
    /// is never called.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class BindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [CompilerGenerated]
        [DebuggerHidden]
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal BindActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
    }

    /// <summary>
    /// Entry point of the first path. It holds the same three values as RecalcDelayClosure and
    /// passes them on after the non-empty check.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class AksActionsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni;

        public FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>> aksActions;

        public userData uid;

        [CompilerGenerated]
        [DebuggerHidden]
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> checkStep;
            // An F# list has a null TailOrNull only when it is empty, so this branch is taken
            // exactly when aksActions has no elements.
            if (aksActions.TailOrNull == null)
            {
                // Both branches then produce the same Zero step. The list is still passed on below
                // if fail2 returns normally.
                Tabbles_decl.fail2<Unit>("aksactions empty");
                checkStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                checkStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delaying RecalcDelayClosure means its Invoke, and with it the choice of refresh
            // mode, happens only once checkStep has completed.
            FSharpAsync<Unit> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RecalcDelayClosure(primaRicalcolaTuttiITabbleELeLoroRelazioni, aksActions, uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ConstantComputation(delayed);
            // Chains checkStep and then the delayed recalculation and refresh into one async,
            // which does nothing until a caller starts it.
            return AsyncPrimitives.MakeAsync<Unit>(new BindActivation(checkStep, continuation));
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal AksActionsAsync(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>> aksActions, userData uid)
        {
            this.primaRicalcolaTuttiITabbleELeLoroRelazioni = primaRicalcolaTuttiITabbleELeLoroRelazioni;
            this.aksActions = aksActions;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Returns a new enumerator over the captured UIElementCollection on each call, so the
    /// collection can be walked more than once.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class UIElementEnumeratorFactory2 : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public UIElementCollection inputSequence;

        [CompilerGenerated]
        [DebuggerHidden]
        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal UIElementEnumeratorFactory2(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }
    }

    /// <summary>
    /// Stateless step function that advances an enumerator. It is shared through Singleton because
    /// it captures nothing.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class MoveNextFunc4 : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly MoveNextFunc4 Singleton = new MoveNextFunc4();

        [CompilerGenerated]
        [DebuggerHidden]
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal MoveNextFunc4()
        {
        }
    }

    /// <summary>
    /// Reads the current item and casts it from object to UIElement. A UIElementCollection holds
    /// only UIElement instances, so the cast matches its contents.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class CurrentElementFunc : FSharpFunc<IEnumerator, UIElement>
    {
        internal static readonly CurrentElementFunc Singleton = new CurrentElementFunc();

        [CompilerGenerated]
        [DebuggerHidden]
        public override UIElement Invoke(IEnumerator enumerator)
        {
            return (UIElement)enumerator.Current;
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal CurrentElementFunc()
        {
        }
    }

    /// <summary>
    /// Two-argument comparison that forwards both tabbles to Misc.atom_comparison_by_name and
    /// returns its int unchanged. It is stateless, so one Singleton is shared.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class CompareByNameFunc : OptimizedClosures.FSharpFunc<phTabble, phTabble, int>
    {
        internal static readonly CompareByNameFunc Singleton = new CompareByNameFunc();

        [CompilerGenerated]
        [DebuggerHidden]
        public override int Invoke(phTabble f1, phTabble f2)
        {
            return Misc.atom_comparison_by_name(f1, f2);
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal CompareByNameFunc()
        {
        }
    }

    /// <summary>
    /// Predicate that asks mainSplit2 whether a tabble fits what the user is doing, based on the
    /// captured keyboard-input state and user.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class CompatibleTabbleFilter : FSharpFunc<phTabble, bool>
    {
        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;

        public userData uid;

        [CompilerGenerated]
        [DebuggerHidden]
        public override bool Invoke(phTabble akc)
        {
            // Evaluated only where addOneAkToTreeQuick calls it. Building the filter does no work
            // by itself.
            return mainSplit2.akIsCompatibleWithUsersGoalOfTaggingOrOpening(uid, ccsddt, akc);
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal CompatibleTabbleFilter(Misc.che_cosa_sto_digitando_da_tastiera ccsddt, userData uid)
        {
            this.ccsddt = ccsddt;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Maps a tabble to the pair that addOneAkToTreeQuick expects: a two-item path list and no
    /// parent tree item.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class TagNodeMapper : FSharpFunc<phTabble, Tuple<FSharpList<phTabble>, FSharpOption<System.Windows.Controls.TreeViewItem>>>
    {
        public phTag ws;

        [CompilerGenerated]
        [DebuggerHidden]
        public override Tuple<FSharpList<phTabble>, FSharpOption<System.Windows.Controls.TreeViewItem>> Invoke(phTabble ak)
        {
            // Example: for a tabble X and workspace tag W this yields ([X; Pts(PtsTag W)], None).
            // The null stands for FSharpOption None, and the list is always exactly two items
            // long, with X first.
            return Tuple.Create<FSharpList<phTabble>, FSharpOption<System.Windows.Controls.TreeViewItem>>(FSharpList<phTabble>.Cons(ak, FSharpList<phTabble>.Cons(phTabble.NewPts(physicalTabbleSet.NewPtsTag(ws)), FSharpList<phTabble>.Empty)), null);
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal TagNodeMapper(phTag ws)
        {
            this.ws = ws;
        }
    }

    /// <summary>
    /// Four-argument adapter over Misc.fai_lampeggiare_bordo, passed to addOneAkToTreeQuick as its
    /// border-flash callback.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class FlashBorderFunc : OptimizedClosures.FSharpFunc<Misc.bordo_o_rett, double, Misc.flash_max_intensity, bool, Unit>
    {
        internal static readonly FlashBorderFunc Singleton = new FlashBorderFunc();

        [CompilerGenerated]
        [DebuggerHidden]
        public override Unit Invoke(Misc.bordo_o_rett bor, double ripetizioni, Misc.flash_max_intensity flash_int, bool leave_selected)
        {
            Misc.fai_lampeggiare_bordo(bor, ripetizioni, flash_int, leave_selected);
            // In F# interop, null is the unit value, so the call runs only for its effect.
            return null;
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal FlashBorderFunc()
        {
        }
    }

    /// <summary>
    /// Final step of the quick dialog path. It may add one "no match" row to the tree view.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class AddNoMatchPlaceholder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public System.Windows.Controls.TreeView tv;

        public string pat;

        [CompilerGenerated]
        [DebuggerHidden]
        public override FSharpAsync<Unit> Invoke(Unit _arg38)
        {
            // Both conditions are needed. With pattern "abc" and no items a row is added, while an
            // empty pattern or a tree that already holds an item leaves the tree untouched.
            // Because tv.Items is changed, this must run on the thread that owns the tree view.
            if (tv.Items.Count == 0 && !string.Equals(pat, ""))
            {
                TreeViewItem treeViewItem = new TreeViewItem();
                // Turning off hit testing stops the mouse from selecting or clicking the
                // placeholder as if it were a real tabble.
                treeViewItem.IsHitTestVisible = false;
                TextBlock textBlock = new TextBlock();
                textBlock.Margin = new Thickness(8.0);
                // Every "{T}" in the localized text is replaced by the typed pattern. For pattern
                // "abc", each "{T}" becomes "abc".
                textBlock.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.noTabbleFoundMatchingText2).Replace("{T}", pat);
                textBlock.Foreground = new SolidColorBrush(Misc.colorOfPleaseWaitTextInQuickDialog);
                treeViewItem.Header = textBlock;
                tv.Items.Add(treeViewItem);
                // The same Zero is returned either way, so the workflow completes with unit
                // whether or not a row was added.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal AddNoMatchPlaceholder(System.Windows.Controls.TreeView tv, string pat)
        {
            this.tv = tv;
            this.pat = pat;
        }
    }

    /// <summary>
    /// Runs computation and then binder. It has the same shape as BindActivation and is used here
    /// to put disp before the placeholder step.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class BindComputation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [CompilerGenerated]
        [DebuggerHidden]
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal BindComputation3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    /// <summary>
    /// Runs the workflow returned by Tabbles_decl.disp, and only after it completes does it run
    /// AddNoMatchPlaceholder on the same tree view and pattern.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class NoMatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public System.Windows.Controls.TreeView tv;

        public string pat;

        [CompilerGenerated]
        [DebuggerHidden]
        public override FSharpAsync<Unit> Invoke(Unit _arg37)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new AddNoMatchPlaceholder(tv, pat);
            return AsyncPrimitives.MakeAsync<Unit>(new BindComputation3(computation, binder));
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal NoMatchAsync(System.Windows.Controls.TreeView tv, string pat)
        {
            this.tv = tv;
            this.pat = pat;
        }
    }

    /// <summary>
    /// Bind wrapper that puts the termination check before the no-match steps.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class BindAfterDelay : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [CompilerGenerated]
        [DebuggerHidden]
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal BindAfterDelay(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    /// <summary>
    /// Runs the termination check held in terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, then
    /// NoMatchAsync. The placeholder steps are reached only if the check's workflow completes
    /// normally.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class ThenNoMatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public System.Windows.Controls.TreeView tv;

        public string pat;

        [CompilerGenerated]
        [DebuggerHidden]
        public override FSharpAsync<Unit> Invoke(Unit _arg36)
        {
            // Calling the function with null (unit) builds the check workflow at this moment, so a
            // fresh check is made each time this step runs.
            FSharpAsync<Unit> computation = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick.Invoke(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new NoMatchAsync(tv, pat);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterDelay(computation, binder));
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal ThenNoMatchAsync(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, System.Windows.Controls.TreeView tv, string pat)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.tv = tv;
            this.pat = pat;
        }
    }

    /// <summary>
    /// Bind wrapper linking the tree-filling workflow to the termination check and no-match steps
    /// that follow it.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class BindNextStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [CompilerGenerated]
        [DebuggerHidden]
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal BindNextStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    /// <summary>
    /// Entry point of the quick dialog path. It holds every value addOneAkToTreeQuick needs, and
    /// its Invoke only builds the chain: tree filling, then the termination check, then disp, then
    /// the placeholder.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class QuickDialogRefreshAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The same check function is passed both to addOneAkToTreeQuick and to the later
        /// ThenNoMatchAsync step.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;

        public suggestedTabblesComputationResult treeData;

        public userData uid;

        public DispatcherPriority dp;

        public System.Windows.Controls.TreeView tv;

        public Panel wp_tabbles;

        public uc_quick_tabble_selector ts;

        public bool ho_digitato_qualcosa;

        /// <summary>
        /// Typed pattern. It is used both for matching inside addOneAkToTreeQuick and as the text
        /// of the no-match row.
        /// </summary>
        public string pat;

        public Misc.matching_criterion mc;

        public System.Windows.Window dialog_win;

        public arrange_mode_quick_dialog arm;

        public Style tviStyle;

        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

        public FSharpList<ucTabbleTree> kitsInAtb;

        /// <summary>
        /// Tabbles to add. Each one is paired with the workspace tag before being passed on.
        /// </summary>
        public FSharpList<phTabble> aks;

        [CompilerGenerated]
        [DebuggerHidden]
        public override FSharpAsync<Unit> Invoke(Unit _arg35)
        {
            // Keeps only tabbles compatible with the current tagging or opening goal. It is passed
            // into addOneAkToTreeQuick rather than applied here.
            FSharpFunc<phTabble, bool> filter = new CompatibleTabbleFilter(ccsddt, uid);
            // The workspace tag comes from uid.udWorkspaceTag, so every entry becomes ([tabble;
            // workspace tag], None), in the same order as aks.
            FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<System.Windows.Controls.TreeViewItem>>> phTabbles = ListModule.Map<phTabble, Tuple<FSharpList<phTabble>, FSharpOption<System.Windows.Controls.TreeViewItem>>>(new TagNodeMapper(uid.udWorkspaceTag), aks);
            // The fixed false argument and the shared FlashBorderFunc are passed on every call.
            // Only the captured fields differ between refreshes.
            FSharpAsync<Unit> computation = addOneAkToTreeQuick(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, false, phTabbles, dp, pat, mc, kitsInAtb, filter, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, FlashBorderFunc.Singleton, tv, disableDropdownMenu);
            // Added only as a continuation, so the no-match check looks at tv after the
            // tree-filling workflow has finished.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ThenNoMatchAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, tv, pat);
            return AsyncPrimitives.MakeAsync<Unit>(new BindNextStep(computation, binder));
        }

        [CompilerGenerated]
        [DebuggerHidden]
        internal QuickDialogRefreshAsync(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp, System.Windows.Controls.TreeView tv, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat, Misc.matching_criterion mc, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm, Style tviStyle, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, FSharpList<ucTabbleTree> kitsInAtb, FSharpList<phTabble> aks)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.ccsddt = ccsddt;
            this.treeData = treeData;
            this.uid = uid;
            this.dp = dp;
            this.tv = tv;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
            this.mc = mc;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.tviStyle = tviStyle;
            this.disableDropdownMenu = disableDropdownMenu;
            this.kitsInAtb = kitsInAtb;
            this.aks = aks;
        }
    }
}
