/*
 * Hand-built F# async closures run the crash-report and exception-catching workflows.
 * CrashReportStart and CrashReportWorkflow each run Tabbles_decl.disp() first and only then their
 * continuation. In the CrashReportStart chain, CrashLogAsync disposes file system watchers, turns
 * off database saving through g_disable_db_saving_due_to_error, builds the visible crash text and
 * runs SendCrashReportAsync. CancelableCatchStep wraps an async in TryCancelled and Catch so that
 * an exception reaches CrashOnExceptionHandler and a crash dialog, and HandleCatchResult handles
 * an already caught result the same way. The bind step classes pass a stored computation and
 * binder to AsyncPrimitives.Bind, and the stateless unit-success singletons supply the empty async
 * that ends each chain.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;

public static partial class Misc
{
  [Serializable]
  internal sealed partial class CrashReportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Invoke only assembles the async. MakeAsync wraps an activation-taking closure, and that
    /// closure's body runs only when the returned async is started. The values handed to
    /// SendCrashReportStep are this closure's own fields.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Everything in SendCrashReportStep is bound after Tabbles_decl.disp(), so none of it
      // runs until that step completes.
      FSharpAsync<Unit> dispatchStep = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = (FSharpFunc<Unit, FSharpAsync<Unit>>)new Misc.SendCrashReportStep(mainWindow, stringaCheIdentificaIlCrash, stackTrace, testoDaInviareVisibile);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new Misc.SendCrashReportBindStep(dispatchStep, continuation));
    }
  }

  /// <summary>
  /// Activation callback that completes the async at once with a unit result. It holds no state, so
  /// one shared Instance is reused.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitSuccessReturn()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }

    internal static readonly Misc.UnitSuccessReturn Instance = new Misc.UnitSuccessReturn();
  }

  [Serializable]
  internal sealed class EmptyAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EmptyAsyncStep()
    {
    }

    /// <summary>
    /// Ends the crash-log chain: the returned async does no work and succeeds immediately through
    /// the shared UnitSuccessReturn.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg8)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)Misc.UnitSuccessReturn.Instance);
    }

    internal static readonly Misc.EmptyAsyncStep Instance = new Misc.EmptyAsyncStep();
  }

  /// <summary>
  /// Stores a unit computation and the binder that runs after it. Bind runs computation with ctxt
  /// and passes its unit result to binder. If computation fails or is cancelled, that outcome goes
  /// to ctxt and binder is not called.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Continuation that CrashReportStart binds after disp(). It captures the exception, the optional
  /// main window and the identifying string it needs later.
  /// </summary>
  [Serializable]
  internal sealed class CrashLogAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Exception ex;

    public FSharpOption<System.Windows.Window> mainWindow;

    /// <summary>
    /// Used twice: prefixed to the exception text, and passed on its own as the second argument of
    /// SendCrashReportAsync.
    /// </summary>
    public string stringaCheIdentificaIlCrash;

    [System.Diagnostics.DebuggerNonUserCode]
    internal CrashLogAsync(Exception ex, FSharpOption<System.Windows.Window> mainWindow, string stringaCheIdentificaIlCrash)
    {
      this.ex = ex;
      this.mainWindow = mainWindow;
      this.stringaCheIdentificaIlCrash = stringaCheIdentificaIlCrash;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // This step runs only after Tabbles_decl.disp() has completed, because CrashReportStart
      // binds that step first. Watchers are disposed before the log text is built or the report is
      // started.
      Misc.disposeAllFileSystemWatchers();
      // The exception text is kept separate from the combined text, because SendCrashReportAsync
      // takes it alone as its third argument and the full visible text as its fourth.
      string exceptionText = Tabbles_decl.stringOfException(this.ex);
      string crashText = this.stringaCheIdentificaIlCrash + exceptionText;
      // Worked example: identifier "X: " and exception text "Boom" give the preamble followed by
      // "X: Boom". The identifier is joined with no separator, so any spacing must come from the
      // identifier itself.
      string text = Misc.preamboloCrashLogVisibile() + crashText;
      // The flag is set before the report async is built, so database saving is already off while
      // the report runs. Nothing in these closures sets it back.
      Misc.g_disable_db_saving_due_to_error = true;
      FSharpAsync<Unit> sendReport = Misc.SendCrashReportAsync(this.mainWindow, this.stringaCheIdentificaIlCrash, exceptionText, text, null);
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = Misc.EmptyAsyncStep.Instance;
      // The report async runs first, then EmptyAsyncStep finishes with unit. A failure inside the
      // report propagates out of this async and is not handled here.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new Misc.AsyncBindStep(sendReport, continuation));
    }
  }

  [Serializable]
  internal sealed class CrashLogBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCode]
    internal CrashLogBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Entry closure of the crash-log path. Invoking it with unit yields an async that runs disp()
  /// and then CrashLogAsync, built from the same three captured values.
  /// </summary>
  [Serializable]
  internal sealed class CrashReportStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Exception ex;

    public FSharpOption<System.Windows.Window> mainWindow;

    public string stringaCheIdentificaIlCrash;

    [System.Diagnostics.DebuggerNonUserCode]
    internal CrashReportStart(Exception ex, FSharpOption<System.Windows.Window> mainWindow, string stringaCheIdentificaIlCrash)
    {
      this.ex = ex;
      this.mainWindow = mainWindow;
      this.stringaCheIdentificaIlCrash = stringaCheIdentificaIlCrash;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // disp() is called as soon as Invoke runs, but the async it returns is started only through
      // CrashLogBindStep.
      FSharpAsync<Unit> dispatchStep = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = (FSharpFunc<Unit, FSharpAsync<Unit>>)new Misc.CrashLogAsync(this.ex, this.mainWindow, this.stringaCheIdentificaIlCrash);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new Misc.CrashLogBindStep(dispatchStep, continuation));
    }
  }

  /// <summary>
  /// Callback that takes a value of type T, ignores it, and writes one log line naming the wrapped
  /// async f. It returns null as the F# unit value.
  /// </summary>
  [Serializable]
  internal sealed class CancellationLogger<T> : FSharpFunc<T, Unit>
  {
    public FSharpAsync<Unit> f;

    [System.Diagnostics.DebuggerNonUserCode]
    internal CancellationLogger(FSharpAsync<Unit> f)
    {
      this.f = f;
    }

    public override Unit Invoke(T e)
    {
      myLog.logPrint("operation canceled - catchAsyncExcAndShowCrashExceptCanceled : " + this.f.ToString(), null, false);
      return null;
    }
  }

  /// <summary>
  /// Same immediate unit completion as UnitSuccessReturn, as a separate singleton; ReturnEmptyAsync
  /// uses it.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessNoop : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitSuccessNoop()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }

    internal static readonly Misc.UnitSuccessNoop Instance = new Misc.UnitSuccessNoop();
  }

  /// <summary>
  /// Binder used after the crash dialog in CrashOnExceptionHandler. It ignores the unit result and
  /// returns an async that completes at once.
  /// </summary>
  [Serializable]
  internal sealed class ReturnEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ReturnEmptyAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg10)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)Misc.UnitSuccessNoop.Instance);
    }

    internal static readonly Misc.ReturnEmptyAsync Instance = new Misc.ReturnEmptyAsync();
  }

  /// <summary>
  /// Runs the crash dialog async and then the empty binder. It is bound outside the Catch in
  /// CancelableCatchStep, so an exception raised while showing the dialog propagates instead of
  /// being caught again.
  /// </summary>
  [Serializable]
  internal sealed class ShowCrashBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCode]
    internal ShowCrashBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Binder for the Choice produced by FSharpAsync.Catch. Choice1Of2 means f completed normally,
  /// and Choice2Of2 carries the exception it threw.
  /// </summary>
  [Serializable]
  internal sealed class CrashOnExceptionHandler : FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> f;

    [System.Diagnostics.DebuggerNonUserCode]
    internal CrashOnExceptionHandler(FSharpAsync<Unit> f)
    {
      this.f = f;
    }

    public override FSharpAsync<Unit> Invoke(FSharpChoice<Unit, Exception> ex)
    {
      // The empty branch falls through to the exception handling below. Normal completion takes
      // the else branch and gets the builder's Zero, an async that completes with unit.
      if (ex is FSharpChoice<Unit, Exception>.Choice2Of2)
      {
      }
      else
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpChoice<Unit, Exception>.Choice2Of2 choice2Of = (FSharpChoice<Unit, Exception>.Choice2Of2)ex;
      Exception ex2 = choice2Of.Item;
      // The label is the fixed prefix joined directly to f.ToString() with no separator.
      // HandleCatchResult inserts " : " between its prefix and f's text.
      FSharpAsync<Unit> computation = Misc.showCrashDialog(ex2, null, "catchAsyncExcAndShowCrashExceptCanceled" + this.f.ToString());
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = Misc.ReturnEmptyAsync.Instance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new Misc.ShowCrashBindStep(computation, binder));
    }
  }

  /// <summary>
  /// Same bind pattern as the unit steps, but the computation yields a Choice. Bind is therefore
  /// typed with the Choice as the intermediate result and unit as the final one.
  /// </summary>
  [Serializable]
  internal sealed class CatchAsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpChoice<Unit, Exception>> computation;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCode]
    internal CatchAsyncBindStep(FSharpAsync<FSharpChoice<Unit, Exception>> computation, FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpChoice<Unit, Exception>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Wraps the captured async f so that a cancellation is only logged and an exception opens the
  /// crash dialog. The result is an async that otherwise completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class CancelableCatchStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> f;

    [System.Diagnostics.DebuggerNonUserCode]
    internal CancelableCatchStep(FSharpAsync<Unit> f)
    {
      this.f = f;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // If f is cancelled, TryCancelled runs the callback from AsUnitFunc and cancellation still
      // propagates as cancellation. Catch turns only exceptions into Choice2Of2, so a cancellation
      // never reaches CrashOnExceptionHandler.
      FSharpAsync<FSharpChoice<Unit, Exception>> computation = FSharpAsync.Catch<Unit>(FSharpAsync.TryCancelled<Unit>(this.f, Misc.AsUnitFunc<System.OperationCanceledException>(this.f)));
      // The handler gets the same f so the dialog label can name the failing async.
      FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>> binder = (FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>>)new Misc.CrashOnExceptionHandler(this.f);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new Misc.CatchAsyncBindStep(computation, binder));
    }
  }

  /// <summary>
  /// Immediate unit success used by HandleCatchResult when the caught result is Choice1Of2.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitSuccessEmpty()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }

    internal static readonly Misc.UnitSuccessEmpty Instance = new Misc.UnitSuccessEmpty();
  }

  /// <summary>
  /// Immediate unit success used only through ReturnEmptyAsyncFallback, after the crash dialog in
  /// HandleCatchResult.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessFallback : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitSuccessFallback()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }

    internal static readonly Misc.UnitSuccessFallback Instance = new Misc.UnitSuccessFallback();
  }

  /// <summary>
  /// Binder that ignores the dialog's unit result and ends the chain with an async that succeeds at
  /// once.
  /// </summary>
  [Serializable]
  internal sealed class ReturnEmptyAsyncFallback : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ReturnEmptyAsyncFallback()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg12)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)Misc.UnitSuccessFallback.Instance);
    }

    internal static readonly Misc.ReturnEmptyAsyncFallback Instance = new Misc.ReturnEmptyAsyncFallback();
  }

  /// <summary>
  /// Runs the crash dialog async from HandleCatchResult and then ReturnEmptyAsyncFallback. Nothing
  /// here catches errors raised by the dialog.
  /// </summary>
  [Serializable]
  internal sealed class AfterCrashBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AfterCrashBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Binder for a caught result of f. Success yields an empty async, and an exception shows the
  /// crash dialog labelled with f and then completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class HandleCatchResult : FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> f;

    [System.Diagnostics.DebuggerNonUserCode]
    internal HandleCatchResult(FSharpAsync<Unit> f)
    {
      this.f = f;
    }

    public override FSharpAsync<Unit> Invoke(FSharpChoice<Unit, Exception> res)
    {
      FSharpChoice<Unit, Exception>.Choice1Of2 choice1Of;
      if (res is FSharpChoice<Unit, Exception>.Choice2Of2)
      {
      }
      else
      {
        choice1Of = (FSharpChoice<Unit, Exception>.Choice1Of2)res;
        // The unit payload is read but carries nothing, so success needs no further work.
        Unit item = choice1Of.Item;
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)Misc.UnitSuccessEmpty.Instance);
      }
      FSharpChoice<Unit, Exception>.Choice2Of2 choice2Of = (FSharpChoice<Unit, Exception>.Choice2Of2)res;
      Exception ex = choice2Of.Item;
      // Worked example: if f's text is "A", the label is
      // "intercettaEccezioneAsyncEMostraCrashDialog : A".
      string text = "intercettaEccezioneAsyncEMostraCrashDialog : " + this.f.ToString();
      // null is passed as the second argument, the same as in CrashOnExceptionHandler.
      FSharpAsync<Unit> computation = Misc.showCrashDialog(ex, null, text);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = Misc.ReturnEmptyAsyncFallback.Instance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new Misc.AfterCrashBindStep(computation, binder));
    }
  }

  [Serializable]
  internal sealed partial class AsyncCatchBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// The computation yields a Choice of unit or exception, the same shape CatchAsyncBindStep
    /// stores.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpChoice<Unit, Exception>> computation;

    /// <summary>
    /// The binder receives that Choice and returns the unit async that continues the chain, in the
    /// same role as HandleCatchResult or CrashOnExceptionHandler.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>> binder;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AsyncCatchBind(FSharpAsync<FSharpChoice<Unit, Exception>> computation, FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }
}
