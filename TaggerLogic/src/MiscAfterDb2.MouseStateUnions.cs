/*
 * Defines tagged unions that describe what to do with a file item when it is not drawn as selected
 * or not dragged, and what state the right mouse button is in. Each union has a fixed set of
 * cases. The draw-selection union carries no data and keeps one shared static instance per case,
 * each with an integer tag. The drag union has two cases, each wrapping an i_file_item: callers
 * build them with the static New... factories, test them with the Is... properties or Tag, and get
 * hashing and equality that compare the case first and the wrapped item second. The
 * right-mouse-button union defines equality so that any two non-pressed values are equal and two
 * pressed values compare their payloads.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class MiscAfterDb2 {

  [System.Serializable][StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class what_to_do_if_i_dont_draw_file_selection: IEquatable<what_to_do_if_i_dont_draw_file_selection>
                                                       , System.Collections.IStructuralEquatable {
    /// <summary>
    /// Integer case identifier. The three shared instances below are built with 0, 1 and 2.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// These cases carry no data, so one static instance per case is enough. The nothing case uses
    /// tag 0, show-menu-file-panel uses 1 and deselect-all-files uses 2.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly what_to_do_if_i_dont_draw_file_selection _unique_Wtdfs_nothing 
       = new what_to_do_if_i_dont_draw_file_selection(0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly what_to_do_if_i_dont_draw_file_selection _unique_Wtdfs_show_menu_file_panel 
       = new what_to_do_if_i_dont_draw_file_selection(1);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly what_to_do_if_i_dont_draw_file_selection _unique_Wtdfs_deselect_all_files 
       = new what_to_do_if_i_dont_draw_file_selection(2);
  }

  /// <summary>
  /// The base is abstract and its constructor is internal, so code outside this assembly cannot add
  /// cases. It gets values only from the two New... factories.
  /// </summary>
  [System.Serializable][StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class what_to_do_if_i_dont_drag_file2: IEquatable<what_to_do_if_i_dont_drag_file2>
                                                       , System.Collections.IStructuralEquatable {
    [DebuggerNonUserCode]
    internal what_to_do_if_i_dont_drag_file2() { }

    /// <summary>
    /// Factory for case 0. The item is stored exactly as given, and nothing checks it for null.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static what_to_do_if_i_dont_drag_file2 NewWtdf_zoom_picture(i_file_item item) 
      => new what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture(item);
    [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWtdf_zoom_picture {
      [DebuggerNonUserCode]
      get => this is what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture;
    }
    
    /// <summary>
    /// Factory for case 1. It follows the same pattern and stores the item unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static what_to_do_if_i_dont_drag_file2 NewWtdf_select_or_deselect_file(i_file_item item) 
      => new what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file(item);
    [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWtdf_select_or_deselect_file {
      [DebuggerNonUserCode]
      get => this is what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file;
    }

    /// <summary>
    /// Tag comes from the runtime type rather than from a stored field. It is 1 for a
    /// select-or-deselect value and 0 otherwise, which with two cases means zoom picture.
    /// </summary>
    [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get => this is what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file ? 1 : 0;
    }
    /// <summary>
    /// Text shown in the debugger through the DebuggerDisplay attributes on this class and its
    /// cases. It uses the "%+0.8A" structured format.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName][DebuggerNonUserCode]
    internal object __DebugDisplay() 
      => PrintFormatToString<FSharpFunc<what_to_do_if_i_dont_drag_file2, string>>(
           new PrintfFormat<FSharpFunc<what_to_do_if_i_dont_drag_file2, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    /// <summary>
    /// Prints the case name and its item with "%+A", a different format string from the debugger
    /// display.
    /// </summary>
    public override string ToString() 
      => PrintFormatToString<FSharpFunc<what_to_do_if_i_dont_drag_file2, string>>(
           new PrintfFormat<FSharpFunc<what_to_do_if_i_dont_drag_file2, string>, Unit, string, string, what_to_do_if_i_dont_drag_file2>("%+A")).Invoke(
             this);
    /// <summary>
    /// Mixes the case number into the item's hash, and the supplied comparer computes the item's
    /// hash. num starts at the case index, and the result is -1640531527 + (itemHash + (num
    /// &lt;&lt; 6) + (num &gt;&gt; 2)). For zoom, num is 0 and both shift terms are 0, so the
    /// result is -1640531527 + itemHash. For select, num is 1, giving 64 + 0, so the same item
    /// hashes 64 higher than in the zoom case. Sums that overflow wrap around, because C#
    /// arithmetic is unchecked by default.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this is what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) {
        var zoom = (what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) this;
        int num = 0;
        num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, zoom.item) + ((num << 6) + (num >> 2)));
        return num;
      }
      else {
        var select = (what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) this;
        int num = 1;
        num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, select.item) + ((num << 6) + (num >> 2)));
        return num;
      }
    }
    /// <summary>
    /// Uses F#'s generic equality comparer, so the parameterless hash matches the structural Equals
    /// overloads.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Equality that uses a caller-supplied comparer. A null argument, or one of another type,
    /// gives false. Values of different cases are never equal. Values of the same case are equal
    /// when the comparer says their items are.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      if (this is what_to_do_if_i_dont_drag_file2 _) {
        var other = obj as what_to_do_if_i_dont_drag_file2;
        if (other != null) {
          // The tag is worked out from the runtime type by the same rule the Tag property uses.
          int thisTag = (this is what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) ? 1 : 
                     0;
          int otherTag = (other is what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file)
                      ? 1
                      : 0;
          // Equal tags mean both values are the same nested class, so the casts in both branches
          // below cannot fail.
          if (thisTag == otherTag)
            if (this is what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) {
              var thisZoom = (what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) this;
              var otherZoom = (what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) other;
              return GenericEqualityWithComparerIntrinsic(comp, thisZoom.item, otherZoom.item);
            }
            else {
              var thisSelect = (what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) this;
              var otherSelect = (what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) other;
              return GenericEqualityWithComparerIntrinsic(comp, thisSelect.item, otherSelect.item);
            }
          else
            return false;
        }
        else
          return false;
      }
      else
        return (obj == null);
    }
    
    /// <summary>
    /// Typed equality with the same steps as the comparer overload. The difference is that items
    /// are compared with F#'s generic equality in its equivalence-relation mode, not with a
    /// caller's comparer.
    /// </summary>
    public bool Equals(what_to_do_if_i_dont_drag_file2 obj) {
      if (this is what_to_do_if_i_dont_drag_file2 _) {
        if (obj != null) {
          int thisTag = (this is what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) ? 1 : 0;
          int otherTag = (obj is what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) ? 1 : 0;
          if (thisTag == otherTag)
            if (this is what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) {
              var thisZoom = (what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) this;
              var otherZoom = (what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture) obj;
              return GenericEqualityERIntrinsic<i_file_item>(thisZoom.item, otherZoom.item);
            }
            else {
              var thisSelect = (what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) this;
              var otherSelect = (what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file) obj;
              return GenericEqualityERIntrinsic<i_file_item>(thisSelect.item, otherSelect.item);
            }
          else
            return false;
        }
        else
          return false;
      }
      else
        return (obj == null);
    }
    
    /// <summary>
    /// Any argument that is null or not this union gives false. Every other argument goes to the
    /// typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj) {
      var other = obj as what_to_do_if_i_dont_drag_file2;
      return ((other != null) && Equals(other));
    }

    /// <summary>
    /// Case 0. It holds the item to zoom, and its debugger view comes from ZoomPictureDebugView.
    /// </summary>
    [System.Serializable][System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(ZoomPictureDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Wtdf_zoom_picture: what_to_do_if_i_dont_drag_file2 {
      /// <summary>
      /// The field is hidden from the debugger. The Item property and the debug view show it
      /// instead.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly i_file_item item;
      /// <summary>
      /// The constructor is internal, so outside the assembly NewWtdf_zoom_picture is the only way
      /// to create this case.
      /// </summary>
      [DebuggerNonUserCode]
      internal Wtdf_zoom_picture(i_file_item item) {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)][DebuggerNonUserCode]
      public i_file_item Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }
    /// <summary>
    /// Case 1. It has the same layout as the zoom case but a separate class, which lets equality
    /// and Tag tell the two apart by type.
    /// </summary>
    [System.Serializable][System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(SelectOrDeselectDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Wtdf_select_or_deselect_file: what_to_do_if_i_dont_drag_file2 {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly i_file_item item;
      [DebuggerNonUserCode]
      internal Wtdf_select_or_deselect_file(i_file_item item) {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)][DebuggerNonUserCode]
      public i_file_item Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }
    
    /// <summary>
    /// Debugger proxy that replaces the default view of a zoom value with a single Item row.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class ZoomPictureDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture _obj;
      [DebuggerNonUserCode]
      public ZoomPictureDebugView(what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)][DebuggerNonUserCode]
      public i_file_item Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }
    /// <summary>
    /// Debugger proxy for the select-or-deselect case, with the same single Item row.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class SelectOrDeselectDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file _obj;
      [DebuggerNonUserCode]
      public SelectOrDeselectDebugView(what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)][DebuggerNonUserCode]
      public i_file_item Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }
  }

  public abstract partial class right_mouse_button_state_fp: IEquatable<right_mouse_button_state_fp>
                                                   , System.Collections.IStructuralEquatable {
    /// <summary>
    /// Typed equality for button states. The tag is 1 only for a pressed-maybe-dragging-fake value
    /// and 0 for every other value. Different tags give false. Two pressed values compare their
    /// payloads. Two tag-0 values are equal with no field check, because the released case has no
    /// data. A null argument gives false.
    /// </summary>
    public bool Equals(right_mouse_button_state_fp obj) {
      if (this is right_mouse_button_state_fp _) {
        if (obj != null) {
          int thisTag = (this is right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake) ? 1 : 
                     0;
          int otherTag = (obj is right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake)
                      ? 1
                      : 0;
          if (thisTag == otherTag)
            if (this is right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake) {
              var thisPressed = (right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake) this;
              var otherPressed = (right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake) obj;
              // Relies on rmb_maybe_dragging_fp's own Equals, not on a structural comparer.
              return thisPressed.item.Equals(otherPressed.item);
            }
            else
              return true;
          else
            return false;
        }
        else
          return false;
      }
      else
        return (obj == null);
    }
    
    /// <summary>
    /// Any argument that is null or not a button state gives false. Every other argument goes to
    /// the typed Equals above.
    /// </summary>
    public sealed override bool Equals(object obj) {
      var other = obj as right_mouse_button_state_fp;
      return ((other != null) && Equals(other));
    }

    /// <summary>
    /// Released case. It has no fields, and both the class and its constructor are internal, so it
    /// is created only inside this assembly. Equality treats every instance as equal to every
    /// other.
    /// </summary>
    [System.Serializable][System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(ReleasedDebugView))][DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _Rmbfp_released: right_mouse_button_state_fp {
      [DebuggerNonUserCode]
      internal _Rmbfp_released() {
      }
    }
    /// <summary>
    /// Pressed case. It wraps an rmb_maybe_dragging_fp and is the only case equality gives tag 1.
    /// </summary>
    [System.Serializable][System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(PressedDebugView))][DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Rmbfp_pressed_maybe_dragging_fake: right_mouse_button_state_fp
      {
      /// <summary>
      /// Payload compared by Equals. It is hidden from the debugger and exposed through Item and
      /// PressedDebugView.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly rmb_maybe_dragging_fp item;
      [DebuggerNonUserCode]
      internal Rmbfp_pressed_maybe_dragging_fake(rmb_maybe_dragging_fp item) {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)][DebuggerNonUserCode]
      public rmb_maybe_dragging_fp Item {
        [DebuggerNonUserCode]
        get => item;
      }
    }
    
    /// <summary>
    /// Debugger proxy for the released case. It shows no rows because the case holds no data.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class ReleasedDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal right_mouse_button_state_fp._Rmbfp_released _obj;
      [DebuggerNonUserCode]
      public ReleasedDebugView(right_mouse_button_state_fp._Rmbfp_released obj) {
        _obj = obj;
      }
    }
    /// <summary>
    /// Debugger proxy for the pressed case. It shows the payload as one Item row.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class PressedDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake _obj;
      [DebuggerNonUserCode]
      public PressedDebugView(right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)][DebuggerNonUserCode]
      public rmb_maybe_dragging_fp Item {
        [DebuggerNonUserCode]
        get => _obj.item;
      }
    }
  }
}
