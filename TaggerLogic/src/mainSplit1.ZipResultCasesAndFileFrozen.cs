/*
 * Defines a result type for a zipping step and three records that compare and hash by their field
 * values. The result is an abstract base with nested cases: one case carries a double and one
 * carries nothing. Each case is paired with a debugger proxy class that decides what the debugger
 * shows for it. Three sealed records follow: a category, optional short name and visibility
 * triple; a path plus directory-flag key that can be ordered; and per-file data holding a count,
 * two optional times and a string list. Equality, ordering and hashing each walk the fields in a
 * fixed order, so a field added to a record must be added to all three to keep equal values
 * hashing and comparing alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;

public static partial class mainSplit1
{
    public abstract partial class risultato_zippaggio : global::System.IEquatable<risultato_zippaggio>, global::System.Collections.IStructuralEquatable, global::System.IComparable<risultato_zippaggio>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Success case of the zipping result; it carries one double, and the debugger shows it
        /// through ZipSucceededDebugProxy rather than through its raw fields.
        /// </summary>
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(ZipSucceededDebugProxy))]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class OkCase : risultato_zippaggio
        {
            /// <summary>
            /// The case's payload, hidden from the debugger so that the proxy's Item is the only
            /// place it appears.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly double item;
            /// <summary>
            /// The constructor is internal, so code outside the assembly cannot create this case
            /// directly; DynamicDependency keeps the base type's fields and properties from being
            /// removed when the app is trimmed.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(risultato_zippaggio))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OkCase(double item) { this.item = item; }
            /// <summary>
            /// Read-only view of the payload; the mapping attribute marks it as field 0 of the case
            /// whose tag is 2.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public double Item { get { return this.item; } }
        }
        /// <summary>
        /// Debugger view for the disc-full case; it only wraps the instance, and its single field
        /// is hidden, so the debugger shows no members for that case.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class DiscFullDebugView
        {
            /// <summary>
            /// Wrapped instance, set once by the constructor and hidden from the debugger's member
            /// list.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal risultato_zippaggio._Rz_disc_full _obj;
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(risultato_zippaggio))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public DiscFullDebugView(risultato_zippaggio._Rz_disc_full obj) { this._obj = obj; }
        }
        /// <summary>
        /// Cancelled case, which carries no data; two cancelled instances differ only by reference
        /// within the code shown here.
        /// </summary>
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(ZipCancelledDebugProxy))]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class _Rz_cancelled : risultato_zippaggio
        {
            /// <summary>
            /// Parameterless and internal, so only code in this assembly can produce a cancelled
            /// result.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(risultato_zippaggio))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal _Rz_cancelled() { }
        }
        /// <summary>
        /// Debugger view for the cancelled case; it exposes no visible members because the case has
        /// no payload.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class ZipCancelledDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal risultato_zippaggio._Rz_cancelled _obj;
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(risultato_zippaggio))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public ZipCancelledDebugProxy(risultato_zippaggio._Rz_cancelled obj) { this._obj = obj; }
        }
        /// <summary>
        /// Debugger view for the success case; it replaces the raw field list with a single Item
        /// property.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class ZipSucceededDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal risultato_zippaggio.OkCase _obj;
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(risultato_zippaggio))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public ZipSucceededDebugProxy(risultato_zippaggio.OkCase obj) { this._obj = obj; }
            /// <summary>
            /// Forwards to the wrapped case's Item, so the debugger shows the double without the
            /// hidden backing field.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public double Item { get { return this._obj.Item; } }
        }
    }
    /// <summary>
    /// Record of a category, an optional short name and a visibility value, with structural
    /// equality but no ordering, so it can be a dictionary key but not sorted by itself.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class label_data_frozen1 : global::System.IEquatable<label_data_frozen1>, global::System.Collections.IStructuralEquatable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal category_frozen1 category;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<string> shortName;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal ad_visible_in_gf_frozen1 visibleInGf;
        /// <summary>
        /// Stores the three values as given without checks; a null category or visibility value
        /// makes the later Equals and GetHashCode calls throw NullReferenceException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(label_data_frozen1))]
        public label_data_frozen1(category_frozen1 ldf1_categoria, FSharpOption<string> ldf1_short_name, ad_visible_in_gf_frozen1 ldf1_visible_in_gf) { this.category = ldf1_categoria; this.shortName = ldf1_short_name; this.visibleInGf = ldf1_visible_in_gf; }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public category_frozen1 ldf1_categoria { get { return this.category; } }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public FSharpOption<string> ldf1_short_name { get { return this.shortName; } }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public ad_visible_in_gf_frozen1 ldf1_visible_in_gf { get { return this.visibleInGf; } }
        /// <summary>
        /// Formats the record with F#'s %+A structured printing, which lists each field name and
        /// its value.
        /// </summary>
        public override string ToString() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<label_data_frozen1, string>, Unit, string, string, label_data_frozen1>("%+A")).Invoke(this); }
        /// <summary>
        /// Combines the three field hashes; each step adds a fixed constant, the field's hash and a
        /// shifted mix of the running total, so the order of the fields changes the result.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                // The running total starts at zero, so the first step's shifts add nothing and its
                // result is just the constant plus the visibility hash.
                int tmp = (int)0;
                // Visibility is hashed first and category last, the reverse of declaration order;
                // Equals does not depend on this order, but any new field must be mixed in here
                // too.
                tmp = -1640531527 + this.visibleInGf.GetHashCode(comp) + ((tmp << 6) + (tmp >> 2));
                // The short name goes through F#'s generic hashing with the given comparer, which
                // handles the None case held as null without a method call on it.
                tmp = -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.shortName) + ((tmp << 6) + (tmp >> 2));
                tmp = -1640531527 + this.category.GetHashCode(comp) + ((tmp << 6) + (tmp >> 2));
                return tmp;
            }
            // Unreachable while this method runs on an instance, because this is never null there.
            return 0;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public sealed override int GetHashCode() { return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
        /// <summary>
        /// Comparer-aware equality: another record is equal only when category, short name and
        /// visibility all match under comp.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                // A non-record or null argument makes the as-cast yield null, and the method then
                // returns false instead of throwing.
                label_data_frozen1 other = obj as label_data_frozen1;
                return (other != null) && (this.category.Equals(other.category, comp) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.shortName, other.shortName) && this.visibleInGf.Equals(other.visibleInGf, comp)));
            }
            else
            {
                // Reached only if this were null; it then treats two nulls as equal.
                return obj == null;
            }
        }
        /// <summary>
        /// Typed equality that uses each field's default Equals and F#'s ER equality for the
        /// option, in which two NaN-free values behave as ordinary equality.
        /// </summary>
        public bool Equals(label_data_frozen1 obj)
        {
            if (this != null)
            {
                // The && chain stops at the first mismatch, so category is checked before the
                // short name and visibility.
                return (obj != null) && (this.category.Equals(obj.category) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.shortName, obj.shortName) && this.visibleInGf.Equals(obj.visibleInGf)));
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Routes object equality to the typed overload; a wrong type becomes null and therefore
        /// compares unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public sealed override bool Equals(object obj) { return this.Equals(obj as label_data_frozen1); }
    }
    /// <summary>
    /// Key for a file-system entry: a path plus a flag that tells directories apart from files, so
    /// a file and a folder with the same path are different keys.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class file_key_frozen1 : global::System.IEquatable<file_key_frozen1>, global::System.Collections.IStructuralEquatable, global::System.IComparable<file_key_frozen1>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string path;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool isDir;
        /// <summary>
        /// Keeps the path as given; a null path is allowed by the hash and equality code below and
        /// sorts by CompareOrdinal's rules.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(file_key_frozen1))]
        public file_key_frozen1(string ff1_path, bool ff1_is_dir) { this.path = ff1_path; this.isDir = ff1_is_dir; }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string ff1_path { get { return this.path; } }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool ff1_is_dir { get { return this.isDir; } }
        public override string ToString() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<file_key_frozen1, string>, Unit, string, string, file_key_frozen1>("%+A")).Invoke(this); }
        /// <summary>
        /// Orders first by path, compared byte-wise by char code and not by culture, then by the
        /// directory flag; any non-null key sorts after null.
        /// </summary>
        public int CompareTo(file_key_frozen1 obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int index;
                    global::System.Collections.IComparer comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    // CompareOrdinal can return any negative or positive number, not only -1 or 1,
                    // and that value is returned unchanged; for example, "a" versus "b" gives a
                    // negative result.
                    index = String.CompareOrdinal(this.path, obj.path);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    // For the same path, a directory sorts after a file: isDir true against false
                    // returns 1, and the reverse returns -1.
                    return (this.isDir == obj.isDir) ? 0 : ((this.isDir == true) ? 1 : -1);
                }
                else { return 1; }
            }
            else if (obj == null) { return 0; }
            else { return -1; }
        }
        /// <summary>
        /// A non-null argument of another type throws InvalidCastException at the cast; null passes
        /// through and compares as less than this key.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((file_key_frozen1)obj);
        }
        /// <summary>
        /// Same ordering as the typed CompareTo; the comparer argument is ignored because both
        /// fields are compared directly.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The cast runs before the null checks, so a wrong-typed argument throws here before
            // any field is read.
            file_key_frozen1 other = (file_key_frozen1)obj;
            if (this != null)
            {
                if ((file_key_frozen1)obj != null)
                {
                    int index;
                    index = String.CompareOrdinal(this.path, other.path);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    return (this.isDir == other.isDir) ? 0 : ((this.isDir == true) ? 1 : -1);
                }
                else { return 1; }
            }
            else if ((file_key_frozen1)obj == null) { return 0; }
            else { return -1; }
        }
        /// <summary>
        /// Hashes the flag first and then the path, using string.GetHashCode and not comp, so the
        /// result matches the ordinal String.Equals used by Equals.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int tmp = (int)0;
                // With isDir true, this step gives -1640531527 + 1 = -1640531526; with false it
                // gives -1640531527, so the flag alone separates file and folder hashes before the
                // path is mixed in.
                tmp = (int)(-1640531527 + ((this.isDir ? 1 : 0) + ((tmp << 6) + (tmp >> 2))));
                // A null path contributes 0 instead of throwing, which keeps keys with a missing
                // path hashable.
                tmp = (int)(-1640531527 + (((this.path == null) ? 0 : this.path.GetHashCode()) + ((tmp << 6) + (tmp >> 2))));
                return tmp;
            }
            return 0;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public sealed override int GetHashCode() { return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
        /// <summary>
        /// Path equality is ordinal and case-sensitive through String.Equals, so paths that differ
        /// only in letter case are different keys.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                file_key_frozen1 other = obj as file_key_frozen1;
                // Both fields must match; two keys with null paths and the same flag are equal.
                return (other != null) && ((String.Equals(this.path, other.path)) && (this.isDir == other.isDir));
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Typed equality with the same rules as the comparer overload, because neither field uses
        /// the comparer.
        /// </summary>
        public bool Equals(file_key_frozen1 obj)
        {
            if (this != null)
            {
                return (obj != null) && ((String.Equals(this.path, obj.path)) && (this.isDir == obj.isDir));
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Object equality routes to the typed overload, so a wrong type or null gives false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public sealed override bool Equals(object obj) { return this.Equals(obj as file_key_frozen1); }
    }
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class file_data_frozen1 : global::System.IEquatable<file_data_frozen1>, global::System.Collections.IStructuralEquatable, global::System.IComparable<file_data_frozen1>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Usage count; it is the first field ordering looks at, so records sort mainly by this
        /// count.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int usageCount;
        /// <summary>
        /// Filled from the constructor's fidf1_last_usage_time argument and returned by that
        /// property; it is the second sort field.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> createdTime;
        /// <summary>
        /// F# list of strings, compared element by element when counts and the first time are
        /// equal.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpList<string> tabbles;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> dateAddedLatestTabble;
        /// <summary>
        /// Assigns each argument to its field in parameter order with no checks; a null list would
        /// make CompareTo and GetHashCode throw.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(file_data_frozen1))]
        public file_data_frozen1(int fidf1_usage_count, FSharpOption<DateTime> fidf1_last_usage_time, FSharpList<string> fidf1_tabbles, FSharpOption<DateTime> fidf1_date_added_latest_tabble) { this.usageCount = fidf1_usage_count; this.createdTime = fidf1_last_usage_time; this.tabbles = fidf1_tabbles; this.dateAddedLatestTabble = fidf1_date_added_latest_tabble; }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int fidf1_usage_count { get { return this.usageCount; } }
        /// <summary>
        /// Returns the createdTime field, which is the value passed as fidf1_last_usage_time.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public FSharpOption<DateTime> fidf1_last_usage_time { get { return this.createdTime; } }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public FSharpList<string> fidf1_tabbles { get { return this.tabbles; } }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public FSharpOption<DateTime> fidf1_date_added_latest_tabble { get { return this.dateAddedLatestTabble; } }
        public override string ToString() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<file_data_frozen1, string>, Unit, string, string, file_data_frozen1>("%+A")).Invoke(this); }
        /// <summary>
        /// Orders by usage count, then the first optional time, then the string list, then the last
        /// optional time, stopping at the first field that differs.
        /// </summary>
        public int CompareTo(file_data_frozen1 obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int index;
                    global::System.Collections.IComparer comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    // Yields exactly -1, 0 or 1 instead of subtracting, so large counts cannot
                    // overflow into the wrong sign; for example, 3 against 5 gives -1.
                    index = (this.usageCount > obj.usageCount) ? 1 : ((this.usageCount < obj.usageCount) ? -1 : 0);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    // Optional times are compared with F#'s generic comparison, which also handles
                    // None, held as null.
                    index = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.createdTime, obj.createdTime);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    // Reached only when counts and first times are equal; the list comparison uses
                    // the same generic comparer for its elements.
                    index = this.tabbles.CompareTo(obj.tabbles, comp);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    // Last tie-breaker; if all four fields are equal the result is 0.
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.dateAddedLatestTabble, obj.dateAddedLatestTabble);
                }
                else { return 1; }
            }
            else if (obj == null) { return 0; }
            else { return -1; }
        }
        /// <summary>
        /// Casts and delegates to the typed CompareTo; a wrong type throws InvalidCastException,
        /// and null sorts below this record.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((file_data_frozen1)obj);
        }
        /// <summary>
        /// Same field order as the typed overload, but the given comparer is passed down for the
        /// options and the list, so a custom comparer changes how those fields order.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            file_data_frozen1 other = (file_data_frozen1)obj;
            if (this != null)
            {
                if ((file_data_frozen1)obj != null)
                {
                    int index;
                    index = (this.usageCount > other.usageCount) ? 1 : ((this.usageCount < other.usageCount) ? -1 : 0);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    // Uses comp here, unlike the typed overload, which always uses F#'s generic
                    // comparer.
                    index = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.createdTime, other.createdTime);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    index = this.tabbles.CompareTo(other.tabbles, comp);
                    if (index < 0) { return index; }
                    if (index > 0) { return index; }
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.dateAddedLatestTabble, other.dateAddedLatestTabble);
                }
                else { return 1; }
            }
            else if ((file_data_frozen1)obj == null) { return 0; }
            else { return -1; }
        }
        /// <summary>
        /// Mixes the four fields in reverse declaration order, starting from the last time and
        /// ending with the count, so records that are equal in all fields hash alike.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int tmp = (int)0;
                // The first step starts from a zero total, so only the constant and the last
                // time's hash count toward it.
                tmp = (int)(-1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.dateAddedLatestTabble) + ((tmp << 6) + (tmp >> 2))));
                tmp = (int)(-1640531527 + (this.tabbles.GetHashCode(comp) + ((tmp << 6) + (tmp >> 2))));
                tmp = (int)(-1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.createdTime) + ((tmp << 6) + (tmp >> 2))));
                // The count is added as a raw int; the (int) cast and unchecked addition let the
                // sum wrap around instead of throwing.
                tmp = (int)(-1640531527 + (this.usageCount + ((tmp << 6) + (tmp >> 2))));
                return tmp;
            }
            return 0;
        }
        /// <summary>
        /// Uses F#'s generic equality comparer so the hash agrees with structural equality on the
        /// option and list fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public sealed override int GetHashCode() { return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
    }
}
