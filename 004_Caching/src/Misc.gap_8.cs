using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Types and members of Misc that the data modules (sqlServerInterop, dbFunctionsWithTransactions,
/// dbImportExport) use and no other file holds.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// Whether a change to items also recomputes the suggested tabbles and updates the tabbles.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class recalculateSuggestedAndUpdateAks : IEquatable<recalculateSuggestedAndUpdateAks>, IStructuralEquatable, IComparable<recalculateSuggestedAndUpdateAks>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly recalculateSuggestedAndUpdateAks _unique_RecalculateSuggestedAndUpdateAks_Slow = new recalculateSuggestedAndUpdateAks(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly recalculateSuggestedAndUpdateAks _unique_DoNotUpdateAks = new recalculateSuggestedAndUpdateAks(1);

        [DebuggerNonUserCode]
        internal recalculateSuggestedAndUpdateAks(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static recalculateSuggestedAndUpdateAks RecalculateSuggestedAndUpdateAks_Slow
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_RecalculateSuggestedAndUpdateAks_Slow; }
        }

        public bool IsRecalculateSuggestedAndUpdateAks_Slow
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static recalculateSuggestedAndUpdateAks DoNotUpdateAks
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_DoNotUpdateAks; }
        }

        public bool IsDoNotUpdateAks
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int RecalculateSuggestedAndUpdateAks_Slow = 0;
            public const int DoNotUpdateAks = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<recalculateSuggestedAndUpdateAks, string>>(new PrintfFormat<FSharpFunc<recalculateSuggestedAndUpdateAks, string>, Unit, string, string, recalculateSuggestedAndUpdateAks>("%+A")).Invoke(this);
        }

        public int CompareTo(recalculateSuggestedAndUpdateAks obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((recalculateSuggestedAndUpdateAks)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((recalculateSuggestedAndUpdateAks)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return _tag;
        }

        public sealed override int GetHashCode()
        {
            return _tag;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return Equals(obj as recalculateSuggestedAndUpdateAks);
        }

        public bool Equals(recalculateSuggestedAndUpdateAks obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as recalculateSuggestedAndUpdateAks);
        }
    }

    /// <summary>
    /// Why an item shown in the file panels is being updated.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class whyIsTheCtBeingUpdated : IEquatable<whyIsTheCtBeingUpdated>, IStructuralEquatable, IComparable<whyIsTheCtBeingUpdated>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly whyIsTheCtBeingUpdated _unique_WctbuContentChanged = new whyIsTheCtBeingUpdated(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly whyIsTheCtBeingUpdated _unique_WctbuRenamed = new whyIsTheCtBeingUpdated(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly whyIsTheCtBeingUpdated _unique_WctbuCreated = new whyIsTheCtBeingUpdated(2);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly whyIsTheCtBeingUpdated _unique_WctbuMoved = new whyIsTheCtBeingUpdated(3);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly whyIsTheCtBeingUpdated _unique_WctbuTagsChanged = new whyIsTheCtBeingUpdated(4);

        [DebuggerNonUserCode]
        internal whyIsTheCtBeingUpdated(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static whyIsTheCtBeingUpdated WctbuContentChanged
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_WctbuContentChanged; }
        }

        public bool IsWctbuContentChanged
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static whyIsTheCtBeingUpdated WctbuRenamed
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_WctbuRenamed; }
        }

        public bool IsWctbuRenamed
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static whyIsTheCtBeingUpdated WctbuCreated
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_WctbuCreated; }
        }

        public bool IsWctbuCreated
        {
            [DebuggerNonUserCode]
            get { return _tag == 2; }
        }

        public static whyIsTheCtBeingUpdated WctbuMoved
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_WctbuMoved; }
        }

        public bool IsWctbuMoved
        {
            [DebuggerNonUserCode]
            get { return _tag == 3; }
        }

        public static whyIsTheCtBeingUpdated WctbuTagsChanged
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            get { return _unique_WctbuTagsChanged; }
        }

        public bool IsWctbuTagsChanged
        {
            [DebuggerNonUserCode]
            get { return _tag == 4; }
        }

        public static class Tags
        {
            public const int WctbuContentChanged = 0;
            public const int WctbuRenamed = 1;
            public const int WctbuCreated = 2;
            public const int WctbuMoved = 3;
            public const int WctbuTagsChanged = 4;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<whyIsTheCtBeingUpdated, string>>(new PrintfFormat<FSharpFunc<whyIsTheCtBeingUpdated, string>, Unit, string, string, whyIsTheCtBeingUpdated>("%+A")).Invoke(this);
        }

        public int CompareTo(whyIsTheCtBeingUpdated obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((whyIsTheCtBeingUpdated)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((whyIsTheCtBeingUpdated)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return _tag;
        }

        public sealed override int GetHashCode()
        {
            return _tag;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return Equals(obj as whyIsTheCtBeingUpdated);
        }

        public bool Equals(whyIsTheCtBeingUpdated obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as whyIsTheCtBeingUpdated);
        }
    }

    /// <summary>
    /// A path as stored in the database, with its machine name and organisation.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class pathAndMachineName : IEquatable<pathAndMachineName>, IStructuralEquatable, IComparable<pathAndMachineName>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _aebt;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _aebu;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _aebv;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string aebt
        {
            [DebuggerNonUserCode]
            get { return _aebt; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string aebu
        {
            [DebuggerNonUserCode]
            get { return _aebu; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int aebv
        {
            [DebuggerNonUserCode]
            get { return _aebv; }
        }

        public pathAndMachineName(string aebt, string aebu, int aebv)
        {
            _aebt = aebt;
            _aebu = aebu;
            _aebv = aebv;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<pathAndMachineName, string>>(new PrintfFormat<FSharpFunc<pathAndMachineName, string>, Unit, string, string, pathAndMachineName>("%+A")).Invoke(this);
        }

        public int CompareTo(pathAndMachineName obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((pathAndMachineName)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            pathAndMachineName that = (pathAndMachineName)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._aebt, that._aebt);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._aebu, that._aebu);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._aebv, that._aebv);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._aebv) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._aebu) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._aebt) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            pathAndMachineName that = obj as pathAndMachineName;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._aebt, that._aebt) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._aebu, that._aebu) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._aebv, that._aebv);
        }

        public bool Equals(pathAndMachineName obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as pathAndMachineName);
        }
    }

    /// <summary>
    /// A file or folder that may or may not be in the database, with the other path it may
    /// stand under (the old path of a rename).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class fileKeyUnknown : IEquatable<fileKeyUnknown>, IStructuralEquatable, IComparable<fileKeyUnknown>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal pathAndMachineName _aebw;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool _aebx;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<pathAndMachineName> _aeby;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public pathAndMachineName aebw
        {
            [DebuggerNonUserCode]
            get { return _aebw; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool aebx
        {
            [DebuggerNonUserCode]
            get { return _aebx; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<pathAndMachineName> aeby
        {
            [DebuggerNonUserCode]
            get { return _aeby; }
        }

        public fileKeyUnknown(pathAndMachineName aebw, bool aebx, FSharpOption<pathAndMachineName> aeby)
        {
            _aebw = aebw;
            _aebx = aebx;
            _aeby = aeby;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<fileKeyUnknown, string>>(new PrintfFormat<FSharpFunc<fileKeyUnknown, string>, Unit, string, string, fileKeyUnknown>("%+A")).Invoke(this);
        }

        public int CompareTo(fileKeyUnknown obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((fileKeyUnknown)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            fileKeyUnknown that = (fileKeyUnknown)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<pathAndMachineName>(comp, this._aebw, that._aebw);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, this._aebx, that._aebx);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<pathAndMachineName>>(comp, this._aeby, that._aeby);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<pathAndMachineName>>(comp, this._aeby) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, this._aebx) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<pathAndMachineName>(comp, this._aebw) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            fileKeyUnknown that = obj as fileKeyUnknown;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<pathAndMachineName>(comp, this._aebw, that._aebw) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, this._aebx, that._aebx) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<pathAndMachineName>>(comp, this._aeby, that._aeby);
        }

        public bool Equals(fileKeyUnknown obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as fileKeyUnknown);
        }
    }

    /// <summary>
    /// A web link that may or may not be in the database.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class urlUnknown : IEquatable<urlUnknown>, IStructuralEquatable, IComparable<urlUnknown>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tabbles_decl.logicalUrl _aebz;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.logicalUrl aebz
        {
            [DebuggerNonUserCode]
            get { return _aebz; }
        }

        public urlUnknown(Tabbles_decl.logicalUrl aebz)
        {
            _aebz = aebz;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<urlUnknown, string>>(new PrintfFormat<FSharpFunc<urlUnknown, string>, Unit, string, string, urlUnknown>("%+A")).Invoke(this);
        }

        public int CompareTo(urlUnknown obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((urlUnknown)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            urlUnknown that = (urlUnknown)obj;
            if (that == null)
                return 1;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.logicalUrl>(comp, this._aebz, that._aebz);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.logicalUrl>(comp, this._aebz) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            urlUnknown that = obj as urlUnknown;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.logicalUrl>(comp, this._aebz, that._aebz);
        }

        public bool Equals(urlUnknown obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as urlUnknown);
        }
    }

    /// <summary>
    /// A command-line item that may or may not be in the database.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class genUnknown : IEquatable<genUnknown>, IStructuralEquatable, IComparable<genUnknown>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tabbles_decl.logicalGeneric _aecb;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.logicalGeneric aecb
        {
            [DebuggerNonUserCode]
            get { return _aecb; }
        }

        public genUnknown(Tabbles_decl.logicalGeneric aecb)
        {
            _aecb = aecb;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<genUnknown, string>>(new PrintfFormat<FSharpFunc<genUnknown, string>, Unit, string, string, genUnknown>("%+A")).Invoke(this);
        }

        public int CompareTo(genUnknown obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((genUnknown)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            genUnknown that = (genUnknown)obj;
            if (that == null)
                return 1;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.logicalGeneric>(comp, this._aecb, that._aecb);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.logicalGeneric>(comp, this._aecb) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            genUnknown that = obj as genUnknown;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.logicalGeneric>(comp, this._aecb, that._aecb);
        }

        public bool Equals(genUnknown obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as genUnknown);
        }
    }

    /// <summary>
    /// An item that may or may not be in the database: a file or folder, a web link or a command
    /// line.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class ctUnknown : IEquatable<ctUnknown>, IStructuralEquatable, IComparable<ctUnknown>, IComparable, IStructuralComparable
    {
        [DebuggerNonUserCode]
        internal ctUnknown()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 CtuFile, 1 CtuUrl, 2 CtuGen.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static ctUnknown NewCtuFile(fileKeyUnknown item)
        {
            return new CtuFile(item);
        }

        public bool IsCtuFile
        {
            [DebuggerNonUserCode]
            get { return this is CtuFile; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static ctUnknown NewCtuUrl(urlUnknown item)
        {
            return new CtuUrl(item);
        }

        public bool IsCtuUrl
        {
            [DebuggerNonUserCode]
            get { return this is CtuUrl; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static ctUnknown NewCtuGen(genUnknown item)
        {
            return new CtuGen(item);
        }

        public bool IsCtuGen
        {
            [DebuggerNonUserCode]
            get { return this is CtuGen; }
        }

        public static class Tags
        {
            public const int CtuFile = 0;
            public const int CtuUrl = 1;
            public const int CtuGen = 2;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ctUnknown, string>>(new PrintfFormat<FSharpFunc<ctUnknown, string>, Unit, string, string, ctUnknown>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(ctUnknown that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(ctUnknown obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ctUnknown)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ctUnknown that = (ctUnknown)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(ctUnknown that, IEqualityComparer comp)
        {
            return true;
        }

        public virtual int GetHashCode(IEqualityComparer comp)
        {
            return Tag;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            ctUnknown that = obj as ctUnknown;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(ctUnknown obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as ctUnknown);
        }

        [Serializable]
        [SpecialName]
        public class CtuFile : ctUnknown
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly fileKeyUnknown item;

            [DebuggerNonUserCode]
            internal CtuFile(fileKeyUnknown item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public fileKeyUnknown Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(ctUnknown obj, IComparer comp)
            {
                CtuFile that = (CtuFile)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<fileKeyUnknown>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(ctUnknown obj, IEqualityComparer comp)
            {
                CtuFile that = (CtuFile)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<fileKeyUnknown>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<fileKeyUnknown>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        public class CtuUrl : ctUnknown
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly urlUnknown item;

            [DebuggerNonUserCode]
            internal CtuUrl(urlUnknown item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public urlUnknown Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(ctUnknown obj, IComparer comp)
            {
                CtuUrl that = (CtuUrl)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<urlUnknown>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(ctUnknown obj, IEqualityComparer comp)
            {
                CtuUrl that = (CtuUrl)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<urlUnknown>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<urlUnknown>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        public class CtuGen : ctUnknown
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly genUnknown item;

            [DebuggerNonUserCode]
            internal CtuGen(genUnknown item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 2; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public genUnknown Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(ctUnknown obj, IComparer comp)
            {
                CtuGen that = (CtuGen)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<genUnknown>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(ctUnknown obj, IEqualityComparer comp)
            {
                CtuGen that = (CtuGen)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<genUnknown>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<genUnknown>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }
    }

    /// <summary>
    /// A file and whether the user has tagged it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class logicalFileWithTagInfo : IEquatable<logicalFileWithTagInfo>, IStructuralEquatable, IComparable<logicalFileWithTagInfo>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tabbles_decl.fileInDbFormat _lftiFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool _lftiIsTagged;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.fileInDbFormat lftiFile
        {
            [DebuggerNonUserCode]
            get { return _lftiFile; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool lftiIsTagged
        {
            [DebuggerNonUserCode]
            get { return _lftiIsTagged; }
        }

        public logicalFileWithTagInfo(Tabbles_decl.fileInDbFormat lftiFile, bool lftiIsTagged)
        {
            _lftiFile = lftiFile;
            _lftiIsTagged = lftiIsTagged;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalFileWithTagInfo, string>>(new PrintfFormat<FSharpFunc<logicalFileWithTagInfo, string>, Unit, string, string, logicalFileWithTagInfo>("%+A")).Invoke(this);
        }

        public int CompareTo(logicalFileWithTagInfo obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((logicalFileWithTagInfo)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            logicalFileWithTagInfo that = (logicalFileWithTagInfo)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.fileInDbFormat>(comp, this._lftiFile, that._lftiFile);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, this._lftiIsTagged, that._lftiIsTagged);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, this._lftiIsTagged) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.fileInDbFormat>(comp, this._lftiFile) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            logicalFileWithTagInfo that = obj as logicalFileWithTagInfo;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.fileInDbFormat>(comp, this._lftiFile, that._lftiFile) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, this._lftiIsTagged, that._lftiIsTagged);
        }

        public bool Equals(logicalFileWithTagInfo obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as logicalFileWithTagInfo);
        }
    }

    /// <summary>
    /// A file with the overlay value the shell handlers show for it: one for each of the four
    /// confidentiality handlers, and the one shown when confidentiality is off.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class logicalFileWithTagInfoAllTogether : IEquatable<logicalFileWithTagInfoAllTogether>, IStructuralEquatable, IComparable<logicalFileWithTagInfoAllTogether>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tabbles_decl.fileInDbFormat _LogicalFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _CorrectValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _CorrectValueHandler0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _CorrectValueHandler1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _CorrectValueHandler2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _CorrectValueHandler3;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.fileInDbFormat LogicalFile
        {
            [DebuggerNonUserCode]
            get { return _LogicalFile; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int CorrectValue
        {
            [DebuggerNonUserCode]
            get { return _CorrectValue; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int CorrectValueHandler0
        {
            [DebuggerNonUserCode]
            get { return _CorrectValueHandler0; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int CorrectValueHandler1
        {
            [DebuggerNonUserCode]
            get { return _CorrectValueHandler1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int CorrectValueHandler2
        {
            [DebuggerNonUserCode]
            get { return _CorrectValueHandler2; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int CorrectValueHandler3
        {
            [DebuggerNonUserCode]
            get { return _CorrectValueHandler3; }
        }

        public logicalFileWithTagInfoAllTogether(Tabbles_decl.fileInDbFormat LogicalFile, int CorrectValue, int CorrectValueHandler0, int CorrectValueHandler1, int CorrectValueHandler2, int CorrectValueHandler3)
        {
            _LogicalFile = LogicalFile;
            _CorrectValue = CorrectValue;
            _CorrectValueHandler0 = CorrectValueHandler0;
            _CorrectValueHandler1 = CorrectValueHandler1;
            _CorrectValueHandler2 = CorrectValueHandler2;
            _CorrectValueHandler3 = CorrectValueHandler3;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalFileWithTagInfoAllTogether, string>>(new PrintfFormat<FSharpFunc<logicalFileWithTagInfoAllTogether, string>, Unit, string, string, logicalFileWithTagInfoAllTogether>("%+A")).Invoke(this);
        }

        public int CompareTo(logicalFileWithTagInfoAllTogether obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((logicalFileWithTagInfoAllTogether)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            logicalFileWithTagInfoAllTogether that = (logicalFileWithTagInfoAllTogether)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.fileInDbFormat>(comp, this._LogicalFile, that._LogicalFile);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._CorrectValue, that._CorrectValue);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._CorrectValueHandler0, that._CorrectValueHandler0);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._CorrectValueHandler1, that._CorrectValueHandler1);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._CorrectValueHandler2, that._CorrectValueHandler2);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._CorrectValueHandler3, that._CorrectValueHandler3);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._CorrectValueHandler3) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._CorrectValueHandler2) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._CorrectValueHandler1) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._CorrectValueHandler0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._CorrectValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.fileInDbFormat>(comp, this._LogicalFile) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            logicalFileWithTagInfoAllTogether that = obj as logicalFileWithTagInfoAllTogether;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.fileInDbFormat>(comp, this._LogicalFile, that._LogicalFile) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._CorrectValue, that._CorrectValue) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._CorrectValueHandler0, that._CorrectValueHandler0) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._CorrectValueHandler1, that._CorrectValueHandler1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._CorrectValueHandler2, that._CorrectValueHandler2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._CorrectValueHandler3, that._CorrectValueHandler3);
        }

        public bool Equals(logicalFileWithTagInfoAllTogether obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as logicalFileWithTagInfoAllTogether);
        }
    }

    /// <summary>
    /// Items whose tags changed, and when, queued for the file panels to show.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class operationUpdateTagsOfCts : IEquatable<operationUpdateTagsOfCts>, IStructuralEquatable, IComparable<operationUpdateTagsOfCts>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Tabbles_decl.ctInDbFormat> _ouCts;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime _ouTime;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<Tabbles_decl.ctInDbFormat> ouCts
        {
            [DebuggerNonUserCode]
            get { return _ouCts; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public DateTime ouTime
        {
            [DebuggerNonUserCode]
            get { return _ouTime; }
        }

        public operationUpdateTagsOfCts(FSharpList<Tabbles_decl.ctInDbFormat> ouCts, DateTime ouTime)
        {
            _ouCts = ouCts;
            _ouTime = ouTime;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<operationUpdateTagsOfCts, string>>(new PrintfFormat<FSharpFunc<operationUpdateTagsOfCts, string>, Unit, string, string, operationUpdateTagsOfCts>("%+A")).Invoke(this);
        }

        public int CompareTo(operationUpdateTagsOfCts obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((operationUpdateTagsOfCts)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            operationUpdateTagsOfCts that = (operationUpdateTagsOfCts)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, this._ouCts, that._ouCts);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTime>(comp, this._ouTime, that._ouTime);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this._ouTime) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, this._ouCts) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            operationUpdateTagsOfCts that = obj as operationUpdateTagsOfCts;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, this._ouCts, that._ouCts) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime>(comp, this._ouTime, that._ouTime);
        }

        public bool Equals(operationUpdateTagsOfCts obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as operationUpdateTagsOfCts);
        }
    }

    /// <summary>
    /// Which name a folder tabble is shown by: its readable name or the file name of its path.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class whatNameForFolderTabble : IEquatable<whatNameForFolderTabble>, IStructuralEquatable, IComparable<whatNameForFolderTabble>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly whatNameForFolderTabble _unique_WhatNameForFolderTabble_readableName = new whatNameForFolderTabble(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly whatNameForFolderTabble _unique_WhatNameForFolderTabble_fileName = new whatNameForFolderTabble(1);

        [DebuggerNonUserCode]
        internal whatNameForFolderTabble(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static whatNameForFolderTabble WhatNameForFolderTabble_readableName
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_WhatNameForFolderTabble_readableName; }
        }

        public bool IsWhatNameForFolderTabble_readableName
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static whatNameForFolderTabble WhatNameForFolderTabble_fileName
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_WhatNameForFolderTabble_fileName; }
        }

        public bool IsWhatNameForFolderTabble_fileName
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int WhatNameForFolderTabble_readableName = 0;
            public const int WhatNameForFolderTabble_fileName = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<whatNameForFolderTabble, string>>(new PrintfFormat<FSharpFunc<whatNameForFolderTabble, string>, Unit, string, string, whatNameForFolderTabble>("%+A")).Invoke(this);
        }

        public int CompareTo(whatNameForFolderTabble obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((whatNameForFolderTabble)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((whatNameForFolderTabble)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return _tag;
        }

        public sealed override int GetHashCode()
        {
            return _tag;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return Equals(obj as whatNameForFolderTabble);
        }

        public bool Equals(whatNameForFolderTabble obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as whatNameForFolderTabble);
        }
    }

    /// <summary>
    /// The name of a tabble as the menus and messages show it. A folder tabble is named by its
    /// readable name or by the last part of its path, as whatName asks; any other tabble by the
    /// text DescribeTabble gives it.
    /// </summary>
    public static string stringOfAkForTabble(whatNameForFolderTabble whatName, Tabbles_decl.phTabble ak)
    {
        if (whatName.IsWhatNameForFolderTabble_fileName
            && ak is Tabbles_decl.phTabble.PhysicalSetCase set
            && set.Item is Tabbles_decl.physicalTabbleSet.PtsFolder folder)
        {
            string path = removeTrailingSlash(folder.Item.lfPath);
            string name = System.IO.Path.GetFileName(path);
            // A drive root such as "D:\" has no file name, so the path itself names it.
            return string.IsNullOrEmpty(name) ? folder.Item.lfPath : name;
        }
        return DescribeTabble(ak);
    }

    /// <summary>The text that stands for an item in the log: its path, address or command line.</summary>
    public static string stringOfCtForDebug(Tabbles_decl.ctInDbFormat ct)
    {
        switch (ct)
        {
            case Tabbles_decl.ctInDbFormat.CtFile file:
                return file.Item.fiPath + " (" + file.Item.fiMachineName + ")";
            case Tabbles_decl.ctInDbFormat.CtUrl url:
                return url.Item.luUrl;
            default:
                return ((Tabbles_decl.ctInDbFormat.CtGen)ct).Item.lgCommandLine;
        }
    }

    /// <summary>The path without one trailing backslash or slash, if it ends with one.</summary>
    public static string removeTrailingSlash(string path)
    {
        if (path.EndsWith("\\") || path.EndsWith("/"))
        {
            return path.Substring(0, path.Length - 1);
        }
        return path;
    }

    /// <summary>The root of the path (such as "C:\" or "\\server\share"), or None when it has none.</summary>
    public static FSharpOption<string> getPathRootMaybe2(string path)
    {
        try
        {
            string root = System.IO.Path.GetPathRoot(path);
            return string.IsNullOrEmpty(root) ? null : FSharpOption<string>.Some(root);
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    public static bool fi_is_not_system_or_hidden(System.IO.FileInfo fi)
    {
        return (fi.Attributes & (System.IO.FileAttributes.System | System.IO.FileAttributes.Hidden)) == 0;
    }

    public static bool di_is_not_system_or_hidden(System.IO.DirectoryInfo di)
    {
        return (di.Attributes & (System.IO.FileAttributes.System | System.IO.FileAttributes.Hidden)) == 0;
    }

    /// <summary>A point written as "x,y".</summary>
    public static System.Windows.Point point_of_string(string s)
    {
        return System.Windows.Point.Parse(s);
    }

    public static FSharpOption<T> optionOfNullable<T>(T? n) where T : struct
    {
        return n.HasValue ? FSharpOption<T>.Some(n.Value) : null;
    }

    /// <summary>True when the nullable holds a value equal to b.</summary>
    public static bool nullEq<T>(T? a, T b) where T : struct
    {
        return a.HasValue && a.Value.Equals(b);
    }

    /// <summary>The value of the option for a stored procedure parameter, DBNull when it is None.</summary>
    public static object dbnullOfOption<T>(FSharpOption<T> o)
    {
        return o == null ? (object)DBNull.Value : o.Value;
    }

    /// <summary>The value under the key; an absent key throws KeyNotFoundException.</summary>
    public static V itemDic<K, V>(System.Collections.Generic.Dictionary<K, V> d, K k)
    {
        return d[k];
    }

    /// <summary>The value under the key, or def when the key is absent.</summary>
    public static V itemDefault<K, V>(System.Collections.Generic.Dictionary<K, V> d, K k, V def)
    {
        V v;
        return d.TryGetValue(k, out v) ? v : def;
    }

    /// <summary>
    /// Runs the computations one after the other, in the order of the list, and gives their
    /// results in the same order.
    /// </summary>
    public static FSharpAsync<FSharpList<T>> execTasks<T>(FSharpList<FSharpAsync<T>> tasks)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        if (tasks.IsEmpty)
        {
            return builder.Return(FSharpList<T>.Empty);
        }
        return builder.Bind(tasks.Head, FSharpFunc<T, FSharpAsync<FSharpList<T>>>.FromConverter(head =>
            builder.Bind(execTasks(tasks.Tail), FSharpFunc<FSharpList<T>, FSharpAsync<FSharpList<T>>>.FromConverter(rest =>
                builder.Return(FSharpList<T>.Cons(head, rest))))));
    }

    /// <summary>The values of the options that are Some, in their order.</summary>
    public static FSharpAsync<FSharpList<T>> selsomAsync<T>(FSharpAsync<FSharpList<FSharpOption<T>>> computation)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Bind(computation, FSharpFunc<FSharpList<FSharpOption<T>>, FSharpAsync<FSharpList<T>>>.FromConverter(options =>
            builder.Return(ListModule.Choose(FSharpFunc<FSharpOption<T>, FSharpOption<T>>.FromConverter(o => o), options))));
    }

    /// <summary>Whether the tabble lists show, beside the user's own tags, those of the users he supervises.</summary>
    public static bool gShowTagsOfSubordinateUsers { get; set; } = false;

    /// <summary>
    /// Paths whose change the shell is told of in one batch every three seconds; whoever reads
    /// the queue empties it.
    /// </summary>
    public static System.Collections.Generic.Queue<string> gFilesToCallShChangeNotifyFlushEvery3Secs { get; } = new System.Collections.Generic.Queue<string>();

    /// <summary>The folder the program runs from.</summary>
    public static string g_tabbles_root_dir_common { get; } = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>The user's pictures folder, written {PICS_DIR} in exported paths.</summary>
    public static string g_tabbles_img_dir { get; } = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

    /// <summary>The user's documents folder, written {DOCS_DIR} in exported paths.</summary>
    public static string g_tabbles_docs_dir { get; } = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

    /// <summary>The small window that floats over the others while a long categorization runs.</summary>
    public sealed class catProgressWindow
    {
        public TaggerLibCSharp.wndFloatingProgress win;

        /// <summary>Creates the window the first time, puts it at the bottom right of the work area and shows it.</summary>
        public void posizionaEMostra()
        {
            if (win == null)
            {
                win = new TaggerLibCSharp.wndFloatingProgress();
            }
            win.Show();
            System.Windows.Rect area = System.Windows.SystemParameters.WorkArea;
            win.Left = area.Right - win.ActualWidth;
            win.Top = area.Bottom - win.ActualHeight;
        }
    }

    // Kept as object and made on first use, so that Misc starts where no WPF is present.
    private static object wndCatProgressValue;

    public static catProgressWindow wndCatProgress
    {
        get { return (catProgressWindow)(wndCatProgressValue ?? (wndCatProgressValue = new catProgressWindow())); }
    }
    /// <summary>
    /// Caches the answers of f by argument: the getter answers from the cache when it can and
    /// otherwise asks f and keeps the answer; the second function empties the cache and the third
    /// forgets one argument. name tells the caches apart in a debugger.
    /// </summary>
    public static Tuple<FSharpFunc<b, FSharpAsync<c>>, FSharpFunc<Unit, Unit>, FSharpFunc<b, Unit>> memoizeAsync<a, b, c>(a name, FSharpFunc<b, FSharpAsync<c>> f)
    {
        var cache = new System.Collections.Generic.Dictionary<b, c>(HashIdentity.Structural<b>());
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        FSharpFunc<b, FSharpAsync<c>> getter = FSharpFunc<b, FSharpAsync<c>>.FromConverter(key => builder.Delay(FSharpFunc<Unit, FSharpAsync<c>>.FromConverter(unitVar =>
        {
            c cached;
            lock (cache)
            {
                if (cache.TryGetValue(key, out cached))
                {
                    return builder.Return(cached);
                }
            }
            return builder.Bind(f.Invoke(key), FSharpFunc<c, FSharpAsync<c>>.FromConverter(value =>
            {
                lock (cache)
                {
                    cache[key] = value;
                }
                return builder.Return(value);
            }));
        })));
        FSharpFunc<Unit, Unit> reset = FSharpFunc<Unit, Unit>.FromConverter(unitVar =>
        {
            lock (cache)
            {
                cache.Clear();
            }
            return null;
        });
        FSharpFunc<b, Unit> remove = FSharpFunc<b, Unit>.FromConverter(key =>
        {
            lock (cache)
            {
                cache.Remove(key);
            }
            return null;
        });
        return Tuple.Create(getter, reset, remove);
    }
}
