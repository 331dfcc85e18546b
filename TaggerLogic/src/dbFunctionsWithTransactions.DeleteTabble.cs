/*
 * Deletes a file-extension, tag or folder-shortcut tabble through the deleteTabbleAndRelatedRules
 * stored procedure. The result is an async pair of the number of rules deleted and a permission
 * code. DeleteWithContext starts the chain by handing DeleteWithEntities to
 * sqlServerInterop.ccr_toDel, and DeleteWithEntities delays a DeleteTabbleWorkflow for a given
 * tabblesEntities context. That workflow awaits Tabbles_decl.bg() and then runs DeleteTabbleBody,
 * which maps the tabble to procedure arguments, calls the procedure, checks authorisation and
 * permission, and may walk the returned rows. The remaining small classes are the closures that
 * bind, delay and complete these async steps.
 */
using System;
using System.Transactions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Db;

public static partial class dbFunctionsWithTransactions
{
	/// <summary>
	/// Async step that completes its continuation with a fixed (rules deleted, permission code)
	/// pair; DeletionOutcome uses it to hand back the final result.
	/// </summary>
	internal sealed class SuccessResult : FSharpFunc<AsyncActivation<Tuple<int, int?>>, AsyncReturn>
	{
		public Tuple<int, int?> value;

		internal SuccessResult(Tuple<int, int?> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int?>> ctxt)
		{
			return AsyncActivation<Tuple<int, int?>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Builds the final pair once the per-row work has finished, reading the FSharpRef cells that
	/// DeleteTabbleBody filled after the procedure call.
	/// </summary>
	internal sealed class DeletionOutcome : FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>>
	{
		public FSharpRef<int?> rulesDeletedInThisIteration;
		public FSharpRef<int?> noPermission;

		internal DeletionOutcome(FSharpRef<int?> rulesDeletedInThisIteration, FSharpRef<int?> noPermission)
		{
			this.rulesDeletedInThisIteration = rulesDeletedInThisIteration;
			this.noPermission = noPermission;
		}

		public override FSharpAsync<Tuple<int, int?>> Invoke(Unit unitVar)
		{
			// Value assumes the procedure set the count; a null count throws
			// InvalidOperationException here. This is reached only when no permission code from 1
			// to 4 came back.
			int rulesDeleted = rulesDeletedInThisIteration.contents.Value;
			int? noPermissionCode = noPermission.contents;
			Tuple<int, int?> matchValue = new Tuple<int, int?>(rulesDeleted, noPermissionCode);
			return AsyncPrimitives.MakeAsync<Tuple<int, int?>>(new SuccessResult(matchValue));
		}
	}

	/// <summary>
	/// Wraps an already built async as a unit-taking continuation, so it can serve as the second
	/// half of a bind.
	/// </summary>
	internal sealed class DelayedComputation : FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>>
	{
		public FSharpAsync<Tuple<int, int?>> computation2;

		internal DelayedComputation(FSharpAsync<Tuple<int, int?>> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Tuple<int, int?>> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 to completion, then calls part2 with unit and continues with the async it
	/// returns; this makes the row work finish before the result pair is built.
	/// </summary>
	internal sealed class SequencedStep : FSharpFunc<AsyncActivation<Tuple<int, int?>>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation1;
		public FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>> part2;

		internal SequencedStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int?>> ctxt)
		{
			return AsyncPrimitives.Bind<Tuple<int, int?>, Unit>(ctxt, computation1, part2);
		}
	}

	/// <summary>
	/// Body of the deletion for one context: builds the procedure arguments from the tabble, runs
	/// the call, and either returns early on a permission code or sequences the optional row work
	/// before the result.
	/// </summary>
	internal sealed class DeleteTabbleBody : FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>>
	{
		public Tabbles_decl.userData uid;
		public Tabbles_decl.phTabble akToDel;
		public tabblesEntities dd;

		internal DeleteTabbleBody(Tabbles_decl.userData uid, Tabbles_decl.phTabble akToDel, tabblesEntities dd)
		{
			this.uid = uid;
			this.akToDel = akToDel;
			this.dd = dd;
		}

		public override FSharpAsync<Tuple<int, int?>> Invoke(Unit unitVar)
		{
			// Out parameters of the procedure; all start null, so any value the procedure leaves
			// unset stays null.
			int? rulesDeletedInThisIteration = null;
			int? otherResult = null;
			int? noAuth = null;
			int? noPermission = null;

			//only file extensions, tags and folder shortcuts can be deleted
			Tuple<string, int?, string, string, int?, string, int?> par;
			// A physical-where tabble is deletable only when it is an extension test on a file
			// type; its name and folder fields stay null, and the extension and its owner fill
			// Item6 and Item7.
			var ptw = akToDel as Tabbles_decl.phTabble.PhysicalWhereCase;
			if (ptw != null)
			{
				var extensionIs = ptw.Item as Tabbles_decl.physicalTabbleWhere.PtwExtensionIs;
				var lftFile = (extensionIs == null) ? null : extensionIs.Item as Tabbles_decl.logicalFileType.LftFile;
				if (lftFile != null)
				{
					Tabbles_decl.logicalExt lfe = lftFile.Item;
					par = new Tuple<string, int?, string, string, int?, string, int?>(
						null,
						null,
						null,
						null,
						null,
						lfe.lfeExt,
						lfe.lfeIdUserOwner);
				}
				else
				{
					// Any other physical-where kind is rejected through fail2 before anything
					// reaches the database.
					par = Tabbles_decl.fail2<Tuple<string, int?, string, string, int?, string, int?>>("special tabble cannot be deleted. 87t587ht57yr3do3fd0");
				}
			}
			else
			{
				// The cast assumes every tabble that is not a physical-where case is a physical
				// set; any other case throws InvalidCastException here.
				var pts = (Tabbles_decl.phTabble.PhysicalSetCase)akToDel;
				var ptsTag = pts.Item as Tabbles_decl.physicalTabbleSet.PtsTag;
				var ptsFolder = pts.Item as Tabbles_decl.physicalTabbleSet.PtsFolder;
				// Tags fill Item1 and Item2 (name, owner), folder shortcuts fill Item3 to Item5
				// (path, machine name, owner), so exactly one group is non-null for a deletable
				// tabble.
				if (ptsTag != null)
				{
					Tabbles_decl.phTag tag = ptsTag.Item;
					par = new Tuple<string, int?, string, string, int?, string, int?>(
						tag.pgName,
						tag.pgIdOwner,
						null, null, null, null, null);
				}
				else if (ptsFolder != null)
				{
					Tabbles_decl.logicalFolderShortcut folder = ptsFolder.Item;
					par = new Tuple<string, int?, string, string, int?, string, int?>(
						null,
						null,
						folder.lfPath,
						folder.lfMachineName,
						folder.lfIdUserOwner,
						null,
						null);
				}
				else
				{
					par = Tabbles_decl.fail2<Tuple<string, int?, string, string, int?, string, int?>>("special tabble cannot be deleted. 87t587ht57yr3do3fd0");
				}
			}

			// Item5 is passed before Item4, so the procedure's fourth argument is the folder owner
			// id and its fifth the machine name. For example, a folder with path p, machine m and
			// owner 7 gives (null, null, p, 7, m, null, null); keep this order if the tuple layout
			// changes.
			System.Data.Linq.ISingleResult<deleteTabbleAndRelatedRulesResult> dcont = dd.deleteTabbleAndRelatedRules(
				par.Item1, par.Item2, par.Item3,
				par.Item5, par.Item4, par.Item6, par.Item7,
				ref rulesDeletedInThisIteration, ref otherResult,
				uid.udUserName, uid.udPassword, ref noAuth, ref noPermission);

			// Reference cells let DeletionOutcome, which runs later inside the async, read the
			// values the procedure returned.
			var rulesDeletedInThisIteration1 = new FSharpRef<int?>(rulesDeletedInThisIteration);
			var noPermission1 = new FSharpRef<int?>(noPermission);

			// Authorisation is checked before the permission code, so a failed login goes through
			// failIfNoAuth first.
			Misc.failIfNoAuth(noAuth);

			// Permission codes 1 to 4 each end the workflow early with (0, code), so no rows are
			// processed and the rule count is never read. For example, code 2 gives (0, 2).
			if (Misc.nullEq<int>(noPermission1.contents, 1))
			{
				return AsyncPrimitives.MakeAsync<Tuple<int, int?>>(new ReturnIntPairOne(new Tuple<int, int?>(0, noPermission1.contents)));
			}
			if (Misc.nullEq<int>(noPermission1.contents, 2))
			{
				return AsyncPrimitives.MakeAsync<Tuple<int, int?>>(new ReturnIntPairTwo(new Tuple<int, int?>(0, noPermission1.contents)));
			}
			if (Misc.nullEq<int>(noPermission1.contents, 3))
			{
				return AsyncPrimitives.MakeAsync<Tuple<int, int?>>(new ReturnIntPairThree(new Tuple<int, int?>(0, noPermission1.contents)));
			}
			if (Misc.nullEq<int>(noPermission1.contents, 4))
			{
				return AsyncPrimitives.MakeAsync<Tuple<int, int?>>(new ReturnIntPairFour(new Tuple<int, int?>(0, noPermission1.contents)));
			}

			// rspR holds the per-row work that must finish before the result is returned.
			FSharpAsync<Unit> rspR;
			FSharpOption<string> sharedDataFolder = uid.udSharedDataFolder;
			var tabbleSet = akToDel as Tabbles_decl.phTabble.PhysicalSetCase;
			var tagSet = (tabbleSet == null) ? null : tabbleSet.Item as Tabbles_decl.physicalTabbleSet.PtsTag;
			// FSharpOption None is represented as null, so this tests for a shared data folder;
			// rows are processed only for tag tabbles when one is set.
			if (sharedDataFolder != null && tagSet != null)
			{
				// For walks the rows returned by the procedure in sequence, running
				// DeleteRelatedRulesXmlAsync with the folder path and the tag for each row.
				rspR = ExtraTopLevelOperators.DefaultAsyncBuilder.For<deleteTabbleAndRelatedRulesResult>(dcont, new DeleteRelatedRulesXmlAsync(sharedDataFolder.Value, tagSet.Item));
			}
			else
			{
				// Zero is an async that does nothing, so the sequencing below has the same shape
				// in both branches.
				rspR = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}

			// Delay defers building the pair until after rspR has completed.
			FSharpAsync<Tuple<int, int?>> toret = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<int, int?>>(new DeletionOutcome(rulesDeletedInThisIteration1, noPermission1));
			return AsyncPrimitives.MakeAsync<Tuple<int, int?>>(new SequencedStep(rspR, new DelayedComputation(toret)));
		}
	}

	/// <summary>
	/// Same binding as SequencedStep: it runs computation, then calls binder with unit.
	/// </summary>
	internal sealed class BindStep : FSharpFunc<AsyncActivation<Tuple<int, int?>>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>> binder;

		internal BindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int?>> ctxt)
		{
			return AsyncPrimitives.Bind<Tuple<int, int?>, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Async body for one context: it waits on the bg computation, then passes control to
	/// DeleteTabbleBody with the same user, tabble and context.
	/// </summary>
	internal sealed class DeleteTabbleWorkflow : FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>>
	{
		public Tabbles_decl.userData uid;
		public Tabbles_decl.phTabble akToDel;
		public tabblesEntities dd;

		internal DeleteTabbleWorkflow(Tabbles_decl.userData uid, Tabbles_decl.phTabble akToDel, tabblesEntities dd)
		{
			this.uid = uid;
			this.akToDel = akToDel;
			this.dd = dd;
		}

		public override FSharpAsync<Tuple<int, int?>> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> background = Tabbles_decl.bg();
			FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>> body = new DeleteTabbleBody(uid, akToDel, dd);
			return AsyncPrimitives.MakeAsync<Tuple<int, int?>>(new BindStep(background, body));
		}
	}

