/*
 * Moves the database records of a folder's files to a new root folder as a chain of F# async
 * steps, and drives a progress bar as it goes. MoveAllTasksStep awaits Tabbles_decl.disp() and
 * then runs ProgressMoveLoop, which shows the progress window, sizes the bar to tmcSrcFiles and
 * loops over those files with CriticalMoveFile. For each file, a cancel check run through
 * Tabbles_decl.critSec decides the next step: AbortCheckedMove either throws
 * UserAbortedGenericTask or goes on to MoveFileSequence and MoveFileStep, which rewrite the path
 * and call dbMoveSingleCtWithTags. Each run creates one FSharpRef<int> counter, and every per-file
 * step shares it. removeTaskFromWnd runs on nextTask only after the loop ends without an
 * exception, and the remaining classes are small bind and return functions that put these steps in
 * order.
 */
using System;
using System.Diagnostics;

public static partial class MiscAfterDb
{
    internal sealed partial class MoveFileStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Moves one file. The bar shows the counter as it stood when this step began, so with 5
        /// files and a counter of 2 the bar sits at 2 of 5 during this file's move. The rebuilt
        /// record keeps the machine name, organization and directory flag, and only its path
        /// differs.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg179)
        {
            // Set before the database call starts, so the bar is updated even if the move then
            // fails.
            MoveTask.tmcPb.Value = curIndex.contents;
            // String.Replace is case-sensitive and substitutes every occurrence of the old root,
            // not only a leading one. For example, a fiPath of C:\a\b\f.txt with tmcRootFolderOld
            // C:\a and tmcRootFolderNew D:\x gives D:\x\b\f.txt. A path that does not contain the
            // old root comes back unchanged.
            Tabbles_decl.fileInDbFormat newEntry = new Tabbles_decl.fileInDbFormat(FileEntry.fiPath.Replace(MoveTask.tmcRootFolderOld, MoveTask.tmcRootFolderNew), FileEntry.fiMachineName, FileEntry.fiOrganization, FileEntry.fiIsDir);
            // Logged before the move runs, so the log records the attempt even when the database
            // call later throws.
            myLog.logPrint(string.Concat("moving file in db: ", FileEntry.fiPath, " ---> ", newEntry.fiPath), null, false);
            // Creates the database move as an async value without running it; it starts only when
            // the bind built below is run. It passes MorMoved and DoNotWakeUpThreads, with the old
            // record first and the rebuilt one second.
            Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation = MiscAfterDb.dbMoveSingleCtWithTags(dbFunctionsWithTransactions.movedOrRenamed.MorMoved, MiscAfterDb.wakeUpThreads.DoNotWakeUpThreads, FileEntry, newEntry, false);
            // The continuation receives the move result and the same counter reference, so any
            // change it makes to curIndex is seen by the next file's MoveFileStep.
            Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new MiscAfterDb.IncrementIndexAfterMove(curIndex);
            // Nothing reaches the database here; the returned async does the work when the loop
            // awaits it.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new MiscAfterDb.MoveFileBindAsync(computation, binder));
        }
    }

    /// <summary>
    /// Async body that runs computation and feeds its unit result to binder. MoveFileSequence uses
    /// it to await Tabbles_decl.disp() before MoveFileStep.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnit5 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnit5(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            // If computation throws or is cancelled, Bind passes that to ctxt and binder is never
            // invoked.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed per-file body that holds the task, the shared counter and one file. AbortCheckedMove
    /// wraps it in Delay, so it is built only after the cancel check has passed.
    /// </summary>
    [Serializable]
    internal sealed class MoveFileSequence : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.taskMoveFolderAndChildren2 MoveTask;

        /// <summary>
        /// FSharpRef is a class, so this field and every other holder in the same run point at one
        /// cell.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpRef<int> curIndex;

        public Tabbles_decl.fileInDbFormat FileEntry;

        [DebuggerNonUserCode]
        internal MoveFileSequence(Tabbles_decl.taskMoveFolderAndChildren2 moveTask, Microsoft.FSharp.Core.FSharpRef<int> curIndex, Tabbles_decl.fileInDbFormat fileEntry)
        {
            this.MoveTask = moveTask;
            this.curIndex = curIndex;
            this.FileEntry = fileEntry;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Tabbles_decl.disp() is awaited first, so the progress update and database move in
            // MoveFileStep start only after that async completes.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncBindUnit5(Tabbles_decl.disp()
            , new MoveFileStep(MoveTask, curIndex, FileEntry)));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns a stored async. This turns a bind into
    /// plain sequencing: first the earlier computation, then computation2.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation12 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation12(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // Returns the same async object on every call, not a new one.
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then, on success, the async that part2 returns. AbortCheckedMove uses
    /// it with an empty first step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncChainStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncChainStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation of the cancel check for one file: it stops the run or lets that file's move
    /// proceed.
    /// </summary>
    [Serializable]
    internal sealed class AbortCheckedMove : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.taskMoveFolderAndChildren2 MoveTask;

        public Microsoft.FSharp.Core.FSharpRef<int> curIndex;

        public Tabbles_decl.fileInDbFormat FileEntry;

        [DebuggerNonUserCode]
        internal AbortCheckedMove(Tabbles_decl.taskMoveFolderAndChildren2 moveTask, Microsoft.FSharp.Core.FSharpRef<int> curIndex, Tabbles_decl.fileInDbFormat fileEntry)
        {
            this.MoveTask = moveTask;
            this.curIndex = curIndex;
            this.FileEntry = fileEntry;
        }

        /// <summary>
        /// mustAbort is the bool produced by the critSec check in CriticalMoveFile.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(bool mustAbort)
        {
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> item;
            // The exception escapes the For loop in ProgressMoveLoop, so the remaining files are
            // not processed and the removeTaskFromWnd step is not reached.
            if (mustAbort)
            {
                throw new UserAbortedGenericTask();
            }
            // Zero is an async that does nothing and returns unit. It stands for the empty branch
            // of the if, so the two parts can be chained.
            item = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.@Zero();

            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = item;
            // Delay postpones creating MoveFileSequence and its steps until the chain runs it,
            // after Zero has completed.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new MoveFileSequence(MoveTask, curIndex, FileEntry));
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part = new ReturnComputation12(computation2);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncChainStep(computation, part));
        }
    }

    /// <summary>
    /// Same shape as the unit binds, but the first computation yields a bool that is passed to
    /// binder. Here that bool is the cancel flag going to AbortCheckedMove.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBoolBind : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<bool> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBoolBind(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Loop body that the For in ProgressMoveLoop applies to each source file in array order. Every
    /// call gets the same task and counter, and a new AbortCheckedMove is made for each file.
    /// </summary>
    [Serializable]
    internal sealed class CriticalMoveFile : Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.fileInDbFormat, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.taskMoveFolderAndChildren2 MoveTask;

        public Microsoft.FSharp.Core.FSharpRef<int> curIndex;

        [DebuggerNonUserCode]
        internal CriticalMoveFile(Tabbles_decl.taskMoveFolderAndChildren2 moveTask, Microsoft.FSharp.Core.FSharpRef<int> curIndex)
        {
            this.MoveTask = moveTask;
            this.curIndex = curIndex;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Tabbles_decl.fileInDbFormat fileEntry)
        {
            // The check is repeated before every file, so its result can stop the loop between
            // files but never in the middle of one file's move.
            Microsoft.FSharp.Control.FSharpAsync<bool> computation = Tabbles_decl.critSec<bool>(MiscAfterDb.CancelRequestedCheck2.Instance);
            Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new AbortCheckedMove(MoveTask, curIndex, fileEntry);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncBoolBind(computation, binder));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit. F# represents the unit value as null, which is
    /// why null is passed.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturn : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// One shared instance is enough because the class holds no state.
        /// </summary>
        internal static readonly SuccessReturn Instance = new SuccessReturn();

        [DebuggerNonUserCode]
        internal SuccessReturn()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation equal to return (). It ignores its input and yields an async that succeeds with
    /// unit, and RemoveTaskStep2 ends with it.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncReturn : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        internal static readonly UnitAsyncReturn Instance = new UnitAsyncReturn();

        [DebuggerNonUserCode]
        internal UnitAsyncReturn()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg181)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(SuccessReturn.Instance);
        }
    }

    /// <summary>
    /// Runs computation and then binder on its unit result. RemoveTaskStep2 uses it to await the
    /// removal before finishing.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitBind : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncUnitBind(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Final step after the file loop: it calls removeTaskFromWnd with nextTask and then completes
    /// with unit.
    /// </summary>
    [Serializable]
    internal sealed class RemoveTaskStep2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.task nextTask;

        public Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> removeTaskFromWnd;

        [DebuggerNonUserCode]
        internal RemoveTaskStep2(Tabbles_decl.task nextTask, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> removeTaskFromWnd)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // removeTaskFromWnd.Invoke is called only when this delayed step runs, which is after
            // every file's async has completed. The async it returns is then awaited before the
            // whole task completes.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncUnitBind(removeTaskFromWnd.Invoke(this.nextTask), UnitAsyncReturn.Instance));
        }
    }

    /// <summary>
    /// Works the same way as ReturnComputation12. It places the delayed RemoveTaskStep2 after the
    /// file loop.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTaskComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnTaskComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs the file loop as computation1 and then the removal step from part2. An exception from
    /// the loop, such as UserAbortedGenericTask, skips part2.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceStep2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceStep2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation that runs after disp() in MoveAllTasksStep. It prepares the progress bar and
    /// builds the loop-then-remove chain.
    /// </summary>
    [Serializable]
    internal sealed class ProgressMoveLoop : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.task nextTask;

        public Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> removeTaskFromWnd;

        public Tabbles_decl.taskMoveFolderAndChildren2 MoveTask;

        [DebuggerNonUserCode]
        internal ProgressMoveLoop(Tabbles_decl.task nextTask, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> removeTaskFromWnd, Tabbles_decl.taskMoveFolderAndChildren2 moveTask)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.MoveTask = moveTask;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg176)
        {
            // Runs synchronously when this continuation is invoked, so the window is shown before
            // any file is handled.
            Misc.wndCatProgress.posizionaEMostra();
            // Maximum equals the file count, so with 4 files the bar spans 0 to 4 and Value, taken
            // from the counter, is measured in files. With no files Maximum is 0 and the loop body
            // never runs, but the removal step still runs.
            MoveTask.tmcPb.Maximum = MoveTask.tmcSrcFiles.Length;
            MoveTask.tmcPb.Minimum = 0.0;
            // Determinate mode is needed for the Value set in MoveFileStep to show as progress.
            MoveTask.tmcPb.IsIndeterminate = false;
            // One counter per run, starting at 0. Every CriticalMoveFile step captures it, so its
            // value carries over from file to file.
            Microsoft.FSharp.Core.FSharpRef<int> curIndex = new Microsoft.FSharp.Core.FSharpRef<int>(0);
            // The async For walks tmcSrcFiles in order and awaits each file's async before
            // starting the next, so moves happen one at a time.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.@For<Tabbles_decl.fileInDbFormat>((System.Collections.Generic.IEnumerable<Tabbles_decl.fileInDbFormat>)MoveTask.tmcSrcFiles, new CriticalMoveFile(MoveTask, curIndex));
            // Wrapped in Delay, so removeTaskFromWnd is not called while the chain is being built,
            // only when the loop has finished.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new RemoveTaskStep2(this.nextTask, this.removeTaskFromWnd));
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new ReturnTaskComputation(computation2);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncSequenceStep2(computation1, part2));
        }
    }

    /// <summary>
    /// Runs computation and then binder. MoveAllTasksStep uses it to await disp() before
    /// ProgressMoveLoop.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitChain : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncUnitChain(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Outermost step of the move. It holds the task whose window entry is removed at the end, the
    /// function that removes it, and the move description with its files and roots.
    /// </summary>
    [Serializable]
    internal sealed class MoveAllTasksStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.task nextTask;

        public Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> removeTaskFromWnd;

        public Tabbles_decl.taskMoveFolderAndChildren2 MoveTask;

        [DebuggerNonUserCode]
        internal MoveAllTasksStep(Tabbles_decl.task nextTask, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> removeTaskFromWnd, Tabbles_decl.taskMoveFolderAndChildren2 moveTask)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.MoveTask = moveTask;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Every UI change and database move happens only in the continuation, after this async
            // completes.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.disp();
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new ProgressMoveLoop(this.nextTask, this.removeTaskFromWnd, this.MoveTask);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncUnitChain(computation, binder));
        }
    }
}
