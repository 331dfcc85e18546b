using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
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
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class storedProcResult : IEquatable<storedProcResult>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DataTable[] _tables;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<SqlParameter> _outParams;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DataTable[] tables
        {
            [DebuggerNonUserCode]
            get { return _tables; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<SqlParameter> outParams
        {
            [DebuggerNonUserCode]
            get { return _outParams; }
        }

        public storedProcResult(DataTable[] tables, FSharpList<SqlParameter> outParams)
        {
            _tables = tables;
            _outParams = outParams;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<storedProcResult, string>>(new PrintfFormat<FSharpFunc<storedProcResult, string>, Unit, string, string, storedProcResult>("%+A")).Invoke(this);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<SqlParameter>>(comp, this._outParams) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DataTable[]>(comp, this._tables) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            storedProcResult that = obj as storedProcResult;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DataTable[]>(comp, this._tables, that._tables) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<SqlParameter>>(comp, this._outParams, that._outParams);
        }

        public bool Equals(storedProcResult obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as storedProcResult);
        }
    }

    /// <summary>
    /// A named scalar value for a stored procedure; null is sent as DBNull.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class paramScalar : IEquatable<paramScalar>, IStructuralEquatable, IComparable<paramScalar>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _psName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal object _psValue;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string psName
        {
            [DebuggerNonUserCode]
            get { return _psName; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public object psValue
        {
            [DebuggerNonUserCode]
            get { return _psValue; }
        }

        public paramScalar(string psName, object psValue)
        {
            _psName = psName;
            _psValue = psValue;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<paramScalar, string>>(new PrintfFormat<FSharpFunc<paramScalar, string>, Unit, string, string, paramScalar>("%+A")).Invoke(this);
        }

        public int CompareTo(paramScalar obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((paramScalar)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            paramScalar that = (paramScalar)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._psName, that._psName);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, this._psValue, that._psValue);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, this._psValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._psName) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            paramScalar that = obj as paramScalar;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._psName, that._psName) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, this._psValue, that._psValue);
        }

        public bool Equals(paramScalar obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as paramScalar);
        }
    }

    /// <summary>
    /// A named varbinary value for a stored procedure; None is sent as DBNull.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class paramScalarBinary : IEquatable<paramScalarBinary>, IStructuralEquatable, IComparable<paramScalarBinary>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _psbName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<byte[]> _psbValue;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string psbName
        {
            [DebuggerNonUserCode]
            get { return _psbName; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<byte[]> psbValue
        {
            [DebuggerNonUserCode]
            get { return _psbValue; }
        }

        public paramScalarBinary(string psbName, FSharpOption<byte[]> psbValue)
        {
            _psbName = psbName;
            _psbValue = psbValue;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<paramScalarBinary, string>>(new PrintfFormat<FSharpFunc<paramScalarBinary, string>, Unit, string, string, paramScalarBinary>("%+A")).Invoke(this);
        }

        public int CompareTo(paramScalarBinary obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((paramScalarBinary)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            paramScalarBinary that = (paramScalarBinary)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._psbName, that._psbName);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<byte[]>>(comp, this._psbValue, that._psbValue);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<byte[]>>(comp, this._psbValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._psbName) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            paramScalarBinary that = obj as paramScalarBinary;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._psbName, that._psbName) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<byte[]>>(comp, this._psbValue, that._psbValue);
        }

        public bool Equals(paramScalarBinary obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as paramScalarBinary);
        }
    }

    /// <summary>
    /// A table-valued parameter: the function adds the columns and rows to an empty table.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class paramTable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _ptName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<DataTable, Unit> _ptFill;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ptName
        {
            [DebuggerNonUserCode]
            get { return _ptName; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpFunc<DataTable, Unit> ptFill
        {
            [DebuggerNonUserCode]
            get { return _ptFill; }
        }

        public paramTable(string ptName, FSharpFunc<DataTable, Unit> ptFill)
        {
            _ptName = ptName;
            _ptFill = ptFill;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<paramTable, string>>(new PrintfFormat<FSharpFunc<paramTable, string>, Unit, string, string, paramTable>("%+A")).Invoke(this);
        }
    }

    /// <summary>
    /// One parameter of a stored procedure call. ParScalarOut is sent with its value and read
    /// back after the call, among the outParams of the result.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class param
    {
        [DebuggerNonUserCode]
        internal param()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 ParScalar, 1 ParScalarOut, 2 ParTable, 3 ParScalarBinary.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static param NewParScalar(paramScalar item)
        {
            return new ParScalar(item);
        }

        public bool IsParScalar
        {
            [DebuggerNonUserCode]
            get { return this is ParScalar; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static param NewParScalarOut(paramScalar item)
        {
            return new ParScalarOut(item);
        }

        public bool IsParScalarOut
        {
            [DebuggerNonUserCode]
            get { return this is ParScalarOut; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static param NewParTable(paramTable item)
        {
            return new ParTable(item);
        }

        public bool IsParTable
        {
            [DebuggerNonUserCode]
            get { return this is ParTable; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static param NewParScalarBinary(paramScalarBinary item)
        {
            return new ParScalarBinary(item);
        }

        public bool IsParScalarBinary
        {
            [DebuggerNonUserCode]
            get { return this is ParScalarBinary; }
        }

        public static class Tags
        {
            public const int ParScalar = 0;
            public const int ParScalarOut = 1;
            public const int ParTable = 2;
            public const int ParScalarBinary = 3;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<param, string>>(new PrintfFormat<FSharpFunc<param, string>, Unit, string, string, param>("%+A")).Invoke(this);
        }

        [Serializable]
        [SpecialName]
        public class ParScalar : param
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly paramScalar item;

            [DebuggerNonUserCode]
            internal ParScalar(paramScalar item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public paramScalar Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }
        }

        [Serializable]
        [SpecialName]
        public class ParScalarOut : param
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly paramScalar item;

            [DebuggerNonUserCode]
            internal ParScalarOut(paramScalar item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public paramScalar Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }
        }

        [Serializable]
        [SpecialName]
        public class ParTable : param
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly paramTable item;

            [DebuggerNonUserCode]
            internal ParTable(paramTable item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 2; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public paramTable Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }
        }

        [Serializable]
        [SpecialName]
        public class ParScalarBinary : param
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly paramScalarBinary item;

            [DebuggerNonUserCode]
            internal ParScalarBinary(paramScalarBinary item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 3; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public paramScalarBinary Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }
        }
    }

    /// <summary>
    /// A user whose licence was released: Windows user name, user name and activation key.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class winusernameNameAndActKey : IEquatable<winusernameNameAndActKey>, IStructuralEquatable, IComparable<winusernameNameAndActKey>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _adkb;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _adkc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _adkd;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> adkb
        {
            [DebuggerNonUserCode]
            get { return _adkb; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> adkc
        {
            [DebuggerNonUserCode]
            get { return _adkc; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> adkd
        {
            [DebuggerNonUserCode]
            get { return _adkd; }
        }

        public winusernameNameAndActKey(FSharpOption<string> adkb, FSharpOption<string> adkc, FSharpOption<string> adkd)
        {
            _adkb = adkb;
            _adkc = adkc;
            _adkd = adkd;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<winusernameNameAndActKey, string>>(new PrintfFormat<FSharpFunc<winusernameNameAndActKey, string>, Unit, string, string, winusernameNameAndActKey>("%+A")).Invoke(this);
        }

        public int CompareTo(winusernameNameAndActKey obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((winusernameNameAndActKey)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            winusernameNameAndActKey that = (winusernameNameAndActKey)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkb, that._adkb);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkc, that._adkc);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkd, that._adkd);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkd) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkc) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkb) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            winusernameNameAndActKey that = obj as winusernameNameAndActKey;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkb, that._adkb) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkc, that._adkc) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._adkd, that._adkd);
        }

        public bool Equals(winusernameNameAndActKey obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as winusernameNameAndActKey);
        }
    }

    /// <summary>
    /// A group of the supervisor's organisation: its name and its id.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class groupInfoForSupervisor : IEquatable<groupInfoForSupervisor>, IStructuralEquatable, IComparable<groupInfoForSupervisor>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _adll;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _adlm;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string adll
        {
            [DebuggerNonUserCode]
            get { return _adll; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int adlm
        {
            [DebuggerNonUserCode]
            get { return _adlm; }
        }

        public groupInfoForSupervisor(string adll, int adlm)
        {
            _adll = adll;
            _adlm = adlm;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<groupInfoForSupervisor, string>>(new PrintfFormat<FSharpFunc<groupInfoForSupervisor, string>, Unit, string, string, groupInfoForSupervisor>("%+A")).Invoke(this);
        }

        public int CompareTo(groupInfoForSupervisor obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((groupInfoForSupervisor)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            groupInfoForSupervisor that = (groupInfoForSupervisor)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._adll, that._adll);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._adlm, that._adlm);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._adlm) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._adll) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            groupInfoForSupervisor that = obj as groupInfoForSupervisor;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._adll, that._adll) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._adlm, that._adlm);
        }

        public bool Equals(groupInfoForSupervisor obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as groupInfoForSupervisor);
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
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int userId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string adlo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool adlp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool canCreateTags;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool adlr;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool adls;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool adlt;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool adlu;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool canRenameTags;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> activationKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool canMoveSharedTags;
    }

    /// <summary>
    /// The fields and constructor of the record of who tagged an item with a tag, and when; its
    /// comparison and equality stand in sqlServerInterop.4.cs.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class whoTagged
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> UserNameEmail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> WhenTagged;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int TagId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int adky;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> wtUserNameEmailWhoTagged
        {
            [DebuggerNonUserCode]
            get { return UserNameEmail; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<DateTime> wtWhenTagged
        {
            [DebuggerNonUserCode]
            get { return WhenTagged; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int wtIdTag
        {
            [DebuggerNonUserCode]
            get { return TagId; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int wtIdCt
        {
            [DebuggerNonUserCode]
            get { return adky; }
        }

        public whoTagged(FSharpOption<string> wtUserNameEmailWhoTagged, FSharpOption<DateTime> wtWhenTagged, int wtIdTag, int wtIdCt)
        {
            UserNameEmail = wtUserNameEmailWhoTagged;
            WhenTagged = wtWhenTagged;
            TagId = wtIdTag;
            adky = wtIdCt;
        }
    }
}