	/// <summary>
	/// Turns the user and tabble into a function of a tabblesEntities context; because of Delay,
	/// nothing runs until the returned async is started.
	/// </summary>
	internal sealed class DeleteWithEntities : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<int, int?>>>
	{
		public Tabbles_decl.userData uid;
		public Tabbles_decl.phTabble akToDel;

		internal DeleteWithEntities(Tabbles_decl.userData uid, Tabbles_decl.phTabble akToDel)
		{
			this.uid = uid;
			this.akToDel = akToDel;
		}

		public override FSharpAsync<Tuple<int, int?>> Invoke(tabblesEntities dd)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<int, int?>>(new DeleteTabbleWorkflow(uid, akToDel, dd));
		}
	}

	/// <summary>
	/// Top of the chain: when invoked, it passes DeleteWithEntities to sqlServerInterop.ccr_toDel
	/// and returns the async that call produces.
	/// </summary>
	internal sealed class DeleteWithContext : FSharpFunc<Unit, FSharpAsync<Tuple<int, int?>>>
	{
		public Tabbles_decl.userData uid;
		public Tabbles_decl.phTabble akToDel;

		internal DeleteWithContext(Tabbles_decl.userData uid, Tabbles_decl.phTabble akToDel)
		{
			this.uid = uid;
			this.akToDel = akToDel;
		}

