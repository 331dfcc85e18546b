/*
 * Builds the F# async pieces that produce a list of ctInDbFormat values sorted by their logical
 * names, along with the ctsFromFolders results and the tabble filters used next to them. Sorting
 * works by pairing each ct with its name, sorting the pairs and then dropping the names. Each
 * Return* class is a continuation that completes an async with a value it already holds. Each
 * Bind* class runs one async computation and hands its result to a binder, which lets later steps
 * wait for earlier ones. The partial closures keep the values that continuation code needs.
 */
using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using TaggerLibCSharp;
using Xceed.Wpf.Toolkit;
using static Tabbles_decl;
using ctsFromFolders = dbFunctionsWithTransactions.ctsFromFolders;

public static partial class mainSplit2
{
	internal sealed partial class CtNameComparison : FSharpFunc<Tuple<ctInDbFormat, string>, FSharpFunc<Tuple<ctInDbFormat, string>, int>>
	{
		/// <summary>
		/// Curried comparer: given the first (ct, name) pair, it returns a function that compares
		/// that pair against a second one, which is the shape ListModule.SortWith expects.
		/// </summary>
		public override FSharpFunc<Tuple<ctInDbFormat, string>, int> Invoke(
			Tuple<ctInDbFormat, string> tupledArg0)
		{
			// Only the first pair is unpacked here; the returned DescendingAlphabeticComparison
			// receives the second pair when it is called.
			ctInDbFormat item = tupledArg0.Item1;
			string item2 = tupledArg0.Item2;
			return new DescendingAlphabeticComparison(item, item2);
		}

		internal static readonly CtNameComparison Instance = new CtNameComparison();
	}

	[Serializable]
	internal sealed class CtWithLogicalName : FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>>
	{
		[DebuggerNonUserCode]
		internal CtWithLogicalName()
		{
		}

		/// <summary>
		/// Works out each name once per element before sorting, so the comparer reads the stored
		/// string instead of calling Misc.getNameOfLogicalTaggable on every comparison.
		/// </summary>
		public override Tuple<ctInDbFormat, string> Invoke(ctInDbFormat ct)
		{
			return new Tuple<ctInDbFormat, string>(ct, Misc.getNameOfLogicalTaggable(ct));
		}

		internal static readonly CtWithLogicalName Instance = new CtWithLogicalName();
	}

	[Serializable]
	internal sealed class SortedCtListProducer : FSharpFunc<Unit, FSharpList<ctInDbFormat>>
	{
		public FSharpList<ctInDbFormat> cts;

		[DebuggerNonUserCode]
		internal SortedCtListProducer(FSharpList<ctInDbFormat> cts)
		{
			this.cts = cts;
		}

		public override FSharpList<ctInDbFormat> Invoke(Unit unitVar0)
		{
			// Pairs each ct with its name, sorts the pairs with CtNameComparison, then maps each
			// pair back to its ct. For three input cts this gives three pairs, then three sorted
			// pairs, then three cts in the new order. An empty list stays empty. List.sortWith is
			// stable, so cts whose pairs compare as equal keep their input order.
			return ListModule.Map<Tuple<ctInDbFormat, string>, ctInDbFormat>(TakeCtFromNamePair.NameTupleSelector, ListModule.SortWith<Tuple<ctInDbFormat, string>>(CtNameComparison.Instance, ListModule.Map<ctInDbFormat, Tuple<ctInDbFormat, string>>(CtWithLogicalName.Instance, cts)));
		}
	}

	[Serializable]
	internal sealed class ReturnCtList : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
	{
		public FSharpList<ctInDbFormat> ResultCts;

		[DebuggerNonUserCode]
		internal ReturnCtList(FSharpList<ctInDbFormat> re)
		{
			this.ResultCts = re;
		}

