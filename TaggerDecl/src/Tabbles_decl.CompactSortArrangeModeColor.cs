/*
 * Defines equality, ordering, hashing and text formatting for small value types: compact_sort,
 * identified only by an integer tag; arrange_mode_quick_dialog, which is either a flat mode
 * wrapping a compact_sort or one shared tree value; color, three bytes plus an optional alpha; and
 * the start of the initTabbleElementData record. Each comparison checks nulls first, then the case
 * or tag, then the fields. Ordering and equality of a flat arrange mode pass through to the
 * wrapped compact_sort. Color ordering is handed to the CompareColorFields helpers on
 * Tabbles_decl. Hashes mix fields with a constant and shifts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;


using Microsoft.FSharp.Collections;


public static partial class Tabbles_decl
{
  public sealed partial class compact_sort : IEquatable<compact_sort>, IStructuralEquatable, IComparable<compact_sort>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// True only when the tag is 1; any other tag value gives false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsCs_recent_link
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 1;
      }
    }

    /// <summary>
    /// The tag is the only state that equality, ordering and hashing of compact_sort look at, so
    /// two instances with the same tag are interchangeable for all of them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        return _tag;
      }
    }

    /// <summary>
    /// Renders the value with F# structured "%+A" formatting, limited to a precision of 8, for
    /// display in the debugger.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<compact_sort, string>>((PrintfFormat<FSharpFunc<compact_sort, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<compact_sort, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses F# structured "%+A" formatting, so the text reflects the value's structure rather than
    /// the type name.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<compact_sort, string>>((PrintfFormat<FSharpFunc<compact_sort, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<compact_sort, string>, Unit, string, string, compact_sort>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by tag alone, and a null sorts before any instance. For example, tags 3 and 1 give 3
    /// - 1 = 2, and the reverse order gives -2.
    /// </summary>
    public int CompareTo(compact_sort obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag1 = this._tag;
          int tag2 = obj._tag;
          if (tag1 == tag2)
            return 0;
          // Only the sign of the difference matters to callers. Tags 0 and 1 give -1.
          return tag1 - tag2;
        }
        return 1;
      }
      if (obj != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// The explicit cast throws InvalidCastException when obj is not a compact_sort, so mixed-type
    /// collections cannot be sorted through this overload.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((compact_sort) obj);
    }

    /// <summary>
    /// The comparer argument is ignored. The result matches the typed CompareTo, including the null
    /// rules.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      compact_sort compactSort = (compact_sort) obj;
      if (this != null)
      {
        if (compactSort != null)
        {
          int tag1 = this._tag;
          int tag2 = compactSort._tag;
          if (tag1 == tag2)
            return 0;
          return tag1 - tag2;
        }
        return 1;
      }
      if (compactSort != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// The hash is the tag itself and the comparer is not consulted, which keeps it consistent with
    /// tag-only equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
        return this._tag;
      return 0;
    }

    /// <summary>
    /// Routes through the structural hash with F#'s generic equality comparer, so both hash paths
    /// give the same number.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// True only for another compact_sort with the same tag. An object of any other type gives
    /// false rather than throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        compact_sort aSort = obj as compact_sort;
        if (aSort != null)
        {
          int tag = this._tag;
          int otherTag = aSort._tag;
          return tag == otherTag;
        }
        return false;
      }
      return obj == null;
    }

    public bool Equals(compact_sort obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag = this._tag;
          int otherTag = obj._tag;
          return tag == otherTag;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// A null or an object of another type yields false before the typed Equals is reached.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      compact_sort aSort = obj as compact_sort;
      if (aSort != null)
        return this.Equals(aSort);
      return false;
    }
  }

  /// <summary>
  /// Two-case union. AmqFlat carries a compact_sort and has tag 0. The tree case carries no data,
  /// has tag 1, and is represented by one shared instance.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class arrange_mode_quick_dialog : IEquatable<arrange_mode_quick_dialog>, IStructuralEquatable, IComparable<arrange_mode_quick_dialog>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The one tree instance returned by Amq_tree. Case checks use type tests, so a second
    /// _Amq_tree instance would still compare equal to it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly arrange_mode_quick_dialog _unique_Amq_tree = (arrange_mode_quick_dialog) new arrange_mode_quick_dialog._Amq_tree();

    /// <summary>
    /// The internal constructor keeps new cases from being derived outside this assembly, so type
    /// tests for the two cases cover every instance made elsewhere.
    /// </summary>
    [DebuggerNonUserCode]
    internal arrange_mode_quick_dialog()
    {
    }

    /// <summary>
    /// Allocates a new AmqFlat on each call. Two results wrapping equal items are Equal and compare
    /// as 0, though they are distinct references.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static arrange_mode_quick_dialog NewAmqFlat(compact_sort item)
    {
      return (arrange_mode_quick_dialog) new arrange_mode_quick_dialog.AmqFlat(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAmqFlat
    {
      [DebuggerNonUserCode]
      get
      {
        // Identified by runtime type rather than by the Tag property.
        return (object) this is arrange_mode_quick_dialog.AmqFlat;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static arrange_mode_quick_dialog Amq_tree
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get
      {
        // Returns the shared instance every time, so repeated reads give the same reference.
        return arrange_mode_quick_dialog._unique_Amq_tree;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAmq_tree
    {
      [DebuggerNonUserCode]
      get
      {
        return (object) this is arrange_mode_quick_dialog._Amq_tree;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        // Derived from the runtime type: the tree case is 1 and every other instance, that is
        // AmqFlat, is 0.
        return (object) this is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<arrange_mode_quick_dialog, string>>((PrintfFormat<FSharpFunc<arrange_mode_quick_dialog, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<arrange_mode_quick_dialog, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<arrange_mode_quick_dialog, string>>((PrintfFormat<FSharpFunc<arrange_mode_quick_dialog, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<arrange_mode_quick_dialog, string>, Unit, string, string, arrange_mode_quick_dialog>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Flat sorts before tree because the case numbers are 0 and 1. Two flats are ordered by their
    /// items through compact_sort's comparer-taking CompareTo. For example, flats wrapping tags 2
    /// and 0 give 2, and flat against tree gives -1.
    /// </summary>
    public int CompareTo(arrange_mode_quick_dialog obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = (object) this is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          int num2 = (object) obj is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          if (num1 == num2)
          {
            if ((object) this is arrange_mode_quick_dialog.AmqFlat)
            {
              arrange_mode_quick_dialog.AmqFlat amqFlat1 = (arrange_mode_quick_dialog.AmqFlat) this;
              arrange_mode_quick_dialog.AmqFlat amqFlat2 = (arrange_mode_quick_dialog.AmqFlat) obj;
              return amqFlat1.item.CompareTo((object) amqFlat2.item, LanguagePrimitives.GenericComparer);
            }
            // Both values are the tree case, which carries no data, so they are equal.
            return 0;
          }
          return num1 - num2;
        }
        return 1;
      }
      if (obj != null)
        return -1;
      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((arrange_mode_quick_dialog) obj);
    }

    /// <summary>
    /// Same ordering as the typed overload, but the caller's comparer is passed on to the item
    /// comparison. compact_sort ignores it, so the result does not change.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      arrange_mode_quick_dialog modeQuickDialog = (arrange_mode_quick_dialog) obj;
      if (this != null)
      {
        if (modeQuickDialog != null)
        {
          int num1 = (object) this is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          int num2 = (object) modeQuickDialog is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          if (num1 == num2)
          {
            if ((object) this is arrange_mode_quick_dialog.AmqFlat)
            {
              arrange_mode_quick_dialog.AmqFlat amqFlat1 = (arrange_mode_quick_dialog.AmqFlat) this;
              arrange_mode_quick_dialog.AmqFlat amqFlat2 = (arrange_mode_quick_dialog.AmqFlat) modeQuickDialog;
              // The cast of modeQuickDialog is sound here because matching case numbers together
              // with this being AmqFlat mean the other value is AmqFlat too.
              return amqFlat1.item.CompareTo((object) amqFlat2.item, comp);
            }
            return 0;
          }
          return num1 - num2;
        }
        return 1;
      }
      if (modeQuickDialog != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// The tree case hashes to 1. A flat hashes to its item's hash plus the constant -1640531527,
    /// so an item with tag 1 gives -1640531526.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        if ((object) this is arrange_mode_quick_dialog.AmqFlat)
        {
          arrange_mode_quick_dialog.AmqFlat amqFlat = (arrange_mode_quick_dialog.AmqFlat) this;
          int x = 0;
          // x is 0, so both shift terms vanish and only the item hash and the constant remain.
          return -1640531527 + (amqFlat.item.GetHashCode(comp) + ((x << 6) + (x >> 2)));
        }
        return (object) this is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Values must be the same case. Flats are equal when their items are equal under comp, and two
    /// trees are always equal. An object that is not an arrange_mode_quick_dialog gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        arrange_mode_quick_dialog modeQuickDialog = obj as arrange_mode_quick_dialog;
        if (modeQuickDialog != null)
        {
          int num1 = (object) this is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          int num2 = (object) modeQuickDialog is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          if (num1 == num2)
          {
            if ((object) this is arrange_mode_quick_dialog.AmqFlat)
            {
              arrange_mode_quick_dialog.AmqFlat amqFlat1 = (arrange_mode_quick_dialog.AmqFlat) this;
              arrange_mode_quick_dialog.AmqFlat amqFlat2 = (arrange_mode_quick_dialog.AmqFlat) modeQuickDialog;
              // Passes the caller's comparer down so structural equality stays consistent through
              // nesting.
              return amqFlat1.item.Equals((object) amqFlat2.item, comp);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Same case rules as the comparer-taking Equals, but the items are compared with
    /// compact_sort's typed Equals, which checks tags.
    /// </summary>
    public bool Equals(arrange_mode_quick_dialog obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = (object) this is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          int num2 = (object) obj is arrange_mode_quick_dialog._Amq_tree ? 1 : 0;
          if (num1 == num2)
          {
            if ((object) this is arrange_mode_quick_dialog.AmqFlat)
            {
              arrange_mode_quick_dialog.AmqFlat amqFlat1 = (arrange_mode_quick_dialog.AmqFlat) this;
              arrange_mode_quick_dialog.AmqFlat amqFlat2 = (arrange_mode_quick_dialog.AmqFlat) obj;
              return amqFlat1.item.Equals(amqFlat2.item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Null or a foreign type returns false before the typed comparison.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      arrange_mode_quick_dialog modeQuickDialog = obj as arrange_mode_quick_dialog;
      if (modeQuickDialog != null)
        return this.Equals(modeQuickDialog);
      return false;
    }

    [SpecialName]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (arrange_mode_quick_dialog.AmqFlatDebugView))]
    public class AmqFlat : arrange_mode_quick_dialog
    {
      /// <summary>
      /// Set once by the constructor and never reassigned, so a flat's item, its hash and its
      /// ordering stay fixed.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly compact_sort item;

      [DebuggerNonUserCode]
      internal AmqFlat(compact_sort item)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public compact_sort Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Internal, so outside code reaches this case only through the shared Amq_tree value.
    /// </summary>
    [SpecialName]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (arrange_mode_quick_dialog.AmqTreeDebugView))]
    internal class _Amq_tree : arrange_mode_quick_dialog
    {
      [DebuggerNonUserCode]
      internal _Amq_tree()
      {
      }
    }

    /// <summary>
    /// A debugger proxy that surfaces the wrapped item as Item in place of the hidden field.
    /// </summary>
    [SpecialName]
    internal class AmqFlatDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal arrange_mode_quick_dialog.AmqFlat _obj;

      [DebuggerNonUserCode]
      public AmqFlatDebugView(arrange_mode_quick_dialog.AmqFlat obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public compact_sort Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Holds the tree instance only. The case has no data, so the proxy exposes nothing.
    /// </summary>
    [SpecialName]
    internal class AmqTreeDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal arrange_mode_quick_dialog._Amq_tree _obj;

      [DebuggerNonUserCode]
      public AmqTreeDebugView(arrange_mode_quick_dialog._Amq_tree obj)
      {
        this._obj = obj;
      }
    }
  }

  /// <summary>
  /// Immutable record of red, green and blue bytes plus an optional alpha. All four fields take
  /// part in equality, ordering and hashing.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class color : IEquatable<color>, IStructuralEquatable, IComparable<color>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte red;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte green;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte blue;
    /// <summary>
    /// None means no alpha was given. None is unequal to Some of any byte, so an omitted alpha is
    /// not treated as opaque.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<byte> alpha;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public byte cR
    {
      get
      {
        return this.red;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public byte cG
    {
      get
      {
        return this.green;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public byte cB
    {
      get
      {
        return this.blue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<byte> cA
    {
      get
      {
        return this.alpha;
      }
    }

    /// <summary>
    /// Stores the arguments unchanged. The byte casts have no effect and no range check is needed,
    /// because byte already limits each channel to 0 through 255.
    /// </summary>
    public color(byte cR, byte cG, byte cB, FSharpOption<byte> cA)
    {
      this.red = (byte) cR;
      this.green = (byte) cG;
      this.blue = (byte) cB;
      this.alpha = cA;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<color, string>>((PrintfFormat<FSharpFunc<color, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<color, string>, Unit, string, string, color>("%+A")).Invoke(this);
    }

    public int CompareTo(color obj)
    {
      if (this != null)
      {
        // Field-by-field ordering is delegated to CompareColorFields; a null colour sorts before any non-null one.
        if (obj != null)
          return Tabbles_decl.CompareColorFields(this, obj, null);
        return 1;
      }
      if (obj != null)
        return -1;
      return 0;
    }

    public int CompareTo(object obj)
    {
      // Throws InvalidCastException when obj is not a color. A null obj casts fine and then sorts
      // first.
      return this.CompareTo((color) obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      color color1 = (color) obj;
      if (this != null)
      {
        // The comparer-aware path delegates to CompareColorFieldsWithComparer so the caller's comparer reaches the optional
        // alpha.
        if (color1 != null)
          return Tabbles_decl.CompareColorFieldsWithComparer(comp, this, color1, null);
        return 1;
      }
      if (color1 != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// Folds the fields in reverse order: alpha, blue, green, red. Each step is num = -1640531527 +
    /// field + (num &lt;&lt; 6) + (num &gt;&gt; 2), wrapping on overflow. The first step starts
    /// from 0, so it gives -1640531527 plus the alpha hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // The alpha is hashed through the supplied comparer so custom equality comparers also
        // govern the option. The byte channels are added directly.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<byte>>(comp, this.alpha) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((int) this.blue + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((int) this.green + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((int) this.red + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The channels are compared directly and short-circuit on the first mismatch. Only when red,
    /// green and blue all match is the alpha compared, using the supplied comparer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        color color = obj as color;
        if (color != null && this.red == color.red && (int) this.green == (int) color.green && (int) this.blue == (int) color.blue)
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<byte>>(comp, this.alpha, color.alpha);
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Same rule as the comparer-taking Equals, but the alpha is compared with F#'s generic
    /// equality instead of a passed comparer.
    /// </summary>
    public bool Equals(color obj)
    {
      if (this != null)
      {
        if (obj != null && (int) this.red == (int) obj.red && (int) this.green == (int) obj.green && (int) this.blue == (int) obj.blue)
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<byte>>(this.alpha, obj.alpha);
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Null or a non-color argument returns false without reaching the field checks.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      color color = obj as color;
      if (color != null)
        return this.Equals(color);
      return false;
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class initTabbleElementData : IEquatable<initTabbleElementData>, IStructuralEquatable, IComparable<initTabbleElementData>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backs the public uiuName property, which returns it unchanged as record field 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string uiuNameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> optionalText1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool flag1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool flag2;
    /// <summary>
    /// Holds a color, so this record's equality and hashing inherit color's field rules, including
    /// the optional alpha.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal color colorValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool flag3;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> optionalText2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool flag4;
    /// <summary>
    /// None when no number is present, which is distinct from Some 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> optionalNumber;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string uiuName
    {
      get
      {
        return this.uiuNameValue;
      }
    }
  }
}
