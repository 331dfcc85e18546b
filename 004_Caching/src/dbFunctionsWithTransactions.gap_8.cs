using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// The result types of dbFunctionsWithTransactions that its callers use and no other file holds.
/// </summary>
public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Whether an item belongs under a tabble: CiaYes or CiaNo.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class AsyncPayload : IEquatable<AsyncPayload>, IStructuralEquatable, IComparable<AsyncPayload>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AsyncPayload _unique_CiaYes = new AsyncPayload(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AsyncPayload _unique_CiaNo = new AsyncPayload(1);

        [DebuggerNonUserCode]
        internal AsyncPayload(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static AsyncPayload CiaYes
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_CiaYes; }
        }

        public bool IsCiaYes
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static AsyncPayload CiaNo
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_CiaNo; }
        }

        public bool IsCiaNo
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int CiaYes = 0;
            public const int CiaNo = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AsyncPayload, string>>(new PrintfFormat<FSharpFunc<AsyncPayload, string>, Unit, string, string, AsyncPayload>("%+A")).Invoke(this);
        }

        public int CompareTo(AsyncPayload obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((AsyncPayload)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((AsyncPayload)obj);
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
            return Equals(obj as AsyncPayload);
        }

        public bool Equals(AsyncPayload obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as AsyncPayload);
        }
    }

    /// <summary>
    /// Outcome of tagging items: the items tagged and the tags that already stood in the
    /// database, or the reason nothing was tagged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class tagResult : IEquatable<tagResult>, IStructuralEquatable, IComparable<tagResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly tagResult _unique_NotTagged_YouDontHavePermissionToTagFiles = new _NotTagged_YouDontHavePermissionToTagFiles();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly tagResult _unique_NotTagged_DriveForbidden = new _NotTagged_DriveForbidden();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly tagResult _unique_NotTagged_urlTooLong = new _NotTagged_urlTooLong();

        [DebuggerNonUserCode]
        internal tagResult()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 Tagged, 1 NotTagged_TagWithoutPermission, 2 NotTagged_YouDontHavePermissionToTagFiles, 3 NotTagged_DriveForbidden, 4 NotTagged_filePathTooLongForDb, 5 NotTagged_urlTooLong.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static tagResult NewTagged(FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTags, FSharpList<Tabbles_decl.phTag> tagsThatExistedInDb)
        {
            return new Tagged(ctsWhichIncreasedTheirTags, tagsThatExistedInDb);
        }

        public bool IsTagged
        {
            [DebuggerNonUserCode]
            get { return this is Tagged; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static tagResult NewNotTagged_TagWithoutPermission(string item)
        {
            return new NotTagged_TagWithoutPermission(item);
        }

        public bool IsNotTagged_TagWithoutPermission
        {
            [DebuggerNonUserCode]
            get { return this is NotTagged_TagWithoutPermission; }
        }

        public static tagResult NotTagged_YouDontHavePermissionToTagFiles
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_NotTagged_YouDontHavePermissionToTagFiles; }
        }

        public bool IsNotTagged_YouDontHavePermissionToTagFiles
        {
            [DebuggerNonUserCode]
            get { return this is _NotTagged_YouDontHavePermissionToTagFiles; }
        }

        public static tagResult NotTagged_DriveForbidden
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_NotTagged_DriveForbidden; }
        }

        public bool IsNotTagged_DriveForbidden
        {
            [DebuggerNonUserCode]
            get { return this is _NotTagged_DriveForbidden; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static tagResult NewNotTagged_filePathTooLongForDb(string item)
        {
            return new NotTagged_filePathTooLongForDb(item);
        }

        public bool IsNotTagged_filePathTooLongForDb
        {
            [DebuggerNonUserCode]
            get { return this is NotTagged_filePathTooLongForDb; }
        }

        public static tagResult NotTagged_urlTooLong
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get { return _unique_NotTagged_urlTooLong; }
        }

        public bool IsNotTagged_urlTooLong
        {
            [DebuggerNonUserCode]
            get { return this is _NotTagged_urlTooLong; }
        }

        public static class Tags
        {
            public const int Tagged = 0;
            public const int NotTagged_TagWithoutPermission = 1;
            public const int NotTagged_YouDontHavePermissionToTagFiles = 2;
            public const int NotTagged_DriveForbidden = 3;
            public const int NotTagged_filePathTooLongForDb = 4;
            public const int NotTagged_urlTooLong = 5;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<tagResult, string>>(new PrintfFormat<FSharpFunc<tagResult, string>, Unit, string, string, tagResult>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(tagResult that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(tagResult obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((tagResult)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            tagResult that = (tagResult)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(tagResult that, IEqualityComparer comp)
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
            tagResult that = obj as tagResult;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(tagResult obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as tagResult);
        }

        [Serializable]
        [SpecialName]
        public class Tagged : tagResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tabbles_decl.ctInDbFormat> _ctsWhichIncreasedTheirTags;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tabbles_decl.phTag> _tagsThatExistedInDb;

            [DebuggerNonUserCode]
            internal Tagged(FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTags, FSharpList<Tabbles_decl.phTag> tagsThatExistedInDb)
            {
                this._ctsWhichIncreasedTheirTags = ctsWhichIncreasedTheirTags;
                this._tagsThatExistedInDb = tagsThatExistedInDb;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTags
            {
                [DebuggerNonUserCode]
                get { return _ctsWhichIncreasedTheirTags; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public FSharpList<Tabbles_decl.phTag> tagsThatExistedInDb
            {
                [DebuggerNonUserCode]
                get { return _tagsThatExistedInDb; }
            }

            internal override int CompareFields(tagResult obj, IComparer comp)
            {
                Tagged that = (Tagged)obj;
                int c;
                c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, this._ctsWhichIncreasedTheirTags, that._ctsWhichIncreasedTheirTags);
                if (c != 0) return c;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tabbles_decl.phTag>>(comp, this._tagsThatExistedInDb, that._tagsThatExistedInDb);
            }

            internal override bool EqualsFields(tagResult obj, IEqualityComparer comp)
            {
                Tagged that = (Tagged)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, this._ctsWhichIncreasedTheirTags, that._ctsWhichIncreasedTheirTags) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tabbles_decl.phTag>>(comp, this._tagsThatExistedInDb, that._tagsThatExistedInDb);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tabbles_decl.phTag>>(comp, _tagsThatExistedInDb) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, _ctsWhichIncreasedTheirTags) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        public class NotTagged_TagWithoutPermission : tagResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal NotTagged_TagWithoutPermission(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(tagResult obj, IComparer comp)
            {
                NotTagged_TagWithoutPermission that = (NotTagged_TagWithoutPermission)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(tagResult obj, IEqualityComparer comp)
            {
                NotTagged_TagWithoutPermission that = (NotTagged_TagWithoutPermission)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _NotTagged_YouDontHavePermissionToTagFiles : tagResult
        {
            [DebuggerNonUserCode]
            internal _NotTagged_YouDontHavePermissionToTagFiles()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _NotTagged_DriveForbidden : tagResult
        {
            [DebuggerNonUserCode]
            internal _NotTagged_DriveForbidden()
            {
            }

            public override int Tag
            {
                get { return 3; }
            }
        }

        [Serializable]
        [SpecialName]
        public class NotTagged_filePathTooLongForDb : tagResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal NotTagged_filePathTooLongForDb(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 4; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(tagResult obj, IComparer comp)
            {
                NotTagged_filePathTooLongForDb that = (NotTagged_filePathTooLongForDb)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(tagResult obj, IEqualityComparer comp)
            {
                NotTagged_filePathTooLongForDb that = (NotTagged_filePathTooLongForDb)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _NotTagged_urlTooLong : tagResult
        {
            [DebuggerNonUserCode]
            internal _NotTagged_urlTooLong()
            {
            }

            public override int Tag
            {
                get { return 5; }
            }
        }
    }

    /// <summary>
    /// Outcome of tagging a mail for the mail client.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class tagEmailResult : IEquatable<tagEmailResult>, IStructuralEquatable, IComparable<tagEmailResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly tagEmailResult _unique_ETagged = new tagEmailResult(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly tagEmailResult _unique_ENotTagged_youDontHavePermissionToTag = new tagEmailResult(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly tagEmailResult _unique_ENotTagged_filePathTooLongForDb = new tagEmailResult(2);

        [DebuggerNonUserCode]
        internal tagEmailResult(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static tagEmailResult ETagged
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_ETagged; }
        }

        public bool IsETagged
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static tagEmailResult ENotTagged_youDontHavePermissionToTag
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_ENotTagged_youDontHavePermissionToTag; }
        }

        public bool IsENotTagged_youDontHavePermissionToTag
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static tagEmailResult ENotTagged_filePathTooLongForDb
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_ENotTagged_filePathTooLongForDb; }
        }

        public bool IsENotTagged_filePathTooLongForDb
        {
            [DebuggerNonUserCode]
            get { return _tag == 2; }
        }

        public static class Tags
        {
            public const int ETagged = 0;
            public const int ENotTagged_youDontHavePermissionToTag = 1;
            public const int ENotTagged_filePathTooLongForDb = 2;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<tagEmailResult, string>>(new PrintfFormat<FSharpFunc<tagEmailResult, string>, Unit, string, string, tagEmailResult>("%+A")).Invoke(this);
        }

        public int CompareTo(tagEmailResult obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((tagEmailResult)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((tagEmailResult)obj);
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
            return Equals(obj as tagEmailResult);
        }

        public bool Equals(tagEmailResult obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as tagEmailResult);
        }
    }

    /// <summary>
    /// Outcome of removing tags from items.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class untagResultSingleFile : IEquatable<untagResultSingleFile>, IStructuralEquatable, IComparable<untagResultSingleFile>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly untagResultSingleFile _unique_UrNoPermissionToUntagInGeneral = new _UrNoPermissionToUntagInGeneral();

        [DebuggerNonUserCode]
        internal untagResultSingleFile()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 UrOk, 1 UrNoPermission, 2 UrNoPermissionToUntagInGeneral.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static untagResultSingleFile NewUrOk(FSharpList<Tabbles_decl.ctInDbFormat> item)
        {
            return new UrOk(item);
        }

        public bool IsUrOk
        {
            [DebuggerNonUserCode]
            get { return this is UrOk; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static untagResultSingleFile NewUrNoPermission(string tagForWhichYouDontHavePermission)
        {
            return new UrNoPermission(tagForWhichYouDontHavePermission);
        }

        public bool IsUrNoPermission
        {
            [DebuggerNonUserCode]
            get { return this is UrNoPermission; }
        }

        public static untagResultSingleFile UrNoPermissionToUntagInGeneral
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_UrNoPermissionToUntagInGeneral; }
        }

        public bool IsUrNoPermissionToUntagInGeneral
        {
            [DebuggerNonUserCode]
            get { return this is _UrNoPermissionToUntagInGeneral; }
        }

        public static class Tags
        {
            public const int UrOk = 0;
            public const int UrNoPermission = 1;
            public const int UrNoPermissionToUntagInGeneral = 2;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<untagResultSingleFile, string>>(new PrintfFormat<FSharpFunc<untagResultSingleFile, string>, Unit, string, string, untagResultSingleFile>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(untagResultSingleFile that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(untagResultSingleFile obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((untagResultSingleFile)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            untagResultSingleFile that = (untagResultSingleFile)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(untagResultSingleFile that, IEqualityComparer comp)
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
            untagResultSingleFile that = obj as untagResultSingleFile;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(untagResultSingleFile obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as untagResultSingleFile);
        }

        [Serializable]
        [SpecialName]
        public class UrOk : untagResultSingleFile
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tabbles_decl.ctInDbFormat> item;

            [DebuggerNonUserCode]
            internal UrOk(FSharpList<Tabbles_decl.ctInDbFormat> item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FSharpList<Tabbles_decl.ctInDbFormat> Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(untagResultSingleFile obj, IComparer comp)
            {
                UrOk that = (UrOk)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(untagResultSingleFile obj, IEqualityComparer comp)
            {
                UrOk that = (UrOk)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tabbles_decl.ctInDbFormat>>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        public class UrNoPermission : untagResultSingleFile
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _tagForWhichYouDontHavePermission;

            [DebuggerNonUserCode]
            internal UrNoPermission(string tagForWhichYouDontHavePermission)
            {
                this._tagForWhichYouDontHavePermission = tagForWhichYouDontHavePermission;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string tagForWhichYouDontHavePermission
            {
                [DebuggerNonUserCode]
                get { return _tagForWhichYouDontHavePermission; }
            }

            internal override int CompareFields(untagResultSingleFile obj, IComparer comp)
            {
                UrNoPermission that = (UrNoPermission)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._tagForWhichYouDontHavePermission, that._tagForWhichYouDontHavePermission);
            }

            internal override bool EqualsFields(untagResultSingleFile obj, IEqualityComparer comp)
            {
                UrNoPermission that = (UrNoPermission)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._tagForWhichYouDontHavePermission, that._tagForWhichYouDontHavePermission);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _tagForWhichYouDontHavePermission) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _UrNoPermissionToUntagInGeneral : untagResultSingleFile
        {
            [DebuggerNonUserCode]
            internal _UrNoPermissionToUntagInGeneral()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }
    }

    /// <summary>
    /// Outcome of applying one rule to one file.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class applySingleRuleToSingleFileRes : IEquatable<applySingleRuleToSingleFileRes>, IStructuralEquatable, IComparable<applySingleRuleToSingleFileRes>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applySingleRuleToSingleFileRes _unique_AsrAborted = new _AsrAborted();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applySingleRuleToSingleFileRes _unique_AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral = new _AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applySingleRuleToSingleFileRes _unique_AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive = new _AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applySingleRuleToSingleFileRes _unique_AsrRuleDoesNotApply = new _AsrRuleDoesNotApply();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applySingleRuleToSingleFileRes _unique_AsrRuleApplied = new _AsrRuleApplied();

        [DebuggerNonUserCode]
        internal applySingleRuleToSingleFileRes()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 AsrAborted, 1 AsrRuleNotAppliedPermission, 2 AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral, 3 AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive, 4 AsrRuleNotAppliedPathTooLongForDb, 5 AsrRuleDoesNotApply, 6 AsrRuleApplied, 7 AsrRulePopupNeeded, 8 AsrRuleAppliedNoPopup.
        /// </summary>
        public abstract int Tag { get; }

        public static applySingleRuleToSingleFileRes AsrAborted
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_AsrAborted; }
        }

        public bool IsAsrAborted
        {
            [DebuggerNonUserCode]
            get { return this is _AsrAborted; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static applySingleRuleToSingleFileRes NewAsrRuleNotAppliedPermission(string item)
        {
            return new AsrRuleNotAppliedPermission(item);
        }

        public bool IsAsrRuleNotAppliedPermission
        {
            [DebuggerNonUserCode]
            get { return this is AsrRuleNotAppliedPermission; }
        }

        public static applySingleRuleToSingleFileRes AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral; }
        }

        public bool IsAsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral
        {
            [DebuggerNonUserCode]
            get { return this is _AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral; }
        }

        public static applySingleRuleToSingleFileRes AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive; }
        }

        public bool IsAsrRuleNotAppliedBecauseTaggingFromForbiddenDrive
        {
            [DebuggerNonUserCode]
            get { return this is _AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static applySingleRuleToSingleFileRes NewAsrRuleNotAppliedPathTooLongForDb(string item)
        {
            return new AsrRuleNotAppliedPathTooLongForDb(item);
        }

        public bool IsAsrRuleNotAppliedPathTooLongForDb
        {
            [DebuggerNonUserCode]
            get { return this is AsrRuleNotAppliedPathTooLongForDb; }
        }

        public static applySingleRuleToSingleFileRes AsrRuleDoesNotApply
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get { return _unique_AsrRuleDoesNotApply; }
        }

        public bool IsAsrRuleDoesNotApply
        {
            [DebuggerNonUserCode]
            get { return this is _AsrRuleDoesNotApply; }
        }

        public static applySingleRuleToSingleFileRes AsrRuleApplied
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            get { return _unique_AsrRuleApplied; }
        }

        public bool IsAsrRuleApplied
        {
            [DebuggerNonUserCode]
            get { return this is _AsrRuleApplied; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        public static applySingleRuleToSingleFileRes NewAsrRulePopupNeeded(Tabbles_decl.appliedRuleGrouped item)
        {
            return new AsrRulePopupNeeded(item);
        }

        public bool IsAsrRulePopupNeeded
        {
            [DebuggerNonUserCode]
            get { return this is AsrRulePopupNeeded; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        public static applySingleRuleToSingleFileRes NewAsrRuleAppliedNoPopup(Tabbles_decl.appliedRuleGrouped item)
        {
            return new AsrRuleAppliedNoPopup(item);
        }

        public bool IsAsrRuleAppliedNoPopup
        {
            [DebuggerNonUserCode]
            get { return this is AsrRuleAppliedNoPopup; }
        }

        public static class Tags
        {
            public const int AsrAborted = 0;
            public const int AsrRuleNotAppliedPermission = 1;
            public const int AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral = 2;
            public const int AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive = 3;
            public const int AsrRuleNotAppliedPathTooLongForDb = 4;
            public const int AsrRuleDoesNotApply = 5;
            public const int AsrRuleApplied = 6;
            public const int AsrRulePopupNeeded = 7;
            public const int AsrRuleAppliedNoPopup = 8;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<applySingleRuleToSingleFileRes, string>>(new PrintfFormat<FSharpFunc<applySingleRuleToSingleFileRes, string>, Unit, string, string, applySingleRuleToSingleFileRes>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(applySingleRuleToSingleFileRes that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(applySingleRuleToSingleFileRes obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((applySingleRuleToSingleFileRes)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            applySingleRuleToSingleFileRes that = (applySingleRuleToSingleFileRes)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(applySingleRuleToSingleFileRes that, IEqualityComparer comp)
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
            applySingleRuleToSingleFileRes that = obj as applySingleRuleToSingleFileRes;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(applySingleRuleToSingleFileRes obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as applySingleRuleToSingleFileRes);
        }

        [Serializable]
        [SpecialName]
        internal class _AsrAborted : applySingleRuleToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _AsrAborted()
            {
            }

            public override int Tag
            {
                get { return 0; }
            }
        }

        [Serializable]
        [SpecialName]
        public class AsrRuleNotAppliedPermission : applySingleRuleToSingleFileRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal AsrRuleNotAppliedPermission(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(applySingleRuleToSingleFileRes obj, IComparer comp)
            {
                AsrRuleNotAppliedPermission that = (AsrRuleNotAppliedPermission)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(applySingleRuleToSingleFileRes obj, IEqualityComparer comp)
            {
                AsrRuleNotAppliedPermission that = (AsrRuleNotAppliedPermission)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral : applySingleRuleToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive : applySingleRuleToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive()
            {
            }

            public override int Tag
            {
                get { return 3; }
            }
        }

        [Serializable]
        [SpecialName]
        public class AsrRuleNotAppliedPathTooLongForDb : applySingleRuleToSingleFileRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal AsrRuleNotAppliedPathTooLongForDb(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 4; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(applySingleRuleToSingleFileRes obj, IComparer comp)
            {
                AsrRuleNotAppliedPathTooLongForDb that = (AsrRuleNotAppliedPathTooLongForDb)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(applySingleRuleToSingleFileRes obj, IEqualityComparer comp)
            {
                AsrRuleNotAppliedPathTooLongForDb that = (AsrRuleNotAppliedPathTooLongForDb)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _AsrRuleDoesNotApply : applySingleRuleToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _AsrRuleDoesNotApply()
            {
            }

            public override int Tag
            {
                get { return 5; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _AsrRuleApplied : applySingleRuleToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _AsrRuleApplied()
            {
            }

            public override int Tag
            {
                get { return 6; }
            }
        }

        [Serializable]
        [SpecialName]
        public class AsrRulePopupNeeded : applySingleRuleToSingleFileRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.appliedRuleGrouped item;

            [DebuggerNonUserCode]
            internal AsrRulePopupNeeded(Tabbles_decl.appliedRuleGrouped item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 7; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            public Tabbles_decl.appliedRuleGrouped Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(applySingleRuleToSingleFileRes obj, IComparer comp)
            {
                AsrRulePopupNeeded that = (AsrRulePopupNeeded)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(applySingleRuleToSingleFileRes obj, IEqualityComparer comp)
            {
                AsrRulePopupNeeded that = (AsrRulePopupNeeded)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 7;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        public class AsrRuleAppliedNoPopup : applySingleRuleToSingleFileRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.appliedRuleGrouped item;

            [DebuggerNonUserCode]
            internal AsrRuleAppliedNoPopup(Tabbles_decl.appliedRuleGrouped item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 8; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            public Tabbles_decl.appliedRuleGrouped Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(applySingleRuleToSingleFileRes obj, IComparer comp)
            {
                AsrRuleAppliedNoPopup that = (AsrRuleAppliedNoPopup)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(applySingleRuleToSingleFileRes obj, IEqualityComparer comp)
            {
                AsrRuleAppliedNoPopup that = (AsrRuleAppliedNoPopup)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 8;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }
    }

    /// <summary>
    /// Outcome of applying all the rules to one file.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class applyAllRulesToSingleFileRes : IEquatable<applyAllRulesToSingleFileRes>, IStructuralEquatable, IComparable<applyAllRulesToSingleFileRes>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applyAllRulesToSingleFileRes _unique_Aar2NoRuleApplied = new _Aar2NoRuleApplied();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applyAllRulesToSingleFileRes _unique_Aar2RulesApplied = new _Aar2RulesApplied();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applyAllRulesToSingleFileRes _unique_Aar2Aborted = new _Aar2Aborted();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applyAllRulesToSingleFileRes _unique_Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral = new _Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly applyAllRulesToSingleFileRes _unique_Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive = new _Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive();

        [DebuggerNonUserCode]
        internal applyAllRulesToSingleFileRes()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 Aar2NoRuleApplied, 1 Aar2RulesApplied, 2 Aar2RulePopupNeeded, 3 Aar2Aborted, 4 Aar2RuleNotAppliedPermission, 5 Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral, 6 Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive, 7 Aar2RuleNotAppliedPathTooLongForDb.
        /// </summary>
        public abstract int Tag { get; }

        public static applyAllRulesToSingleFileRes Aar2NoRuleApplied
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_Aar2NoRuleApplied; }
        }

        public bool IsAar2NoRuleApplied
        {
            [DebuggerNonUserCode]
            get { return this is _Aar2NoRuleApplied; }
        }

        public static applyAllRulesToSingleFileRes Aar2RulesApplied
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_Aar2RulesApplied; }
        }

        public bool IsAar2RulesApplied
        {
            [DebuggerNonUserCode]
            get { return this is _Aar2RulesApplied; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static applyAllRulesToSingleFileRes NewAar2RulePopupNeeded(Tabbles_decl.appliedRuleGrouped item)
        {
            return new Aar2RulePopupNeeded(item);
        }

        public bool IsAar2RulePopupNeeded
        {
            [DebuggerNonUserCode]
            get { return this is Aar2RulePopupNeeded; }
        }

        public static applyAllRulesToSingleFileRes Aar2Aborted
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_Aar2Aborted; }
        }

        public bool IsAar2Aborted
        {
            [DebuggerNonUserCode]
            get { return this is _Aar2Aborted; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static applyAllRulesToSingleFileRes NewAar2RuleNotAppliedPermission(string item)
        {
            return new Aar2RuleNotAppliedPermission(item);
        }

        public bool IsAar2RuleNotAppliedPermission
        {
            [DebuggerNonUserCode]
            get { return this is Aar2RuleNotAppliedPermission; }
        }

        public static applyAllRulesToSingleFileRes Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get { return _unique_Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral; }
        }

        public bool IsAar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral
        {
            [DebuggerNonUserCode]
            get { return this is _Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral; }
        }

        public static applyAllRulesToSingleFileRes Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            get { return _unique_Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive; }
        }

        public bool IsAar2RuleNotAppliedBecauseTaggingFromForbiddenDrive
        {
            [DebuggerNonUserCode]
            get { return this is _Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        public static applyAllRulesToSingleFileRes NewAar2RuleNotAppliedPathTooLongForDb(string item)
        {
            return new Aar2RuleNotAppliedPathTooLongForDb(item);
        }

        public bool IsAar2RuleNotAppliedPathTooLongForDb
        {
            [DebuggerNonUserCode]
            get { return this is Aar2RuleNotAppliedPathTooLongForDb; }
        }

        public static class Tags
        {
            public const int Aar2NoRuleApplied = 0;
            public const int Aar2RulesApplied = 1;
            public const int Aar2RulePopupNeeded = 2;
            public const int Aar2Aborted = 3;
            public const int Aar2RuleNotAppliedPermission = 4;
            public const int Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral = 5;
            public const int Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive = 6;
            public const int Aar2RuleNotAppliedPathTooLongForDb = 7;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<applyAllRulesToSingleFileRes, string>>(new PrintfFormat<FSharpFunc<applyAllRulesToSingleFileRes, string>, Unit, string, string, applyAllRulesToSingleFileRes>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(applyAllRulesToSingleFileRes that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(applyAllRulesToSingleFileRes obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((applyAllRulesToSingleFileRes)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            applyAllRulesToSingleFileRes that = (applyAllRulesToSingleFileRes)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(applyAllRulesToSingleFileRes that, IEqualityComparer comp)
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
            applyAllRulesToSingleFileRes that = obj as applyAllRulesToSingleFileRes;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(applyAllRulesToSingleFileRes obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as applyAllRulesToSingleFileRes);
        }

        [Serializable]
        [SpecialName]
        internal class _Aar2NoRuleApplied : applyAllRulesToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _Aar2NoRuleApplied()
            {
            }

            public override int Tag
            {
                get { return 0; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _Aar2RulesApplied : applyAllRulesToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _Aar2RulesApplied()
            {
            }

            public override int Tag
            {
                get { return 1; }
            }
        }

        [Serializable]
        [SpecialName]
        public class Aar2RulePopupNeeded : applyAllRulesToSingleFileRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.appliedRuleGrouped item;

            [DebuggerNonUserCode]
            internal Aar2RulePopupNeeded(Tabbles_decl.appliedRuleGrouped item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 2; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public Tabbles_decl.appliedRuleGrouped Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(applyAllRulesToSingleFileRes obj, IComparer comp)
            {
                Aar2RulePopupNeeded that = (Aar2RulePopupNeeded)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(applyAllRulesToSingleFileRes obj, IEqualityComparer comp)
            {
                Aar2RulePopupNeeded that = (Aar2RulePopupNeeded)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.appliedRuleGrouped>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _Aar2Aborted : applyAllRulesToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _Aar2Aborted()
            {
            }

            public override int Tag
            {
                get { return 3; }
            }
        }

        [Serializable]
        [SpecialName]
        public class Aar2RuleNotAppliedPermission : applyAllRulesToSingleFileRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal Aar2RuleNotAppliedPermission(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 4; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(applyAllRulesToSingleFileRes obj, IComparer comp)
            {
                Aar2RuleNotAppliedPermission that = (Aar2RuleNotAppliedPermission)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(applyAllRulesToSingleFileRes obj, IEqualityComparer comp)
            {
                Aar2RuleNotAppliedPermission that = (Aar2RuleNotAppliedPermission)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral : applyAllRulesToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _Aar2RuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral()
            {
            }

            public override int Tag
            {
                get { return 5; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive : applyAllRulesToSingleFileRes
        {
            [DebuggerNonUserCode]
            internal _Aar2RuleNotAppliedBecauseTaggingFromForbiddenDrive()
            {
            }

            public override int Tag
            {
                get { return 6; }
            }
        }

        [Serializable]
        [SpecialName]
        public class Aar2RuleNotAppliedPathTooLongForDb : applyAllRulesToSingleFileRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal Aar2RuleNotAppliedPathTooLongForDb(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 7; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(applyAllRulesToSingleFileRes obj, IComparer comp)
            {
                Aar2RuleNotAppliedPathTooLongForDb that = (Aar2RuleNotAppliedPathTooLongForDb)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(applyAllRulesToSingleFileRes obj, IEqualityComparer comp)
            {
                Aar2RuleNotAppliedPathTooLongForDb that = (Aar2RuleNotAppliedPathTooLongForDb)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 7;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }
    }

    /// <summary>
    /// The result of a login: the program's mode, the user's id, user name and password.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class showWndLoginResult : IEquatable<showWndLoginResult>, IStructuralEquatable, IComparable<showWndLoginResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tabbles_decl.tabblesMode _adbk;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _adbl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _adbm;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _adbn;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.tabblesMode adbk
        {
            [DebuggerNonUserCode]
            get { return _adbk; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int adbl
        {
            [DebuggerNonUserCode]
            get { return _adbl; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string adbm
        {
            [DebuggerNonUserCode]
            get { return _adbm; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string adbn
        {
            [DebuggerNonUserCode]
            get { return _adbn; }
        }

        public showWndLoginResult(Tabbles_decl.tabblesMode adbk, int adbl, string adbm, string adbn)
        {
            _adbk = adbk;
            _adbl = adbl;
            _adbm = adbm;
            _adbn = adbn;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<showWndLoginResult, string>>(new PrintfFormat<FSharpFunc<showWndLoginResult, string>, Unit, string, string, showWndLoginResult>("%+A")).Invoke(this);
        }

        public int CompareTo(showWndLoginResult obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((showWndLoginResult)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            showWndLoginResult that = (showWndLoginResult)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.tabblesMode>(comp, this._adbk, that._adbk);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._adbl, that._adbl);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._adbm, that._adbm);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._adbn, that._adbn);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._adbn) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._adbm) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._adbl) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.tabblesMode>(comp, this._adbk) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            showWndLoginResult that = obj as showWndLoginResult;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.tabblesMode>(comp, this._adbk, that._adbk) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._adbl, that._adbl) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._adbm, that._adbm) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._adbn, that._adbn);
        }

        public bool Equals(showWndLoginResult obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as showWndLoginResult);
        }
    }

    /// <summary>
    /// Outcome of checking a user name and password against the database.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class authResult : IEquatable<authResult>, IStructuralEquatable, IComparable<authResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly authResult _unique_ArWrongPassword = new _ArWrongPassword();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly authResult _unique_ArTryingToConnectToTabbles3Db = new _ArTryingToConnectToTabbles3Db();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly authResult _unique_ArErrorOverflowExceptionLocalDb = new _ArErrorOverflowExceptionLocalDb();

        [DebuggerNonUserCode]
        internal authResult()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 AuthOk, 1 ArUserNotFound, 2 ArWrongPassword, 3 ArTryingToConnectToTabbles3Db, 4 ArErrorOverflowExceptionLocalDb.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static authResult NewAuthOk(showWndLoginResult item)
        {
            return new AuthOk(item);
        }

        public bool IsAuthOk
        {
            [DebuggerNonUserCode]
            get { return this is AuthOk; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static authResult NewArUserNotFound(string userEmail)
        {
            return new ArUserNotFound(userEmail);
        }

        public bool IsArUserNotFound
        {
            [DebuggerNonUserCode]
            get { return this is ArUserNotFound; }
        }

        public static authResult ArWrongPassword
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_ArWrongPassword; }
        }

        public bool IsArWrongPassword
        {
            [DebuggerNonUserCode]
            get { return this is _ArWrongPassword; }
        }

        public static authResult ArTryingToConnectToTabbles3Db
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_ArTryingToConnectToTabbles3Db; }
        }

        public bool IsArTryingToConnectToTabbles3Db
        {
            [DebuggerNonUserCode]
            get { return this is _ArTryingToConnectToTabbles3Db; }
        }

        public static authResult ArErrorOverflowExceptionLocalDb
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            get { return _unique_ArErrorOverflowExceptionLocalDb; }
        }

        public bool IsArErrorOverflowExceptionLocalDb
        {
            [DebuggerNonUserCode]
            get { return this is _ArErrorOverflowExceptionLocalDb; }
        }

        public static class Tags
        {
            public const int AuthOk = 0;
            public const int ArUserNotFound = 1;
            public const int ArWrongPassword = 2;
            public const int ArTryingToConnectToTabbles3Db = 3;
            public const int ArErrorOverflowExceptionLocalDb = 4;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<authResult, string>>(new PrintfFormat<FSharpFunc<authResult, string>, Unit, string, string, authResult>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(authResult that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(authResult obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((authResult)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            authResult that = (authResult)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(authResult that, IEqualityComparer comp)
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
            authResult that = obj as authResult;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(authResult obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as authResult);
        }

        [Serializable]
        [SpecialName]
        public class AuthOk : authResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly showWndLoginResult item;

            [DebuggerNonUserCode]
            internal AuthOk(showWndLoginResult item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public showWndLoginResult Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(authResult obj, IComparer comp)
            {
                AuthOk that = (AuthOk)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<showWndLoginResult>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(authResult obj, IEqualityComparer comp)
            {
                AuthOk that = (AuthOk)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<showWndLoginResult>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<showWndLoginResult>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        public class ArUserNotFound : authResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _userEmail;

            [DebuggerNonUserCode]
            internal ArUserNotFound(string userEmail)
            {
                this._userEmail = userEmail;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string userEmail
            {
                [DebuggerNonUserCode]
                get { return _userEmail; }
            }

            internal override int CompareFields(authResult obj, IComparer comp)
            {
                ArUserNotFound that = (ArUserNotFound)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._userEmail, that._userEmail);
            }

            internal override bool EqualsFields(authResult obj, IEqualityComparer comp)
            {
                ArUserNotFound that = (ArUserNotFound)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._userEmail, that._userEmail);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _userEmail) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _ArWrongPassword : authResult
        {
            [DebuggerNonUserCode]
            internal _ArWrongPassword()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _ArTryingToConnectToTabbles3Db : authResult
        {
            [DebuggerNonUserCode]
            internal _ArTryingToConnectToTabbles3Db()
            {
            }

            public override int Tag
            {
                get { return 3; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _ArErrorOverflowExceptionLocalDb : authResult
        {
            [DebuggerNonUserCode]
            internal _ArErrorOverflowExceptionLocalDb()
            {
            }

            public override int Tag
            {
                get { return 4; }
            }
        }
    }

    /// <summary>
    /// What a successful batch change of users hands back: the activation key that was
    /// replaced, if any, and the Windows user name of the user who lost it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class rsudOk : IEquatable<rsudOk>, IStructuralEquatable, IComparable<rsudOk>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _adcz;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _adda;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> adcz
        {
            [DebuggerNonUserCode]
            get { return _adcz; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> adda
        {
            [DebuggerNonUserCode]
            get { return _adda; }
        }

        public rsudOk(FSharpOption<string> adcz, FSharpOption<string> adda)
        {
            _adcz = adcz;
            _adda = adda;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<rsudOk, string>>(new PrintfFormat<FSharpFunc<rsudOk, string>, Unit, string, string, rsudOk>("%+A")).Invoke(this);
        }

        public int CompareTo(rsudOk obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((rsudOk)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            rsudOk that = (rsudOk)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this._adcz, that._adcz);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this._adda, that._adda);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._adda) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._adcz) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            rsudOk that = obj as rsudOk;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._adcz, that._adcz) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._adda, that._adda);
        }

        public bool Equals(rsudOk obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as rsudOk);
        }
    }

    /// <summary>
    /// Outcome of changing the data of several users at once.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class resultSetUserDataInBatch : IEquatable<resultSetUserDataInBatch>, IStructuralEquatable, IComparable<resultSetUserDataInBatch>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultSetUserDataInBatch _unique_RsudYouAreNotSupervisor = new _RsudYouAreNotSupervisor();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultSetUserDataInBatch _unique_RsudSomeUserIsNotInYourOrganiz = new _RsudSomeUserIsNotInYourOrganiz();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultSetUserDataInBatch _unique_RsudYouAreNotAdminOfSomeGroup = new _RsudYouAreNotAdminOfSomeGroup();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultSetUserDataInBatch _unique_RsudActivationKeyErrorAuthentication = new _RsudActivationKeyErrorAuthentication();

        [DebuggerNonUserCode]
        internal resultSetUserDataInBatch()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 RsudOk, 1 RsudYouAreNotSupervisor, 2 RsudSomeUserIsNotInYourOrganiz, 3 RsudYouAreNotAdminOfSomeGroup, 4 RsudActivationKeyAlreadyUsedByAnotherTabblesUser, 5 RsudActivationKeyErrorAuthentication.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static resultSetUserDataInBatch NewRsudOk(rsudOk item)
        {
            return new RsudOk(item);
        }

        public bool IsRsudOk
        {
            [DebuggerNonUserCode]
            get { return this is RsudOk; }
        }

        public static resultSetUserDataInBatch RsudYouAreNotSupervisor
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_RsudYouAreNotSupervisor; }
        }

        public bool IsRsudYouAreNotSupervisor
        {
            [DebuggerNonUserCode]
            get { return this is _RsudYouAreNotSupervisor; }
        }

        public static resultSetUserDataInBatch RsudSomeUserIsNotInYourOrganiz
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_RsudSomeUserIsNotInYourOrganiz; }
        }

        public bool IsRsudSomeUserIsNotInYourOrganiz
        {
            [DebuggerNonUserCode]
            get { return this is _RsudSomeUserIsNotInYourOrganiz; }
        }

        public static resultSetUserDataInBatch RsudYouAreNotAdminOfSomeGroup
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_RsudYouAreNotAdminOfSomeGroup; }
        }

        public bool IsRsudYouAreNotAdminOfSomeGroup
        {
            [DebuggerNonUserCode]
            get { return this is _RsudYouAreNotAdminOfSomeGroup; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static resultSetUserDataInBatch NewRsudActivationKeyAlreadyUsedByAnotherTabblesUser(string item)
        {
            return new RsudActivationKeyAlreadyUsedByAnotherTabblesUser(item);
        }

        public bool IsRsudActivationKeyAlreadyUsedByAnotherTabblesUser
        {
            [DebuggerNonUserCode]
            get { return this is RsudActivationKeyAlreadyUsedByAnotherTabblesUser; }
        }

        public static resultSetUserDataInBatch RsudActivationKeyErrorAuthentication
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get { return _unique_RsudActivationKeyErrorAuthentication; }
        }

        public bool IsRsudActivationKeyErrorAuthentication
        {
            [DebuggerNonUserCode]
            get { return this is _RsudActivationKeyErrorAuthentication; }
        }

        public static class Tags
        {
            public const int RsudOk = 0;
            public const int RsudYouAreNotSupervisor = 1;
            public const int RsudSomeUserIsNotInYourOrganiz = 2;
            public const int RsudYouAreNotAdminOfSomeGroup = 3;
            public const int RsudActivationKeyAlreadyUsedByAnotherTabblesUser = 4;
            public const int RsudActivationKeyErrorAuthentication = 5;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<resultSetUserDataInBatch, string>>(new PrintfFormat<FSharpFunc<resultSetUserDataInBatch, string>, Unit, string, string, resultSetUserDataInBatch>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(resultSetUserDataInBatch that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(resultSetUserDataInBatch obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((resultSetUserDataInBatch)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            resultSetUserDataInBatch that = (resultSetUserDataInBatch)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(resultSetUserDataInBatch that, IEqualityComparer comp)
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
            resultSetUserDataInBatch that = obj as resultSetUserDataInBatch;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(resultSetUserDataInBatch obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as resultSetUserDataInBatch);
        }

        [Serializable]
        [SpecialName]
        public class RsudOk : resultSetUserDataInBatch
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly rsudOk item;

            [DebuggerNonUserCode]
            internal RsudOk(rsudOk item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public rsudOk Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(resultSetUserDataInBatch obj, IComparer comp)
            {
                RsudOk that = (RsudOk)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<rsudOk>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(resultSetUserDataInBatch obj, IEqualityComparer comp)
            {
                RsudOk that = (RsudOk)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<rsudOk>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<rsudOk>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RsudYouAreNotSupervisor : resultSetUserDataInBatch
        {
            [DebuggerNonUserCode]
            internal _RsudYouAreNotSupervisor()
            {
            }

            public override int Tag
            {
                get { return 1; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RsudSomeUserIsNotInYourOrganiz : resultSetUserDataInBatch
        {
            [DebuggerNonUserCode]
            internal _RsudSomeUserIsNotInYourOrganiz()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RsudYouAreNotAdminOfSomeGroup : resultSetUserDataInBatch
        {
            [DebuggerNonUserCode]
            internal _RsudYouAreNotAdminOfSomeGroup()
            {
            }

            public override int Tag
            {
                get { return 3; }
            }
        }

        [Serializable]
        [SpecialName]
        public class RsudActivationKeyAlreadyUsedByAnotherTabblesUser : resultSetUserDataInBatch
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal RsudActivationKeyAlreadyUsedByAnotherTabblesUser(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 4; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(resultSetUserDataInBatch obj, IComparer comp)
            {
                RsudActivationKeyAlreadyUsedByAnotherTabblesUser that = (RsudActivationKeyAlreadyUsedByAnotherTabblesUser)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(resultSetUserDataInBatch obj, IEqualityComparer comp)
            {
                RsudActivationKeyAlreadyUsedByAnotherTabblesUser that = (RsudActivationKeyAlreadyUsedByAnotherTabblesUser)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RsudActivationKeyErrorAuthentication : resultSetUserDataInBatch
        {
            [DebuggerNonUserCode]
            internal _RsudActivationKeyErrorAuthentication()
            {
            }

            public override int Tag
            {
                get { return 5; }
            }
        }
    }

    /// <summary>
    /// Outcome of releasing the licences of several users.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class resultDeactivateForUsers : IEquatable<resultDeactivateForUsers>, IStructuralEquatable, IComparable<resultDeactivateForUsers>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultDeactivateForUsers _unique_RdfYouAreNotSupervisor = new _RdfYouAreNotSupervisor();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultDeactivateForUsers _unique_RdfSomeUserIsNotInYourOrganiz = new _RdfSomeUserIsNotInYourOrganiz();

        [DebuggerNonUserCode]
        internal resultDeactivateForUsers()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 RdfOk, 1 RdfYouAreNotSupervisor, 2 RdfSomeUserIsNotInYourOrganiz.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static resultDeactivateForUsers NewRdfOk(FSharpList<sqlServerInterop.winusernameNameAndActKey> item)
        {
            return new RdfOk(item);
        }

        public bool IsRdfOk
        {
            [DebuggerNonUserCode]
            get { return this is RdfOk; }
        }

        public static resultDeactivateForUsers RdfYouAreNotSupervisor
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_RdfYouAreNotSupervisor; }
        }

        public bool IsRdfYouAreNotSupervisor
        {
            [DebuggerNonUserCode]
            get { return this is _RdfYouAreNotSupervisor; }
        }

        public static resultDeactivateForUsers RdfSomeUserIsNotInYourOrganiz
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_RdfSomeUserIsNotInYourOrganiz; }
        }

        public bool IsRdfSomeUserIsNotInYourOrganiz
        {
            [DebuggerNonUserCode]
            get { return this is _RdfSomeUserIsNotInYourOrganiz; }
        }

        public static class Tags
        {
            public const int RdfOk = 0;
            public const int RdfYouAreNotSupervisor = 1;
            public const int RdfSomeUserIsNotInYourOrganiz = 2;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<resultDeactivateForUsers, string>>(new PrintfFormat<FSharpFunc<resultDeactivateForUsers, string>, Unit, string, string, resultDeactivateForUsers>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(resultDeactivateForUsers that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(resultDeactivateForUsers obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((resultDeactivateForUsers)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            resultDeactivateForUsers that = (resultDeactivateForUsers)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(resultDeactivateForUsers that, IEqualityComparer comp)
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
            resultDeactivateForUsers that = obj as resultDeactivateForUsers;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(resultDeactivateForUsers obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as resultDeactivateForUsers);
        }

        [Serializable]
        [SpecialName]
        public class RdfOk : resultDeactivateForUsers
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<sqlServerInterop.winusernameNameAndActKey> item;

            [DebuggerNonUserCode]
            internal RdfOk(FSharpList<sqlServerInterop.winusernameNameAndActKey> item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FSharpList<sqlServerInterop.winusernameNameAndActKey> Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(resultDeactivateForUsers obj, IComparer comp)
            {
                RdfOk that = (RdfOk)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<sqlServerInterop.winusernameNameAndActKey>>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(resultDeactivateForUsers obj, IEqualityComparer comp)
            {
                RdfOk that = (RdfOk)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<sqlServerInterop.winusernameNameAndActKey>>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<sqlServerInterop.winusernameNameAndActKey>>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RdfYouAreNotSupervisor : resultDeactivateForUsers
        {
            [DebuggerNonUserCode]
            internal _RdfYouAreNotSupervisor()
            {
            }

            public override int Tag
            {
                get { return 1; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RdfSomeUserIsNotInYourOrganiz : resultDeactivateForUsers
        {
            [DebuggerNonUserCode]
            internal _RdfSomeUserIsNotInYourOrganiz()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }
    }

    /// <summary>
    /// The users, groups and memberships a supervisor may edit, or why there are none.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class resultGetUserInfoForSupervisor : IEquatable<resultGetUserInfoForSupervisor>, IStructuralEquatable, IComparable<resultGetUserInfoForSupervisor>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultGetUserInfoForSupervisor _unique_RguFailNoOrganization = new _RguFailNoOrganization();

        [DebuggerNonUserCode]
        internal resultGetUserInfoForSupervisor()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 RguOk, 1 RguFailNoOrganization.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static resultGetUserInfoForSupervisor NewRguOk(sqlServerInterop.usersInfoForSupervisor item)
        {
            return new RguOk(item);
        }

        public bool IsRguOk
        {
            [DebuggerNonUserCode]
            get { return this is RguOk; }
        }

        public static resultGetUserInfoForSupervisor RguFailNoOrganization
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_RguFailNoOrganization; }
        }

        public bool IsRguFailNoOrganization
        {
            [DebuggerNonUserCode]
            get { return this is _RguFailNoOrganization; }
        }

        public static class Tags
        {
            public const int RguOk = 0;
            public const int RguFailNoOrganization = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<resultGetUserInfoForSupervisor, string>>(new PrintfFormat<FSharpFunc<resultGetUserInfoForSupervisor, string>, Unit, string, string, resultGetUserInfoForSupervisor>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(resultGetUserInfoForSupervisor that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(resultGetUserInfoForSupervisor obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((resultGetUserInfoForSupervisor)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            resultGetUserInfoForSupervisor that = (resultGetUserInfoForSupervisor)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(resultGetUserInfoForSupervisor that, IEqualityComparer comp)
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
            resultGetUserInfoForSupervisor that = obj as resultGetUserInfoForSupervisor;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(resultGetUserInfoForSupervisor obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as resultGetUserInfoForSupervisor);
        }

        [Serializable]
        [SpecialName]
        public class RguOk : resultGetUserInfoForSupervisor
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly sqlServerInterop.usersInfoForSupervisor item;

            [DebuggerNonUserCode]
            internal RguOk(sqlServerInterop.usersInfoForSupervisor item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public sqlServerInterop.usersInfoForSupervisor Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(resultGetUserInfoForSupervisor obj, IComparer comp)
            {
                RguOk that = (RguOk)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<sqlServerInterop.usersInfoForSupervisor>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(resultGetUserInfoForSupervisor obj, IEqualityComparer comp)
            {
                RguOk that = (RguOk)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<sqlServerInterop.usersInfoForSupervisor>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<sqlServerInterop.usersInfoForSupervisor>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RguFailNoOrganization : resultGetUserInfoForSupervisor
        {
            [DebuggerNonUserCode]
            internal _RguFailNoOrganization()
            {
            }

            public override int Tag
            {
                get { return 1; }
            }
        }
    }

    /// <summary>
    /// Outcome of giving a tabble one more parent tag.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class addParentResult : IEquatable<addParentResult>, IStructuralEquatable, IComparable<addParentResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addParentResult _unique_AddParentOk = new addParentResult(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addParentResult _unique_ChildDoesNotExist = new addParentResult(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addParentResult _unique_ParentDoesNotExist = new addParentResult(2);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addParentResult _unique_CannotMoveSharedTags = new addParentResult(3);

        [DebuggerNonUserCode]
        internal addParentResult(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static addParentResult AddParentOk
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_AddParentOk; }
        }

        public bool IsAddParentOk
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static addParentResult ChildDoesNotExist
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_ChildDoesNotExist; }
        }

        public bool IsChildDoesNotExist
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static addParentResult ParentDoesNotExist
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_ParentDoesNotExist; }
        }

        public bool IsParentDoesNotExist
        {
            [DebuggerNonUserCode]
            get { return _tag == 2; }
        }

        public static addParentResult CannotMoveSharedTags
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_CannotMoveSharedTags; }
        }

        public bool IsCannotMoveSharedTags
        {
            [DebuggerNonUserCode]
            get { return _tag == 3; }
        }

        public static class Tags
        {
            public const int AddParentOk = 0;
            public const int ChildDoesNotExist = 1;
            public const int ParentDoesNotExist = 2;
            public const int CannotMoveSharedTags = 3;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<addParentResult, string>>(new PrintfFormat<FSharpFunc<addParentResult, string>, Unit, string, string, addParentResult>("%+A")).Invoke(this);
        }

        public int CompareTo(addParentResult obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((addParentResult)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((addParentResult)obj);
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
            return Equals(obj as addParentResult);
        }

        public bool Equals(addParentResult obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as addParentResult);
        }
    }

    /// <summary>
    /// Outcome of taking a tabble out of its parent tags.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class removeParentsResult : IEquatable<removeParentsResult>, IStructuralEquatable, IComparable<removeParentsResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly removeParentsResult _unique_RemoveParentsOk = new removeParentsResult(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly removeParentsResult _unique_RemoveParentsCannotMoveSharedTags = new removeParentsResult(1);

        [DebuggerNonUserCode]
        internal removeParentsResult(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static removeParentsResult RemoveParentsOk
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_RemoveParentsOk; }
        }

        public bool IsRemoveParentsOk
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static removeParentsResult RemoveParentsCannotMoveSharedTags
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_RemoveParentsCannotMoveSharedTags; }
        }

        public bool IsRemoveParentsCannotMoveSharedTags
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int RemoveParentsOk = 0;
            public const int RemoveParentsCannotMoveSharedTags = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<removeParentsResult, string>>(new PrintfFormat<FSharpFunc<removeParentsResult, string>, Unit, string, string, removeParentsResult>("%+A")).Invoke(this);
        }

        public int CompareTo(removeParentsResult obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((removeParentsResult)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((removeParentsResult)obj);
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
            return Equals(obj as removeParentsResult);
        }

        public bool Equals(removeParentsResult obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as removeParentsResult);
        }
    }

    /// <summary>
    /// A tabble that was moved or copied, whether it was added under the new parent and taken
    /// out of the old ones, and the parents it lost.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class tabbleMovedInfo : IEquatable<tabbleMovedInfo>, IStructuralEquatable, IComparable<tabbleMovedInfo>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tabbles_decl.phTabble _tmiTabble;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool _tmiAddedToParent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool _tmiRemovedFromParents;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Tabbles_decl.phTabble> _tmiLostParents;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tabbles_decl.phTabble tmiTabble
        {
            [DebuggerNonUserCode]
            get { return _tmiTabble; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool tmiAddedToParent
        {
            [DebuggerNonUserCode]
            get { return _tmiAddedToParent; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool tmiRemovedFromParents
        {
            [DebuggerNonUserCode]
            get { return _tmiRemovedFromParents; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<Tabbles_decl.phTabble> tmiLostParents
        {
            [DebuggerNonUserCode]
            get { return _tmiLostParents; }
        }

        public tabbleMovedInfo(Tabbles_decl.phTabble tmiTabble, bool tmiAddedToParent, bool tmiRemovedFromParents, FSharpList<Tabbles_decl.phTabble> tmiLostParents)
        {
            _tmiTabble = tmiTabble;
            _tmiAddedToParent = tmiAddedToParent;
            _tmiRemovedFromParents = tmiRemovedFromParents;
            _tmiLostParents = tmiLostParents;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<tabbleMovedInfo, string>>(new PrintfFormat<FSharpFunc<tabbleMovedInfo, string>, Unit, string, string, tabbleMovedInfo>("%+A")).Invoke(this);
        }

        public int CompareTo(tabbleMovedInfo obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((tabbleMovedInfo)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            tabbleMovedInfo that = (tabbleMovedInfo)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tabbles_decl.phTabble>(comp, this._tmiTabble, that._tmiTabble);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, this._tmiAddedToParent, that._tmiAddedToParent);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, this._tmiRemovedFromParents, that._tmiRemovedFromParents);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tabbles_decl.phTabble>>(comp, this._tmiLostParents, that._tmiLostParents);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tabbles_decl.phTabble>>(comp, this._tmiLostParents) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, this._tmiRemovedFromParents) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, this._tmiAddedToParent) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tabbles_decl.phTabble>(comp, this._tmiTabble) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            tabbleMovedInfo that = obj as tabbleMovedInfo;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tabbles_decl.phTabble>(comp, this._tmiTabble, that._tmiTabble) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, this._tmiAddedToParent, that._tmiAddedToParent) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, this._tmiRemovedFromParents, that._tmiRemovedFromParents) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tabbles_decl.phTabble>>(comp, this._tmiLostParents, that._tmiLostParents);
        }

        public bool Equals(tabbleMovedInfo obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as tabbleMovedInfo);
        }
    }

    /// <summary>
    /// Outcome of moving or copying a tabble under another tag.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class moveOrCopyTabblesResult : IEquatable<moveOrCopyTabblesResult>, IStructuralEquatable, IComparable<moveOrCopyTabblesResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly moveOrCopyTabblesResult _unique_MocrChildDoesNotExistAnymore = new _MocrChildDoesNotExistAnymore();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly moveOrCopyTabblesResult _unique_MocrParentDoesNotExistAnymore = new _MocrParentDoesNotExistAnymore();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly moveOrCopyTabblesResult _unique_MocrCannotMoveSharedTags = new _MocrCannotMoveSharedTags();

        [DebuggerNonUserCode]
        internal moveOrCopyTabblesResult()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 MocrTabbleMoved, 1 MocrChildDoesNotExistAnymore, 2 MocrParentDoesNotExistAnymore, 3 MocrCannotMoveSharedTags.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static moveOrCopyTabblesResult NewMocrTabbleMoved(tabbleMovedInfo item)
        {
            return new MocrTabbleMoved(item);
        }

        public bool IsMocrTabbleMoved
        {
            [DebuggerNonUserCode]
            get { return this is MocrTabbleMoved; }
        }

        public static moveOrCopyTabblesResult MocrChildDoesNotExistAnymore
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_MocrChildDoesNotExistAnymore; }
        }

        public bool IsMocrChildDoesNotExistAnymore
        {
            [DebuggerNonUserCode]
            get { return this is _MocrChildDoesNotExistAnymore; }
        }

        public static moveOrCopyTabblesResult MocrParentDoesNotExistAnymore
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_MocrParentDoesNotExistAnymore; }
        }

        public bool IsMocrParentDoesNotExistAnymore
        {
            [DebuggerNonUserCode]
            get { return this is _MocrParentDoesNotExistAnymore; }
        }

        public static moveOrCopyTabblesResult MocrCannotMoveSharedTags
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_MocrCannotMoveSharedTags; }
        }

        public bool IsMocrCannotMoveSharedTags
        {
            [DebuggerNonUserCode]
            get { return this is _MocrCannotMoveSharedTags; }
        }

        public static class Tags
        {
            public const int MocrTabbleMoved = 0;
            public const int MocrChildDoesNotExistAnymore = 1;
            public const int MocrParentDoesNotExistAnymore = 2;
            public const int MocrCannotMoveSharedTags = 3;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<moveOrCopyTabblesResult, string>>(new PrintfFormat<FSharpFunc<moveOrCopyTabblesResult, string>, Unit, string, string, moveOrCopyTabblesResult>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(moveOrCopyTabblesResult that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(moveOrCopyTabblesResult obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((moveOrCopyTabblesResult)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            moveOrCopyTabblesResult that = (moveOrCopyTabblesResult)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(moveOrCopyTabblesResult that, IEqualityComparer comp)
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
            moveOrCopyTabblesResult that = obj as moveOrCopyTabblesResult;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(moveOrCopyTabblesResult obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as moveOrCopyTabblesResult);
        }

        [Serializable]
        [SpecialName]
        public class MocrTabbleMoved : moveOrCopyTabblesResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly tabbleMovedInfo item;

            [DebuggerNonUserCode]
            internal MocrTabbleMoved(tabbleMovedInfo item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public tabbleMovedInfo Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(moveOrCopyTabblesResult obj, IComparer comp)
            {
                MocrTabbleMoved that = (MocrTabbleMoved)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<tabbleMovedInfo>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(moveOrCopyTabblesResult obj, IEqualityComparer comp)
            {
                MocrTabbleMoved that = (MocrTabbleMoved)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<tabbleMovedInfo>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<tabbleMovedInfo>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _MocrChildDoesNotExistAnymore : moveOrCopyTabblesResult
        {
            [DebuggerNonUserCode]
            internal _MocrChildDoesNotExistAnymore()
            {
            }

            public override int Tag
            {
                get { return 1; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _MocrParentDoesNotExistAnymore : moveOrCopyTabblesResult
        {
            [DebuggerNonUserCode]
            internal _MocrParentDoesNotExistAnymore()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _MocrCannotMoveSharedTags : moveOrCopyTabblesResult
        {
            [DebuggerNonUserCode]
            internal _MocrCannotMoveSharedTags()
            {
            }

            public override int Tag
            {
                get { return 3; }
            }
        }
    }

    /// <summary>
    /// Outcome of taking a tabble out of a parent tag; RrtDone may carry a message for the user.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class resultRemoveTabblesFromParent : IEquatable<resultRemoveTabblesFromParent>, IStructuralEquatable, IComparable<resultRemoveTabblesFromParent>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultRemoveTabblesFromParent _unique_RrtNotDoneWorkspaceIsTheOnlyParent = new _RrtNotDoneWorkspaceIsTheOnlyParent();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultRemoveTabblesFromParent _unique_RrtTabbleNotFound = new _RrtTabbleNotFound();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultRemoveTabblesFromParent _unique_RrtParentNotFound = new _RrtParentNotFound();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultRemoveTabblesFromParent _unique_RrtSharedTags = new _RrtSharedTags();

        [DebuggerNonUserCode]
        internal resultRemoveTabblesFromParent()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 RrtDone, 1 RrtNotDoneWorkspaceIsTheOnlyParent, 2 RrtTabbleNotFound, 3 RrtParentNotFound, 4 RrtSharedTags.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static resultRemoveTabblesFromParent NewRrtDone(FSharpOption<string> item)
        {
            return new RrtDone(item);
        }

        public bool IsRrtDone
        {
            [DebuggerNonUserCode]
            get { return this is RrtDone; }
        }

        public static resultRemoveTabblesFromParent RrtNotDoneWorkspaceIsTheOnlyParent
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_RrtNotDoneWorkspaceIsTheOnlyParent; }
        }

        public bool IsRrtNotDoneWorkspaceIsTheOnlyParent
        {
            [DebuggerNonUserCode]
            get { return this is _RrtNotDoneWorkspaceIsTheOnlyParent; }
        }

        public static resultRemoveTabblesFromParent RrtTabbleNotFound
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_RrtTabbleNotFound; }
        }

        public bool IsRrtTabbleNotFound
        {
            [DebuggerNonUserCode]
            get { return this is _RrtTabbleNotFound; }
        }

        public static resultRemoveTabblesFromParent RrtParentNotFound
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_RrtParentNotFound; }
        }

        public bool IsRrtParentNotFound
        {
            [DebuggerNonUserCode]
            get { return this is _RrtParentNotFound; }
        }

        public static resultRemoveTabblesFromParent RrtSharedTags
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            get { return _unique_RrtSharedTags; }
        }

        public bool IsRrtSharedTags
        {
            [DebuggerNonUserCode]
            get { return this is _RrtSharedTags; }
        }

        public static class Tags
        {
            public const int RrtDone = 0;
            public const int RrtNotDoneWorkspaceIsTheOnlyParent = 1;
            public const int RrtTabbleNotFound = 2;
            public const int RrtParentNotFound = 3;
            public const int RrtSharedTags = 4;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<resultRemoveTabblesFromParent, string>>(new PrintfFormat<FSharpFunc<resultRemoveTabblesFromParent, string>, Unit, string, string, resultRemoveTabblesFromParent>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(resultRemoveTabblesFromParent that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(resultRemoveTabblesFromParent obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((resultRemoveTabblesFromParent)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            resultRemoveTabblesFromParent that = (resultRemoveTabblesFromParent)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(resultRemoveTabblesFromParent that, IEqualityComparer comp)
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
            resultRemoveTabblesFromParent that = obj as resultRemoveTabblesFromParent;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(resultRemoveTabblesFromParent obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as resultRemoveTabblesFromParent);
        }

        [Serializable]
        [SpecialName]
        public class RrtDone : resultRemoveTabblesFromParent
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<string> item;

            [DebuggerNonUserCode]
            internal RrtDone(FSharpOption<string> item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FSharpOption<string> Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(resultRemoveTabblesFromParent obj, IComparer comp)
            {
                RrtDone that = (RrtDone)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(resultRemoveTabblesFromParent obj, IEqualityComparer comp)
            {
                RrtDone that = (RrtDone)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RrtNotDoneWorkspaceIsTheOnlyParent : resultRemoveTabblesFromParent
        {
            [DebuggerNonUserCode]
            internal _RrtNotDoneWorkspaceIsTheOnlyParent()
            {
            }

            public override int Tag
            {
                get { return 1; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RrtTabbleNotFound : resultRemoveTabblesFromParent
        {
            [DebuggerNonUserCode]
            internal _RrtTabbleNotFound()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RrtParentNotFound : resultRemoveTabblesFromParent
        {
            [DebuggerNonUserCode]
            internal _RrtParentNotFound()
            {
            }

            public override int Tag
            {
                get { return 3; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _RrtSharedTags : resultRemoveTabblesFromParent
        {
            [DebuggerNonUserCode]
            internal _RrtSharedTags()
            {
            }

            public override int Tag
            {
                get { return 4; }
            }
        }
    }

    /// <summary>
    /// Outcome of sharing a tag with groups.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class shareTagResult : IEquatable<shareTagResult>, IStructuralEquatable, IComparable<shareTagResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly shareTagResult _unique_StrOnlyOwnerCanSetGroups = new shareTagResult(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly shareTagResult _unique_StrYouDontHavePermissionToShareTags = new shareTagResult(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly shareTagResult _unique_StrOk = new shareTagResult(2);

        [DebuggerNonUserCode]
        internal shareTagResult(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static shareTagResult StrOnlyOwnerCanSetGroups
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_StrOnlyOwnerCanSetGroups; }
        }

        public bool IsStrOnlyOwnerCanSetGroups
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static shareTagResult StrYouDontHavePermissionToShareTags
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_StrYouDontHavePermissionToShareTags; }
        }

        public bool IsStrYouDontHavePermissionToShareTags
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static shareTagResult StrOk
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_StrOk; }
        }

        public bool IsStrOk
        {
            [DebuggerNonUserCode]
            get { return _tag == 2; }
        }

        public static class Tags
        {
            public const int StrOnlyOwnerCanSetGroups = 0;
            public const int StrYouDontHavePermissionToShareTags = 1;
            public const int StrOk = 2;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<shareTagResult, string>>(new PrintfFormat<FSharpFunc<shareTagResult, string>, Unit, string, string, shareTagResult>("%+A")).Invoke(this);
        }

        public int CompareTo(shareTagResult obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((shareTagResult)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((shareTagResult)obj);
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
            return Equals(obj as shareTagResult);
        }

        public bool Equals(shareTagResult obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as shareTagResult);
        }
    }

    /// <summary>
    /// Outcome of sharing all of the user's tags with groups.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class shareAllTagsResult : IEquatable<shareAllTagsResult>, IStructuralEquatable, IComparable<shareAllTagsResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly shareAllTagsResult _unique_SatrYouDontHavePermissionToShareTags = new shareAllTagsResult(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly shareAllTagsResult _unique_SatrOk = new shareAllTagsResult(1);

        [DebuggerNonUserCode]
        internal shareAllTagsResult(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static shareAllTagsResult SatrYouDontHavePermissionToShareTags
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_SatrYouDontHavePermissionToShareTags; }
        }

        public bool IsSatrYouDontHavePermissionToShareTags
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static shareAllTagsResult SatrOk
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_SatrOk; }
        }

        public bool IsSatrOk
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int SatrYouDontHavePermissionToShareTags = 0;
            public const int SatrOk = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<shareAllTagsResult, string>>(new PrintfFormat<FSharpFunc<shareAllTagsResult, string>, Unit, string, string, shareAllTagsResult>("%+A")).Invoke(this);
        }

        public int CompareTo(shareAllTagsResult obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((shareAllTagsResult)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((shareAllTagsResult)obj);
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
            return Equals(obj as shareAllTagsResult);
        }

        public bool Equals(shareAllTagsResult obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as shareAllTagsResult);
        }
    }

    /// <summary>
    /// The suggested tabbles and items of a file panel, or the input path that was too long.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class computeSuggestedTabblesResult : IEquatable<computeSuggestedTabblesResult>, IStructuralEquatable, IComparable<computeSuggestedTabblesResult>, IComparable, IStructuralComparable
    {
        [DebuggerNonUserCode]
        internal computeSuggestedTabblesResult()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 CsreOk, 1 CsreSomeInputPathTooLong.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static computeSuggestedTabblesResult NewCsreOk(sqlServerInterop.suggestedTabblesAndCts1 item)
        {
            return new CsreOk(item);
        }

        public bool IsCsreOk
        {
            [DebuggerNonUserCode]
            get { return this is CsreOk; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static computeSuggestedTabblesResult NewCsreSomeInputPathTooLong(string item)
        {
            return new CsreSomeInputPathTooLong(item);
        }

        public bool IsCsreSomeInputPathTooLong
        {
            [DebuggerNonUserCode]
            get { return this is CsreSomeInputPathTooLong; }
        }

        public static class Tags
        {
            public const int CsreOk = 0;
            public const int CsreSomeInputPathTooLong = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<computeSuggestedTabblesResult, string>>(new PrintfFormat<FSharpFunc<computeSuggestedTabblesResult, string>, Unit, string, string, computeSuggestedTabblesResult>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(computeSuggestedTabblesResult that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(computeSuggestedTabblesResult obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((computeSuggestedTabblesResult)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            computeSuggestedTabblesResult that = (computeSuggestedTabblesResult)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(computeSuggestedTabblesResult that, IEqualityComparer comp)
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
            computeSuggestedTabblesResult that = obj as computeSuggestedTabblesResult;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(computeSuggestedTabblesResult obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as computeSuggestedTabblesResult);
        }

        [Serializable]
        [SpecialName]
        public class CsreOk : computeSuggestedTabblesResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly sqlServerInterop.suggestedTabblesAndCts1 item;

            [DebuggerNonUserCode]
            internal CsreOk(sqlServerInterop.suggestedTabblesAndCts1 item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public sqlServerInterop.suggestedTabblesAndCts1 Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(computeSuggestedTabblesResult obj, IComparer comp)
            {
                CsreOk that = (CsreOk)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<sqlServerInterop.suggestedTabblesAndCts1>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(computeSuggestedTabblesResult obj, IEqualityComparer comp)
            {
                CsreOk that = (CsreOk)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<sqlServerInterop.suggestedTabblesAndCts1>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<sqlServerInterop.suggestedTabblesAndCts1>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        public class CsreSomeInputPathTooLong : computeSuggestedTabblesResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal CsreSomeInputPathTooLong(string item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(computeSuggestedTabblesResult obj, IComparer comp)
            {
                CsreSomeInputPathTooLong that = (CsreSomeInputPathTooLong)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(computeSuggestedTabblesResult obj, IEqualityComparer comp)
            {
                CsreSomeInputPathTooLong that = (CsreSomeInputPathTooLong)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }
    }

    /// <summary>
    /// How the visible tabbles are ordered.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class sortMode : IEquatable<sortMode>, IStructuralEquatable, IComparable<sortMode>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly sortMode _unique_SmLastOpened = new sortMode(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly sortMode _unique_SmLastAddedToCt = new sortMode(1);

        [DebuggerNonUserCode]
        internal sortMode(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static sortMode SmLastOpened
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_SmLastOpened; }
        }

        public bool IsSmLastOpened
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static sortMode SmLastAddedToCt
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_SmLastAddedToCt; }
        }

        public bool IsSmLastAddedToCt
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int SmLastOpened = 0;
            public const int SmLastAddedToCt = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<sortMode, string>>(new PrintfFormat<FSharpFunc<sortMode, string>, Unit, string, string, sortMode>("%+A")).Invoke(this);
        }

        public int CompareTo(sortMode obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((sortMode)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((sortMode)obj);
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
            return Equals(obj as sortMode);
        }

        public bool Equals(sortMode obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as sortMode);
        }
    }

    /// <summary>
    /// Whether tags the user may not use are skipped or stop the whole tagging.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class skipTags : IEquatable<skipTags>, IStructuralEquatable, IComparable<skipTags>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly skipTags _unique_SkipTagsForWhichYouDontHavePermission = new skipTags(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly skipTags _unique_DoNotSkipTags = new skipTags(1);

        [DebuggerNonUserCode]
        internal skipTags(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static skipTags SkipTagsForWhichYouDontHavePermission
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_SkipTagsForWhichYouDontHavePermission; }
        }

        public bool IsSkipTagsForWhichYouDontHavePermission
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static skipTags DoNotSkipTags
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_DoNotSkipTags; }
        }

        public bool IsDoNotSkipTags
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int SkipTagsForWhichYouDontHavePermission = 0;
            public const int DoNotSkipTags = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<skipTags, string>>(new PrintfFormat<FSharpFunc<skipTags, string>, Unit, string, string, skipTags>("%+A")).Invoke(this);
        }

        public int CompareTo(skipTags obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((skipTags)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((skipTags)obj);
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
            return Equals(obj as skipTags);
        }

        public bool Equals(skipTags obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as skipTags);
        }
    }

    /// <summary>
    /// Outcome of adding a rule (in place of ruleToDel, when given).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class addRuleResult : IEquatable<addRuleResult>, IStructuralEquatable, IComparable<addRuleResult>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addRuleResult _unique_ArrCannotCreateRuleSomeTagDoesNotExistAnymore = new addRuleResult(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addRuleResult _unique_ArrOk = new addRuleResult(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addRuleResult _unique_ArrRuleToReplaceDoesNotExistAnymore = new addRuleResult(2);

        [DebuggerNonUserCode]
        internal addRuleResult(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static addRuleResult ArrCannotCreateRuleSomeTagDoesNotExistAnymore
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_ArrCannotCreateRuleSomeTagDoesNotExistAnymore; }
        }

        public bool IsArrCannotCreateRuleSomeTagDoesNotExistAnymore
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static addRuleResult ArrOk
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_ArrOk; }
        }

        public bool IsArrOk
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static addRuleResult ArrRuleToReplaceDoesNotExistAnymore
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_ArrRuleToReplaceDoesNotExistAnymore; }
        }

        public bool IsArrRuleToReplaceDoesNotExistAnymore
        {
            [DebuggerNonUserCode]
            get { return _tag == 2; }
        }

        public static class Tags
        {
            public const int ArrCannotCreateRuleSomeTagDoesNotExistAnymore = 0;
            public const int ArrOk = 1;
            public const int ArrRuleToReplaceDoesNotExistAnymore = 2;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<addRuleResult, string>>(new PrintfFormat<FSharpFunc<addRuleResult, string>, Unit, string, string, addRuleResult>("%+A")).Invoke(this);
        }

        public int CompareTo(addRuleResult obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((addRuleResult)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((addRuleResult)obj);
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
            return Equals(obj as addRuleResult);
        }

        public bool Equals(addRuleResult obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as addRuleResult);
        }
    }

    /// <summary>
    /// Outcome of adding a folder to the folders watched for, or kept out of, automatic tagging.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class addFolderToWatchRes : IEquatable<addFolderToWatchRes>, IStructuralEquatable, IComparable<addFolderToWatchRes>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly addFolderToWatchRes _unique_AftwOk = new _AftwOk();

        [DebuggerNonUserCode]
        internal addFolderToWatchRes()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 AftwOk, 1 AftwError.
        /// </summary>
        public abstract int Tag { get; }

        public static addFolderToWatchRes AftwOk
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_AftwOk; }
        }

        public bool IsAftwOk
        {
            [DebuggerNonUserCode]
            get { return this is _AftwOk; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static addFolderToWatchRes NewAftwError(int item)
        {
            return new AftwError(item);
        }

        public bool IsAftwError
        {
            [DebuggerNonUserCode]
            get { return this is AftwError; }
        }

        public static class Tags
        {
            public const int AftwOk = 0;
            public const int AftwError = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<addFolderToWatchRes, string>>(new PrintfFormat<FSharpFunc<addFolderToWatchRes, string>, Unit, string, string, addFolderToWatchRes>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(addFolderToWatchRes that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(addFolderToWatchRes obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((addFolderToWatchRes)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            addFolderToWatchRes that = (addFolderToWatchRes)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(addFolderToWatchRes that, IEqualityComparer comp)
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
            addFolderToWatchRes that = obj as addFolderToWatchRes;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(addFolderToWatchRes obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as addFolderToWatchRes);
        }

        [Serializable]
        [SpecialName]
        internal class _AftwOk : addFolderToWatchRes
        {
            [DebuggerNonUserCode]
            internal _AftwOk()
            {
            }

            public override int Tag
            {
                get { return 0; }
            }
        }

        [Serializable]
        [SpecialName]
        public class AftwError : addFolderToWatchRes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            [DebuggerNonUserCode]
            internal AftwError(int item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 1; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public int Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(addFolderToWatchRes obj, IComparer comp)
            {
                AftwError that = (AftwError)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(addFolderToWatchRes obj, IEqualityComparer comp)
            {
                AftwError that = (AftwError)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }
    }

    /// <summary>
    /// Where a newly created tabble is placed: under the workspace, or under no parent.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class parent : IEquatable<parent>, IStructuralEquatable, IComparable<parent>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly parent _unique_ParNone = new parent(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly parent _unique_ParWorkspace = new parent(1);

        [DebuggerNonUserCode]
        internal parent(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static parent ParNone
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_ParNone; }
        }

        public bool IsParNone
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static parent ParWorkspace
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_ParWorkspace; }
        }

        public bool IsParWorkspace
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int ParNone = 0;
            public const int ParWorkspace = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<parent, string>>(new PrintfFormat<FSharpFunc<parent, string>, Unit, string, string, parent>("%+A")).Invoke(this);
        }

        public int CompareTo(parent obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((parent)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((parent)obj);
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
            return Equals(obj as parent);
        }

        public bool Equals(parent obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as parent);
        }
    }

    /// <summary>
    /// Outcome of the second step of computing the suggested tabbles of a file panel.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class resultComputeSuggestedStep2 : IEquatable<resultComputeSuggestedStep2>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultComputeSuggestedStep2 _unique_Rcs2TimeoutReadingDb = new _Rcs2TimeoutReadingDb();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultComputeSuggestedStep2 _unique_Rcs2TimeoutFilteringFiles = new _Rcs2TimeoutFilteringFiles();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly resultComputeSuggestedStep2 _unique_Rcs2TimeoutComputingSuggested = new _Rcs2TimeoutComputingSuggested();

        [DebuggerNonUserCode]
        internal resultComputeSuggestedStep2(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Case number, in declaration order: 0 Rcs2Ok, 1 Rcs2TimeoutReadingDb, 2 Rcs2TimeoutFilteringFiles, 3 Rcs2TimeoutComputingSuggested, 4 Rcs2SomeInputPathTooLong.
        /// </summary>
        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static resultComputeSuggestedStep2 NewRcs2Ok(sqlServerInterop.suggestedTabblesAndCts1 item)
        {
            return new Rcs2Ok(item);
        }

        public bool IsRcs2Ok
        {
            [DebuggerNonUserCode]
            get { return this is Rcs2Ok; }
        }

        public static resultComputeSuggestedStep2 Rcs2TimeoutReadingDb
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_Rcs2TimeoutReadingDb; }
        }

        public bool IsRcs2TimeoutReadingDb
        {
            [DebuggerNonUserCode]
            get { return this is _Rcs2TimeoutReadingDb; }
        }

        public static resultComputeSuggestedStep2 Rcs2TimeoutFilteringFiles
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_Rcs2TimeoutFilteringFiles; }
        }

        public bool IsRcs2TimeoutFilteringFiles
        {
            [DebuggerNonUserCode]
            get { return this is _Rcs2TimeoutFilteringFiles; }
        }

        public static resultComputeSuggestedStep2 Rcs2TimeoutComputingSuggested
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_Rcs2TimeoutComputingSuggested; }
        }

        public bool IsRcs2TimeoutComputingSuggested
        {
            [DebuggerNonUserCode]
            get { return this is _Rcs2TimeoutComputingSuggested; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static resultComputeSuggestedStep2 NewRcs2SomeInputPathTooLong(string item)
        {
            return new Rcs2SomeInputPathTooLong(item);
        }

        public bool IsRcs2SomeInputPathTooLong
        {
            [DebuggerNonUserCode]
            get { return this is Rcs2SomeInputPathTooLong; }
        }

        public static class Tags
        {
            public const int Rcs2Ok = 0;
            public const int Rcs2TimeoutReadingDb = 1;
            public const int Rcs2TimeoutFilteringFiles = 2;
            public const int Rcs2TimeoutComputingSuggested = 3;
            public const int Rcs2SomeInputPathTooLong = 4;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<resultComputeSuggestedStep2, string>>(new PrintfFormat<FSharpFunc<resultComputeSuggestedStep2, string>, Unit, string, string, resultComputeSuggestedStep2>("%+A")).Invoke(this);
        }

        internal virtual bool EqualsFields(resultComputeSuggestedStep2 that, IEqualityComparer comp)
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
            resultComputeSuggestedStep2 that = obj as resultComputeSuggestedStep2;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(resultComputeSuggestedStep2 obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as resultComputeSuggestedStep2);
        }

        [Serializable]
        [SpecialName]
        public class Rcs2Ok : resultComputeSuggestedStep2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly sqlServerInterop.suggestedTabblesAndCts1 item;

            [DebuggerNonUserCode]
            internal Rcs2Ok(sqlServerInterop.suggestedTabblesAndCts1 item) : base(0)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public sqlServerInterop.suggestedTabblesAndCts1 Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override bool EqualsFields(resultComputeSuggestedStep2 obj, IEqualityComparer comp)
            {
                Rcs2Ok that = (Rcs2Ok)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<sqlServerInterop.suggestedTabblesAndCts1>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<sqlServerInterop.suggestedTabblesAndCts1>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _Rcs2TimeoutReadingDb : resultComputeSuggestedStep2
        {
            [DebuggerNonUserCode]
            internal _Rcs2TimeoutReadingDb() : base(1)
            {
            }
        }

        [Serializable]
        [SpecialName]
        internal class _Rcs2TimeoutFilteringFiles : resultComputeSuggestedStep2
        {
            [DebuggerNonUserCode]
            internal _Rcs2TimeoutFilteringFiles() : base(2)
            {
            }
        }

        [Serializable]
        [SpecialName]
        internal class _Rcs2TimeoutComputingSuggested : resultComputeSuggestedStep2
        {
            [DebuggerNonUserCode]
            internal _Rcs2TimeoutComputingSuggested() : base(3)
            {
            }
        }

        [Serializable]
        [SpecialName]
        public class Rcs2SomeInputPathTooLong : resultComputeSuggestedStep2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal Rcs2SomeInputPathTooLong(string item) : base(4)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override bool EqualsFields(resultComputeSuggestedStep2 obj, IEqualityComparer comp)
            {
                Rcs2SomeInputPathTooLong that = (Rcs2SomeInputPathTooLong)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }
    }

    /// <summary>
    /// The permissions to set on users; None leaves a permission as it is.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class flagsSetUserData : IEquatable<flagsSetUserData>, IStructuralEquatable, IComparable<flagsSetUserData>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _addb;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _addc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _addd;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _adde;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _addf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _addg;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _addh;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> _addi;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<bool> addb
        {
            [DebuggerNonUserCode]
            get { return _addb; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<bool> addc
        {
            [DebuggerNonUserCode]
            get { return _addc; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<bool> addd
        {
            [DebuggerNonUserCode]
            get { return _addd; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<bool> adde
        {
            [DebuggerNonUserCode]
            get { return _adde; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<bool> addf
        {
            [DebuggerNonUserCode]
            get { return _addf; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<bool> addg
        {
            [DebuggerNonUserCode]
            get { return _addg; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<bool> addh
        {
            [DebuggerNonUserCode]
            get { return _addh; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<bool> addi
        {
            [DebuggerNonUserCode]
            get { return _addi; }
        }

        public flagsSetUserData(FSharpOption<bool> addb, FSharpOption<bool> addc, FSharpOption<bool> addd, FSharpOption<bool> adde, FSharpOption<bool> addf, FSharpOption<bool> addg, FSharpOption<bool> addh, FSharpOption<bool> addi)
        {
            _addb = addb;
            _addc = addc;
            _addd = addd;
            _adde = adde;
            _addf = addf;
            _addg = addg;
            _addh = addh;
            _addi = addi;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<flagsSetUserData, string>>(new PrintfFormat<FSharpFunc<flagsSetUserData, string>, Unit, string, string, flagsSetUserData>("%+A")).Invoke(this);
        }

        public int CompareTo(flagsSetUserData obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((flagsSetUserData)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            flagsSetUserData that = (flagsSetUserData)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addb, that._addb);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addc, that._addc);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addd, that._addd);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._adde, that._adde);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addf, that._addf);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addg, that._addg);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addh, that._addh);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addi, that._addi);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return GetFlagsHashCode(comp, this, null);
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            flagsSetUserData that = obj as flagsSetUserData;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addb, that._addb) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addc, that._addc) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addd, that._addd) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._adde, that._adde) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addf, that._addf) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addg, that._addg) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addh, that._addh) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, this._addi, that._addi);
        }

        public bool Equals(flagsSetUserData obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as flagsSetUserData);
        }
    }
}
