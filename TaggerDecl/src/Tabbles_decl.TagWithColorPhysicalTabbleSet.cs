/*
 * Supplies value equality, ordering and hashing for two types: tagWithColor, which pairs a tag
 * with three numeric colour fields, and physicalTabbleSet, a four-case union whose cases carry a
 * phTag, a logicalFolderShortcut or an int. physicalTabbleSet keeps its case number in _tag, which
 * each case class sets through the base constructor. Every comparison, equality check and hash on
 * it reads that number first, and casts both sides to the same case class only when the numbers
 * match. The overloads that take a comparer pass it on to the phTag and logicalFolderShortcut
 * payloads. The plain overloads use F#'s LanguagePrimitives generic comparer or equality comparer
 * instead. The Equals overloads that take a typed argument use the payload's own equality. Hashes
 * mix the fields with one repeated shift-and-add step, so two values that are equal under a
 * comparer hash alike when that same comparer is used.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    public sealed partial class tagWithColor : IEquatable<tagWithColor>, IStructuralEquatable, IComparable<tagWithColor>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders by tag, then colorR, colorG and colorB, and stops at the first difference. With
        /// equal tags, colorR 10 against colorR 20 gives -1 whatever colorG and colorB are.
        /// </summary>
        public int CompareTo(tagWithColor obj)
        {
            if (((object)this) != null)
            {
                if ((object)obj != null)
                {
                    int num = this.tag.CompareTo((object)obj.tag, LanguagePrimitives.GenericComparer);
                    if (num != 0)
                        return num;
                    num = this.colorR < obj.colorR ? -1 : (this.colorR > obj.colorR ? 1 : 0);
                    if (num != 0)
                        return num;
                    num = this.colorG < obj.colorG ? -1 : (this.colorG > obj.colorG ? 1 : 0);
                    if (num != 0)
                        return num;
                    return this.colorB < obj.colorB ? -1 : (this.colorB > obj.colorB ? 1 : 0);
                }
                // A null argument sorts before any instance, so a non-null this compared with null
                // returns 1.
                return 1;
            }
            // When this is null, the result is 0 against another null and -1 against an instance.
            return (object)obj == null ? 0 : -1;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an obj that is not a tagWithColor. A null
            // obj casts to null, and the typed overload then returns 1.
            return this.CompareTo(((tagWithColor)obj));
        }

        /// <summary>
        /// Same ordering as CompareTo(tagWithColor), but tag is compared with the supplied
        /// comparer instead of the generic one.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // The cast throws for an obj of the wrong type, as in CompareTo(object). Null passes
            // through and is handled by the branches below.
            tagWithColor tagWithColor = (tagWithColor)obj;
            if (((object)this) != null)
            {
                if ((object)tagWithColor != null)
                {
                    int num = this.tag.CompareTo((object)tagWithColor.tag, comp);
                    if (num != 0)
                        return num;
                    num = this.colorR < tagWithColor.colorR ? -1 : (this.colorR > tagWithColor.colorR ? 1 : 0);
                    if (num != 0)
                        return num;
                    num = this.colorG < tagWithColor.colorG ? -1 : (this.colorG > tagWithColor.colorG ? 1 : 0);
                    if (num != 0)
                        return num;
                    return this.colorB < tagWithColor.colorB ? -1 : (this.colorB > tagWithColor.colorB ? 1 : 0);
                }
                return 1;
            }
            return (object)tagWithColor == null ? 0 : -1;
        }

        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (((object)this) != null)
            {
                int num = 0;
                // Overflow in these sums is expected, so this hashing must stay in an unchecked
                // context. Fields are mixed in the order colorB, colorG, colorR, tag. From num = 0
                // with colorB = 5, the first step gives -1640531527 + 5 = -1640531522.
                num = -1640531527 + (this.colorB + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.colorG + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.colorR + ((num << 6) + (num >> 2)));
                // tag is hashed through comp, so hashes agree with Equals(object, comp) only
                // when the same comparer is passed to both.
                num = -1640531527 + (this.tag.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            // A null this hashes to 0.
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Delegates with F#'s generic equality comparer, so this hash agrees with
            // Equals(object, comp) called with that same comparer.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (((object)this) != null)
            {
                tagWithColor tagWithColor = obj as tagWithColor;
                // Unlike Equals(tagWithColor), the tag is compared through comp. An obj that is
                // null or of another type fails the as cast and yields false.
                return (object)tagWithColor != null ? (this.tag.Equals((object)tagWithColor.tag, comp) && this.colorR == tagWithColor.colorR && this.colorG == tagWithColor.colorG && this.colorB == tagWithColor.colorB) : false;
            }
            return (object)obj == null;
        }

        public bool Equals(tagWithColor obj)
        {
            if (((object)this) != null)
            {
                // tag is compared with the default equality comparer for phTag here, not with
                // a supplied comparer.
                return (object)obj != null ? (EqualityComparer<phTag>.Default.Equals(this.tag, obj.tag) && this.colorR == obj.colorR && this.colorG == obj.colorG && this.colorB == obj.colorB) : false;
            }
            return (object)obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            tagWithColor tagWithColor = obj as tagWithColor;
            // An obj that is null or not a tagWithColor returns false rather than throwing, unlike
            // CompareTo(object).
            return (object)tagWithColor != null ? this.Equals(tagWithColor) : false;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DataContract]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class physicalTabbleSet : IEquatable<physicalTabbleSet>, IStructuralEquatable, IComparable<physicalTabbleSet>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number read by Tag, the Is… properties and every switch below. The four case
        /// classes pass 0 for PtsTag, 1 for PtsFolder, 2 for PtsIsUrl and 3 for PtsIsTagged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerNonUserCode]
        internal physicalTabbleSet(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Factory for case 0. Because the case constructors are internal, code outside the
        /// assembly builds values only through the New… methods.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static physicalTabbleSet NewPtsTag(phTag item)
        {
            return (physicalTabbleSet)new physicalTabbleSet.PtsTag(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtsTag
        {
            [DebuggerNonUserCode] get
            {
                // Tests the stored case number rather than the runtime type, so it is correct only
                // while each subclass passes its own number to the base constructor.
                return this.Tag == 0;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static physicalTabbleSet NewPtsFolder(logicalFolderShortcut item)
        {
            return (physicalTabbleSet)new physicalTabbleSet.PtsFolder(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtsFolder
        {
            [DebuggerNonUserCode] get
            {
                return this.Tag == 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static physicalTabbleSet NewPtsIsUrl(int item)
        {
            return (physicalTabbleSet)new physicalTabbleSet.PtsIsUrl(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtsIsUrl
        {
            [DebuggerNonUserCode] get
            {
                return this.Tag == 2;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static physicalTabbleSet NewPtsIsTagged(int item)
        {
            return (physicalTabbleSet)new physicalTabbleSet.PtsIsTagged(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtsIsTagged
        {
            [DebuggerNonUserCode] get
            {
                return this.Tag == 3;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode] get
            {
                // The switches below read Tag on this, while the case checks read _tag on both
                // sides. Both give the same stored number.
                return this._tag;
            }
        }

        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            // Supplies the summary line named by the DebuggerDisplay attribute, where nq removes
            // the surrounding quotes. It uses a different format string from ToString, so the two
            // texts can differ.
            return (object)ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<physicalTabbleSet, string>>((PrintfFormat<FSharpFunc<physicalTabbleSet, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<physicalTabbleSet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Builds the text with F#'s printf-style %A structured formatting through
            // PrintFormatToString, the engine behind sprintf.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<physicalTabbleSet, string>>((PrintfFormat<FSharpFunc<physicalTabbleSet, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<physicalTabbleSet, string>, Unit, string, string, physicalTabbleSet>("%+A")).Invoke(this);
        }

        public int CompareTo(physicalTabbleSet obj)
        {
            if (((object)this) != null)
            {
                if ((object)obj != null)
                {
                    int tag1 = this._tag;
                    int tag2 = obj._tag;
                    // When the cases differ, the result is the raw difference of the case numbers.
                    // For example, PtsTag (0) against PtsIsTagged (3) returns -3, so callers must
                    // test the sign rather than expect -1 or 1.
                    if (tag1 == tag2)
                    {
                        // Both sides are the same case here, so casting obj to this case's class
                        // cannot fail.
                        switch (this.Tag)
                        {
                            case 1:
                                return ((physicalTabbleSet.PtsFolder)this).item.CompareTo((object)((physicalTabbleSet.PtsFolder)obj).item, LanguagePrimitives.GenericComparer);
                            case 2:
                            {
                                int x = ((physicalTabbleSet.PtsIsUrl)this).item;
                                int y = ((physicalTabbleSet.PtsIsUrl)obj).item;
                                // Compares with < and > rather than x - y, so far-apart values
                                // such as int.MinValue and 1 cannot overflow into the wrong sign.
                                return x < y ? -1 : (x > y ? 1 : 0);
                            }
                            case 3:
                            {
                                int x = ((physicalTabbleSet.PtsIsTagged)this).item;
                                int y = ((physicalTabbleSet.PtsIsTagged)obj).item;
                                return x < y ? -1 : (x > y ? 1 : 0);
                            }
                            // Case 0, PtsTag, takes the default branch. Its phTag payload is
                            // compared with the generic comparer.
                            default:
                                return ((physicalTabbleSet.PtsTag)this).item.CompareTo((object)((physicalTabbleSet.PtsTag)obj).item, LanguagePrimitives.GenericComparer);
                        }
                    }
                    else
                        return tag1 - tag2;
                }
                else
                    return 1;
            }
            // A null this equals a null obj (0) and sorts before a non-null one (-1).
            return (object)obj == null ? 0 : -1;
        }

        public int CompareTo(object obj)
        {
            // Throws InvalidCastException when obj is not a physicalTabbleSet. A null obj returns
            // 1 through the typed overload.
            return this.CompareTo((physicalTabbleSet)obj);
        }

        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // Gives the same ordering as CompareTo(physicalTabbleSet), except that PtsFolder and
            // PtsTag payloads go through comp. The int payloads ignore comp.
            physicalTabbleSet tabbleSet = (physicalTabbleSet)obj;
            if (((object)this) != null)
            {
                if ((object)tabbleSet != null)
                {
                    int tag1 = this._tag;
                    int tag2 = tabbleSet._tag;
                    if (tag1 == tag2)
                    {
                        switch (this.Tag)
                        {
                            case 1:
                                return ((physicalTabbleSet.PtsFolder)this).item.CompareTo((object)((physicalTabbleSet.PtsFolder)tabbleSet).item, comp);
                            case 2:
                            {
                                int x = ((physicalTabbleSet.PtsIsUrl)this).item;
                                int y = ((physicalTabbleSet.PtsIsUrl)tabbleSet).item;
                                return x < y ? -1 : (x > y ? 1 : 0);
                            }
                            case 3:
                            {
                                int x = ((physicalTabbleSet.PtsIsTagged)this).item;
                                int y = ((physicalTabbleSet.PtsIsTagged)tabbleSet).item;
                                return x < y ? -1 : (x > y ? 1 : 0);
                            }
                            default:
                                return ((physicalTabbleSet.PtsTag)this).item.CompareTo((object)((physicalTabbleSet.PtsTag)tabbleSet).item, comp);
                        }
                    }
                    else
                        return tag1 - tag2;
                }
                else
                    return 1;
            }
            return (object)tabbleSet == null ? 0 : -1;
        }

        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (((object)this) != null)
            {
                int num;
                // The case number seeds num, so equal ints in different cases hash differently.
                // PtsIsUrl 7 starts at 2: (2<<6)+(2>>2) = 128, plus 7 = 135, plus -1640531527 =
                // -1640531392. PtsIsTagged 7 starts at 3: 192 + 7 = 199, which ends at
                // -1640531328.
                switch (this.Tag)
                {
                    case 1:
                        num = 1;
                        // The folder payload is hashed through comp. This matches Equals(object,
                        // comp), which compares it with the same comp.
                        num = -1640531527 + (((physicalTabbleSet.PtsFolder)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;
                    case 2:
                        num = 2;
                        num = -1640531527 + (((physicalTabbleSet.PtsIsUrl)this).item + ((num << 6) + (num >> 2)));
                        return num;
                    case 3:
                        num = 3;
                        num = -1640531527 + (((physicalTabbleSet.PtsIsTagged)this).item + ((num << 6) + (num >> 2)));
                        return num;
                    default:
                        // Case 0 seeds with 0, so (num << 6) + (num >> 2) is 0. The hash is then
                        // -1640531527 plus the phTag's hash under comp.
                        num = 0;
                        num = -1640531527 + (((physicalTabbleSet.PtsTag)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;
                }
            }
            // A null this hashes to 0.
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Uses the generic equality comparer, pairing this hash with Equals(object, comp)
            // called with that comparer.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (((object)this) != null)
            {
                physicalTabbleSet tabbleSet = obj as physicalTabbleSet;
                if ((object)tabbleSet != null)
                {
                    int tag1 = this._tag;
                    int tag2 = tabbleSet._tag;
                    // A null obj, an obj of another type or a different case all reach return
                    // false below. Inside a case, the int payloads use == and comp is applied only
                    // to the PtsFolder and PtsTag payloads.
                    if (tag1 == tag2)
                    {
                        switch (this.Tag)
                        {
                            case 1:
                                return ((physicalTabbleSet.PtsFolder)this).item.Equals((object)((physicalTabbleSet.PtsFolder)tabbleSet).item, comp);
                            case 2:
                                return ((physicalTabbleSet.PtsIsUrl)this).item == ((physicalTabbleSet.PtsIsUrl)tabbleSet).item;
                            case 3:
                                return ((physicalTabbleSet.PtsIsTagged)this).item == ((physicalTabbleSet.PtsIsTagged)tabbleSet).item;
                            default:
                                return ((physicalTabbleSet.PtsTag)this).item.Equals((object)((physicalTabbleSet.PtsTag)tabbleSet).item, comp);
                        }
                    }
                }
                return false;
            }
            // A null this is equal only to a null obj.
            return obj == null;
        }

        public bool Equals(physicalTabbleSet obj)
        {
            if (((object)this) != null)
            {
                if ((object)obj != null)
                {
                    int tag1 = this._tag;
                    int tag2 = obj._tag;
                    if (tag1 == tag2)
                    {
                        // Payloads are compared with their own Equals and no comparer. The result
                        // need not match Equals(object, comp) when a custom comp treats the
                        // payloads differently.
                        switch (this.Tag)
                        {
                            case 1:
                                return ((physicalTabbleSet.PtsFolder)this).item.Equals(((physicalTabbleSet.PtsFolder)obj).item);
                            case 2:
                                return ((physicalTabbleSet.PtsIsUrl)this).item == ((physicalTabbleSet.PtsIsUrl)obj).item;
                            case 3:
                                return ((physicalTabbleSet.PtsIsTagged)this).item == ((physicalTabbleSet.PtsIsTagged)obj).item;
                            default:
                                return ((physicalTabbleSet.PtsTag)this).item.Equals(((physicalTabbleSet.PtsTag)obj).item);
                        }
                    }
                }
                return false;
            }
            // A null this is equal only to a null obj.
            return (object)obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            // An obj that is null or not a physicalTabbleSet gives false. Otherwise the call goes
            // on to the typed Equals.
            physicalTabbleSet tabbleSet = obj as physicalTabbleSet;
            return (object)tabbleSet != null ? this.Equals(tabbleSet) : false;
        }

        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(physicalTabbleSet.TagCaseDebugView))]
        public class PtsTag : physicalTabbleSet
        {
            /// <summary>
            /// The payload is read directly by the comparison, equality and hash methods above, and
            /// Item exposes it read-only.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly phTag item;

            /// <summary>
            /// Passes case number 0 to the base, which is what IsPtsTag and the default switch
            /// branches rely on.
            /// </summary>
            [DebuggerNonUserCode]
            internal PtsTag(phTag item)
              : base(0)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public phTag Item
            {
                [DebuggerNonUserCode] get
                {
                    return this.item;
                }
            }
        }

        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(physicalTabbleSet.FolderCaseDebugView))]
        public class PtsFolder : physicalTabbleSet
        {
            /// <summary>
            /// The logicalFolderShortcut payload is compared and hashed through the supplied
            /// comparer, or through the generic one when none is given.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly logicalFolderShortcut item;

            /// <summary>
            /// Passes case number 1, which selects the case 1 branches in every switch above.
            /// </summary>
            [DebuggerNonUserCode]
            internal PtsFolder(logicalFolderShortcut item)
              : base(1)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public logicalFolderShortcut Item
            {
                [DebuggerNonUserCode] get
                {
                    return this.item;
                }
            }
        }

        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(physicalTabbleSet.PtsIsUrlProxy))]
        public class PtsIsUrl : physicalTabbleSet
        {
            /// <summary>
            /// A bare int payload that is compared, tested and hashed as a number. No comparer is
            /// applied to it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes case number 2. An equal int in PtsIsTagged is still unequal because the case
            /// numbers differ.
            /// </summary>
            [DebuggerNonUserCode]
            internal PtsIsUrl(int item)
              : base(2)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public int Item
            {
                [DebuggerNonUserCode] get
                {
                    return this.item;
                }
            }
        }

        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(physicalTabbleSet.PtsIsTaggedProxy))]
        public class PtsIsTagged : physicalTabbleSet
        {
            /// <summary>
            /// A bare int payload that is handled exactly like PtsIsUrl's, but kept apart from it
            /// by case number 3.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes case number 3, which selects the case 3 branches above.
            /// </summary>
            [DebuggerNonUserCode]
            internal PtsIsTagged(int item)
              : base(3)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public int Item
            {
                [DebuggerNonUserCode] get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for PtsTag, chosen by its DebuggerTypeProxy attribute. It shows the
        /// payload as Item instead of the hidden fields.
        /// </summary>
        [SpecialName]
        internal class TagCaseDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal physicalTabbleSet.PtsTag _obj;

            [DebuggerNonUserCode]
            public TagCaseDebugView(physicalTabbleSet.PtsTag obj)
            {
                // Keeps the value being inspected; Item reads its payload field directly.
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public phTag Item
            {
                [DebuggerNonUserCode] get
                {
                    return this._obj.item;
                }
            }
        }

        [SpecialName]
        internal partial class FolderCaseDebugView
        {
            /// <summary>
            /// Holds the PtsFolder being inspected. This class is the proxy named in PtsFolder's
            /// DebuggerTypeProxy attribute.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal physicalTabbleSet.PtsFolder _obj;
        }
    }
}
