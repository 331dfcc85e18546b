/*
 * Closures that build asynchronous workflows for files moved or deleted in the file system. For
 * moves, each source is paired with a path of the same name inside the target directory. The pairs
 * are queued for a later database update, their sources are listed for removal from auto-tagging
 * history, and then the categorization worker is woken through gAwakeThreadCategorizationTasks.
 * For deletions, the files are appended to the global pending-deletion and auto-tagging-removal
 * lists. When the user has a shared data folder, each file's clone XML and, for directories, its
 * clone folder are deleted in turn, with failures logged. The async steps are chained with Bind,
 * Delay and TryWith, so each runs only after the one before it finishes.
 */
using System;
using System.Diagnostics;
using System.IO;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using static Tabbles_decl;

public static partial class Misc
{
    internal sealed partial class MoveFilesOperation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Builds, without running it, a delayed computation that yields the list of (source,
        /// destination) pairs from filesSrc, dir_dest and moveOneFile. It wraps that computation
        /// with MoveFilesActivation together with the shared MoveFilesContinuation instance.
        /// Nothing runs until the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> moveList =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(
                    new MoveFilesComputation(filesSrc, dir_dest, moveOneFile));
            FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> continuation =
                MoveFilesContinuation.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new MoveFilesActivation(moveList, continuation));
        }
    }

    /// <summary>
    /// Turns one source entry into a (source, destination) pair whose destination keeps the
    /// source's file name but sits inside dir_dest.
    /// </summary>
    [Serializable]
    internal sealed class DestinationPairMapper : FSharpFunc<fileInDbFormat, FSharpOption<Tuple<fileInDbFormat, fileInDbFormat>>>
    {
        [DebuggerNonUserCode]
        internal DestinationPairMapper(fileInDbFormat dir_dest)
        {
            this.dir_dest = dir_dest;
        }

        public override FSharpOption<Tuple<fileInDbFormat, fileInDbFormat>> Invoke(fileInDbFormat fileSrc)
        {
            // Machine name and organization come from the destination directory, but the directory
            // flag comes from the source. For example, source "C:\a\b.txt" and destination "D:\x"
            // give "D:\x\b.txt" with the source's fiIsDir.
            fileInDbFormat a = new fileInDbFormat(
                Path.Combine(dir_dest.fiPath, Path.GetFileName(fileSrc.fiPath)), dir_dest.fiMachineName,
                dir_dest.fiOrganization, fileSrc.fiIsDir);
            // Always returns Some, so this step never drops a source.
            return FSharpOption<Tuple<fileInDbFormat, fileInDbFormat>>.Some(
                new Tuple<fileInDbFormat, fileInDbFormat>(fileSrc, a));
        }

        public fileInDbFormat dir_dest;
    }

    /// <summary>
    /// Records a batch of moved pairs in global state: once in the pending-move queue and once per
    /// source in the auto-tagging removal list.
    /// </summary>
    [Serializable]
    internal sealed class QueueMovedFilesForDbUpdate : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal QueueMovedFilesForDbUpdate(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> movedPairs)
        {
            this.movedPairs = movedPairs;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // The whole list goes into the queue as a single item, not one item per pair.
            gToplevelFilesOrDirsThatWereMovedInFileSystemButNotYetInDb.Enqueue(movedPairs);
            FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> a = movedPairs;
            // TailOrNull is null only on the empty list, so the loop visits each element and stops
            // after the last one; the body advances with a = a2.
            for (FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> a2 = a.TailOrNull;
                 a2 != null;
                 a2 = a.TailOrNull)
            {
                Tuple<fileInDbFormat, fileInDbFormat> a3 = a.HeadOrDefault;
                fileInDbFormat item = a3.Item1;
                // Cons prepends, so sources land at the front in reverse order; [(s1,d1),(s2,d2)]
                // turns an existing list L into s2::s1::L.
                gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent =
                    FSharpList<fileInDbFormat>.Cons(item,
                        gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent);
                a = a2;
            }

            // null is how Unit's value is returned here.
            return null;
        }

        public FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> movedPairs;
    }

    /// <summary>
    /// Holds no state, so a single shared Instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class SignalCategorizationWorker : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SignalCategorizationWorker()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // Wakes whatever waits on the event, then completes with no result.
            gAwakeThreadCategorizationTasks.Set();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly SignalCategorizationWorker Instance = new SignalCategorizationWorker();
    }

    /// <summary>
    /// Runs computation in the given activation context and feeds its unit result to binder, so
    /// binder's async starts only after computation completes.
    /// </summary>
    [Serializable]
    internal sealed class ContinueWithBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ContinueWithBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }

        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Computes destination pairs for filesSrc under dir_dest and, if there are any, records them
    /// as moves and wakes the categorization worker. No file is touched on disk here.
    /// </summary>
    [Serializable]
    internal sealed class SyncFilesToDestination : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SyncFilesToDestination(FSharpList<fileInDbFormat> filesSrc, fileInDbFormat dir_dest)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<FSharpOption<Tuple<fileInDbFormat, fileInDbFormat>>> a3 =
                ListModule.Map<fileInDbFormat, FSharpOption<Tuple<fileInDbFormat, fileInDbFormat>>>(
                    new DestinationPairMapper(dir_dest), filesSrc);
            // selsom turns the list of optional pairs into a plain list of pairs.
            FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> a4 =
                Tabbles_decl.selsom<Tuple<fileInDbFormat, fileInDbFormat>>(a3);
            // A non-null tail means at least one pair. An empty list skips both the queueing and
            // the wake-up.
            if (a4.TailOrNull != null)
            {
                // The queueing runs through critSec, and the signal is bound after it, so the
                // worker is woken only once the pairs are recorded.
                FSharpAsync<Unit> queueMoves = Tabbles_decl.critSec<Unit>(new QueueMovedFilesForDbUpdate(a4));
                FSharpFunc<Unit, FSharpAsync<Unit>> signal = SignalCategorizationWorker.Instance;
                return AsyncPrimitives.MakeAsync<Unit>(new ContinueWithBinder(queueMoves, signal));
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public FSharpList<fileInDbFormat> filesSrc;

        public fileInDbFormat dir_dest;
    }

    /// <summary>
    /// Appends a batch of deleted files to both the pending-deletion list and the auto-tagging
    /// removal list.
    /// </summary>
    [Serializable]
    internal sealed class RecordDeletedFiles : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal RecordDeletedFiles(FSharpList<fileInDbFormat> filesDeletedInFileSystem)
        {
            this.filesDeletedInFileSystem = filesDeletedInFileSystem;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // op_Append puts the new files after the existing entries, so order is kept here,
            // unlike the prepending loop in QueueMovedFilesForDbUpdate.
            gFilesThatWereDeletedInFileSystemAndNotYetDeletedFromDb =
                Operators.op_Append(gFilesThatWereDeletedInFileSystemAndNotYetDeletedFromDb,
                    filesDeletedInFileSystem);
            gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent = Operators.op_Append(
                gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent, filesDeletedInFileSystem);
            // null is how Unit's value is returned here.
            return null;
        }

        public FSharpList<fileInDbFormat> filesDeletedInFileSystem;
    }

    /// <summary>
    /// Deletes one clone XML file when the delayed computation runs.
    /// </summary>
    [Serializable]
    internal sealed class DeleteXmlFile : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DeleteXmlFile(string xmlPath)
        {
            this.xmlPath = xmlPath;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // File.Delete does not throw for a missing file but does for errors such as denied
            // access; those reach XmlDeleteErrorHandler through the TryWith wrapper.
            File.Delete(xmlPath);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public string xmlPath;
    }

    /// <summary>
    /// Returns Some for every exception, so TryWith treats all failures as handled and runs the
    /// logging async in place of the failed delete.
    /// </summary>
    [Serializable]
    internal sealed class XmlDeleteErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal XmlDeleteErrorHandler(string xmlPath)
        {
            this.xmlPath = xmlPath;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(logXmlDeleteError(xmlPath, x));
        }

        public string xmlPath;
    }

    /// <summary>
    /// Runs the XML delete inside TryWith with a handler tied to the same path, so the logged error
    /// names the file that failed.
    /// </summary>
    [Serializable]
    internal sealed class DeleteXmlWithErrorHandling : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal DeleteXmlWithErrorHandling(string xmlPath, FSharpAsync<Unit> computation)
        {
            this.xmlPath = xmlPath;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith(ctxt, computation, new XmlDeleteErrorHandler(xmlPath));
        }

        public string xmlPath;

        public FSharpAsync<Unit> computation;
    }

    /// <summary>
    /// Deletes a clone folder and its contents when the delayed computation runs.
    /// </summary>
    [Serializable]
    internal sealed class DeleteCloneFolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DeleteCloneFolder(string cloneFolder)
        {
            this.cloneFolder = cloneFolder;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            deleteDirAndContents(cloneFolder);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public string cloneFolder;
    }

    /// <summary>
    /// Returns Some for every exception, so a failed folder delete is handled by logging and never
    /// propagates.
    /// </summary>
    [Serializable]
    internal sealed class CloneFolderErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal CloneFolderErrorHandler(string cloneFolder)
        {
            this.cloneFolder = cloneFolder;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(logCloneFolderDeleteError(cloneFolder, x));
        }

        public string cloneFolder;
    }

    /// <summary>
    /// Runs the folder delete inside TryWith with a handler that knows the same folder path.
    /// </summary>
    [Serializable]
    internal sealed class DeleteCloneFolderWithErrorHandling : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal DeleteCloneFolderWithErrorHandling(string cloneFolder, FSharpAsync<Unit> computation)
        {
            this.cloneFolder = cloneFolder;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith(ctxt, computation, new CloneFolderErrorHandler(cloneFolder));
        }

        public string cloneFolder;

        public FSharpAsync<Unit> computation;
    }

    /// <summary>
    /// Second step for one deleted entry: only a directory also has a clone folder to remove.
    /// </summary>
    [Serializable]
    internal sealed class DeleteDirCloneIfDirectory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DeleteDirCloneIfDirectory(string sharedFolder, fileInDbFormat fi)
        {
            this.sharedFolder = sharedFolder;
            this.fi = fi;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Plain files produce an empty async here, since they have only the XML removed in the
            // first step.
            if (fi.fiIsDir)
            {
                string cloneFolder = pathOfCloneFolderForXml(fi.fiPath, sharedFolder);
                FSharpAsync<Unit> computation =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DeleteCloneFolder(cloneFolder));
                // A failed folder delete goes to logCloneFolderDeleteError with the folder path and the exception
                // instead of failing the whole loop.
                return AsyncPrimitives.MakeAsync<Unit>(new DeleteCloneFolderWithErrorHandling(cloneFolder, computation));
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public string sharedFolder;

        public fileInDbFormat fi;
    }

    /// <summary>
    /// Ignores its unit argument and returns the async it was built with, letting an already-built
    /// computation serve as a Bind continuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }

        public FSharpAsync<Unit> computation2;
    }

    /// <summary>
    /// Runs computation1 and then the async that part2 returns, in the same activation context.
    /// </summary>
    [Serializable]
    internal sealed class SequenceComputations : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SequenceComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }

        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }

    /// <summary>
    /// Builds the per-file async: delete the clone XML, then, for directories, the clone folder.
    /// Each step has its own error handler.
    /// </summary>
    [Serializable]
    internal sealed class ProcessFileForClone : FSharpFunc<fileInDbFormat, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ProcessFileForClone(string sharedFolder)
        {
            this.sharedFolder = sharedFolder;
        }

        public override FSharpAsync<Unit> Invoke(fileInDbFormat fi)
        {
            string fiPath = fi.fiPath;
            // The XML sits beside the clone folder: if the clone folder path is S\c, the XML is
            // S\c.xml.
            string xmlPath = pathOfCloneFolderForXml(fiPath, sharedFolder) + ".xml";
            FSharpAsync<Unit> computation;
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new DeleteXmlFile(xmlPath));
            // TryWith's handler always returns Some, so a failed XML delete is passed to logXmlDeleteError with
            // the path and the exception, and the sequence still moves on to the clone folder.
            computation = AsyncPrimitives.MakeAsync<Unit>(new DeleteXmlWithErrorHandling(xmlPath, computation1));
            // The variable is reused for the second step. Delay means the directory check and
            // folder path are evaluated only when this step runs, after the XML delete.
            computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new DeleteDirCloneIfDirectory(sharedFolder, fi));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputation(computation1);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceComputations(computation, part2));
        }

        public string sharedFolder;
    }

    /// <summary>
    /// Wakes the categorization worker and then, if a shared data folder is set, removes each
    /// deleted file's clone data from it.
    /// </summary>
    [Serializable]
    internal sealed class DeleteFilesFromSharedFolders : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DeleteFilesFromSharedFolders(FSharpList<fileInDbFormat> filesDeletedInFileSystem)
        {
            this.filesDeletedInFileSystem = filesDeletedInFileSystem;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // The signal is sent before the shared-folder check, so the worker is woken even when
            // there is nothing to delete there.
            gAwakeThreadCategorizationTasks.Set();
            userData uid = getUid();
            FSharpOption<string> a = uid.udSharedDataFolder;
            // An F# None option is null, so no shared folder means an empty async.
            if (a == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpOption<string> a2 = a;
            string sharedFolder = a2.Value;
            // For runs the per-file workflow for each file in list order, starting the next only
            // when the previous one completes.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<fileInDbFormat>(filesDeletedInFileSystem,
                new ProcessFileForClone(sharedFolder));
        }

        public FSharpList<fileInDbFormat> filesDeletedInFileSystem;
    }

    /// <summary>
    /// Runs computation and then passes its unit result to binder within the same activation
    /// context, in the same way as ContinueWithBinder.
    /// </summary>
    [Serializable]
    internal sealed class BindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }

        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}
