/*
 * Chains closure objects into the asynchronous tail of a task that tags folders and then finishes
 * a database import. CreateTagsForFolders runs a loop over the task's folders, then
 * UpdateCacheAfterImport refreshes the global cache, then RebuildCacheThenContinue calls the
 * supplied rebuild function and moves on to the removal step for nextTask. Each stage captures the
 * rebuild function, nextTask and removeTaskFromWnd and passes them on, so the order of work
 * follows the chain of Bind calls, not the order in which objects are built. Other closures read
 * the cancel flag inside a critical section, show error popups, and finish an XML import by
 * removing its task and starting a report.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using TaggerLibCSharp;

public static partial class MiscAfterDb
{
    internal sealed partial class RebuildCacheThenContinue : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the three values the last stage of the folder-tagging chain needs;
        /// UpdateCacheAfterImport creates it with the same values it received.
        /// </summary>
        [DebuggerNonUserCode]
        internal RebuildCacheThenContinue(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        /// <summary>
        /// Runs as the binder after the global cache update. It calls the rebuild function and
        /// hands control to a RemoveTaskStep for nextTask only after that async completes, so a
        /// failure in the rebuild skips the removal.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(Unit _arg38)
        {
            // null is the F# unit value.
            FSharpAsync<Unit> computation = rebuildAllFilePanelsAndSideTrees_updateCacheBefore.Invoke(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.RemoveTaskStep(nextTask, removeTaskFromWnd);
            // MakeAsync only wraps the bind step; nothing starts until the returned async is run.
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindAfterRemoval(computation, binder));
        }
    }

    /// <summary>
    /// Unit bind step: when run with an activation context, it starts computation and, on success,
    /// passes its unit result to binder in the same context, so cancellation and exceptions flow
    /// through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second stage of the folder-tagging chain, reached through Delay only after the per-folder
    /// loop has completed.
    /// </summary>
    [Serializable]
    internal sealed class UpdateCacheAfterImport : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UpdateCacheAfterImport(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        /// <summary>
        /// Builds the refresh of the global cache of tabbles and their relations, labelled "after
        /// import database", and binds RebuildCacheThenContinue with the same captured values.
        /// Because Delay postpones this Invoke, the refresh is created and started only when the
        /// loop is done.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("after import database");
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.RebuildCacheThenContinue(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd);
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindUnit(computation, binder));
        }

        /// <summary>
        /// Captured values forwarded unchanged to RebuildCacheThenContinue; this class reads them
        /// for nothing else.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns a computation built in advance. In
    /// CreateTagsForFolders that computation is a Delay, so its body still runs only when the
    /// binder's result is awaited.
    /// </summary>
    [Serializable]
    internal sealed class DelayedComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DelayedComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
    }

    /// <summary>
    /// Sequencing step used by CreateTagsForFolders: it runs computation1 to completion, then
    /// continues with part2. An exception in computation1 ends the sequence before part2 runs.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        [DebuggerNonUserCode]
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }

    /// <summary>
    /// Entry stage of the chain. It holds the task with its folder list and two userData values,
    /// all handed to the per-folder handler.
    /// </summary>
    [Serializable]
    internal sealed class CreateTagsForFolders : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CreateTagsForFolders(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, Tabbles_decl.userData ud,
            Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.ud = ud;
            this.task = task;
        }

        /// <summary>
        /// Loops over task.tctFolders in order, giving each path to a FolderPathHandler, then
        /// continues with the delayed cache update. With four folders the total is 4.0 and the
        /// counter starts at 0. With an empty folder array the loop does nothing and the cache
        /// update still follows.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(Unit _arg22)
        {
            // Mutable reference cell shared with the handler and starting at 0. Because it is a
            // reference, any change the handler makes carries over between iterations.
            FSharpRef<int> tctFIndex = new FSharpRef<int>(0);
            // Folder count converted to double, taken once before the loop.
            double tctFTotal = this.task.tctFolders.Length;
            FSharpAsync<Unit> fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>(this.task.tctFolders, new MiscAfterDb.FolderPathHandler(this.uid, this.ud, this.task, tctFIndex, tctFTotal));
            // Wrapping in Delay means UpdateCacheAfterImport.Invoke runs only after the loop
            // finishes, not while the chain is being built here.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MiscAfterDb.UpdateCacheAfterImport(this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore, this.nextTask, this.removeTaskFromWnd));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.DelayedComputation2(computation);
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncSequence(fsharpAsync, binder));
        }

        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        public Tabbles_decl.userData uid;

        public Tabbles_decl.userData ud;

        public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;
    }

    /// <summary>
    /// Unit bind with the same behaviour as AsyncBindUnit: it starts computation, then the async
    /// that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFollowUp : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncBindFollowUp(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        [DebuggerNonUserCode]
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Reads the global cancel flag for the current task. CriticalSectionCheck runs it through
    /// Tabbles_decl.critSec.
    /// </summary>
    [Serializable]
    internal sealed class CancelledCheck : FSharpFunc<Unit, bool>
    {
        [DebuggerNonUserCode]
        internal CancelledCheck()
        {
        }

        [DebuggerNonUserCode]
        public override bool Invoke(Unit unitVar0)
        {
            return Misc.gCancelCurrentTask;
        }

        /// <summary>
        /// Stateless, so one shared instance serves every use.
        /// </summary>
        internal static readonly MiscAfterDb.CancelledCheck CancelledCheckInstance = new MiscAfterDb.CancelledCheck();
    }

    /// <summary>
    /// Completes its activation with the stored boolean, giving an async that yields a fixed value
    /// without waiting.
    /// </summary>
    [Serializable]
    internal sealed class BoolResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BoolResult(bool result)
        {
            this.Result = result;
        }

        [DebuggerNonUserCode]
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, this.Result);
        }

        public bool Result;
    }

    /// <summary>
    /// Binder that lifts a plain boolean back into an async. After the critical section it passes
    /// the flag through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class BoolToAsync2 : FSharpFunc<bool, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal BoolToAsync2()
        {
        }

        [DebuggerNonUserCode]
        public override FSharpAsync<bool> Invoke(bool c)
        {
            return AsyncPrimitives.MakeAsync<bool>(new MiscAfterDb.BoolResult(c));
        }

        internal static readonly MiscAfterDb.BoolToAsync2 Instance = new MiscAfterDb.BoolToAsync2();
    }

    /// <summary>
    /// Bind step for boolean asyncs, with the same pattern as the unit ones.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindBool : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncBindBool(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        [DebuggerNonUserCode]
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<bool>> binder;
    }

    /// <summary>
    /// Builds an async that reads the cancel flag inside Tabbles_decl.critSec and returns it. The
    /// bind through BoolToAsync2 leaves the value as it is.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal CriticalSectionCheck()
        {
        }

        [DebuggerNonUserCode]
        public override FSharpAsync<bool> Invoke(Unit unitVar0)
        {
            FSharpAsync<bool> computation = Tabbles_decl.critSec<bool>(MiscAfterDb.CancelledCheck.CancelledCheckInstance);
            FSharpFunc<bool, FSharpAsync<bool>> binder = MiscAfterDb.BoolToAsync2.Instance;
            return AsyncPrimitives.MakeAsync<bool>(new MiscAfterDb.AsyncBindBool(computation, binder));
        }

        internal static readonly MiscAfterDb.CriticalSectionCheck CriticalSectionInstance = new MiscAfterDb.CriticalSectionCheck();
    }

    /// <summary>
    /// Wraps CriticalSectionCheck in Delay, so each run of the returned async enters the critical
    /// section and reads the flag afresh, instead of reusing a value taken at build time.
    /// </summary>
    [Serializable]
    internal sealed class DelayedCriticalCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal DelayedCriticalCheck()
        {
        }

        [DebuggerNonUserCode]
        public override FSharpAsync<bool> Invoke(Unit unitVar0)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(MiscAfterDb.CriticalSectionCheck.CriticalSectionInstance);
        }

        internal static readonly MiscAfterDb.DelayedCriticalCheck DelayedCriticalInstance = new MiscAfterDb.DelayedCriticalCheck();
    }

    /// <summary>
    /// Shows an error popup, titled with the error resource text, that reports no access rights to
    /// the database. It returns null, F#'s unit value.
    /// </summary>
    [Serializable]
    internal sealed class ImportDoneNotifier : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal ImportDoneNotifier()
        {
        }

        [DebuggerNonUserCode]
        public override Unit Invoke(Unit unitVar0)
        {
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.noAccessRightsToDatabase), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
            return null;
        }

        internal static readonly MiscAfterDb.ImportDoneNotifier Instance = new MiscAfterDb.ImportDoneNotifier();
    }

    /// <summary>
    /// Shows an error popup reporting a corrupted zip file, with the same title, kind and colour as
    /// the access-rights popup.
    /// </summary>
    [Serializable]
    internal sealed class ImportFailureNotifier : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal ImportFailureNotifier()
        {
        }

        [DebuggerNonUserCode]
        public override Unit Invoke(Unit unitVar0)
        {
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.zipFileCorrupted), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
            return null;
        }

        internal static readonly MiscAfterDb.ImportFailureNotifier Instance = new MiscAfterDb.ImportFailureNotifier();
    }

    [Serializable]
    internal sealed partial class CacheRebuildClosure<c> : FSharpFunc<c, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds only the rebuild function, whatever the argument type c.
        /// </summary>
        [DebuggerNonUserCode]
        internal CacheRebuildClosure(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
    }

    /// <summary>
    /// Final step after an XML import's task is removed: it logs completion and starts a report of
    /// the successful import.
    /// </summary>
    [Serializable]
    internal sealed class ImportXmlFinished : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ImportXmlFinished()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg44)
        {
            myLog.logPrint("import xml finished.", null, false);
            FSharpAsync<Unit> computation = MiscAfterDb.sendNonCrashReportFromWithinTabbles("import-xml-completed-ok");
            // The report is started on its own, not awaited, so the import does not wait for it.
            // It is wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled because no caller
            // observes its result. null selects the default cancellation token.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
            // Returns an empty async at once, so the chain completes as soon as the report has
            // been started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly MiscAfterDb.ImportXmlFinished Instance = new MiscAfterDb.ImportXmlFinished();
    }

    /// <summary>
    /// Bind step that RemoveTaskAndFinish uses to run the task removal before ImportXmlFinished.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindNext2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindNext2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Ends an XML import. It removes nextTask through the supplied function and, once that async
    /// completes, runs ImportXmlFinished. If the removal fails, the log line and report are
    /// skipped.
    /// </summary>
    [Serializable]
    internal sealed class RemoveTaskAndFinish : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        [DebuggerNonUserCode]
        internal RemoveTaskAndFinish(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        /// <summary>
        /// The same nextTask passed to the constructor is the one removed. Building the removal
        /// async here does not start it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg43)
        {
            FSharpAsync<Unit> computation = removeTaskFromWnd.Invoke(nextTask);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = MiscAfterDb.ImportXmlFinished.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindNext2(computation, binder));
        }
    }

    [Serializable]
    internal sealed partial class AsyncBindDeferred : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Computation to run first; its unit result goes to binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindDeferred(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
