/*
 * Represents a value that is exactly one of six cases: taggable-name-contains holding a string and
 * an int, extension-is and extension-is-not each holding a logicalFileType, does-not-have-tag
 * holding a phTag and an int, and is-not-an-URL and is-not-tagged each holding an int. Callers
 * build values through the New* factories and branch on Tag or the Is* properties. The integer tag
 * fixed at construction is the only state the base class keeps, and every comparison, hash and
 * equality method dispatches on it before casting to the concrete case class. Different cases are
 * never equal and sort by case number; matching cases compare their fields in a fixed order. Small
 * debugger view classes expose the fields of three logicalTabbleWhere cases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

using MyFsCo = Tabbles_decl;

public static partial class Tabbles_decl
{
    public abstract partial class logicalTabbleWhere : IEquatable<MyFsCo.logicalTabbleWhere>, System.Collections.IStructuralEquatable, IComparable<MyFsCo.logicalTabbleWhere>, IComparable, IStructuralComparable
    {
        internal partial class ExtensionIsNotFilterView
        {
            /// <summary>
            /// Exposes the file-type field of the wrapped case object to the debugger; the mapping
            /// attribute records it as field 0 of union case 2.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode()]
            public MyFsCo.logicalFileType Item
            {
                // Marked as non-user code so that stepping in the debugger passes over this
                // getter.
                [DebuggerNonUserCode()]
                get
                {
                    // Reads straight from the wrapped object, so the view always reflects the
                    // object's current field rather than a copy taken when the view was built.
                    return this._obj.item;
                }
            }
        }
    
        /// <summary>
        /// Debugger view over a does-not-have-tag case of logicalTabbleWhere, showing its two
        /// fields as Item1 and Item2 instead of the raw internal fields.
        /// </summary>
        [SpecialName()]
        internal class DoesNotHaveTagView
        {
            /// <summary>
            /// The wrapped case object; hidden from the debugger so that only the Item properties
            /// are shown and the same data is not listed twice.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MyFsCo.logicalTabbleWhere.LtwDoesNotHaveTag _obj;
    
            /// <summary>
            /// Takes the case object to display; the view holds only this reference and no other
            /// state.
            /// </summary>
            [DebuggerNonUserCode()]
            public DoesNotHaveTagView(MyFsCo.logicalTabbleWhere.LtwDoesNotHaveTag obj)
            {
                // No null check is made here, so a null argument only shows up when Item1 or Item2
                // is read.
                this._obj = obj;
            }
            /// <summary>
            /// Mapping attribute records this as field 0 of union case 3, the logical tag being
            /// excluded.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode()]
            public MyFsCo.logiTag Item1
            {
                // Non-user code, so debugger stepping skips this getter.
                [DebuggerNonUserCode()]
                get
                {
                    // Returns the wrapped case's first field, the logiTag, unchanged.
                    return this._obj.item1;
                }
            }
            /// <summary>
            /// Mapping attribute records this as field 1 of union case 3.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
            [DebuggerNonUserCode()]
            public int Item2
            {
                // Non-user code, so debugger stepping skips this getter.
                [DebuggerNonUserCode()]
                get
                {
                    // Returns the wrapped case's second field, the int that accompanies the tag.
                    return this._obj.item2;
                }
            }
        }
    
        /// <summary>
        /// Debugger view over an is-not-an-URL case of logicalTabbleWhere, which carries a single
        /// int shown as Item.
        /// </summary>
        [SpecialName()]
        internal class IsNotAnUrlView
        {
            /// <summary>
            /// The wrapped case object, hidden so the debugger lists only the Item property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MyFsCo.logicalTabbleWhere.LtwIsNotAnUrl _obj;
    
            /// <summary>
            /// Stores the case object without checking it; reading Item later dereferences it.
            /// </summary>
            [DebuggerNonUserCode()]
            public IsNotAnUrlView(MyFsCo.logicalTabbleWhere.LtwIsNotAnUrl obj)
            {
                // The view keeps a reference, so later reads see the object's current field value.
                this._obj = obj;
            }
            /// <summary>
            /// Mapping attribute records this as field 0 of union case 4.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode()]
            public int Item
            {
                // Non-user code, so debugger stepping skips this getter.
                [DebuggerNonUserCode()]
                get
                {
                    // Returns the wrapped case's int field unchanged.
                    return this._obj.item;
                }
            }
        }
    }
    [Serializable()]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class physicalTabbleWhere : IEquatable<MyFsCo.physicalTabbleWhere>, System.Collections.IStructuralEquatable, IComparable<MyFsCo.physicalTabbleWhere>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number of this value, 0 to 5 in the order of the New* factories. Tag, each Is*
        /// property, CompareTo, GetHashCode and Equals all read it, and they cast this to the case
        /// class that the number selects, so the number must match the concrete subclass or those
        /// casts throw InvalidCastException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Internal, so values can only be created inside the assembly; outside code goes through
        /// the New* factories, which pick the case class and with it the tag.
        /// </summary>
        [DebuggerNonUserCode()]
        internal physicalTabbleWhere(int _tag)
        {
            // Set once here and readonly afterwards, so a value never changes case.
            this._tag = _tag;
        }
        /// <summary>
        /// Builds case 0 from a string and an int. In ordering and equality the string is compared
        /// first and the int only breaks ties; a null string is accepted here and hashes as 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static physicalTabbleWhere NewPtwTaggableNameContains(string item1, int item2)
        {
            return new MyFsCo.physicalTabbleWhere.PtwTaggableNameContains(item1, item2);
        }
    
        /// <summary>
        /// True exactly when Tag is 0; hidden from the debugger because Tag already shows the case.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtwTaggableNameContains
        {
            // Non-user code, so debugger stepping skips this getter.
            [DebuggerNonUserCode()]
            get
            {
                // Goes through Tag rather than _tag; both return the same stored number.
                return this.Tag == 0;
            }
        }
        /// <summary>
        /// Builds case 1 around a single logicalFileType, which is compared and hashed through that
        /// type's own comparer-aware methods.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static physicalTabbleWhere NewPtwExtensionIs(MyFsCo.logicalFileType item)
        {
            return new MyFsCo.physicalTabbleWhere.PtwExtensionIs(item);
        }
    
        /// <summary>
        /// True exactly when Tag is 1; hidden from the debugger because Tag already shows the case.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtwExtensionIs
        {
            // Non-user code, so debugger stepping skips this getter.
            [DebuggerNonUserCode()]
            get
            {
                // Case 1 is the extension-is case built by NewPtwExtensionIs.
                return this.Tag == 1;
            }
        }
        /// <summary>
        /// Builds case 2 around a logicalFileType; it has the same field shape as case 1 but a
        /// different tag, so a case 1 and a case 2 value holding the same file type are never
        /// equal, and case 1 sorts first.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static physicalTabbleWhere NewPtwExtensionIsNot(MyFsCo.logicalFileType item)
        {
            return new MyFsCo.physicalTabbleWhere.PtwExtensionIsNot(item);
        }
    
        /// <summary>
        /// True exactly when Tag is 2; hidden from the debugger because Tag already shows the case.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtwExtensionIsNot
        {
            // Non-user code, so debugger stepping skips this getter.
            [DebuggerNonUserCode()]
            get
            {
                // Case 2 is the extension-is-not case built by NewPtwExtensionIsNot.
                return this.Tag == 2;
            }
        }
        /// <summary>
        /// Builds case 3 from a phTag and an int; the phTag is compared first in ordering and
        /// equality, and the int decides only when the tags are equal.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static physicalTabbleWhere NewPtwDoesNotHaveTag(MyFsCo.phTag item1, int item2)
        {
            return new MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag(item1, item2);
        }
    
        /// <summary>
        /// True exactly when Tag is 3; hidden from the debugger because Tag already shows the case.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtwDoesNotHaveTag
        {
            // Non-user code, so debugger stepping skips this getter.
            [DebuggerNonUserCode()]
            get
            {
                // Case 3 is the does-not-have-tag case built by NewPtwDoesNotHaveTag.
                return this.Tag == 3;
            }
        }
        /// <summary>
        /// Builds case 4 around one int, compared numerically and hashed as its own value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static physicalTabbleWhere NewPtwIsNotAnUrl(int item)
        {
            return new MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl(item);
        }
    
        /// <summary>
        /// True exactly when Tag is 4; hidden from the debugger because Tag already shows the case.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtwIsNotAnUrl
        {
            // Non-user code, so debugger stepping skips this getter.
            [DebuggerNonUserCode()]
            get
            {
                // Case 4 is the is-not-an-URL case built by NewPtwIsNotAnUrl.
                return this.Tag == 4;
            }
        }
        /// <summary>
        /// Builds case 5 around one int; it has the same shape as case 4 but a different tag, so
        /// equal ints in cases 4 and 5 still give unequal values.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static physicalTabbleWhere NewPtwIsNotTagged(int item)
        {
            return new MyFsCo.physicalTabbleWhere.PtwIsNotTagged(item);
        }
    
        /// <summary>
        /// True exactly when Tag is 5; hidden from the debugger because Tag already shows the case.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPtwIsNotTagged
        {
            // Non-user code, so debugger stepping skips this getter.
            [DebuggerNonUserCode()]
            get
            {
                // Case 5 is the is-not-tagged case built by NewPtwIsNotTagged.
                return this.Tag == 5;
            }
        }
    
        /// <summary>
        /// Public read of the case number, in the range 0 to 5; callers can switch on it instead of
        /// testing each Is* property in turn.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            // Non-user code, so debugger stepping skips this getter.
            [DebuggerNonUserCode()]
            get
            {
                // Returns the readonly field set in the constructor.
                return this._tag;
            }
        }
        /// <summary>
        /// Text the DebuggerDisplay attribute on the class shows, produced by F# structured printf
        /// with the %+0.8A format; the extra width and precision flags are what set it apart from
        /// ToString's output.
        /// </summary>
        [SpecialName()]
        [DebuggerNonUserCode()]
        internal object __DebugDisplay()
        {
            // The format object is built and applied on every call, so the text reflects the value
            // at the moment the debugger asks for it.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MyFsCo.physicalTabbleWhere, string>>(new PrintfFormat<FSharpFunc<MyFsCo.physicalTabbleWhere, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
    
        /// <summary>
        /// Formats the value with F# structured printing (%+A), which writes the case name followed
        /// by its fields.
        /// </summary>
        public override string ToString()
        {
            // Builds the printf format, turns it into a function of this type, and invokes it on
            // this; nothing is cached between calls.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MyFsCo.physicalTabbleWhere, string>>(new PrintfFormat<FSharpFunc<MyFsCo.physicalTabbleWhere, string>, Unit, string, string, MyFsCo.physicalTabbleWhere>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders two values first by case number and then by the case's fields. Strings use
        /// ordinal comparison and nested file types and tags use the F# generic comparer. A null
        /// argument sorts after this.
        /// </summary>
        public int CompareTo(MyFsCo.physicalTabbleWhere obj)
        {
            // A null receiver orders before any non-null value and equal to another null.
            if (this == null)
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
            else
            {
                // A non-null value sorts after null, so null arguments never reach the field casts
                // below.
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    // Reads both tags directly; when they differ, the result is their difference,
                    // computed at the end.
                    int num = this._tag;
                    int num2 = obj._tag;
                    // Only when the cases match is it valid to cast both sides to the same case
                    // class.
                    if (num == num2)
                    {
                        int tag;
                        tag = this.Tag;
                        switch (tag)
                        {
                            // Case 0: ordinal string comparison first, then the ints. Example:
                            // ("abc",2) against ("abd",1) returns the negative result of
                            // CompareOrdinal without looking at the ints, while ("abc",2) against
                            // ("abc",5) reaches the int test and returns -1.
                            case 0:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)this;
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains2 = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)obj;
                                    int num3;
                                    System.Collections.IComparer gcmp = LanguagePrimitives.GenericComparer;
                                    // CompareOrdinal compares character codes, so the result is
                                    // culture independent and may be any negative or positive
                                    // number, not just -1 or 1; it is passed back as is.
                                    num3 = string.CompareOrdinal(ptwTaggableNameContains.item1, ptwTaggableNameContains2.item1);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            // Ties on the string fall through to the int field;
                                            // the comparer fetched here is not consulted for plain
                                            // ints.
                                            gcmp = LanguagePrimitives.GenericComparer;
                                            int i;
                                            int j;
                                            i = ptwTaggableNameContains.item2;
                                            j = ptwTaggableNameContains2.item2;
                                            if (i < j)
                                            {
                                                return -1;
                                            }
                                            else
                                            {
                                                if (i > j)
                                                {
                                                    return 1;
                                                }
                                                else
                                                {
                                                    return 0;
                                                }
                                            }
                                        }
                                    }

                                }
                            // Case 1: the whole result comes from the file type's own
                            // comparer-aware CompareTo, fed the F# generic comparer.
                            case 1:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)obj;
                                    System.Collections.IComparer gcmp = LanguagePrimitives.GenericComparer;
                                    return ptwExtensionIs.item.CompareTo((object)ptwExtensionIs2.item, gcmp);
                                }
                            // Case 2 compares exactly like case 1, but only ever against another
                            // case 2 value because the tags already matched.
                            case 2:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)obj;
                                    System.Collections.IComparer gcmp = LanguagePrimitives.GenericComparer;
                                    return ptwExtensionIsNot.item.CompareTo((object)ptwExtensionIsNot2.item, gcmp);
                                }
                            // Case 3: the phTag decides first through its comparer-aware
                            // CompareTo; the int field is checked only when the tags compare
                            // equal.
                            case 3:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)this;
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag2 = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)obj;
                                    int num3;
                                    System.Collections.IComparer gcmp = LanguagePrimitives.GenericComparer;
                                    // Any nonzero result from the tag comparison is returned
                                    // unchanged, keeping its sign and size.
                                    num3 = ptwDoesNotHaveTag.item1.CompareTo((object)ptwDoesNotHaveTag2.item1, gcmp);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            // Equal tags fall back to the int field, which yields
                                            // -1, 0 or 1.
                                            gcmp = LanguagePrimitives.GenericComparer;
                                            int i;
                                            int j;
                                            i = ptwDoesNotHaveTag.item2;
                                            j = ptwDoesNotHaveTag2.item2;
                                            if (i < j)
                                            {
                                                return -1;
                                            }
                                            else
                                            {
                                                if (i > j)
                                                {
                                                    return 1;
                                                }
                                                else
                                                {
                                                    return 0;
                                                }
                                            }
                                        }
                                    }

                                }
                            // Case 4: plain numeric comparison of the single int, returning -1, 0
                            // or 1.
                            case 4:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl2 = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)obj;
                                    System.Collections.IComparer gcmp = LanguagePrimitives.GenericComparer;
                                    int i;
                                    int j;
                                    i = ptwIsNotAnUrl.item;
                                    j = ptwIsNotAnUrl2.item;
                                    if (i < j)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        if (i > j)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }

                                }
                            // Case 5: the same numeric comparison on its int.
                            case 5:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged2 = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)obj;
                                    System.Collections.IComparer gcmp = LanguagePrimitives.GenericComparer;
                                    int i;
                                    int j;
                                    i = ptwIsNotTagged.item;
                                    j = ptwIsNotTagged2.item;
                                    if (i < j)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        if (i > j)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }

                                }
                        }
                    }
                    // Reached only when the cases differ, since every case above returns. Example:
                    // an extension-is value (tag 1) against an is-not-tagged value (tag 5) gives 1
                    // - 5 = -4, so values group by case number in sorted order.
                    return num - num2;
                }
            }
        }
        /// <summary>
        /// Non-generic IComparable entry; casts and defers to the typed CompareTo, so a null
        /// argument sorts after this and an argument of any other type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((MyFsCo.physicalTabbleWhere)obj);
        }
        /// <summary>
        /// Structural comparison: the same order as the typed CompareTo, except that the supplied
        /// comparer is handed to the nested file-type and tag fields, so callers control how those
        /// parts compare.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // The cast runs before any null test; null passes through as null, while an object of
            // another type throws InvalidCastException.
            MyFsCo.physicalTabbleWhere physicalTabbleWhere = (MyFsCo.physicalTabbleWhere)obj;
            // A null receiver sorts before a non-null argument and equal to a null one.
            if (this == null)
            {
                if ((object)physicalTabbleWhere != null)
                {
                    return -1;
                }
                return 0;
            }
            else
            {
                // A non-null value sorts after a null argument.
                if ((object)physicalTabbleWhere == null)
                {
                    return 1;
                }
                else
                {
                    // Tags decide first; the field comparisons below run only when both values are
                    // the same case.
                    int num = this._tag;
                    int num2 = physicalTabbleWhere._tag;
                    if (num == num2)
                    {
                        int tag;
                        tag = this.Tag;
                        switch (tag)
                        {
                            // Case 0: ordinal string order, then the int, with no comparer used
                            // for either field.
                            case 0:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)this;
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains2 = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)physicalTabbleWhere;
                                    int num3;
                                    // CompareOrdinal result is returned as is when nonzero, so it
                                    // may be larger in size than 1.
                                    num3 = string.CompareOrdinal(ptwTaggableNameContains.item1, ptwTaggableNameContains2.item1);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            // String tie, so the int field decides with -1, 0 or
                                            // 1.
                                            int i;
                                            int j;
                                            i = ptwTaggableNameContains.item2;
                                            j = ptwTaggableNameContains2.item2;
                                            if (i < j)
                                            {
                                                return -1;
                                            }
                                            else
                                            {
                                                if (i > j)
                                                {
                                                    return 1;
                                                }
                                                else
                                                {
                                                    return 0;
                                                }
                                            }
                                        }
                                    }

                                }
                            // Case 1: delegates wholly to the file type's CompareTo using the
                            // caller's comparer.
                            case 1:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)physicalTabbleWhere;
                                    return ptwExtensionIs.item.CompareTo((object)ptwExtensionIs2.item, comp);
                                }
                            // Case 2: same as case 1, using the caller's comparer.
                            case 2:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)physicalTabbleWhere;
                                    return ptwExtensionIsNot.item.CompareTo((object)ptwExtensionIsNot2.item, comp);
                                }
                            // Case 3: compares the phTag with the caller's comparer, then the int
                            // on a tie.
                            case 3:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)this;
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag2 = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)physicalTabbleWhere;
                                    int num3;
                                    // A nonzero tag comparison is returned unchanged; only zero
                                    // continues to the int.
                                    num3 = ptwDoesNotHaveTag.item1.CompareTo((object)ptwDoesNotHaveTag2.item1, comp);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            // Tags equal, so the int field settles the order.
                                            int i;
                                            int j;
                                            i = ptwDoesNotHaveTag.item2;
                                            j = ptwDoesNotHaveTag2.item2;
                                            if (i < j)
                                            {
                                                return -1;
                                            }
                                            else
                                            {
                                                if (i > j)
                                                {
                                                    return 1;
                                                }
                                                else
                                                {
                                                    return 0;
                                                }
                                            }
                                        }
                                    }

                                }
                            // Case 4: numeric order of the single int; the comparer plays no part.
                            case 4:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl2 = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)physicalTabbleWhere;
                                    int i;
                                    int j;
                                    i = ptwIsNotAnUrl.item;
                                    j = ptwIsNotAnUrl2.item;
                                    if (i < j)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        if (i > j)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }

                                }
                            // Case 5: numeric order of the single int; the comparer plays no part.
                            case 5:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged2 = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)physicalTabbleWhere;
                                    int i;
                                    int j;
                                    i = ptwIsNotTagged.item;
                                    j = ptwIsNotTagged2.item;
                                    if (i < j)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        if (i > j)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }

                                }
                        }
                    }
                    // Different cases order by tag difference, as in the typed CompareTo; for
                    // example tag 0 against tag 3 gives -3.
                    return num - num2;
                }
            }
        }
        /// <summary>
        /// Hash that mixes the case number with each field, passing the comparer to the nested
        /// file-type and tag hashes so that it agrees with Equals called with the same comparer. A
        /// null receiver hashes to 0.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int num;
            if (this != null)
            {
                // Start value; every case sets its own seed before mixing, so this is what the
                // default branch returns.
                num = 0;
                int tag;
                tag = this.Tag;
                switch (tag)
                {
                    // Case 0 starts from 0 and mixes the int before the string. Each step computes
                    // constant + field + (num << 6) + (num >> 2); with num 0 and item2 3 the first
                    // step gives -1640531527 + 3.
                    case 0:
                        {
                            MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)this;
                            num = 0;
                            int tag2;
                            tag2 = ptwTaggableNameContains.item2;
                            // Mixing step shared by every case; the shifts spread earlier bits so
                            // that field order changes the result.
                            num = -1640531527 + (tag2 + ((num << 6) + (num >> 2)));
                            string text = ptwTaggableNameContains.item1;
                            int tag3;
                            // A null string contributes 0, matching how Equals treats two null
                            // strings as equal.
                            if (text != null)
                            {
                                tag3 = text.GetHashCode();
                            }
                            else
                            {
                                tag3 = 0;
                            }
                            // Second mixing step folds the string hash onto the result of the int
                            // step.
                            num = -1640531527 + (tag3 + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    // Case 1 seeds with its tag, 1, so the same file type hashes differently here
                    // than in case 2.
                    case 1:
                        {
                            MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)this;
                            num = 1;
                            MyFsCo.logicalFileType item;
                            item = ptwExtensionIs.item;
                            // Only one field, so one mixing step: seed 1 gives (1 << 6) + (1 >> 2)
                            // = 64, plus the file type hash, plus the constant.
                            num = -1640531527 + (item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    // Case 2 seeds with 2 and then mixes in the file type hash with the caller's
                    // comparer.
                    case 2:
                        {
                            MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)this;
                            num = 2;
                            MyFsCo.logicalFileType item;
                            item = ptwExtensionIsNot.item;
                            num = -1640531527 + (item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    // Case 3 seeds with 3, mixes the int first, then the phTag hash computed with
                    // the caller's comparer.
                    case 3:
                        {
                            MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)this;
                            num = 3;
                            int tag2;
                            tag2 = ptwDoesNotHaveTag.item2;
                            num = -1640531527 + (tag2 + ((num << 6) + (num >> 2)));
                            MyFsCo.phTag item2;
                            item2 = ptwDoesNotHaveTag.item1;
                            num = -1640531527 + (item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    // Case 4 seeds with 4. Example: item 10 gives (4 << 6) + (4 >> 2) = 257, plus
                    // 10 is 267, plus the constant gives -1640531260.
                    case 4:
                        {
                            MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)this;
                            num = 4;
                            int tag2;
                            tag2 = ptwIsNotAnUrl.item;
                            num = -1640531527 + (tag2 + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    // Case 5 seeds with 5; with item 10 it gives 320 + 1 + 10 = 331 before the
                    // constant, so it differs from case 4 holding the same int.
                    case 5:
                        {
                            MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)this;
                            num = 5;
                            int tag2;
                            tag2 = ptwIsNotTagged.item;
                            num = -1640531527 + (tag2 + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    // Reached only if the tag lies outside 0 to 5, and then returns 0.
                    default:
                        {
                            return num;
                        }
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Sealed default hash using the F# generic equality comparer, so subclasses cannot replace
        /// it and dictionaries and sets agree with the comparer-taking overload.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Structural equality: true only for the same case with equal fields. The string is
        /// compared ordinally, the ints with ==, and the nested file type and phTag through the
        /// supplied comparer.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                // The as-cast turns an argument of any other type, or null, into null, and both
                // then yield false.
                MyFsCo.physicalTabbleWhere physicalTabbleWhere = obj as MyFsCo.physicalTabbleWhere;
                if (physicalTabbleWhere != null)
                {
                    int num = this._tag;
                    int num2 = physicalTabbleWhere._tag;
                    // Different tags mean different cases, which are never equal.
                    if (num == num2)
                    {
                        int tag;
                        tag = this.Tag;
                        switch (tag)
                        {
                            // Case 0: the strings must be equal (two nulls count as equal) and
                            // then the ints must match.
                            case 0:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)this;
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains2 = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)physicalTabbleWhere;
                                    if (string.Equals(ptwTaggableNameContains.item1, ptwTaggableNameContains2.item1))
                                    {
                                        return ptwTaggableNameContains.item2 == ptwTaggableNameContains2.item2;
                                    }
                                    return false;
                                }
                            // Case 1: equality of the file types is decided by their Equals with
                            // the caller's comparer.
                            case 1:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)physicalTabbleWhere;
                                    MyFsCo.logicalFileType item;
                                    MyFsCo.logicalFileType item2;
                                    item = ptwExtensionIs.item;
                                    item2 = ptwExtensionIs2.item;
                                    return item.Equals(item2, comp);
                                }
                            // Case 2: same rule as case 1, on the extension-is-not file type.
                            case 2:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)physicalTabbleWhere;
                                    MyFsCo.logicalFileType item;
                                    MyFsCo.logicalFileType item2;
                                    item = ptwExtensionIsNot.item;
                                    item2 = ptwExtensionIsNot2.item;
                                    return item.Equals(item2, comp);
                                }
                            // Case 3: the phTag must be equal under the comparer before the ints
                            // are checked.
                            case 3:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)this;
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag2 = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)physicalTabbleWhere;
                                    MyFsCo.phTag item3;
                                    MyFsCo.phTag item4;
                                    item3 = ptwDoesNotHaveTag.item1;
                                    item4 = ptwDoesNotHaveTag2.item1;
                                    if (item3.Equals(item4, comp))
                                    {
                                        return ptwDoesNotHaveTag.item2 == ptwDoesNotHaveTag2.item2;
                                    }
                                    return false;
                                }
                            // Case 4: equal only if the ints match.
                            case 4:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl2 = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)physicalTabbleWhere;
                                    return ptwIsNotAnUrl.item == ptwIsNotAnUrl2.item;
                                }
                            // Case 5: equal only if the ints match.
                            case 5:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged2 = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)physicalTabbleWhere;
                                    return ptwIsNotTagged.item == ptwIsNotTagged2.item;
                                }
                        }
                    }
                    // Tag mismatch, or a tag outside the handled cases, gives false.
                    return false;
                }
                // The argument was null or not a physicalTabbleWhere.
                return false;
            }
            else
            {
                // A null receiver equals only a null argument.
                return obj == null;
            }
        }
        /// <summary>
        /// Typed equality for IEquatable: the same case and field rules as the structural Equals,
        /// but the file-type and phTag fields use their own Equals with no comparer passed.
        /// </summary>
        public bool Equals(MyFsCo.physicalTabbleWhere obj)
        {
            if (this != null)
            {
                // A null argument is never equal to a non-null receiver.
                if (obj != null)
                {
                    int num = this._tag;
                    int num2 = obj._tag;
                    // Only matching cases go on to field checks; different cases return false at
                    // the end.
                    if (num == num2)
                    {
                        int tag;
                        tag = this.Tag;
                        switch (tag)
                        {
                            // Case 0: ordinal string equality, then int equality.
                            case 0:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)this;
                                    MyFsCo.physicalTabbleWhere.PtwTaggableNameContains ptwTaggableNameContains2 = (MyFsCo.physicalTabbleWhere.PtwTaggableNameContains)obj;
                                    if (string.Equals(ptwTaggableNameContains.item1, ptwTaggableNameContains2.item1))
                                    {
                                        return ptwTaggableNameContains.item2 == ptwTaggableNameContains2.item2;
                                    }
                                    return false;
                                }
                            // Case 1: compares the file types with their own typed Equals.
                            case 1:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIs ptwExtensionIs2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIs)obj;
                                    MyFsCo.logicalFileType item;
                                    MyFsCo.logicalFileType item2;
                                    item = ptwExtensionIs.item;
                                    item2 = ptwExtensionIs2.item;
                                    return item.Equals(item2);
                                }
                            // Case 2: same comparison on the extension-is-not file type.
                            case 2:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)this;
                                    MyFsCo.physicalTabbleWhere.PtwExtensionIsNot ptwExtensionIsNot2 = (MyFsCo.physicalTabbleWhere.PtwExtensionIsNot)obj;
                                    MyFsCo.logicalFileType item;
                                    MyFsCo.logicalFileType item2;
                                    item = ptwExtensionIsNot.item;
                                    item2 = ptwExtensionIsNot2.item;
                                    return item.Equals(item2);
                                }
                            // Case 3: the phTag must be equal first; only then do the ints decide.
                            case 3:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)this;
                                    MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag ptwDoesNotHaveTag2 = (MyFsCo.physicalTabbleWhere.PtwDoesNotHaveTag)obj;
                                    MyFsCo.phTag item3;
                                    MyFsCo.phTag item4;
                                    item3 = ptwDoesNotHaveTag.item1;
                                    item4 = ptwDoesNotHaveTag2.item1;
                                    if (item3.Equals(item4))
                                    {
                                        return ptwDoesNotHaveTag.item2 == ptwDoesNotHaveTag2.item2;
                                    }
                                    return false;
                                }
                            // Case 4: equal only if the ints match.
                            case 4:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl ptwIsNotAnUrl2 = (MyFsCo.physicalTabbleWhere.PtwIsNotAnUrl)obj;
                                    return ptwIsNotAnUrl.item == ptwIsNotAnUrl2.item;
                                }
                            // Case 5: equal only if the ints match.
                            case 5:
                                {
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)this;
                                    MyFsCo.physicalTabbleWhere.PtwIsNotTagged ptwIsNotTagged2 = (MyFsCo.physicalTabbleWhere.PtwIsNotTagged)obj;
                                    return ptwIsNotTagged.item == ptwIsNotTagged2.item;
                                }
                        }
                    }
                    // Different tags give false.
                    return false;
                }
                // A null argument with a non-null receiver gives false.
                return false;
            }
            else
            {
                // A null receiver equals only a null argument.
                return obj == null;
            }
        }
    }

}
