using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using TaggerLibCSharp.TabblesUpdateWebServ;
using static dbFunctionsWithTransactions;

/// <summary>
/// The unions of mainSplit2 whose declarations no file held, written from their callers: the
/// results of building a connection string, of reaching the cloud web service, of logging in, of
/// creating a user, of creating and of upgrading the database.
/// </summary>
public static partial class mainSplit2
{
    /// <summary>
    /// Whether the connection string names the catalog: left out only when the database is about
    /// to be created.
    /// </summary>
    public sealed class setTabblesAsDefaultDatabase
    {
        private setTabblesAsDefaultDatabase()
        {
        }

        public static setTabblesAsDefaultDatabase SetTabblesAsDefaultDatabase { get; } = new setTabblesAsDefaultDatabase();
        public static setTabblesAsDefaultDatabase DoNotSetAnyDefaultDatabase_ItWontFindStoredProcedures { get; } = new setTabblesAsDefaultDatabase();
        public bool IsSetTabblesAsDefaultDatabase => this == SetTabblesAsDefaultDatabase;
    }

    /// <summary>
    /// A connection string (tag 0), or the first field found missing or invalid (tags 1 to 4).
    /// </summary>
    public class createConnectionStringResult
    {
        public static class Tags
        {
            public const int InvalidServerNotSpecified = 1;
            public const int InvalidSqlSaLoginNameNotSpecified = 2;
            public const int InvalidSqlSaPwdNotSpecified = 3;
            public const int InvalidDbNameNotValid = 4;
        }

        internal createConnectionStringResult(int tag) { Tag = tag; }
        public int Tag { get; }

        public static createConnectionStringResult NewCsrOk(string item) => new Ok(item);
        public static createConnectionStringResult CsrErrorNoServerSpecified { get; } = new createConnectionStringResult(Tags.InvalidServerNotSpecified);
        public static createConnectionStringResult CsrErrorNoUserNameSpecified { get; } = new createConnectionStringResult(Tags.InvalidSqlSaLoginNameNotSpecified);
        public static createConnectionStringResult CsrErrorNoPwdSpecified { get; } = new createConnectionStringResult(Tags.InvalidSqlSaPwdNotSpecified);
        public static createConnectionStringResult CsrErrorDbNameInvalid { get; } = new createConnectionStringResult(Tags.InvalidDbNameNotValid);

        public sealed class Ok : createConnectionStringResult
        {
            internal readonly string item;

            internal Ok(string item) : base(0)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// What the web service answered when asked for the cloud's SQL server, or why it could not
    /// be asked.
    /// </summary>
    public class getConnectionStringResult
    {
        public static getConnectionStringResult NewGcsOk(CrashReport.TabblesServ.Tabbles4CloudSqlServerData item) => new GcsOk { item = item };
        public static getConnectionStringResult NewGcsErrorOther(Exception item) => new GcsErrorOther { item = item };
        public static getConnectionStringResult NewGcsProxyBlocked(string item) => new GcsProxyBlocked { item = item };
        public static getConnectionStringResult NewGcsEndpointNotFoundMaybeFirewallToWebService(string item) => new GcsEndpointNotFoundMaybeFirewallToWebService { item = item };
        public static getConnectionStringResult GcsTimeOutWebService { get; } = new getConnectionStringResult();

        public sealed class GcsOk : getConnectionStringResult
        {
            internal CrashReport.TabblesServ.Tabbles4CloudSqlServerData item;
            public CrashReport.TabblesServ.Tabbles4CloudSqlServerData Item => item;
        }

        public sealed class GcsErrorOther : getConnectionStringResult
        {
            internal Exception item;
            public Exception Item => item;
        }

        public sealed class GcsProxyBlocked : getConnectionStringResult
        {
            internal string item;
            public string Item => item;
        }

        public sealed class GcsEndpointNotFoundMaybeFirewallToWebService : getConnectionStringResult
        {
            internal string item;
            public string Item => item;
        }
    }

    /// <summary>
    /// How a login attempt ended: the user check ran (its authResult), or SQL Server failed.
    /// </summary>
    public class resultTryLoginCommon
    {
        public static class Tags
        {
            public const int RtlSqlException = 1;
            public const int RtlNetError = 2;
            public const int RtlUsernameNotFound = 3;
            public const int RtlWrongPassword = 4;
        }

        internal resultTryLoginCommon(int tag) { Tag = tag; }
        public int Tag { get; }

        public static resultTryLoginCommon NewRtlAuthFinished(dbFunctionsWithTransactions.authResult item) => new RtlAuthFinished(item);
        public static resultTryLoginCommon NewRtlSqlException(SqlException item) => new RtlSqlException(item);
        public bool IsRtlNetError => Tag == Tags.RtlNetError;

        public sealed class RtlAuthFinished : resultTryLoginCommon
        {
            internal readonly dbFunctionsWithTransactions.authResult item;

            internal RtlAuthFinished(dbFunctionsWithTransactions.authResult item) : base(0)
            {
                this.item = item;
            }

            public dbFunctionsWithTransactions.authResult Item => item;
        }

        public sealed class RtlSqlException : resultTryLoginCommon
        {
            internal readonly SqlException item;

            internal RtlSqlException(SqlException item) : base(Tags.RtlSqlException)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// The local user was created, or SQL Server refused.
    /// </summary>
    public class createUserLocalRet
    {
        public static createUserLocalRet CluOk { get; } = new CreateUserOkCase();
        public static createUserLocalRet NewCluSqlException(SqlException item) => new CluSqlException { item = item };

        public sealed class CreateUserOkCase : createUserLocalRet
        {
        }

        public sealed class CluSqlException : createUserLocalRet
        {
            internal SqlException item;
            public SqlException Item => item;
        }
    }

    /// <summary>
    /// The database was upgraded, or the upgrade failed after it began and was rolled back.
    /// </summary>
    public class upgradeDbResult
    {
        public static upgradeDbResult UdrOkUpgradedOk { get; } = new upgradeDbResult();
        public static upgradeDbResult NewUdrTriedToUpgradeButFailedPart2(Exception item) => new UdrTriedToUpgradeButFailedPart2 { item = item };

        public sealed class UdrTriedToUpgradeButFailedPart2 : upgradeDbResult
        {
            internal Exception item;
        }
    }

    /// <summary>
    /// Why the version of the database could not be read: the database predates the version
    /// procedure, or SQL Server failed.
    /// </summary>
    public class erroreGetDbVersion
    {
        public static erroreGetDbVersion EgdThereIsNoVersionOldDb { get; } = new erroreGetDbVersion();
        public static erroreGetDbVersion NewEgdSqlError(SqlException item) => new EgdSqlError { item = item };

        public sealed class EgdSqlError : erroreGetDbVersion
        {
            internal SqlException item;
        }
    }

    /// <summary>
    /// The cases of createDbResult without a payload, its tag and its constructors; the cases
    /// with one and the equality stand in mainSplit2.CreateDbResultCases.cs.
    /// </summary>
    public partial class createDbResult
    {
        public static class Tags
        {
            public const int CdeOk = 0;
            public const int CdeWindowsAuthNotSupportedOnThisServer = 1;
            public const int CdeNoPermissionWindowsAuth = 2;
            public const int CdeMdfAlreadyExists = 3;
            public const int CdeDatabaseWithThisNameAlreadyExists = 4;
            public const int CdeSqlErrorGeneric = 5;
            public const int CdeLoginAlreadyExists = 6;
            public const int CdeDbIsAlreadyInitializedNotEmpty = 7;
            public const int CdeConnectionStringIsWrong = 8;
            public const int CdeOverFlowExceptionOpeningConnectionLocalDB = 9;
        }

