/*
 * Builds the F# async pieces for one tagging pass: deciding which file paths go into a shared
 * list, checking a cancellation flag, and wrapping values as finished asyncs. The two collector
 * pairs apply the task's name and extension filters to a path and append a fileInDbFormat to the
 * same allFilesToTag list the caller passed in. Their "Delayed" wrappers defer that check until
 * the returned async runs. TryWithRemoveTask and ExceptionToRemovalAsync make any exception from a
 * computation run removeTaskAndShowException instead. The remaining classes are small helpers that
 * succeed with a value or chain one async into another.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class MiscAfterDb
{
  /// <summary>
  /// Async body that succeeds at once with unit; null is how F# unit is passed at runtime. It has
  /// no state, so one shared Instance serves every caller.
  /// </summary>
  internal sealed class CompleteWithUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal CompleteWithUnit() { }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompleteWithUnit Instance = new CompleteWithUnit();
  }

  internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal UnitAsyncFactory2() { }

    /// <summary>
    /// Each call wraps the shared CompleteWithUnit body in a new async that finishes with unit and
    /// does nothing else.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompleteWithUnit.Instance);
    }

    internal static readonly UnitAsyncFactory2 Instance = new UnitAsyncFactory2();
  }

  /// <summary>
  /// Runs computation first and then hands its unit result to binder, whose async supplies the
  /// final outcome. An exception from computation skips binder and goes to the error continuation
  /// of ctxt.
  /// </summary>
  internal sealed class BindUnitAsync6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitAsync6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Exception handler for TryWith. It returns Some for every exception, so all of them are treated
  /// as handled; returning None would make TryWith rethrow.
  /// </summary>
  internal sealed class ExceptionToRemovalAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

    internal ExceptionToRemovalAsync(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
    {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
    }

    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<Unit>>.Some(removeTaskAndShowException(nextTask, removeTaskFromWnd, x));
    }
  }

  internal sealed class TryWithRemoveTask : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    public FSharpAsync<Unit> computation;

    internal TryWithRemoveTask(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, FSharpAsync<Unit> computation)
    {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Any exception from computation is caught, and the async built by removeTaskAndShowException from nextTask,
      // removeTaskFromWnd and the exception runs in its place, so the failure does not reach the
      // caller.
      return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ExceptionToRemovalAsync(nextTask, removeTaskFromWnd));
    }
  }

  /// <summary>
  /// Adds path to allFilesToTag when the task has no extension filter and the file name passes the
  /// name filter. The append happens on the caller's own list, so results build up across paths.
  /// </summary>
  internal sealed class CollectNamedFile : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData userData;
    public Tabbles_decl.taskTagFolder taskTag;
    public List<Tabbles_decl.fileInDbFormat> allFilesToTag;
    public string path;

    internal CollectNamedFile(Tabbles_decl.userData userData, Tabbles_decl.taskTagFolder taskTag, List<Tabbles_decl.fileInDbFormat> allFilesToTag, string path)
    {
      this.userData = userData;
      this.taskTag = taskTag;
      this.allFilesToTag = allFilesToTag;
      this.path = path;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      bool nameMatches;
      // A null, empty or whitespace-only name filter puts no limit on the name.
      if (string.IsNullOrWhiteSpace(taskTag.taOnlyFilesWithNameContains)) {
        nameMatches = true;
      }
      else {
        // Any failure while matching counts as a match. For example, Path.GetFileName(null)
        // returns null, so ToLowerInvariant throws and the catch sets nameMatches to true.
        try {
          // Only the file name is tested, not its folders, and both sides are lowercased for a
          // case-insensitive test. Filter " Invoice " becomes "invoice"; path
          // C:\Scans\Invoice_03.pdf gives "invoice_03.pdf", which contains it, so the result is
          // true.
          nameMatches = Path.GetFileName(path).ToLowerInvariant().Contains(taskTag.taOnlyFilesWithNameContains.Trim().ToLowerInvariant());
        }
        catch (Exception) {
          nameMatches = true;
        }
      }
      // When taOnlyFileWithExt is set, this class never adds anything, whatever the name; such
      // tasks are handled by CollectFileByNameAndExt. The entry is built with true as its last
      // argument, where the extension variant passes false.
      if (string.IsNullOrWhiteSpace(taskTag.taOnlyFileWithExt) && nameMatches) {
        var valuesToInsert = new Tabbles_decl.fileInDbFormat(path, Environment.MachineName, userData.udOrganization, true);
        allFilesToTag.Add(valuesToInsert);
      }
      // Zero is an async that just completes with unit. The filtering and the append have already
      // happened while Delay ran this Invoke.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Delay defers the work, so the filter and the append run when the returned async starts, not
  /// when Invoke(path) is called. Each run of that async checks the path again and can append it
  /// again.
  /// </summary>
  internal sealed class CollectNamedFileDelayed : FSharpFunc<string, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData userData;
    public Tabbles_decl.taskTagFolder taskTag;
    public List<Tabbles_decl.fileInDbFormat> allFilesToTag;

    internal CollectNamedFileDelayed(Tabbles_decl.userData userData, Tabbles_decl.taskTagFolder taskTag, List<Tabbles_decl.fileInDbFormat> allFilesToTag)
    {
      this.userData = userData;
      this.taskTag = taskTag;
      this.allFilesToTag = allFilesToTag;
    }

    public override FSharpAsync<Unit> Invoke(string path)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CollectNamedFile(userData, taskTag, allFilesToTag, path));
    }
  }

  /// <summary>
  /// Adds path when both the name filter and the extension filter pass; a blank filter counts as
  /// passed.
  /// </summary>
  internal sealed class CollectFileByNameAndExt : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData userData;
    public Tabbles_decl.taskTagFolder taskTag;
    public List<Tabbles_decl.fileInDbFormat> allFilesToTag;
    public string path;

    internal CollectFileByNameAndExt(Tabbles_decl.userData userData, Tabbles_decl.taskTagFolder taskTag, List<Tabbles_decl.fileInDbFormat> allFilesToTag, string path)
    {
      this.userData = userData;
      this.taskTag = taskTag;
      this.allFilesToTag = allFilesToTag;
      this.path = path;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      bool nameMatches;
      if (string.IsNullOrWhiteSpace(taskTag.taOnlyFilesWithNameContains)) {
        nameMatches = true;
      }
      else {
        try {
          nameMatches = Path.GetFileName(path).ToLowerInvariant().Contains(taskTag.taOnlyFilesWithNameContains.Trim().ToLowerInvariant());
        }
        catch (Exception) {
          nameMatches = true;
        }
      }
      bool extMatches;
      // A blank extension filter puts no limit on the extension.
      if (string.IsNullOrWhiteSpace(taskTag.taOnlyFileWithExt)) {
        extMatches = true;
      }
      else {
        // As with the name test, an exception during matching counts as a match.
        try {
          // This is a suffix test on the whole lowercased path, and no dot is added to the filter.
          // Filter " .PDF " becomes ".pdf"; path D:\Docs\Report.Pdf lowercases to a string ending
          // in ".pdf", so it matches.
          extMatches = path.ToLowerInvariant().EndsWith(taskTag.taOnlyFileWithExt.Trim().ToLowerInvariant());
        }
        catch (Exception) {
          extMatches = true;
        }
      }
      // Entries added here carry false as their last argument, where CollectNamedFile passes true.
      if (extMatches && nameMatches) {
        var valuesToInsert = new Tabbles_decl.fileInDbFormat(path, Environment.MachineName, userData.udOrganization, false);
        allFilesToTag.Add(valuesToInsert);
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// The same deferral as CollectNamedFileDelayed: the filter runs only when the returned async
  /// starts, and runs again on every start.
  /// </summary>
  internal sealed class CollectFileByNameAndExtDelayed : FSharpFunc<string, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData userData;
    public Tabbles_decl.taskTagFolder taskTag;
    public List<Tabbles_decl.fileInDbFormat> allFilesToTag;

    internal CollectFileByNameAndExtDelayed(Tabbles_decl.userData userData, Tabbles_decl.taskTagFolder taskTag, List<Tabbles_decl.fileInDbFormat> allFilesToTag)
    {
      this.userData = userData;
      this.taskTag = taskTag;
      this.allFilesToTag = allFilesToTag;
    }

    public override FSharpAsync<Unit> Invoke(string path)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CollectFileByNameAndExt(userData, taskTag, allFilesToTag, path));
    }
  }

  /// <summary>
  /// Reads the static Misc.gCancelCurrentTask on every call and caches nothing, so each call sees
  /// the flag's value at that moment.
  /// </summary>
  internal sealed class CancelFlagReader : FSharpFunc<Unit, bool>
  {
    internal CancelFlagReader() { }

    public override bool Invoke(Unit unitVar)
    {
      return Misc.gCancelCurrentTask;
    }

    internal static readonly CancelFlagReader Instance = new CancelFlagReader();
  }

  /// <summary>
  /// Async body that succeeds with the bool captured when it was built.
  /// </summary>
  internal sealed class BoolSuccessAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public bool Result;

    internal BoolSuccessAsync(bool result)
    {
      this.Result = result;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, Result);
    }
  }

  internal sealed class BoolToAsync4 : FSharpFunc<bool, FSharpAsync<bool>>
  {
    internal BoolToAsync4() { }

    /// <summary>
    /// Turns a bool into an async that yields the same bool. As a binder it passes a result through
    /// unchanged.
    /// </summary>
    public override FSharpAsync<bool> Invoke(bool result)
    {
      return AsyncPrimitives.MakeAsync<bool>(new BoolSuccessAsync(result));
    }

    internal static readonly BoolToAsync4 Instance = new BoolToAsync4();
  }

  /// <summary>
  /// Runs computation and passes its bool to binder; the async from binder supplies the final
  /// value.
  /// </summary>
  internal sealed class BindBoolAsync2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<bool>> binder;

    internal BindBoolAsync2(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
    }
  }

  internal sealed class CriticalCancelCheck : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    internal CriticalCancelCheck() { }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      // The flag is read through Tabbles_decl.critSec, which takes a function and yields an async,
      // rather than by reading the field directly. Binding that async to BoolToAsync4 leaves the
      // value as it is, so the outer async yields exactly the flag value that was read.
      FSharpAsync<bool> cancelRequested = Tabbles_decl.critSec<bool>(CancelFlagReader.Instance);
      return AsyncPrimitives.MakeAsync<bool>(new BindBoolAsync2(cancelRequested, BoolToAsync4.Instance));
    }

    internal static readonly CriticalCancelCheck Instance = new CriticalCancelCheck();
  }

  /// <summary>
  /// Passes unit straight to currentTaskCancelRequested and returns its async unchanged.
  /// </summary>
  internal sealed class ForwardBoolAsync : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    internal ForwardBoolAsync() { }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      return currentTaskCancelRequested(unitVar);
    }

    internal static readonly ForwardBoolAsync Instance = new ForwardBoolAsync();
  }

  /// <summary>
  /// Behaves like CompleteWithUnit: it succeeds at once with unit and has no side effect.
  /// </summary>
  internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal UnitSuccess() { }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly UnitSuccess UnitSuccessInstance = new UnitSuccess();
  }

  internal sealed class UnitAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal UnitAsyncProvider() { }

    /// <summary>
    /// Like UnitAsyncFactory2, each call returns a new async that completes with unit and nothing
    /// more.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync<Unit>(UnitSuccess.UnitSuccessInstance);
    }

    internal static readonly UnitAsyncProvider UnitAsyncProviderInstance = new UnitAsyncProvider();
  }

  /// <summary>
  /// Runs computation, then binder on its unit result; a failure in computation skips binder.
  /// </summary>
  internal sealed class BindUnitChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  internal sealed class ContinuationUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal ContinuationUnit() { }

    /// <summary>
    /// Completes with unit straight away, as CompleteWithUnit and UnitSuccess do.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly ContinuationUnit ContinuationUnitInstance = new ContinuationUnit();
  }

  internal sealed class DeferredUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal DeferredUnitAsync() { }

    /// <summary>
    /// Returns a fresh async around the shared ContinuationUnit body, finishing with unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync<Unit>(ContinuationUnit.ContinuationUnitInstance);
    }

    internal static readonly DeferredUnitAsync Instance = new DeferredUnitAsync();
  }

  /// <summary>
  /// Same shape as BindUnitChain: computation runs first, then the async that binder returns.
  /// </summary>
  internal sealed class BindUnitAsyncTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitAsyncTwo(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Async body that succeeds with the stored option exactly as given, whether Some or None.
  /// </summary>
  internal sealed class OptionTagResultSuccess : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>, AsyncReturn>
  {
    public FSharpOption<dbFunctionsWithTransactions.tagResult> value;

    internal OptionTagResultSuccess(FSharpOption<dbFunctionsWithTransactions.tagResult> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>> ctxt)
    {
      return AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>.Success(ctxt, value);
    }
  }

  internal sealed class SomeTagResultAsync : FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>
  {
    internal SomeTagResultAsync() { }

    /// <summary>
    /// Wraps each tagResult it receives in Some, so a plain result can continue in a flow typed as
    /// an optional tagResult. The async it returns always yields Some and never None.
    /// </summary>
    public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>> Invoke(dbFunctionsWithTransactions.tagResult res2)
    {
      FSharpOption<dbFunctionsWithTransactions.tagResult> someResult = FSharpOption<dbFunctionsWithTransactions.tagResult>.Some(res2);
      return AsyncPrimitives.MakeAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>(new OptionTagResultSuccess(someResult));
    }

    internal static readonly SomeTagResultAsync Instance = new SomeTagResultAsync();
  }
}
