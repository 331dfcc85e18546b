/*
 * Gives import records structural equality, ordering and hashing. The records are ImportFlags,
 * AddEntry and ComboUsageRecord, plus the fields of UsageRecord. Each CompareTo walks the fields
 * in a fixed order and returns the first non-zero result, so earlier fields dominate the sort.
 * Each hash folds the same fields in the reverse order through one shared mixing formula. Typed
 * Equals uses F# ER equality, while the overloads that take a comparer pass that comparer down to
 * the fields.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
    public sealed partial class ImportFlags : IEquatable<ImportFlags>, IStructuralEquatable, IComparable<ImportFlags>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders lexicographically by CommonData, Children, Shared and LastAddedToFile, then
        /// leaves ties to compareImportFlagsRestWith.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast throws InvalidCastException for a non-ImportFlags argument, but a null
            // argument casts fine and is caught by the next check, so any instance sorts after
            // null.
            ImportFlags other = (ImportFlags)obj;
            if (other == null)
                return 1;
            int result = CommonData.CompareTo(other.CommonData, comp);
            if (result != 0)
                return result;
            result = Children.CompareTo(other.Children, comp);
            if (result != 0)
                return result;
            result = Shared.CompareTo(other.Shared, comp);
            if (result != 0)
                return result;
            // LastAddedToFile goes through F# generic comparison because it is not a plain int,
            // which lets the given comparer decide the order.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, LastAddedToFile, other.LastAddedToFile);
            if (result != 0)
                return result;
            // Ties on the four fields above are settled by this helper, which receives the same
            // comparer and both instances.
            return compareImportFlagsRestWith(comp, this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Mix adds the constant, the value and the running hash shifted left by 6 and right by
            // 2, and overflow wraps. For example, hash 0 with value 5 gives -1640531522. Fields go
            // in from ConfidLevel to CommonData, so reordering these lines changes every hash.
            static int Mix(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

            int hash = 0;
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ConfidLevel));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ShortName));
            // Cat is an int, so it is mixed in as its own value with no comparer call.
            hash = Mix(hash, Cat);
            hash = Mix(hash, Cts.GetHashCode(comp));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LastUsedInCombo));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LastAddedToFile));
            hash = Mix(hash, Shared.GetHashCode(comp));
            hash = Mix(hash, Children.GetHashCode(comp));
            hash = Mix(hash, CommonData.GetHashCode(comp));
            return hash;
        }

        /// <summary>
        /// Uses GenericEqualityComparer so that the default hash agrees with the comparer-taking
        /// overload when both get the same comparer.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Returns false for null or any other type, and checks CommonData with the given comparer
        /// before handing the remaining fields to importFlagsRestEqual.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is ImportFlags other)
                return CommonData.Equals(other.CommonData, comp) && importFlagsRestEqual(this, other, comp, null);
            return false;
        }

        /// <summary>
        /// Uses ER equality for every field but CommonData and Cat, stopping at the first mismatch,
        /// so CommonData is always checked first and ConfidLevel last.
        /// </summary>
        public bool Equals(ImportFlags obj)
        {
            if (obj == null)
                return false;
            return CommonData.Equals(obj.CommonData)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Children, obj.Children)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Shared, obj.Shared)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LastAddedToFile, obj.LastAddedToFile)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LastUsedInCombo, obj.LastUsedInCombo)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Cts, obj.Cts)
                && Cat == obj.Cat
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ShortName, obj.ShortName)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ConfidLevel, obj.ConfidLevel);
        }

        /// <summary>
        /// Routes to the typed Equals, so hash-based collections that call this override get ER
        /// semantics.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is ImportFlags other)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Holds an immutable record of common data, two optional timestamps, a list of ContentKind
    /// values and an int category. The fields are only assigned in the constructor, and the
    /// add_-named properties expose them read-only.
    /// </summary>
    [Serializable]
    public sealed class AddEntry : IEquatable<AddEntry>, IStructuralEquatable, IComparable<AddEntry>, IComparable, IStructuralComparable
    {
        internal common_data Common;
        internal FSharpOption<DateTime> LastAddedToFile;
        internal FSharpOption<DateTime> LastUsedInCombo;
        internal FSharpList<ContentKind> Tags;
        internal int Category;

        public common_data addCd => Common;
        public FSharpOption<DateTime> add_last_added_to_file => LastAddedToFile;
        public FSharpOption<DateTime> add_last_used_in_combo => LastUsedInCombo;
        public FSharpList<ContentKind> add_cts => Tags;
        public int add_cat => Category;

        public AddEntry(common_data addCd, FSharpOption<DateTime> add_last_added_to_file,
            FSharpOption<DateTime> add_last_used_in_combo, FSharpList<ContentKind> add_cts, int add_cat)
        {
            Common = addCd;
            LastAddedToFile = add_last_added_to_file;
            LastUsedInCombo = add_last_used_in_combo;
            Tags = add_cts;
            Category = add_cat;
        }

        /// <summary>
        /// Renders the record with F# "%+A" structured formatting, showing each field by name.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AddEntry, string>>(
                new PrintfFormat<FSharpFunc<AddEntry, string>, Unit, string, string, AddEntry>("%+A")).Invoke(this);

        /// <summary>
        /// Sorts with LanguagePrimitives.GenericComparer, and a null argument yields 1.
        /// </summary>
        public int CompareTo(AddEntry obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);

        /// <summary>
        /// Throws InvalidCastException when obj is not an AddEntry.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((AddEntry)obj);

        /// <summary>
        /// Orders by Common, LastAddedToFile, LastUsedInCombo, Tags, then Category. For example,
        /// two entries with equal Common where one has None and the other Some for LastAddedToFile
        /// are decided there, with None first under F# generic comparison.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            AddEntry other = (AddEntry)obj;
            if (other == null)
                return 1;
            int result = Common.CompareTo(other.Common, comp);
            if (result != 0)
                return result;
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, LastAddedToFile, other.LastAddedToFile);
            if (result != 0)
                return result;
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, LastUsedInCombo, other.LastUsedInCombo);
            if (result != 0)
                return result;
            // The F# list comparison goes element by element, and when one list is a prefix of the
            // other, the shorter list sorts first.
            result = Tags.CompareTo(other.Tags, comp);
            if (result != 0)
                return result;
            // Category uses int.CompareTo directly, so the comparer argument does not affect this
            // last step.
            return Category.CompareTo(other.Category);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Applies the same mix as ImportFlags. With Category 3 as the first value, hash 0
            // becomes -1640531527 + 3 = -1640531524.
            static int Mix(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

            // Folds Category first and Common last, the reverse of the comparison order, so
            // reordering these lines changes every hash.
            int hash = 0;
            hash = Mix(hash, Category);
            hash = Mix(hash, Tags.GetHashCode(comp));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LastUsedInCombo));
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LastAddedToFile));
            hash = Mix(hash, Common.GetHashCode(comp));
            return hash;
        }

        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Passes the given comparer to each field check and stops at the first mismatch. Returns
        /// false for null or another type.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is AddEntry other)
                return Common.Equals(other.Common, comp)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, LastAddedToFile, other.LastAddedToFile)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, LastUsedInCombo, other.LastUsedInCombo)
                    && Tags.Equals(other.Tags, comp)
                    && Category == other.Category;
            return false;
        }

        /// <summary>
        /// The typed path uses ER equality in the same field order as the comparer-taking Equals
        /// above.
        /// </summary>
        public bool Equals(AddEntry obj)
        {
            if (obj == null)
                return false;
            return Common.Equals(obj.Common)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LastAddedToFile, obj.LastAddedToFile)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LastUsedInCombo, obj.LastUsedInCombo)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Tags, obj.Tags)
                && Category == obj.Category;
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is AddEntry other)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Holds an immutable record of common data, an int category and an optional last-use-in-combo
    /// time, exposed through ade_-named properties.
    /// </summary>
    [Serializable]
    public sealed class ComboUsageRecord : IEquatable<ComboUsageRecord>, IStructuralEquatable, IComparable<ComboUsageRecord>, IComparable, IStructuralComparable
    {
        internal common_data Common;
        internal int Category;
        internal FSharpOption<DateTime> LastUsedInCombo;

        public common_data adeCd => Common;
        public int ade_cat => Category;
        public FSharpOption<DateTime> ade_last_used_in_combo => LastUsedInCombo;

        public ComboUsageRecord(common_data adeCd, int ade_cat, FSharpOption<DateTime> ade_last_used_in_combo)
        {
            Common = adeCd;
            Category = ade_cat;
            LastUsedInCombo = ade_last_used_in_combo;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ComboUsageRecord, string>>(
                new PrintfFormat<FSharpFunc<ComboUsageRecord, string>, Unit, string, string, ComboUsageRecord>("%+A")).Invoke(this);

        public int CompareTo(ComboUsageRecord obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object obj) => CompareTo((ComboUsageRecord)obj);

        /// <summary>
        /// Orders by Common, then Category, then LastUsedInCombo. Category ignores the comparer,
        /// while LastUsedInCombo goes through it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ComboUsageRecord other = (ComboUsageRecord)obj;
            if (other == null)
                return 1;
            int result = Common.CompareTo(other.Common, comp);
            if (result != 0)
                return result;
            result = Category.CompareTo(other.Category);
            if (result != 0)
                return result;
            // The last field's result is returned directly, so zero here means every field is
            // equal.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, LastUsedInCombo, other.LastUsedInCombo);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Uses the same mixing formula as the other records, so fields with equal values feed
            // their hashes in the same way.
            static int Mix(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

            int hash = 0;
            // Mixes LastUsedInCombo, then Category, then Common, the reverse of the comparison
            // order.
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LastUsedInCombo));
            hash = Mix(hash, Category);
            hash = Mix(hash, Common.GetHashCode(comp));
            return hash;
        }

        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Returns false for null or a different type. Otherwise Common, Category and
            // LastUsedInCombo must all match under the given comparer.
            if (obj is ComboUsageRecord other)
                return Common.Equals(other.Common, comp)
                    && Category == other.Category
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, LastUsedInCombo, other.LastUsedInCombo);
            return false;
        }

        public bool Equals(ComboUsageRecord obj)
        {
            if (obj == null)
                return false;
            // Calls Common.Equals without a comparer and uses ER equality for the option field.
            return Common.Equals(obj.Common)
                && Category == obj.Category
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LastUsedInCombo, obj.LastUsedInCombo);
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is ComboUsageRecord other)
                return Equals(other);
            return false;
        }
    }

    [Serializable]
    public sealed partial class UsageRecord : IEquatable<UsageRecord>, IStructuralEquatable, IComparable<UsageRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These internal fields back UsageRecord, and only Parents has an accessor here, through
        /// aduParents.
        /// </summary>
        internal FSharpList<string> Parents;
        internal bool InWorkspace;
        internal FSharpOption<DateTime> LastUsageTime;
        internal int UsageCount;
        internal int Cat;
        internal FSharpOption<DateTime> LastUsedInCombo;

        /// <summary>
        /// Returns the list reference stored in Parents.
        /// </summary>
        public FSharpList<string> aduParents => Parents;
    }
}
