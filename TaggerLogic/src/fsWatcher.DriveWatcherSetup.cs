/*
 * Builds the async steps that create, record and log a file-system watcher for each drive, each
 * step an F# function object whose Invoke runs when the async pipeline reaches it. The shared
 * state is DriveLogger.gFileSystemWatchers, a map from drive letter to an fswatcherInfo that holds
 * the watcher state and the network-drive flag. Every step that writes to that map first disposes
 * any watcher stored under the letter in the WatcherOk state, then overwrites the entry. For a
 * network drive, EnableNetworkDriveWatcher asks createFileSystemWatcherForNetworkDrives_CanBeSlow
 * for a watcher on the drive root. HandleWatcherEnableResult then records either the new watcher
 * or the failed-creation state through Tabbles_decl.critSec, and only afterwards logs the outcome.
 * The Bind classes chain two steps with AsyncPrimitives.Bind, so the second starts only after the
 * first completes.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

public static partial class fsWatcher
{
    /// <summary>
    /// Async step that first runs computation to its unit result, then passes that unit to binder,
    /// whose async yields the watcher_enable_success result; EnableWatcherAsync builds one of
    /// these.
    /// </summary>
    [Serializable]
    internal sealed class BindWatcherEnableAsync : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
    {
        /// <summary>
        /// Runs first; its unit result is the argument binder receives.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Called only after computation succeeds; the async it returns decides the final
        /// watcher_enable_success value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder;

        [DebuggerNonUserCode]
        internal BindWatcherEnableAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
        {
            AsyncActivation<watcher_enable_success> ctxt2 = ctxt;
            // AsyncPrimitives.Bind starts computation under ctxt and continues with binder on
            // success; if computation fails or is cancelled, that outcome goes to ctxt and binder
            // is never called.
            return AsyncPrimitives.Bind(ctxt2, computation, binder);
        }
    }

    /// <summary>
    /// Maps unit to the async that tries to enable a watcher for driveLetter, running the async
    /// from Tabbles_decl.bg() before EnableFromDrive for the same letter.
    /// </summary>
    [Serializable]
    internal sealed class EnableWatcherAsync : FSharpFunc<Unit, FSharpAsync<watcher_enable_success>>
    {
        /// <summary>
        /// Passed unchanged to EnableFromDrive.
        /// </summary>
        public string driveLetter;

        [DebuggerNonUserCode]
        internal EnableWatcherAsync(string driveLetter)
        {
            this.driveLetter = driveLetter;
        }

        public override FSharpAsync<watcher_enable_success> Invoke(Unit unitVar)
        {
            var uid = Misc.getUid();
            // Bound as the first step below, so EnableFromDrive's async is requested only after
            // this one completes.
            var computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder = new EnableFromDrive(driveLetter);
            // Building the async runs neither step; both run only when the returned async is
            // started.
            return AsyncPrimitives.MakeAsync<watcher_enable_success>(new BindWatcherEnableAsync(computation, binder));
        }
    }

    [Serializable]
    internal sealed partial class PathListProvider : FSharpFunc<Unit, FSharpList<string>>
    {
        [DebuggerNonUserCode]
        internal PathListProvider() { }

        /// <summary>
        /// The drive letters that have a working watcher now.
        /// </summary>
        public override FSharpList<string> Invoke(Unit unitVar)
        {
            // Starts empty, so with no entries, or none in WatcherOk, the result is the empty
            // list.
            FSharpList<string> letters = FSharpList<string>.Empty;
            // Entries in the two non-watcher states are skipped; only a live watcher puts its
            // letter in the list.
            foreach (var kv in DriveLogger.gFileSystemWatchers)
            {
                // Cons prepends, so the list comes out in reverse enumeration order: letters met
                // as C then D give [D; C].
                if (kv.Value.state is DriveLogger.fswatcherState.WatcherOk)
                    letters = FSharpList<string>.Cons(kv.Key, letters);
            }
            return letters;
        }

        /// <summary>
        /// Holds no fields, so one shared instance serves every caller.
        /// </summary>
        internal static readonly PathListProvider Instance = new PathListProvider();
    }

    /// <summary>
    /// Predicate that compares a string to driveLetter after lowering both with the invariant
    /// culture: "c" matches "C", but "C:" does not match "C". Both strings must be non-null, or
    /// ToLowerInvariant throws.
    /// </summary>
    [Serializable]
    internal sealed class DriveLetterMatchIgnoreCase : FSharpFunc<string, bool>
    {
        public string driveLetter;

        [DebuggerNonUserCode]
        internal DriveLetterMatchIgnoreCase(string driveLetter)
        {
            this.driveLetter = driveLetter;
        }

        public override bool Invoke(string p)
        {
            return string.Equals(p.ToLowerInvariant(), driveLetter.ToLowerInvariant());
        }
    }

    /// <summary>
    /// Predicate for an exact, case-sensitive ordinal match: "c" does not match "C". The static
    /// string.Equals also treats two nulls as equal.
    /// </summary>
    [Serializable]
    internal sealed class DriveLetterEquals : FSharpFunc<string, bool>
    {
        public string driveLetter;

        [DebuggerNonUserCode]
        internal DriveLetterEquals(string driveLetter)
        {
            this.driveLetter = driveLetter;
        }

        public override bool Invoke(string wa)
        {
            return string.Equals(wa, driveLetter);
        }
    }

    /// <summary>
    /// Map update that sets driveLetter to the state with no watcher, releasing any live watcher
    /// stored under that letter first.
    /// </summary>
    [Serializable]
    internal sealed class MarkNoWatcher : FSharpFunc<Unit, Unit>
    {
        public string driveLetter;
        /// <summary>
        /// Written into the new entry so the network-drive flag is kept across the state change.
        /// </summary>
        public bool isNetworkDrive;

        [DebuggerNonUserCode]
        internal MarkNoWatcher(string driveLetter, bool isNetworkDrive)
        {
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            var gFileSystemWatchers = DriveLogger.gFileSystemWatchers;
            // A letter not yet in the map has nothing to dispose; the assignment below adds it.
            if (gFileSystemWatchers.ContainsKey(driveLetter))
            {
                var fswi = gFileSystemWatchers[driveLetter];
                var matchValue = fswi.state;
                DriveLogger.fswatcherState _ = matchValue;
                bool _1 = _ is DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime;
                // Neither of these two states holds a FileSystemWatcher, so there is nothing to
                // release.
                if (_1 || _ is DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher)
                {
                }
                else
                {
                    // Any other state is cast to WatcherOk, and its watcher goes to
                    // Misc.disposeFswatcherInThread before the map stops referring to it.
                    DriveLogger.fswatcherState.WatcherOk FssOk = (DriveLogger.fswatcherState.WatcherOk)matchValue;
                    Misc.disposeFswatcherInThread(FssOk.item);
                }
            }
            else { }

            // The assignment replaces whatever was stored, so after this call the letter maps to
            // FssShouldNotHaveFsWatcher whatever its earlier state.
            gFileSystemWatchers[driveLetter] = new DriveLogger.fswatcherInfo(DriveLogger.fswatcherState.FssShouldNotHaveFsWatcher, isNetworkDrive);
            // null is how unit is returned here.
            return null;
        }
    }

    /// <summary>
    /// Activation that reports success with unit right away and does no work.
    /// </summary>
    [Serializable]
    internal sealed class CompletedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedActivation() { }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedActivation Instance = new CompletedActivation();
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns an async that finishes at once, usable
    /// as a no-op second step in a bind.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedAsync2() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            // Reuses the shared CompletedActivation, since the step holds no per-call state.
            return AsyncPrimitives.MakeAsync<Unit>(CompletedActivation.Instance);
        }

        internal static readonly CompletedAsync2 Instance = new CompletedAsync2();
    }

    /// <summary>
    /// Chains two unit asyncs: binder's async starts only after computation succeeds.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            AsyncActivation<Unit> ctxt2 = ctxt;
            return AsyncPrimitives.Bind(ctxt2, computation, binder);
        }
    }

    /// <summary>
    /// Same dispose-then-replace as MarkNoWatcher, but the entry ends in
    /// FssShouldHaveFsWatcherButCreationFailedLastTime, the state recorded after a watcher could
    /// not be created.
    /// </summary>
    [Serializable]
    internal sealed class MarkWatcherCreationFailed : FSharpFunc<Unit, Unit>
    {
        public string driveLetter;
        public bool isNetworkDrive;

        [DebuggerNonUserCode]
        internal MarkWatcherCreationFailed(string driveLetter, bool isNetworkDrive)
        {
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            var gFileSystemWatchers = DriveLogger.gFileSystemWatchers;
            if (gFileSystemWatchers.ContainsKey(driveLetter))
            {
                var fswi = gFileSystemWatchers[driveLetter];
                var matchValue = fswi.state;
                DriveLogger.fswatcherState _ = matchValue;
                bool _1 = _ is DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime;
                // No watcher exists in these states, so disposal is skipped.
                if (_1 || _ is DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher)
                {
                }
                else
                {
                    DriveLogger.fswatcherState.WatcherOk FssOk = (DriveLogger.fswatcherState.WatcherOk)matchValue;
                    Misc.disposeFswatcherInThread(FssOk.item);
                }
            }
            else { }

            // Keeps isNetworkDrive so later handling of this letter still knows it is a network
            // drive.
            gFileSystemWatchers[driveLetter] = new DriveLogger.fswatcherInfo(DriveLogger.fswatcherState.FssShouldHaveFsWatcherButCreationFailedLastTime, isNetworkDrive);
            return null;
        }
    }

    /// <summary>
    /// Step after a failed creation: it logs the path, then returns Zero, an async that completes
    /// with unit and does nothing else.
    /// </summary>
    [Serializable]
    internal sealed class LogWatcherCreationFailed : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string path;

        [DebuggerNonUserCode]
        internal LogWatcherCreationFailed(string path)
        {
            this.path = path;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg6)
        {
            // path appears only in this message; the map is keyed by drive letter, not by path.
            myLog.logPrint($"Failed FileSystemWatcher creation at startup on dir {path} . Will retry.", null, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Chains the failed-creation map update with its log step, so the message follows the update.
    /// </summary>
    [Serializable]
    internal sealed class BindCreationFailureLog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindCreationFailureLog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            AsyncActivation<Unit> ctxt2 = ctxt;
            return AsyncPrimitives.Bind(ctxt2, computation, binder);
        }
    }

    /// <summary>
    /// Map update that stores fw as the live watcher for driveLetter.
    /// </summary>
    [Serializable]
    internal sealed class MarkWatcherReady : FSharpFunc<Unit, Unit>
    {
        public string driveLetter;
        public bool isNetworkDrive;
        public System.IO.FileSystemWatcher fw;

        [DebuggerNonUserCode]
        internal MarkWatcherReady(string driveLetter, bool isNetworkDrive, System.IO.FileSystemWatcher fw)
        {
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
            this.fw = fw;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            var gFileSystemWatchers = DriveLogger.gFileSystemWatchers;
            if (gFileSystemWatchers.ContainsKey(driveLetter))
            {
                var fswi = gFileSystemWatchers[driveLetter];
                var matchValue = fswi.state;
                DriveLogger.fswatcherState _ = matchValue;
                bool _1 = _ is DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime;
                if (_1 || _ is DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher)
                {
                }
                else
                {
                    // If the letter already held a watcher, that one is disposed before fw takes
                    // its place, so the map keeps at most one watcher per letter.
                    DriveLogger.fswatcherState.WatcherOk FssOk = (DriveLogger.fswatcherState.WatcherOk)matchValue;
                    Misc.disposeFswatcherInThread(FssOk.item);
                }
            }
            else { }

            // NewFssOk wraps fw in the WatcherOk state, which is the state PathListProvider
            // counts.
            gFileSystemWatchers[driveLetter] = new DriveLogger.fswatcherInfo(DriveLogger.fswatcherState.NewFssOk(fw), isNetworkDrive);
            return null;
        }
    }

    /// <summary>
    /// Step after a successful creation: it logs the path and completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class LogWatcherAdded : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string path;

        [DebuggerNonUserCode]
        internal LogWatcherAdded(string path)
        {
            this.path = path;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg7)
        {
            myLog.logPrint($"Added FileSystemWatcher to dir {path}", null, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Chains the success map update with its log step.
    /// </summary>
    [Serializable]
    internal sealed class BindWatcherAddedLog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindWatcherAddedLog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            AsyncActivation<Unit> ctxt2 = ctxt;
            return AsyncPrimitives.Bind(ctxt2, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that receives the result of the watcher creation, records it in the map, then
    /// logs it.
    /// </summary>
    [Serializable]
    internal sealed class HandleWatcherEnableResult : FSharpFunc<watcher_enable_success, FSharpAsync<Unit>>
    {
        public string path;
        public string driveLetter;
        public bool isNetworkDrive;

        [DebuggerNonUserCode]
        internal HandleWatcherEnableResult(string path, string driveLetter, bool isNetworkDrive)
        {
            this.path = path;
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
        }

        public override FSharpAsync<Unit> Invoke(watcher_enable_success fw)
        {
            // Only WatcherEnabledCase carries a watcher; every other case takes the failure
            // branch.
            if (fw is watcher_enable_success.WatcherEnabledCase)
            {
                watcher_enable_success.WatcherEnabledCase wesok = (watcher_enable_success.WatcherEnabledCase)fw;
                var fw2 = wesok.item;
                // The map update goes through Tabbles_decl.critSec, and the log is bound after it,
                // so "Added" is printed only once the map holds fw2.
                FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new MarkWatcherReady(driveLetter, isNetworkDrive, fw2));
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LogWatcherAdded(path);
                return AsyncPrimitives.MakeAsync<Unit>(new BindWatcherAddedLog(computation, binder));
            }
            else
            {
                // The failure branch mirrors the success branch: it updates the map first, then
                // logs the "Will retry" message.
                FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new MarkWatcherCreationFailed(driveLetter, isNetworkDrive));
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LogWatcherCreationFailed(path);
                return AsyncPrimitives.MakeAsync<Unit>(new BindCreationFailureLog(computation, binder));
            }
        }
    }

    /// <summary>
    /// Binds the watcher-creation async to HandleWatcherEnableResult, which receives its
    /// watcher_enable_success result.
    /// </summary>
    [Serializable]
    internal sealed class BindWatcherEnableResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<watcher_enable_success> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<watcher_enable_success, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindWatcherEnableResult(FSharpAsync<watcher_enable_success> computation, FSharpFunc<watcher_enable_success, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            AsyncActivation<Unit> ctxt2 = ctxt;
            return AsyncPrimitives.Bind(ctxt2, computation, binder);
        }
    }

    /// <summary>
    /// Entry step for a network drive: it builds the drive root, requests a watcher for it, and
    /// sends the result to HandleWatcherEnableResult.
    /// </summary>
    [Serializable]
    internal sealed class EnableNetworkDriveWatcher : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string path;
        public string driveLetter;
        public bool isNetworkDrive;

        [DebuggerNonUserCode]
        internal EnableNetworkDriveWatcher(string path, string driveLetter, bool isNetworkDrive)
        {
            this.path = path;
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The root is formed from the letter; the literal ":\\" is a colon and one backslash,
            // so "Z" becomes Z:\.
            var computation = createFileSystemWatcherForNetworkDrives_CanBeSlow(driveLetter + ":\\");
            // path is forwarded only for the log messages, while driveLetter and isNetworkDrive
            // shape the map entry.
            FSharpFunc<watcher_enable_success, FSharpAsync<Unit>> binder = new HandleWatcherEnableResult(path, driveLetter, isNetworkDrive);
            return AsyncPrimitives.MakeAsync<Unit>(new BindWatcherEnableResult(computation, binder));
        }
    }

    /// <summary>
    /// Performs the same dispose-then-replace as MarkWatcherCreationFailed and also ends in the
    /// failed-creation state.
    /// </summary>
    [Serializable]
    internal sealed class DriveWatcherRetryCritSec : FSharpFunc<Unit, Unit>
    {
        public string driveLetter;
        public bool isNetworkDrive;

        [DebuggerNonUserCode]
        internal DriveWatcherRetryCritSec(string driveLetter, bool isNetworkDrive)
        {
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            var gFileSystemWatchers = DriveLogger.gFileSystemWatchers;
            if (gFileSystemWatchers.ContainsKey(driveLetter))
            {
                var fswi = gFileSystemWatchers[driveLetter];
                var matchValue = fswi.state;
                DriveLogger.fswatcherState _ = matchValue;
                bool _1 = _ is DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime;
                if (_1 || _ is DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher)
                {
                }
                else
                {
                    DriveLogger.fswatcherState.WatcherOk FssOk = (DriveLogger.fswatcherState.WatcherOk)matchValue;
                    Misc.disposeFswatcherInThread(FssOk.item);
                }
            }
            else { }

            // The old entry's watcher, if any, was released above, so it is safe to drop the
            // reference here.
            gFileSystemWatchers[driveLetter] = new DriveLogger.fswatcherInfo(DriveLogger.fswatcherState.FssShouldHaveFsWatcherButCreationFailedLastTime, isNetworkDrive);
            return null;
        }
    }

    /// <summary>
    /// Logs a drive-level watcher failure for driveLetter and completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class DriveWatcherRetryAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string driveLetter;

        [DebuggerNonUserCode]
        internal DriveWatcherRetryAsync(string driveLetter)
        {
            this.driveLetter = driveLetter;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg9)
        {
            myLog.logPrint($"File-system-watcher init failed 2 - for drive {driveLetter}", null, false);
            // Zero yields a finished unit async, so whatever follows in the chain continues
            // normally.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Chains two unit steps of the drive setup, starting binder only after computation succeeds.
    /// </summary>
    [Serializable]
    internal sealed class BindDriveSetup : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindDriveSetup(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            AsyncActivation<Unit> ctxt2 = ctxt;
            return AsyncPrimitives.Bind(ctxt2, computation, binder);
        }
    }

    /// <summary>
    /// Exception handler for a try-with step. It returns Some for every exception, so each failure
    /// counts as handled here rather than rethrown, and recovery runs as the async from
    /// RecoverWatcherForDriveFailure.
    /// </summary>
    [Serializable]
    internal sealed class RecoverWatcherEnableError : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public string driveLetter;
        public bool isNetworkDrive;

        [DebuggerNonUserCode]
        internal RecoverWatcherEnableError(string driveLetter, bool isNetworkDrive)
        {
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // Passes on the letter, the flag and the exception itself, so the recovery step knows
            // which drive failed and why.
            return FSharpOption<FSharpAsync<Unit>>.Some(RecoverWatcherForDriveFailure(driveLetter, isNetworkDrive, x));
        }
    }

    [Serializable]
    internal sealed partial class WatchTryWithHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Drive identity carried with the guarded computation: the letter and whether it is a
        /// network drive.
        /// </summary>
        public string driveLetter;
        public bool isNetworkDrive;
        /// <summary>
        /// The async that this handler guards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal WatchTryWithHandler(string driveLetter, bool isNetworkDrive, FSharpAsync<Unit> computation)
        {
            this.driveLetter = driveLetter;
            this.isNetworkDrive = isNetworkDrive;
            this.computation = computation;
        }

    }
}
