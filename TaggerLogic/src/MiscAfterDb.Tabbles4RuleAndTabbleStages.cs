/*
 * Builds the continuation chains that run after database data is imported: one path imports rules
 * and their linked records, another imports tabble-to-tag links. Each path runs in order: a
 * per-item async loop that shares one mutable counter with its handler, then a delayed follow-up
 * step, joined by a small bind object that `AsyncPrimitives.MakeAsync` turns into an
 * `FSharpAsync`. On the rule path, the follow-up clears the rules cache, removes `nextTask`
 * through `removeTaskFromWnd`, and only then runs the step that wraps
 * `rebuildAllFilePanelsAndSideTrees_updateCacheBefore`. Nothing executes until the returned async
 * is started.
 */
using static Db.FromTabbles4;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using atrule = Db4.atrule;
using atrule_tag = Db4.atrule_tag;
using atrulePath2 = Db4.atrulePath2;
using atrule_pattern = Db4.atrule_pattern;
using tag = Db4.tag;
using userData = Tabbles_decl.userData;

public static partial class MiscAfterDb
{
    /// <summary>
    /// Last stage of the rule import, run through `DefaultAsyncBuilder.Delay` so its side effects
    /// wait until the rule loop has finished.
    /// </summary>
    [Serializable]
    internal sealed class CacheResetThenRemoveTask : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Handed on unchanged to `CacheUpdateStep`, which runs only after the task removal
        /// completes.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        /// <summary>
        /// The task passed to `removeTaskFromWnd`.
        /// </summary>
        public Tabbles_decl.task nextTask;

        /// <summary>
        /// Produces the async that removes `nextTask`; it is built when `Invoke` runs but executed
        /// later, inside the bind.
        /// </summary>
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        [DebuggerNonUserCode]
        internal CacheResetThenRemoveTask(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        /// <summary>
        /// The cache is cleared synchronously when this is called, before the removal async starts,
        /// and the returned async then runs the removal followed by the rebuild step.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Runs before the removal and the rebuild, so the step after the removal does not see
            // rules cached before the import.
            dbFunctionsWithTransactions.clearRulesCache.Invoke(null);
            // Only builds the removal computation here; it runs when the bind below is executed.
            FSharpAsync<Unit> computation = removeTaskFromWnd.Invoke(nextTask);
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new CacheUpdateStep(rebuildAllFilePanelsAndSideTrees_updateCacheBefore);
            // Sequences the removal and then the rebuild step; if the removal throws, the rebuild
            // step is not reached.
            return AsyncPrimitives.MakeAsync(new CacheUpdateBindStep(computation, part));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and hands back the stored computation, so a bind
    /// can run that computation after the first one.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFixedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnFixedAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Returns the same instance on every call, so the delayed step inside it is rebuilt each
        /// time it is run.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds `computation1` to `part2` inside the activation the async runtime supplies, so `part2`
    /// runs only after `computation1` succeeds.
    /// </summary>
    [Serializable]
    internal sealed class BindFixedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindFixedAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Called by the runtime when the wrapping async starts; exceptions and cancellation from
        /// `computation1` go through `ctxt` and skip `part2`.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Imports the rules held in `res`. It indexes the rules' related rows once, loops over
    /// `res.atrules2` with `RuleProcessor`, and then chains `CacheResetThenRemoveTask`.
    /// </summary>
    [Serializable]
    internal sealed class AtruleImportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        public ProgressBar progressBar;

        public ReturnValueExportDb res;

        /// <summary>
        /// Integer-to-integer user id map passed to each rule handler; it is shared, not copied.
        /// </summary>
        public Dictionary<int, int> idNewUserOfIdOldUser;

        [DebuggerNonUserCode]
        internal AtruleImportWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, ProgressBar progressBar, ReturnValueExportDb res, Dictionary<int, int> idNewUserOfIdOldUser)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.progressBar = progressBar;
            this.res = res;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A reference cell, so every iteration of the loop updates one counter instead of a
            // copy.
            FSharpRef<int> count = new FSharpRef<int>(0);
            // The sequence is enumerated once here just to count it. With no rules this is 0, the
            // loop runs no iterations, and the cache reset still follows.
            double maxCount = (double)SeqModule.Length<atrule>(res.atrules2);
            // Each grouping becomes an immutable map from the integer key its selector returns to
            // that key's rows. `GroupBy` yields each key only once, so `OfSeq` never overwrites an
            // entry, and keys with no rows are simply absent from the map.
            FSharpMap<int, IEnumerable<atrule_tag>> dic_tgs_of_tbl_id = MapModule.OfSeq(SeqModule.GroupBy(AtRuleIdSelector.Instance, res.atrule_tag));
            FSharpMap<int, IEnumerable<atrulePath2>> dic_paths_of_tbl_id = MapModule.OfSeq(SeqModule.GroupBy(AtRulePathIdSelector.Instance, res.atrulePath));
            FSharpMap<int, IEnumerable<atrule_pattern>> dic_lns_of_tbl_id = MapModule.OfSeq(SeqModule.GroupBy(AtRulePatternIdSelector.Instance, res.atrulePattern));
            FSharpMap<int, IEnumerable<tag>> dic_childs_of_tbl_id = MapModule.OfSeq(SeqModule.GroupBy(TagGroupKey.Instance, res.tags));
            // The four maps are built before the loop, so each rule looks up its related rows
            // instead of rescanning the full sequences.
            FSharpAsync<Unit> computation = DefaultAsyncBuilder.For(
                                                 res.atrules2,
                                                 new RuleProcessor(progressBar,
                                                   idNewUserOfIdOldUser,
                                                   count,
                                                   maxCount,
                                                   dic_tgs_of_tbl_id,
                                                   dic_paths_of_tbl_id,
                                                   dic_lns_of_tbl_id,
                                                   dic_childs_of_tbl_id));