		public override FSharpAsync<Tuple<int, int?>> Invoke(Unit unitVar)
		{
			return sqlServerInterop.ccr_toDel<Tuple<int, int?>>(new DeleteWithEntities(uid, akToDel));
		}
	}

	/// <summary>
	/// Async step that completes its continuation with a stored tuple of a count and three tabble
	/// lists; the next three classes have the same body.
	/// </summary>
	internal sealed class SuccessListsOne : FSharpFunc<AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>, AsyncReturn>
	{
		public Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value;

		internal SuccessListsOne(Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>> ctxt)
		{
			return AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>.Success(ctxt, value);
		}
	}

	internal sealed class SuccessListsTwo : FSharpFunc<AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>, AsyncReturn>
	{
		public Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value;

		internal SuccessListsTwo(Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>> ctxt)
		{
			return AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>.Success(ctxt, value);
		}
	}

	internal sealed class SuccessListsThree : FSharpFunc<AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>, AsyncReturn>
	{
		public Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value;

		internal SuccessListsThree(Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>> ctxt)
		{
			return AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>.Success(ctxt, value);
		}
	}

	internal sealed class SuccessListsFour : FSharpFunc<AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>, AsyncReturn>
	{
		public Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value;

		internal SuccessListsFour(Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>> ctxt)
		{
			return AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>.Success(ctxt, value);
		}
	}
}
