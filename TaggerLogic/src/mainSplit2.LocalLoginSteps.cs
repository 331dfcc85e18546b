/*
 * Builds the local-database login as a chain of F# async steps, each a small FSharpFunc object
 * that holds the values the next step needs. LocalConnectionStep forms a Data Source connection
 * string and runs the data-folder preparation through tryFinallyDisp. It then hands off to
 * LogLocalInitStep, which logs a message and passes on to TryLocalLoginStep. That step runs the
 * silent login in TmLocal mode and feeds its result to LoginResultHandler2, which picks a
 * follow-up for each outcome and, on success, writes the login result into the shared lUid
 * reference. Each bind-step class pairs an async with a continuation through AsyncPrimitives.Bind,
 * so a later step starts only after the earlier one completes.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using static dbFunctionsWithTransactions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Misc0;

public static partial class mainSplit2
{
    internal sealed partial class CloseWindowStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// In the shown code this is the binder after Tabbles_decl.disp() on a successful login. It
        /// closes the login window synchronously when invoked, then returns an empty async, so the
        /// chain ends right after the close.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg28)
        {
            wndLog.Close();
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation, then passes its Unit result to binder through AsyncPrimitives.Bind.
    /// MakeAsync wraps an instance as an FSharpAsync, so nothing runs until that async is started.
    /// On success it pairs disp with CloseWindowStep.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>((AsyncActivation<Unit>)ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// A continuation that always yields an empty async. It holds no fields, so the one shared
    /// Instance is reused rather than allocating one per call.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyAsyncStep2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return DefaultAsyncBuilder.Zero();
        }

        internal static readonly EmptyAsyncStep2 Instance = new EmptyAsyncStep2();
    }

    /// <summary>
    /// Ignores its Unit argument and returns the async it was built with. This turns a ready-made
    /// async into a binder, so that async can be sequenced after another one.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnAsyncStep(FSharpAsync<Unit> computation)
        {
            this.computation2 = computation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion, then continues with part2. LoginResultHandler2 uses it to
    /// run the chosen branch first and the trailing empty step second.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequenceAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>((AsyncActivation<Unit>)ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Chooses what follows a local login attempt, by the case of resultTryLoginCommon. The
    /// captured fields are the same values passed down the chain from LocalConnectionStep.
    /// </summary>
    [Serializable]
    internal sealed class LoginResultHandler2 : FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>>
    {
        /// <summary>
        /// A mutable cell shared with the caller. Only the AuthOk branch writes to it; every other
        /// branch leaves its contents as they were.
        /// </summary>
        public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

        public wndLogin wndLog;

        public string nameEmail;

        /// <summary>
        /// Not used by this handler itself; it is forwarded unchanged to the SQL-failure
        /// continuation.
        /// </summary>
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand;

        /// <summary>
        /// The string LocalConnectionStep built from gServerAddressTabblesLocal. Only the
        /// SqlException branch reads it.
        /// </summary>
        public string connStringLocalForCreateDb;

        [DebuggerNonUserCode]
        internal LoginResultHandler2(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand, string connStringLocalForCreateDb)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.doCommand = doCommand;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
        }

        public override FSharpAsync<Unit> Invoke(resultTryLoginCommon res)
        {
            FSharpAsync<Unit> handled;
            // On a SQL failure, the exception is wrapped in Some and passed to
            // contLoginFailedProbablyDbDoesNotExist. The other arguments are the window, this
            // connection string, an empty string, doCommand, and nameEmail twice. The resulting
            // async is then bound to RetryStep.Instance.
            if (res is resultTryLoginCommon.RtlSqlException)
            {
                SqlException ex = ((resultTryLoginCommon.RtlSqlException)res).item;
                handled = AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindAfterFolderPrepare(contLoginFailedProbablyDbDoesNotExist<string, Exception>(FSharpOption<Exception>.Some(ex), this.wndLog, this.connStringLocalForCreateDb, "", this.doCommand, this.nameEmail, this.nameEmail, this.lUid), RetryStep.Instance));
            }
            else if (res is resultTryLoginCommon.RtlAuthFinished)
            {
                authResult auth = ((resultTryLoginCommon.RtlAuthFinished)res).item;
                if (auth is authResult.AuthOk)
                {
                    showWndLoginResult item = ((authResult.AuthOk)auth).item;
                    // The result is stored before disp is awaited and the window closed, so lUid
                    // already holds it when CloseWindowStep runs.
                    this.lUid.contents = FSharpOption<showWndLoginResult>.Some(item);
                    handled = AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindAsyncStep3(Tabbles_decl.disp(), new CloseWindowStep(wndLog)));
                }
                else if (auth is authResult.ArUserNotFound)
                {
                    // The email carried in the result, not nameEmail, is what the error step
                    // receives.
                    string x = ((authResult.ArUserNotFound)auth)._userEmail;
                    handled = AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindAfterUserNotFound(Tabbles_decl.disp(), new ShowUserNotFoundError(wndLog, x)));
                }
                else if (auth.IsArErrorOverflowExceptionLocalDb)
                {
                    // The local database's overflow error, which an incompatible product causes,
                    // also waits for Dispatch, then hands the window to AwaitDispatchStep.
                    handled = AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindAfterConflictError(Tabbles_decl.disp(), new AwaitDispatchStep(wndLog)));
                }
                else
                {
                    // Any other authResult case calls fail2 with a fixed code and yields an empty
                    // async, so the handler's async still completes normally.
                    Tabbles_decl.fail2<Unit>("d9fv8uf8ji");
                    handled = DefaultAsyncBuilder.Zero();
                }
            }
            else if (res.IsRtlNetError)
            {
                // Network errors report fail2 with their own code and do nothing further.
                Tabbles_decl.fail2<Unit>("nhlkjrkhj3hj4g");
                handled = DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Any resultTryLoginCommon case not matched above ends the same way, with a
                // separate code.
                Tabbles_decl.fail2<Unit>("dfghfrui5oljhj4g");
                handled = DefaultAsyncBuilder.Zero();
            }

            // Every branch converges here: the chosen async runs first, then a delayed empty step.
            // The handler's own async therefore finishes only after the branch's work has
            // finished.
            FSharpAsync<Unit> next = DefaultAsyncBuilder.Delay((FSharpFunc<Unit, FSharpAsync<Unit>>)EmptyAsyncStep2.Instance);
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new SequenceAsyncStep(handled, new ReturnAsyncStep(next)));
        }
    }

    /// <summary>
    /// The same bind shape as the Unit steps, but the first stage yields a resultTryLoginCommon.
    /// That value is passed to LoginResultHandler2 as its argument.
    /// </summary>
    [Serializable]
    internal sealed class LoginAttemptBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<resultTryLoginCommon> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal LoginAttemptBindStep(FSharpAsync<resultTryLoginCommon> computation, FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, resultTryLoginCommon>((AsyncActivation<Unit>)ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Third step of the chain: the actual login attempt against the local database.
    /// </summary>
    [Serializable]
    internal sealed class TryLocalLoginStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

        public wndLogin wndLog;

        public string nameEmail;

        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand;

        public string connStringLocalForCreateDb;

        [DebuggerNonUserCode]
        internal TryLocalLoginStep(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand, string connStringLocalForCreateDb)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.doCommand = doCommand;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg22)
        {
            // The connection-string function is called again here rather than reusing the log
            // step's value, so it is evaluated once for the message and once for the login.
            // nameEmail fills both the second and third arguments.
            FSharpAsync<resultTryLoginCommon> computation = tryLoginCommonLanAndCloudAfterLoginBtnClicked_silent2(connStringLocalForUpgradeDbLoginAndCreateSuperUser(), this.nameEmail, this.nameEmail, Tabbles_decl.tabblesMode.TmLocal);
            // The handler receives the same captured values unchanged, including the connection
            // string built in LocalConnectionStep.
            FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>> binder = new LoginResultHandler2(lUid, wndLog, nameEmail, doCommand, connStringLocalForCreateDb);

            // Nothing is executed yet: this only builds the async that runs the login and then the
            // handler, once it is started.
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new LoginAttemptBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Links the logging async to the login step, so the login starts only after the message has
    /// been logged.
    /// </summary>
    [Serializable]
    internal sealed class DelayedBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal DelayedBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>((AsyncActivation<Unit>)ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second step of the chain: it logs that LocalDb is ready, then continues with the login
    /// attempt.
    /// </summary>
    [Serializable]
    internal sealed class LogLocalInitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

        public wndLogin wndLog;

        public string nameEmail;

        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand;

        public string connStringLocalForCreateDb;

        [DebuggerNonUserCode]
        internal LogLocalInitStep(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand, string connStringLocalForCreateDb)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.doCommand = doCommand;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg21)
        {
            // Example: if connStringLocalForUpgradeDbLoginAndCreateSuperUser() returns "S", the
            // logged text ends with "connection string = S". The window is passed so logLocal can
            // use it.
            FSharpAsync<Unit> computation = logLocal("LocalDb initialized. Trying to login... connection string = " + connStringLocalForUpgradeDbLoginAndCreateSuperUser(), this.wndLog);
            // Every captured value is forwarded, even though this step reads only wndLog itself.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new TryLocalLoginStep(lUid, wndLog, nameEmail, doCommand, connStringLocalForCreateDb);

            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new DelayedBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Runs the tryFinallyDisp-wrapped folder preparation, then continues with LogLocalInitStep.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal TryFinallyBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>((AsyncActivation<Unit>)ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// First step of the chain: it forms the create-database connection string and prepares the
    /// local data folder before any login work.
    /// </summary>
    [Serializable]
    internal sealed class LocalConnectionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

        public wndLogin wndLog;

        public string nameEmail;

        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand;

        [DebuggerNonUserCode]
        internal LocalConnectionStep(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.doCommand = doCommand;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg19)
        {
            // Example: with gServerAddressTabblesLocal = "srv", the result is "Data Source=srv ;
            // Persist Security Info=True; ". This becomes connStringLocalForCreateDb downstream,
            // separate from the string the login itself uses.
            string gServerAddressTabblesLocal2 = string.Concat("Data Source=", gServerAddressTabblesLocal, " ; Persist Security Info=True; ");
            // The folder preparation is delayed, so it runs only when this async is started, and
            // it is wrapped by tryFinallyDisp. Logging and login follow only after it completes.
            FSharpAsync<Unit> computation = tryFinallyDisp(DefaultAsyncBuilder.Delay((FSharpFunc<Unit, FSharpAsync<Unit>>)PrepareLocalDataFolder.PrepareFolderInstance));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LogLocalInitStep(lUid, wndLog, nameEmail, doCommand, gServerAddressTabblesLocal2);

            // Only builds the async; invoking this step does no I/O until the returned async is
            // run.
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new TryFinallyBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Has the same Unit-to-Unit bind shape as the other step classes: it runs computation to
    /// completion, then passes control to binder.
    /// </summary>
    [Serializable]
    internal sealed class ComposedBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ComposedBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>((AsyncActivation<Unit>)ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class LoginContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// These fields match the four values LocalConnectionStep takes. The connection string is
        /// not among them, because LocalConnectionStep builds it itself.
        /// </summary>
        public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

        public wndLogin wndLog;

        public string nameEmail;

        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand;

        [DebuggerNonUserCode]
        internal LoginContinuation(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<Exception>>>> doCommand)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.doCommand = doCommand;
        }
    }
}
