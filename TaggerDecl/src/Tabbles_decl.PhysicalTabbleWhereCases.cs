/*
 * Defines physicalTabbleWhere's six filter cases and phTabble, a two-case union wrapping either a
 * physicalTabbleSet or a physicalTabbleWhere. Each filter case keeps its payload in readonly
 * fields, exposes them as Item properties, and has a proxy class that shows those values in the
 * debugger. phTabble's equality, hashing and ordering all compare the case number first (set is 0,
 * filter is 1). When the cases match, they hand the work to the wrapped item, passing along any
 * comparer the caller supplied. Comparers and printf formatting come from the F# core library.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

// Discriminated Unions
public static partial class Tabbles_decl
{
    public abstract partial class physicalTabbleWhere
        : IEquatable<physicalTabbleWhere>, IStructuralEquatable, IComparable<physicalTabbleWhere>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Routes any object through the typed Equals overload. It is sealed, so no case can
        /// replace it and every case shares the same equality.
        /// </summary>
        public sealed override bool Equals(object obj) {
            physicalTabbleWhere physicalTabbleWhere1 = obj as physicalTabbleWhere;

            // The as-cast yields null both for a null argument and for an object that is not a
            // physicalTabbleWhere, so both return false instead of throwing.
            if (physicalTabbleWhere1 != null)
                return this.Equals(physicalTabbleWhere1);

            return false;
        }

        /// <summary>
        /// Case 0 holds a string and an int. DebuggerTypeProxy swaps in
        /// TaggableNameContainsDebugView, and DebuggerDisplay renders the value through
        /// __DebugDisplay.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles_decl.physicalTabbleWhere.TaggableNameContainsDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PtwTaggableNameContains : physicalTabbleWhere
        {
            /// <summary>
            /// Internal, so only code in this assembly can build the case. It passes 0 as the case
            /// number to the base constructor, the same number that leads both CompilationMapping
            /// attributes below.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal PtwTaggableNameContains(string item1, int item2) : base(0) {
                this.item1 = item1;
                this.item2 = item2;
            }

            /// <summary>
            /// Hidden from the debugger so the value appears once, through Item1, not twice. Being
            /// readonly, it can't change after construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;

            /// <summary>
            /// The CompilationMapping arguments are the case index (0) and the field's position
            /// within the case (0); Item2 below uses position 1.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item1 => this.item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item2 => this.item2;
        }

        /// <summary>
        /// Case 1 wraps a single logicalFileType. PtwExtensionIsNot is case 2 with the same
        /// payload, so the two differ only in class and case number.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles_decl.physicalTabbleWhere.ExtensionIsDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PtwExtensionIs : physicalTabbleWhere
        {
            /// <summary>
            /// Passes case number 1 to the base constructor, matching the first argument of the
            /// CompilationMapping on Item.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal PtwExtensionIs(logicalFileType item) : base(1) {
                this.item = item;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logicalFileType item;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public logicalFileType Item => this.item;
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles_decl.physicalTabbleWhere.ExtensionIsNotDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PtwExtensionIsNot : physicalTabbleWhere
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PtwExtensionIsNot(logicalFileType item) : base(2) {
                this.item = item;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logicalFileType item;

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public logicalFileType Item => this.item;
        }

        /// <summary>
        /// Case 3 pairs a phTag with an int, laid out as fields 0 and 1 of case 3.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles_decl.physicalTabbleWhere.DoesNotHaveTagDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PtwDoesNotHaveTag : physicalTabbleWhere
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PtwDoesNotHaveTag(phTag item1, int item2) : base(3) {
                this.item1 = item1;
                this.item2 = item2;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly phTag item1;

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public phTag Item1 => this.item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

            [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item2 => this.item2;
        }

        /// <summary>
        /// Case 4 holds one int. Its proxy class is IsNotUrlDebugView, whose name differs from the
        /// case's.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles_decl.physicalTabbleWhere.IsNotUrlDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PtwIsNotAnUrl : physicalTabbleWhere
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PtwIsNotAnUrl(int item) : base(4) {
                this.item = item;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item => this.item;
        }

        /// <summary>
        /// Case 5 also holds a single int. Across the union, case numbers run from 0 to 5 with no
        /// gaps.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles_decl.physicalTabbleWhere.IsNotTaggedDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PtwIsNotTagged : physicalTabbleWhere
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PtwIsNotTagged(int item) : base(5) {
                this.item = item;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item => this.item;
        }

        /// <summary>
        /// Debugger proxy for case 0. It wraps the case instance and reads its internal fields
        /// directly, so the debugger shows the same values as the public Item properties.
        /// </summary>
        internal class TaggableNameContainsDebugView
        {
            /// <summary>
            /// Hidden so the debugger lists only the Item properties, not the wrapped object
            /// itself.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PtwTaggableNameContains _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public TaggableNameContainsDebugView(PtwTaggableNameContains obj) {
                _obj = obj;
            }

            /// <summary>
            /// Carries the same CompilationMapping as the property it mirrors on the case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item1 => _obj.item1;

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item2 => _obj.item2;
        }

        internal class ExtensionIsDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PtwExtensionIs _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public ExtensionIsDebugView(PtwExtensionIs obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public logicalFileType Item => _obj.item;
        }

        internal class ExtensionIsNotDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PtwExtensionIsNot _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public ExtensionIsNotDebugView(PtwExtensionIsNot obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public logicalFileType Item => _obj.item;
        }

        /// <summary>
        /// Proxy for case 3, exposing the phTag and the int under the same names PtwDoesNotHaveTag
        /// uses.
        /// </summary>
        internal class DoesNotHaveTagDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PtwDoesNotHaveTag _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public DoesNotHaveTagDebugView(PtwDoesNotHaveTag obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public phTag Item1 => _obj.item1;

            [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item2 => _obj.item2;
        }

        internal class IsNotUrlDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PtwIsNotAnUrl _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public IsNotUrlDebugView(PtwIsNotAnUrl obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item => _obj.item;
        }

        internal class IsNotTaggedDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PtwIsNotTagged _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public IsNotTaggedDebugView(PtwIsNotTagged obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item => _obj.item;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class phTabble
        : IEquatable<phTabble>, IStructuralEquatable, IComparable<phTabble>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Internal, so outside code builds values only through NewPts and NewPtw.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal phTabble() { }

        /// <summary>
        /// Factory for case 0, wrapping a set in PhysicalSetCase. The argument is stored without
        /// any check here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static phTabble NewPts(physicalTabbleSet item) {
            return new phTabble.PhysicalSetCase(item);
        }

        /// <summary>
        /// True only for values made by NewPts. It is hidden from the debugger like the other case
        /// tests.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSet {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this is Tabbles_decl.phTabble.PhysicalSetCase; }
        }

        /// <summary>
        /// Factory for case 1, wrapping a filter in PhysicalWhereCase; IsFilter reports this case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static phTabble NewPtw(physicalTabbleWhere item) {
            return new phTabble.PhysicalWhereCase(item);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFilter {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this is Tabbles_decl.phTabble.PhysicalWhereCase; }
        }

        /// <summary>
        /// The case number comes from a type test, not a stored field: 1 for PhysicalWhereCase and
        /// 0 for anything else. With two cases, every PhysicalSetCase gets 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return (this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0;
            }
        }

        /// <summary>
        /// Supplies the text for DebuggerDisplay using F# printf structured formatting with the
        /// "%+0.8A" format. The result is returned as object.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<phTabble, string>>(new PrintfFormat<FSharpFunc<phTabble, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// Formats with "%+A", so ToString and the debugger display use different format strings.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<phTabble, string>>(new PrintfFormat<FSharpFunc<phTabble, string>, Unit, string, string, Tabbles_decl.phTabble>("%+A")).Invoke(this);

        /// <summary>
        /// Orders first by case, then by payload. A set compared with a filter gives 0 - 1 = -1, so
        /// every set sorts before every filter. Two filters return whatever the filters' CompareTo
        /// gives under the F# generic comparer.
        /// </summary>
        public int CompareTo(Tabbles_decl.phTabble obj) {
            if (this == null)
                return (obj != null) ? -1 : 0;

            if (obj != null) {
                // The ternary checks that the case numbers match before casting obj to the same
                // case class, so those casts can't fail. Mixed cases take the subtraction branch
                // instead.
                return (((this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) == ((obj is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0)) ? ((!(this is Tabbles_decl.phTabble.PhysicalSetCase)) ? ((Tabbles_decl.phTabble.PhysicalWhereCase) this).item.CompareTo((object) ((Tabbles_decl.phTabble.PhysicalWhereCase) obj).item, (IComparer) LanguagePrimitives.GenericComparer) : ((Tabbles_decl.phTabble.PhysicalSetCase) this).item.CompareTo((object) ((Tabbles_decl.phTabble.PhysicalSetCase) obj).item, (IComparer) LanguagePrimitives.GenericComparer)) : ((this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) - ((obj is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0);
            }

            // A non-null value sorts after null: x.CompareTo(null) gives 1.
            return 1;
        }

        /// <summary>
        /// Casts without checking, so a non-phTabble argument throws InvalidCastException. A null
        /// argument casts to null and yields 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((Tabbles_decl.phTabble) obj);

        /// <summary>
        /// Same ordering as the typed CompareTo, but passes the caller's comparer down to the
        /// payload comparison instead of the F# generic comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            // The cast runs before any null test, so a non-phTabble argument throws here.
            Tabbles_decl.phTabble phTabble = (Tabbles_decl.phTabble) obj;

            if (this == null)
                return (obj != null) ? -1 : 0;

            if (obj != null) {
                return (((this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) == ((phTabble is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0)) ? ((!(this is Tabbles_decl.phTabble.PhysicalSetCase)) ? ((Tabbles_decl.phTabble.PhysicalWhereCase) this).item.CompareTo((object) ((Tabbles_decl.phTabble.PhysicalWhereCase) phTabble).item, comp) : ((Tabbles_decl.phTabble.PhysicalSetCase) this).item.CompareTo((object) ((Tabbles_decl.phTabble.PhysicalSetCase) phTabble).item, comp)) : ((this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) - ((phTabble is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0);
            }

            return 1;
        }

        /// <summary>
        /// Combines the case number with the payload hash. For a set, num2 is 0, so the shift term
        /// (0&lt;&lt;6)+(0&gt;&gt;2) is 0 and the result is -1640531527 plus the payload hash. For
        /// a filter, num2 is 1, so the term is 64+0 and the result is 64 higher for the same
        /// payload hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null)
                return 0;

            int num1 = 0;

            if (this is Tabbles_decl.phTabble.PhysicalSetCase) {
                int num2 = 0;
                Tabbles_decl.phTabble.PhysicalSetCase pts = (Tabbles_decl.phTabble.PhysicalSetCase) this;
                // Hashes the payload with the caller's comparer, the same one Equals(object,
                // IEqualityComparer) passes to payloads. These sums can exceed int range; in C#'s
                // default unchecked arithmetic they wrap instead of throwing.
                num1 = -1640531527 + (pts.item.GetHashCode(comp) + ((num2 << 6) + (num2 >> 2)));
            } else {
                // This branch covers every value that is not a set, which with two cases means
                // PhysicalWhereCase.
                int num2 = 1;
                Tabbles_decl.phTabble.PhysicalWhereCase ptw = (Tabbles_decl.phTabble.PhysicalWhereCase) this;
                num1 = -1640531527 + (ptw.item.GetHashCode(comp) + ((num2 << 6) + (num2 >> 2)));
            }

            return num1;
        }

        /// <summary>
        /// Uses the F# generic equality comparer, so the parameterless hash matches the structural
        /// hash under that comparer.
        /// </summary>
        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Returns false for an argument that is null or not a phTabble, and false when the case
        /// numbers differ. Otherwise it compares the payloads with the given comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null)
                return obj == null;

            // The as-cast turns a non-phTabble argument into null, so it returns false instead of
            // throwing.
            Tabbles_decl.phTabble that = obj as Tabbles_decl.phTabble;

            if (that == null)
                return false;

            // When the cases differ, the tail evaluates (tag difference == 0), which is false; for
            // example, 1 - 0 = 1.
            return (((this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) == ((that is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0)) ? ((!(this is Tabbles_decl.phTabble.PhysicalSetCase)) ? ((Tabbles_decl.phTabble.PhysicalWhereCase) this).item.Equals((object) ((Tabbles_decl.phTabble.PhysicalWhereCase) that).item, comp) : ((Tabbles_decl.phTabble.PhysicalSetCase) this).item.Equals((object) ((Tabbles_decl.phTabble.PhysicalSetCase) that).item, comp)) : ((this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) - ((that is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) == 0;
        }

        /// <summary>
        /// Typed equality without a comparer: the values must have the same case, and their
        /// payloads must be equal by the payloads' own Equals.
        /// </summary>
        public bool Equals(Tabbles_decl.phTabble obj) {
            if (this == null)
                return obj == null;

            if (obj != null) {
                // Because && short-circuits, the casts to a shared case class run only after the
                // case numbers match, so mixed cases never reach a cast.
                return ((this is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) == ((obj is Tabbles_decl.phTabble.PhysicalWhereCase) ? 1 : 0) && (!(this is Tabbles_decl.phTabble.PhysicalSetCase) ? ((Tabbles_decl.phTabble.PhysicalWhereCase) this).item.Equals(((Tabbles_decl.phTabble.PhysicalWhereCase) obj).item) : ((Tabbles_decl.phTabble.PhysicalSetCase) this).item.Equals(((Tabbles_decl.phTabble.PhysicalSetCase) obj).item));
            }

            // A null argument is never equal to a value, so this returns false.
            return false;
        }
    }
}
