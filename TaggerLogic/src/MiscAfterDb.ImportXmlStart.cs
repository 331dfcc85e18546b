/*
 * Builds the asynchronous steps that start an XML database import and that check for a cancel
 * request while it runs. Most steps are small serializable F# function objects. ImportXmlStartStep
 * shows the progress window and a popup, creates the import through
 * dbImportExport.importXmlIntoSqlServer with done, failure, cache-rebuild and cancel-check
 * callbacks, and chains the import to RemoveTaskAndFinish. The cancel path reads
 * gCancelCurrentTask through critSec and returns the flag as an async bool. AbortIfRequestedStep
 * throws UserAskedToAbortImportTabbles3Or4 when that flag is true. The bind classes pass a stored
 * computation and binder to AsyncPrimitives.Bind, so the binder runs only after the computation
 * succeeds.
 */
using System;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using static dbImportExport;
using static Misc;

public static partial class MiscAfterDb
  {

  internal sealed partial class AsyncBindDeferred
  {
    /// <summary>
    /// Runs the stored computation, feeds its unit result to the binder, and continues with the
    /// async the binder returns. ImportXmlStartStep builds this from the import and the finishing
    /// step.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
    /// <summary>
    /// A function from unit to the async that runs one XML import. Its five fields are set in the
    /// constructor and are read only by Invoke.
    /// </summary>
    [System.Serializable]
  internal sealed class ImportXmlStartStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Cache-rebuild callback. Invoke wraps it in CacheRebuildClosure&lt;xmlDb&gt; before passing
    /// it to the import.
    /// </summary>
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
    /// <summary>
    /// Task handed, with removeTaskFromWnd, to RemoveTaskAndFinish, which runs only after the
    /// import async has completed without error.
    /// </summary>
    public Tabbles_decl.task nextTask;
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
    /// <summary>
    /// Passed unchanged to importXmlIntoSqlServer as its progress bar argument.
    /// </summary>
    public ProgressBar progressBar;
    /// <summary>
    /// Passed unchanged to importXmlIntoSqlServer as its name argument.
    /// </summary>
    public string name;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ImportXmlStartStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, ProgressBar progressBar, string name)
    {
      this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.progressBar = progressBar;
      this.name = name;
    }
    /// <summary>
    /// The window and popup calls run as soon as Invoke is called, before anything is awaited. The
    /// bound import runs only when the returned async is started, so the popup appears before the
    /// finishing step can run.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg41)
    {
      wndCatProgress.posizionaEMostra();
      popup.showPopupNoLists(sd(TaggerLibCSharp.Resource1.infoShort), sd(TaggerLibCSharp.Resource1.startedImportingDb2), popupKind.PkNormal, popupColor.PopupColorNormal);
      // The cancel check given to the import is DelayedCriticalCheck's shared instance, a
      // unit-to-async-bool function.
      FSharpFunc<Unit, FSharpAsync<bool>> cancelCheck = MiscAfterDb.DelayedCriticalCheck.DelayedCriticalInstance;
      // Shared notifier instances: the import receives them as its done and failure callbacks.
      FSharpFunc<Unit, Unit> onDone = MiscAfterDb.ImportDoneNotifier.Instance;
      FSharpFunc<Unit, Unit> onFailure = MiscAfterDb.ImportFailureNotifier.Instance;
      FSharpAsync<Unit> import = dbImportExport.importXmlIntoSqlServer(onDone, onFailure, new MiscAfterDb.CacheRebuildClosure<dbImportExport.xmlDb>(rebuildAllFilePanelsAndSideTrees_updateCacheBefore), cancelCheck, name, progressBar);
      // Bound after the import, so the task leaves the window only when the import succeeds. If
      // the import throws, Bind never calls this step.
      FSharpFunc<Unit, FSharpAsync<Unit>> finish = new MiscAfterDb.RemoveTaskAndFinish(nextTask, removeTaskFromWnd);
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindDeferred(import, finish));
    }
  }
    /// <summary>
    /// Same bind shape as AsyncBindDeferred. The binder gets the unit result only after computation
    /// completes successfully.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitBindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitBindStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Completes the activation at once with null, which is the runtime value of F# unit. The class
    /// holds no state, so one shared instance serves every caller.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitSuccessReturn()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly UnitSuccessReturn UnitSuccessInstance = new UnitSuccessReturn();
  }
    /// <summary>
    /// Ignores its argument and returns an async that finishes immediately with unit. It can serve
    /// as a binder that ends a chain without further work.
    /// </summary>
    [System.Serializable]
  internal sealed class NoOpAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal NoOpAsyncFactory()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg46)
    {
      return AsyncPrimitives.MakeAsync<Unit>(MiscAfterDb.UnitSuccessReturn.UnitSuccessInstance);
    }
    internal static readonly NoOpAsyncFactory UnitAsyncInstance = new NoOpAsyncFactory();
  }
    /// <summary>
    /// Unit-to-unit bind: computation runs first, and its unit result is then handed to binder.
    /// </summary>
    [System.Serializable]
  internal sealed class AsyncBindSeventh : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AsyncBindSeventh(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Reads gCancelCurrentTask on each call rather than copying it at construction, so a flag set
    /// later is still seen. CriticalSectionCancelCheck runs it through critSec.
    /// </summary>
    [System.Serializable]
  internal sealed class CancelFlagGetter : FSharpFunc<Unit, bool>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CancelFlagGetter()
    {
    }
    public override bool Invoke(Unit unitVar0)
    {
      return gCancelCurrentTask;
    }
    internal static readonly CancelFlagGetter CancelFlagInstance = new CancelFlagGetter();
  }
    /// <summary>
    /// Completes a bool activation with the value fixed at construction. For example, new
    /// BoolSuccessReturn2(true) makes the awaiting step receive true.
    /// </summary>
    [System.Serializable]
  internal sealed class BoolSuccessReturn2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public bool Value;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BoolSuccessReturn2(bool value)
    {
      this.Value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, Value);
    }
  }
    /// <summary>
    /// Lifts a plain bool into an async that returns that same bool. It is used as the binder after
    /// the flag read.
    /// </summary>
    [System.Serializable]
  internal sealed class BoolAsyncWrapper : FSharpFunc<bool, FSharpAsync<bool>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BoolAsyncWrapper()
    {
    }
    public override FSharpAsync<bool> Invoke(bool value)
    {
      return AsyncPrimitives.MakeAsync<bool>(new MiscAfterDb.BoolSuccessReturn2(value));
    }
    internal static readonly BoolAsyncWrapper BoolAsyncInstance = new BoolAsyncWrapper();
  }
    /// <summary>
    /// Bool-to-bool bind: the value from computation is passed to binder, and the async that binder
    /// returns supplies the final bool.
    /// </summary>
    [System.Serializable]
  internal sealed class BoolBindStep2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<bool>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BoolBindStep2(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
    }
  }
    /// <summary>
    /// Produces an async bool holding the cancel flag as read inside critSec. The wrapper bind
    /// leaves the value unchanged.
    /// </summary>
    [System.Serializable]
  internal sealed class CriticalSectionCancelCheck : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CriticalSectionCancelCheck()
    {
    }
    /// <summary>
    /// Trace: if gCancelCurrentTask is true, critSec yields true, BoolAsyncWrapper turns it into an
    /// async returning true, and the bind completes with true.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      FSharpAsync<bool> cancelFlag = critSec<bool>(MiscAfterDb.CancelFlagGetter.CancelFlagInstance);
      FSharpFunc<bool, FSharpAsync<bool>> wrap = MiscAfterDb.BoolAsyncWrapper.BoolAsyncInstance;
      return AsyncPrimitives.MakeAsync<bool>(new MiscAfterDb.BoolBindStep2(cancelFlag, wrap));
    }
    internal static readonly CriticalSectionCancelCheck CancelCheckInstance = new CriticalSectionCancelCheck();
  }
    /// <summary>
    /// Binder that turns a cancel flag into either an abort or a no-op.
    /// </summary>
    [System.Serializable]
  internal sealed class AbortIfRequestedStep : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AbortIfRequestedStep()
    {
    }
    /// <summary>
    /// When mus is true, the exception is thrown from inside the binder, so the chain stops and
    /// later steps do not run. When it is false, Zero gives an async that finishes at once with
    /// unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool mus)
    {
      if (mus)
      {
        throw new dbImportExport.UserAskedToAbortImportTabbles3Or4();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    internal static readonly AbortIfRequestedStep AbortIfRequestedInstance = new AbortIfRequestedStep();
  }
    /// <summary>
    /// Bind whose computation yields a bool and whose binder turns it into a unit async.
    /// ImportPreflightStep pairs the cancel query with AbortIfRequestedStep here.
    /// </summary>
    [System.Serializable]
  internal sealed class BoolToUnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BoolToUnitBindStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
    }
  }
    /// <summary>
    /// When invoked, asks whether the current task has a cancel request and, if so, ends the import
    /// by exception.
    /// </summary>
    [System.Serializable]
  internal sealed class ImportPreflightStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ImportPreflightStep()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // null is passed as the unit argument, since F# unit is null at runtime.
      FSharpAsync<bool> cancelCheck = MiscAfterDb.currentTaskCancelRequested(null);
      FSharpFunc<bool, FSharpAsync<Unit>> abortIfRequested = MiscAfterDb.AbortIfRequestedStep.AbortIfRequestedInstance;
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BoolToUnitBindStep(cancelCheck, abortIfRequested));
    }
    internal static readonly ImportPreflightStep ImportPreflightInstance = new ImportPreflightStep();
  }
    /// <summary>
    /// Delegates straight to stopIfCurrentTaskCanceled, forwarding its unit argument. The shared
    /// instance is exposed as ImportRunnerInstance.
    /// </summary>
    [System.Serializable]
  internal sealed class DbImportPrelude : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal DbImportPrelude()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return MiscAfterDb.stopIfCurrentTaskCanceled(unitVar0);
    }
    internal static readonly DbImportPrelude ImportRunnerInstance = new DbImportPrelude();
  }
    /// <summary>
    /// Holds a SqlException. When invoked, it writes one log line containing the exception text and
    /// returns a no-op async, so the chain goes on instead of failing.
    /// </summary>
    [System.Serializable]
  internal sealed class ImportSqlErrorLogger : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public System.Data.SqlClient.SqlException SqlError;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ImportSqlErrorLogger(System.Data.SqlClient.SqlException sqlError)
    {
      this.SqlError = sqlError;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg51)
    {
      myLog.logPrint("migration from tabbles 3 did not work because of sqlException in ExportDbWholeOrganization: " + Tabbles_decl.stringOfException(SqlError), null, false);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
    /// <summary>
    /// Unit-to-unit bind: computation runs to completion before its result reaches binder.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitBindStepThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitBindStepThree(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Completes a unit activation immediately with null. It is shared through
    /// UnitSuccessInstanceB.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitSuccessReturnB : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitSuccessReturnB()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly UnitSuccessReturnB UnitSuccessInstanceB = new UnitSuccessReturnB();
  }
    /// <summary>
    /// Returns an async that completes at once with unit via UnitSuccessReturnB, whatever its
    /// argument.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitAsyncWrapperTwo : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitAsyncWrapperTwo()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg52)
    {
      return AsyncPrimitives.MakeAsync<Unit>(MiscAfterDb.UnitSuccessReturnB.UnitSuccessInstanceB);
    }
    internal static readonly UnitAsyncWrapperTwo UnitAsyncInstanceTwo = new UnitAsyncWrapperTwo();
  }
    /// <summary>
    /// Unit-to-unit bind. An exception from computation propagates, and binder is then not called.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitBindStepFour : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitBindStepFour(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Completes a unit activation immediately with null. It is shared through
    /// UnitSuccessInstanceC.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitSuccessReturnC : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitSuccessReturnC()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly UnitSuccessReturnC UnitSuccessInstanceC = new UnitSuccessReturnC();
  }
    /// <summary>
    /// Returns an async that completes at once with unit via UnitSuccessReturnC, whatever its
    /// argument.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitAsyncWrapperThree : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitAsyncWrapperThree()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg53)
    {
      return AsyncPrimitives.MakeAsync<Unit>(MiscAfterDb.UnitSuccessReturnC.UnitSuccessInstanceC);
    }
    internal static readonly UnitAsyncWrapperThree UnitAsyncInstanceThree = new UnitAsyncWrapperThree();
  }
    /// <summary>
    /// Unit-to-unit bind: the second async comes from binder only after computation has finished.
    /// </summary>
    [System.Serializable]
  internal sealed class UnitBindStepFive : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitBindStepFive(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Projection from a fileDaXmlTabbles3 record to its fix3PartialPath string. One instance is
    /// shared wherever this selector is passed.
    /// </summary>
    [System.Serializable]
  internal sealed class FileXmlPathSelector : FSharpFunc<dbImportExport.fileDaXmlTabbles3, string>
  {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal FileXmlPathSelector()
    {
    }
    public override string Invoke(dbImportExport.fileDaXmlTabbles3 f)
    {
      return f.fix3PartialPath;
    }
    internal static readonly FileXmlPathSelector FileXmlPathInstance = new FileXmlPathSelector();
  }
    [System.Serializable]
  internal sealed partial class ProgressTupleState : FSharpFunc<AsyncActivation<Tuple<int, int, int?>>, AsyncReturn>
  {
    /// <summary>
    /// Tuple of two ints and a nullable int. A third item without a value is distinct from any
    /// number, zero included.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Tuple<int, int, int?> value;
  }
  }
