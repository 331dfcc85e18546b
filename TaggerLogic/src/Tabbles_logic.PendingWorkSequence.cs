/*
 * Builds one F# async workflow that runs a fixed pipeline of pending work. First it applies every
 * queued pair of renamed files, then wakes the thread that updates the file panel, then takes the
 * pending rule-file entries under critSec and applies rules to each. After that it takes the
 * pending folder tasks under critSec and runs each one, then calls disp and hides the floating
 * progress window. Each stage is a small FSharpFunc class that holds its captured values in
 * fields, and AsyncPrimitives.Bind chains the stages. Later stages are wrapped in Delay, so each
 * queue is read only after the stage before it has finished.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal partial class HideProgressWindowAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Shared stateless instance, so the last step of every pipeline run reuses one object.
        /// </summary>
        internal static readonly HideProgressWindowAction Instance = new HideProgressWindowAction();

        /// <summary>
        /// Final step of the chain: hides the progress window if one exists, and returns an already
        /// completed async either way so the caller can bind on it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitValue)
        {
            TaggerLibCSharp.wndFloatingProgress win = Misc.wndCatProgress.win;
            // The window reference may be null when no progress window was created; F# generic
            // equality does the null test.
            if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<TaggerLibCSharp.wndFloatingProgress>(win, null))
            {
                Misc.wndCatProgress.win.Hide();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Activation function that runs a unit computation and then feeds its result to a binder in
    /// the same async context; DispatchThenHideProgress uses it to run disp and then the hide step.
    /// </summary>
    [Serializable]
    internal class BindStepActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindStepActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind starts the computation with the given activation context and calls the binder with
        /// its result, so cancellation and exceptions pass through to the binder's continuation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    [Serializable]
    internal class DispatchThenHideProgress : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Stateless, so one shared instance is passed to Delay on every run.
        /// </summary>
        internal static readonly DispatchThenHideProgress Instance = new DispatchThenHideProgress();

        [DebuggerNonUserCode]
        internal DispatchThenHideProgress()
        {
        }

        /// <summary>
        /// Runs only when the delayed computation that wraps it is started, so disp is called after
        /// every folder task has finished.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The hide step is bound after disp, so the progress window is hidden only if disp
            // completes normally.
            FSharpAsync<Unit> dispatchStep = disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> hideStep = HideProgressWindowAction.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new BindStepActivation(dispatchStep, hideStep));
        }
    }

    /// <summary>
    /// Ignores the unit result of the stage before it and returns a computation that was built in
    /// advance; this is how "run A, then B" is written with Bind.
    /// </summary>
    [Serializable]
    internal class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnSecondComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
    }

    /// <summary>
    /// Runs the folder-task loop and then hands control to the continuation that returns the
    /// delayed disp-and-hide stage.
    /// </summary>
    [Serializable]
    internal class SequenceAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SequenceAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }

    /// <summary>
    /// Binder that receives the folder tasks taken from the queue and builds the loop over them
    /// plus the final stage.
    /// </summary>
    [Serializable]
    internal class ProcessFolderTasks : FSharpFunc<FSharpList<Tabbles_decl.task>, FSharpAsync<Unit>>
    {
        public userData uid;
        [DebuggerNonUserCode]
        internal ProcessFolderTasks(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.task> folderTasksIAmAboutToProcess)
        {
            // For runs ProcessFolderTaskAsync on the tasks one after another; an empty list
            // completes at once, so disp and the hide step still run when there is nothing to do.
            FSharpAsync<Unit> taskLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tabbles_decl.task>(folderTasksIAmAboutToProcess, new ProcessFolderTaskAsync(this.uid));
            // Delay keeps disp from being called while this method builds the chain; it is called
            // only after the loop ends.
            FSharpAsync<Unit> afterLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(DispatchThenHideProgress.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ReturnSecondComputation(afterLoop);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsyncStep(taskLoop, continuation));
        }
    }

    [Serializable]
    internal class BindFolderTasksStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindFolderTasksStep(FSharpAsync<FSharpList<Tabbles_decl.task>> computation, FSharpFunc<FSharpList<Tabbles_decl.task>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Tabbles_decl.task>>(ctxt, this.computation, this.binder);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<Tabbles_decl.task>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<Tabbles_decl.task>, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Delayed stage that reads the folder-task queue only once the rule-file loop has ended, so it
    /// sees any tasks queued during that loop.
    /// </summary>
    [Serializable]
    internal class FetchAndProcessFolderTasks : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        [DebuggerNonUserCode]
        internal FetchAndProcessFolderTasks(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The take runs inside critSec, and its result list is the only input the folder loop
            // gets.
            FSharpAsync<FSharpList<Tabbles_decl.task>> fetchTasks = critSec<FSharpList<Tabbles_decl.task>>(TakePendingFolderTasks.TakeFolderTasksHandler);
            FSharpFunc<FSharpList<Tabbles_decl.task>, FSharpAsync<Unit>> processTasks = new ProcessFolderTasks(this.uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindFolderTasksStep(fetchTasks, processTasks));
        }
    }

    /// <summary>
    /// Same role as ReturnSecondComputation, one stage earlier: it returns the delayed folder-task
    /// stage after the rule-file loop.
    /// </summary>
    [Serializable]
    internal class ReturnSecondStepComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnSecondStepComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
    }

    /// <summary>
    /// Sequences the rule-file loop before the folder-task stage, with the same Bind pattern as
    /// SequenceAsyncStep.
    /// </summary>
    [Serializable]
    internal class SequenceAsyncStepTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SequenceAsyncStepTwo(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }

    /// <summary>
    /// Binder that gets the rule-file entries taken from the queue, applies rules to each, and then
    /// moves on to the folder tasks.
    /// </summary>
    [Serializable]
    internal class ProcessPendingFileEntries : FSharpFunc<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>, FSharpAsync<Unit>>
    {
        public userData uid;
        [DebuggerNonUserCode]
        internal ProcessPendingFileEntries(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<fileInDbFormat, bool, DateTime>> fileCreatiCheStoPerProcessare)
        {
            // Each tuple is passed whole to ApplyRulesToTupleAsync with the same uid, one at a
            // time in list order.
            FSharpAsync<Unit> fileLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tuple<fileInDbFormat, bool, DateTime>>(fileCreatiCheStoPerProcessare, new ApplyRulesToTupleAsync(this.uid));
            // Built with Delay so that FetchAndProcessFolderTasks.Invoke, and with it the folder
            // queue read, waits until every entry has been handled.
            FSharpAsync<Unit> afterLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FetchAndProcessFolderTasks(this.uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ReturnSecondStepComputation(afterLoop);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsyncStepTwo(fileLoop, continuation));
        }
    }

    /// <summary>
    /// Binds the critSec take of rule-file entries to ProcessPendingFileEntries, so the list
    /// becomes that stage's input.
    /// </summary>
    [Serializable]
    internal class BindPendingFileEntriesStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindPendingFileEntriesStep(FSharpAsync<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>> computation, FSharpFunc<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Tuple<fileInDbFormat, bool, DateTime>>>(ctxt, this.computation, this.binder);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Runs after all renames: wakes the panel updater, then starts the rule-file stage.
    /// </summary>
    [Serializable]
    internal class RefreshFilePanelAndProcess : FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>>
    {
        public userData uid;
        [DebuggerNonUserCode]
        internal RefreshFilePanelAndProcess(userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// The rename results are unit values, so only the fact that the renames finished matters
        /// here.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Unit> renameResults)
        {
            // The wake-up happens before the rule-file queue is read, so the panel updater is
            // signalled even when that queue is empty.
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            FSharpAsync<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>> fetchEntries = critSec<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>>(TakePendingRuleFiles.TakeRuleFilesHandler);
            FSharpFunc<FSharpList<Tuple<fileInDbFormat, bool, DateTime>>, FSharpAsync<Unit>> processEntries = new ProcessPendingFileEntries(this.uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindPendingFileEntriesStep(fetchEntries, processEntries));
        }
    }

    /// <summary>
    /// Binds the combined rename computation to RefreshFilePanelAndProcess, whose argument is the
    /// list of unit results.
    /// </summary>
    [Serializable]
    internal class BindUnitListStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindUnitListStep(FSharpAsync<FSharpList<Unit>> computation, FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Unit>>(ctxt, this.computation, this.binder);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<Unit>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Entry stage of the pipeline: it holds the renamed-file pairs captured for this run, and the
    /// uid that every later stage receives.
    /// </summary>
    [Serializable]
    internal class ProcessRenamedFiles : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        /// <summary>
        /// Each tuple pairs two fileInDbFormat values and is handed as a whole to
        /// MovePairAsync.MovePairHandler.
        /// </summary>
        public FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> renamedFilesIAmAboutToProcess;
        [DebuggerNonUserCode]
        internal ProcessRenamedFiles(userData uid, FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> renamedFilesIAmAboutToProcess)
        {
            this.uid = uid;
            this.renamedFilesIAmAboutToProcess = renamedFilesIAmAboutToProcess;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // ListModule.Map only builds one async per pair; none of the moves runs until
            // execTasks' computation is started.
            FSharpList<FSharpAsync<Unit>> renameTasks = ListModule.Map<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<Unit>>(MovePairAsync.MovePairHandler, this.renamedFilesIAmAboutToProcess);
            // Misc.execTasks turns the list of moves into one computation with a list result; the
            // next stage starts only after that computation completes.
            FSharpAsync<FSharpList<Unit>> runRenames = Misc.execTasks<Unit>(renameTasks);
            FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> afterRenames = new RefreshFilePanelAndProcess(this.uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitListStep(runRenames, afterRenames));
        }
    }

    /// <summary>
    /// Ignores the unit it is given and returns the computation captured at construction, for use
    /// as a Bind continuation.
    /// </summary>
    [Serializable]
    internal class ReturnThirdComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnThirdComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
    }

    [Serializable]
    internal partial class SequenceAsyncStepThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stores the first computation and the continuation that should follow it, in the same
        /// shape as SequenceAsyncStep and SequenceAsyncStepTwo.
        /// </summary>
        [DebuggerNonUserCode]
        internal SequenceAsyncStepThree(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Computation that runs first; part2 receives its unit result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }
}
