/*
 * Builds the asynchronous workflow that removes a list of tags from a folder, as a chain of F#
 * function objects that each run one step of an FSharpAsync. DelayedUntagFolder is the entry
 * point: it defers DispatchUntagPreference, which picks one of two paths by the user's preference.
 * One path untags the folder as a single entry in the database and turns the single-file result
 * into an untagFolderResult. The other waits on disp(), puts a progress item in the task window,
 * and appends a recursive tag-or-untag task to the shared queue that a worker is woken to process.
 * The remaining classes turn curried F# callbacks into WPF RoutedEventHandler delegates and attach
 * them to, or detach them from, a button's Click event.
 */
using System;
using System.Windows.Controls;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using fileInDbFormat = Tabbles_decl.fileInDbFormat;
using ctInDbFormat = Tabbles_decl.ctInDbFormat;
using phTag = Tabbles_decl.phTag;
using Dd123 = System.Collections.Generic.IDictionary<string, byte[]>;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;

public static partial class MiscAfterDb2
{
    internal sealed partial class UntagResultHandler : Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>>
    {
        /// <summary>
        /// Maps the single-file untag outcome to a folder result: permission failures return at
        /// once, and success first runs the after-untag refresh and then hands over to
        /// AfterUntagContinuation.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> Invoke(dbFunctionsWithTransactions.untagResultSingleFile res)
        {
            // A refusal for one specific tag is rebuilt with the same tag name and wrapped in
            // UfNonRec, so the caller still learns which tag blocked the untag.
            if (res.IsUrNoPermission)
            {
                dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission v = (dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission)res;
                string tagForWhichYouDontHavePermission = v._tagForWhichYouDontHavePermission;
                dbFunctionsWithTransactions.untagFolderResult z = dbFunctionsWithTransactions.untagFolderResult.NewUfNonRec(dbFunctionsWithTransactions.untagResultSingleFile.NewUrNoPermission(tagForWhichYouDontHavePermission));
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new ReturnUntagFolderResult(z));
            }
            // A general refusal has no payload, so the shared UrNoPermissionToUntagInGeneral case
            // is wrapped directly.
            if (res.IsUrNoPermissionToUntagInGeneral)
            {
                dbFunctionsWithTransactions.untagFolderResult z = dbFunctionsWithTransactions.untagFolderResult.NewUfNonRec(dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermissionToUntagInGeneral);
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new ReturnUntagFolderResult(z));
            }
            // Any case other than the two permission cases is cast to UrOk; if
            // untagResultSingleFile gained another case, this cast would throw
            // InvalidCastException.
            dbFunctionsWithTransactions.untagResultSingleFile.UrOk b = (dbFunctionsWithTransactions.untagResultSingleFile.UrOk)res;
            Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> _ctsWhichLostTags = b.Item;
            // The refresh runs with DoNotUpdateAks and this class's akStrL tag list; it is only
            // built here and starts when the bind below runs it.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> ca1 = MiscAfterDb.afterUntagTaggables(Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, akStrL);
            // The continuation gets the list of entries that lost tags, and it produces the final
            // folder result once the refresh completes.
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> ca2 = new AfterUntagContinuation(_ctsWhichLostTags);
            // Bind runs the refresh to completion before calling the continuation, so the
            // continuation never sees a half-finished refresh.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new BindUnitThenUntag(ca1, ca2));
        }
    }

    /// <summary>
    /// Runs an async that yields a single-file untag result and feeds that result to the binder;
    /// the async the binder returns decides the folder result.
    /// </summary>
    [Serializable()]
    internal sealed class BindUntagResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// DebuggerBrowsable Never hides these fields in debugger variable views; it has no effect
        /// at run time.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal BindUntagResult(Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation, Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult> ctxt)
        {
            // AsyncPrimitives.Bind starts computation under ctxt and then calls binder with its
            // value; cancellation and exceptions go through ctxt rather than reaching binder.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<dbFunctionsWithTransactions.untagFolderResult, dbFunctionsWithTransactions.untagResultSingleFile>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Appends one task to the global folder-categorization queue and wakes the thread that waits
    /// on it; CreateFolderTagTask runs it through critSec.
    /// </summary>
    [Serializable()]
    internal sealed class EnqueueCategorizationTask : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public Tabbles_decl.task newTask;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal EnqueueCategorizationTask(Tabbles_decl.task newTask)
        {
            this.newTask = newTask;
        }

        /// <summary>
        /// Returns null because null is how the F# unit value is represented.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // The shared list is read and then replaced with a new one that has newTask at the
            // end, so tasks stay in the order they were queued; Append copies the existing list,
            // so each enqueue costs time in proportion to the queue length.
            Misc.gFolderCategorizationTasks = ListModule.Append(Misc.gFolderCategorizationTasks, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.task>.Cons(newTask, FSharpList<Tabbles_decl.task>.Empty));
            // The event is set only after the new list is stored, so a thread woken by it finds
            // the task already in the queue.
            Misc.gAwakeThreadCategorizationTasks.Set();
            return null;
        }
    }

    /// <summary>
    /// Completes an async with the folder result stored at construction; no other work is done.
    /// </summary>
    [Serializable()]
    internal sealed class ReturnUntagFolderResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.untagFolderResult value;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ReturnUntagFolderResult(dbFunctionsWithTransactions.untagFolderResult value)
        {
            this.value = value;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Stateless last step of the recursive path: after the task is queued it reports
    /// UfRecTaggingStarted, meaning the work was handed off and is not yet finished.
    /// </summary>
    [Serializable()]
    internal sealed class TaggingStartedResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>>
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        internal TaggingStartedResult()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> Invoke(Microsoft.FSharp.Core.Unit _arg4)
        {
            dbFunctionsWithTransactions.untagFolderResult value = dbFunctionsWithTransactions.untagFolderResult.UfRecTaggingStarted;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new ReturnUntagFolderResult(value));
        }
        /// <summary>
        /// One shared instance is enough because the class has no fields.
        /// </summary>
        internal static readonly TaggingStartedResult TaggingStartedInstance = new TaggingStartedResult();
    }

    /// <summary>
    /// Runs a unit async and then the binder; the caller's result type comes only from the binder,
    /// here TaggingStartedResult or AfterUntagContinuation.
    /// </summary>
    [Serializable()]
    internal sealed class BindUnitThenUntag : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal BindUnitThenUntag(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<dbFunctionsWithTransactions.untagFolderResult, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Creates the recursive task for the folder and its task-window item, queues the task, and
    /// then reports that tagging started.
    /// </summary>
    [Serializable()]
    internal sealed class CreateFolderTagTask : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>>
    {
        public Tabbles_decl.fileInDbFormat folder;
        public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal CreateFolderTagTask(Tabbles_decl.fileInDbFormat folder, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL)
        {
            this.folder = folder;
            this.akStrL = akStrL;
        }

        /// <summary>
        /// Runs only after disp() completes, because DispatchUntagPreference binds this object
        /// after that async.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> Invoke(Microsoft.FSharp.Core.Unit _arg3)
        {
            // WPF controls may be used only on the thread that owns them, so this item and the
            // task list it is added to are used here, after disp().
            TaggerLibCSharp.ucTaskListItem item2 = (new TaggerLibCSharp.ucTaskListItem());
            // The task gets the tag list, the folder, the current time and the item's own progress
            // bar, so the item and the task share one progress control.
            Tabbles_decl.task taskStart = Tabbles_decl.task.NewTaTagOrUntagThisFolderWithTheseLabelsRecursively(new Tabbles_decl.taskTagFolder(akStrL, folder, DateTime.Now, item2.progress, false, "", "", false));
            item2.Task = taskStart;
            item2.Text = Misc.stringOfTask(taskStart);
            // The bar is indeterminate because no amount of work is known when the task is
            // created.
            item2.progress.IsIndeterminate = true;
            // The item is added to the task window before the task is queued, so it is visible
            // before any worker can pick the task up.
            Misc.gWndTasks.lb.Items.Add(item2);
            // The enqueue is only wrapped into an async here; it runs when the bind below starts
            // it, and it goes through critSec instead of being called directly.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> ca2L = Tabbles_decl.critSec<Microsoft.FSharp.Core.Unit>(new EnqueueCategorizationTask(taskStart));
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> ca2N = TaggingStartedResult.TaggingStartedInstance;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new BindUnitThenUntag(ca2L, ca2N));
        }
    }

    /// <summary>
    /// Has the same fields and the same Invoke as BindUnitThenUntag: it runs a unit async and then
    /// passes control to the binder.
    /// </summary>
    [Serializable()]
    internal sealed class BindUnitContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal BindUnitContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<dbFunctionsWithTransactions.untagFolderResult, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Chooses the untag path from the dialog preference and returns the async for that path,
    /// without running it.
    /// </summary>
    [Serializable()]
    internal sealed class DispatchUntagPreference : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>>
    {
        public Tabbles_decl.fileInDbFormat folder;
        public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
        /// <summary>
        /// Only the preference case whose Tag is 1 takes the recursive, queued path; every other
        /// case untags the folder entry now.
        /// </summary>
        public UntagDialog.preference Preference;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal DispatchUntagPreference(Tabbles_decl.fileInDbFormat folder, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL, UntagDialog.preference preference)
        {
            this.folder = folder;
            this.akStrL = akStrL;
            this.Preference = preference;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            if (this.Preference.Tag != 1)
            {
                // A one-item list holding a new file record with the folder's path, machine name
                // and organization, and true as its fourth field, in place of the folder value
                // itself.
                Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichNeedUpdate = FSharpList<ctInDbFormat>.Cons(Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(folder.fiPath, folder.fiMachineName, folder.fiOrganization, true)), FSharpList<ctInDbFormat>.Empty);
                // Untags the entry in the database and queues removal of its metadata; the
                // returned single-file result is turned into a folder result by
                // UntagResultHandler.
                Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation = dbFunctionsWithTransactions.untagCtsInDbAndQueueForRemovingMetadata(akStrL, ctsWhichNeedUpdate);
                Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder = new UntagResultHandler(akStrL);
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new BindUntagResult(computation, binder));
            }
            // The recursive path first awaits disp(), and only after that does CreateFolderTagTask
            // build its controls and queue the task.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> ca2L = Tabbles_decl.disp();
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> ca2N = new CreateFolderTagTask(folder, akStrL);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new BindUnitContinuation(ca2L, ca2N));
        }
    }

    /// <summary>
    /// Completes an async with the untagFolderResult it was given; WrapUntagResult creates it for
    /// each result.
    /// </summary>
    [Serializable()]
    internal sealed class ReturnDecreasedTabblesFiles : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public dbFunctionsWithTransactions.untagFolderResult filesWhichDecreasedTheirTabbles;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ReturnDecreasedTabblesFiles(dbFunctionsWithTransactions.untagFolderResult filesWhichDecreasedTheirTabbles)
        {
            this.filesWhichDecreasedTheirTabbles = filesWhichDecreasedTheirTabbles;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>.Success(ctxt, this.filesWhichDecreasedTheirTabbles);
        }
    }

    /// <summary>
    /// Stateless binder that passes an untagFolderResult on unchanged, so the whole workflow ends
    /// with whatever DispatchUntagPreference produced.
    /// </summary>
    [Serializable()]
    internal sealed class WrapUntagResult : Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagFolderResult, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>>
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        internal WrapUntagResult()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> Invoke(dbFunctionsWithTransactions.untagFolderResult filesWhichDecreasedTheirTabbles)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new ReturnDecreasedTabblesFiles(filesWhichDecreasedTheirTabbles));
        }
        /// <summary>
        /// Shared single instance, since the class has no state.
        /// </summary>
        internal static readonly WrapUntagResult WrapUntagResultInstance = new WrapUntagResult();
    }

    /// <summary>
    /// Binds an async folder result to a binder that returns another async folder result;
    /// DelayedUntagFolder uses it with WrapUntagResult.
    /// </summary>
    [Serializable()]
    internal sealed class BindUntagFolderResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagFolderResult, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal BindUntagFolderResult(Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> computation, Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagFolderResult, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<dbFunctionsWithTransactions.untagFolderResult> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<dbFunctionsWithTransactions.untagFolderResult, dbFunctionsWithTransactions.untagFolderResult>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Entry object for the folder untag workflow; it stores the folder, tags and preference until
    /// the async is run.
    /// </summary>
    [Serializable()]
    internal sealed class DelayedUntagFolder : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>>
    {
        public Tabbles_decl.fileInDbFormat folder;
        public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
        public UntagDialog.preference Preference;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal DelayedUntagFolder(Tabbles_decl.fileInDbFormat folder, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL, UntagDialog.preference preference)
        {
            this.folder = folder;
            this.akStrL = akStrL;
            this.Preference = preference;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Delay postpones DispatchUntagPreference.Invoke until the async starts, so the
            // preference is not read and no database or UI work happens while the workflow is only
            // being built.
            Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.untagFolderResult>(new DispatchUntagPreference(folder, akStrL, Preference));
            // The binder returns the value it receives, so the result of this async is the result
            // chosen by DispatchUntagPreference.
            Microsoft.FSharp.Core.FSharpFunc<dbFunctionsWithTransactions.untagFolderResult, Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>> binder = WrapUntagResult.WrapUntagResultInstance;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.untagFolderResult>(new BindUntagFolderResult(computation, binder));
        }
    }

    /// <summary>
    /// Completes an async string with the stored value; a null value is passed through as it is.
    /// </summary>
    [Serializable()]
    internal sealed class StringSuccessResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<string>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string value;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal StringSuccessResult(string value)
        {
            this.value = value;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<string> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<string>.Success(ctxt, this.value);
        }
    }

    [Serializable()]
    internal sealed partial class PendingFolderName : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<string>>
    {
        /// <summary>
        /// Folder and tag list supplied at construction; this class produces an async string.
        /// </summary>
        public Tabbles_decl.fileInDbFormat folder;
        public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal PendingFolderName(Tabbles_decl.fileInDbFormat folder, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag> akStrL)
        {
            this.folder = folder;
            this.akStrL = akStrL;
        }
    }

    /// <summary>
    /// Adds a RoutedEventHandler to the stored button's Click event and returns unit, so an F#
    /// caller can attach handlers through a function value.
    /// </summary>
    [Serializable()]
    internal sealed class ButtonClickAdder2 : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Unit>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Button eventTarget;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ButtonClickAdder2(System.Windows.Controls.Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// WPF raises Click on the button's thread, so the handler runs there, and it stays
        /// attached until the same delegate instance is removed.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from the stored button's Click event; only a delegate equal to one already
    /// added is taken off.
    /// </summary>
    [Serializable()]
    internal sealed class ButtonClickRemover2 : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Unit>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Button eventTarget;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ButtonClickRemover2(System.Windows.Controls.Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Removing a delegate that was never added does nothing and throws no exception.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback and exposes it as a method with the (sender, args) signature
    /// that RoutedEventHandler needs.
    /// </summary>
    [Serializable()]
    internal sealed class RoutedCallbackInvoker
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.Object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;
        public RoutedCallbackInvoker(Microsoft.FSharp.Core.FSharpFunc<System.Object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies the sender and the event args in one call, and the unit result is
            // discarded.
            Microsoft.FSharp.Core.FSharpFunc<System.Object, System.Windows.RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless factory that turns a curried callback of sender and RoutedEventArgs into a
    /// RoutedEventHandler.
    /// </summary>
    [Serializable()]
    internal sealed class RoutedHandlerFactory : Microsoft.FSharp.Core.FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        internal RoutedHandlerFactory()
        {
        }

        public override System.Windows.RoutedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            // Each call wraps the callback in a new invoker, so two calls with the same callback
            // give unequal delegates; to detach a handler, keep the delegate returned here and
            // pass that same instance to ButtonClickRemover2.
            return new RoutedEventHandler(new RoutedCallbackInvoker(callback).Invoke);
        }
        /// <summary>
        /// Shared single instance, since the factory has no fields.
        /// </summary>
        internal static readonly RoutedHandlerFactory RoutedHandlerFactoryInstance = new RoutedHandlerFactory();
    }
}
