/*
 * Builds, as chains of F# async closures, the per-folder part of a task that creates a tag named
 * after each folder and then tags with it. For one folder path the chain runs in this order: a
 * cancellation check, creating a tag named after the folder's last path segment through the SQL
 * interop helper, bumping a counter, the async from Tabbles_decl.disp, a progress-bar update, and
 * then the tagging phase, which resets the bar and loops over the task's parent tags. Each step is
 * a closure class whose Invoke returns the next async, and the small Bind adapter classes join a
 * computation to its continuation through AsyncPrimitives.Bind. The counter is one FSharpRef
 * handed down through every step, so each step sees the increments made by earlier ones. A
 * separate pair of closures removes a task from the window and then completes with unit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb
{
    internal sealed partial class AsyncBindUnitPair : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Invoke passes computation1 and part2 to AsyncPrimitives.Bind, so part2 runs only after
        /// computation1 succeeds and receives its result; an exception or cancellation in
        /// computation1 skips part2.
        /// </summary>
        [DebuggerNonUserCode]
        internal AsyncBindUnitPair(Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    /// <summary>
    /// Tagging phase for one folder, run after the folder-name tag has been created; it captures
    /// the user data, the task, the folder path and the new tag name.
    /// </summary>
    [Serializable]
    internal sealed class TagFoldersAsync : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        /// <summary>
        /// Its udUid is the owner id given to the new physical tag.
        /// </summary>
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Not read here; passed on unchanged to the removal step.
        /// </summary>
        public Tabbles_decl.userData ud;

        public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;

        /// <summary>
        /// Only forwarded to the removal step that runs after the loop.
        /// </summary>
        public string folderPath;

        public string newTagName;

        [DebuggerNonUserCode]
        internal TagFoldersAsync(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, string folderPath, string newTagName)
        {
            this.uid = uid;
            this.ud = ud;
            this.task = task;
            this.folderPath = folderPath;
            this.newTagName = newTagName;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Puts the bar at 0.2, the end of the band that ProgressUpdateStep fills from 0.1, and
            // switches it to determinate mode with a 0 to 1 range.
            task.tctPb.Value = 0.2;
            task.tctPb.Maximum = 1.0;
            task.tctPb.Minimum = 0.0;
            task.tctPb.IsIndeterminate = false;
            // Fresh counter for this phase, shared by every TagCreatedHandler iteration and
            // separate from the folder counter iTag.
            FSharpRef<int> tagCounter = new FSharpRef<int>(0);
            // Total number of tag applications: for example, 3 parent tags and 5 folders give
            // 15.0. The product is computed in int and then widened to double.
            double countTags = task.tctParentTags.Length * task.tctFolders.Length;
            // The tag is identified by its name plus the owning user id, and is wrapped as a
            // tag-kind physical tabble for the handler and removal steps.
            Tabbles_decl.phTag newTag = new Tabbles_decl.phTag(newTagName, uid.udUid);
            Tabbles_decl.phTabble tctPhTabble = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(newTag));
            // Runs TagCreatedHandler once for each parent tag, in order. When the loop finishes,
            // it continues with RemoveTabbleFromParentAsync, which is wrapped in Delay so its body
            // is built only after the loop completes.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncBindUnitPair(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For(task.tctParentTags, new MiscAfterDb.TagCreatedHandler(uid, task, tagCounter, countTags, tctPhTabble)), new MiscAfterDb.ReturnNextAsync(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MiscAfterDb.RemoveTabbleFromParentAsync(uid, ud, task, folderPath, newTag, tctPhTabble)))));
        }
    }
    /// <summary>
    /// Continuation that ignores its unit argument and returns the same precomputed async every
    /// time; it chains a Delay-wrapped step after an empty async.
    /// </summary>
    [Serializable]
    internal sealed class ConstantUnitAsync : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantUnitAsync(Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
    /// <summary>
    /// The Bind adapter that joins the progress update to the delayed tagging phase.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep3 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindStep3(Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    /// <summary>
    /// Moves the bar through the 0.1 to 0.2 band in proportion to how many folders have had their
    /// tag creation attempted, then starts the tagging phase for the current folder.
    /// </summary>
    [Serializable]
    internal sealed class ProgressUpdateStep : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public Tabbles_decl.userData ud;

        public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;

        public FSharpRef<int> iTag;

        public double countTagsF;

        public string folderPath;

        public string newTagName;

        [DebuggerNonUserCode]
        internal ProgressUpdateStep(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, FSharpRef<int> iTag, double countTagsF, string folderPath, string newTagName)
        {
            this.uid = uid;
            this.ud = ud;
            this.task = task;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.folderPath = folderPath;
            this.newTagName = newTagName;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> progressUpdate;
            // Guards the division: when no tags are expected, the bar is left as it is. Both
            // branches yield an empty async, so the chain continues the same way.
            if (countTagsF > 0.0)
            {
                // Worked example: with countTagsF = 4 and iTag = 2, the step is 0.025 and the
                // progress is 0.15; at iTag = 4 the bar reaches 0.2.
                double step = (0.2 - 0.1) / countTagsF;
                // Read after TagCounterStep has incremented it, so the current folder already
                // counts as done.
                int done = iTag.contents;
                double progress = 0.1 + step * done;
                task.tctPb.Value = progress;
                progressUpdate = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                progressUpdate = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation = progressUpdate;
            // Delay postpones building TagFoldersAsync's body, and with it the reset of the bar to
            // 0.2, until the progress update has run.
            FSharpAsync<Unit> rest = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MiscAfterDb.TagFoldersAsync(uid, ud, task, folderPath, newTagName));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ConstantUnitAsync(rest);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncBindStep3(computation, part));
        }
    }
    /// <summary>
    /// The Bind adapter that runs the Tabbles_decl.disp async and then ProgressUpdateStep.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindNext : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindNext(Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Continuation after one folder-name tag creation. It increments the counter whatever the
    /// boolean result, then sequences the disp async before the progress update.
    /// </summary>
    [Serializable]
    internal sealed class TagCounterStep : FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public Tabbles_decl.userData ud;

        public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;

        public FSharpRef<int> iTag;

        public double countTagsF;

        public string folderPath;

        public string newTagName;

        [DebuggerNonUserCode]
        internal TagCounterStep(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, FSharpRef<int> iTag, double countTagsF, string folderPath, string newTagName)
        {
            this.uid = uid;
            this.ud = ud;
            this.task = task;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.folderPath = folderPath;
            this.newTagName = newTagName;
        }

        public override FSharpAsync<Unit> Invoke(bool tagCreated)
        {
            // FSharpRef is a shared mutable cell, so every later step holding the same reference
            // sees this increment.
            iTag.contents++;
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ProgressUpdateStep(uid, ud, task, iTag, countTagsF, folderPath, newTagName);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncBindNext(computation, part));
        }
    }
    /// <summary>
    /// Unlike the other adapters, its first computation yields a bool, which Bind hands to
    /// TagCounterStep.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindBoolResult : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindBoolResult(Microsoft.FSharp.Control.FSharpAsync<bool> computation, FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Creates the tag named after the folder and forwards everything the later steps need,
    /// including the derived name.
    /// </summary>
    [Serializable]
    internal sealed class CreateFolderNameTagStep : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public Tabbles_decl.userData ud;

        public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;

        public FSharpRef<int> iTag;

        public double countTagsF;

        public string folderPath;

        [DebuggerNonUserCode]
        internal CreateFolderNameTagStep(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, FSharpRef<int> iTag, double countTagsF, string folderPath)
        {
            this.uid = uid;
            this.ud = ud;
            this.task = task;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.folderPath = folderPath;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The tag name is the last segment of the path; for example, C:\Docs\Invoices gives
            // Invoices.
            string fileName = Path.GetFileName(folderPath);
            // The creation runs through sqlServerInterop.ccr_toDel, which yields an async of the
            // bool produced by CreateTagForEntities.
            FSharpAsync<bool> computation = sqlServerInterop.ccr_toDel<bool>(new CreateTagForEntities(uid, task, fileName));
            // fileName is passed on as newTagName, so the later tagging phase applies the tag just
            // created under the same name.
            FSharpFunc<bool, FSharpAsync<Unit>> part = new TagCounterStep(uid, ud, task, iTag, countTagsF, folderPath, fileName);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncBindBoolResult(computation, part));
        }
    }
    /// <summary>
    /// The Bind adapter that runs the cancellation check before the tag creation step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindAfterCheck : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindAfterCheck(Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Start of the per-folder chain for one folder path. uid, ud, task, iTag and countTagsF are
    /// carried unchanged into each later step.
    /// </summary>
    [Serializable]
    internal sealed class FolderPathHandler : FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public Tabbles_decl.userData ud;

        public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;

        public FSharpRef<int> iTag;

        public double countTagsF;

        [DebuggerNonUserCode]
        internal FolderPathHandler(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, FSharpRef<int> iTag, double countTagsF)
        {
            this.uid = uid;
            this.ud = ud;
            this.task = task;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(string folderPath)
        {
            // Runs first, so a canceled task stops before any tag is created for this folder. The
            // check is itself an async, so it takes effect when the chain runs, not when it is
            // built.
            FSharpAsync<Unit> computation = stopIfCurrentTaskCanceled(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new CreateFolderNameTagStep(uid, ud, task, iTag, countTagsF, folderPath);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncBindAfterCheck(computation, part));
        }
    }
    /// <summary>
    /// Async body that immediately reports success with unit; F# represents unit as null at
    /// runtime, hence the null argument.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitAsync2 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// A single shared instance is enough because the class holds no state.
        /// </summary>
        internal static readonly CompletedUnitAsync2 Instance = new CompletedUnitAsync2();

        [DebuggerNonUserCode]
        internal CompletedUnitAsync2()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }
    }
    /// <summary>
    /// Continuation that ignores its input and returns an async that completes at once with unit;
    /// it ends the removal chain.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitFactory : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        internal static readonly CompletedUnitFactory Instance = new CompletedUnitFactory();

        [DebuggerNonUserCode]
        internal CompletedUnitFactory()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(CompletedUnitAsync2.Instance);
        }
    }
    /// <summary>
    /// The Bind adapter that joins the window removal to the final completion.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindRemoval : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindRemoval(Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Removes one task from the window, then finishes with unit.
    /// </summary>
    [Serializable]
    internal sealed class RemoveTaskStep : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public Tabbles_decl.task nextTask;

        public FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Unit>> removeTaskFromWnd;

        [DebuggerNonUserCode]
        internal RemoveTaskStep(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Unit>> removeTaskFromWnd)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Calling Invoke builds the removal async for nextTask. Binding it to
            // CompletedUnitFactory makes this step finish with unit only after the removal
            // completes.
            FSharpAsync<Unit> computation = removeTaskFromWnd.Invoke(nextTask);
            FSharpFunc<Unit, FSharpAsync<Unit>> next = CompletedUnitFactory.Instance;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncBindRemoval(computation, next));
        }
    }
    /// <summary>
    /// Another Bind adapter of the same shape, joining a computation to the continuation that
    /// follows it.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindAfterRemoval : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindAfterRemoval(Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    [Serializable]
    internal sealed partial class RebuildCacheThenContinue : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        /// <summary>
        /// A closure from unit to async, stored so that the async it builds is created only when
        /// the closure is invoked.
        /// </summary>
        public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        /// <summary>
        /// The task handed to removeTaskFromWnd, in the same role as in RemoveTaskStep.
        /// </summary>
        public Tabbles_decl.task nextTask;

        /// <summary>
        /// Returns the async that removes a task from the window; it is stored here, not called,
        /// when the object is built.
        /// </summary>
        public FSharpFunc<Tabbles_decl.task, Microsoft.FSharp.Control.FSharpAsync<Unit>> removeTaskFromWnd;
    }
}
