using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using Caching;
using TaggerLibCSharp;
using TaggerLibCSharp.TabblesUpdateWebServ;

/// <summary>
/// partial class with functions that are used at startup of application
/// </summary>
public static partial class mainSplit2
{

    /// <summary>
    /// constructor of the connection string used when connecting to Tabbles database. 
    /// It does some arguments checking and returns the connection string, or the reason why it could not be built
    /// </summary>
    /// <param name="shortTimeout"> it should be False when general commands are executed, but not when checking credentials and access; 
    /// <para>in this last case i would not want the user to wait 60 seconds for failing to login </para>
    /// </param>
    /// <param name="sqlAuth"> true if authenticantion by SQL credential, false if authentication using windows credentials </param>
    /// <param name="sqlServer">if sqlAuth == true, it should specify a valid SQL server or localdb </param>
    /// <param name="sqlUser">if sqlAuth == true, the name of an SQL login should be passed</param>
    /// <param name="sqlPwd">if sqlAuth == true,he password of that SQL login should be specified </param>
    /// <param name="addInitialCatalogTabbles">should be equal to true in general,
    /// <para>it should be passed false only when the user request to create the database, and of course in that case the database does not exist </para></param>
    public static createConnectionStringResult createConnectionString(bool shortTimeout, string dbName, bool sqlAuth, setTabblesAsDefaultDatabase addInitialCatalogTabbles, 
        string sqlServer, string sqlUser, string sqlPwd)
    {
        // Checked before anything else, so an invalid name is reported even when server, user or
        // password are also missing.
        if (!dbNameIsOk(dbName)) return createConnectionStringResult.CsrErrorDbNameInvalid;
        // The catalog is left out only when the caller is about to create the database; naming a
        // catalog that does not exist yet would make the connection fail before CREATE DATABASE
        // can run.
        var initCat = addInitialCatalogTabbles.IsSetTabblesAsDefaultDatabase ? "; initial catalog = " + dbName : "";
        
        // 9 seconds is used for credential and access checks so a failed login is reported
        // quickly; 60 seconds is for general commands.
        var timeOutInSeconds = shortTimeout ? "9" : "60";
        string connStr;
        if (sqlAuth)
        {
            
            // Server, user and password are trimmed before the empty checks, so a value made only
            // of spaces counts as missing and the trimmed value is what goes into the string.
            sqlServer= sqlServer.Trim();
            var sqlUser2 = sqlUser.Trim();
            var sqlPwd2 = sqlPwd.Trim();

            // The checks run in this order, so with several fields missing only the server error
            // is reported.
            if (string.Equals(sqlServer, ""))
                return createConnectionStringResult.CsrErrorNoServerSpecified;

            if (string.Equals(sqlUser2, ""))
                return createConnectionStringResult.CsrErrorNoUserNameSpecified;

            if (string.Equals(sqlPwd2, ""))
                return createConnectionStringResult.CsrErrorNoPwdSpecified;
            // Server, user and password go through the builder, so a value containing ';' or '='
            // is quoted and stays a single keyword value.
            var csb = new SqlConnectionStringBuilder { DataSource = sqlServer, PersistSecurityInfo = true, UserID = sqlUser2, Password = sqlPwd2 };
            connStr = csb.ConnectionString + initCat + "; Connection Timeout=" + timeOutInSeconds;
        }
        else
        {            
            sqlServer = sqlServer.Trim();
            if (string.Equals(sqlServer, ""))
                return createConnectionStringResult.CsrErrorNoServerSpecified;
            // Windows authentication takes the credentials of the current process, so user and
            // password are ignored here and may be null.
            connStr = "Data Source=" + sqlServer + initCat + " ; integrated security = sspi ; Connection Timeout=" + timeOutInSeconds;            
        }
        return createConnectionStringResult.NewCsrOk(connStr);

    }

