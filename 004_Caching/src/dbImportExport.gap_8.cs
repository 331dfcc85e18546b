using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// The types of dbImportExport that its callers use and no other file holds, and the steps of
/// reading an export and writing it into the database that no file holds.
/// </summary>
public static partial class dbImportExport
{
    /// <summary>
    /// How an export without an "encrypted" mark is read.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class assumeEnc : IEquatable<assumeEnc>, IStructuralEquatable, IComparable<assumeEnc>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly assumeEnc _unique_AssumeEncryptedIfNotSpecified = new assumeEnc(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly assumeEnc _unique_AssumeUnencryptedIfNotSpecified = new assumeEnc(1);

        [DebuggerNonUserCode]
        internal assumeEnc(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }

        public static assumeEnc AssumeEncryptedIfNotSpecified
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_AssumeEncryptedIfNotSpecified; }
        }

        public bool IsAssumeEncryptedIfNotSpecified
        {
            [DebuggerNonUserCode]
            get { return _tag == 0; }
        }

        public static assumeEnc AssumeUnencryptedIfNotSpecified
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_AssumeUnencryptedIfNotSpecified; }
        }

        public bool IsAssumeUnencryptedIfNotSpecified
        {
            [DebuggerNonUserCode]
            get { return _tag == 1; }
        }

        public static class Tags
        {
            public const int AssumeEncryptedIfNotSpecified = 0;
            public const int AssumeUnencryptedIfNotSpecified = 1;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<assumeEnc, string>>(new PrintfFormat<FSharpFunc<assumeEnc, string>, Unit, string, string, assumeEnc>("%+A")).Invoke(this);
        }

        public int CompareTo(assumeEnc obj)
        {
            return obj == null ? 1 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((assumeEnc)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((assumeEnc)obj);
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
            return Equals(obj as assumeEnc);
        }

        public bool Equals(assumeEnc obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as assumeEnc);
        }
    }

    /// <summary>
    /// Outcome of reading an exported database: what it holds, or why it could not be read.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class xml_import_result : IEquatable<xml_import_result>, IStructuralEquatable, IComparable<xml_import_result>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly xml_import_result _unique_XirErrorNoAccessRights = new _XirErrorNoAccessRights();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly xml_import_result _unique_XirErrorCorruptZip = new _XirErrorCorruptZip();

        [DebuggerNonUserCode]
        internal xml_import_result()
        {
        }

        /// <summary>
        /// Case number, in declaration order: 0 XirOk, 1 XirErrorNoAccessRights, 2 XirErrorCorruptZip.
        /// </summary>
        public abstract int Tag { get; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static xml_import_result NewXirOk(xmlDb item)
        {
            return new XirOk(item);
        }

        public bool IsXirOk
        {
            [DebuggerNonUserCode]
            get { return this is XirOk; }
        }

        public static xml_import_result XirErrorNoAccessRights
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_XirErrorNoAccessRights; }
        }

        public bool IsXirErrorNoAccessRights
        {
            [DebuggerNonUserCode]
            get { return this is _XirErrorNoAccessRights; }
        }

        public static xml_import_result XirErrorCorruptZip
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_XirErrorCorruptZip; }
        }

        public bool IsXirErrorCorruptZip
        {
            [DebuggerNonUserCode]
            get { return this is _XirErrorCorruptZip; }
        }

        public static class Tags
        {
            public const int XirOk = 0;
            public const int XirErrorNoAccessRights = 1;
            public const int XirErrorCorruptZip = 2;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xml_import_result, string>>(new PrintfFormat<FSharpFunc<xml_import_result, string>, Unit, string, string, xml_import_result>("%+A")).Invoke(this);
        }

        internal virtual int CompareFields(xml_import_result that, IComparer comp)
        {
            return 0;
        }

        public int CompareTo(xml_import_result obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((xml_import_result)obj);
        }

        /// <summary>
        /// Orders by case number first; two values of one case compare their fields in order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            xml_import_result that = (xml_import_result)obj;
            if (that == null)
                return 1;
            if (Tag != that.Tag)
                return Tag - that.Tag;
            return CompareFields(that, comp);
        }

        internal virtual bool EqualsFields(xml_import_result that, IEqualityComparer comp)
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
            xml_import_result that = obj as xml_import_result;
            return that != null && Tag == that.Tag && EqualsFields(that, comp);
        }

        public bool Equals(xml_import_result obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as xml_import_result);
        }

        [Serializable]
        [SpecialName]
        public class XirOk : xml_import_result
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly xmlDb item;

            [DebuggerNonUserCode]
            internal XirOk(xmlDb item)
            {
                this.item = item;
            }

            public override int Tag
            {
                get { return 0; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public xmlDb Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }

            internal override int CompareFields(xml_import_result obj, IComparer comp)
            {
                XirOk that = (XirOk)obj;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<xmlDb>(comp, this.item, that.item);
            }

            internal override bool EqualsFields(xml_import_result obj, IEqualityComparer comp)
            {
                XirOk that = (XirOk)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<xmlDb>(comp, this.item, that.item);
            }

            public override int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<xmlDb>(comp, item) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        [Serializable]
        [SpecialName]
        internal class _XirErrorNoAccessRights : xml_import_result
        {
            [DebuggerNonUserCode]
            internal _XirErrorNoAccessRights()
            {
            }

            public override int Tag
            {
                get { return 1; }
            }
        }

        [Serializable]
        [SpecialName]
        internal class _XirErrorCorruptZip : xml_import_result
        {
            [DebuggerNonUserCode]
            internal _XirErrorCorruptZip()
            {
            }

            public override int Tag
            {
                get { return 2; }
            }
        }
    }

    /// <summary>
    /// A category of the export: its colour, as written in the file, and the colour's name.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class category_data : IEquatable<category_data>, IStructuralEquatable, IComparable<category_data>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _acpk;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _acpl;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string acpk
        {
            [DebuggerNonUserCode]
            get { return _acpk; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> acpl
        {
            [DebuggerNonUserCode]
            get { return _acpl; }
        }

        public category_data(string acpk, FSharpOption<string> acpl)
        {
            _acpk = acpk;
            _acpl = acpl;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<category_data, string>>(new PrintfFormat<FSharpFunc<category_data, string>, Unit, string, string, category_data>("%+A")).Invoke(this);
        }

        public int CompareTo(category_data obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((category_data)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            category_data that = (category_data)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._acpk, that._acpk);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this._acpl, that._acpl);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this._acpl) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._acpk) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            category_data that = obj as category_data;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._acpk, that._acpk) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._acpl, that._acpl);
        }

        public bool Equals(category_data obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as category_data);
        }
    }

    /// <summary>
    /// What the export holds about a command-line item: description, use count, last use, tabbles
    /// and the last time a tabble was added to it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class gen_data : IEquatable<gen_data>, IStructuralEquatable, IComparable<gen_data>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _gd_description;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _gd_usage_count;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> _gd_last_usage_time;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<string> _gd_tabbles;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> _gd_date_added_latest_tabble;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string gd_description
        {
            [DebuggerNonUserCode]
            get { return _gd_description; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int gd_usage_count
        {
            [DebuggerNonUserCode]
            get { return _gd_usage_count; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<DateTime> gd_last_usage_time
        {
            [DebuggerNonUserCode]
            get { return _gd_last_usage_time; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<string> gd_tabbles
        {
            [DebuggerNonUserCode]
            get { return _gd_tabbles; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<DateTime> gd_date_added_latest_tabble
        {
            [DebuggerNonUserCode]
            get { return _gd_date_added_latest_tabble; }
        }

        public gen_data(string gd_description, int gd_usage_count, FSharpOption<DateTime> gd_last_usage_time, FSharpList<string> gd_tabbles, FSharpOption<DateTime> gd_date_added_latest_tabble)
        {
            _gd_description = gd_description;
            _gd_usage_count = gd_usage_count;
            _gd_last_usage_time = gd_last_usage_time;
            _gd_tabbles = gd_tabbles;
            _gd_date_added_latest_tabble = gd_date_added_latest_tabble;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<gen_data, string>>(new PrintfFormat<FSharpFunc<gen_data, string>, Unit, string, string, gen_data>("%+A")).Invoke(this);
        }

        public int CompareTo(gen_data obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((gen_data)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            gen_data that = (gen_data)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._gd_description, that._gd_description);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this._gd_usage_count, that._gd_usage_count);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._gd_last_usage_time, that._gd_last_usage_time);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<string>>(comp, this._gd_tabbles, that._gd_tabbles);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._gd_date_added_latest_tabble, that._gd_date_added_latest_tabble);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._gd_date_added_latest_tabble) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<string>>(comp, this._gd_tabbles) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._gd_last_usage_time) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this._gd_usage_count) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._gd_description) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            gen_data that = obj as gen_data;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._gd_description, that._gd_description) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._gd_usage_count, that._gd_usage_count) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._gd_last_usage_time, that._gd_last_usage_time) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<string>>(comp, this._gd_tabbles, that._gd_tabbles) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._gd_date_added_latest_tabble, that._gd_date_added_latest_tabble);
        }

        public bool Equals(gen_data obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as gen_data);
        }
    }

    /// <summary>
    /// A disk id of an export and the path on this machine that stands for it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class translatedDiskId : IEquatable<translatedDiskId>, IStructuralEquatable, IComparable<translatedDiskId>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _DiskId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _Path;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string DiskId
        {
            [DebuggerNonUserCode]
            get { return _DiskId; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Path
        {
            [DebuggerNonUserCode]
            get { return _Path; }
        }

        public translatedDiskId(string DiskId, string Path)
        {
            _DiskId = DiskId;
            _Path = Path;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<translatedDiskId, string>>(new PrintfFormat<FSharpFunc<translatedDiskId, string>, Unit, string, string, translatedDiskId>("%+A")).Invoke(this);
        }

        public int CompareTo(translatedDiskId obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((translatedDiskId)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            translatedDiskId that = (translatedDiskId)obj;
            if (that == null)
                return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._DiskId, that._DiskId);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this._Path, that._Path);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._Path) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this._DiskId) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            translatedDiskId that = obj as translatedDiskId;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._DiskId, that._DiskId) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._Path, that._Path);
        }

        public bool Equals(translatedDiskId obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as translatedDiskId);
        }
    }

    /// <summary>
    /// A tabble as an export describes it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class xml_tabble : IEquatable<xml_tabble>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _Name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _CategoryId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _ColorName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<xctMaybeUntranslatable> _TaggedFiles;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> _LastUsedInCombo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<xTabble> _Tabbles;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<string> _Parents;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> _LastUsageTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> _Color;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<common_data> _CommonData;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            [DebuggerNonUserCode]
            get { return _Name; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int CategoryId
        {
            [DebuggerNonUserCode]
            get { return _CategoryId; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> ColorName
        {
            [DebuggerNonUserCode]
            get { return _ColorName; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<xctMaybeUntranslatable> TaggedFiles
        {
            [DebuggerNonUserCode]
            get { return _TaggedFiles; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<DateTime> LastUsedInCombo
        {
            [DebuggerNonUserCode]
            get { return _LastUsedInCombo; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpList<xTabble> Tabbles
        {
            [DebuggerNonUserCode]
            get { return _Tabbles; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpList<string> Parents
        {
            [DebuggerNonUserCode]
            get { return _Parents; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<DateTime> LastUsageTime
        {
            [DebuggerNonUserCode]
            get { return _LastUsageTime; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<int> Color
        {
            [DebuggerNonUserCode]
            get { return _Color; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public FSharpOption<common_data> CommonData
        {
            [DebuggerNonUserCode]
            get { return _CommonData; }
        }

        public xml_tabble(string Name, int CategoryId, FSharpOption<string> ColorName, FSharpList<xctMaybeUntranslatable> TaggedFiles, FSharpOption<DateTime> LastUsedInCombo, FSharpList<xTabble> Tabbles, FSharpList<string> Parents, FSharpOption<DateTime> LastUsageTime, FSharpOption<int> Color, FSharpOption<common_data> CommonData)
        {
            _Name = Name;
            _CategoryId = CategoryId;
            _ColorName = ColorName;
            _TaggedFiles = TaggedFiles;
            _LastUsedInCombo = LastUsedInCombo;
            _Tabbles = Tabbles;
            _Parents = Parents;
            _LastUsageTime = LastUsageTime;
            _Color = Color;
            _CommonData = CommonData;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xml_tabble, string>>(new PrintfFormat<FSharpFunc<xml_tabble, string>, Unit, string, string, xml_tabble>("%+A")).Invoke(this);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return XmlTabbleHashCode(comp, this, null);
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            xml_tabble that = obj as xml_tabble;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._Name, that._Name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._CategoryId, that._CategoryId) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this._ColorName, that._ColorName) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<xctMaybeUntranslatable>>(comp, this._TaggedFiles, that._TaggedFiles) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._LastUsedInCombo, that._LastUsedInCombo) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<xTabble>>(comp, this._Tabbles, that._Tabbles) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<string>>(comp, this._Parents, that._Parents) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._LastUsageTime, that._LastUsageTime) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this._Color, that._Color) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<common_data>>(comp, this._CommonData, that._CommonData);
        }

        public bool Equals(xml_tabble obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as xml_tabble);
        }
    }

    /// <summary>
    /// A favourite folder as an export describes it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class xml_favorite_folder : IEquatable<xml_favorite_folder>, IStructuralEquatable, IComparable<xml_favorite_folder>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _DiskId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _CategoryId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> _LastUsageTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _Name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _Path;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<common_data> _CommonData;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string DiskId
        {
            [DebuggerNonUserCode]
            get { return _DiskId; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int CategoryId
        {
            [DebuggerNonUserCode]
            get { return _CategoryId; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<DateTime> LastUsageTime
        {
            [DebuggerNonUserCode]
            get { return _LastUsageTime; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Name
        {
            [DebuggerNonUserCode]
            get { return _Name; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string Path
        {
            [DebuggerNonUserCode]
            get { return _Path; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<common_data> CommonData
        {
            [DebuggerNonUserCode]
            get { return _CommonData; }
        }

        public xml_favorite_folder(string DiskId, int CategoryId, FSharpOption<DateTime> LastUsageTime, string Name, string Path, FSharpOption<common_data> CommonData)
        {
            _DiskId = DiskId;
            _CategoryId = CategoryId;
            _LastUsageTime = LastUsageTime;
            _Name = Name;
            _Path = Path;
            _CommonData = CommonData;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xml_favorite_folder, string>>(new PrintfFormat<FSharpFunc<xml_favorite_folder, string>, Unit, string, string, xml_favorite_folder>("%+A")).Invoke(this);
        }

        public int CompareTo(xml_favorite_folder obj)
        {
            return obj == null ? 1 : CompareXmlFavoriteFolders(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((xml_favorite_folder)obj);
        }

        /// <summary>
        /// Field by field in declaration order; the first field that differs decides. A null argument sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            xml_favorite_folder that = (xml_favorite_folder)obj;
            return that == null ? 1 : CompareXmlFavoriteFoldersWith(comp, this, that, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return XmlFavoriteFolderHashCode(comp, this, null);
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            xml_favorite_folder that = obj as xml_favorite_folder;
            return that != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._DiskId, that._DiskId) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this._CategoryId, that._CategoryId) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this._LastUsageTime, that._LastUsageTime) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._Name, that._Name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this._Path, that._Path) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<common_data>>(comp, this._CommonData, that._CommonData);
        }

        public bool Equals(xml_favorite_folder obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as xml_favorite_folder);
        }
    }

    /// <summary>
    /// The rest of the record of what an export holds about a file: its use count, last use,
    /// tabbles, whether it is a folder, and the last time a tabble was added to it. The equality
    /// members stand in dbBackup.cs.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class file_data
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Key;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> Created;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<string> acpo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool acpp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> Modified;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int fid_usage_count
        {
            [DebuggerNonUserCode]
            get { return Key; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<DateTime> fid_last_usage_time
        {
            [DebuggerNonUserCode]
            get { return Created; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<string> fid_tabbles
        {
            [DebuggerNonUserCode]
            get { return acpo; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool fid_is_dir
        {
            [DebuggerNonUserCode]
            get { return acpp; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<DateTime> fid_date_added_latest_tabble
        {
            [DebuggerNonUserCode]
            get { return Modified; }
        }

        public file_data(int fid_usage_count, FSharpOption<DateTime> fid_last_usage_time, FSharpList<string> fid_tabbles, bool fid_is_dir, FSharpOption<DateTime> fid_date_added_latest_tabble)
        {
            Key = fid_usage_count;
            Created = fid_last_usage_time;
            acpo = fid_tabbles;
            acpp = fid_is_dir;
            Modified = fid_date_added_latest_tabble;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<file_data, string>>(new PrintfFormat<FSharpFunc<file_data, string>, Unit, string, string, file_data>("%+A")).Invoke(this);
        }

        public int CompareTo(file_data obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((file_data)obj);
        }

        /// <summary>
        /// Field by field in declaration order, as Equals compares them.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            file_data that = (file_data)obj;
            if (that == null)
                return 1;
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, Key, that.Key);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, Created, that.Created);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<string>>(comp, acpo, that.acpo);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, acpp, that.acpp);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, Modified, that.Modified);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, Modified) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((acpp ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<string>>(comp, acpo) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, Created) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (Key + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
