/*
 * Defines two immutable records, one pairing a file in database format with an integer id and one
 * holding a tag name with two integers, plus the function objects that make up an asynchronous
 * stored-procedure call. RetryingStoredProc wraps a LowLevelStoredProcCall, which calls
 * executeStoredProcLowLevel, in retry.retryOnSqlError. StoredProcWithConnection creates a
 * SqlConnection for one run and disposes it in a finally step around StoredProcBody.
 * StoredProcBody turns each param into a SqlParameter and hands off to ExecuteStoredProcAsync,
 * which fills a DataSet and then builds the storedProcResult from it. The connection, output
 * parameters and DataSet are created per run and passed down through constructor fields rather
 * than shared between runs. DataTableArrayHolder and its helpers turn the rows of the first
 * returned table into a list of phTabble values.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.FSharp.Core.CompilerServices;

public static partial class sqlServerInterop {
    /// <summary>
    /// Two values are equal only when both the file, by its own structural equality, and the id
    /// match; ordering compares the file first and uses the id only to break ties.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class fileWithId : IEquatable<fileWithId>, IStructuralEquatable, IComparable<fileWithId>, IComparable, IStructuralComparable {
        /// <summary>
        /// Backing fields for fidFile and fidId, assigned only in the constructor here, so a hash
        /// taken while the record sits in a set or dictionary key stays valid.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tabbles_decl.fileInDbFormat FileValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int IdValue;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.fileInDbFormat fidFile {
            [DebuggerNonUserCode]
            get
            {
                return FileValue;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int fidId {
            [DebuggerNonUserCode]
            get
            {
                return IdValue;
            }
        }
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(fileWithId))]
        public fileWithId(Tabbles_decl.fileInDbFormat fidFile, int fidId) {
            this.FileValue = fidFile;
            this.IdValue = fidId;
        }

        /// <summary>
        /// Formats the record with F#'s structured %+A printer, so the text shows its field values
        /// rather than just the type name.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<fileWithId, string>>(new PrintfFormat<FSharpFunc<fileWithId, string>, Unit, string, string, fileWithId>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by file using F#'s generic comparer, then by id. Example: equal files with ids 3
        /// and 7 give -1, with ids 7 and 3 give 1. A null argument sorts before any instance, so
        /// x.CompareTo(null) is 1.
        /// </summary>
        public int CompareTo(fileWithId obj) {
            if (this != null) {
                if (obj != null) {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    Tabbles_decl.fileInDbFormat thisFile = this.FileValue;
                    Tabbles_decl.fileInDbFormat otherFile = obj.FileValue;
                    int num;
                    num = thisFile.CompareTo(otherFile, genericComparer);
                    if (num < 0) {
                        return num;
                    }
                    else if (num > 0) {
                        return num;
                    }
                    else {
                        int num2 = this.IdValue;
                        int num3 = obj.IdValue;
                        // Uses > and < instead of subtracting, so ids such as int.MinValue and 1
                        // still give -1 rather than an overflowed positive difference.
                        return (num2 > num3) ? 1 : ((num2 < num3) ? (-1) : 0);
                    }
                }
                else {
                    return 1;
                }
            }
            else {
                return (obj == null) ? 0 : (-1);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is not a fileWithId; a null obj casts to
        /// null and the typed overload returns 1.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((fileWithId)obj);
        }
        
        /// <summary>
        /// Same ordering as the typed overload, but the file comparison uses the caller's comp, so
        /// a custom IComparer can change how files order while ids still break ties numerically.
        /// The cast runs before the null check, so an object of another type throws instead of
        /// returning.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            fileWithId fileWithId = (fileWithId)obj;
            if (this != null) {
                if (obj != null) {
                    Tabbles_decl.fileInDbFormat thisFile = this.FileValue;
                    Tabbles_decl.fileInDbFormat otherFile = fileWithId.FileValue;
                    int num;
                    num = thisFile.CompareTo(otherFile, comp);
                    if (num < 0) {
                        return num;
                    }
                    else if (num > 0) {
                        return num;
                    }
                    else {
                        int num2 = this.IdValue;
                        int num3 = fileWithId.IdValue;
                        return (num2 > num3) ? 1 : ((num2 < num3) ? (-1) : 0);
                    }
                }
                else {
                    return 1;
                }
            }
            else {
                return (obj == null) ? 0 : (-1);
            }
        }
        
        /// <summary>
        /// Mixes the id first, then the file's hash taken with comp; each step adds -1640531527 to
        /// the new value plus the previous result shifted left 6 and right 2. Example with id 0:
        /// the first step yields -1640531527, whose shifts then enter the second step with the file
        /// hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int num = 0;
                num = -1640531527 + (this.IdValue + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.FileValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// Hashes the same two fields that the Equals overloads compare, so equal records give
        /// equal hashes.
        /// </summary>
        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Applies the caller's comparer to the file and compares ids directly; a null obj or an
        /// object of another type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this != null) {
                fileWithId fileWithId = obj as fileWithId;
                if (fileWithId != null) {
                    Tabbles_decl.fileInDbFormat thisFile = this.FileValue;
                    Tabbles_decl.fileInDbFormat otherFile = fileWithId.FileValue;
                    if (thisFile.Equals(otherFile, comp)) {
                        return this.IdValue == fileWithId.IdValue;
                    }
                    else {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return obj == null;
            }
        }

        /// <summary>
        /// The file's own Equals decides first, and the id is checked only when the files match; a
        /// null argument gives false.
        /// </summary>
        public bool Equals(fileWithId obj) {
            if (this != null) {
                if (obj != null) {
                    if (this.FileValue.Equals(obj.FileValue)) {
                        return this.IdValue == obj.IdValue;
                    }
                    else {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return obj == null;
            }
        }

        /// <summary>
        /// Routes to the typed Equals; null or an object of any other type is unequal.
        /// </summary>
        public override bool Equals(object obj) {
            fileWithId fileWithId = obj as fileWithId;
            if (fileWithId != null) {
                return Equals(fileWithId);
            }
            else {
                return false;
            }
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class tagWithIdFile : IEquatable<tagWithIdFile>, IStructuralEquatable, IComparable<tagWithIdFile>, IComparable, IStructuralComparable {
        /// <summary>
        /// Fields for the tag name and the two integers, set only by the constructor below, in the
        /// same order as its arguments.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string TagName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int TagIdOwner;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int FileIdValue;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string twiTagName {
            [DebuggerNonUserCode]
            get
            {
                return TagName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int twiTagIdOwner {
            [DebuggerNonUserCode]
            get
            {
                return TagIdOwner;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int twiFileId {
            [DebuggerNonUserCode]
            get
            {
                return FileIdValue;
            }
        }
        /// <summary>
        /// Stores the arguments as given; a null tag name is kept as null.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(tagWithIdFile))]
        public tagWithIdFile(string twiTagName, int twiTagIdOwner, int twiFileId) {
            this.TagName = twiTagName;
            this.TagIdOwner = twiTagIdOwner;
            this.FileIdValue = twiFileId;
        }
    }

    /// <summary>
    /// Second half of one run: it holds the command's adapter, an empty DataSet, the output
    /// parameters and the start time, then fills and builds the result.
    /// </summary>
    [Serializable]
    internal sealed class ExecuteStoredProcAsync : FSharpFunc<Unit, FSharpAsync<storedProcResult>> {
        public FSharpOption<int> fakeSqlException;
        public string procName;
        public FSharpList<SqlParameter> outputPars;
        public DataSet ds;
        public SqlDataAdapter da;
        public DateTime t0;
        [DebuggerNonUserCode]
        internal ExecuteStoredProcAsync(FSharpOption<int> fakeSqlException, string procName, FSharpList<SqlParameter> outputPars, DataSet ds, SqlDataAdapter da, DateTime t0) {
            this.fakeSqlException = fakeSqlException;
            this.procName = procName;
            this.outputPars = outputPars;
            this.ds = ds;
            this.da = da;
            this.t0 = t0;
        }
        public override FSharpAsync<storedProcResult> Invoke(Unit _arg1) {
            // FillDataSet runs inside Misc0.tryFinallyDispNotAsync, and its int result is the
            // value the binder below receives.
            FSharpAsync<int> computation = Misc0.tryFinallyDispNotAsync<int>(new FillDataSet(this.fakeSqlException, this.ds, this.da));
            // The binder gets the same ds and outputPars instances, and BindFillThenResult starts
            // it only after the fill computation has finished, so it reads the DataSet and output
            // parameter values from after the fill.
            FSharpFunc<int, FSharpAsync<storedProcResult>> binder = new StoredProcResultOfDataSet(this.procName, this.outputPars, this.ds, this.t0);
            return AsyncPrimitives.MakeAsync<storedProcResult>(new BindFillThenResult(computation, binder));
        }
    }

    /// <summary>
    /// Async step that runs a unit computation and then continues with the async returned by
    /// binder, through AsyncPrimitives.Bind; if the first computation throws, binder is not called.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncActivation : FSharpFunc<AsyncActivation<storedProcResult>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<storedProcResult>> binder;
        [DebuggerNonUserCode]
        internal BindAsyncActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<storedProcResult>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<storedProcResult> ctxt) {
            return AsyncPrimitives.Bind<storedProcResult, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Captures the connection made by StoredProcWithConnection; nothing here opens or disposes it,
    /// disposal belongs to the enclosing finally step.
    /// </summary>
    [Serializable]
    internal sealed class StoredProcBody : FSharpFunc<Unit, FSharpAsync<storedProcResult>> {
        public FSharpOption<int> fakeSqlException;
        public string procName;
        public IEnumerable<param> parameters;
        public SqlConnection con;
        [DebuggerNonUserCode]
        internal StoredProcBody(FSharpOption<int> fakeSqlException, string procName, IEnumerable<param> parameters, SqlConnection con) {
            this.fakeSqlException = fakeSqlException;
            this.procName = procName;
            this.parameters = parameters;
            this.con = con;
        }

        /// <summary>
        /// Builds the command for the procedure with one SqlParameter per param: a table parameter
        /// gets a table filled by its function, and an output parameter is kept, so that its value
        /// can be read back after the call. An output parameter starts as DBNull: SqlClient sends no
        /// value for an Output one, its given value only sets its type, so a value the procedure
        /// leaves unset reads back DBNull.
        /// </summary>
        public override FSharpAsync<storedProcResult> Invoke(Unit unitVar) {
            // The command text is the procedure name alone; CommandType.StoredProcedure makes
            // SqlClient call it with named parameters instead of parsing it as a SQL batch.
            SqlCommand cmd = new SqlCommand(this.procName, this.con);
            cmd.CommandType = CommandType.StoredProcedure;
            // These are the same SqlParameter objects added to cmd, so values SqlClient writes
            // back into them are visible through this list in the result step.
            List<SqlParameter> outputPars = new List<SqlParameter>();
            foreach (param p in this.parameters) {
                if (p is param.ParScalar) {
                    paramScalar ps = ((param.ParScalar)p).Item;
                    // A null value becomes DBNull.Value, because a parameter whose Value is null
                    // is treated by SqlClient as not supplied and the call fails.
                    cmd.Parameters.AddWithValue(ps.psName, ps.psValue ?? DBNull.Value);
                }
                else if (p is param.ParScalarOut) {
                    paramScalar ps = ((param.ParScalarOut)p).Item;
                    SqlParameter sp = new SqlParameter(ps.psName, ps.psValue ?? DBNull.Value);
                    sp.Direction = ParameterDirection.Output;
                    // Size -1 asks for max length, so a returned string is not cut to the length
                    // of the initial value; only string initial values get this, other types keep
                    // the size SqlClient infers.
                    if (ps.psValue is string) {
                        sp.Size = -1;
                    }
                    cmd.Parameters.Add(sp);
                    outputPars.Add(sp);
                }
                else if (p is param.ParTable) {
                    paramTable pt = ((param.ParTable)p).Item;
                    // The table starts empty; whatever columns and rows ptFill adds are sent, and
                    // SqlDbType.Structured makes SqlClient pass it as a table-valued parameter.
                    DataTable dt = new DataTable();
                    pt.ptFill.Invoke(dt);
                    SqlParameter sp = cmd.Parameters.AddWithValue(pt.ptName, dt);
                    sp.SqlDbType = SqlDbType.Structured;
                }
                else {
                    // Every case not matched above is handled as ParScalarBinary; the cast throws
                    // InvalidCastException if p is some other case.
                    paramScalarBinary pb = ((param.ParScalarBinary)p).Item;
                    // Size -1 declares varbinary(max), so a byte value of any length fits.
                    SqlParameter sp = new SqlParameter(pb.psbName, SqlDbType.VarBinary, -1);
                    // psbValue is an F# option: None is represented as null and becomes DBNull,
                    // Some supplies its contained value.
                    sp.Value = (pb.psbValue == null) ? (object)DBNull.Value : pb.psbValue.Value;
                    cmd.Parameters.Add(sp);
                }
            }
            // The adapter wraps cmd for the fill step. t0 is read after all parameters are built
            // and just before the fill is set up, and Invoke(null) passes F#'s unit value.
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            return new ExecuteStoredProcAsync(this.fakeSqlException, this.procName, ListModule.OfSeq(outputPars), ds, da, DateTime.Now).Invoke(null);
        }
    }

    /// <summary>
    /// Finally step that hands the connection to myLog.disposeSafe and returns null as F#'s unit
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class ConnectionDisposer : FSharpFunc<Unit, Unit> {
        public SqlConnection con;
        [DebuggerNonUserCode]
        internal ConnectionDisposer(SqlConnection con) {
            this.con = con;
        }

        public override Unit Invoke(Unit unitVar) {
            myLog.disposeSafe(this.con);
            return null;
        }
    }

    /// <summary>
    /// Through AsyncPrimitives.TryFinally, compensation runs after computation whether it returns a
    /// result or throws, and then the computation's outcome continues to the caller.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyAsyncStep : FSharpFunc<AsyncActivation<storedProcResult>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<storedProcResult> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> compensation;
        [DebuggerNonUserCode]
        internal TryFinallyAsyncStep(FSharpAsync<storedProcResult> computation, FSharpFunc<Unit, Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }
        public override AsyncReturn Invoke(AsyncActivation<storedProcResult> ctxt) {
            return AsyncPrimitives.TryFinally<storedProcResult>(ctxt, this.computation, this.compensation);
        }
    }

    [Serializable]
    internal sealed class StoredProcWithConnection : FSharpFunc<Unit, FSharpAsync<storedProcResult>> {
        /// <summary>
        /// abbassaTimeout selects the shortened connection timeout; the other fields are handed
        /// unchanged to StoredProcBody.
        /// </summary>
        public bool abbassaTimeout;
        public FSharpOption<int> fakeSqlException;
        public string procName;
        public IEnumerable<param> parameters;
        public string debugInfoCaller;
        [DebuggerNonUserCode]
        internal StoredProcWithConnection(bool abbassaTimeout, FSharpOption<int> fakeSqlException, string procName, IEnumerable<param> parameters, string debugInfoCaller) {
            this.abbassaTimeout = abbassaTimeout;
            this.fakeSqlException = fakeSqlException;
            this.procName = procName;
            this.parameters = parameters;
            this.debugInfoCaller = debugInfoCaller;
        }
        public override FSharpAsync<storedProcResult> Invoke(Unit unitVar) {
            // Logged on every invocation, with the caller's debug text, before any connection is
            // created.
            myLog.logPrint("SPROC " + this.procName + ": enter ---  " + this.debugInfoCaller, null, false);
            string connectionStringSqlDirect = configFile.getConnectionStringSqlDirect();
            // Only the exact text "Connection Timeout=60" is rewritten. Example: ";Connection
            // Timeout=60;" becomes ";Connection Timeout=9;", and "Connection Timeout=600" becomes
            // "Connection Timeout=90", while any other value or spacing is left as is.
            string connectionString = (this.abbassaTimeout) ? connectionStringSqlDirect.Replace("Connection Timeout=60", "Connection Timeout=9") : connectionStringSqlDirect;
            // One connection per invocation, captured by both the body and the disposer, so the
            // instance the body uses is exactly the one disposed. Delay defers building the
            // command until the async actually runs.
            SqlConnection con = new SqlConnection(connectionString);
            FSharpAsync<storedProcResult> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<storedProcResult>(new StoredProcBody(this.fakeSqlException, this.procName, this.parameters, con));
            FSharpFunc<Unit, Unit> compensation = new ConnectionDisposer(con);

            // The try/finally wrapper makes the connection's disposal part of the async itself, so
            // it happens when the body completes or fails, not when this method returns.
            return AsyncPrimitives.MakeAsync<storedProcResult>(new TryFinallyAsyncStep(computation, compensation));
        }
    }

    /// <summary>
    /// Thunk handed to the retry logic; each call runs executeStoredProcLowLevel afresh with false
    /// as its first argument, so every attempt gets a new async rather than reusing a finished one.
    /// </summary>
    [Serializable]
    internal sealed class LowLevelStoredProcCall : FSharpFunc<Unit, FSharpAsync<storedProcResult>> {
        public FSharpOption<int> mFakeSqlExc;
        public string debugInfoCaller;
        public string procName;
        public IEnumerable<param> parameters;
        [DebuggerNonUserCode]
        internal LowLevelStoredProcCall(FSharpOption<int> mFakeSqlExc, string debugInfoCaller, string procName, IEnumerable<param> parameters) {
            this.mFakeSqlExc = mFakeSqlExc;
            this.debugInfoCaller = debugInfoCaller;
            this.procName = procName;
            this.parameters = parameters;
        }
        public override FSharpAsync<storedProcResult> Invoke(Unit unitVar0) {
            return executeStoredProcLowLevel(false, this.mFakeSqlExc, this.procName, this.parameters, this.debugInfoCaller);
        }
    }

    /// <summary>
    /// Completes the async immediately with the stored result, with no further work.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResult : FSharpFunc<AsyncActivation<storedProcResult>, AsyncReturn> {
        public storedProcResult ret;
        [DebuggerNonUserCode]
        internal SuccessResult(storedProcResult ret) {
            this.ret = ret;
        }
        public override AsyncReturn Invoke(AsyncActivation<storedProcResult> ctxt) {
            return AsyncActivation<storedProcResult>.Success(ctxt, this.ret);
        }
    }

    /// <summary>
    /// Stateless binder that lifts a finished result back into an async, so a single shared
    /// Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class ResultToAsync : FSharpFunc<storedProcResult, FSharpAsync<storedProcResult>> {
        [DebuggerNonUserCode]
        internal ResultToAsync() {
        }
        public override FSharpAsync<storedProcResult> Invoke(storedProcResult ret) {
            return AsyncPrimitives.MakeAsync<storedProcResult>(new SuccessResult(ret));
        }
        internal static readonly ResultToAsync Instance = new ResultToAsync();
    }

    /// <summary>
    /// Runs computation and passes its result to binder; paired with ResultToAsync, the combined
    /// async yields exactly the value the computation produced.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindResult : FSharpFunc<AsyncActivation<storedProcResult>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<storedProcResult> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<storedProcResult, FSharpAsync<storedProcResult>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindResult(FSharpAsync<storedProcResult> computation, FSharpFunc<storedProcResult, FSharpAsync<storedProcResult>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<storedProcResult> ctxt) {
            return AsyncPrimitives.Bind<storedProcResult, storedProcResult>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Entry of the retrying path: retry.retryOnSqlError gets the optional predicate
    /// mMustNotRetryOnException, the procedure name and the LowLevelStoredProcCall thunk, while
    /// mFakeSqlExc is passed down to the low-level call unchanged.
    /// </summary>
    [Serializable]
    internal sealed class RetryingStoredProc : FSharpFunc<Unit, FSharpAsync<storedProcResult>> {
        public FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnException;
        public FSharpOption<int> mFakeSqlExc;
        public string debugInfoCaller;
        public string procName;
        public IEnumerable<param> parameters;
        [DebuggerNonUserCode]
        internal RetryingStoredProc(FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnException, FSharpOption<int> mFakeSqlExc, string debugInfoCaller, string procName, IEnumerable<param> parameters) {
            this.mMustNotRetryOnException = mMustNotRetryOnException;
            this.mFakeSqlExc = mFakeSqlExc;
            this.debugInfoCaller = debugInfoCaller;
            this.procName = procName;
            this.parameters = parameters;
        }
        public override FSharpAsync<storedProcResult> Invoke(Unit unitVar) {
            FSharpAsync<storedProcResult> computation = retry.retryOnSqlError<storedProcResult>(this.mMustNotRetryOnException, this.procName, new LowLevelStoredProcCall(this.mFakeSqlExc, this.debugInfoCaller, this.procName, this.parameters));
            FSharpFunc<storedProcResult, FSharpAsync<storedProcResult>> binder = ResultToAsync.Instance;

            return AsyncPrimitives.MakeAsync<storedProcResult>(new AsyncBindResult(computation, binder));
        }
    }

    /// <summary>
    /// Returns a fresh enumerator over the row collection on each call, so each enumeration of the
    /// resulting sequence starts again at the first row.
    /// </summary>
    [Serializable]
    internal sealed class RowEnumeratorFactory : FSharpFunc<Unit, IEnumerator> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DataRowCollection inputSequence;
        [DebuggerNonUserCode]
        internal RowEnumeratorFactory(DataRowCollection inputSequence) {
            this.inputSequence = inputSequence;
        }
        public override IEnumerator Invoke(Unit unitVar) {
            return this.inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Stateless step that advances the enumerator; its result tells the sequence whether another
    /// row exists.
    /// </summary>
    [Serializable]
    internal sealed class MoveNextFunc : FSharpFunc<IEnumerator, bool> {
        [DebuggerNonUserCode]
        internal MoveNextFunc() {
        }
        public override bool Invoke(IEnumerator enumerator) {
            return enumerator.MoveNext();
        }
        internal static readonly MoveNextFunc Instance = new MoveNextFunc();
    }

    /// <summary>
    /// The cast succeeds for enumerators over a DataRowCollection, whose items are DataRow objects.
    /// </summary>
    [Serializable]
    internal sealed class CurrentRowFunc : FSharpFunc<IEnumerator, DataRow> {
        [DebuggerNonUserCode]
        internal CurrentRowFunc() {
        }
        public override DataRow Invoke(IEnumerator enumerator) {
            return (DataRow)enumerator.Current;
        }
        internal static readonly CurrentRowFunc Instance = new CurrentRowFunc();
    }

    /// <summary>
    /// Completes an async with a list that was already built before the async was created.
    /// </summary>
    [Serializable]
    internal sealed class ListSuccess : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.phTabble>>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tabbles_decl.phTabble> value;
        [DebuggerNonUserCode]
        internal ListSuccess(FSharpList<Tabbles_decl.phTabble> value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tabbles_decl.phTabble>> ctxt) {
            return AsyncActivation<FSharpList<Tabbles_decl.phTabble>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Only dts[0] is read: an empty array throws IndexOutOfRangeException when Invoke runs, and
    /// any further tables are ignored.
    /// </summary>
    [Serializable]
    internal sealed class DataTableArrayHolder : FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.phTabble>>> {
        public DataTable[] dts;
        [DebuggerNonUserCode]
        internal DataTableArrayHolder(DataTable[] dts) {
            this.dts = dts;
        }

        /// <summary>
        /// One tabble for each row of the first table, in row order.
        /// </summary>
        public override FSharpAsync<FSharpList<Tabbles_decl.phTabble>> Invoke(Unit unitVar) {
            // Builds a lazy IEnumerable<DataRow> from the factory, move-next and current
            // functions, because DataRowCollection only offers the non-generic IEnumerator.
            IEnumerable<DataRow> rows = RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowEnumeratorFactory(this.dts[0].Rows), MoveNextFunc.Instance, CurrentRowFunc.Instance);
            // ListModule.OfSeq walks every row now, inside Invoke, so an exception from
            // PhTabbleFromDataRow surfaces before the async value is returned; null is its second
            // argument for every row.
            FSharpList<Tabbles_decl.phTabble> value = ListModule.OfSeq(rows.Select(r => PhTabbleFromDataRow(r, null)));
            return AsyncPrimitives.MakeAsync<FSharpList<Tabbles_decl.phTabble>>(new ListSuccess(value));
        }
    }

}
