/*
 * Chains the stages of importing an exported database into F# async workflows, each stage being a
 * function object whose Invoke builds one computation and binds the next stage after it.
 * ImportFextensionsStep imports file extensions and then hands off to ImportTabbleChildrenStep,
 * which walks the tabble-child links and then continues with ImportTabblesState. ImportAtrulesStep
 * groups rule tags, paths, patterns and tags into maps, walks the rules, and then moves to
 * DelayedRebuildStep2. The stages carry the same export result, progress bar and user id map,
 * along with the rebuild, next-task and remove-task callbacks, which no stage here calls but each
 * passes on.
 */
using Db;
using Db3;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Tabbles_decl;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class MiscAfterDb {

    /// <summary>
    /// Stage that walks every rule in res.atrules through AtruleLoop and then runs the
    /// DelayedRebuildStep2 continuation built from the three callbacks.
    /// </summary>
    internal sealed class ImportAtrulesStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        /// <summary>
        /// Never read or written here; it is handed as-is to AtruleLoop.
        /// </summary>
        public Dictionary<int, int> idNewUserOfIdOldUser;

        internal ImportAtrulesStep(
          FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore
          , Tabbles_decl.task nextTask
          , FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd
          , ProgressBar progressBar, Db.FromTabbles3.ReturnValueExportDb res, Dictionary<int, int> idNewUserOfIdOldUser) {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.progressBar = progressBar;
            this.res = res;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // Mutable counter starting at 0, shared by reference with AtruleLoop, so a change made
            // in one iteration is seen by the next and by nothing outside this run.
            FSharpRef<int> s = new FSharpRef<int>(0);
            // Enumerates res.atrules once just to count it; for example, 250 rules gives 250.0,
            // passed to the loop beside the counter.
            double nb = SeqModule.Length<Db3.atrule>(res.atrules);

            // GroupBy yields one (key, items) pair per distinct key from AtruleTagGrouping, so the
            // map can never get duplicate keys; a key with no items never appears, so a rule with
            // no tag rows has no entry rather than an empty one.
            FSharpMap<int, IEnumerable<Db3.atrule_tag>> atrule_tagBy_atruleid = MapModule.OfSeq(
              SeqModule.GroupBy<Db3.atrule_tag, int>(AtruleTagGrouping.Instance, res.atrule_tag));

            // Same grouping for rule paths, keyed by AtrulePathGrouping; all four maps are built
            // eagerly before any rule is processed.
            FSharpMap<int, IEnumerable<Db3.atrule_path>> atrulePathBy_atruleid = MapModule.OfSeq(
              SeqModule.GroupBy<Db3.atrule_path, int>(AtrulePathGrouping.Instance, res.atrulePath));

            FSharpMap<int, IEnumerable<Db3.atrule_pattern>> atrulePatternBy_atruleid = MapModule.OfSeq(
              SeqModule.GroupBy<Db3.atrule_pattern, int>(AtrulePatternGrouping.Instance, res.atrulePattern));

            // Groups tags by whatever int TagGrouping extracts, regardless of the map's name.
            FSharpMap<int, IEnumerable<Db3.tag>> new_oldIdTagOfUserAndName = MapModule.OfSeq(
              SeqModule.GroupBy<Db3.tag, int>(TagGrouping.Instance, res.tags));

            // Runs AtruleLoop's body once per rule in sequence order, and each iteration's async
            // finishes before the next starts.
            FSharpAsync<Unit> computation0 =
              ExtraTopLevelOperators.DefaultAsyncBuilder.For<Db3.atrule>(res.atrules,
                new AtruleLoop(progressBar, idNewUserOfIdOldUser, s, nb
                  , atrule_tagBy_atruleid, atrulePathBy_atruleid, atrulePatternBy_atruleid, new_oldIdTagOfUserAndName));

            // Delay defers creating DelayedRebuildStep2's work until the loop has finished, so
            // nothing in it runs while rules are still being imported.
            FSharpAsync<Unit> computation =
              ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new DelayedRebuildStep2(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd));

            // Wraps the delayed computation as the continuation that follows the rule loop.
            FSharpFunc<Unit, FSharpAsync<Unit>> computation2 = new ConstantAsyncReturn(computation);

            // The returned async does nothing until started; only then does the runner pair the
            // loop with its continuation.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncActivationRunner(computation0, computation2));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the same stored computation object
    /// on every call.
    /// </summary>
    internal sealed class ComputationThunkA : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal ComputationThunkA(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// Sequencing step: run computation1, then part2, inside the caller's activation context.
    /// </summary>
    internal sealed class BindAtrulesStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAtrulesStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            // If computation1 fails or is cancelled, the error goes to ctxt's continuations and
            // part2 is never invoked.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class ImportTabblesState : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        /// <summary>
        /// Copied in by ImportTabbleChildrenStep from its own fields, together with the other
        /// values here, so this state matches what the previous stage held.
        /// </summary>
        public userData uid;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;
        public Dictionary<int, int> idNewUserOfIdOldUser;

        internal ImportTabblesState(
              FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore
              , Tabbles_decl.task nextTask
              , FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid
              , ProgressBar progressBar, Db.FromTabbles3.ReturnValueExportDb res, Dictionary<string, string> pathOfDiskId
              , Dictionary<int, int> idNewUserOfIdOldUser) {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }
    }

    /// <summary>
    /// Returns the stored ImportTabblesState computation as the continuation after the tabble-child
    /// loop.
    /// </summary>
    internal sealed class ComputationThunkB : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal ComputationThunkB(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// Binds the tabble-child loop to its continuation, so ImportTabblesState starts only after
    /// every link has been processed.
    /// </summary>
    internal sealed class BindTabbleChildrenStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindTabbleChildrenStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Stage that moves the progress bar to a fixed point, imports each tabble-child link through
    /// TabbleChildLoop, and then continues with ImportTabblesState.
    /// </summary>
    internal sealed class ImportTabbleChildrenStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public userData uid;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;
        public Dictionary<int, int> idNewUserOfIdOldUser;

        internal ImportTabbleChildrenStep(
              FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore
              , Tabbles_decl.task nextTask
              , FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid
              , ProgressBar progressBar, Db.FromTabbles3.ReturnValueExportDb res, Dictionary<string, string> pathOfDiskId
              , Dictionary<int, int> idNewUserOfIdOldUser) {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // Sets a determinate fill of 0.2 on a 0..1 scale; WPF re-coerces Value when Minimum
            // and Maximum change, so setting the range afterwards still leaves 0.2 showing.
            progressBar.Value = 0.2;
            progressBar.Maximum = 1;
            progressBar.Minimum = 0;
            progressBar.IsIndeterminate = false;

            // Fresh counter for this loop, separate from the one in ImportAtrulesStep, so each
            // progress count starts from 0.
            FSharpRef<int> s = new FSharpRef<int>(0);
            // Total number of links, taken by enumerating the sequence once; an empty sequence
            // gives 0.0 and the loop body never runs.
            double nb = SeqModule.Length<Db.FromTabbles3.tabble_is_child_of_tag2>(res.tabble_is_child_of_tag_for_its_owner);

            // Each link is handled by TabbleChildLoop in order, with uid and the shared counter
            // and total.
            FSharpAsync<Unit> computation0 =
              ExtraTopLevelOperators.DefaultAsyncBuilder.For<Db.FromTabbles3.tabble_is_child_of_tag2>
              (res.tabble_is_child_of_tag_for_its_owner
              , new TabbleChildLoop(uid, progressBar, idNewUserOfIdOldUser, s, nb));

            // Delay keeps ImportTabblesState from running until the link loop completes; the
            // constructor only captures values here.
            FSharpAsync<Unit> computation =
              ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ImportTabblesState(
                  rebuildAllFilePanelsAndSideTrees_updateCacheBefore
                  , nextTask, removeTaskFromWnd, uid
                  , progressBar, res, pathOfDiskId, idNewUserOfIdOldUser));

            FSharpFunc<Unit, FSharpAsync<Unit>> computation2 = new ComputationThunkB(computation);

            // Nothing runs when this returns; the bind executes only when the resulting async is
            // started.
            return AsyncPrimitives.MakeAsync<Unit>(new BindTabbleChildrenStep(computation0, computation2));
        }
    }

    /// <summary>
    /// Returns the delayed ImportTabbleChildrenStep computation once the extension import is done.
    /// </summary>
    internal sealed class ComputationThunkC : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal ComputationThunkC(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// Binds the extension import to its continuation; a failure in importa_extensions stops the
    /// chain before the tabble-child stage.
    /// </summary>
    internal sealed class BindFextensionsStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindFextensionsStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// First stage of its chain: imports file extensions and then starts ImportTabbleChildrenStep
    /// with the same state, minus colIndexOfOldIndex.
    /// </summary>
    internal sealed class ImportFextensionsStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public userData uid;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        /// <summary>
        /// Used only by importa_extensions in this stage and not passed to later stages.
        /// </summary>
        public Dictionary<int, int> colIndexOfOldIndex;

        internal ImportFextensionsStep(
              FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore
              , Tabbles_decl.task nextTask
              , FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid
              , ProgressBar progressBar, Db.FromTabbles3.ReturnValueExportDb res, Dictionary<string, string> pathOfDiskId
              , Dictionary<int, int> idNewUserOfIdOldUser, Dictionary<int, int> colIndexOfOldIndex) {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // ListModule.OfSeq turns res.fextensions into an F# list when Invoke runs, before the
            // import computation is built.
            FSharpAsync<Unit> computation0 = importa_extensions(uid, colIndexOfOldIndex, ListModule.OfSeq(res.fextensions));

            // Without Delay, ImportTabbleChildrenStep.Invoke would run now and reset the progress
            // bar before any extension had been imported.
            FSharpAsync<Unit> computation =
              ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ImportTabbleChildrenStep(
                  rebuildAllFilePanelsAndSideTrees_updateCacheBefore
                  , nextTask, removeTaskFromWnd, uid
                  , progressBar, res, pathOfDiskId, idNewUserOfIdOldUser));

            FSharpFunc<Unit, FSharpAsync<Unit>> computation2 = new ComputationThunkC(computation);

            // Returns an async that runs the extension import and then the tabble-child stage, in
            // that order.
            return AsyncPrimitives.MakeAsync<Unit>(new BindFextensionsStep(computation0, computation2));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and yields its stored computation each time it
    /// is invoked.
    /// </summary>
    internal sealed class ComputationThunkD : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;

        internal ComputationThunkD(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// Generic two-step sequence: computation1 runs to completion in ctxt before part2 is asked for
    /// the next computation.
    /// </summary>
    internal sealed class BindFinalStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindFinalStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            // part2 receives unit, and its returned computation continues in the same ctxt, so
            // cancellation and error handling carry across both steps.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }
}