            // Captures only what the final stage needs; the progress bar and maps stay with the
            // loop.
            CacheResetThenRemoveTask unitArg2 = new CacheResetThenRemoveTask(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd);
            // Delay defers `CacheResetThenRemoveTask.Invoke`, and with it the cache clear, until
            // the bind reaches it after the loop.
            FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay(unitArg2);
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ReturnFixedAsync(computation2);
            // Loop first, then the delayed final stage; a failure in any iteration stops the chain
            // before the cache is cleared.
            return AsyncPrimitives.MakeAsync(new BindFixedAsyncStep(computation, part));
        }
    }

    /// <summary>
    /// Same behaviour as `ReturnFixedAsync`: it ignores its unit argument and returns the stored
    /// computation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFixedAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnFixedAsyncStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind shape as `BindFixedAsyncStep`: `computation1` runs, then `part2` in the same
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncStep4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class TabbleImportState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same captured values as `TabbleImportWorkflow` so the stage after the tabble
        /// loop can use them, including `uid`, which the rule path does not carry.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        public userData uid;

        public ProgressBar progressBar;

        public ReturnValueExportDb res;

        public Dictionary<int, int> idNewUserOfIdOldUser;

        /// <summary>
        /// Stores the references as given; the dictionary and the progress bar are shared with the
        /// earlier stage.
        /// </summary>
        [DebuggerNonUserCode]
        internal TabbleImportState(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, ProgressBar progressBar, ReturnValueExportDb res, Dictionary<int, int> idNewUserOfIdOldUser)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }
    }

    /// <summary>
    /// Continuation that returns the delayed `TabbleImportState` computation after the tabble loop.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFixedAsyncPart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnFixedAsyncPart(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Joins the tabble loop with the next stage; `part2` is reached only if the loop completes
    /// without error.
    /// </summary>
    [Serializable]
    internal sealed class BindTabbleStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindTabbleStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Imports the records in `res.tabble_is_child_of_tag_for_its_owner`. It resets the progress
    /// bar, loops over them with `ChildTabbleHandler`, and then runs `TabbleImportState`.
    /// </summary>
    [Serializable]
    internal sealed class TabbleImportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        public userData uid;

        public ProgressBar progressBar;

        public ReturnValueExportDb res;

        public Dictionary<int, int> idNewUserOfIdOldUser;

        [DebuggerNonUserCode]
        internal TabbleImportWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, ProgressBar progressBar, ReturnValueExportDb res, Dictionary<int, int> idNewUserOfIdOldUser)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // These property writes happen synchronously when `Invoke` runs on the caller's
            // thread, before any iteration starts; they switch the bar to a determinate range from
            // 0 to 1.
            progressBar.Value = 0.2;
            progressBar.Maximum = 1;
            progressBar.Minimum = 0;
            progressBar.IsIndeterminate = false;

            // A fresh counter for this loop, separate from the rule loop's counter.
            FSharpRef<int> count = new FSharpRef<int>(0);
            // Counts the records up front as a double for the handler. An empty sequence gives 0,
            // and the loop then runs no iterations.
            double maxCount = (double)SeqModule.Length<tabble_is_child_of_tag2>(res.tabble_is_child_of_tag_for_its_owner);
            // Each record goes to one shared `ChildTabbleHandler`, which receives `uid`, the user
            // id map and the shared counter.
            FSharpAsync<Unit> computation = DefaultAsyncBuilder.For<tabble_is_child_of_tag2>(
                                              res.tabble_is_child_of_tag_for_its_owner,
                                              new ChildTabbleHandler(uid,
                                                progressBar,
                                                idNewUserOfIdOldUser,
                                                count,
                                                maxCount));

            // The same captured values are passed on, so the next stage works with the same `res`
            // and user id map.
            TabbleImportState unitArg2 = new TabbleImportState(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser);
            FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay(unitArg2);
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ReturnFixedAsyncPart(computation2);
            // Runs the loop, then the delayed `TabbleImportState`.
            return AsyncPrimitives.MakeAsync(new BindTabbleStep(computation, part));
        }
    }

    /// <summary>
    /// Continuation of the same shape: it ignores unit and returns its stored computation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnTabbleAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind step of the same shape: `computation1`, then `part2`, in the supplied activation.
    /// </summary>
    [Serializable]
    internal sealed class BindTabbleAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindTabbleAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class ColumnImportState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Carries the same values as `TabbleImportState` plus a column index map.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        public userData uid;

        public ProgressBar progressBar;

        public ReturnValueExportDb res;

        public Dictionary<int, int> idNewUserOfIdOldUser;

        /// <summary>
        /// Integer-to-integer map named for translating old column indexes to new ones; it is
        /// stored by reference.
        /// </summary>
        public Dictionary<int, int> colIndexOfOldIndex;

        /// <summary>
        /// Only assigns the fields; nothing runs until `Invoke` is called.
        /// </summary>
        [DebuggerNonUserCode]
        internal ColumnImportState(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, ProgressBar progressBar, ReturnValueExportDb res, Dictionary<int, int> idNewUserOfIdOldUser, Dictionary<int, int> colIndexOfOldIndex)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
        }
    }
}