       /// <summary>
       /// it just calls createConnectionString, with the first argument set to false so creating a string with Connection timeout = 60 s,
       /// and with addInitialCatalogTabbles set to True
       /// </summary>
       /// <param name="sqlAuth"> true if authenticantion by SQL credential, false if authentication using windows credentials </param>
       /// <param name="sqlServer">if sqlAuth == true, it should specify a valid SQL server or localdb </param>
       /// <param name="sqlUser">if sqlAuth == true, the name of an SQL login should be passed</param>
       /// <param name="sqlPwd">if sqlAuth == true,he password of that SQL login should be specified </param>
    public static createConnectionStringResult createConnectionStringForTabbles3(bool sqlAuth,             
            string sqlServer, string sqlUser, string sqlPwd
            )
    {
        // The database name is fixed to "tabbles", so this variant always connects to that catalog
        // with the 60 second timeout.
        return createConnectionString(false,
            "tabbles", sqlAuth, setTabblesAsDefaultDatabase.SetTabblesAsDefaultDatabase, sqlServer, sqlUser, sqlPwd);
    }

    internal static FSharpAsync<getConnectionStringResult> GetConnectionStringFromWebServiceError(TabblesServiceClient cl, Exception e)
    {
        getConnectionStringResult result;
        // ConfigurationErrorsException, WebException and ProtocolException all map to the
        // proxy-blocked outcome; only EndpointNotFoundException is reported as a possible firewall
        // on the web service. The endpoint URI is included so the message can name the address.
        if (e is ConfigurationErrorsException)
            result = getConnectionStringResult.NewGcsProxyBlocked(cl.Endpoint.Address.Uri.AbsoluteUri);
        else if (e is EndpointNotFoundException)
            result = getConnectionStringResult.NewGcsEndpointNotFoundMaybeFirewallToWebService(cl.Endpoint.Address.Uri.AbsoluteUri);
        else if (e is WebException || e is ProtocolException)
            result = getConnectionStringResult.NewGcsProxyBlocked(cl.Endpoint.Address.Uri.AbsoluteUri);
        else if (e is TimeoutException)
            result = getConnectionStringResult.GcsTimeOutWebService;
        else
            result = getConnectionStringResult.NewGcsErrorOther(e);
        // Every exception becomes a result here; none is rethrown, so the caller's async workflow
        // always completes normally.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(result);
    }

