/*
 * Runs a fixed chain of asynchronous stages, one after another. Each stage applies a per-item step
 * to every element of one list, in list order. The chain goes: CtuDeleteStep over
 * ctusDeletedManually, CtuRenameStep over ctusRenamed, UrlRenameStep over urlsRenamed,
 * GenRenameStep over gensRenamed, and finally TabbleChangeWorkflow. Each *Workflow closure builds
 * its own loop, then wraps the next stage in Delay so that stage is only built once the loop
 * finishes. A runner class joins the two with AsyncPrimitives.Bind, and a thunk class hands the
 * delayed stage back. The lists travel down the chain by reference, and each stage drops the list
 * it has just consumed.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

public static partial class Tabbles_logic
{
    internal sealed partial class AsyncBindRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The first half of the bind. In GenRenameWorkflow this is the GenRenameStep loop, which
        /// must finish before part2 is asked for the rest.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        /// <summary>
        /// Continuation called with unit once computation1 completes. In this file it is always an
        /// AsyncDelayHolder that returns the delayed TabbleChangeWorkflow stage.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindRunner(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Called by the F# async machinery with the current activation, which carries the
        /// continuations and cancellation. Bind starts computation1 in that context and chains
        /// part2 on its success. If computation1 throws or is cancelled, part2 is never invoked, so
        /// later stages are skipped.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed class GenRenameWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data handed to GenRenameStep and forwarded to TabbleChangeWorkflow. The same
        /// reference passes through every stage of the chain.
        /// </summary>
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Not used by the gen stage itself. It is carried unchanged into TabbleChangeWorkflow.
        /// </summary>
        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;

        /// <summary>
        /// Items this stage iterates, one GenRenameStep call per element in list order. An empty
        /// list makes the loop complete at once, and the chain still continues.
        /// </summary>
        public FSharpList<Misc.genRenameData> gensRenamed;

        /// <summary>
        /// This and the three list fields below are only passed through to TabbleChangeWorkflow.
        /// This class neither reads nor alters them.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated;

        public FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;

        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted;

        public FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed;

        [DebuggerNonUserCode]
        internal GenRenameWorkflow(Tabbles_decl.userData uid, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<Misc.genRenameData> gensRenamed, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated, FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted, FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed)
        {
            this.uid = uid;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.gensRenamed = gensRenamed;
            this.aksToProcessBecauseTheyWereCreated = aksToProcessBecauseTheyWereCreated;
            this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;
            this.aksToProcessBecauseTheyWereDeleted = aksToProcessBecauseTheyWereDeleted;
            this.aksToUpdateInFilePanelsBecauseTheyWereRenamed = aksToUpdateInFilePanelsBecauseTheyWereRenamed;
        }

        /// <summary>
        /// Builds the fourth stage. It loops GenRenameStep over gensRenamed, then binds the delayed
        /// final TabbleChangeWorkflow stage after it. Nothing runs here; the returned async does
        /// the work when started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // For runs the step body for each element sequentially, awaiting each one before the
            // next. For example, with gensRenamed = [a; b], GenRenameStep runs on a, then on b,
            // then the bind continues.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Misc.genRenameData>(this.gensRenamed, new Tabbles_logic.GenRenameStep(this.uid));
            // Delay only stores the TabbleChangeWorkflow closure. Its Invoke, which builds the
            // final stage, runs only after the loop above completes. So anything it computes sees
            // the effects of every GenRenameStep.
            FSharpAsync<Unit> part = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Tabbles_logic.TabbleChangeWorkflow(this.uid, this.ctusChangedTabblesOps, this.aksToProcessBecauseTheyWereCreated, this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, this.aksToProcessBecauseTheyWereDeleted, this.aksToUpdateInFilePanelsBecauseTheyWereRenamed));
            // MakeAsync turns the activation function into an FSharpAsync. AsyncDelayHolder
            // returns the already-built delayed computation when the bind calls it.
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AsyncBindRunner(computation1, new Tabbles_logic.AsyncDelayHolder(part)));
        }
    }

    [Serializable]
    internal sealed class AsyncGenStageThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The delayed GenRenameWorkflow stage built by UrlRenameWorkflow. It is returned as-is
        /// each time Invoke is called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncGenStageThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// The unit argument carries nothing. The thunk only exists so the bind can ask for the
        /// next computation after the first one finishes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    [Serializable]
    internal sealed class AsyncBindActivator : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The UrlRenameStep loop that must finish before part2 is invoked.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindActivator(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Same bind shape as AsyncBindRunner, used between the url stage and the gen stage. An
        /// exception from any UrlRenameStep stops the chain before the gen stage begins.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed class UrlRenameWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Passed to each UrlRenameStep and forwarded to GenRenameWorkflow.
        /// </summary>
        public Tabbles_decl.userData uid;

        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;

        /// <summary>
        /// Consumed by this stage and not forwarded. The following stages receive only the lists
        /// they still need.
        /// </summary>
        public FSharpList<Misc.urlRenameData> urlsRenamed;

        /// <summary>
        /// Not read here. It is handed to GenRenameWorkflow, which iterates it next.
        /// </summary>
        public FSharpList<Misc.genRenameData> gensRenamed;

        /// <summary>
        /// Pass-through lists for the final TabbleChangeWorkflow stage. They are copied as
        /// references into each stage's constructor.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated;

        public FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;

        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted;

        public FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed;

        [DebuggerNonUserCode]
        internal UrlRenameWorkflow(Tabbles_decl.userData uid, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<Misc.urlRenameData> urlsRenamed, FSharpList<Misc.genRenameData> gensRenamed, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated, FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted, FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed)
        {
            this.uid = uid;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.urlsRenamed = urlsRenamed;
            this.gensRenamed = gensRenamed;
            this.aksToProcessBecauseTheyWereCreated = aksToProcessBecauseTheyWereCreated;
            this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;
            this.aksToProcessBecauseTheyWereDeleted = aksToProcessBecauseTheyWereDeleted;
            this.aksToUpdateInFilePanelsBecauseTheyWereRenamed = aksToUpdateInFilePanelsBecauseTheyWereRenamed;
        }

        /// <summary>
        /// Builds the third stage: UrlRenameStep over urlsRenamed, then the delayed gen stage. The
        /// order of stages is fixed by this nesting, not by any scheduler.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each url item is processed in list order. The loop ends before any gen item is
            // touched.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Misc.urlRenameData>(this.urlsRenamed, new Tabbles_logic.UrlRenameStep(this.uid));
            // GenRenameWorkflow is constructed now, but its Invoke, and therefore its loop, is
            // deferred until the url loop finishes.
            FSharpAsync<Unit> part = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Tabbles_logic.GenRenameWorkflow(this.uid, this.ctusChangedTabblesOps, this.gensRenamed, this.aksToProcessBecauseTheyWereCreated, this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, this.aksToProcessBecauseTheyWereDeleted, this.aksToUpdateInFilePanelsBecauseTheyWereRenamed));
            // The bind is wired with AsyncBindActivator and AsyncGenStageThunk, the same pattern
            // as the other stages.
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AsyncBindActivator(computation1, new Tabbles_logic.AsyncGenStageThunk(part)));
        }
    }

    [Serializable]
    internal sealed class AsyncUrlStageThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the delayed UrlRenameWorkflow stage built by CtuRenameWorkflow.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncUrlStageThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Returns the stored delayed url stage. Starting it then runs UrlRenameWorkflow.Invoke.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    [Serializable]
    internal sealed class AsyncUrlStageRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncUrlStageRunner(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Binds the CtuRenameStep loop to the url stage. The url stage starts only after every
        /// renamed item has been handled without error.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed class CtuRenameWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Items for CtuRenameStep, iterated in order by this stage and not forwarded further.
        /// </summary>
        public FSharpList<Misc.ctUnknown> ctusRenamed;

        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;

        public FSharpList<Misc.urlRenameData> urlsRenamed;

        public FSharpList<Misc.genRenameData> gensRenamed;

        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated;

        public FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;

        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted;

        public FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed;

        [DebuggerNonUserCode]
        internal CtuRenameWorkflow(Tabbles_decl.userData uid, FSharpList<Misc.ctUnknown> ctusRenamed, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<Misc.urlRenameData> urlsRenamed, FSharpList<Misc.genRenameData> gensRenamed, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated, FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted, FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed)
        {
            this.uid = uid;
            this.ctusRenamed = ctusRenamed;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.urlsRenamed = urlsRenamed;
            this.gensRenamed = gensRenamed;
            this.aksToProcessBecauseTheyWereCreated = aksToProcessBecauseTheyWereCreated;
            this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;
            this.aksToProcessBecauseTheyWereDeleted = aksToProcessBecauseTheyWereDeleted;
            this.aksToUpdateInFilePanelsBecauseTheyWereRenamed = aksToUpdateInFilePanelsBecauseTheyWereRenamed;
        }

        /// <summary>
        /// Builds the second stage. It runs renames after the deletions of the previous stage, then
        /// hands the url, gen and pass-through lists to UrlRenameWorkflow.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // CtuRenameStep receives uid once at construction, then is invoked per element by the
            // For loop.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Misc.ctUnknown>(this.ctusRenamed, new Tabbles_logic.CtuRenameStep(this.uid));
            // Delaying means UrlRenameWorkflow.Invoke, and so its For loop over urlsRenamed, is
            // not built until the rename loop completes.
            FSharpAsync<Unit> part = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Tabbles_logic.UrlRenameWorkflow(this.uid, this.ctusChangedTabblesOps, this.urlsRenamed, this.gensRenamed, this.aksToProcessBecauseTheyWereCreated, this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, this.aksToProcessBecauseTheyWereDeleted, this.aksToUpdateInFilePanelsBecauseTheyWereRenamed));
            // Runner and thunk pair for this stage. The thunk returns the delayed url stage when
            // the bind resumes.
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AsyncUrlStageRunner(computation1, new Tabbles_logic.AsyncUrlStageThunk(part)));
        }
    }

    [Serializable]
    internal sealed class AsyncCtuStageThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the delayed CtuRenameWorkflow stage built by CtuDeletedWorkflow.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncCtuStageThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Returns the stored delayed rename stage without rebuilding it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    [Serializable]
    internal sealed class AsyncCtuStageRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncCtuStageRunner(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Binds the deletion loop to the rename stage. A failure while deleting means no renames,
        /// url, gen or final processing happen.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed class CtuDeletedWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Items for CtuDeleteStep, the first list consumed in the whole chain.
        /// </summary>
        public FSharpList<Misc.ctUnknown> ctusDeletedManually;

        public FSharpList<Misc.ctUnknown> ctusRenamed;

        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;

        public FSharpList<Misc.urlRenameData> urlsRenamed;

        public FSharpList<Misc.genRenameData> gensRenamed;

        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated;

        public FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;

        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted;

        public FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed;

        [DebuggerNonUserCode]
        internal CtuDeletedWorkflow(Tabbles_decl.userData uid, FSharpList<Misc.ctUnknown> ctusDeletedManually, FSharpList<Misc.ctUnknown> ctusRenamed, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<Misc.urlRenameData> urlsRenamed, FSharpList<Misc.genRenameData> gensRenamed, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated, FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereDeleted, FSharpList<Tuple<Tabbles_decl.phTabble, Tabbles_decl.phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed)
        {
            this.uid = uid;
            this.ctusDeletedManually = ctusDeletedManually;
            this.ctusRenamed = ctusRenamed;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.urlsRenamed = urlsRenamed;
            this.gensRenamed = gensRenamed;
            this.aksToProcessBecauseTheyWereCreated = aksToProcessBecauseTheyWereCreated;
            this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;
            this.aksToProcessBecauseTheyWereDeleted = aksToProcessBecauseTheyWereDeleted;
            this.aksToUpdateInFilePanelsBecauseTheyWereRenamed = aksToUpdateInFilePanelsBecauseTheyWereRenamed;
        }

        /// <summary>
        /// Entry stage of the chain. Calling it yields an async that, once started, runs all five
        /// stages in order. For example, with one deleted item, two renamed items and empty url and
        /// gen lists: CtuDeleteStep runs once, CtuRenameStep twice, the empty url and gen loops
        /// finish immediately, then TabbleChangeWorkflow runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Deletions run first, so the later rename stages run against state after the
            // deletions.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Misc.ctUnknown>(this.ctusDeletedManually, new Tabbles_logic.CtuDeleteStep(this.uid));
            // Every list except ctusDeletedManually is forwarded to the rename stage, whose
            // construction of its own loop is deferred by Delay.
            FSharpAsync<Unit> part = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Tabbles_logic.CtuRenameWorkflow(this.uid, this.ctusRenamed, this.ctusChangedTabblesOps, this.urlsRenamed, this.gensRenamed, this.aksToProcessBecauseTheyWereCreated, this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, this.aksToProcessBecauseTheyWereDeleted, this.aksToUpdateInFilePanelsBecauseTheyWereRenamed));
            // Same runner and thunk pattern as the later stages, closing the first link of the
            // chain.
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AsyncCtuStageRunner(computation1, new Tabbles_logic.AsyncCtuStageThunk(part)));
        }
    }

    [Serializable]
    internal sealed partial class AsyncDelayHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The delayed TabbleChangeWorkflow stage built by GenRenameWorkflow, the last link of the
        /// chain.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncDelayHolder(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Hands the stored final stage to AsyncBindRunner's bind once the gen loop has completed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }
}
