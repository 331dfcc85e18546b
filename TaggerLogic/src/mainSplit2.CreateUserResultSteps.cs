/*
 * Builds the asynchronous chain that creates a local superuser, logs in silently with the same
 * credentials and closes the login window, or logs the failure and re-enables the window. Each
 * stage is an F# function object: the AsyncBind classes pair a computation with a handler through
 * AsyncPrimitives.Bind, and AsyncPrimitives.MakeAsync wraps them as FSharpAsync values, so each
 * handler returns the next stage instead of running it. CreateUserErrorHandler picks a branch from
 * a nested option, CreateUserResultHandler reacts to user creation, and LoginResultHandler reacts
 * to the login attempt. The handlers share the window and a LoginSlot ref cell, which is set to
 * the login result only on AuthOk.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using LoginSlot = Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>;

public static partial class mainSplit2
{
    internal sealed partial class AsyncBindLogStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Holds the log write to run first and the continuation that receives its unit result;
        /// CreateUserResultHandler uses it so the setup error is shown only after the log entry
        /// completes.
        /// </summary>
        internal AsyncBindLogStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind starts computation under ctxt and, once it produces a value, calls
        /// binder with it and continues with the async that binder returns, in the same activation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class ShowMelrariaAndEnable : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;

        internal ShowMelrariaAndEnable(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        /// <summary>
        /// Runs when the preceding log step completes: shows the notice, re-enables the login
        /// window so the user can interact again, and returns an async that completes at once with
        /// unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _)
        {
            Misc0.showMelraria(wndLog);
            wndLog.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// This binds a log computation to ShowMelrariaAndEnable, so the notice appears only after the
    /// log entry has been written.
    /// </summary>
    internal sealed class AsyncBindWithBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The log write that has to finish before binder runs.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindWithBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Stateless completion step shared through one static instance; Success with null ends the
    /// current async with unit, since F# represents unit as null.
    /// </summary>
    internal sealed class AsyncSuccessUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncSuccessUnit UnitSuccess = new AsyncSuccessUnit();

        internal AsyncSuccessUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed class CloseWindowAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;

        internal CloseWindowAsync2(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        /// <summary>
        /// Closes the login window once the preceding Tabbles_decl.disp() computation has
        /// completed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _)
        {
            wndLog.Close();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Its computation is Tabbles_decl.disp() and its binder is CloseWindowAsync2, so the window
    /// closes only after that call finishes.
    /// </summary>
    internal sealed class AsyncBindCloseStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindCloseStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Same behaviour as AsyncSuccessUnit; each unexpected login branch returns its own cached
    /// instance.
    /// </summary>
    internal sealed class AsyncSuccessUnitTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncSuccessUnitTwo UnitSuccessTwo = new AsyncSuccessUnitTwo();

        internal AsyncSuccessUnitTwo()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed class AsyncSuccessUnitThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncSuccessUnitThree UnitSuccessThree = new AsyncSuccessUnitThree();

        internal AsyncSuccessUnitThree()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed class AsyncSuccessUnitFour : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncSuccessUnitFour UnitSuccessFour = new AsyncSuccessUnitFour();

        internal AsyncSuccessUnitFour()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed class AsyncSuccessUnitFive : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncSuccessUnitFive UnitSuccessFive = new AsyncSuccessUnitFive();

        internal AsyncSuccessUnitFive()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Interprets the silent login made right after the superuser was created; because the
    /// credentials were just used to create the user, only AuthOk leads to success, and every other
    /// tag is routed to an error path.
    /// </summary>
    internal sealed class LoginResultHandler : FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;
        /// <summary>
        /// Ref cell shared with the caller; this handler writes it only in the AuthOk branch.
        /// </summary>
        public LoginSlot lUid;

        internal LoginResultHandler(wndLogin wndLog, LoginSlot lUid)
        {
            this.wndLog = wndLog;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(resultTryLoginCommon res)
        {
            // These three tags return before the cast below. Each calls fail2 and then returns an
            // already completed async, so the chain still yields unit if fail2 returns normally.
            switch (res.Tag)
            {
                case resultTryLoginCommon.Tags.RtlUsernameNotFound:
                    Tabbles_decl.fail2<Unit>("impossible - username was created automatically ");
                    return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessUnitFive.UnitSuccessFive);

                case resultTryLoginCommon.Tags.RtlWrongPassword:
                    Tabbles_decl.fail2<Unit>("impossible - password was created automatically ");
                    return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessUnitFour.UnitSuccessFour);

                case resultTryLoginCommon.Tags.RtlSqlException:
                    Tabbles_decl.fail2<Unit>("hvf9uvfjknjmsbhfkgl");
                    return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessUnit.UnitSuccess);
            }

            // Any tag not matched above is cast to RtlAuthFinished; a different case would raise
            // InvalidCastException here.
            var auth = ((resultTryLoginCommon.RtlAuthFinished)res).Item;
            switch (auth.Tag)
            {
                case dbFunctionsWithTransactions.authResult.Tags.AuthOk:
                    var loginResult = ((dbFunctionsWithTransactions.authResult.AuthOk)auth).Item;
                    // The slot is filled before the close step is built, so it already holds
                    // Some(loginResult) by the time the window closes.
                    lUid.Value = FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>.Some(loginResult);
                    return AsyncPrimitives.MakeAsync<Unit>(
                        new AsyncBindCloseStep(Tabbles_decl.disp(), new CloseWindowAsync2(wndLog)));

                case dbFunctionsWithTransactions.authResult.Tags.ArUserNotFound:
                    Tabbles_decl.fail2<Unit>("impossible - user just created - ti49jkrdhdfjhf");
                    return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessUnitThree.UnitSuccessThree);

                case dbFunctionsWithTransactions.authResult.Tags.ArWrongPassword:
                    Tabbles_decl.fail2<Unit>("ti49jkrdhdfjhf");
                    return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessUnitTwo.UnitSuccessTwo);
            }

            // Reached for authResult tags other than the three matched above: the overflow message
            // is logged, and only after that write completes is the notice shown and the window
            // re-enabled.
            var log = logLocal("ERROR: Localdb OverflowException 1. Please uninstall Melraria products which are incompatible with Tabbles Local. See our blog post. ", wndLog);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindWithBinder(log, new ShowMelrariaAndEnable(wndLog)));
        }
    }

    /// <summary>
    /// Binds the silent login's resultTryLoginCommon to LoginResultHandler; unlike the unit binds,
    /// the intermediate value carries the login outcome.
    /// </summary>
    internal sealed class AsyncBindLoginResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<resultTryLoginCommon> computation;
        public FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>> binder;

        internal AsyncBindLoginResult(FSharpAsync<resultTryLoginCommon> computation, FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, resultTryLoginCommon>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Handles the result of creating the local superuser, either by logging the error or by
    /// continuing with a silent login using the same credentials.
    /// </summary>
    internal sealed class CreateUserResultHandler : FSharpFunc<createUserLocalRet, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;
        public string nameEmail;
        public string pwd;
        public LoginSlot lUid;

        internal CreateUserResultHandler(wndLogin wndLog, string nameEmail, string pwd, LoginSlot lUid)
        {
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(createUserLocalRet ret)
        {
            // Any result other than CreateUserOkCase is cast to CluSqlException; its exception
            // text is logged, and then the setup error is shown and the login window re-enabled.
            if (!(ret is createUserLocalRet.CreateUserOkCase))
            {
                var sqlException = ((createUserLocalRet.CluSqlException)ret).Item;
                var log = logLocal("ERROR: succeded creation of db, but failed creation of superuser. Error = " + Tabbles_decl.stringOfException(sqlException), wndLog);
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindLogStep(log, new ShowSetupErrorAndEnableLogin(wndLog)));
            }

            // Logs in with the name and password just used for creation, on the same local
            // connection string, in TmLocal mode; LoginResultHandler decides whether to close the
            // window or report an error.
            var login = tryLoginCommonLanAndCloudAfterLoginBtnClicked_silent2(
                connStringLocalForUpgradeDbLoginAndCreateSuperUser(), nameEmail, pwd, Tabbles_decl.tabblesMode.TmLocal);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindLoginResult(login, new LoginResultHandler(wndLog, lUid)));
        }
    }

    /// <summary>
    /// Binds the user-creation async to CreateUserResultHandler so the handler sees the
    /// createUserLocalRet value.
    /// </summary>
    internal sealed class AsyncBindCreateUserResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<createUserLocalRet> computation;
        public FSharpFunc<createUserLocalRet, FSharpAsync<Unit>> binder;

        internal AsyncBindCreateUserResult(FSharpAsync<createUserLocalRet> computation, FSharpFunc<createUserLocalRet, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, createUserLocalRet>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Chooses the next stage from a two-level option produced by the previous step: None continues
    /// to user creation, Some(None) is logged as a non-zero exit code, and Some(Some ex) logs the
    /// exception.
    /// </summary>
    internal sealed class CreateUserErrorHandler<TException> : FSharpFunc<FSharpOption<FSharpOption<TException>>, FSharpAsync<Unit>>
        where TException : Exception
    {
        public wndLogin wndLog;
        public string nameEmail;
        public string pwd;
        public LoginSlot lUid;

        internal CreateUserErrorHandler(wndLogin wndLog, string nameEmail, string pwd, LoginSlot lUid)
        {
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpOption<TException>> err)
        {
            // F# represents None as null, so this is the success branch. Traced: err = None, then
            // dbCreateUserLocal, then CreateUserOkCase, then silent login, then AuthOk, then lUid
            // is set and the window closes.
            if (err == null)
            {
                var createUser = dbCreateUserLocal<LoginSlot, string>(nameEmail, pwd, lUid, connStringLocalForUpgradeDbLoginAndCreateSuperUser());
                return AsyncPrimitives.MakeAsync<Unit>(
                    new AsyncBindCreateUserResult(createUser, new CreateUserResultHandler(wndLog, nameEmail, pwd, lUid)));
            }

            // Some(None): the outer option is present but carries no exception, so only a fixed
            // message is logged before the window is re-enabled through BindCleanup.
            if (err.Value == null)
            {
                var exitLog = logLocal("error create: exit code non zero", wndLog);
                return AsyncPrimitives.MakeAsync<Unit>(new BindCleanup(exitLog, new EnableLoginWindowAfterError(wndLog)));
            }

            // Some(Some ex): both layers are present, so the exception text is included in the log
            // before EnableLoginWindowAfterCancel runs.
            TException exception = err.Value.Value;
            var errorLog = logLocal("error create: " + Tabbles_decl.stringOfException(exception), wndLog);
            return AsyncPrimitives.MakeAsync<Unit>(new BindFinalStep(errorLog, new EnableLoginWindowAfterCancel(wndLog)));
        }
    }

    /// <summary>
    /// Binds the previous step's nested-option result to CreateUserErrorHandler, keeping the
    /// exception type generic.
    /// </summary>
    internal sealed class AsyncBindCreateUserError<TException> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        where TException : Exception
    {
        public FSharpAsync<FSharpOption<FSharpOption<TException>>> computation;
        public FSharpFunc<FSharpOption<FSharpOption<TException>>, FSharpAsync<Unit>> binder;

        internal AsyncBindCreateUserError(FSharpAsync<FSharpOption<FSharpOption<TException>>> computation, FSharpFunc<FSharpOption<FSharpOption<TException>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpOption<FSharpOption<TException>>>(ctxt, computation, binder);
        }
    }

    internal sealed partial class CreateInstanceStep<b> : FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>>
        where b : Exception
    {
        public wndLogin wndLog;
        /// <summary>
        /// Function from a string to an async of the same nested option that CreateUserErrorHandler
        /// takes.
        /// </summary>
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;
        public string nameEmail;
        public string pwd;
        /// <summary>
        /// The same shared ref cell that is passed down to LoginResultHandler.
        /// </summary>
        public LoginSlot lUid;
    }
}
