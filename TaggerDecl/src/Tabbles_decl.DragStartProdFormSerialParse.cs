/*
 * Parses licence serial strings into a serial_parse_result, and also defines two small F# unions
 * used elsewhere. serial_parse first checks the refund blacklist. It then splits off the leading
 * number token with eat_next and dispatches on that number; format 4 goes to kx along with a
 * SerialParseFunc. kw maps an edition tag to a partial bought-version and hands it to the contSp
 * continuation. kv reads a company code and an expiry marker, then hands off to ku. ku checks the
 * edition against the global gProdForm, reads a second expiry field and verifies the trailing
 * check suffix before building Spr_good. ky reads the expiration out of a good result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
    /// <summary>
    /// Two-case union recording which window a drag began in. Each case is a shared singleton
    /// picked by _tag, so equality, hashing and ordering all reduce to comparing that one integer.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class whereDidTheDragStart : IEquatable<Tabbles_decl.whereDidTheDragStart>, IStructuralEquatable, IComparable<Tabbles_decl.whereDidTheDragStart>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number: 0 for WdtFileWindow, 1 for WdtMainWindow. Equality compares this value,
        /// never references.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Cached instance for case 0, returned by WdtFileWindow so repeated uses share one object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Tabbles_decl.whereDidTheDragStart _unique_WdtFileWindow = new Tabbles_decl.whereDidTheDragStart(0);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Tabbles_decl.whereDidTheDragStart _unique_WdtMainWindow = new Tabbles_decl.whereDidTheDragStart(1);

        /// <summary>
        /// Internal, so code outside the assembly can only obtain the two cached instances through
        /// the static case properties.
        /// </summary>
        [DebuggerNonUserCode]
        internal whereDidTheDragStart(int _tag)
        {
            this._tag = _tag;
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static Tabbles_decl.whereDidTheDragStart WdtFileWindow
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return Tabbles_decl.whereDidTheDragStart._unique_WdtFileWindow;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsWdtFileWindow
        {
            [DebuggerNonUserCode]
            get
            {
                // Tag test rather than reference test, so a separately constructed instance with
                // tag 0 also counts.
                return this.Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static Tabbles_decl.whereDidTheDragStart WdtMainWindow
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return Tabbles_decl.whereDidTheDragStart._unique_WdtMainWindow;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsWdtMainWindow
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag;
            }
        }

        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            // Uses F#'s structured %A printer so the debugger shows the case name instead of the
            // type name.
            return (object)ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.whereDidTheDragStart, string>>((PrintfFormat<FSharpFunc<Tabbles_decl.whereDidTheDragStart, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<Tabbles_decl.whereDidTheDragStart, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return (string)ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.whereDidTheDragStart, string>>((PrintfFormat<FSharpFunc<Tabbles_decl.whereDidTheDragStart, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<Tabbles_decl.whereDidTheDragStart, string>, Unit, string, string, Tabbles_decl.whereDidTheDragStart>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Null sorts before any instance; otherwise order follows the tag, so WdtFileWindow (0) is
        /// less than WdtMainWindow (1): comparing them gives 0 - 1 = -1.
        /// </summary>
        public int CompareTo(Tabbles_decl.whereDidTheDragStart obj)
        {
            if (this == null)
            {
                if (obj != null)
                    return -1;
                return 0;
            }
            if (obj == null)
                return 1;
            int tag1 = this._tag;
            int tag2 = obj._tag;
            if (tag1 == tag2)
                return 0;
            // With only tags 0 and 1 the difference is -1, 0 or 1 and cannot overflow.
            return tag1 - tag2;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is a non-null object of some other
            // type.
            return this.CompareTo((Tabbles_decl.whereDidTheDragStart)obj);
        }

        /// <summary>
        /// The comparer argument plays no part; the result is the same as the typed CompareTo.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Tabbles_decl.whereDidTheDragStart x = (Tabbles_decl.whereDidTheDragStart)obj;
            if (this == null)
            {
                if (obj != null)
                    return -1;
                return 0;
            }
            if (obj == null)
                return 1;
            int tag1 = this._tag;
            int tag2 = x._tag;
            if (tag1 == tag2)
                return 0;
            return tag1 - tag2;
        }

        /// <summary>
        /// The hash is the tag itself, 0 or 1, which keeps it consistent with tag-based Equals.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
                return 0;
            return this._tag;
        }

        public sealed override int GetHashCode()
        {
            // Routes through the structural overload, which ignores the comparer.
            return this.GetHashCode((IEqualityComparer) LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for null or for objects of any other type, instead of throwing as
        /// CompareTo(object) does.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
                return obj == null;
            Tabbles_decl.whereDidTheDragStart whereDidTheDragStart = obj as Tabbles_decl.whereDidTheDragStart;
            if (whereDidTheDragStart == null)
                return false;
            int tag1 = this._tag;
            int tag2 = whereDidTheDragStart._tag;
            return tag1 == tag2;
        }

        public bool Equals(Tabbles_decl.whereDidTheDragStart obj)
        {
            if (this == null)
                return obj == null;
            if (obj == null)
                return false;
            int tag1 = this._tag;
            int tag2 = obj._tag;
            return tag1 == tag2;
        }

        /// <summary>
        /// Non-matching types and null give false; matching ones defer to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            Tabbles_decl.whereDidTheDragStart whereDidTheDragStart = obj as Tabbles_decl.whereDidTheDragStart;
            if (whereDidTheDragStart != null)
                return this.Equals(whereDidTheDragStart);
            return false;
        }
    }

    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class prodForm : IEquatable<Tabbles_decl.prodForm>, IStructuralEquatable, IComparable<Tabbles_decl.prodForm>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Internal constructor, so the nested case classes such as PfConfid and PfTabbles are the
        /// only concrete forms.
        /// </summary>
        [DebuggerNonUserCode]
        internal prodForm() { }

        /// <summary>
        /// Wraps an integer as union case 0, typed as the base prodForm; callers test the case with
        /// type checks, as kw and ku do for PfTabbles.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Tabbles_decl.prodForm NewPfConfid(int item)
        {
            return (Tabbles_decl.prodForm) new Tabbles_decl.prodForm.PfConfid(item);
        }
    }

    /// <summary>
    /// Final check on a serial. Returns Spr_good only when the edition suits the running product
    /// and the trailing check suffix matches the value recomputed from the preceding text.
    /// </summary>
    internal static Tabbles_decl.serial_parse_result ku(Tabbles_decl.tabbles_version_you_have_bought_partial version_bought, string ser_minus_prefix, string rest, string company, FSharpOption<FSharpOption<DateTime>> expir, Unit unitVar)
    {
        FSharpOption<FSharpOption<DateTime>> fsharpOption = expir;
        // kv only calls this with Some, so .Value yields the inner option; None there means the
        // serial carried "N" instead of a date.
        FSharpOption<DateTime> expiration = fsharpOption.Value;
        Tabbles_decl.prodForm gProdForm = Tabbles_decl.gProdForm;
        Tabbles_decl.prodForm.PfTabbles item = gProdForm as Tabbles_decl.prodForm.PfTabbles;
        // A PfTabbles build whose number is not 4 refuses bought-version tags 1 to 5 that have no
        // expiry. For example, build item 3 with a version of tag 2 and expiration None returns
        // Spr_not_good_for_this_version before anything else is parsed.
        bool flag = item != null && item.item != 4 && version_bought.Tag >= 1 && version_bought.Tag <= 5 && expiration == null;
        if (flag)
        {
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        }
        // The next token is a second expiry field ("N" for none); everything after it is the check
        // suffix.
        FSharpOption<Tuple < string , string >> fsharpOption1 = Tabbles_decl.eat_next(rest);
        if (fsharpOption1 == null)
            return Tabbles_decl.serial_parse_result.Spr_ill_formed;
        FSharpOption<Tuple<string, string>> fsharpOption2 = fsharpOption1;
        string item1 = fsharpOption2.Value.Item2;
        string item2 = fsharpOption2.Value.Item1;
        // A malformed date makes DateTime.Parse throw FormatException, which kv catches and turns
        // into Spr_ill_formed.
        FSharpOption<DateTime> expiration_p = !object.Equals((object) item2, (object) "N") ? FSharpOption<DateTime>.Some(DateTime.Parse(item2, (IFormatProvider) Tabbles_decl.date_culture_invariant)) : (FSharpOption<DateTime>)null;
        // Drops the suffix plus one more character from the end. With a 20-character
        // ser_minus_prefix and a 5-character suffix, characters 0 to 13 remain. If the suffix is
        // too long, the negative length throws ArgumentOutOfRangeException, which kv also maps to
        // Spr_ill_formed.
        string wildcards = ser_minus_prefix.Substring(0, ser_minus_prefix.Length - item1.Length - 1);
        // Builds the expected suffix by folding StringAppender1 over what SerialSuffixSequence
        // yields for the kept text, starting from the empty string.
        object obj = SeqModule.Fold<string, string>((FSharpFunc<string, FSharpFunc<string, string>>) new Tabbles_decl.StringAppender1(), "", (IEnumerable<string>) SeqModule.ToList<string>((IEnumerable<string>) new Tabbles_decl.SerialSuffixSequence(wildcards, null, 0, null)));
        // object.Equals on strings is ordinal and case-sensitive, so any difference at all is
        // reported as ill-formed.
        if (!object.Equals(obj, (object) item1))
            return Tabbles_decl.serial_parse_result.Spr_ill_formed;
        // The first flag is true only when the company code lowercases to "t1". The converter
        // receives both the expiry read by kv and the one read here.
        return Tabbles_decl.serial_parse_result.NewSpr_good(Tabbles_decl.convertTabbleVersionInfoPartialToTabbleVersionInfoTotal(object.Equals((object) company.ToLowerInvariant(), (object) "t1"), version_bought, expiration, expiration_p));
    }

    /// <summary>
    /// Reads the token after the edition tag: two characters of company code, then "N" for no
    /// expiry or "D" followed by a date. Any other third character yields Spr_ill_formed; otherwise
    /// the remaining text continues to ku.
    /// </summary>
    internal static Tabbles_decl.serial_parse_result kv(Tabbles_decl.tabbles_version_you_have_bought_partial version_bought, string ser_minus_prefix, FSharpOption<Tuple<string, string>> m, Unit unitVar)
    {
        FSharpOption<Tuple<string, string>> fsharpOption = m;
        // m is unwrapped outside the try, so callers must pass Some.
        string item = fsharpOption.Value.Item2;
        string rest1 = fsharpOption.Value.Item1;
        try
        {
            string company = rest1.Substring(0, 2);
            // Example: token "XYN" gives company "XY" and Some(None). A "D" token parses
            // characters from index 3 onward as the date. A token shorter than three characters
            // makes Substring throw ArgumentOutOfRangeException.
            FSharpOption<FSharpOption<DateTime>> fsharpOption1 = !object.Equals((object) rest1.Substring(2, rest1.Length - 2).Substring(0, 1), (object) "N") ? (!object.Equals((object) rest1.Substring(2, rest1.Length - 2).Substring(0, 1), (object) "D") ? (FSharpOption<FSharpOption<DateTime>>)null : FSharpOption<FSharpOption<DateTime>>.Some(FSharpOption<DateTime>.Some(DateTime.Parse(rest1.Substring(2, rest1.Length - 2).Substring(1, rest1.Length - 2 - 1), (IFormatProvider) Tabbles_decl.date_culture_invariant)))) : FSharpOption<FSharpOption<DateTime>>.Some((FSharpOption<DateTime>)null);
            return fsharpOption1 != null ? Tabbles_decl.ku(version_bought, ser_minus_prefix, item, company, fsharpOption1, (Unit) null) : Tabbles_decl.serial_parse_result.Spr_ill_formed;
        }
        catch (Exception ex)
        {
            // Non-Exception objects thrown from F# code arrive wrapped, so the inner exception is
            // the one tested.
            Exception exception = ex is RuntimeWrappedException ? (Exception) ((RuntimeWrappedException) ex).WrappedException : ex;
            if (exception is ArgumentOutOfRangeException)
                return Tabbles_decl.serial_parse_result.Spr_ill_formed;
            if (exception is FormatException)
                return Tabbles_decl.serial_parse_result.Spr_ill_formed;
            // Any other exception type, including those raised inside ku, is rethrown unchanged.
            throw;
        }
    }

    /// <summary>
    /// Maps the edition tag token in m to a partial bought-version and continues through contSp.
    /// The continuation receives the rest of the serial, that version (built from the full serial),
    /// ser_minus_prefix and ver_serial. Tags are matched exactly and in order; an unknown tag
    /// returns Spr_not_good_for_this_version.
    /// </summary>
    internal static Tabbles_decl.serial_parse_result kw(string ser, string ver_serial, string ser_minus_prefix, FSharpFunc<string, FSharpFunc<Tabbles_decl.tabbles_version_you_have_bought_partial, FSharpFunc<string, FSharpFunc<string, Tabbles_decl.serial_parse_result>>>> contSp, FSharpOption<Tuple<string, string>> m, Unit unitVar)
    {
        FSharpOption<Tuple<string, string>> fsharpOption = m;
        string item1 = fsharpOption.Value.Item2;
        string tag_s = fsharpOption.Value.Item1;
        // These tags are rejected outright, whatever the product build.
        if (object.Equals((object) tag_s, (object) "T01"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "T02"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "T03"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "T04"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "T05"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "C01"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "C02"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "C03"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        // The Tabbles edition tags are accepted only when the global gProdForm is the PfTabbles
        // case.
        if (object.Equals((object) tag_s, (object) "C04"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_corporate_v4(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "TabblesCorp5"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_corporate_v5(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "B01"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "B03"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "B04"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_business_v4(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "TabblesPro5"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_pro_v5(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "S03"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        if (object.Equals((object) tag_s, (object) "S04"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_student_v4(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "TabblesStudent5"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_student_v5(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "H03"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        // H04 also requires the PfTabbles number to be exactly 4; any other build rejects it.
        if (object.Equals((object) tag_s, (object) "H04"))
        {
            Tabbles_decl.prodForm gProdForm = Tabbles_decl.gProdForm;
            Tabbles_decl.prodForm.PfTabbles item2;
            return !(gProdForm is Tabbles_decl.prodForm.PfTabbles) || (item2 = (Tabbles_decl.prodForm.PfTabbles) gProdForm).item != 4 ? Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version : FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_home_v4(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "T00"))
            return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
        // The Confidential tags work the other way round: they are accepted only when gProdForm is
        // not PfTabbles.
        if (object.Equals((object) tag_s, (object) "ConfidentialCorp1"))
        {
            if (Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles)
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewCvp_corporate(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "ConfidentialBus1"))
        {
            if (Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles)
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewCvp_business(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "ConfidentialBasic1"))
        {
            if (Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles)
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewCvp_basic(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "TabblesBasic4"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_basicNew_v4(ser), ser_minus_prefix, ver_serial);
        }
        if (object.Equals((object) tag_s, (object) "TabblesBasic5"))
        {
            if (!(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles))
                return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            return FSharpFunc<string, Tabbles_decl.tabbles_version_you_have_bought_partial>.InvokeFast<string, string, Tabbles_decl.serial_parse_result>(contSp, item1, Tabbles_decl.tabbles_version_you_have_bought_partial.NewTvp_basic_v5(ser), ser_minus_prefix, ver_serial);
        }
        // Falls through here for any tag not listed above.
        return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
    }

    /// <summary>
    /// Entry point turning a serial string into a serial_parse_result. The refund blacklist is
    /// checked first against the whole string, so a listed serial reports SprRefundedLicense even
    /// if it would not otherwise parse.
    /// </summary>
    public static Tabbles_decl.serial_parse_result serial_parse(string ser)
    {
        if (SeqModule.Exists<string>((FSharpFunc<string, bool>) new Tabbles_decl.SerialEqualsPredicate(ser), (IEnumerable<string>) Tabbles_decl.blacklistedDueToRefund))
            return Tabbles_decl.serial_parse_result.SprRefundedLicense;
        // The leading token is the format number; the remainder, item2, is what the chosen format
        // reads.
        FSharpOption<Tuple<string, string>> fsharpOption1 = Tabbles_decl.eat_next(ser);
        if (fsharpOption1 == null)
            return Tabbles_decl.serial_parse_result.Spr_ill_formed;
        FSharpOption<Tuple<string, string>> fsharpOption2 = fsharpOption1;
        string item1 = fsharpOption2.Value.Item1;
        string item2 = fsharpOption2.Value.Item2;
        try
        {
            // Non-numeric or out-of-range text makes int.Parse throw; the catch below turns that
            // into Spr_ill_formed.
            int num = int.Parse(item1);
            // Switching on num - 1 makes format 1 case 0. Formats 1 to 3 are too old, 4 goes to
            // kx, and any other number, including 0 and negatives, is not good for this version.
            switch (num - 1)
            {
                case 0:
                    // Format 1 is still checked for shape: its remainder is unscrambled and must
                    // yield a token, otherwise the result is ill-formed rather than expired.
                    return Tabbles_decl.eat_next(Tabbles_decl.unscramble_string1(item2)) != null ? Tabbles_decl.serial_parse_result.SprSerialTooOldExpired : Tabbles_decl.serial_parse_result.Spr_ill_formed;
                case 1:
                    return Tabbles_decl.serial_parse_result.SprSerialTooOldExpired;
                case 2:
                    return Tabbles_decl.serial_parse_result.SprSerialTooOldExpired;
                case 3:
                    // kx receives the whole serial, the format token and the rest, plus a
                    // SerialParseFunc for the remaining steps.
                    return Tabbles_decl.kx(ser, item1, item2, new Tabbles_decl.SerialParseFunc());
                default:
                    return Tabbles_decl.serial_parse_result.Spr_not_good_for_this_version;
            }
        }
        catch (Exception ex)
        {
            // Every exception from parsing or from kx becomes Spr_ill_formed, unlike kv, which
            // rethrows unexpected types.
            Exception exception = ex is RuntimeWrappedException ? (Exception) ((RuntimeWrappedException) ex).WrappedException : ex;
            return Tabbles_decl.serial_parse_result.Spr_ill_formed;
        }
    }

    /// <summary>
    /// pa must be Spr_good, because the cast throws on any other result. This returns the
    /// ldExpiration date of whichever version was bought. Tag 0 and unknown tags give None.
    /// </summary>
    internal static FSharpOption<DateTime> ky(Tabbles_decl.serial_parse_result pa, Unit unitVar)
    {
        // A null pa passes the cast but throws NullReferenceException when item is read.
        Tabbles_decl.serial_parse_result.Spr_good spr_good = (Tabbles_decl.serial_parse_result.Spr_good) pa;
        Tabbles_decl.tabbles_version_you_have_bought item = spr_good.item;
        // Tags 1 to 5 are the v4 Tabbles cases, 6 to 9 the v5 ones and 10 to 12 the Confidential
        // ones. Each payload carries its own ldExpiration, so the case must be cast before the
        // field can be read.
        switch (item.Tag)
        {
            case 1:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4) item).item.ldExpiration;
            case 2:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4) item).item.ldExpiration;
            case 3:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4) item).item.ldExpiration;
            case 4:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4) item).item.ldExpiration;
            case 5:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4) item).item.ldExpiration;
            case 6:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5) item).item.ldExpiration;
            case 7:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5) item).item.ldExpiration;
            case 8:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5) item).item.ldExpiration;
            case 9:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5) item).item.ldExpiration;
            case 10:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate) item).item.ldExpiration;
            case 11:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Cv_business) item).item.ldExpiration;
            case 12:
                return ((Tabbles_decl.tabbles_version_you_have_bought.Cv_basic) item).item.ldExpiration;
            default:
                return null;
        }
    }
}
