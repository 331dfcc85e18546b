/*
 * Works out, as F# async steps, what happens when a folder is tagged, and reports the outcome as
 * an increasedTabblesImmediately value. TagFolderContinuation reads the rule set's ApplyRuleNow
 * case and picks one of three paths. A simple rule tags the folder in the database right away, and
 * TagResultHandler turns the database result into an outcome. No rule returns "user chose not to
 * tag". A recursive rule puts a task row in the tasks window, appends a task to the shared global
 * queue and wakes its worker. The small Return*, Bind* and Enqueue* classes are the continuations
 * that link these steps; each one either finishes with a fixed value or runs one async and then
 * hands its result to a binder.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using TaggerLibCSharp;

public static partial class mainRec
{
	internal sealed partial class AsyncBindStep13 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// Runs the stored computation first and passes its unit result to the stored binder, on
		/// the same activation context, so cancellation and exceptions carry through both steps.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
		}
	}

	/// <summary>
	/// A stateless step that runs Tabbles_decl.disp() and then continues with CreateFilePanelAsync.
	/// It is used through its shared Instance.
	/// </summary>
	[Serializable]
	internal sealed class DispatchAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal DispatchAsyncFactory()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Building this async does not run it yet. Nothing executes until the returned
			// workflow is started.
			FSharpAsync<Unit> disp = Tabbles_decl.disp();
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.CreateFilePanelAsync.Instance;
			// Joins the two steps so that CreateFilePanelAsync runs only after disp has finished.
			return AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindStep13(disp, binder));
		}

		internal static readonly mainRec.DispatchAsyncFactory Instance = new mainRec.DispatchAsyncFactory();
	}

	/// <summary>
	/// Adds one recursive folder-tagging task to the global categorization queue.
	/// TagFolderContinuation passes it to Tabbles_decl.critSec as the body to run.
	/// </summary>
	[Serializable]
	internal sealed class EnqueueCategorizationTask3 : FSharpFunc<Unit, Unit>
	{
		public Tabbles_decl.task newTask;

		[DebuggerNonUserCode]
		internal EnqueueCategorizationTask3(Tabbles_decl.task newTask)
		{
			this.newTask = newTask;
		}

		public override Unit Invoke(Unit unitVar0)
		{
			// op_Append builds a new list with the task at the end, so tasks keep the order in
			// which they were queued. Example: if the queue is [a] and then b is queued, the field
			// is replaced by [a; b].
			Misc.gFolderCategorizationTasks = Operators.op_Append<Tabbles_decl.task>(Misc.gFolderCategorizationTasks, FSharpList<Tabbles_decl.task>.Cons(this.newTask, FSharpList<Tabbles_decl.task>.Empty));
			// The wake-up signal is set only after the new list has been stored, so a worker that
			// wakes on it finds the task already in the queue. The bool that Set returns is not
			// looked at.
			bool value = Misc.gAwakeThreadCategorizationTasks.Set();
			// null is how unit is written for an F# function that returns nothing.
			return null;
		}
	}

	/// <summary>
	/// Finishes the async at once with the outcome it holds and does no other work. The Copy,
	/// NoPermission, PathTooLong, PathTooLongUrl, NoPermissionToTagInGeneral, ForbiddenDrive and
	/// UserDeclined classes below work the same way, each used by one branch.
	/// </summary>
	[Serializable]
	internal sealed class ReturnIncreasedValue : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnIncreasedValue(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	/// <summary>
	/// Binder run after the recursive task has been queued. It reports that nothing was tagged yet
	/// because the work was deferred to the queue.
	/// </summary>
	[Serializable]
	internal sealed class ReturnQueuedNotIncreased : FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>>
	{
		[DebuggerNonUserCode]
		internal ReturnQueuedNotIncreased()
		{
		}

		public override FSharpAsync<MiscAfterDb2.increasedTabblesImmediately> Invoke(Unit _arg50)
		{
			MiscAfterDb2.increasedTabblesImmediately iti = MiscAfterDb2.increasedTabblesImmediately.ItiNoBecauseTheirTaggingWasQueued;
			return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnIncreasedValue(iti));
		}

		/// <summary>
		/// Holds no state, so one shared instance serves every call.
		/// </summary>
		internal static readonly mainRec.ReturnQueuedNotIncreased Instance = new mainRec.ReturnQueuedNotIncreased();
	}

	/// <summary>
	/// Runs a unit async, here the enqueue, and then the binder that makes the final outcome. Bind
	/// carries the outcome type through, so this step produces an increasedTabblesImmediately
	/// value.
	/// </summary>
	[Serializable]
	internal sealed class BindIncreasedTabbles : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder;

		[DebuggerNonUserCode]
		internal BindIncreasedTabbles(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncPrimitives.Bind<MiscAfterDb2.increasedTabblesImmediately, Unit>(ctxt, this.computation, this.binder);
		}
	}

	[Serializable]
	internal sealed class ReturnIncreasedValueCopy : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnIncreasedValueCopy(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	/// <summary>
	/// Binder for the success path. It holds the items the database reported as having gained tags,
	/// so they can be returned once the post-tagging work is finished.
	/// </summary>
	[Serializable]
	internal sealed class ReturnIncreasedYes : FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>>
	{
		public FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTabbles;

		[DebuggerNonUserCode]
		internal ReturnIncreasedYes(FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTabbles)
		{
			this.ctsWhichIncreasedTheirTabbles = ctsWhichIncreasedTheirTabbles;
		}

		public override FSharpAsync<MiscAfterDb2.increasedTabblesImmediately> Invoke(Unit _arg52)
		{
			// NewItiYes takes the list as it stands. If the database reported no such items, an
			// empty list still produces the yes case.
			MiscAfterDb2.increasedTabblesImmediately iti = MiscAfterDb2.increasedTabblesImmediately.NewItiYes(this.ctsWhichIncreasedTheirTabbles);
			return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnIncreasedValueCopy(iti));
		}
	}

	/// <summary>
	/// Runs afterCtsTagged to its end before ReturnIncreasedYes creates the outcome. This means the
	/// caller gets ItiYes only after that follow-up work has finished.
	/// </summary>
	[Serializable]
	internal sealed class BindIncreasedResult : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder;

		[DebuggerNonUserCode]
		internal BindIncreasedResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncPrimitives.Bind<MiscAfterDb2.increasedTabblesImmediately, Unit>(ctxt, this.computation, this.binder);
		}
	}

	[Serializable]
	internal sealed class ReturnNoPermission : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnNoPermission(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	[Serializable]
	internal sealed class ReturnPathTooLong : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnPathTooLong(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	[Serializable]
	internal sealed class ReturnPathTooLongUrl : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnPathTooLongUrl(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	[Serializable]
	internal sealed class ReturnNoPermissionToTagInGeneral : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnNoPermissionToTagInGeneral(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	[Serializable]
	internal sealed class ReturnForbiddenDrive : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnForbiddenDrive(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	/// <summary>
	/// Turns each tagResult case from the database into an outcome. Only the Tagged case does
	/// further async work; every other case finishes at once with a "no" outcome.
	/// </summary>
	[Serializable]
	internal sealed class TagResultHandler : FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>>
	{
		public Tabbles_decl.fileInDbFormat folder;

		[DebuggerNonUserCode]
		internal TagResultHandler(Tabbles_decl.fileInDbFormat folder)
		{
			this.folder = folder;
		}

		public override FSharpAsync<MiscAfterDb2.increasedTabblesImmediately> Invoke(dbFunctionsWithTransactions.tagResult res)
		{
			dbFunctionsWithTransactions.tagResult tagRes = res;
			// The Tagged case carries two lists: the tags that already existed in the database and
			// the items whose tags increased.
			if (tagRes is dbFunctionsWithTransactions.tagResult.Tagged)
			{
				dbFunctionsWithTransactions.tagResult.Tagged tagged = (dbFunctionsWithTransactions.tagResult.Tagged)tagRes;
				FSharpList<Tabbles_decl.phTag> tagsThatExistedInDb = tagged._tagsThatExistedInDb;
				FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTags = tagged._ctsWhichIncreasedTheirTags;
				// Starts the follow-up for the tags that already existed, with the slow
				// recalculation mode. This async is run before the outcome is returned.
				FSharpAsync<Unit> afterTags = MiscAfterDb.afterCtsTagged(Misc.recalculateSuggestedAndUpdateAks.RecalculateSuggestedAndUpdateAks_Slow, tagsThatExistedInDb);
				FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder = new mainRec.ReturnIncreasedYes(ctsWhichIncreasedTags);
				return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.BindIncreasedResult(afterTags, binder));
			}
			if (tagRes is dbFunctionsWithTransactions.tagResult.NotTagged_TagWithoutPermission)
			{
				dbFunctionsWithTransactions.tagResult.NotTagged_TagWithoutPermission notTagged_TagWithoutPermission = (dbFunctionsWithTransactions.tagResult.NotTagged_TagWithoutPermission)tagRes;
				string reason = notTagged_TagWithoutPermission.item;
				// Only this outcome pairs the folder with the reason, so the caller can tell which
				// folder could not be tagged.
				MiscAfterDb2.increasedTabblesImmediately iti = MiscAfterDb2.increasedTabblesImmediately.NewItiNoBecauseNoPermission(new Tuple<Tabbles_decl.fileInDbFormat, string>(this.folder, reason));
				return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnNoPermission(iti));
			}
			if (tagRes is dbFunctionsWithTransactions.tagResult.NotTagged_filePathTooLongForDb)
			{
				dbFunctionsWithTransactions.tagResult.NotTagged_filePathTooLongForDb notTagged_filePathTooLongForDb = (dbFunctionsWithTransactions.tagResult.NotTagged_filePathTooLongForDb)tagRes;
				string reason = notTagged_filePathTooLongForDb.item;
				MiscAfterDb2.increasedTabblesImmediately iti2 = MiscAfterDb2.increasedTabblesImmediately.NewItiNoBecausePathTooLongForDb(reason);
				return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnPathTooLong(iti2));
			}
			// Reuses the path-too-long outcome and puts the literal "(url)" in place of a reason,
			// so callers see url and path limits as the same kind of failure.
			if (tagRes.IsNotTagged_urlTooLong)
			{
				string reason = "(url)";
				MiscAfterDb2.increasedTabblesImmediately iti3 = MiscAfterDb2.increasedTabblesImmediately.NewItiNoBecausePathTooLongForDb(reason);
				return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnPathTooLongUrl(iti3));
			}
			// Unlike the per-tag permission case above, this case carries no reason and no folder.
			if (tagRes.IsNotTagged_YouDontHavePermissionToTagFiles)
			{
				MiscAfterDb2.increasedTabblesImmediately iti4 = MiscAfterDb2.increasedTabblesImmediately.ItiNoBecauseNoPermissionToTagInGeneral;
				return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnNoPermissionToTagInGeneral(iti4));
			}
			// Any case not tested above lands here and is reported as a forbidden drive. If
			// tagResult gains a new case, it will be reported as a forbidden drive unless a test
			// for it is added above.
			MiscAfterDb2.increasedTabblesImmediately iti5 = MiscAfterDb2.increasedTabblesImmediately.ItiNoBecauseTaggingFromForbiddenDrive;
			return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnForbiddenDrive(iti5));
		}
	}

	/// <summary>
	/// Waits for the database tagging call and passes its tagResult to TagResultHandler, so the
	/// whole folder-tagging path is one async.
	/// </summary>
	[Serializable]
	internal sealed class BindTagResult : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<dbFunctionsWithTransactions.tagResult> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder;

		[DebuggerNonUserCode]
		internal BindTagResult(FSharpAsync<dbFunctionsWithTransactions.tagResult> computation, FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncPrimitives.Bind<MiscAfterDb2.increasedTabblesImmediately, dbFunctionsWithTransactions.tagResult>(ctxt, this.computation, this.binder);
		}
	}

	[Serializable]
	internal sealed class ReturnUserDeclined : FSharpFunc<AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MiscAfterDb2.increasedTabblesImmediately value;

		[DebuggerNonUserCode]
		internal ReturnUserDeclined(MiscAfterDb2.increasedTabblesImmediately value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.increasedTabblesImmediately> ctxt)
		{
			return AsyncActivation<MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, this.value);
		}
	}

	/// <summary>
	/// Binder that applies the tagging rule to one folder. It keeps the rule set, the folder and
	/// the tags to apply.
	/// </summary>
	[Serializable]
	internal sealed class TagFolderContinuation : FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>>
	{
		public MiscAfterDb2.dct.t RuleSet;

		public Tabbles_decl.fileInDbFormat folder;

		/// <summary>
		/// The tags to apply. In the recursive path they go into the queued task; in the simple
		/// path they go to the database call.
		/// </summary>
		public FSharpList<Tabbles_decl.phTag> akStrL;

		[DebuggerNonUserCode]
		internal TagFolderContinuation(MiscAfterDb2.dct.t RuleSet, Tabbles_decl.fileInDbFormat folder, FSharpList<Tabbles_decl.phTag> akStrL)
		{
			this.RuleSet = RuleSet;
			this.folder = folder;
			this.akStrL = akStrL;
		}

		public override FSharpAsync<MiscAfterDb2.increasedTabblesImmediately> Invoke(Unit unitVar)
		{
			// Three cases are handled: ArnYesSimple, NoRule, and ArnYesRecursive.
			MiscAfterDb2.dct.applyRuleNow ApplyRuleNow = this.RuleSet.ApplyRuleNow;
			if (!(ApplyRuleNow is MiscAfterDb2.dct.applyRuleNow._ArnYesSimple))
			{
				if (ApplyRuleNow is MiscAfterDb2.dct.applyRuleNow.NoRule)
				{
					MiscAfterDb2.increasedTabblesImmediately iti = MiscAfterDb2.increasedTabblesImmediately.ItiNoBecauseUserChoseNotToTag;
					return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.ReturnUserDeclined(iti));
				}
				// A direct cast, because any case other than ArnYesSimple and NoRule is taken to
				// be ArnYesRecursive. Any other case would throw InvalidCastException here.
				MiscAfterDb2.dct.applyRuleNow.ArnYesRecursive arnYesRecursive = (MiscAfterDb2.dct.applyRuleNow.ArnYesRecursive)ApplyRuleNow;
				// The recursive options supply the NameContains and Extension filters that are
				// copied into the task.
				MiscAfterDb2.dct.tagFolderRecOptions tagFolderRecOptions = arnYesRecursive.item;
				ucTaskListItem taskListItem = new ucTaskListItem();
				// The task shares the list item's progress bar, so the worker can report on the
				// row the user sees. DateTime.Now records local time when the task was queued. The
				// boolean arguments and NameContains/Extension are passed through unchanged.
				Tabbles_decl.task newTask = Tabbles_decl.task.NewTaTagOrUntagThisFolderWithTheseLabelsRecursively(new Tabbles_decl.taskTagFolder(this.akStrL, this.folder, DateTime.Now, taskListItem.progress, true, tagFolderRecOptions.NameContains, tagFolderRecOptions.Extension, false));
				// The task and the row point to each other, so the row's text and progress bar
				// describe this task.
				taskListItem.Task = newTask;
				taskListItem.Text = Misc.stringOfTask(newTask);
				// The progress bar starts indeterminate because nothing has been counted before
				// the worker picks up the task.
				taskListItem.progress.IsIndeterminate = true;
				// The row is added to the tasks window before the task is queued, so it already
				// exists when the worker is woken.
				int added = Misc.gWndTasks.lb.Items.Add(taskListItem);
				// Only builds the enqueue step. The task reaches the global queue when the
				// returned async runs, not at this line.
				FSharpAsync<Unit> disp1 = Tabbles_decl.critSec<Unit>(new mainRec.EnqueueCategorizationTask3(newTask));
				FSharpFunc<Unit, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder = mainRec.ReturnQueuedNotIncreased.Instance;
				return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.BindIncreasedTabbles(disp1, binder));
			}
			else
			{
				// Copies the folder's path, machine name and organization, but always sets the
				// fourth constructor argument to true, whatever the incoming value holds.
				Tabbles_decl.fileInDbFormat folder = new Tabbles_decl.fileInDbFormat(this.folder.fiPath, this.folder.fiMachineName, this.folder.fiOrganization, true);
				Tabbles_decl.ctInDbFormat ctFile = Tabbles_decl.ctInDbFormat.NewCtFile(folder);
				// The database call takes a list, so the single folder is wrapped in a one-item
				// list.
				FSharpList<Tabbles_decl.ctInDbFormat> cts1 = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(ctFile, FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
				// The string is passed to the database helper as a label for the calling
				// operation. It is given as the first argument, before the item list and the tags.
				FSharpAsync<dbFunctionsWithTransactions.tagResult> disp1 = dbFunctionsWithTransactions.tagCtsInDbAndQueueForAddingMetadata("tagSingleFolderOrScheduleForTagging", cts1, this.akStrL);
				// The handler keeps the original folder rather than the copy made above, so
				// permission failures report the folder as the caller passed it.
				FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<MiscAfterDb2.increasedTabblesImmediately>> binder = new mainRec.TagResultHandler(this.folder);
				return AsyncPrimitives.MakeAsync<MiscAfterDb2.increasedTabblesImmediately>(new mainRec.BindTagResult(disp1, binder));
			}
		}
	}
}
