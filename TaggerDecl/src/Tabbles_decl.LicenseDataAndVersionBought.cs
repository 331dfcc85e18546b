/*
 * Declares part of a license model: licenseData, a record holding an optional expiration date, a
 * serial string, an optional last-allowed-update build date and a flag, and
 * tabbles_version_you_have_bought, a tagged union whose factory methods wrap a licenseData in a
 * case object. licenseData compares, hashes and tests equality field by field over the same four
 * fields, so equal records also hash alike and can serve as keys. The union identifies its case by
 * an integer tag set at construction, and each Is* property answers by comparing Tag with that
 * case's fixed number. The free cases carry no data and use one shared static instance each. An
 * accessor exposing a list of logicalTabbleWithInitData for FkdCombo sits in the same partial
 * class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Linq;
public static partial class Tabbles_decl
{
  public abstract partial class formulaWithData
  {
    public partial class FkdCombo : Tabbles_decl.formulaWithData
    {
      /// <summary>
      /// Read-only access to the combo's list; FSharpList is immutable, so callers cannot alter it
      /// through this getter.
      /// </summary>
      [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public FSharpList<Tabbles_decl.logicalTabbleWithInitData> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
  }
  /// <summary>
  /// Record whose four fields are set in the constructor and read through getters; ordering,
  /// equality and hashing all walk these same fields.
  /// </summary>
  [Serializable][CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class licenseData : IEquatable<Tabbles_decl.licenseData>, IStructuralEquatable, IComparable<Tabbles_decl.licenseData>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Stores the arguments as given with no checks; ldSerial may be null, and an absent date is an
    /// FSharpOption None, which F# represents as null.
    /// </summary>
    public licenseData(FSharpOption<DateTime> ldExpiration, string ldSerial, FSharpOption<DateTime> ldBuildDateOfLastAllowedUpdate, bool ldIsRenmenex) {
      _ldExpiration = ldExpiration;
      _ldSerial = ldSerial;
      _ldBuildDateOfLastAllowedUpdate = ldBuildDateOfLastAllowedUpdate;
      _ldIsRenmenex = ldIsRenmenex;
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> _ldExpiration;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string _ldSerial;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> _ldBuildDateOfLastAllowedUpdate;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool _ldIsRenmenex;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<DateTime> ldExpiration
    {
      get
      {
        return _ldExpiration;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string ldSerial
    {
      get
      {
        return _ldSerial;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<DateTime> ldBuildDateOfLastAllowedUpdate
    {
      get
      {
        return _ldBuildDateOfLastAllowedUpdate;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool ldIsRenmenex
    {
      get
      {
        return _ldIsRenmenex;
      }
    }
    /// <summary>
    /// %+A prints the record in F# structured form, with each field name shown next to its value.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.licenseData, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.licenseData, string>, Unit, string, string, Tabbles_decl.licenseData>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Uses F#'s generic comparer, giving the same order as F#'s compare on this record.
    /// </summary>
    public int CompareTo(Tabbles_decl.licenseData obj) {
      return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }
    /// <summary>
    /// The cast throws InvalidCastException when obj is another type; a null obj passes the cast
    /// and the comparison below returns 1.
    /// </summary>
    public int CompareTo(object obj) {
      return CompareTo((Tabbles_decl.licenseData)obj);
    }
    /// <summary>
    /// Lexicographic order over expiration, serial, build date, then flag; the first nonzero result
    /// decides. For options, None sorts before any Some date, so a record with no expiration sorts
    /// before one expiring on any date, whatever its serial.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      var other = (Tabbles_decl.licenseData)obj;
      if (other == null)
        return 1;
      int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _ldExpiration, other._ldExpiration);
      if (result != 0)
        return result;
      // Ordinal comparison by UTF-16 code unit, so "a" (97) sorts after "B" (66); a null serial
      // sorts before any non-null one.
      result = string.CompareOrdinal(_ldSerial, other._ldSerial);
      if (result != 0)
        return result;
      result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _ldBuildDateOfLastAllowedUpdate, other._ldBuildDateOfLastAllowedUpdate);
      if (result != 0)
        return result;
      // For the last tie-breaker, false sorts before true.
      return _ldIsRenmenex.CompareTo(other._ldIsRenmenex);
    }
    /// <summary>
    /// Folds the fields in reverse declaration order, each step adding the field hash and the
    /// shifted running hash to -1640531527. With the flag true, the first step gives -1640531527 +
    /// (1 + 0 + 0) = -1640531526, which the next step shifts and mixes with the build-date hash. It
    /// must stay consistent with Equals(object, comp): any field added to equality must also feed
    /// this hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      int hash = 0;
      // hash >> 2 is an arithmetic shift on int, so a negative running hash keeps its sign bit.
      hash = -1640531527 + ((_ldIsRenmenex ? 1 : 0) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _ldBuildDateOfLastAllowedUpdate) + ((hash << 6) + (hash >> 2)));
      // A null serial contributes 0, matching string.Equals, which treats two null serials as
      // equal.
      hash = -1640531527 + ((_ldSerial != null ? _ldSerial.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _ldExpiration) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    /// <summary>
    /// The default hash uses F#'s generic equality comparer, which is the comparer the typed Equals
    /// below relies on for its option fields.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Returns false for null or any non-licenseData object instead of throwing; the option fields
    /// use the supplied comparer so structural collections can pass their own.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      var other = obj as Tabbles_decl.licenseData;
      if (other == null)
        return false;
      // string.Equals here is ordinal and case-sensitive, so serials differing only in letter case
      // are different records.
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _ldExpiration, other._ldExpiration) && string.Equals(_ldSerial, other._ldSerial) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _ldBuildDateOfLastAllowedUpdate, other._ldBuildDateOfLastAllowedUpdate) && _ldIsRenmenex == other._ldIsRenmenex;
    }
    /// <summary>
    /// Option fields use F#'s equivalence-relation equality; for DateTime options this gives the
    /// same result as ordinary equality, with None equal only to None.
    /// </summary>
    public bool Equals(Tabbles_decl.licenseData obj) {
      return obj != null && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(_ldExpiration, obj._ldExpiration) && string.Equals(_ldSerial, obj._ldSerial) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(_ldBuildDateOfLastAllowedUpdate, obj._ldBuildDateOfLastAllowedUpdate) && _ldIsRenmenex == obj._ldIsRenmenex);
    }
    /// <summary>
    /// A type test followed by the typed Equals; a null or a value of another type gives false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      var licenseData = obj as Tabbles_decl.licenseData;
      return licenseData != null && Equals(licenseData);
    }
  }
  [Serializable][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), DebuggerDisplay("{__DebugDisplay(),nq}"), CompilationMapping(SourceConstructFlags.SumType)]
  public partial class tabbles_version_you_have_bought : IEquatable<Tabbles_decl.tabbles_version_you_have_bought>, IStructuralEquatable, IComparable<Tabbles_decl.tabbles_version_you_have_bought>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number fixed at construction; the Is* properties read it through Tag.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Internal, so only code in this assembly can create cases; each case object passes its own
    /// number.
    /// </summary>
    [DebuggerNonUserCode]
    internal tabbles_version_you_have_bought(int _tag) {
      this._tag = _tag;
    }
    /// <summary>
    /// Tv_free carries no data, so every use of Tv_free returns this one shared instance with tag
    /// 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Tabbles_decl.tabbles_version_you_have_bought _unique_Tv_free = new Tabbles_decl.tabbles_version_you_have_bought(0);
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Tabbles_decl.tabbles_version_you_have_bought Tv_free
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        return _unique_Tv_free;
      }
    }
    /// <summary>
    /// True only for tag 0, the data-less free case.
    /// </summary>
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_free
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 0;
      }
    }
    /// <summary>
    /// A second shared data-less instance, with tag 13.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Tabbles_decl.tabbles_version_you_have_bought _unique_Cv_free = new Tabbles_decl.tabbles_version_you_have_bought(13);
    /// <summary>
    /// Each call allocates a new case object around item, so two calls with equal licenseData give
    /// distinct references.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_corporate_v4(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4(item);
    }
    /// <summary>
    /// Is* properties test Tag only, not the runtime type; each number must match the
    /// CompilationMapping index on the corresponding factory, here 1.
    /// </summary>
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_corporate_v4
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 1;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_business_v4(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_business_v4
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 2;
      }
    }
    /// <summary>
    /// Tag 3 marks the student case among the v4 cases, which use tags 1 through 5.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_student_v4(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_student_v4
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 3;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_home_v4(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_home_v4
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 4;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_basicNew_v4(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_basicNew_v4
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 5;
      }
    }
    /// <summary>
    /// The v5 cases start here and use tags 6 through 9, following directly after the v4 numbers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_corporate_v5(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_corporate_v5
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 6;
      }
    }
    /// <summary>
    /// Tag 7 marks the pro case; no v4 case has this name.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_pro_v5(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_pro_v5
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 7;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_basic_v5(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_basic_v5
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 8;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewTv_student_v5(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTv_student_v5
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 9;
      }
    }
    /// <summary>
    /// The Cv cases with data use tags 10 through 12, separate from the data-less Cv instance at
    /// tag 13.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewCv_corporate(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCv_corporate
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 10;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewCv_business(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Cv_business(item);
    }
    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCv_business
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 11;
      }
    }
    /// <summary>
    /// Last factory; like the others, it wraps item without inspecting it, so every licenseData
    /// field is kept as passed.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static Tabbles_decl.tabbles_version_you_have_bought NewCv_basic(Tabbles_decl.licenseData item) {
      return new Tabbles_decl.tabbles_version_you_have_bought.Cv_basic(item);
    }
  }
}
