/*
 * Builds F# async workflows out of explicit function objects for two background jobs. DelayedLoop
 * wraps a While loop in a try-with whose handler passes any exception to
 * HandleBackgroundException. Each pass of that loop awaits Tabbles_decl.bg(), sleeps 40 ms and
 * then continues with StartSmoothScroll.Instance. CcrDeletionSource makes a deferred job that
 * awaits bg() and then purges old rows from the spid tables of the given tabblesEntities context;
 * CcrDeletionStep awaits bg(), sleeps 30 minutes and completes with unit. Each pair of steps is
 * joined by a small Bind class holding a computation and a binder, and stateless steps are shared
 * as static readonly instances.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Async body that runs computation in the caller's activation and, once it succeeds, passes
    /// its unit result to binder and continues with the async that binder returns. Exceptions and
    /// cancellation flow through ctxt as usual for AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Hidden from debugger variable views; set once in the constructor and only read by
        /// Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Nothing runs until the async built around this object is started and calls Invoke with
        /// its activation context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder used after the bg() step of the loop body: it ignores its unit argument and builds
    /// the 40 ms pause plus the next step.
    /// </summary>
    [Serializable]
    internal sealed class SleepThenContinue2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SleepThenContinue2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg16)
        {
            // Non-blocking timer wait of 40 milliseconds; it does not hold a thread while waiting.
            FSharpAsync<Unit> computation = FSharpAsync.Sleep(40);
            // StartSmoothScroll.Instance runs only after the sleep completes, and its async
            // becomes the rest of this pass.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = StartSmoothScroll.Instance;
            return AsyncPrimitives.MakeAsync(new BindContinuation2(computation, binder));
        }

        /// <summary>
        /// The object keeps no state, so one shared instance serves every pass of the loop.
        /// </summary>
        internal static readonly SleepThenContinue2 SleepThenContinueInstance = new SleepThenContinue2();
    }

    [Serializable]
    internal sealed class BindSequence2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSequence2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// One pass of the loop body: await Tabbles_decl.bg(), then hand over to SleepThenContinue2.
    /// </summary>
    [Serializable]
    internal sealed class ProbeThenContinue : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ProbeThenContinue()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A new bg() computation is requested on every pass, because the enclosing Delay calls
            // Invoke again each time.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = SleepThenContinue2.SleepThenContinueInstance;
            return AsyncPrimitives.MakeAsync(new BindSequence2(computation, binder));
        }

        internal static readonly ProbeThenContinue ProbeThenContinueInstance = new ProbeThenContinue();
    }

    /// <summary>
    /// Builds the endless-until-false loop that DelayedLoop protects with an exception handler.
    /// </summary>
    [Serializable]
    internal sealed class LoopWhileCondition : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal LoopWhileCondition()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // While checks AlwaysTrue3.Instance before every pass; Delay makes each pass call
            // ProbeThenContinue again, so the steps are rebuilt and rerun instead of one finished
            // async being reused.
            return DefaultAsyncBuilder.While(AlwaysTrue3.Instance, DefaultAsyncBuilder.Delay(ProbeThenContinue.ProbeThenContinueInstance));
        }

        internal static readonly LoopWhileCondition LoopWhileConditionInstance = new LoopWhileCondition();
    }

    /// <summary>
    /// Async body that completes at once with unit, calling the success continuation in ctxt
    /// directly.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedUnit2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // F# unit is represented by null at runtime, so null is the unit value passed here.
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly SucceedUnit2 SucceedUnitInstance = new SucceedUnit2();
    }

    /// <summary>
    /// Binder that ignores its argument and yields an async finishing immediately with unit.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync6 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsync6()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg22)
        {
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)SucceedUnit2.SucceedUnitInstance);
        }

        internal static readonly ReturnUnitAsync6 ReturnUnitAsyncInstance = new ReturnUnitAsync6();
    }

    /// <summary>
    /// Holds a computation and a binder and sequences them with AsyncPrimitives.Bind, in the same
    /// way as the other Bind classes here.
    /// </summary>
    [Serializable]
    internal sealed class BindWithFallback : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindWithFallback(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Exception filter for TryWith: returning Some means the exception is treated as handled, and
    /// the wrapped async replaces the failed one.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOption2 : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToOption2()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // Every exception type is matched, so no exception leaves the guarded loop unhandled;
            // what happens next depends on the async returned by HandleBackgroundException.
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleBackgroundException(x));
        }

        internal static readonly ExceptionToOption2 ExceptionToOptionInstance = new ExceptionToOption2();
    }

    /// <summary>
    /// Async body that runs computation under the try-with semantics of AsyncPrimitives.TryWith
    /// using ExceptionToOption2 as the handler.
    /// </summary>
    [Serializable]
    internal sealed class TryWithHandler2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithHandler2(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // When computation raises, the filter returns Some, so the workflow continues with the
            // handler's async; cancellation is not routed through this filter.
            return AsyncPrimitives.TryWith(ctxt, computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>)ExceptionToOption2.ExceptionToOptionInstance);
        }
    }

    /// <summary>
    /// Entry point of the guarded loop: building its async does no work until it is started.
    /// </summary>
    [Serializable]
    internal sealed class DelayedLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DelayedLoop()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay postpones building the While loop until the try-with is active, so an
            // exception thrown while building the first pass is also caught.
            FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(LoopWhileCondition.LoopWhileConditionInstance);
            // If the loop body throws, the loop ends and the handler's async runs in its place;
            // the loop is not restarted here.
            return AsyncPrimitives.MakeAsync(new TryWithHandler2(computation));
        }

        internal static readonly DelayedLoop DelayedLoopInstance = new DelayedLoop();
    }

    /// <summary>
    /// Condition object that returns true on every call; a loop guarded by it ends only through an
    /// exception or cancellation.
    /// </summary>
    [Serializable]
    internal sealed class AlwaysTrue4 : FSharpFunc<Unit, bool>
    {
        [DebuggerNonUserCode]
        internal AlwaysTrue4()
        {
        }

        public override bool Invoke(Unit unitVar)
        {
            return true;
        }

        internal static readonly AlwaysTrue4 AlwaysTrueInstance = new AlwaysTrue4();
    }

    /// <summary>
    /// Binder that performs the database purge on the captured context after the bg() step
    /// finishes.
    /// </summary>
    [Serializable]
    internal sealed class PurgeSpidTables : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured database context; the same instance is reused each time this binder runs.
        /// </summary>
        public tabblesEntities Entities;

        [DebuggerNonUserCode]
        internal PurgeSpidTables(tabblesEntities dd)
        {
            this.Entities = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg23)
        {
            // Logged before the purge so the message appears even if purgeOldRowsInSpidTables
            // throws.
            myLog.logPrint("purging spid tables", (Exception)null, false);
            // The purge runs synchronously within Invoke, on whatever thread the preceding bg()
            // step continued on, and Zero is returned only after it finishes; an exception from
            // here propagates to the caller's async.
            int i = Entities.purgeOldRowsInSpidTables();
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Sequences the bg() step with the PurgeSpidTables binder via AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindPurge : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindPurge(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Deferred body of the purge job: a new bg() computation followed by the purge for each start.
    /// </summary>
    [Serializable]
    internal sealed class PurgeSequence : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public tabblesEntities Entities;

        [DebuggerNonUserCode]
        internal PurgeSequence(tabblesEntities dd)
        {
            this.Entities = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // bg() is requested at start time, not when CcrDeletionSource.Invoke is called,
            // because this Invoke runs inside Delay.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new PurgeSpidTables(Entities);
            return AsyncPrimitives.MakeAsync(new BindPurge(computation, binder));
        }
    }

    /// <summary>
    /// Turns a tabblesEntities context into a deferred purge job; calling it does not touch the
    /// database.
    /// </summary>
    [Serializable]
    internal sealed class CcrDeletionSource : FSharpFunc<tabblesEntities, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CcrDeletionSource()
        {
        }

        public override FSharpAsync<Unit> Invoke(tabblesEntities dd)
        {
            // Each start of the returned async reruns PurgeSequence.Invoke, so starting it twice
            // performs two purges with the same context.
            return DefaultAsyncBuilder.Delay(new PurgeSequence(dd));
        }

        /// <summary>
        /// Stateless, so one shared instance serves every context passed in.
        /// </summary>
        internal static readonly CcrDeletionSource DelayPurgeInstance = new CcrDeletionSource();
    }

    /// <summary>
    /// Async body that completes with unit immediately; it ends the 30-minute wait step.
    /// </summary>
    [Serializable]
    internal sealed class SucceedEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedEmpty()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly SucceedEmpty SucceedEmptyInstance = new SucceedEmpty();
    }

    /// <summary>
    /// Binder that ignores its argument and returns the immediately completing async built from
    /// SucceedEmpty.
    /// </summary>
    [Serializable]
    internal sealed class ReturnEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnEmptyAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg26)
        {
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)SucceedEmpty.SucceedEmptyInstance);
        }

        internal static readonly ReturnEmptyAsync ReturnEmptyAsyncInstance = new ReturnEmptyAsync();
    }

    /// <summary>
    /// Sequences the 30-minute sleep with ReturnEmptyAsync via AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindRetry : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindRetry(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder run after bg() in CcrDeletionStep: waits, then completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class SleepThenRetry : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SleepThenRetry()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg25)
        {
            // 1800000 ms is 1800 s, which is 30 minutes; the wait is asynchronous and can be
            // cancelled through the workflow's cancellation token.
            FSharpAsync<Unit> computation = FSharpAsync.Sleep(1800000);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = ReturnEmptyAsync.ReturnEmptyAsyncInstance;
            return AsyncPrimitives.MakeAsync(new BindRetry(computation, binder));
        }

        internal static readonly SleepThenRetry SleepThenRetryInstance = new SleepThenRetry();
    }

    /// <summary>
    /// Sequences the bg() step with SleepThenRetry via AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindHeartbeat : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindHeartbeat(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// One step of bg() followed by a 30-minute wait; the step itself does not repeat.
    /// </summary>
    [Serializable]
    internal sealed class CcrDeletionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CcrDeletionStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg24)
        {
            // bg() is requested each time Invoke is called, so reusing the shared instance still
            // yields a fresh computation.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = SleepThenRetry.SleepThenRetryInstance;
            return AsyncPrimitives.MakeAsync(new BindHeartbeat(computation, binder));
        }

        internal static readonly CcrDeletionStep HeartbeatStepInstance = new CcrDeletionStep();
    }

    /// <summary>
    /// Holds a computation and a binder and sequences them with AsyncPrimitives.Bind, like the
    /// other Bind classes in this class.
    /// </summary>
    [Serializable]
    internal sealed class BindSequenceTail : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSequenceTail(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}
