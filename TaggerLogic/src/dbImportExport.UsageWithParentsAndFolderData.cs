/*
 * Defines three immutable F# record types, with the structural equality, ordering and hashing they
 * need to sit in sorted or hashed collections: a usage record with parents, workspace flag, usage
 * times, count and category, a second usage-with-parents record holding the same kinds of data in
 * a different field order, and a folder record with a combo time, shared common data, a readable
 * name and a category. Each type follows the same pattern: a constructor stores the fields,
 * read-only properties expose them, and ToString prints the whole record. Each type's CompareTo
 * overloads compare fields one at a time and stop at the first difference; the two usage records
 * compare their parents in place and hand the remaining fields to helpers in the enclosing class.
 * Equals tests fields in the same order, and GetHashCode folds them in reverse order through one
 * shift-and-add step.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
    public sealed partial class UsageRecord
        : IEquatable<UsageRecord>, IStructuralEquatable, IComparable<UsageRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The index in CompilationMapping is the field's position in the F# record, and F#
        /// reflection and %A printing list the fields in that order; properties here only read the
        /// stored value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool aduInWorkspace
        {
            [DebuggerNonUserCode]
            get { return InWorkspace; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<DateTime> adu_last_usage_time
        {
            [DebuggerNonUserCode]
            get { return LastUsageTime; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int adu_usage_count
        {
            [DebuggerNonUserCode]
            get { return UsageCount; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int Category
        {
            [DebuggerNonUserCode]
            get { return Cat; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<DateTime> adu_last_used_in_combo
        {
            [DebuggerNonUserCode]
            get { return LastUsedInCombo; }
        }

        /// <summary>
        /// DynamicDependency keeps the type's public and non-public fields and properties when
        /// trimming, so the reflection-based %+A formatting in ToString can still find them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                           DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(UsageRecord))]
        public UsageRecord(FSharpList<string> aduParents, bool aduInWorkspace, FSharpOption<DateTime> adu_last_usage_time,
            int adu_usage_count, int adu_cat, FSharpOption<DateTime> adu_last_used_in_combo)
        {
            // No argument is checked or copied; the list and option references are stored as
            // given, which is sound because F# lists and options are immutable.
            this.Parents = aduParents;
            this.InWorkspace = aduInWorkspace;
            this.LastUsageTime = adu_last_usage_time;
            this.UsageCount = adu_usage_count;
            this.Cat = adu_cat;
            this.LastUsedInCombo = adu_last_used_in_combo;
        }

        public override string ToString()
        {
            // The %+A format walks the record's fields by reflection, so output follows the
            // CompilationMapping field order and nested lists and options print structurally.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<UsageRecord, string>, Unit, string, string, UsageRecord>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering compares Parents first and returns at the first non-zero result; only equal
        /// parents lead to the workspace flag and then to the shared helper.
        /// </summary>
        public int CompareTo(UsageRecord obj)
        {
            if (this == null)
            {
                return (obj == null) ? 0 : -1;
            }

            if (obj == null)
            {
                return 1;
            }

            int num = -1;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            FSharpList<string> obj2 = this.Parents;
            FSharpList<string> other = obj.Parents;
            // F# lists compare lexicographically, element by element, with a list that is a prefix
            // of the other sorting first: ["a"] against ["a"; "b"] gives a negative result, and
            // ["b"] against ["a"; "z"] gives a positive one.
            num = obj2.CompareTo(other, genericComparer);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            genericComparer = LanguagePrimitives.GenericComparer;
            bool num2 = this.InWorkspace;
            bool flag = obj.InWorkspace;
            // The flag is turned into 0 or 1 before comparing, so false sorts before true: this
            // false and other true gives -1 and returns, while this true and other false gives 1.
            num = (num2 ? 1 : 0).CompareTo(flag ? 1 : 0);
            if (num < 0)
            {
                return num;
            }

            // Only a negative flag comparison returns here. Zero and positive results are both
            // passed to compareUsageRecordRest along with the two records, and whatever compareUsageRecordRest returns is the result.
            return dbImportExport.compareUsageRecordRest(this, obj, num, null);
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object of another type, while null casts
        /// fine and then compares as smaller than this record, giving 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((UsageRecord)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The cast runs before any null check, so a wrong-typed argument throws here rather
            // than returning an ordering.
            UsageRecord other = (UsageRecord)obj;
            if (this == null)
            {
                return (obj == null) ? 0 : -1;
            }

            if ((object)obj == null)
            {
                return 1;
            }

            int num = -1;
            FSharpList<string> obj2 = this.Parents;
            FSharpList<string> otherParents = other.Parents;
            // The caller's comparer is used for the list elements, so a custom IComparer can
            // change how parent strings order, unlike the one-argument overload, which always uses
            // the generic comparer.
            num = obj2.CompareTo(otherParents, comp);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            // Unlike the one-argument overload, the workspace flag is not compared in this method.
            // Everything after the parents goes to compareUsageRecordRestWith along with comp.
            return dbImportExport.compareUsageRecordRestWith(comp, this, other, null);
        }

        /// <summary>
        /// Hashing uses the comparer passed in for the option and list fields, matching the
        /// comparer-taking Equals overload below.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }

            int num = 0;
            // Fields are mixed in reverse of field order, from LastUsedInCombo back to Parents. Each step
            // adds a constant, the field hash and the shifted previous value. Starting from 0, a
            // record whose LastUsedInCombo is None (hash 0) gives -1640531527 after this step. Sums wrap on
            // overflow, which relies on unchecked arithmetic; a checked build would throw here.
            // Every field that Equals compares is hashed, so equal records hash alike. A new field
            // must join both.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.LastUsedInCombo) + ((num << 6) + (num >> 2));
            num = -1640531527 + this.Cat + ((num << 6) + (num >> 2));
            num = -1640531527 + this.UsageCount + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.LastUsageTime) + ((num << 6) + (num >> 2));
            num = -1640531527 + (this.InWorkspace ? 1 : 0) + ((num << 6) + (num >> 2));
            num = -1640531527 + this.Parents.GetHashCode(comp) + ((num << 6) + (num >> 2));
            return num;
        }

        public sealed override int GetHashCode()
        {
            // Routing through GenericEqualityComparer makes the plain hash agree with
            // Equals(object), which also falls back to generic equality.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null).Equals(true);
            }

            // Any object that is not a UsageRecord, null included, gives false, and the && chain
            // stops at the first field that differs, in field order.
            return obj is UsageRecord other && this.Parents.Equals(other.Parents, comp) && this.InWorkspace == other.InWorkspace &&
                   LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.LastUsageTime, other.LastUsageTime) &&
                   this.UsageCount == other.UsageCount && this.Cat == other.Cat &&
                   LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.LastUsedInCombo, other.LastUsedInCombo);
        }

        /// <summary>
        /// The typed overload uses the generic equivalence-relation helpers rather than a caller's
        /// comparer, so its result never depends on an outside IEqualityComparer.
        /// </summary>
        public bool Equals(UsageRecord obj)
        {
            if (this == null)
            {
                return (obj == null).Equals(true);
            }

            if (obj == null)
            {
                return false;
            }

            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.Parents, obj.Parents) && this.InWorkspace == obj.InWorkspace &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.LastUsageTime, obj.LastUsageTime) &&
                this.UsageCount == obj.UsageCount && this.Cat == obj.Cat)
            {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.LastUsedInCombo, obj.LastUsedInCombo);
            }

            return false;
        }

        public sealed override bool Equals(object obj)
        {
            // The as cast yields null for other types, which the typed Equals turns into false.
            return this.Equals(obj as UsageRecord);
        }
    }

    /// <summary>
    /// Holds the same six kinds of data as UsageRecord, but stores the two optional times in the
    /// opposite order, combo time before last usage time; field order drives the constructor,
    /// comparison and Equals.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UsageRecordWithParents : IEquatable<UsageRecordWithParents>, IStructuralEquatable, IComparable<UsageRecordWithParents>, IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Fields are internal and hidden from the debugger view; the properties below are the
        /// public read path, and nothing in the type writes a field after construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpList<string> parents;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool inWorkspace;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<DateTime> lastUsedInCombo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<DateTime> lastUsageTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int usageCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int category;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<string> adurParents
        {
            [DebuggerNonUserCode]
            get { return parents; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool adurInWorkspace
        {
            [DebuggerNonUserCode]
            get { return inWorkspace; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<DateTime> adur_last_used_in_combo
        {
            [DebuggerNonUserCode]
            get { return lastUsedInCombo; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<DateTime> adur_last_usage_time
        {
            [DebuggerNonUserCode]
            get { return lastUsageTime; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int adur_usage_count
        {
            [DebuggerNonUserCode]
            get { return usageCount; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int adur_cat
        {
            [DebuggerNonUserCode]
            get { return category; }
        }

        /// <summary>
        /// The two FSharpOption&lt;DateTime&gt; parameters come in the opposite order from
        /// UsageRecord's constructor, and because they share a type, swapping them at a call site
        /// still compiles and silently mixes up the two times.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                           DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(UsageRecordWithParents))]
        public UsageRecordWithParents(FSharpList<string> adurParents, bool adurInWorkspace, FSharpOption<DateTime> adur_last_used_in_combo,
            FSharpOption<DateTime> adur_last_usage_time, int adur_usage_count, int adur_cat)
        {
            this.parents = adurParents;
            this.inWorkspace = adurInWorkspace;
            this.lastUsedInCombo = adur_last_used_in_combo;
            this.lastUsageTime = adur_last_usage_time;
            this.usageCount = adur_usage_count;
            this.category = adur_cat;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<UsageRecordWithParents, string>, Unit, string, string, UsageRecordWithParents>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Same ordering scheme as UsageRecord: parents first, then the workspace flag, then the
        /// helper for the remaining fields.
        /// </summary>
        public int CompareTo(UsageRecordWithParents obj)
        {
            if (this == null)
            {
                return (obj == null) ? 0 : -1;
            }

            if (obj == null)
            {
                return 1;
            }

            int num = -1;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            FSharpList<string> obj2 = this.parents;
            FSharpList<string> other = obj.parents;
            num = obj2.CompareTo(other, genericComparer);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            genericComparer = LanguagePrimitives.GenericComparer;
            bool num2 = this.inWorkspace;
            bool flag = obj.inWorkspace;
            // false sorts before true. Only a negative result returns here; zero and positive
            // results go on to compareUsageRecordWithParentsRest.
            num = (num2 ? 1 : 0).CompareTo(flag ? 1 : 0);
            if (num < 0)
            {
                return num;
            }

            return dbImportExport.compareUsageRecordWithParentsRest(this, obj, num, null);
        }

        public int CompareTo(object obj)
        {
            return this.CompareTo((UsageRecordWithParents)obj);
        }

        /// <summary>
        /// As in UsageRecord's comparer overload, the comparer is used for the parents list and
        /// equal parents go straight to the helper without comparing the workspace flag here.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            UsageRecordWithParents other = (UsageRecordWithParents)obj;
            if (this == null)
            {
                return (obj == null) ? 0 : -1;
            }

            if ((object)obj == null)
            {
                return 1;
            }

            int num = -1;
            FSharpList<string> obj2 = this.parents;
            FSharpList<string> otherParents = other.parents;
            num = obj2.CompareTo(otherParents, comp);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            return dbImportExport.compareUsageRecordWithParentsRestWith(comp, this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }

            int num = 0;
            // Fields are folded in reverse field order starting from category: with category 5 the
            // first step gives -1640531527 + 5 + 0 = -1640531522, and later steps wrap on
            // overflow.
            num = -1640531527 + this.category + ((num << 6) + (num >> 2));
            num = -1640531527 + this.usageCount + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.lastUsageTime) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.lastUsedInCombo) + ((num << 6) + (num >> 2));
            num = -1640531527 + (this.inWorkspace ? 1 : 0) + ((num << 6) + (num >> 2));
            num = -1640531527 + this.parents.GetHashCode(comp) + ((num << 6) + (num >> 2));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null).Equals(true);
            }

            // Fields are tested in declaration order, combo time before last usage time, and any
            // non-record argument, null included, gives false.
            return obj is UsageRecordWithParents other && this.parents.Equals(other.parents, comp) && this.inWorkspace == other.inWorkspace &&
                   LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.lastUsedInCombo, other.lastUsedInCombo) &&
                   LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.lastUsageTime, other.lastUsageTime) &&
                   this.usageCount == other.usageCount && this.category == other.category;
        }

        public bool Equals(UsageRecordWithParents obj)
        {
            if (this == null)
            {
                return (obj == null).Equals(true);
            }

            if (obj == null)
            {
                return false;
            }

            // The last field, category, is tested on its own only after every other field has
            // matched; the result is the same as one long && chain.
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.parents, obj.parents) && this.inWorkspace == obj.inWorkspace &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.lastUsedInCombo, obj.lastUsedInCombo) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.lastUsageTime, obj.lastUsageTime) &&
                this.usageCount == obj.usageCount)
            {
                return this.category == obj.category;
            }

            return false;
        }

        public sealed override bool Equals(object obj)
        {
            // Other types become null through the as cast and compare unequal.
            return this.Equals(obj as UsageRecordWithParents);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class FolderData : IEquatable<FolderData>, IStructuralEquatable, IComparable<FolderData>, IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// The combo time is field 0, so it is the primary key when folders are sorted.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<DateTime> lastUsedInCombo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal common_data Common;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string readableName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int category;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<DateTime> adf_last_used_in_combo
        {
            [DebuggerNonUserCode]
            get { return lastUsedInCombo; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public common_data CommonData
        {
            [DebuggerNonUserCode]
            get { return Common; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string adfReadableName
        {
            [DebuggerNonUserCode]
            get { return readableName; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Category
        {
            [DebuggerNonUserCode]
            get { return category; }
        }

        /// <summary>
        /// Values are stored as passed; the readable name may be null, which the comparison, hash
        /// and equality code all accept.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                           DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(FolderData))]
        public FolderData(FSharpOption<DateTime> adf_last_used_in_combo, common_data adfCd, string adfReadableName,
            int adf_cat)
        {
            this.lastUsedInCombo = adf_last_used_in_combo;
            this.Common = adfCd;
            this.readableName = adfReadableName;
            this.category = adf_cat;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<FolderData, string>, Unit, string, string, FolderData>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folders sort by combo time first, and for F# options None sorts before Some, so folders
        /// never used in a combo come first; ties fall through to the common data, then the name,
        /// then the category.
        /// </summary>
        public int CompareTo(FolderData obj)
        {
            if (this == null)
            {
                return (obj == null) ? 0 : -1;
            }

            if (obj == null)
            {
                return 1;
            }

            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.lastUsedInCombo, obj.lastUsedInCombo);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            common_data obj2 = this.Common;
            common_data other = obj.Common;
            num = obj2.CompareTo(other, genericComparer);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            genericComparer = LanguagePrimitives.GenericComparer;
            string text = this.readableName;
            string text2 = obj.readableName;
            // CompareOrdinal compares UTF-16 code units, so case matters and no culture rules
            // apply: "Docs" sorts before "docs" because 'D' is 68 and 'd' is 100, and a null name
            // sorts before any non-null name.
            num = string.CompareOrdinal(text, text2);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            genericComparer = LanguagePrimitives.GenericComparer;
            int num2 = this.category;
            int num3 = obj.category;
            // Category is compared with explicit branches rather than subtraction, so extreme
            // values such as int.MinValue against 1 cannot overflow into a wrong sign.
            if (num2 > num3)
            {
                return 1;
            }

            if (num2 < num3)
            {
                return -1;
            }

            return 0;
        }

        public int CompareTo(object obj)
        {
            return this.CompareTo((FolderData)obj);
        }

        /// <summary>
        /// The caller's comparer applies to the combo time and the common data, but the name is
        /// always compared ordinally and the category numerically, whatever comparer is passed.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            FolderData other = (FolderData)obj;
            if (this == null)
            {
                return (obj == null) ? 0 : -1;
            }

            if ((object)obj == null)
            {
                return 1;
            }

            // After the cast, a null obj has already returned 1, so other is non-null from here
            // on.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.lastUsedInCombo, other.lastUsedInCombo);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            common_data obj2 = this.Common;
            common_data otherCommon = other.Common;
            num = obj2.CompareTo(otherCommon, comp);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            string text = this.readableName;
            string text2 = other.readableName;
            num = string.CompareOrdinal(text, text2);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            int num2 = this.category;
            int num3 = other.category;
            if (num2 > num3)
            {
                return 1;
            }

            if (num2 < num3)
            {
                return -1;
            }

            return 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }

            int num = 0;
            num = -1640531527 + this.category + ((num << 6) + (num >> 2));
            string text = this.readableName;
            // The name's hash comes from string.GetHashCode and ignores comp, with null
            // contributing 0; with category 3 the first step gives -1640531524 before the name is
            // folded in.
            num = -1640531527 + (((text != null) ? ((object)text).GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            // The common data is hashed with the caller's comparer, so its hash follows the same
            // comparer as the Equals check on it.
            num = -1640531527 + this.Common.GetHashCode(comp) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.lastUsedInCombo) + ((num << 6) + (num >> 2));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return (obj == null).Equals(true);
            }

            // A null or wrong-typed argument returns false before any field is read.
            if (!(obj is FolderData other))
            {
                return false;
            }

            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.lastUsedInCombo, other.lastUsedInCombo))
            {
                return false;
            }

            if (!this.Common.Equals(other.Common, comp))
            {
                return false;
            }

            // string.Equals here is ordinal and null-safe: two null names count as equal, and
            // "Docs" differs from "docs", consistent with the ordinal sort above.
            if (!string.Equals(this.readableName, other.readableName))
            {
                return false;
            }

            return this.category == other.category;
        }
    }
}
