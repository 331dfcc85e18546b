/*
 * Models two immutable unions that carry the picture preview state and the active tab state.
 * zoom_pic_visible is either Shown, holding an i_file_item, an FSharpList of ctInDbFormat, an int
 * and a DateTime, or Hidden, holding an optional list of ctInDbFormat. ActiveTabState is either
 * the shared At_none value or At_some, which pairs a list of active_tabble with a
 * zoom_pic_visible, so the preview state travels inside the active tab state. Constructors are
 * internal, so code outside this assembly builds values only through the static New… factories and
 * the At_none property. Values are compared and hashed by case first and then field by field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class Tabbles_logic {
    
    /// <summary>
    /// Closed union telling whether the picture preview is open: Shown has tag 0 and Hidden has tag
    /// 1. Each case is a nested subclass, so callers test the case with IsShown, IsHidden or a type
    /// test, then read that subclass's Item properties.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class zoom_pic_visible : IEquatable<zoom_pic_visible>, IStructuralEquatable {
        
        /// <summary>
        /// Internal, so only types in this assembly can derive. Tag, Equals and GetHashCode treat
        /// every value that is not Hidden as Shown and cast it, so any further subclass would have
        /// to fit that rule.
        /// </summary>
        internal zoom_pic_visible() {
        }
        
        /// <summary>
        /// Builds the Shown case. The four arguments are stored in the same order and exposed as
        /// Item1 to Item4, and none of them is checked for null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static zoom_pic_visible NewShown(i_file_item item1, FSharpList<ctInDbFormat> item2, int item3, DateTime item4)
        {
            return new zoom_pic_visible.Shown(item1, item2, item3, item4);
        }
        
        public bool IsShown {
            get {
                return this is zoom_pic_visible.Shown;
            }
        }
        
        /// <summary>
        /// Builds the Hidden case. None and Some holding an empty list are different values under
        /// Equals.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static zoom_pic_visible NewHidden(FSharpOption<FSharpList<ctInDbFormat>> item)
        {
            return new zoom_pic_visible.Hidden(item);
        }
        
        public bool IsHidden {
            get {
                return this is zoom_pic_visible.Hidden;
            }
        }
        
        /// <summary>
        /// Numeric case index matching the UnionCase numbers on the factories: Hidden gives 1 and
        /// anything else gives 0.
        /// </summary>
        public int Tag {
            get {
                int tag;
                if (this is zoom_pic_visible.Hidden) {
                    tag = 1;
                }
                else {
                    tag = 0;
                }
                return tag;
            }
        }
        
        /// <summary>
        /// Debugger text printed with the F# %A structured formatter. ToString uses the same
        /// printer with a plainer format, so both show the case name and its fields.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [CompilerGenerated]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<zoom_pic_visible, string>>(new PrintfFormat<FSharpFunc<zoom_pic_visible, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<zoom_pic_visible, string>>(new PrintfFormat<FSharpFunc<zoom_pic_visible, string>, Unit, string, string, zoom_pic_visible>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Hashes by case and fields with the supplied comparer. Each step mixes the running hash h
        /// into the next field hash f as -1640531527 + (f + (h &lt;&lt; 6) + (h &gt;&gt; 2)), and
        /// int overflow wraps silently in the default unchecked context.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int hash = 0;
                zoom_pic_visible.Shown shown;
                if (this is zoom_pic_visible.Shown) {
                    shown = (zoom_pic_visible.Shown)this;
                    hash = 0;
                    // Shown seeds h with 0, its tag, and folds the fields from last to first:
                    // item4, item3, item2, then item1. With h = 0 the first step gives -1640531527
                    // + hash(item4), because both shifts of 0 are 0.
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, shown.item4) + ((hash << 6) + (hash >> 2)));
                    // item3 is an int, so its own value serves as its hash.
                    hash = -1640531527 + (shown.item3 + ((hash << 6) + (hash >> 2)));
                    // The list hashes itself structurally with the same comparer, so equal lists
                    // of ctInDbFormat give equal hashes.
                    hash = -1640531527 + (shown.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<i_file_item>(comp, shown.item1) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                zoom_pic_visible.Hidden hidden = (zoom_pic_visible.Hidden)this;
                // Hidden seeds h with 1, its tag, so it never starts from the same seed as Shown.
                // Worked trace: h = 1, then h = -1640531527 + (f + 64 + 0), because 1 << 6 is 64
                // and 1 >> 2 is 0.
                hash = 1;
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<ctInDbFormat>>>(comp, hidden.item) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }
        
        /// <summary>
        /// The parameterless hash routes through the comparer overload with
        /// LanguagePrimitives.GenericEqualityComparer.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Structural equality under the supplied comparer. An argument that is not a
        /// zoom_pic_visible gives false, and values of different cases give false. Values of the
        /// same case are compared field by field, stopping at the first mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this != null) {
                zoom_pic_visible other = obj as zoom_pic_visible;
                if (other != null) {
                    int tag;
                    if (this is zoom_pic_visible.Hidden) {
                        tag = 1;
                    }
                    else {
                        tag = 0;
                    }
                    int otherTag;
                    if (other is zoom_pic_visible.Hidden) {
                        otherTag = 1;
                    }
                    else {
                        otherTag = 0;
                    }
                    if (tag == otherTag) {
                        if (this is zoom_pic_visible.Shown) {
                            zoom_pic_visible.Shown shown = (zoom_pic_visible.Shown)this;
                            zoom_pic_visible.Shown otherShown = (zoom_pic_visible.Shown)other;
                            // Fields are compared in the order item1, item2, item3, item4. item3
                            // uses plain int equality. item4 uses DateTime.Equals, which compares
                            // ticks only, so two DateTimes with the same ticks but different Kind
                            // count as equal.
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<i_file_item>(comp, shown.item1, otherShown.item1)) {
                                FSharpList<ctInDbFormat> item = shown.item2;
                                FSharpList<ctInDbFormat> item2 = otherShown.item2;
                                // The list's own Equals is called with the same comparer, so each
                                // ctInDbFormat element is also compared through comp.
                                if (item.Equals(item2, comp)) {
                                    if (shown.item3 == otherShown.item3) {
                                        return DateTime.Equals(shown.item4, otherShown.item4);
                                    }
                                    return false;
                                }
                                else {
                                    return false;
                                }
                            }
                            return false;
                        }
                        zoom_pic_visible.Hidden hidden = (zoom_pic_visible.Hidden)this;
                        zoom_pic_visible.Hidden otherHidden = (zoom_pic_visible.Hidden)other;
                        // Two Hidden values are equal when both options are None, or when both are
                        // Some with equal lists.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<ctInDbFormat>>>(comp, hidden.item, otherHidden.item);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        
        /// <summary>
        /// Typed equality, used for IEquatable and by Equals(object). It follows the same case
        /// check and field order as the comparer overload, but compares fields with F# ER equality,
        /// under which a value equals itself even if it contains a NaN float. A null argument gives
        /// false.
        /// </summary>
        public bool Equals(zoom_pic_visible obj) {
            if (this != null) {
                if (obj != null) {
                    int tag;
                    if (this is zoom_pic_visible.Hidden) {
                        tag = 1;
                    }
                    else {
                        tag = 0;
                    }
                    int otherTag;
                    if (obj is zoom_pic_visible.Hidden) {
                        otherTag = 1;
                    }
                    else {
                        otherTag = 0;
                    }
                    if (tag == otherTag) {
                        if (this is zoom_pic_visible.Shown) {
                            zoom_pic_visible.Shown shown = (zoom_pic_visible.Shown)this;
                            zoom_pic_visible.Shown otherShown = (zoom_pic_visible.Shown)obj;
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<i_file_item>(shown.item1, otherShown.item1)) {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ctInDbFormat>>(shown.item2, otherShown.item2)) {
                                    if (shown.item3 == otherShown.item3) {
                                        return DateTime.Equals(shown.item4, otherShown.item4);
                                    }
                                    return false;
                                }
                                else {
                                    return false;
                                }
                            }
                            return false;
                        }
                        zoom_pic_visible.Hidden hidden = (zoom_pic_visible.Hidden)this;
                        zoom_pic_visible.Hidden otherHidden = (zoom_pic_visible.Hidden)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<ctInDbFormat>>>(hidden.item, otherHidden.item);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        
        /// <summary>
        /// An argument that is not a zoom_pic_visible, including null, gives false before the typed
        /// Equals is reached.
        /// </summary>
        public sealed override bool Equals(object obj) {
            zoom_pic_visible other = obj as zoom_pic_visible;
            return other != null && this.Equals(other);
        }
        
        /// <summary>
        /// Shown case. Its four fields are read-only and set once in the constructor, so a value
        /// never changes after it is built. The fields are hidden from the debugger, and
        /// ShownDebugView shows them instead.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(zoom_pic_visible.ShownDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Shown : zoom_pic_visible
        {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly i_file_item item1;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<ctInDbFormat> item2;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item3;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DateTime item4;
            
            internal Shown(i_file_item item1, FSharpList<ctInDbFormat> item2, int item3, DateTime item4)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
                this.item4 = item4;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public i_file_item Item1 {
                get {
                    return this.item1;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public FSharpList<ctInDbFormat> Item2 {
                get {
                    return this.item2;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
            public int Item3 {
                get {
                    return this.item3;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
            public DateTime Item4 {
                get {
                    return this.item4;
                }
            }
        }
        
        /// <summary>
        /// Hidden case, holding one read-only optional list. When the option is None, the field
        /// holds null, which is how FSharpOption represents None.
        /// </summary>
        [Serializable]
        [CompilerGenerated]
        [DebuggerTypeProxy(typeof(zoom_pic_visible.HiddenDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Hidden : zoom_pic_visible
        {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<FSharpList<ctInDbFormat>> item;
            
            internal Hidden(FSharpOption<FSharpList<ctInDbFormat>> item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public FSharpOption<FSharpList<ctInDbFormat>> Item {
                get {
                    return this.item;
                }
            }
        }

        
        /// <summary>
        /// Debugger view of a Shown value. Each property reads straight from the wrapped instance's
        /// field, so the debugger lists Item1 to Item4 in place of the hidden raw fields.
        /// </summary>
        [CompilerGenerated]
        internal class ShownDebugView
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal zoom_pic_visible.Shown _obj;

            public ShownDebugView(zoom_pic_visible.Shown obj)
            {
                this._obj = obj;
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public i_file_item Item1 {
                get {
                    return this._obj.item1;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public FSharpList<ctInDbFormat> Item2 {
                get {
                    return this._obj.item2;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
            public int Item3 {
                get {
                    return this._obj.item3;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
            public DateTime Item4 {
                get {
                    return this._obj.item4;
                }
            }
        }

        
        /// <summary>
        /// Debugger view of a Hidden value, exposing its single Item in the same way.
        /// </summary>
        [CompilerGenerated]
        internal class HiddenDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal zoom_pic_visible.Hidden _obj;

            public HiddenDebugView(zoom_pic_visible.Hidden obj)
            {
                this._obj = obj;
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public FSharpOption<FSharpList<ctInDbFormat>> Item {
                get {
                    return this._obj.item;
                }
            }
        }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class ActiveTabState : IEquatable<ActiveTabState>, IStructuralEquatable {
        
        /// <summary>
        /// ActiveTabState is a two-case union: At_none with tag 0, a case with no fields, and
        /// At_some with tag 1. The At_none property hands out this one shared instance, so no new
        /// object is allocated each time the empty state is used.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ActiveTabState _unique_At_none = new ActiveTabState._At_none();
        
        internal ActiveTabState() {
        }
        
        public static ActiveTabState At_none {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get {
                return _unique_At_none;
            }
        }
        
        public bool IsAt_none {
            get {
                return this is ActiveTabState._At_none;
            }
        }
        
        /// <summary>
        /// Wraps a tuple made of the active_tabble list and the picture preview state. The tuple is
        /// stored as given and is not checked for null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static ActiveTabState NewAt_some(Tuple<FSharpList<active_tabble>, zoom_pic_visible> item)
        {
            return new ActiveTabState.At_some(item);
        }
        
        public bool IsAt_some {
            get {
                return this is ActiveTabState.At_some;
            }
        }
        
        /// <summary>
        /// Tag is 1 for At_some and 0 for everything else, matching the UnionCase numbers on the
        /// At_none property and NewAt_some.
        /// </summary>
        public int Tag {
            get {
                int tag;
                if (this is ActiveTabState.At_some) {
                    tag = 1;
                }
                else {
                    tag = 0;
                }
                return tag;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [CompilerGenerated]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActiveTabState, string>>(new PrintfFormat<FSharpFunc<ActiveTabState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActiveTabState, string>>(new PrintfFormat<FSharpFunc<ActiveTabState, string>, Unit, string, string, ActiveTabState>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Hashing and both comparer-taking operations go to StructuralUnion rather than comparing
        /// fields inline as zoom_pic_visible does. The parameterless hash passes
        /// GenericEqualityComparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            return StructuralUnion.GetHashCode(this, comp);
        }

        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            return StructuralUnion.Equals(this, obj as ActiveTabState, comp);
        }

        /// <summary>
        /// The typed overload passes GenericEqualityERComparer, in line with the ER semantics of
        /// zoom_pic_visible's typed Equals. The comparer overload uses whatever comparer the caller
        /// gives.
        /// </summary>
        public bool Equals(ActiveTabState obj) {
            return StructuralUnion.Equals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        /// <summary>
        /// An argument that is not an ActiveTabState becomes null through the as cast before it
        /// reaches the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj) {
            return this.Equals(obj as ActiveTabState);
        }

        /// <summary>
        /// Case with no fields behind At_none. It is internal, so code outside this assembly tests
        /// for it with IsAt_none.
        /// </summary>
        [Serializable]
        internal class _At_none : ActiveTabState {
        }

        /// <summary>
        /// The open tabbles of the active tab, with the state of its picture preview.
        /// </summary>
        [Serializable]
        public class At_some : ActiveTabState {
            /// <summary>
            /// The tuple's first part is the FSharpList of active_tabble and its second part is the
            /// zoom_pic_visible preview state.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tuple<FSharpList<active_tabble>, zoom_pic_visible> item;

            internal At_some(Tuple<FSharpList<active_tabble>, zoom_pic_visible> item) {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Tuple<FSharpList<active_tabble>, zoom_pic_visible> Item {
                get {
                    return this.item;
                }
            }
        }
    }
}
