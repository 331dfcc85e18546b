/*
 * Asynchronous steps run when a drive arrives, each an F# function object that either builds an
 * async from captured values or, given an activation context, binds one async to the next.
 * DriveArrivalStart takes a window handle and a drive letter, starts the slow UI build and popup,
 * and chains its optional tabble result through DeferredRebuildStep. DeviceArrivalHandler takes
 * the list of tabbles to rebuild later. When that list has items, it refreshes the global tabble
 * cache and then updates desktop and panes for it. In every case it then runs a delayed network
 * drive refresh, and small unit steps close each chain.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Logica per la finestra invisibile
/// </summary>
public static partial class wndInvisible
{
    internal sealed partial class DeferredRebuildStep<a>
        : FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
            FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>>
    {
        /// <summary>
        /// One shared instance is enough because the step holds no state.
        /// </summary>
        internal static readonly DeferredRebuildStep<a> Instance = new DeferredRebuildStep<a>();

        /// <summary>
        /// Receives the option produced by the UI build and returns a new async whose body is a
        /// ReturnRebuildResult step built around that same option.
        /// </summary>
        public override FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>> Invoke(
            FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>> mAkToRebuildLater)
        {
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>(
                new ReturnRebuildResult<a>(mAkToRebuildLater));
        }
    }

    /// <summary>
    /// Activation body pairing a computation with the function that receives its result.
    /// </summary>
    [Serializable]
    internal sealed class BindRebuildStep<a>
        : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>, AsyncReturn>
    {
        /// <summary>
        /// Async that produces the optional tabble tuple from the UI build.
        /// </summary>
        public FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>> computation;
        /// <summary>
        /// Receives the option from computation; its async supplies the final result of this step.
        /// </summary>
        public FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
            FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>> binder;

        internal BindRebuildStep(
            FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>> computation,
            FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
                FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>> ctxt)
        {
            // Runs computation on the given context and, on success, passes its value to binder;
            // exceptions and cancellation follow the context's own continuations.
            return AsyncPrimitives.Bind<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
                FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body of the drive arrival workflow; its values are captured at construction and used
    /// only when Invoke runs.
    /// </summary>
    [Serializable]
    internal sealed class DriveArrivalStart<a>
        : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>>
    {
        /// <summary>
        /// Window handle passed on to the UI build.
        /// </summary>
        public IntPtr hwnd;
        /// <summary>
        /// Drive letter of the arrived device, passed on unchanged.
        /// </summary>
        public string driveLetter;

        internal DriveArrivalStart(IntPtr hwnd, string driveLetter)
        {
            this.hwnd = hwnd;
            this.driveLetter = driveLetter;
        }

        /// <summary>
        /// Called with unit when the workflow starts, so the UI build call happens at each start,
        /// not at construction.
        /// </summary>
        public override FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>> Invoke(Unit unit)
        {
            // The literal true is the first argument of the build, followed by the drive letter
            // and then the handle.
            var buildElement = buildUiElementAndSetFsWatcherAndSetHandleAndShowPopup_SLOW<bool, a>(true, driveLetter, hwnd);
            // Sequences the build with DeferredRebuildStep, so its option becomes the input of
            // that step.
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>(
                new BindRebuildStep<a>(buildElement, DeferredRebuildStep<a>.Instance));
        }
    }

    [Serializable]
    internal sealed class SuccessUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stateless, so one instance serves every chain.
        /// </summary>
        internal static readonly SuccessUnitStep SuccessInstance = new SuccessUnitStep();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Finishes the activation at once with unit, which is represented as null.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync ReturnUnitInstance = new ReturnUnitAsync();

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // Each call wraps the same success step, giving an async that completes immediately
            // with unit.
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitStep.SuccessInstance);
        }
    }

    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        /// <summary>
        /// Stores the async to run first and the function that receives its unit result.
        /// </summary>
        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation, then binder with its unit result.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class RebuildAfterUpdateStep<a> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried callback taking an update mode, the tabble list and the user data, in that
        /// order.
        /// </summary>
        public FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,
            FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
                FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        /// <summary>
        /// User data passed as the callback's last argument.
        /// </summary>
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Tabbles to update, held until the cache refresh before this step has finished.
        /// </summary>
        public FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>> aksToRebuildLater;

        internal RebuildAfterUpdateStep(
            FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,
                FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
                    FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps,
            Tabbles_decl.userData uid,
            FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>> aksToRebuildLater)
        {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.uid = uid;
            this.aksToRebuildLater = aksToRebuildLater;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // InvokeFast applies all three curried arguments in one call. The
            // NonAggiornareLAlberoDeiTabbleELoroRelazioni case is chosen here because the global
            // cache refresh has already run in the step that binds to this one.
            var updateDesktop = FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,
                FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>
                .InvokeFast<Tabbles_decl.userData, FSharpAsync<Unit>>(
                    onAksModifiedInDbUpdateDesktopAndFps,
                    Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.NonAggiornareLAlberoDeiTabbleELoroRelazioni,
                    aksToRebuildLater,
                    uid);
            // After the desktop update finishes, the chain ends with unit through ReturnUnitAsync.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep(updateDesktop, ReturnUnitAsync.ReturnUnitInstance));
        }
    }

    [Serializable]
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        /// <summary>
        /// Holds the cache refresh async and the step that runs after it.
        /// </summary>
        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the cache refresh first, then passes its unit result to the rebuild step.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CompleteUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stateless end step shared by every network refresh chain.
        /// </summary>
        internal static readonly CompleteUnitStep CompleteInstance = new CompleteUnitStep();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class CompleteUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Shared factory used as the binder after the network drive refresh.
        /// </summary>
        internal static readonly CompleteUnitAsync UnitFactoryInstance = new CompleteUnitAsync();

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitStep.CompleteInstance);
        }
    }

    [Serializable]
    internal sealed class BindNetworkDriveRefresh : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        /// <summary>
        /// Only the continuation is captured; the refresh task itself is read from the enclosing
        /// class when Invoke runs.
        /// </summary>
        internal BindNetworkDriveRefresh(FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the network drive refresh task on this context, then hands its unit result to
            // binder.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt,
                taskRicalcolaDaWmiQualiSonoIDischiDiReteSuQuestaMacchinaENelDbAggiornaLaTabellaNetworkDriveEPathTranslationRules,
                binder);
        }
    }

    [Serializable]
    internal sealed class NetworkRefreshStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Stateless, so one instance serves every delayed network refresh.
        /// </summary>
        internal static readonly NetworkRefreshStart NetworkRefreshInstance = new NetworkRefreshStart();

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // Builds a fresh bind on each call, so each delayed start runs the network refresh
            // again.
            return AsyncPrimitives.MakeAsync<Unit>(new BindNetworkDriveRefresh(CompleteUnitAsync.UnitFactoryInstance));
        }
    }

    [Serializable]
    internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores its unit argument and returns the same captured async every time it is called.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class SequenceUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// First async of the pair, which must complete before part2 is called.
        /// </summary>
        public FSharpAsync<Unit> computation1;
        /// <summary>
        /// Called with the unit result of computation1; its async runs second.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceUnitStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Sequences the two parts, so the second starts only after the first succeeds.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class DeviceArrivalHandler<a>
        : FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Update callback passed on to RebuildAfterUpdateStep when the list is not empty.
        /// </summary>
        public FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,
            FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
                FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        /// <summary>
        /// User data passed on to the update callback.
        /// </summary>
        public Tabbles_decl.userData uid;

        internal DeviceArrivalHandler(
            FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,
                FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>,
                    FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps,
            Tabbles_decl.userData uid)
        {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.uid = uid;
        }

        /// <summary>
        /// Receives the tabbles to rebuild. For an empty list only the network refresh runs; for a
        /// list with one tuple, the cache refresh, the desktop update for that tuple and then the
        /// network refresh run in that order.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>> aksToRebuildLater)
        {
            FSharpAsync<Unit> rebuild;
            // An empty list skips both the cache refresh and the desktop update, since there is
            // nothing to rebuild.
            if (aksToRebuildLater.IsEmpty)
            {
                rebuild = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // The label "device-arrival" is the only argument passed to the cache refresh.
                var updateCache = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("device-arrival");
                var afterUpdate = new RebuildAfterUpdateStep<a>(onAksModifiedInDbUpdateDesktopAndFps, uid, aksToRebuildLater);
                // Binds the cache refresh to the rebuild step so that the desktop update sees the
                // refreshed cache.
                rebuild = AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(updateCache, afterUpdate));
            }

            // Delay defers building the network refresh until the sequence reaches it, after the
            // rebuild branch has finished.
            var networkRefresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(NetworkRefreshStart.NetworkRefreshInstance);
            // Runs the chosen rebuild branch first and then the network refresh, in that fixed
            // order.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitStep(rebuild, new ReturnComputation2(networkRefresh)));
        }
    }

    [Serializable]
    internal sealed partial class AsyncBindTabbleList<a> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Async that yields the list of tabble tuples to rebuild later.
        /// </summary>
        public FSharpAsync<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>> computation;
        /// <summary>
        /// Receives that list and returns the async that processes it.
        /// </summary>
        public FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>, FSharpAsync<Unit>> binder;
    }
}
