/*
 * Builds the F# async workflows that record a formula visit, and that show a file panel, as
 * closure objects over FSharpAsync primitives. PanelInitHandler starts the panel chain: given an
 * optional pair of panel and created flag, it waits for Tabbles_decl.disp(), then
 * ShowOrRestorePanel either shows and initialises a new panel or restores and activates an
 * existing one. After that, RebuildSidePanelIfCreated rebuilds the side panel and then animates
 * the address bar, for a created panel only. Each bind-style class hands one computation and one
 * continuation to AsyncPrimitives.Bind, so steps run strictly in order and a failure or
 * cancellation in one skips those after it. The closures carry the same panel, user data and
 * highlight option down the chain unchanged.
 */
using System;
using System.Diagnostics;
using System.Windows;
using TaggerLibCSharp;
using static Tabbles_decl;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class mainRec
{
    internal sealed partial class FormulaUsageRecord : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Once the returned async is started, the visited-locations history update for Formula
        /// runs first, and only after it completes does the FormulaUsageUpdater continuation built
        /// from uid and Formula run.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            FSharpAsync<Unit> computation = Misc.updateVisitedLocationsHistory(Formula);
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new FormulaUsageUpdater(uid, Formula);
            return AsyncPrimitives.MakeAsync(new AsyncBindThird2(computation, part2));
        }
    }

    /// <summary>
    /// Turns a pair of logical tabble with init data and origin into an activeTabbleAndData. The
    /// logical tabble and the origin form the active_tabble, and the init data is carried over
    /// beside it. It holds no state, so the shared Instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class ActiveTabbleFactory
    : FSharpFunc<Tuple<logicalTabbleWithInitData, TabOrigin>, activeTabbleAndData>
    {
        [DebuggerNonUserCode]
        internal ActiveTabbleFactory() { }
        public override activeTabbleAndData Invoke(Tuple<logicalTabbleWithInitData, TabOrigin> tupledArg) {
            logicalTabbleWithInitData item = tupledArg.Item1;
            TabOrigin item2 = tupledArg.Item2;
            return new activeTabbleAndData(new active_tabble(item.ltiLt, item2),
                                            item.ltiDat);
        }
        internal static readonly ActiveTabbleFactory Instance = new ActiveTabbleFactory();
    }

    /// <summary>
    /// An async body that does no work: it completes at once by signalling success with unit to the
    /// activation it is given.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync2
    : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal ReturnUnitAsync2() { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly ReturnUnitAsync2 Instance = new ReturnUnitAsync2();
    }

    /// <summary>
    /// The continuation after filePanelInitAfterShow. It ignores the unit result and returns an
    /// async that finishes immediately, so the bound chain ends there.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory3
    : FSharpFunc<Unit,
    FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory3() { }
        public override FSharpAsync<Unit> Invoke(Unit _arg231) {
            return AsyncPrimitives.MakeAsync(ReturnUnitAsync2.Instance);
        }
        internal static readonly UnitAsyncFactory3 Instance = new UnitAsyncFactory3();
    }

    /// <summary>
    /// An async body that runs computation and, once it succeeds, passes its unit result to binder
    /// and continues with the async that binder returns. The activation passed in carries the
    /// caller's continuations and cancellation.
    /// </summary>
    [Serializable]
    internal sealed class BindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            AsyncActivation<Unit> ctxt2 = ctxt;
            FSharpAsync<Unit> computation = this.computation;
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = binder;
            return AsyncPrimitives.Bind(ctxt2, computation, part2);
        }
    }

    /// <summary>
    /// Tries to bring the panel window to the foreground. When Activate returns false it only
    /// writes a debug line to the log, and the workflow goes on, so a failed activation does not
    /// stop the show sequence.
    /// </summary>
    [Serializable]
    internal sealed class ActivatePanelOrLog
    : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wnd_file_panel fp;
        [DebuggerNonUserCode]
        internal ActivatePanelOrLog(wnd_file_panel fp) { this.fp = fp; }
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            if (fp.Activate())
                { }
            else {
                myLog.logPrint("debug: Window not activated! createComboSearchDesktop", null, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A continuation that ignores its unit input and returns the async captured at construction.
    /// It lets a step that has already been built follow another through Bind.
    /// </summary>
    [Serializable]
    internal sealed class ComputationPassthrough
    : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
        [DebuggerNonUserCode]
        internal ComputationPassthrough(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// Has the same bind shape as BindAsync. The restore branch uses it to run the restore step
    /// before the delayed activation.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsync
    : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        [DebuggerNonUserCode]
        internal SequenceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            AsyncActivation<Unit> ctxt2 = ctxt;
            FSharpAsync<Unit> computation = this.computation1;
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = this.part2;
            return AsyncPrimitives.Bind(ctxt2, computation, part2);
        }
    }

    /// <summary>
    /// An immediate-success body. ReturnUnitAsyncFactory uses it to close the address-bar chain.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsyncContext
    :FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsyncContext() { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly ReturnUnitAsyncContext Instance = new ReturnUnitAsyncContext();
    }

    /// <summary>
    /// A continuation that returns an async finishing at once with unit. It ends the chain after
    /// the address-bar animation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsyncFactory :FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal ReturnUnitAsyncFactory() { }
        public override FSharpAsync<Unit> Invoke(Unit _arg233)  {
            return AsyncPrimitives.MakeAsync(ReturnUnitAsyncContext.Instance);
        }
        internal static readonly ReturnUnitAsyncFactory Instance = new ReturnUnitAsyncFactory();
    }

    /// <summary>
    /// Binds the address-bar animation and file-window rebuild to the closing continuation, which
    /// does nothing.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncWithAddressBar : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAsyncWithAddressBar(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            AsyncActivation<Unit> ctxt2 = ctxt;
            FSharpAsync<Unit> computation = this.computation;
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = binder;
            return AsyncPrimitives.Bind(ctxt2, computation, part2);
        }
    }

    /// <summary>
    /// The last step for a newly created panel, reached only after the side panel has been rebuilt.
    /// It animates the address bar and rebuilds the file window of fp, with the optional item to
    /// highlight and the user data passed through.
    /// </summary>
    [Serializable]
    internal sealed class AnimateAddressBarAndRebuild : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public userData uid;
        public wnd_file_panel fp;
        [DebuggerNonUserCode]
        internal AnimateAddressBarAndRebuild(FSharpOption<Misc.ctToHighlight> ctToHighlight, userData uid, wnd_file_panel fp) {
            this.ctToHighlight = ctToHighlight; this.uid = uid; this.fp = fp;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg232) {
            // animateAddressBarAndRebuildFileWindow is called here, when this continuation is
            // invoked after the side panel rebuild completes, not when the chain is assembled.
            FSharpAsync<Unit> computation = 
                mainSplit2b.animateAddressBarAndRebuildFileWindow(fp, ctToHighlight, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = ReturnUnitAsyncFactory.Instance;
            FSharpAsync<Unit> mahalo3 = AsyncPrimitives.MakeAsync(new BindAsyncWithAddressBar(computation, part2));
            return mahalo3;
        }
    }

    /// <summary>
    /// Runs rebuildSidePanel and then the address-bar step, so the address-bar step starts only
    /// after the side panel rebuild has completed.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterRebuild : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAfterRebuild(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            AsyncActivation<Unit> ctxt2 = ctxt;
            FSharpAsync<Unit> computation = this.computation;
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = binder;
            return AsyncPrimitives.Bind(ctxt2, computation, part2);
        }
    }

    /// <summary>
    /// Decides what follows the show or restore step, based on whether the panel was just created.
    /// </summary>
    [Serializable]
    internal sealed class RebuildSidePanelIfCreated : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public userData uid;
        public wnd_file_panel fp;
        public bool created;
        [DebuggerNonUserCode]
        internal RebuildSidePanelIfCreated(
            FSharpOption<Misc.ctToHighlight> ctToHighlight, userData uid, wnd_file_panel fp, bool created) 
        {
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
            this.fp = fp;
            this.created = created;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // A new panel gets a side panel rebuild, followed by the address-bar animation and
            // file-window rebuild. A panel that was only restored and activated gets neither, and
            // Zero finishes at once.
            if (created) {
                FSharpAsync<Unit> computation = rebuildSidePanel(fp);
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new AnimateAddressBarAndRebuild(ctToHighlight, uid, fp);
                return AsyncPrimitives.MakeAsync(new BindAfterRebuild(computation, part2));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A continuation that ignores its input and returns the delayed side-panel step captured at
    /// construction.
    /// </summary>
    [Serializable]
    internal sealed class ComputationPassthroughAfterShow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
        [DebuggerNonUserCode]
        internal ComputationPassthroughAfterShow(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return this.computation2;
        }
    }

    /// <summary>
    /// Joins the show-or-restore computation to the delayed side-panel step, so the side-panel step
    /// starts only after the window has been shown or restored.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAfterShow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        [DebuggerNonUserCode]
        internal SequenceAfterShow(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1; this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            AsyncActivation<Unit> ctxt2 = ctxt;
            FSharpAsync<Unit> computation = this.computation1;
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = this.part2;
            return AsyncPrimitives.Bind(ctxt2, computation, part2);
        }
    }

    /// <summary>
    /// Brings the panel on screen. The created flag picks between a first show with initialisation
    /// and restoring an existing window.
    /// </summary>
    [Serializable]
    internal sealed class ShowOrRestorePanel : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public userData uid;
        public wnd_file_panel fp;
        public bool created;
        [DebuggerNonUserCode]
        internal ShowOrRestorePanel(FSharpOption<Misc.ctToHighlight> ctToHighlight, userData uid, wnd_file_panel fp, bool created) {
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
            this.fp = fp;
            this.created = created;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg230) {
            // Focus on the new-tabble button is requested in both branches, before the window is
            // shown or restored.
            fp.btnNewTabble.Focus();
            FSharpAsync<Unit> computation;
            // A newly created window is shown for the first time, and filePanelInitAfterShow runs
            // after that. Its result is bound to an immediate-return continuation, so this branch
            // has the same unit async shape as the restore branch.
            if (created) {
                fp.Show();
                FSharpAsync<Unit> computation1 = mainSplit2.filePanelInitAfterShow(fp);
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = UnitAsyncFactory3.Instance;
                FSharpAsync<Unit> mahalo1 = AsyncPrimitives.MakeAsync(new BindAsync(computation1, part2));
                computation = mahalo1;
            }
            else {
                FSharpAsync<Unit> restored;
                // An existing panel that is minimised is set back to Normal, while a window in any
                // other state keeps it. Both cases go on with an empty step.
                if (fp.WindowState == WindowState.Minimized) {
                    fp.WindowState = WindowState.Normal;
                    restored = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                    restored = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                // Delay keeps Activate from being called while the chain is built. It is called
                // only when the sequence reaches it, after the restore step.
                FSharpAsync<Unit> activation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ActivatePanelOrLog(fp));
                FSharpFunc<Unit, FSharpAsync<Unit>> part = new ComputationPassthrough(activation);
                FSharpAsync<Unit> mahalo = AsyncPrimitives.MakeAsync(new SequenceAsync(restored, part));
                computation = mahalo;
            }
            var computation2 = computation;
            // Delay is needed because RebuildSidePanelIfCreated starts rebuildSidePanel as soon as
            // it is invoked. Wrapping it makes the rebuild begin only after the show or restore
            // computation above has finished.
            FSharpAsync<Unit> part3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RebuildSidePanelIfCreated(ctToHighlight, uid, fp, created));
            FSharpFunc<Unit, FSharpAsync<Unit>> part1 = new ComputationPassthroughAfterShow(part3);
            FSharpAsync<Unit> mahalo2 = AsyncPrimitives.MakeAsync(new SequenceAfterShow(computation2, part1));
            return mahalo2;
        }
    }

    /// <summary>
    /// Binds the disp() computation to ShowOrRestorePanel, the first link in the panel chain.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncPanelInit: FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAsyncPanelInit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation; this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            AsyncActivation<Unit> ctxt2 = ctxt;
            FSharpAsync<Unit> computation = this.computation;
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = binder;
            return AsyncPrimitives.Bind(ctxt2, computation, part2);
        }
    }

    /// <summary>
    /// Receives the optional panel result and starts the show chain with the highlight option and
    /// user data it captured.
    /// </summary>
    [Serializable]
    internal sealed class PanelInitHandler : FSharpFunc<FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpAsync<Unit>> {
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public userData uid;
        [DebuggerNonUserCode]
        internal PanelInitHandler(FSharpOption<Misc.ctToHighlight> ctToHighlight, userData uid) {
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
        }
        public override FSharpAsync<Unit> Invoke(FSharpOption<Tuple<wnd_file_panel, bool>> mpair) {
            // F# represents None as null. With no panel, an empty async is returned and nothing is
            // shown, focused or rebuilt.
            if (mpair != null) { }
            else
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpOption<Tuple<wnd_file_panel, bool>> value = mpair;
            // Item2 is the created flag. It chooses between a first show and a restore, and later
            // whether the side panel and address bar are rebuilt.
            wnd_file_panel item = value.Value.Item1;
            bool item2 = value.Value.Item2;
            // The show or restore step is bound after Tabbles_decl.disp() rather than run
            // directly. Window calls such as Show, Focus and Activate therefore happen only once
            // that computation has completed.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ShowOrRestorePanel(ctToHighlight, uid, item, item2);
            FSharpAsync<Unit> mahalo = AsyncPrimitives.MakeAsync(new BindAsyncPanelInit(computation, part2));
            return mahalo;
        }
    }
}
