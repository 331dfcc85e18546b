using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Parts of sqlServerInterop that its callers use and no other file holds: the stored-procedure
/// parameter and result types, the steps that run a procedure and read its result sets, and the
/// LINQ to SQL entry that the data modules run their queries through.
/// </summary>
public static partial class sqlServerInterop
{
    /// <summary>
    /// What a stored procedure gives back: the tables of its result sets, in order, and its
    /// output parameters with the values the procedure left in them.
    /// </summary>
    public sealed class storedProcResult
    {
        public DataTable[] tables { get; }
        public FSharpList<SqlParameter> outParams { get; }

        public storedProcResult(DataTable[] tables, FSharpList<SqlParameter> outParams)
        {
            this.tables = tables;
            this.outParams = outParams;
        }
    }

    /// <summary>
    /// A named scalar value for a stored procedure; null is sent as DBNull.
    /// </summary>
    public sealed class paramScalar
    {
        public string psName { get; }
        public object psValue { get; }

        public paramScalar(string psName, object psValue)
        {
            this.psName = psName;
            this.psValue = psValue;
        }
    }

    /// <summary>
    /// A named varbinary value for a stored procedure; None is sent as DBNull.
    /// </summary>
    public sealed class paramScalarBinary
    {
        public string psbName { get; }
        public FSharpOption<byte[]> psbValue { get; }

        public paramScalarBinary(string psbName, FSharpOption<byte[]> psbValue)
        {
            this.psbName = psbName;
            this.psbValue = psbValue;
        }
    }

    /// <summary>
    /// A table-valued parameter: the function adds the columns and rows to an empty table.
    /// </summary>
    public sealed class paramTable
    {
        public string ptName { get; }
        public FSharpFunc<DataTable, Unit> ptFill { get; }

        public paramTable(string ptName, FSharpFunc<DataTable, Unit> ptFill)
        {
            this.ptName = ptName;
            this.ptFill = ptFill;
        }
    }

    /// <summary>
    /// One parameter of a stored procedure call. ParScalarOut is sent with its value and read
    /// back after the call, among the outParams of the result.
    /// </summary>
    public abstract class param
    {
        public static param NewParScalar(paramScalar item) => new ParScalar(item);
        public static param NewParScalarOut(paramScalar item) => new ParScalarOut(item);
        public static param NewParTable(paramTable item) => new ParTable(item);
        public static param NewParScalarBinary(paramScalarBinary item) => new ParScalarBinary(item);

        public sealed class ParScalar : param
        {
            internal ParScalar(paramScalar item)
            {
                Item = item;
            }

            public paramScalar Item { get; }
        }

        public sealed class ParScalarOut : param
        {
            internal ParScalarOut(paramScalar item)
            {
                Item = item;
            }

            public paramScalar Item { get; }
        }

        public sealed class ParTable : param
        {
            internal ParTable(paramTable item)
            {
                Item = item;
            }

            public paramTable Item { get; }
        }

        public sealed class ParScalarBinary : param
        {
            internal ParScalarBinary(paramScalarBinary item)
            {
                Item = item;
            }

            public paramScalarBinary Item { get; }
        }
    }

    /// <summary>
    /// A user whose licence was released: Windows user name, user name and activation key.
    /// </summary>
    public sealed class winusernameNameAndActKey
    {
        public FSharpOption<string> adkb { get; }
        public FSharpOption<string> adkc { get; }
        public FSharpOption<string> adkd { get; }

        public winusernameNameAndActKey(FSharpOption<string> adkb, FSharpOption<string> adkc, FSharpOption<string> adkd)
        {
            this.adkb = adkb;
            this.adkc = adkc;
            this.adkd = adkd;
        }
    }

    /// <summary>
    /// A group of the supervisor's organisation: its name and its id.
    /// </summary>
    public sealed class groupInfoForSupervisor
    {
        public string Name { get; }
        public int Id { get; }

        public groupInfoForSupervisor(string Name, int Id)
        {
            this.Name = Name;
            this.Id = Id;
        }
    }

    /// <summary>
    /// Runs f on a LINQ to SQL context opened on the program's database. If the database keeps
    /// failing for two minutes, the error is let through instead of being retried again.
    /// </summary>
    public static FSharpAsync<a> ccr_toDel<a>(FSharpFunc<Db.tabblesEntities, FSharpAsync<a>> f)
    {
        return ccrIfServerDownStopRetryAfterTwoMins_toDel<a>().Invoke(f);
    }

    /// <summary>
    /// The body of execStoredProcWithLinqAux: a context on the given connection string (its connect
    /// timeout cut from 60 to 9 seconds when timeoutBreve is set, as for the stored procedures) is
    /// handed to f and disposed when f's computation ends, whether it returns or raises.
    /// </summary>
    [Serializable]
    internal sealed class ExecStoredProcWithLinqAuxClosure<a> : FSharpFunc<Unit, FSharpAsync<a>>
    {
        public bool timeoutBreve;
        public string conStringTimeoutLungo;
        public FSharpFunc<Db.tabblesEntities, FSharpAsync<a>> f;

        [DebuggerNonUserCode]
        internal ExecStoredProcWithLinqAuxClosure(bool timeoutBreve, string conStringTimeoutLungo, FSharpFunc<Db.tabblesEntities, FSharpAsync<a>> f)
        {
            this.timeoutBreve = timeoutBreve;
            this.conStringTimeoutLungo = conStringTimeoutLungo;
            this.f = f;
        }

