/*
 * Builds the async steps that update the database after files are moved or deleted, as chains of
 * F# closures. ProcessMovedFilesWorkflow gets the moved top-level groups through critSec.
 * ProcessMovedFilesAsync then gets the renamed pairs the same way, and ForEachMovedFileGroupAsync
 * handles every moved group before the renamed pairs. RemoveDeletedFilesAsync awaits disp() and
 * clears popups and history for its files. It then gets the deleted-file list through critSec and
 * passes it to DeleteFilesFromDbAsync, which awaits disp() again before DeleteFilesFromDbStep.
 * Each Bind class passes one computation's result to one binder, and only when the async wrapped
 * around it is started.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

using static Tabbles_decl;

public static partial class Tabbles_logic
{
  internal sealed partial class SequenceAsyncStepThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Awaits computation1 and then continues with part2 under the same activation, so part2 starts
    /// only after computation1 completes.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation1, part2);
  }

  /// <summary>
  /// Continuation that receives the renamed pairs and runs the moved-group loop first and the
  /// renamed-pair handling second.
  /// </summary>
  [Serializable]
  internal sealed class ForEachMovedFileGroupAsync : FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>>
  {
    public userData uid;
    /// <summary>
    /// Moved groups captured from the earlier critSec step and kept until the renamed pairs arrive.
    /// </summary>
    public FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> toplevelMovedFilesIAmAboutToProcess;

    internal ForEachMovedFileGroupAsync(
      userData uid,
      FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> toplevelMovedFilesIAmAboutToProcess)
    {
      this.uid = uid;
      this.toplevelMovedFilesIAmAboutToProcess = toplevelMovedFilesIAmAboutToProcess;
    }

    /// <summary>
    /// The argument holds renamed pairs, not moved ones; the moved groups come from the captured
    /// field.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> renamedFilesIAmAboutToProcess)
    {
      // For visits the groups in list order, running RenamedPairsHandler on one group at a time
      // and waiting for each before the next. An empty list finishes without calling it.
      FSharpAsync<Unit> movedGroupsStep =
        ExtraTopLevelOperators.DefaultAsyncBuilder.For<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(
          toplevelMovedFilesIAmAboutToProcess,
          RenamedPairsHandler.RenamedPairsHandlerInstance);
      // Delay postpones creating ProcessRenamedFiles until this step runs, so it does not run
      // while the moved groups are still being handled.
      FSharpAsync<Unit> renamedFilesStep =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
          new ProcessRenamedFiles(uid, renamedFilesIAmAboutToProcess));
      // Sequences the two steps, with ReturnThirdComputation wrapping the renamed-pair step as the
      // continuation.
      return AsyncPrimitives.MakeAsync<Unit>(
        new SequenceAsyncStepThree(movedGroupsStep, new ReturnThirdComputation(renamedFilesStep)));
    }
  }

  /// <summary>
  /// Feeds the renamed-pair list produced by critSec into ForEachMovedFileGroupAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindMovedFilesAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> computation;
    public FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> binder;

    internal BindMovedFilesAsync(
      FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> computation,
      FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Second stage of the moved-file workflow, which receives the moved groups and fetches the
  /// renamed pairs.
  /// </summary>
  [Serializable]
  internal sealed class ProcessMovedFilesAsync : FSharpFunc<FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>, FSharpAsync<Unit>>
  {
    public userData uid;

    internal ProcessMovedFilesAsync(userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> toplevelMovedFilesIAmAboutToProcess)
    {
      // Renamed pairs are obtained through critSec with TakeRenamedFiles, after the moved groups
      // have already been taken.
      FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> renamedFiles =
        critSec<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(TakeRenamedFiles.RenamedFilesTaker);
      // Both lists must reach the next stage, so the moved groups travel in the closure and the
      // renamed pairs through the bind.
      var next = new ForEachMovedFileGroupAsync(uid, toplevelMovedFilesIAmAboutToProcess);
      return AsyncPrimitives.MakeAsync<Unit>(new BindMovedFilesAsync(renamedFiles, next));
    }
  }

  /// <summary>
  /// Feeds the moved-group list produced by critSec into ProcessMovedFilesAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindMovedFileGroupsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>> computation;
    public FSharpFunc<FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>, FSharpAsync<Unit>> binder;

    internal BindMovedFileGroupsAsync(
      FSharpAsync<FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>> computation,
      FSharpFunc<FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Entry point for the moved-file workflow; uid is passed down unchanged to every later stage.
  /// </summary>
  [Serializable]
  internal sealed class ProcessMovedFilesWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;

    internal ProcessMovedFilesWorkflow(userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit _)
    {
      // Moved top-level groups are obtained first through critSec with TakeMovedTopLevelGroups,
      // before any renamed pairs.
      FSharpAsync<FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>> movedGroups =
        critSec<FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>>(TakeMovedTopLevelGroups.MovedGroupsTaker);
      var next = new ProcessMovedFilesAsync(uid);
      return AsyncPrimitives.MakeAsync<Unit>(new BindMovedFileGroupsAsync(movedGroups, next));
    }
  }

  /// <summary>
  /// General unit-to-unit bind: it awaits computation and then runs the async that binder returns.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  [Serializable]
  internal sealed partial class DeleteFilesFromDbStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Captured for the final deletion step, which runs after the second disp() completes.
    /// </summary>
    public userData uid;
    public FSharpList<fileInDbFormat> filesDeletedFromFileSystemIAmAboutToDeleteFromDb;

    internal DeleteFilesFromDbStep(userData uid, FSharpList<fileInDbFormat> filesDeletedFromFileSystemIAmAboutToDeleteFromDb)
    {
      this.uid = uid;
      this.filesDeletedFromFileSystemIAmAboutToDeleteFromDb = filesDeletedFromFileSystemIAmAboutToDeleteFromDb;
    }
  }

  /// <summary>
  /// Awaits the disp() result and then hands control to DeleteFilesFromDbStep.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitStepAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Last stage of the deletion chain, which receives the list taken through TakeDeletedFiles.
  /// </summary>
  [Serializable]
  internal sealed class DeleteFilesFromDbAsync : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
  {
    public userData uid;

    internal DeleteFilesFromDbAsync(userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> filesDeletedFromFileSystemIAmAboutToDeleteFromDb)
    {
      // disp() is awaited before the database step, through the bind below.
      FSharpAsync<Unit> dispatched = disp();
      var next = new DeleteFilesFromDbStep(uid, filesDeletedFromFileSystemIAmAboutToDeleteFromDb);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStepAsync(dispatched, next));
    }
  }

  /// <summary>
  /// Feeds the deleted-file list produced by critSec into DeleteFilesFromDbAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindDeletedFilesAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<FSharpList<fileInDbFormat>> computation;
    public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder;

    internal BindDeletedFilesAsync(
      FSharpAsync<FSharpList<fileInDbFormat>> computation,
      FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Runs after the first disp() and does the popup and history cleanup before the database list is
  /// fetched.
  /// </summary>
  [Serializable]
  internal sealed class RemoveFilesFromHistoryStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public FSharpList<fileInDbFormat> fileCheStoPerTogliereDallaHistoryEDaiPopup;

    internal RemoveFilesFromHistoryStep(userData uid, FSharpList<fileInDbFormat> fileCheStoPerTogliereDallaHistoryEDaiPopup)
    {
      this.uid = uid;
      this.fileCheStoPerTogliereDallaHistoryEDaiPopup = fileCheStoPerTogliereDallaHistoryEDaiPopup;
    }

    public override FSharpAsync<Unit> Invoke(Unit _)
    {
      // Runs synchronously for each file in list order before any further async work. An empty
      // list skips straight to the fetch.
      foreach (var file in fileCheStoPerTogliereDallaHistoryEDaiPopup)
        MiscAfterDb.uiRemovePopupAndHistoryForFile(file);

      // The database deletion list is fetched separately through TakeDeletedFiles and is not the
      // list cleared above.
      FSharpAsync<FSharpList<fileInDbFormat>> deletedFiles =
        critSec<FSharpList<fileInDbFormat>>(TakeDeletedFiles.DeletedFilesTaker);
      var next = new DeleteFilesFromDbAsync(uid);
      return AsyncPrimitives.MakeAsync<Unit>(new BindDeletedFilesAsync(deletedFiles, next));
    }
  }

  [Serializable]
  internal sealed class BindHistoryRemovalAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindHistoryRemovalAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Entry of the deletion chain: disp(), then popup and history removal, then the fetch and the
  /// second disp(), then the database step.
  /// </summary>
  [Serializable]
  internal sealed class RemoveDeletedFilesAsync : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
  {
    public userData uid;

    internal RemoveDeletedFilesAsync(userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> fileCheStoPerTogliereDallaHistoryEDaiPopup)
    {
      // The popup and history removal in RemoveFilesFromHistoryStep starts only once this disp()
      // async completes.
      FSharpAsync<Unit> dispatched = disp();
      var next = new RemoveFilesFromHistoryStep(uid, fileCheStoPerTogliereDallaHistoryEDaiPopup);
      return AsyncPrimitives.MakeAsync<Unit>(new BindHistoryRemovalAsync(dispatched, next));
    }
  }

  /// <summary>
  /// Passes a file list computation's result to a binder that takes a file list, like
  /// BindDeletedFilesAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindDeletedFileListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<FSharpList<fileInDbFormat>> computation;
    public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder;

    internal BindDeletedFileListAsync(
      FSharpAsync<FSharpList<fileInDbFormat>> computation,
      FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      => AsyncPrimitives.Bind(ctxt, computation, binder);
  }
}
