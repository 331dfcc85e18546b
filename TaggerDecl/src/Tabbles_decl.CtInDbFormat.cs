/*
 * Defines a closed set of three wrapper kinds (CtUrl, CtFile and CtGen), each holding one
 * immutable item, together with structural equality, hashing and ordering for them, plus an
 * optional pairing of a phTabble with a System.Windows.Point (htwagf). Each case is identified by
 * a tag derived from its runtime type, with CtUrl as 0, CtFile as 1 and CtGen as 2. Comparison and
 * equality first match tags and only then delegate to the wrapped item's own CompareTo, Equals or
 * GetHashCode. Calls with a supplied IComparer or IEqualityComparer pass it down to the item,
 * while the parameterless forms pass the F# library's generic comparer or use the item's plain
 * Equals.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    public abstract partial class ctInDbFormat : System.IEquatable<ctInDbFormat>, System.Collections.IStructuralEquatable, System.IComparable<ctInDbFormat>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Case 0 of ctInDbFormat, wrapping a logicalUrl; the mapping index 0 matches the tag value
        /// the comparison methods compute for it. Its constructor is internal, so instances come
        /// only from code in this assembly.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(ctUrl__DebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CtUrl : ctInDbFormat
        {
            /// <summary>
            /// Set once in the constructor and never reassigned; the comparison and hashing methods
            /// read it directly rather than through Item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logicalUrl item;

            [DebuggerNonUserCode]
            internal CtUrl(logicalUrl item) : base()
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public logicalUrl Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
        /// <summary>
        /// Case 1, wrapping a fileInDbFormat; it sorts after every CtUrl and before every CtGen,
        /// because CompareTo orders cases by tag before looking at contents.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(ctFile__DebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CtFile : ctInDbFormat
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly fileInDbFormat item;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public fileInDbFormat Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }

            [DebuggerNonUserCode]
            internal CtFile(fileInDbFormat item) : base()
            {
                this.item = item;
            }
        }
        /// <summary>
        /// Case 2, wrapping a logicalGeneric, and the highest tag, so it sorts last among the three
        /// cases.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(ctGen__DebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CtGen : ctInDbFormat
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logicalGeneric item;

            [DebuggerNonUserCode]
            internal CtGen(logicalGeneric item) : base()
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public logicalGeneric Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
        /// <summary>
        /// Debugger view for CtUrl: the hidden item field is shown through this proxy's Item
        /// property instead. The two classes that follow do the same for CtFile and CtGen.
        /// </summary>
        internal class ctUrl__DebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CtUrl _obj;

            [DebuggerNonUserCode]
            public ctUrl__DebugTypeProxy(CtUrl obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public logicalUrl Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
        internal class ctFile__DebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CtFile _obj;

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public fileInDbFormat Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }

            [DebuggerNonUserCode]
            public ctFile__DebugTypeProxy(CtFile obj)
            {
                _obj = obj;
            }
        }
        internal class ctGen__DebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CtGen _obj;

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public logicalGeneric Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }

            [DebuggerNonUserCode]
            public ctGen__DebugTypeProxy(CtGen obj)
            {
                _obj = obj;
            }
        }
        /// <summary>
        /// Orders first by case and then by contents, using LanguagePrimitives.GenericComparer for
        /// the item comparison. A null argument sorts below any instance, so the method returns 1.
        /// </summary>
        public int CompareTo(ctInDbFormat obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Tags are taken from the runtime type; anything that is neither CtGen nor
                    // CtFile counts as tag 0, which the later cast treats as CtUrl.
                    int tag = this is CtGen ? 2 : (this is CtFile ? 1 : 0);
                    int otherTag = obj is CtGen ? 2 : (obj is CtFile ? 1 : 0);
                    if (tag == otherTag)
                    {
                        // Obtained here only so it can be handed to the item's CompareTo; it plays
                        // the same role as the comp parameter in the other overload.
                        System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                        if (this is CtFile)
                        {
                            CtFile file = (CtFile)this;
                            CtFile otherFile = (CtFile)obj;
                            // The cast of obj is safe only because the tags matched; with
                            // different tags, control never reaches this point.
                            return file.item.CompareTo(otherFile.item, genericComparer);
                        }
                        if (this is CtGen)
                        {
                            CtGen gen = (CtGen)this;
                            CtGen otherGen = (CtGen)obj;
                            return gen.item.CompareTo(otherGen.item, genericComparer);
                        }
                        CtUrl url = (CtUrl)this;
                        CtUrl otherUrl = (CtUrl)obj;
                        return url.item.CompareTo(otherUrl.item, genericComparer);
                    }
                    // Different cases compare by the difference of their tags. For example, a
                    // CtUrl (0) against a CtGen (2) returns -2, and a CtGen against a CtFile
                    // returns 1, so callers should test only the sign.
                    return tag - otherTag;
                }
                return 1;
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// A non-null argument that is not a ctInDbFormat makes the cast throw
        /// InvalidCastException. A null argument passes through the cast and yields 1 from the
        /// typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ctInDbFormat)obj);
        }

        /// <summary>
        /// Follows the same rules as the typed CompareTo, but the caller's comparer is passed to
        /// the wrapped item instead of the generic one. Here too, a non-ctInDbFormat argument
        /// throws on the cast.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            ctInDbFormat other = (ctInDbFormat)obj;
            if (this != null)
            {
                if (other != null)
                {
                    int tag = this is CtGen ? 2 : (this is CtFile ? 1 : 0);
                    int otherTag = other is CtGen ? 2 : (other is CtFile ? 1 : 0);
                    if (tag == otherTag)
                    {
                        if (this is CtFile)
                        {
                            CtFile file = (CtFile)this;
                            CtFile otherFile = (CtFile)other;
                            return file.item.CompareTo(otherFile.item, comp);
                        }
                        if (this is CtGen)
                        {
                            CtGen gen = (CtGen)this;
                            CtGen otherGen = (CtGen)other;
                            return gen.item.CompareTo(otherGen.item, comp);
                        }
                        CtUrl url = (CtUrl)this;
                        CtUrl otherUrl = (CtUrl)other;
                        return url.item.CompareTo(otherUrl.item, comp);
                    }
                    return tag - otherTag;
                }
                return 1;
            }
            else
            {
                if (other != null)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// The hash mixes a per-case offset into the item's hash, so items with equal hashes in
        /// different cases still produce different results.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                if (this is CtFile)
                {
                    CtFile file = (CtFile)this;
                    hash = 1;
                    // With hash set to 1, (1 << 6) + (1 >> 2) gives 64, so the result is
                    // -1640531527 + itemHash + 64. The addition wraps on overflow because of
                    // unchecked.
                    hash = unchecked(-1640531527 + (file.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
                    return hash;
                }
                if (this is CtGen)
                {
                    CtGen gen = (CtGen)this;
                    hash = 2;
                    // With hash set to 2, the offset is (2 << 6) + (2 >> 2) = 128 + 0 = 128.
                    hash = unchecked(-1640531527 + (gen.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
                    return hash;
                }
                CtUrl url = (CtUrl)this;
                hash = 0;
                // For CtUrl the case value is 0, so the offset is 0 and only the seed and the item
                // hash remain.
                hash = unchecked(-1640531527 + (url.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2))));
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// Sealed so every case shares this hash; it must stay consistent with
        /// Equals(ctInDbFormat), which treats two values as equal only when their tags match and
        /// their items are equal.
        /// </summary>
        public override sealed int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality under the caller's comparer. Arguments that are null or not a
        /// ctInDbFormat return false, and so do values of different cases.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                // The as-cast turns any foreign type into null, so that check and the null
                // argument take the same path to false.
                ctInDbFormat other = obj as ctInDbFormat;
                if (other != null)
                {
                    int tag = this is CtGen ? 2 : (this is CtFile ? 1 : 0);
                    int otherTag = other is CtGen ? 2 : (other is CtFile ? 1 : 0);
                    if (tag == otherTag)
                    {
                        if (this is CtFile)
                        {
                            CtFile file = (CtFile)this;
                            CtFile otherFile = (CtFile)other;
                            // The comparer is passed on so that the item's fields are compared
                            // under the same rules as the outer call.
                            return file.item.Equals(otherFile.item, comp);
                        }
                        if (this is CtGen)
                        {
                            CtGen gen = (CtGen)this;
                            CtGen otherGen = (CtGen)other;
                            return gen.item.Equals(otherGen.item, comp);
                        }
                        CtUrl url = (CtUrl)this;
                        CtUrl otherUrl = (CtUrl)other;
                        return url.item.Equals(otherUrl.item, comp);
                    }
                    return false;
                }
                return false;
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Typed equality that does not take a comparer: after the tags match, it relies on each
        /// item's own single-argument Equals.
        /// </summary>
        public bool Equals(ctInDbFormat obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int tag = this is CtGen ? 2 : (this is CtFile ? 1 : 0);
                    int otherTag = obj is CtGen ? 2 : (obj is CtFile ? 1 : 0);
                    if (tag == otherTag)
                    {
                        if (this is CtFile)
                        {
                            CtFile file = (CtFile)this;
                            CtFile otherFile = (CtFile)obj;
                            return file.item.Equals(otherFile.item);
                        }
                        if (this is CtGen)
                        {
                            CtGen gen = (CtGen)this;
                            CtGen otherGen = (CtGen)obj;
                            return gen.item.Equals(otherGen.item);
                        }
                        CtUrl url = (CtUrl)this;
                        CtUrl otherUrl = (CtUrl)obj;
                        return url.item.Equals(otherUrl.item);
                    }
                    return false;
                }
                return false;
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Sealed override: it routes every object comparison through the typed Equals, so
        /// ctInDbFormat values compare by contents and never by reference.
        /// </summary>
        public override sealed bool Equals(object obj)
        {
            ctInDbFormat other = obj as ctInDbFormat;
            if (other != null)
            {
                return this.Equals(other);
            }
            return false;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class htwagf : System.IEquatable<htwagf>, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// The single shared instance for the empty case. Htwagf_none always returns it, so every
        /// empty value is this same object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly htwagf _unique_Htwagf_none = new _Htwagf_none();

        [DebuggerNonUserCode]
        internal htwagf()
        {
        }

        /// <summary>
        /// Returns the shared empty instance instead of allocating a new one on each call.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static htwagf Htwagf_none
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Htwagf_none;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsHtwagf_none
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _Htwagf_none;
            }
        }

        /// <summary>
        /// Builds the filled case around a tuple of a phTabble and a point. The tuple is stored as
        /// given, and equality and hashing read its two parts.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static htwagf NewHtwagf_some(Tuple<phTabble, System.Windows.Point> item)
        {
            return new Htwagf_some(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsHtwagf_some
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Htwagf_some;
            }
        }

        /// <summary>
        /// 0 for the empty case and 1 for the filled one, taken from the runtime type; the equality
        /// methods compute the same values inline.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Htwagf_some ? 1 : 0;
            }
        }

        /// <summary>
        /// Used by the DebuggerDisplay attribute; the %+0.8A format prints the union case and its
        /// contents with F#'s structured formatting.
        /// </summary>
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<htwagf, string>>(new PrintfFormat<FSharpFunc<htwagf, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses the same structured %+A formatting as the debugger display, so the case name and
        /// its tuple appear in the text.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<htwagf, string>>(new PrintfFormat<FSharpFunc<htwagf, string>, Unit, string, string, htwagf>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Only the filled case mixes in its contents. The empty case returns its tag, which is 0.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int result;
            if (this != null)
            {
                int hash = 0;
                if (this is Htwagf_some)
                {
                    Htwagf_some some = (Htwagf_some)this;
                    hash = 1;
                    int seed = -1640531527;
                    Tuple<phTabble, System.Windows.Point> value = some.item;
                    phTabble tabble = value.Item1;
                    System.Windows.Point point = value.Item2;
                    int tabbleHash = tabble.GetHashCode(comp);
                    // Combines the tabble hash t as (t << 5) + t, that is t * 33, XORs it with the
                    // point's hash, then adds the case offset of 64 and the seed. For example, t =
                    // 1 and a point hash of 3 give 33 ^ 3 = 34, and then 34 + 64 = 98 before the
                    // seed is added.
                    hash = unchecked(seed + (((tabbleHash << 5) + tabbleHash ^ LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Windows.Point>(comp, point)) + ((hash << 6) + (hash >> 2))));
                    return hash;
                }
                // Reached only for the empty case, so result becomes 0 here.
                htwagf self = this;
                result = self is Htwagf_some ? 1 : 0;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        public override sealed int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the tabbles first and evaluates the point only when the tabbles are equal, both
        /// under the caller's comparer. Two empty values are equal to each other.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                htwagf other = obj as htwagf;
                if (other != null)
                {
                    int tag = this is Htwagf_some ? 1 : 0;
                    int otherTag = other is Htwagf_some ? 1 : 0;
                    if (tag == otherTag)
                    {
                        if (this is Htwagf_some)
                        {
                            Htwagf_some some = (Htwagf_some)this;
                            Htwagf_some otherSome = (Htwagf_some)other;
                            Tuple<phTabble, System.Windows.Point> value = some.item;
                            Tuple<phTabble, System.Windows.Point> otherValue = otherSome.item;
                            phTabble tabble = value.Item1;
                            System.Windows.Point point = value.Item2;
                            phTabble otherTabble = otherValue.Item1;
                            System.Windows.Point otherPoint = otherValue.Item2;
                            // If the tabbles differ, the method returns false without comparing
                            // the points.
                            if (tabble.Equals(otherTabble, comp))
                            {
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Windows.Point>(comp, point, otherPoint);
                            }
                            return false;
                        }
                        // Both values are the empty case here, and that case carries no data, so
                        // they are equal.
                        return true;
                    }
                    return false;
                }
                return false;
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Typed equality without a caller comparer: filled values compare their whole tuples with
        /// F#'s generic equality, and empty values are equal whenever the tags match.
        /// </summary>
        public bool Equals(htwagf obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int tag = this is Htwagf_some ? 1 : 0;
                    int otherTag = obj is Htwagf_some ? 1 : 0;
                    if (tag == otherTag)
                    {
                        if (this is Htwagf_some)
                        {
                            Htwagf_some some = (Htwagf_some)this;
                            Htwagf_some otherSome = (Htwagf_some)obj;
                            // The comparison covers both tuple elements, the phTabble and the
                            // Point, in a single generic call instead of one call per field.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<phTabble, System.Windows.Point>>(some.item, otherSome.item);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            else
            {
                return obj == null;
            }
        }
    }
}
