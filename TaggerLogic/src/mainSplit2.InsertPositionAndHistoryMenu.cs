/*
 * Builds F# async closures for three jobs and adds small predicates and handlers around them. In
 * the folder stage, a list of ctInDbFormat either goes straight on after Tabbles_decl.disp(), or
 * goes after Tabbles_decl.bg() into a sorting workflow whose output FoldersWorkflowStarter turns
 * into ctsFromFolders. In the position search, an async, curried comparer walks a list one element
 * at a time and returns the index at which a new element should be inserted. Bind adapters link
 * each stage to the next, so no continuation runs before the async it waits on has finished. The
 * remaining classes filter and order the visited-location history and tabbles, and attach or
 * detach MenuItem click handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;

using ctsFromFolders = dbFunctionsWithTransactions.ctsFromFolders;

public static partial class mainSplit2
{
  internal sealed partial class FolderScanContinuation<a> : FSharpFunc<Unit, FSharpAsync<ctsFromFolders>>
  {
    /// <summary>
    /// Builds a two-stage async. The delayed SortingDecisionWorkflow, built from the captured
    /// values and ctsFromFolder, yields a list of ctInDbFormat, and FoldersWorkflowStarter.Instance
    /// maps that list to ctsFromFolders. Because of Delay, the workflow's body runs only when the
    /// returned async is started, not when Invoke returns.
    /// </summary>
    public override FSharpAsync<ctsFromFolders> Invoke(Unit _arg6)
    {
      FSharpAsync<FSharpList<ctInDbFormat>> arg00 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<ctInDbFormat>>(new SortingDecisionWorkflow<a>(funThatThrowsIfYouLostAccessToThisFp, fp, dp, uid, faiIlSortingDeiFile, ctsFromFolder));
      FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<ctsFromFolders>> arg10 = FoldersWorkflowStarter.Instance;
      return AsyncPrimitives.MakeAsync(new AsyncBindListContinuation(arg00, arg10));
    }
  }

  /// <summary>
  /// Adapter that runs a unit-returning async and then a continuation that yields ctsFromFolders.
  /// FoldersPipelineStep uses it on both of its branches. Invoke hands off to AsyncPrimitives.Bind,
  /// so the binder runs only after computation succeeds. An exception or a cancellation in
  /// computation skips the binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindContinuation2 : FSharpFunc<AsyncActivation<ctsFromFolders>, AsyncReturn>
  {
    /// <summary>
    /// Runs first; the binder receives only its Unit result.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    /// <summary>
    /// Produces the next async after computation has completed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<ctsFromFolders>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<ctsFromFolders>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<ctsFromFolders> ctxt)
    {
      return AsyncPrimitives.Bind<ctsFromFolders, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Continuation that receives the list derived from folders and picks how the folder stage goes
  /// on, according to adHocPipelineForFoldersIsActive. It holds the same captured values
  /// FolderScanContinuation needs, so the bg() branch can build the scan from them.
  /// </summary>
  [Serializable]
  internal sealed class FoldersPipelineStep<a> : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<ctsFromFolders>>
  {
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;

    public wnd_file_panel fp;

    public a dp;

    public userData uid;

    /// <summary>
    /// Passed unchanged to FolderScanContinuation and from there to SortingDecisionWorkflow; this
    /// class never reads it itself.
    /// </summary>
    public bool faiIlSortingDeiFile;

    /// <summary>
    /// Chooses the branch in Invoke. True runs the folder scan after bg(); false wraps
    /// ctsFromFolder in CtsFromFolderHolder after disp().
    /// </summary>
    public bool adHocPipelineForFoldersIsActive;

    [DebuggerNonUserCode]
    internal FoldersPipelineStep(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, a dp, userData uid, bool faiIlSortingDeiFile, bool adHocPipelineForFoldersIsActive)
    {
      this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
      this.fp = fp;
      this.dp = dp;
      this.uid = uid;
      this.faiIlSortingDeiFile = faiIlSortingDeiFile;
      this.adHocPipelineForFoldersIsActive = adHocPipelineForFoldersIsActive;
    }

    public override FSharpAsync<ctsFromFolders> Invoke(FSharpList<ctInDbFormat> ctsFromFolder)
    {
      // When the ad hoc folder pipeline is active this branch is empty, so control falls through
      // to the Tabbles_decl.bg() path below. Otherwise the list is handed on after Tabbles_decl.disp() and this
      // method returns early.
      if (adHocPipelineForFoldersIsActive)
      {
      }
      else
      {
        FSharpAsync<Unit> arg00 = Tabbles_decl.disp();
        FSharpFunc<Unit, FSharpAsync<ctsFromFolders>> arg10 = new CtsFromFolderHolder(ctsFromFolder);
        return AsyncPrimitives.MakeAsync(new AsyncBindContinuation2(arg00, arg10));
      }
      // Reached only when adHocPipelineForFoldersIsActive is true. The folder scan runs after
      // Tabbles_decl.bg() completes, and ctsFromFolder is passed along unchanged.
      FSharpAsync<Unit> arg0 = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<ctsFromFolders>> arg1 = new FolderScanContinuation<a>(funThatThrowsIfYouLostAccessToThisFp, fp, dp, uid, faiIlSortingDeiFile, ctsFromFolder);
      return AsyncPrimitives.MakeAsync(new AsyncBindContinuation2(arg0, arg1));
    }
  }

  /// <summary>
  /// Has the same bind shape as AsyncBindContinuation2, except that the first async yields a list
  /// of ctInDbFormat, which is fed to the binder. FolderScanContinuation uses it to chain the
  /// sorting workflow into FoldersWorkflowStarter.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindListContinuation : FSharpFunc<AsyncActivation<ctsFromFolders>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<ctInDbFormat>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<ctsFromFolders>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindListContinuation(FSharpAsync<FSharpList<ctInDbFormat>> computation, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<ctsFromFolders>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<ctsFromFolders> ctxt)
    {
      return AsyncPrimitives.Bind<ctsFromFolders, FSharpList<ctInDbFormat>>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class FileFilterContext<a> : FSharpFunc<Unit, FSharpAsync<ctsFromFolders>>
  {
    /// <summary>
    /// An F# option, so it may be None; it is stored here with the other values the folder workflow
    /// needs.
    /// </summary>
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;

    public wnd_file_panel fp;

    public a dp;

    public userData uid;

    public string file_filter_untrimmed;

    public bool faiIlSortingDeiFile;

    [DebuggerNonUserCode]
    internal FileFilterContext(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, a dp, userData uid, string file_filter_untrimmed, bool faiIlSortingDeiFile)
    {
      this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
      this.fp = fp;
      this.dp = dp;
      this.uid = uid;
      this.file_filter_untrimmed = file_filter_untrimmed;
      this.faiIlSortingDeiFile = faiIlSortingDeiFile;
    }
  }

  /// <summary>
  /// Final step when the remaining list is empty. It completes with curPos, which has gone up by
  /// one for each element compared. A new element that no comparison stopped before therefore lands
  /// after all of them.
  /// </summary>
  [Serializable]
  internal sealed class EmptyListPositionResult : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    public int curPos;

    [DebuggerNonUserCode]
    internal EmptyListPositionResult(int curPos)
    {
      this.curPos = curPos;
    }

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncActivation<int>.Success(ctxt, curPos);
    }
  }

  /// <summary>
  /// Final step when compare returned -1. It completes with the index of the element just compared,
  /// so the new element goes in front of it.
  /// </summary>
  [Serializable]
  internal sealed class EndOfListPositionResult : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    public int curPos;

    [DebuggerNonUserCode]
    internal EndOfListPositionResult(int curPos)
    {
      this.curPos = curPos;
    }

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncActivation<int>.Success(ctxt, curPos);
    }
  }

  /// <summary>
  /// Continuation that runs on the result of compare(newEl)(head). Only exactly -1 ends the search;
  /// any other value, including other negative numbers such as -2, carries on through
  /// calcPositionToInsert with the tail t and curPos + 1.
  /// </summary>
  [Serializable]
  internal sealed class CalcPositionContinuation<a, b> : FSharpFunc<int, FSharpAsync<int>>
  {
    public a newEl;

    public FSharpFunc<a, FSharpFunc<b, FSharpAsync<int>>> compare;

    public int curPos;

    public FSharpList<b> t;

    [DebuggerNonUserCode]
    internal CalcPositionContinuation(a newEl, FSharpFunc<a, FSharpFunc<b, FSharpAsync<int>>> compare, int curPos, FSharpList<b> t)
    {
      this.newEl = newEl;
      this.compare = compare;
      this.curPos = curPos;
      this.t = t;
    }

    public override FSharpAsync<int> Invoke(int co)
    {
      // The match is exact, so a comparer that returns -2 for "less than" never stops the walk
      // here.
      if (co == -1)
      {
        return AsyncPrimitives.MakeAsync(new EndOfListPositionResult(curPos));
      }
      return calcPositionToInsert(newEl, compare, t, curPos + 1);
    }
  }

  /// <summary>
  /// Bind adapter from an int-producing async to an int-producing continuation; it links each
  /// compare call to CalcPositionContinuation.
  /// </summary>
  [Serializable]
  internal sealed class PositionBindStep : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<int> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpAsync<int>> binder;

    [DebuggerNonUserCode]
    internal PositionBindStep(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<int>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncPrimitives.Bind<int, int>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class InsertPositionComputation<a, b> : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public a newEl;

    public FSharpFunc<a, FSharpFunc<b, FSharpAsync<int>>> compare;

    public FSharpList<b> li;

    public int curPos;

    [DebuggerNonUserCode]
    internal InsertPositionComputation(a newEl, FSharpFunc<a, FSharpFunc<b, FSharpAsync<int>>> compare, FSharpList<b> li, int curPos)
    {
      this.newEl = newEl;
      this.compare = compare;
      this.li = li;
      this.curPos = curPos;
    }

    /// <summary>
    /// Example: li = [x0; x1; x2] with curPos = 0, and compare returns 1 and then -1. Step one
    /// compares newEl with x0, gets 1 and continues with [x1; x2] at curPos 1. Step two gets -1
    /// from x1 and completes with 1. If no comparison returns -1, the walk reaches the empty list
    /// and completes with 3.
    /// </summary>
    public override FSharpAsync<int> Invoke(Unit _arg1)
    {
      // Runs before every comparison and once more when the list is empty, so the check is
      // repeated at every step of the walk.
      Tabbles_decl.verificaCheLaGuiNonSiaBloccata();
      if (!li.IsEmpty)
      {
        // Read only after IsEmpty has proved false, so both hold the real head and tail, not the
        // default or null fallback.
        FSharpList<b> tailOrNull = (li).TailOrNull;
        b headOrDefault = (li).HeadOrDefault;
        // compare is curried: it is applied to newEl first and then to the list element, and the
        // async it returns is awaited before the next step is chosen.
        FSharpAsync<int> arg00 = compare.Invoke(newEl).Invoke(headOrDefault);
        FSharpFunc<int, FSharpAsync<int>> arg10 = new CalcPositionContinuation<a, b>(newEl, compare, curPos, tailOrNull);
        return AsyncPrimitives.MakeAsync(new PositionBindStep(arg00, arg10));
      }
      return AsyncPrimitives.MakeAsync(new EmptyListPositionResult(curPos));
    }
  }

  /// <summary>
  /// Bind adapter that runs a unit async before the int-producing search; InsertPositionStart uses
  /// it to put bg() first.
  /// </summary>
  [Serializable]
  internal sealed class PositionBindUnitStep : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<int>> binder;

    [DebuggerNonUserCode]
    internal PositionBindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<int>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncPrimitives.Bind<int, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Holds the arguments of one search step. Its Invoke runs bg() and then
  /// InsertPositionComputation with the same four values unchanged.
  /// </summary>
  [Serializable]
  internal sealed class InsertPositionStart<a, b> : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public a newEl;

    public FSharpFunc<a, FSharpFunc<b, FSharpAsync<int>>> compare;

    public FSharpList<b> li;

    public int curPos;

    [DebuggerNonUserCode]
    internal InsertPositionStart(a newEl, FSharpFunc<a, FSharpFunc<b, FSharpAsync<int>>> compare, FSharpList<b> li, int curPos)
    {
      this.newEl = newEl;
      this.compare = compare;
      this.li = li;
      this.curPos = curPos;
    }

    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      // Tabbles_decl.bg() is bound first, so the list walk and every compare call start only after it
      // has completed.
      FSharpAsync<Unit> arg0 = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<int>> arg1 = new InsertPositionComputation<a, b>(newEl, compare, li, curPos);
      return AsyncPrimitives.MakeAsync(new PositionBindUnitStep(arg0, arg1));
    }
  }

  /// <summary>
  /// Singleton with no captured state. Each Invoke calls CloneDictionary.Clone on
  /// Misc.gVisitedLocationsHistory at that moment, so the result reflects the history when it is
  /// invoked, not when the instance was created.
  /// </summary>
  [Serializable]
  internal sealed class HistoryCloneProvider : FSharpFunc<Unit, Dictionary<formula_key, historyData>>
  {
    internal static readonly HistoryCloneProvider Instance = new HistoryCloneProvider();

    [DebuggerNonUserCode]
    internal HistoryCloneProvider()
    {
    }

    public override Dictionary<formula_key, historyData> Invoke(Unit unitVar0)
    {
      return CloneDictionary<formula_key, historyData>.Clone(Misc.gVisitedLocationsHistory);
    }
  }

  /// <summary>
  /// Returns true only for a PhysicalWhereCase whose where-item carries the PtwTaggableNameContains
  /// tag. Every other phTabble case and every other where tag gives false.
  /// </summary>
  [Serializable]
  internal sealed class PtwTabbleFilter : FSharpFunc<phTabble, bool>
  {
    internal static readonly PtwTabbleFilter Instance = new PtwTabbleFilter();

    [DebuggerNonUserCode]
    internal PtwTabbleFilter()
    {
    }

    public override bool Invoke(phTabble ak)
    {
      if (ak is phTabble.PhysicalWhereCase)
      {
        phTabble.PhysicalWhereCase ptw = (phTabble.PhysicalWhereCase)ak;
        if ((ptw).Item.Tag == physicalTabbleWhere.Tags.PtwTaggableNameContains)
        {
          return true;
        }
      }
      return false;
    }
  }

  /// <summary>
  /// Keeps entries whose current tabble has fok as folder parent, as
  /// Misc.folderTabbleIsParentOfTabble decides with fok passed first.
  /// </summary>
  [Serializable]
  internal sealed class FolderParentPredicate : FSharpFunc<activeTabbleAndData, bool>
  {
    public logicalFolderShortcut fok;

    [DebuggerNonUserCode]
    internal FolderParentPredicate(logicalFolderShortcut fok)
    {
      this.fok = fok;
    }

    public override bool Invoke(activeTabbleAndData at2)
    {
      return Misc.folderTabbleIsParentOfTabble(fok, at2.atdAt.CurrentTab);
    }
  }

  /// <summary>
  /// Matches an entry whose current tabble equals ak1 under Misc.tabbleEqualIgnoringFolderName, so
  /// two tabbles that differ only in folder name count as equal.
  /// </summary>
  [Serializable]
  internal sealed class TabbleEqualityPredicate : FSharpFunc<activeTabbleAndData, bool>
  {
    public phTabble ak1;

    [DebuggerNonUserCode]
    internal TabbleEqualityPredicate(phTabble ak1)
    {
      this.ak1 = ak1;
    }

    public override bool Invoke(activeTabbleAndData at)
    {
      return Misc.tabbleEqualIgnoringFolderName(at.atdAt.CurrentTab, ak1);
    }
  }

  /// <summary>
  /// True when ak1 matches, ignoring folder name, the current tabble of at least one entry in
  /// fpAtsSenzaFolderParent. An empty list gives false for every ak1, because Exists over an empty
  /// sequence is false.
  /// </summary>
  [Serializable]
  internal sealed class WithoutFolderParentPredicate : FSharpFunc<phTabble, bool>
  {
    public FSharpList<activeTabbleAndData> fpAtsSenzaFolderParent;

    [DebuggerNonUserCode]
    internal WithoutFolderParentPredicate(FSharpList<activeTabbleAndData> fpAtsSenzaFolderParent)
    {
      this.fpAtsSenzaFolderParent = fpAtsSenzaFolderParent;
    }

    public override bool Invoke(phTabble ak1)
    {
      return SeqModule.Exists(new TabbleEqualityPredicate(ak1), fpAtsSenzaFolderParent);
    }
  }

  /// <summary>
  /// Filter over (key, history) pairs; mfp is captured once, and the same mfp is used for every
  /// pair tested.
  /// </summary>
  [Serializable]
  internal sealed class ExcludeMfpPredicate : FSharpFunc<Tuple<formula_key, historyData>, bool>
  {
    public FSharpOption<wnd_file_panel> mfp;

    [DebuggerNonUserCode]
    internal ExcludeMfpPredicate(FSharpOption<wnd_file_panel> mfp)
    {
      this.mfp = mfp;
    }

    /// <summary>
    /// The history value is ignored; entries are kept only when IsPanelsCurrentLocation(mfp, key) is false. mfp is an
    /// option, so it may be None.
    /// </summary>
    public override bool Invoke(Tuple<formula_key, historyData> tupledArg)
    {
      formula_key key = tupledArg.Item1;
      historyData history = tupledArg.Item2;
      return !IsPanelsCurrentLocation(mfp, key);
    }
  }

  [Serializable]
  internal sealed class CompareByTimestampStep : FSharpFunc<Tuple<formula_key, historyData>, int>
  {
    public historyData ReferenceHistory;

    [DebuggerNonUserCode]
    internal CompareByTimestampStep(historyData referenceHistory)
    {
      this.ReferenceHistory = referenceHistory;
    }

    /// <summary>
    /// This returns d2.LastVisit compared with the reference d1.LastVisit, which reverses the usual order.
    /// Example: d1.LastVisit = 5 and d2.LastVisit = 3 gives a negative result, so d1 sorts after d2. Sorting
    /// with this comparer puts larger LastVisit values first.
    /// </summary>
    public override int Invoke(Tuple<formula_key, historyData> tupledArg)
    {
      formula_key key = tupledArg.Item1;
      historyData d2 = tupledArg.Item2;
      return (d2).LastVisit.CompareTo(ReferenceHistory.LastVisit);
    }
  }

  /// <summary>
  /// Curried comparer over history pairs. Applying it to the first pair stores that pair's
  /// historyData as the reference, and the returned CompareByTimestampStep compares the second pair
  /// against it. Keys never affect the result, so two pairs with equal LastVisit compare as 0
  /// whatever their keys.
  /// </summary>
  [Serializable]
  internal sealed class HistoryComparerFactory : FSharpFunc<Tuple<formula_key, historyData>, FSharpFunc<Tuple<formula_key, historyData>, int>>
  {
    internal static readonly HistoryComparerFactory Instance = new HistoryComparerFactory();

    [DebuggerNonUserCode]
    internal HistoryComparerFactory()
    {
    }

    public override FSharpFunc<Tuple<formula_key, historyData>, int> Invoke(Tuple<formula_key, historyData> tupledArg)
    {
      formula_key key = tupledArg.Item1;
      historyData d1 = tupledArg.Item2;
      return new CompareByTimestampStep(d1);
    }
  }

  /// <summary>
  /// Singleton filter over (key, history) pairs that decides by IsFormulaWithoutMatches on the key
  /// alone; the historyData has no effect on the outcome.
  /// </summary>
  [Serializable]
  internal sealed class HistoryKeyPredicate : FSharpFunc<Tuple<formula_key, historyData>, bool>
  {
    internal static readonly HistoryKeyPredicate Instance = new HistoryKeyPredicate();

    [DebuggerNonUserCode]
    internal HistoryKeyPredicate()
    {
    }

    public override bool Invoke(Tuple<formula_key, historyData> tupledArg)
    {
      formula_key key = tupledArg.Item1;
      historyData hd = tupledArg.Item2;
      return IsFormulaWithoutMatches(key);
    }
  }

  /// <summary>
  /// Subscribes a handler to new_s.Click, and is paired with MenuItemClickRemover on the same
  /// MenuItem so that a handler added here can be detached later. Invoke returns null, which is how
  /// F# represents the unit value.
  /// </summary>
  [Serializable]
  internal sealed class MenuItemClickAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem new_s;

    [DebuggerNonUserCode]
    internal MenuItemClickAdder(MenuItem new_s)
    {
      this.new_s = new_s;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      new_s.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Detaches a handler from new_s.Click. Removing a delegate that was never added leaves the
  /// invocation list as it was, so a second removal has no further effect.
  /// </summary>
  [Serializable]
  internal sealed class MenuItemClickRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem new_s;

    [DebuggerNonUserCode]
    internal MenuItemClickRemover(MenuItem new_s)
    {
      this.new_s = new_s;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      new_s.Click -= eventDelegate;
      return null;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed partial class CallbackInvoker
  {
    /// <summary>
    /// Curried handler that takes an object and then the RoutedEventArgs, matching the (sender,
    /// args) parameters of RoutedEventHandler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
  }

}
