/*
 * Builds F# asynchronous workflows that return unit, for opening a directory in a file panel and
 * for the steps that follow it. DelayedEnterDirectory ignores its input and delays an
 * EnterDirectoryAsync. When that is started, it calls mainSplit2b.enterDirectory with the record's
 * path, the panel, the position and the user data, then binds the result to UnitAsyncThunk2. Each
 * bind-holder class stores a computation and a binder and hands both to AsyncPrimitives.Bind, so
 * the binder runs only after the computation succeeds. The step classes finish an activation with
 * unit, and their paired thunks wrap them with MakeAsync so a chain can end with an immediate unit
 * result.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainRec
{
  /// <summary>
  /// Continuation that closes the directory-entering chain: it ignores its unit input and returns
  /// an async built from FinishedUnitActivation.Instance.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncThunk2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnitAsyncThunk2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg441)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.FinishedUnitActivation.Instance);
    }

    /// <summary>
    /// The class has no state, so this one shared instance serves every chain.
    /// </summary>
    internal static readonly mainRec.UnitAsyncThunk2 Instance = new mainRec.UnitAsyncThunk2();
  }

  /// <summary>
  /// Holds one computation and its follow-up for a single bind step.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync10 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Hidden from the debugger's variable windows, like the binder below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindUnitAsync10(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Bind runs computation under ctxt and passes its unit result to binder. A failure or
    /// cancellation goes to ctxt's continuations, so binder is skipped.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class EnterDirectoryAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Copied in at construction and passed unchanged to enterDirectory on every Invoke.
    /// </summary>
    public userData uid;
    public wnd_file_panel fp;
    /// <summary>
    /// Always passed on wrapped as Some, so enterDirectory gets a position whenever it is reached
    /// through this closure.
    /// </summary>
    public Point mposFp;
    /// <summary>
    /// Only its fiPath is read.
    /// </summary>
    public fileInDbFormat FileRecord;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EnterDirectoryAsync(userData uid, wnd_file_panel fp, Point mposFp, fileInDbFormat FileRecord)
    {
      this.uid = uid;
      this.fp = fp;
      this.mposFp = mposFp;
      this.FileRecord = FileRecord;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Only builds the enter-directory workflow; nothing runs until the returned async is
      // started.
      FSharpAsync<Unit> computation = mainSplit2b.enterDirectory(this.FileRecord.fiPath, this.fp, FSharpOption<Point>.Some(this.mposFp), this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.UnitAsyncThunk2.Instance;
      // Wrapping the bind in MakeAsync makes the result complete only after enterDirectory's
      // workflow and the finishing thunk have both succeeded.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.BindUnitAsync10(computation, binder));
    }
  }

  /// <summary>
  /// Generic over the ignored argument type h, so it can follow any step whose result is not
  /// needed.
  /// </summary>
  [Serializable]
  internal sealed class DelayedEnterDirectory<h> : FSharpFunc<h, FSharpAsync<Unit>>
  {
    public userData uid;
    public wnd_file_panel fp;
    public Point mposFp;
    public fileInDbFormat FileRecord;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DelayedEnterDirectory(userData uid, wnd_file_panel fp, Point mposFp, fileInDbFormat FileRecord)
    {
      this.uid = uid;
      this.fp = fp;
      this.mposFp = mposFp;
      this.FileRecord = FileRecord;
    }

    /// <summary>
    /// filesW is discarded; only the captured fields matter.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(h filesW)
    {
      // A fresh EnterDirectoryAsync is built now from the current field values. Delay postpones
      // its Invoke, and so the call to enterDirectory, until the async is started. Starting the
      // result twice calls enterDirectory twice.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.EnterDirectoryAsync(this.uid, this.fp, this.mposFp, this.FileRecord));
    }
  }

  /// <summary>
  /// Binder that passes a list of records straight to
  /// MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles and returns that async unchanged.
  /// </summary>
  [Serializable]
  internal sealed class ShadowFileDialogAsync : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShadowFileDialogAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> files_not_found)
    {
      return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found);
    }

    internal static readonly mainRec.ShadowFileDialogAsync Instance = new mainRec.ShadowFileDialogAsync();
  }

  /// <summary>
  /// Activation body that completes at once with unit. F# represents unit as null at run time,
  /// hence the cast.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnUnitStep2()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainRec.ReturnUnitStep2 Instance = new mainRec.ReturnUnitStep2();
  }

  /// <summary>
  /// Binder that ignores its unit input and yields an async finishing immediately, for use at the
  /// end of a chain.
  /// </summary>
  [Serializable]
  internal sealed class UnitReturnAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnitReturnAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg442)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.ReturnUnitStep2.Instance);
    }

    internal static readonly mainRec.UnitReturnAsync Instance = new mainRec.UnitReturnAsync();
  }

  /// <summary>
  /// Same bind shape as BindUnitAsync10: the computation runs first, then binder gets its unit
  /// result.
  /// </summary>
  [Serializable]
  internal sealed class ChainUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ChainUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Binder that ignores its argument and returns whatever Misc.noActionA() gives, calling it anew
  /// on each Invoke.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NoActionAsync2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainRec.NoActionAsync2 Instance = new mainRec.NoActionAsync2();
  }

  /// <summary>
  /// Completes an activation immediately with unit, matching ReturnUnitStep2.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitStepTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnUnitStepTwo()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainRec.ReturnUnitStepTwo Instance = new mainRec.ReturnUnitStepTwo();
  }

  /// <summary>
  /// Wraps ReturnUnitStepTwo so a chain can end with an immediate unit result.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitAsync6 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnUnitAsync6()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg443)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.ReturnUnitStepTwo.Instance);
    }

    internal static readonly mainRec.ReturnUnitAsync6 Instance = new mainRec.ReturnUnitAsync6();
  }

  /// <summary>
  /// Another computation-then-binder holder, used the same way as ChainUnitAsync3.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitAsync6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SequenceUnitAsync6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Immediate unit completion step, paired with CompleteUnitAsync.
  /// </summary>
  [Serializable]
  internal sealed class CompleteUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CompleteUnitStep()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainRec.CompleteUnitStep Instance = new mainRec.CompleteUnitStep();
  }

  /// <summary>
  /// Ignores its input and returns an async that completes with unit as soon as it starts.
  /// </summary>
  [Serializable]
  internal sealed class CompleteUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CompleteUnitAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg444)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.CompleteUnitStep.Instance);
    }

    /// <summary>
    /// Shared instance; the class keeps no fields.
    /// </summary>
    internal static readonly mainRec.CompleteUnitAsync Instance = new mainRec.CompleteUnitAsync();
  }

  /// <summary>
  /// Computation-then-binder holder; the binder starts only once the computation has succeeded.
  /// </summary>
  [Serializable]
  internal sealed class ChainStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ChainStepAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class ContextMenuClickHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Captured when the handler closure is created and kept for its later Invoke; sender is held
    /// only as object.
    /// </summary>
    public userData uid;
    public object sender;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ContextMenuClickHandler(userData uid, object sender)
    {
      this.uid = uid;
      this.sender = sender;
    }
  }
}
