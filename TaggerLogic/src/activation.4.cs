/*
 * Builds F# async workflows by hand as closure objects: one runs a shutdown once an earlier async
 * finishes, and others refresh user data through updateUidFromDb, then await disp(), then complete
 * with unit. Each BindStep class holds a first async and a continuation, and when started hands
 * both to AsyncPrimitives.Bind, so the continuation runs only after the first async succeeds. The
 * Unit-taking steps build the next async on demand: an UpdateUid step chains updateUidFromDb into
 * a Dispatch step, and that chains disp() into a Make step whose async completes at once.
 * Stateless steps are shared static singletons; per-instance state is only the captured userData
 * and the computation/binder pairs.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System;
using static Tabbles_decl;

public static partial class activation
{
    /// <summary>
    /// Async body that runs computation and then binder under the caller's activation context;
    /// started through the async returned by AsyncPrimitives.MakeAsync when an async is built from
    /// this object.
    /// </summary>
    [Serializable]
    internal sealed class BindStepFirst : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Only stores the pair; nothing is run until Invoke is called with an activation context.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepFirst(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        /// <summary>
        /// The async awaited first; the attribute hides it from debugger variable windows.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        /// <summary>
        /// Continuation that receives the unit result of computation and returns the async that
        /// runs next.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// Returns the AsyncReturn token the F# async machinery expects, rather than a value,
        /// because results flow through ctxt's continuations.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            // Bind starts computation; on success it invokes binder with the result and runs the
            // returned async in the same ctxt, while an exception or cancellation goes to ctxt's
            // error or cancel path and binder is never called.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and starts the restart-or-shutdown routine in
    /// shutdown mode.
    /// </summary>
    [Serializable]
    internal sealed class ShutdownStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ShutdownStep()
        {
        }
        /// <summary>
        /// Because this runs as a binder, the shutdown begins only after the preceding async in the
        /// chain has completed successfully.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // The call happens synchronously inside Invoke, before the async returned below is
            // started, so the shutdown does not wait for anything that follows.
            Misc.shutdown2(Misc.restartOrShutdown.RosShutdown,true);
            // Zero is an async that finishes at once with unit, so the enclosing chain can
            // complete normally after the shutdown call returns.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        /// <summary>
        /// The step holds no fields, so one shared instance serves every chain that needs it.
        /// </summary>
        internal static readonly ShutdownStep ShutdownInstance = new ShutdownStep();
    }

    /// <summary>
    /// Same run-then-continue wrapper as BindStepFirst: computation first, then binder, errors and
    /// cancellation passed straight to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindStepSecond : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepSecond(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// Delegates to Bind, so the order is fixed: binder is not invoked until computation
        /// reports success.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Async body that completes immediately by handing ctxt the unit result.
    /// </summary>
    [Serializable]
    internal sealed class SucceedStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SucceedStep()
        {
        }
        /// <summary>
        /// Returns without doing any work, so any chain that ends here finishes as soon as its last
        /// awaited step does.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            // Unit is represented as null in compiled F#, so null is the unit value passed to the
            // success continuation.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }
        /// <summary>
        /// Shared because the body is stateless and ignores everything but ctxt.
        /// </summary>
        internal static readonly SucceedStep SucceedInstance = new SucceedStep();
    }

    /// <summary>
    /// Final continuation of the DispatchStep chain: turns the unit result of disp() into an async
    /// that completes at once.
    /// </summary>
    [Serializable]
    internal sealed class MakeSucceedStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MakeSucceedStep()
        {
        }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // MakeAsync wraps the shared SucceedStep body; each call returns a new async over that
            // same body.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(SucceedStep.SucceedInstance);
        }
        /// <summary>
        /// Stateless, so the one instance is reused as the binder in every DispatchStep invocation.
        /// </summary>
        internal static readonly MakeSucceedStep MakeSucceedInstance = new MakeSucceedStep();
    }

    /// <summary>
    /// Wrapper built by DispatchStep to await disp() and then continue with MakeSucceedStep.
    /// </summary>
    [Serializable]
    internal sealed class BindStepThird : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepThird(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// Runs under the context supplied by whichever Bind started it, so a failure in disp()
        /// reaches that outer chain's error path.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that, once the previous async has succeeded, awaits disp() and then completes
    /// with unit.
    /// </summary>
    [Serializable]
    internal sealed class DispatchStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DispatchStep()
        {
        }
        /// <summary>
        /// The argument is the unit result of the earlier step and is not used.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // disp() is called each time Invoke runs, so every chain that reaches this step gets
            // its own async from it.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.disp();
            // The continuation after disp() only completes, so this step's result is unit whatever
            // disp() does.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = MakeSucceedStep.MakeSucceedInstance;
            // Equivalent to awaiting disp() and then returning unit; nothing runs until the
            // caller's Bind starts the returned async.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new BindStepThird(computation, binder));
        }
        /// <summary>
        /// Shared instance used as the binder by UpdateUidStep; safe to share because it stores
        /// nothing.
        /// </summary>
        internal static readonly DispatchStep DispatchInstance = new DispatchStep();
    }

    /// <summary>
    /// Wrapper built by UpdateUidStep: awaits updateUidFromDb and then hands control to
    /// DispatchStep.
    /// </summary>
    [Serializable]
    internal sealed class BindStepFourth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepFourth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// If updateUidFromDb's async fails or is cancelled, Bind never invokes DispatchStep, so
        /// disp() is not called for that chain.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that refreshes user data from the captured userData, then runs the dispatch
    /// chain; a new instance is needed per userData because the value is stored in a field.
    /// </summary>
    [Serializable]
    internal sealed class UpdateUidStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UpdateUidStep(userData uid)
        {
            // The reference is kept as given; udUserName and udPassword are read later, when
            // Invoke runs, not here.
            this.uid = uid;
        }
        /// <summary>
        /// Public and writable, so a change made before Invoke is what updateUidFromDb receives.
        /// </summary>
        public userData uid;
        /// <summary>
        /// Trace: Invoke builds A over BindStepFourth; running A awaits updateUidFromDb, then
        /// DispatchStep builds B awaiting disp(), then MakeSucceedStep yields an async that
        /// completes with unit, which also completes A.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // The call itself happens at Invoke time, before the returned async is started; its
            // async is what gets awaited.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = updateUidFromDb(uid.udUserName, uid.udPassword);
            // DispatchStep is the second link, so disp() is reached only after the user-data
            // refresh succeeds.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = DispatchStep.DispatchInstance;
            // Nothing from the chain is awaited until the caller starts this async.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new BindStepFourth(computation, binder));
        }
    }

    /// <summary>
    /// Same Bind wrapper shape as the others: computation, then binder, in the caller's context.
    /// </summary>
    [Serializable]
    internal sealed class BindStepFifth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepFifth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes at once with the unit value; behaves like SucceedStep, kept as a separate shared
    /// instance for the DispatchBindStep chain.
    /// </summary>
    [Serializable]
    internal sealed class SucceedEmptyStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SucceedEmptyStep()
        {
        }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            // null is the compiled form of unit, passed to the success continuation of ctxt.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }
        internal static readonly SucceedEmptyStep SucceedEmptyInstance = new SucceedEmptyStep();
    }

    /// <summary>
    /// Last link of the DispatchBindStep chain: returns an async that finishes immediately with
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class MakeEmptyStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MakeEmptyStep()
        {
        }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // Each call wraps the same stateless SucceedEmptyStep body in a new async.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(SucceedEmptyStep.SucceedEmptyInstance);
        }
        internal static readonly MakeEmptyStep MakeEmptyInstance = new MakeEmptyStep();
    }

    /// <summary>
    /// Wrapper built by DispatchBindStep to await disp() and then continue with MakeEmptyStep.
    /// </summary>
    [Serializable]
    internal sealed class BindStepSixth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepSixth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// Errors from disp() go to ctxt, so MakeEmptyStep runs only on success.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that awaits disp() and then completes with unit, used as the second link of
    /// UpdateUidBindStep.
    /// </summary>
    [Serializable]
    internal sealed class DispatchBindStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DispatchBindStep()
        {
        }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // As in DispatchStep, disp() is called when this continuation runs, so the async is
            // obtained only after the preceding step succeeds.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.disp();
            // Ends the chain with an async that completes at once, making this step's overall
            // result unit.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = MakeEmptyStep.MakeEmptyInstance;
            // Resulting order when run: disp()'s async, then MakeEmptyStep, then success on the
            // outer context.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new BindStepSixth(computation, binder));
        }
        /// <summary>
        /// One shared instance; the step keeps no per-call data.
        /// </summary>
        internal static readonly DispatchBindStep DispatchBindInstance = new DispatchBindStep();
    }

    /// <summary>
    /// Wrapper built by UpdateUidBindStep: awaits updateUidFromDb, then continues with
    /// DispatchBindStep.
    /// </summary>
    [Serializable]
    internal sealed class BindStepSeventh : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepSeventh(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// Bind passes a failure from updateUidFromDb straight to ctxt, skipping DispatchBindStep
        /// and so skipping disp().
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same two-stage chain as UpdateUidStep (refresh from captured userData, then disp(), then
    /// unit) but built from its own set of step objects.
    /// </summary>
    [Serializable]
    internal sealed class UpdateUidBindStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UpdateUidBindStep(userData uid)
        {
            this.uid = uid;
        }
        /// <summary>
        /// Read only when Invoke runs, so the current udUserName and udPassword at that moment are
        /// what get passed.
        /// </summary>
        public userData uid;
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // Invoked once per Invoke call; the returned async is awaited first by
            // BindStepSeventh.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = updateUidFromDb(uid.udUserName, uid.udPassword);
            // DispatchBindStep runs only after the refresh async reports success.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = DispatchBindStep.DispatchBindInstance;
            // Returns an unstarted async; the caller's Bind or runner decides when it executes.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new BindStepSeventh(computation, binder));
        }
    }

    /// <summary>
    /// Run-then-continue wrapper: Bind starts computation and, on success, runs binder's async in
    /// the same ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindStepEighth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepEighth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// On failure or cancellation of computation, binder is skipped and ctxt's matching
        /// continuation is called instead.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body that completes immediately with unit; used by the DispatchMakeStep chain.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SucceedUnitStep()
        {
        }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            // null stands for the unit value when handed to the success continuation.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }
        internal static readonly SucceedUnitStep SucceedUnitInstance = new SucceedUnitStep();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async completing at once.
    /// </summary>
    [Serializable]
    internal sealed class MakeSucceedUnitStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MakeSucceedUnitStep()
        {
        }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // Wraps the shared SucceedUnitStep body; the async does no work before succeeding.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(SucceedUnitStep.SucceedUnitInstance);
        }
        internal static readonly MakeSucceedUnitStep MakeSucceedUnitInstance = new MakeSucceedUnitStep();
    }

    /// <summary>
    /// Wrapper built by DispatchMakeStep to await disp() and then continue with
    /// MakeSucceedUnitStep.
    /// </summary>
    [Serializable]
    internal sealed class BindStepNinth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStepNinth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        /// <summary>
        /// Bind preserves order and error flow: binder runs only after computation succeeds.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) { 
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that awaits disp() and then completes with unit, ending with the
    /// MakeSucceedUnitStep link.
    /// </summary>
    [Serializable]
    internal sealed class DispatchMakeStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DispatchMakeStep()
        {
        }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit arg) {
            // Obtained when Invoke runs, that is, after whatever async this step is bound to has
            // finished.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.disp();
            // The follow-up only succeeds, so the step's result is always unit when disp()
            // succeeds.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = MakeSucceedUnitStep.MakeSucceedUnitInstance;
            // Returned unstarted; running it awaits disp() and then completes.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new BindStepNinth(computation, binder));
        }
        /// <summary>
        /// Stateless, so a single shared instance is enough.
        /// </summary>
        internal static readonly DispatchMakeStep DispatchMakeInstance = new DispatchMakeStep();
    }

    [Serializable]
    internal sealed partial class BindActivation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Same type and debugger hiding as the computation fields of the BindStep classes.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        /// <summary>
        /// Same type as the BindStep binders: a function from the unit result to the next async,
        /// hidden from debugger windows.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    }
}
