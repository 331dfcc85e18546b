/*
 * Defines a five-case filter value as an abstract class with one nested subclass per case, and
 * gives it structural equality, hashing, ordering and printed text. Each comparison and equality
 * check first compares the two values' _tag. Only when the tags match does it cast both sides to
 * the subclass for that case and compare the stored items in field order. The subclass
 * constructors are internal and pass a case number from 0 to 4 to the base constructor. The nested
 * view classes each wrap one instance so the debugger can show its items.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    public abstract partial class logicalTabbleWhere : IEquatable<logicalTabbleWhere>, IStructuralEquatable, IComparable<logicalTabbleWhere>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Called by name from each subclass's DebuggerDisplay attribute, whose nq flag shows the
        /// text without quotes; F# printf builds a formatting function from the pattern, which is
        /// then applied to this.
        /// </summary>
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalTabbleWhere, string>>(
                new PrintfFormat<FSharpFunc<logicalTabbleWhere, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses F# structured %A printing, so the case name and its items appear in the text rather
        /// than the type name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalTabbleWhere, string>>(
                new PrintfFormat<FSharpFunc<logicalTabbleWhere, string>, Unit, string, string, logicalTabbleWhere>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Nested items are compared with the F# generic comparer, which is handed down through the
        /// three-argument overload.
        /// </summary>
        public int CompareTo(logicalTabbleWhere obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A null obj casts to null and reaches the null check below, giving 1; an object of
        /// another type throws InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((logicalTabbleWhere)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            logicalTabbleWhere other = (logicalTabbleWhere)obj;
            // Null sorts before every value, so any instance compares greater than null.
            if (other == null)
            {
                return 1;
            }
            int thisTag = _tag;
            int otherTag = other._tag;
            // Values of different cases order by the difference of their tags, so callers must
            // test the sign and not expect only -1 or 1. For example, tags 3 and 1 give 2, so the
            // value with tag 3 sorts after.
            if (thisTag != otherTag)
            {
                return thisTag - otherTag;
            }
            // Each case below casts both sides to the same subclass, which is valid only because
            // the tags were found equal just above.
            switch (Tag)
            {
                case 1:
                    return ((LtwExtensionIs)this).item.CompareTo(((LtwExtensionIs)other).item, comp);
                case 2:
                    return ((LtwExtensionIsNot)this).item.CompareTo(((LtwExtensionIsNot)other).item, comp);
                case 3:
                {
                    LtwDoesNotHaveTag self = (LtwDoesNotHaveTag)this;
                    LtwDoesNotHaveTag that = (LtwDoesNotHaveTag)other;
                    // Orders first by the tag item through the supplied comparer, then by the
                    // integer item2 with plain int comparison.
                    int result = self.item1.CompareTo(that.item1, comp);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.item2.CompareTo(that.item2);
                }
                case 4:
                    return ((LtwIsNotAnUrl)this).item.CompareTo(((LtwIsNotAnUrl)other).item);
                // The remaining case is LtwTaggableNameContains, whose constructor passes 0. Its
                // text is compared ordinally, character code by character code, with a null item1
                // sorting before any string.
                default:
                {
                    LtwTaggableNameContains self = (LtwTaggableNameContains)this;
                    LtwTaggableNameContains that = (LtwTaggableNameContains)other;
                    int result = string.CompareOrdinal(self.item1, that.item1);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self.item2.CompareTo(that.item2);
                }
            }
        }

        /// <summary>
        /// Mixes value into a running hash by adding shifts of hash and a fixed constant. For
        /// example, CombineHash(4, 0) gives 256 + 1 + 0 = 257, and -1640531527 + 257 = -1640531270.
        /// On an int, &gt;&gt; is an arithmetic shift, so a negative hash keeps its sign bit.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash;
            // Each case seeds the hash with its own number, so equal items in different cases tend
            // to hash differently.
            switch (Tag)
            {
                case 1:
                    hash = CombineHash(1, ((LtwExtensionIs)this).item.GetHashCode(comp));
                    return hash;
                case 2:
                    hash = CombineHash(2, ((LtwExtensionIsNot)this).item.GetHashCode(comp));
                    return hash;
                case 3:
                {
                    LtwDoesNotHaveTag self = (LtwDoesNotHaveTag)this;
                    // The int item2 goes in first and the tag's hash second, the reverse of their
                    // field order.
                    hash = CombineHash(3, self.item2);
                    hash = CombineHash(hash, self.item1.GetHashCode(comp));
                    return hash;
                }
                case 4:
                    hash = CombineHash(4, ((LtwIsNotAnUrl)this).item);
                    return hash;
                default:
                {
                    LtwTaggableNameContains self = (LtwTaggableNameContains)this;
                    // This case seeds with 0 and folds item1 in last; a null item1 contributes 0,
                    // so it does not throw.
                    hash = CombineHash(0, self.item2);
                    hash = CombineHash(hash, self.item1 != null ? self.item1.GetHashCode() : 0);
                    return hash;
                }
            }
        }

        /// <summary>
        /// Sealed so subclasses cannot replace it; it uses the same F# equality comparer as the
        /// comparer-taking Equals.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The as cast makes any non-matching object, as well as null, simply unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            logicalTabbleWhere other = obj as logicalTabbleWhere;
            if (other == null)
            {
                return false;
            }
            if (_tag != other._tag)
            {
                return false;
            }
            switch (Tag)
            {
                case 1:
                    return ((LtwExtensionIs)this).item.Equals(((LtwExtensionIs)other).item, comp);
                case 2:
                    return ((LtwExtensionIsNot)this).item.Equals(((LtwExtensionIsNot)other).item, comp);
                case 3:
                {
                    LtwDoesNotHaveTag self = (LtwDoesNotHaveTag)this;
                    LtwDoesNotHaveTag that = (LtwDoesNotHaveTag)other;
                    // The && stops at the first difference, so item2 is checked only when the tags
                    // are equal.
                    return self.item1.Equals(that.item1, comp) && self.item2 == that.item2;
                }
                case 4:
                    return ((LtwIsNotAnUrl)this).item == ((LtwIsNotAnUrl)other).item;
                default:
                {
                    LtwTaggableNameContains self = (LtwTaggableNameContains)this;
                    LtwTaggableNameContains that = (LtwTaggableNameContains)other;
                    return string.Equals(self.item1, that.item1) && self.item2 == that.item2;
                }
            }
        }

        /// <summary>
        /// Unlike the overload above, item fields here use their own Equals with no comparer passed
        /// in.
        /// </summary>
        public bool Equals(logicalTabbleWhere obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (_tag != obj._tag)
            {
                return false;
            }
            switch (Tag)
            {
                case 1:
                    return ((LtwExtensionIs)this).item.Equals(((LtwExtensionIs)obj).item);
                case 2:
                    return ((LtwExtensionIsNot)this).item.Equals(((LtwExtensionIsNot)obj).item);
                case 3:
                {
                    LtwDoesNotHaveTag self = (LtwDoesNotHaveTag)this;
                    LtwDoesNotHaveTag that = (LtwDoesNotHaveTag)obj;
                    return self.item1.Equals(that.item1) && self.item2 == that.item2;
                }
                case 4:
                    return ((LtwIsNotAnUrl)this).item == ((LtwIsNotAnUrl)obj).item;
                default:
                {
                    LtwTaggableNameContains self = (LtwTaggableNameContains)this;
                    LtwTaggableNameContains that = (LtwTaggableNameContains)obj;
                    // The static string.Equals is ordinal and allows nulls: two null names are
                    // equal, and null never equals a non-null name.
                    return string.Equals(self.item1, that.item1) && self.item2 == that.item2;
                }
            }
        }

        /// <summary>
        /// Any argument that is not a logicalTabbleWhere, including null, yields false before the
        /// typed overload runs.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            logicalTabbleWhere other = obj as logicalTabbleWhere;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(NameContainsFilterView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class LtwTaggableNameContains : logicalTabbleWhere
        {
            /// <summary>
            /// The raw fields are hidden from the debugger because the NameContainsFilterView proxy
            /// shows them as properties instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

            /// <summary>
            /// Internal, so instances can only be created inside this assembly; the 0 passed to the
            /// base constructor is the number the comparison and equality code expects for this
            /// case.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtwTaggableNameContains(string item1, int item2) : base(0)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public string Item1
            {
                get { return item1; }
            }

            public int Item2
            {
                get { return item2; }
            }
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(ExtensionIsFilterView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class LtwExtensionIs : logicalTabbleWhere
        {
            /// <summary>
            /// Holds the file type this case names; it is compared and hashed through its own
            /// CompareTo, Equals and GetHashCode.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logicalFileType item;

            /// <summary>
            /// Passes 1 to the base constructor, the number the case 1 branches in comparison,
            /// hashing and equality use for this subclass.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtwExtensionIs(logicalFileType item) : base(1)
            {
                this.item = item;
            }

            public logicalFileType Item
            {
                get { return item; }
            }
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(ExtensionIsNotFilterView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class LtwExtensionIsNot : logicalTabbleWhere
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logicalFileType item;

            /// <summary>
            /// Passes 2 to the base constructor, matching the case 2 branches, which compare the
            /// file type the same way as for LtwExtensionIs.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtwExtensionIsNot(logicalFileType item) : base(2)
            {
                this.item = item;
            }

            public logicalFileType Item
            {
                get { return item; }
            }
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(DoesNotHaveTagView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class LtwDoesNotHaveTag : logicalTabbleWhere
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logiTag item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;

            /// <summary>
            /// Passes 3 to the base constructor; both items take part in ordering, hashing and
            /// equality.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtwDoesNotHaveTag(logiTag item1, int item2) : base(3)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public logiTag Item1
            {
                get { return item1; }
            }

            public int Item2
            {
                get { return item2; }
            }
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(IsNotAnUrlView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class LtwIsNotAnUrl : logicalTabbleWhere
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes 4 to the base constructor; its single int is compared, hashed and tested for
            /// equality as a plain number.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtwIsNotAnUrl(int item) : base(4)
            {
                this.item = item;
            }

            public int Item
            {
                get { return item; }
            }
        }

        /// <summary>
        /// The debugger shows this object in place of an LtwTaggableNameContains, listing its two
        /// items read straight from the wrapped instance.
        /// </summary>
        internal class NameContainsFilterView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LtwTaggableNameContains _obj;

            /// <summary>
            /// The debugger calls this constructor with the instance being inspected; obj is stored
            /// without a null check.
            /// </summary>
            [DebuggerNonUserCode]
            public NameContainsFilterView(LtwTaggableNameContains obj)
            {
                _obj = obj;
            }

            public string Item1
            {
                get { return _obj.item1; }
            }

            public int Item2
            {
                get { return _obj.item2; }
            }
        }

        internal class ExtensionIsFilterView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LtwExtensionIs _obj;

            /// <summary>
            /// Like the other views, it holds the inspected instance and reads its field on each
            /// property access rather than copying it.
            /// </summary>
            [DebuggerNonUserCode]
            public ExtensionIsFilterView(LtwExtensionIs obj)
            {
                _obj = obj;
            }

            public logicalFileType Item
            {
                get { return _obj.item; }
            }
        }

        internal partial class ExtensionIsNotFilterView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LtwExtensionIsNot _obj;

            /// <summary>
            /// Stores the inspected LtwExtensionIsNot for the debugger proxy declared on that
            /// subclass.
            /// </summary>
            [DebuggerNonUserCode]
            public ExtensionIsNotFilterView(LtwExtensionIsNot obj)
            {
                _obj = obj;
            }
        }
    }
}
