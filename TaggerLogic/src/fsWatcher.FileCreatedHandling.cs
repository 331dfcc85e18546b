/*
 * Handles a file-creation event by returning a chain of F# async steps, and the chain does nothing
 * until it is started. FileCreatedHandler drops paths that explorer integration ignores and logs
 * the event if logging is on. It then defers to DirectoryCheckAsync, which resolves the parent
 * folder and asks whether the path is a directory. CreateFileRecordAsync turns that answer into a
 * file record and runs OfficeFileQueuer, which queues document scans and updates the file panel,
 * followed by the folder-ignore check. RulesSignaler runs only for folders that auto-tagging rules
 * do not ignore. The Bind and Return classes wrap AsyncPrimitives.Bind so that each step starts
 * only after the previous one completes.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class fsWatcher
{
    internal sealed partial class OfficeFileQueuer : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Runs as the critSec step built in CreateFileRecordAsync, using the fullPath and
        /// FileRecord passed to its constructor. The OpenXML list is tested first, so a path
        /// accepted there never reaches the OLE test. A path matching neither list is not queued
        /// for scanning but still reaches the panel update below.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            // Built head-first with Cons, so Exists tries ".docx", then ".xlsx", then ".pptx", and
            // stops at the first element the predicate accepts.
            var openXmlExtensions = FSharpList<string>.Cons(".docx", FSharpList<string>.Cons(".xlsx", FSharpList<string>.Cons(".pptx", FSharpList<string>.Empty)));
            var oleExtensions = FSharpList<string>.Cons(".doc", FSharpList<string>.Cons(".xls", FSharpList<string>.Cons(".ppt", FSharpList<string>.Empty)));

            if (SeqModule.Exists<string>(new ExtensionOfPathFilter(fullPath), openXmlExtensions))
            {
                // All three OpenXML extensions share the DtDocx kind. If the predicate accepts
                // ".xlsx" for "budget.xlsx", the task is still tagged DtDocx.
                Misc.gPdfFilesToScanForTagsFullPaths.Add(new Misc.taskScanMetadataInDocument(Misc.docType.DtDocx, fullPath));
            }
            else if (SeqModule.Exists<string>(new ExtensionOfPathPredicate(fullPath), oleExtensions))
            {
                Misc.gPdfFilesToScanForTagsFullPaths.Add(new Misc.taskScanMetadataInDocument(Misc.docType.DtDocOle, fullPath));
            }

            // Prepends to an immutable F# list and reassigns the shared global, so the newest
            // record is always at the head.
            Misc.gFilesToUpdateInFpanelsBecauseCreatedByUserOrProgram = FSharpList<Tabbles_decl.fileInDbFormat>.Cons(FileRecord, Misc.gFilesToUpdateInFpanelsBecauseCreatedByUserOrProgram);
            // Woken only after the list is reassigned, so the panel thread finds the new record
            // once it runs.
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            // The compiled F# Unit value is null.
            return null;
        }
    }

    [Serializable]
    internal sealed class RulesSignaler : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Creation time of the file, copied into the rules tuple.
        /// </summary>
        public DateTime dateCreated;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal RulesSignaler(DateTime dateCreated, Tabbles_decl.fileInDbFormat fileRecord)
        {
            this.dateCreated = dateCreated;
            this.FileRecord = fileRecord;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // The entry (record, false, creation time) is prepended before the null checks. It
            // therefore stays in the list even when the wake-up below is skipped.
            Misc.gFilesToApplyRulesTo = FSharpList<Tuple<Tabbles_decl.fileInDbFormat, bool, DateTime>>.Cons(
                new Tuple<Tabbles_decl.fileInDbFormat, bool, DateTime>(FileRecord, false, dateCreated),
                Misc.gFilesToApplyRulesTo);

            if (Misc.gAwakeThreadCategorizationTasks == null)
            {
                myLog.logPrint("beccato 2 : gAwakeThreadCategorizationTasks  = null ", null, false);
                return null;
            }

            // The field is cast through object. A value of any other type throws
            // InvalidCastException here.
            AutoResetEvent auto = (AutoResetEvent)(object)Misc.gAwakeThreadCategorizationTasks;
            if (auto == null)
            {
                myLog.logPrint("beccato 2 : auto = null ", null, false);
                return null;
            }

            // AutoResetEvent releases one waiting thread and then resets. If no thread is waiting,
            // the event stays signalled until one waits.
            auto.Set();
            return null;
        }
    }

    [Serializable]
    internal sealed class CompletedAsyncInvoker : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stateless, so one shared instance serves every chain.
        /// </summary>
        internal static readonly CompletedAsyncInvoker Instance = new CompletedAsyncInvoker();

        internal CompletedAsyncInvoker()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes at once with the Unit value, without scheduling any further work.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class CompletedAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly CompletedAsyncFactory2 Instance = new CompletedAsyncFactory2();

        internal CompletedAsyncFactory2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Used as the binder after RulesSignaler, so the rules branch ends in an
            // already-finished unit async.
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncInvoker.Instance);
        }
    }

    [Serializable]
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs computation first, then calls binder with its result and continues with
            // the async that binder returns.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class FolderIgnoreContinuation : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public DateTime dateCreated;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal FolderIgnoreContinuation(DateTime dateCreated, Tabbles_decl.fileInDbFormat fileRecord)
        {
            this.dateCreated = dateCreated;
            this.FileRecord = fileRecord;
        }

        public override FSharpAsync<Unit> Invoke(bool mustBeIgn)
        {
            // An ignored folder ends the chain here. The Office scan queue and panel update have
            // already run earlier in the chain, so only rule application is skipped.
            if (mustBeIgn)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The rules entry is queued through critSec, in the same way as OfficeFileQueuer.
            FSharpAsync<Unit> signalRules = Tabbles_decl.critSec<Unit>(new RulesSignaler(dateCreated, FileRecord));
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep(signalRules, CompletedAsyncFactory2.Instance));
        }
    }

    [Serializable]
    internal sealed class BindFolderIgnoreCheck : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BindFolderIgnoreCheck(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Same pattern as BindDirectoryCheck: the bool result of the check picks the next
            // step.
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CheckFolderIgnoredAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public DateTime dateCreated;
        /// <summary>
        /// Parent folder from DirectoryCheckAsync. The ignore check uses this folder, not the file
        /// path.
        /// </summary>
        public string dir;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal CheckFolderIgnoredAsync(Tabbles_decl.userData uid, DateTime dateCreated, string dir, Tabbles_decl.fileInDbFormat fileRecord)
        {
            this.uid = uid;
            this.dateCreated = dateCreated;
            this.dir = dir;
            this.FileRecord = fileRecord;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Built when this step runs, which is after OfficeFileQueuer has finished.
            FSharpAsync<bool> ignoreCheck = folderMustBeIgnoredByAutoTaggingRules(dir, uid);
            var continuation = new FolderIgnoreContinuation(dateCreated, FileRecord);
            return AsyncPrimitives.MakeAsync<Unit>(new BindFolderIgnoreCheck(ignoreCheck, continuation));
        }
    }

    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Sequences the queueing step before the folder-ignore step.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CreateFileRecordAsync : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public string fullPath;
        public DateTime dateCreated;
        public string dir;

        internal CreateFileRecordAsync(Tabbles_decl.userData uid, string fullPath, DateTime dateCreated, string dir)
        {
            this.uid = uid;
            this.fullPath = fullPath;
            this.dateCreated = dateCreated;
            this.dir = dir;
        }

        /// <summary>
        /// diresi is the directoryExists result for fullPath itself. It is stored in the record
        /// along with the machine name and the user's organization.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool diresi)
        {
            var fileRecord = new Tabbles_decl.fileInDbFormat(fullPath, Environment.MachineName, uid.udOrganization, diresi);
            FSharpAsync<Unit> queueFile = Tabbles_decl.critSec<Unit>(new OfficeFileQueuer(fullPath, fileRecord));
            var next = new CheckFolderIgnoredAsync(uid, dateCreated, dir, fileRecord);
            // The queue update must complete before CheckFolderIgnoredAsync is even constructed.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep(queueFile, next));
        }
    }

    [Serializable]
    internal sealed class BindDirectoryCheck : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BindDirectoryCheck(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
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
    internal sealed class DirectoryCheckAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public string fullPath;
        public DateTime dateCreated;

        internal DirectoryCheckAsync(Tabbles_decl.userData uid, string fullPath, DateTime dateCreated)
        {
            this.uid = uid;
            this.fullPath = fullPath;
            this.dateCreated = dateCreated;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A None result (null option) ends the chain before any record is built or any queue
            // is touched.
            FSharpOption<string> dirOption = Tabbles_decl.GetDirectoryNameSafe(fullPath);
            if (dirOption == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            string dir = dirOption.Value;
            // Tests fullPath, not dir, so the result says whether the created item is itself a
            // directory.
            FSharpAsync<bool> isDirectory = DriveLogger.directoryExists(fullPath);
            var continuation = new CreateFileRecordAsync(uid, fullPath, dateCreated, dir);
            return AsyncPrimitives.MakeAsync<Unit>(new BindDirectoryCheck(isDirectory, continuation));
        }
    }

    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Ignores its unit input and returns the async it was given. This lets a prebuilt
            // computation serve as a Bind continuation.
            return computation2;
        }
    }

    [Serializable]
    internal sealed class SequenceAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation1 to completion, then the computation that part2 yields.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class FileCreatedHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public string fullPath;
        public DateTime dateCreated;

        internal FileCreatedHandler(Tabbles_decl.userData uid, string fullPath, DateTime dateCreated)
        {
            this.uid = uid;
            this.fullPath = fullPath;
            this.dateCreated = dateCreated;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Ignored paths stop here, before any logging or async work.
            if (Misc.pathMustBeIgnoredByExplorerIntegration(fullPath))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            if (configFile.gLogFileSystemWatcherEvents)
            {
                myLog.logPrint("fswatcher: created:" + fullPath, null, false);
            }

            // An empty first step. The sequence completes it and then continues with rest.
            FSharpAsync<Unit> logStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay postpones building the DirectoryCheckAsync chain until the async runs.
            // GetDirectoryNameSafe and directoryExists are therefore called at run time, not when
            // this handler is invoked.
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DirectoryCheckAsync(uid, fullPath, dateCreated));
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsyncStep(logStep, new ReturnComputation(rest)));
        }
    }

    [Serializable]
    internal sealed class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnSecondComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Same shape as ReturnComputation: it hands back its stored async whatever unit it
            // receives.
            return computation2;
        }
    }

    [Serializable]
    internal sealed class BindSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindSequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Same sequencing as SequenceAsyncStep: computation1 first, then the async that part2
            // returns.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class WatcherEventHandler : FSharpFunc<MiscBeforeDb.fileSystemWatcherEvent, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data supplied at construction, whose udOrganization ends up in each file record
        /// built by the creation chain.
        /// </summary>
        public Tabbles_decl.userData uid;

        internal WatcherEventHandler(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }
    }
}
