/*
 * Resyncs the database's xml cache into the user's shared data folder, as an F# async workflow
 * built from explicit FSharpFunc objects, and also provides cancel checks for running tasks.
 * ResyncWithSharedFolder starts the run: with no shared folder it logs and stops, otherwise it
 * binds disp() to ProgressResyncWorkflow. That workflow sets up the progress bar, runs a For loop
 * of ResyncFileStep3 over the task's files, then removes the task from the window and shows the
 * completion popup. Each file step reads the cancel flag and throws UserAbortedGenericTask when it
 * is set; otherwise it rewrites the file's tag elements and advances one shared FSharpRef counter
 * that drives the progress bar. TryResyncWorkflow wraps a workflow so any exception first removes
 * the task from the window; a user cancel then ends quietly, and other errors are rethrown.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Linq;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
  internal sealed partial class AbortFlagBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Async that yields the cancel flag; its result decides whether the file is processed.
    /// </summary>
    public FSharpAsync<bool> computation;
    /// <summary>
    /// Continuation that receives the flag and does the file's work or throws.
    /// </summary>
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    internal AbortFlagBindActivation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs computation inside the caller's activation, then hands its bool to binder, so
    /// continuations and cancellation flow through one context.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class ResyncFileStep3 : FSharpFunc<fileAndTags, FSharpAsync<Unit>>
  {

    /// <summary>
    /// Gives the file step access to the progress bar, trcPb.
    /// </summary>
    public taskResyncXmlCacheOfDb ResyncTask;
    public string sharedFolder;
    /// <summary>
    /// The same FSharpRef is passed to every file step of one run, so each step's increment adds to
    /// one running count.
    /// </summary>
    public FSharpRef<int> curIndex;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ResyncFileStep3(taskResyncXmlCacheOfDb ta, string sharedFolder, FSharpRef<int> curIndex)
    {
      this.ResyncTask = ta;
      this.sharedFolder = sharedFolder;
      this.curIndex = curIndex;
    }
    public override FSharpAsync<Unit> Invoke(fileAndTags fi)
    {
      // A fresh async is built for each file, so the cancel flag is checked again before every
      // file, not once per run.
      FSharpAsync<bool> computation = Tabbles_decl.critSec<bool>(CancelRequestedCheck2.Instance);
      FSharpFunc<bool,FSharpAsync<Unit>> binder = new AbortCheckStep(this.ResyncTask,this.sharedFolder,this.curIndex,fi);
      // Nothing runs here; the async starts only when the For loop reaches this file.
      return AsyncPrimitives.MakeAsync(new AbortFlagBindActivation(computation, binder));
    }
  }

  /// <summary>
  /// One file of the resync of the xml cache: stops the task when the user cancelled it, else
  /// writes the file's tags into its xml in the shared folder and moves the progress bar on.
  /// </summary>
  [Serializable]
  internal sealed class AbortCheckStep : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    public taskResyncXmlCacheOfDb ResyncTask;
    public string sharedFolder;
    public FSharpRef<int> curIndex;
    public fileAndTags fi;

    internal AbortCheckStep(taskResyncXmlCacheOfDb ta, string sharedFolder, FSharpRef<int> curIndex, fileAndTags fi)
    {
      this.ResyncTask = ta;
      this.sharedFolder = sharedFolder;
      this.curIndex = curIndex;
      this.fi = fi;
    }

    public override FSharpAsync<Unit> Invoke(bool mustAbort)
    {
      // The throw becomes the workflow's exception, so the For loop stops, later files are left as
      // they were, and curIndex stays at the number of finished files.
      if (mustAbort)
      {
        throw new UserAbortedGenericTask();
      }
      FSharpList<phTag> tags = fi.fatTags;
      FSharpAsync<Unit> write = MiscBeforeDb.doSomethingWithXml(FSharpFunc<System.Xml.Linq.XElement, Unit>.FromConverter(x =>
      {
        // All existing tag children are removed first, so a rerun gives the same result. For
        // example, a file with tags A and B ends with exactly two tag elements named A and B,
        // whatever it held before.
        System.Xml.Linq.Extensions.Remove(x.Elements("tag"));
        foreach (phTag t in tags)
        {
          x.Add(new System.Xml.Linq.XElement("tag", new System.Xml.Linq.XAttribute("name", t.pgName)));
        }
        // null is the F# unit value the converter must return.
        return null;
      }), fi.fatFile.fiPath, sharedFolder);
      // The counter and bar move only after the xml write and then disp() have both completed; if
      // the write throws, the file is not counted.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(write, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
        {
          curIndex.contents = curIndex.contents + 1;
          // With three files, the value goes 1, 2, 3 and ends equal to the Maximum set in
          // ProgressResyncWorkflow.
          ResyncTask.trcPb.Value = curIndex.contents;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }))));
    }
  }

  /// <summary>
  /// A task that failed leaves the task window; a cancel by the user ends there, any other error
  /// goes on to the crash report.
  /// </summary>
  internal static FSharpAsync<Unit> removeTaskAndShowException(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Exception x)
  {
    // The task is removed before the exception is examined, so both a cancel and a real error
    // leave the task window.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(removeTaskFromWnd.Invoke(nextTask), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
    {
      // A user cancel is treated as a normal end: the async completes with no popup.
      if (x is UserAbortedGenericTask)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // ExceptionDispatchInfo rethrows with the original stack trace; the return after it is never
      // reached and exists only to satisfy C#.
      System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
      return null;
    }));
  }

  /// <summary>
  /// Stateless continuation that shows an info popup saying the cache resync is complete, with an
  /// empty list of extra popup actions.
  /// </summary>
  [Serializable]
  internal sealed class ShowResyncCompletedPopup : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ShowResyncCompletedPopup()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg173)
    {
      popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.resyncingDbCacheCompleted), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
      // The popup is shown during Invoke, and the returned Zero completes at once.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    /// <summary>
    /// Single shared instance; it captures nothing, so reuse across runs is harmless.
    /// </summary>
    internal static readonly ShowResyncCompletedPopup Instance = new ShowResyncCompletedPopup();
  }

  /// <summary>
  /// Binds a unit async to its follow-up. RemoveTaskThenFinish uses it so the popup appears only
  /// after the task has been removed.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitBindAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Final step of a successful run: it removes the task from the window, then shows the completion
  /// popup.
  /// </summary>
  [Serializable]
  internal sealed class RemoveTaskThenFinish : FSharpFunc<Unit, FSharpAsync<Unit>>
  {

    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RemoveTaskThenFinish(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
    {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Removal runs first; the popup is bound after it, so it never appears while the task is
      // still listed.
      FSharpAsync<Unit> computation = removeTaskFromWnd.Invoke(nextTask);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = ShowResyncCompletedPopup.Instance;
      return AsyncPrimitives.MakeAsync(new UnitBindAsync2(computation, binder));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns a prebuilt async, so an already delayed workflow can
  /// serve as Bind's continuation.
  /// </summary>
  [Serializable]
  internal sealed class ReturnAsyncComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpAsync<Unit> computation2;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ReturnAsyncComputation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 to completion, then runs the async returned by part2; ProgressResyncWorkflow
  /// uses it to put removal and popup after the file loop.
  /// </summary>
  [Serializable]
  internal sealed class SequenceAsyncParts :  FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SequenceAsyncParts(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Body of the resync once the shared folder is known. It prepares the progress bar, then chains
  /// the per-file loop with removal and the popup.
  /// </summary>
  [Serializable]
  internal sealed class ProgressResyncWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {

    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    public taskResyncXmlCacheOfDb ResyncTask;
    public string sharedFolder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ProgressResyncWorkflow(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, taskResyncXmlCacheOfDb ta, string sharedFolder)
    {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.ResyncTask = ta;
      this.sharedFolder = sharedFolder;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg168)
    {
      // The progress window is shown before the bar is configured and before any file is touched.
      Misc.wndCatProgress.posizionaEMostra();
      // The bar counts files: Maximum is the file count, and each finished file adds one. With an
      // empty file array, Maximum is 0, the loop runs zero times, and the run goes straight to
      // removal and the popup.
      this.ResyncTask.trcPb.Maximum = this.ResyncTask.trcFilesInDb.Length;
      this.ResyncTask.trcPb.Minimum = 0.0;
      this.ResyncTask.trcPb.IsIndeterminate = false;
      // The counter is created for each run and starts at 0, so an earlier run's count never
      // carries over.
      FSharpRef<int> curIndex = new FSharpRef<int>(0);
      FSharpAsync<Unit> part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<fileAndTags>(this.ResyncTask.trcFilesInDb,  new ResyncFileStep3(this.ResyncTask,this.sharedFolder,curIndex));
      // Delay postpones calling removeTaskFromWnd until part2 actually runs, that is, after every
      // file is done.
      FSharpAsync<Unit> part2builder_ = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveTaskThenFinish(this.nextTask, this.removeTaskFromWnd));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnAsyncComputation(part2builder_);
      return AsyncPrimitives.MakeAsync(new SequenceAsyncParts(part1, part2));
    }
  }

  /// <summary>
  /// Binds disp() to ProgressResyncWorkflow, so the progress setup runs only after the disp() async
  /// completes.
  /// </summary>
  [Serializable]
  internal sealed class DispatchAndResync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal DispatchAndResync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Entry of the resync. It checks that a shared data folder is still set before any work starts.
  /// </summary>
  [Serializable]
  internal sealed class ResyncWithSharedFolder : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    public taskResyncXmlCacheOfDb ResyncTask;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ResyncWithSharedFolder(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, taskResyncXmlCacheOfDb ta)
    {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.ResyncTask = ta;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The folder is read when the workflow runs, not when it is built, so a folder cleared in
      // between is caught here.
      userData uid = Misc.getUid();
      FSharpOption<string> option = uid.udSharedDataFolder;
      // For FSharpOption, None is null, so this branch means a folder is configured.
      if (option != null)
      {

        FSharpOption<string> optionVar = option;
        string sharedFolder = optionVar.Value;
        FSharpAsync<Unit> computation = Tabbles_decl.disp();
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ProgressResyncWorkflow(this.nextTask,this.removeTaskFromWnd,this.ResyncTask,sharedFolder);
        return AsyncPrimitives.MakeAsync(new DispatchAndResync(computation, binder));
      }
      // This path only logs and completes: the progress window, task list and popup are left
      // untouched.
      myLog.logPrint("WARNING: thread that resyncs xml cache of db aborted because shared data folder no more present", null, false);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Activation that completes at once with the unit result.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CompletedUnitAsync3()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly CompletedUnitAsync3 Instance = new CompletedUnitAsync3();
  }

  /// <summary>
  /// Stateless factory that returns an already completed unit async each time it is invoked.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnitFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CompletedUnitFactory2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg175)
    {
      return AsyncPrimitives.MakeAsync(CompletedUnitAsync3.Instance);
    }
    internal static readonly CompletedUnitFactory2 Instance = new CompletedUnitFactory2();
  }

  /// <summary>
  /// Binds a unit async to a unit continuation within the caller's activation.
  /// </summary>
  [Serializable]
  internal sealed class UnitSequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitSequenceAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// The error handler for the resync workflow. It never lets the exception propagate, because
  /// every exception is mapped to the removeTaskAndShowException recovery workflow.
  /// </summary>
  [Serializable]
  internal sealed class ResyncErrorHandler2 : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    /// <summary>
    /// The task and remove callback are held so the recovery can take the task off the window.
    /// </summary>
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ResyncErrorHandler2(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
    {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
    }
    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
    {
      // The handler always returns Some, so TryWith always takes the recovery path. Whether the
      // exception leaves the workflow then depends on removeTaskAndShowException, which rethrows
      // anything other than a user cancel.
      return FSharpOption<FSharpAsync<Unit>>.Some(MiscAfterDb.removeTaskAndShowException(this.nextTask, this.removeTaskFromWnd, x));
    }
  }

  [Serializable]
  internal sealed class TryResyncWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// The task to remove on failure, passed on to ResyncErrorHandler2.
    /// </summary>
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]


    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal TryResyncWorkflow(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, FSharpAsync<Unit> computation)
    {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.computation = computation;
    }


    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Any exception from the resync workflow is always handled, since the handler returns Some.
      // Recovery is handed to removeTaskAndShowException together with the task and the remove callback.
      return AsyncPrimitives.TryWith(ctxt, this.computation, new ResyncErrorHandler2(this.nextTask, this.removeTaskFromWnd));
    }
  }

  /// <summary>
  /// Reads the global Misc.gCancelCurrentTask flag. One instance is shared by ResyncFileStep3 and
  /// currentTaskCancelRequested.
  /// </summary>
  [Serializable]
  internal sealed class CancelRequestedCheck2 : FSharpFunc<Unit, bool>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CancelRequestedCheck2()
    {
    }

    public override bool Invoke(Unit unitVar0)
    {
      return Misc.gCancelCurrentTask;
    }
    internal static readonly CancelRequestedCheck2 Instance = new CancelRequestedCheck2();
  }

  /// <summary>
  /// Ignores the move result and adds one to the shared counter, so every move that returns counts,
  /// whatever its outcome.
  /// </summary>
  [Serializable]
  internal sealed class IncrementIndexAfterMove :  FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<Unit>>
  {
    public FSharpRef<int> curIndex;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal IncrementIndexAfterMove(FSharpRef<int> curIndex)
    {
      this.curIndex = curIndex;
    }
    public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.moveFileInDbResult _arg180)
    {
      this.curIndex.contents = this.curIndex.contents + 1;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs the file move, then passes its moveFileInDbResult to the binder, such as
  /// IncrementIndexAfterMove.
  /// </summary>
  [Serializable]
  internal sealed class MoveFileBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]

    public FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal MoveFileBindAsync(FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation, FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class MoveFileStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {

    public taskMoveFolderAndChildren2 MoveTask;
    /// <summary>
    /// Shared progress counter of the move task.
    /// </summary>
    public FSharpRef<int> curIndex;
    public fileInDbFormat FileEntry;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal MoveFileStep( taskMoveFolderAndChildren2 ta, FSharpRef<int> curIndex,fileInDbFormat fi)
    {
      this.MoveTask = ta;
      this.curIndex = curIndex;
      this.FileEntry = fi;
    }
  }

  /// <summary>
  /// True when the user asked to cancel the running task.
  /// </summary>
  internal static FSharpAsync<bool> currentTaskCancelRequested(Unit unitVar)
  {
    // Each call builds a new async, so the flag is read when the async runs, not when this method
    // is called.
    return Tabbles_decl.critSec<bool>(CancelRequestedCheck2.Instance);
  }

  /// <summary>
  /// Ends the running task with UserAbortedGenericTask once the user has asked to cancel it.
  /// </summary>
  internal static FSharpAsync<Unit> stopIfCurrentTaskCanceled(Unit unitVar)
  {
    // If the flag is set when this runs, the throw ends the surrounding workflow; if it is clear,
    // the async completes with unit and the caller goes on.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(currentTaskCancelRequested(null), FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(canceled =>
    {
      if (canceled)
      {
        throw new UserAbortedGenericTask();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }));
  }
}
