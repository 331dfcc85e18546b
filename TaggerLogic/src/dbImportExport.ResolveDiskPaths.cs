/*
 * Builds, from F# function objects, the async workflow that turns a map from disk id to imported
 * files into an optional dictionary from disk id to path. DiskPathResolver is the entry point: an
 * empty map yields Some of an empty dictionary at once, otherwise it defers to
 * showDialogAndReturnPathOfDiskId. ResolveDiskPathsAsync creates the result dictionary and awaits
 * the user-abort check, then hands over to ShowDiskResolutionStep. That step awaits
 * Tabbles_decl.disp() before ResolveDiskPathsStep loops over every map entry and then runs the
 * dialog step. The Bind classes each run one computation before a continuation, and the abort
 * classes turn a true answer from mustAbort into a UserAskedToAbortImportXml exception.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using TaggerLibCSharp;

public static partial class dbImportExport
{
  /// <summary>
  /// Continuation that ignores its unit argument and returns the same stored computation on every
  /// call, so the dialog step it holds runs once the loop it is bound behind has finished.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsync2 : FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>>
  {
    public FSharpAsync<FSharpOption<Dictionary<string, string>>> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsync2(FSharpAsync<FSharpOption<Dictionary<string, string>>> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<FSharpOption<Dictionary<string, string>>> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 inside the caller's activation and passes its unit result to part2, so part2
  /// starts only after computation1 completes.
  /// </summary>
  [Serializable]
  internal sealed class BindThenAsync : FSharpFunc<AsyncActivation<FSharpOption<Dictionary<string, string>>>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;

    public FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> part2;

    [DebuggerNonUserCode]
    internal BindThenAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Dictionary<string, string>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<Dictionary<string, string>>, Unit>(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed class ResolveDiskPathsStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>>
  {
    /// <summary>
    /// Disk id to the files imported for it; the loop in Invoke walks every entry of this map.
    /// </summary>
    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;

    /// <summary>
    /// Result dictionary handed to the dialog step; it is created by ResolveDiskPathsAsync, not
    /// here.
    /// </summary>
    public Dictionary<string, string> pathOfDiskId;

    [DebuggerNonUserCode]
    internal ResolveDiskPathsStep(FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId, Dictionary<string, string> pathOfDiskId)
    {
      this.filesOfDiskId = filesOfDiskId;
      this.pathOfDiskId = pathOfDiskId;
    }

    public override FSharpAsync<FSharpOption<Dictionary<string, string>>> Invoke(Unit _arg2)
    {
      // Ref cell starting as None, since null is the F# representation of None. One cell is passed
      // to the single mapper object used for every entry, so a value stored while handling one
      // entry is visible to later entries.
      FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> queueit = new FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>>(null);
      // A single dialog instance goes to both the per-entry mapper and the final dialog step, so
      // whatever the loop sets on it is already in place when the dialog step runs.
      wndResolveDiskIdsFromTabbles3 dlg = new wndResolveDiskIdsFromTabbles3
      {
        WindowStartupLocation = WindowStartupLocation.CenterScreen
      };
      // Walks the map entries in key order, because F# maps enumerate sorted by key, and runs the
      // mapper's async for each pair one after another.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<KeyValuePair<string, IEnumerable<fileDaXmlTabbles3>>>(this.filesOfDiskId, new dbImportExport.DiskIdEntryMapper(this.filesOfDiskId, queueit, dlg));
      // Delay means ShowResolveDialogAsync is only invoked when this computation is started, which
      // is after the loop completes, not at this line.
      FSharpAsync<FSharpOption<Dictionary<string, string>>> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<Dictionary<string, string>>>(new dbImportExport.ShowResolveDialogAsync(this.pathOfDiskId, dlg));
      FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> part = new dbImportExport.ConstantAsync2(computation2);
      // Loop first, then the dialog step; the value of the whole workflow is whatever the dialog
      // step produces.
      return AsyncPrimitives.MakeAsync<FSharpOption<Dictionary<string, string>>>(new dbImportExport.BindThenAsync(computation, part));
    }
  }

  /// <summary>
  /// Sequences computation before binder: binder receives control only after computation yields
  /// unit.
  /// </summary>
  [Serializable]
  internal sealed class BindCompletion : FSharpFunc<AsyncActivation<FSharpOption<Dictionary<string, string>>>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;

    public FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> binder;

    [DebuggerNonUserCode]
    internal BindCompletion(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Dictionary<string, string>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<Dictionary<string, string>>, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class ShowDiskResolutionStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>>
  {
    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;

    public Dictionary<string, string> pathOfDiskId;

    [DebuggerNonUserCode]
    internal ShowDiskResolutionStep(FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId, Dictionary<string, string> pathOfDiskId)
    {
      this.filesOfDiskId = filesOfDiskId;
      this.pathOfDiskId = pathOfDiskId;
    }

    public override FSharpAsync<FSharpOption<Dictionary<string, string>>> Invoke(Unit _arg1)
    {
      // Awaits Tabbles_decl.disp() before any dialog work; its unit result is discarded.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> binder = new dbImportExport.ResolveDiskPathsStep(this.filesOfDiskId, this.pathOfDiskId);
      return AsyncPrimitives.MakeAsync<FSharpOption<Dictionary<string, string>>>(new dbImportExport.BindCompletion(computation, binder));
    }
  }

  /// <summary>
  /// Sequences the abort check before the dialog stages: binder runs only if the check completes
  /// with unit rather than throwing.
  /// </summary>
  [Serializable]
  internal sealed class BindAbortCheck2 : FSharpFunc<AsyncActivation<FSharpOption<Dictionary<string, string>>>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;

    public FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> binder;

    [DebuggerNonUserCode]
    internal BindAbortCheck2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Dictionary<string, string>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<Dictionary<string, string>>, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class ResolveDiskPathsAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo;

    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;

    [DebuggerNonUserCode]
    internal ResolveDiskPathsAsync(FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo, FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId)
    {
      this.abortIfUserAskedTo = abortIfUserAskedTo;
      this.filesOfDiskId = filesOfDiskId;
    }

    public override FSharpAsync<FSharpOption<Dictionary<string, string>>> Invoke(Unit unitVar)
    {
      // A new dictionary for each invocation, so separate invocations do not share entries. It
      // reaches the dialog step through ShowDiskResolutionStep and ResolveDiskPathsStep.
      Dictionary<string, string> pathOfDiskId = new Dictionary<string, string>();
      // Invoked here to obtain the abort-check async; Unit is passed as null, the F#
      // representation of ().
      FSharpAsync<Unit> p = this.abortIfUserAskedTo.Invoke(null);
      FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>> binder = new dbImportExport.ShowDiskResolutionStep(this.filesOfDiskId, pathOfDiskId);
      return AsyncPrimitives.MakeAsync<FSharpOption<Dictionary<string, string>>>(new dbImportExport.BindAbortCheck2(p, binder));
    }
  }

  /// <summary>
  /// Binder for the abort answer: true throws UserAskedToAbortImportXml, so the async faults
  /// instead of continuing; false completes with unit through Zero.
  /// </summary>
  [Serializable]
  internal sealed class AbortCheck : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Stateless, so one shared instance serves every binding.
    /// </summary>
    internal static readonly dbImportExport.AbortCheck Instance = new dbImportExport.AbortCheck();

    [DebuggerNonUserCode]
    internal AbortCheck()
    {
    }

    public override FSharpAsync<Unit> Invoke(bool mus)
    {
      if (mus)
      {
        throw new UserAskedToAbortImportXml();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs the bool computation and passes its result to the binder, which is the abort decision.
  /// </summary>
  [Serializable]
  internal sealed class BindAbortResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<bool> computation;

    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindAbortResult(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class MustAbortThenUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

    [DebuggerNonUserCode]
    internal MustAbortThenUnit(FSharpFunc<Unit, FSharpAsync<bool>> mustAbort)
    {
      this.mustAbort = mustAbort;
    }

    /// <summary>
    /// Asks mustAbort for its async and feeds the bool to AbortCheck. For example, mustAbort
    /// yielding true makes this computation fail with UserAskedToAbortImportXml, while false makes
    /// it finish with unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<bool> p = this.mustAbort.Invoke(null);
      FSharpFunc<bool, FSharpAsync<Unit>> binder = dbImportExport.AbortCheck.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new dbImportExport.BindAbortResult(p, binder));
    }
  }

  [Serializable]
  internal sealed class DelayedAbortCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

    [DebuggerNonUserCode]
    internal DelayedAbortCheck(FSharpFunc<Unit, FSharpAsync<bool>> mustAbort)
    {
      this.mustAbort = mustAbort;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      // Delay makes mustAbort get invoked each time the returned async is started, not when this
      // method is called, so every run checks the current answer.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new dbImportExport.MustAbortThenUnit(this.mustAbort));
    }
  }

  [Serializable]
  internal sealed class FileKeySelector : FSharpFunc<fileDaXmlTabbles3, string>
  {
    internal static readonly dbImportExport.FileKeySelector Instance = new dbImportExport.FileKeySelector();

    [DebuggerNonUserCode]
    internal FileKeySelector()
    {
    }

    /// <summary>
    /// Returns the file's fix3PartialPath as its key; there is no state, so the shared Instance is
    /// enough.
    /// </summary>
    public override string Invoke(fileDaXmlTabbles3 f)
    {
      return f.fix3PartialPath;
    }
  }

  /// <summary>
  /// Completes the activation immediately with the stored value, with no asynchronous wait.
  /// </summary>
  [Serializable]
  internal sealed class SuccessResult : FSharpFunc<AsyncActivation<FSharpOption<Dictionary<string, string>>>, AsyncReturn>
  {
    public FSharpOption<Dictionary<string, string>> value;

    [DebuggerNonUserCode]
    internal SuccessResult(FSharpOption<Dictionary<string, string>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Dictionary<string, string>>> ctxt)
    {
      return AsyncActivation<FSharpOption<Dictionary<string, string>>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class DiskPathResolver : FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo;

    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;

    [DebuggerNonUserCode]
    internal DiskPathResolver(FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo, FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId)
    {
      this.abortIfUserAskedTo = abortIfUserAskedTo;
      this.filesOfDiskId = filesOfDiskId;
    }

    public override FSharpAsync<FSharpOption<Dictionary<string, string>>> Invoke(Unit unitVar)
    {
      // No disk ids to resolve: the dialog is skipped and the result is Some of an empty
      // dictionary, so callers get Some rather than None in this case.
      if (this.filesOfDiskId.IsEmpty)
      {
        Dictionary<string, string> value = new Dictionary<string, string>();
        FSharpOption<Dictionary<string, string>> value2 = FSharpOption<Dictionary<string, string>>.Some(value);
        return AsyncPrimitives.MakeAsync<FSharpOption<Dictionary<string, string>>>(new dbImportExport.SuccessResult(value2));
      }
      // Otherwise the dialog workflow, built by showDialogAndReturnPathOfDiskId from the same
      // abort check and map.
      return dbImportExport.showDialogAndReturnPathOfDiskId(this.abortIfUserAskedTo, this.filesOfDiskId);
    }
  }

  /// <summary>
  /// Completes the activation at once with unit, passed as null; one shared instance.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly dbImportExport.UnitSuccess Instance = new dbImportExport.UnitSuccess();

    [DebuggerNonUserCode]
    internal UnitSuccess()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
  }

  [Serializable]
  internal sealed class DelayedUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly dbImportExport.DelayedUnit Instance = new dbImportExport.DelayedUnit();

    [DebuggerNonUserCode]
    internal DelayedUnit()
    {
    }

    /// <summary>
    /// Ignores its argument and returns an async that succeeds immediately with unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg6)
    {
      return AsyncPrimitives.MakeAsync<Unit>(dbImportExport.UnitSuccess.Instance);
    }
  }

  /// <summary>
  /// Sequences two unit computations: binder starts only after computation completes.
  /// </summary>
  [Serializable]
  internal sealed class BindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;

    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
}
