/*
 * Decides whether a folder is left out of auto-tagging, and provides helpers for per-drive
 * file-system watchers: closing native handles, and starting, retrying and removing watchers. The
 * folder decision is a chain of F# async continuation objects. FolderWatchExclusionCheck receives
 * the excluded folders and fetches a second folder list. ExcludedFoldersContinuation flags system
 * folders by substring and runs FolderExclusionCheck, then AutoTaggingRuleEvaluation runs
 * FolderInclusionCheck. AutoTaggingIgnoreCheck ORs both results with shared-data, system and
 * program-folder tests, while the Bind classes run each computation and pass its result to the
 * next step on the same activation. Shared state lives in Caching.WatcherState (the
 * handle-to-drive dictionary and the watch loop), and dictionary writes and drive cleanup go
 * through Tabbles_decl.critSecQuandoNonSonoAsync.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class fsWatcher
{
    /// <summary>
    /// Holds the P/Invoke declaration used by closeHandleAux to close native handles.
    /// </summary>
    internal static class kernel32
    {
        /// <summary>
        /// SetLastError keeps the Win32 error code available to Marshal.GetLastWin32Error after a
        /// false return; closeHandleAux only logs the false result and does not read that code.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr h);
    }

    /// <summary>
    /// True when path is folder itself or lies below it. The comparison is ordinal: callers that
    /// want it case-insensitive lower both paths first.
    /// </summary>
    internal static bool pathIsFolderOrBelow(string path, string folder)
    {
        // A null or empty folder never matches, so an unset folder cannot cause a path to be
        // treated as inside it.
        if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(folder))
            return false;
        // Appending a backslash to both sides makes the test stop at a name boundary: path
        // "c:\a\bc" against folder "c:\a\b" becomes "c:\a\bc\" against "c:\a\b\" and fails, while
        // "c:\a\b" itself gives equal strings and succeeds.
        string p = path.EndsWith("\\") ? path : path + "\\";
        string f = folder.EndsWith("\\") ? folder : folder + "\\";
        // Ordinal comparison means "C:\Temp" does not match folder "c:\temp"; a path that already
        // ends in a backslash is not doubled, so "c:\temp\" and "c:\temp" compare alike.
        return p.StartsWith(f, StringComparison.Ordinal);
    }

    /// <summary>
    /// Every read returns the dictionary held in Caching.WatcherState, so entries written through
    /// RecordClosedHandleDrive are visible to any other code reading that state.
    /// </summary>
    public static Dictionary<IntPtr, string> gDriveLetterOfClosedHandle => Caching.WatcherState.DriveLetterOfClosedHandle;

    /// <summary>
    /// Closes a native handle, times the call and logs the outcome; after a successful close with a
    /// drive letter it also records handle to drive. SEHException and Win32Exception are logged and
    /// swallowed, any other exception propagates.
    /// </summary>
    public static void closeHandleAux(IntPtr h, FSharpOption<string> driveLetter)
    {
        // Taken before the call so each log line reports how long CloseHandle blocked; a duration
        // of a quarter second prints as "0.25" under the invariant culture whatever the user's
        // locale.
        DateTime started = DateTime.Now;
        DateTime now;
        try
        {
            bool b = kernel32.CloseHandle(h);
            now = DateTime.Now;
            TimeSpan timeSpan = now.Subtract(started);
            double totalSeconds = timeSpan.TotalSeconds;
            // A false return is only logged; nothing is recorded, so a failed close never adds a
            // dictionary entry even when a drive letter was given.
            if (!b)
            {
                myLog.logPrint("handle close failed: " + h.ToString() + " - probably already closed. CloseHandle took " + totalSeconds.ToString(CultureInfo.InvariantCulture) + " seconds", null, false);
            }
            else if (FSharpOption<string>.get_IsNone(driveLetter))
            {
                myLog.logPrint("handle closed: " + h.ToString() + ". CloseHandle took " + totalSeconds.ToString(CultureInfo.InvariantCulture) + " seconds", null, false);
            }
            else
            {
                string value = driveLetter.Value;
                // The dictionary write is routed through critSecQuandoNonSonoAsync rather than
                // made here directly, and it happens before the success line is logged.
                Tabbles_decl.critSecQuandoNonSonoAsync<Unit>(new RecordClosedHandleDrive(h, value));
                myLog.logPrint("handle closed: " + h.ToString() + " - drive " + value + ". CloseHandle took " + totalSeconds.ToString(CultureInfo.InvariantCulture) + " seconds", null, false);
            }
        }
        catch (Exception ex)
        {
            if (ex is SEHException)
            {
                now = DateTime.Now;
                TimeSpan timeSpan = now.Subtract(started);
                double totalSeconds = timeSpan.TotalSeconds;
                myLog.logPrint("handle close failed 2: " + h.ToString() + " . CloseHandle took " + totalSeconds.ToString(CultureInfo.InvariantCulture) + " seconds", null, false);
            }
            else if (ex is Win32Exception)
            {
                now = DateTime.Now;
                TimeSpan timeSpan = now.Subtract(started);
                double totalSeconds = timeSpan.TotalSeconds;
                myLog.logPrint("handle close failed 3: " + h.ToString() + " . CloseHandle took " + totalSeconds.ToString(CultureInfo.InvariantCulture) + " seconds", null, false);
            }
            else
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
    }

    /// <summary>
    /// Returns a cold async: nothing is evaluated until the caller starts it, and
    /// FolderWatchEnableComputation, given the path and user data, builds the work when it runs.
    /// </summary>
    public static FSharpAsync<bool> folderMustBeIgnoredByAutoTaggingRules(string folderFullPath, Tabbles_decl.userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new FolderWatchEnableComputation(folderFullPath, uid));
    }

    /// <summary>
    /// Each get returns the same WatchLoop computation stored in Caching.WatcherState; starting it
    /// is left to the caller.
    /// </summary>
    public static FSharpAsync<Unit> taskCheProcessaGliEventiFileSystemWatcher
    {
        get
        {
            return Caching.WatcherState.WatchLoop;
        }
    }

    /// <summary>
    /// Exception handler for an async: a NullReferenceException is logged with its text and turned
    /// into a completed unit computation, so the surrounding workflow carries on; any other
    /// exception is rethrown through ExceptionDispatchInfo, which keeps its original stack trace.
    /// </summary>
    internal static FSharpAsync<Unit> IgnoreNullReferenceCrash(Exception exn)
    {
        NullReferenceException nullReference = exn as NullReferenceException;
        if (nullReference != null)
        {
            string description = Tabbles_decl.stringOfException(nullReference);
            myLog.logPrint(" crash ignorato in server bario ... eccezione = " + description, null, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        ExceptionDispatchInfo.Capture(exn).Throw();
        // Never reached, because Throw always raises; the return only satisfies the method's
        // signature.
        return null;
    }

    /// <summary>
    /// The exception is not inspected, so every failure takes the same path: run
    /// Tabbles_decl.disp(), then continue with EnableFailedAsync.Instance, which supplies the
    /// watcher_enable_success result.
    /// </summary>
    internal static FSharpAsync<fsWatcher.watcher_enable_success> RecoverWatcherEnableFailure(Exception exn)
    {
        FSharpAsync<Unit> computation = Tabbles_decl.disp();
        FSharpFunc<Unit, FSharpAsync<fsWatcher.watcher_enable_success>> binder = EnableFailedAsync.Instance;
        return AsyncPrimitives.MakeAsync<fsWatcher.watcher_enable_success>(new EnableFailBind(computation, binder));
    }

    /// <summary>
    /// Delay defers all work until the async is started, so calling this method does not touch the
    /// drive; EnableWatcherAsync runs then with the captured drive letter.
    /// </summary>
    public static FSharpAsync<fsWatcher.watcher_enable_success> createFileSystemWatcherForNetworkDrives_CanBeSlow(string driveLetter)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<fsWatcher.watcher_enable_success>(new EnableWatcherAsync(driveLetter));
    }

    /// <summary>
    /// Only ArgumentException is recovered: DriveWatcherRetryCritSec runs inside
    /// Tabbles_decl.critSec, then DriveWatcherRetryAsync continues with the same drive letter; any
    /// other exception is rethrown with its stack trace kept.
    /// </summary>
    internal static FSharpAsync<Unit> RecoverWatcherForDriveFailure(string driveLetter, bool isNetworkDrive, Exception exn)
    {
        ArgumentException argumentException = exn as ArgumentException;
        if (argumentException != null)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new DriveWatcherRetryCritSec(driveLetter, isNetworkDrive));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DriveWatcherRetryAsync(driveLetter);
            return AsyncPrimitives.MakeAsync<Unit>(new BindDriveSetup(computation, binder));
        }
        ExceptionDispatchInfo.Capture(exn).Throw();
        return null;
    }

    /// <summary>
    /// Deferred like the other builders; DriveStartStep captures only the DriveInfo and runs when
    /// the returned async starts.
    /// </summary>
    public static FSharpAsync<Unit> addWatcherForDrive(DriveInfo dri, Tabbles_decl.userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DriveStartStep(dri));
    }

    /// <summary>
    /// DriveCleanup gets only the drive letter and runs through critSecQuandoNonSonoAsync, the same
    /// route closeHandleAux uses to write the handle dictionary.
    /// </summary>
    public static void remove_watcher_for_drive_and_close_handle(string driveLetter)
    {
        Tabbles_decl.critSecQuandoNonSonoAsync<Unit>(new DriveCleanup(driveLetter));
    }

    /// <summary>
    /// Unit function that stores a handle-to-drive pair; the indexer assignment overwrites an
    /// existing entry for the same handle instead of throwing as Add would.
    /// </summary>
    internal sealed class RecordClosedHandleDrive : FSharpFunc<Unit, Unit>
    {
        public IntPtr Handle;
        public string driveLetter;

        internal RecordClosedHandleDrive(IntPtr handle, string driveLetter)
        {
            Handle = handle;
            this.driveLetter = driveLetter;
        }

        public override Unit Invoke(Unit unitVar)
        {
            fsWatcher.gDriveLetterOfClosedHandle[Handle] = driveLetter;
            // F# represents the Unit value as null, so this is the normal result.
            return null;
        }
    }

    /// <summary>
    /// Continuation that completes its activation with true; it captures nothing, so one shared
    /// instance serves every use.
    /// </summary>
    internal sealed class ReturnTrueAsyncFunc : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly ReturnTrueAsyncFunc TrueAsyncInstance = new ReturnTrueAsyncFunc();

        internal ReturnTrueAsyncFunc()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }
    }

    /// <summary>
    /// Behaves exactly like ReturnTrueAsyncFunc, kept as a separate singleton.
    /// </summary>
    internal sealed class ReturnTrueAsyncActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly ReturnTrueAsyncActivation TrueAsyncActivationInstance = new ReturnTrueAsyncActivation();

        internal ReturnTrueAsyncActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }
    }

    /// <summary>
    /// Identity function on bool, held as a shared singleton.
    /// </summary>
    internal sealed class IdentityBoolFunc : FSharpFunc<bool, bool>
    {
        internal static readonly IdentityBoolFunc IdentityBoolInstance = new IdentityBoolFunc();

        internal IdentityBoolFunc()
        {
        }

        public override bool Invoke(bool b)
        {
            return b;
        }
    }

    /// <summary>
    /// Completes the activation with the value captured at construction; MakeAsync wraps it so an
    /// already computed bool can be returned as an async, as FolderExclusionCheck does.
    /// </summary>
    internal sealed class BoolValueAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool value;

        internal BoolValueAsync(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    internal sealed partial class FolderExclusionCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        /// <summary>
        /// Both fixed at construction; each run of Invoke reads them again.
        /// </summary>
        public string folderFullPath;
        public FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToExclude;

        internal FolderExclusionCheck(string folderFullPath, FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToExclude)
        {
            this.folderFullPath = folderFullPath;
            this.foldersToExclude = foldersToExclude;
        }

        /// <summary>
        /// True when the folder lies inside one of the folders excluded from auto-tagging.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // Both sides are lowered with the invariant culture, so "C:\Data\X" matches excluded
            // "c:\data"; Exists stops at the first match and yields false for an empty list, so
            // with nothing excluded this check never fires.
            bool excluded = SeqModule.Exists<Tabbles_decl.logicalFolderToWatch>(FSharpFunc<Tabbles_decl.logicalFolderToWatch, bool>.FromConverter(f => fsWatcher.pathIsFolderOrBelow(folderFullPath.ToLowerInvariant(), f.lftPath.ToLowerInvariant())), foldersToExclude);
            return AsyncPrimitives.MakeAsync<bool>(new BoolValueAsync(excluded));
        }
    }

    /// <summary>
    /// Same identity function as IdentityBoolFunc, as a separate singleton.
    /// </summary>
    internal sealed class IdentityBoolFuncCopy : FSharpFunc<bool, bool>
    {
        internal static readonly IdentityBoolFuncCopy IdentityBoolCopyInstance = new IdentityBoolFuncCopy();

        internal IdentityBoolFuncCopy()
        {
        }

        public override bool Invoke(bool b)
        {
            return b;
        }
    }

    /// <summary>
    /// Same behaviour as BoolValueAsync; FolderInclusionCheck uses it to return its result.
    /// </summary>
    internal sealed class BoolValueAsyncReturn : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool value;

        internal BoolValueAsyncReturn(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    internal sealed partial class FolderInclusionCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        /// <summary>
        /// Set once at construction by AutoTaggingRuleEvaluation and read on each Invoke.
        /// </summary>
        public string folderFullPath;
        public FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToInclude;

        internal FolderInclusionCheck(string folderFullPath, FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToInclude)
        {
            this.folderFullPath = folderFullPath;
            this.foldersToInclude = foldersToInclude;
        }

        /// <summary>
        /// True (the folder is to be ignored) when the user chose folders to watch and this folder
        /// lies inside none of them; with no such folders every folder is watched.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // With include list ["d:\photos"], folder "D:\Music" gives a non-empty list and no
            // match, so true; folder "D:\Photos\trip" matches after lowering, so false.
            bool outside = !foldersToInclude.IsEmpty && !SeqModule.Exists<Tabbles_decl.logicalFolderToWatch>(FSharpFunc<Tabbles_decl.logicalFolderToWatch, bool>.FromConverter(f => fsWatcher.pathIsFolderOrBelow(folderFullPath.ToLowerInvariant(), f.lftPath.ToLowerInvariant())), foldersToInclude);
            return AsyncPrimitives.MakeAsync<bool>(new BoolValueAsyncReturn(outside));
        }
    }

    /// <summary>
    /// Same behaviour as BoolValueAsync; AutoTaggingIgnoreCheck uses it for its final result.
    /// </summary>
    internal sealed class BoolValueAsyncThird : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool value;

        internal BoolValueAsyncThird(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Last step of the chain: cond1 carries the exclusion-list result and the cond2 argument
    /// carries the inclusion-list result; the folder flags come from ExcludedFoldersContinuation.
    /// </summary>
    internal sealed class AutoTaggingIgnoreCheck : FSharpFunc<bool, FSharpAsync<bool>>
    {
        public Tabbles_decl.userData uid;
        public string folderFullPath;
        public bool isConfigMsiFolder;
        public bool isThumbnail;
        public bool recycleBin;
        public bool cond1;

        internal AutoTaggingIgnoreCheck(Tabbles_decl.userData uid, string folderFullPath, bool isConfigMsiFolder, bool isThumbnail, bool recycleBin, bool cond1)
        {
            this.uid = uid;
            this.folderFullPath = folderFullPath;
            this.isConfigMsiFolder = isConfigMsiFolder;
            this.isThumbnail = isThumbnail;
            this.recycleBin = recycleBin;
            this.cond1 = cond1;
        }

        public override FSharpAsync<bool> Invoke(bool cond2)
        {
            // An F# option of None is represented as null, which is why the check below tests for
            // null instead of calling IsNone.
            FSharpOption<string> sharedDataFolder = uid.udSharedDataFolder;
            bool insideSharedDataFolder;
            if (sharedDataFolder == null)
            {
                insideSharedDataFolder = false;
            }
            else
            {
                // Only this comparison lowercases both paths before passing them to pathIsFolderOrBelow. The
                // comparisons below pass the paths unchanged.
                insideSharedDataFolder = fsWatcher.pathIsFolderOrBelow(folderFullPath.ToLowerInvariant(), sharedDataFolder.Value.ToLowerInvariant());
            }

            // The || chain short-circuits, so the captured flags are checked before any
            // special-folder lookup. GetFolderPath yields an empty string for a folder that is
            // unavailable, and pathIsFolderOrBelow returns false for empty input, so a missing
            // special folder never marks a folder as ignored.
            bool mustBeIgnored =
                insideSharedDataFolder
                || cond1
                || cond2
                || isThumbnail
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData))
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData))
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Environment.GetFolderPath(Environment.SpecialFolder.Cookies))
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Environment.GetFolderPath(Environment.SpecialFolder.InternetCache))
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles))
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Misc.g_db_dir_user_mainCopy)
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Misc.g_db_dir_user_backup)
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Misc.g_config_dir)
                || recycleBin
                || isConfigMsiFolder
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Path.GetTempPath())
                || fsWatcher.pathIsFolderOrBelow(folderFullPath, Environment.GetEnvironmentVariable("SYSTEMROOT") + "\\");

            return AsyncPrimitives.MakeAsync<bool>(new BoolValueAsyncThird(mustBeIgnored));
        }
    }

    /// <summary>
    /// Runs the bool computation, passes its result to the binder and delivers the binder's async
    /// result to ctxt; AutoTaggingRuleEvaluation uses it to chain the inclusion check into the
    /// ignore check.
    /// </summary>
    internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<bool>> binder;

        internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives cond1, the result of FolderExclusionCheck, through BindBoolAsyncSecond and hands it
    /// on unchanged to AutoTaggingIgnoreCheck.
    /// </summary>
    internal sealed class AutoTaggingRuleEvaluation : FSharpFunc<bool, FSharpAsync<bool>>
    {
        public Tabbles_decl.userData uid;
        public string folderFullPath;
        public FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToInclude;
        public bool isConfigMsiFolder;
        public bool isThumbnail;
        public bool recycleBin;

        internal AutoTaggingRuleEvaluation(Tabbles_decl.userData uid, string folderFullPath, FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToInclude, bool isConfigMsiFolder, bool isThumbnail, bool recycleBin)
        {
            this.uid = uid;
            this.folderFullPath = folderFullPath;
            this.foldersToInclude = foldersToInclude;
            this.isConfigMsiFolder = isConfigMsiFolder;
            this.isThumbnail = isThumbnail;
            this.recycleBin = recycleBin;
        }

        public override FSharpAsync<bool> Invoke(bool cond1)
        {
            // The inclusion check is deferred and runs only when the bind starts; its result
            // becomes cond2 in AutoTaggingIgnoreCheck.
            FSharpAsync<bool> inclusionCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new FolderInclusionCheck(folderFullPath, foldersToInclude));
            FSharpFunc<bool, FSharpAsync<bool>> ignoreCheck = new AutoTaggingIgnoreCheck(uid, folderFullPath, isConfigMsiFolder, isThumbnail, recycleBin, cond1);
            return AsyncPrimitives.MakeAsync<bool>(new BindBoolAsync(inclusionCheck, ignoreCheck));
        }
    }

    /// <summary>
    /// Same shape as BindBoolAsync; ExcludedFoldersContinuation uses it to chain the exclusion
    /// check into AutoTaggingRuleEvaluation.
    /// </summary>
    internal sealed class BindBoolAsyncSecond : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<bool>> binder;

        internal BindBoolAsyncSecond(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
        }
    }

    internal sealed partial class ExcludedFoldersContinuation : FSharpFunc<FSharpList<Tabbles_decl.logicalFolderToWatch>, FSharpAsync<bool>>
    {
        public Tabbles_decl.userData uid;
        public string folderFullPath;
        public FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToExclude;

        internal ExcludedFoldersContinuation(Tabbles_decl.userData uid, string folderFullPath, FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToExclude)
        {
            this.uid = uid;
            this.folderFullPath = folderFullPath;
            this.foldersToExclude = foldersToExclude;
        }

        /// <summary>
        /// Gets the list of folders to watch; marks the system folders that are never auto-tagged
        /// (Config.Msi, thumbnail caches, the recycle bin), then runs FolderExclusionCheck and
        /// hands its result, as cond1, to AutoTaggingRuleEvaluation.
        /// </summary>
        public override FSharpAsync<bool> Invoke(FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToInclude)
        {
            // The substring tests need a backslash on both sides: "C:\$Recycle.Bin\x" matches once
            // lowered, but a path ending at "c:\$recycle.bin" with nothing after it does not;
            // "\recycler\" is tested as a second recycle-bin name.
            string lower = folderFullPath.ToLowerInvariant();
            bool isConfigMsiFolder = lower.Contains("\\config.msi\\");
            bool isThumbnail = lower.Contains("\\thumbnails\\");
            bool recycleBin = lower.Contains("\\$recycle.bin\\") || lower.Contains("\\recycler\\");
            FSharpAsync<bool> exclusionCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new FolderExclusionCheck(folderFullPath, foldersToExclude));
            FSharpFunc<bool, FSharpAsync<bool>> ruleEvaluation = new AutoTaggingRuleEvaluation(uid, folderFullPath, foldersToInclude, isConfigMsiFolder, isThumbnail, recycleBin);
            return AsyncPrimitives.MakeAsync<bool>(new BindBoolAsyncSecond(exclusionCheck, ruleEvaluation));
        }
    }

    /// <summary>
    /// Runs the folder-list computation and passes the list to the binder, whose bool result
    /// reaches ctxt; FolderWatchExclusionCheck uses it.
    /// </summary>
    internal sealed class BindFoldersToWatchAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Tabbles_decl.logicalFolderToWatch>> computation;
        public FSharpFunc<FSharpList<Tabbles_decl.logicalFolderToWatch>, FSharpAsync<bool>> binder;

        internal BindFoldersToWatchAsync(FSharpAsync<FSharpList<Tabbles_decl.logicalFolderToWatch>> computation, FSharpFunc<FSharpList<Tabbles_decl.logicalFolderToWatch>, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, FSharpList<Tabbles_decl.logicalFolderToWatch>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Starts the shown chain: it receives the excluded folders and fetches the second list the
    /// later checks need.
    /// </summary>
    internal sealed class FolderWatchExclusionCheck : FSharpFunc<FSharpList<Tabbles_decl.logicalFolderToWatch>, FSharpAsync<bool>>
    {
        public Tabbles_decl.userData uid;
        public string folderFullPath;

        internal FolderWatchExclusionCheck(Tabbles_decl.userData uid, string folderFullPath)
        {
            this.uid = uid;
            this.folderFullPath = folderFullPath;
        }

        public override FSharpAsync<bool> Invoke(FSharpList<Tabbles_decl.logicalFolderToWatch> foldersToExclude)
        {
            // Cached query keyed by the user data and false; its result is bound as
            // foldersToInclude in ExcludedFoldersContinuation, while the list this method received
            // is passed on as foldersToExclude.
            FSharpAsync<FSharpList<Tabbles_decl.logicalFolderToWatch>> folders = dbFunctionsWithTransactions.getFoldersToWatchOrExcludeFromAutoTagging_cached.Invoke(new Tuple<Tabbles_decl.userData, bool>(uid, false));
            FSharpFunc<FSharpList<Tabbles_decl.logicalFolderToWatch>, FSharpAsync<bool>> continuation = new ExcludedFoldersContinuation(uid, folderFullPath, foldersToExclude);
            return AsyncPrimitives.MakeAsync<bool>(new BindFoldersToWatchAsync(folders, continuation));
        }
    }

    /// <summary>
    /// Same shape as BindFoldersToWatchAsync: it runs a folder-list computation and feeds the list
    /// to the binder, whose bool result completes ctxt.
    /// </summary>
    internal sealed class BindFoldersListAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Tabbles_decl.logicalFolderToWatch>> computation;
        public FSharpFunc<FSharpList<Tabbles_decl.logicalFolderToWatch>, FSharpAsync<bool>> binder;

        internal BindFoldersListAsync(FSharpAsync<FSharpList<Tabbles_decl.logicalFolderToWatch>> computation, FSharpFunc<FSharpList<Tabbles_decl.logicalFolderToWatch>, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, FSharpList<Tabbles_decl.logicalFolderToWatch>>(ctxt, computation, binder);
        }
    }
}
