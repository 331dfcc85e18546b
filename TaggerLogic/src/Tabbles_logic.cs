/*
 * Defines three small closed sets of named values: a title saturation level (high, medium, low), a
 * direction (top, bottom, left, right) and a combine mode (incremental or with selection). Each
 * set is a sealed class that holds one integer tag, and each case is handed out through a static
 * property that returns a shared instance built when the type is initialised. Equality, hashing
 * and ordering all reduce to comparing those tags, so the values can be used as dictionary keys
 * and sorted by tag number. Text output goes through the F# core printf formatter, and the three
 * classes share no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.FSharp.Core;

public static partial class Tabbles_logic
{

  public sealed partial class cat_title_saturation : IEquatable<cat_title_saturation>, IStructuralEquatable, IComparable<cat_title_saturation>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The case number this instance stands for: 0 for Cts_high, 1 for Cts_medium, 2 for the low
    /// case. Every comparison, equality test and hash in the class reads only this field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Shared instance returned by Cts_high, so repeated reads of that property yield the same
    /// reference rather than a new object each time.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly cat_title_saturation _unique_Cts_high = new cat_title_saturation(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly cat_title_saturation _unique_Cts_medium = new cat_title_saturation(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly cat_title_saturation _unique_Cts_low = new cat_title_saturation(2);

    /// <summary>
    /// The DynamicDependency attribute tells the .NET trimmer to keep the listed public and
    /// non-public fields, properties and nested types of this class, so they are still present when
    /// only the constructor is referenced.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties, typeof(cat_title_saturation))]
    [DebuggerNonUserCode]
    internal cat_title_saturation(int _tag)
    {
      // The tag is stored unchecked. Equality goes by tag and not by reference, so an instance
      // built here with tag 1 counts as equal to Cts_medium.
      this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static cat_title_saturation Cts_high
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        return Tabbles_logic.cat_title_saturation._unique_Cts_high;
      }
    }

    /// <summary>
    /// Tests the tag and not the reference, so it also holds for a separately constructed instance
    /// with tag 0.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCts_high
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 0;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static cat_title_saturation Cts_medium
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get
      {
        return Tabbles_logic.cat_title_saturation._unique_Cts_medium;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCts_medium
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// The property is named Low, not Cts_low, but it returns the tag-2 instance and pairs with
    /// IsLow below.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static cat_title_saturation Low
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get
      {
        return Tabbles_logic.cat_title_saturation._unique_Cts_low;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLow
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 2;
      }
    }

    /// <summary>
    /// Raw case number (0 to 2 for the shared instances), handy for switch statements or for
    /// persisting the value as an int.
    /// </summary>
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

    /// <summary>
    /// Used only to build the debugger text; it formats the value with the F# structured "%+0.8A"
    /// pattern through the F# core printf machinery.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<cat_title_saturation, string>>((PrintfFormat<FSharpFunc<cat_title_saturation, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_logic.cat_title_saturation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats with the F# "%A" structured printer, so the text comes from the F# formatter and not
    /// from any string table in this class.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<cat_title_saturation, string>>((PrintfFormat<FSharpFunc<cat_title_saturation, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_logic.cat_title_saturation, string>, Unit, string, string, cat_title_saturation>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by tag, so Cts_high (0) sorts before Cts_medium (1), which sorts before the low case
    /// (2). For example, high.CompareTo(low) compares 0 with 2 and returns -1. A null argument
    /// sorts below any instance.
    /// </summary>
    public int CompareTo(cat_title_saturation obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // The result is only ever -1, 0 or 1, never the difference of the tags.
          int tag = this._tag;
          int tag2 = obj._tag;
          if (tag == tag2)
            return 0;
          else
            return tag < tag2 ? -1 : 1;
        }
        // A non-null instance compared with null counts as greater.
        return 1;
      }
      else if (obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// The hard cast throws InvalidCastException when obj is some other type, but a null obj passes
    /// through and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((cat_title_saturation) obj);
    }

    /// <summary>
    /// The IComparer argument is not used; the order is the same tag order as the typed overload.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast happens before any test, so a wrong type throws here even though later branches
      // check for null.
      cat_title_saturation obj1 = (cat_title_saturation) obj;
      if (this != null)
      {
        if ((cat_title_saturation) obj != null)
        {
          int tag = this._tag;
          int tag2 = obj1._tag;
          if (tag == tag2)
            return 0;
          else
            return tag < tag2 ? -1 : 1;
        }
        return 1;
      }
      else if ((cat_title_saturation) obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// The hash is the tag itself, so Cts_medium hashes to 1. This agrees with Equals, because
    /// equal tags always give equal hashes. The comparer argument is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      return this != null ? this._tag : 0;
    }

    /// <summary>
    /// Sends the default hash through the comparer overload, so both paths give the same number.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Uses a safe 'as' conversion, so an object of another type gives false instead of throwing.
    /// The comparer argument plays no part.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        cat_title_saturation obj1 = obj as cat_title_saturation;
        if (obj1 != null)
        {
          int tag = this._tag;
          int tag2 = obj1._tag;
          return tag == tag2;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Two instances are equal exactly when their tags match, whether or not they are the same
    /// reference.
    /// </summary>
    public bool Equals(cat_title_saturation obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag = this._tag;
          int tag2 = obj._tag;
          return tag == tag2;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Any argument that is not this type, null included, gives false before the typed overload is
    /// reached.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      cat_title_saturation obj1 = obj as cat_title_saturation;
      if (obj1 != null)
        return this.Equals(obj1);
      else
        return false;
    }
  }

  /// <summary>
  /// Direction value with four cases: top (0), bottom (1), left (2) and right (3). It follows the
  /// same pattern as the saturation type: shared instances, tag-based equality, hashing and
  /// ordering, and a debugger display built by __DebugDisplay.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  public sealed class direct : IEquatable<direct>, IStructuralEquatable, IComparable<direct>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number of this direction. Every comparison, hash and equality check in the class reads
    /// only this field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// The four shared instances below are created when the type is initialised. Each static case
    /// property returns one of them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly direct _unique_Dir_top = new direct(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly direct _unique_Dir_bottom = new direct(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly direct _unique_Dir_left = new direct(2);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly direct _unique_Dir_right = new direct(3);

    /// <summary>
    /// Keeps this type's fields, properties and nested types alive under trimming, as on the other
    /// tag types.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties, typeof(direct))]
    [DebuggerNonUserCode]
    internal direct(int _tag)
    {
      this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static direct Dir_top
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        return Tabbles_logic.direct._unique_Dir_top;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDir_top
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 0;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static direct Dir_bottom
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get
      {
        return Tabbles_logic.direct._unique_Dir_bottom;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDir_bottom
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 1;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static direct Dir_left
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get
      {
        return Tabbles_logic.direct._unique_Dir_left;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDir_left
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 2;
      }
    }

    /// <summary>
    /// The case properties return shared instances, so code that compares with == by reference
    /// works only when both sides came from these properties. Equals compares tags and also works
    /// for instances made separately.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static direct Dir_right
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get
      {
        return Tabbles_logic.direct._unique_Dir_right;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDir_right
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 3;
      }
    }

    /// <summary>
    /// Tag values run from 0 (top) to 3 (right). Note that the sort order below follows these
    /// numbers, not any spatial meaning.
    /// </summary>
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

    /// <summary>
    /// Feeds the DebuggerDisplay attribute on the class, which shows this text without quotes.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<direct, string>>((PrintfFormat<FSharpFunc<direct, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_logic.direct, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<direct, string>>((PrintfFormat<FSharpFunc<direct, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_logic.direct, string>, Unit, string, string, direct>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by tag: Dir_top.CompareTo(Dir_right) compares 0 with 3 and returns -1, and the
    /// reverse returns 1. A null argument is ranked below every instance.
    /// </summary>
    public int CompareTo(direct obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag = this._tag;
          int tag2 = obj._tag;
          if (tag == tag2)
            return 0;
          else
            return tag < tag2 ? -1 : 1;
        }
        return 1;
      }
      else if (obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// A non-direct argument makes the cast throw InvalidCastException. A null argument is allowed
    /// and gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((direct) obj);
    }

    /// <summary>
    /// The comparer is not consulted. The result matches the typed CompareTo for the same pair.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      direct obj1 = (direct) obj;
      if (this != null)
      {
        if ((direct) obj != null)
        {
          int tag = this._tag;
          int tag2 = obj1._tag;
          if (tag == tag2)
            return 0;
          else
            return tag < tag2 ? -1 : 1;
        }
        return 1;
      }
      else if ((direct) obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// The hash is the raw tag (for example 3 for Dir_right), so the four shared values hash to
    /// four distinct small integers.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      return this != null ? this._tag : 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns false for any object that is not a direct, and never throws for a mismatched type.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        direct obj1 = obj as direct;
        if (obj1 != null)
        {
          int tag = this._tag;
          int tag2 = obj1._tag;
          return tag == tag2;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Equality by tag: two instances with the same tag are equal even when they are different
    /// references.
    /// </summary>
    public bool Equals(direct obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag = this._tag;
          int tag2 = obj._tag;
          return tag == tag2;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Routes through the typed Equals after an 'as' conversion, so null and foreign types give
    /// false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      direct obj1 = obj as direct;
      if (obj1 != null)
        return this.Equals(obj1);
      else
        return false;
    }
  }

  /// <summary>
  /// Combine mode with two cases, incremental (0) and with selection (1). Like the other two types,
  /// it compares, hashes and prints by its tag.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  public sealed class combine_mode : IEquatable<combine_mode>, IStructuralEquatable, IComparable<combine_mode>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// 0 means Cm_incremental and 1 means Cm_with_selection. The equality, hash and ordering
    /// members use nothing else.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Shared instance behind Cm_incremental. It is built once at type initialisation and returned
    /// on every read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly combine_mode _unique_Cm_incremental = new combine_mode(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly combine_mode _unique_Cm_with_selection = new combine_mode(1);

    /// <summary>
    /// Trimming hint that keeps this type's members available, matching the other tag types.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties, typeof(combine_mode))]
    [DebuggerNonUserCode]
    internal combine_mode(int _tag)
    {
      this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static combine_mode Cm_incremental
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        return Tabbles_logic.combine_mode._unique_Cm_incremental;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCm_incremental
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 0;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static combine_mode Cm_with_selection
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get
      {
        return Tabbles_logic.combine_mode._unique_Cm_with_selection;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCm_with_selection
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// Either 0 or 1 for the shared instances. Callers can branch on it directly instead of on the
    /// Is properties.
    /// </summary>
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
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<combine_mode, string>>((PrintfFormat<FSharpFunc<combine_mode, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_logic.combine_mode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses the same F# "%A" structured formatting as the other types, so the output text comes
    /// from that formatter.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<combine_mode, string>>((PrintfFormat<FSharpFunc<combine_mode, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_logic.combine_mode, string>, Unit, string, string, combine_mode>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Cm_incremental sorts before Cm_with_selection because 0 &lt; 1. For example,
    /// Cm_with_selection.CompareTo(Cm_incremental) returns 1, and a null argument also yields 1.
    /// </summary>
    public int CompareTo(combine_mode obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag = this._tag;
          int tag2 = obj._tag;
          if (tag == tag2)
            return 0;
          else
            return tag < tag2 ? -1 : 1;
        }
        return 1;
      }
      else if (obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// Throws InvalidCastException for an argument of another type, while a null argument is
    /// accepted.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((combine_mode) obj);
    }

    /// <summary>
    /// Ignores the comparer and applies the same 0-before-1 tag order.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      combine_mode obj1 = (combine_mode) obj;
      if (this != null)
      {
        if ((combine_mode) obj != null)
        {
          int tag = this._tag;
          int tag2 = obj1._tag;
          if (tag == tag2)
            return 0;
          else
            return tag < tag2 ? -1 : 1;
        }
        return 1;
      }
      else if ((combine_mode) obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// Hash is 0 or 1 for the two shared instances, consistent with tag equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      return this != null ? this._tag : 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares tags after a safe conversion. A foreign type or null gives false, and the comparer
    /// is not used.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        combine_mode obj1 = obj as combine_mode;
        if (obj1 != null)
        {
          int tag = this._tag;
          int tag2 = obj1._tag;
          return tag == tag2;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Returns true exactly when both tags match. A null argument gives false.
    /// </summary>
    public bool Equals(combine_mode obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag = this._tag;
          int tag2 = obj._tag;
          return tag == tag2;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Objects of other types are rejected with false before the tag comparison runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      combine_mode obj1 = obj as combine_mode;
      if (obj1 != null)
        return this.Equals(obj1);
      else
        return false;
    }
  }

}