        public override FSharpAsync<a> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            string connectionString = timeoutBreve ? conStringTimeoutLungo.Replace("Connection Timeout=60", "Connection Timeout=9") : conStringTimeoutLungo;
            Db.tabblesEntities dc = new Db.tabblesEntities(connectionString);
            return builder.TryFinally(
                builder.Delay(FSharpFunc<Unit, FSharpAsync<a>>.FromConverter(_ => f.Invoke(dc))),
                FSharpFunc<Unit, Unit>.FromConverter(_ =>
                {
                    myLog.disposeSafe(dc);
                    return null;
                }));
        }
    }

    /// <summary>
    /// Runs a LINQ to SQL job through retryOnSqlError. The start time is taken when the job runs;
    /// once two minutes have gone by since then, a failure is no longer retried.
    /// </summary>
    [Serializable]
    internal sealed class CcrIfServerDownStopRetryClosure<a> : FSharpFunc<FSharpFunc<Db.tabblesEntities, FSharpAsync<a>>, FSharpAsync<a>>
    {
        internal static readonly CcrIfServerDownStopRetryClosure<a> Instance = new CcrIfServerDownStopRetryClosure<a>();

        public override FSharpAsync<a> Invoke(FSharpFunc<Db.tabblesEntities, FSharpAsync<a>> f)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<a>>.FromConverter(_ =>
            {
                DateTime t0 = DateTime.Now;
                FSharpFunc<Exception, bool> twoMinutesGone = FSharpFunc<Exception, bool>.FromConverter(e => DateTime.Now.Subtract(t0).TotalMinutes >= 2.0);
                return retry.retryOnSqlError<a>(
                    FSharpOption<FSharpFunc<Exception, bool>>.Some(twoMinutesGone),
                    "ccr",
                    FSharpFunc<Unit, FSharpAsync<a>>.FromConverter(unitVar => execStoredProcWithLinqAux<a>(false, configFile.getConnectionStringSqlDirect(), f)));
            }));
        }
    }

    /// <summary>
    /// Fills the data set with the result sets of the procedure and gives the number of rows read.
    /// With fakeSqlException set, the fake SQL error of that number is raised instead, so the
    /// retry and error paths can be tried without a failing server.
    /// </summary>
    [Serializable]
    internal sealed class FillDataSet : FSharpFunc<Unit, int>
    {
        public FSharpOption<int> fakeSqlException;
        public DataSet ds;
        public SqlDataAdapter da;

        [DebuggerNonUserCode]
        internal FillDataSet(FSharpOption<int> fakeSqlException, DataSet ds, SqlDataAdapter da)
        {
            this.fakeSqlException = fakeSqlException;
            this.ds = ds;
            this.da = da;
        }

        public override int Invoke(Unit unitVar)
        {
            if (fakeSqlException != null)
            {
                throw new retry.FakeSqlExceptionDebug(fakeSqlException.Value);
            }
            return da.Fill(ds);
        }
    }

    /// <summary>
    /// Logs the end of the call with its duration and gives the tables of the data set together
    /// with the output parameters, whose values the call has filled in.
    /// </summary>
    [Serializable]
    internal sealed class StoredProcResultOfDataSet : FSharpFunc<int, FSharpAsync<storedProcResult>>
    {
        public string procName;
        public FSharpList<SqlParameter> outputPars;
        public DataSet ds;
        public DateTime t0;

        [DebuggerNonUserCode]
        internal StoredProcResultOfDataSet(string procName, FSharpList<SqlParameter> outputPars, DataSet ds, DateTime t0)
        {
            this.procName = procName;
            this.outputPars = outputPars;
            this.ds = ds;
            this.t0 = t0;
        }

        public override FSharpAsync<storedProcResult> Invoke(int rowsRead)
        {
            myLog.logPrint("SPROC " + procName + ": exit, seconds = " + DateTime.Now.Subtract(t0).TotalSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture), null, false);
            DataTable[] tables = ds.Tables.Cast<DataTable>().ToArray();
            return AsyncPrimitives.MakeAsync<storedProcResult>(new SuccessResult(new storedProcResult(tables, outputPars)));
        }
    }

    [Serializable]
    internal sealed class BindFillThenResult : FSharpFunc<AsyncActivation<storedProcResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<int> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpAsync<storedProcResult>> binder;

        [DebuggerNonUserCode]
        internal BindFillThenResult(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<storedProcResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<storedProcResult> ctxt)
        {
            return AsyncPrimitives.Bind<storedProcResult, int>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// The fields of the record; its constructor, comparison and equality stand in
    /// sqlServerInteropForSupervisor.cs.
    /// </summary>
    public sealed partial class userInfoForSupervisor
    {
        internal int userId;
        internal string Email;
        internal bool IsSupervisor;
        internal bool canCreateTags;
        internal bool CanShareTags;
        internal bool CanTagFiles;
        internal bool CanUntagFiles;
        internal bool CanDeleteTags;
        internal bool canRenameTags;
        internal FSharpOption<string> activationKey;
        internal bool canMoveSharedTags;
    }

    /// <summary>
    /// The fields and constructor of the record of who tagged an item with a tag, and when; its
    /// comparison and equality stand in sqlServerInterop.WhoTaggedAndCtInfoOfDataTables.cs.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class whoTagged
    {
        internal FSharpOption<string> UserNameEmail;
        internal FSharpOption<DateTime> WhenTagged;
        internal int TagId;
        internal int CtId;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> wtUserNameEmailWhoTagged => UserNameEmail;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<DateTime> wtWhenTagged => WhenTagged;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int wtIdTag => TagId;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int wtIdCt => CtId;

        public whoTagged(FSharpOption<string> wtUserNameEmailWhoTagged, FSharpOption<DateTime> wtWhenTagged, int wtIdTag, int wtIdCt)
        {
            UserNameEmail = wtUserNameEmailWhoTagged;
            WhenTagged = wtWhenTagged;
            TagId = wtIdTag;
            CtId = wtIdCt;
        }
    }
    /// <summary>
    /// Runs the check that a file panel still wants the rows being read; when the panel has moved
    /// on, the check ends the work, so the rows after it are not processed.
    /// </summary>
    internal static FSharpAsync<Unit> ApplyDefaultAsync(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Unit unitVar)
    {
        return terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp.Invoke(null);
    }

    /// <summary>
    /// Compares the fields of userInfoForSupervisor that follow userId and the user name, in
    /// declaration order, with F#'s generic comparer.
    /// </summary>
    internal static int compareUserInfoRest(userInfoForSupervisor x, userInfoForSupervisor y, IComparer unused)
    {
        return compareUserInfoRestWith(LanguagePrimitives.GenericComparer, x, y, null);
    }

    internal static int compareUserInfoRestWith(IComparer comp, userInfoForSupervisor x, userInfoForSupervisor y, IComparer unused)
    {
        int c = x.IsSupervisor.CompareTo(y.IsSupervisor);
        if (c != 0) return c;
        c = x.canCreateTags.CompareTo(y.canCreateTags);
        if (c != 0) return c;
        c = x.CanShareTags.CompareTo(y.CanShareTags);
        if (c != 0) return c;
        c = x.CanTagFiles.CompareTo(y.CanTagFiles);
        if (c != 0) return c;
        c = x.CanUntagFiles.CompareTo(y.CanUntagFiles);
        if (c != 0) return c;
        c = x.CanDeleteTags.CompareTo(y.CanDeleteTags);
        if (c != 0) return c;
        c = x.canRenameTags.CompareTo(y.canRenameTags);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, x.activationKey, y.activationKey);
        if (c != 0) return c;
        return x.canMoveSharedTags.CompareTo(y.canMoveSharedTags);
    }

    /// <summary>
    /// Hash of every field of userInfoForSupervisor, folded from the last field to the first.
    /// </summary>
    internal static int hashUserInfo(IEqualityComparer comp, userInfoForSupervisor x, IComparer unused)
    {
        int num = 0;
        num = -1640531527 + ((x.canMoveSharedTags ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, x.activationKey) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.canRenameTags ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.CanDeleteTags ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.CanUntagFiles ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.CanTagFiles ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.CanShareTags ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.canCreateTags ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.IsSupervisor ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((x.Email == null ? 0 : x.Email.GetHashCode()) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (x.userId + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Equality of the fields that follow userId and the user name.
    /// </summary>
    internal static bool userInfoRestEquals(userInfoForSupervisor x, userInfoForSupervisor y, IEqualityComparer comp, IEqualityComparer unused)
    {
        return x.IsSupervisor == y.IsSupervisor && x.canCreateTags == y.canCreateTags && x.CanShareTags == y.CanShareTags && x.CanTagFiles == y.CanTagFiles
            && x.CanUntagFiles == y.CanUntagFiles && x.CanDeleteTags == y.CanDeleteTags && x.canRenameTags == y.canRenameTags
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, x.activationKey, y.activationKey)
            && x.canMoveSharedTags == y.canMoveSharedTags;
    }

    /// <summary>
    /// Equality of every field after userId, the user name included.
    /// </summary>
    internal static bool userInfoEqualsAfterId(userInfoForSupervisor x, userInfoForSupervisor y, IEqualityComparer unused)
    {
        return string.Equals(x.Email, y.Email) && userInfoRestEquals(x, y, LanguagePrimitives.GenericEqualityERComparer, null);
    }

    /// <summary>
    /// A string value of a column or output parameter as an option: DBNull, null or any value that
    /// is not a string gives None.
    /// </summary>
    public static FSharpOption<string> stringOptionOfObj(object o)
    {
        string s = o as string;
        return s == null ? null : FSharpOption<string>.Some(s);
    }

    /// <summary>
    /// A file as a row of the table that datatableAddColumnsForLogicalFile describes.
    /// </summary>
    public static object[] objArrOfLogicalFile(Tabbles_decl.fileInDbFormat fi)
    {
        return new object[4] { fi.fiPath, fi.fiMachineName, fi.fiIsDir, fi.fiOrganization };
    }

    /// <summary>
    /// An item as a row of the table that datatableAddColumnsForCt describes: the columns of its
    /// kind are filled, the others stay null, and idLocal numbers the row.
    /// </summary>
    public static object[] objArrOfCt(int idLocal, Tabbles_decl.ctInDbFormat ct)
    {
        if (ct is Tabbles_decl.ctInDbFormat.CtFile)
        {
            Tabbles_decl.fileInDbFormat fi = ((Tabbles_decl.ctInDbFormat.CtFile)ct).Item;
            return new object[12] { fi.fiPath, fi.fiMachineName, fi.fiIsDir, fi.fiOrganization, null, null, null, null, idLocal, null, null, null };
        }
        if (ct is Tabbles_decl.ctInDbFormat.CtUrl)
        {
            Tabbles_decl.logicalUrl lu = ((Tabbles_decl.ctInDbFormat.CtUrl)ct).Item;
            return new object[12] { null, null, null, null, lu.luUrl, lu.luIdUserOwner, null, null, idLocal, lu.luDesc, null, null };
        }
        Tabbles_decl.logicalGeneric lg = ((Tabbles_decl.ctInDbFormat.CtGen)ct).Item;
        return new object[12] { null, null, null, null, null, null, lg.lgCommandLine, lg.lgIdUserOwner, idLocal, null, lg.lgDesc, null };
    }

    /// <summary>
    /// The form of an item used as a key where paths differ only in case: the path and machine
    /// name of a file, and the address of a web link, in lower case.
    /// </summary>
    public static Tabbles_decl.ctInDbFormat ctLowercaseOfCt(Tabbles_decl.ctInDbFormat ct)
    {
        if (ct is Tabbles_decl.ctInDbFormat.CtFile)
        {
            Tabbles_decl.fileInDbFormat fi = ((Tabbles_decl.ctInDbFormat.CtFile)ct).Item;
            return Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(fi.fiPath.ToLowerInvariant(), fi.fiMachineName.ToLowerInvariant(), fi.fiOrganization, fi.fiIsDir));
        }
        if (ct is Tabbles_decl.ctInDbFormat.CtUrl)
        {
            Tabbles_decl.logicalUrl lu = ((Tabbles_decl.ctInDbFormat.CtUrl)ct).Item;
            return Tabbles_decl.ctInDbFormat.NewCtUrl(new Tabbles_decl.logicalUrl(lu.luUrl.ToLowerInvariant(), lu.luIdUserOwner, lu.luDesc));
        }
        return ct;
    }

    // datatable = usernames of the users whose licences are released
    public static void datatableAddColumnsForDeactivateForUsers(DataTable dt)
    {
        dt.Columns.Add("username", typeof(string));
    }

    /// <summary>
    /// The users whose licences were released, one for each row of the first table (columns
    /// windowsUsername, username and activationKey, each of which may be null).
    /// </summary>
    public static FSharpAsync<FSharpList<winusernameNameAndActKey>> winusernameEtcOfDataTables(DataTable[] dts)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpList<winusernameNameAndActKey>>>.FromConverter(unitVar =>
        {
            FSharpList<winusernameNameAndActKey> l = ListModule.OfSeq(dts[0].Rows.Cast<DataRow>().Select(r =>
                new winusernameNameAndActKey(stringOptionOfObj(r["windowsUsername"]), stringOptionOfObj(r["username"]), stringOptionOfObj(r["activationKey"]))));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(l);
        }));
    }

    /// <summary>
    /// The files of the first table (the columns of datatableAddColumnsForLogicalFile) with whether
    /// the user has tagged each of them (column isTagged).
    /// </summary>
    public static FSharpAsync<FSharpList<Misc.logicalFileWithTagInfo>> logicalFilesWithTagInfoOfDataTables(DataTable[] dts)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpList<Misc.logicalFileWithTagInfo>>>.FromConverter(unitVar =>
        {
            FSharpList<Misc.logicalFileWithTagInfo> l = ListModule.OfSeq(dts[0].Rows.Cast<DataRow>().Select(r =>
                new Misc.logicalFileWithTagInfo(new Tabbles_decl.fileInDbFormat((string)r["fiPath"], (string)r["fiMachineName"], (int)r["fiOrg"], (bool)r["fiIsDir"]), boolOfObjIntOrByte(r, "isTagged"))));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(l);
        }));
    }

    /// <summary>
    /// The tabbles of an item with their data, who tagged it with each and when, and its comments.
    /// </summary>
    public static FSharpAsync<Tabbles_decl.ctInfo> tabbleInitDataAndWhoTaggedOfDataTables(DataTable[] dts)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CtInfoWorkflow(dts));
    }

    /// <summary>
    /// A tabble and the data it is shown with, read from a row of the logical tabble columns
    /// (datatableAddColumnsForLogicalTabble) with its display data: name, the colour in r, g and b,
    /// the owner's user name (ownerUserName) and whether it is shared (isShared). A row with no
    /// tabble in it gives None.
    /// </summary>
    public static FSharpOption<Tabbles_decl.logicalTabbleWithInitData> tabbleInitDataOfDataRow(DataRow r)
    {
        if (r.IsNull("tagIdOwner") && r.IsNull("fshIdOwner") && r.IsNull("extIdOwner") && r.IsNull("isAFolderIdOwner") && r.IsNull("isTaggedIdOwner") && r.IsNull("isUrlIdOwner"))
        {
            return null;
        }
        Tabbles_decl.phTabble tabble = PhTabbleFromDataRow(r, null);
        string name = r.IsNull("name") ? "" : (string)r["name"];
        Tabbles_decl.color col = new Tabbles_decl.color(r.IsNull("r") ? (byte)0 : (byte)r["r"], r.IsNull("g") ? (byte)0 : (byte)r["g"], r.IsNull("b") ? (byte)0 : (byte)r["b"], null);
        FSharpOption<string> owner = stringOptionOfObj(r["ownerUserName"]);
        bool shared = !r.IsNull("isShared") && boolOfObjIntOrByte(r, "isShared");
        Tabbles_decl.initTabbleElementData data = new Tabbles_decl.initTabbleElementData(name, null, shared, true, col, false, owner, false, null);
        return FSharpOption<Tabbles_decl.logicalTabbleWithInitData>.Some(new Tabbles_decl.logicalTabbleWithInitData(tabble, data));
    }
    /// <summary>
    /// The rest of the record of the suggested tabbles before they are laid out: the children and
    /// parents of each tabble, the suggested tabbles, the tabbles of the workspace and the data each
    /// tabble is shown with.
    /// </summary>
    public sealed partial class suggestedTabblesCalculationOutputIntermediate : FsStructural<suggestedTabblesCalculationOutputIntermediate>
    {
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.phTabble>> stcChildrenOfAk2 => PhChildren;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.logicalTabbleWithInitData>> stcParentsOfAk2 => PhParents;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Dictionary<Tabbles_decl.logicalTabbleWithInitData, HashSet<Tabbles_decl.logicalTabbleWithInitData>> stcParentsOfAk => LogicalParents;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public HashSet<Tabbles_decl.logicalTabbleWithInitData> stcAllSuggested => LogicalTabbles;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public HashSet<Tabbles_decl.phTabble> stcAllSuggested2 => PhTabbles;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public HashSet<Tabbles_decl.phTabble> stcTabblesInWs => PhTabblesInWs;

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.initTabbleElementData> stcInitDataOfTabble => PhInitData;

        public suggestedTabblesCalculationOutputIntermediate(Dictionary<Tabbles_decl.logicalTabbleWithInitData, HashSet<Tabbles_decl.logicalTabbleWithInitData>> stcChildrenOfAk, Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.phTabble>> stcChildrenOfAk2, Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.logicalTabbleWithInitData>> stcParentsOfAk2, Dictionary<Tabbles_decl.logicalTabbleWithInitData, HashSet<Tabbles_decl.logicalTabbleWithInitData>> stcParentsOfAk, HashSet<Tabbles_decl.logicalTabbleWithInitData> stcAllSuggested, HashSet<Tabbles_decl.phTabble> stcAllSuggested2, HashSet<Tabbles_decl.phTabble> stcTabblesInWs, Dictionary<Tabbles_decl.phTabble, Tabbles_decl.initTabbleElementData> stcInitDataOfTabble) : base(0)
        {
            LogicalChildrenMap = stcChildrenOfAk;
            PhChildren = stcChildrenOfAk2;
            PhParents = stcParentsOfAk2;
            LogicalParents = stcParentsOfAk;
            LogicalTabbles = stcAllSuggested;
            PhTabbles = stcAllSuggested2;
            PhTabblesInWs = stcTabblesInWs;
            PhInitData = stcInitDataOfTabble;
        }
    }

    /// <summary>
    /// One step of a row walk: moves the enumerator to the next row, false after the last.
    /// </summary>
    internal sealed partial class RowSeqAdvancer
    {
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }
    /// <summary>
    /// Builds the item's information once its comments are read: one entry for each tabble row of
    /// dtInitData (read by tabbleInitDataOfDataRow), with who tagged the item with that tag and
    /// when, taken from the dtWhoTagged row of the same idTag.
    /// </summary>
    internal sealed partial class CtInfoDelayedBuild
    {
        public override FSharpAsync<Tabbles_decl.ctInfo> Invoke(Unit unitVar)
        {
            IEnumerable<DataRow> whoRows = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new DataRowsEnumerator(dtWhoTagged.Rows), EnumeratorMoveNext.Instance, EnumeratorCurrentRow.Instance);
            Dictionary<int, whoTagged> whoOfTag = whoRows.Select(r => WhoTaggedMapper.Invoke(r)).GroupBy(w => WhoTaggedTagId.Invoke(w)).ToDictionary(g => GroupKeySelector.Invoke(g), g => GroupFirstSelector.Invoke(g));
            List<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt> tags = new List<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>();
            foreach (DataRow r in dtInitData.Rows)
            {
                FSharpOption<Tabbles_decl.logicalTabbleWithInitData> lt = tabbleInitDataOfDataRow(r);
                if (lt == null)
                {
                    continue;
                }
                whoTagged who;
                if (!r.IsNull("idTag") && whoOfTag.TryGetValue((int)r["idTag"], out who))
                {
                    tags.Add(new Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt(lt.Value.ltiLt, lt.Value.ltiDat, who.UserNameEmail, who.WhenTagged));
                }
                else
                {
                    tags.Add(new Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt(lt.Value.ltiLt, lt.Value.ltiDat, null, null));
                }
            }
            return new CtInfoBuilder(ListModule.OfSeq(ccos)).Invoke(ListModule.OfSeq(tags));
        }
    }
    /// <summary>
    /// The suggested tabbles and items of a file panel out of the tables of the panel's query
    /// (items, their tags, the tabbles, which tabble is under which tag, comments and the
    /// server-side filter results), filtered by the panel's filters. Nothing runs until the
    /// async is started; the status bar shows the progress.
    /// </summary>
    public static FSharpAsync<suggestedTabblesAndCts1> suggestedTabblesAndCtsOfDataTables4(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, System.Windows.Controls.TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<Tabbles_decl.phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder, DataTable[] dts)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DisposeThenBuildFileList(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dts));
    }

    /// <summary>
    /// The suggested tabbles of the items: the tabbles the items are tagged with, and every tag
    /// above them, with the children and parents of each and the data each is shown with. The
    /// rows of dtTabbleIsChildOfTag put the tabble of id idTagChild under the tag of id
    /// idTagParent, both looked up in tabbleOfIdTag.
    /// </summary>
    internal static suggestedTabblesCalculationOutputIntermediate computeSuggestedTabblesOfTabblesDirectlyAssociatedToCts(FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag)
    {
        Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> initOf = new Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData>();
        foreach (DataRow r in dtAllTabblesIHaveAccessToWithInitData.Rows)
        {
            FSharpOption<Tabbles_decl.logicalTabbleWithInitData> o = tabbleInitDataOfDataRow(r);
            if (o != null)
            {
                initOf[o.Value.ltiLt] = o.Value;
            }
        }
        Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.phTabble>> parentsOf = new Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.phTabble>>();
        foreach (DataRow r in dtTabbleIsChildOfTag.Rows)
        {
            Tabbles_decl.phTabble child, parent;
            if (!r.IsNull("idTagChild") && !r.IsNull("idTagParent") && tabbleOfIdTag.TryGetValue((int)r["idTagChild"], out child) && tabbleOfIdTag.TryGetValue((int)r["idTagParent"], out parent))
            {
                HashSet<Tabbles_decl.phTabble> ps;
                if (!parentsOf.TryGetValue(child, out ps))
                {
                    ps = new HashSet<Tabbles_decl.phTabble>();
                    parentsOf[child] = ps;
                }
                ps.Add(parent);
            }
        }
        HashSet<Tabbles_decl.phTabble> suggested2 = new HashSet<Tabbles_decl.phTabble>();
        Stack<Tabbles_decl.phTabble> frontier = new Stack<Tabbles_decl.phTabble>(tabblesDirectlyAssociatedToSomeCt);
        while (frontier.Count > 0)
        {
            Tabbles_decl.phTabble t = frontier.Pop();
            if (!suggested2.Add(t))
            {
                continue;
            }
            HashSet<Tabbles_decl.phTabble> ps;
            if (parentsOf.TryGetValue(t, out ps))
            {
                foreach (Tabbles_decl.phTabble p in ps)
                {
                    frontier.Push(p);
                }
            }
        }
        Tabbles_decl.phTabble workspace = Misc.getUid().udWorkspaceTabble;
        Dictionary<Tabbles_decl.logicalTabbleWithInitData, HashSet<Tabbles_decl.logicalTabbleWithInitData>> children = new Dictionary<Tabbles_decl.logicalTabbleWithInitData, HashSet<Tabbles_decl.logicalTabbleWithInitData>>();
        Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.phTabble>> children2 = new Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.phTabble>>();
        Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.logicalTabbleWithInitData>> parents2 = new Dictionary<Tabbles_decl.phTabble, HashSet<Tabbles_decl.logicalTabbleWithInitData>>();
        Dictionary<Tabbles_decl.logicalTabbleWithInitData, HashSet<Tabbles_decl.logicalTabbleWithInitData>> parents = new Dictionary<Tabbles_decl.logicalTabbleWithInitData, HashSet<Tabbles_decl.logicalTabbleWithInitData>>();
        HashSet<Tabbles_decl.logicalTabbleWithInitData> suggested = new HashSet<Tabbles_decl.logicalTabbleWithInitData>();
        HashSet<Tabbles_decl.phTabble> inWs = new HashSet<Tabbles_decl.phTabble>();
        Dictionary<Tabbles_decl.phTabble, Tabbles_decl.initTabbleElementData> initData = new Dictionary<Tabbles_decl.phTabble, Tabbles_decl.initTabbleElementData>();
        foreach (Tabbles_decl.phTabble t in suggested2)
        {
            Tabbles_decl.logicalTabbleWithInitData lt;
            bool hasData = initOf.TryGetValue(t, out lt);
            if (hasData)
            {
                suggested.Add(lt);
                initData[t] = lt.ltiDat;
            }
            HashSet<Tabbles_decl.logicalTabbleWithInitData> logicalParents = new HashSet<Tabbles_decl.logicalTabbleWithInitData>();
            HashSet<Tabbles_decl.phTabble> ps;
            if (parentsOf.TryGetValue(t, out ps))
            {
                foreach (Tabbles_decl.phTabble p in ps)
                {
                    if (p.Equals(workspace))
                    {
                        inWs.Add(t);
                    }
                    HashSet<Tabbles_decl.phTabble> cs;
                    if (!children2.TryGetValue(p, out cs))
                    {
                        cs = new HashSet<Tabbles_decl.phTabble>();
                        children2[p] = cs;
                    }
                    cs.Add(t);
                    Tabbles_decl.logicalTabbleWithInitData lp;
                    if (initOf.TryGetValue(p, out lp))
                    {
                        logicalParents.Add(lp);
                        if (hasData)
                        {
                            HashSet<Tabbles_decl.logicalTabbleWithInitData> lcs;
                            if (!children.TryGetValue(lp, out lcs))
                            {
                                lcs = new HashSet<Tabbles_decl.logicalTabbleWithInitData>();
                                children[lp] = lcs;
                            }
                            lcs.Add(lt);
                        }
                    }
                }
            }
            parents2[t] = logicalParents;
            if (hasData)
            {
                parents[lt] = logicalParents;
            }
        }
        return new suggestedTabblesCalculationOutputIntermediate(children, children2, parents2, parents, suggested, suggested2, inWs, initData);
    }

    /// <summary>
    /// Runs computation, then the step that part2 gives with its unit result.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2;

        [DebuggerNonUserCode]
        internal SequenceAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2)
        {
            this.computation = computation;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation, part2);
        }
    }

    /// <summary>
    /// The last step of a file panel's query, once the items in the database have been filtered:
    /// reads who tagged each passing item with which tag and the tabbles the user can see, works
    /// out the suggested tabbles, gathers the information of each passing item, and then adds the
    /// items of the open folder (or those the search index finds) that pass the filters.
    /// </summary>
    [Serializable]
    internal sealed class FilterFilesStep : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public System.Windows.Controls.TextBlock fp_lblStatusBar;
        public bool searchInFileContent;
        public IEnumerable<Tabbles_decl.phTabble> openTags;
        public bool isGen;
        public bool isNotUrl;
        public bool isNotGen;
        public FSharpOption<string> extName;
        public FSharpList<string> negExts;
        public bool isUrlIsOpen;
        public bool isTaggedIsOpen;
        public bool isAFolderIsOpen;
        public bool isNotAFolderIsOpen;
        public bool isNotTaggedIsOpen2;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        public FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder;
        public DataTable dtTagsOfCts;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
        public Tabbles_decl.userData CurrentUser;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
        public FSharpSet<int> idCtChePassaFiltri;

        [DebuggerNonUserCode]
        internal FilterFilesStep(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, System.Windows.Controls.TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<Tabbles_decl.phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag, Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt, Tabbles_decl.userData currentUser, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, FSharpSet<int> idCtChePassaFiltri)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.searchInFileContent = searchInFileContent;
            this.openTags = openTags;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.originalCtsFromFolder = originalCtsFromFolder;
            this.dtTagsOfCts = dtTagsOfCts;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.commentsOfIdCt = commentsOfIdCt;
            this.CurrentUser = currentUser;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
            this.idCtChePassaFiltri = idCtChePassaFiltri;
        }

        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            fp_lblStatusBar.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.buildingFileList);
            List<tagAndWhoAssignedIt> tagAndWhos = new List<tagAndWhoAssignedIt>();
            FSharpAsync<Unit> readTags = builder.For(dtTagsOfCts.Rows.Cast<DataRow>(), new RowTagAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, idCtChePassaFiltri, tagAndWhos));
            FSharpAsync<Unit> readTabbles = builder.For(dtAllTabblesIHaveAccessToWithInitData.Rows.Cast<DataRow>(), new ProcessDataRow(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, tabbleOfIdTag, tabbleWithInitDataOfTabble));
            return builder.Bind(readTags, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>.FromConverter(u1 =>
                builder.Bind(readTabbles, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>.FromConverter(u2 =>
                {
                    Dictionary<int, FSharpList<tagAndWhoAssignedIt>> tagInfoOfIdCt = tagAndWhos.GroupBy(x => TagIdSelector.Invoke(x)).ToDictionary(g => GroupKeySelector2.Invoke(g), g => GroupToListSelector.Invoke(g));
                    Tabbles_decl.phTabble t;
                    FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt = ListModule.OfSeq(tagAndWhos.Select(x => tabbleOfIdTag.TryGetValue(x.twIdTag, out t) ? t : null).Where(x => x != null).Distinct());
                    suggestedTabblesCalculationOutputIntermediate suggested = computeSuggestedTabblesOfTabblesDirectlyAssociatedToCts(tabblesDirectlyAssociatedToSomeCt, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, tabbleOfIdTag);
                    Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> ctInfoOfCtLowerThatPassesFilters = new Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>();
                    HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersToOutput = new HashSet<Tabbles_decl.ctInDbFormat>();
                    HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersInDbLower = new HashSet<Tabbles_decl.ctInDbFormat>();
                    FSharpAsync<Unit> processCts = builder.For(idCtChePassaFiltri, new CtProcessor(ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, commentsOfIdCt, tagInfoOfIdCt, ctInfoOfCtLowerThatPassesFilters, allCtsThatPassFiltersToOutput, allCtsThatPassFiltersInDbLower));
                    FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> otherCts = builder.Delay(new FilterInputs(searchInFileContent, openTags, isTaggedIsOpen, patterns, originalCtsFromFolder, CurrentUser));
                    FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<suggestedTabblesAndCts1>> build = new BuildSuggestions(openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, dicFilesCheMatchanoIlPattern_lower, allCtsInDbEvenIfTheyDontPassFilters, suggested, ctInfoOfCtLowerThatPassesFilters, allCtsThatPassFiltersToOutput);
                    return builder.Bind(processCts, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>.FromConverter(u3 => builder.Bind(otherCts, build)));
                }))));
        }
    }
    /// <summary>
    /// Groups the server-side results of the positive patterns by item, reads those of the
    /// negative patterns, and goes on with FilterState.
    /// </summary>
    internal sealed partial class FilterStateWithCtPasses
    {
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide = ctpassesList.GroupBy(x => PassIdGetter.Invoke(x)).ToDictionary(g => PatternServerSideKeySelector.Invoke(g), g => PatternServerSideGroupToList.Invoke(g));
            List<ctPassesPatternServerSideNeg> ctpassesListNeg = new List<ctPassesPatternServerSideNeg>();
            FSharpAsync<Unit> readNeg = ExtraTopLevelOperators.DefaultAsyncBuilder.For(dtCtPassesPatternServerSideNeg.Rows.Cast<DataRow>(), new NegPatternRowHandler(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, ctpassesListNeg));
            FSharpAsync<suggestedTabblesAndCts1> next = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FilterState(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtCts, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, dtComments, dtCtPassesOtherFilterServerSide, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, dicCtPassesPatternServerSide, ctpassesListNeg));
            return AsyncPrimitives.MakeAsync(new AsyncBindStep3(readNeg, new ResultComputationThunk(next)));
        }
    }

    /// <summary>
    /// Groups the negative pattern results by item, reads the other server-side filter results and
    /// the comments and groups them by item too, and goes on with SearchState.
    /// </summary>
    internal sealed partial class FilterState
    {
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg = ctpassesListNeg.GroupBy(x => NegPatternIdSelector.Invoke(x)).ToDictionary(g => NegPatternGroupKeySelector.Invoke(g), g => NegPatternGroupToList.Invoke(g));
            List<ctPassesOtherFilterServerSide> ctpassesOtherList = new List<ctPassesOtherFilterServerSide>();
            List<Tabbles_decl.ctComment> ccos = new List<Tabbles_decl.ctComment>();
            FSharpAsync<Unit> readOther = builder.For(dtCtPassesOtherFilterServerSide.Rows.Cast<DataRow>(), new OtherFilterRowHandler(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, ctpassesOtherList));
            FSharpAsync<Unit> readComments = builder.For(dtComments.Rows.Cast<DataRow>(), new CommentRowHandler(ccos));
            return builder.Bind(readOther, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>.FromConverter(u1 =>
                builder.Bind(readComments, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>.FromConverter(u2 =>
                {
                    Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide = ctpassesOtherList.GroupBy(x => OtherFilterIdSelector.Invoke(x)).ToDictionary(g => OtherFilterGroupKeySelector.Invoke(g), g => OtherFilterGroupToList.Invoke(g));
                    Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt = ccos.GroupBy(x => CommentIdSelector.Invoke(x)).ToDictionary(g => CommentGroupKeySelector.Invoke(g), g => CommentGroupToList.Invoke(g));
                    return builder.Delay(new SearchState(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtCts, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, commentsOfIdCt));
                }))));
        }
    }

    /// <summary>
    /// Takes the current user and goes on with the search of the pattern matches (QueryIndexStep).
    /// </summary>
    internal sealed partial class SearchState
    {
        [DebuggerNonUserCode]
        internal SearchState(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, System.Windows.Controls.TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<Tabbles_decl.phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder, DataTable dtCts, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag, Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide, Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg, Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide, Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.searchInFileContent = searchInFileContent;
            this.openTags = openTags;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.originalCtsFromFolder = originalCtsFromFolder;
            this.dtCts = dtCts;
            this.dtTagsOfCts = dtTagsOfCts;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.commentsOfIdCt = commentsOfIdCt;
        }

        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            Tabbles_decl.userData ud = Misc.getUid();
            return new QueryIndexStep(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtCts, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, commentsOfIdCt, ud).Invoke(null);
        }
    }

    /// <summary>
    /// Filters the items in the database (FilterFilesAsync) with every input gathered so far.
    /// </summary>
    internal sealed partial class FilterFilesState
    {
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            return new FilterFilesAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtCts, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, commentsOfIdCt, CurrentUser, dicFilesCheMatchanoIlPattern_lower, dicFilesCheMatchanoIlPatternNeg_lower).Invoke(null);
        }
    }

    /// <summary>
    /// Asks the search index for the files that match the pattern and keeps their paths, in lower
    /// case, under the pattern in lower case.
    /// </summary>
    internal sealed partial class PatternFileMatcher
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            dicFilesCheMatchanoIlPattern_lower[LowerCaseHelper.Invoke(PatternName)] = new HashSet<string>(new WindowsFileSearcher(searchInFileContent).Invoke(PatternName).Select(p => LowerCaseHelper.Invoke(p)));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The same as PatternFileMatcher, for a pattern that excludes files.
    /// </summary>
    internal sealed partial class NegPatternFileMatcher
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            dicFilesCheMatchanoIlPatternNeg_lower[LowerInvariantHelper.Invoke(PatternName)] = new HashSet<string>(new WindowsFileSearcher(searchInFileContent).Invoke(PatternName).Select(p => LowerInvariantHelper.Invoke(p)));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Whether an item in the database passes the panel's patterns: each pattern must match it,
    /// on the server (name or path) or in the files the search index found for that pattern; no
    /// excluding pattern may match it; and it must pass every other server-side filter.
    /// </summary>
    internal sealed partial class PatternMatchCheck
    {
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            if (patterns.IsEmpty && patternsNeg.IsEmpty && !dicCtPassesOtherFilterServerSide.ContainsKey(CtId))
            {
                return AsyncPrimitives.MakeAsync(AlwaysTrueAsync.Instance);
            }
            FSharpList<ctPassesPatternServerSide> serverResults;
            if (!dicCtPassesPatternServerSide.TryGetValue(CtId, out serverResults))
            {
                serverResults = FSharpList<ctPassesPatternServerSide>.Empty;
            }
            CtPatternFilter positive = new CtPatternFilter(dicFilesCheMatchanoIlPattern_lower, Content, serverResults);
            bool passes = patterns.All(p => positive.Invoke(LowerCaseHelper.Invoke(p)) || positive.Invoke(p));
            FSharpList<ctPassesPatternServerSideNeg> serverResultsNeg;
            if (!dicCtPassesPatternServerSideNeg.TryGetValue(CtId, out serverResultsNeg))
            {
                serverResultsNeg = FSharpList<ctPassesPatternServerSideNeg>.Empty;
            }
            string pathLower = Content is Tabbles_decl.ctInDbFormat.CtFile ? ((Tabbles_decl.ctInDbFormat.CtFile)Content).Item.fiPath.ToLowerInvariant() : null;
            bool matchesNeg = patternsNeg.Any(pn =>
                serverResultsNeg.Any(r => string.Equals(r.cppnPatternNeg, pn) && NegPatternAccessor.Invoke(r))
                || (pathLower != null && dicFilesCheMatchanoIlPatternNeg_lower.ContainsKey(LowerInvariantHelper.Invoke(pn)) && dicFilesCheMatchanoIlPatternNeg_lower[LowerInvariantHelper.Invoke(pn)].Contains(pathLower)));
            FSharpList<ctPassesOtherFilterServerSide> others;
            bool passesOthers = !dicCtPassesOtherFilterServerSide.TryGetValue(CtId, out others) || others.All(o => OtherFilterAccessor.Invoke(o));
            return AsyncPrimitives.MakeAsync(new ReturnPatternPassed(passes && !matchesNeg && passesOthers));
        }
    }

    /// <summary>
    /// The information of one item that passes the filters: its tabbles, with who tagged it with
    /// each and when, and its comments, kept under its lower-case form.
    /// </summary>
    internal sealed partial class CtProcessingState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tabbles_decl.ctInDbFormat ct = ctOfIdCtChePassaFiltri[idCt];
            FSharpList<tagAndWhoAssignedIt> tagInfo;
            if (!tagInfoOfIdCt.TryGetValue(idCt, out tagInfo))
            {
                tagInfo = FSharpList<tagAndWhoAssignedIt>.Empty;
            }
            List<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt> tags = new List<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>();
            foreach (tagAndWhoAssignedIt t in tagInfo)
            {
                Tabbles_decl.phTabble tabble;
                Tabbles_decl.logicalTabbleWithInitData data;
                if (tabbleOfIdTag.TryGetValue(t.twIdTag, out tabble) && tabbleWithInitDataOfTabble.TryGetValue(tabble, out data))
                {
                    tags.Add(new Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt(data.ltiLt, data.ltiDat, t.twUserNameEmailWhoTagged, t.twWhenTagged));
                }
            }
            FSharpList<Tabbles_decl.ctComment> comments;
            if (!commentsOfIdCt.TryGetValue(idCt, out comments))
            {
                comments = FSharpList<Tabbles_decl.ctComment>.Empty;
            }
            Tabbles_decl.ctInDbFormat ctLower = ctLowercaseOfCt(ct);
            ctInfoOfCtLowerThatPassesFilters[ctLower] = new Tabbles_decl.ctInfo(ListModule.OfSeq(tags), comments);
            allCtsThatPassFiltersToOutput.Add(ct);
            allCtsThatPassFiltersInDbLower.Add(ctLower);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The items to filter besides those in the database: the open folder's items, and, when no
    /// tag is open and patterns are given, the files the search index finds for them.
    /// </summary>
    internal sealed partial class FilterInputs
    {
        public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(Unit unitVar)
        {
            if (!SeqModule.IsEmpty(openTags) || isTaggedIsOpen || patterns.IsEmpty)
            {
                return AsyncPrimitives.MakeAsync(new ReturnCtList(originalCtsFromFolder));
            }
            WindowsFileSearcher searcher = new WindowsFileSearcher(searchInFileContent);
            HashSet<string> paths = new HashSet<string>();
            foreach (string p in patterns)
            {
                paths.UnionWith(searcher.Invoke(p));
            }
            FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> found = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>>.FromConverter(u =>
            {
                List<Tabbles_decl.ctInDbFormat> cts = new List<Tabbles_decl.ctInDbFormat>();
                FSharpAsync<Unit> probe = ExtraTopLevelOperators.DefaultAsyncBuilder.For(paths, FSharpFunc<string, FSharpAsync<Unit>>.FromConverter(path =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProbeDirectoryAsync(UserData, path)), FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpAsync<Unit>>.FromConverter(ct =>
                    {
                        cts.Add(ct);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }))));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(probe, FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>>.FromConverter(u2 =>
                    ListAsyncWrapper.Instance.Invoke(ListModule.Append(originalCtsFromFolder, ListModule.OfSeq(cts)))));
            }));
            return AsyncPrimitives.MakeAsync(new BindCtListAsync(found, ListAsyncWrapper.Instance));
        }
    }

    /// <summary>
    /// Whether an item that is not in the database passes the panel's filters; when it does, it is
    /// shown with no tabbles and no comments. A file passes when it is of the kind asked for
    /// (a folder, not a folder, with the extension asked for and none of those excluded) and its
    /// name contains every pattern, or the search index found it for that pattern. Web links and
    /// command lines outside the database never reach here.
    /// </summary>
    internal sealed partial class FileFilterContext
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tabbles_decl.ctInDbFormat ctLower = ctLowercaseOfCt(ct);
            if (allCtsInDbEvenIfTheyDontPassFilters.Contains(ct) || ctInfoOfCtLowerThatPassesFilters.ContainsKey(ctLower))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            bool passes;
            if (ct is Tabbles_decl.ctInDbFormat.CtFile)
            {
                Tabbles_decl.fileInDbFormat fi = ((Tabbles_decl.ctInDbFormat.CtFile)ct).Item;
                string pathLower = fi.fiPath.ToLowerInvariant();
                string nameLower = System.IO.Path.GetFileName(pathLower);
                string ext = System.IO.Path.GetExtension(pathLower).TrimStart('.');
                passes = !isGen && !isUrlIsOpen
                    && (!isAFolderIsOpen || fi.fiIsDir)
                    && (!isNotAFolderIsOpen || !fi.fiIsDir)
                    && (extName == null || (!fi.fiIsDir && string.Equals(ext, extName.Value.TrimStart('.').ToLowerInvariant())))
                    && !negExts.Any(e => !fi.fiIsDir && string.Equals(ext, e.TrimStart('.').ToLowerInvariant()))
                    && patterns.All(p => nameLower.Contains(p.ToLowerInvariant())
                        || (dicFilesCheMatchanoIlPattern_lower.ContainsKey(p.ToLowerInvariant()) && dicFilesCheMatchanoIlPattern_lower[p.ToLowerInvariant()].Contains(pathLower)))
                    && !patternsNeg.Any(p => nameLower.Contains(p.ToLowerInvariant()));
            }
            else
            {
                passes = false;
            }
            if (passes)
            {
                ctInfoOfCtLowerThatPassesFilters[ctLower] = new Tabbles_decl.ctInfo(FSharpList<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>.Empty, FSharpList<Tabbles_decl.ctComment>.Empty);
                allCtsThatPassFiltersToOutput.Add(ct);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
}
