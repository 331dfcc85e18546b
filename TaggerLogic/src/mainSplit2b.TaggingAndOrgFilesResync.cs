/*
 * Builds two chains of F# async steps, where each small class is one step and each Bind-style
 * class runs one computation and then passes its result to the next step. The first chain starts
 * at AnimateTabblesAsync, which runs one animation per entry of fp.ats, then steps through the
 * children of fp.sp_atb and ends with the search-panel fade. AnimateAddressBarAndRebuildBody runs
 * Tabbles_decl.disp and then hands over to TaggingContext. The second chain starts at
 * ResyncXmlDbBody, which loads every file in the organization from the database and stops with an
 * error box when the result code is 1. Otherwise it runs Tabbles_decl.disp, adds a progress item
 * to the task window and appends a resync task to the shared Misc.gFolderCategorizationTasks list
 * under Tabbles_decl.critSec.
 */
using System;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2b
{
    /// <summary>
    /// When activated with ctxt, Bind runs computation1 and continues with part2 on the same
    /// continuation context. If computation1 raises or is cancelled, part2 never runs.
    /// </summary>
    internal sealed class AsyncFirstStepBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncFirstStepBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Runs after every tabble animation has finished and ignores the list of unit results it
    /// receives. The duration is the one AnimateTabblesAsync used, so any animation started per
    /// child lasts as long.
    /// </summary>
    internal sealed class HighlightPanelsAsync : FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public Tabbles_decl.userData uid;
        public Duration durata_animaz;

        internal HighlightPanelsAsync(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid, Duration durata_animaz)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
            this.durata_animaz = durata_animaz;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Unit> results)
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // The range is inclusive, so Count = 3 yields 0, 1 and 2. When Count is 0 it yields
            // 0..-1, which is empty, and the loop is skipped.
            var indices = Operators.OperatorIntrinsics.RangeInt32(0, 1, fp.sp_atb.Children.Count - 1);
            // Builds the loop without starting it. Each index goes to PanelChildAt one after
            // another, because an async For loop waits for each step to finish before starting the
            // next.
            FSharpAsync<Unit> eachChild = builder.For<int>(indices, new PanelChildAt(fp, uid, durata_animaz));
            // Delay keeps SearchPanelFadeStep from running while the chain is built; it runs only
            // once the loop below has completed.
            FSharpAsync<Unit> fadeSearch = builder.Delay<Unit>(new SearchPanelFadeStep(fp, ctToHighlight, uid));
            var thenFade = new ForwardComputation(fadeSearch);
            // The child loop runs first, then the fade. Reversing the order would start the fade
            // while the children are still being processed.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncFirstStepBind(eachChild, thenFade));
        }
    }

    /// <summary>
    /// Same bind as AsyncFirstStepBind, except the first computation yields a list of unit results
    /// that is passed to binder.
    /// </summary>
    internal sealed class AsyncListBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Unit>> computation;
        public FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder;

        internal AsyncListBind(FSharpAsync<FSharpList<Unit>> computation, FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Unit>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// First step of the animation chain, taking the tabbles from fp.ats at the moment Invoke is
    /// called.
    /// </summary>
    internal sealed class AnimateTabblesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public Tabbles_decl.userData uid;

        internal AnimateTabblesAsync(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // 0.65 seconds, shared by the tabble animations and, through HighlightPanelsAsync, by
            // the per-child step.
            var duration = new Duration(TimeSpan.FromSeconds(0.65));
            var animate = new TabbleAnimationFactory(fp, uid, duration);
            // MapIndexed passes each tabble with its position in fp.ats, so the third tabble is
            // given index 2. The result holds one unstarted async per tabble.
            var animations = ListModule.MapIndexed<Tabbles_decl.activeTabbleAndData, FSharpAsync<Unit>>(animate, fp.ats);
            FSharpAsync<FSharpList<Unit>> allAnimations = Misc.execTasks<Unit>(animations);
            var afterAnimations = new HighlightPanelsAsync(fp, ctToHighlight, uid, duration);
            // HighlightPanelsAsync receives the combined result of Misc.execTasks only after that
            // computation completes.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncListBind(allAnimations, afterAnimations));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored computation unchanged, so the same async
    /// object is given back on every call.
    /// </summary>
    internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    internal sealed class AsyncUnitSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncUnitSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class TaggingContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Fields hold the panel, the optional item to highlight and the user for the step that
        /// runs after Tabbles_decl.disp in AnimateAddressBarAndRebuildBody.
        /// </summary>
        public wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public Tabbles_decl.userData uid;

        internal TaggingContext(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
        }
    }

    internal sealed class AsyncUnitChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncUnitChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class AnimateAddressBarAndRebuildBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public Tabbles_decl.userData uid;

        internal AnimateAddressBarAndRebuildBody(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
        }

        /// <summary>
        /// Only builds the chain: nothing runs until the returned async is started. The
        /// Tabbles_decl.disp computation finishes before TaggingContext is invoked with the same
        /// three values.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> toUiThread = Tabbles_decl.disp();
            var next = new TaggingContext(fp, ctToHighlight, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncUnitChain(toUiThread, next));
        }
    }

    /// <summary>
    /// Runs inside Tabbles_decl.critSec (see AddTaskListItemAsync), so the read and replace of the
    /// shared list happen within that section.
    /// </summary>
    internal sealed class EnqueueCategorizationTask : FSharpFunc<Unit, Unit>
    {
        public Tabbles_decl.task newTask;

        internal EnqueueCategorizationTask(Tabbles_decl.task newTask)
        {
            this.newTask = newTask;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            var single = FSharpList<Tabbles_decl.task>.Cons(newTask, FSharpList<Tabbles_decl.task>.Empty);
            // op_Append copies the old list and puts the new task last, so tasks keep the order in
            // which they were enqueued. The global is replaced, not changed in place.
            Misc.gFolderCategorizationTasks = Operators.op_Append(Misc.gFolderCategorizationTasks, single);
            // Signalled only after the list has been replaced, so whatever waits on
            // gAwakeThreadCategorizationTasks finds the new task when it wakes.
            Misc.gAwakeThreadCategorizationTasks.Set();
            // Null is how the F# unit value appears in C#.
            return null;
        }
    }

    internal sealed partial class FilesInOrgHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The files to resync, kept for the step that runs after the task has been enqueued.
        /// </summary>
        public FSharpList<Tabbles_decl.fileAndTags> filesInOrg;

        internal FilesInOrgHolder(FSharpList<Tabbles_decl.fileAndTags> filesInOrg)
        {
            this.filesInOrg = filesInOrg;
        }
    }

    internal sealed class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs after Tabbles_decl.disp in HandleOrgFilesResult; it creates a control and adds it to
    /// the task window's list box.
    /// </summary>
    internal sealed class AddTaskListItemAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.fileAndTags> filesInOrg;

        internal AddTaskListItemAsync(FSharpList<Tabbles_decl.fileAndTags> filesInOrg)
        {
            this.filesInOrg = filesInOrg;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var item = new ucTaskListItem();
            // The task is given the item's own progress bar, so progress from the resync appears
            // on this list entry.
            var resync = Tabbles_decl.task.NewTaResyncXmlCacheOfDb(new Tabbles_decl.taskResyncXmlCacheOfDb(filesInOrg, item.progress));
            item.Task = resync;
            item.Text = Misc.stringOfTask(resync);
            // The bar starts indeterminate because no progress value has been set yet.
            item.progress.IsIndeterminate = true;
            Misc.gWndTasks.lb.Items.Add(item);

            // The task is shown in the list before it is enqueued, so the entry already exists
            // when the task becomes visible in Misc.gFolderCategorizationTasks.
            FSharpAsync<Unit> enqueue = Tabbles_decl.critSec<Unit>(new EnqueueCategorizationTask(resync));
            var next = new FilesInOrgHolder(filesInOrg);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnit(enqueue, next));
        }
    }

    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives a status code and the file list from the database query; only code 1 is treated as
    /// an error.
    /// </summary>
    internal sealed class HandleOrgFilesResult : FSharpFunc<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>, FSharpAsync<Unit>>
    {
        public Window wndParent;

        internal HandleOrgFilesResult(Window wndParent)
        {
            this.wndParent = wndParent;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<int, FSharpList<Tabbles_decl.fileAndTags>> result)
        {
            var filesInOrg = result.Item2;
            // For code 1 the supervisor error is shown with wndParent as owner. Zero then finishes
            // the chain without creating a list item or enqueueing a task. Any other code, 0 or 2
            // for example, continues with the resync.
            if (result.Item1 == 1)
            {
                MessageBoxUtils.showWithOwner(wndParent, Tabbles_decl.sd(Resource1.youAreNotSupervisor2), Tabbles_decl.sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // AddTaskListItemAsync, which creates and adds UI controls, runs only after the
            // Tabbles_decl.disp computation has completed.
            FSharpAsync<Unit> toUiThread = Tabbles_decl.disp();
            var next = new AddTaskListItemAsync(filesInOrg);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(toUiThread, next));
        }
    }

    /// <summary>
    /// Bind over the query's (code, files) tuple; the tuple reaches binder only when the query
    /// completes.
    /// </summary>
    internal sealed class AsyncBindOrgFiles : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>> computation;
        public FSharpFunc<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>, FSharpAsync<Unit>> binder;

        internal AsyncBindOrgFiles(FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>> computation, FSharpFunc<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step of the resync chain; wndParent is passed down so that any error box is owned by
    /// it.
    /// </summary>
    internal sealed class ResyncXmlDbBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Window wndParent;

        internal ResyncXmlDbBody(Window wndParent)
        {
            this.wndParent = wndParent;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The value returned by getUid is discarded, so the call is kept only for what the
            // call itself does.
            Misc.getUid();
            // dbGetAllFilesInOrg returns an async that has not been started. The query runs only
            // when the computation built below is started.
            var orgFiles = dbFunctionsWithTransactions.dbGetAllFilesInOrg();
            var handle = new HandleOrgFilesResult(wndParent);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindOrgFiles(orgFiles, handle));
        }
    }
}
