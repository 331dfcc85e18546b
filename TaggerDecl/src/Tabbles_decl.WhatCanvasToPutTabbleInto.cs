/*
 * Defines a value with eight cases, told apart by an integer Tag from 0 to 7. Cases 5 and 7 are
 * subclasses that carry a ctInDbFormat item, and the other six have no payload. Equality, hashing
 * and ordering look at the tag first and compare the item only when both sides are the same
 * payload case. The file also turns a non-generic IEnumerable into a lazily generated sequence of
 * objects, using three small function objects and a state machine driven by a step number. It ends
 * with a predicate over UIElement values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

public static partial class Tabbles_decl
{
  public partial class what_canvas_to_put_tabble_into : IEquatable<what_canvas_to_put_tabble_into>, IComparable<what_canvas_to_put_tabble_into>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    /// <summary>
    /// Case testers such as this one read only Tag. They therefore give the right answer on the
    /// base type and on both payload subclasses.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsWctptiDesktop
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 0;
      }
    }

    /// <summary>
    /// Payload-free cases have no constructor call here. The getter returns the object held in a
    /// static field, so repeated reads yield the same instance while that field is unchanged.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Tabbles_decl.what_canvas_to_put_tabble_into Wctpti_atb
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get
      {
        return Tabbles_decl.what_canvas_to_put_tabble_into._unique_Wctpti_atb;
      }
    }

    /// <summary>
    /// Tag 1 is the case exposed by Wctpti_atb, whose getter is marked with union-case index 1,
    /// even though this tester has a different name.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsAttached
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// Index 2 in the mapping attribute matches the value IsWctChildOfOpenTabble compares Tag
    /// against.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Tabbles_decl.what_canvas_to_put_tabble_into WctChildOfOpenTabble
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get
      {
        return Tabbles_decl.what_canvas_to_put_tabble_into._unique_WctChildOfOpenTabble;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsWctChildOfOpenTabble
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 2;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Tabbles_decl.what_canvas_to_put_tabble_into WctTreeCombinableChildren
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get
      {
        return Tabbles_decl.what_canvas_to_put_tabble_into._unique_WctTreeCombinableChildren;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWctTreeCombinableChildren
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 3;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static Tabbles_decl.what_canvas_to_put_tabble_into WctTreeFp
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get
      {
        return Tabbles_decl.what_canvas_to_put_tabble_into._unique_WctTreeFp;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsWctTreeFp
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 4;
      }
    }

    /// <summary>
    /// This is the only public way to build case 5, since the subclass constructor is internal.
    /// Each call allocates a new object, so two results with equal items are different references
    /// but still compare equal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static Tabbles_decl.what_canvas_to_put_tabble_into NewWctpti_file_panel(Tabbles_decl.ctInDbFormat item)
    {
      return new Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWctpti_file_panel
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 5;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Tabbles_decl.what_canvas_to_put_tabble_into Wctpti_dialog
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get
      {
        return Tabbles_decl.what_canvas_to_put_tabble_into._unique_Wctpti_dialog;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWctpti_dialog
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 6;
      }
    }

    /// <summary>
    /// Builds case 7 the same way. The item is stored unchanged and is later compared, hashed and
    /// shown through the Item property.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static Tabbles_decl.what_canvas_to_put_tabble_into NewWctTabblesMenu(Tabbles_decl.ctInDbFormat item)
    {
      return new Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWctTabblesMenu
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 7;
      }
    }

    /// <summary>
    /// The two subclasses pass 5 and 7 to the base constructor, which are the same numbers their
    /// testers compare against. Every switch in this class relies on that match.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode] get
      {
        return this._tag;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Called by the DebuggerDisplay attribute on both subclasses to produce the text shown for
      // an instance in the debugger.
      return (object) ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, string>>((PrintfFormat<FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Formats the whole value, case name and any item, with FSharp.Core's structured %+A
      // printing, not with a hand-written string.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, string>>((PrintfFormat<FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, string>, Unit, string, string, Tabbles_decl.what_canvas_to_put_tabble_into>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders first by tag and then, for the two payload cases, by item. The result is negative,
    /// zero or positive in the usual IComparable sense.
    /// </summary>
    public int CompareTo(Tabbles_decl.what_canvas_to_put_tabble_into obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = this._tag;
          int num2 = obj._tag;
          if (num1 == num2)
          {
            // Payload-free cases with equal tags have nothing else to compare, so they break out
            // and fall to the return of 0.
            switch (this.Tag)
            {
              case 0:
                break;
              case 1:
                break;
              case 2:
                break;
              case 3:
                break;
              case 4:
                break;
              case 5:
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel1 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel2 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) obj;
                // The item comparison uses FSharp.Core's generic comparer, so nested values inside
                // ctInDbFormat are ordered structurally.
                IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                Tabbles_decl.ctInDbFormat ctDbFormat1 = wctptiFilePanel1.item;
                Tabbles_decl.ctInDbFormat ctDbFormat2 = wctptiFilePanel2.item;
                return ctDbFormat1.CompareTo((object) ctDbFormat2, genericComparer1);
              case 6:
                break;
              case 7:
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu1 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu2 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) obj;
                IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                Tabbles_decl.ctInDbFormat ctDbFormat3 = wctTabblesMenu1.item;
                Tabbles_decl.ctInDbFormat ctDbFormat4 = wctTabblesMenu2.item;
                return ctDbFormat3.CompareTo((object) ctDbFormat4, genericComparer2);
            }
            return 0;
          }
          // Different tags order by their difference. For example, Wctpti_atb (1) against
          // WctTreeFp (4) gives 1 - 4 = -3. With tags limited to 0 to 7 the subtraction cannot
          // overflow.
          return num1 - num2;
        }
        // Any instance sorts after null.
        return 1;
      }
      if (obj != null)
        return -1;
      return 0;
    }

    public int CompareTo(object obj)
    {
      // The explicit cast lets null through, and null then sorts first. An object of any other
      // type makes the cast throw InvalidCastException instead of returning a result.
      return this.CompareTo((Tabbles_decl.what_canvas_to_put_tabble_into) obj);
    }

    /// <summary>
    /// This path follows the typed CompareTo, except that the caller's comparer, not the generic
    /// one, is handed to the item comparison.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast runs before any null check, so a foreign type throws here before any comparison
      // starts.
      Tabbles_decl.what_canvas_to_put_tabble_into wctCanvasToPutTabbleInto = (Tabbles_decl.what_canvas_to_put_tabble_into) obj;
      if (this != null)
      {
        if ((Tabbles_decl.what_canvas_to_put_tabble_into) obj != null)
        {
          int num1 = this._tag;
          int num2 = wctCanvasToPutTabbleInto._tag;
          if (num1 == num2)
          {
            switch (this.Tag)
            {
              case 0:
                break;
              case 1:
                break;
              case 2:
                break;
              case 3:
                break;
              case 4:
                break;
              case 5:
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel1 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel2 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) wctCanvasToPutTabbleInto;
                Tabbles_decl.ctInDbFormat ctDbFormat1 = wctptiFilePanel1.item;
                Tabbles_decl.ctInDbFormat ctDbFormat2 = wctptiFilePanel2.item;
                return ctDbFormat1.CompareTo((object) ctDbFormat2, comp);
              case 6:
                break;
              case 7:
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu1 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu2 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) wctCanvasToPutTabbleInto;
                Tabbles_decl.ctInDbFormat ctDbFormat3 = wctTabblesMenu1.item;
                Tabbles_decl.ctInDbFormat ctDbFormat4 = wctTabblesMenu2.item;
                return ctDbFormat3.CompareTo((object) ctDbFormat4, comp);
            }
            return 0;
          }
          return num1 - num2;
        }
        return 1;
      }
      if ((Tabbles_decl.what_canvas_to_put_tabble_into) obj != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// Hashes the value for structural equality. The supplied comparer is passed down to the item
    /// so that nested values hash the same way they are compared.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        switch (this.Tag)
        {
          case 0:
            break;
          case 1:
            break;
          case 2:
            break;
          case 3:
            break;
          case 4:
            break;
          case 5:
            Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) this;
            // The seed is the tag. Worked for case 5: (5 << 6) + (5 >> 2) = 320 + 1 = 321, so the
            // hash is -1640531527 + itemHash + 321, with unchecked wraparound on overflow.
            num = 5;
            num = -1640531527 + (wctptiFilePanel.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
          case 6:
            break;
          case 7:
            Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) this;
            // For case 7 the mix is (7 << 6) + (7 >> 2) = 448 + 1 = 449, which keeps it apart from
            // case 5 even when the two items hash alike.
            num = 7;
            num = -1640531527 + (wctTabblesMenu.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
        }
        // Payload-free cases hash to their tag alone: 0, 1, 2, 3, 4 or 6.
        return this._tag;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Uses FSharp.Core's generic equality comparer, so the plain hash follows the structural
      // rules of GetHashCode(IEqualityComparer).
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Unlike CompareTo(object, IComparer), this uses "as", so an argument of another type gives
    /// false instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        Tabbles_decl.what_canvas_to_put_tabble_into wctCanvasToPutTabbleInto = obj as Tabbles_decl.what_canvas_to_put_tabble_into;
        if (wctCanvasToPutTabbleInto != null)
        {
          int num1 = this._tag;
          int num2 = wctCanvasToPutTabbleInto._tag;
          if (num1 == num2)
          {
            switch (this.Tag)
            {
              case 0:
                break;
              case 1:
                break;
              case 2:
                break;
              case 3:
                break;
              case 4:
                break;
              case 5:
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel1 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel2 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) wctCanvasToPutTabbleInto;
                Tabbles_decl.ctInDbFormat ctDbFormat1 = wctptiFilePanel1.item;
                Tabbles_decl.ctInDbFormat ctDbFormat2 = wctptiFilePanel2.item;
                // Same-tag payload cases are equal exactly when their items are equal under the
                // supplied comparer.
                return ctDbFormat1.Equals((object) ctDbFormat2, comp);
              case 6:
                break;
              case 7:
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu1 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu2 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) wctCanvasToPutTabbleInto;
                Tabbles_decl.ctInDbFormat ctDbFormat3 = wctTabblesMenu1.item;
                Tabbles_decl.ctInDbFormat ctDbFormat4 = wctTabblesMenu2.item;
                return ctDbFormat3.Equals((object) ctDbFormat4, comp);
            }
            // Two instances of the same payload-free case are always equal, whether or not they
            // are the same reference.
            return true;
          }
          return false;
        }
        return false;
      }
      // This branch is reached only when this is null, and then only a null argument counts as
      // equal.
      return obj == null;
    }

    /// <summary>
    /// Typed equality follows the same tag-then-item rule as the comparer version. For items it
    /// relies on ctInDbFormat's own Equals, not on a passed-in comparer.
    /// </summary>
    public bool Equals(Tabbles_decl.what_canvas_to_put_tabble_into obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = this._tag;
          int num2 = obj._tag;
          if (num1 == num2)
          {
            switch (this.Tag)
            {
              case 0:
                break;
              case 1:
                break;
              case 2:
                break;
              case 3:
                break;
              case 4:
                break;
              case 5:
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel1 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel wctptiFilePanel2 = (Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel) obj;
                return wctptiFilePanel1.item.Equals(wctptiFilePanel2.item);
              case 6:
                break;
              case 7:
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu1 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) this;
                Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu wctTabblesMenu2 = (Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu) obj;
                return wctTabblesMenu1.item.Equals(wctTabblesMenu2.item);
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
    /// Null and objects of other types are rejected here, so they never reach the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Tabbles_decl.what_canvas_to_put_tabble_into wctCanvasToPutTabbleInto = obj as Tabbles_decl.what_canvas_to_put_tabble_into;
      if (wctCanvasToPutTabbleInto != null)
        return this.Equals(wctCanvasToPutTabbleInto);
      return false;
    }

    /// <summary>
    /// Case 5. Its item is fixed at construction, and the type proxy controls what the debugger
    /// lists beneath an instance.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (Tabbles_decl.what_canvas_to_put_tabble_into.FilePanelDebugProxy))]
    public class Wctpti_file_panel : Tabbles_decl.what_canvas_to_put_tabble_into
    {
      /// <summary>
      /// Kept readonly so that the hash and ordering of an instance cannot change while it is
      /// stored in a set or used as a key.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.ctInDbFormat item;

      /// <summary>
      /// Internal, so code outside the assembly must go through NewWctpti_file_panel.
      /// </summary>
      [DebuggerNonUserCode]
      internal Wctpti_file_panel(Tabbles_decl.ctInDbFormat item)
        : base(5)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public Tabbles_decl.ctInDbFormat Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 7 has the same shape as Wctpti_file_panel but a different tag, so instances of the two
    /// never compare equal even when their items match.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (Tabbles_decl.what_canvas_to_put_tabble_into.TabblesMenuDebugProxy))]
    public class WctTabblesMenu : Tabbles_decl.what_canvas_to_put_tabble_into
    {
      /// <summary>
      /// Readonly for the same reason as in Wctpti_file_panel: equality, hashing and ordering all
      /// read it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.ctInDbFormat item;

      [DebuggerNonUserCode]
      internal WctTabblesMenu(Tabbles_decl.ctInDbFormat item)
        : base(7)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      public Tabbles_decl.ctInDbFormat Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// The debugger shows this proxy in place of a Wctpti_file_panel, so it lists Item without the
    /// hidden field.
    /// </summary>
    [SpecialName]
    internal class FilePanelDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel _obj;

      [DebuggerNonUserCode]
      public FilePanelDebugProxy(Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      public Tabbles_decl.ctInDbFormat Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// The debugger counterpart for WctTabblesMenu, which exposes only the item.
    /// </summary>
    [SpecialName]
    internal class TabblesMenuDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu _obj;

      [DebuggerNonUserCode]
      public TabblesMenuDebugProxy(Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      public Tabbles_decl.ctInDbFormat Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }
  }

  /// <summary>
  /// One of three function objects handed to EnumerateFromFunctions in SequenceStateMachine. This
  /// one supplies the starting enumerator.
  /// </summary>
  [Serializable]
  internal sealed class EnumeratorFromSource : FSharpFunc<Unit, IEnumerator>
  {
    public IEnumerable Source;

    [DebuggerNonUserCode]
    internal EnumeratorFromSource(IEnumerable source)
      : base()
    {
      this.Source = source;
    }

    /// <summary>
    /// Each call asks Source for a new enumerator, so every pass over the sequence restarts from
    /// the source's beginning.
    /// </summary>
    public override IEnumerator Invoke(Unit unitVar)
    {
      return this.Source.GetEnumerator();
    }
  }

  /// <summary>
  /// Advances the enumerator and reports whether an element is available, matching
  /// IEnumerator.MoveNext.
  /// </summary>
  [Serializable]
  internal sealed class EnumeratorMoveNext : FSharpFunc<IEnumerator, bool>
  {
    [DebuggerNonUserCode]
    internal EnumeratorMoveNext()
      : base()
    {
    }

    public override bool Invoke(IEnumerator enumerator)
    {
      return enumerator.MoveNext();
    }
  }

  /// <summary>
  /// Reads the element at the enumerator's current position, boxed as object.
  /// </summary>
  [Serializable]
  internal sealed class EnumeratorCurrent : FSharpFunc<IEnumerator, object>
  {
    [DebuggerNonUserCode]
    internal EnumeratorCurrent()
      : base()
    {
    }

    public override object Invoke(IEnumerator enumerator)
    {
      return enumerator.Current;
    }
  }

  /// <summary>
  /// Produces the elements of Source one by one as objects. The step field records progress: 0
  /// means not started, 1 means the enumerator has just been created, 2 means an element was
  /// yielded, and 3 means finished.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class SequenceStateMachine : GeneratedSequenceBase<object>
  {
    /// <summary>
    /// Source is kept so that GetFreshEnumerator can start a new pass over the same data.
    /// </summary>
    public IEnumerable Source;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<object> @enum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int step;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object current;

    public SequenceStateMachine(IEnumerable source, IEnumerator<object> @enum, int step, object current)
      : base()
    {
      this.Source = source;
      this.@enum = @enum;
      this.step = step;
      this.current = current;
    }

    /// <summary>
    /// Returns 1 after storing the next element in current and 0 when the sequence is exhausted.
    /// The next parameter is never assigned, because only 0 and 1 are returned.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<object> next)
    {
      bool advance = true;
      switch (this.step)
      {
        // A call that finds step 1 does not advance. It falls straight through to the
        // end-of-sequence cleanup.
        case 1:
          advance = false;
          break;
        case 2:
          break;
        // Once finished, every later call returns 0 at once without touching the already released
        // enumerator.
        case 3:
          this.current = null;
          return 0;
        default:
          // On the first call (step 0), the three function objects build the enumerator. Execution
          // then goes on to the MoveNext below in the same call, so the first element comes back
          // from the first call.
          this.@enum = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, object>(new Tabbles_decl.EnumeratorFromSource(this.Source), new Tabbles_decl.EnumeratorMoveNext(), new Tabbles_decl.EnumeratorCurrent()).GetEnumerator();
          this.step = 1;
          break;
      }
      // For a source with elements {a, b}: the first call yields a with step 2, the second yields
      // b, and the third finds no element and ends.
      if (advance && this.@enum.MoveNext())
      {
        object current = this.@enum.Current;
        this.step = 2;
        this.current = current;
        return 1;
      }
      // Step is set to 3 before disposing, so the state already reads as finished if Dispose
      // throws.
      this.step = 3;
      LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<object>>(this.@enum);
      this.@enum = null;
      this.step = 3;
      this.current = null;
      return 0;
    }

    /// <summary>
    /// Releases the enumerator early when enumeration stops part way. An exception from Dispose is
    /// caught and rethrown only after the state has been set to finished.
    /// </summary>
    public override void Close()
    {
      Exception exception = null;
      while (this.step != 3)
      {
        try
        {
          // At step 0 no enumerator was ever created, so there is nothing to dispose.
          if (this.step != 0)
          {
            // Step 3 is written before Dispose, so the while condition fails after this pass even
            // if Dispose throws.
            this.step = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<object>>(this.@enum);
          }
          this.step = 3;
          this.current = null;
        }
        catch (Exception ex)
        {
          // A RuntimeWrappedException is unwrapped so that callers see the object originally
          // thrown.
          object obj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
          exception = (Exception) obj;
        }
      }
      if (exception != null)
        throw exception;
    }

    /// <summary>
    /// True only at steps 1 and 2, the states in which an enumerator may still be holding
    /// resources.
    /// </summary>
    public override bool CheckClose
    {
      get
      {
        return this.step != 0 && this.step != 3;
      }
    }

    /// <summary>
    /// Returns the element stored by the last GenerateNext call that returned 1, or null before the
    /// first element and after the end.
    /// </summary>
    [DebuggerNonUserCode]
    public override object LastGenerated
    {
      get
      {
        return this.current;
      }
    }

    /// <summary>
    /// Returns a new machine at step 0 sharing the same Source, so that separate enumerations do
    /// not share position or enumerator.
    /// </summary>
    [DebuggerNonUserCode]
    public override IEnumerator<object> GetFreshEnumerator()
    {
      return new Tabbles_decl.SequenceStateMachine(this.Source, null, 0, null);
    }
  }

  [Serializable]
  internal sealed partial class UIElementFilter : FSharpFunc<UIElement, bool>
  {
    /// <summary>
    /// Holds no state. It derives from FSharpFunc, so it can be passed wherever an F# function from
    /// UIElement to bool is expected.
    /// </summary>
    [DebuggerNonUserCode]
    internal UIElementFilter()
      : base()
    {
    }

    public override bool Invoke(UIElement u)
    {
      // Keeps the elements that the downcast in UIElementDowncast did not turn into null.
      return u != null;
    }
  }
}
