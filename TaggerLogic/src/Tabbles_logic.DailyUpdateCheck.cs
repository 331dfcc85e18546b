/*
 * Builds F# async workflows out of explicit function objects: a once-a-day update check, and a
 * background step that runs Tabbles_decl.bg() and then waits. Each Bind class holds a first
 * computation and a continuation and hands both to AsyncPrimitives.Bind. Bind runs the first
 * computation in the current activation and then calls the continuation with its unit result; an
 * error or a cancellation skips the continuation. Each Step class with a static instance holds no
 * state and either continues the workflow or ends it with unit, so one instance is shared by every
 * run. Building these objects does no work; the work starts only when a caller starts or binds the
 * FSharpAsync that is returned.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Sequencing node that runs computation and then the async that binder returns;
    /// DailyUpdateCheck uses it to chain the update check with its follow-up.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindComputationStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// The async machinery calls this with the activation context; Bind passes that context on,
        /// so the caller's cancellation and exception handling cover both parts.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that decides from the stored time of the last version check whether to start a
    /// new update check; Invoke reads the field and never changes it.
    /// </summary>
    [Serializable]
    internal sealed class DailyUpdateCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Compared against the current local time; DateTime.Subtract ignores DateTimeKind, so a
        /// UTC value here would shift the one-day window by the local offset.
        /// </summary>
        public DateTime dateLastCheckedForNewVer;

        [DebuggerNonUserCode]
        internal DailyUpdateCheck(DateTime dateLastCheckedForNewVer)
        {
            this.dateLastCheckedForNewVer = dateLastCheckedForNewVer;
        }

        /// <summary>
        /// Returns a new async on each call but does not record a new check time, so calling it
        /// again on the same object makes the same decision.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            TimeSpan timeSpan;
            DateTime now = DateTime.Now;
            timeSpan = now.Subtract(dateLastCheckedForNewVer);
            // A full day must have passed: a last check 25 hours ago gives TotalDays of about 1.04
            // and starts a check, while 23 hours ago gives about 0.96 and skips it. A last-check
            // time in the future gives a negative span and also skips it.
            if (timeSpan.TotalDays >= 1.0)
            {
                // The update computation is obtained here but runs only when the returned async is
                // bound and started.
                FSharpAsync<Unit> computation = mainSplit1.check_update_connect_internet<object>(false, null);
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = Tabbles_logic.SucceedUnitAsync2.Instance;
                return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindComputationStep(computation, binder));
            }
            // Under a day, this returns a computation that completes at once with unit, so callers
            // can bind the result the same way in both branches.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Final step of a workflow: completes the activation with the unit value, which is represented
    /// as null.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitSuccessStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The step holds no state, so this one shared instance serves every workflow.
        /// </summary>
        internal static readonly Tabbles_logic.UnitSuccessStep UnitSuccessInstance = new Tabbles_logic.UnitSuccessStep();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async that completes at once
    /// through the shared UnitSuccessStep.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitSuccessAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg42)
        {
            return AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.UnitSuccessStep.UnitSuccessInstance);
        }

        internal static readonly Tabbles_logic.UnitSuccessAsyncStep UnitSuccessAsyncInstance = new Tabbles_logic.UnitSuccessAsyncStep();
    }

    /// <summary>
    /// Same sequencing as BindComputationStep: runs computation, then the async from binder, in the
    /// given activation.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationAfterCheck : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindComputationAfterCheck(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Completes the activation with unit (null) and holds no state; the static instance is shared.
    /// </summary>
    [Serializable]
    internal sealed class EmptySuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal EmptySuccessStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly Tabbles_logic.EmptySuccessStep EmptySuccessInstance = new Tabbles_logic.EmptySuccessStep();
    }

    /// <summary>
    /// Continuation that returns an async finishing at once by way of EmptySuccessStep.
    /// </summary>
    [Serializable]
    internal sealed class EmptySuccessAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptySuccessAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg43)
        {
            return AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.EmptySuccessStep.EmptySuccessInstance);
        }

        internal static readonly Tabbles_logic.EmptySuccessAsyncStep EmptySuccessAsyncInstance = new Tabbles_logic.EmptySuccessAsyncStep();
    }

    /// <summary>
    /// Runs computation and then the async from binder in one activation; an exception in the first
    /// part skips binder.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationAfterEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindComputationAfterEmpty(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Ends a workflow by reporting unit success to the activation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly Tabbles_logic.ReturnUnitStep ReturnUnitInstance = new Tabbles_logic.ReturnUnitStep();
    }

    /// <summary>
    /// Continuation that returns an async completing at once, built on the shared ReturnUnitStep.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg44)
        {
            return AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.ReturnUnitStep.ReturnUnitInstance);
        }

        internal static readonly Tabbles_logic.ReturnUnitAsyncStep ReturnUnitAsyncInstance = new Tabbles_logic.ReturnUnitAsyncStep();
    }

    /// <summary>
    /// Two-part sequencing node that calls Bind the same way as the other Bind classes here.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationAfterReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindComputationAfterReturn(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Completes with unit; SleepAndResumeStep uses it as the step after the long sleep.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly Tabbles_logic.CompletedUnitStep CompletedUnitInstance = new Tabbles_logic.CompletedUnitStep();
    }

    /// <summary>
    /// Continuation that returns an async finishing at once through CompletedUnitStep; it is bound
    /// after the sleep, so the step completes once the sleep ends.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg46)
        {
            return AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.CompletedUnitStep.CompletedUnitInstance);
        }

        internal static readonly Tabbles_logic.CompletedUnitAsyncStep CompletedUnitAsyncInstance = new Tabbles_logic.CompletedUnitAsyncStep();
    }

    /// <summary>
    /// Runs the sleep computation and then the CompletedUnitAsyncStep continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindSleepThenResume : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSleepThenResume(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation that runs after the computation from Tabbles_decl.bg() finishes; it builds a
    /// new sleep each time it is invoked.
    /// </summary>
    [Serializable]
    internal sealed class SleepAndResumeStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SleepAndResumeStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg45)
        {
            // The value is in milliseconds: 9,000,000 ms is 9,000 seconds, or 150 minutes.
            // FSharpAsync.Sleep waits without blocking a thread, and cancelling the workflow ends
            // the wait with cancellation rather than success.
            FSharpAsync<Unit> computation = FSharpAsync.Sleep(9000000);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = Tabbles_logic.CompletedUnitAsyncStep.CompletedUnitAsyncInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindSleepThenResume(computation, binder));
        }

        internal static readonly Tabbles_logic.SleepAndResumeStep SleepAndResumeInstance = new Tabbles_logic.SleepAndResumeStep();
    }

    /// <summary>
    /// Runs the computation from Tabbles_decl.bg() and then SleepAndResumeStep.
    /// </summary>
    [Serializable]
    internal sealed class BindDeclThenSleep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindDeclThenSleep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry continuation of the background cycle, which runs bg, then the sleep, then completes
    /// with unit.
    /// </summary>
    [Serializable]
    internal sealed class StartDeclThenSleepStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal StartDeclThenSleepStep()
        {
        }

        /// <summary>
        /// The order is fixed: Tabbles_decl.bg() must complete successfully before the
        /// 150-minute sleep starts. If it throws or is cancelled, the sleep is skipped and the
        /// error goes to the caller's handlers.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // bg() is called on every Invoke, so each run of this step gets the computation from a
            // fresh call.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = Tabbles_logic.SleepAndResumeStep.SleepAndResumeInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindDeclThenSleep(computation, binder));
        }

        internal static readonly Tabbles_logic.StartDeclThenSleepStep StartDeclThenSleepInstance = new Tabbles_logic.StartDeclThenSleepStep();
    }

    /// <summary>
    /// Continuation that ignores its argument and returns the stored computation, so when it is
    /// bound, that computation runs second.
    /// </summary>
    [Serializable]
    internal sealed class ConstantComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantComputationStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Every call returns the same FSharpAsync object; nothing is rebuilt.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then the async from part2; when part2 is a ConstantComputationStep,
    /// this puts two existing computations in sequence.
    /// </summary>
    [Serializable]
    internal sealed class BindTwoPartsStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindTwoPartsStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class EmptyUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyUnitStep()
        {
        }

        /// <summary>
        /// Continuation that does nothing: the returned async completes at once with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
}
