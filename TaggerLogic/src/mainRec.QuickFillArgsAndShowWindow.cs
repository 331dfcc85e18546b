/*
 * Collects the arguments of the quick dialog's fill routines in stages through F# closure classes,
 * and chains the async steps that place, show and focus a wnd_add_or_combine_tabbles window.
 * QuickFillTreeArgs takes five arguments and returns a QuickFillTreeInvoker, which takes five more
 * and then calls mainRec.quickFillTreeBg. RecentTabbleListBuilder.Instance, RecentTabbleListArgs
 * and RecentTabbleListInvoker do the same in three stages for
 * mainRec.riempi_lista_tabble_recenti_per_dialog_bg. Each stage copies what it has received into
 * fields and passes itself on, so the last stage can read earlier arguments from its parent. For
 * the window, ContinueQuickTagStep focuses the text box, centres the window while a global flag
 * says it was never placed, and then binds to a delayed ShowAndActivateWindowAsync. That step
 * shows and activates the window, awaits disp(), and binds to FocusTabbleTextAsync to focus the
 * text box again.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Misc;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using ListView = System.Windows.Controls.ListView;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    internal sealed partial class QuickFillTreeArgs : OptimizedClosures.FSharpFunc<TreeView, WrapPanel, uc_quick_tabble_selector, bool, string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>
    {
        /// <summary>
        /// Stores the first-stage values, which are
        /// terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, the keyboard state, the tree data, the
        /// user and the dispatcher priority; every invoker created by Invoke copies them.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickFillTreeArgs(QuickFillState context, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, System.Windows.Threading.DispatcherPriority dp)
        {
            Context = context;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            KeyboardInput = ccsddt;
            this.treeData = treeData;
            this.uid = uid;
            Priority = dp;
        }

        /// <summary>
        /// Takes the tree view, wrap panel, selector, typed flag and pattern, and returns a closure
        /// for the remaining five arguments. Nothing is filled until that closure is invoked, and
        /// each call creates a separate invoker.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>> Invoke(TreeView tv, WrapPanel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
        {
            // Passing this lets the invoker read the first-stage values back through
            // QuickFillArgs.
            return new QuickFillTreeInvoker(Context, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, KeyboardInput, treeData, uid, Priority, this, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat);
        }
    }

    /// <summary>
    /// Final stage of the quick-fill closure: it holds copies of the first-stage values, its parent
    /// and the five second-stage arguments, and with the last five arguments it returns the async
    /// from mainRec.quickFillTreeBg.
    /// </summary>
    [Serializable]
    internal sealed class QuickFillTreeInvoker : OptimizedClosures.FSharpFunc<matching_criterion, System.Windows.Window, arrange_mode_quick_dialog, Style, QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickFillState Context;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public che_cosa_sto_digitando_da_tastiera KeyboardInput;
        public suggestedTabblesComputationResult treeData;
        public userData uid;
        public System.Windows.Threading.DispatcherPriority Priority;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickFillTreeArgs QuickFillArgs;
        public TreeView tv;
        public WrapPanel wp_tabbles;
        public uc_quick_tabble_selector ts;
        public bool ho_digitato_qualcosa;
        public string pat;

        [DebuggerNonUserCode]
        internal QuickFillTreeInvoker(QuickFillState context, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, System.Windows.Threading.DispatcherPriority dp, QuickFillTreeArgs quickFillArgs, TreeView tv, WrapPanel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
        {
            Context = context;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            KeyboardInput = ccsddt;
            this.treeData = treeData;
            this.uid = uid;
            Priority = dp;
            QuickFillArgs = quickFillArgs;
            this.tv = tv;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
        }

        /// <summary>
        /// The first-stage values are taken from QuickFillArgs rather than from this object's own
        /// copies, so editing those copies on the invoker does not change the call.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(matching_criterion mc, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm, Style tviStyle, QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            QuickFillState context;
            FSharpFunc<Unit, FSharpAsync<Unit>> tERMINASENONHAIPIULIDIRITTODIDISEGNARESULLAQUICK;
            che_cosa_sto_digitando_da_tastiera cCSDDT;
            suggestedTabblesComputationResult suggestedTabblesComputationResult;
            userData userData;
            System.Windows.Threading.DispatcherPriority dISPATCHERPRIORITY;
            QuickFillTreeArgs quickFillArgs = QuickFillArgs;
            TreeView tv = this.tv;
            WrapPanel wpTabbles = wp_tabbles;
            uc_quick_tabble_selector ts = this.ts;
            bool hoDigitatoQualcosa = ho_digitato_qualcosa;
            string pat = this.pat;
            context = quickFillArgs.Context;
            tERMINASENONHAIPIULIDIRITTODIDISEGNARESULLAQUICK = quickFillArgs.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            cCSDDT = quickFillArgs.KeyboardInput;
            suggestedTabblesComputationResult = quickFillArgs.treeData;
            userData = quickFillArgs.uid;
            dISPATCHERPRIORITY = quickFillArgs.Priority;
            // Fifteen arguments go in curried order: five stored first-stage values, then the five
            // from QuickFillTreeArgs.Invoke, then the five given here.
            return mainRec.quickFillTreeBg(tERMINASENONHAIPIULIDIRITTODIDISEGNARESULLAQUICK, cCSDDT, suggestedTabblesComputationResult, userData, dISPATCHERPRIORITY, tv, wpTabbles, ts, hoDigitatoQualcosa, pat, mc, dialog_win, arm, tviStyle, disableDropdownMenu);
        }
    }

    /// <summary>
    /// Entry stage of a three-stage closure for riempi_lista_tabble_recenti_per_dialog_bg. It has
    /// no fields of its own, so the single Instance can serve every caller, while each Invoke
    /// starts a separate chain.
    /// </summary>
    [Serializable]
    internal sealed class RecentTabbleListBuilder : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, System.Windows.Threading.DispatcherPriority, ListView, bool, WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>
    {
        internal static readonly RecentTabbleListBuilder Instance = new RecentTabbleListBuilder();

        [DebuggerNonUserCode]
        internal RecentTabbleListBuilder()
        {
        }

        /// <summary>
        /// Takes the first five arguments and returns a RecentTabbleListArgs that holds them, with
        /// the builder passed along as RecentBuilder.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, System.Windows.Threading.DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles)
        {
            return new RecentTabbleListArgs(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, dp, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles);
        }
    }

    /// <summary>
    /// Second stage: it keeps the five first-stage values and, given the selector, compact_sort,
    /// the list aks_che_matchano_col_pat, the typed flag and the pattern, returns the last stage.
    /// </summary>
    [Serializable]
    internal sealed class RecentTabbleListArgs : OptimizedClosures.FSharpFunc<uc_quick_tabble_selector, compact_sort, FSharpList<logicalTabbleWithInitData>, bool, string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RecentTabbleListBuilder RecentBuilder;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public System.Windows.Threading.DispatcherPriority Priority;
        public ListView lv_recenti;
        public bool devoVedereSoloTabbleNormaliLocali;
        public WrapPanel wp_tabbles;

        [DebuggerNonUserCode]
        internal RecentTabbleListArgs(RecentTabbleListBuilder recentBuilder, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, System.Windows.Threading.DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles)
        {
            RecentBuilder = recentBuilder;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            Priority = dp;
            this.lv_recenti = lv_recenti;
            this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
            this.wp_tabbles = wp_tabbles;
        }

        /// <summary>
        /// Each call creates a separate RecentTabbleListInvoker, so one second stage can be applied
        /// to several patterns without their values mixing.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(uc_quick_tabble_selector ts, compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat)
        {
            // Passing this makes the last stage read its first-stage values from this object.
            return new RecentTabbleListInvoker(RecentBuilder, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Priority, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles, this, ts, cs, aks_che_matchano_col_pat, ho_digitato_qualcosa, pat);
        }
    }

    /// <summary>
    /// Last stage: given the matching criterion, dialog window, arrange mode and user, it makes the
    /// one call that produces the async.
    /// </summary>
    [Serializable]
    internal sealed class RecentTabbleListInvoker : OptimizedClosures.FSharpFunc<matching_criterion, System.Windows.Window, arrange_mode_quick_dialog, userData, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RecentTabbleListBuilder RecentBuilder;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public System.Windows.Threading.DispatcherPriority Priority;
        public ListView lv_recenti;
        public bool devoVedereSoloTabbleNormaliLocali;
        public WrapPanel wp_tabbles;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RecentTabbleListArgs RecentTabbleListArgs;
        public uc_quick_tabble_selector ts;
        public compact_sort cs;
        public FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat;
        public bool ho_digitato_qualcosa;
        public string pat;

        [DebuggerNonUserCode]
        internal RecentTabbleListInvoker(RecentTabbleListBuilder recentBuilder, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, System.Windows.Threading.DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles, RecentTabbleListArgs recentTabbleListArgs, uc_quick_tabble_selector ts, compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat)
        {
            RecentBuilder = recentBuilder;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            Priority = dp;
            this.lv_recenti = lv_recenti;
            this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
            this.wp_tabbles = wp_tabbles;
            RecentTabbleListArgs = recentTabbleListArgs;
            this.ts = ts;
            this.cs = cs;
            this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
        }

        /// <summary>
        /// As in QuickFillTreeInvoker, the first-stage values come from the parent
        /// RecentTabbleListArgs and not from this object's own copies, so changing those copies
        /// does not change the call.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(matching_criterion mc, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm, userData uid)
        {
            RecentTabbleListBuilder recentBuilder;
            FSharpFunc<Unit, FSharpAsync<Unit>> tERMINASENONHAIPIULIDIRITTODIDISEGNARESULLAQUICK;
            System.Windows.Threading.DispatcherPriority dISPATCHERPRIORITY;
            ListView lvRecenti;
            bool dEVOVEDERESOLOTABBLENORMALILOCALI;
            WrapPanel wpTabbles;
            RecentTabbleListArgs recentArgs = RecentTabbleListArgs;
            uc_quick_tabble_selector ts = this.ts;
            compact_sort cs = this.cs;
            FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat = this.aks_che_matchano_col_pat;
            bool hoDigitatoQualcosa = ho_digitato_qualcosa;
            string pat = this.pat;
            recentBuilder = recentArgs.RecentBuilder;
            tERMINASENONHAIPIULIDIRITTODIDISEGNARESULLAQUICK = recentArgs.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            dISPATCHERPRIORITY = recentArgs.Priority;
            lvRecenti = recentArgs.lv_recenti;
            dEVOVEDERESOLOTABBLENORMALILOCALI = recentArgs.devoVedereSoloTabbleNormaliLocali;
            wpTabbles = recentArgs.wp_tabbles;
            // Fourteen arguments go in curried order: the five first-stage values, then the five
            // second-stage ones, then the four given here.
            return mainRec.riempi_lista_tabble_recenti_per_dialog_bg(tERMINASENONHAIPIULIDIRITTODIDISEGNARESULLAQUICK, dISPATCHERPRIORITY, lvRecenti, dEVOVEDERESOLOTABBLENORMALILOCALI, wpTabbles, ts, cs, aks_che_matchano_col_pat, hoDigitatoQualcosa, pat, mc, dialog_win, arm, uid);
        }
    }

    /// <summary>
    /// Continuation that runs after disp() in ShowAndActivateWindowAsync, so keyboard focus goes to
    /// wnd.ts.txt_tabble once the window has been shown and activated.
    /// </summary>
    [Serializable]
    internal sealed class FocusTabbleTextAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_add_or_combine_tabbles wnd;

        [DebuggerNonUserCode]
        internal FocusTabbleTextAsync(wnd_add_or_combine_tabbles wnd)
        {
            this.wnd = wnd;
        }

        /// <summary>
        /// Focus is set synchronously when the continuation is invoked, and the Zero it returns
        /// completes at once with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg116)
        {
            setFocus(wnd.ts.txt_tabble);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Body of the async built in ShowAndActivateWindowAsync: it runs computation and then binder,
    /// within the activation context that the async runtime supplies.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// If computation fails or is cancelled, AsyncPrimitives.Bind does not run binder.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that brings wnd to the front. ContinueQuickTagStep wraps it in Delay, so it runs only
    /// when the returned async reaches it, after the placement step.
    /// </summary>
    [Serializable]
    internal sealed class ShowAndActivateWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_add_or_combine_tabbles wnd;

        [DebuggerNonUserCode]
        internal ShowAndActivateWindowAsync(wnd_add_or_combine_tabbles wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wnd.Show();
            // Normal restores a minimised or maximised window to its normal size and position.
            wnd.WindowState = WindowState.Normal;
            // The result of Activate is not checked, because activation can be refused and the
            // steps that follow run either way.
            bool activated = wnd.Activate();
            // disp() is bound before the focus step, so focus is set only after disp() completes.
            FSharpAsync<Unit> dispatch = disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> focusStep = new FocusTabbleTextAsync(wnd);
            // MakeAsync wraps the Bind body as an async, so the focus step happens when this async
            // runs and not during Invoke.
            return AsyncPrimitives.MakeAsync(new AsyncBindActivation(dispatch, focusStep));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns the stored computation, which lets a
    /// prebuilt async follow another one in a Bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputationAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Body of the async from ContinueQuickTagStep: it runs computation1 and then part2, which
    /// yields the delayed show step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindThenRest : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindThenRest(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Unit continuation that prepares wnd. It focuses the text box, centres the window while
    /// mainSplit2.gQuickTagWindowNeverPlaced is true, and returns an async that shows, activates
    /// and refocuses the window.
    /// </summary>
    [Serializable]
    internal sealed class ContinueQuickTagStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_add_or_combine_tabbles wnd;

        [DebuggerNonUserCode]
        internal ContinueQuickTagStep(wnd_add_or_combine_tabbles wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg115)
        {
            // Focus is set here before the window is shown, and set again in FocusTabbleTextAsync
            // after activation.
            setFocus(wnd.ts.txt_tabble);
            FSharpAsync<Unit> placement;
            Rect workArea;
            // The flag is shared, so once it is cleared, later calls skip centring and wnd keeps
            // whatever Left and Top it already has.
            if (mainSplit2.gQuickTagWindowNeverPlaced)
            {
                mainSplit2.gQuickTagWindowNeverPlaced = false;
                double halfWidth = 0.5;
                workArea = System.Windows.SystemParameters.WorkArea;
                // Half the spare width gives the left edge: with a 1920-wide work area and a
                // 600-wide window, Left becomes 660.
                double num = halfWidth * (workArea.Width - mainSplit1.g_size_quick_link.Width);
                double halfHeight = 0.5;
                workArea = System.Windows.SystemParameters.WorkArea;
                // Half the spare height gives the top edge. With a 1040-high work area and a
                // 400-high window, Top becomes 320. The size comes from mainSplit1.g_size_quick_link, not from
                // wnd, so the two must stay the same size for this to centre wnd.
                double num2 = halfHeight * (workArea.Height - mainSplit1.g_size_quick_link.Height);
                // Left and Top are set during Invoke, before the delayed show step runs, so Show
                // comes after the new position is in place.
                wnd.Left = num;
                wnd.Top = num2;
                placement = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Both branches give an async that has already finished; they differ only in the
                // placement done by the first branch.
                placement = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation = placement;
            // Delay holds back ShowAndActivateWindowAsync.Invoke until the bound async reaches it,
            // which keeps showing and activating after placement.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ShowAndActivateWindowAsync(wnd));
            FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new ReturnComputationAsync(computation2);
            // Runs the placement async, then the delayed show step, and hands the caller one async
            // that covers both.
            return AsyncPrimitives.MakeAsync(new AsyncBindThenRest(computation, fSharpFunc));
        }
    }

    [Serializable]
    internal sealed partial class AsyncBindHolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Computation that is meant to run first.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// Continuation that receives the unit result of computation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        /// <summary>
        /// Only stores the pair. It has the same shape as AsyncBindActivation and
        /// AsyncBindThenRest, whose Invoke hands such a pair to AsyncPrimitives.Bind.
        /// </summary>
        [DebuggerNonUserCode]
        internal AsyncBindHolder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
