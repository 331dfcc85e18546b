using System;
using System.Collections;
using System.Data.SqlClient;
using Microsoft.FSharp.Core;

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
    public sealed class setTabblesAsDefaultDatabase : FsStructural<setTabblesAsDefaultDatabase>
    {
        private setTabblesAsDefaultDatabase(int tag) : base(tag)
        {
        }

        public static setTabblesAsDefaultDatabase SetTabblesAsDefaultDatabase { get; } = new setTabblesAsDefaultDatabase(0);
        public static setTabblesAsDefaultDatabase DoNotSetAnyDefaultDatabase_ItWontFindStoredProcedures { get; } = new setTabblesAsDefaultDatabase(1);
        public bool IsSetTabblesAsDefaultDatabase => Tag == 0;
    }

    /// <summary>
    /// A connection string (tag 0), or the first field found missing or invalid (tags 1 to 4).
    /// </summary>
    public class createConnectionStringResult : FsStructural<createConnectionStringResult>
    {
        public static class Tags
        {
            public const int Ok = 0;
            public const int InvalidServerNotSpecified = 1;
            public const int InvalidSqlSaLoginNameNotSpecified = 2;
            public const int InvalidSqlSaPwdNotSpecified = 3;
            public const int InvalidDbNameNotValid = 4;
        }

        internal createConnectionStringResult(int tag) : base(tag)
        {
        }

        public static createConnectionStringResult NewCsrOk(string item) => new Ok(item);
        public static createConnectionStringResult CsrErrorNoServerSpecified { get; } = new createConnectionStringResult(Tags.InvalidServerNotSpecified);
        public static createConnectionStringResult CsrErrorNoUserNameSpecified { get; } = new createConnectionStringResult(Tags.InvalidSqlSaLoginNameNotSpecified);
        public static createConnectionStringResult CsrErrorNoPwdSpecified { get; } = new createConnectionStringResult(Tags.InvalidSqlSaPwdNotSpecified);
        public static createConnectionStringResult CsrErrorDbNameInvalid { get; } = new createConnectionStringResult(Tags.InvalidDbNameNotValid);

        public sealed class Ok : createConnectionStringResult
        {
            internal readonly string item;

            internal Ok(string item) : base(Tags.Ok)
            {
                this.item = item;
            }

            public string Item => item;
        }
    }

    /// <summary>
    /// What the web service answered when asked for the cloud's SQL server, or why it could not
    /// be asked.
    /// </summary>
    public class getConnectionStringResult : FsStructural<getConnectionStringResult>
    {
        internal getConnectionStringResult(int tag) : base(tag)
        {
        }

        public static getConnectionStringResult NewGcsOk(CrashReport.TabblesServ.Tabbles4CloudSqlServerData item) => new GcsOk(item);
        public static getConnectionStringResult NewGcsErrorOther(Exception item) => new GcsErrorOther(item);
        public static getConnectionStringResult NewGcsProxyBlocked(string item) => new GcsProxyBlocked(item);
        public static getConnectionStringResult NewGcsEndpointNotFoundMaybeFirewallToWebService(string item) => new GcsEndpointNotFoundMaybeFirewallToWebService(item);
        public static getConnectionStringResult GcsTimeOutWebService { get; } = new getConnectionStringResult(4);

        public sealed class GcsOk : getConnectionStringResult
        {
            internal readonly CrashReport.TabblesServ.Tabbles4CloudSqlServerData item;

            internal GcsOk(CrashReport.TabblesServ.Tabbles4CloudSqlServerData item) : base(0)
            {
                this.item = item;
            }

            public CrashReport.TabblesServ.Tabbles4CloudSqlServerData Item => item;
        }

        public sealed class GcsErrorOther : getConnectionStringResult
        {
            internal readonly Exception item;

            internal GcsErrorOther(Exception item) : base(1)
            {
                this.item = item;
            }

            public Exception Item => item;
        }

        public sealed class GcsProxyBlocked : getConnectionStringResult
        {
            internal readonly string item;

            internal GcsProxyBlocked(string item) : base(2)
            {
                this.item = item;
            }

            public string Item => item;
        }

        public sealed class GcsEndpointNotFoundMaybeFirewallToWebService : getConnectionStringResult
        {
            internal readonly string item;

            internal GcsEndpointNotFoundMaybeFirewallToWebService(string item) : base(3)
            {
                this.item = item;
            }

            public string Item => item;
        }
    }

    /// <summary>
    /// How a login attempt ended: the user check ran (its authResult), or SQL Server failed.
    /// </summary>
    public class resultTryLoginCommon : FsStructural<resultTryLoginCommon>
    {
        public static class Tags
        {
            public const int RtlAuthFinished = 0;
            public const int RtlSqlException = 1;
            public const int RtlNetError = 2;
            public const int RtlUsernameNotFound = 3;
            public const int RtlWrongPassword = 4;
        }

        internal resultTryLoginCommon(int tag) : base(tag)
        {
        }

        public static resultTryLoginCommon NewRtlAuthFinished(dbFunctionsWithTransactions.authResult item) => new RtlAuthFinished(item);
        public static resultTryLoginCommon NewRtlSqlException(SqlException item) => new RtlSqlException(item);
        public static resultTryLoginCommon RtlNetError { get; } = new resultTryLoginCommon(Tags.RtlNetError);
        public static resultTryLoginCommon RtlUsernameNotFound { get; } = new resultTryLoginCommon(Tags.RtlUsernameNotFound);
        public static resultTryLoginCommon RtlWrongPassword { get; } = new resultTryLoginCommon(Tags.RtlWrongPassword);
        public bool IsRtlNetError => Tag == Tags.RtlNetError;

        public sealed class RtlAuthFinished : resultTryLoginCommon
        {
            internal readonly dbFunctionsWithTransactions.authResult item;

            internal RtlAuthFinished(dbFunctionsWithTransactions.authResult item) : base(Tags.RtlAuthFinished)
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

            public SqlException Item => item;
        }
    }

    /// <summary>
    /// The local user was created, or SQL Server refused.
    /// </summary>
    public class createUserLocalRet : FsStructural<createUserLocalRet>
    {
        internal createUserLocalRet(int tag) : base(tag)
        {
        }

        public static createUserLocalRet CluOk { get; } = new CreateUserOkCase();
        public static createUserLocalRet NewCluSqlException(SqlException item) => new CluSqlException(item);

        public sealed class CreateUserOkCase : createUserLocalRet
        {
            internal CreateUserOkCase() : base(0)
            {
            }
        }

        public sealed class CluSqlException : createUserLocalRet
        {
            internal readonly SqlException item;

            internal CluSqlException(SqlException item) : base(1)
            {
                this.item = item;
            }

            public SqlException Item => item;
        }
    }

    /// <summary>
    /// The database was upgraded, or the upgrade failed after it began and was rolled back.
    /// </summary>
    public class upgradeDbResult : FsStructural<upgradeDbResult>
    {
        internal upgradeDbResult(int tag) : base(tag)
        {
        }

        public static upgradeDbResult UdrOkUpgradedOk { get; } = new upgradeDbResult(0);
        public static upgradeDbResult NewUdrTriedToUpgradeButFailedPart2(Exception item) => new UdrTriedToUpgradeButFailedPart2(item);

        public sealed class UdrTriedToUpgradeButFailedPart2 : upgradeDbResult
        {
            internal readonly Exception item;

            internal UdrTriedToUpgradeButFailedPart2(Exception item) : base(1)
            {
                this.item = item;
            }

            public Exception Item => item;
        }
    }

    /// <summary>
    /// Why the version of the database could not be read: the database predates the version
    /// procedure, or SQL Server failed.
    /// </summary>
    public class erroreGetDbVersion : FsStructural<erroreGetDbVersion>
    {
        internal erroreGetDbVersion(int tag) : base(tag)
        {
        }

        public static erroreGetDbVersion EgdThereIsNoVersionOldDb { get; } = new erroreGetDbVersion(0);
        public static erroreGetDbVersion NewEgdSqlError(SqlException item) => new EgdSqlError(item);

        public sealed class EgdSqlError : erroreGetDbVersion
        {
            internal readonly SqlException item;

            internal EgdSqlError(SqlException item) : base(1)
            {
                this.item = item;
            }

            public SqlException Item => item;
        }
    }

    /// <summary>
    /// The cases of createDbResult without a payload, its tag and its constructors; the cases
    /// with one and the equality stand in mainSplit2.38.cs.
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
}
