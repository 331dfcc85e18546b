/*
 * Resyncs file records against the database one at a time, written as a chain of F# async
 * closures. ResyncFileEntry reads a bool through critSec and gives it to HandleAbortFlag, which
 * throws UserAbortedGenericTask when it is true and otherwise starts ResyncFileSequence. That
 * sequence awaits disp. ReportAndResyncFile then sets the progress bar from curIndex, logs the
 * path, and runs the resyncFile procedure through ResyncFileStep and FileCountsLoader.
 * CheckAuthAndAdvance checks the returned pair and increments curIndex, the one FSharpRef<int>
 * that every per-file closure shares. RemoveTaskThenNext removes a task from the window and then
 * lets ShowResyncCompletePopup decide whether to show a popup.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Data.Linq;
using Db;
using static Tabbles_decl;
using static TaggerLibCSharp.Resource1;

public static partial class MiscAfterDb {
  internal sealed partial class FileCountsLoader : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<int?, int?>>> {
    /// <summary>
    /// Runs only when the async delayed by ResyncFileStep is started. It calls resyncFile with the
    /// user name and password and with the file's path, organization, machine name and directory
    /// flag, and collects two nullable ints through ref parameters. The call is synchronous, so the
    /// thread running the async waits for the procedure to finish.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<int?, int?>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
      // C# requires ref arguments to be definitely assigned before the call, so both start as null
      // and the procedure writes into them.
      int? _resyncFile_result = null;
      int? _resyncFile_sql_error = null;
      ISingleResult<resyncFileResult> _resyncFile_resultset = dd.resyncFile(
        uid.udUserName,
        uid.udPassword,
        ref _resyncFile_sql_error,
        fi.fiPath,
        fi.fiOrganization,
        fi.fiMachineName,
        fi.fiIsDir,
        ref _resyncFile_result);
      // Item1 is the procedure's error code and Item2 its noAuth flag; CheckAuthAndAdvance
      // reads only Item2.
      var resyncFileTuple = new Tuple<int?, int?>(_resyncFile_result, _resyncFile_sql_error);

      // Makes the already computed pair the result of this async, through NullableIntPairSuccess.
      // Whatever binds ResyncFileStep's async then receives Item1 and Item2 exactly as set above.
      return AsyncPrimitives.MakeAsync<Tuple<int?, int?>>(new NullableIntPairSuccess(resyncFileTuple));
    }
  }
  /// <summary>
  /// A function of a tabblesEntities context, in the shape ccr_toDel takes. It captures the user
  /// and the file record and puts off the procedure call until the returned async actually runs.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ResyncFileStep : global::Microsoft.FSharp.Core.FSharpFunc<tabblesEntities, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<int?, int?>>> {
    /// <summary>
    /// Supplies udUserName and udPassword, the first two arguments of resyncFile.
    /// </summary>
    public userData uid;
    /// <summary>
    /// Its path, organization, machine name and directory flag are the arguments that identify the
    /// file for resyncFile.
    /// </summary>
    public fileInDbFormat fi;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ResyncFileStep(userData uid, fileInDbFormat fi) {
      this.uid = uid;
      this.fi = fi;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<int?, int?>> Invoke(tabblesEntities dd) {
      // Delay wraps FileCountsLoader so the procedure runs when the async starts, not when Invoke
      // is called. FileCountsLoader is handed dd so it calls resyncFile on this same context.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::System.Tuple<int?, int?>>(new FileCountsLoader(uid, fi, dd));
    }
  }
  /// <summary>
  /// The continuation after the procedure call. It checks the pair and then moves the shared
  /// counter forward.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CheckAuthAndAdvance : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<int?, int?>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// The same ref cell that ReportAndResyncFile reads for the progress bar. A change to contents
    /// here is what the next file displays.
    /// </summary>
    public FSharpRef<int> curIndex;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CheckAuthAndAdvance(FSharpRef<int> curIndex) {
      this.curIndex = curIndex;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Tuple<int?, int?> _arg164) {
      // Only Item2, the value from resyncFile's first ref argument, is checked; Item1 is ignored
      // at this step.
      int? sqlError = _arg164.Item2;
      // This check runs before the increment. If failIfNoAuth throws, curIndex is left unchanged
      // and this file's chain ends with that exception.
      Misc.failIfNoAuth(sqlError);
      // Worked example: a file that starts with curIndex 3 shows 3 on the progress bar. After its
      // check passes, the counter becomes 4, and the next file shows 4.
      curIndex.contents = curIndex.contents + 1;
      // Zero completes with unit, which ends this file's work.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Adapter that, once started, binds the procedure's pair to CheckAuthAndAdvance using the
  /// caller's activation context.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindTuple : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<global::System.Tuple<int?, int?>> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<global::System.Tuple<int?, int?>, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindTuple(FSharpAsync<global::System.Tuple<int?, int?>> computation, FSharpFunc<global::System.Tuple<int?, int?>, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::System.Tuple<int?, int?>>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// The per-file work that runs after disp: set progress, log, resync, then check.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReportAndResyncFile : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    public userData uid;
    public taskResyncFiles ta;
    public FSharpRef<int> curIndex;
    public fileInDbFormat fi;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReportAndResyncFile(userData uid, taskResyncFiles ta, FSharpRef<int> curIndex, fileInDbFormat fi) {
      this.uid = uid;
      this.ta = ta;
      this.curIndex = curIndex;
      this.fi = fi;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg163) {
      // Progress is set before the resync. The bar therefore counts files whose check has already
      // passed and does not yet include this one.
      ta.tarPb.Value = curIndex.contents;
      myLog.logPrint("resyncing file: " + fi.fiPath, null, false);
      // ccr_toDel receives ResyncFileStep as a function of a tabblesEntities context and yields
      // the procedure's pair of nullable ints.
      FSharpAsync<global::System.Tuple<int?, int?>> computation = sqlServerInterop.ccr_toDel<global::System.Tuple<int?, int?>>(new ResyncFileStep(uid, fi));
      FSharpFunc<global::System.Tuple<int?, int?>, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new CheckAuthAndAdvance(curIndex);
      // Building the async does not run anything yet. Once started, it runs the procedure first
      // and calls CheckAuthAndAdvance only with the pair the procedure produced.
      return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new AsyncBindTuple(computation, binder));
    }
  }
  /// <summary>
  /// Adapter that binds disp's unit result to ReportAndResyncFile, so the progress update and the
  /// procedure call wait for disp to finish.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindUnit4 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindUnit4(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Built through Delay in HandleAbortFlag, so its Invoke runs only after the abort check has
  /// passed.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ResyncFileSequence : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    public userData uid;
    public taskResyncFiles ta;
    public FSharpRef<int> curIndex;
    public fileInDbFormat fi;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ResyncFileSequence(userData uid, taskResyncFiles ta, FSharpRef<int> curIndex, fileInDbFormat fi) {
      this.uid = uid;
      this.ta = ta;
      this.curIndex = curIndex;
      this.fi = fi;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
      // disp is awaited first. ReportAndResyncFile is only invoked after disp completes.
      FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.disp();
      FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new ReportAndResyncFile(uid, ta, curIndex, fi);
      return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new AsyncBindUnit4(computation, binder));
    }
  }
  /// <summary>
  /// Ignores its unit argument and returns the prebuilt delayed computation. This lets
  /// AsyncSequenceUnit run that computation after computation1.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnComputation11 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnComputation11(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
      this.computation2 = computation2;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
      return this.computation2;
    }
  }
  /// <summary>
  /// Runs computation1, then the async that part2 returns, and discards the unit in between.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncSequenceUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncSequenceUnit(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Continuation that receives the bool read under critSec for one file.
  /// </summary>
  [global::System.Serializable]
  internal sealed class HandleAbortFlag : global::Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    public userData uid;
    public taskResyncFiles ta;
    public FSharpRef<int> curIndex;
    public fileInDbFormat fi;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal HandleAbortFlag(userData uid, taskResyncFiles ta, FSharpRef<int> curIndex, fileInDbFormat fi) {
      this.uid = uid;
      this.ta = ta;
      this.curIndex = curIndex;
      this.fi = fi;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(bool mustAbort) {
      FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      // When the flag is true, the exception is thrown inside the bind's continuation. The
      // sequence is never started, so this file's disp, progress update and procedure call are all
      // skipped.
      if (mustAbort)
        throw new UserAbortedGenericTask();
      else
        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 = computation;
      // Delay means ResyncFileSequence is not constructed or run until the Zero above has
      // completed.
      FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new ResyncFileSequence(uid, ta, curIndex, fi));
      FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2 = new ReturnComputation11(computation2);
      return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new AsyncSequenceUnit(computation1, part2));
    }
  }
  /// <summary>
  /// Adapter that binds the bool read under critSec to HandleAbortFlag.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindBool2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindBool2(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, bool>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Per-file entry point. One instance carries the user, the task and the counter, and all three
  /// are shared by every file it is applied to.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ResyncFileEntry : global::Microsoft.FSharp.Core.FSharpFunc<fileInDbFormat, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    public userData uid;
    public taskResyncFiles ta;
    public FSharpRef<int> curIndex;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ResyncFileEntry(userData uid, taskResyncFiles ta, FSharpRef<int> curIndex) {
      this.uid = uid;
      this.ta = ta;
      this.curIndex = curIndex;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(fileInDbFormat fi) {
      // The flag is read through critSec at the start of each file. A true value therefore stops
      // work before the next file's procedure call rather than during one.
      FSharpAsync<bool> computation = Tabbles_decl.critSec<bool>(CancelFlagReader2.Instance);
      FSharpFunc<bool, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new HandleAbortFlag(uid, ta, curIndex, fi);
      return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new AsyncBindBool2(computation, binder));
    }
  }
  /// <summary>
  /// Runs after the task has been removed from the window and decides whether to tell the user.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ShowResyncCompletePopup : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    public taskResyncFiles ta;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShowResyncCompletePopup(taskResyncFiles ta) {
      this.ta = ta;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg165) {
      // The popup appears only when tarUserPressedApplyRule is true; either way the async
      // completes with unit.
      if (ta.tarUserPressedApplyRule) {
        // The text comes from resource strings passed through sd. The empty list gives the popup
        // no extra actions.
        popup.showPopup(Tabbles_decl.sd(infoLong), Tabbles_decl.sd(resyncCompleted2), FSharpList<global::System.Tuple<string, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>.Empty);
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Adapter that binds the completion of removeTaskFromWnd to ShowResyncCompletePopup.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindUnitNext : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindUnitNext(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }
  [global::System.Serializable]
  internal sealed class RemoveTaskThenNext : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> removeTaskFromWnd;
    public taskResyncFiles ta;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RemoveTaskThenNext(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> removeTaskFromWnd, taskResyncFiles ta) {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.ta = ta;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
      // removeTaskFromWnd is applied to nextTask here, but its async only runs when this one is
      // started. The popup decision follows after it completes.
      FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = removeTaskFromWnd.Invoke(nextTask);
      FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new ShowResyncCompletePopup(ta);
      return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new AsyncBindUnitNext(computation, binder));
    }
  }
  /// <summary>
  /// Ignores its unit argument and returns the prebuilt computation, so AsyncSequenceNext can chain
  /// it after computation1.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnNextComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnNextComputation(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
      this.computation2 = computation2;
    }
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
      return this.computation2;
    }
  }
  /// <summary>
  /// Runs computation1, then the async that part2 returns, and discards the unit in between.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncSequenceNext : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncSequenceNext(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
      return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  [global::System.Serializable]
  internal sealed partial class ResyncOrgFilesRun : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// These fields hold the same kinds of values that RemoveTaskThenNext (nextTask,
    /// removeTaskFromWnd, ta) and ResyncFileEntry (uid, ta) take in their constructors.
    /// </summary>
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> removeTaskFromWnd;
    public userData uid;
    public taskResyncFiles ta;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ResyncOrgFilesRun(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> removeTaskFromWnd, userData uid, taskResyncFiles ta) {
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.uid = uid;
      this.ta = ta;
    }
  }
}
