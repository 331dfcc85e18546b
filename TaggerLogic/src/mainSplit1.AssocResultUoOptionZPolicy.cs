/*
 * Defines small closed union types together with the equality, ordering, hashing and text forms
 * they use. For assoc_result it adds the field-less _Ar_paths_too_long case and three debugger
 * view classes, each of which wraps a case instance. uo_option is a sealed two-case type whose
 * cases are two shared instances with tags 0 and 1, so its comparison, hashing and equality all
 * come down to comparing those tags. z_policy is abstract, with one shared _Zp_view_all instance
 * and a Zp_given subclass that carries a double. Its comparison and equality first match the case
 * (view_all as 0, given as 1) and only then compare the carried double.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

public static partial class mainSplit1
{
    public abstract partial class assoc_result : IEquatable<assoc_result>, IComparable<assoc_result>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// This case of assoc_result holds no data, and the debugger shows it through
        /// PathsTooLongResultCase.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(PathsTooLongResultCase))]
        internal class _Ar_paths_too_long : assoc_result
        {
            /// <summary>
            /// The constructor is internal, so only code in this assembly can create this case.
            /// </summary>
            [DebuggerNonUserCode]
            internal _Ar_paths_too_long()
            {
            }
        }

        /// <summary>
        /// Debugger view over an ArOk instance that shows only its item, under the name Item.
        /// </summary>
        [CompilerGenerated]
        internal class OkResultCase
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ArOk _obj;

            [DebuggerNonUserCode]
            public OkResultCase(ArOk obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public AssocItem Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Reads the wrapped case's item field directly, so the view shows whatever the
                    // case holds at that moment.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for _Ar_aborted_by_user; it keeps the instance but exposes no members, so
        /// the case shows with no fields.
        /// </summary>
        [CompilerGenerated]
        internal class AbortedResultCase
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Ar_aborted_by_user _obj;

            [DebuggerNonUserCode]
            public AbortedResultCase(_Ar_aborted_by_user obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Debugger view for _Ar_paths_too_long; like the aborted view, it has no members to show.
        /// </summary>
        [CompilerGenerated]
        internal class PathsTooLongResultCase
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Ar_paths_too_long _obj;

            [DebuggerNonUserCode]
            public PathsTooLongResultCase(_Ar_paths_too_long obj)
            {
                _obj = obj;
            }
        }
    }

    /// <summary>
    /// A two-case value type carried as a class; the whole identity of a value is its integer tag.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class uo_option : IEquatable<uo_option>, IComparable<uo_option>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// 0 means Uoo_solo_fondale and 1 means Uoo_tutti, and every comparison, hash and equality
        /// below reads only this field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Shared instance created once at type initialisation; the Uoo_solo_fondale property hands
        /// it out instead of allocating a new value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly uo_option _unique_Uoo_solo_fondale = new uo_option(0);

        /// <summary>
        /// Shared instance for tag 1, returned by Uoo_tutti.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly uo_option _unique_Uoo_tutti = new uo_option(1);

        /// <summary>
        /// Stores the tag without checking its range; the two shared instances pass 0 and 1.
        /// </summary>
        [DebuggerNonUserCode]
        internal uo_option(int _tag)
        {
            this._tag = _tag;
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static uo_option Uoo_solo_fondale
        {
            // Returns the same object on every call, so reference checks work for values obtained
            // here, although Equals compares tags in any case.
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Uoo_solo_fondale;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsUoo_solo_fondale
        {
            [DebuggerNonUserCode]
            get
            {
                // Tests the tag rather than the reference, so any instance with tag 0 counts as
                // this case.
                return Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static uo_option Uoo_tutti
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return _unique_Uoo_tutti;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsUoo_tutti
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        [CompilerGenerated]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Debugger text built with F# printf structured formatting using the "%+0.8A" format.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<uo_option, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Uses F# "%+A" structured formatting, which prints the case name.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<uo_option, string>, global::Microsoft.FSharp.Core.Unit, string, string, uo_option>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders values by tag difference. For example, Uoo_solo_fondale.CompareTo(Uoo_tutti)
        /// gives 0 - 1 = -1 and the reverse gives 1. A null argument sorts before any instance, so
        /// the result is 1.
        /// </summary>
        public int CompareTo(uo_option obj)
        {
            if (this == null)
            {
                if (obj == null)
                {
                    return 0;
                }
                return -1;
            }
            int result;
            if (obj != null)
            {
                int i = _tag;
                int tag = obj._tag;
                if (i == tag)
                {
                    result = 0;
                }
                else
                {
                    // Tags are only 0 or 1 for the shared instances, so the difference stays
                    // within -1..1.
                    result = i - tag;
                }
            }
            else
            {
                result = 1;
            }
            return result;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is of another type; null casts to
            // null, and the result is then 1.
            return CompareTo((uo_option)obj);
        }

        /// <summary>
        /// Orders exactly like CompareTo(uo_option), by tag difference alone.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // Like the single-argument overload, this throws InvalidCastException when obj is not
            // a uo_option.
            uo_option uo_option = (uo_option)obj;
            if (this == null)
            {
                if ((uo_option)obj == null)
                {
                    return 0;
                }
                return -1;
            }
            int result;
            if ((uo_option)obj != null)
            {
                int i = _tag;
                int tag = uo_option._tag;
                if (i == tag)
                {
                    result = 0;
                }
                else
                {
                    result = i - tag;
                }
            }
            else
            {
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// The hash is the tag itself, so it is 0 or 1 for the two cases, and equal values always
        /// hash alike.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int result;
            if (this != null)
            {
                result = _tag;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        public sealed override int GetHashCode()
        {
            // Delegates to the comparer-taking overload with F# generic equality; the result is
            // still just the tag.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns true only when obj is a uo_option with the same tag; null or an object of
        /// another type gives false.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            bool result;
            if (this != null)
            {
                if (obj is uo_option uo_option)
                {
                    int i = _tag;
                    int tag = uo_option._tag;
                    result = i == tag;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = obj == null;
            }
            return result;
        }

        /// <summary>
        /// Compares tags, so two distinct instances that share a tag are equal.
        /// </summary>
        public bool Equals(uo_option obj)
        {
            bool result;
            if (this != null)
            {
                if (obj != null)
                {
                    int i = _tag;
                    int tag = obj._tag;
                    result = i == tag;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = obj == null;
            }
            return result;
        }

        public sealed override bool Equals(object obj)
        {
            // The `as` conversion turns null and other types into null, so those return false
            // instead of throwing.
            uo_option uo_option = obj as uo_option;
            if (uo_option != null)
            {
                return Equals(uo_option);
            }
            return false;
        }
    }

    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class z_policy : IEquatable<z_policy>, IComparable<z_policy>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// Field-less case of z_policy; code outside this assembly reaches it only through the
        /// shared Zp_view_all instance.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ViewAllPolicyCase))]
        internal class _Zp_view_all : z_policy
        {
            [DebuggerNonUserCode]
            internal _Zp_view_all()
            {
            }
        }

        /// <summary>
        /// This case carries one double. Because its constructor is internal, outside code creates
        /// it through NewZp_given.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(GivenPolicyCase))]
        public class Zp_given : z_policy
        {
            /// <summary>
            /// Payload that is compared, hashed and equated after the case check; it may be any
            /// double, including NaN.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public double Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }

            [DebuggerNonUserCode]
            internal Zp_given(double item)
            {
                this.item = item;
            }
        }

        [CompilerGenerated]
        internal class ViewAllPolicyCase
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Zp_view_all _obj;

            [DebuggerNonUserCode]
            public ViewAllPolicyCase(_Zp_view_all obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Single shared view_all instance. Zp_view_all always returns it, but IsZp_view_all tests
        /// the runtime type, so any _Zp_view_all instance counts.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly z_policy _unique_Zp_view_all = new _Zp_view_all();

        /// <summary>
        /// The internal constructor confines subclasses, and so the set of cases, to this assembly.
        /// </summary>
        [DebuggerNonUserCode]
        internal z_policy()
        {
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static z_policy Zp_view_all
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Zp_view_all;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsZp_view_all
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _Zp_view_all;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static z_policy NewZp_given(double item)
        {
            // Each call allocates a new object, but equality compares the double, so two calls
            // with 2.5 are equal without being the same reference.
            return new Zp_given(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsZp_given
        {
            [DebuggerNonUserCode]
            get
            {
                // A type test, so a Zp_given obtained from anywhere qualifies.
                return this is Zp_given;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int result;
                // Derived from the runtime type: any instance that is not Zp_given reports 0.
                if (this is Zp_given)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        [CompilerGenerated]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<z_policy, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<z_policy, string>, global::Microsoft.FSharp.Core.Unit, string, string, z_policy>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders case first and payload second. Example: Zp_view_all against NewZp_given(0.0)
        /// gives 0 - 1 = -1, and NewZp_given(1.5) against NewZp_given(3.0) gives -1. Two view_all
        /// values give 0, and a null argument gives 1.
        /// </summary>
        public int CompareTo(z_policy obj)
        {
            if (this == null)
            {
                if (obj == null)
                {
                    return 0;
                }
                return -1;
            }
            int result;
            if (obj != null)
            {
                int num;
                if (this is Zp_given)
                {
                    num = 1;
                }
                else
                {
                    num = 0;
                }
                int num2;
                if (obj is Zp_given)
                {
                    num2 = 1;
                }
                else
                {
                    num2 = 0;
                }
                if (num == num2)
                {
                    if (this is Zp_given)
                    {
                        Zp_given zp_given = (Zp_given)this;
                        Zp_given zp_given2 = (Zp_given)obj;
                        // Used only in the NaN fallback at the end of this branch.
                        global::System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                        double item = zp_given.item;
                        double item2 = zp_given2.item;
                        if (item < item2)
                        {
                            return -1;
                        }
                        if (item > item2)
                        {
                            return 1;
                        }
                        if (item == item2)
                        {
                            return 0;
                        }
                        // Reached only when neither <, > nor == holds, which for doubles means at
                        // least one side is NaN. The result then comes from F# generic comparison
                        // with GenericComparer.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, item, item2);
                    }
                    // Both values are view_all, which carries no data, so they are equal.
                    return 0;
                }
                result = num - num2;
            }
            else
            {
                result = 1;
            }
            return result;
        }

        public int CompareTo(object obj)
        {
            // Throws InvalidCastException for objects that are not z_policy; null yields 1.
            return CompareTo((z_policy)obj);
        }

        /// <summary>
        /// Gives the same order as CompareTo(z_policy), except that the NaN fallback uses the
        /// supplied comp instead of LanguagePrimitives.GenericComparer.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            z_policy z_policy = (z_policy)obj;
            if (this == null)
            {
                if ((z_policy)obj == null)
                {
                    return 0;
                }
                return -1;
            }
            int result;
            if ((z_policy)obj != null)
            {
                int num;
                if (this is Zp_given)
                {
                    num = 1;
                }
                else
                {
                    num = 0;
                }
                int num2;
                if (z_policy is Zp_given)
                {
                    num2 = 1;
                }
                else
                {
                    num2 = 0;
                }
                if (num == num2)
                {
                    if (this is Zp_given)
                    {
                        Zp_given zp_given = (Zp_given)this;
                        Zp_given zp_given2 = (Zp_given)z_policy;
                        double item = zp_given.item;
                        double item2 = zp_given2.item;
                        if (item < item2)
                        {
                            return -1;
                        }
                        if (item > item2)
                        {
                            return 1;
                        }
                        if (item == item2)
                        {
                            return 0;
                        }
                        // Reached only when one of the doubles is NaN, and that comparison is
                        // settled by comp.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, item, item2);
                    }
                    return 0;
                }
                result = num - num2;
            }
            else
            {
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// view_all hashes to 0. Zp_given mixes the double's hash from comp into a fixed seed, so
        /// equal payloads give equal hashes.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int result;
            if (this != null)
            {
                int num = 0;
                if (this is Zp_given)
                {
                    Zp_given zp_given = (Zp_given)this;
                    num = 1;
                    // With num = 1, (1 << 6) + (1 >> 2) is 64 + 0 = 64, so the result is
                    // -1640531527 + hash(item) + 64.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, zp_given.item) + ((num << 6) + (num >> 2)));
                    result = num;
                }
                else
                {
                    // In this branch the value is not Zp_given, so the result is 0.
                    if (this is Zp_given)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }
                }
            }
            else
            {
                result = 0;
            }
            return result;
        }

        public sealed override int GetHashCode()
        {
            // Uses F# generic equality to hash the double.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The cases must match first. Two given values are then equal only when their doubles are
        /// ==, so two NaN payloads are unequal here, unlike in Equals(z_policy).
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            bool result;
            if (this != null)
            {
                // Null and objects that are not z_policy end up here and give false.
                if (!(obj is z_policy that))
                {
                    result = false;
                }
                else
                {
                    int num;
                    if (this is Zp_given)
                    {
                        num = 1;
                    }
                    else
                    {
                        num = 0;
                    }
                    int num2;
                    if (that is Zp_given)
                    {
                        num2 = 1;
                    }
                    else
                    {
                        num2 = 0;
                    }
                    if (num == num2)
                    {
                        if (this is Zp_given)
                        {
                            Zp_given zp_given = (Zp_given)this;
                            Zp_given zp_given2 = (Zp_given)that;
                            result = zp_given.item == zp_given2.item;
                        }
                        else
                        {
                            // Both values are view_all, which has no payload, so they are equal.
                            result = true;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = obj == null;
            }
            return result;
        }

        /// <summary>
        /// Same case test as the other Equals, but for doubles it treats NaN as equal to NaN.
        /// </summary>
        public bool Equals(z_policy obj)
        {
            bool result;
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    if (this is Zp_given)
                    {
                        num = 1;
                    }
                    else
                    {
                        num = 0;
                    }
                    int num2;
                    if (obj is Zp_given)
                    {
                        num2 = 1;
                    }
                    else
                    {
                        num2 = 0;
                    }
                    if (num == num2)
                    {
                        if (this is Zp_given)
                        {
                            Zp_given zp_given = (Zp_given)this;
                            Zp_given zp_given2 = (Zp_given)obj;
                            double item = zp_given.item;
                            double item2 = zp_given2.item;
                            // Covers ordinary equal values, and also 0.0 against -0.0, because ==
                            // treats them as equal.
                            if (item == item2)
                            {
                                return true;
                            }
                            // item != item holds only for NaN, so a NaN payload equals the other
                            // one exactly when that one is NaN too. For example,
                            // NewZp_given(double.NaN).Equals(NewZp_given(double.NaN)) is true.
                            if (item != item)
                            {
                                return !(item2 == item2);
                            }
                            return false;
                        }
                        return true;
                    }
                    return false;
                }
                // A null argument is never equal to an instance.
                return false;
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            // Null and non-z_policy objects give false. Matching objects go through
            // Equals(z_policy), so NaN payloads count as equal here.
            z_policy z_policy = obj as z_policy;
            if (z_policy != null)
            {
                return Equals(z_policy);
            }
            return false;
        }
    }
}