        internal readonly int _tag;

        internal createDbResult(int tag)
        {
            _tag = tag;
        }

        public static createDbResult CdeOk { get; } = new createDbResult(Tags.CdeOk);
        public static createDbResult CdeWindowsAuthNotSupportedOnThisServer { get; } = new createDbResult(Tags.CdeWindowsAuthNotSupportedOnThisServer);
        public static createDbResult CdeNoPermissionWindowsAuth { get; } = new createDbResult(Tags.CdeNoPermissionWindowsAuth);
        public static createDbResult CdeDbIsAlreadyInitializedNotEmpty { get; } = new createDbResult(Tags.CdeDbIsAlreadyInitializedNotEmpty);
        internal static readonly createDbResult _unique_CdeConnectionStringIsWrong = new createDbResult(Tags.CdeConnectionStringIsWrong);
        internal static readonly createDbResult _unique_CdeOverFlowExceptionOpeningConnectionLocalDB = new createDbResult(Tags.CdeOverFlowExceptionOpeningConnectionLocalDB);

        public static createDbResult NewCdeMdfAlreadyExists(string item) => new CdeMdfAlreadyExists(item);
        public static createDbResult NewCdeDatabaseWithThisNameAlreadyExists(string item) => new CdeDatabaseWithThisNameAlreadyExists(item);
        public static createDbResult NewCdeSqlErrorGeneric(SqlException item) => new CdeSqlErrorGeneric(item);
        public static createDbResult NewCdeLoginAlreadyExists(string item) => new CdeLoginAlreadyExists(item);
    }

    /// <summary>
    /// The hash F# gives createDbResult: the tag and, for the cases that carry one, the payload.
    /// </summary>
    internal static int GetCreateDbResultHashCode(IEqualityComparer comp, createDbResult x, object unused)
    {
        return StructuralUnion.GetHashCode(x, comp);
    }

    // ---- connecting to the database and logging in ----

    /// <summary>
    /// Logs in: the connection string becomes the one of every later command, then the user and
    /// password are checked against the database; a SQL Server error is given back as such.
    /// </summary>
    internal sealed class TryLoginDelayed : FSharpFunc<Unit, FSharpAsync<resultTryLoginCommon>>
    {
        public string connTimeoutLungo;
        public string tabblesUserName;
        public string tabblesPwd;
        public Tabbles_decl.tabblesMode tabblesMode;

        internal TryLoginDelayed(string connTimeoutLungo, string tabblesUserName, string tabblesPwd, Tabbles_decl.tabblesMode tabblesMode)
        {
            this.connTimeoutLungo = connTimeoutLungo;
            this.tabblesUserName = tabblesUserName;
            this.tabblesPwd = tabblesPwd;
            this.tabblesMode = tabblesMode;
        }

        public override FSharpAsync<resultTryLoginCommon> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> setConn = Tabbles_decl.critSec(new SetDirectConnectionString(connTimeoutLungo));
            FSharpAsync<resultTryLoginCommon> login = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(setConn, FSharpFunc<Unit, FSharpAsync<resultTryLoginCommon>>.FromConverter(u =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(dbFunctionsWithTransactions.dbGetUserIdOfNameAndPwd_timeoutBreve(tabblesUserName, tabblesPwd, tabblesMode),
                    FSharpFunc<dbFunctionsWithTransactions.authResult, FSharpAsync<resultTryLoginCommon>>.FromConverter(auth =>
                        ExtraTopLevelOperators.DefaultAsyncBuilder.Return(resultTryLoginCommon.NewRtlAuthFinished(auth))))));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith(login, FSharpFunc<Exception, FSharpAsync<resultTryLoginCommon>>.FromConverter(TryLoginSqlErrorAsync));
        }
    }

    /// <summary>
    /// Asks the web service where the cloud's SQL Server is; a failure to reach it is given back
    /// as its reason.
    /// </summary>
    internal sealed class GetConnectionStringDelayed : FSharpFunc<Unit, FSharpAsync<getConnectionStringResult>>
    {
        public override FSharpAsync<getConnectionStringResult> Invoke(Unit unitVar)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.UseDefaultWebProxy = true;
            TabblesServiceClient cl = new TabblesServiceClient(binding, new EndpointAddress("http://update-service.example/ws-update-e-cloud/TabblesServ.svc"));
            FSharpAsync<getConnectionStringResult> ask = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.bg(), FSharpFunc<Unit, FSharpAsync<getConnectionStringResult>>.FromConverter(u =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(getConnectionStringResult.NewGcsOk(cl.GetTabbles4CloudSqlServerData()))));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith(ask, FSharpFunc<Exception, FSharpAsync<getConnectionStringResult>>.FromConverter(e => GetConnectionStringFromWebServiceError(cl, e)));
        }
    }

    /// <summary>
    /// Hooks the buttons of the login window to their jobs, shows the window until it closes and
    /// gives the user who logged in (None when the window was closed without login).
    /// </summary>
    internal sealed partial class LoginWindowBody
    {
        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> Invoke(Unit unitVar)
        {
            wndLog.btnLoginCloud.Click += new LoginButtonClickHandler(lUid, wndLog).Invoke;
            wndLog.lblRegister.MouseLeftButtonUp += new RegisterLinkClickHandler(wndLog).Invoke;
            wndLog.lblForgotPassword.MouseLeftButtonUp += new WndLoginClickHandler(wndLog).Invoke;
            wndLog.btnLoginLan.Click += new LoginClickHandler2(lUid, wndLog).Invoke;
            wndLog.btnLoginAzure.Click += new LoginClickHandlerAlt(lUid, wndLog).Invoke;
            wndLog.btnLoginLocal.Click += new LoginClickHandler(lUid, wndLog).Invoke;
            wndLog.btnCreateUserLan.Click += new LoginButtonHandler(lUid, wndLog).Invoke;
            wndLog.btnCreateUserAzure.Click += new LoginButtonClickHandler2(lUid, wndLog).Invoke;
            wndLog.btnCreateDbLan.Click += new CreateDbClickHandler(wndLog).Invoke;
            wndLog.btnCreateDbAzure.Click += new CreateDbAzureClickHandler(wndLog).Invoke;
            wndLog.btnUpgradeDbLan.Click += new WindowsAuthUpgradeClickHandler(wndLog).Invoke;
            wndLog.btnUpgradeDbAzure.Click += new SqlAuthUpgradeClickHandler(wndLog).Invoke;
            wndLog.btnCancel.Click += new CloseWindowHandler(wndLog).Invoke;
            wndLog.ShowDialog();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(lUid.contents);
        }
    }

