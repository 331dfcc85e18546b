/*
 * Builds, as hand-written F# async closures, the steps that list the entries of a logical folder
 * shortcut and that look up the drive its path sits on. A listing starts in FolderListingStarter,
 * which asynchronously gets an optional DirectoryInfo for the folder path and binds it to
 * DirectoryOpenStep. That step binds Tabbles_decl.bg() and then FolderEntriesReader, which checks
 * the directory and hands the real work to CollectFilesThenBuildAsync inside TryBuildContentAsync.
 * DriveLookupStarter likewise binds bg() to DriveInfoResolver, which turns the path root into an
 * optional DriveInfo. The Step and Return classes only carry captured values into
 * AsyncPrimitives.Bind or AsyncActivation.Success.
 */
using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;
using CtsResult = Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>>;

public static partial class dbFunctionsWithTransactions {

    internal sealed partial class FolderEntriesReader : FSharpFunc<Unit, FSharpAsync<CtsResult>> {
        /// <summary>
        /// Runs after bg() completes in BoundEntriesStep, using the Folder, UserData and Directory
        /// captured by DirectoryOpenStep.
        /// </summary>
        public override FSharpAsync<CtsResult> Invoke(Unit unitArg) {
            bool dir_exists;
            // Any exception while querying existence counts as a missing directory, so the listing
            // ends empty instead of faulting the async.
            try {
                dir_exists = Directory.Exists;
            }
            catch (Exception) {
                dir_exists = false;
            }
            // A missing directory yields Some of an empty list, not None, so callers see an empty
            // listing rather than an absent one.
            if (!dir_exists) {
                FSharpList<ctInDbFormat> emptyentries = FSharpList<ctInDbFormat>.Empty;
                var result = CtsResult.Some(emptyentries);
                return AsyncPrimitives.MakeAsync<CtsResult>(new EmptyListReturn(result));
            }
            string di_root;
            if ((Directory.Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
                di_root = ReparsePoint.GetTargetDir(Directory);
            else
                di_root = Folder.lfPath;
            // Delay keeps CollectFilesThenBuildAsync from running until the returned async is
            // actually started; the delayed async is then handed to TryBuildContentAsync.
            var async_x_other = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<CtsResult>(new CollectFilesThenBuildAsync(Folder, UserData, Directory));
            return AsyncPrimitives.MakeAsync<CtsResult>(new TryBuildContentAsync(async_x_other));
        }
    }

    /// <summary>
    /// Async activation that first runs a unit computation and then continues into binder, whose
    /// list result reaches the continuation in ctxt.
    /// </summary>
    internal sealed class BoundEntriesStep : FSharpFunc<AsyncActivation<CtsResult>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<CtsResult>> binder;

        internal BoundEntriesStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<CtsResult>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind starts computation on ctxt and, when it succeeds, invokes binder with its unit
        /// result.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<CtsResult> ctxt) {
            return AsyncPrimitives.Bind<CtsResult, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation for the optional DirectoryInfo produced by FolderListingStarter; it keeps the
    /// folder and user data so it can build the reader.
    /// </summary>
    internal sealed class DirectoryOpenStep : FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<CtsResult>> {
        public logicalFolderShortcut Folder;
        public userData UserData;

        internal DirectoryOpenStep(logicalFolderShortcut ff, userData ud) {
            this.Folder = ff;
            this.UserData = ud;
        }

        public override FSharpAsync<CtsResult> Invoke(FSharpOption<DirectoryInfo> os_di) {
            // F# represents None as null, so this is the "no DirectoryInfo" case; it returns Some
            // of an empty list.
            if (os_di == null) {
                FSharpList<ctInDbFormat> emptyentries = FSharpList<ctInDbFormat>.Empty;
                var result = CtsResult.Some(emptyentries);
                return AsyncPrimitives.MakeAsync<CtsResult>(new ListReturn(result));
            }
            var di = os_di.Value;
            // Binding bg() first means FolderEntriesReader runs only after that unit async has
            // completed.
            var computation = Tabbles_decl.bg();
            var binder = new FolderEntriesReader(Folder, UserData, di);
            return AsyncPrimitives.MakeAsync<CtsResult>(new BoundEntriesStep(computation, binder));
        }
    }

    /// <summary>
    /// Activation that awaits the optional DirectoryInfo and passes it to DirectoryOpenStep.
    /// </summary>
    internal sealed class DirectoryBindStep : FSharpFunc<AsyncActivation<CtsResult>, AsyncReturn> {
        public FSharpAsync<FSharpOption<DirectoryInfo>> computation;
        public FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<CtsResult>> binder;

        internal DirectoryBindStep(FSharpAsync<FSharpOption<DirectoryInfo>> computation, FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<CtsResult>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<CtsResult> ctxt) {
            return AsyncPrimitives.Bind<CtsResult, FSharpOption<DirectoryInfo>>(ctxt, computation, binder);
        }
    }

    internal sealed class FolderListingStarter : FSharpFunc<Unit, FSharpAsync<CtsResult>> {
        public logicalFolderShortcut Folder;
        public userData UserData;

        internal FolderListingStarter(logicalFolderShortcut ff, userData ud) {
            this.Folder = ff;
            this.UserData = ud;
        }

        /// <summary>
        /// Entry of the listing chain: newDirectoryInfo(Folder.lfPath) feeds DirectoryOpenStep,
        /// which feeds FolderEntriesReader.
        /// </summary>
        public override FSharpAsync<CtsResult> Invoke(Unit unitVar) {
            var async_os_di = DriveLogger.newDirectoryInfo(Folder.lfPath);
            var binder = new DirectoryOpenStep(Folder, UserData);
            return AsyncPrimitives.MakeAsync<CtsResult>(new DirectoryBindStep(async_os_di, binder));
        }
    }

    /// <summary>
    /// AbsentDriveReturn, EmptyDriveReturn and DriveReturn behave the same: each delivers its
    /// stored option through Success. The first two are only built with null, which is None.
    /// </summary>
    internal sealed class AbsentDriveReturn : FSharpFunc<AsyncActivation<FSharpOption<DriveInfo>>, AsyncReturn> {
        public FSharpOption<DriveInfo> value;

        internal AbsentDriveReturn(FSharpOption<DriveInfo> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DriveInfo>> ctxt) {
            return AsyncActivation<FSharpOption<DriveInfo>>.Success(ctxt, value);
        }
    }

    internal sealed class EmptyDriveReturn : FSharpFunc<AsyncActivation<FSharpOption<DriveInfo>>, AsyncReturn> {
        public FSharpOption<DriveInfo> value;

        internal EmptyDriveReturn(FSharpOption<DriveInfo> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DriveInfo>> ctxt) {
            return AsyncActivation<FSharpOption<DriveInfo>>.Success(ctxt, value);
        }
    }

    internal sealed class DriveReturn : FSharpFunc<AsyncActivation<FSharpOption<DriveInfo>>, AsyncReturn> {
        public FSharpOption<DriveInfo> value;

        internal DriveReturn(FSharpOption<DriveInfo> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DriveInfo>> ctxt) {
            return AsyncActivation<FSharpOption<DriveInfo>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Maps the folder's path root to an optional DriveInfo; an absent root and an empty root
    /// string both give None.
    /// </summary>
    internal sealed class DriveInfoResolver : FSharpFunc<Unit, FSharpAsync<FSharpOption<DriveInfo>>> {
        public logicalFolderShortcut Folder;

        internal DriveInfoResolver(logicalFolderShortcut ff) {
            this.Folder = ff;
        }

        public override FSharpAsync<FSharpOption<DriveInfo>> Invoke(Unit unitArg) {
            var os_di_root_str = Misc.getPathRootMaybe2(Folder.lfPath);
            // A null option here means getPathRootMaybe2 found no root.
            if (os_di_root_str == null)
                return AsyncPrimitives.MakeAsync<FSharpOption<DriveInfo>>(new AbsentDriveReturn(null));
            var di_str = os_di_root_str.Value;
            // An empty root string is also treated as no drive, so the DriveInfo constructor below
            // never receives an empty name.
            if (di_str == null || di_str == "")
                return AsyncPrimitives.MakeAsync<FSharpOption<DriveInfo>>(new EmptyDriveReturn(null));
            var di = new DriveInfo(di_str);
            return AsyncPrimitives.MakeAsync<FSharpOption<DriveInfo>>(new DriveReturn(FSharpOption<DriveInfo>.Some(di)));
        }
    }

    /// <summary>
    /// Activation that awaits a unit computation and then runs DriveInfoResolver, passing its
    /// optional DriveInfo to ctxt.
    /// </summary>
    internal sealed class DriveBindStep : FSharpFunc<AsyncActivation<FSharpOption<DriveInfo>>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<DriveInfo>>> binder;

        internal DriveBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<DriveInfo>>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DriveInfo>> ctxt) {
            return AsyncPrimitives.Bind<FSharpOption<DriveInfo>, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class DriveLookupStarter : FSharpFunc<Unit, FSharpAsync<FSharpOption<DriveInfo>>> {
        public logicalFolderShortcut Folder;

        internal DriveLookupStarter(logicalFolderShortcut ff) {
            this.Folder = ff;
        }

        /// <summary>
        /// Chains bg() before DriveInfoResolver, so the path-root lookup happens only after that
        /// unit async completes.
        /// </summary>
        public override FSharpAsync<FSharpOption<DriveInfo>> Invoke(Unit unitVar) {
            var computation = Tabbles_decl.bg();
            var binder = new DriveInfoResolver(Folder);
            return AsyncPrimitives.MakeAsync<FSharpOption<DriveInfo>>(new DriveBindStep(computation, binder));
        }
    }

    /// <summary>
    /// ListReturn and EmptyListReturn both complete the activation immediately with their stored
    /// result.
    /// </summary>
    internal sealed class ListReturn : FSharpFunc<AsyncActivation<CtsResult>, AsyncReturn> {
        public CtsResult value;

        internal ListReturn(CtsResult value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<CtsResult> ctxt) {
            return AsyncActivation<CtsResult>.Success(ctxt, value);
        }
    }

    internal sealed class EmptyListReturn : FSharpFunc<AsyncActivation<CtsResult>, AsyncReturn> {
        public CtsResult value;

        internal EmptyListReturn(CtsResult value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<CtsResult> ctxt) {
            return AsyncActivation<CtsResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Guards a listing on the readiness of a drive; di_root must be non-null, because IsReady is
    /// read on it directly.
    /// </summary>
    internal sealed class RootReadinessCheck : FSharpFunc<Unit, FSharpAsync<CtsResult>> {
        public logicalFolderShortcut Folder;
        public userData UserData;
        public DriveInfo di_root;

        internal RootReadinessCheck(logicalFolderShortcut ff, userData ud, DriveInfo di_root) {
            this.Folder = ff;
            this.UserData = ud;
            this.di_root = di_root;
        }

        public override FSharpAsync<CtsResult> Invoke(Unit unitArg) {
            // When the drive is not ready, the result is Some of an empty list, matching the other
            // listing dead ends, and no contents are requested.
            if (di_root.IsReady == false) {
                FSharpList<ctInDbFormat> emptyentries = FSharpList<ctInDbFormat>.Empty;
                var result = CtsResult.Some(emptyentries);
                return AsyncPrimitives.MakeAsync<CtsResult>(new EmptyListReturn(result));
            }
            // For a ready drive, the work passes to folderShortcutContents with the same folder
            // and user data, and null as its third argument.
            return folderShortcutContents(Folder, UserData, null);
        }
    }
}
