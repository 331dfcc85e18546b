/*
 * Lists the direct entries of a directory and turns them into an optional list of ct values, built
 * as a chain of F# async closures. CollectFilesThenBuildAsync awaits Tabbles_decl.bg() and then
 * runs CollectFilesAsync. That step reads the files that pass Misc.fi_is_not_system_or_hidden,
 * awaits bg() again, and passes the file list to BuildContentListAsync. BuildContentListAsync
 * reads the subdirectories the same way and returns Some of the combined list, with files ahead of
 * directories and entries failing Misc.ctMustNotBeIgnored removed. Each listing and the list
 * building run under DriveLogger.warnIfTakesTooLong, and the folder shortcut, user data and
 * DirectoryInfo are copied from closure to closure. TryBuildContentAsync can wrap such a
 * computation so that an exception is replaced by the async that onFolderListingError returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions
{
    [Serializable]
    internal sealed partial class FolderEntriesReader : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>
    {
        /// <summary>
        /// Holds the same three inputs as CollectFilesThenBuildAsync (folder shortcut, user data
        /// and directory), each set once by the constructor.
        /// </summary>
        public Tabbles_decl.logicalFolderShortcut Folder;

        public Tabbles_decl.userData UserData;

        public DirectoryInfo Directory;

        [DebuggerNonUserCode()]
        internal FolderEntriesReader(Tabbles_decl.logicalFolderShortcut ff, Tabbles_decl.userData ud, DirectoryInfo di)
        {
            this.Folder = ff;
            this.UserData = ud;
            this.Directory = di;
        }
    }

    /// <summary>
    /// Stateless exception handler for TryBuildContentAsync; its Invoke chooses the async that
    /// replaces a failed listing.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToFallbackAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>>
    {
        [DebuggerNonUserCode()]
        internal ExceptionToFallbackAsync()
        {
        }

        public override FSharpOption<FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>> Invoke(Exception x)
        {
            // This always answers Some, so no exception type is rethrown. Every failure, whatever
            // its kind, is handed to onFolderListingError.
            return FSharpOption<FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>.Some(dbFunctionsWithTransactions.onFolderListingError(x));
        }

        /// <summary>
        /// The class has no fields, so this one shared instance is reused by each
        /// TryBuildContentAsync instead of allocating a handler per call.
        /// </summary>
        internal static readonly ExceptionToFallbackAsync ExceptionFallbackInstance = new ExceptionToFallbackAsync();
    }

    /// <summary>
    /// Async body that runs computation under a try/with; the async machinery passes in the
    /// activation context whose continuations receive either the result or the fallback's result.
    /// </summary>
    [Serializable]
    internal sealed class TryBuildContentAsync : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>, AsyncReturn>
    {
        /// <summary>
        /// The async whose exceptions are caught; it is set once by the constructor and only read
        /// in Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> computation;

        [DebuggerNonUserCode()]
        internal TryBuildContentAsync(FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> ctxt)
        {
            // Any exception thrown by the wrapped computation goes to the shared fallback, and the
            // async that onFolderListingError returns for it becomes the result in place of the failure.
            return AsyncPrimitives.TryWith<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>(ctxt, this.computation, dbFunctionsWithTransactions.ExceptionToFallbackAsync.ExceptionFallbackInstance);
        }
    }

    /// <summary>
    /// Async body that does no work and completes at once with the stored value; ReturnValueAsync
    /// has the same code.
    /// </summary>
    [Serializable]
    internal sealed class ReturnValueWrapper : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>> value;

        [DebuggerNonUserCode()]
        internal ReturnValueWrapper(FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> ctxt)
        {
            // Success hands value straight to the continuation of ctxt, so a None stored here
            // completes the async with None rather than raising.
            return AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Entry closure of the listing chain: called with unit, it builds the async that first awaits
    /// bg() and then runs CollectFilesAsync with the same three inputs.
    /// </summary>
    [Serializable]
    internal sealed class CollectFilesThenBuildAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>
    {
        public Tabbles_decl.logicalFolderShortcut FolderShortcut;

        public Tabbles_decl.userData CurrentUser;

        public DirectoryInfo RootDirectory;

        [DebuggerNonUserCode()]
        internal CollectFilesThenBuildAsync(Tabbles_decl.logicalFolderShortcut ff, Tabbles_decl.userData ud, DirectoryInfo di)
        {
            this.FolderShortcut = ff;
            this.CurrentUser = ud;
            this.RootDirectory = di;
        }

        public override FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> Invoke(Unit unitVar)
        {
            // The listing work sits in the binder below, so none of it runs before the async
            // returned by bg() has completed.
            FSharpAsync<Unit> a = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>> binder = new dbFunctionsWithTransactions.CollectFilesAsync(this.FolderShortcut, this.CurrentUser, this.RootDirectory);
            // MakeAsync turns the Bind body into an FSharpAsync; nothing in the chain runs until
            // that async is started.
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>(new dbFunctionsWithTransactions.BindAsyncResult(a, binder));
        }
    }

    /// <summary>
    /// Bind body: runs computation, then passes its unit result to binder and continues with
    /// whatever async binder returns. BindPreparationThen has identical code.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncResult : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>> binder;

        [DebuggerNonUserCode()]
        internal BindAsyncResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> ctxt)
        {
            // The first type argument is the final result type and the second is the result type
            // of computation, which is Unit here.
            return AsyncPrimitives.Bind<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Middle step of the chain: it lists files synchronously inside Invoke, then binds a second
    /// bg() to BuildContentListAsync.
    /// </summary>
    [Serializable]
    internal sealed class CollectFilesAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>
    {
        public Tabbles_decl.logicalFolderShortcut FolderShortcut;

        public Tabbles_decl.userData CurrentUser;

        public DirectoryInfo RootDirectory;

        [DebuggerNonUserCode()]
        internal CollectFilesAsync(Tabbles_decl.logicalFolderShortcut ff, Tabbles_decl.userData ud, DirectoryInfo di)
        {
            this.FolderShortcut = ff;
            this.CurrentUser = ud;
            this.RootDirectory = di;
        }

        public override FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> Invoke(Unit _arg3)
        {
            // Files are read here, when this binder is invoked after the first bg() step, not when
            // the closure is built. An exception from GetFiles, such as a missing directory,
            // leaves this Invoke and travels through the async like any other failure.
            FSharpList<Tabbles_decl.fileInDbFormat> a = DriveLogger.warnIfTakesTooLong<FSharpList<Tabbles_decl.fileInDbFormat>>(new dbFunctionsWithTransactions.CollectFilesFromDirectory(this.FolderShortcut, this.CurrentUser, this.RootDirectory));
            // This second bg() sits between the file listing and the directory listing, so the two
            // reads happen in separate async steps.
            FSharpAsync<Unit> b = Tabbles_decl.bg();
            // The file list is captured in the next closure so that BuildContentListAsync can
            // place it ahead of the directories.
            FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>> c = new dbFunctionsWithTransactions.BuildContentListAsync(this.FolderShortcut, this.CurrentUser, this.RootDirectory, a);
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>(new dbFunctionsWithTransactions.BindPreparationThen(b, c));
        }
    }

    [Serializable]
    internal sealed class BindPreparationThen : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>> binder;

        [DebuggerNonUserCode()]
        internal BindPreparationThen(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Last step of the chain: it lists subdirectories, merges them with the captured files and
    /// completes with Some.
    /// </summary>
    [Serializable]
    internal sealed class BuildContentListAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>
    {
        public Tabbles_decl.logicalFolderShortcut FolderShortcut;

        public Tabbles_decl.userData CurrentUser;

        public DirectoryInfo RootDirectory;

        /// <summary>
        /// Files read by CollectFilesAsync; BuildContentList appends the directories after them.
        /// </summary>
        public FSharpList<Tabbles_decl.fileInDbFormat> files;

        [DebuggerNonUserCode()]
        internal BuildContentListAsync(Tabbles_decl.logicalFolderShortcut ff, Tabbles_decl.userData ud, DirectoryInfo di, FSharpList<Tabbles_decl.fileInDbFormat> files)
        {
            this.FolderShortcut = ff;
            this.CurrentUser = ud;
            this.RootDirectory = di;
            this.files = files;
        }

        public override FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> Invoke(Unit _arg4)
        {
            // The directory listing is timed on its own, apart from the file listing and from the
            // list building below.
            FSharpList<Tabbles_decl.fileInDbFormat> a = DriveLogger.warnIfTakesTooLong<FSharpList<Tabbles_decl.fileInDbFormat>>(new dbFunctionsWithTransactions.CollectDirectoriesFromDirectory(this.FolderShortcut, this.CurrentUser, this.RootDirectory));
            FSharpList<Tabbles_decl.ctInDbFormat> b = DriveLogger.warnIfTakesTooLong<FSharpList<Tabbles_decl.ctInDbFormat>>(new dbFunctionsWithTransactions.BuildContentList(this.files, a));
            // This path always yields Some, including for an empty folder, where the wrapped list
            // is empty.
            FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>> c = FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>.Some(b);
            // ReturnValueAsync completes at once with c, ending the chain.
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>(new dbFunctionsWithTransactions.ReturnValueAsync(c));
        }
    }

    /// <summary>
    /// Completes the async at once with value; BuildContentListAsync uses it as its final step.
    /// </summary>
    [Serializable]
    internal sealed class ReturnValueAsync : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>> value;

        [DebuggerNonUserCode()]
        internal ReturnValueAsync(FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Pure list builder with no file system access; it only combines the two lists it was given.
    /// </summary>
    [Serializable]
    internal sealed class BuildContentList : FSharpFunc<Unit, FSharpList<Tabbles_decl.ctInDbFormat>>
    {
        public FSharpList<Tabbles_decl.fileInDbFormat> files;

        public FSharpList<Tabbles_decl.fileInDbFormat> dirs;

        [DebuggerNonUserCode()]
        internal BuildContentList(FSharpList<Tabbles_decl.fileInDbFormat> files, FSharpList<Tabbles_decl.fileInDbFormat> dirs)
        {
            this.files = files;
            this.dirs = dirs;
        }

        public override FSharpList<Tabbles_decl.ctInDbFormat> Invoke(Unit unitVar0)
        {
            // Example: files [a.txt] and dirs [sub] append to [a.txt; sub]. Map wraps each entry
            // with NewCtFile, and Filter keeps those for which ctMustNotBeIgnored is true, in the
            // same order. The result holds at most two entries with a.txt first, and empty inputs
            // give an empty list.
            return ListModule.Filter<Tabbles_decl.ctInDbFormat>(dbFunctionsWithTransactions.CtNotIgnoredFilter.CtNotIgnoredFilterInstance, ListModule.Map<Tabbles_decl.fileInDbFormat, Tabbles_decl.ctInDbFormat>(dbFunctionsWithTransactions.FileToCtMapper.FileToCtMapperInstance, Operators.op_Append<Tabbles_decl.fileInDbFormat>(this.files, this.dirs)));
        }
    }

    [Serializable]
    internal sealed class FileToCtMapper : FSharpFunc<Tabbles_decl.fileInDbFormat, Tabbles_decl.ctInDbFormat>
    {
        [DebuggerNonUserCode()]
        internal FileToCtMapper()
        {
        }

        public override Tabbles_decl.ctInDbFormat Invoke(Tabbles_decl.fileInDbFormat fi)
        {
            // Files and directories both become the NewCtFile case; only the boolean stored in
            // fileInDbFormat tells them apart.
            return Tabbles_decl.ctInDbFormat.NewCtFile(fi);
        }

        /// <summary>
        /// Shared instance; the mapper has no state, so one object serves every Map call.
        /// </summary>
        internal static readonly FileToCtMapper FileToCtMapperInstance = new FileToCtMapper();
    }

    [Serializable]
    internal sealed class CtNotIgnoredFilter : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
    {
        [DebuggerNonUserCode()]
        internal CtNotIgnoredFilter()
        {
        }

        public override bool Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            // Returning false here drops the entry from the list that BuildContentList returns.
            return Misc.ctMustNotBeIgnored(ct);
        }

        /// <summary>
        /// Shared stateless instance passed to ListModule.Filter.
        /// </summary>
        internal static readonly CtNotIgnoredFilter CtNotIgnoredFilterInstance = new CtNotIgnoredFilter();
    }

    /// <summary>
    /// Reads the direct subdirectories of RootDirectory (GetDirectories without options does not
    /// recurse) and turns them into entries flagged as directories.
    /// </summary>
    [Serializable]
    internal sealed class CollectDirectoriesFromDirectory : FSharpFunc<Unit, FSharpList<Tabbles_decl.fileInDbFormat>>
    {
        public Tabbles_decl.logicalFolderShortcut FolderShortcut;

        public Tabbles_decl.userData CurrentUser;

        public DirectoryInfo RootDirectory;

        [DebuggerNonUserCode()]
        internal CollectDirectoriesFromDirectory(Tabbles_decl.logicalFolderShortcut ff, Tabbles_decl.userData ud, DirectoryInfo di)
        {
            this.FolderShortcut = ff;
            this.CurrentUser = ud;
            this.RootDirectory = di;
        }

        public override FSharpList<Tabbles_decl.fileInDbFormat> Invoke(Unit unitVar0)
        {
            // Filter returns a new array holding the DirectoryInfo values for which
            // Misc.di_is_not_system_or_hidden is true, in the order GetDirectories returned them.
            DirectoryInfo[] a = ArrayModule.Filter<DirectoryInfo>(dbFunctionsWithTransactions.NotSystemOrHiddenDirectoryFilter.NotSystemOrHiddenDirectoryFilterInstance, this.RootDirectory.GetDirectories());
            if (a == null)
            {
                throw new ArgumentNullException("array");
            }
            // The output array has one slot per kept directory, so index c maps a[c] to b[c];
            // keeping no directories gives an empty array and so an empty list.
            Tabbles_decl.fileInDbFormat[] b = new Tabbles_decl.fileInDbFormat[a.Length];
            int c = 0;
            while (c < b.Length)
            {
                Tabbles_decl.fileInDbFormat[] e = b;
                int f = c;
                DirectoryInfo d = a[c];
                // The true last argument marks the entry as a directory. The machine name comes
                // from the folder shortcut and the organization from the user data, so every entry
                // of one listing shares both values.
                e[f] = new Tabbles_decl.fileInDbFormat(d.FullName, FolderShortcut.lfMachineName, CurrentUser.udOrganization, true);
                c++;
            }
            // ToList keeps the array order, so directories appear in the order the filter left
            // them.
            return ArrayModule.ToList<Tabbles_decl.fileInDbFormat>(b);
        }
    }

    /// <summary>
    /// Adapts Misc.di_is_not_system_or_hidden to an F# function so ArrayModule.Filter can call it.
    /// </summary>
    [Serializable]
    internal sealed class NotSystemOrHiddenDirectoryFilter : FSharpFunc<DirectoryInfo, bool>
    {
        [DebuggerNonUserCode()]
        internal NotSystemOrHiddenDirectoryFilter()
        {
        }

        public override bool Invoke(DirectoryInfo fi)
        {
            return Misc.di_is_not_system_or_hidden(fi);
        }

        /// <summary>
        /// Shared stateless instance used by CollectDirectoriesFromDirectory.
        /// </summary>
        internal static readonly NotSystemOrHiddenDirectoryFilter NotSystemOrHiddenDirectoryFilterInstance = new NotSystemOrHiddenDirectoryFilter();
    }

    /// <summary>
    /// File counterpart of CollectDirectoriesFromDirectory, with the same shape and stamping; only
    /// the source listing and the flag differ.
    /// </summary>
    [Serializable]
    internal sealed class CollectFilesFromDirectory : FSharpFunc<Unit, FSharpList<Tabbles_decl.fileInDbFormat>>
    {
        public Tabbles_decl.logicalFolderShortcut FolderShortcut;

        public Tabbles_decl.userData CurrentUser;

        public DirectoryInfo RootDirectory;

        [DebuggerNonUserCode()]
        internal CollectFilesFromDirectory(Tabbles_decl.logicalFolderShortcut ff, Tabbles_decl.userData ud, DirectoryInfo di)
        {
            this.FolderShortcut = ff;
            this.CurrentUser = ud;
            this.RootDirectory = di;
        }

        public override FSharpList<Tabbles_decl.fileInDbFormat> Invoke(Unit unitVar0)
        {
            // GetFiles() returns only the files directly inside RootDirectory; entries failing
            // Misc.fi_is_not_system_or_hidden are removed before conversion.
            FileInfo[] a = ArrayModule.Filter<FileInfo>(dbFunctionsWithTransactions.NotSystemOrHiddenFileFilter.NotSystemOrHiddenFileFilterInstance, RootDirectory.GetFiles());
            if (a == null)
            {
                throw new ArgumentNullException("array");
            }
            // One output slot per kept file; an empty folder yields an empty list, not an error.
            Tabbles_decl.fileInDbFormat[] b = new Tabbles_decl.fileInDbFormat[a.Length];
            int c = 0;
            while (c < b.Length)
            {
                Tabbles_decl.fileInDbFormat[] e = b;
                int f = c;
                FileInfo d = a[c];
                // False marks the entry as a file, the opposite of the true used for directories.
                e[f] = new Tabbles_decl.fileInDbFormat(d.FullName, FolderShortcut.lfMachineName, CurrentUser.udOrganization, false);
                c++;
            }
            // The list keeps the order that GetFiles and the filter produced.
            return ArrayModule.ToList<Tabbles_decl.fileInDbFormat>(b);
        }
    }

    /// <summary>
    /// Adapts Misc.fi_is_not_system_or_hidden to an F# function for ArrayModule.Filter.
    /// </summary>
    [Serializable]
    internal sealed class NotSystemOrHiddenFileFilter : FSharpFunc<FileInfo, bool>
    {
        [DebuggerNonUserCode()]
        internal NotSystemOrHiddenFileFilter()
        {
        }

        public override bool Invoke(FileInfo fi)
        {
            return Misc.fi_is_not_system_or_hidden(fi);
        }

        /// <summary>
        /// Shared stateless instance used by CollectFilesFromDirectory.
        /// </summary>
        internal static readonly NotSystemOrHiddenFileFilter NotSystemOrHiddenFileFilterInstance = new NotSystemOrHiddenFileFilter();
    }

    internal sealed partial class ReturnSnapshotValue : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>, AsyncReturn>
    {
        /// <summary>
        /// Completes the async at once with value, like ReturnValueAsync and ReturnValueWrapper,
        /// without doing any work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>.Success(ctxt, this.value);
        }
    }
}
