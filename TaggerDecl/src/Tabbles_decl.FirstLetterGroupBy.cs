/*
 * Defines three F# union types for C# callers: first_letter, group_by and cn2. Each type has a
 * static property or New... factory for each case, Is... properties and, for the first two, a Tag.
 * Cases without data are shared singleton instances built in static fields. first_letter and cn2
 * carry data in per-case subclasses, while group_by stores one integer tag. Equality, hashing and
 * ordering are structural, so values can serve as dictionary keys and sort keys. UIElementDowncast
 * wraps an unchecked cast from object to UIElement as an F# function value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    /// <summary>
    /// An F# function value that can be passed where FSharp.Core code expects an object -&gt;
    /// UIElement mapping. It holds no state, so one instance can be reused freely.
    /// </summary>
    [Serializable]
    internal sealed class UIElementDowncast : FSharpFunc<object, UIElement>
    {
        [DebuggerNonUserCode]
        internal UIElementDowncast()
        {
        }

        public override UIElement Invoke(object o)
        {
            // The F# downcast: a null object gives a null element, anything else must be a
            // UIElement.
            return (UIElement) o;
        }
    }

    /// <summary>
    /// Two-case union. The non-alpha case is one shared instance with no data, and the alpha case
    /// is a subclass that holds one char. Subclass type alone decides the case: Tag, Is...
    /// properties, comparison and equality all test with "is Fl_alpha".
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class first_letter : IEquatable<first_letter>, IStructuralEquatable, IComparable, IComparable<first_letter>, IStructuralComparable
    {
        /// <summary>
        /// Created once when the type is initialised, so every read of Fl_non_alpha returns this
        /// same object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly first_letter _unique_Fl_non_alpha = new _Fl_non_alpha();

        [DebuggerNonUserCode]
        internal first_letter()
        {
        }

        /// <summary>
        /// Returns the shared singleton rather than allocating, so reference checks on the
        /// non-alpha case also succeed, although Equals does not rely on that.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static first_letter Fl_non_alpha
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Fl_non_alpha;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFl_non_alpha
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _Fl_non_alpha;
            }
        }

        /// <summary>
        /// Allocates a new Fl_alpha on every call. Two calls with the same char give distinct
        /// objects that are still Equal and hash alike. The char is stored as given, with no check
        /// that it is a letter.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static first_letter NewFl_alpha(char item)
        {
            return new Fl_alpha(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFl_alpha
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Fl_alpha;
            }
        }

        /// <summary>
        /// 0 for the non-alpha case and 1 for the alpha case, matching the UnionCase indexes on the
        /// two constructors.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return (this is Fl_alpha ? 1 : 0);
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Backs the DebuggerDisplay attribute. "%+0.8A" is F# structured formatting, which
            // prints the case name and its char.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<first_letter, string>, Unit, string, string, first_letter>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // "%+A" prints the value the way F# would, e.g. the case name followed by the quoted
            // char for an alpha value.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<first_letter, string>, Unit, string, string, first_letter>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case first, then by char. Null sorts before any value, the non-alpha case
        /// before every alpha case, and alpha values by the ordinal char code.
        /// </summary>
        public int CompareTo(first_letter obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Turns each side's case into its index (0 non-alpha, 1 alpha) so cases
                    // compare before any payload is read.
                    int num = !(this is Fl_alpha) ? 0 : 1;
                    int num2 = !(obj is Fl_alpha) ? 0 : 1;
                    if (num == num2)
                    {
                        if (this is Fl_alpha)
                        {
                            // Both casts succeed here because the indexes matched and this side is
                            // alpha.
                            var fl_alpha = (Fl_alpha)(object)this;
                            var fl_alpha2 = (Fl_alpha)(object)obj;
                            var genericComparer = LanguagePrimitives.GenericComparer;
                            char c = fl_alpha.item;
                            char c2 = fl_alpha2.item;
                            // Plain char comparison, so ordering is case-sensitive and by code:
                            // 'B' (66) sorts before 'a' (97), and comparing 'a' with 'B' returns
                            // 1.
                            if (c < c2)
                            {
                                return -1;
                            }
                            return (c > c2 ? 1 : 0);
                        }
                        return 0;
                    }
                    // Different cases: gives -1 when this is non-alpha and obj is alpha, and 1 the
                    // other way round.
                    return num - num2;
                }
                // A non-null value sorts after a null argument.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// The cast throws InvalidCastException for an argument that is not a first_letter. A null
        /// argument is passed through and, per the typed overload, yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((first_letter)obj);
        }
        /// <summary>
        /// Same ordering as the typed overload, including the cast that throws for a foreign type.
        /// Chars are compared directly here too.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            first_letter first_letter = (first_letter)obj;
            if (this != null)
            {
                if (first_letter != null)
                {
                    int num = !(this is Fl_alpha) ? 0 : 1;
                    int num2 = !(first_letter is Fl_alpha) ? 0 : 1;
                    if (num == num2)
                    {
                        if (this is Fl_alpha)
                        {
                            Fl_alpha fl_alpha = (Fl_alpha)(object)this;
                            Fl_alpha fl_alpha2 = (Fl_alpha)(object)first_letter;
                            char c = fl_alpha.item;
                            char c2 = fl_alpha2.item;
                            if (c < c2)
                            {
                                return -1;
                            }
                            return (c > c2 ? 1 : 0);
                        }
                        return 0;
                    }
                    return num - num2;
                }
                return 1;
            }
            if (first_letter != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Non-alpha values hash to 0. Alpha values mix the char into a fixed seed, so different
        /// letters give different hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is Fl_alpha)
                {
                    Fl_alpha fl_alpha = (Fl_alpha)(object)this;
                    num = 1;
                    int num2 = -1640531527;
                    char c = fl_alpha.item;
                    // Worked example for 'A' (65): ((65 << 16) | 65) is 4259905 and ((1 << 6) + (1
                    // >> 2)) is 64. The sum with -1640531527 is -1636271558.
                    num = num2 + ((c << 16) | c) + ((num << 6) + (num >> 2));
                    return num;
                }
                // Reached only for the non-alpha case, so this evaluates to 0.
                return (this is Fl_alpha ? 1 : 0);
            }
            return 0;
        }

        /// <summary>
        /// Routes through the structural hash with F#'s generic comparer so both hash paths agree
        /// with Equals.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Same rules as the typed Equals. An argument of another type, or null when this is not
        /// null, gives false instead of throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                first_letter first_letter = obj as first_letter;
                if (first_letter != null)
                {
                    int num = !(this is Fl_alpha) ? 0 : 1;
                    int num2 = !(first_letter is Fl_alpha) ? 0 : 1;
                    if (num == num2)
                    {
                        // Same case and both alpha: equal exactly when the chars are identical, so
                        // 'a' and 'A' differ.
                        if (this is Fl_alpha)
                        {
                            Fl_alpha fl_alpha = (Fl_alpha)(object)this;
                            Fl_alpha fl_alpha2 = (Fl_alpha)(object)first_letter;
                            return fl_alpha.item == fl_alpha2.item;
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Two non-alpha values are always equal, even as separate objects. Two alpha values are
        /// equal only when their chars match.
        /// </summary>
        public bool Equals(first_letter obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = !(this is Fl_alpha) ? 0 : 1;
                    int num2 = !(obj is Fl_alpha) ? 0 : 1;
                    if (num == num2)
                    {
                        if (this is Fl_alpha)
                        {
                            Fl_alpha fl_alpha = (Fl_alpha)(object)this;
                            Fl_alpha fl_alpha2 = (Fl_alpha)(object)obj;
                            return fl_alpha.item == fl_alpha2.item;
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Anything that is not a first_letter, including null, is unequal. Otherwise the typed
        /// Equals decides.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            first_letter obj2 = obj as first_letter;
            if (obj2 != null)
            {
                return Equals(obj2);
            }
            return false;
        }

        /// <summary>
        /// Internal, so callers get this case only through Fl_non_alpha and never build a second
        /// instance.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(FlNonAlphaDebugView))]
        internal class _Fl_non_alpha : first_letter
        {
            [DebuggerNonUserCode]
            internal _Fl_non_alpha()
            {
            }
        }

        /// <summary>
        /// Public so callers can downcast after checking IsFl_alpha and read Item. The constructor
        /// is internal, so NewFl_alpha is the only way to create one from outside.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(FlAlphaDebugView))]
        public class Fl_alpha : first_letter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly char item;

            [DebuggerNonUserCode]
            internal Fl_alpha(char item)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public char Item => item;
        }

        /// <summary>
        /// Debugger proxy for the non-alpha case. Its one field is hidden, so the case shows no
        /// members.
        /// </summary>
        [SpecialName]
        internal class FlNonAlphaDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Fl_non_alpha _obj;

            [DebuggerNonUserCode]
            public FlNonAlphaDebugView(_Fl_non_alpha obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Debugger proxy that shows only the stored char as Item in watch windows.
        /// </summary>
        [SpecialName]
        internal class FlAlphaDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Fl_alpha _obj;

            [DebuggerNonUserCode]
            public FlAlphaDebugView(Fl_alpha obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public char Item => _obj.item;
        }
    }

    /// <summary>
    /// A four-case union with no payloads. Each case is one object told apart by _tag, so the class
    /// is sealed and needs no subclasses.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class group_by : IEquatable<group_by>, IStructuralEquatable, IComparable, IComparable<group_by>, IStructuralComparable
    {
        /// <summary>
        /// Case index 0 to 3. Equality, hashing and ordering read nothing else.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// One shared instance per case, each built with its case index. The static properties
        /// below return these objects.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly group_by _unique_Gb_color = new group_by(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly group_by _unique_Gb_first_letter = new group_by(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly group_by _unique_Gb_color_name = new group_by(2);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly group_by _unique_GbDesktopItemType = new group_by(3);

        /// <summary>
        /// Internal, so outside code can only use the four singletons. Any group_by with the same
        /// tag compares equal regardless of identity.
        /// </summary>
        [DebuggerNonUserCode]
        internal group_by(int _tag)
        {
            this._tag = _tag;
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static group_by Gb_color
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Gb_color;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGb_color
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static group_by Gb_first_letter
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return _unique_Gb_first_letter;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGb_first_letter
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static group_by Gb_color_name
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get
            {
                return _unique_Gb_color_name;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGb_color_name
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 2;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static group_by GbDesktopItemType
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get
            {
                return _unique_GbDesktopItemType;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGbDesktopItemType
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 3;
            }
        }

        /// <summary>
        /// The same integer as _tag. The Is... properties compare it with their case index.
        /// </summary>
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

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<group_by, string>, Unit, string, string, group_by>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<group_by, string>, Unit, string, string, group_by>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case index, with null sorting first. The difference is returned, so Gb_color
        /// (0) against GbDesktopItemType (3) gives -3, not just -1.
        /// </summary>
        public int CompareTo(group_by obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = _tag;
                    int num2 = obj._tag;
                    if (num == num2)
                    {
                        return 0;
                    }
                    return num - num2;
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
        /// Throws InvalidCastException for an argument that is not a group_by. A null argument
        /// yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((group_by)obj);
        }
        /// <summary>
        /// Same ordering as the typed overload, after the same cast of obj.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            group_by group_by = (group_by)obj;
            if (this != null)
            {
                if (group_by != null)
                {
                    int num = _tag;
                    int num2 = group_by._tag;
                    if (num == num2)
                    {
                        return 0;
                    }
                    return num - num2;
                }
                return 1;
            }
            if (group_by != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// The hash is the case index itself, 0 to 3, so the four cases never collide.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return _tag;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Equal exactly when the other object is a group_by with the same tag. Another type or
        /// null gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                group_by group_by = obj as group_by;
                if (group_by != null)
                {
                    int num = _tag;
                    int num2 = group_by._tag;
                    return num == num2;
                }
                return false;
            }
            return obj == null;
        }

        public bool Equals(group_by obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = _tag;
                    int num2 = obj._tag;
                    return num == num2;
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// A null or foreign-type argument returns false before the typed comparison runs.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            group_by obj2 = obj as group_by;
            if (obj2 != null)
            {
                return Equals(obj2);
            }
            return false;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class cn2 : IEquatable<cn2>, IStructuralEquatable, IComparable, IComparable<cn2>, IStructuralComparable
    {
        /// <summary>
        /// Shared instance for the case with no data at index 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly cn2 _unique_Cn2_items_whose_color_has_no_name = new _Cn2_items_whose_color_has_no_name();

        /// <summary>
        /// Shared instance for the case with no data at index 2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly cn2 _unique_Cn2_items_without_color = new _Cn2_items_without_color();

        [DebuggerNonUserCode]
        internal cn2()
        {
        }

        /// <summary>
        /// The case at index 0 carries a string and an int. Each call allocates a new instance
        /// holding both values as given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static cn2 NewCn2_items_whose_color_has_name_and_id(string item1, int item2)
        {
            return new Cn2_items_whose_color_has_name_and_id(item1, item2);
        }

        /// <summary>
        /// A type test on the subclass, just as first_letter does for its alpha case.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCn2_items_whose_color_has_name_and_id
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Cn2_items_whose_color_has_name_and_id;
            }
        }

        /// <summary>
        /// Always returns the single instance created in the static field above.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static cn2 Cn2_items_whose_color_has_no_name
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return _unique_Cn2_items_whose_color_has_no_name;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCn2_items_whose_color_has_no_name
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _Cn2_items_whose_color_has_no_name;
            }
        }

        /// <summary>
        /// Always returns the single instance created in the static field above, the case at index
        /// 2.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static cn2 Cn2_items_without_color
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get
            {
                return _unique_Cn2_items_without_color;
            }
        }
    }
}
