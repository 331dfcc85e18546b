/*
 * Defines group_id, a four-case tagged union whose cases wrap an optional int, a first_letter, a
 * cn2 or a DiType, and begins compact_sort, whose shown cases are shared static instances. Callers
 * build group_id values through the NewXxx factories. Each factory picks a nested subclass, and
 * that subclass fixes the integer tag. The comparison, equality and hash methods switch on that
 * tag and then cast both sides to the matching subclass. Ordering and equality look at tags first
 * and compare payloads only when the tags agree, using FSharp.Core generic comparers or the
 * payload's own structural methods.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class Tabbles_decl
{
    /// <summary>
    /// This is the abstract base of the union. Its constructor is internal, and each of the four
    /// nested subclasses passes a fixed tag, so Tag alone identifies the case. It implements both
    /// plain and comparer-taking equality and ordering, so it works in .NET collections and in
    /// FSharp.Core structural comparison.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class group_id : IEquatable<group_id>, IStructuralEquatable, IComparable<group_id>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The tag is 0 for Gi_color, 1 for Gi_first_letter, 2 for Gi_color_name and 3 for
        /// GiDesktopItemType. It is set once in the constructor and read by every switch below.
        /// Those switches send any value not matched by cases 0 to 2 to the GiDesktopItemType
        /// branch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerNonUserCode]
        internal group_id(int _tag) { this._tag = _tag; }
        /// <summary>
        /// Wraps the optional int in a Gi_color with tag 0. The option is stored as given, so a
        /// None payload is kept rather than rejected.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static group_id NewGi_color(FSharpOption<int> item)
        {
            return new group_id.Gi_color(item);
        }


        /// <summary>
        /// The case tests compare Tag instead of checking the runtime type, so they agree with the
        /// tag switches in the comparison and equality code.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGi_color
        {
            [DebuggerNonUserCode]
            get { return this.Tag == 0; }
        }
        /// <summary>
        /// Builds the tag 1 case. The first_letter payload is stored without any check.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static group_id NewGi_first_letter(first_letter item)
        {
            return new group_id.Gi_first_letter(item);
        }


        [DebuggerNonUserCode]
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool IsGi_first_letter
        {
            [DebuggerNonUserCode]
            get { return this.Tag == 1; }
        }
        /// <summary>
        /// Builds the tag 2 case around a cn2 payload, stored as given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static group_id NewGi_color_name(cn2 item)
        {
            return new group_id.Gi_color_name(item);
        }


        [DebuggerNonUserCode]
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool IsGi_color_name
        {
            [DebuggerNonUserCode]
            get { return this.Tag == 2; }
        }
        /// <summary>
        /// Builds the tag 3 case around a DiType payload, stored as given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static group_id NewGiDesktopItemType(DiType item)
        {
            return new group_id.GiDesktopItemType(item);
        }


        [DebuggerNonUserCode]
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool IsGiDesktopItemType
        {
            [DebuggerNonUserCode]
            get { return this.Tag == 3; }
        }
        /// <summary>
        /// Exposes the raw tag. Its numeric value also decides the order between different cases in
        /// both CompareTo overloads.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get { return _tag; }
        }
        /// <summary>
        /// Formats the value through FSharp.Core printf with the %+0.8A structured format.
        /// DebuggerDisplay on the base type and on each case calls this method, so the debugger
        /// shows the case and its payload as text.
        /// </summary>
        [CompilerGenerated]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<group_id, string>>( new PrintfFormat<FSharpFunc<group_id, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses the same structured printer with %+A, so the result names the case and shows its
        /// payload.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<group_id, string>>( new PrintfFormat<FSharpFunc<group_id, string>, Unit, string, string, group_id>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders values first by tag and then by payload, using the default generic comparer. Null
        /// sorts before any instance, and two nulls compare equal. Different cases return the raw
        /// tag difference: a Gi_color (tag 0) against a GiDesktopItemType (tag 3) returns 0 - 3 =
        /// -3. Callers should therefore rely only on the sign of the result.
        /// </summary>
        public int CompareTo(group_id obj)
        {
            if (this == null) return obj == null ? 0 : -1;
            if (obj == null) return 1;

            var objTag = obj._tag;
            var tag = this._tag;
            // Payloads are compared only when both sides are the same case, which is what makes
            // the paired casts below valid.
            if (tag == objTag)
                switch (Tag)
                {
                    case 0:
                        var item1 = ((Gi_color)this).item;
                        var item20 = ((Gi_color)obj).item;
                        // The optional int goes through FSharp.Core generic comparison, which
                        // handles None as well as Some values. The other cases call the payload's
                        // own comparer-taking CompareTo.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, item1, item20);
                    case 1:
                        first_letter item1_1 = ((Gi_first_letter)this).item;
                        first_letter item2 = ((Gi_first_letter)obj).item;
                        return item1_1.CompareTo((object)item2, (IComparer)LanguagePrimitives.GenericComparer);
                    case 2:
                        var cn2 = ((Gi_color_name)this).item;
                        var item2_1 = ((Gi_color_name)obj).item;

                        return cn2.CompareTo((object)item2_1, LanguagePrimitives.GenericComparer);
                    // Tag 3, and any tag not matched above, lands here and is cast to
                    // GiDesktopItemType.
                    default:
                        var diType = ((GiDesktopItemType)this).item;
                        var item2_2 = ((GiDesktopItemType)obj).item;
                        return diType.CompareTo((object)item2_2, LanguagePrimitives.GenericComparer);
                }
            // The tags differ here, so the result is never zero. Its sign follows the case order
            // Gi_color, Gi_first_letter, Gi_color_name, GiDesktopItemType.
            return tag - objTag;
        }

        /// <summary>
        /// Casts the argument and delegates to the typed overload. An argument that is not a
        /// group_id makes the cast throw InvalidCastException. A null argument reaches the typed
        /// overload, which sorts this instance after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((group_id)obj);
        }

        /// <summary>
        /// Uses the same algorithm as CompareTo(group_id), but every payload comparison goes
        /// through the supplied comparer. This lets an outer structural comparison pass its
        /// comparer down into nested values. A non-group_id argument throws at the cast.
        /// </summary>
        public int CompareTo(object obj,IComparer comp)
        {
            if (this == null) return obj == null ? 0 : -1;
            if ((group_id)obj == null) return 1;

            var _tag = this._tag;
            var tag = ((group_id)obj)._tag;
            // As in the typed overload, a tag mismatch skips the payload switch and falls through
            // to the tag difference.
            if (_tag == tag)
                switch (Tag)
                {
                    case 0:
                        var item1 = ((Gi_color)this).item;
                        var item20 = ((Gi_color)(object)obj).item;

                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp,item1,item20);
                    case 1:
                        first_letter item1_1 = ((Gi_first_letter)this).item;
                        first_letter item2 = ((Gi_first_letter)obj).item;

                        return item1_1.CompareTo((object)item2, comp);
                    case 2:
                        var cn2 = ((Gi_color_name)this).item;
                        var item2_1 = ((Gi_color_name)(object)obj).item;

                        return cn2.CompareTo((object)item2_1, comp);
                    default:
                        var diType = ((GiDesktopItemType)this).item;
                        var item2_2 = ((GiDesktopItemType)obj).item;
                        return diType.CompareTo((object)item2_2, comp);
                }

            return _tag - tag;
        }
        /// <summary>
        /// Mixes the payload hash with the case tag as -1640531527 + itemHash + (tag &lt;&lt; 6) +
        /// (tag &gt;&gt; 2). The arithmetic is unchecked int, so it wraps on overflow. Tag 0 adds
        /// nothing, tag 1 adds 64, tag 2 adds 128 and tag 3 adds 192, so equal payload hashes in
        /// different cases produce different results. The supplied comparer is passed to the
        /// payload hash so that hashing matches Equals(object, IEqualityComparer).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null) return 0;

            var num1 = 0;

            switch (Tag)
            {
                case 0:
                    Gi_color gi_color = (Gi_color)this;
                    var num2 = 0;
                    // num2 holds this case's tag of 0, so both shift terms are zero and only the
                    // constant and the option's hash remain.
                    var num3 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp,gi_color.item) + (num2 << 6) + (num2 >> 2));
                    num1 = num3;
                    break;
                case 1:
                    Gi_first_letter gi_first_letter = (Gi_first_letter)this;
                    var num4 = 1;
                    // With num4 = 1, the term 1 << 6 adds 64 and 1 >> 2 adds 0.
                    var num5 = -1640531527 + (gi_first_letter.item.GetHashCode(comp) + (num4 << 6) + (num4 >> 2));
                    num1 = num5;
                    break;
                case 2:
                    Gi_color_name gi_color_name = (Gi_color_name)this;
                    var num6 = 2;
                    var num7 = -1640531527 + (gi_color_name.item.GetHashCode(comp) + (num6 << 6) + (num6 >> 2));
                    num1 = num7;
                    break;
                // Any tag not matched by cases 0 to 2 is hashed as the GiDesktopItemType case,
                // with 3 << 6 = 192 added.
                default:
                    GiDesktopItemType giDesktopItemType = (GiDesktopItemType)this;
                    var num8 = 3;
                    var num9 = -1640531527 + (giDesktopItemType.item.GetHashCode(comp) + (num8 << 6) + (num8 >> 2));
                    num1 = num9;
                    break;
            }
            return num1;
        }

        /// <summary>
        /// Hashes with the FSharp.Core generic equality comparer, so the result agrees with values
        /// that Equals treats as equal. The method is sealed, so the case subclasses cannot change
        /// it.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }


        /// <summary>
        /// Structural equality with a caller-supplied comparer. Null equals only null, and anything
        /// that is not a group_id is unequal. Different tags are unequal, and same-tag payloads are
        /// compared with comp, so nested values follow the caller's equality rules.
        /// </summary>
        public  bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null) return obj == null;
            var group_id = obj as group_id;
           
            // The as-cast yields null for both a null argument and a foreign type, so both cases
            // reach the final false.
            if (group_id != null)
            {
                var _tag = this._tag;
                var tag = group_id._tag;
                if (_tag == tag)
                    switch (Tag)
                    {
                        case 0:
                            var item1 = ((Gi_color)this).item;
                            var item20 = ((Gi_color)(object) group_id).item;
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, item1, item20);
                        case 1:
                            first_letter item1_1 = ((Gi_first_letter)this).item;
                            first_letter item2 = ((Gi_first_letter)(object)group_id).item;
                            return item1_1.Equals((object)item2, comp);
                        case 2:
                            var cn2 = ((Gi_color_name)this).item;
                            var item2_1 = ((Gi_color_name)(object)group_id).item;
                            return cn2.Equals((object)item2_1, comp);
                        default:
                            var diType = ((GiDesktopItemType)this).item;
                            var item2_2 = ((GiDesktopItemType)(object)group_id).item;
                            return diType.Equals((object)item2_2, comp);
                    }
                return false;
            }

            return false;
        }

        /// <summary>
        /// Typed equality without a comparer. After the same tag check, the optional int is
        /// compared with FSharp.Core generic equality, and the other payloads use their own Equals.
        /// </summary>
        public bool Equals(group_id obj)
        {
            if (this == null) return obj == null;

            if (obj != null)
            {
                var _tag = this._tag;
                var tag = obj._tag;
                if (_tag == tag)
                    switch (Tag)
                    {
                        case 0:
                            Gi_color gi_color1 = (Gi_color)this;
                            Gi_color gi_color2 = (Gi_color)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(gi_color1.item, gi_color2.item);
                        case 1:
                            Gi_first_letter gi_first_letter1 = (Gi_first_letter)this;
                            Gi_first_letter gi_first_letter2 = (Gi_first_letter)obj;
                            return gi_first_letter1.item.Equals( gi_first_letter2.item);
                        case 2:
                            Gi_color_name gi_color_name1 = (Gi_color_name)this;
                            Gi_color_name gi_color_name2 = (Gi_color_name)obj;
                            return gi_color_name1.item.Equals(gi_color_name2.item);
                        default:
                            GiDesktopItemType giDesktopItemType1 = (GiDesktopItemType)this;
                            GiDesktopItemType giDesktopItemType2 = (GiDesktopItemType)obj;
                            return giDesktopItemType1.item.Equals(giDesktopItemType2.item);
                    }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Any non-group_id argument, including null, gives false. Otherwise this delegates to the
        /// typed Equals, so both overloads agree.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var group_id = obj as group_id;
            if (group_id != null)
                return this.Equals(group_id);
            return false;
        }

        /// <summary>
        /// Case 0 of the union. Its base constructor call fixes tag 0, and its type proxy shows
        /// only Item in the debugger.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(GiColorDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Gi_color : group_id
        {
            /// <summary>
            /// The comparison, equality and hash methods read this field directly, and Item is its
            /// public read-only view.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<int> item;

            [DebuggerNonUserCode]
            internal Gi_color(FSharpOption<int> item) : base(0)
            {
                this.item = item;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FSharpOption<int> Item
            {
                [DebuggerNonUserCode]
                get { return this.item; }
            }
        }
        /// <summary>
        /// Case 1 of the union. It wraps a first_letter, and the base constructor call fixes tag 1.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(GiFirstLetterDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Gi_first_letter :group_id
        {
            /// <summary>
            /// This payload is compared and hashed through first_letter's own comparer-taking
            /// methods.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly first_letter item;
            [DebuggerNonUserCode]
            internal Gi_first_letter(first_letter item) : base(1)
            {
                this.item = item;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public first_letter Item
            {
                [DebuggerNonUserCode]
                get { return this.item; }
            }
        }
        /// <summary>
        /// Case 2 of the union. It wraps a cn2, and the base constructor call fixes tag 2.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(GiColorNameDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Gi_color_name : group_id
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly cn2 item;

            [DebuggerNonUserCode]
            internal Gi_color_name(cn2 item) : base(2)
            {
                this.item = item;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public cn2 Item
            {
                [DebuggerNonUserCode]
                get { return this.item; }
            }
        }
        /// <summary>
        /// Case 3 of the union. It wraps a DiType, and the base constructor call fixes tag 3. This
        /// is also the case that the default switch branches assume.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(GiDesktopItemTypeDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class GiDesktopItemType:group_id
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly DiType item;

            [DebuggerNonUserCode]
            internal GiDesktopItemType(DiType item) : base(3)
            {
                this.item = item;

            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public DiType Item
            {
                [DebuggerNonUserCode]
                get { return this.item; }
            }
        }
        /// <summary>
        /// Debugger view for Gi_color that exposes just the payload, so the hidden item field and
        /// tag are not shown twice.
        /// </summary>
        [CompilerGenerated]
        internal class GiColorDebugTypeProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal Gi_color _obj;
            [DebuggerNonUserCode]
            public GiColorDebugTypeProxy(Gi_color obj)
            {
                this._obj = obj;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FSharpOption<int> Item
            {
                [DebuggerNonUserCode]
                get { return this._obj.item; }
            }
        }
        /// <summary>
        /// Debugger view for Gi_first_letter that exposes its first_letter payload as Item.
        /// </summary>
        [CompilerGenerated]
        internal class GiFirstLetterDebugTypeProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal Gi_first_letter _obj;

            [DebuggerNonUserCode]
            public GiFirstLetterDebugTypeProxy(Gi_first_letter obj)
            {
                this._obj = obj;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public first_letter Item
            {
                [DebuggerNonUserCode]
                get { return _obj.item; }
            }
        }
        /// <summary>
        /// Debugger view for Gi_color_name that exposes its cn2 payload as Item.
        /// </summary>
        [CompilerGenerated]
        internal class GiColorNameDebugTypeProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal Gi_color_name _obj;

            [DebuggerNonUserCode]
            public GiColorNameDebugTypeProxy(Gi_color_name obj)
            {
                this._obj = obj;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public cn2 Item
            {
                [DebuggerNonUserCode]
                get { return this._obj.item; }
            }
        }

        /// <summary>
        /// Debugger view for GiDesktopItemType that exposes its DiType payload as Item.
        /// </summary>
        [CompilerGenerated]
        internal class GiDesktopItemTypeDebugTypeProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal GiDesktopItemType _obj;

            [DebuggerNonUserCode]
            public GiDesktopItemTypeDebugTypeProxy(GiDesktopItemType obj)
            {
                this._obj = obj;
            }
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public DiType Item
            {
                [DebuggerNonUserCode]
                get { return this._obj.item; }
            }
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public  sealed partial class compact_sort : IEquatable<compact_sort>, IStructuralEquatable, IComparable<compact_sort>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The tag is 0 for Cs_recent_usage and 1 for Cs_recent_link. The shown cases carry no
        /// payload, so the tag is their whole identity.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Each payload-free case is created once here and returned by its static property, so
        /// repeated reads of Cs_recent_usage yield the same instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly compact_sort _unique_Cs_recent_usage = new compact_sort(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly compact_sort _unique_Cs_recent_link = new compact_sort(1);

        /// <summary>
        /// The internal constructor stores the tag only. Outside code reaches cases through the
        /// static properties rather than by constructing them.
        /// </summary>
        [DebuggerNonUserCode]
        internal compact_sort(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Returns the cached tag 0 instance and never allocates.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static compact_sort Cs_recent_usage
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_Cs_recent_usage; }
        }

        /// <summary>
        /// Tests the tag rather than the reference, so an instance built with tag 0 through the
        /// internal constructor still counts as this case.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCs_recent_usage
        {
            [DebuggerNonUserCode]
            get { return this.Tag == 0; }
        }

        /// <summary>
        /// Returns the cached tag 1 instance, which is shared by every caller.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static compact_sort Cs_recent_link
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_Cs_recent_link; }
        }

    }

}
