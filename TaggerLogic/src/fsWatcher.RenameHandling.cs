/*
 * Handles a file-system rename event as a chain of F# async steps. Each step is a closure class
 * whose Invoke builds the next stage. RenameNullPathCheck starts the chain. RenameLogAndDispatch
 * skips paths excluded from explorer integration and may log the event. DirectoryExistsCheck asks
 * whether the new path is a directory. RenameFileOrDirCheck builds the old and new database
 * records and hands them to RenamedFileHandler inside critSec. FolderIgnoreCheck and
 * CriticalRenameStep then apply rename rules under critSec, unless the old parent folder is
 * ignored by auto-tagging rules. The AsyncBind and AsyncSequence classes pair a computation with
 * its continuation through AsyncPrimitives.Bind, so each stage starts only after the previous one
 * completes.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using static Tabbles_decl;
using Microsoft.FSharp.Quotations;

public static partial class fsWatcher
{
    internal sealed partial class AsyncBindCriticalRename : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncBindCriticalRename(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation and, once it completes, passes its unit result to binder, using the
        /// values stored by the constructor.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Final decision step. It receives whether the old parent folder is ignored by auto-tagging
    /// rules and, if it is not, applies the rename rules for the item inside critSec.
    /// </summary>
    [Serializable]
    internal sealed class CriticalRenameStep : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public string fullPath;

        /// <summary>
        /// Time of the rename, passed unchanged from the entry step so the rule applier sees the
        /// same value.
        /// </summary>
        public DateTime dateRename;

        public fileInDbFormat fsNew;

        public fileInDbFormat fsOld;

        [DebuggerNonUserCode]
        internal CriticalRenameStep(string fullPath, DateTime dateRename, fileInDbFormat fsNew, fileInDbFormat fsOld)
        {
            this.fullPath = fullPath;
            this.dateRename = dateRename;
            this.fsNew = fsNew;
            this.fsOld = fsOld;
        }

        public override FSharpAsync<Unit> Invoke(bool ign)
        {
            // A true ign means the folder is excluded, so nothing further is done; the
            // RenamedFileHandler step has already run by this point.
            if (ign)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // RenamedFileRuleApplier gets both records and the rename time, so rules can see the
            // old and new locations together; critSec wraps it as one critical section.
            FSharpAsync<Unit> computation = critSec(new RenamedFileRuleApplier(fullPath, dateRename, fsNew, fsOld));
            // The continuation after the rule applier is the shared
            // CompletedAsyncFactory.Instance, which ends the chain.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = CompletedAsyncFactory.Instance;
            // MakeAsync turns the bind closure into an FSharpAsync, so the step can be returned as
            // the result of the enclosing Bind.
            return AsyncPrimitives.MakeAsync(new AsyncBindCriticalRename(computation, binder));
        }
    }

    /// <summary>
    /// Binds a bool-producing computation, the folder ignore test, to the continuation that decides
    /// what to do with its result.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindIgnoreResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindIgnoreResult(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation run after RenamedFileHandler. It carries everything the rule step needs,
    /// including the parent directory of the old path.
    /// </summary>
    [Serializable]
    internal sealed class FolderIgnoreCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public string fullPath;

        public DateTime dateRename;

        public fileInDbFormat fsNew;

        public fileInDbFormat fsOld;

        /// <summary>
        /// None when GetDirectoryNameSafe gave no parent for the old path; F# represents None as
        /// null, which Invoke tests.
        /// </summary>
        public FSharpOption<string> parentDirectory;

        [DebuggerNonUserCode]
        internal FolderIgnoreCheck(userData uid, string fullPath, DateTime dateRename, fileInDbFormat fsNew, fileInDbFormat fsOld, FSharpOption<string> parentDirectory)
        {
            this.uid = uid;
            this.fullPath = fullPath;
            this.dateRename = dateRename;
            this.fsNew = fsNew;
            this.fsOld = fsOld;
            this.parentDirectory = parentDirectory;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg6)
        {
            // With no parent folder there is nothing to test against the ignore rules, so the rule
            // step is skipped, just as for an ignored folder.
            if (parentDirectory == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            var directoryPath = parentDirectory.Value;

            // The ignore test uses the old path's parent. For example, renaming C:\docs\a.txt to
            // C:\docs\b.txt tests "C:\docs" for this user.
            FSharpAsync<bool> computation = folderMustBeIgnoredByAutoTaggingRules(directoryPath, uid);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = new CriticalRenameStep(fullPath, dateRename, fsNew, fsOld);
            return AsyncPrimitives.MakeAsync(new AsyncBindIgnoreResult(computation, binder));
        }
    }

    /// <summary>
    /// Sequences the RenamedFileHandler step with FolderIgnoreCheck, so the ignore test starts only
    /// after that step completes.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnitChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnitChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Receives whether the new path is a directory and builds the two database records the rest of
    /// the chain uses.
    /// </summary>
    [Serializable]
    internal sealed class RenameFileOrDirCheck : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public userData uid;

        public string oldFullPath;

        public string fullPath;

        public DateTime dateRename;

        [DebuggerNonUserCode]
        internal RenameFileOrDirCheck(userData uid, string oldFullPath, string fullPath, DateTime dateRename)
        {
            this.uid = uid;
            this.oldFullPath = oldFullPath;
            this.fullPath = fullPath;
            this.dateRename = dateRename;
        }

        public override FSharpAsync<Unit> Invoke(bool isDir)
        {
            bool _isDir = isDir;

            // The new record uses this machine's name and the user's organization. fsOld copies
            // both from fs, so the two records always share machine and organization and differ in
            // path.
            var fs = new fileInDbFormat(this.fullPath, System.Environment.MachineName, this.uid.udOrganization, _isDir);
            // The same isDir, taken from the new path, is used for the old record.
            var fsOld = new fileInDbFormat(oldFullPath, fs.fiMachineName, fs.fiOrganization, _isDir);
            // Computed from the old path before any handler runs, because the later ignore check
            // needs the folder the item was renamed from.
            FSharpOption<string> parentDirectory = GetDirectoryNameSafe(oldFullPath);

            // RenamedFileHandler receives the new path and both records and runs inside critSec;
            // FolderIgnoreCheck starts only after it completes.
            FSharpAsync<Unit> computation = critSec<Unit>(new RenamedFileHandler(this.fullPath, fs, fsOld));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new FolderIgnoreCheck(this.uid, this.fullPath, this.dateRename, fs, fsOld, parentDirectory);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitChain(computation, binder));
        }
    }

    /// <summary>
    /// Binds DriveLogger.directoryExists to RenameFileOrDirCheck, so the records are built only
    /// once the existence result is known.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindDirectoryExists : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindDirectoryExists(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class DirectoryExistsCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public string oldFullPath;

        public string fullPath;

        public DateTime dateRename;

        [DebuggerNonUserCode]
        internal DirectoryExistsCheck(userData uid, string oldFullPath, string fullPath, DateTime dateRename)
        {
            this.uid = uid;
            this.oldFullPath = oldFullPath;
            this.fullPath = fullPath;
            this.dateRename = dateRename;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Tests the new path, not the old one; the resulting bool becomes isDir in
            // RenameFileOrDirCheck.
            FSharpAsync<bool> computation = DriveLogger.directoryExists(fullPath);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = new RenameFileOrDirCheck(uid, oldFullPath, fullPath, dateRename);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindDirectoryExists(computation, binder));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns the stored computation. It lets a
    /// delayed step follow Zero.
    /// </summary>
    [Serializable]
    internal sealed class AsyncReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Returns the same stored computation on every call instead of rebuilding it.
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs computation1, an empty Zero here, and then the computation returned by part2.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceUnitPart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceUnitPart(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Filters and optionally logs the rename, then continues with the directory check.
    /// </summary>
    [Serializable]
    internal sealed class RenameLogAndDispatch : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public string oldFullPath;

        public string fullPath;

        public DateTime dateRename;

        [DebuggerNonUserCode]
        internal RenameLogAndDispatch(userData uid, string oldFullPath, string fullPath, DateTime dateRename)
        {
            this.uid = uid;
            this.oldFullPath = oldFullPath;
            this.fullPath = fullPath;
            this.dateRename = dateRename;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Paths excluded from explorer integration end the chain here, so no logging,
            // directory check or database work happens for them.
            if (Misc.pathMustBeIgnoredByExplorerIntegration(fullPath))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Logging depends on a global configuration flag, which is read each time this step
            // runs.
            if (configFile.gLogFileSystemWatcherEvents)
            {
                myLog.logPrint("fswatcher: renamed: " + oldFullPath + " -> " + fullPath, null, false);
            }
            // Zero followed by a delayed step gives a sequential async block. Delay makes
            // DirectoryExistsCheck build its computation only when this point is reached at run
            // time.
            FSharpAsync<Unit> item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation1 = item;
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DirectoryExistsCheck(uid, oldFullPath, fullPath, dateRename));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new AsyncReturnComputation(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceUnitPart(computation1, part2));
        }
    }

    /// <summary>
    /// Same role as AsyncReturnComputation, for the outer sequence built by RenameNullPathCheck.
    /// </summary>
    [Serializable]
    internal sealed class AsyncReturnSecond : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncReturnSecond(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Binds the empty leading step to the delayed RenameLogAndDispatch.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceUnitBranch : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceUnitBranch(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Entry step of the rename chain. It holds the user, both paths and the rename time, which
    /// every later step copies forward.
    /// </summary>
    [Serializable]
    internal sealed class RenameNullPathCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public string oldFullPath;

        public string fullPath;

        public DateTime dateRename;

        [DebuggerNonUserCode]
        internal RenameNullPathCheck(userData uid, string oldFullPath, string fullPath, DateTime dateRename)
        {
            this.uid = uid;
            this.oldFullPath = oldFullPath;
            this.fullPath = fullPath;
            this.dateRename = dateRename;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // string.Equals with null is true only when fullPath itself is null.
            if (string.Equals(fullPath, null))
            {
                fail2<Unit>("fullPath is null");
            }
            FSharpAsync<Unit> item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation1 = item;            
            // Delay postpones building RenameLogAndDispatch, so its ignore test and logging happen
            // when the async runs, not when this chain is created.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RenameLogAndDispatch(uid, oldFullPath, fullPath, dateRename));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new AsyncReturnSecond(computation2);
            return AsyncPrimitives.MakeAsync(new AsyncSequenceUnitBranch(computation1, part2));
        }
    }

    /// <summary>
    /// Continuation that returns its stored computation unchanged; it has the same shape as
    /// AsyncReturnComputation and AsyncReturnSecond.
    /// </summary>
    [Serializable]
    internal sealed class AsyncReturnTail : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncReturnTail(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Another empty-step-then-continuation binder, with the same Bind call as
    /// AsyncSequenceUnitPart.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceUnitTail : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceUnitTail(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Predicate over an extension e that returns Misc.extensionOfPathIs for the captured fullPath,
    /// so it can be applied across a list of extensions.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionOfPathFilter : FSharpFunc<string, bool>
    {
        public string fullPath;

        [DebuggerNonUserCode]
        internal ExtensionOfPathFilter(string fullPath)
        {
            this.fullPath = fullPath;
        }

        public override bool Invoke(string e)
        {
            return Misc.extensionOfPathIs(this.fullPath, e);
        }
    }

    /// <summary>
    /// Performs the same test as ExtensionOfPathFilter, with its own captured path.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionOfPathPredicate : FSharpFunc<string, bool>
    {
        public string fullPath;

        [DebuggerNonUserCode]
        internal ExtensionOfPathPredicate(string fullPath)
        {
            this.fullPath = fullPath;
        }

        public override bool Invoke(string e)
        {
            return Misc.extensionOfPathIs(this.fullPath, e);
        }
    }

    [Serializable]
    internal sealed partial class OfficeFileQueuer : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Path and database record captured for a unit-to-unit action; both are set together by
        /// the constructor.
        /// </summary>
        public string fullPath;

        public fileInDbFormat FileRecord;

        [DebuggerNonUserCode]
        internal OfficeFileQueuer(string fullPath, fileInDbFormat fileRecord)
        {
            this.fullPath = fullPath;
            this.FileRecord = fileRecord;
        }
    }
}
