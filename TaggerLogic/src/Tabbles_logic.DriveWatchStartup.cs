/*
 * Builds chains of deferred F# async steps: one sets up a drive, and the others run after startup
 * or after a list of results changes. For a drive, CreateDriveHandleStep asks
 * wndInvisible.createHandleForDrive for an optional handle. LockDriveAndWatch then runs
 * LockedDriveUpdate through Tabbles_decl.critSec, and AddWatcherThenLoad calls
 * fsWatcher.addWatcherForDrive. Last, LoadTabbleAfterDisplay awaits Tabbles_decl.disp before
 * LoadTabbleForPath yields the optional tabble result. Each Bind* class joins one step to the next
 * with AsyncPrimitives.Bind, so a step starts only after the one before it completes, and nothing
 * runs until the returned async is started.
 */
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TabbleResult = System.Tuple<Tabbles_decl.phTabble, Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>;

public static partial class Tabbles_logic
{
    internal sealed partial class LoadTabbleAfterDisplay : FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>>
    {
        /// <summary>
        /// Captures the user data, drive root path and letter that LoadTabbleForPath receives once
        /// Invoke runs.
        /// </summary>
        internal LoadTabbleAfterDisplay(Tabbles_decl.userData uid, string pathFull, string letter)
        {
            this.uid = uid;
            this.pathFull = pathFull;
            this.letter = letter;
        }

