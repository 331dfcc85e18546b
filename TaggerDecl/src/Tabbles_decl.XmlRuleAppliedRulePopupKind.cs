/*
 * Gives xmlRule its ordering, equality and hashing, defines appliedRule as an immutable record
 * holding a fileInDbFormat value, a list of added tags and a logicalRule, and defines popupKind as
 * a three-case union. Ordering of xmlRule walks a fixed sequence of fields from Name to StartLine,
 * returns the first nonzero result and passes full ties to a helper. Equality and hashing of
 * xmlRule both read the same fifteen fields, up to and including EndOffset. popupKind hands out
 * one shared object for each case without data, and allocates a new object for each
 * PkOneClickTaggingSingle.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using M = Microsoft.FSharp.Core.CompilationMappingAttribute;
using SCF = Microsoft.FSharp.Core.SourceConstructFlags;

public static partial class Tabbles_decl {
  public sealed partial class xmlRule : IEquatable<xmlRule>, IStructuralEquatable, IComparable<xmlRule>, IComparable, IStructuralComparable {
    /// <summary>
    /// Orders rules field by field in this order: Name, IsEnabled, Path, Description, Tags,
    /// IncludePattern, ExcludePattern, Prefix, IgnoreCase, StartLine. The first field that differs
    /// decides the sign. Option fields go through the F# generic comparer, which puts None before
    /// Some and orders Some values by their contents. Example: two rules with the same Name and
    /// IsEnabled of Some false and Some true give a negative result at the second step, and Path is
    /// never read.
    /// </summary>
    public int CompareTo(Tabbles_decl.xmlRule obj) {
      if (this != null) {
        if (obj != null) {

          // A nonzero result is returned as it is and is not normalized to -1 or 1, so callers
          // should test only its sign.
          int num = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.Name, obj.Name));
          if (num < 0) {
            return num;
          }
          if (num > 0) {
            return num;
          }
          int num2 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.IsEnabled, obj.IsEnabled));
          if (num2 < 0) {
            return num2;
          }
          if (num2 > 0) {
            return num2;
          }
          // Path is compared as an option of rulePath, so the order between two Some values
          // depends on how rulePath itself compares.
          int num3 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.rulePath>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.Path, obj.Path));
          if (num3 < 0) {
            return num3;
          }
          if (num3 > 0) {
            return num3;
          }
          int num4 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.Description, obj.Description));
          if (num4 < 0) {
            return num4;
          }
          if (num4 > 0) {
            return num4;
          }
          int num5;
          // The list and pattern fields call their own CompareTo with the generic comparer instead
          // of going through the intrinsic helper. These calls dereference Tags, IncludePattern
          // and ExcludePattern on this rule, so each of them must be non-null on the left-hand
          // rule.
          System.Collections.IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          Microsoft.FSharp.Collections.FSharpList<string> _this = this.Tags;
          Microsoft.FSharp.Collections.FSharpList<string> other = obj.Tags;
          num5 = _this.CompareTo(other, genericComparer);
          if (num5 < 0) {
            return num5;
          }
          if (num5 > 0) {
            return num5;
          }
          genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          int num6;
          Tabbles_decl.ruPattern _this2 = this.IncludePattern;
          Tabbles_decl.ruPattern other2 = obj.IncludePattern;
          num6 = _this2.CompareTo(other2, genericComparer);
          if (num6 < 0) {
            return num6;
          }
          if (num6 > 0) {
            return num6;
          }
          genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          _this2 = this.ExcludePattern;
          other2 = obj.ExcludePattern;
          int num7 = _this2.CompareTo(other2, genericComparer);
          if (num7 < 0) {
            return num7;
          }
          if (num7 > 0) {
            return num7;
          }
          int num8 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.Prefix, obj.Prefix));
          if (num8 < 0) {
            return num8;
          }
          if (num8 > 0) {
            return num8;
          }
          genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          bool x = this.IgnoreCase;
          bool y = obj.IgnoreCase;
          // Puts false before true. Both false or both true gives 0, false against true gives -1,
          // and true against false gives 1.
          int num9 = (((!x) ? true : false) ? (((!y) ? true : false) ? 0 : (-1)) : ((!y) ? 1 : 0));
          if (num9 < 0) {
            return num9;
          }
          if (num9 > 0) {
            return num9;
          }
          int num10 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.StartLine, obj.StartLine));
          if (num10 < 0) {
            return num10;
          }
          if (num10 > 0) {
            return num10;
          }
          // When every field through StartLine ties, the result is whatever Tabbles_decl.CompareXmlRuleRest
          // returns for the pair. EndLine, the columns and the offsets are not compared in this
          // method.
          return Tabbles_decl.CompareXmlRuleRest(this, obj, null);
        }
        // A non-null rule sorts after a null argument.
        return 1;
      }
      // Reached only for a null receiver: the result is -1 against a non-null argument and 0 when
      // both are null.
      if (obj != null) {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// Uses a C# cast, so a non-null object of another type throws InvalidCastException. A null
    /// argument reaches the typed overload and yields 1.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((Tabbles_decl.xmlRule)obj);
    }

    /// <summary>
    /// Uses the same field order and tie rules as the typed CompareTo, but every field comparison
    /// receives the caller's comp instead of the generic comparer. A comparer supplied through
    /// IStructuralComparable therefore decides how options, strings, Tags and both patterns are
    /// ordered. The cast throws for a non-null argument of another type.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      Tabbles_decl.xmlRule xmlRule = (Tabbles_decl.xmlRule)obj;
      if (this != null) {
        if (( xmlRule != null)) {

          int num = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Name, xmlRule.Name));
          if (num < 0) {
            return num;
          }
          if (num > 0) {
            return num;
          }
          int num2 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, this.IsEnabled, xmlRule.IsEnabled));
          if (num2 < 0) {
            return num2;
          }
          if (num2 > 0) {
            return num2;
          }
          int num3 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.rulePath>>(comp, this.Path, xmlRule.Path));
          if (num3 < 0) {
            return num3;
          }
          if (num3 > 0) {
            return num3;
          }
          int num4 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Description, xmlRule.Description));
          if (num4 < 0) {
            return num4;
          }
          if (num4 > 0) {
            return num4;
          }
          int num5;
          Microsoft.FSharp.Collections.FSharpList<string> _this = this.Tags;
          Microsoft.FSharp.Collections.FSharpList<string> other = xmlRule.Tags;
          // Here comp reaches inside the list and the patterns, so their elements are ordered by
          // the caller's rules.
          num5 = _this.CompareTo(other, comp);
          if (num5 < 0) {
            return num5;
          }
          if (num5 > 0) {
            return num5;
          }
          int num6;
          Tabbles_decl.ruPattern _this2 = this.IncludePattern;
          Tabbles_decl.ruPattern other2 = xmlRule.IncludePattern;
          num6 = _this2.CompareTo(other2, comp);
          if (num6 < 0) {
            return num6;
          }
          if (num6 > 0) {
            return num6;
          }
          _this2 = this.ExcludePattern;
          other2 = xmlRule.ExcludePattern;
          int num7 = _this2.CompareTo(other2, comp);
          if (num7 < 0) {
            return num7;
          }
          if (num7 > 0) {
            return num7;
          }
          int num8 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Prefix, xmlRule.Prefix));
          if (num8 < 0) {
            return num8;
          }
          if (num8 > 0) {
            return num8;
          }
          int num9;
          bool x = this.IgnoreCase;
          bool y = xmlRule.IgnoreCase;
          // Same false-before-true rule as the typed overload. comp is not consulted for
          // IgnoreCase.
          num9 = (((!x) ? true : false) ? (((!y) ? true : false) ? 0 : (-1)) : ((!y) ? 1 : 0));
          if (num9 < 0) {
            return num9;
          }
          if (num9 > 0) {
            return num9;
          }
          int num10 = (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.StartLine, xmlRule.StartLine));
          if (num10 < 0) {
            return num10;
          }
          if (num10 > 0) {
            return num10;
          }
          // Ties through StartLine are settled by whatever Tabbles_decl.CompareXmlRuleRestWithComparer returns, with comp
          // passed along.
          return Tabbles_decl.CompareXmlRuleRestWithComparer(comp, this, xmlRule, null);
        }
        return 1;
      }
      if (( xmlRule != null)) {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// Folds fifteen field hashes into one int, starting with EndOffset and ending with Name. Each
    /// step adds the fixed constant, the field's hash, and num shifted left by 6 plus num shifted
    /// right by 2; the right shift is arithmetic, so the sign is kept. Example: with num at 0, the
    /// first step leaves the constant plus the EndOffset hash, because both shifts of 0 are 0.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this != null) {

        int num = 0;
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.EndOffset))) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.StartOffset))) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.EndColumn))) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.StartColumn))) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.EndLine))) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.StartLine))) + (((num) << 6) + (((num) >> 2)));
        // IgnoreCase adds 1 for true and 0 for false and does not go through comp.
        num = -1640531527 + ((this.IgnoreCase ? 1 : 0)) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Prefix))) + (((num) << 6) + (((num) >> 2)));
        // The two patterns and Tags hash themselves with comp, so these three fields must be
        // non-null.
        num = -1640531527 + (((this.ExcludePattern.GetHashCode(comp))) + (((num) << 6) + (((num) >> 2))));
        num = -1640531527 + (((this.IncludePattern.GetHashCode(comp))) + (((num) << 6) + (((num) >> 2))));
        num = -1640531527 + (((this.Tags.GetHashCode(comp))) + (((num) << 6) + (((num) >> 2))));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Description))) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.rulePath>>(comp, this.Path))) + (((num) << 6) + (((num) >> 2)));
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, this.IsEnabled))) + (((num) << 6) + (((num) >> 2)));
        // The fields hashed here are the same fifteen that the Equals overloads test.
        num = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Name))) + (((num) << 6) + (((num) >> 2)));
        return num;
      }
      // A null receiver hashes to 0.
      return 0;
    }

    /// <summary>
    /// Passes GenericEqualityComparer, so hash-based collections that call this parameterless
    /// override get the same mix as GetHashCode(comp) with that comparer.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Tests fields in the order CompareTo walks them and returns false at the first mismatch. comp
    /// is passed into every field test, including the Tags list and both patterns. An argument of
    /// another type, or null, gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      if (this != null) {
        Tabbles_decl.xmlRule xmlRule = obj as Tabbles_decl.xmlRule;
        if (xmlRule != null) {
          if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Name, xmlRule.Name))) {
            if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, this.IsEnabled, xmlRule.IsEnabled))) {
              if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.rulePath>>(comp, this.Path, xmlRule.Path))) {
                if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Description, xmlRule.Description))) {
                  Microsoft.FSharp.Collections.FSharpList<string> _this = this.Tags;
                  Microsoft.FSharp.Collections.FSharpList<string> other = xmlRule.Tags;
                  if (_this.Equals(other, comp)) {
                    Tabbles_decl.ruPattern _this2 = this.IncludePattern;
                    Tabbles_decl.ruPattern other2 = xmlRule.IncludePattern;
                    if (_this2.Equals(other2, comp)) {
                      _this2 = this.ExcludePattern;
                      other2 = xmlRule.ExcludePattern;
                      if (_this2.Equals(other2, comp)) {
                        if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.Prefix, xmlRule.Prefix))) {
                          if (this.IgnoreCase == xmlRule.IgnoreCase) {
                            if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.StartLine, xmlRule.StartLine))) {
                              // The position fields after StartLine are tested here directly, so
                              // two rules that differ only in EndOffset are unequal.
                              if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.EndLine, xmlRule.EndLine))) {
                                if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.StartColumn, xmlRule.StartColumn))) {
                                  if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.EndColumn, xmlRule.EndColumn))) {
                                    if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.StartOffset, xmlRule.StartOffset))) {
                                      if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.EndOffset, xmlRule.EndOffset))) {

                                        return true;
                                      }
                                    }
                                  }
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
          return false;
        }
        return false;
      }
      // With a null receiver, equality holds only when obj is also null.
      return !(obj != null);
    }

    /// <summary>
    /// Typed equality over the same fifteen fields with no caller comparer. Options, strings and
    /// Tags go through generic ER equality, while the patterns call their own Equals, so
    /// IncludePattern and ExcludePattern on this rule must be non-null.
    /// </summary>
    public bool Equals(Tabbles_decl.xmlRule obj) {
      if (this != null) {
        if (obj != null) {
          if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(this.Name, obj.Name))) {
            if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(this.IsEnabled, obj.IsEnabled))) {
              if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.rulePath>>(this.Path, obj.Path))) {
                if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(this.Description, obj.Description))) {
                  if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Collections.FSharpList<string>>(this.Tags, obj.Tags))) {
                    if ((this.IncludePattern.Equals(obj.IncludePattern))) {
                      if ((this.ExcludePattern.Equals(obj.ExcludePattern))) {
                        if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(this.Prefix, obj.Prefix))) {
                          if (this.IgnoreCase == obj.IgnoreCase) {
                            if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.StartLine, obj.StartLine))) {
                              if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.EndLine, obj.EndLine))) {
                                if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.StartColumn, obj.StartColumn))) {
                                  if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.EndColumn, obj.EndColumn))) {
                                    if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.StartOffset, obj.StartOffset))) {
                                      if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.EndOffset, obj.EndOffset))) {

                                        return true;
                                      }
                                    }
                                  }
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Any argument that is not an xmlRule, including null, returns false. Otherwise the typed
    /// overload decides.
    /// </summary>
    public sealed override bool Equals(object obj) {
      Tabbles_decl.xmlRule xmlRule = obj as Tabbles_decl.xmlRule;
      if (xmlRule != null) {
        return this.Equals(xmlRule);
      }
      return false;
    }
  }

  /// <summary>
  /// Immutable record that links a fileInDbFormat value, the logicalTagWithColor entries added to
  /// it, and the logicalRule involved. It implements equality and structural hashing but no
  /// ordering interface.
  /// </summary>
  [Serializable]
  [M(SCF.RecordType)]
  public sealed class appliedRule : IEquatable<appliedRule>, IStructuralEquatable {
    /// <summary>
    /// The backing fields are internal and hidden from the debugger. Outside the assembly they are
    /// read only through arFi, arAddedTabbles and arRule, whose mapping indices 0, 1 and 2 fix the
    /// record's field order.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.fileInDbFormat FileInDb;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTagWithColor> AddedTags;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.logicalRule Rule;

    [M(SCF.Field, 0)]
    public Tabbles_decl.fileInDbFormat arFi {
      get {
        return this.FileInDb;
      }
    }

    [M(SCF.Field, 1)]
    public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTagWithColor> arAddedTabbles {
      get {
        return this.AddedTags;
      }
    }

    [M(SCF.Field, 2)]
    public Tabbles_decl.logicalRule arRule {
      get {
        return this.Rule;
      }
    }

    /// <summary>
    /// Stores the three arguments as given, with no null checks and no copying. The FSharpList
    /// reference is shared with the caller, and F# lists cannot be modified in place.
    /// </summary>
    public appliedRule(
      Tabbles_decl.fileInDbFormat arFi,
      Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTagWithColor> arAddedTabbles,
      Tabbles_decl.logicalRule arRule
    ) {
      this.FileInDb = arFi;
      this.AddedTags = arAddedTabbles;
      this.Rule = arRule;
    }

    /// <summary>
    /// Renders the whole record through F# structured formatting with the "%+A" pattern rather than
    /// building a string by hand.
    /// </summary>
    public override string ToString() {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
        new Microsoft.FSharp.Core.PrintfFormat<
          Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.appliedRule, string>,
          Microsoft.FSharp.Core.Unit,
          string,
          string,
          Tabbles_decl.appliedRule
        >("%+A")
      ).Invoke(this);
    }

    /// <summary>
    /// Mixes Rule, then AddedTags, then FileInDb with the same constant-and-shift step xmlRule
    /// uses, which is the reverse of the order the Equals overloads test them. All three fields are
    /// dereferenced, so they must be non-null.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this != null) {

        int num = 0;
        num = -1640531527 + (((this.Rule.GetHashCode(comp))) + (((num) << 6) + (((num) >> 2))));
        num = -1640531527 + (((this.AddedTags.GetHashCode(comp))) + (((num) << 6) + (((num) >> 2))));
        num = -1640531527 + (((this.FileInDb.GetHashCode(comp))) + (((num) << 6) + (((num) >> 2))));
        return num;
      }
      return 0;
    }

    public sealed override int GetHashCode() {
      return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks FileInDb, AddedTags and Rule in turn with the caller's comp and stops at the first
    /// mismatch. An argument that is not an appliedRule, or null, gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      if (this != null) {
        Tabbles_decl.appliedRule appliedRule = obj as Tabbles_decl.appliedRule;
        if (appliedRule != null) {
          Tabbles_decl.fileInDbFormat _this = this.FileInDb;
          Tabbles_decl.fileInDbFormat other = appliedRule.FileInDb;
          if (_this.Equals(other, comp)) {
            Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTagWithColor> _this2 = this.AddedTags;
            Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTagWithColor> other2 = appliedRule.AddedTags;
            if (_this2.Equals(other2, comp)) {
              Tabbles_decl.logicalRule _this3 = this.Rule;
              Tabbles_decl.logicalRule other3 = appliedRule.Rule;
              if (_this3.Equals(other3, comp)) {
                return true;
              }
            }
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Typed equality: FileInDb and Rule call their own Equals, so both must be non-null on this
    /// record, while AddedTags goes through generic ER equality.
    /// </summary>
    public bool Equals(Tabbles_decl.appliedRule obj) {
      if (this != null) {
        if (obj != null) {
          if (this.FileInDb.Equals(obj.FileInDb)) {
            if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTagWithColor>>(this.AddedTags, obj.AddedTags))) {
              if (this.Rule.Equals(obj.Rule)) {

                return true;
              }
            }
          }
          return false;
        }
        return false;
      }
      // A null receiver equals only null.
      return !(obj != null);
    }

    /// <summary>
    /// Rejects null and other types before delegating to the typed overload.
    /// </summary>
    public sealed override bool Equals(object obj) {
      Tabbles_decl.appliedRule appliedRule = obj as Tabbles_decl.appliedRule;
      if (appliedRule != null) {
        return this.Equals(appliedRule);
      }
      return false;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [M(SCF.SumType)]
  public abstract partial class popupKind : IEquatable<popupKind>, IStructuralEquatable {
    /// <summary>
    /// Shared objects for the two cases without data. The PkNormal and PkOneClickTaggingGrouped
    /// properties return these on every read, so reading a case allocates nothing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Tabbles_decl.popupKind _unique_PkNormal = new Tabbles_decl.popupKind._PkNormal();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Tabbles_decl.popupKind _unique_PkOneClickTaggingGrouped = new Tabbles_decl.popupKind._PkOneClickTaggingGrouped();

    /// <summary>
    /// The internal constructor keeps any further subclasses inside the assembly. The cases are the
    /// nested types _PkNormal, _PkOneClickTaggingGrouped and PkOneClickTaggingSingle.
    /// </summary>
    [DebuggerNonUserCode]
    internal popupKind() {
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Tabbles_decl.popupKind PkNormal
    {
      [M(SCF.UnionCase, 0)]
      get {
        return Tabbles_decl.popupKind._unique_PkNormal;
      }
    }

    /// <summary>
    /// Tests the runtime type, not reference identity with the shared object, so a _PkNormal
    /// instance not obtained through the property still answers true.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPkNormal {
      [DebuggerNonUserCode]
      get {
        return ((object)this) is Tabbles_decl.popupKind._PkNormal;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Tabbles_decl.popupKind PkOneClickTaggingGrouped
    {
      [M(SCF.UnionCase, 1)]
      get {
        return Tabbles_decl.popupKind._unique_PkOneClickTaggingGrouped;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPkOneClickTaggingGrouped {
      [DebuggerNonUserCode]
      get {
        return ((object)this) is Tabbles_decl.popupKind._PkOneClickTaggingGrouped;
      }
    }

    /// <summary>
    /// Case 2 carries an appliedRuleGrouped. Unlike the other two cases, each call allocates a new
    /// instance, and item is passed to the case constructor without any check here.
    /// </summary>
    [M(SCF.UnionCase, 2)]
    public static Tabbles_decl.popupKind NewPkOneClickTaggingSingle(Tabbles_decl.appliedRuleGrouped item) {
      return new Tabbles_decl.popupKind.PkOneClickTaggingSingle(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPkOneClickTaggingSingle {
      [DebuggerNonUserCode]
      get {
        return ((object)this) is Tabbles_decl.popupKind.PkOneClickTaggingSingle;
      }
    }

    /// <summary>
    /// Maps the runtime type to the case index given by the UnionCase attributes.
    /// PkOneClickTaggingSingle gives 2, _PkOneClickTaggingGrouped gives 1, and any other type,
    /// PkNormal included, gives 0.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        if (((object)this) is Tabbles_decl.popupKind.PkOneClickTaggingSingle) {
          return 2;
        }
        if (((object)this) is Tabbles_decl.popupKind._PkOneClickTaggingGrouped) {
          return 1;
        }
        return 0;
      }
    }

    /// <summary>
    /// Supplies the text for the type's DebuggerDisplay attribute, formatting the value with the F#
    /// "%+0.8A" pattern. The nq specifier in that attribute drops the surrounding quotes from the
    /// returned string.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
        new Microsoft.FSharp.Core.PrintfFormat<
          Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.popupKind, string>,
          Microsoft.FSharp.Core.Unit,
          string,
          string,
          string
        >("%+0.8A")
      ).Invoke(this);
    }
  }
}
