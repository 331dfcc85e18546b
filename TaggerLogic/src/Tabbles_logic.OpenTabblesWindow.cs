/*
 * Builds F# async workflows by hand as closure classes, where each Invoke returns an unstarted
 * FSharpAsync that binds one step's result to the next. LoadTabblesWorkflow fetches the tabbles
 * for ct and the user's udUid and hands the list to OpenWindowForTabbles. That step runs
 * openTabblesWindowWithGivenAks, then ends with unit through CompletedAsyncUnit2 and
 * SuccessContinuation. TabblesOpenWorkflow instead reads a bool under critSec and passes it, with
 * aks and uid, to OpenTabblesByAksStep. Nothing runs until the returned async is started, and
 * stateless steps are shared through a static Instance.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal sealed partial class BoolBindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Bind starts computation under ctxt and, on success, calls binder with its result. Errors
        /// and cancellation travel through ctxt and never reach binder.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class TabblesOpenWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<phTabble> aks;

        /// <summary>
        /// Captured when the closure is built, so every later run of this workflow uses the same
        /// aks and uid.
        /// </summary>
        public userData uid;

        [DebuggerNonUserCode]
        internal TabblesOpenWorkflow(FSharpList<phTabble> aks, userData uid)
        {
            this.aks = aks;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The bool this async yields is the value OpenTabblesByAksStep receives, along with
            // the captured aks and uid.
            FSharpAsync<bool> computation = critSec<bool>(Tabbles_logic.ShowTagsFlagGetter.Instance);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = new Tabbles_logic.OpenTabblesByAksStep(aks, uid);
            // MakeAsync only wraps the continuation; the read and the step run when the caller
            // starts the result.
            return AsyncPrimitives.MakeAsync(new Tabbles_logic.BoolBindContinuation2(computation, binder));
        }
    }

    [Serializable]
    internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Finishes at once with null, which is how F# represents the unit value.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly Tabbles_logic.SuccessContinuation Instance = new Tabbles_logic.SuccessContinuation();
    }

    [Serializable]
    internal sealed class CompletedAsyncUnit2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedAsyncUnit2()
        {
        }

        /// <summary>
        /// Ignores its argument and returns an async that completes immediately. As a binder, it
        /// drops the previous step's unit and ends the workflow.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            return AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.SuccessContinuation.Instance);
        }

        internal static readonly Tabbles_logic.CompletedAsyncUnit2 Instance = new Tabbles_logic.CompletedAsyncUnit2();
    }

    [Serializable]
    internal sealed class UnitBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Same chaining as the other bind continuations: binder sees the result only if
            // computation succeeds.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class OpenWindowForTabbles : FSharpFunc<FSharpList<phTabble>, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal OpenWindowForTabbles(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<phTabble> aks)
        {
            // aks is passed in now, but the window work itself happens only when the bound async
            // runs.
            FSharpAsync<Unit> computation = Tabbles_logic.openTabblesWindowWithGivenAks(aks, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = Tabbles_logic.CompletedAsyncUnit2.Instance;
            // The workflow's unit result comes from CompletedAsyncUnit2 after the window step has
            // finished.
            return AsyncPrimitives.MakeAsync(new Tabbles_logic.UnitBindContinuation(computation, binder));
        }
    }

    [Serializable]
    internal sealed class TabbleListBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<phTabble>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<phTabble>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal TabbleListBindContinuation(FSharpAsync<FSharpList<phTabble>> computation, FSharpFunc<FSharpList<phTabble>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class LoadTabblesWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ctInDbFormat ct;

        public userData uid;

        [DebuggerNonUserCode]
        internal LoadTabblesWorkflow(ctInDbFormat ct, userData uid)
        {
            this.ct = ct;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Called with the int type argument, ct and the user's udUid. The list it yields is
            // the aks that OpenWindowForTabbles receives.
            FSharpAsync<FSharpList<phTabble>> computation = dbFunctionsWithTransactions.getLogicalTabblesOfLogicalTaggableIncludingFextension<int>(ct, uid.udUid);
            FSharpFunc<FSharpList<phTabble>, FSharpAsync<Unit>> binder = new Tabbles_logic.OpenWindowForTabbles(uid);
            // The fetch and the window opening run in that order, and only when the returned async
            // is started.
            return AsyncPrimitives.MakeAsync(new Tabbles_logic.TabbleListBindContinuation(computation, binder));
        }
    }
}
