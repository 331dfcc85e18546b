/*
 * Builds the startup drive scan out of F# async closures and chains them into one workflow.
 * DelayedRefreshWorkflow is the entry point. It wraps everything so that every exception is sent
 * to handleDriveScanException. When the workflow runs, bg() goes first. Then the drive list is
 * read and disp() runs. Next, each drive gets a deferred CreateDriveHandleStep and their results
 * are gathered. The global cache refresh and RebuildAksLater run only if that list is non-empty,
 * and StartupSequence runs last. Each closure copies uid and the invisible window handle into its
 * own fields so it can pass them to the next step.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.IO;
using static Misc;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Continuation that ignores its unit argument and returns the stored computation2. A Bind can
    /// use it to run a fixed second step once the first one completes.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Async body that runs computation1 and then passes its unit result to part2 through
    /// AsyncPrimitives.Bind. If computation1 fails, part2 is never called and the failure travels
    /// outward.
    /// </summary>
    [Serializable]
    internal sealed class BindThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindThen(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation that receives the tuple list collected from the drive steps. It decides whether
    /// the caches need rebuilding and always finishes with StartupSequence.
    /// </summary>
    [Serializable]
    internal sealed class RebuildCachedTables : FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Passed on unchanged to RebuildAksLater.
        /// </summary>
        public userData uid;

        [DebuggerNonUserCode]
        internal RebuildCachedTables(userData uid)
        {
            this.uid = uid;
        }
        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>> aksToRebuildLater)
        {
            // An empty list skips both the global refresh and RebuildAksLater, and Zero()
            // completes at once. Otherwise the refresh runs first and RebuildAksLater gets the
            // list afterwards. For example, two drives that produce a one-item list take the
            // second branch.
            FSharpAsync<Unit> computation = aksToRebuildLater.IsEmpty
                ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()
                : AsyncPrimitives.MakeAsync(new BindUnitSequence(MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("ciclo-iniziale-che-enumera-i-drive"), new RebuildAksLater(uid, aksToRebuildLater)));

            // Delay postpones building StartupSequence's computation until this point is reached,
            // so it starts only after the rebuild branch (or Zero) has finished.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(StartupSequence.Instance);

            // ConstantAsync discards the unit result of the first step and supplies computation2
            // as the step that follows.
            return AsyncPrimitives.MakeAsync(new BindThen(computation, new ConstantAsync(computation2)));
        }
    }

    /// <summary>
    /// Async body that waits for the tuple list produced by the drive steps and hands it to binder,
    /// which is RebuildCachedTables here.
    /// </summary>
    [Serializable]
    internal sealed class BindTableList : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindTableList(FSharpAsync<FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>> computation, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>, FSharpAsync<Unit>> binder)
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
    /// Continuation that runs after disp() completes. It holds the drive list that
    /// DriveScanWorkflow read before disp() started.
    /// </summary>
    [Serializable]
    internal sealed class DriveScanState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public nint wndInvisibleHwnd;

        public FSharpList<DriveInfo> dinfos;

        [DebuggerNonUserCode]
        internal DriveScanState(userData uid, nint wndInvisibleHwnd, FSharpList<DriveInfo> dinfos)
        {
            this.uid = uid;
            this.wndInvisibleHwnd = wndInvisibleHwnd;
            this.dinfos = dinfos;
        }

        /// <summary>
        /// Sets up each drive in turn (its handle, its watcher and its folder element), then
        /// rebuilds the tabbles of the drives that were found.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            userData uid = this.uid;
            nint hwnd = wndInvisibleHwnd;
            // The fields are copied into locals so that the lambda captures the locals rather than
            // this. Each drive gets its own Delay-wrapped step, so no CreateDriveHandleStep is
            // built or run until execTasks starts it.
            FSharpList<FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>>> steps = ListModule.Map(FSharpFunc<DriveInfo, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>>>.FromConverter(d => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CreateDriveHandleStep(uid, hwnd, d))), dinfos);
            // execTasks runs the list of steps, and selsomAsync narrows their optional results to
            // the plain tuple list that RebuildCachedTables expects.
            FSharpAsync<FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>> found = Misc.selsomAsync(Misc.execTasks(steps));
            // RebuildCachedTables is invoked only after every step gathered by execTasks has
            // produced its result.
            return AsyncPrimitives.MakeAsync(new BindTableList(found, new RebuildCachedTables(uid)));
        }
    }

    /// <summary>
    /// Async body that runs computation, which is disp() here, and then invokes binder, which is
    /// DriveScanState.
    /// </summary>
    [Serializable]
    internal sealed class BindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation that runs after bg(). It reads the drive list and schedules disp() ahead of the
    /// per-drive work.
    /// </summary>
    [Serializable]
    internal sealed class DriveScanWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public nint wndInvisibleHwnd;

        [DebuggerNonUserCode]
        internal DriveScanWorkflow(userData uid, nint wndInvisibleHwnd)
        {
            this.uid = uid;
            this.wndInvisibleHwnd = wndInvisibleHwnd;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The drive list is read synchronously at the moment this continuation is invoked,
            // which is after bg() has completed. The read is wrapped in
            // DriveLogger.warnIfTakesTooLong.
            FSharpList<DriveInfo> dinfos = DriveLogger.warnIfTakesTooLong(DriveInfoListProvider.DriveInfoListInstance);
            // Calling disp() here only builds its async. Its work runs when BindUnit starts, which
            // is before any drive step.
            FSharpAsync<Unit> computation = disp();
            // dinfos is captured now, so the drive steps use the list read before disp() ran.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DriveScanState(uid, wndInvisibleHwnd, dinfos);

            return AsyncPrimitives.MakeAsync(new BindUnit(computation, binder));
        }
    }

    /// <summary>
    /// Async body that runs computation, which is bg() here, and then invokes binder, which is
    /// DriveScanWorkflow.
    /// </summary>
    [Serializable]
    internal sealed class BindThenRun : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindThenRun(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// First step of the guarded workflow. It puts bg() ahead of everything that touches drives.
    /// </summary>
    [Serializable]
    internal sealed class TimedRefreshWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public nint wndInvisibleHwnd;

        [DebuggerNonUserCode]
        internal TimedRefreshWorkflow(userData uid, nint wndInvisibleHwnd)
        {
            this.uid = uid;
            this.wndInvisibleHwnd = wndInvisibleHwnd;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var anteMeridiem = DateTime.Now;

            // bg() finishes before any drive is read, because DriveScanWorkflow runs only as its
            // continuation.
            FSharpAsync<Unit> computation = bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DriveScanWorkflow(uid, wndInvisibleHwnd);

            return AsyncPrimitives.MakeAsync(new BindThenRun(computation, binder));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit. null is the compiled value of F# unit.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnit()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Stateless, so one shared instance is enough.
        /// </summary>
        internal static readonly ReturnUnit Instance = new ReturnUnit();
    }

    /// <summary>
    /// Continuation that ignores its argument and returns an async that completes immediately with
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsync3()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(ReturnUnit.Instance);
        }

        internal static readonly ReturnUnitAsync3 Instance = new ReturnUnitAsync3();
    }

    /// <summary>
    /// Holds a computation and its continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Hands the unit result of computation to binder through AsyncPrimitives.Bind.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Exception filter for AsyncPrimitives.TryWith. It returns Some for every exception, so
    /// nothing is rethrown, and the handler async comes from handleDriveScanException.
    /// </summary>
    [Serializable]
    internal sealed class WrapExceptionOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal WrapExceptionOption()
        {
        }
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // The handler is built only when an exception is actually caught.
            return FSharpOption<FSharpAsync<Unit>>.Some(handleDriveScanException(x));
        }

        internal static readonly WrapExceptionOption Instance = new WrapExceptionOption();
    }

    /// <summary>
    /// Async body that runs computation under TryWith so its failures go to
    /// handleDriveScanException.
    /// </summary>
    [Serializable]
    internal sealed class TryCatchWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryCatchWorkflow(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith(ctxt, computation, WrapExceptionOption.Instance);
        }
    }

    /// <summary>
    /// Entry closure for the drive scan. It combines the timed workflow with the exception guard.
    /// </summary>
    [Serializable]
    internal sealed class DelayedRefreshWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public nint wndInvisibleHwnd;

        [DebuggerNonUserCode]
        internal DelayedRefreshWorkflow(userData uid, nint wndInvisibleHwnd)
        {
            this.uid = uid;
            this.wndInvisibleHwnd = wndInvisibleHwnd;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Delay defers building TimedRefreshWorkflow until the async runs. That means an
            // exception thrown while it builds bg() also happens inside the TryWith guard.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TimedRefreshWorkflow(uid, wndInvisibleHwnd));

            // The guard covers every later step, because each one is chained from
            // TimedRefreshWorkflow through Bind.
            return AsyncPrimitives.MakeAsync(new TryCatchWorkflow(computation));
        }
    }

    /// <summary>
    /// Predicate that returns true for any unit argument.
    /// </summary>
    [Serializable]
    internal sealed class AlwaysTrue : FSharpFunc<Unit, bool>
    {
        [DebuggerNonUserCode]
        internal AlwaysTrue()
        {
        }
        public override bool Invoke(Unit unitVar)
        {
            return true;
        }

        internal static readonly AlwaysTrue Instance = new AlwaysTrue();
    }

    /// <summary>
    /// Async body that completes at once with unit and does no work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitVoid : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitVoid()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitVoid Instance = new ReturnUnitVoid();
    }

    /// <summary>
    /// Continuation that returns an async completing immediately through ReturnUnitVoid.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedAsync2()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(ReturnUnitVoid.Instance);
        }

        internal static readonly CompletedAsync2 Instance = new CompletedAsync2();
    }

    /// <summary>
    /// Async body that runs computation and then passes its unit result to binder through
    /// AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Async body that completes immediately with unit, using null as the unit value.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedUnit()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedUnit Instance = new SucceedUnit();
    }

    /// <summary>
    /// Continuation that ignores its argument and returns an async built on the shared SucceedUnit
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SucceedUnitAsync2()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(SucceedUnit.Instance);
        }

        internal static readonly SucceedUnitAsync2 Instance = new SucceedUnitAsync2();
    }
}