		/// <summary>
		/// Completes the async at once with the list computed earlier; no work is done here.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
		{
			return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, ResultCts);
		}
	}

	[Serializable]
	internal sealed class SortedCtListAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
	{
		public FSharpList<ctInDbFormat> cts;

		[DebuggerNonUserCode]
		internal SortedCtListAsync(FSharpList<ctInDbFormat> cts)
		{
			this.cts = cts;
		}

		public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(Unit _arg8)
		{
			// The sort runs synchronously at this point, inside DriveLogger.warnIfTakesTooLong, on
			// whatever thread invokes this binder. The async returned below only hands over the
			// finished list.
			FSharpList<ctInDbFormat> a = DriveLogger.warnIfTakesTooLong<FSharpList<ctInDbFormat>>(new SortedCtListProducer(cts));
			return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new ReturnCtList(a));
		}
	}

	[Serializable]
	internal sealed class BindAsyncCtList : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder;

		[DebuggerNonUserCode]
		internal BindAsyncCtList(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Runs computation to completion first and then calls binder with its unit result, so the
		/// list work in binder follows it in order.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
		{
			return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class DeferredCtListState<a> : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
	{
		/// <summary>
		/// Kept so it can be passed on unchanged to the continuation that runs after the bg step.
		/// </summary>
		public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;

		public a Payload;

		public FSharpList<ctInDbFormat> cts;

		[DebuggerNonUserCode]
		internal DeferredCtListState(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, a dp, FSharpList<ctInDbFormat> cts)
		{
			this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
			this.Payload = dp;
			this.cts = cts;
		}
	}

	[Serializable]
	internal sealed class BindCtListAsync : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder;

		[DebuggerNonUserCode]
		internal BindCtListAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Bind step used by DeferredCtListAsync: it waits for the Tabbles_decl.bg() computation,
		/// then continues with a DeferredCtListState.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
		{
			return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class DeferredCtListAsync<a> : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
	{
		public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;

		public a dp;

		public FSharpList<ctInDbFormat> cts;

		[DebuggerNonUserCode]
		internal DeferredCtListAsync(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, a dp, FSharpList<ctInDbFormat> cts)
		{
			this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
			this.dp = dp;
			this.cts = cts;
		}

		public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(Unit unitVar)
		{
			// The binder starts only after Tabbles_decl.bg() completes, so the list work never runs
			// before that step.
			FSharpAsync<Unit> computation = Tabbles_decl.bg();
			// Moves the same three captured values into the continuation so they are still
			// available once the bg computation has finished.
			FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder = new DeferredCtListState<a>(funThatThrowsIfYouLostAccessToThisFp, dp, cts);
			return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new BindCtListAsync(computation, binder));
		}
	}

	[Serializable]
	internal sealed class ReturnCtsFromFolders : FSharpFunc<AsyncActivation<ctsFromFolders>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ctsFromFolders value;

		[DebuggerNonUserCode]
		internal ReturnCtsFromFolders(ctsFromFolders value)
		{
			this.value = value;
		}

		/// <summary>
		/// Completes the ctsFromFolders async with the stored value; the result is fixed when the
		/// object is constructed.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<ctsFromFolders> ctxt)
		{
			return AsyncActivation<ctsFromFolders>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed class DefaultCtsFromFoldersAsync : FSharpFunc<Unit, FSharpAsync<ctsFromFolders>>
	{
		[DebuggerNonUserCode]
		internal DefaultCtsFromFoldersAsync()
		{
		}

		/// <summary>
		/// Fallback result: returns ctsFromFolders.NonCiSonoCartelleAperte at once, without reading
		/// any folders.
		/// </summary>
		public override FSharpAsync<ctsFromFolders> Invoke(Unit _arg1)
		{
			ctsFromFolders value = ctsFromFolders.NonCiSonoCartelleAperte;
			return AsyncPrimitives.MakeAsync<ctsFromFolders>(new ReturnCtsFromFolders(value));
		}

		internal static readonly DefaultCtsFromFoldersAsync Instance = new DefaultCtsFromFoldersAsync();
	}

	[Serializable]
	internal sealed class BindCtsFromFoldersAsync : FSharpFunc<AsyncActivation<ctsFromFolders>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<ctsFromFolders>> binder;

		[DebuggerNonUserCode]
		internal BindCtsFromFoldersAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<ctsFromFolders>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Waits for the unit computation and then runs binder, which produces the ctsFromFolders
		/// result.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<ctsFromFolders> ctxt)
		{
			return AsyncPrimitives.Bind<ctsFromFolders, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class ActiveTabbleSelector : FSharpFunc<activeTabbleAndData, phTabble>
	{
		[DebuggerNonUserCode]
		internal ActiveTabbleSelector()
		{
		}

		/// <summary>
		/// Projection used to map each active tabble entry to the tabble currently shown in its
		/// tab.
		/// </summary>
		public override phTabble Invoke(activeTabbleAndData at)
		{
			return at.atdAt.CurrentTab;
		}

		internal static readonly ActiveTabbleSelector Instance = new ActiveTabbleSelector();
	}

	[Serializable]
	internal sealed class FolderTabbleFilter : FSharpFunc<phTabble, bool>
	{
		[DebuggerNonUserCode]
		internal FolderTabbleFilter()
		{
		}

		/// <summary>
		/// Returns true only for a PhysicalSetCase whose set carries the PtsFolder tag. Every other
		/// phTabble case, and a physical set with any other tag, gives false.
		/// </summary>
		public override bool Invoke(phTabble _arg2)
		{
			if (_arg2 is phTabble.PhysicalSetCase)
			{
				phTabble.PhysicalSetCase pts = (phTabble.PhysicalSetCase)_arg2;
				if (pts.Item.Tag == physicalTabbleSet.Tags.PtsFolder)
				{
					return true;
				}
			}
			return false;
		}

		internal static readonly FolderTabbleFilter Instance = new FolderTabbleFilter();
	}

	[Serializable]
	internal sealed class IsChildOfFolderShortcut : FSharpFunc<phTabble, bool>
	{
		public logicalFolderShortcut fs;

		[DebuggerNonUserCode]
		internal IsChildOfFolderShortcut(logicalFolderShortcut fs)
		{
			this.fs = fs;
		}

		/// <summary>
		/// Predicate that captures one folder shortcut and tests each candidate tabble against it
		/// through Misc.folderTabbleIsParentOfTabble, passing the shortcut first.
		/// </summary>
		public override bool Invoke(phTabble fs2)
		{
			return Misc.folderTabbleIsParentOfTabble(fs, fs2);
		}
	}

	[Serializable]
	internal sealed class ReturnCtListValue : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpList<ctInDbFormat> value;

		[DebuggerNonUserCode]
		internal ReturnCtListValue(FSharpList<ctInDbFormat> value)
		{
			this.value = value;
		}

		/// <summary>
		/// Used by OptionCtListToAsync when there is no list; it succeeds with the empty list
		/// chosen there.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
		{
			return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed class ReturnCtListFromState : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
	{
		public FSharpList<ctInDbFormat> cts;

		[DebuggerNonUserCode]
		internal ReturnCtListFromState(FSharpList<ctInDbFormat> cts)
		{
			this.cts = cts;
		}

		/// <summary>
		/// Used by OptionCtListToAsync when a list is present; it succeeds with that list
		/// unchanged.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
		{
			return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, cts);
		}
	}

	[Serializable]
	internal sealed class OptionCtListToAsync : FSharpFunc<FSharpOption<FSharpList<ctInDbFormat>>, FSharpAsync<FSharpList<ctInDbFormat>>>
	{
		[DebuggerNonUserCode]
		internal OptionCtListToAsync()
		{
		}

		/// <summary>
		/// F# represents None as null, so a null mcts means no list. For None the result is an
		/// empty list. For Some [x; y] the result is [x; y]. Both branches finish with an async
		/// that succeeds with the value held in a.
		/// </summary>
		public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(FSharpOption<FSharpList<ctInDbFormat>> mcts)
		{
			// The empty-list default is chosen here so that no caller ever receives None.
			FSharpList<ctInDbFormat> a = mcts == null ? FSharpList<ctInDbFormat>.Empty : mcts.Value;
			if (mcts == null)
			{
				return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new ReturnCtListValue(a));
			}
			return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new ReturnCtListFromState(a));
		}

		internal static readonly OptionCtListToAsync Instance = new OptionCtListToAsync();
	}

	[Serializable]
	internal sealed class BindOptionCtListAsync : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<FSharpOption<FSharpList<ctInDbFormat>>, FSharpAsync<FSharpList<ctInDbFormat>>> binder;

		[DebuggerNonUserCode]
		internal BindOptionCtListAsync(FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> computation, FSharpFunc<FSharpOption<FSharpList<ctInDbFormat>>, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Waits for the optional list and then lets binder (usually OptionCtListToAsync) turn it
		/// into a plain list, which may be empty.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
		{
			return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, FSharpOption<FSharpList<ctInDbFormat>>>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class LoadTabblesClosure : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
	{
		/// <summary>
		/// Captured panel passed on to the continuation code.
		/// </summary>
		public wnd_file_panel fp;

		/// <summary>
		/// Physical tabble sets captured for the continuation.
		/// </summary>
		public FSharpList<physicalTabbleSet> set;

		/// <summary>
		/// Open folder shortcuts captured for the continuation. Each one can feed an
		/// IsChildOfFolderShortcut predicate.
		/// </summary>
		public FSharpList<logicalFolderShortcut> openFshortcuts;

		[DebuggerNonUserCode]
		internal LoadTabblesClosure(wnd_file_panel fp, FSharpList<physicalTabbleSet> set, FSharpList<logicalFolderShortcut> openFshortcuts)
		{
			this.fp = fp;
			this.set = set;
			this.openFshortcuts = openFshortcuts;
		}
	}

	[Serializable]
	internal sealed class ReturnCtsFromFoldersValue : FSharpFunc<AsyncActivation<ctsFromFolders>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ctsFromFolders value;

		[DebuggerNonUserCode]
		internal ReturnCtsFromFoldersValue(ctsFromFolders value)
		{
			this.value = value;
		}

		/// <summary>
		/// Same behavior as ReturnCtsFromFolders: it completes the async with the ctsFromFolders
		/// value given at construction.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<ctsFromFolders> ctxt)
		{
			return AsyncActivation<ctsFromFolders>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed partial class CtsFromFolderHolder : FSharpFunc<Unit, FSharpAsync<ctsFromFolders>>
	{
		/// <summary>
		/// Cts gathered from folders, stored for the continuation that builds the ctsFromFolders
		/// result.
		/// </summary>
		public FSharpList<ctInDbFormat> ctsFromFolder;

		[DebuggerNonUserCode]
		internal CtsFromFolderHolder(FSharpList<ctInDbFormat> ctsFromFolder)
		{
			this.ctsFromFolder = ctsFromFolder;
		}
	}
}
