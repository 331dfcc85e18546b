/*
 * Defines two small tagged unions with value equality, hashing and printing; the second also
 * supports ordering. ad_visible_in_gf_frozen1 has a field-less case, _Apf1_invisible (tag 0), and
 * Apf1_visible (tag 1), which carries a System.Windows Point and a bool. risultato_zippaggio has
 * two shared field-less instances, Rz_disc_full (tag 0) and Rz_cancelled (tag 1), plus OkCase (tag
 * 2), which carries a double and is built through NewRz_ok. Each equality, hash and comparison
 * method first works out both sides' tags by type tests and looks at payload fields only when the
 * tags match. Debugger proxy classes decide which fields appear while inspecting a value.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;

public static partial class mainSplit1
{
    public abstract partial class ad_visible_in_gf_frozen1 : IEquatable<mainSplit1.ad_visible_in_gf_frozen1>, IStructuralEquatable
    {
        /// <summary>
        /// Renders the value through the F# printf engine's structured %+A format rather than the
        /// default type-name text.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<mainSplit1.ad_visible_in_gf_frozen1, string>, Unit, string, string>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Hash used by structural collections: the case tag seeds it, and the Point is hashed
        /// through the caller's comparer so that comparer controls how the coordinates contribute.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                // Starts at 0; only the visible branch replaces it, so the field-less case falls
                // through to its tag.
                int hash = 0;
                if (this is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible)
                {
                    mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible visible = (mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible)this;
                    // Seed 1 equals the visible case's tag, so the case identity is mixed in
                    // before either field.
                    hash = 1;
                    // Each step computes -1640531527 + (field + (hash << 6) + (hash >> 2)).
                    // Example: hash 1 and item2 true give 64 + 0 + 1 = 65, so hash becomes
                    // -1640531462. The bool is mixed before the Point, so reordering these lines
                    // changes every hash.
                    hash = -1640531527 + ((visible.item2 ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                    // Folds the Point's hash, obtained through comp, onto the previous value using
                    // the same shift-and-add step.
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Point>(comp, visible.item1) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                // Only the field-less case gets here because the visible case already returned, so
                // this always yields 0, that case's tag.
                int tag = !(this is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible) ? 0 : 1;
                return tag;
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the comparer-taking overload with F#'s generic equality comparer, so both
        /// hash entry points share one mixing routine.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality for IStructuralEquatable: the other object must be this union type
        /// with the same case, and the Point fields are compared through comp.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                // The as-cast yields null for objects of other types, which leads to false instead
                // of an exception.
                mainSplit1.ad_visible_in_gf_frozen1 other = obj as mainSplit1.ad_visible_in_gf_frozen1;
                if (other != null)
                {
                    // Tags are 0 for the field-less case and 1 for the visible case. Different
                    // tags end in false without reading any field.
                    int thisTag = !(this is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible) ? 0 : 1;
                    int otherTag = !(other is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible) ? 0 : 1;
                    if (thisTag == otherTag)
                    {
                        // For two visible values the Points must match under comp and the bools
                        // must be identical; the Point is tested first and short-circuits. Two
                        // field-less values carry no data, so they are always equal.
                        if (this is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible thisVisible)
                        {
                            mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible otherVisible = (mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible)other;
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Point>(comp, thisVisible.item1, otherVisible.item1))
                                return thisVisible.item2 == otherVisible.item2;
                            else
                                return false;
                        }
                        else
                            return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            // Reached only with a null receiver, which counts as equal only to null.
            return obj == null;
        }

        /// <summary>
        /// Typed IEquatable equality with the same tag-then-fields steps as the comparer overload,
        /// but the Point is compared with F#'s ER equality intrinsic instead of a supplied
        /// comparer.
        /// </summary>
        public bool Equals(mainSplit1.ad_visible_in_gf_frozen1 obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag = !(this is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible) ? 0 : 1;
                    int otherTag = !(obj is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible) ? 0 : 1;
                    if (thisTag == otherTag)
                    {
                        if (this is mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible thisVisible)
                        {
                            mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible otherVisible = (mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible)obj;
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Point>(thisVisible.item1, otherVisible.item1))
                                return thisVisible.item2 == otherVisible.item2;
                            else
                                return false;
                        }
                        else
                            return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Accepts only this union type; any other object, including null, is unequal, so a value
        /// never equals a bare Point or bool.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            mainSplit1.ad_visible_in_gf_frozen1 other = obj as mainSplit1.ad_visible_in_gf_frozen1;
            if (other != null)
                return this.Equals(other);
            else
                return false;
        }

        /// <summary>
        /// Field-less case: every instance compares equal to every other and hashes to 0.
        /// </summary>
        [System.Serializable]
        [DebuggerTypeProxy(typeof(mainSplit1.ad_visible_in_gf_frozen1.HiddenPointDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Apf1_invisible : mainSplit1.ad_visible_in_gf_frozen1
        {
            /// <summary>
            /// Internal constructor, so code outside the assembly cannot create this case.
            /// </summary>
            [DebuggerNonUserCode]
            internal _Apf1_invisible()
            {
            }
        }

        /// <summary>
        /// Case carrying a Point and a bool. Both fields are readonly and set once in the
        /// constructor, so a value's hash cannot change while it is stored as a key.
        /// </summary>
        [System.Serializable]
        [DebuggerTypeProxy(typeof(mainSplit1.ad_visible_in_gf_frozen1.VisiblePointDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Apf1_visible : mainSplit1.ad_visible_in_gf_frozen1
        {
            /// <summary>
            /// Raw fields are hidden from the debugger; Item1 and Item2 and the debug view expose
            /// them instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool item2;

            [DebuggerNonUserCode]
            internal Apf1_visible(Point item1, bool item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            /// <summary>
            /// The CompilationMapping attribute marks this as field 0 of union case 1, the order F#
            /// reflection and %A printing use to list the case's fields.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Point Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            /// <summary>
            /// Field 1 of union case 1, the bool.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode]
            public bool Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the field-less case. Its only member is hidden, so inspecting such a
        /// value shows nothing to expand.
        /// </summary>
        internal class HiddenPointDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal mainSplit1.ad_visible_in_gf_frozen1._Apf1_invisible _obj;

            [DebuggerNonUserCode]
            public HiddenPointDebugView(mainSplit1.ad_visible_in_gf_frozen1._Apf1_invisible obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// Debugger proxy for the visible case. It shows the hidden fields again as Item1 and Item2
        /// by reading the wrapped instance's raw fields.
        /// </summary>
        internal class VisiblePointDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible _obj;

            [DebuggerNonUserCode]
            public VisiblePointDebugView(mainSplit1.ad_visible_in_gf_frozen1.Apf1_visible obj)
            {
                this._obj = obj;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Point Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item1;
                }
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode]
            public bool Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item2;
                }
            }
        }
    }

    [System.Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class risultato_zippaggio : IEquatable<mainSplit1.risultato_zippaggio>, IStructuralEquatable, IComparable<mainSplit1.risultato_zippaggio>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// One shared disc-full instance, returned on every read of Rz_disc_full, so this case is
        /// never allocated per use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly mainSplit1.risultato_zippaggio _unique_Rz_disc_full = new mainSplit1.risultato_zippaggio._Rz_disc_full();
        /// <summary>
        /// One shared cancelled instance, returned on every read of Rz_cancelled.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly mainSplit1.risultato_zippaggio _unique_Rz_cancelled = new mainSplit1.risultato_zippaggio._Rz_cancelled();

        /// <summary>
        /// Internal constructor, so new cases cannot be derived outside the assembly.
        /// </summary>
        [DebuggerNonUserCode]
        internal risultato_zippaggio()
        {
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static mainSplit1.risultato_zippaggio Rz_disc_full
        {
            // Union case index 0, the same number Tag returns for this case.
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            get
            {
                return mainSplit1.risultato_zippaggio._unique_Rz_disc_full;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRz_disc_full
        {
            [DebuggerNonUserCode]
            get
            {
                // Uses a type test, not a reference check against the shared instance, so any
                // _Rz_disc_full object counts.
                return this is mainSplit1.risultato_zippaggio._Rz_disc_full;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static mainSplit1.risultato_zippaggio Rz_cancelled
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            get
            {
                return mainSplit1.risultato_zippaggio._unique_Rz_cancelled;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRz_cancelled
        {
            [DebuggerNonUserCode]
            get
            {
                return this is mainSplit1.risultato_zippaggio._Rz_cancelled;
            }
        }

        /// <summary>
        /// Union case 2. Unlike the shared field-less cases, each call allocates a new OkCase
        /// holding the double.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static mainSplit1.risultato_zippaggio NewRz_ok(double item)
        {
            return new mainSplit1.risultato_zippaggio.OkCase(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsOk
        {
            [DebuggerNonUserCode]
            get
            {
                return this is mainSplit1.risultato_zippaggio.OkCase;
            }
        }

        /// <summary>
        /// Tests OkCase first, then cancelled, and maps anything else to 0. This numbering orders
        /// CompareTo and seeds GetHashCode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int tag;
                if (this is mainSplit1.risultato_zippaggio.OkCase)
                    tag = 2;
                else if (this is mainSplit1.risultato_zippaggio._Rz_cancelled)
                    tag = 1;
                else
                    tag = 0;
                return tag;
            }
        }

        /// <summary>
        /// Produces the text for the DebuggerDisplay attribute, using its own format string rather
        /// than the one in ToString.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<risultato_zippaggio, string>>(new PrintfFormat<FSharpFunc<risultato_zippaggio, string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<mainSplit1.risultato_zippaggio, string>>((PrintfFormat<FSharpFunc<mainSplit1.risultato_zippaggio, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<mainSplit1.risultato_zippaggio, string>, Unit, string, string, mainSplit1.risultato_zippaggio>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by tag first, so every disc-full value sorts before every cancelled value, which
        /// sorts before every OkCase. Only two OkCase values compare their doubles; two equal
        /// field-less cases give 0.
        /// </summary>
        public int CompareTo(mainSplit1.risultato_zippaggio obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag;
                    if (this is mainSplit1.risultato_zippaggio.OkCase)
                        thisTag = 2;
                    else if (this is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        thisTag = 1;
                    else
                        thisTag = 0;
                    int otherTag;
                    if (obj is mainSplit1.risultato_zippaggio.OkCase)
                        otherTag = 2;
                    else if (obj is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        otherTag = 1;
                    else
                        otherTag = 0;
                    // When tags differ the result is their difference. For example, disc full (0)
                    // against OkCase (2) gives -2, so callers must test the sign rather than
                    // expect -1 or 1.
                    if (thisTag == otherTag)
                    {
                        if (this is mainSplit1.risultato_zippaggio.OkCase)
                        {
                            mainSplit1.risultato_zippaggio.OkCase thisOk = (mainSplit1.risultato_zippaggio.OkCase)this;
                            mainSplit1.risultato_zippaggio.OkCase otherOk = (mainSplit1.risultato_zippaggio.OkCase)obj;
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            double thisValue = thisOk.item;
                            double otherValue = otherOk.item;
                            // Plain < and > settle ordinary numbers; for example, 1.5 against 2.0
                            // returns -1.
                            if (thisValue < otherValue)
                                return -1;
                            if (thisValue > otherValue)
                                return 1;
                            // The comparer is reached only when none of <, > or == held, which for
                            // doubles means at least one side is NaN; F#'s generic comparer then
                            // decides where NaN sorts.
                            return thisValue == otherValue ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, thisValue, otherValue);
                        }
                        else
                            return 0;
                    }
                    else
                        return thisTag - otherTag;
                }
                else
                    return 1;
            }
            // Null receiver: equal to null and less than any value.
            return obj == null ? 0 : -1;
        }

        /// <summary>
        /// The cast throws InvalidCastException for objects of another type. A null passes the cast
        /// and sorts below this value.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((mainSplit1.risultato_zippaggio)obj);
        }

        /// <summary>
        /// IStructuralComparable form with the same tag-first order. The NaN tie-break uses the
        /// supplied comp instead of F#'s generic comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast runs before any null check, so an object of the wrong type throws here.
            mainSplit1.risultato_zippaggio other = (mainSplit1.risultato_zippaggio)obj;
            if (this != null)
            {
                if ((mainSplit1.risultato_zippaggio)obj != null)
                {
                    int thisTag;
                    if (this is mainSplit1.risultato_zippaggio.OkCase)
                        thisTag = 2;
                    else if (this is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        thisTag = 1;
                    else
                        thisTag = 0;
                    int otherTag;
                    if (other is mainSplit1.risultato_zippaggio.OkCase)
                        otherTag = 2;
                    else if (other is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        otherTag = 1;
                    else
                        otherTag = 0;
                    if (thisTag == otherTag)
                    {
                        if (this is mainSplit1.risultato_zippaggio.OkCase)
                        {
                            mainSplit1.risultato_zippaggio.OkCase thisOk = (mainSplit1.risultato_zippaggio.OkCase)this;
                            mainSplit1.risultato_zippaggio.OkCase otherOk = (mainSplit1.risultato_zippaggio.OkCase)other;
                            double thisValue = thisOk.item;
                            double otherValue = otherOk.item;
                            if (thisValue < otherValue)
                                return -1;
                            if (thisValue > otherValue)
                                return 1;
                            return thisValue == otherValue ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, thisValue, otherValue);
                        }
                        else
                            return 0;
                    }
                    else
                        return thisTag - otherTag;
                }
                else
                    return 1;
            }
            return other == null ? 0 : -1;
        }

        /// <summary>
        /// Field-less cases hash to their tag (0 or 1). OkCase mixes its double, hashed through
        /// comp, into a seed of 2.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                if (this is mainSplit1.risultato_zippaggio.OkCase)
                {
                    mainSplit1.risultato_zippaggio.OkCase ok = (mainSplit1.risultato_zippaggio.OkCase)this;
                    hash = 2;
                    // Worked example: seed 2 gives (2 << 6) + (2 >> 2) = 128, so the result is
                    // -1640531527 + hash(item) + 128.
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, ok.item) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                // Only field-less cases get here, so this yields 1 for cancelled and 0 for disc
                // full.
                return !(this is mainSplit1.risultato_zippaggio.OkCase) ? (!(this is mainSplit1.risultato_zippaggio._Rz_cancelled) ? 0 : 1) : 2;
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the comparer-taking overload with F#'s generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality: tags must match, and two OkCase values compare their doubles with
        /// ==, so comp is never consulted for the payload.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                mainSplit1.risultato_zippaggio other = obj as mainSplit1.risultato_zippaggio;
                if (other != null)
                {
                    int thisTag;
                    if (this is mainSplit1.risultato_zippaggio.OkCase)
                        thisTag = 2;
                    else if (this is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        thisTag = 1;
                    else
                        thisTag = 0;
                    int otherTag;
                    if (other is mainSplit1.risultato_zippaggio.OkCase)
                        otherTag = 2;
                    else if (other is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        otherTag = 1;
                    else
                        otherTag = 0;
                    if (thisTag == otherTag)
                    {
                        if (this is mainSplit1.risultato_zippaggio.OkCase)
                        {
                            mainSplit1.risultato_zippaggio.OkCase thisOk = (mainSplit1.risultato_zippaggio.OkCase)this;
                            mainSplit1.risultato_zippaggio.OkCase otherOk = (mainSplit1.risultato_zippaggio.OkCase)other;
                            // With ==, 0.0 equals -0.0, and a NaN payload is never equal, not even
                            // to another NaN.
                            return thisOk.item == otherOk.item;
                        }
                        else
                            return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed equality follows the same tag rules as the comparer form but treats two NaN
        /// payloads as equal.
        /// </summary>
        public bool Equals(mainSplit1.risultato_zippaggio obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int thisTag;
                    if (this is mainSplit1.risultato_zippaggio.OkCase)
                        thisTag = 2;
                    else if (this is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        thisTag = 1;
                    else
                        thisTag = 0;
                    int otherTag;
                    if (obj is mainSplit1.risultato_zippaggio.OkCase)
                        otherTag = 2;
                    else if (obj is mainSplit1.risultato_zippaggio._Rz_cancelled)
                        otherTag = 1;
                    else
                        otherTag = 0;
                    if (thisTag == otherTag)
                    {
                        if (this is mainSplit1.risultato_zippaggio.OkCase)
                        {
                            mainSplit1.risultato_zippaggio.OkCase thisOk = (mainSplit1.risultato_zippaggio.OkCase)this;
                            mainSplit1.risultato_zippaggio.OkCase otherOk = (mainSplit1.risultato_zippaggio.OkCase)obj;
                            double thisValue = thisOk.item;
                            double otherValue = otherOk.item;
                            if (thisValue == otherValue)
                                return true;
                            // x != x holds only for NaN, so this returns true exactly when both
                            // doubles are NaN; 1.0 against NaN stays false.
                            return thisValue != thisValue ? otherValue != otherValue : false;
                        }
                        else
                            return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Anything that is not this union type, including null, is unequal; no exception is
        /// thrown.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            mainSplit1.risultato_zippaggio other = obj as mainSplit1.risultato_zippaggio;
            if (other != null)
                return this.Equals(other);
            else
                return false;
        }

        /// <summary>
        /// Disc-full case with no fields, normally reached through the shared _unique_Rz_disc_full
        /// instance.
        /// </summary>
        [System.Serializable]
        [DebuggerTypeProxy(typeof(mainSplit1.risultato_zippaggio.DiscFullDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Rz_disc_full : mainSplit1.risultato_zippaggio
        {
            [DebuggerNonUserCode]
            internal _Rz_disc_full()
            {
            }
        }
    }
}
