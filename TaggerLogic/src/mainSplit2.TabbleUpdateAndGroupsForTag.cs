/*
 * Builds F# asynchronous workflows from function objects. Each step is an FSharpFunc whose Invoke
 * either returns an FSharpAsync made with AsyncPrimitives.MakeAsync, or receives an
 * AsyncActivation and calls AsyncPrimitives.Bind or AsyncActivation.Success. DispatchTreeRebuild
 * leads through UnitBindChain and TreeRebuildAndDispatch to RebuildAksAfterDbUpdate, and ends with
 * an immediate unit result. TabbleUpdateRunner carries the same four captured values on to
 * TabbleUpdateState. GroupsFetchRunner sequences Tabbles_decl.bg() before GroupsQuery, and the
 * stateless steps are shared through static instances.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Reflection;
using System;
using System.CodeDom;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit2
{
	internal sealed partial class TabbleListBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// Stores the list-producing computation and the binder that receives its phTabble list;
		/// nothing runs until Invoke is called with an activation.
		/// </summary>
		[DebuggerNonUserCode]
		internal TabbleListBindStep(FSharpAsync<FSharpList<phTabble>> computation, FSharpFunc<FSharpList<phTabble>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Bind runs computation under ctxt and feeds its list to binder, whose async then
			// completes ctxt; if computation fails or is cancelled, binder is skipped and ctxt's
			// exception or cancellation continuation receives it.
			return AsyncPrimitives.Bind<Unit, FSharpList<phTabble>>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class TabbleUpdateState<TUid, TValue> : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Curried callback taking an aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni value, a list
		/// of (phTabble, optional TValue, bringIntoView) triples and a TUid; the constructor stores
		/// it unapplied.
		/// </summary>
		public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

		public wnd_change_category wnd;

		/// <summary>
		/// TabbleUpdateRunner passes its own ists_non_neg list here unchanged.
		/// </summary>
		public FSharpList<AkaEntry> ists_non_neg;

		public TUid uid;

		/// <summary>
		/// Only stores the four values; construction starts no async work.
		/// </summary>
		[DebuggerNonUserCode]
		internal TabbleUpdateState(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, wnd_change_category wnd, FSharpList<AkaEntry> ists_non_neg, TUid uid)
		{
			this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
			this.wnd = wnd;
			this.ists_non_neg = ists_non_neg;
			this.uid = uid;
		}
	}

	/// <summary>
	/// Unit-to-unit bind step; TabbleUpdateRunner uses it to run disp() and then hand control to
	/// TabbleUpdateState.
	/// </summary>
	[Serializable]
	internal sealed class UnitBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal UnitBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// The binder receives unit, so only completion of computation, not any value, is
			// passed along.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Entry factory of the update chain; each Invoke builds a new chain over the same captured
	/// references, so two invocations yield two independent asyncs.
	/// </summary>
	[Serializable]
	internal sealed class TabbleUpdateRunner<TUid, TValue> : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

		public wnd_change_category wnd;

		public FSharpList<AkaEntry> ists_non_neg;

		public TUid uid;

		[DebuggerNonUserCode]
		internal TabbleUpdateRunner(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, wnd_change_category wnd, FSharpList<AkaEntry> ists_non_neg, TUid uid)
		{
			this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
			this.wnd = wnd;
			this.ists_non_neg = ists_non_neg;
			this.uid = uid;
		}
		/// <summary>
		/// Tabbles_decl.disp() is awaited first, so TabbleUpdateState only runs after it completes, on
		/// whatever context Dispatch leaves the continuation on.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// disp() itself is called as soon as Invoke runs; the async it returns executes only
			// when the returned workflow is started.
			FSharpAsync<Unit> computation = Tabbles_decl.disp();
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = new TabbleUpdateState<TUid, TValue>(onAksModifiedInDbUpdateDesktopAndFps, wnd, ists_non_neg, uid);
			// MakeAsync wraps the bind step without starting it, so the caller decides when and on
			// what thread the chain begins.
			return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep2(computation, binder));
		}
	}

	/// <summary>
	/// Activation step that completes immediately with unit; compiled F# represents the unit value
	/// as null, which is why Success receives null.
	/// </summary>
	[Serializable]
	internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerNonUserCode]
		internal UnitSuccessReturn()
		{
		}
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		/// <summary>
		/// Holds no state, so this one instance is shared by every caller, including
		/// UnitAsyncFactory2.
		/// </summary>
		internal static readonly UnitSuccessReturn UnitSuccessInstance = new UnitSuccessReturn();
	}

	/// <summary>
	/// Binder that ignores its unit argument and returns an async that succeeds at once;
	/// TreeRebuildAndDispatch binds it after the rebuild so the chain ends with unit and adds no
	/// work.
	/// </summary>
	[Serializable]
	internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal UnitAsyncFactory2()
		{
		}
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Every Invoke wraps the same shared UnitSuccessInstance, so each returned async is a
			// new wrapper over one step.
			return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessReturn.UnitSuccessInstance);
		}

		internal static readonly UnitAsyncFactory2 UnitAsyncFactoryInstance = new UnitAsyncFactory2();
	}

	/// <summary>
	/// Same unit-to-unit bind as UnitBindStep2; TreeRebuildAndDispatch uses this one to sequence
	/// the rebuild before the empty tail.
	/// </summary>
	[Serializable]
	internal sealed class UnitBindContinuation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal UnitBindContinuation3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Binder that DispatchTreeRebuild runs after disp(); the class declares its type parameters as
	/// TValue, TUid but passes them to RebuildAksAfterDbUpdate as TUid, TValue, so callers supply
	/// them in the class's order.
	/// </summary>
	[Serializable]
	internal sealed class TreeRebuildAndDispatch<TValue, TUid> : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

		public wnd_change_category wnd;

		public FSharpList<AkaEntry> ists_non_neg;

		public TUid uid;

		[DebuggerNonUserCode]
		internal TreeRebuildAndDispatch(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, wnd_change_category wnd, FSharpList<AkaEntry> ists_non_neg, TUid uid)
		{
			this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
			this.wnd = wnd;
			this.ists_non_neg = ists_non_neg;
			this.uid = uid;
		}
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// RebuildAksAfterDbUpdate is called when Invoke runs, with null as its fifth argument;
			// the async it returns runs only once the chain is started.
			FSharpAsync<Unit> computation = RebuildAksAfterDbUpdate<TUid, TValue>(onAksModifiedInDbUpdateDesktopAndFps, wnd, ists_non_neg, uid, null);
			// Binding to the immediate-success factory keeps the overall result unit without
			// adding any further step.
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory2.UnitAsyncFactoryInstance;
			return AsyncPrimitives.MakeAsync<Unit>(new UnitBindContinuation3(computation, binder));
		}
	}

	/// <summary>
	/// Behaves like UnitBindStep2 and UnitBindContinuation3; DispatchTreeRebuild is the one that
	/// builds it.
	/// </summary>
	[Serializable]
	internal sealed class UnitBindChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal UnitBindChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Sequencing point between Tabbles_decl.disp() and the tree rebuild.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Entry factory of the rebuild chain; holds the same four values as TabbleUpdateRunner but
	/// leads to RebuildAksAfterDbUpdate instead of TabbleUpdateState.
	/// </summary>
	[Serializable]
	internal sealed class DispatchTreeRebuild<TValue, TUid> : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

		public wnd_change_category wnd;

		public FSharpList<AkaEntry> ists_non_neg;

		public TUid uid;

		[DebuggerNonUserCode]
		internal DispatchTreeRebuild(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TValue>, bringIntoView>>, FSharpFunc<TUid, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, wnd_change_category wnd, FSharpList<AkaEntry> ists_non_neg, TUid uid)
		{
			this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
			this.wnd = wnd;
			this.ists_non_neg = ists_non_neg;
			this.uid = uid;
		}
		/// <summary>
		/// Same pattern as TabbleUpdateRunner: await Tabbles_decl.disp(), then hand off to
		/// TreeRebuildAndDispatch. The four captured values are passed through unchanged.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> computation = Tabbles_decl.disp();
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = new TreeRebuildAndDispatch<TValue, TUid>(onAksModifiedInDbUpdateDesktopAndFps, wnd, ists_non_neg, uid);
			return AsyncPrimitives.MakeAsync<Unit>(new UnitBindChain(computation, binder));
		}
	}

	/// <summary>
	/// Predicate over AkaEntry that returns true for entries whose InitData.uiuIsInDb flag is false
	/// and false for entries marked as in the database.
	/// </summary>
	[Serializable]
	internal sealed class NotInDbFilter : FSharpFunc<AkaEntry, bool>
	{
		[DebuggerNonUserCode]
		internal NotInDbFilter()
		{
		}
		public override bool Invoke(AkaEntry entry)
		{
			return !entry.InitData.uiuIsInDb;
		}

		/// <summary>
		/// Stateless, so one shared instance serves every filtering call.
		/// </summary>
		internal static readonly NotInDbFilter NotInDbFilterInstance = new NotInDbFilter();
	}

	/// <summary>
	/// Unit binder that ignores its argument and returns whatever Misc.noActionA() produces.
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
			// noActionA() is called again on each Invoke; nothing is cached in this class.
			return Misc.noActionA();
		}

		internal static readonly NoActionStep Instance = new NoActionStep();
	}

	/// <summary>
	/// Activation step that completes at once with a captured optional group list, passed to
	/// Success as is, whether Some or None.
	/// </summary>
	[Serializable]
	internal sealed class GroupsOptionReturn : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> value;

		[DebuggerNonUserCode]
		internal GroupsOptionReturn(FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> value)
		{
			this.value = value;
		}
		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> ctxt)
		{
			return AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Same behaviour as GroupsOptionReturn: captures a value and hands it to Success unchanged.
	/// </summary>
	[Serializable]
	internal sealed class GroupsOptionSuccess : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> value;

		[DebuggerNonUserCode]
		internal GroupsOptionSuccess(FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> value)
		{
			this.value = value;
		}
		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> ctxt)
		{
			return AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed partial class GroupsQuery : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>>
	{
		/// <summary>
		/// Tag given to the constructor; kept alongside Context for the group lookup.
		/// </summary>
		public phTag tag;

		/// <summary>
		/// Database context passed in as dd. The query uses it after the switch to Tabbles_decl.bg().
		/// </summary>
		public tabblesEntities Context;

		/// <summary>
		/// The parameter dd is stored as Context; GroupsFetchRunner passes its own Context here.
		/// </summary>
		[DebuggerNonUserCode]
		internal GroupsQuery(phTag tag, tabblesEntities dd)
		{
			this.tag = tag;
			this.Context = dd;
		}
	}

	/// <summary>
	/// Bind step whose first part yields unit and whose binder yields the optional group list, so
	/// the activation's result comes from the binder alone.
	/// </summary>
	[Serializable]
	internal sealed class GroupsBindStep : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>> binder;

		[DebuggerNonUserCode]
		internal GroupsBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}
		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> ctxt)
		{
			// Type arguments read as result first, then the computation's type: the unit from bg()
			// is discarded and the binder's option becomes the result.
			return AsyncPrimitives.Bind<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Unit-taking factory for the group chain; each Invoke rebuilds the bg()-then-query sequence
	/// from the same tag and context.
	/// </summary>
	[Serializable]
	internal sealed class GroupsFetchRunner : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>>
	{
		public phTag tag;

		public tabblesEntities Context;

		[DebuggerNonUserCode]
		internal GroupsFetchRunner(phTag tag, tabblesEntities dd)
		{
			this.tag = tag;
			this.Context = dd;
		}
		public override FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> Invoke(Unit unitVar)
		{
			// Tabbles_decl.bg() is awaited before GroupsQuery is invoked, so the group lookup runs only
			// after that switch has completed.
			FSharpAsync<Unit> computation = Tabbles_decl.bg();
			// A new GroupsQuery per Invoke, carrying the same tag and context references.
			FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>> binder = new GroupsQuery(tag, Context);
			return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>(new GroupsBindStep(computation, binder));
		}
	}

	[Serializable]
	internal sealed partial class DeferredGroupsForTag : FSharpFunc<tabblesEntities, FSharpAsync<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>>
	{
		/// <summary>
		/// Only the tag is captured here; the tabblesEntities context comes in as this function's
		/// argument, so one instance can be applied to whichever context a caller supplies.
		/// </summary>
		public phTag tag;

		[DebuggerNonUserCode]
		internal DeferredGroupsForTag(phTag tag)
		{
			this.tag = tag;
		}
	}
}
