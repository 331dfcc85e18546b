/*
 * Holds small immutable value classes and predicate objects. The value classes pair a tabble with
 * a user and a time, bundle suggestion results with ct data, or record a ct id with a pattern and
 * a pass flag. The predicates test tabbles and file entries. Each predicate derives from
 * FSharpFunc, so F# code can pass it where a function is expected. It keeps the values it tests
 * against in fields set by its constructor and reads them on every Invoke. The value classes
 * expose readonly fields through getter properties and implement field-by-field equality and
 * hashing, and most also implement ordering, so they work as dictionary keys, set members or sort
 * keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;

public static partial class sqlServerInterop
{
    public sealed partial class phTabbleAndWhoAssignedIt : IEquatable<phTabbleAndWhoAssignedIt>, IStructuralEquatable, IComparable<phTabbleAndWhoAssignedIt>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders by tabble, then AssignedUser, then taggedAt, all through comp. obj must be this type or
        /// null, or the cast throws InvalidCastException. A null obj sorts before this instance.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var tmp = (phTabbleAndWhoAssignedIt)obj;
            if (this != null)
            {
                if ((phTabbleAndWhoAssignedIt)obj != null)
                {
                    // Each key stops the comparison at its first nonzero result, so AssignedUser
                    // and taggedAt only matter when the tabbles compare equal. Results pass
                    // through unchanged, so callers should test the sign rather than expect
                    // exactly -1 or 1.
                    var num = tabble.CompareTo(tmp.tabble, comp);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = HashCompare.GenericComparisonWithComparerIntrinsic(comp, AssignedUser, tmp.AssignedUser);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    // Example: equal tabbles and equal users with an earlier taggedAt on this
                    // instance give a negative result here.
                    return HashCompare.GenericComparisonWithComparerIntrinsic(comp, taggedAt, tmp.taggedAt);
                }
                return 1;
            }
            if ((phTabbleAndWhoAssignedIt)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Folds taggedAt, then AssignedUser, then tabble, the reverse of the comparison order. It
        /// hashes the same three fields that Equals compares, so two instances equal under comp get
        /// the same hash as long as comp's hashing agrees with its equality.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            var num = 0;
            // With num at 0 the shift term is 0, so the first step is -1640531527 plus the taggedAt
            // hash. Later steps overflow and wrap, which needs unchecked arithmetic.
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, taggedAt) + ((num << 6) + (num >> 2)));
            // Each step mixes the running num by adding num shifted left by 6 and right by 2
            // before adding the next field hash, so the same field values in different positions
            // usually hash differently.
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, AssignedUser) + ((num << 6) + (num >> 2)));
            return -1640531527 + (tabble.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so this hash pairs with Equals(object) and with
        /// Equals(object, comp) given that comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Any obj that is null or of another type gives false. Fields are tested in comparison
        /// order, stopping at the first mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var phTabbleAndWhoAssignedIt = obj as phTabbleAndWhoAssignedIt;
                if (phTabbleAndWhoAssignedIt != null)
                {
                    if (tabble.Equals(phTabbleAndWhoAssignedIt.tabble, comp))
                    {
                        if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, AssignedUser, phTabbleAndWhoAssignedIt.AssignedUser))
                        {
                            return HashCompare.GenericEqualityWithComparerIntrinsic(comp, taggedAt, phTabbleAndWhoAssignedIt.taggedAt);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Typed overload reached from Equals(object). It uses F#'s ER equality for AssignedUser
        /// and taggedAt, under which a value always equals itself, even a floating NaN.
        /// </summary>
        public bool Equals(phTabbleAndWhoAssignedIt obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (tabble.Equals(obj.tabble))
                    {
                        if (HashCompare.GenericEqualityERIntrinsic(AssignedUser, obj.AssignedUser))
                        {
                            return HashCompare.GenericEqualityERIntrinsic(taggedAt, obj.taggedAt);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// A null or differently typed obj returns false without reaching the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var phTabbleAndWhoAssignedIt = obj as phTabbleAndWhoAssignedIt;
            if (phTabbleAndWhoAssignedIt != null)
            {
                return Equals(phTabbleAndWhoAssignedIt);
            }
            return false;
        }
    }

    /// <summary>
    /// Predicate that is true for the tabbles equal to the one stored at construction. The field is
    /// public and writable, so reassigning it changes what later calls match.
    /// </summary>
    [Serializable]
    internal sealed class TabbleEqualsFilter : FSharpFunc<Tabbles_decl.phTabble, bool>
    {
        public Tabbles_decl.phTabble Tabble;

        [DebuggerNonUserCode]
        internal TabbleEqualsFilter(Tabbles_decl.phTabble h)
        {
            this.Tabble = h;
        }

        public override bool Invoke(Tabbles_decl.phTabble vi)
        {
            // The candidate is the receiver of phTabble's comparer-taking Equals, given F#'s
            // generic equality comparer.
            return vi.Equals(Tabble, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    /// <summary>
    /// Predicate that is true when a tabble equals the workspace tabble of the stored userData.
    /// </summary>
    [Serializable]
    internal sealed class WorkspaceTabbleFilter : FSharpFunc<Tabbles_decl.phTabble, bool>
    {
        public Tabbles_decl.userData UserData;

        [DebuggerNonUserCode]
        internal WorkspaceTabbleFilter(Tabbles_decl.userData ud)
        {
            this.UserData = ud;
        }

        public override bool Invoke(Tabbles_decl.phTabble pa)
        {
            // The workspace tabble is read on each call rather than captured at construction, so
            // the result follows whatever the stored userData holds at that moment.
            var udWorkspaceTabble = UserData.udWorkspaceTabble;
            return pa.Equals(udWorkspaceTabble, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    /// <summary>
    /// Predicate over extension strings for one fixed file entry. It is true when the entry is not
    /// a directory and its path ends with the given string, ignoring case.
    /// </summary>
    [Serializable]
    internal sealed class FileExtensionFilter : FSharpFunc<string, bool>
    {
        public Tabbles_decl.fileInDbFormat FileEntry;

        [DebuggerNonUserCode]
        internal FileExtensionFilter(Tabbles_decl.fileInDbFormat fi)
        {
            this.FileEntry = fi;
        }

        public override bool Invoke(string ext)
        {
            // Directories never match, even when their path ends with the extension.
            if (FileEntry.fiIsDir)
            {
                return false;
            }
            // Both sides are lowered with the invariant culture, and no dot is added. Example:
            // path C:/Docs/Report.PDF with ".pdf" gives true, "pdf" alone would also match a path
            // ending "xpdf", and an empty ext matches every file.
            return FileEntry.fiPath.ToLowerInvariant().EndsWith(ext.ToLowerInvariant());
        }
    }
    /// <summary>
    /// Predicate over search patterns for one fixed file entry. It is true when the pattern occurs
    /// in the file's name, in its full path, or in its content as recorded in the dictionary.
    /// </summary>
    [Serializable]
    internal sealed class FilePatternMatcher : FSharpFunc<string, bool>
    {
        /// <summary>
        /// Maps a pattern to the set of lowercased full paths whose content matched it. Invoke
        /// looks up keys with the pattern exactly as passed and paths in lowercase, so entries must
        /// be stored that way to be found.
        /// </summary>
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;

        public Tabbles_decl.fileInDbFormat FileEntry;

        [DebuggerNonUserCode]
        internal FilePatternMatcher(Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, Tabbles_decl.fileInDbFormat fi)
        {
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.FileEntry = fi;
        }

        public override bool Invoke(string pat)
        {
            // The trimmed, lowered p serves the name and path checks. Example: pattern " Rep "
            // with path C:/Docs/Report.txt gives p "rep", which the name report.txt contains, so
            // the result is true whatever the config flags say.
            var p = pat.Trim().ToLowerInvariant();
            var lwl = FileEntry.fiPath.ToLowerInvariant();
            // Full-path matching is gated by configFile.gSearchInFilePaths, so with it off a
            // pattern found only in a folder name does not match.
            var search_in_file_path = configFile.gSearchInFilePaths && lwl.Contains(p);
            // The name check has no config gate, so it always applies.
            var search_in_file_name = System.IO.Path.GetFileName(FileEntry.fiPath).ToLowerInvariant().Contains(p);
            // ContainsKey runs first, so the indexer never throws KeyNotFoundException. The
            // gSearchInFileContent flag is read last, so with it off the lookups still run but
            // cannot make the result true.
            var search_in_file_content = dicFilesCheMatchanoIlPattern_lower.ContainsKey(pat) && dicFilesCheMatchanoIlPattern_lower[pat].Contains(lwl) && configFile.gSearchInFileContent;
            if (search_in_file_path || search_in_file_name || search_in_file_content)
                return true;
            else
                return false;
        }
    }
    /// <summary>
    /// Simpler pattern predicate that is true when the trimmed, lowered pattern occurs anywhere in
    /// the entry's lowercased full path. It has no config gates and no name or content checks, and
    /// directories are not excluded.
    /// </summary>
    [Serializable]
    internal sealed class FilePathContainsFilter : FSharpFunc<string, bool>
    {
        public Tabbles_decl.fileInDbFormat FileEntry;

        [DebuggerNonUserCode]
        internal FilePathContainsFilter(Tabbles_decl.fileInDbFormat fi)
        {
            this.FileEntry = fi;
        }

        public override bool Invoke(string pat)
        {
            // A pattern that is empty or only whitespace trims to an empty string, which every
            // path contains, so it matches every entry.
            string p = pat.Trim().ToLowerInvariant();
            return FileEntry.fiPath.ToLowerInvariant().Contains(p);

        }
    }

    /// <summary>
    /// Immutable triple of a suggestion calculation result, a map from ct entries to their info,
    /// and a set of ct entries, read through the stca1 properties. It has equality and hashing but
    /// no ordering.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class suggestedTabblesAndCts1 : IEquatable<suggestedTabblesAndCts1>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly suggestedTabblesCalculationOutputIntermediate SuggestedCalc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> TabblesOfCtLower;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly HashSet<Tabbles_decl.ctInDbFormat> AllCts;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public suggestedTabblesCalculationOutputIntermediate stca1Suggested
        {
            [DebuggerNonUserCode]
            get
            {
                return SuggestedCalc;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> stca1TabblesOfCtLower
        {
            [DebuggerNonUserCode]
            get
            {
                return TabblesOfCtLower;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public HashSet<Tabbles_decl.ctInDbFormat> stca1AllCts
        {
            [DebuggerNonUserCode]
            get
            {
                return AllCts;
            }
        }

        /// <summary>
        /// Stores the given references as they are. The dictionary and set are not copied, so
        /// changes other holders make through those references show up here.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(suggestedTabblesAndCts1))]
        public suggestedTabblesAndCts1(suggestedTabblesCalculationOutputIntermediate stca1Suggested, Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> stca1TabblesOfCtLower, HashSet<Tabbles_decl.ctInDbFormat> stca1AllCts)
        {
            SuggestedCalc = stca1Suggested;
            TabblesOfCtLower = stca1TabblesOfCtLower;
            AllCts = stca1AllCts;
        }

        public override string ToString()
        {
            // Formats through F#'s printf with the %+A specifier, which gives a structured text
            // view of the three fields.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<suggestedTabblesAndCts1, string>, Unit, string, string, suggestedTabblesAndCts1>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Combines AllCts, then TabblesOfCtLower, then SuggestedCalc, the reverse of the Equals
        /// order. The two collections hash through F#'s generic hashing with comp.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            var num = 0;
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, AllCts) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, TabblesOfCtLower) + ((num << 6) + (num >> 2)));
            return -1640531527 + (SuggestedCalc.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks SuggestedCalc through its own comparer-taking Equals first, then the dictionary
        /// and the set through F#'s generic equality with comp. Null or another type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var suggestedTabblesAndCts = obj as suggestedTabblesAndCts1;
                if (suggestedTabblesAndCts != null)
                {
                    if (SuggestedCalc.Equals(suggestedTabblesAndCts.SuggestedCalc, comp))
                    {
                        if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, TabblesOfCtLower, suggestedTabblesAndCts.TabblesOfCtLower))
                        {
                            return HashCompare.GenericEqualityWithComparerIntrinsic(comp, AllCts, suggestedTabblesAndCts.AllCts);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Typed overload, reached from Equals(object), that uses F#'s ER equality for the
        /// dictionary and the set.
        /// </summary>
        public bool Equals(suggestedTabblesAndCts1 obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (SuggestedCalc.Equals(obj.SuggestedCalc))
                    {
                        if (HashCompare.GenericEqualityERIntrinsic(TabblesOfCtLower, obj.TabblesOfCtLower))
                        {
                            return HashCompare.GenericEqualityERIntrinsic(AllCts, obj.AllCts);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var suggestedTabblesAndCts = obj as suggestedTabblesAndCts1;
            if (suggestedTabblesAndCts != null)
            {
                return Equals(suggestedTabblesAndCts);
            }
            return false;
        }
    }
    /// <summary>
    /// Immutable triple of a ct id, a pattern string and the cppPassesPatternServerSide flag, with
    /// equality, hashing and ordering over all three fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class ctPassesPatternServerSide : IEquatable<ctPassesPatternServerSide>, IStructuralEquatable, IComparable<ctPassesPatternServerSide>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int IdCtNum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string PatternText;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly bool PassesFlag;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int CtId
        {
            [DebuggerNonUserCode]
            get
            {
                return IdCtNum;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string cppPattern
        {
            [DebuggerNonUserCode]
            get
            {
                return PatternText;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool cppPassesPatternServerSide
        {
            [DebuggerNonUserCode]
            get
            {
                return PassesFlag;
            }
        }

        /// <summary>
        /// Takes its values in property order and keeps the pattern as given, null included.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ctPassesPatternServerSide))]
        public ctPassesPatternServerSide(int cppIdCt, string cppPattern, bool cppPassesPatternServerSide)
        {
            IdCtNum = cppIdCt;
            PatternText = cppPattern;
            PassesFlag = cppPassesPatternServerSide;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ctPassesPatternServerSide, string>, Unit, string, string, ctPassesPatternServerSide>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by CtId, then by ordinal character-code comparison of the pattern, then by flag
        /// with false before true.
        /// </summary>
        public int CompareTo(ctPassesPatternServerSide obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num2 = IdCtNum;
                    var num3 = obj.IdCtNum;
                    // Builds -1, 0 or 1 from two comparisons instead of subtracting, because
                    // subtraction could overflow. Example: int.MinValue against 1 gives -1 here,
                    // while int.MinValue - 1 would wrap to int.MaxValue, a positive result.
                    var num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    // CompareOrdinal may return any magnitude, not just -1 or 1. It puts a null
                    // pattern before any non-null one, and two nulls compare equal.
                    num2 = string.CompareOrdinal(PatternText, obj.PatternText);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    var value = PassesFlag;
                    var value2 = obj.PassesFlag;
                    // Example: equal ids and patterns with this flag true and the other false give
                    // 1 - 0 = 1.
                    return ((value ? 1 : 0) - (value2 ? 1 : 0));
                }
                // A null obj sorts before this instance.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A null obj casts to null and gives 1, while an object of any other type throws
        /// InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ctPassesPatternServerSide)obj);
        }

        /// <summary>
        /// Produces the same order as the typed CompareTo, with the same results for null and for
        /// foreign types.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var tmp = (ctPassesPatternServerSide)obj;
            if (this != null)
            {
                if ((ctPassesPatternServerSide)obj != null)
                {
                    var num = IdCtNum;
                    var num2 = tmp.IdCtNum;
                    var num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    num = string.CompareOrdinal(PatternText, tmp.PatternText);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    var value = PassesFlag;
                    var value2 = tmp.PassesFlag;
                    return ((value ? 1 : 0) - (value2 ? 1 : 0));
                }
                return 1;
            }
            if ((ctPassesPatternServerSide)obj != null)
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
            var num = 0;
            // Folds PassesFlag as 0 or 1, then the pattern's string hash, or 0 for null, then
            // IdCtNum itself. Each step mixes the previous num the same way as the other classes.
            num = -1640531527 + ((PassesFlag ? 1 : 0) + ((num << 6) + (num >> 2)));
            var key = -1640531527;
            string obj = PatternText;
            int num2;
            if (obj == null)
            {
                num2 = 0;
            }
            else
            {
                // String hash codes are randomized per process on .NET, so this hash differs
                // between runs and is only meaningful in memory.
                num2 = ((object)obj).GetHashCode();
            }
            num = key + (num2 + ((num << 6) + (num >> 2)));
            return -1640531527 + (IdCtNum + ((num << 6) + (num >> 2)));
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the int directly, the string ordinally and the bool directly, matching the
        /// ordinal ordering, so equal instances also compare as 0.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var ctPassesPatternServerSide = obj as ctPassesPatternServerSide;
                if (ctPassesPatternServerSide != null)
                {
                    if (IdCtNum == ctPassesPatternServerSide.IdCtNum)
                    {
                        if (string.Equals(PatternText, ctPassesPatternServerSide.PatternText))
                        {
                            return PassesFlag == ctPassesPatternServerSide.PassesFlag;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(ctPassesPatternServerSide obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (IdCtNum == obj.IdCtNum)
                    {
                        if (string.Equals(PatternText, obj.PatternText))
                        {
                            return PassesFlag == obj.PassesFlag;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// A null or differently typed obj returns false without reaching the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var ctPassesPatternServerSide = obj as ctPassesPatternServerSide;
            if (ctPassesPatternServerSide != null)
            {
                return Equals(ctPassesPatternServerSide);
            }
            return false;
        }
    }
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class ctPassesPatternServerSideNeg : IEquatable<ctPassesPatternServerSideNeg>, IStructuralEquatable, IComparable<ctPassesPatternServerSideNeg>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Holds the same kinds of values as ctPassesPatternServerSide, an id, a pattern text and a
        /// flag, and orders them the same way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int NegCtIdNum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string NegPatternText;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly bool NegPassesFlag;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int CtId
        {
            [DebuggerNonUserCode]
            get
            {
                return NegCtIdNum;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string cppnPatternNeg
        {
            [DebuggerNonUserCode]
            get
            {
                return NegPatternText;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool cppnPassesPatternNegServerSide
        {
            [DebuggerNonUserCode]
            get
            {
                return NegPassesFlag;
            }
        }

        /// <summary>
        /// Stores its three arguments unchanged, in property order.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ctPassesPatternServerSideNeg))]
        public ctPassesPatternServerSideNeg(int cppnIdCt, string cppnPatternNeg, bool cppnPassesPatternNegServerSide)
        {
            NegCtIdNum = cppnIdCt;
            NegPatternText = cppnPatternNeg;
            NegPassesFlag = cppnPassesPatternNegServerSide;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ctPassesPatternServerSideNeg, string>, Unit, string, string, ctPassesPatternServerSideNeg>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares the id by sign, then the pattern text ordinally, then the flag with false
        /// first, and a null obj sorts before this instance. Example: ids 3 and 7 give -1 without
        /// looking at the other fields.
        /// </summary>
        public int CompareTo(ctPassesPatternServerSideNeg obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num2 = NegCtIdNum;
                    var num3 = obj.NegCtIdNum;
                    var num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    num2 = string.CompareOrdinal(NegPatternText, obj.NegPatternText);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    var value = NegPassesFlag;
                    var value2 = obj.NegPassesFlag;
                    return ((value ? 1 : 0) - (value2 ? 1 : 0));
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A null obj casts through and gives 1. Any other type throws InvalidCastException, even a
        /// ctPassesPatternServerSide holding identical values.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ctPassesPatternServerSideNeg)obj);
        }
    }
}
