/*
 * Builds the asynchronous workflows that rebuild every open file panel and that add one ct to a
 * file panel, written as F# closure objects. The rebuild path reads the global panel list g_fps
 * through Tabbles_decl.critSec and then walks it with an async for-loop. The loop body starts a
 * separate rebuild for each panel and returns at once, so the loop never waits for a rebuild to
 * finish. The add path first runs the caller's access-check async for the panel, then calls
 * addOneCtToFilePanelBg2 to append the ct's item and throws away the item it returns. The small
 * bind-step classes each hold a computation and a binder and chain them with AsyncPrimitives.Bind;
 * closures with no captured values are shared through a static Instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using RebuildFilePanelFunc = Microsoft.FSharp.Core.FSharpFunc<Misc.file_panel_rebuild_option, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_file_panel, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Misc.ctToHighlight>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>;

public static partial class mainRec
{
    internal sealed partial class EmptyUnitAsync4
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each call only builds a new async, and nothing runs until that async is started; the
            // panel list is obtained through critSec with FilePanelListProvider as its body.
            FSharpAsync<FSharpList<wnd_file_panel>> computation = Tabbles_decl.critSec<FSharpList<wnd_file_panel>>(FilePanelListProvider.Instance);
            FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder = PanelListForLoop.Instance;
            // The bind hands the list produced by critSec to PanelListForLoop only after the
            // critSec computation has completed successfully.
            return AsyncPrimitives.MakeAsync<Unit>(new PanelListBind(computation, binder));
        }

        /// <summary>
        /// A single shared instance is enough because the closure captures nothing.
        /// </summary>
        internal static readonly EmptyUnitAsync4 Instance = new EmptyUnitAsync4();
    }

    [Serializable]
    internal sealed class GetGlobalFilePanels : FSharpFunc<Unit, FSharpList<wnd_file_panel>>
    {
        internal GetGlobalFilePanels()
        {
        }

        /// <summary>
        /// Returns g_fps as it stands when the body runs; RebuildEachFilePanelSynced runs this body
        /// inside critSec, so the read happens within that computation.
        /// </summary>
        public override FSharpList<wnd_file_panel> Invoke(Unit unitVar)
        {
            return Misc.g_fps;
        }

        internal static readonly GetGlobalFilePanels Instance = new GetGlobalFilePanels();
    }

    [Serializable]
    internal sealed class RebuildFilePanelByRef : FSharpFunc<FSharpRef<FSharpOption<RebuildFilePanelFunc>>, RebuildFilePanelFunc>
    {
        internal RebuildFilePanelByRef()
        {
        }

        /// <summary>
        /// The ref cell is passed to callRef on every call instead of being read once, so each
        /// rebuild uses whatever gRebuildFilePanel holds at that moment.
        /// </summary>
        public override RebuildFilePanelFunc Invoke(FSharpRef<FSharpOption<RebuildFilePanelFunc>> funcRef)
        {
            return MiscBeforeDb.callRef<RebuildFilePanelFunc>(funcRef);
        }

        internal static readonly RebuildFilePanelByRef Instance = new RebuildFilePanelByRef();
    }

    [Serializable]
    internal sealed class RebuildSingleFilePanel : FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>
    {
        internal RebuildSingleFilePanel()
        {
        }

        public override FSharpAsync<Unit> Invoke(wnd_file_panel filePanel)
        {
            // Traced through InvokeFast, this is callRef(gRebuildFilePanel) applied in turn to
            // Fpr_recalc_files_yes, true, the panel, and null; by the RebuildFilePanelFunc alias,
            // the null fills the FSharpOption<ctToHighlight> slot, where null is F#'s None.
            FSharpAsync<Unit> rebuild = FSharpFunc<FSharpRef<FSharpOption<RebuildFilePanelFunc>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>(RebuildFilePanelByRef.Instance, mainSplit2b.gRebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_yes, true, filePanel, null);
            // Start queues the rebuild on the thread pool and does not wait for it; the null
            // cancellation argument means the default token. The rebuild is wrapped in
            // catchAsyncExcAndShowCrashExceptCanceled because a started async has no caller to
            // receive its exceptions.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(rebuild), null);
            // The empty async completes at once, so the enclosing For moves to the next panel
            // straight away and rebuilds of different panels may run at the same time.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly RebuildSingleFilePanel Instance = new RebuildSingleFilePanel();
    }

    [Serializable]
    internal sealed class RebuildEachFilePanel : FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>>
    {
        internal RebuildEachFilePanel()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<wnd_file_panel> fps)
        {
            // Runs RebuildSingleFilePanel for each list element in order. With three panels, three
            // rebuilds are started and then this async completes. With an empty list, nothing is
            // started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<wnd_file_panel>(fps, RebuildSingleFilePanel.Instance);
        }

        internal static readonly RebuildEachFilePanel Instance = new RebuildEachFilePanel();
    }

    [Serializable]
    internal sealed class FilePanelsBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<wnd_file_panel>> computation;

        public FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder;

        internal FilePanelsBindStep(FSharpAsync<FSharpList<wnd_file_panel>> computation, FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Used as the body passed to MakeAsync, so the bind takes part in the caller's activation,
        /// including its continuations and cancellation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs the computation and passes its list to the binder. If the computation
            // fails or is cancelled, the binder is never called.
            return AsyncPrimitives.Bind<Unit, FSharpList<wnd_file_panel>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class RebuildEachFilePanelSynced : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal RebuildEachFilePanelSynced()
        {
        }

        /// <summary>
        /// Each call builds a fresh async. The loop covers the list as it was read inside critSec,
        /// and it runs only after that critSec computation has finished.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<FSharpList<wnd_file_panel>> computation = Tabbles_decl.critSec<FSharpList<wnd_file_panel>>(GetGlobalFilePanels.Instance);
            FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder = RebuildEachFilePanel.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new FilePanelsBindStep(computation, binder));
        }

        internal static readonly RebuildEachFilePanelSynced Instance = new RebuildEachFilePanelSynced();
    }

    [Serializable]
    internal sealed partial class CtInDbPredicate : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
    {
        internal CtInDbPredicate()
        {
        }

        /// <summary>
        /// A single shared instance, reused wherever this predicate is passed.
        /// </summary>
        internal static readonly CtInDbPredicate Instance = new CtInDbPredicate();
    }

    [Serializable]
    internal sealed class AnnotateCtWithName : FSharpFunc<Tabbles_decl.ctInDbFormat, Tuple<Tabbles_decl.ctInDbFormat, string>>
    {
        internal AnnotateCtWithName()
        {
        }

        public override Tuple<Tabbles_decl.ctInDbFormat, string> Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            // Pairs the ct with a string produced by Misc.annotateCtWithName;
            // AddCtToFilePanelAsync passes this closure as the last argument of
            // addOneCtToFilePanelBg2.
            return Misc.annotateCtWithName(ct);
        }

        internal static readonly AnnotateCtWithName Instance = new AnnotateCtWithName();
    }

    [Serializable]
    internal sealed class IgnoreFileItem : FSharpFunc<i_file_item, FSharpAsync<Unit>>
    {
        internal IgnoreFileItem()
        {
        }

        public override FSharpAsync<Unit> Invoke(i_file_item fileItem)
        {
            // Discards the file item and succeeds, which makes the add workflow's result unit.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly IgnoreFileItem Instance = new IgnoreFileItem();
    }

    [Serializable]
    internal sealed class FileItemBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<i_file_item> computation;

        public FSharpFunc<i_file_item, FSharpAsync<Unit>> binder;

        internal FileItemBindStep(FSharpAsync<i_file_item> computation, FSharpFunc<i_file_item, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs the add computation, then passes the resulting file item to the binder; a failure
        /// in the add skips the binder.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, i_file_item>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class AddCtToFilePanelAsync<TDp, TTabblesOfCt> : FSharpFunc<Unit, FSharpAsync<Unit>> where TTabblesOfCt : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;

        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public TDp dp;

        public Tabbles_decl.userData uid;

        public FSharpOption<TTabblesOfCt> aTabblesOfCtLower;

        public Tabbles_decl.ctInDbFormat ct;

        internal AddCtToFilePanelAsync(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, TDp dp, Tabbles_decl.userData uid, FSharpOption<TTabblesOfCt> aTabblesOfCtLower, Tabbles_decl.ctInDbFormat ct)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.aTabblesOfCtLower = aTabblesOfCtLower;
            this.ct = ct;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The access check is wrapped in Some before it is passed on. The remaining arguments
            // are the literal false, the ct, the panel, WtaAppend as the insertion place, dp and
            // uid, with AnnotateCtWithName supplying the name pairing.
            FSharpAsync<i_file_item> addCt = mainSplit2b.addOneCtToFilePanelBg2<TTabblesOfCt, TDp>(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>>.Some(funThatThrowsIfYouLostAccessToThisFp), aTabblesOfCtLower, ctToHighlight, thereIsAFolderInAtb, false, file_filter_untrimmed, ct, fp, Misc.whereToInsertFile.WtaAppend, dp, uid, AnnotateCtWithName.Instance);
            FSharpFunc<i_file_item, FSharpAsync<Unit>> binder = IgnoreFileItem.Instance;
            // The bind with IgnoreFileItem turns the file-item result into unit, so this closure
            // can act as the binder of a unit-typed step.
            return AsyncPrimitives.MakeAsync<Unit>(new FileItemBindStep(addCt, binder));
        }
    }

    [Serializable]
    internal sealed class UnitBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the unit computation and then calls the binder with its unit result. An
            // exception in the computation propagates and the binder is skipped.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CheckFilePanelThenAddCt<TDp, TTabblesOfCt> : FSharpFunc<Unit, FSharpAsync<Unit>> where TTabblesOfCt : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;

        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public TDp dp;

        public Tabbles_decl.userData uid;

        public FSharpOption<TTabblesOfCt> aTabblesOfCtLower;

        public Tabbles_decl.ctInDbFormat ct;

        internal CheckFilePanelThenAddCt(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, TDp dp, Tabbles_decl.userData uid, FSharpOption<TTabblesOfCt> aTabblesOfCtLower, Tabbles_decl.ctInDbFormat ct)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.aTabblesOfCtLower = aTabblesOfCtLower;
            this.ct = ct;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Invoking the check here only builds its async; the check's body runs when the bind
            // below starts, strictly before the add. If that async raises an exception, the add is
            // never run.
            FSharpAsync<Unit> accessCheck = funThatThrowsIfYouLostAccessToThisFp.Invoke(null);
            // Every captured value is forwarded, including the access-check function itself, so
            // addOneCtToFilePanelBg2 receives it as well.
            FSharpFunc<Unit, FSharpAsync<Unit>> addCt = new AddCtToFilePanelAsync<TDp, TTabblesOfCt>(funThatThrowsIfYouLostAccessToThisFp, fp, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, aTabblesOfCtLower, ct);
            // The order is access check first, then the add, chained by UnitBindStep2.
            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep2(accessCheck, addCt));
        }
    }

    [Serializable]
    internal sealed class ChainedUnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ChainedUnitBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// This is the same binding as UnitBindStep2: it runs the unit computation, then the
        /// binder, and skips the binder on failure.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class AddCtToFilePanelArgs<TDp, TTabblesOfCt> : FSharpFunc<Unit, FSharpAsync<Unit>> where TTabblesOfCt : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;

        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public TDp dp;

        public Tabbles_decl.userData uid;

        public FSharpOption<TTabblesOfCt> aTabblesOfCtLower;

        public Tabbles_decl.ctInDbFormat ct;

        /// <summary>
        /// Stores the same nine values, in the same order, as the constructors of
        /// CheckFilePanelThenAddCt and AddCtToFilePanelAsync.
        /// </summary>
        internal AddCtToFilePanelArgs(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, TDp dp, Tabbles_decl.userData uid, FSharpOption<TTabblesOfCt> aTabblesOfCtLower, Tabbles_decl.ctInDbFormat ct)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.aTabblesOfCtLower = aTabblesOfCtLower;
            this.ct = ct;
        }
    }
}
