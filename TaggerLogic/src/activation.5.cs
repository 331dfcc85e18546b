/*
 * Builds short chains of unit-returning F# async steps, each written out as its own class. A step
 * class (an FSharpFunc<Unit, FSharpAsync<Unit>>) picks a first computation and the binder that
 * follows it. It wraps them in a paired activation class whose Invoke calls AsyncPrimitives.Bind
 * once the async is started. The chains run updateUidFromDb with a captured user's name and
 * password, then disp(), then a shared singleton that succeeds at once with the unit value; one
 * variant goes from the refresh to DispatchMakeInstance instead. Nothing runs when a step is
 * invoked beyond building the async, and each link waits for the previous one to succeed.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class activation
{
    internal sealed partial class BindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Keeps the first computation and the binder to run after it; no work starts here, only
        /// when the async machinery calls Invoke.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal BindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation under the caller's context; once it succeeds, its unit result goes to
        /// binder, and the async that binder returns continues in the same context, so its result
        /// or exception reaches ctxt. If computation fails or is cancelled, binder is never called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {

            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that refreshes with the captured user's name and password, then continues with
    /// DispatchMakeInstance. Each Invoke builds a new async, so invoking twice and starting both
    /// runs the refresh twice.
    /// </summary>
    [Serializable]
    internal sealed class RefreshUidAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Read at Invoke time, not at construction, so replacing this public field before Invoke
        /// changes which name and password are used.
        /// </summary>
        public Tabbles_decl.userData uid;
        [System.Diagnostics.DebuggerNonUserCode]
        internal RefreshUidAsync(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg11)
        {
            // The name and password are taken from uid as it is now; a null uid throws
            // NullReferenceException here, before any async exists.
            FSharpAsync<Unit> parameter = activation.updateUidFromDb(uid.udUserName, uid.udPassword);
            // Runs only after the refresh succeeds; a failed or cancelled refresh skips it.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = activation.DispatchMakeStep.DispatchMakeInstance;
            // MakeAsync only wraps the activation; starting the returned async is what calls
            // BindActivation.Invoke.
            return AsyncPrimitives.MakeAsync<Unit>(new BindActivation(parameter, binder));
        }
    }

    /// <summary>
    /// Generic two-step bind: one computation and the binder to run after it, both set through the
    /// constructor.
    /// </summary>
    [Serializable]
    internal sealed class SequenceActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal SequenceActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Last link of a chain: it does no work and reports success with the unit value straight away.
    /// </summary>
    [Serializable]
    internal sealed class CompletedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {

            // F# represents the unit value as null, so null here is the successful unit result,
            // not a missing one.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves every chain and no allocation is
        /// made per use.
        /// </summary>
        internal static readonly CompletedActivation CompletedActivationInstance = new CompletedActivation();
    }

    /// <summary>
    /// Binder that ends a chain: whatever step it follows, it yields an async that completes at
    /// once.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedAsync()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg16)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedActivation.CompletedActivationInstance);
        }

        internal static readonly CompletedAsync CompletedAsyncInstance = new CompletedAsync();
    }

    /// <summary>
    /// Bind activation used by DispatchAsync: disp() first, then CompletedAsync.
    /// </summary>
    [Serializable]
    internal sealed class DispatchActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal DispatchActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Step that runs disp() and then finishes. As the binder in RefreshUidThenAsync it is the
    /// middle link there, so disp() runs only after the refresh has succeeded.
    /// </summary>
    [Serializable]
    internal sealed class DispatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DispatchAsync()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg15)
        {
            // disp() is called when this Invoke runs, that is after the previous link succeeded,
            // not when the outer chain is first built.
            FSharpAsync<Unit> parameter = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = CompletedAsync.CompletedAsyncInstance;

            return AsyncPrimitives.MakeAsync<Unit>(new DispatchActivation(parameter, binder));
        }

        internal static readonly DispatchAsync DispatchAsyncInstance = new DispatchAsync();
    }

    /// <summary>
    /// Bind activation for RefreshUidThenAsync: the refresh async first, then DispatchAsync.
    /// </summary>
    [Serializable]
    internal sealed class ContinueActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ContinueActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Three-link chain. Trace: starting the async runs ContinueActivation, which binds the
    /// refresh; on success DispatchAsync.Invoke builds DispatchActivation, which binds disp(); on
    /// success CompletedAsync yields CompletedActivation, which reports unit success to the
    /// original context.
    /// </summary>
    [Serializable]
    internal sealed class RefreshUidThenAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured at construction and read on each Invoke, so later changes to this public field
        /// affect later runs.
        /// </summary>
        public Tabbles_decl.userData uid;
        [System.Diagnostics.DebuggerNonUserCode]
        internal RefreshUidThenAsync(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            // A failed refresh ends the chain with that error in the caller's context; disp() is
            // not reached.
            FSharpAsync<Unit> parameter = activation.updateUidFromDb(uid.udUserName, uid.udPassword);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = DispatchAsync.DispatchAsyncInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new ContinueActivation(parameter, binder));
        }
    }

    /// <summary>
    /// Bind activation with the same computation-then-binder shape as the others.
    /// </summary>
    [Serializable]
    internal sealed class FinishActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal FinishActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Behaves like CompletedActivation: immediate unit success, with no work done.
    /// </summary>
    [Serializable]
    internal sealed class CompletedEmptyActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedEmptyActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {

            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Stateless, so a single shared instance is reused.
        /// </summary>
        internal static readonly CompletedEmptyActivation CompletedEmptyActivationInstance = new CompletedEmptyActivation();
    }

    /// <summary>
    /// Terminal binder for ReleaseAsync; yields the shared empty-completion activation.
    /// </summary>
    [Serializable]
    internal sealed class CompletedEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedEmptyAsync()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg19)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedEmptyActivation.CompletedEmptyActivationInstance);
        }

        internal static readonly CompletedEmptyAsync CompletedEmptyAsyncInstance = new CompletedEmptyAsync();
    }

    /// <summary>
    /// Bind activation for ReleaseAsync: disp() first, then CompletedEmptyAsync.
    /// </summary>
    [Serializable]
    internal sealed class ReleaseActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReleaseActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Step running disp() and then finishing. It is the middle link of ReloadUidAsync, so there
    /// disp() waits for the refresh to succeed.
    /// </summary>
    [Serializable]
    internal sealed class ReleaseAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReleaseAsync()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg18)
        {
            FSharpAsync<Unit> parameter = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = CompletedEmptyAsync.CompletedEmptyAsyncInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new ReleaseActivation(parameter, binder));
        }

        /// <summary>
        /// Stateless, so ReloadUidAsync can use this one instance as its binder every time.
        /// </summary>
        internal static readonly ReleaseAsync ReleaseAsyncInstance = new ReleaseAsync();
    }

    /// <summary>
    /// Bind activation for ReloadUidAsync: the refresh first, then ReleaseAsync.
    /// </summary>
    [Serializable]
    internal sealed class ReloadActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReloadActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Same three links as RefreshUidThenAsync (refresh, disp(), immediate finish), built from a
    /// separate set of activation and singleton classes.
    /// </summary>
    [Serializable]
    internal sealed class ReloadUidAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Public and mutable; the credentials used are the ones present when Invoke runs.
        /// </summary>
        public Tabbles_decl.userData uid;
        [System.Diagnostics.DebuggerNonUserCode]

        internal ReloadUidAsync(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg17)
        {
            // If the refresh fails or is cancelled, neither disp() nor the finish step runs, and
            // the outcome goes to the caller's context.
            FSharpAsync<Unit> parameter = activation.updateUidFromDb(uid.udUserName, uid.udPassword);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = ReleaseAsync.ReleaseAsyncInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new ReloadActivation(parameter, binder));
        }
    }

    /// <summary>
    /// Bind activation of the same shape: a computation and the binder that follows it.
    /// </summary>
    [Serializable]
    internal sealed class CloseActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal CloseActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Terminal activation for the LogoutAsync chain: immediate unit success.
    /// </summary>
    [Serializable]
    internal sealed class ClosedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ClosedActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {

            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ClosedActivation ClosedActivationInstance = new ClosedActivation();
    }

    /// <summary>
    /// Binder that ends LogoutAsync by yielding the shared ClosedActivation.
    /// </summary>
    [Serializable]
    internal sealed class ClosedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ClosedAsync()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg22)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ClosedActivation.ClosedActivationInstance);
        }

        internal static readonly ClosedAsync ClosedAsyncInstance = new ClosedAsync();
    }

    /// <summary>
    /// Bind activation for LogoutAsync: disp() first, then ClosedAsync.
    /// </summary>
    [Serializable]
    internal sealed class LogoutActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal LogoutActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Two-link chain with no refresh: disp() and then immediate completion, the same steps as
    /// DispatchAsync and ReleaseAsync.
    /// </summary>
    [Serializable]
    internal sealed class LogoutAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal LogoutAsync()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg21)
        {
            FSharpAsync<Unit> parameter = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = ClosedAsync.ClosedAsyncInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new LogoutActivation(parameter, binder));
        }

        /// <summary>
        /// Stateless, so a single shared instance is used.
        /// </summary>
        internal static readonly LogoutAsync LogoutAsyncInstance = new LogoutAsync();
    }

    [Serializable]
    internal sealed partial class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Computation and binder slots in the same shape as the other bind activations.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}
