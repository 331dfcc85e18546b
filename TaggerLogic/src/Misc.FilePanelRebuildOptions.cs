/*
 * Defines three two-case tagged types and a record that carries settings for rebuilding the file
 * panel, all nested in the partial Misc class. Each tagged type stores one int tag and offers a
 * single shared instance per case through static properties. Callers pick a case by reading one of
 * those properties and test it with the Is properties or Tag. Equality, hashing and ordering all
 * reduce to comparing the tag, and text output goes through the F# printf %A formatter. The record
 * exposes its id, its recalculation choice and its percent flag through read-only properties over
 * internal fields.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

using static Tabbles_decl;
using TaggerLibCSharp;

/// <summary>
/// Contains all the miscellaneous data types and methods used in the application.
/// </summary>
public static partial class Misc {
    /// <summary>
    /// Type selecting between either width or depth.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ampiezzaOProfondità : IEquatable<ampiezzaOProfondità>, IStructuralEquatable, IComparable<ampiezzaOProfondità>, IComparable, IStructuralComparable { 
        /// <summary>
        /// Case number of this instance: 0 for AopAmpiezza, 1 for AopProfondità. Every comparison,
        /// hash and equality test reads only this value, so two instances with the same tag behave
        /// as the same case even if they are different references.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        
        /// <summary>
        /// Shared instance returned by AopAmpiezza, created once when the type is initialised, so
        /// every read of the property yields the same reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Misc.ampiezzaOProfondità _unique_AopAmpiezza = new Misc.ampiezzaOProfondità(0);
         
        /// <summary>
        /// Shared instance returned by AopProfondità, with tag 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Misc.ampiezzaOProfondità _unique_AopProfondità = new Misc.ampiezzaOProfondità(1);
        
        /// <summary>
        /// Internal, so only this assembly can create instances. It stores whatever int it is
        /// given; a tag other than 0 or 1 makes both Is properties false while the instance still
        /// compares and hashes by that number.
        /// </summary>
        [DebuggerNonUserCode]
        internal ampiezzaOProfondità(int _tag) {
            this._tag = _tag;
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Misc.ampiezzaOProfondità AopAmpiezza {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get {
                return _unique_AopAmpiezza;
            }
        }
        
        /// <summary>
        /// Tests the tag rather than the reference, so any instance with tag 0 counts as this case,
        /// not only the shared one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsAopAmpiezza {
            [DebuggerNonUserCode]
            get {
                return _tag == 0;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Misc.ampiezzaOProfondità AopProfondità {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get {
                return _unique_AopProfondità;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsAopProfondità {
            [DebuggerNonUserCode]
            get {
                return _tag == 1;
            }
        }
        
        /// <summary>
        /// Raw case number, suitable for a switch; it follows the declaration order of the cases,
        /// which is also their sort order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag {
            [DebuggerNonUserCode]
            get {
                return _tag;
            }
        }

        /// <summary>
        /// Text the debugger shows for this value, as named by the DebuggerDisplay attribute on the
        /// class; it runs the F# printf format "%+0.8A" over the instance.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.ampiezzaOProfondità,string>>(new PrintfFormat<FSharpFunc<Misc.ampiezzaOProfondità, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        /// <summary>
        /// Formats the value with the F# structured printer using "%+A", so the text comes from the
        /// F# formatter rather than from the tag number.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.ampiezzaOProfondità,string>>(new PrintfFormat<FSharpFunc<Misc.ampiezzaOProfondità, string>, Unit, string, string, Misc.ampiezzaOProfondità>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Orders by tag, so AopAmpiezza sorts before AopProfondità: Ampiezza.CompareTo(Profondità)
        /// gives 0 - 1 = -1, the reverse gives 1, and equal tags give 0. A null argument returns 1,
        /// so null sorts before any instance.
        /// </summary>
        public int CompareTo(Misc.ampiezzaOProfondità obj) {
            if (this == null) {
                if (!(obj == null)) {
                    return -1;
                }
                return 0;
            }
            else {
                var objtar = obj;
                if (objtar == null) {
                    return 1;
                }
                else {
                    int num = this._tag;
                    int num2 = objtar._tag;
                    if (num == num2) {
                        return 0;
                    }
                    // With only tags 0 and 1 the difference stays in the range -1 to 1.
                    return num - num2;
                }
            }
        }
        
        /// <summary>
        /// Non-generic entry used by untyped sorting. The cast throws InvalidCastException when obj
        /// is some other type, while a null obj reaches the typed overload and yields 1.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((Misc.ampiezzaOProfondità)obj);
        }
        
        /// <summary>
        /// Structural comparison entry, used when the value sits inside tuples, arrays or other
        /// structurally compared data. It orders by tag exactly like the typed overload, and the
        /// same cast rule applies to obj.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var x = (Misc.ampiezzaOProfondità)obj;
            if (this == null) {
                if (!(((Misc.ampiezzaOProfondità)obj) == (Misc.ampiezzaOProfondità)null)) {
                    return -1;
                }
                return 0;
            }
            else {
                var objtar = ((Misc.ampiezzaOProfondità)obj);
                if (objtar == null) {
                    return 1;
                }
                else {
                    int num = this._tag;
                    int num2 = x._tag;
                    if (num == num2) {
                        return 0;
                    }
                    return num - num2;
                }
            }
        }
        
        /// <summary>
        /// The hash is the tag itself, so the two cases hash to 0 and 1; this agrees with Equals,
        /// which also looks only at the tag.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null) {
                return 0;
            }
            return this._tag;
        }
        
        /// <summary>
        /// Passes the F# generic equality comparer to the overload above, giving the same tag-based
        /// hash.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Structural equality: true only when obj is this type and has the same tag; null or an
        /// object of another type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            }
            else {
                var x = obj as Misc.ampiezzaOProfondità;
                if (x != null) {
                    int num = this._tag;
                    int num2 = x._tag;
                    return num == num2;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Typed equality by tag; a null argument returns false.
        /// </summary>
        public bool Equals(Misc.ampiezzaOProfondità obj) {
            if (this == null) {
                return obj == null;
            }
            else {
                var objtar = obj;
                if (objtar == null) {
                    return false;
                }
                int num = this._tag;
                int num2 = objtar._tag;
                return num == num2;
            }
        }
        
        /// <summary>
        /// Uses 'as' instead of a cast, so a null or foreign object returns false rather than
        /// throwing, unlike CompareTo(object).
        /// </summary>
        public sealed override bool Equals(object obj) {
            var x = obj as Misc.ampiezzaOProfondità;
            if (x != null) {
                return this.Equals(x);
            }
            return false;
        }
    }
    
    /// <summary>
    /// Tells whether a rebuild of the file panel recalculates its files.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class file_panel_rebuild_option : IEquatable<file_panel_rebuild_option>, IStructuralEquatable, IComparable<file_panel_rebuild_option>, IComparable, IStructuralComparable { 
        /// <summary>
        /// Case number: 0 for Fpr_recalc_files_no, 1 for Fpr_recalc_files_yes. Equality, hashing
        /// and ordering use only this value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Shared instance behind Fpr_recalc_files_no, created once when the type is initialised.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Misc.file_panel_rebuild_option _unique_Fpr_recalc_files_no = new Misc.file_panel_rebuild_option(0);

        /// <summary>
        /// Shared instance behind Fpr_recalc_files_yes, tag 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Misc.file_panel_rebuild_option _unique_Fpr_recalc_files_yes = new Misc.file_panel_rebuild_option(1);

        /// <summary>
        /// Internal constructor; it takes any int, and a tag outside 0 and 1 makes both Is
        /// properties false.
        /// </summary>
        [DebuggerNonUserCode]
        internal file_panel_rebuild_option(int _tag) {
            this._tag = _tag;
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Misc.file_panel_rebuild_option Fpr_recalc_files_no {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get {
                return file_panel_rebuild_option._unique_Fpr_recalc_files_no;
            }
        }
        
        /// <summary>
        /// Compares the tag, not the reference, so any instance carrying tag 0 counts as this case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFpr_recalc_files_no {
            [DebuggerNonUserCode]
            get {
                return this._tag == 0;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Misc.file_panel_rebuild_option Fpr_recalc_files_yes {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get {
                return file_panel_rebuild_option._unique_Fpr_recalc_files_yes;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFpr_recalc_files_yes {
            [DebuggerNonUserCode]
            get {
                return this._tag == 1;
            }
        }
        
        /// <summary>
        /// Raw case number in declaration order, usable in a switch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag {
            [DebuggerNonUserCode]
            get {
                return this._tag;
            }
        }

        /// <summary>
        /// Debugger text, produced by the F# printf format "%+0.8A" as referenced by the
        /// DebuggerDisplay attribute.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.file_panel_rebuild_option,string>>(new PrintfFormat<FSharpFunc<Misc.file_panel_rebuild_option, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        /// <summary>
        /// String form from the F# structured printer with "%+A".
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.file_panel_rebuild_option,string>>(new PrintfFormat<FSharpFunc<Misc.file_panel_rebuild_option, string>, Unit, string, string, Misc.file_panel_rebuild_option>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Fpr_recalc_files_no sorts first: no.CompareTo(yes) is 0 - 1 = -1 and yes.CompareTo(no)
        /// is 1. Comparing with null returns 1.
        /// </summary>
        public int CompareTo(Misc.file_panel_rebuild_option obj) {
            if (this == null) {
                if (!(obj == null)) {
                    return -1;
                }
                return 0;
            }
            else {
                var objtar = obj;
                if (objtar == null) {
                    return 1;
                }
                else {
                    int num = this._tag;
                    int num2 = objtar._tag;
                    if (num == num2) {
                        return 0;
                    }
                    return num - num2;
                }
            }
        }
        
        /// <summary>
        /// Untyped comparison; obj of another type throws InvalidCastException at the cast, and
        /// null gives 1.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((Misc.file_panel_rebuild_option)obj);
        }
        
        /// <summary>
        /// Structural comparison for values nested in tuples or arrays; orders by tag like the
        /// typed CompareTo, with the same cast behaviour.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var x = (Misc.file_panel_rebuild_option)obj;
            if (this == null) {
                if (!(((Misc.file_panel_rebuild_option)obj) == (Misc.file_panel_rebuild_option)null)) {
                    return -1;
                }
                return 0;
            }
            else {
                var objtar = ((Misc.file_panel_rebuild_option)obj);
                if (objtar == null) {
                    return 1;
                }
                else {
                    int num = this._tag;
                    int num2 = x._tag;
                    if (num == num2) {
                        return 0;
                    }
                    return num - num2;
                }
            }
        }
        
        /// <summary>
        /// Returns the tag, 0 or 1, keeping hashing consistent with the tag-only Equals.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null) {
                return 0;
            }
            return this._tag;
        }
        
        /// <summary>
        /// Uses the F# generic equality comparer, which gives the same tag-based hash.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// True only for an object of this type with an equal tag; null or other types give false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            }
            else {
                var x = obj as Misc.file_panel_rebuild_option;
                if (x != null) {
                    int num = this._tag;
                    int num2 = x._tag;
                    return num == num2;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Typed equality by tag; null returns false.
        /// </summary>
        public bool Equals(Misc.file_panel_rebuild_option obj) {
            if (this == null) {
                return obj == null;
            }
            else {
                var objtar = obj;
                if (objtar == null) {
                    return false;
                }
                int num = this._tag;
                int num2 = objtar._tag;
                return num == num2;
            }
        }
        
        /// <summary>
        /// 'as' makes a null or foreign object return false instead of throwing.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var x = obj as Misc.file_panel_rebuild_option;
            if (x != null) {
                return this.Equals(x);
            }
            return false;
        }
    }
    
    /// <summary>
    /// Tells whether the quick open drop-down menu is disabled or enabled.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class QuickOpenDisableDropDownMenu : IEquatable<QuickOpenDisableDropDownMenu>, IStructuralEquatable, IComparable<QuickOpenDisableDropDownMenu>, IComparable, IStructuralComparable { 
        /// <summary>
        /// Case number: 0 for Qod_disableDropdownMenu, 1 for Qod_enableDropdownMenu; the disable
        /// case is declared first and so sorts first.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Shared instance behind Qod_disableDropdownMenu, tag 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Misc.QuickOpenDisableDropDownMenu _unique_Qod_disableDropdownMenu = new Misc.QuickOpenDisableDropDownMenu(0);

        /// <summary>
        /// Shared instance behind Qod_enableDropdownMenu, tag 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Misc.QuickOpenDisableDropDownMenu _unique_Qod_enableDropdownMenu = new Misc.QuickOpenDisableDropDownMenu(1);
        
        /// <summary>
        /// Internal constructor storing any int as the tag; only 0 and 1 match a named case.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickOpenDisableDropDownMenu(int _tag) {
            this._tag = _tag;
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Misc.QuickOpenDisableDropDownMenu Qod_disableDropdownMenu {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get {
                return QuickOpenDisableDropDownMenu._unique_Qod_disableDropdownMenu;
            }
        }
        
        /// <summary>
        /// True for tag 0, whichever instance carries it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsQod_disableDropdownMenu {
            [DebuggerNonUserCode]
            get {
                return this._tag == 0;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Misc.QuickOpenDisableDropDownMenu Qod_enableDropdownMenu {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get {
                return QuickOpenDisableDropDownMenu._unique_Qod_enableDropdownMenu;
            }
        }
        
        /// <summary>
        /// True for tag 1, whichever instance carries it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsQod_enableDropdownMenu {
            [DebuggerNonUserCode]
            get {
                return this._tag == 1;
            }
        }
        
        /// <summary>
        /// Case number in declaration order: 0 for disable, 1 for enable.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag {
            [DebuggerNonUserCode]
            get {
                return this._tag;
            }
        }

        /// <summary>
        /// Debugger text produced with the F# printf format "%+0.8A".
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.QuickOpenDisableDropDownMenu,string>>(new PrintfFormat<FSharpFunc<Misc.QuickOpenDisableDropDownMenu, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        /// <summary>
        /// String form via the F# "%+A" structured printer.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.QuickOpenDisableDropDownMenu,string>>(new PrintfFormat<FSharpFunc<Misc.QuickOpenDisableDropDownMenu, string>, Unit, string, string, Misc.QuickOpenDisableDropDownMenu>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Tag order: disable.CompareTo(enable) gives 0 - 1 = -1, equal tags give 0, and a null
        /// argument gives 1.
        /// </summary>
        public int CompareTo(Misc.QuickOpenDisableDropDownMenu obj) {
            if (this == null) {
                if (!(obj == null)) {
                    return -1;
                }
                return 0;
            }
            else {
                var objtar = obj;
                if (objtar == null) {
                    return 1;
                }
                else {
                    int num = this._tag;
                    int num2 = objtar._tag;
                    if (num == num2) {
                        return 0;
                    }
                    return num - num2;
                }
            }
        }
        
        /// <summary>
        /// Casts obj and defers to the typed CompareTo; a wrong type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((Misc.QuickOpenDisableDropDownMenu)obj);
        }
        
        /// <summary>
        /// Structural comparison for nested data; same tag ordering and cast rule as the typed
        /// overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var x = (Misc.QuickOpenDisableDropDownMenu)obj;
            if (this == null) {
                if (!(((Misc.QuickOpenDisableDropDownMenu)obj) == (Misc.QuickOpenDisableDropDownMenu)null)) {
                    return -1;
                }
                return 0;
            }
            else {
                var objtar = ((Misc.QuickOpenDisableDropDownMenu)obj);
                if (objtar == null) {
                    return 1;
                }
                else {
                    int num = this._tag;
                    int num2 = x._tag;
                    if (num == num2) {
                        return 0;
                    }
                    return num - num2;
                }
            }
        }
        
        /// <summary>
        /// Hash equals the tag, 0 or 1, consistent with tag-only equality.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null) {
                return 0;
            }
            return this._tag;
        }
        
        /// <summary>
        /// Routes through the F# generic equality comparer to the tag-based hash.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// True only when obj is this type with the same tag.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            }
            else {
                var x = obj as Misc.QuickOpenDisableDropDownMenu;
                if (x != null) {
                    int num = this._tag;
                    int num2 = x._tag;
                    return num == num2;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Typed tag equality; null returns false.
        /// </summary>
        public bool Equals(Misc.QuickOpenDisableDropDownMenu obj) {
            if (this == null) {
                return obj == null;
            }
            else {
                var objtar = obj;
                if (objtar == null) {
                    return false;
                }
                int num = this._tag;
                int num2 = objtar._tag;
                return num == num2;
            }
        }
        
        /// <summary>
        /// Returns false for null or another type instead of throwing.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var x = obj as Misc.QuickOpenDisableDropDownMenu;
            if (x != null) {
                return this.Equals(x);
            }
            return false;
        }
    }
    
    /// <summary>
    /// Type grouping all the data needed to rebuild the main file panel
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class dataRebuildFilePanel : IEquatable<dataRebuildFilePanel>, IStructuralEquatable { 
        /// <summary>
        /// Value read through Id; the property has no setter, so code outside the assembly can only
        /// read it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int id;

        /// <summary>
        /// One of the two file_panel_rebuild_option cases, read back through drfRicalcFiles.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal file_panel_rebuild_option recalcFiles;

        /// <summary>
        /// Flag read back through drfStampaPerc.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool printPercent;

        /// <summary>
        /// The wnd_file_panel instance this record carries.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal wnd_file_panel filePanel;

        /// <summary>
        /// F# option holding a ctInDbFormat paired with a bool. FSharpOption represents None as
        /// null, so test it with the F# option helpers before reading Value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<Tuple<ctInDbFormat, bool>> ctToHighlight;
        
        /// <summary>
        /// The Field index in CompilationMapping gives this property's position among the record
        /// fields (0, 1, 2), which F# reflection and %A printing use to order them.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Id {
            [DebuggerNonUserCode]
            get {
                return this.id;
            }
        }
        
        /// <summary>
        /// Returns the stored case itself; compare it with the Is properties or Equals, since
        /// equality is by tag.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public file_panel_rebuild_option drfRicalcFiles {
            [DebuggerNonUserCode]
            get {
                return this.recalcFiles;
            }
        }
        
        /// <summary>
        /// Exposes printPercent unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool drfStampaPerc {
            [DebuggerNonUserCode]
            get {
                return this.printPercent;
            }
        }
    }

}
