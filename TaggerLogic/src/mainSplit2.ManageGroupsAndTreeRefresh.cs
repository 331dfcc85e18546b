/*
 * Starts the group-management flow from a mouse event and supplies small function objects that
 * assemble F# async workflows by hand. ManageGroupsContext.Invoke delays a new ManageGroupsAsync
 * computation and starts it at once on the calling thread inside
 * Misc.catchAsyncExcAndShowCrashExceptCanceled. The remaining classes are FSharpFunc closures of
 * three kinds: activations that either complete with unit or bind one async to a continuation,
 * factories that wrap an activation with AsyncPrimitives.MakeAsync, and binders that carry
 * captured state to the next step. CritSecTreeRefresh chains a critSec read of
 * Misc.gAllTabblesWithTheirParentChildRels into a TabbleTreeUpdater, and DisposeThenCleanup awaits
 * Tabbles_decl.disp() before running a cleanup function.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using static Misc;
using Microsoft.FSharp.Control;

public static partial class mainSplit2
{
  internal sealed partial class ManageGroupsContext
  {
    /// <summary>
    /// Mouse handler that ignores its sender and event arguments and uses only this context's uid,
    /// Window and tag members, so every click behaves the same for a given context.
    /// </summary>
    internal void Invoke(object s, MouseButtonEventArgs ea)
    {
        // Delay wraps the ManageGroupsAsync factory, so its body runs when the workflow starts
        // rather than when this line builds it; a new factory is made on every click, so each
        // click gets its own run.
        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit,FSharpAsync<Unit>>) (new ManageGroupsAsync(uid, Window, tag)));
        // StartImmediate runs the first synchronous part of the workflow on the calling event
        // thread before returning. A null FSharpOption is None, so no cancellation token is passed
        // and the default one applies.
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<CancellationToken>) null);
    }
  }
  /// <summary>
  /// Activation that completes an async at once with the unit result; F# represents unit as null,
  /// hence the null argument.
  /// </summary>
  [Serializable]
  internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SuccessContinuation()
    {
    }
    /// <summary>
    /// Success calls the activation's success continuation directly, so the async finishes
    /// synchronously without switching threads.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    /// <summary>
    /// One shared instance is enough because the class holds no state.
    /// </summary>
    internal static readonly SuccessContinuation Instance = new SuccessContinuation();
  }
  /// <summary>
  /// Unit-to-async function returning a workflow that completes immediately with unit, the same as
  /// return ().
  /// </summary>
  [Serializable]
  internal sealed class SuccessAsyncFactory2 : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal SuccessAsyncFactory2()
    {
    }
    /// <summary>
    /// Each call builds a new async object but reuses the single SuccessContinuation activation.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit arg) => AsyncPrimitives.MakeAsync<Unit>(mainSplit2.SuccessContinuation.Instance);
    internal static readonly SuccessAsyncFactory2 Instance = new SuccessAsyncFactory2();
  }
  /// <summary>
  /// Activation that runs computation and, when it succeeds, calls binder with its unit result to
  /// get and run the next async, which is the do! step between two unit workflows.
  /// </summary>
  [Serializable]
  internal sealed class BindActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    /// <summary>
    /// Called only after computation succeeds; when computation fails or is cancelled, Bind skips
    /// this and passes the outcome to the activation's own handlers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, (FSharpAsync<Unit>) computation, (FSharpFunc<Unit,FSharpAsync<Unit>>) binder);
  }
  /// <summary>
  /// Thunk that reads Misc.gAllTabblesWithTheirParentChildRels each time it is invoked, so it
  /// returns the value current at the time of the call and not at the time the instance was
  /// created.
  /// </summary>
  [Serializable]
  internal sealed class AllTabblesProvider : FSharpFunc<Unit,FSharpOption<suggestedTabblesComputationResult>>
  {
    [DebuggerNonUserCode]
    internal AllTabblesProvider()
    {
    }
    public override FSharpOption<suggestedTabblesComputationResult> Invoke(Unit arg) => Misc.gAllTabblesWithTheirParentChildRels;
    internal static readonly AllTabblesProvider Instance = new AllTabblesProvider();
  }
  /// <summary>
  /// Same immediate unit completion as SuccessContinuation, with its own singleton; the two Invoke
  /// bodies are identical.
  /// </summary>
  [Serializable]
  internal sealed class SuccessContinuationAlt : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SuccessContinuationAlt()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    internal static readonly SuccessContinuationAlt Instance = new SuccessContinuationAlt();
  }
  /// <summary>
  /// Same behaviour as SuccessAsyncFactory2, except that it builds its async on
  /// SuccessContinuationAlt.
  /// </summary>
  [Serializable]
  internal sealed class SuccessAsyncFactoryAlt : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal SuccessAsyncFactoryAlt()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit arg) => AsyncPrimitives.MakeAsync<Unit>(mainSplit2.SuccessContinuationAlt.Instance);
    internal static readonly SuccessAsyncFactoryAlt Instance = new SuccessAsyncFactoryAlt();
  }
  /// <summary>
  /// Same unit-to-unit binding as BindActivation, kept as a separate type.
  /// </summary>
  [Serializable]
  internal sealed class BindActivationAlt : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindActivationAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, (FSharpAsync<Unit>) computation, (FSharpFunc<Unit,FSharpAsync<Unit>>) binder);
  }
  [Serializable]
  internal sealed partial class TabbleTreeUpdater<TItem> : FSharpFunc<FSharpOption<suggestedTabblesComputationResult>,FSharpAsync<Unit>>
  {
    /// <summary>
    /// Curried callback that takes an aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, then a list
    /// of phTabble, optional TItem and bringIntoView triples, then userData, and yields an async.
    /// CritSecTreeRefresh passes it on unchanged, together with uid.
    /// </summary>
    public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,FSharpFunc<FSharpList<Tuple<phTabble,FSharpOption<TItem>,bringIntoView>>,FSharpFunc<userData,FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
    /// <summary>
    /// User data copied from CritSecTreeRefresh.
    /// </summary>
    public userData @uid;
    [DebuggerNonUserCode]
    internal TabbleTreeUpdater(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,FSharpFunc<FSharpList<Tuple<phTabble,FSharpOption<TItem>,bringIntoView>>,FSharpFunc<userData,FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, userData @uid)
    {
      this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
      this.uid = uid;
    }
  }
  /// <summary>
  /// Bind for a workflow whose result is an optional suggestedTabblesComputationResult: it awaits
  /// computation and passes the option, Some or None, to binder, and binder's unit async becomes
  /// the overall result.
  /// </summary>
  [Serializable]
  internal sealed class OptionBindActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<suggestedTabblesComputationResult>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<suggestedTabblesComputationResult>,FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal OptionBindActivation(FSharpAsync<FSharpOption<suggestedTabblesComputationResult>> computation, FSharpFunc<FSharpOption<suggestedTabblesComputationResult>,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,FSharpOption<suggestedTabblesComputationResult>>(ctxt, (FSharpAsync<FSharpOption<suggestedTabblesComputationResult>>) computation, (FSharpFunc<FSharpOption<suggestedTabblesComputationResult>,FSharpAsync<Unit>>) binder);
  }
  /// <summary>
  /// Unit-to-async step that chains a critSec read of the tabble relations into a TabbleTreeUpdater
  /// that carries this closure's callback and uid.
  /// </summary>
  [Serializable]
  internal sealed class CritSecTreeRefresh<TItem> : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,FSharpFunc<FSharpList<Tuple<phTabble,FSharpOption<TItem>,bringIntoView>>,FSharpFunc<userData,FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
    public userData @uid;
    [DebuggerNonUserCode]
    internal CritSecTreeRefresh(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,FSharpFunc<FSharpList<Tuple<phTabble,FSharpOption<TItem>,bringIntoView>>,FSharpFunc<userData,FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, userData @uid)
    {
      this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
      this.uid = uid;
    }
    public override FSharpAsync<Unit> Invoke(Unit arg)
    {
      // The provider is passed as a thunk and not as a value, so critSec decides when
      // Misc.gAllTabblesWithTheirParentChildRels is actually read.
      FSharpAsync<FSharpOption<suggestedTabblesComputationResult>> computation = critSec<FSharpOption<suggestedTabblesComputationResult>>((FSharpFunc<Unit,FSharpOption<suggestedTabblesComputationResult>>) AllTabblesProvider.Instance);
      // A new updater is built on each invocation, carrying the callback and uid this closure was
      // constructed with.
      FSharpFunc<FSharpOption<suggestedTabblesComputationResult>,FSharpAsync<Unit>> binder = (FSharpFunc<FSharpOption<suggestedTabblesComputationResult>,FSharpAsync<Unit>>) new TabbleTreeUpdater<TItem>(onAksModifiedInDbUpdateDesktopAndFps, uid);
      // MakeAsync only packages the activation: neither the critSec workflow nor the updater runs
      // until the returned async is started or bound.
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>,AsyncReturn>) new OptionBindActivation(computation, binder));
    }
  }
  /// <summary>
  /// Unit-to-unit bind with the same behaviour as BindActivation.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal UnitBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, (FSharpAsync<Unit>) computation, (FSharpFunc<Unit,FSharpAsync<Unit>>) binder);
  }
  /// <summary>
  /// Another stateless activation that completes immediately with unit (null).
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal UnitSuccessContinuation()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    internal static readonly UnitSuccessContinuation Instance = new UnitSuccessContinuation();
  }
  /// <summary>
  /// Returns an async that completes at once, built on UnitSuccessContinuation.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessAsyncFactory : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal UnitSuccessAsyncFactory()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit arg) => AsyncPrimitives.MakeAsync<Unit>(mainSplit2.UnitSuccessContinuation.Instance);
    internal static readonly UnitSuccessAsyncFactory Instance = new UnitSuccessAsyncFactory();
  }
  /// <summary>
  /// Unit-to-unit bind identical to UnitBindActivation.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindActivationAlt : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal UnitBindActivationAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, (FSharpAsync<Unit>) computation, (FSharpFunc<Unit,FSharpAsync<Unit>>) binder);
  }
  /// <summary>
  /// Continuation that runs cleanupCode synchronously and then returns Zero, an async that is
  /// already complete with unit.
  /// </summary>
  [Serializable]
  internal sealed class CleanupThenZero : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit,Unit> cleanupCode;
    [DebuggerNonUserCode]
    internal CleanupThenZero(FSharpFunc<Unit,Unit> cleanupCode)
    {
      this.cleanupCode = cleanupCode;
    }
    public override FSharpAsync<Unit> Invoke(Unit arg)
    {
      // Unit is passed as null, the runtime form of ().
      cleanupCode.Invoke((Unit) null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Runs computation, then binder; as built by DisposeThenCleanup, that means disp first and
  /// cleanup second.
  /// </summary>
  [Serializable]
  internal sealed class CleanupBindActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal CleanupBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, (FSharpAsync<Unit>) computation, (FSharpFunc<Unit,FSharpAsync<Unit>>) binder);
  }
  /// <summary>
  /// Binder that awaits Tabbles_decl.disp() and runs cleanupCode only after disp succeeds; if disp
  /// fails or is cancelled, Bind never calls the cleanup step.
  /// </summary>
  [Serializable]
  internal sealed class DisposeThenCleanup : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit,Unit> cleanupCode;
    [DebuggerNonUserCode]
    internal DisposeThenCleanup(FSharpFunc<Unit,Unit> cleanupCode)
    {
      this.cleanupCode = cleanupCode;
    }
    public override FSharpAsync<Unit> Invoke(Unit arg)
    {
      // disp() is called each time Invoke runs, not once when the closure is built.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      // The cleanup function is handed on to CleanupThenZero, which runs it as the final step.
      FSharpFunc<Unit,FSharpAsync<Unit>> binder = (FSharpFunc<Unit,FSharpAsync<Unit>>) new CleanupThenZero(cleanupCode);
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>,AsyncReturn>) new CleanupBindActivation(computation, binder));
    }
  }
  /// <summary>
  /// Binder that ignores its unit argument and always returns the same stored workflow, so a
  /// ready-made async can serve as the second half of a sequence.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsyncFunc : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ConstantAsyncFunc(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit arg) => computation2;
  }
  /// <summary>
  /// Runs computation1, then asks part2 for the next workflow, for example a ConstantAsyncFunc; the
  /// two run in order and the whole completes with part2's result.
  /// </summary>
  [Serializable]
  internal sealed class SequenceBindActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    /// <summary>
    /// Reached only when computation1 succeeds, so the later steps are skipped after a failure or
    /// cancellation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal SequenceBindActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit,FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, (FSharpAsync<Unit>) computation1, (FSharpFunc<Unit,FSharpAsync<Unit>>) part2);
  }
}
