/*
 * Defines debugger wrapper views for six case types of tabbles_version_you_have_bought, and the
 * tagged case hierarchy tabbles_version_you_have_bought_partial. Each case is identified by an
 * integer tag fixed when its constructor runs. Callers build values only through the fourteen
 * static New… factories, tags 0 to 13, and test them with the Is… properties, all of which read
 * Tag. Ordering, equality and hashing compare tags first and hand same-tag pairs to helper methods
 * on Tabbles_decl, so the tag order is also the sort order. Each case class here keeps its payload
 * in a readonly field.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl {
    public partial class tabbles_version_you_have_bought : IEquatable<tabbles_version_you_have_bought>, IStructuralEquatable,
      IComparable<tabbles_version_you_have_bought>, IComparable, IStructuralComparable {
      /// <summary>
      /// Wraps a Tv_pro_v5 case so its payload shows up as the single Item property. The five
      /// classes that follow repeat this shape and differ only in the wrapped type and the case
      /// number in the mapping attribute.
      /// </summary>
      [SpecialName]
      internal class ProVersionView {
          /// <summary>
          /// Hidden from the debugger so that only Item appears when the view is expanded. The
          /// reference is kept as given, so a null obj makes reading Item throw
          /// NullReferenceException.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal tabbles_version_you_have_bought.Tv_pro_v5 _obj;
          [DebuggerNonUserCode]
          public ProVersionView(tabbles_version_you_have_bought.Tv_pro_v5 obj) {
            _obj = obj;
          }

          /// <summary>
          /// The F# mapping attribute records this property as field 0 of case 7 for F# reflection
          /// metadata.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
          [DebuggerNonUserCode]
          public licenseData Item {
            [DebuggerNonUserCode]
            get {
              return _obj.item;
            }
          }

        }

      /// <summary>
      /// Same wrapper for Tv_basic_v5, recorded as case 8, field 0.
      /// </summary>
      [SpecialName]
      internal class BasicVersionView {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal tabbles_version_you_have_bought.Tv_basic_v5 _obj;
          [DebuggerNonUserCode]
          public BasicVersionView(tabbles_version_you_have_bought.Tv_basic_v5 obj) {
            _obj = obj;
          }

          [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
          [DebuggerNonUserCode]
          public licenseData Item {
            [DebuggerNonUserCode]
            get {
              return _obj.item;
            }
          }

        }

      /// <summary>
      /// Same wrapper for Tv_student_v5, recorded as case 9, field 0.
      /// </summary>
      [SpecialName]
      internal class StudentVersionView {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal tabbles_version_you_have_bought.Tv_student_v5 _obj;
          [DebuggerNonUserCode]
          public StudentVersionView(tabbles_version_you_have_bought.Tv_student_v5 obj) {
            _obj = obj;
          }

          [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
          [DebuggerNonUserCode]
          public licenseData Item {
            [DebuggerNonUserCode]
            get {
              return _obj.item;
            }
          }

        }

      /// <summary>
      /// Same wrapper for Cv_corporate, recorded as case 10, field 0, even though the type carries
      /// the Cv prefix.
      /// </summary>
      [SpecialName]
      internal class CorporateVersionView {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal tabbles_version_you_have_bought.Cv_corporate _obj;
          [DebuggerNonUserCode]
          public CorporateVersionView(tabbles_version_you_have_bought.Cv_corporate obj) {
            _obj = obj;
          }

          [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
          [DebuggerNonUserCode]
          public licenseData Item {
            [DebuggerNonUserCode]
            get {
              return _obj.item;
            }
          }

        }

      /// <summary>
      /// Same wrapper for Cv_business, recorded as case 11, field 0.
      /// </summary>
      [SpecialName]
      internal class BusinessVersionView {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal tabbles_version_you_have_bought.Cv_business _obj;
          [DebuggerNonUserCode]
          public BusinessVersionView(tabbles_version_you_have_bought.Cv_business obj) {
            _obj = obj;
          }

          [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
          [DebuggerNonUserCode]
          public licenseData Item {
            [DebuggerNonUserCode]
            get {
              return _obj.item;
            }
          }

        }

      /// <summary>
      /// Same wrapper for Cv_basic, recorded as case 12, field 0.
      /// </summary>
      [SpecialName]
      internal class BasicCorporateView {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal tabbles_version_you_have_bought.Cv_basic _obj;
          [DebuggerNonUserCode]
          public BasicCorporateView(tabbles_version_you_have_bought.Cv_basic obj) {
            _obj = obj;
          }

          [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
          [DebuggerNonUserCode]
          public licenseData Item {
            [DebuggerNonUserCode]
            get {
              return _obj.item;
            }
          }

        }

      }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class tabbles_version_you_have_bought_partial : IEquatable<tabbles_version_you_have_bought_partial>,
      IStructuralEquatable, IComparable<tabbles_version_you_have_bought_partial>, IComparable, IStructuralComparable {
      /// <summary>
      /// Holds the case number. It is readonly, so a value never changes case after construction,
      /// and every comparison, equality and Is… check branches on it first.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Internal, so only case classes in this assembly choose a tag. The number passed must equal
      /// the one the matching Is… property tests: Tvp_free passes 0 and IsTvp_free checks Tag == 0.
      /// </summary>
      [DebuggerNonUserCode]
      internal tabbles_version_you_have_bought_partial(int _tag) {
        this._tag = _tag;
        }

      /// <summary>
      /// Each factory returns the base type, so callers see the case only through Tag or the Is…
      /// properties. The option argument is stored as given, and F#'s None is represented as null.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static tabbles_version_you_have_bought_partial NewTvp_free(FSharpOption<DateTime> item) {
        return new Tvp_free(item);
        }
      /// <summary>
      /// Hidden from the debugger like every Is… property. Each one is a single integer comparison
      /// of Tag with that case's number.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_free {
        [DebuggerNonUserCode]
        get {
          return Tag == 0;
          }
        }

      /// <summary>
      /// The v4 corporate and business factories take a serial string and store it unchecked, so
      /// null or empty serials are accepted.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static tabbles_version_you_have_bought_partial NewTvp_corporate_v4(string _serial) {
        return new Tvp_corporate_v4(_serial);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_corporate_v4 {
        [DebuggerNonUserCode]
        get {
          return Tag == 1;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static tabbles_version_you_have_bought_partial NewTvp_business_v4(string _serial) {
        return new Tvp_business_v4(_serial);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_business_v4 {
        [DebuggerNonUserCode]
        get {
          return Tag == 2;
          }
        }

      /// <summary>
      /// From here on, each string factory forwards its argument straight to the case constructor
      /// with no validation.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      public static tabbles_version_you_have_bought_partial NewTvp_student_v4(string item) {
        return new Tvp_student_v4(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_student_v4 {
        [DebuggerNonUserCode]
        get {
          return Tag == 3;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      public static tabbles_version_you_have_bought_partial NewTvp_home_v4(string item) {
        return new Tvp_home_v4(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_home_v4 {
        [DebuggerNonUserCode]
        get {
          return Tag == 4;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      public static tabbles_version_you_have_bought_partial NewTvp_basicNew_v4(string item) {
        return new Tvp_basicNew_v4(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_basicNew_v4 {
        [DebuggerNonUserCode]
        get {
          return Tag == 5;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      public static tabbles_version_you_have_bought_partial NewTvp_corporate_v5(string item) {
        return new Tvp_corporate_v5(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_corporate_v5 {
        [DebuggerNonUserCode]
        get {
          return Tag == 6;
          }
        }

      /// <summary>
      /// This factory builds Tvp_pro_v5, and IsProV5 reports it only if that class passes
      /// tag 7 to the base.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      public static tabbles_version_you_have_bought_partial NewTvp_pro_v5(string item) {
        return new Tvp_pro_v5(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsProV5 {
        [DebuggerNonUserCode]
        get {
          return Tag == 7;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      public static tabbles_version_you_have_bought_partial NewTvp_basic_v5(string item) {
        return new Tvp_basic_v5(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_basic_v5 {
        [DebuggerNonUserCode]
        get {
          return Tag == 8;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      public static tabbles_version_you_have_bought_partial NewTvp_student_v5(string item) {
        return new Tvp_student_v5(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTvp_student_v5 {
        [DebuggerNonUserCode]
        get {
          return Tag == 9;
          }
        }

      /// <summary>
      /// Cases 10 to 13 use the Cvp_ prefix but continue the same tag sequence, so in CompareTo
      /// they sort after every Tvp_ case.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      public static tabbles_version_you_have_bought_partial NewCvp_corporate(string _serial) {
        return new Cvp_corporate(_serial);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCvp_corporate {
        [DebuggerNonUserCode]
        get {
          return Tag == 10;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      public static tabbles_version_you_have_bought_partial NewCvp_business(string _serial) {
        return new Cvp_business(_serial);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCvp_business {
        [DebuggerNonUserCode]
        get {
          return Tag == 11;
          }
        }

      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      public static tabbles_version_you_have_bought_partial NewCvp_basic(string _serial) {
        return new Cvp_basic(_serial);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCvp_basic {
        [DebuggerNonUserCode]
        get {
          return Tag == 12;
          }
        }

      /// <summary>
      /// Like case 0, the last case carries an optional date instead of a string.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      public static tabbles_version_you_have_bought_partial NewCvp_free(FSharpOption<DateTime> item) {
        return new Cvp_free(item);
        }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCvp_free {
        [DebuggerNonUserCode]
        get {
          return Tag == 13;
          }
        }
      /// <summary>
      /// Backing number for every Is… property and for the tag-first ordering in both CompareTo
      /// overloads.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag {
        [DebuggerNonUserCode]
        get {
          return _tag;
          }
        }
      /// <summary>
      /// Called through the class's DebuggerDisplay attribute, where nq drops the surrounding
      /// quotes. It formats the value with F# structured printing, using "%+0.8A" where ToString
      /// uses "%+A".
      /// </summary>
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<tabbles_version_you_have_bought_partial, string>>(
          new PrintfFormat<FSharpFunc<tabbles_version_you_have_bought_partial, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Builds the F# structured text of the whole case, payload included, through a printf format
      /// object created on each call.
      /// </summary>
      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<tabbles_version_you_have_bought_partial, string>>(
          new PrintfFormat<FSharpFunc<tabbles_version_you_have_bought_partial, string>, Unit, string, string, tabbles_version_you_have_bought_partial>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Orders by tag first and compares payloads only when the tags match. For example, a
      /// Tvp_free (tag 0) against a Tvp_business_v4 (tag 2) returns 0 - 2 = -2 without reading
      /// either payload, while two tag-1 values go to jn. A null argument sorts first, so the
      /// result is 1.
      /// </summary>
      public int CompareTo(tabbles_version_you_have_bought_partial obj) {
        if (this != null) {
          if (obj != null) {
            var tag = _tag;
            var otherTag = obj._tag;
            if (tag == otherTag) {
              return Tabbles_decl.jn(this, obj, null);
            }
            // With the factory tags (0 to 13) the subtraction cannot overflow, and only its sign
            // matters to callers.
            return tag - otherTag;
          }
          return 1;
        }
        else {
          if (obj != null) {
            return -1;
          }
          return 0;
        }
      }
      /// <summary>
      /// Uses a cast rather than as. A non-null object of another type throws InvalidCastException,
      /// while null casts cleanly and yields 1.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo((tabbles_version_you_have_bought_partial)obj);
      }
      /// <summary>
      /// Same ordering as the typed CompareTo, but same-tag payloads are compared through jo with
      /// the caller's comparer passed along.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        // Casting up front means an argument of another type throws before any tag is read.
        tabbles_version_you_have_bought_partial tabbles_version_you_have_bought_partial = (tabbles_version_you_have_bought_partial)obj;
        if (this != null) {
          if ((tabbles_version_you_have_bought_partial)obj != null) {
            var tag = _tag;
            var otherTag = tabbles_version_you_have_bought_partial._tag;
            if (tag == otherTag) {
              return Tabbles_decl.jo(comp, this, tabbles_version_you_have_bought_partial, null);
            }
            return tag - otherTag;
          }
          return 1;
        }
        else {
          if ((tabbles_version_you_have_bought_partial)obj != null) {
            return -1;
          }
          return 0;
        }
      }
      /// <summary>
      /// Hashing is delegated entirely to GetVersionHashCode with the supplied comparer. Values
      /// that Equals reports equal need matching hashes, so this helper and the two equality
      /// helpers have to agree on which fields count.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          return Tabbles_decl.GetVersionHashCode(comp, this, null);
        }
        return 0;
      }
      /// <summary>
      /// Sealed, so case classes cannot change hashing. It passes F#'s
      /// LanguagePrimitives.GenericEqualityComparer to the comparer-based overload.
      /// </summary>
      public sealed override int GetHashCode() {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Uses as, so unlike CompareTo an object of another type gives false instead of throwing.
      /// Different tags are unequal without reading payloads, and same tags go to
      /// VersionEqualsWithComparer.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        if (this != null) {
          var obj2 = obj as tabbles_version_you_have_bought_partial;
          if (obj2 != null) {
            var tag = _tag;
            var otherTag = obj2._tag;
            if (tag == otherTag) {
              return Tabbles_decl.VersionEqualsWithComparer(this, obj2, comp, null);
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Typed equality without a comparer: null is unequal to any instance, and same-tag pairs go
      /// to VersionEqualsDefault.
      /// </summary>
      public bool Equals(tabbles_version_you_have_bought_partial obj) {
        if (this != null) {
          if (obj != null) {
            var tag = _tag;
            var otherTag = obj._tag;
            if (tag == otherTag) {
              return Tabbles_decl.VersionEqualsDefault(this, obj, null);
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Sealed entry point for object equality. Null and other types return false, and everything
      /// else takes the typed path, which uses a different helper than GetHashCode(); the two must
      /// stay consistent.
      /// </summary>
      public sealed override bool Equals(object obj) {
        tabbles_version_you_have_bought_partial tabbles_version_you_have_bought_partial = obj as tabbles_version_you_have_bought_partial;
        if (tabbles_version_you_have_bought_partial != null) {
          return this.Equals(tabbles_version_you_have_bought_partial);
        }
        return false;
      }

      /// <summary>
      /// Case 0 holds an optional date and passes tag 0 to the base; its debugger proxy is
      /// FreeEditionDebugView.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(tabbles_version_you_have_bought_partial.FreeEditionDebugView))]
      public class Tvp_free : tabbles_version_you_have_bought_partial {
        /// <summary>
        /// Set once by the constructor. A null value here is F#'s None, meaning no date.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<DateTime> item;
        [DebuggerNonUserCode]
        internal Tvp_free(FSharpOption<DateTime> item) : base(0) {
          this.item = item;
        }

        /// <summary>
        /// Exposes the stored option unchanged, recorded as field 0 of case 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public FSharpOption<DateTime> Item {
          [DebuggerNonUserCode]
          get {
            return item;
          }
        }

        }


      /// <summary>
      /// Case 1 holds a serial string and passes tag 1. Its lowercase serial property only reads
      /// the readonly field.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(tabbles_version_you_have_bought_partial.CorporateV4DebugView))]
      public class Tvp_corporate_v4 : tabbles_version_you_have_bought_partial {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _serial;
        [DebuggerNonUserCode]
        internal Tvp_corporate_v4(string _serial) : base(1) {
          this._serial = _serial;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public string serial {
          [DebuggerNonUserCode]
          get {
            return _serial;
          }
        }

        }


      /// <summary>
      /// Case 2 has the same layout as case 1 but tag 2. Two values with equal serials in cases 1
      /// and 2 are therefore still unequal and order by tag, 1 before 2.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(tabbles_version_you_have_bought_partial.BusinessV4DebugView))]
      public class Tvp_business_v4 : tabbles_version_you_have_bought_partial {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _serial;
        [DebuggerNonUserCode]
        internal Tvp_business_v4(string _serial) : base(2) {
          this._serial = _serial;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public string serial {
          [DebuggerNonUserCode]
          get {
            return _serial;
          }
        }

        }


      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(tabbles_version_you_have_bought_partial.StudentV4DebugView))]
      public partial class Tvp_student_v4 : tabbles_version_you_have_bought_partial {
        /// <summary>
        /// The case 3 payload is named item rather than _serial, matching the parameter of
        /// NewTvp_student_v4, and it is readonly like every other case field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;
        }
      }
  }
