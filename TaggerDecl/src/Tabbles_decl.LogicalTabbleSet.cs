/*
 * Defines logicalTabbleSet, an F# union with four cases: a logiTag, a logicalFolderShortcut, or
 * one of two int-carrying cases. It also holds debugger proxy views for cases of both
 * physicalTabbleSet and logicalTabbleSet. Each case is a subclass built through a static New*
 * factory, and its constructor passes a fixed tag number (0 to 3) to the base. The comparison,
 * equality and hashing methods switch on that tag and then cast to the matching subclass to read
 * its item. Ordering sorts by tag first and compares payloads only when both values are the same
 * case.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    public abstract partial class physicalTabbleSet
    {
        internal partial class FolderCaseDebugView
        {
            /// <summary>
            /// The debugger shows this view in place of a physicalTabbleSet folder case. It keeps
            /// the case instance and reads its item through _obj.
            /// </summary>
            [DebuggerNonUserCode]
            public FolderCaseDebugView(Tabbles_decl.physicalTabbleSet.PtsFolder obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Forwards the folder case's stored logicalFolderShortcut, so the debugger lists the
            /// payload under the single name Item.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Tabbles_decl.logicalFolderShortcut Item => this._obj.item;
        }

        /// <summary>
        /// Debugger proxy for the PtsIsUrl case of physicalTabbleSet, exposing its int payload as
        /// Item.
        /// </summary>
        [SpecialName]
        internal class PtsIsUrlProxy
        {
            /// <summary>
            /// Hidden so the debugger lists only Item and not the wrapped case object itself.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.physicalTabbleSet.PtsIsUrl _obj;

            [DebuggerNonUserCode]
            public PtsIsUrlProxy(Tabbles_decl.physicalTabbleSet.PtsIsUrl obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the wrapped case's int item unchanged.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public int Item => this._obj.item;
        }

        /// <summary>
        /// Debugger proxy for the PtsIsTagged case of physicalTabbleSet, shaped like PtsIsUrlProxy.
        /// </summary>
        [SpecialName]
        internal class PtsIsTaggedProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.physicalTabbleSet.PtsIsTagged _obj;

            [DebuggerNonUserCode]
            public PtsIsTaggedProxy(Tabbles_decl.physicalTabbleSet.PtsIsTagged obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Returns the wrapped PtsIsTagged case's int item unchanged.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public int Item => this._obj.item;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class logicalTabbleSet : IEquatable<Tabbles_decl.logicalTabbleSet>, IComparable<Tabbles_decl.logicalTabbleSet>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        /// <summary>
        /// Builds case 0. The case constructors are internal, so code outside this assembly creates
        /// cases only through these factories.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Tabbles_decl.logicalTabbleSet NewLtsTag(Tabbles_decl.logiTag item) => new Tabbles_decl.logicalTabbleSet.LtsTag(item);

        /// <summary>
        /// Tests only the tag number, not the runtime type, so it relies on each subclass passing
        /// its own fixed tag to the base constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsLtsTag => this.Tag == 0;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Tabbles_decl.logicalTabbleSet NewLtsFolder(Tabbles_decl.logicalFolderShortcut item) => new Tabbles_decl.logicalTabbleSet.LtsFolder(item);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsLtsFolder => this.Tag == 1;

        /// <summary>
        /// Builds case 2, which carries a plain int. Any int value is accepted, including zero and
        /// negatives.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static Tabbles_decl.logicalTabbleSet NewLtsIsUrl(int item) => new Tabbles_decl.logicalTabbleSet.LtsIsUrl(item);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsLtsIsUrl => this.Tag == 2;

        /// <summary>
        /// Builds case 3. It holds an int just like case 2, but values of the two cases never
        /// compare equal because their tags differ.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static Tabbles_decl.logicalTabbleSet NewLtsIsTagged(int item) => new Tabbles_decl.logicalTabbleSet.LtsIsTagged(item);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsLtsIsTagged => this.Tag == 3;

        /// <summary>
        /// The case number, 0 to 3. The switches below map 1, 2 and 3 to their cases and send
        /// anything else to the LtsTag branch.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag => this._tag;

        /// <summary>
        /// Set once in the constructor and never changed, so a value's case is fixed for its
        /// lifetime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Only subclasses in this assembly can call this. The tag each passes must match its own
        /// type, or the casts in CompareTo, Equals and GetHashCode throw InvalidCastException.
        /// </summary>
        [DebuggerNonUserCode]
        internal logicalTabbleSet(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Text the debugger shows for a value. It uses F#'s structural %A printing with its own
        /// format string, separate from ToString.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.logicalTabbleSet, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.logicalTabbleSet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// Prints the case name and payload through F#'s %A structural formatter.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.logicalTabbleSet, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.logicalTabbleSet, string>, Unit, string, string, Tabbles_decl.logicalTabbleSet>("%+A")).Invoke(this);

        /// <summary>
        /// Sorts by case first, then by payload within a case. For example, LtsTag (tag 0) against
        /// LtsIsTagged (tag 3) returns 0 - 3 = -3 without looking at the payloads.
        /// </summary>
        public int CompareTo(Tabbles_decl.logicalTabbleSet obj)
        {
            if (obj != null)
            {
                int num1 = this._tag;
                int num2 = obj._tag;
                if (num1 == num2)
                {
                    // Passing the F# generic comparer lets the logiTag and logicalFolderShortcut
                    // payloads compare their own fields by structural rules.
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    switch (this.Tag)
                    {
                        case 1:
                            {
                                Tabbles_decl.logicalFolderShortcut folderShortcut1 = ((Tabbles_decl.logicalTabbleSet.LtsFolder)this).item;
                                Tabbles_decl.logicalFolderShortcut folderShortcut2 = ((Tabbles_decl.logicalTabbleSet.LtsFolder)obj).item;
                                return folderShortcut1.CompareTo(folderShortcut2, genericComparer);
                            }
                        case 2:
                            {
                                int num3 = ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)this).item;
                                int num4 = ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)obj).item;
                                // An explicit three-way test keeps the result to -1, 0 or 1. For
                                // example, items 1 and 5 give -1. Subtracting the items could
                                // overflow for values near int.MinValue or int.MaxValue.
                                return num3 < num4 ? -1 : (num3 > num4 ? 1 : 0);
                            }
                        case 3:
                            {
                                int num5 = ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)this).item;
                                int num6 = ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)obj).item;
                                return num5 < num6 ? -1 : (num5 > num6 ? 1 : 0);
                            }
                        // Reached for tag 0, the LtsTag case, since the constructors only set tags
                        // 0 to 3.
                        default:
                            {
                                Tabbles_decl.logiTag logiTag1 = ((Tabbles_decl.logicalTabbleSet.LtsTag)this).item;
                                Tabbles_decl.logiTag logiTag2 = ((Tabbles_decl.logicalTabbleSet.LtsTag)obj).item;
                                return logiTag1.CompareTo(logiTag2, genericComparer);
                            }
                    }
                }
                // Tags range from 0 to 3, so this difference stays between -3 and 3 and cannot
                // overflow.
                return num1 - num2;
            }
            // A null argument always makes this value sort after it.
            return 1;
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object of another type. A null argument
        /// passes through and yields 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((Tabbles_decl.logicalTabbleSet)obj);

        /// <summary>
        /// Same ordering as the typed CompareTo, but the caller's comparer goes to the logiTag and
        /// folder payloads. The int cases ignore it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // Throws InvalidCastException if obj is some other type; null becomes null and falls
            // through to return 1.
            Tabbles_decl.logicalTabbleSet logicalTabbleSet = (Tabbles_decl.logicalTabbleSet)obj;
            if (logicalTabbleSet != null)
            {
                int num1 = this._tag;
                int num2 = logicalTabbleSet._tag;
                if (num1 == num2)
                {
                    switch (this.Tag)
                    {
                        case 1:
                            {
                                Tabbles_decl.logicalFolderShortcut folderShortcut1 = ((Tabbles_decl.logicalTabbleSet.LtsFolder)this).item;
                                Tabbles_decl.logicalFolderShortcut folderShortcut2 = ((Tabbles_decl.logicalTabbleSet.LtsFolder)logicalTabbleSet).item;
                                return folderShortcut1.CompareTo(folderShortcut2, comp);
                            }
                        case 2:
                            {
                                int num3 = ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)this).item;
                                int num4 = ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)logicalTabbleSet).item;
                                return num3 < num4 ? -1 : (num3 > num4 ? 1 : 0);
                            }
                        case 3:
                            {
                                int num5 = ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)this).item;
                                int num6 = ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)logicalTabbleSet).item;
                                return num5 < num6 ? -1 : (num5 > num6 ? 1 : 0);
                            }
                        default:
                            {
                                Tabbles_decl.logiTag logiTag1 = ((Tabbles_decl.logicalTabbleSet.LtsTag)this).item;
                                Tabbles_decl.logiTag logiTag2 = ((Tabbles_decl.logicalTabbleSet.LtsTag)logicalTabbleSet).item;
                                return logiTag1.CompareTo(logiTag2, comp);
                            }
                    }
                }
                return num1 - num2;
            }
            return 1;
        }

        /// <summary>
        /// Mixes a fixed constant, the payload hash and a term derived from the case number. Worked
        /// example: LtsIsUrl with item 5 has num = 2, so (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 + 0
        /// = 128. The result is -1640531527 + 5 + 128 = -1640531394.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int num;
            switch (this.Tag)
            {
                case 1:
                    num = 1;
                    // For case 1 the case term is (1 << 6) + (1 >> 2) = 64. This keeps folder
                    // hashes apart from other cases whose payloads hash alike.
                    return -1640531527 + (((Tabbles_decl.logicalTabbleSet.LtsFolder)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                case 2:
                    num = 2;
                    // The int payload serves directly as its own hash before it is mixed with the
                    // case term.
                    return -1640531527 + (((Tabbles_decl.logicalTabbleSet.LtsIsUrl)this).item + ((num << 6) + (num >> 2)));
                case 3:
                    num = 3;
                    return -1640531527 + (((Tabbles_decl.logicalTabbleSet.LtsIsTagged)this).item + ((num << 6) + (num >> 2)));
                default:
                    // For tag 0 the case term is 0, so the hash is the constant plus the logiTag's
                    // hash under comp.
                    num = 0;
                    return -1640531527 + (((Tabbles_decl.logicalTabbleSet.LtsTag)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            }
        }

        /// <summary>
        /// Hashes with the F# generic equality comparer, so nested payload fields are hashed
        /// structurally.
        /// </summary>
        [DebuggerNonUserCode]
        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// A null or non-union argument fails the type test and returns false rather than throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (!(obj is Tabbles_decl.logicalTabbleSet logicalTabbleSet))
                return false;
            int num1 = this._tag;
            int num2 = logicalTabbleSet._tag;
            if (num1 == num2)
            {
                switch (this.Tag)
                {
                    case 1:
                        {
                            Tabbles_decl.logicalFolderShortcut folderShortcut1 = ((Tabbles_decl.logicalTabbleSet.LtsFolder)this).item;
                            Tabbles_decl.logicalFolderShortcut folderShortcut2 = ((Tabbles_decl.logicalTabbleSet.LtsFolder)logicalTabbleSet).item;
                            return folderShortcut1.Equals(folderShortcut2, comp);
                        }
                    case 2:
                        // Int payloads are compared directly, and comp is not consulted.
                        return ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)this).item == ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)logicalTabbleSet).item;
                    case 3:
                        return ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)this).item == ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)logicalTabbleSet).item;
                    default:
                        {
                            Tabbles_decl.logiTag logiTag1 = ((Tabbles_decl.logicalTabbleSet.LtsTag)this).item;
                            Tabbles_decl.logiTag logiTag2 = ((Tabbles_decl.logicalTabbleSet.LtsTag)logicalTabbleSet).item;
                            return logiTag1.Equals(logiTag2, comp);
                        }
                }
            }
            // Different cases are never equal even when their payloads match, for example
            // LtsIsUrl(3) and LtsIsTagged(3).
            return false;
        }

        /// <summary>
        /// Like Equals(object, IEqualityComparer), but the logiTag and folder payloads use their
        /// own Equals instead of a supplied comparer.
        /// </summary>
        public bool Equals(Tabbles_decl.logicalTabbleSet obj)
        {
            if (obj != null)
            {
                int num1 = this._tag;
                int num2 = obj._tag;
                if (num1 == num2)
                {
                    switch (this.Tag)
                    {
                        case 1:
                            return ((Tabbles_decl.logicalTabbleSet.LtsFolder)this).item.Equals(((Tabbles_decl.logicalTabbleSet.LtsFolder)obj).item);
                        case 2:
                            return ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)this).item == ((Tabbles_decl.logicalTabbleSet.LtsIsUrl)obj).item;
                        case 3:
                            return ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)this).item == ((Tabbles_decl.logicalTabbleSet.LtsIsTagged)obj).item;
                        default:
                            return ((Tabbles_decl.logicalTabbleSet.LtsTag)this).item.Equals(((Tabbles_decl.logicalTabbleSet.LtsTag)obj).item);
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Any argument that is not a logicalTabbleSet, null included, returns false before the
        /// typed Equals runs.
        /// </summary>
        public sealed override bool Equals(object obj) => !(obj is Tabbles_decl.logicalTabbleSet logicalTabbleSet) ? false : this.Equals(logicalTabbleSet);

        /// <summary>
        /// Case 0, which wraps a logiTag.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(Tabbles_decl.logicalTabbleSet.LtsTagProxy))]
        [Serializable]
        [SpecialName]
        public class LtsTag : Tabbles_decl.logicalTabbleSet
        {
            /// <summary>
            /// Readonly payload. It is read directly by the base class's comparison and equality
            /// code, and by the proxy.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.logiTag item;

            /// <summary>
            /// Passes tag 0, which every switch in the base class maps to this subclass.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtsTag(Tabbles_decl.logiTag item)
              : base(0)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public Tabbles_decl.logiTag Item => this.item;
        }

        /// <summary>
        /// Case 1, which wraps a logicalFolderShortcut.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(Tabbles_decl.logicalTabbleSet.LtsFolderProxy))]
        [Serializable]
        [SpecialName]
        public class LtsFolder : Tabbles_decl.logicalTabbleSet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.logicalFolderShortcut item;

            /// <summary>
            /// Passes tag 1, matching the folder branches of the base class switches.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtsFolder(Tabbles_decl.logicalFolderShortcut item)
              : base(1)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Tabbles_decl.logicalFolderShortcut Item => this.item;
        }

        /// <summary>
        /// Case 2, which wraps an int.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(Tabbles_decl.logicalTabbleSet.LtsIsUrlProxy))]
        [Serializable]
        [SpecialName]
        public class LtsIsUrl : Tabbles_decl.logicalTabbleSet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes tag 2, matching the LtsIsUrl branches of the base class switches.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtsIsUrl(int item)
              : base(2)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public int Item => this.item;
        }

        /// <summary>
        /// Case 3, which wraps an int and is kept distinct from case 2 by its tag.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(Tabbles_decl.logicalTabbleSet.LtsIsTaggedProxy))]
        [Serializable]
        [SpecialName]
        public class LtsIsTagged : Tabbles_decl.logicalTabbleSet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes tag 3, matching the LtsIsTagged branches of the base class switches.
            /// </summary>
            [DebuggerNonUserCode]
            internal LtsIsTagged(int item)
              : base(3)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public int Item => this.item;
        }

        /// <summary>
        /// The debugger uses this proxy for LtsTag values. It shows only the logiTag payload as
        /// Item.
        /// </summary>
        [SpecialName]
        internal class LtsTagProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.logicalTabbleSet.LtsTag _obj;

            [DebuggerNonUserCode]
            public LtsTagProxy(Tabbles_decl.logicalTabbleSet.LtsTag obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the case's internal item field directly, not through the case's public Item.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public Tabbles_decl.logiTag Item => this._obj.item;
        }

        /// <summary>
        /// Debugger proxy for LtsFolder, exposing its logicalFolderShortcut as Item.
        /// </summary>
        [SpecialName]
        internal class LtsFolderProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.logicalTabbleSet.LtsFolder _obj;

            [DebuggerNonUserCode]
            public LtsFolderProxy(Tabbles_decl.logicalTabbleSet.LtsFolder obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Tabbles_decl.logicalFolderShortcut Item => this._obj.item;
        }

        /// <summary>
        /// Debugger proxy for LtsIsUrl, exposing its int payload as Item.
        /// </summary>
        [SpecialName]
        internal class LtsIsUrlProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.logicalTabbleSet.LtsIsUrl _obj;

            [DebuggerNonUserCode]
            public LtsIsUrlProxy(Tabbles_decl.logicalTabbleSet.LtsIsUrl obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public int Item => this._obj.item;
        }

        [SpecialName]
        internal partial class LtsIsTaggedProxy
        {
            /// <summary>
            /// The LtsIsTagged value this proxy wraps. It is hidden so the debugger shows only the
            /// payload.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.logicalTabbleSet.LtsIsTagged _obj;
        }
    }
}
