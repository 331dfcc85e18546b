/*
 * Builds, as F# async closures, the LAN flow that creates a user account from the login window's
 * create-user fields. CreateUserLanCommand reads and checks the email, switches the global mode to
 * LAN and returns CreateRestrictedLoginAsync's async. DelayedCreateUser wraps a delayed
 * RunCreateUserFlow in a try-with whose handler sends any exception to HandleSqlExceptionAsync.
 * Inside that flow, the chain awaits Tabbles_decl.bg(), runs the add-user stored procedure to get
 * an int code, and awaits Tabbles_decl.disp(). LoginResultHandler4 then reports the code or, on 0,
 * copies the new credentials into the login tab and starts CreateLoginForUserAsync. Each Bind
 * class links one step to the next, and the step closures all carry the same wndLog window and
 * lUid cell.
 */
using System;
using System.Data.SqlClient;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
    internal sealed partial class UnitActivationFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Shared instance; MakeUnitAsync passes this same object to every async it makes.
        /// </summary>
        internal static readonly UnitActivationFunc Instance = new UnitActivationFunc();
    }

    /// <summary>
    /// Binder used after the login step on the success path: it ignores its unit argument and
    /// returns an async built from UnitActivationFunc.Instance, so the bound chain ends with that
    /// async.
    /// </summary>
    [Serializable]
    internal sealed class MakeUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every bind that uses it.
        /// </summary>
        internal static readonly MakeUnitAsync Instance = new MakeUnitAsync();

        internal MakeUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitActivationFunc.Instance);
        }
    }

    /// <summary>
    /// Activation body for the err == 0 path: runs the login async, then passes its unit result to
    /// MakeUnitAsync in the same activation context, so the handler's async finishes only after
    /// both.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitComputation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitComputation3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation with ctxt and continues with binder's async once computation
            // yields its result.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs after disp() and turns the stored procedure's int code into UI feedback: 1 and 2
    /// re-enable the window and show the same already-exists message, 3 and 4 go to fail2, 0
    /// switches to login, and any other value goes to fail2 with a generic message.
    /// </summary>
    [Serializable]
    internal sealed class LoginResultHandler4 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Shared cell passed on unchanged to CreateLoginForUserAsync; this class only forwards it.
        /// </summary>
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;
        /// <summary>
        /// Code returned by the add-user stored procedure, handed in by LoginResultDispatcher.
        /// </summary>
        public int err;

        internal LoginResultHandler4(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog, int err)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.err = err;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Codes 1 and 2 both re-enable the window that CreateUserLanCommand disabled and show
            // the already-exists message; Zero returns a finished async, so nothing further runs.
            if (err == 1)
            {
                // userEmail exists already
                wndLog.IsEnabled = true;
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.thereIsAlreadyAUserWithThatEmail), Tabbles_decl.sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            if (err == 2)
            {
                // primary key already exists
                wndLog.IsEnabled = true;
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.thereIsAlreadyAUserWithThatEmail), Tabbles_decl.sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Codes 3 and 4 are reported through fail2 with their own messages, then the flow ends
            // with Zero.
            if (err == 3)
            {
                Tabbles_decl.fail2<Unit>("superuser not found - impossible because superuser info not passed - vfjnjsj");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            if (err == 4)
            {
                // not superuser
                Tabbles_decl.fail2<Unit>("you are not superuser - impossible because superuser info not passed - vfjnjsj");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Success: six create-user fields (email, password, server, database name, restricted
            // SQL login name and password) are copied into the matching login fields and the login
            // tab is selected, so that tab shows the just-created credentials.
            if (err == 0)
            {
                // login
                wndLog.txtLoginUserEmailLan.Text = wndLog.txtCreateUserEmailLan.Text;
                wndLog.txtLoginPasswordLan.Password = wndLog.txtCreateUserPasswordLan.Password;
                wndLog.txtLoginDbServerAddress.Text = wndLog.txtCreateUserDbServerAddress.Text;
                wndLog.txtLoginDatabaseName.Text = wndLog.txtCreateUserDatabaseName.Text;
                wndLog.txtLoginDatabaseLoginName.Text = wndLog.txtLanCreateUserSqlLoginWithRestrictedPermName.Text;
                wndLog.txtLoginDatabaseLoginPwd.Password = wndLog.txtLanCreateUserSqlLoginWithRestrictedPermPwd.Password;
                wndLog.tiLoginLan.IsSelected = true;
                // The login async does not start here; it runs only when the returned async runs,
                // followed by MakeUnitAsync.
                FSharpAsync<Unit> loginAsync = mainSplit2.CreateLoginForUserAsync(lUid, wndLog, false);
                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitComputation3(loginAsync, MakeUnitAsync.Instance));
            }
            // Any code outside 0 to 4, e.g. 5 or -1, reaches this fallback.
            Tabbles_decl.fail2<Unit>("unamanaged err bgmgtfjgr8f48f4");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Used by LoginResultDispatcher to run disp() first and then the result handler, in that
    /// order.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Receives the stored procedure's int code and builds an async that first awaits
    /// Tabbles_decl.disp() and only then runs LoginResultHandler4 with that code.
    /// </summary>
    [Serializable]
    internal sealed class LoginResultDispatcher : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;

        internal LoginResultDispatcher(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(int err)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> showResult = new LoginResultHandler4(lUid, wndLog, err);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitContinuation(dispatch, showResult));
        }
    }

    /// <summary>
    /// The only Bind here whose intermediate value is an int: it runs the stored-procedure async,
    /// then passes its int code to the dispatcher, while the overall result stays unit.
    /// </summary>
    [Serializable]
    internal sealed class BindIntComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<int> computation;
        public FSharpFunc<int, FSharpAsync<Unit>> binder;

        internal BindIntComputation(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, int>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs after bg() in RunCreateUserFlow. It builds the add-user call from the captured email
    /// and password, runs it on the direct SQL connection string from configFile, and binds the int
    /// result to LoginResultDispatcher.
    /// </summary>
    [Serializable]
    internal sealed class ExecCreateUserProc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;
        public string nameEmail;
        public string Password;

        internal ExecCreateUserProc(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, string Password)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.Password = Password;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // add a user with email+password
            FSharpFunc<Db.tabblesEntities, FSharpAsync<int>> addUser = new AddUserFactory(nameEmail, Password);
            // Yields FSharpAsync<int>; the procedure runs only when the bound chain is started,
            // not when this line runs.
            FSharpAsync<int> result = sqlServerInterop.execStoredProcWithLinqAux<int>(true, configFile.getConnectionStringSqlDirect(), addUser);
            FSharpFunc<int, FSharpAsync<Unit>> showResult = new LoginResultDispatcher(lUid, wndLog);
            return AsyncPrimitives.MakeAsync<Unit>(new BindIntComputation(result, showResult));
        }
    }

    /// <summary>
    /// Runs bg() before ExecCreateUserProc for RunCreateUserFlow.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Body of the delayed computation in DelayedCreateUser: awaits Tabbles_decl.bg() and then the
    /// create-user step, passing the captured email and password through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class RunCreateUserFlow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;
        public string nameEmail;
        public string Password;

        internal RunCreateUserFlow(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, string Password)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.Password = Password;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> createUser = new ExecCreateUserProc(lUid, wndLog, nameEmail, Password);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep5(background, createUser));
        }
    }

    /// <summary>
    /// Same unit-to-unit Bind shape as BindUnitSequence: computation first, then binder with its
    /// unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindErrorComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindErrorComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Exception filter for TryWithCreateUser; it captures only the window, which
    /// HandleSqlExceptionAsync receives together with the exception.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionHandlerFunc : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public wndLogin wndLog;

        internal ExceptionHandlerFunc(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // Always returns Some, so every exception raised in the create-user flow is handled by
            // HandleSqlExceptionAsync and none propagates past this point.
            return FSharpOption<FSharpAsync<Unit>>.Some(mainSplit2.HandleSqlExceptionAsync(wndLog, x));
        }
    }

    /// <summary>
    /// Runs computation under TryWith, so an exception from any bound step, including the stored
    /// procedure or the result handler, goes to ExceptionHandlerFunc instead of the caller.
    /// </summary>
    [Serializable]
    internal sealed class TryWithCreateUser : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public wndLogin wndLog;
        public FSharpAsync<Unit> computation;

        internal TryWithCreateUser(wndLogin wndLog, FSharpAsync<Unit> computation)
        {
            this.wndLog = wndLog;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ExceptionHandlerFunc(wndLog));
        }
    }

    /// <summary>
    /// Entry point for the create-user flow once email and password are known. Delay holds off
    /// invoking RunCreateUserFlow until the async runs, so exceptions raised while building the
    /// steps also fall inside the try-with.
    /// </summary>
    [Serializable]
    internal sealed class DelayedCreateUser : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;
        public string nameEmail;
        public string Password;

        internal DelayedCreateUser(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, string Password)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.Password = Password;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RunCreateUserFlow(lUid, wndLog, nameEmail, Password));
            return AsyncPrimitives.MakeAsync<Unit>(new TryWithCreateUser(wndLog, computation));
        }
    }

    /// <summary>
    /// Unit-then-unit sequencing step with the same shape as the other Bind classes.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Handler for the LAN create-user action: disables the window, sets LAN mode, validates the
    /// email, then returns CreateRestrictedLoginAsync's async, passing null as its last argument.
    /// </summary>
    [Serializable]
    internal sealed class CreateUserLanCommand : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;

        internal CreateUserLanCommand(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wndLog.IsEnabled = false;
            // Mode is set before validation, so it stays LAN even when the email check fails.
            Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(Tabbles_decl.tabblesMode.TmLan);

            // get user info
            string nameEmail = wndLog.txtCreateUserEmailLan.Text.Trim();
            string pwd = wndLog.txtCreateUserPasswordLan.Password.Trim();

            // if info missing, notify user
            if (string.Equals(nameEmail, ""))
            {
                // Empty email: show the error, re-enable the window and return Zero, so no
                // database call is made.
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.emailNotSpecified), Tabbles_decl.sd(Resource1.error));
                wndLog.IsEnabled = true;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // On this valid-email path the method returns with the window still disabled; it does
            // not re-enable it here.
            return mainSplit2.CreateRestrictedLoginAsync(lUid, wndLog, nameEmail, pwd, null);
        }
    }
}
