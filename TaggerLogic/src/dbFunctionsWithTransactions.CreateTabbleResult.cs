/*
 * Defines createTabbleRes, a tagged union of seven outcomes, and two async continuations that
 * deliver one of those outcomes. Five cases carry no data and are exposed as stored static
 * instances. CtrEsisteGiaFshortcut carries a string and CreateTableOk carries a
 * Tabbles_decl.phTabble and Tabbles_decl.color pair, each built through a New* factory that passes
 * a fixed tag to the base constructor. Every equality, hash and comparison method switches on _tag
 * before looking at any payload, so values of different cases are never equal and are ordered by
 * tag. AsyncSuccessPrimary and AsyncSuccessSecondary each hold one result and complete an async
 * activation with it when invoked.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public static partial class dbFunctionsWithTransactions
{
    public partial class createTabbleRes : IEquatable<createTabbleRes>, IComparable<createTabbleRes>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// The constructor is internal, so outside code gets values only through the static case
        /// properties and the New* factories, which keeps _tag within 0 to 6. DynamicDependency
        /// tells the .NET trimmer to keep createTabbleRes's fields, properties and nested types,
        /// which reflection-based printing in ToString reaches at run time.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createTabbleRes))]
        internal createTabbleRes(int _tag)
        {
            // _tag is the only state the base class keeps, and every Is* property, Tag, equality,
            // hash and comparison reads it, so it must match the subclass: 4 for
            // CtrEsisteGiaFshortcut, 6 for CreateTableOk, and 0 to 3 or 5 for the data-free cases.
            this._tag = _tag;
        }

        /// <summary>
        /// Returns the stored _unique_CtrEsisteGiaTag-style instance for case 0 instead of
        /// constructing one, so callers of data-free cases share instances; the UnionCase mapping
        /// number 0 matches the tag that IsCtrUtenteTargetNonTrovatoInOrganiz tests.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static createTabbleRes CtrUtenteTargetNonTrovatoInOrganiz
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_CtrUtenteTargetNonTrovatoInOrganiz;
            }
        }

        /// <summary>
        /// Each Is* property is a plain tag test, so it stays correct even for a data-free case
        /// built through the internal constructor rather than taken from the static property.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCtrUtenteTargetNonTrovatoInOrganiz
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static createTabbleRes CtrVoleviCrearePerAltriMaNonSeiSuperv
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return _unique_CtrVoleviCrearePerAltriMaNonSeiSuperv;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCtrVoleviCrearePerAltriMaNonSeiSuperv
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static createTabbleRes CtrNonHaiPermessiDiCreareTabble
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get
            {
                return _unique_CtrNonHaiPermessiDiCreareTabble;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCtrNonHaiPermessiDiCreareTabble
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 2;
            }
        }

        /// <summary>
        /// Case 3 is data-free, unlike case 4, whose name is similar but which carries a string;
        /// the two compare as different cases because their tags differ.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static createTabbleRes CtrEsisteGiaTag
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get
            {
                return _unique_CtrEsisteGiaTag;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCtrEsisteGiaTag
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 3;
            }
        }

        /// <summary>
        /// Subclass for tag 4. The DebuggerTypeProxy shows its string through
        /// CtrEsisteGiaFshortcutDebugView, and DebuggerDisplay calls __DebugDisplay with nq so the
        /// debugger shows the text without quotes.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(CtrEsisteGiaFshortcutDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CtrEsisteGiaFshortcut : createTabbleRes
        {
            /// <summary>
            /// The payload is readonly and set only by the constructor, so the hash computed from
            /// it stays stable for the object's lifetime.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createTabbleRes))]
            internal CtrEsisteGiaFshortcut(string item) : base(4)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// The only public way to build a tag-4 value. A null string is accepted: hashing treats it
        /// as 0, and Equals and ordinal comparison handle null strings.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static createTabbleRes NewCtrEsisteGiaFshortcut(string item)
        {
            return new CtrEsisteGiaFshortcut(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCtrEsisteGiaFshortcut
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 4;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static createTabbleRes CtrEsisteGiaExt
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get
            {
                return _unique_CtrEsisteGiaExt;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCtrEsisteGiaExt
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 5;
            }
        }

        /// <summary>
        /// Subclass for tag 6, the one case that holds a phTabble and color pair. It is created
        /// through NewCtrOk, tested by IsCtrOk and shown in the debugger through CtrOkDebugView.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(CtrOkDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CreateTableOk : createTabbleRes
        {
            /// <summary>
            /// The pair is compared element by element, phTabble first and color second, so the
            /// phTabble decides the order and color only breaks ties.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> item;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createTabbleRes))]
            internal CreateTableOk(Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> item) : base(6)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            public Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Proxy the debugger shows in place of a CtrEsisteGiaFshortcut value. It reads the
        /// internal item field directly, so it needs no public accessor on the case class.
        /// </summary>
        [SpecialName]
        internal class CtrEsisteGiaFshortcutDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CtrEsisteGiaFshortcut _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createTabbleRes))]
            public CtrEsisteGiaFshortcutDebugView(CtrEsisteGiaFshortcut obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for CreateTableOk, exposing the stored tuple under the same field mapping
        /// (case 6, field 0) as CreateTableOk.Item.
        /// </summary>
        [SpecialName]
        internal class CtrOkDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CreateTableOk _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(createTabbleRes))]
            public CtrOkDebugView(CreateTableOk obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            public Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// A new CreateTableOk is allocated on each call even for equal tuples, so callers must use
        /// Equals or CompareTo, not reference identity, to match results.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        public static createTabbleRes NewCtrOk(Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> item)
        {
            return new CreateTableOk(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCtrOk
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 6;
            }
        }

        /// <summary>
        /// Tag runs 0 to 6 in case declaration order. CompareTo subtracts tags, so declaration
        /// order is the sort order between cases.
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

        /// <summary>
        /// Formats with "%+0.8A", while ToString uses "%+A", so the debugger text and ToString can
        /// differ.
        /// </summary>
        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<createTabbleRes, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses F# structured printf formatting, which names the case and prints its payload; the
        /// text depends on reflection over this type's members.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<createTabbleRes, string>, Unit, string, string, createTabbleRes>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Typed ordering: null sorts before any value, different cases order by tag, and same-case
        /// values order by payload.
        /// </summary>
        public int CompareTo(createTabbleRes obj)
        {
            if (this == null)
            {
                return (!(obj is null)) ? (-1) : 0;
            }
            if (obj is null)
            {
                return 1;
            }
            int num = _tag;
            int num2 = obj._tag;
            // Subtracting tags cannot overflow because both lie in 0 to 6. For example, case 1
            // against case 4 gives 1 - 4 = -3, so case 1 sorts first.
            if (num != num2)
                return num - num2;
            // Both operands now share a tag, so each cast below matches the runtime subclass and
            // cannot fail.
            switch (Tag)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 5:
                    // Data-free cases with the same tag have nothing else to compare, so they are
                    // equal in order.
                    return 0;
                case 4:
                    {
                        CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut = (CtrEsisteGiaFshortcut)this;
                        CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut2 = (CtrEsisteGiaFshortcut)obj;
                        // Ordinal comparison looks only at character codes, ignoring culture, so
                        // "B" sorts before "a" because 'B' is 66 and 'a' is 97.
                        return global::System.String.CompareOrdinal(ctrEsisteGiaFshortcut.item, ctrEsisteGiaFshortcut2.item);
                    }
                case 6:
                    {
                        CreateTableOk ctrOk = (CreateTableOk)this;
                        CreateTableOk ctrOk2 = (CreateTableOk)obj;
                        // The typed overload has no comparer argument, so it uses the F# generic
                        // comparer for the phTabble and color elements; the IComparer overload
                        // below passes the caller's comparer instead.
                        IComparer genericComparer = LanguagePrimitives.GenericComparer;
                        Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> tuple = ctrOk.item;
                        Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> tuple2 = ctrOk2.item;
                        Tabbles_decl.phTabble item = tuple.Item1;
                        Tabbles_decl.color item2 = tuple.Item2;
                        Tabbles_decl.phTabble item3 = tuple2.Item1;
                        Tabbles_decl.color item4 = tuple2.Item2;
                        int num3 = item.CompareTo(item3, genericComparer);
                        if (num3 != 0)
                        {
                            return num3;
                        }
                        // The color decides only when the phTabble elements compare equal.
                        return item2.CompareTo(item4, genericComparer);
                    }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// A null argument casts to null and sorts this value after it with 1; an argument of
        /// another type makes the cast throw InvalidCastException rather than return a result.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((createTabbleRes)obj);
        }

        /// <summary>
        /// Structural ordering for IStructuralComparable. It follows the same rules as the typed
        /// overload but hands comp down to the tuple elements, so callers can change how phTabble
        /// and color compare.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            createTabbleRes createTabbleRes = (createTabbleRes)obj;
            if (this == null)
            {
                return (!(createTabbleRes is null)) ? (-1) : 0;
            }
            if (createTabbleRes is null)
            {
                return 1;
            }
            // Different cases are ordered by tag alone; comp is never consulted for them.
            int num = _tag;
            int num2 = createTabbleRes._tag;
            if (num != num2)
            {
                return num - num2;
            }
            switch (Tag)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 5:
                    return 0;
                case 4:
                    {
                        CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut = (CtrEsisteGiaFshortcut)this;
                        CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut2 = (CtrEsisteGiaFshortcut)createTabbleRes;
                        return global::System.String.CompareOrdinal(ctrEsisteGiaFshortcut.item, ctrEsisteGiaFshortcut2.item);
                    }
                case 6:
                    {
                        CreateTableOk ctrOk = (CreateTableOk)this;
                        CreateTableOk ctrOk2 = (CreateTableOk)createTabbleRes;
                        Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> tuple = ctrOk.item;
                        Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> tuple2 = ctrOk2.item;
                        Tabbles_decl.phTabble item = tuple.Item1;
                        Tabbles_decl.color item2 = tuple.Item2;
                        Tabbles_decl.phTabble item3 = tuple2.Item1;
                        Tabbles_decl.color item4 = tuple2.Item2;
                        int num3 = item.CompareTo(item3, comp);
                        if (num3 != 0)
                        {
                            return num3;
                        }
                        return item2.CompareTo(item4, comp);
                    }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Each data-free case hashes to its tag, so case 2 hashes to 2. The payload cases fold a
        /// fixed seed and shifted tag terms into the payload hash, and comp is passed to the tuple
        /// elements so hashing agrees with Equals(object, IEqualityComparer).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                switch (Tag)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                        return _tag;
                    case 4:
                        {
                            CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut = (CtrEsisteGiaFshortcut)this;
                            // Worked value: with num = 4, (4 << 6) + (4 >> 2) = 256 + 1 = 257, so
                            // the hash is the seed plus the string's hash plus 257. A null string
                            // contributes 0.
                            num = 4;
                            int num2 = -1640531527;
                            string obj = ctrEsisteGiaFshortcut.item;
                            int num3 = (obj != null) ? obj.GetHashCode() : 0;
                            // The string hash comes from string.GetHashCode, not from comp, so
                            // equal strings hash equally whatever comparer is passed.
                            num = num2 + (num3 + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 6:
                        {
                            CreateTableOk ctrOk = (CreateTableOk)this;
                            // With num = 6, the tag term is (6 << 6) + (6 >> 2) = 384 + 1 = 385.
                            num = 6;
                            int num4 = -1640531527;
                            Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> tuple = ctrOk.item;
                            Tabbles_decl.phTabble item = tuple.Item1;
                            Tabbles_decl.color item2 = tuple.Item2;
                            int num5 = item.GetHashCode(comp);
                            // (num5 << 5) + num5 is 33 times the phTabble hash, XORed with the
                            // color hash, so swapping equal-hashing elements between positions
                            // still changes the result. Any int overflow wraps without error in
                            // the default unchecked context.
                            num = num4 + ((((num5 << 5) + num5) ^ item2.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    default:
                        return _tag;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sealed so subclasses cannot break the hash contract. It uses the F# generic equality
        /// comparer so that values equal under the typed Equals hash the same.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality for IStructuralEquatable: false for any object that is not a
        /// createTabbleRes or has a different tag. For tag 6, the phTabble and color are compared
        /// through comp.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (!(obj is createTabbleRes createTabbleRes))
                {
                    return false;
                }
                int num = _tag;
                int num2 = createTabbleRes._tag;
                if (num == num2)
                {
                    switch (Tag)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 5:
                            return true;
                        case 4:
                            {
                                CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut = (CtrEsisteGiaFshortcut)this;
                                CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut2 = (CtrEsisteGiaFshortcut)createTabbleRes;
                                // Strings are compared with ordinal, case-sensitive String.Equals,
                                // matching the ordinal order that CompareTo uses for this case.
                                return global::System.String.Equals(ctrEsisteGiaFshortcut.item, ctrEsisteGiaFshortcut2.item);
                            }
                        case 6:
                            {
                                CreateTableOk ctrOk = (CreateTableOk)this;
                                CreateTableOk ctrOk2 = (CreateTableOk)createTabbleRes;
                                Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> tuple = ctrOk.item;
                                Tuple<Tabbles_decl.phTabble, Tabbles_decl.color> tuple2 = ctrOk2.item;
                                Tabbles_decl.phTabble item = tuple.Item1;
                                Tabbles_decl.color item2 = tuple.Item2;
                                Tabbles_decl.phTabble item3 = tuple2.Item1;
                                Tabbles_decl.color item4 = tuple2.Item2;
                                // The color is compared only when the phTabble matches, so a
                                // phTabble mismatch returns false without looking at the color.
                                if (item.Equals(item3, comp))
                                {
                                    return item2.Equals(item4, comp);
                                }
                                return false;
                            }
                        default:
                            return true;
                    }
                }
                return false;
            }
            return obj is null;
        }

        /// <summary>
        /// Typed equality with the same tag-first rule. Tag 6 compares the whole tuple with the F#
        /// core's generic equality, without a caller-supplied comparer.
        /// </summary>
        public bool Equals(createTabbleRes obj)
        {
            if (this == null)
            {
                return obj is null;
            }
            if (obj is null)
            {
                return false;
            }
            int num = _tag;
            int num2 = obj._tag;
            // Different tags always mean unequal, for example the data-free case 3 against a tag-4
            // value holding any string.
            if (num == num2)
            {
                switch (Tag)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                        return true;
                    case 4:
                        {
                            CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut = (CtrEsisteGiaFshortcut)this;
                            CtrEsisteGiaFshortcut ctrEsisteGiaFshortcut2 = (CtrEsisteGiaFshortcut)obj;
                            return global::System.String.Equals(ctrEsisteGiaFshortcut.item, ctrEsisteGiaFshortcut2.item);
                        }
                    case 6:
                        {
                            CreateTableOk ctrOk = (CreateTableOk)this;
                            CreateTableOk ctrOk2 = (CreateTableOk)obj;
                            // Tuple equality checks phTabble and then color through their own
                            // structural equality.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ctrOk.item, ctrOk2.item);
                        }
                    default:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The as cast maps a non-createTabbleRes argument to null, so the typed Equals returns
        /// false for it instead of throwing.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as createTabbleRes);
        }
    }

    /// <summary>
    /// F# async continuation that finishes the activation it receives with the one createTabbleRes
    /// it was built with.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessPrimary : FSharpFunc<AsyncActivation<createTabbleRes>, AsyncReturn>
    {
        #region Stateful closure

        /// <summary>
        /// The result is fixed before the closure runs and the closure is reused unchanged, so
        /// every invocation reports the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createTabbleRes value;

        [DebuggerNonUserCode]
        internal AsyncSuccessPrimary(createTabbleRes value)
        {
            this.value = value;
        }
        #endregion
        // Methods
        public override AsyncReturn Invoke(AsyncActivation<createTabbleRes> ctxt)
        {
            // Completing through AsyncActivation.Success hands value to the activation's success
            // continuation, so code awaiting the async computation receives it as the result.
            return AsyncActivation<createTabbleRes>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves exactly like AsyncSuccessPrimary: it captures one result and reports it as success
    /// when invoked.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessSecondary : FSharpFunc<AsyncActivation<createTabbleRes>, AsyncReturn>
    {
        #region Stateful closure

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createTabbleRes value;

        [DebuggerNonUserCode]
        internal AsyncSuccessSecondary(createTabbleRes value)
        {
            this.value = value;
        }
        #endregion
        // Methods
        public override AsyncReturn Invoke(AsyncActivation<createTabbleRes> ctxt)
        {
            // As in AsyncSuccessPrimary, the stored value is delivered unchanged, whichever of the
            // seven cases it is.
            return AsyncActivation<createTabbleRes>.Success(ctxt, value);
        }
    }
}