    public static FSharpAsync<getConnectionStringResult> getConnectionStringFromWebService()
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<getConnectionStringResult>(new GetConnectionStringDelayed());
    }

    internal static FSharpAsync<erroreGetDbVersion> GetDbVersionErrorAsync(Exception e)
    {
        // Only SqlException is turned into a result; any other exception is rethrown.
        if (e is SqlException sqlEx)
        {
            // SQL error 2812 (stored procedure not found) is read as a database older than the
            // version procedure, not as a failure.
            if (sqlEx.Number == 2812)
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(erroreGetDbVersion.EgdThereIsNoVersionOldDb);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(erroreGetDbVersion.NewEgdSqlError(sqlEx));
        }
        // ExceptionDispatchInfo keeps the original stack trace when rethrowing. The return after
        // it is never reached and only satisfies the compiler.
        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    internal static FSharpAsync<upgradeDbResult> RollbackAndUpgradeFailedAsync(SqlTransaction tr, Exception e)
    {
        // The transaction is rolled back before the failure is returned, so a partly applied
        // upgrade is not committed.
        tr.Rollback();
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(upgradeDbResult.NewUdrTriedToUpgradeButFailedPart2(e));
    }

    internal static FSharpFunc<T, FSharpFunc<ProgressBar, FSharpAsync<upgradeDbResult>>> CreateUpgradeDbStep<T>(string conStringTimeoutLungo, string dbname, FSharpList<string> pieces)
    {
        return new UpgradeDbStepAsync<T>(conStringTimeoutLungo, dbname, pieces);
    }

    public static FSharpAsync<upgradeDbResult> upgradeDbCore(FSharpOption<Window> wndLog, string conStringTimeoutLungo, string dbname)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<upgradeDbResult>(new UpgradeDbCoreDelayed(wndLog, conStringTimeoutLungo, dbname));
    }

    public static FSharpAsync<Unit> handleResultCreateDbWithDialogs(Window wndLog, createDbResult res)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ShowCreateDbResultDialogs(wndLog, res));
    }

    internal static FSharpAsync<createDbResult> CreateDbExceptionToResultAsync(string dbnameChosen, Exception e)
    {
        if (e is SqlException sqlEx)
        {
            // 1801 means a database with this name already exists, and 5170 means its .mdf file
            // already exists on disk. Both are reported with the chosen name so the dialog can
            // show it.
            if (sqlEx.Number == 1801)
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createDbResult.NewCdeDatabaseWithThisNameAlreadyExists(dbnameChosen));
            if (sqlEx.Number == 5170)
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createDbResult.NewCdeMdfAlreadyExists(dbnameChosen));
        }
        // Any other exception, including other SQL errors, is rethrown with its original stack
        // trace.
        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    internal static FSharpAsync<createDbResult> CreateDbWindowsAuthErrorAsync(Exception e)
    {
        if (e is SqlException sqlEx)
        {
            // 40607 means the server does not support Windows logins, and 18452 means the Windows
            // login was refused. Other SQL errors are returned as a generic result rather than
            // thrown.
            if (sqlEx.Number == 40607)
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createDbResult.CdeWindowsAuthNotSupportedOnThisServer);
            if (sqlEx.Number == 18452)
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createDbResult.CdeNoPermissionWindowsAuth);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createDbResult.NewCdeSqlErrorGeneric(sqlEx));
        }
        // An OverflowException raised while opening a LocalDB connection gets its own result.
        if (e is OverflowException)
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createDbResult.CdeOverFlowExceptionOpeningConnectionLocalDB);
        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    /// <summary>
    /// Known errors are not returned; they are stored in createDbPart2Failed and the step completes
    /// with unit, so the caller must read that ref afterwards.
    /// </summary>
    internal static FSharpAsync<Unit> FillOrCreateDbPart2ErrorAsync(bool justFillDbNotCreate, string dbnameChosen, FSharpRef<createDbResult> createDbPart2Failed, SqlCommand cmd2, Exception e)
    {
        if (e is SqlException sqlEx)
        {
            if (sqlEx.Number == 15025)
            {
                createDbPart2Failed.contents = createDbResult.NewCdeLoginAlreadyExists(dbnameChosen);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // 15023 (user already exists) counts as "already initialized" only when filling an
            // existing database. During a full create it falls through and is rethrown.
            if (sqlEx.Number == 15023 && justFillDbNotCreate)
            {
                createDbPart2Failed.contents = createDbResult.CdeDbIsAlreadyInitializedNotEmpty;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            if (sqlEx.Number == 18452)
            {
                createDbPart2Failed.contents = createDbResult.CdeNoPermissionWindowsAuth;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        // "throw e" resets the exception's stack trace, unlike the ExceptionDispatchInfo rethrow
        // used in the other handlers.
        throw e;
    }

    internal static FSharpAsync<createDbResult> ConnectionStringArgumentErrorAsync(Exception e)
    {
        // The connection string parser raises ArgumentException for malformed strings, so any
        // ArgumentException reaching this point is reported as a wrong connection string.
        if (e is ArgumentException)
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createDbResult.CdeConnectionStringIsWrong);
        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    internal static FSharpFunc<T, FSharpFunc<ProgressBar, FSharpAsync<createDbResult>>> CreateDbStepFunc<T>(createDbWhere createDbWhere, bool justFillDbNotCreate, string conStringNoDbTimeoutLungo, string dbnameChosen, bool createLoginWithRestrictedPermissions, string[] pieces)
    {
        return new CreateDbStepAsync<T>(createDbWhere, justFillDbNotCreate, conStringNoDbTimeoutLungo, dbnameChosen, createLoginWithRestrictedPermissions, pieces);
    }

    public static FSharpAsync<createDbResult> createDbCommon(createDbWhere createDbWhere, bool justFillDbNotCreate, string conStringNoDbTimeoutLungo, string dbnameChosen, Window wndLog, bool createLoginWithRestrictedPermissions)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<createDbResult>(new CreateDbDelayed(createDbWhere, justFillDbNotCreate, conStringNoDbTimeoutLungo, dbnameChosen, wndLog, createLoginWithRestrictedPermissions));
    }

    internal static FSharpAsync<resultTryLoginCommon> TryLoginSqlErrorAsync(Exception e)
    {
        if (e is SqlException sqlEx)
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(resultTryLoginCommon.NewRtlSqlException(sqlEx));
        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    public static FSharpAsync<resultTryLoginCommon> tryLoginCommonLanAndCloudAfterLoginBtnClicked_silent2(string connTimeoutLungo, string tabblesUserName, string tabblesPwd, Tabbles_decl.tabblesMode tabblesMode)
    {
        // tryFinallyDisp wraps the delayed login workflow, so its cleanup also runs when the login
        // throws.
        return Misc0.tryFinallyDisp<resultTryLoginCommon>(
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<resultTryLoginCommon>(new TryLoginDelayed(connTimeoutLungo, tabblesUserName, tabblesPwd, tabblesMode)));
    }

    internal static FSharpAsync<createUserLocalRet> CreateUserLocalErrorAsync(Exception e)
    {
        if (e is SqlException sqlEx)
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(createUserLocalRet.NewCluSqlException(sqlEx));
        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    public static FSharpAsync<createUserLocalRet> dbCreateUserLocal<TUid, TConnString>(string nameEmail, string pwd, TUid lUid, TConnString connStringLocalForLoginAndCreateUser)
    {
        // Only the name and password are passed to the delayed workflow; lUid and the connection
        // string argument are accepted but not used here.
        return Misc0.tryFinallyDisp<createUserLocalRet>(
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<createUserLocalRet>(new CreateUserLocalDelayed(nameEmail, pwd)));
    }

    public static string gDbNameTabblesLocal
    {
        get { return SharedState.DataFolderName; }
    }

    public static string dNomeIstanzaLocalDb
    {
        get { return SharedState.LocalDbName; }
    }

    public static string gServerAddressTabblesLocal
    {
        get { return SharedState.LocalDbInstance; }
    }

    public static string fullPathOfMdfTabblesLocal()
    {
        // The .mdf file takes its name from gDbNameTabblesLocal inside the local mdf folder.
        var fullPathOfMdfTabblesLocal0 = Path.Combine(Misc.gFolderContainingMdfTabblesLocal, gDbNameTabblesLocal + ".mdf");
        return fullPathOfMdfTabblesLocal0;
    }


    /// <summary>
    /// constructor of the connection string when connecting to localdb
    /// </summary>
    public static string connStringLocalForUpgradeDbLoginAndCreateSuperUser()
    {

        // AttachDbFilename attaches the local .mdf file when the connection opens. No credentials
        // or timeout are set, so the driver's default authentication and timeout apply. The path
        // is quoted so folders with spaces or semicolons still parse.
        return

       "Data Source=" + gServerAddressTabblesLocal +
       " ; Persist Security Info=True; " +
      $"AttachDbFilename=\"{Path.Combine(Misc.gFolderContainingMdfTabblesLocal, gDbNameTabblesLocal + ".mdf")}\"; " +
       "initial catalog = " + gDbNameTabblesLocal;
    }


    public static FSharpAsync<Unit> logLocal(string str, wndLogin wndLog)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LogAndDisposeStep(str, wndLog));
    }

    internal static FSharpAsync<Unit> LogLoginDeleteFailureAsync(wndLogin wndLog, Exception e)
    {
        // A failure to delete the login is only logged and is not propagated, because the login
        // most likely did not exist.
        var logStep = logLocal("...Error deleting the login. Not a problem, probably it did not exist.", wndLog);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(logStep, new LogFailureHandlers());
    }

    public static FSharpAsync<Unit> contLoginFailedProbablyDbDoesNotExist<TConnString, TException>
        (FSharpOption<Exception> maybeExc,
        wndLogin wndLog,
        string connStringLocalForCreateDb, TConnString conStringConDb,
        FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<TException>>>> doCommand,
        string nameEmail,
        string pwd,
        FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid
        )
        where TException : Exception
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new ContLoginFailedDelayed<TException>(maybeExc, wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid));
    }

}