        /// <summary>
        /// Hands disp and the tabble load to SequenceDispAndLoad, which orders them; building the
        /// async does no work until a caller starts it.
        /// </summary>
        public override FSharpAsync<FSharpOption<TabbleResult>> Invoke(Unit unit)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>> loadTabble = new LoadTabbleForPath(uid, pathFull, letter);
            return AsyncPrimitives.MakeAsync<FSharpOption<TabbleResult>>(new SequenceDispAndLoad(dispatch, loadTabble));
        }
    }

    /// <summary>
    /// Inside the caller's activation, runs the unit computation, then passes its result to binder
    /// and continues with the async binder returns; if computation raises, the activation's error
    /// path is taken and binder is not called.
    /// </summary>
    internal sealed class BindTabbleResult : FSharpFunc<AsyncActivation<FSharpOption<TabbleResult>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>> binder;

        internal BindTabbleResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TabbleResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<TabbleResult>, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Third step of a drive's chain: the tabble load starts only after addWatcherForDrive has
    /// completed.
    /// </summary>
    internal sealed class AddWatcherThenLoad : FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>>
    {
        public Tabbles_decl.userData uid;
        public DriveInfo dinfo;
        public string pathFull;
        public string letter;

        internal AddWatcherThenLoad(Tabbles_decl.userData uid, DriveInfo dinfo, string pathFull, string letter)
        {
            this.uid = uid;
            this.dinfo = dinfo;
            this.pathFull = pathFull;
            this.letter = letter;
        }

        public override FSharpAsync<FSharpOption<TabbleResult>> Invoke(Unit unit)
        {
            FSharpAsync<Unit> addWatcher = fsWatcher.addWatcherForDrive(dinfo, uid);
            FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>> next = new LoadTabbleAfterDisplay(uid, pathFull, letter);
            return AsyncPrimitives.MakeAsync<FSharpOption<TabbleResult>>(new BindTabbleResult(addWatcher, next));
        }
    }

    /// <summary>
    /// Same shape as BindTabbleResult; LockDriveAndWatch uses it to finish the critSec-wrapped
    /// update before AddWatcherThenLoad runs.
    /// </summary>
    internal sealed class BindTabbleUnit : FSharpFunc<AsyncActivation<FSharpOption<TabbleResult>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>> binder;

        internal BindTabbleUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TabbleResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<TabbleResult>, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives the optional handle from createHandleForDrive; a None handle is passed to
    /// LockedDriveUpdate unchanged, and the chain still goes on to add the watcher.
    /// </summary>
    internal sealed class LockDriveAndWatch : FSharpFunc<FSharpOption<System.IntPtr>, FSharpAsync<FSharpOption<TabbleResult>>>
    {
        public Tabbles_decl.userData uid;
        public DriveInfo dinfo;
        public string pathFull;
        public string letter;

        internal LockDriveAndWatch(Tabbles_decl.userData uid, DriveInfo dinfo, string pathFull, string letter)
        {
            this.uid = uid;
            this.dinfo = dinfo;
            this.pathFull = pathFull;
            this.letter = letter;
        }

        public override FSharpAsync<FSharpOption<TabbleResult>> Invoke(FSharpOption<System.IntPtr> maybeDriveHandle)
        {
            // For root "D:\" this gives "D", the same value as letter; an empty pathFull would
            // throw ArgumentOutOfRangeException here.
            string driveLetter = pathFull.Substring(0, 1);
            // Bound before the watcher step, so addWatcherForDrive is not called until this
            // wrapped computation finishes.
            FSharpAsync<Unit> lockedUpdate = Tabbles_decl.critSec<Unit>(new LockedDriveUpdate(dinfo, maybeDriveHandle, driveLetter));
            FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>> next = new AddWatcherThenLoad(uid, dinfo, pathFull, letter);
            return AsyncPrimitives.MakeAsync<FSharpOption<TabbleResult>>(new BindTabbleUnit(lockedUpdate, next));
        }
    }

    /// <summary>
    /// Bind variant whose computation yields an optional handle rather than unit; that handle
    /// becomes LockDriveAndWatch's argument.
    /// </summary>
    internal sealed class BindDriveHandle : FSharpFunc<AsyncActivation<FSharpOption<TabbleResult>>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<System.IntPtr>> computation;
        public FSharpFunc<FSharpOption<System.IntPtr>, FSharpAsync<FSharpOption<TabbleResult>>> binder;

        internal BindDriveHandle(FSharpAsync<FSharpOption<System.IntPtr>> computation, FSharpFunc<FSharpOption<System.IntPtr>, FSharpAsync<FSharpOption<TabbleResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TabbleResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<TabbleResult>, FSharpOption<System.IntPtr>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step of a drive's chain; wndInvisibleHwnd goes to createHandleForDrive together with
    /// the drive's root path.
    /// </summary>
    internal sealed class CreateDriveHandleStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<TabbleResult>>>
    {
        public Tabbles_decl.userData uid;
        public System.IntPtr wndInvisibleHwnd;
        public DriveInfo dinfo;

        internal CreateDriveHandleStep(Tabbles_decl.userData uid, System.IntPtr wndInvisibleHwnd, DriveInfo dinfo)
        {
            this.uid = uid;
            this.wndInvisibleHwnd = wndInvisibleHwnd;
            this.dinfo = dinfo;
        }

        public override FSharpAsync<FSharpOption<TabbleResult>> Invoke(Unit unit)
        {
            // For a root of "E:\" the letter is "E", and both values are carried to the later
            // steps.
            string pathFull = dinfo.RootDirectory.FullName;
            string letter = pathFull.Substring(0, 1);
            FSharpAsync<FSharpOption<System.IntPtr>> createHandle = wndInvisible.createHandleForDrive(pathFull, wndInvisibleHwnd);
            FSharpFunc<FSharpOption<System.IntPtr>, FSharpAsync<FSharpOption<TabbleResult>>> next = new LockDriveAndWatch(uid, dinfo, pathFull, letter);
            return AsyncPrimitives.MakeAsync<FSharpOption<TabbleResult>>(new BindDriveHandle(createHandle, next));
        }
    }

    /// <summary>
    /// Completes the activation at once with the unit value, which F# represents as null; one
    /// shared instance serves because it holds no state.
    /// </summary>
    internal sealed class SuccessUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SuccessUnitAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SuccessUnitAsync Instance = new SuccessUnitAsync();
    }

    /// <summary>
    /// Binder whose async finishes immediately with unit; RebuildAksLater uses it as the tail after
    /// the update.
    /// </summary>
    internal sealed class EmptyUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitAsync.Instance);
        }

        internal static readonly EmptyUnitAsync Instance = new EmptyUnitAsync();
    }

    /// <summary>
    /// Runs the update computation and then the empty binder; a failure in the update skips the
    /// binder and reaches the activation's error path.
    /// </summary>
    internal sealed class BindAksUpdate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAksUpdate(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Every call passes NonAggiornareLAlberoDeiTabbleELoroRelazioni with the captured list to
    /// mainRec.onAksModifiedInDbUpdateDesktopAndFps; an empty list is passed through as it is.
    /// </summary>
    internal sealed class RebuildAksLater : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public FSharpList<TabbleResult> aksToRebuildLater;

        internal RebuildAksLater(Tabbles_decl.userData uid, FSharpList<TabbleResult> aksToRebuildLater)
        {
            this.uid = uid;
            this.aksToRebuildLater = aksToRebuildLater;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            FSharpAsync<Unit> updateDesktop = mainRec.onAksModifiedInDbUpdateDesktopAndFps(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.NonAggiornareLAlberoDeiTabbleELoroRelazioni, aksToRebuildLater, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> next = EmptyUnitAsync.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new BindAksUpdate(updateDesktop, next));
        }
    }

    /// <summary>
    /// Unit-to-unit bind with the same shape as BindAksUpdate and BindDispThenLog.
    /// </summary>
    internal sealed class BindUnitSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// The log line is written when Invoke is applied, which in StartupSequence is after disp
    /// completes; Zero then gives an async that ends with unit.
    /// </summary>
    internal sealed class LogDrivesCreated : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal LogDrivesCreated()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            DriveLogger.printDrivesToLog("created all for current drives");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly LogDrivesCreated Instance = new LogDrivesCreated();
    }

    /// <summary>
    /// Joins the disp computation to LogDrivesCreated inside StartupSequence.
    /// </summary>
    internal sealed class BindDispThenLog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindDispThenLog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Each Invoke calls disp again and builds a new cold async, so the shared instance can start
    /// the sequence more than once.
    /// </summary>
    internal sealed class StartupSequence : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal StartupSequence()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> next = LogDrivesCreated.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new BindDispThenLog(dispatch, next));
        }

        internal static readonly StartupSequence Instance = new StartupSequence();
    }
}
