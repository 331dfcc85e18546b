/*
 * Builds the F# async steps that start a database import and report user errors, as function
 * objects composed with AsyncPrimitives. DbImportStarter binds the async from Tabbles_decl.disp()
 * and, once it completes, runs DbImportWorkflow. DbImportWorkflow checks that the user is a
 * superuser. If not, it shows an error and removes the task from the window. If so, it shows the
 * progress window and a start popup, then binds Tabbles_decl.bg() before passing all its captured
 * values to DbImportContinuation. The notice classes show error message boxes for user-creation
 * results, AsyncTryWithImport sends any exception from a computation to
 * removeTaskAndShowException, and the small remaining classes lift unit, a bool or the global
 * cancel flag into values for async chains.
 */
using System;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using Unit = Microsoft.FSharp.Core.Unit;

public static partial class MiscAfterDb
{
    /// <summary>
    /// Async body that runs computation and then applies binder to its unit result, continuing in
    /// the same activation context. Under F# async semantics the binder is applied only after
    /// computation completes successfully. DbImportWorkflow uses it so the import continuation
    /// waits for Tabbles_decl.bg().
    /// </summary>
    internal sealed class AsyncBindFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// The import step itself, applied as the binder after Tabbles_decl.disp() in DbImportStarter.
    /// Invoke reads only uid, nextTask and removeTaskFromWnd; it passes every field on unchanged to
    /// DbImportContinuation.
    /// </summary>
    internal sealed class DbImportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public string superUserPwd;
        public string superUserName;
        public System.Windows.Controls.ProgressBar progressBar;
        public string connectionString;

