/*
 * Defines three union-like value types, each a small set of cases told apart by an integer tag.
 * The first, categOpt, is either an empty case or a case holding one int. The second,
 * categOptWithData, is either an empty case or a case holding an int, a WPF Color and an F#
 * optional string. The third, text_special_effect, carries only a tag. Ordering, equality and
 * hashing work by comparing tags first and then, within the case that holds data, comparing
 * fields. That keeps sorted collections, dictionaries and F# generic comparison consistent with
 * one another.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Media;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    [Serializable]
    public abstract partial class categOpt : IEquatable<categOpt>, IStructuralEquatable, IComparable<categOpt>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The empty case is one shared instance, and Co_none always returns it, so any two empty
        /// values are the same object.
        /// </summary>
        internal static readonly categOpt _unique_Co_none = new _Co_none();

        /// <summary>
        /// An internal constructor keeps new cases from being added outside this assembly, so the
        /// two-case checks below stay exhaustive.
        /// </summary>
        internal categOpt() { }

        public bool IsCo_none => this is _Co_none;

        public static categOpt Co_none => _unique_Co_none;

        public static categOpt NewCo_some(int item) => new Co_some(item);

        public bool IsCo_some => this is Co_some;

        /// <summary>
        /// The empty case gives 0 and the int case gives 1, which is the number CompareTo uses to
        /// order cases.
        /// </summary>
        public int Tag => this is Co_some ? 1 : 0;

        /// <summary>
        /// The value is printed with F#'s %+A structured format, so the text shows the case name
        /// and any field it holds.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<categOpt, string>>(new PrintfFormat<FSharpFunc<categOpt, string>, Unit, string, string, categOpt>("%+A")).Invoke(this);

        /// <summary>
        /// Values are ordered by case first and then by the held int, with null sorting before any
        /// value.
        /// </summary>
        public int CompareTo(categOpt obj)
        {
            if (this == null)
                return obj == null ? 0 : -1;
            if (obj == null)
                return 1;
            // Each side is reduced to its tag so that values of different cases can be ordered
            // without looking at fields. For example, Co_none against Co_some(3) gives x=0 and
            // y=1, so the result is 0 - 1 = -1.
            var x = this is Co_some ? 1 : 0;
            var y = obj is Co_some ? 1 : 0;

            if (x != y)
                return x - y;

            // Once the tags are equal, the other value is also a Co_some here, so the cast on the
            // next-but-one line cannot fail.
            if (this is Co_some)
            {
                var co_some = (Co_some)this;
                var co_some2 = (Co_some)obj;

                // The ints are compared explicitly instead of subtracted, so large values cannot
                // overflow. For example, Co_some(2) against Co_some(7) gives -1.
                return co_some.item < co_some2.item ? -1 : (co_some.item > co_some2.item ? 1 : 0);
            }

            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the argument is not a categOpt; a null
        /// argument passes through and sorts as smaller.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((categOpt)obj);
    }

    [Serializable]
    public abstract class categOptWithData : IEquatable<categOptWithData>, IStructuralEquatable
    {
        /// <summary>
        /// As with categOpt, the empty case is a single shared instance.
        /// </summary>
        internal static readonly categOptWithData _unique_Cow_none = new _Cow_none();

        internal categOptWithData() { }

        public bool IsCow_none => this is _Cow_none;

        public static categOptWithData Cow_none => _unique_Cow_none;

        /// <summary>
        /// Builds the data case from an int, a colour and an optional string; FSharpOption's None
        /// is represented as null.
        /// </summary>
        public static categOptWithData NewCow_some(int item1, Color item2, FSharpOption<string> item3) => new Cow_some(item1, item2, item3);

        public bool IsCow_some => this is Cow_some;

        public int Tag => this is Cow_some ? 1 : 0;

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<categOptWithData, string>>(new PrintfFormat<FSharpFunc<categOptWithData, string>, Unit, string, string, categOptWithData>("%+A")).Invoke(this);

        /// <summary>
        /// An empty value hashes to its tag, 0. A data value starts from 1 and folds in item3, then
        /// item2, then item1. Each step adds the same constant to the field hash plus a shifted mix
        /// of the running value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                // This branch only runs for the empty case, so the tag computed in it is always 0.
                if (!(this is Cow_some))
                {
                    categOptWithData categOptWithData = this;
                    int tag = categOptWithData is Cow_some ? 1 : 0;
                    return tag;
                }

                Cow_some cow_some = (Cow_some)this;
                num = 1;
                // For the first step num is 1, so the mix is (1 << 6) + (1 >> 2) = 64 + 0, and num
                // becomes the constant plus item3's hash plus 64.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, cow_some.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, cow_some.item2) + ((num << 6) + (num >> 2)));
                // item1 is added directly as its own hash; int arithmetic here wraps silently by
                // default.
                num = -1640531527 + (cow_some.item1 + ((num << 6) + (num >> 2)));
                return num;
            }

            return 0;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer so the hash agrees with Equals(object).
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Values are equal when their tags match and, for the data case, when all three fields
        /// match; item2 and item3 are compared with the supplied comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (!(obj is categOptWithData categOptWithData))
                {
                    return false;
                }

                // The two tags are worked out separately so that different cases are rejected
                // before any cast to Cow_some.
                int tag;
                categOptWithData categOptWithData2 = this;
                if (categOptWithData2 is Cow_some)
                {
                    tag = 1;
                }
                else
                {
                    tag = 0;
                }

                int tag2;
                categOptWithData categOptWithData3 = categOptWithData;
                if (categOptWithData3 is Cow_some)
                {
                    tag2 = 1;
                }
                else
                {
                    tag2 = 0;
                }

                if (tag == tag2)
                {
                    if (this is Cow_some cow_some)
                    {
                        // The tags are equal, so the other value is also a Cow_some and the cast
                        // is valid.
                        Cow_some cow_some2 = (Cow_some)categOptWithData;
                        if (cow_some.item1 == cow_some2.item1)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, cow_some.item2, cow_some2.item2))
                            {
                                // item3 is compared last, and only once item1 and item2 already
                                // match.
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, cow_some.item3, cow_some2.item3);
                            }

                            return false;
                        }

                        return false;
                    }

                    return true;
                }

                return false;
            }

            // Reached only when this is null; two nulls count as equal.
            return obj == null;
        }

        /// <summary>
        /// This typed equality follows the same order of checks as the comparer overload, but
        /// compares item2 and item3 with F#'s built-in structural equality instead of a comparer
        /// argument.
        /// </summary>
        public bool Equals(categOptWithData obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int tag;
                    categOptWithData categOptWithData = this;
                    int tag2;
                    if (categOptWithData is Cow_some)
                    {
                        tag2 = 1;
                    }
                    else
                    {
                        tag2 = 0;
                    }

                    tag = tag2;
                    int tag3;
                    categOptWithData categOptWithData2 = obj;
                    int tag4;
                    if (categOptWithData2 is Cow_some)
                    {
                        tag4 = 1;
                    }
                    else
                    {
                        tag4 = 0;
                    }

                    tag3 = tag4;
                    if (tag == tag3)
                    {
                        if (this is Cow_some cow_some)
                        {
                            Cow_some cow_some2 = (Cow_some)obj;
                            if (cow_some.item1 == cow_some2.item1)
                            {
                                // Color is a struct, so this compares its channel values rather
                                // than references.
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(cow_some.item2, cow_some2.item2))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(cow_some.item3, cow_some2.item3);
                                }

                                return false;
                            }

                            return false;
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
        /// Any argument that is not a categOptWithData, including null, is unequal; otherwise the
        /// typed Equals decides.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (!(obj is categOptWithData obj2))
            {
                return false;
            }

            return Equals(obj2);
        }


        /// <summary>
        /// The empty case holds no fields; its only instance is _unique_Cow_none.
        /// </summary>
        [Serializable]
        internal class _Cow_none : categOptWithData
        {
            internal _Cow_none() : base() { }
        }

        [Serializable]
        public class Cow_some : categOptWithData
        {
            /// <summary>
            /// The fields are readonly and set once in the constructor, so the hash of a value
            /// never changes after it is built.
            /// </summary>
            internal readonly int item1;
            internal readonly Color item2;
            internal readonly FSharpOption<string> item3;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public int Item1 => item1;
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)] public Color Item2 => item2;
            [CompilationMapping(SourceConstructFlags.Field, 1, 2)] public FSharpOption<string> Item3 => item3;

            /// <summary>
            /// Being internal, this constructor can only be reached from outside the assembly
            /// through NewCow_some.
            /// </summary>
            internal Cow_some(int item1, Color item2, FSharpOption<string> item3) : base()
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }
        }
    }

    public sealed partial class text_special_effect : IEquatable<text_special_effect>, IStructuralEquatable, IComparable<text_special_effect>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case checks read the stored tag: 3 marks the white halo case and 4 marks the drop shadow
        /// case.
        /// </summary>
        public bool IsTse_white_halo => Tag == 3;

        public static text_special_effect Tse_effect_dropshadow => _unique_Tse_effect_dropshadow;

        public bool IsTse_effect_dropshadow => Tag == 4;

        /// <summary>
        /// All equality, ordering and hashing for text_special_effect use only this tag, so two
        /// values with the same tag are interchangeable.
        /// </summary>
        public int Tag => _tag;

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<text_special_effect, string>>(new PrintfFormat<FSharpFunc<text_special_effect, string>, Unit, string, string, text_special_effect>("%+A")).Invoke(this);

        /// <summary>
        /// Effects are ordered by tag number alone. For example, drop shadow (4) against white halo
        /// (3) gives 4 - 3 = 1.
        /// </summary>
        public int CompareTo(text_special_effect obj)
        {
            if (this == null)
                return obj == null ? 0 : -1;
            if (obj == null)
                return 1;

            // Subtracting tags is safe here because tags are small non-negative case numbers.
            if (_tag != obj._tag)
                return _tag - obj._tag;

            return 0;
        }

        public int CompareTo(object obj) => CompareTo((text_special_effect)obj);

        /// <summary>
        /// The comparer is not used, since effects have no fields to compare. The cast comes before
        /// the null checks, so a non-effect argument throws at once.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var x = (text_special_effect)obj;
            if (this == null)
                return obj == null ? 0 : -1;
            if (obj == null)
                return 1;

            if (_tag != x._tag)
                return _tag - x._tag;

            return 0;
        }

        /// <summary>
        /// The hash is the tag itself, for example 4 for the drop shadow case.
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
        /// Only the tags are compared; the comparer argument is unused because no case carries
        /// data.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (!(obj is text_special_effect text_special_effect))
                {
                    return false;
                }

                return _tag == text_special_effect._tag;
            }

            return obj == null;
        }

        /// <summary>
        /// A null argument is equal only when this is also null.
        /// </summary>
        public bool Equals(text_special_effect obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return _tag == obj._tag;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Any non-effect argument, including null, is unequal; otherwise the tags decide.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (!(obj is text_special_effect obj2))
            {
                return false;
            }

            return Equals(obj2);
        }

    }
}
