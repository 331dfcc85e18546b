/*
 * Gives the three-case xTabble union and the nine-field ImportFlags record their equality, hashing
 * and ordering. An xTabble holds a case number in _tag and one item: an xTag for Xtag (0), an
 * xFolder for Xfolder (1) or a string for Xext (2). Both xTabble CompareTo overloads first rank
 * values by case number and compare items only when the cases match, using ordinal order for
 * strings. ImportFlags orders records field by field. It decides on CommonData, Children, Shared
 * and LastAddedToFile here and hands a full tie to compareImportFlagsRest, so its order over
 * Children rests on the xTabble ordering.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
    public partial class xTabble : IEquatable<xTabble>, IStructuralEquatable, IComparable<xTabble>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders two values with these rules. A null ranks below any non-null value, and two nulls
        /// tie. Values of different cases return the difference of their case numbers. Values of
        /// the same case compare their items, and xTag and xFolder items go through F#'s generic
        /// comparer.
        /// </summary>
        public int CompareTo(xTabble obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Case numbers come from the _tag field, and a negative result means this case
                    // has the lower number. For example, Xtag (0) against Xext (2) gives 0 - 2 =
                    // -2, so tags sort before folders and folders before extensions.
                    int num = this._tag;
                    int num2 = obj._tag;
                    if (num == num2)
                    {
                        int tag = this.Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    // A case number outside 0 to 2 ranks the two values as equal.
                                    return 0;
                                }
                                xTabble.Xext xext = (xTabble.Xext)this;
                                xTabble.Xext xext2 = (xTabble.Xext)obj;
                                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                // Extension strings are ordered by ordinal char codes, so the
                                // order is culture-independent and case-sensitive. "ZIP" sorts
                                // before "txt" because 'Z' (90) is below 't' (116), and a null
                                // string ranks below any non-null string.
                                return string.CompareOrdinal(xext.item, xext2.item);
                            }
                            else
                            {
                                xTabble.Xfolder xfolder = (xTabble.Xfolder)this;
                                xTabble.Xfolder xfolder2 = (xTabble.Xfolder)obj;
                                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                // The folder item's own structural CompareTo decides, so folder
                                // order follows xFolder's fields.
                                return xfolder.item.CompareTo(xfolder2.item, genericComparer);
                            }
                        }
                        else
                        {
                            xTabble.Xtag xtag = (xTabble.Xtag)this;
                            xTabble.Xtag xtag2 = (xTabble.Xtag)obj;
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            return xtag.item.CompareTo(xtag2.item, genericComparer);
                        }
                    }
                    else
                    {
                        return num - num2;
                    }
                }
                else
                {
                    // A non-null value ranks above a null argument.
                    return 1;
                }
            }
            else if (obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Casts the argument, so a value that is not an xTabble throws InvalidCastException. A
        /// null passes through the cast and yields 1 from the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((xTabble)obj);
        }

        /// <summary>
        /// Structural overload, reached when F# compares containers such as lists of xTabble. It
        /// keeps the same ordering as CompareTo(xTabble) but passes the caller's comparer down to
        /// xTag and xFolder items.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            xTabble xTabble = (xTabble)obj;
            if (this != null)
            {
                if ((xTabble)obj != null)
                {
                    int num = this._tag;
                    int num2 = xTabble._tag;
                    if (num == num2)
                    {
                        int tag = this.Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    return 0;
                                }
                                xTabble.Xext xext = (xTabble.Xext)this;
                                xTabble.Xext xext2 = (xTabble.Xext)xTabble;
                                // The Xext case stays ordinal and does not consult comp, so
                                // extension order is the same whichever comparer the caller
                                // supplies.
                                return string.CompareOrdinal(xext.item, xext2.item);
                            }
                            else
                            {
                                xTabble.Xfolder xfolder = (xTabble.Xfolder)this;
                                xTabble.Xfolder xfolder2 = (xTabble.Xfolder)xTabble;
                                return xfolder.item.CompareTo(xfolder2.item, comp);
                            }
                        }
                        else
                        {
                            xTabble.Xtag xtag = (xTabble.Xtag)this;
                            xTabble.Xtag xtag2 = (xTabble.Xtag)xTabble;
                            return xtag.item.CompareTo(xtag2.item, comp);
                        }
                    }
                    else
                    {
                        // Different cases rank by case number exactly as in the typed overload,
                        // without looking at the items.
                        return num - num2;
                    }
                }
                else
                {
                    return 1;
                }
            }
            else if ((xTabble)obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Mixes the case number into the item's hash as -1640531527 + itemHash + ((tag &lt;&lt; 6)
        /// + (tag &gt;&gt; 2)). Under C#'s default unchecked int arithmetic, a large item hash
        /// wraps around instead of throwing.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                int tag = this.Tag;
                if (tag != 0)
                {
                    if (tag != 1)
                    {
                        if (tag != 2)
                        {
                            // A case number outside 0 to 2 hashes to the number itself.
                            return this._tag;
                        }
                        xTabble.Xext xext = (xTabble.Xext)this;
                        num = 2;
                        // For Xext the shift term is (2 << 6) + (2 >> 2) = 128 + 0 = 128. A null
                        // string contributes 0, giving -1640531527 + 128 = -1640531399. Non-null
                        // strings use string.GetHashCode rather than comp.
                        num = -1640531527 + ((xext.item != null ? xext.item.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                        return num;
                    }
                    else
                    {
                        xTabble.Xfolder xfolder = (xTabble.Xfolder)this;
                        num = 1;
                        // For Xfolder the shift term is (1 << 6) + (1 >> 2) = 64 + 0 = 64, and the
                        // folder part comes from the folder's own comparer-aware GetHashCode.
                        num = -1640531527 + (xfolder.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;
                    }
                }
                else
                {
                    xTabble.Xtag xtag = (xTabble.Xtag)this;
                    num = 0;
                    // For Xtag the shift term is 0, so the result is just -1640531527 plus the
                    // tag's hash under comp.
                    num = -1640531527 + (xtag.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Hashes through F#'s generic equality comparer, the same entry point F# structural
        /// hashing uses. Values used as dictionary or set keys therefore get the case-mixed hash
        /// above.
        /// </summary>
        public sealed override int GetHashCode()
        {
            IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
            return this.GetHashCode(genericEqualityComparer);
        }

        /// <summary>
        /// Structural equality returns false for an argument that is not an xTabble or that has
        /// another case number. Otherwise it compares the items, passing comp to xTag and xFolder
        /// items and comparing Xext strings with string.Equals.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                // The as cast turns a value of another type into null, so the method returns false
                // instead of throwing.
                xTabble xTabble = obj as xTabble;
                if (xTabble != null)
                {
                    int num = this._tag;
                    int num2 = xTabble._tag;
                    if (num == num2)
                    {
                        int tag = this.Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    return true;
                                }
                                xTabble.Xext xext = (xTabble.Xext)this;
                                xTabble.Xext xext2 = (xTabble.Xext)xTabble;
                                // string.Equals is ordinal and case-sensitive, so "JPG" and "jpg"
                                // differ, while two null strings count as equal.
                                return string.Equals(xext.item, xext2.item);
                            }
                            else
                            {
                                xTabble.Xfolder xfolder = (xTabble.Xfolder)this;
                                xTabble.Xfolder xfolder2 = (xTabble.Xfolder)xTabble;
                                return xfolder.item.Equals(xfolder2.item, comp);
                            }
                        }
                        else
                        {
                            xTabble.Xtag xtag = (xTabble.Xtag)this;
                            xTabble.Xtag xtag2 = (xTabble.Xtag)xTabble;
                            return xtag.item.Equals(xtag2.item, comp);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Typed equality with the same case and item rules as the structural overload. The
        /// difference is that xTag and xFolder items use their own Equals without a comparer.
        /// </summary>
        public bool Equals(xTabble obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = this._tag;
                    int num2 = obj._tag;
                    if (num == num2)
                    {
                        int tag = this.Tag;
                        if (tag != 0)
                        {
                            if (tag != 1)
                            {
                                if (tag != 2)
                                {
                                    return true;
                                }
                                xTabble.Xext xext = (xTabble.Xext)this;
                                xTabble.Xext xext2 = (xTabble.Xext)obj;
                                return string.Equals(xext.item, xext2.item);
                            }
                            else
                            {
                                xTabble.Xfolder xfolder = (xTabble.Xfolder)this;
                                xTabble.Xfolder xfolder2 = (xTabble.Xfolder)obj;
                                // The result follows xFolder's own Equals, whatever comparer a
                                // structural caller would have supplied.
                                return xfolder.item.Equals(xfolder2.item);
                            }
                        }
                        else
                        {
                            xTabble.Xtag xtag = (xTabble.Xtag)this;
                            xTabble.Xtag xtag2 = (xTabble.Xtag)obj;
                            return xtag.item.Equals(xtag2.item);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Delegates to the typed Equals, so null or a value of another type gives false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            xTabble xTabble = obj as xTabble;
            if (xTabble != null)
            {
                return this.Equals(xTabble);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Case 0, whose number goes to the base constructor. It carries one xTag and shows in the
        /// debugger through TagItemView.
        /// </summary>
        [Serializable, SpecialName, DebuggerTypeProxy(typeof(TagItemView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Xtag : xTabble
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly xTag item;
            /// <summary>
            /// Internal, so only code inside the assembly can build this case. The item is stored
            /// as given and, being readonly, is not reassigned afterwards.
            /// </summary>
            [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(xTabble))]
            internal Xtag(xTag item) : base(0)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
            public xTag Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case 1 carries one xFolder and shows in the debugger through FolderItemView.
        /// </summary>
        [Serializable, SpecialName, DebuggerTypeProxy(typeof(FolderItemView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Xfolder : xTabble
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly xFolder item;
            [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(xTabble))]
            internal Xfolder(xFolder item) : base(1)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
            public xFolder Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case 2 carries one string, which the constructor does not check for null. Equality,
        /// ordering and hashing of this case each handle a null string without throwing.
        /// </summary>
        [Serializable, SpecialName, DebuggerTypeProxy(typeof(ExtItemView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Xext : xTabble
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;
            [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(xTabble))]
            internal Xext(string item) : base(2)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Debugger proxy for Xtag that exposes only the wrapped item, read from the case's
        /// internal field on each access.
        /// </summary>
        [SpecialName]
        internal class TagItemView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Xtag _obj;
            [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(xTabble))]
            public TagItemView(Xtag obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
            public xTag Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger proxy for Xfolder that exposes only the wrapped xFolder.
        /// </summary>
        [SpecialName]
        internal class FolderItemView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Xfolder _obj;
            [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(xTabble))]
            public FolderItemView(Xfolder obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
            public xFolder Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger proxy for Xext that exposes only the extension string, which may be null.
        /// </summary>
        [SpecialName]
        internal class ExtItemView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Xext _obj;
            [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(xTabble))]
            public ExtItemView(Xext obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
    }
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class ImportFlags : IEquatable<ImportFlags>, IStructuralEquatable, IComparable<ImportFlags>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields for the nine record fields. Each has a read-only property whose
        /// CompilationMapping index (0 to 8) matches the constructor's parameter order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal common_data CommonData;
        /// <summary>
        /// Children holds xTabble values, so comparing two records' Children applies the xTabble
        /// ordering element by element.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<xTabble> Children;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<string> Shared;
        /// <summary>
        /// Both timestamps are optional, and in comparisons F# ranks None below any Some.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> LastAddedToFile;
        /// <summary>
        /// LastUsedInCombo, Cts, Cat, ShortName and ConfidLevel are not examined directly by
        /// CompareTo here. They can affect its result only through compareImportFlagsRest, which
        /// receives both records.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> LastUsedInCombo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<ContentKind> Cts;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Cat;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> ShortName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> ConfidLevel;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public common_data adlCd
        {
            [DebuggerNonUserCode]
            get
            {
                return this.CommonData;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<xTabble> adlChildren
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Children;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<string> adlShared
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Shared;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<DateTime> adl_last_added_to_file
        {
            [DebuggerNonUserCode]
            get
            {
                return this.LastAddedToFile;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<DateTime> adl_last_used_in_combo
        {
            [DebuggerNonUserCode]
            get
            {
                return this.LastUsedInCombo;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpList<ContentKind> adl_cts
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Cts;
            }

        }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int adl_cat
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Cat;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<string> adl_short_name
        {
            [DebuggerNonUserCode]
            get
            {
                return this.ShortName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<int> adlConfidLevel
        {
            [DebuggerNonUserCode]
            get
            {
                return this.ConfidLevel;
            }
        }
        /// <summary>
        /// Stores each argument as given, with no null or range checks.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(ImportFlags))]
        public ImportFlags(common_data adlCd, FSharpList<xTabble> adlChildren, FSharpList<string> adlShared, FSharpOption<DateTime> adl_last_added_to_file, FSharpOption<DateTime> adl_last_used_in_combo, FSharpList<ContentKind> adl_cts, int adl_cat, FSharpOption<string> adl_short_name, FSharpOption<int> adlConfidLevel)
        {
            this.CommonData = adlCd;
            this.Children = adlChildren;
            this.Shared = adlShared;
            this.LastAddedToFile = adl_last_added_to_file;
            this.LastUsedInCombo = adl_last_used_in_combo;
            this.Cts = adl_cts;
            this.Cat = adl_cat;
            this.ShortName = adl_short_name;
            this.ConfidLevel = adlConfidLevel;
        }

        /// <summary>
        /// Formats the record with F#'s %+A structured printing, which prints its fields by name.
        /// </summary>
        public override string ToString()
        {
            PrintfFormat<FSharpFunc<ImportFlags, string>, Unit, string, string, ImportFlags> printfFormat = new PrintfFormat<FSharpFunc<ImportFlags, string>, Unit, string, string, ImportFlags>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ImportFlags, string>>(printfFormat).Invoke(this);
        }

        /// <summary>
        /// Lexicographic order: the fields are compared in turn and the first non-zero result is
        /// returned. A record with a smaller CommonData therefore ranks lower whatever its other
        /// fields hold. Null records follow the xTabble rule: null is below non-null, and two nulls
        /// are equal.
        /// </summary>
        public int CompareTo(ImportFlags obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    common_data common_data = this.CommonData;
                    common_data common_data2 = obj.CommonData;
                    // A generic comparer is fetched again before each field, and each fetch is
                    // F#'s generic comparer, so every field here is compared structurally.
                    int num = common_data.CompareTo(common_data2, genericComparer);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    FSharpList<xTabble> fsharpList = this.Children;
                    FSharpList<xTabble> fsharpList2 = obj.Children;
                    // F# lists compare element by element with the xTabble order. For example,
                    // [Xtag a] ranks below [Xext e] because case 0 precedes case 2.
                    num = fsharpList.CompareTo(fsharpList2, genericComparer);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    FSharpList<string> fsharpList3 = this.Shared;
                    FSharpList<string> fsharpList4 = obj.Shared;
                    // Shared strings are compared through the generic comparer, which orders
                    // strings ordinally.
                    num = fsharpList3.CompareTo(fsharpList4, genericComparer);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    // The optional timestamp is compared structurally: None ranks below Some, and
                    // two Some values compare their DateTime values.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, this.LastAddedToFile, obj.LastAddedToFile);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    // When CommonData, Children, Shared and LastAddedToFile all tie, the result comes from
                    // compareImportFlagsRest.
                    return dbImportExport.compareImportFlagsRest(this, obj, null);
                }
                else
                {
                    // A non-null record ranks above a null argument.
                    return 1;
                }
            }
            else if (obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Casts the argument, so a value that is not an ImportFlags throws InvalidCastException,
        /// and null ranks below this record.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ImportFlags)obj);
        }
    }
}