        internal DbImportWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd,
            Tabbles_decl.userData uid, string superUserPwd, string superUserName,
            System.Windows.Controls.ProgressBar progressBar, string connectionString)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.superUserPwd = superUserPwd;
            this.superUserName = superUserName;
            this.progressBar = progressBar;
            this.connectionString = connectionString;
        }

        /// <summary>
        /// The message box, progress window and popup calls run as soon as Invoke is called, that
        /// is, when the binder is applied. They do not wait until the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // A non-superuser gets an error box and the task is removed from the window; the
            // import chain is never built in this branch.
            if (!uid.udIsSuperuser)
            {
                TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.youAreNotSupervisor2),
                    Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), (Window)null, MessageBoxButton.OK, false);

                FSharpAsync<Unit> removeTask = removeTaskFromWnd.Invoke(nextTask);
                // The removal async is bound to a no-op continuation, so this branch completes
                // with unit once removal finishes.
                FSharpFunc<Unit, FSharpAsync<Unit>> afterRemove = MiscAfterDb.NoOpAsyncFactory.UnitAsyncInstance;
                return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindSeventh(removeTask, afterRemove));
            }

            // The progress window and the start popup are shown synchronously, before the bg()
            // async is even started.
            Misc.wndCatProgress.posizionaEMostra();

            popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort),
                Tabbles_decl.sd(TaggerLibCSharp.Resource1.startedImportingDb2),
                Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);

            // The continuation receives every captured value plus importRunner, and it runs only
            // after toBackground completes.
            FSharpFunc<Unit, FSharpAsync<Unit>> importRunner = MiscAfterDb.DbImportPrelude.ImportRunnerInstance;
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new MiscAfterDb.DbImportContinuation(
                rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid,
                superUserPwd, superUserName, progressBar, connectionString, importRunner);

            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindFirst(toBackground, continuation));
        }
    }

    /// <summary>
    /// Same bind shape as AsyncBindFirst. DbImportStarter uses it so DbImportWorkflow is applied
    /// only after the disp() async completes.
    /// </summary>
    internal sealed class AsyncBindSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry point of the import chain. Invoke only builds the bind, so the superuser check and all
    /// notices in DbImportWorkflow run only once disp() has finished.
    /// </summary>
    internal sealed class DbImportStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public string superUserPwd;
        public string superUserName;
        public System.Windows.Controls.ProgressBar progressBar;
        public string connectionString;

        internal DbImportStarter(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd,
            Tabbles_decl.userData uid, string superUserPwd, string superUserName,
            System.Windows.Controls.ProgressBar progressBar, string connectionString)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.superUserPwd = superUserPwd;
            this.superUserName = superUserName;
            this.progressBar = progressBar;
            this.connectionString = connectionString;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // d completes first, and then d2 is applied to its unit result. Swapping them would
            // run the workflow's message box and popup before disp().
            FSharpAsync<Unit> d = Tabbles_decl.disp();

            FSharpFunc<Unit, FSharpAsync<Unit>> d2 = new MiscAfterDb.DbImportWorkflow(
                rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid,
                superUserPwd, superUserName, progressBar, connectionString);

            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindSecond(d, d2));
        }
    }

    /// <summary>
    /// Stateless continuation that returns an async finishing immediately with unit and doing
    /// nothing else. The shared Instance avoids allocating one per use.
    /// </summary>
    internal sealed class EmptyAsyncUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsyncUnit()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly MiscAfterDb.EmptyAsyncUnit Instance = new MiscAfterDb.EmptyAsyncUnit();
    }

    /// <summary>
    /// Bind body of the same shape as AsyncBindFirst: it runs a unit computation, then a unit
    /// binder.
    /// </summary>
    internal sealed class AsyncBindThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindThird(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Shows the other-organization error for a single email, then completes with unit.
    /// </summary>
    internal sealed class UserExistsInOtherOrgNotice : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string email;

        internal UserExistsInOtherOrgNotice(string email)
        {
            this.email = email;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Every "{E}" in the localized text is replaced with email. If the text has no "{E}",
            // it is shown unchanged, and a null email removes the placeholder.
            string t = Tabbles_decl.sd(TaggerLibCSharp.Resource1.userExistsInOtherOrg).Replace("{E}", email);

            // The box has a null owner window and only an OK button. It is shown while Invoke
            // runs, before the returned Zero async is started.
            TaggerLibCSharp.MessageBox.Show(t, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error),
                (Window)null, MessageBoxButton.OK, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind body of the same shape as AsyncBindFirst.
    /// </summary>
    internal sealed class AsyncBindFourth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindFourth(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Turns a batch user-data result into an error message box. Only the ecUserExistsInOtherOrg
    /// tag maps to user-facing resource text.
    /// </summary>
    internal sealed class UserCreationErrorNotice : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string userEmail;
        public dbFunctionsWithTransactions.resultSetUserDataInBatch err;

        internal UserCreationErrorNotice(string userEmail, dbFunctionsWithTransactions.resultSetUserDataInBatch err)
        {
            this.userEmail = userEmail;
            this.err = err;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            string t;

            // ecUserExistsInOtherOrg builds its message the same way UserExistsInOtherOrgNotice
            // does. Every other tag, including any not listed here, goes through
            // Tabbles_decl.fail2 with an internal message instead of a resource string.
            switch (err.Tag)
            {
                case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.ecSuperuserNotFound:
                    t = Tabbles_decl.fail2<string>("impossible: you are not superuser in tabbles 4- svfljgkjk4s");
                    break;
                case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.ecUserExistsInOtherOrg:
                    t = Tabbles_decl.sd(TaggerLibCSharp.Resource1.userExistsInOtherOrg).
                        Replace("{E}", userEmail);
                    break;
                case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.ecUserExistsInSelectedOrg:
                    t = Tabbles_decl.fail2<string>("impossible vfljghk4");
                    break;
                case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.ecUserDoesntExistInOtherOrg:
                case dbFunctionsWithTransactions.resultSetUserDataInBatch.Tags.ecUserDoesntExistInSelectedOrg:
                    t = Tabbles_decl.fail2<string>("impossible dkjvfkf");
                    break;
                default:
                    t = Tabbles_decl.fail2<string>("impossible fdjkfdj");
                    break;
            }

            // Whatever t holds is shown under the localized error title with a null owner window
            // and an OK button.
            TaggerLibCSharp.MessageBox.Show(t, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error),
                (Window)null, MessageBoxButton.OK, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind body of the same shape as AsyncBindFirst.
    /// </summary>
    internal sealed class AsyncBindFifth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindFifth(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Exception handler for AsyncTryWithImport. It returns Some for every exception, so no
    /// exception is passed on; each one is answered with the async from removeTaskAndShowException
    /// for this task.
    /// </summary>
    internal sealed class ImportErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        internal ImportErrorHandler(Tabbles_decl.task nextTask,
            FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(MiscAfterDb.removeTaskAndShowException(nextTask,
                removeTaskFromWnd, x));
        }
    }

    /// <summary>
    /// Runs computation under TryWith with an ImportErrorHandler built from the same task and
    /// remover. A failing computation therefore continues with removeTaskAndShowException for
    /// nextTask instead of propagating the exception.
    /// </summary>
    internal sealed class AsyncTryWithImport : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public FSharpAsync<Unit> computation;

        internal AsyncTryWithImport(Tabbles_decl.task nextTask,
            FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, FSharpAsync<Unit> computation)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // A new handler is created on each Invoke, capturing nextTask and removeTaskFromWnd as
            // they are at that moment.
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation,
                new MiscAfterDb.ImportErrorHandler(nextTask, removeTaskFromWnd));
        }
    }

    /// <summary>
    /// Async body that succeeds immediately. The F# unit value is represented as null, so
    /// Success(ctxt, null) completes with ().
    /// </summary>
    internal sealed class AsyncReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncReturnUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly MiscAfterDb.AsyncReturnUnit Instance = new MiscAfterDb.AsyncReturnUnit();
    }

    /// <summary>
    /// Lifts unit into an async that completes at once through AsyncReturnUnit, using one shared,
    /// stateless Instance.
    /// </summary>
    internal sealed class AsyncUnitStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncUnitStarter()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(MiscAfterDb.AsyncReturnUnit.Instance);
        }

        internal static readonly MiscAfterDb.AsyncUnitStarter Instance = new MiscAfterDb.AsyncUnitStarter();
    }

    /// <summary>
    /// Bind body of the same shape as AsyncBindFirst.
    /// </summary>
    internal sealed class AsyncBindSixth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindSixth(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Reads the global Misc.gCancelCurrentTask on every call. Callers therefore see the flag's
    /// current value, not one captured when this object was built.
    /// </summary>
    internal sealed class CancelCurrentTaskFlag : FSharpFunc<Unit, bool>
    {
        internal CancelCurrentTaskFlag()
        {
        }

        public override bool Invoke(Unit unitArg)
        {
            return Misc.gCancelCurrentTask;
        }

        internal static readonly MiscAfterDb.CancelCurrentTaskFlag Instance = new MiscAfterDb.CancelCurrentTaskFlag();
    }

    /// <summary>
    /// Async body that completes with the bool captured at construction. For example, new
    /// AsyncReturnBool(true) succeeds with true without waiting.
    /// </summary>
    internal sealed class AsyncReturnBool : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool Result;

        internal AsyncReturnBool(bool c)
        {
            this.Result = c;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, Result);
        }
    }

    /// <summary>
    /// Wraps a bool in an async that returns it immediately. The single stateless Instance serves
    /// every call.
    /// </summary>
    internal sealed class BoolToAsync3 : FSharpFunc<bool, FSharpAsync<bool>>
    {
        internal BoolToAsync3()
        {
        }

        public override FSharpAsync<bool> Invoke(bool c)
        {
            return AsyncPrimitives.MakeAsync<bool>(new MiscAfterDb.AsyncReturnBool(c));
        }

        internal static readonly MiscAfterDb.BoolToAsync3 Instance = new MiscAfterDb.BoolToAsync3();
    }
}
