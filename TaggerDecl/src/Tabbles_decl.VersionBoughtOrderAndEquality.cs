/*
 * Defines ordering, equality, hashing and text formatting for the tabbles_version_you_have_bought
 * union. Instances are told apart by an integer Tag, and cases 1 through 12 each carry one
 * licenseData payload in a field named item. Every comparison looks at Tag first, so values of
 * different cases are ordered by case number alone. Only values of the same case go on to compare
 * their payloads through licenseData's own CompareTo, Equals or GetHashCode, using a comparer that
 * is either passed in or taken from LanguagePrimitives. Tags with no branch, such as 13 for
 * Cv_free, carry nothing these methods read, so for them the tag is the whole value.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

public static partial class Tabbles_decl {

  public partial class tabbles_version_you_have_bought : global::System.IEquatable<tabbles_version_you_have_bought>, global::System.Collections.IStructuralEquatable, global::System.IComparable<tabbles_version_you_have_bought>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    /// <summary>
    /// True only for tag 12, the tag that every switch below casts to Cv_basic before reading its
    /// payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCv_basic {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return this.Tag == 12; }
    }
    
    /// <summary>
    /// Returns the object stored in _unique_Cv_free instead of constructing a new one. When two
    /// Cv_free values are that same object, the reference-identity checks at the start of CompareTo
    /// and Equals settle the comparison at once.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static global::Tabbles_decl.tabbles_version_you_have_bought Cv_free {
      // The mapping attribute marks this getter as union case number 13, which is the tag that
      // IsCv_free tests.
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 13)]
      get { return global::Tabbles_decl.tabbles_version_you_have_bought._unique_Cv_free; }
    }
    
    /// <summary>
    /// Tests the tag against 13. No switch below has a branch for 13, so two Cv_free values compare
    /// as 0, test equal, and hash to 13 from their tag alone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCv_free {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return this.Tag == 13; }
    }
        
    /// <summary>
    /// The case number that every method below switches on. Tags 1–12 have a licenseData payload,
    /// and all other tags fall to the default branches.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return this._tag; }
    }    
    
    /// <summary>
    /// Builds an F# printf formatter for the "%+0.8A" structured pattern and applies it to this
    /// value, returning the text as an object. It differs from ToString only in the pattern used.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal object __DebugDisplay() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.tabbles_version_you_have_bought, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.tabbles_version_you_have_bought, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this); }
    
    /// <summary>
    /// Formats the value with F# structured printing using "%+A". The formatter is built anew on
    /// every call rather than cached.
    /// </summary>
    public override string ToString() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.tabbles_version_you_have_bought, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.tabbles_version_you_have_bought, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Tabbles_decl.tabbles_version_you_have_bought>("%+A")).Invoke(this); }
    
    /// <summary>
    /// Orders by case number first, then by payload. The result is 0 for the same reference and 1
    /// when obj is null, so null sorts before any value. When the cases differ it is the tag
    /// difference; when both are the same payload case it is the licenseData comparison. Example:
    /// Tv_home_v4 (tag 4) against Tv_pro_v5 (tag 7) gives 4 − 7 = −3, so the home case sorts first
    /// whatever their payloads hold.
    /// </summary>
    public int CompareTo(tabbles_version_you_have_bought obj) {
      // Identity shortcut; it also skips the payload comparison entirely when both sides are the
      // same object.
      if ((object)this == (object)obj) { return 0; }
      else {
        // Null counts as smaller than any instance, so this returns a positive result instead of
        // throwing.
        if ((object)obj == null) { return 1; }
        else {
          // This is a raw difference, not a −1/0/1 value, so callers should test only its sign.
          // With the tags seen here, none above 13, the difference stays small.
          int c = this.Tag - obj.Tag;
          // Only same-case values reach the payload comparison; a nonzero c skips the switch and
          // is returned unchanged at the end.
          if (c == 0) {
            switch (this.Tag) {
              // Both casts succeed because equal tags mean both objects are the same case
              // subclass. The two item fields are then compared by licenseData's structural
              // CompareTo.
              case 1: {
                tabbles_version_you_have_bought.Tv_corporate_v4 This000 = ((tabbles_version_you_have_bought.Tv_corporate_v4)(this));
                tabbles_version_you_have_bought.Tv_corporate_v4 that000 = ((tabbles_version_you_have_bought.Tv_corporate_v4)(obj));
                {
                  // This overload has no comparer parameter, so each branch fetches F#'s generic
                  // comparer and hands it down. That makes the fields inside licenseData compare
                  // by the standard generic rules.
                  global::System.Collections.IComparer c000 = LanguagePrimitives.GenericComparer;
                  licenseData item000 = This000.item;
                  licenseData item001 = that000.item;
                  // The payload result is returned directly, so within one case the order is
                  // exactly licenseData's order.
                  return item000.CompareTo((object)item001, (IComparer)c000);
                }
              }
              // Tags 2 through 12 repeat the tag-1 steps with their own case class, and only the
              // cast target differs. A new payload case therefore needs its own branch here, in
              // the comparer overload, in GetHashCode and in Equals.
              case 2: {
                tabbles_version_you_have_bought.Tv_business_v4 This001 = ((tabbles_version_you_have_bought.Tv_business_v4)(this));
                tabbles_version_you_have_bought.Tv_business_v4 that001 = ((tabbles_version_you_have_bought.Tv_business_v4)(obj));
                {
                  global::System.Collections.IComparer c001 = LanguagePrimitives.GenericComparer;
                  licenseData item002 = This001.item;
                  licenseData item003 = that001.item;
                  return item002.CompareTo((object)item003, (IComparer)c001);
                }
              }
              case 3: {
                tabbles_version_you_have_bought.Tv_student_v4 This002 = ((tabbles_version_you_have_bought.Tv_student_v4)(this));
                tabbles_version_you_have_bought.Tv_student_v4 that002 = ((tabbles_version_you_have_bought.Tv_student_v4)(obj));
                {
                  global::System.Collections.IComparer c002 = LanguagePrimitives.GenericComparer;
                  licenseData item004 = This002.item;
                  licenseData item005 = that002.item;
                  return item004.CompareTo((object)item005, (IComparer)c002);
                }
              }
              case 4: {
                tabbles_version_you_have_bought.Tv_home_v4 This003 = ((tabbles_version_you_have_bought.Tv_home_v4)(this));
                tabbles_version_you_have_bought.Tv_home_v4 that003 = ((tabbles_version_you_have_bought.Tv_home_v4)(obj));
                {
                  global::System.Collections.IComparer c003 = LanguagePrimitives.GenericComparer;
                  licenseData item006 = This003.item;
                  licenseData item007 = that003.item;
                  return item006.CompareTo((object)item007, (IComparer)c003);
                }
              }
              case 5: {
                tabbles_version_you_have_bought.Tv_basicNew_v4 This004 = ((tabbles_version_you_have_bought.Tv_basicNew_v4)(this));
                tabbles_version_you_have_bought.Tv_basicNew_v4 that004 = ((tabbles_version_you_have_bought.Tv_basicNew_v4)(obj));
                {
                  global::System.Collections.IComparer c004 = LanguagePrimitives.GenericComparer;
                  licenseData item008 = This004.item;
                  licenseData item009 = that004.item;
                  return item008.CompareTo((object)item009, (IComparer)c004);
                }
              }
              case 6: {
                tabbles_version_you_have_bought.Tv_corporate_v5 This005 = ((tabbles_version_you_have_bought.Tv_corporate_v5)(this));
                tabbles_version_you_have_bought.Tv_corporate_v5 that005 = ((tabbles_version_you_have_bought.Tv_corporate_v5)(obj));
                {
                  global::System.Collections.IComparer c005 = LanguagePrimitives.GenericComparer;
                  licenseData item010 = This005.item;
                  licenseData item011 = that005.item;
                  return item010.CompareTo((object)item011, (IComparer)c005);
                }
              }
              case 7: {
                tabbles_version_you_have_bought.Tv_pro_v5 This006 = ((tabbles_version_you_have_bought.Tv_pro_v5)(this));
                tabbles_version_you_have_bought.Tv_pro_v5 that006 = ((tabbles_version_you_have_bought.Tv_pro_v5)(obj));
                {
                  global::System.Collections.IComparer c006 = LanguagePrimitives.GenericComparer;
                  licenseData item012 = This006.item;
                  licenseData item013 = that006.item;
                  return item012.CompareTo((object)item013, (IComparer)c006);
                }
              }
              case 8: {
                tabbles_version_you_have_bought.Tv_basic_v5 This007 = ((tabbles_version_you_have_bought.Tv_basic_v5)(this));
                tabbles_version_you_have_bought.Tv_basic_v5 that007 = ((tabbles_version_you_have_bought.Tv_basic_v5)(obj));
                {
                  global::System.Collections.IComparer c007 = LanguagePrimitives.GenericComparer;
                  licenseData item014 = This007.item;
                  licenseData item015 = that007.item;
                  return item014.CompareTo((object)item015, (IComparer)c007);
                }
              }
              case 9: {
                tabbles_version_you_have_bought.Tv_student_v5 This008 = ((tabbles_version_you_have_bought.Tv_student_v5)(this));
                tabbles_version_you_have_bought.Tv_student_v5 that008 = ((tabbles_version_you_have_bought.Tv_student_v5)(obj));
                {
                  global::System.Collections.IComparer c008 = LanguagePrimitives.GenericComparer;
                  licenseData item016 = This008.item;
                  licenseData item017 = that008.item;
                  return item016.CompareTo((object)item017, (IComparer)c008);
                }
              }
              case 10: {
                tabbles_version_you_have_bought.Cv_corporate This009 = ((tabbles_version_you_have_bought.Cv_corporate)(this));
                tabbles_version_you_have_bought.Cv_corporate that009 = ((tabbles_version_you_have_bought.Cv_corporate)(obj));
                {
                  global::System.Collections.IComparer c009 = LanguagePrimitives.GenericComparer;
                  licenseData item018 = This009.item;
                  licenseData item019 = that009.item;
                  return item018.CompareTo((object)item019, (IComparer)c009);
                }
              }
              case 11: {
                tabbles_version_you_have_bought.Cv_business This010 = ((tabbles_version_you_have_bought.Cv_business)(this));
                tabbles_version_you_have_bought.Cv_business that010 = ((tabbles_version_you_have_bought.Cv_business)(obj));
                {
                  global::System.Collections.IComparer c010 = LanguagePrimitives.GenericComparer;
                  licenseData item020 = This010.item;
                  licenseData item021 = that010.item;
                  return item020.CompareTo((object)item021, (IComparer)c010);
                }
              }
              case 12: {
                tabbles_version_you_have_bought.Cv_basic This011 = ((tabbles_version_you_have_bought.Cv_basic)(this));
                tabbles_version_you_have_bought.Cv_basic that011 = ((tabbles_version_you_have_bought.Cv_basic)(obj));
                {
                  global::System.Collections.IComparer c011 = LanguagePrimitives.GenericComparer;
                  licenseData item022 = This011.item;
                  licenseData item023 = that011.item;
                  return item022.CompareTo((object)item023, (IComparer)c011);
                }
              }
              // Tags without a branch, such as 13 for Cv_free, have no payload. Equal tags
              // therefore mean equal values, and c, which is 0 here, is returned.
              default: {
                break;
              }
            }
          }
          // This is either the nonzero tag difference or 0 from the default branch.
          return c;
        }
      }
    }
    
    /// <summary>
    /// Casts obj to this type before delegating. A null obj becomes a null reference and yields 1,
    /// while an object of another type throws InvalidCastException from the cast.
    /// </summary>
    public int CompareTo(object obj) { return this.CompareTo((tabbles_version_you_have_bought)(obj)); }
    
    /// <summary>
    /// Uses the same ordering as the typed CompareTo, but applies the caller's comparer to every
    /// payload instead of the generic comparer. This lets structural comparison carry a chosen
    /// comparer down through licenseData.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
      // The cast comes before the identity check, so a non-null obj of another type throws here
      // before any comparison. A null obj passes the cast and reaches the null test.
      tabbles_version_you_have_bought that = ((tabbles_version_you_have_bought)(obj));
      if ((object)this == (object)obj) { return 0; }
      else {
        if ((object)that == null) { return 1; }
        else {
          // This is the difference of case numbers, as in the typed overload. For example,
          // Cv_corporate (10) against Tv_corporate_v4 (1) gives 10 − 1 = 9, which places
          // Cv_corporate after.
          int c = this.Tag - that.Tag;
          if (c == 0) {
            switch (this.Tag) {
              case 1: {
                tabbles_version_you_have_bought.Tv_corporate_v4 This000 = ((tabbles_version_you_have_bought.Tv_corporate_v4)(this));
                tabbles_version_you_have_bought.Tv_corporate_v4 that000 = ((tabbles_version_you_have_bought.Tv_corporate_v4)(that));
                {
                  licenseData item000 = This000.item;
                  licenseData item001 = that000.item;
                  // comp is passed on unchanged, so the ordering it defines for licenseData's
                  // fields decides the result within a case.
                  return item000.CompareTo((object)item001, (IComparer)comp);
                }
              }
              case 2: {
                tabbles_version_you_have_bought.Tv_business_v4 This001 = ((tabbles_version_you_have_bought.Tv_business_v4)(this));
                tabbles_version_you_have_bought.Tv_business_v4 that001 = ((tabbles_version_you_have_bought.Tv_business_v4)(that));
                {
                  licenseData item002 = This001.item;
                  licenseData item003 = that001.item;
                  return item002.CompareTo((object)item003, (IComparer)comp);
                }
              }
              case 3: {
                tabbles_version_you_have_bought.Tv_student_v4 This002 = ((tabbles_version_you_have_bought.Tv_student_v4)(this));
                tabbles_version_you_have_bought.Tv_student_v4 that002 = ((tabbles_version_you_have_bought.Tv_student_v4)(that));
                {
                  licenseData item004 = This002.item;
                  licenseData item005 = that002.item;
                  return item004.CompareTo((object)item005, (IComparer)comp);
                }
              }
              case 4: {
                tabbles_version_you_have_bought.Tv_home_v4 This003 = ((tabbles_version_you_have_bought.Tv_home_v4)(this));
                tabbles_version_you_have_bought.Tv_home_v4 that003 = ((tabbles_version_you_have_bought.Tv_home_v4)(that));
                {
                  licenseData item006 = This003.item;
                  licenseData item007 = that003.item;
                  return item006.CompareTo((object)item007, (IComparer)comp);
                }
              }
              case 5: {
                tabbles_version_you_have_bought.Tv_basicNew_v4 This004 = ((tabbles_version_you_have_bought.Tv_basicNew_v4)(this));
                tabbles_version_you_have_bought.Tv_basicNew_v4 that004 = ((tabbles_version_you_have_bought.Tv_basicNew_v4)(that));
                {
                  licenseData item008 = This004.item;
                  licenseData item009 = that004.item;
                  return item008.CompareTo((object)item009, (IComparer)comp);
                }
              }
              case 6: {
                tabbles_version_you_have_bought.Tv_corporate_v5 This005 = ((tabbles_version_you_have_bought.Tv_corporate_v5)(this));
                tabbles_version_you_have_bought.Tv_corporate_v5 that005 = ((tabbles_version_you_have_bought.Tv_corporate_v5)(that));
                {
                  licenseData item010 = This005.item;
                  licenseData item011 = that005.item;
                  return item010.CompareTo((object)item011, (IComparer)comp);
                }
              }
              case 7: {
                tabbles_version_you_have_bought.Tv_pro_v5 This006 = ((tabbles_version_you_have_bought.Tv_pro_v5)(this));
                tabbles_version_you_have_bought.Tv_pro_v5 that006 = ((tabbles_version_you_have_bought.Tv_pro_v5)(that));
                {
                  licenseData item012 = This006.item;
                  licenseData item013 = that006.item;
                  return item012.CompareTo((object)item013, (IComparer)comp);
                }
              }
              case 8: {
                tabbles_version_you_have_bought.Tv_basic_v5 This007 = ((tabbles_version_you_have_bought.Tv_basic_v5)(this));
                tabbles_version_you_have_bought.Tv_basic_v5 that007 = ((tabbles_version_you_have_bought.Tv_basic_v5)(that));
                {
                  licenseData item014 = This007.item;
                  licenseData item015 = that007.item;
                  return item014.CompareTo((object)item015, (IComparer)comp);
                }
              }
              case 9: {
                tabbles_version_you_have_bought.Tv_student_v5 This008 = ((tabbles_version_you_have_bought.Tv_student_v5)(this));
                tabbles_version_you_have_bought.Tv_student_v5 that008 = ((tabbles_version_you_have_bought.Tv_student_v5)(that));
                {
                  licenseData item016 = This008.item;
                  licenseData item017 = that008.item;
                  return item016.CompareTo((object)item017, (IComparer)comp);
                }
              }
              case 10: {
                tabbles_version_you_have_bought.Cv_corporate This009 = ((tabbles_version_you_have_bought.Cv_corporate)(this));
                tabbles_version_you_have_bought.Cv_corporate that009 = ((tabbles_version_you_have_bought.Cv_corporate)(that));
                {
                  licenseData item018 = This009.item;
                  licenseData item019 = that009.item;
                  return item018.CompareTo((object)item019, (IComparer)comp);
                }
              }
              case 11: {
                tabbles_version_you_have_bought.Cv_business This010 = ((tabbles_version_you_have_bought.Cv_business)(this));
                tabbles_version_you_have_bought.Cv_business that010 = ((tabbles_version_you_have_bought.Cv_business)(that));
                {
                  licenseData item020 = This010.item;
                  licenseData item021 = that010.item;
                  return item020.CompareTo((object)item021, (IComparer)comp);
                }
              }
              case 12: {
                tabbles_version_you_have_bought.Cv_basic This011 = ((tabbles_version_you_have_bought.Cv_basic)(this));
                tabbles_version_you_have_bought.Cv_basic that011 = ((tabbles_version_you_have_bought.Cv_basic)(that));
                {
                  licenseData item022 = This011.item;
                  licenseData item023 = that011.item;
                  return item022.CompareTo((object)item023, (IComparer)comp);
                }
              }
              // These tags have no payload to compare, so the switch falls through and the zero
              // tag difference is returned.
              default: {
                break;
              }
            }
          }
          return c;
        }
      }
    }
    
    /// <summary>
    /// Hashes a value from its tag and, for payload cases 1–12, from licenseData's hash under the
    /// same comparer. Values that Equals(obj, comp) accepts have the same tag and equal payloads.
    /// They therefore hash alike as long as licenseData's hash agrees with its own equality.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      // unchecked lets the shifts and additions wrap around instead of throwing OverflowException
      // under a checked build.
      unchecked {
        if ((object)this == null) { return 0; }
        else {
          int combinedHash = 0;
          switch (this.Tag) {
            // Each case seeds the hash with its own tag, so two cases holding equal payloads still
            // tend to hash differently.
            case 1: {
              tabbles_version_you_have_bought.Tv_corporate_v4 This000 = ((tabbles_version_you_have_bought.Tv_corporate_v4)(this));
              combinedHash = 1;
              // Mixes the seed with the payload hash: the seed shifted left 6, plus the seed
              // shifted right 2, plus the constant and the item hash. For tag 1 this is 64 + 0 +
              // (−1640531527 + h), i.e. h − 1640531463, where h is the licenseData hash.
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This000.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 2: {
              tabbles_version_you_have_bought.Tv_business_v4 This001 = ((tabbles_version_you_have_bought.Tv_business_v4)(this));
              combinedHash = 2;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This001.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 3: {
              tabbles_version_you_have_bought.Tv_student_v4 This002 = ((tabbles_version_you_have_bought.Tv_student_v4)(this));
              combinedHash = 3;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This002.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 4: {
              tabbles_version_you_have_bought.Tv_home_v4 This003 = ((tabbles_version_you_have_bought.Tv_home_v4)(this));
              combinedHash = 4;
              // For tag 4 the seed part is (4 << 6) + (4 >> 2) = 256 + 1 = 257, to which the
              // constant and the item hash are then added.
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This003.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 5: {
              tabbles_version_you_have_bought.Tv_basicNew_v4 This004 = ((tabbles_version_you_have_bought.Tv_basicNew_v4)(this));
              combinedHash = 5;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This004.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 6: {
              tabbles_version_you_have_bought.Tv_corporate_v5 This005 = ((tabbles_version_you_have_bought.Tv_corporate_v5)(this));
              combinedHash = 6;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This005.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 7: {
              tabbles_version_you_have_bought.Tv_pro_v5 This006 = ((tabbles_version_you_have_bought.Tv_pro_v5)(this));
              combinedHash = 7;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This006.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 8: {
              tabbles_version_you_have_bought.Tv_basic_v5 This007 = ((tabbles_version_you_have_bought.Tv_basic_v5)(this));
              combinedHash = 8;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This007.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 9: {
              tabbles_version_you_have_bought.Tv_student_v5 This008 = ((tabbles_version_you_have_bought.Tv_student_v5)(this));
              combinedHash = 9;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This008.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 10: {
              tabbles_version_you_have_bought.Cv_corporate This009 = ((tabbles_version_you_have_bought.Cv_corporate)(this));
              combinedHash = 10;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This009.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 11: {
              tabbles_version_you_have_bought.Cv_business This010 = ((tabbles_version_you_have_bought.Cv_business)(this));
              combinedHash = 11;
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This010.item.GetHashCode(comp)));
              return combinedHash;
            }
            case 12: {
              tabbles_version_you_have_bought.Cv_basic This011 = ((tabbles_version_you_have_bought.Cv_basic)(this));
              combinedHash = 12;
              // For tag 12 the seed part is (12 << 6) + (12 >> 2) = 768 + 3 = 771.
              combinedHash = ((combinedHash << 6) + (combinedHash >> 2) + (-1640531527 + This011.item.GetHashCode(comp)));
              return combinedHash;
            }
            // Cases with no payload hash to their tag itself, so every Cv_free value hashes to 13.
            default: {
              return this._tag;
            }
          }
        }
      }
    }
    
    /// <summary>
    /// The parameterless hash uses F#'s generic equality comparer, so it agrees with Equals(obj,
    /// comp) when that is called with the same comparer. sealed stops the case subclasses from
    /// replacing it.
    /// </summary>
    public sealed override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
    
    /// <summary>
    /// Returns true for the same reference. Returns false for null, for any object that is not this
    /// type, and for different cases. Otherwise the result is licenseData.Equals on the two items
    /// with comp. Unlike CompareTo, an object of another type gives false rather than an exception.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if ((object)this == (object)obj) { return true; }
      else {
        tabbles_version_you_have_bought.Tv_corporate_v4 This000;
        tabbles_version_you_have_bought.Tv_business_v4 This001;
        tabbles_version_you_have_bought.Tv_student_v4 This002;
        tabbles_version_you_have_bought.Tv_home_v4 This003;
        tabbles_version_you_have_bought.Tv_basicNew_v4 This004;
        tabbles_version_you_have_bought.Tv_corporate_v5 This005;
        tabbles_version_you_have_bought.Tv_pro_v5 This006;
        tabbles_version_you_have_bought.Tv_basic_v5 This007;
        tabbles_version_you_have_bought.Tv_student_v5 This008;
        tabbles_version_you_have_bought.Cv_corporate This009;
        tabbles_version_you_have_bought.Cv_business This010;
        tabbles_version_you_have_bought.Cv_basic This011;
        if ((object)obj == null) { return false; }
        else {
          // as yields null instead of throwing when obj is some other type, and the next test
          // turns that null into false.
          tabbles_version_you_have_bought that = obj as tabbles_version_you_have_bought;
          if ((object)that == null) { return false; }
          else {
            // Compares tags with int.CompareTo rather than subtraction; only whether the result is
            // zero matters here.
            int c = Tag.CompareTo(that.Tag);
            if (c == 0) {
              // Equal tags guarantee that both casts in the chosen branch succeed, just as in
              // CompareTo.
              switch (this.Tag) {
                case 1: {
                  This000 = ((tabbles_version_you_have_bought.Tv_corporate_v4)(this));
                  tabbles_version_you_have_bought.Tv_corporate_v4 that000 = ((tabbles_version_you_have_bought.Tv_corporate_v4)(that));
                  // Returns false at the payload mismatch; a match only breaks out of the switch
                  // and goes on to the final return true.
                  if (!This000.item.Equals((object)that000.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 2: {
                  This001 = ((tabbles_version_you_have_bought.Tv_business_v4)(this));
                  tabbles_version_you_have_bought.Tv_business_v4 that001 = ((tabbles_version_you_have_bought.Tv_business_v4)(that));
                  if (!This001.item.Equals((object)that001.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 3: {
                  This002 = ((tabbles_version_you_have_bought.Tv_student_v4)(this));
                  tabbles_version_you_have_bought.Tv_student_v4 that002 = ((tabbles_version_you_have_bought.Tv_student_v4)(that));
                  if (!This002.item.Equals((object)that002.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 4: {
                  This003 = ((tabbles_version_you_have_bought.Tv_home_v4)(this));
                  tabbles_version_you_have_bought.Tv_home_v4 that003 = ((tabbles_version_you_have_bought.Tv_home_v4)(that));
                  if (!This003.item.Equals((object)that003.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 5: {
                  This004 = ((tabbles_version_you_have_bought.Tv_basicNew_v4)(this));
                  tabbles_version_you_have_bought.Tv_basicNew_v4 that004 = ((tabbles_version_you_have_bought.Tv_basicNew_v4)(that));
                  if (!This004.item.Equals((object)that004.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 6: {
                  This005 = ((tabbles_version_you_have_bought.Tv_corporate_v5)(this));
                  tabbles_version_you_have_bought.Tv_corporate_v5 that005 = ((tabbles_version_you_have_bought.Tv_corporate_v5)(that));
                  if (!This005.item.Equals((object)that005.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 7: {
                  This006 = ((tabbles_version_you_have_bought.Tv_pro_v5)(this));
                  tabbles_version_you_have_bought.Tv_pro_v5 that006 = ((tabbles_version_you_have_bought.Tv_pro_v5)(that));
                  if (!This006.item.Equals((object)that006.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 8: {
                  This007 = ((tabbles_version_you_have_bought.Tv_basic_v5)(this));
                  tabbles_version_you_have_bought.Tv_basic_v5 that007 = ((tabbles_version_you_have_bought.Tv_basic_v5)(that));
                  if (!This007.item.Equals((object)that007.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 9: {
                  This008 = ((tabbles_version_you_have_bought.Tv_student_v5)(this));
                  tabbles_version_you_have_bought.Tv_student_v5 that008 = ((tabbles_version_you_have_bought.Tv_student_v5)(that));
                  if (!This008.item.Equals((object)that008.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 10: {
                  This009 = ((tabbles_version_you_have_bought.Cv_corporate)(this));
                  tabbles_version_you_have_bought.Cv_corporate that009 = ((tabbles_version_you_have_bought.Cv_corporate)(that));
                  if (!This009.item.Equals((object)that009.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 11: {
                  This010 = ((tabbles_version_you_have_bought.Cv_business)(this));
                  tabbles_version_you_have_bought.Cv_business that010 = ((tabbles_version_you_have_bought.Cv_business)(that));
                  if (!This010.item.Equals((object)that010.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                case 12: {
                  This011 = ((tabbles_version_you_have_bought.Cv_basic)(this));
                  tabbles_version_you_have_bought.Cv_basic that011 = ((tabbles_version_you_have_bought.Cv_basic)(that));
                  if (!This011.item.Equals((object)that011.item, (IEqualityComparer)comp)) return false;
                  break;
                }
                // Payload-less tags such as 13 land here, where matching tags alone are enough for
                // the values to be equal.
                default: {
                  break;
                }
              }
              // Reached by every same-tag pair whose payloads matched or which has no payload at
              // all.
              return true;
            }
            else return false;
          }
        }
      }
    }
  }
}