    /// <summary>
    /// What the login gave: the user is kept and the window closes; otherwise the user is told
    /// why and may try again.
    /// </summary>
    internal sealed partial class LoginContext
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            resultTryLoginCommon.RtlAuthFinished finished = authResult as resultTryLoginCommon.RtlAuthFinished;
            if (finished != null)
            {
                dbFunctionsWithTransactions.authResult auth = finished.item;
                if (auth is dbFunctionsWithTransactions.authResult.AuthOk)
                {
                    lUid.contents = FSharpOption<showWndLoginResult>.Some(((dbFunctionsWithTransactions.authResult.AuthOk)auth).item);
                    wndLog.Close();
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                string msg = auth is dbFunctionsWithTransactions.authResult.ArUserNotFound
                    ? Tabbles_decl.sd(Resource1.tabblesUserNotFound3).Replace("{N}", ((dbFunctionsWithTransactions.authResult.ArUserNotFound)auth)._userEmail)
                    : Tabbles_decl.sd(Resource1.notFoundGeneric);
                MessageBoxUtils.showWithOwner(wndLog, msg, Tabbles_decl.sd(Resource1.error));
            }
            else if (authResult is resultTryLoginCommon.RtlSqlException)
            {
                SqlException e = ((resultTryLoginCommon.RtlSqlException)authResult).item;
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.sqlServerErrorOccurredConnect) + Misc.nl + e.Message, Tabbles_decl.sd(Resource1.error));
            }
            else
            {
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.sqlServerErrorOccurredConnect), Tabbles_decl.sd(Resource1.error));
            }
            wndLog.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A SQL Server error of the login window is shown, and the window can be used again.
    /// </summary>
    internal sealed partial class ShowSqlErrorAsync
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.sqlServerErrorOccurredConnect) + Misc.nl + e.Message, Tabbles_decl.sd(Resource1.error));
            wndLog.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed class SqlErrorNotifier : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;
        public SqlException e;

        internal SqlErrorNotifier(wndLogin wndLog, SqlException e)
        {
            this.wndLog = wndLog;
            this.e = e;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.sqlServerErrorOccurredNormal) + Misc.nl + e.Message, Tabbles_decl.sd(Resource1.error));
            wndLog.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Waits for SqlLocalDB.exe to end, then tells from its exit code whether it failed.
    /// </summary>
    internal sealed partial class ProcessMonitor
    {
        public override FSharpAsync<FSharpOption<FSharpOption<Exception>>> Invoke(Unit unitVar)
        {
            TargetProcess.WaitForExit();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProcessExitCheck(TargetProcess));
        }
    }

    /// <summary>
    /// The results of the stored procedure that creates the local user.
    /// </summary>
    internal sealed class FailedResultUserExists : AsyncValue<createUserLocalRet> { internal FailedResultUserExists(createUserLocalRet v) : base(v) { } }

    internal sealed class FailedResultUserExists2 : AsyncValue<createUserLocalRet> { internal FailedResultUserExists2(createUserLocalRet v) : base(v) { } }

    internal sealed class SucceededResult : AsyncValue<createUserLocalRet> { internal SucceededResult(createUserLocalRet v) : base(v) { } }

    internal sealed class FailedResultSuperuserNotFound : AsyncValue<createUserLocalRet> { internal FailedResultSuperuserNotFound(createUserLocalRet v) : base(v) { } }

    // ---- creating and upgrading the database ----

    /// <summary>
    /// The pieces of a database script, split where the script says GO.
    /// </summary>
    internal static string[] ScriptPieces(string script)
    {
        if (script == null)
        {
            return new string[0];
        }
        return System.Text.RegularExpressions.Regex.Split(script, @"^\s*GO\s*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase)
            .Where(p => p.Trim() != "").ToArray();
    }

    /// <summary>
    /// Creates the database (or fills it) with the database's own creation script, piece by
    /// piece, while a progress bar shows how far it is.
    /// </summary>
    internal sealed class CreateDbDelayed : FSharpFunc<Unit, FSharpAsync<createDbResult>>
    {
        public createDbWhere createDbWhere;
        public bool justFillDbNotCreate;
        public string conStringNoDbTimeoutLungo;
        public string dbnameChosen;
        public Window wndLog;
        public bool createLoginWithRestrictedPermissions;

        internal CreateDbDelayed(createDbWhere createDbWhere, bool justFillDbNotCreate, string conStringNoDbTimeoutLungo, string dbnameChosen, Window wndLog, bool createLoginWithRestrictedPermissions)
        {
            this.createDbWhere = createDbWhere;
            this.justFillDbNotCreate = justFillDbNotCreate;
            this.conStringNoDbTimeoutLungo = conStringNoDbTimeoutLungo;
            this.dbnameChosen = dbnameChosen;
            this.wndLog = wndLog;
            this.createLoginWithRestrictedPermissions = createLoginWithRestrictedPermissions;
        }

        public override FSharpAsync<createDbResult> Invoke(Unit unitVar)
        {
            string[] pieces = ScriptPieces(ResourcesNotToLocalize.createDbPart2);
            string createDbScript = createDbWhere.IsCdbwLocal ? ResourcesNotToLocalize.createDbLocal : ResourcesNotToLocalize.createDb;
            if (pieces.Length == 0 || (!justFillDbNotCreate && string.IsNullOrWhiteSpace(createDbScript)))
            {
                return Tabbles_decl.fail2<FSharpAsync<createDbResult>>("the database's creation script is missing or empty");
            }
            FSharpFunc<CancellationToken, FSharpFunc<ProgressBar, FSharpAsync<createDbResult>>> work =
                CreateDbStepFunc<CancellationToken>(createDbWhere, justFillDbNotCreate, conStringNoDbTimeoutLungo, dbnameChosen, createLoginWithRestrictedPermissions, pieces);
            FSharpAsync<Tuple<bool, FSharpOption<createDbResult>>> run = progressBar.executeLongBlockingOperation(null, FSharpOption<double>.Some(pieces.Length),
                work, FSharpFunc<Unit, Unit>.FromConverter(u => null), null, FSharpOption<Window>.Some(wndLog));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(run, FSharpFunc<Tuple<bool, FSharpOption<createDbResult>>, FSharpAsync<createDbResult>>.FromConverter(r =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(r.Item2 != null ? r.Item2.Value : Tabbles_decl.fail2<createDbResult>("database creation cancelled"))));
        }
    }

    /// <summary>
    /// One run of the creation: connections to the server (without the database, and on Azure to
    /// the database) with the long and the short timeout; createDb (none when only filling), then
    /// the pieces of the schema. A connection string that does not parse ends it
    /// (ConnectionStringArgumentErrorAsync).
    /// </summary>
    internal sealed class CreateDbStepAsync<T> : OptimizedClosures.FSharpFunc<T, ProgressBar, FSharpAsync<createDbResult>>
    {
        public createDbWhere createDbWhere;
        public bool justFillDbNotCreate;
        public string conStringNoDbTimeoutLungo;
        public string dbnameChosen;
        public bool createLoginWithRestrictedPermissions;
        public string[] pieces;

        internal CreateDbStepAsync(createDbWhere createDbWhere, bool justFillDbNotCreate, string conStringNoDbTimeoutLungo, string dbnameChosen, bool createLoginWithRestrictedPermissions, string[] pieces)
        {
            this.createDbWhere = createDbWhere;
            this.justFillDbNotCreate = justFillDbNotCreate;
            this.conStringNoDbTimeoutLungo = conStringNoDbTimeoutLungo;
            this.dbnameChosen = dbnameChosen;
            this.createLoginWithRestrictedPermissions = createLoginWithRestrictedPermissions;
            this.pieces = pieces;
        }

        public override FSharpAsync<createDbResult> Invoke(T ct, ProgressBar pb)
        {
            SqlConnectionStringBuilder shortTimeout;
            try
            {
                shortTimeout = new SqlConnectionStringBuilder(conStringNoDbTimeoutLungo);
            }
            catch (ArgumentException e)
            {
                return ConnectionStringArgumentErrorAsync(e);
            }
            shortTimeout.ConnectTimeout = 9;
            SqlConnection conLungo = new SqlConnection(conStringNoDbTimeoutLungo);
            SqlConnection conBreve = new SqlConnection(shortTimeout.ConnectionString);
            // On Azure the pieces run on the database that the Azure tab's values name, with the
            // long and the short timeout as above.
            mainSplit2.createDbWhere.CdbwAzure azure = createDbWhere as mainSplit2.createDbWhere.CdbwAzure;
            FSharpOption<SqlConnection> conDbLungo = azure == null ? null : FSharpOption<SqlConnection>.Some(new SqlConnection(azure.conStringConDb));
            FSharpOption<SqlConnection> conDbBreve = azure == null ? null : FSharpOption<SqlConnection>.Some(new SqlConnection(new SqlConnectionStringBuilder(azure.conStringConDb) { ConnectTimeout = 9 }.ConnectionString));
            FSharpAsync<createDbResult> part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CreateOrFillDbAsync(createDbWhere, justFillDbNotCreate, dbnameChosen, conBreve));
            FSharpAsync<createDbResult> create = AsyncPrimitives.MakeAsync(new BindCreateDbResult2(part1, new ErrorHandlerFunc(createDbWhere, justFillDbNotCreate, dbnameChosen,
                createLoginWithRestrictedPermissions, pieces, pb, conLungo, conBreve, conDbLungo, conDbBreve)));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.TryFinally(create, FSharpFunc<Unit, Unit>.FromConverter(u =>
            {
                conLungo.Dispose();
                conBreve.Dispose();
                conDbLungo?.Value.Dispose();
                conDbBreve?.Value.Dispose();
                return null;
            }));
        }
    }

    internal sealed partial class BindStep5
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    internal sealed partial class UpgradeDbStepAsync<a>
    {
        public override FSharpAsync<upgradeDbResult> Invoke(a ct, ProgressBar pb) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CreateConnectionStep(conStringTimeoutLungo, dbname, pieces, pb));
    }

    /// <summary>
    /// Runs one piece of the upgrade script and moves the progress bar on.
    /// </summary>
    internal sealed class PieceExecutor : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar ProgressBar;
        public string piece;
        public SqlCommand Command;

        internal PieceExecutor(ProgressBar pb, string piece, SqlCommand cmd)
        {
            this.ProgressBar = pb;
            this.piece = piece;
            this.Command = cmd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Command.CommandText = piece;
            Command.ExecuteNonQuery();
            ProgressBar.Dispatcher.Invoke(new Action(() => ProgressBar.Value += 1.0));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Nothing follows a piece of the upgrade.
    /// </summary>
    internal static class PieceSteps
    {
        internal static readonly FSharpFunc<Unit, FSharpAsync<Unit>> NoFollowUp = FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
    }

    /// <summary>
    /// Upgrades the database: the scripts of the versions after the database's own run in one
    /// transaction, with a progress bar; a database already at the last version is left as is.
    /// </summary>
    internal sealed class UpgradeDbCoreDelayed : FSharpFunc<Unit, FSharpAsync<upgradeDbResult>>
    {
        public FSharpOption<Window> wndLog;
        public string conStringTimeoutLungo;
        public string dbname;

        internal UpgradeDbCoreDelayed(FSharpOption<Window> wndLog, string conStringTimeoutLungo, string dbname)
        {
            this.wndLog = wndLog;
            this.conStringTimeoutLungo = conStringTimeoutLungo;
            this.dbname = dbname;
        }

        public override FSharpAsync<upgradeDbResult> Invoke(Unit unitVar)
        {
            int version = 0;
            using (Db.tabblesEntities db = new Db.tabblesEntities(conStringTimeoutLungo))
            {
                try
                {
                    int? ver = null;
                    db.getDbVersion(ref ver);
                    version = ver ?? 0;
                }
                catch (SqlException e) when (e.Number == 2812)
                {
                    // The database predates the version procedure.
                }
            }
            FSharpList<string> pieces = FSharpList<string>.Empty;
            foreach (KeyValuePair<int, FSharpList<string>> kv in dbUpgrade.gScriptsToVersion.OrderByDescending(kv => kv.Key))
            {
                if (kv.Key > version)
                {
                    pieces = ListModule.Append(kv.Value, pieces);
                }
            }
            if (pieces.IsEmpty)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(upgradeDbResult.UdrOkUpgradedOk);
            }
            FSharpAsync<Tuple<bool, FSharpOption<upgradeDbResult>>> run = progressBar.executeLongBlockingOperation(null, FSharpOption<double>.Some(pieces.Length),
                CreateUpgradeDbStep<CancellationToken>(conStringTimeoutLungo, dbname, pieces), FSharpFunc<Unit, Unit>.FromConverter(u => null), null, wndLog);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(run, FSharpFunc<Tuple<bool, FSharpOption<upgradeDbResult>>, FSharpAsync<upgradeDbResult>>.FromConverter(r =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(r.Item2 != null ? r.Item2.Value : Tabbles_decl.fail2<upgradeDbResult>("database upgrade cancelled"))));
        }
    }

    /// <summary>
    /// Tells the user how the creation of the database ended (success is told by the step after
    /// this one).
    /// </summary>
    internal sealed partial class DbCreationContinuation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            string msg;
            switch (res.Tag)
            {
                case createDbResult.Tags.CdeOk:
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case createDbResult.Tags.CdeDatabaseWithThisNameAlreadyExists:
                case createDbResult.Tags.CdeMdfAlreadyExists:
                case createDbResult.Tags.CdeLoginAlreadyExists:
                case createDbResult.Tags.CdeDbIsAlreadyInitializedNotEmpty:
                    msg = Tabbles_decl.sd(Resource1.sqlServerErrorOccurredNormal) + Misc.nl + res.ToString();
                    break;
                case createDbResult.Tags.CdeSqlErrorGeneric:
                    msg = Tabbles_decl.sd(Resource1.sqlServerErrorOccurredNormal) + Misc.nl + ((createDbResult.CdeSqlErrorGeneric)res).item.Message;
                    break;
                default:
                    msg = Tabbles_decl.sd(Resource1.sqlServerErrorOccurredConnect) + Misc.nl + res.ToString();
                    break;
            }
            MessageBoxUtils.showWithOwner(wndLog, msg, Tabbles_decl.sd(Resource1.error));
            wndLog.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Tells the user how the upgrade of the database ended.
    /// </summary>
    internal sealed partial class UpgradeDbContinuation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (res is upgradeDbResult.UdrTriedToUpgradeButFailedPart2)
            {
                Exception e = ((upgradeDbResult.UdrTriedToUpgradeButFailedPart2)res).item;
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.sqlServerErrorOccurredNormal) + Misc.nl + e.Message, Tabbles_decl.sd(Resource1.error));
            }
            else
            {
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.success), Tabbles_decl.sd(Resource1.success));
            }
            wndLog.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    // ---- elements of the tabbles ----

    /// <summary>
    /// The small element that stands for a tabble in lists and menus, made without loading the
    /// tabble's picture.
    /// </summary>
    public static FSharpAsync<FrameworkElement> uiCreateTabbleNucleusForLowMemoryOfAk(Tabbles_decl.phTabble ak, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TabbleDispatcher(ak, uid, dat));

    /// <summary>
    /// A round nucleus in the tabble's colour.
    /// </summary>
    internal static FrameworkElement RoundNucleusOf(Tabbles_decl.initTabbleElementData dat)
    {
        ucTabbleNucleusRound uc = new ucTabbleNucleusRound();
        uc.itnHandVisible = false;
        uc.itnSelected = false;
        uc.itnColor = Tabbles_decl.windowsColorOfColor(dat.uiuTextColor);
        return uc;
    }

    internal static FrameworkElement CreateTabbleElement(Tabbles_decl.initTabbleElementData dat, Unit unitVar) => RoundNucleusOf(dat);

    internal static FrameworkElement create_defaultClickedFromUI(Tabbles_decl.initTabbleElementData dat, Unit unitVar) => RoundNucleusOf(dat);

    /// <summary>
    /// A folder whose drive cannot be told: the plain folder nucleus.
    /// </summary>
    internal static FrameworkElement PlainFolderNucleus(Unit unitVar) => new ucTabbleNucleusFolder();

    /// <summary>
    /// A drive, in the tabble's colour.
    /// </summary>
    internal static FrameworkElement DriveNucleusInColor(Tabbles_decl.initTabbleElementData dat, ucTabbleNucleusDisk model)
    {
        model.itnColor = Tabbles_decl.windowsColorOfColor(dat.uiuTextColor);
        return model;
    }

    /// <summary>
    /// The picture of a combination of tabbles in the history menu (set at start-up).
    /// </summary>
    public static System.Windows.Media.Imaging.BitmapImage g_bi_combine { get; set; } = null;

    // ---- the double click on the tabbles of a file panel ----

    /// <summary>
    /// When (Environment.TickCount) the left button went down last, and on what.
    /// </summary>
    public static int g_time_left_mouse_button { get; set; } = 0;

    public static FSharpOption<UIElement> gLastUIElementDoubleClicked { get; set; } = null;

    /// <summary>
    /// Adds the tabbles to the address bar of the panel and searches again.
    /// </summary>
    public static FSharpAsync<Unit> aggiungi_tabbles_all_atb_fp_aka(FSharpList<Misc.AkaEntry> akas, wnd_file_panel fp,
        FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp,
        Tabbles_decl.userData uid) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ComboSearchStarter(akas, fp, createComboSearchFp, uid));

    /// <summary>
    /// The combined search of the panel's tabbles and the new ones, the text filter kept.
    /// </summary>
    internal sealed partial class ComboSearchStarter
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<Misc.AkaEntry> current = ListModule.Map(FSharpFunc<Tabbles_decl.activeTabbleAndData, Misc.AkaEntry>.FromConverter(at =>
                new Misc.AkaEntry(at.atdAt.CurrentTab, Tabbles_decl.what_canvas_to_put_tabble_into.NewWctpti_file_panel(null), Misc.ListItemOrigin.AkpOther, at.atdData, true)), fp.ats);
            FSharpList<Misc.AkaEntry> all = ListModule.Append(current, akas);
            return createComboSearchFp.Invoke(false).Invoke(all).Invoke(false).Invoke(fp).Invoke(uid);
        }
    }

    // ---- sorting the items of a panel ----

    /// <summary>
    /// The item with its date of last change and its name; a file not on disk has no date.
    /// </summary>
    internal static FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> annotateCtWithModificationDateAndName<T, TProvider>(T now, TProvider provider, Tabbles_decl.ctInDbFormat ct)
    {
        string name = Misc.getNameOfLogicalTaggable(ct);
        Tabbles_decl.ctInDbFormat.CtFile file = ct as Tabbles_decl.ctInDbFormat.CtFile;
        FSharpOption<DateTime> date = null;
        if (file != null)
        {
            try
            {
                DateTime d = file.Item.fiIsDir ? System.IO.Directory.GetLastWriteTime(file.Item.fiPath) : System.IO.File.GetLastWriteTime(file.Item.fiPath);
                date = d.Year > 1601 ? FSharpOption<DateTime>.Some(d) : null;
            }
            catch (Exception)
            {
            }
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>(ct, date, name));
    }

    /// <summary>
    /// The items sorted by name, after checking (when asked) that the panel is still the user's.
    /// </summary>
    internal sealed partial class DeferredCtListState<a>
    {
        public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> check = funThatThrowsIfYouLostAccessToThisFp != null ? funThatThrowsIfYouLostAccessToThisFp.Value.Invoke(null) : ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(check, FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>>.FromConverter(u =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(SortByName(cts))));
        }
    }

    internal static FSharpList<Tabbles_decl.ctInDbFormat> SortByName(FSharpList<Tabbles_decl.ctInDbFormat> cts)
    {
        FSharpList<Tuple<Tabbles_decl.ctInDbFormat, string>> named = ListModule.Map(PairWithLogicalName.LogicalNamePairer, cts);
        FSharpList<Tuple<Tabbles_decl.ctInDbFormat, string>> sorted = ListModule.SortWith(FSharpFunc<Tuple<Tabbles_decl.ctInDbFormat, string>, FSharpFunc<Tuple<Tabbles_decl.ctInDbFormat, string>, int>>.FromConverter(x =>
            FSharpFunc<Tuple<Tabbles_decl.ctInDbFormat, string>, int>.FromConverter(y => Misc.ct_comparison_alphabetic(x.Item1, x.Item2, y.Item1, y.Item2))), named);
        return ListModule.Map(TakeCtFromNamedPair.NamedPairCtSelector, sorted);
    }

    internal sealed partial class DeferredCtSnapshot<a>
    {
        public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(Unit unitVar) => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(CtItems);
    }

    /// <summary>
    /// The files and folders in the folders of the panel.
    /// </summary>
    internal sealed partial class LoadTabblesClosure
    {
        public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(Unit unitVar)
        {
            FSharpList<Tabbles_decl.ctInDbFormat> cts = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
            foreach (Tabbles_decl.logicalFolderShortcut f in openFshortcuts)
            {
                System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(f.lfPath);
                if (!dir.Exists)
                {
                    continue;
                }
                foreach (System.IO.FileSystemInfo e in dir.EnumerateFileSystemInfos())
                {
                    bool isDir = (e.Attributes & System.IO.FileAttributes.Directory) != 0;
                    cts = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(e.FullName, f.lfMachineName, Misc.getUid().udOrganization, isDir)), cts);
                }
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.Reverse(cts));
        }
    }

    internal sealed partial class CtsFromFolderHolder
    {
        public override FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return<dbFunctionsWithTransactions.ctsFromFolders>(new dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte(ctsFromFolder));
    }

    /// <summary>
    /// The items of the folders open in the panel, filtered by the panel's text and sorted when
    /// asked.
    /// </summary>
    internal sealed partial class FileFilterContext<a>
    {
        public override FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders> Invoke(Unit unitVar)
        {
            FSharpList<Tabbles_decl.logicalFolderShortcut> folders = FSharpList<Tabbles_decl.logicalFolderShortcut>.Empty;
            foreach (Tabbles_decl.activeTabbleAndData at in fp.ats)
            {
                Tabbles_decl.phTabble.PhysicalSetCase pts = at.atdAt.CurrentTab as Tabbles_decl.phTabble.PhysicalSetCase;
                if (pts != null && pts.Item is Tabbles_decl.physicalTabbleSet.PtsFolder)
                {
                    folders = FSharpList<Tabbles_decl.logicalFolderShortcut>.Cons(((Tabbles_decl.physicalTabbleSet.PtsFolder)pts.Item).Item, folders);
                }
            }
            if (folders.IsEmpty)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(dbFunctionsWithTransactions.ctsFromFolders.NonCiSonoCartelleAperte);
            }
            string filter = file_filter_untrimmed.Trim();
            FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> load = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadTabblesClosure(fp, FSharpList<Tabbles_decl.physicalTabbleSet>.Empty, folders));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(load, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders>>.FromConverter(cts =>
            {
                FSharpList<Tabbles_decl.ctInDbFormat> kept = filter == "" ? cts : ListModule.Filter(FSharpFunc<Tabbles_decl.ctInDbFormat, bool>.FromConverter(ct =>
                    Misc.getNameOfLogicalTaggable(ct).IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0), cts);
                FSharpList<Tabbles_decl.ctInDbFormat> result = faiIlSortingDeiFile ? SortByName(kept) : kept;
                dbFunctionsWithTransactions.ctsFromFolders r = folders.Length == fp.ats.Length
                    ? (dbFunctionsWithTransactions.ctsFromFolders)new dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte(result)
                    : new dbFunctionsWithTransactions.ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro(result);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(r);
            }));
        }
    }

    internal sealed partial class FolderScanContinuation<a>
    {
        public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;
        public wnd_file_panel fp;
        public a dp;
        public Tabbles_decl.userData uid;
        public bool faiIlSortingDeiFile;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder;

        internal FolderScanContinuation(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, a dp, Tabbles_decl.userData uid, bool faiIlSortingDeiFile, FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.fp = fp;
            this.dp = dp;
            this.uid = uid;
            this.faiIlSortingDeiFile = faiIlSortingDeiFile;
            this.ctsFromFolder = ctsFromFolder;
        }
    }

    /// <summary>
    /// The items of the folders, sorted when asked.
    /// </summary>
    internal sealed class SortingDecisionWorkflow<a> : AsyncThen<FSharpList<Tabbles_decl.ctInDbFormat>>
    {
        internal SortingDecisionWorkflow(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, a dp, Tabbles_decl.userData uid, bool faiIlSortingDeiFile, FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder)
            : base(faiIlSortingDeiFile ? sortCtsBg(funThatThrowsIfYouLostAccessToThisFp, fp, dp, ctsFromFolder, uid) : ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ctsFromFolder))
        {
        }
    }

    /// <summary>
    /// The items of folders that are the only ones open.
    /// </summary>
    internal sealed class FoldersWorkflowStarter : FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders>>
    {
        internal static readonly FoldersWorkflowStarter Instance = new FoldersWorkflowStarter();

        public override FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> cts) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return<dbFunctionsWithTransactions.ctsFromFolders>(new dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte(cts));
    }

    /// <summary>
    /// The name a file is sorted by when its entry could not be read: the last part of its
    /// path, or the whole path when the path holds characters that Path.GetFileName refuses.
    /// </summary>
    internal static string sortNameOfUnreadableFile(Tabbles_decl.fileInDbFormat fi)
    {
        try
        {
            return System.IO.Path.GetFileName(fi.fiPath);
        }
        catch (ArgumentException)
        {
            return fi.fiPath;
        }
    }

    /// <summary>
    /// A file whose date cannot be read (sort by date) is sorted as if it had none, under its
    /// file name.
    /// </summary>
    internal static FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> UnreadableFileSortEntry(Tabbles_decl.ctInDbFormat ct, Tabbles_decl.fileInDbFormat fi, Exception x) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>(ct, null, sortNameOfUnreadableFile(fi)));

    /// <summary>
    /// The same fallback for the other sorting pass: a file whose entry cannot be read gets no
    /// date and its file name.
    /// </summary>
    internal static FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> UnreadableFileSortEntry2(Tabbles_decl.ctInDbFormat ct, Tabbles_decl.fileInDbFormat fi, Exception x) =>
        UnreadableFileSortEntry(ct, fi, x);

    // ---- the history menu ----

    /// <summary>
    /// A copy of the dictionary, taken under critSec so that the menu reads a stable snapshot.
    /// </summary>
    internal static class CloneDictionary<K, V>
    {
        internal static Dictionary<K, V> Clone(Dictionary<K, V> d) => new Dictionary<K, V>(d);
    }

    /// <summary>
    /// Whether the location is the one the panel shows now (it is then left out of its history).
    /// </summary>
    internal static bool IsPanelsCurrentLocation(FSharpOption<wnd_file_panel> mfp, Tabbles_decl.formula_key key)
    {
        if (mfp == null)
        {
            return false;
        }
        FSharpList<Tabbles_decl.phTabble> shown = ListModule.Map(FSharpFunc<Tabbles_decl.activeTabbleAndData, Tabbles_decl.phTabble>.FromConverter(at => at.atdAt.CurrentTab), mfp.Value.ats);
        FSharpList<Tabbles_decl.phTabble> mine = key is Tabbles_decl.formula_key.FkCombo ? ((Tabbles_decl.formula_key.FkCombo)key).Item
            : FSharpList<Tabbles_decl.phTabble>.Cons(((Tabbles_decl.formula_key.FkTabble)key).Item, FSharpList<Tabbles_decl.phTabble>.Empty);
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ListModule.Sort(shown), ListModule.Sort(mine));
    }

    /// <summary>
    /// Fills the menu with the locations visited last (most recent first).
    /// </summary>
    internal sealed partial class SearchDictionaryClosure<a, b, c>
    {
        public override FSharpAsync<Unit> Invoke(Dictionary<Tabbles_decl.formula_key, Misc.historyData> history)
        {
            FSharpList<Tuple<Tabbles_decl.formula_key, Misc.historyData>> entries = FSharpList<Tuple<Tabbles_decl.formula_key, Misc.historyData>>.Empty;
            foreach (KeyValuePair<Tabbles_decl.formula_key, Misc.historyData> kv in history)
            {
                entries = FSharpList<Tuple<Tabbles_decl.formula_key, Misc.historyData>>.Cons(new Tuple<Tabbles_decl.formula_key, Misc.historyData>(kv.Key, kv.Value), entries);
            }
            entries = ListModule.Filter(HistoryKeyPredicate.Instance, ListModule.Filter(new ExcludeMfpPredicate(FilePanelOption), entries));
            entries = ListModule.Truncate(20, ListModule.SortWith(HistoryComparerFactory.Instance, entries));
            MenuContainer.Items.Clear();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For(entries, new FormulaMenuItemFactory<a, b, c>(activateSearchDesktop, activateSearchFp, createComboSearchFp, MenuContainer, FilePanelOption, uid));
        }
    }

    /// <summary>
    /// Lists the locations in the menu, by their text.
    /// </summary>
    internal sealed partial class MenuPopulateAsync
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            MenuContainer.Items.Clear();
            foreach (Tuple<Tabbles_decl.formula_key, Misc.historyData> fk in FormulaKeys)
            {
                MenuContainer.Items.Add(new MenuItem { Header = Misc.string_of_formula_for_menu(fk.Item1, uid), Tag = fk });
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Adds or removes a handler of one event of one element: the add and remove steps that
    /// RuntimeHelpers.CreateEvent takes.
    /// </summary>
    internal class EventHook<H> : FSharpFunc<H, Unit>
    {
        public Action<H> hook;

        internal EventHook(Action<H> hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(H h)
        {
            hook(h);
            return null;
        }
    }

    internal sealed class MenuItemClickAttacher : EventHook<RoutedEventHandler> { internal MenuItemClickAttacher(MenuItem x) : base(h => x.Click += h) { } }
    internal sealed class MenuItemClickDetacher : EventHook<RoutedEventHandler> { internal MenuItemClickDetacher(MenuItem x) : base(h => x.Click -= h) { } }

    // ---- colours, groups and sharing of the tabbles ----

    /// <summary>
    /// The colours of the user's palette.
    /// </summary>
    internal static FSharpList<Db.getColorsInPaletteOfUserSortedResult> PaletteOf(Db.tabblesEntities db, Tabbles_decl.userData uid) =>
        ListModule.OfSeq(db.getColorsInPaletteOfUserSorted(uid.udUid));

    internal sealed partial class ColorPaletteFetch
    {
        public override FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(PaletteOf(Entities, uid));
    }

    internal partial class ColorsForUserClosure
    {
        public override FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(PaletteOf(dd, uid));
    }

    internal sealed partial class DelayedColorQuery
    {
        public override FSharpAsync<FSharpList<Db.getColorDataResult>> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.OfSeq(Entities.getColorData(CategoryId)));
    }

    /// <summary>
    /// The groups of the user.
    /// </summary>
    internal sealed partial class UserGroupsFetch
    {
        public override FSharpAsync<FSharpList<Db.getGroupsOfUserResult>> Invoke(Unit unitVar)
        {
            int? noAuth = null;
            FSharpList<Db.getGroupsOfUserResult> groups = ListModule.OfSeq(dd.getGroupsOfUser(ud.udUserName, ud.udPassword, ref noAuth));
            Misc.failIfNoAuth(noAuth);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(groups);
        }
    }

    /// <summary>
    /// The groups the user may give the tag to, with the tag's current rights in each.
    /// </summary>
    internal static FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult> GroupsForTag(Db.tabblesEntities dd, Tabbles_decl.phTag tag, Tabbles_decl.userData ud)
    {
        int? noAuth = null;
        FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult> groups = ListModule.OfSeq(dd.getGroupsThatUserCanAssignToTabble(tag.pgName, tag.pgIdOwner, ud.udUserName, ud.udPassword, ref noAuth));
        Misc.failIfNoAuth(noAuth);
        return groups;
    }

    internal sealed partial class GroupsFetchBinder
    {
        public override FSharpAsync<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(GroupsForTag(dd, tag, ud));
    }

    internal sealed partial class GroupsQuery
    {
        public override FSharpAsync<FSharpOption<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>>> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpOption<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>>.Some(GroupsForTag(Context, tag, Misc.getUid())));
    }

    /// <summary>
    /// The rights that the check boxes of the groups list give: (group, read, write).
    /// </summary>
    internal static IEnumerable<Tuple<int, bool, bool>> CheckedGroups(wnd_change_category wnd)
    {
        List<Tuple<int, bool, bool>> groups = new List<Tuple<int, bool, bool>>();
        foreach (object o in wnd.lbGroups.Items)
        {
            ucGroupCheckedListItem g = o as ucGroupCheckedListItem;
            if (g != null)
            {
                groups.Add(new Tuple<int, bool, bool>(g.groupId, g.chkR.IsChecked == true, g.chkW.IsChecked == true));
            }
        }
        return groups;
    }

    /// <summary>
    /// Shares the tag with the groups as checked, then tells how it went.
    /// </summary>
    internal sealed partial class TagApplyClosure
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
            AsyncPrimitives.MakeAsync(new ShareResultBindAsync(dbFunctionsWithTransactions.shareTabbleWithGroups(alsoApplyToDescendants, CheckedGroups(wnd), tag), new ShareTagContinuation(wnd)));
    }

    /// <summary>
    /// Shares all the user's tags with the groups as checked, then tells how it went.
    /// </summary>
    internal sealed partial class DelayedWindowWorkflow
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
            AsyncPrimitives.MakeAsync(new ShareAllTagsBind(dbFunctionsWithTransactions.shareAllYourTags(CheckedGroups(wnd)), new ShareAllTagsWorkflow(wnd)));
    }

    /// <summary>
    /// Gives each tabble the colour chosen in the window (ColorChangeStep, one after the other),
    /// then the desktop and the file panels show those whose colour changed (ColorChangeNotifier).
    /// </summary>
    internal sealed partial class TabbleUpdateState<TUid, TValue>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tabbles_decl.categOptWithData cat = (wnd.cmb_cat.SelectedItem as cat_combo_item_color_option)?.cat ?? Tabbles_decl.categOptWithData.Cow_none;
            FSharpAsync<FSharpList<Tabbles_decl.phTabble>> changed = Misc.selsomAsync(Misc.execTasks(ListModule.Map(FSharpFunc<Misc.AkaEntry, FSharpAsync<FSharpOption<Tabbles_decl.phTabble>>>.FromConverter(a =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColorChangeStep(cat, a))), ists_non_neg)));
            return AsyncPrimitives.MakeAsync(new TabbleListBindStep(changed, new ColorChangeNotifier<TUid, TValue>(onAksModifiedInDbUpdateDesktopAndFps, ists_non_neg, uid)));
        }
    }

    internal sealed partial class NotifyAksModifiedContinuation<TUid, TInfo>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // No tabble took the colour (none chosen, or not a tag nor an extension): nothing to redraw,
            // and the redraw refuses an empty list.
            if (aksCheHannoCambiatoColore.IsEmpty)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<TInfo>, Misc.bringIntoView>> changed = ListModule.Map(FSharpFunc<Tabbles_decl.phTabble, Tuple<Tabbles_decl.phTabble, FSharpOption<TInfo>, Misc.bringIntoView>>.FromConverter(ak =>
                new Tuple<Tabbles_decl.phTabble, FSharpOption<TInfo>, Misc.bringIntoView>(ak, null, Misc.bringIntoView.DoNotBringIntoView)), aksCheHannoCambiatoColore);
            return onAksModifiedInDbUpdateDesktopAndFps.Invoke(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.NonAggiornareLAlberoDeiTabbleELoroRelazioni).Invoke(changed).Invoke(uid);
        }
    }

    /// <summary>
    /// Once the tree of the tabbles is known again, the desktop and the panels are redrawn.
    /// </summary>
    internal sealed partial class TabbleTreeUpdater<TItem>
    {
        public override FSharpAsync<Unit> Invoke(FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> tree) =>
            onAksModifiedInDbUpdateDesktopAndFps.Invoke(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.NonAggiornareLAlberoDeiTabbleELoroRelazioni)
                .Invoke(FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<TItem>, Misc.bringIntoView>>.Empty).Invoke(uid);
    }

    /// <summary>
    /// Puts the colours of the palette in a list or combo, one item each, in place of what it held.
    /// </summary>
    internal static void FillColorItems(ItemCollection items, IEnumerable<Db.getColorsInPaletteOfUserSortedResult> colors)
    {
        items.Clear();
        foreach (Db.getColorsInPaletteOfUserSortedResult c in colors)
        {
            cat_combo_item_color item = new cat_combo_item_color();
            item.cat = c.id;
            item.rect.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(c.r, c.g, c.b));
            item.lbl.Text = c.name;
            items.Add(item);
        }
    }

    /// <summary>
    /// Fills the list of the colours window.
    /// </summary>
    internal sealed class ManageColorsListFiller : FSharpFunc<FSharpList<Db.getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>>
    {
        public wnd_manage_colors ManageColorsWindow;

        internal ManageColorsListFiller(wnd_manage_colors w)
        {
            this.ManageColorsWindow = w;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Db.getColorsInPaletteOfUserSortedResult> colors)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u =>
            {
                FillColorItems(ManageColorsWindow.lb.Items, colors);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
        }
    }

    /// <summary>
    /// The list of the colours window, read again.
    /// </summary>
    internal static FSharpAsync<Unit> color_editing_bottom_panel(Tabbles_decl.userData uid, wnd_manage_colors w, Unit unitVar) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColorListDialogLoader(uid, w));

    /// <summary>
    /// Whether the character may stand in a database name.
    /// </summary>
    internal sealed class DbNameCharPredicate : FSharpFunc<char, bool>
    {
        internal static readonly DbNameCharPredicate Instance = new DbNameCharPredicate();

        public override bool Invoke(char c) => char.IsLetterOrDigit(c) || c == '_';
    }

    /// <summary>
    /// A tabble that is a condition (not a set of items) makes a combination that the history
    /// does not list.
    /// </summary>
    internal sealed class FormulaMatchPredicate : FSharpFunc<Tabbles_decl.phTabble, bool>
    {
        internal static readonly FormulaMatchPredicate Instance = new FormulaMatchPredicate();

        public override bool Invoke(Tabbles_decl.phTabble ak) => ak is Tabbles_decl.phTabble.PhysicalWhereCase;
    }

    internal static class DelayUnitBody { internal static readonly UnitAsyncFactory Instance = UnitAsyncFactory.Instance; }
    internal static class UnitAsyncFactory3 { internal static readonly UnitAsyncFactory Instance = UnitAsyncFactory.Instance; }

    internal sealed class CategoryResultYield : AsyncValue<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>> { internal CategoryResultYield(Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> v) : base(v) { } }

    internal sealed class CategoryResultReturn : AsyncValue<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>> { internal CategoryResultReturn(Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int> v) : base(v) { } }

    internal sealed class CategoryToColorBind : AsyncBinding<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>, Tuple<byte?, byte?, byte?, string, int?>> { internal CategoryToColorBind(FSharpAsync<Tuple<byte?, byte?, byte?, string, int?>> c, FSharpFunc<Tuple<byte?, byte?, byte?, string, int?>, FSharpAsync<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>> b) : base(c, b) { } }

    internal sealed class CategoryBindContinuation : AsyncBinding<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>, Tuple<byte?, byte?, byte?, string, int?, int>> { internal CategoryBindContinuation(FSharpAsync<Tuple<byte?, byte?, byte?, string, int?, int>> c, FSharpFunc<Tuple<byte?, byte?, byte?, string, int?, int>, FSharpAsync<Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>>> b) : base(c, b) { } }

    /// <summary>
    /// The OK button of the tabble's properties closes the window as accepted.
    /// </summary>
    internal sealed partial class WindowHolder
    {
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> close = AsyncPrimitives.MakeAsync(new TryWithAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CloseWindowWithSuccess(wnd))));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(close), null);
        }
    }

    // ---- the quick dialog ----

    /// <summary>
    /// The recent tabbles of the quick dialog that suit what the user is doing (tagging or
    /// opening).
    /// </summary>
    internal sealed partial class SortedTabbleListSupplier
    {
        public override FSharpList<Tabbles_decl.logicalTabbleWithInitData> Invoke(Unit unitVar) =>
            ListModule.Filter(FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, bool>.FromConverter(lti =>
                akIsCompatibleWithUsersGoalOfTaggingOrOpening(uid, ccsddt, lti.ltiLt)), fksOrdinati);
    }

    /// <summary>
    /// The selectable tabbles shown in the panel: its address bar.
    /// </summary>
    internal sealed partial class SelectableTabbleListThunk
    {
        public override FSharpAsync<FSharpList<ISelectableTabble>> Invoke(Unit unitVar)
        {
            FSharpList<ISelectableTabble> ists = FSharpList<ISelectableTabble>.Empty;
            foreach (UIElement block in filePanel.sp_atb.Children)
            {
                atb_block ab = block as atb_block;
                if (ab != null && ab.sp.Children.Count > 0 && ab.sp.Children[0] is ISelectableTabble)
                {
                    ists = FSharpList<ISelectableTabble>.Cons((ISelectableTabble)ab.sp.Children[0], ists);
                }
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.Reverse(ists));
        }
    }

    internal sealed partial class FilePanelHolder
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FilePanel.Activate();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A copy to the clipboard that failed is told.
    /// </summary>
    internal sealed partial class ContinueWithCopyResult
    {
        public override FSharpAsync<Unit> Invoke(bool copied)
        {
            if (!copied)
            {
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.yourWindowsClipboardIsNotWorkingAtThisTime), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class ComboItemsBinder
    {
        public override FSharpAsync<FSharpList<cat_combo_item_color_option>> Invoke(FSharpList<Db.getColorsInPaletteOfUserSortedResult> colors) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.Map(FSharpFunc<Db.getColorsInPaletteOfUserSortedResult, cat_combo_item_color_option>.FromConverter(c =>
            {
                System.Windows.Media.Color color = System.Windows.Media.Color.FromRgb(c.r, c.g, c.b);
                cat_combo_item_color_option item = new cat_combo_item_color_option();
                item.cat = Tabbles_decl.categOptWithData.NewCow_some(c.id, color, c.name == null ? null : FSharpOption<string>.Some(c.name));
                item.rect.Fill = new System.Windows.Media.SolidColorBrush(color);
                item.lbl.Text = c.name;
                return item;
            }), colors));
    }

    /// <summary>
    /// Opens the window that manages the user's colours over <paramref name="owner"/>: the
    /// colours are loaded in the background, then the window is shown as a dialog with its new,
    /// edit and delete buttons wired. Ends when the window closes.
    /// </summary>
    public static FSharpAsync<Unit> show_manage_color_window(Window owner, Tabbles_decl.userData uid) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new OpenColorWindowStep(owner, uid));

    /// <summary>
    /// The tag of a selection made of one tag only; None for several tabbles, for a tabble that
    /// is not a tag, and for the other cases of tabblesToAlter.
    /// </summary>
    internal static FSharpOption<Tabbles_decl.phTag> singleTagOfTabblesToAlter(Misc.tabblesToAlter tabbles)
    {
        Misc.tabblesToAlter.TalTheseTabbles these = tabbles as Misc.tabblesToAlter.TalTheseTabbles;
        if (these == null)
        {
            return null;
        }
        FSharpList<Misc.AkaEntry> aks = these.item.Tabbles;
        if (aks.IsEmpty || !aks.Tail.IsEmpty)
        {
            return null;
        }
        Tabbles_decl.phTabble.PhysicalSetCase pts = aks.Head.Tabble as Tabbles_decl.phTabble.PhysicalSetCase;
        Tabbles_decl.physicalTabbleSet.PtsTag tag = pts == null ? null : pts.Item as Tabbles_decl.physicalTabbleSet.PtsTag;
        return tag == null ? null : FSharpOption<Tabbles_decl.phTag>.Some(tag.Item);
    }

    /// <summary>
    /// The start of the tabble properties dialog: it finds the single tag of the selection, if
    /// any, loads the groups that can be given to it and the user's colour palette, works out the
    /// colour the selection has now, and then opens the dialog with all of it
    /// (CategoryChangeHandler).
    /// </summary>
    internal sealed class TabblePropertiesDialogWorkflow<a, b> : FSharpFunc<Unit, FSharpAsync<Unit>> where a : Window
    {
        public Misc.tabblesToAlter tabbles;
        public FSharpFunc<Unit, Unit> close_dialog_if_open;
        public FSharpOption<a> mfp2;
        public FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        public FSharpFunc<Unit, Unit> cleanupCode;

        internal TabblePropertiesDialogWorkflow(Misc.tabblesToAlter tabbles, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpOption<a> mfp2,
            FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps,
            FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.tabbles = tabbles;
            this.close_dialog_if_open = close_dialog_if_open;
            this.mfp2 = mfp2;
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            Tabbles_decl.userData uid = Misc.getUid();
            FSharpOption<Tabbles_decl.phTag> isSingleTag = singleTagOfTabblesToAlter(tabbles);
            return builder.Bind(builder.Delay(new GroupsForOptionalTag(isSingleTag)), FSharpFunc<FSharpOption<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>>, FSharpAsync<Unit>>.FromConverter(groups =>
                builder.Bind(builder.Delay(new ColorsForUserCall(uid)), FSharpFunc<FSharpList<Db.getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>>.FromConverter(colors =>
                    builder.Bind(builder.Delay(TabblesCategoryResolver(tabbles, null)),
                        new CategoryChangeHandler<a, b>(tabbles, close_dialog_if_open, mfp2, onAksModifiedInDbUpdateDesktopAndFps, cleanupCode, uid, isSingleTag, groups, colors))))));
        }
    }
}
