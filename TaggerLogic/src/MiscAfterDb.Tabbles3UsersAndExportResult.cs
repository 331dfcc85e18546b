/*
 * Runs the last stages of importing an exported user database as a chain of F# async closures.
 * Each closure holds the UI callbacks, task, user data, progress bar and result it needs and
 * passes them on to the next. The migration result is checked first. An error result or a positive
 * error code shows a message box and removes the task from the window. Success runs the preflight
 * step, binds the async from Tabbles_decl.bg() and carries on with the import. A path-map step
 * stops when it gets no map; otherwise it reruns the preflight and then loops over the exported
 * users.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using user = Db3.user;

public static partial class MiscAfterDb
{
    internal sealed partial class ImportContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs ImportUserStep once per entry of res.users, then GroupUserImportStep. TagBindStep
        /// sequences the two, so the group step starts only after the loop over every user has
        /// completed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit arg)
        {
            // A new dictionary is made on each Invoke, so no user id pairs carry over from an
            // earlier run. The same instance goes to both ImportUserStep and GroupUserImportStep,
            // which is how the two stages share user id data.
            var userIdMap = new Dictionary<int, int>();
            // With an empty res.users the loop completes at once and the group step still runs,
            // with an empty userIdMap.
            var importUsers = ExtraTopLevelOperators.DefaultAsyncBuilder.For<user>(res.users, new ImportUserStep(uid, userIdMap));
            // Delay defers building the group step's work until the bind reaches it, which is
            // after the user loop has finished.
            var importRest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new GroupUserImportStep(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, this.progressBar, res, pathOfDiskId, userIdMap));
            // The loop yields unit, so the continuation ignores its input and hands back
            // importRest.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ReturnTagComputation(importRest);
            return AsyncPrimitives.MakeAsync<Unit>(new TagBindStep(importUsers, continuation));
        }
    }

    /// <summary>
    /// Async body that runs computation and passes its unit result to binder. ApplyPathMapStep uses
    /// it to run the preflight before ImportContext.
    /// </summary>
    internal sealed class AsyncBindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // AsyncPrimitives.Bind runs computation within ctxt and then continues with binder.
            // Any exception or cancellation from computation goes to ctxt, and binder is never
            // called.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder that receives an optional disk-id-to-path dictionary and either ends quietly or
    /// starts the import with it.
    /// </summary>
    internal sealed class ApplyPathMapStep : FSharpFunc<FSharpOption<Dictionary<string, string>>, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        public FromTabbles3.ReturnValueExportDb res;

        internal ApplyPathMapStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, ProgressBar progressBar, FromTabbles3.ReturnValueExportDb res)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
        }

        /// <summary>
        /// The dictionary arrives as an F# option, so a missing map and an empty map take different
        /// paths. Only a missing map skips the import.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<Dictionary<string, string>> pathOfDiskId)
        {
            // F# represents None as null at runtime. A missing map therefore returns an empty
            // async, and neither the preflight nor the import runs.
            if ((object)pathOfDiskId == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            var pathMap = pathOfDiskId.Value;
            // The F# unit argument is passed as null, which is its runtime value.
            var prepare = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
            // The unwrapped map becomes ImportContext's pathOfDiskId, along with the same
            // callbacks, task, user data, progress bar and export result.
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ImportContext(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, this.progressBar, res, pathMap);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep4(prepare, next));
        }
    }

    /// <summary>
    /// Async body that runs a computation yielding the optional path map and passes that option to
    /// binder. The binder type matches ApplyPathMapStep.Invoke.
    /// </summary>
    internal sealed class BindPathMapStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<Dictionary<string, string>>> computation;
        public FSharpFunc<FSharpOption<Dictionary<string, string>>, FSharpAsync<Unit>> binder;

        internal BindPathMapStep(FSharpAsync<FSharpOption<Dictionary<string, string>>> computation, FSharpFunc<FSharpOption<Dictionary<string, string>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The result type is unit, so whatever binder returns becomes the result of the whole
            // step.
            return AsyncPrimitives.Bind<Unit, FSharpOption<Dictionary<string, string>>>(ctxt, computation, binder);
        }
    }

    internal sealed partial class ImportWithAbortCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        public FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo;
        public FromTabbles3.ReturnValueExportDb res;

        /// <summary>
        /// Stores the state that BackgroundThenImportStep creates it with. It differs from
        /// ApplyPathMapStep's state only in that it also keeps abortIfUserAskedTo.
        /// </summary>
        internal ImportWithAbortCheck(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, ProgressBar progressBar, FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo, FromTabbles3.ReturnValueExportDb res)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.abortIfUserAskedTo = abortIfUserAskedTo;
            this.res = res;
        }
    }

    /// <summary>
    /// Async body that runs the background-switch computation and then the binder that continues
    /// the import.
    /// </summary>
    internal sealed class AsyncBindAfterBackgroundStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindAfterBackgroundStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Step reached after a successful migration result. It binds the async from Tabbles_decl.bg()
    /// and then continues with ImportWithAbortCheck.
    /// </summary>
    internal sealed class BackgroundThenImportStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        public FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo;
        public FromTabbles3.ReturnValueExportDb res;

        internal BackgroundThenImportStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, ProgressBar progressBar, FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo, FromTabbles3.ReturnValueExportDb res)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.abortIfUserAskedTo = abortIfUserAskedTo;
            this.res = res;
        }

        public override FSharpAsync<Unit> Invoke(Unit arg)
        {
            // The async from bg() is bound first, so ImportWithAbortCheck starts only after it
            // completes.
            var toBackground = Tabbles_decl.bg();
            // All captured state is passed on unchanged. The exported result becomes
            // ImportWithAbortCheck.res.
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ImportWithAbortCheck(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, this.progressBar, abortIfUserAskedTo, res);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindAfterBackgroundStep(toBackground, next));
        }
    }

    /// <summary>
    /// Async body that runs the preflight computation and then binds BackgroundThenImportStep.
    /// </summary>
    internal sealed class AsyncBindImportStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindImportStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Turns a migration command result into one of four outcomes: an exception message, an import,
    /// a no-user error or a not-super-user error.
    /// </summary>
    internal sealed class MigrationResultHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public string superUserName;
        public ProgressBar progressBar;
        public FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo;
        public MiscAfterDb.migrateCommandTabbles3Result res;

        internal MigrationResultHandler(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, string superUserName, ProgressBar progressBar, FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo, MiscAfterDb.migrateCommandTabbles3Result res)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.superUserName = superUserName;
            this.progressBar = progressBar;
            this.abortIfUserAskedTo = abortIfUserAskedTo;
            this.res = res;
        }

        /// <summary>
        /// Every failure branch removes nextTask from the window before finishing. The success
        /// branch leaves the task in place for the later import steps.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit arg)
        {
            // The type test picks the union case: a non-null ok means Mc3Ok.
            var ok = (object)res as MiscAfterDb.migrateCommandTabbles3Result.Mc3Ok;
            if (ok == null)
            {
                // Any result that is not Mc3Ok is cast to Mc3Err. Its exception message is shown
                // modally first. The task removal is then bound, and the exception goes to
                // ImportSqlErrorLogger only after the removal completes.
                var ex = ((MiscAfterDb.migrateCommandTabbles3Result.Mc3Err)(object)res).item;
                TaggerLibCSharp.MessageBox.Show(ex.Message, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), null, System.Windows.MessageBoxButton.OK, false);
                var removal = removeTaskFromWnd.Invoke(nextTask);
                FSharpFunc<Unit, FSharpAsync<Unit>> logError = new ImportSqlErrorLogger(ex);
                return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStepThree(removal, logError));
            }

            var exported = ok.item;
            // A null error code, or one that is zero or negative, counts as success. For example,
            // error 0 gives failed = false and the import runs, while error 1 or 2 gives failed =
            // true.
            bool failed = exported.error.HasValue && exported.error.Value > 0;
            if (!failed)
            {
                // The preflight step runs before the background switch, so its work happens before
                // Tabbles_decl.bg() is bound.
                var prepare = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
                FSharpFunc<Unit, FSharpAsync<Unit>> next = new BackgroundThenImportStep(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, this.progressBar, abortIfUserAskedTo, exported);
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindImportStep(prepare, next));
            }

            // Code 1 shows the inTabbles3NoUserFound text with {U} replaced by superUserName. For
            // example, with superUserName "admin", each {U} in that text reads "admin".
            if (exported.error.Value == 1)
            {
                TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.inTabbles3NoUserFound).Replace("{U}", superUserName), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), null, System.Windows.MessageBoxButton.OK, false);
                var removal = removeTaskFromWnd.Invoke(nextTask);
                FSharpFunc<Unit, FSharpAsync<Unit>> done = UnitAsyncWrapperTwo.UnitAsyncInstanceTwo;
                return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStepFour(removal, done));
            }

            // Any other positive code, such as 2 or 7, falls through to the inTabbles3NotSuperUser
            // text with the same {U} substitution.
            TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.inTabbles3NotSuperUser).Replace("{U}", superUserName), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), null, System.Windows.MessageBoxButton.OK, false);
            var removeTask = removeTaskFromWnd.Invoke(nextTask);
            FSharpFunc<Unit, FSharpAsync<Unit>> finish = UnitAsyncWrapperThree.UnitAsyncInstanceThree;
            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStepFive(removeTask, finish));
        }
    }

    /// <summary>
    /// Async body that runs one unit computation and then its binder. Its shape is the same as the
    /// other unit bind steps in this class.
    /// </summary>
    internal sealed class AsyncBindResultStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindResultStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class DbImportContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public string superUserPwd;
        public string superUserName;
        public ProgressBar progressBar;
        public string connectionString;
        public FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo;

        /// <summary>
        /// Stores the constructor arguments. Among the classes here, only this one holds
        /// superUserPwd and connectionString, and none of the later steps shown receive them.
        /// </summary>
        internal DbImportContinuation(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, string superUserPwd, string superUserName, ProgressBar progressBar, string connectionString, FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.superUserPwd = superUserPwd;
            this.superUserName = superUserName;
            this.progressBar = progressBar;
            this.connectionString = connectionString;
            this.abortIfUserAskedTo = abortIfUserAskedTo;
        }
    }
}
