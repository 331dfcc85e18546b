/*
 * Defines two tagged-union style types, each carrying its own equality, ordering, hashing and text
 * formatting. The abstract cn2 has three cases, told apart through Tag: 0 for the named-colour
 * case, which holds a string and an int, 1 for the case whose colour has no name, and 2 for the
 * case without colour. The last two hold no data, so only the named case compares its fields.
 * DiType holds a single integer tag from 0 to 4, exposed through five static instances, and every
 * comparison, equality test and hash works on that tag alone. Both types format through F#
 * structured %A printing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    public abstract partial class cn2 : IEquatable<cn2>, IStructuralEquatable, IComparable<cn2>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Checks the runtime type rather than Tag, so it stays true for any subclass of the
        /// no-colour case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsCn2_items_without_color
        {
            [DebuggerNonUserCode] get { return this is _Cn2_items_without_color; }
        }

        /// <summary>
        /// Derived from the runtime type, not stored. Any instance that is neither of the two
        /// field-less cases gets 0, which is the value the named case relies on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                // Checked first, so a type deriving from both hierarchies could not report 1.
                if (this is _Cn2_items_without_color)
                {
                    return 2;
                }
                if (this is _Cn2_items_whose_color_has_no_name)
                {
                    return 1;
                }
                // Reached by the named-colour case.
                return 0;
            }
        }

        /// <summary>
        /// Backs the DebuggerDisplay attribute on the case classes. It differs from ToString only
        /// in the format flags passed to the F# printer.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<cn2, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses F# %A printing, so the text shows the case and its fields rather than the class
        /// name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<cn2, string>, Unit, string, string, cn2>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by Tag and then, for two named cases, by the string field and then the int
        /// field. A null argument sorts before any instance.
        /// </summary>
        public int CompareTo(cn2 obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int tag = Tag;
                    int otherTag = obj.Tag;
                    // Instances with different tags never reach the field comparison.
                    if (tag == otherTag)
                    {
                        // Equal tags of 0 mean both sides are the named case, so the cast of obj
                        // below relies on the tag check.
                        var self = this as Cn2_items_whose_color_has_name_and_id;
                        if (self != null)
                        {
                            var other = (Cn2_items_whose_color_has_name_and_id)obj;
                            // Ordinal, so the order depends on character codes and ignores
                            // culture. For example, "B" sorts before "a", because 66 is less than
                            // 97.
                            int byName = string.CompareOrdinal(self.item1, other.item1);
                            if (byName != 0)
                            {
                                return byName;
                            }
                            // Compared with relational operators, not by subtraction, so extreme
                            // values such as int.MinValue against 1 cannot overflow into a wrong
                            // sign.
                            if (self.item2 < other.item2)
                            {
                                return -1;
                            }
                            return self.item2 > other.item2 ? 1 : 0;
                        }
                        // The field-less cases have no data, so two of them with the same tag are
                        // equal in order.
                        return 0;
                    }
                    // A difference of small tags (0 to 2), so it cannot overflow. For example, a
                    // no-colour case (2) against a named case (0) gives 2, so the named case sorts
                    // first.
                    return tag - otherTag;
                }
                // A non-null instance sorts after null.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Throws InvalidCastException for an argument that is not an cn2; null passes the
        /// cast and compares as smaller.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((cn2)obj);
        }

        /// <summary>
        /// The supplied comparer is not used, so the order is the same as CompareTo(cn2).
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((cn2)obj);
        }

        /// <summary>
        /// For the named case, mixes the int field and then the string's hash into a running value.
        /// Every other case hashes to its Tag. The comparer argument is not consulted.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var named = this as Cn2_items_whose_color_has_name_and_id;
                if (named != null)
                {
                    int hash = 0;
                    // With hash starting at 0, the shift terms vanish, so this step gives
                    // -1640531527 + item2. For example, item2 = 5 gives -1640531522.
                    hash = -1640531527 + (named.item2 + ((hash << 6) + (hash >> 2)));
                    // A null string contributes 0 instead of throwing.
                    int nameHash = named.item1 != null ? named.item1.GetHashCode() : 0;
                    // Shifting the previous value left by 6 and right by 2 spreads its bits before
                    // the string hash is added. Integer arithmetic wraps silently on overflow,
                    // since the code does not ask for checked arithmetic.
                    hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                // Field-less cases hash to 1 or 2, which matches Equals treating all instances of
                // one such case as equal.
                return Tag;
            }
            return 0;
        }

        /// <summary>
        /// Sealed, so subclasses cannot override it and drift away from Equals. It delegates to the
        /// comparer overload, whose argument is not used.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is ignored. Anything that is not an cn2, including null, is unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var other = obj as cn2;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Equal when the tags match and, for the named case, both fields match too. This is
        /// consistent with GetHashCode, because equal fields give equal hashes.
        /// </summary>
        public bool Equals(cn2 obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Rejecting a different tag first guarantees that the cast below only meets a
                    // named-case argument.
                    if (Tag != obj.Tag)
                    {
                        return false;
                    }
                    var self = this as Cn2_items_whose_color_has_name_and_id;
                    if (self != null)
                    {
                        var other = (Cn2_items_whose_color_has_name_and_id)obj;
                        // string.Equals here is ordinal and treats two null strings as equal,
                        // matching the ordinal order in CompareTo.
                        return string.Equals(self.item1, other.item1) && self.item2 == other.item2;
                    }
                    // Two instances of the same field-less case are always equal, whatever their
                    // reference identity.
                    return true;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Any object that is not a cn2, including null, gives false, without throwing.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var other = obj as cn2;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// The only cn2 case holding data. Its fields are set once in the internal constructor and
        /// are readonly, so its hash cannot change after construction.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(NamedColorItemProxy))]
        public class Cn2_items_whose_color_has_name_and_id : cn2
        {
            /// <summary>
            /// Compared ordinally, and hashed with string.GetHashCode.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

            /// <summary>
            /// Internal, so code outside the assembly cannot construct this case directly.
            /// </summary>
            [DebuggerNonUserCode]
            internal Cn2_items_whose_color_has_name_and_id(string item1, int item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public string Item1
            {
                [DebuggerNonUserCode]
                get { return item1; }
            }

            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public int Item2
            {
                [DebuggerNonUserCode]
                get { return item2; }
            }
        }

        /// <summary>
        /// Holds no data, so its Tag of 1 alone decides equality, hashing and ordering.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(ColorWithoutNameProxy))]
        internal class _Cn2_items_whose_color_has_no_name : cn2
        {
            [DebuggerNonUserCode]
            internal _Cn2_items_whose_color_has_no_name()
            { }
        }

        /// <summary>
        /// Holds no data. With Tag 2 it sorts after both other cases.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(WithoutColorProxy))]
        internal class _Cn2_items_without_color : cn2
        {
            [DebuggerNonUserCode]
            internal _Cn2_items_without_color()
            { }
        }

        /// <summary>
        /// Named in DebuggerTypeProxy, so the debugger shows Item1 and Item2 through this wrapper
        /// instead of the hidden raw fields.
        /// </summary>
        [SpecialName]
        internal class NamedColorItemProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Cn2_items_whose_color_has_name_and_id _obj;

            [DebuggerNonUserCode]
            public NamedColorItemProxy([In] Cn2_items_whose_color_has_name_and_id obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string Item1
            {
                [DebuggerNonUserCode] get { return _obj.item1; }
            }

            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public int Item2
            {
                [DebuggerNonUserCode]
                get { return _obj.item2; }
            }
        }

        /// <summary>
        /// Exposes nothing beyond the wrapped instance, because this case has no fields.
        /// </summary>
        [SpecialName]
        internal class ColorWithoutNameProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Cn2_items_whose_color_has_no_name _obj;

            [DebuggerNonUserCode]
            public ColorWithoutNameProxy([In] _Cn2_items_whose_color_has_no_name obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Exposes no members, matching the field-less case it wraps.
        /// </summary>
        [SpecialName]
        internal class WithoutColorProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Cn2_items_without_color _obj;

            [DebuggerNonUserCode]
            public WithoutColorProxy([In] _Cn2_items_without_color obj)
            {
                _obj = obj;
            }
        }
    }

    /// <summary>
    /// Sealed, with a stored tag. Equality, hash and order all reduce to that integer, so any two
    /// DiType values with the same tag behave as identical even when they are separate objects.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class DiType : IEquatable<DiType>, IStructuralEquatable, IComparable<DiType>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Ranges over 0 to 4 for the five static instances below. Both Tag and the IsDit...
        /// properties read it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly int _tag;
        /// <summary>
        /// Created once when the type initialises, so the static properties hand out the same
        /// instance each time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly DiType _unique_DitFolderTabble = new DiType(0);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly DiType _unique_DitNormalTabble = new DiType(1);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly DiType _unique_DitExtTabble = new DiType(2);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly DiType _unique_DitSpecialTabble = new DiType(3);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly DiType _unique_DitFile = new DiType(4);

        /// <summary>
        /// Internal and does not validate its argument, so a tag outside 0 to 4 would still hash
        /// and compare by its raw value.
        /// </summary>
        [DebuggerNonUserCode]
        internal DiType(int _tag)
        {
            this._tag = _tag;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static DiType DitFolderTabble
        {
            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_DitFolderTabble; }
        }

        /// <summary>
        /// Reads Tag rather than comparing against the static instance, so it also holds for a
        /// separately constructed DiType with tag 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDitFolderTabble
        {
            [DebuggerNonUserCode] get { return Tag == 0; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static DiType DitNormalTabble
        {
            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_DitNormalTabble; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDitNormalTabble
        {
            [DebuggerNonUserCode] get { return Tag == 1; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static DiType DitExtTabble
        {
            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_DitExtTabble; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDitExtTabble
        {
            [DebuggerNonUserCode] get { return Tag == 2; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static DiType DitSpecialTabble
        {
            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get { return _unique_DitSpecialTabble; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDitSpecialTabble
        {
            [DebuggerNonUserCode] get { return Tag == 3; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static DiType DitFile
        {
            [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            get { return _unique_DitFile; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDitFile
        {
            [DebuggerNonUserCode] get { return Tag == 4; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode] get { return _tag; }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DiType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DiType, string>, Unit, string, string, DiType>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by tag, so DitFolderTabble (0) sorts first and DitFile (4) last. Null sorts
        /// before any instance.
        /// </summary>
        public int CompareTo(DiType obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = _tag;
                    int other = obj._tag;
                    if (num == other)
                    {
                        return 0;
                    }
                    // Reached only for different tags. Here it uses the F# generic integer
                    // comparison, whereas the overload below defers to the supplied comparer.
                    return Operators.Compare(num, other);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((DiType)obj);
        }

        /// <summary>
        /// Casts first, so a non-DiType argument throws InvalidCastException, while null passes the
        /// cast and sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var diType = (DiType)obj;
            if (this != null)
            {
                if ((DiType)obj != null)
                {
                    var num = _tag;
                    var other = diType._tag;
                    if (num == other)
                    {
                        return 0;
                    }
                    // The two tags go to comp as boxed ints, so a custom comparer can reverse or
                    // remap the order between tags. Equal tags still give 0, without calling it.
                    return comp.Compare(num, other);
                }
                return 1;
            }
            if ((DiType)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The hash is the tag itself (0 to 4), which is distinct for each case and consistent with
        /// Equals. The comparer is not used.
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
        /// The comparer is not used. Anything that is not a DiType, including null, is unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var diType = obj as DiType;
                if (diType != null)
                {
                    int num = _tag;
                    int num2 = diType._tag;
                    return num == num2;
                }
                return false;
            }
            return (object)obj == null;
        }

        public bool Equals(DiType obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = _tag;
                    var num2 = obj._tag;
                    return num == num2;
                }
                return false;
            }
            return (object)obj == null;
        }

        /// <summary>
        /// Sealed, like GetHashCode, so equality and hashing stay paired on the tag. A non-DiType
        /// argument gives false rather than throwing.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var diType = obj as DiType;
            if (diType != null)
            {
                return Equals(diType);
            }
            return false;
        }
    }
}
