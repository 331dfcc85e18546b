/*
 * Builds a chain of F# async closures that processes a list of phTabble values for one user.
 * ListUtils.accumulateAsync first folds the list through DeleteTabbleStep, starting from a count
 * of 0 and three empty lists. The same list is then walked with TabbleDeleter, createOrActivateFp
 * runs for the user, the global cache is refreshed with the text "delete tabbles", and
 * DeleteTabblesContinuation finally receives the count and the three lists. Each stage keeps the
 * values that later stages need in public fields and passes them on by constructing the next
 * stage, while the AsyncBind classes join each computation to its successor through
 * AsyncPrimitives.Bind, so a stage starts only after the previous one completes. Separate helpers
 * pair a tabble with the result of si_può_eliminare, negate that flag, test for tag tabbles and
 * supply a no-op step.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using static Tabbles_decl;
using static dbFunctionsWithTransactions;
using static MiscAfterDb;
using static Tabbles_decl.phTabble;
using static Tabbles_decl.userData;

public static partial class mainRec
{
	internal sealed partial class DeleteTabblesContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Captures the count and the three lists produced by the fold so the last stage can use
		/// them after the cache refresh; the tabble list is carried along unchanged.
		/// </summary>
		[DebuggerNonUserCode]
		internal DeleteTabblesContinuation(FSharpList<phTabble> tabbles, int rulesDeleted, FSharpList<phTabble> nonEliminatiPerPermessiInsuffInGeneral, FSharpList<phTabble> nonEliminatiPerPermessiInsuff, FSharpList<phTabble> eliminati)
		{
			this.Tabbles = tabbles;
			this.rulesDeleted = rulesDeleted;
			this.nonEliminatiPerPermessiInsuffInGeneral = nonEliminatiPerPermessiInsuffInGeneral;
			this.nonEliminatiPerPermessiInsuff = nonEliminatiPerPermessiInsuff;
			this.eliminati = eliminati;
		}
	}
	/// <summary>
	/// Async activation that runs computation, the cache refresh, and invokes binder only when it
	/// completes; because AsyncPrimitives.Bind routes exceptions and cancellation through the same
	/// ctxt, a failed refresh never reaches the binder.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindCacheRefresh : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
		[DebuggerNonUserCode]
		internal AsyncBindCacheRefresh(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}
	/// <summary>
	/// Final stage before the continuation, run after createOrActivateFp: it refreshes the global
	/// cache and only then passes the accumulated results to DeleteTabblesContinuation, so that
	/// step runs after every earlier stage has finished.
	/// </summary>
	[Serializable]
	internal sealed class DeleteTabblesStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpList<phTabble> Tabbles;
		public int rulesDeleted;
		public FSharpList<phTabble> nonEliminatiPerPermessiInsuffInGeneral;
		public FSharpList<phTabble> nonEliminatiPerPermessiInsuff;
		public FSharpList<phTabble> eliminati;
		[DebuggerNonUserCode]
		internal DeleteTabblesStep(FSharpList<phTabble> tabbles, int rulesDeleted, FSharpList<phTabble> nonEliminatiPerPermessiInsuffInGeneral, FSharpList<phTabble> nonEliminatiPerPermessiInsuff, FSharpList<phTabble> eliminati)
		{
			this.Tabbles = tabbles;
			this.rulesDeleted = rulesDeleted;
			this.nonEliminatiPerPermessiInsuffInGeneral = nonEliminatiPerPermessiInsuffInGeneral;
			this.nonEliminatiPerPermessiInsuff = nonEliminatiPerPermessiInsuff;
			this.eliminati = eliminati;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> cacheRefresh = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("delete tabbles");
			FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new mainRec.DeleteTabblesContinuation(Tabbles, rulesDeleted, nonEliminatiPerPermessiInsuffInGeneral, nonEliminatiPerPermessiInsuff, eliminati);
			// MakeAsync wraps the bind so it only runs when the returned async is itself started
			// by the enclosing bind.
			return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindCacheRefresh(cacheRefresh, continuation));
		}
	}
	/// <summary>
	/// Same bind shape as AsyncBindCacheRefresh, here joining createOrActivateFp to
	/// DeleteTabblesStep.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindFpActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
		[DebuggerNonUserCode]
		internal AsyncBindFpActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}
	/// <summary>
	/// Stage reached through Delay once every tabble has gone through TabbleDeleter; it runs
	/// createOrActivateFp for the user, then continues with DeleteTabblesStep and forwards the
	/// accumulated values unchanged.
	/// </summary>
	[Serializable]
	internal sealed class ActivateFpThenDelete : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpList<phTabble> Tabbles;
		public userData uid;
		public int rulesDeleted;
		public FSharpList<phTabble> nonEliminatiPerPermessiInsuffInGeneral;
		public FSharpList<phTabble> nonEliminatiPerPermessiInsuff;
		public FSharpList<phTabble> eliminati;
		[DebuggerNonUserCode]
		internal ActivateFpThenDelete(FSharpList<phTabble> tabbles, userData uid, int rulesDeleted, FSharpList<phTabble> nonEliminatiPerPermessiInsuffInGeneral, FSharpList<phTabble> nonEliminatiPerPermessiInsuff, FSharpList<phTabble> eliminati)
		{
			this.Tabbles = tabbles;
			this.uid = uid;
			this.rulesDeleted = rulesDeleted;
			this.nonEliminatiPerPermessiInsuffInGeneral = nonEliminatiPerPermessiInsuffInGeneral;
			this.nonEliminatiPerPermessiInsuff = nonEliminatiPerPermessiInsuff;
			this.eliminati = eliminati;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> fpActivation = mainRec.createOrActivateFp(uid);
			FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new mainRec.DeleteTabblesStep(Tabbles, rulesDeleted, nonEliminatiPerPermessiInsuffInGeneral, nonEliminatiPerPermessiInsuff, eliminati);
			return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindFpActivation(fpActivation, continuation));
		}
	}
	/// <summary>
	/// Binder that ignores the unit result of the previous computation and returns the async it was
	/// built with, letting an already built computation follow another one in a bind.
	/// </summary>
	[Serializable]
	internal sealed class ReturnComputation5 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation2;
		[DebuggerNonUserCode]
		internal ReturnComputation5(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}
	/// <summary>
	/// Joins the For loop over the tabbles to the delayed ActivateFpThenDelete stage through
	/// ReturnComputation5.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindAccumulate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
		[DebuggerNonUserCode]
		internal AsyncBindAccumulate(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
	/// Receives the folded tuple (count, list, list, list) from AccumulateTabblesStep and sequences
	/// the remaining stages: the TabbleDeleter loop over every tabble, then fp activation, cache
	/// refresh and the final continuation.
	/// </summary>
	[Serializable]
	internal sealed class ProcessAccumulatedTabbles : FSharpFunc<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>, FSharpAsync<Unit>>
	{
		public FSharpList<phTabble> Tabbles;
		public userData uid;
		[DebuggerNonUserCode]
		internal ProcessAccumulatedTabbles(FSharpList<phTabble> tabbles, userData uid)
		{
			this.Tabbles = tabbles;
			this.uid = uid;
		}

		public override FSharpAsync<Unit> Invoke(Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>> accumulated)
		{
			int rulesDeleted = accumulated.Item1;
			// Item2 goes to nonEliminatiPerPermessiInsuff and Item3 to
			// nonEliminatiPerPermessiInsuffInGeneral, while the constructors below take the
			// InGeneral list first, so any change to the tuple layout built by DeleteTabbleStep
			// must keep this mapping in step.
			FSharpList<phTabble> nonEliminatiPerPermessiInsuffInGeneral = accumulated.Item3;
			FSharpList<phTabble> nonEliminatiPerPermessiInsuff = accumulated.Item2;
			FSharpList<phTabble> eliminati = accumulated.Item4;
			// For runs TabbleDeleter on each element in list order, starting each one only after
			// the previous one completes; an empty list completes at once and the later stages
			// still run.
			FSharpAsync<Unit> deleteAll = ExtraTopLevelOperators.DefaultAsyncBuilder.For(Tabbles, mainRec.TabbleDeleter.Instance);
			// Delay keeps ActivateFpThenDelete from building its stage until the loop above has
			// finished.
			FSharpAsync<Unit> afterDelete = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainRec.ActivateFpThenDelete(Tabbles, uid, rulesDeleted, nonEliminatiPerPermessiInsuffInGeneral, nonEliminatiPerPermessiInsuff, eliminati));
			FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new mainRec.ReturnComputation5(afterDelete);
			return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindAccumulate(deleteAll, continuation));
		}
	}
	/// <summary>
	/// Bind whose computation yields the four-part tuple; the binder, ProcessAccumulatedTabbles,
	/// receives that tuple as its argument.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindAccumulated : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>, FSharpAsync<Unit>> binder;
		[DebuggerNonUserCode]
		internal AsyncBindAccumulated(FSharpAsync<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>> computation, FSharpFunc<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}
	/// <summary>
	/// Entry stage: folds the tabbles through DeleteTabbleStep for the user, then hands the final
	/// tuple to ProcessAccumulatedTabbles together with the same list and user.
	/// </summary>
	[Serializable]
	internal sealed class AccumulateTabblesStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpList<phTabble> Tabbles;
		public userData uid;
		[DebuggerNonUserCode]
		internal AccumulateTabblesStep(FSharpList<phTabble> tabbles, userData uid)
		{
			this.Tabbles = tabbles;
			this.uid = uid;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The seed holds the count at 0 and the three lists empty, in the same positions
			// ProcessAccumulatedTabbles reads back as Item1 to Item4.
			FSharpAsync<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>> accumulation = ListUtils.accumulateAsync(Tabbles, new mainRec.DeleteTabbleStep(uid), new Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>(0, FSharpList<phTabble>.Empty, FSharpList<phTabble>.Empty, FSharpList<phTabble>.Empty));
			FSharpFunc<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>, FSharpAsync<Unit>> continuation = new mainRec.ProcessAccumulatedTabbles(Tabbles, uid);
			return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindAccumulated(accumulation, continuation));
		}
	}
	/// <summary>
	/// Completes an async immediately with a stored (tabble, flag) pair by calling Success on the
	/// activation, with no further work scheduled.
	/// </summary>
	[Serializable]
	internal sealed class SuccessWithTabble : FSharpFunc<AsyncActivation<Tuple<phTabble, bool>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Tuple<phTabble, bool> value;
		[DebuggerNonUserCode]
		internal SuccessWithTabble(Tuple<phTabble, bool> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<phTabble, bool>> ctxt)
		{
			return AsyncActivation<Tuple<phTabble, bool>>.Success(ctxt, value);
		}
	}
	/// <summary>
	/// Binder that attaches the boolean from si_può_eliminare to the tabble it was created for; for
	/// example, a true result for tabble T yields (T, true).
	/// </summary>
	[Serializable]
	internal sealed class PairWithEliminableFlag : FSharpFunc<bool, FSharpAsync<Tuple<phTabble, bool>>>
	{
		public phTabble Tabble;
		[DebuggerNonUserCode]
		internal PairWithEliminableFlag(phTabble tabble)
		{
			this.Tabble = tabble;
		}

		public override FSharpAsync<Tuple<phTabble, bool>> Invoke(bool sipuo)
		{
			Tuple<phTabble, bool> pair = new Tuple<phTabble, bool>(Tabble, sipuo);
			return AsyncPrimitives.MakeAsync(new mainRec.SuccessWithTabble(pair));
		}
	}
	/// <summary>
	/// Runs the si_può_eliminare check and feeds its boolean to PairWithEliminableFlag.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindEliminable : FSharpFunc<AsyncActivation<Tuple<phTabble, bool>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<bool> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<bool, FSharpAsync<Tuple<phTabble, bool>>> binder;
		[DebuggerNonUserCode]
		internal AsyncBindEliminable(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<phTabble, bool>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<phTabble, bool>> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}
	/// <summary>
	/// Per-tabble check that produces an async of (tabble, result of si_può_eliminare for this
	/// user), so callers keep each tabble paired with its own answer.
	/// </summary>
	[Serializable]
	internal sealed class CheckEliminableTabble : FSharpFunc<Unit, FSharpAsync<Tuple<phTabble, bool>>>
	{
		public userData uid;
		public phTabble Tabble;
		[DebuggerNonUserCode]
		internal CheckEliminableTabble(userData uid, phTabble tabble)
		{
			this.uid = uid;
			this.Tabble = tabble;
		}

		public override FSharpAsync<Tuple<phTabble, bool>> Invoke(Unit unitVar)
		{
			FSharpAsync<bool> canDelete = dbFunctionsWithTransactions.si_può_eliminare(Tabble, uid);
			FSharpFunc<bool, FSharpAsync<Tuple<phTabble, bool>>> continuation = new mainRec.PairWithEliminableFlag(Tabble);
			return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindEliminable(canDelete, continuation));
		}
	}
	/// <summary>
	/// Predicate over the pairs made by CheckEliminableTabble that is true when the flag is false,
	/// so (T, false) gives true; the tabble is ignored. It holds no state, so one shared Instance
	/// serves all callers.
	/// </summary>
	[Serializable]
	internal sealed class NegateEliminableFlag : FSharpFunc<Tuple<phTabble, bool>, bool>
	{
		[DebuggerNonUserCode]
		internal NegateEliminableFlag()
		{
		}

		public override bool Invoke(Tuple<phTabble, bool> tupledArg)
		{
			phTabble tabble = tupledArg.Item1;
			bool canDelete = tupledArg.Item2;
			return !canDelete;
		}

		internal static readonly NegateEliminableFlag Instance;

		static NegateEliminableFlag()
		{
			NegateEliminableFlag.Instance = new NegateEliminableFlag();
		}
	}
	/// <summary>
	/// Stateless step that returns Misc.noActionA(), for branches where nothing needs doing; it is
	/// shared through Instance.
	/// </summary>
	[Serializable]
	internal sealed class NoActionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal NoActionStep()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return Misc.noActionA();
		}

		internal static readonly NoActionStep Instance;

		static NoActionStep()
		{
			NoActionStep.Instance = new NoActionStep();
		}
	}
	/// <summary>
	/// Returns true only for a PhysicalSetCase whose inner set has tag PtsTag; every other phTabble
	/// case, and a physical set with any other tag, gives false. It is stateless and shared through
	/// Instance.
	/// </summary>
	[Serializable]
	internal sealed class IsTagTabble : FSharpFunc<phTabble, bool>
	{
		[DebuggerNonUserCode]
		internal IsTagTabble()
		{
		}

		public override bool Invoke(phTabble ak)
		{
			if (ak is phTabble.PhysicalSetCase)
			{
				phTabble.PhysicalSetCase pts = (phTabble.PhysicalSetCase)(ak);
				if (pts.Item.Tag == physicalTabbleSet.Tags.PtsTag)
				{
					return true;
				}
			}
			return false;
		}

		internal static readonly IsTagTabble Instance;

		static IsTagTabble()
		{
			IsTagTabble.Instance = new IsTagTabble();
		}
	}
	[Serializable]
	internal sealed partial class EmptyAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// Takes no arguments and sets no fields, so every instance behaves alike.
		/// </summary>
		[DebuggerNonUserCode]
		internal EmptyAsyncStep2()
		{
		}
	}
}
