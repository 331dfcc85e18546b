/*
 * Builds a chain of asynchronous steps that runs after a failed login. It logs the SQL error, a
 * separator line and the path where the local .mdf database will be created. It then runs
 * Tabbles_decl.bg() and logs that a leftover login is about to be deleted. Last, it runs the
 * superuser setup and hands off to LogSeparatorAsync. Each step is an FSharpFunc from unit to
 * async, and its Invoke returns an async built by a Bind wrapper: run one computation, then call
 * the next step. All steps carry the same six captured values forward, so the login window,
 * connection string, credentials and shared lUid cell reach the end of the chain unchanged.
 */
using System;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2 {

    internal sealed partial class BindTryFinallyStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        /// <summary>
        /// Runs computation first; when it completes, its unit result goes to binder, which yields
        /// the async for the rest of the chain.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Last step built in this file: superuser setup wrapped by Misc0.tryFinallyDisp, then
    /// LogSeparatorAsync.
    /// </summary>
    internal sealed class LoginCleanupStep<TException> : FSharpFunc<Unit, FSharpAsync<Unit>> where TException : Exception {
        /// <summary>
        /// The login window passed to every logLocal call in the chain.
        /// </summary>
        public wndLogin wndLog;
        public string connStringLocalForCreateDb;
        /// <summary>
        /// Only forwarded by the steps in this file; its result type nests two options around
        /// TException.
        /// </summary>
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand;
        public string nameEmail;
        public string pwd;
        /// <summary>
        /// A single ref cell shared by reference across the chain, so a value any later step stores
        /// in it is seen by every holder of the same cell.
        /// </summary>
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        internal LoginCleanupStep(wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid) {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg) {
            // Delay holds off building the RunSuperuserSetup async until the wrapped computation
            // starts, so creating this step does not touch the database.
            FSharpAsync<Unit> setupStep = Misc0.tryFinallyDisp<Unit>(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RunSuperuserSetup(wndLog, connStringLocalForCreateDb)));
            // Built now but not invoked; Bind calls it only after setupStep completes.
            FSharpFunc<Unit, FSharpAsync<Unit>> nextStep = new LogSeparatorAsync<TException>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
            // MakeAsync only wraps the bind; nothing runs until the caller starts or binds the
            // returned async.
            return AsyncPrimitives.MakeAsync<Unit>(new BindTryFinallyStep(setupStep, nextStep));
        }
    }

    /// <summary>
    /// Bind wrapper that follows the delete-login log message with LoginCleanupStep.
    /// </summary>
    internal sealed class BindLogDeleteStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindLogDeleteStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Control reaches binder only after computation completes.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Logs the delete-login notice, then continues with LoginCleanupStep.
    /// </summary>
    internal sealed class DeleteLoginStep<TException> : FSharpFunc<Unit, FSharpAsync<Unit>> where TException : Exception {
        public wndLogin wndLog;
        public string connStringLocalForCreateDb;
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand;
        public string nameEmail;
        public string pwd;
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        internal DeleteLoginStep(wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid) {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg) {
            // The database name is spliced between escaped quotes, so the log shows it quoted.
            FSharpAsync<Unit> logStep = logLocal("Before creating db, deleting Login  \"" + gDbNameTabblesLocal + "\", which probably does not exist but in some cases could exist.", wndLog);
            // The same six captured values pass to the next step unchanged.
            FSharpFunc<Unit, FSharpAsync<Unit>> nextStep = new LoginCleanupStep<TException>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindLogDeleteStep(logStep, nextStep));
        }
    }

    /// <summary>
    /// Bind wrapper that runs the Tabbles_decl.bg() async before DeleteLoginStep.
    /// </summary>
    internal sealed class BindBackgroundStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindBackgroundStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs the Tabbles_decl.bg() async, then continues with DeleteLoginStep.
    /// </summary>
    internal sealed class BackgroundWaitStep<TException> : FSharpFunc<Unit, FSharpAsync<Unit>> where TException : Exception {
        public wndLogin wndLog;
        public string connStringLocalForCreateDb;
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand;
        public string nameEmail;
        public string pwd;
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        internal BackgroundWaitStep(wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid) {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg) {
            // A fresh async is obtained on each Invoke. This step adds no log line of its own.
            FSharpAsync<Unit> backgroundStep = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> nextStep = new DeleteLoginStep<TException>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindBackgroundStep(backgroundStep, nextStep));
        }
    }

    /// <summary>
    /// Bind wrapper that follows the create-database log message with BackgroundWaitStep.
    /// </summary>
    internal sealed class BindCreateLogStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindCreateLogStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Logs where the .mdf file will be created and which connection string is used, then continues
    /// with BackgroundWaitStep.
    /// </summary>
    internal sealed class CreateDbLogStep<TException> : FSharpFunc<Unit, FSharpAsync<Unit>> where TException : Exception {
        public wndLogin wndLog;
        public string connStringLocalForCreateDb;
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand;
        public string nameEmail;
        public string pwd;
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        internal CreateDbLogStep(wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid) {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg) {
            // The file path is Path.Combine of the configured folder and the database name plus
            // ".mdf". For folder C:\db and name x, the log reads C:\db\x.mdf.
            FSharpAsync<Unit> logStep = logLocal("Assuming db does not exist. Creating db in  "
                                            + Path.Combine(Misc.gFolderContainingMdfTabblesLocal, gDbNameTabblesLocal + ".mdf")
                                            + " . (You can change this by editing config.xml). Connection string :  "
                                            + connStringLocalForCreateDb, wndLog);
            // Control reaches BackgroundWaitStep only after the log write above completes.
            FSharpFunc<Unit, FSharpAsync<Unit>> nextStep = new BackgroundWaitStep<TException>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCreateLogStep(logStep, nextStep));
        }
    }

    /// <summary>
    /// Bind wrapper that follows the separator line with CreateDbLogStep.
    /// </summary>
    internal sealed class BindSeparatorStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindSeparatorStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Writes a dashed separator to the log, then continues with CreateDbLogStep.
    /// </summary>
    internal sealed class SeparatorLogStep<TException> : FSharpFunc<Unit, FSharpAsync<Unit>> where TException : Exception {
        public wndLogin wndLog;
        public string connStringLocalForCreateDb;
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand;
        public string nameEmail;
        public string pwd;
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        internal SeparatorLogStep(wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid) {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg) {
            // The separator goes between the login error and the database-creation messages that
            // follow.
            FSharpAsync<Unit> logStep = logLocal("-------------------------------- ", wndLog);
            FSharpFunc<Unit, FSharpAsync<Unit>> nextStep = new CreateDbLogStep<TException>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindSeparatorStep(logStep, nextStep));
        }
    }

    /// <summary>
    /// Bind wrapper that follows the login-error log message with SeparatorLogStep.
    /// </summary>
    internal sealed class BindErrorLogStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindErrorLogStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// First step of this chain. It reports why the login failed, then moves on to database
    /// creation via SeparatorLogStep.
    /// </summary>
    internal sealed class LoginErrorStep<TException> : FSharpFunc<Unit, FSharpAsync<Unit>> where TException : Exception {
        /// <summary>
        /// F# represents None as null, so a null here means no exception was captured.
        /// </summary>
        public FSharpOption<Exception> maybeExc;
        public wndLogin wndLog;
        public string connStringLocalForCreateDb;
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand;
        public string nameEmail;
        public string pwd;
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        internal LoginErrorStep(FSharpOption<Exception> maybeExc, wndLogin wndLog, string connStringLocalForCreateDb, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid) {
            this.maybeExc = maybeExc;
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg) {
            string exceptionText;
            // When no exception was captured (None), the fixed text "OverflowException" is logged
            // in place of exception details.
            if (maybeExc == null) {
                exceptionText = "OverflowException";
            }
            else {
                // When an exception is present, its text comes from
                // Tabbles_decl.stringOfException.
                exceptionText = Tabbles_decl.stringOfException(maybeExc.Value);
            }
            // The failure is logged before any creation step starts, so the log keeps the error
            // ahead of the setup messages.
            FSharpAsync<Unit> logStep = logLocal("Cannot login. Sql Exception = " + exceptionText, wndLog);
            FSharpFunc<Unit, FSharpAsync<Unit>> nextStep = new SeparatorLogStep<TException>(wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindErrorLogStep(logStep, nextStep));
        }
    }

    /// <summary>
    /// Bind wrapper with the same run-then-continue shape as the others, holding a computation and
    /// the binder that follows it.
    /// </summary>
    internal sealed class BindLoginFailStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindLoginFailStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class ContLoginFailedDelayed<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception {
        /// <summary>
        /// The captured exception option, null when None, carried with the other values that every
        /// step in this chain forwards.
        /// </summary>
        public FSharpOption<Exception> maybeExc;
        public wndLogin wndLog;
        public string connStringLocalForCreateDb;
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;
        public string nameEmail;
        public string pwd;
        /// <summary>
        /// The same shared ref cell the other steps carry, so writes made through it are visible to
        /// all of them.
        /// </summary>
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    }
}
