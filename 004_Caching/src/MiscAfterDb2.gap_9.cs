using System;
using System.Collections;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Types of MiscAfterDb2 that its files and the later modules use and no file holds (issue 9).
/// </summary>
public static partial class MiscAfterDb2
{
    /// <summary>
    /// What the left mouse button is doing in a file panel: released, or pressed on a tabble, on a
    /// tabble of the tree, on a file, or on the empty area (where it may start a selection
    /// rectangle), or drawing that rectangle.
    /// </summary>
    public abstract class left_mouse_button_state_fp : FsStructural<left_mouse_button_state_fp>
    {
        internal left_mouse_button_state_fp(int tag) : base(tag)
        {
        }

        public static left_mouse_button_state_fp Lmf_released { get; } = new _Lmf_released();
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_dragging_tabble(Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item) => new Lmf_pressed_maybe_dragging_tabble(item);
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_dragging_tabble_tree(Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item) => new Lmf_pressed_maybe_dragging_tabble_tree(item);
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_drawing_file_and_tabble_sel(Point item1, what_to_do_if_i_dont_draw_file_selection item2) => new Lmf_pressed_maybe_drawing_file_and_tabble_sel(item1, item2);
        public static left_mouse_button_state_fp NewLmf_pressed_drawing_file_sel_volatile(Point item1, FSharpList<ctInDbFormat> item2) => new Lmf_pressed_drawing_file_sel_volatile(item1, item2);
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_dragging_file(Tuple<i_file_item, Point, what_to_do_if_i_dont_drag_file2> item) => new Lmf_pressed_maybe_dragging_file(item);

        internal sealed class _Lmf_released : left_mouse_button_state_fp
        {
            internal _Lmf_released() : base(0)
            {
            }
        }

        /// <summary>
        /// Pressed on a tabble: the tabble, the canvas it stands in, and the point of the press.
        /// </summary>
        public sealed class Lmf_pressed_maybe_dragging_tabble : left_mouse_button_state_fp
        {
            internal readonly Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item;

            internal Lmf_pressed_maybe_dragging_tabble(Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item) : base(1)
            {
                this.item = item;
            }
        }

        public sealed class Lmf_pressed_maybe_dragging_tabble_tree : left_mouse_button_state_fp
        {
            internal readonly Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item;

            internal Lmf_pressed_maybe_dragging_tabble_tree(Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item) : base(2)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Pressed where a selection rectangle may start: the point of the press, and what to do
        /// if the button is released before the rectangle is drawn.
        /// </summary>
        public sealed class Lmf_pressed_maybe_drawing_file_and_tabble_sel : left_mouse_button_state_fp
        {
            internal readonly Point item1;
            internal readonly what_to_do_if_i_dont_draw_file_selection item2;

            internal Lmf_pressed_maybe_drawing_file_and_tabble_sel(Point item1, what_to_do_if_i_dont_draw_file_selection item2) : base(3)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        /// <summary>
        /// Drawing the selection rectangle: its starting point, and the files selected when it
        /// started.
        /// </summary>
        public sealed class Lmf_pressed_drawing_file_sel_volatile : left_mouse_button_state_fp
        {
            internal readonly Point item1;
            internal readonly FSharpList<ctInDbFormat> item2;

            internal Lmf_pressed_drawing_file_sel_volatile(Point item1, FSharpList<ctInDbFormat> item2) : base(4)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        public sealed class Lmf_pressed_maybe_dragging_file : left_mouse_button_state_fp
        {
            internal readonly Tuple<i_file_item, Point, what_to_do_if_i_dont_drag_file2> item;

            internal Lmf_pressed_maybe_dragging_file(Tuple<i_file_item, Point, what_to_do_if_i_dont_drag_file2> item) : base(5)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// A press of the right mouse button in a file panel that may turn into a drag. Nothing in
    /// the program creates one yet.
    /// </summary>
    public abstract class rmb_maybe_dragging_fp : FsStructural<rmb_maybe_dragging_fp>
    {
        internal rmb_maybe_dragging_fp(int tag) : base(tag)
        {
        }
    }

    public abstract partial class right_mouse_button_state_fp
    {
        internal static readonly right_mouse_button_state_fp _unique_Rmbfp_released = new _Rmbfp_released();

        public static right_mouse_button_state_fp Rmbfp_released => _unique_Rmbfp_released;
        public static right_mouse_button_state_fp NewRmbfp_pressed_maybe_dragging_fake(rmb_maybe_dragging_fp item) => new Rmbfp_pressed_maybe_dragging_fake(item);
        public int Tag => this is Rmbfp_pressed_maybe_dragging_fake ? 1 : 0;
        public bool IsRmbfp_released => Tag == 0;
        public bool IsRmbfp_pressed_maybe_dragging_fake => Tag == 1;
        public bool Equals(object obj, IEqualityComparer comp) => StructuralUnion.Equals(this, obj as right_mouse_button_state_fp, comp);
        public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public partial class what_to_do_if_i_dont_draw_file_selection
    {
        internal what_to_do_if_i_dont_draw_file_selection(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;
        public static what_to_do_if_i_dont_draw_file_selection Wtdfs_nothing => _unique_Wtdfs_nothing;
        public static what_to_do_if_i_dont_draw_file_selection Wtdfs_show_menu_file_panel => _unique_Wtdfs_show_menu_file_panel;
        public static what_to_do_if_i_dont_draw_file_selection Wtdfs_deselect_all_files => _unique_Wtdfs_deselect_all_files;
        public static what_to_do_if_i_dont_draw_file_selection NewWtdfs_select_or_deselect_file(i_file_item item) => new Wtdfs_select_or_deselect_file(item);
        public static what_to_do_if_i_dont_draw_file_selection NewWtdfs_select_or_deselect_tabble(ISelectableTabble item) => new Wtdfs_select_or_deselect_tabble(item);
        public bool Equals(what_to_do_if_i_dont_draw_file_selection obj) => StructuralUnion.Equals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as what_to_do_if_i_dont_draw_file_selection);
        public bool Equals(object obj, IEqualityComparer comp) => StructuralUnion.Equals(this, obj as what_to_do_if_i_dont_draw_file_selection, comp);
        public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public sealed class Wtdfs_select_or_deselect_file : what_to_do_if_i_dont_draw_file_selection
        {
            internal readonly i_file_item item;

            internal Wtdfs_select_or_deselect_file(i_file_item item) : base(3)
            {
                this.item = item;
            }
        }

        public sealed class Wtdfs_select_or_deselect_tabble : what_to_do_if_i_dont_draw_file_selection
        {
            internal readonly ISelectableTabble item;

            internal Wtdfs_select_or_deselect_tabble(ISelectableTabble item) : base(4)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// Whether tagging a folder added its tabbles at once, and if not, why not.
    /// </summary>
    [Serializable]
    public abstract class increasedTabblesImmediately : IEquatable<increasedTabblesImmediately>, IStructuralEquatable, IComparable<increasedTabblesImmediately>, IComparable, IStructuralComparable
    {
        internal readonly int _tag;

        internal increasedTabblesImmediately(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;
        public static increasedTabblesImmediately NewItiYes(FSharpList<ctInDbFormat> item) => new ItiYes(item);
        public static increasedTabblesImmediately ItiNoBecauseTheirTaggingWasQueued { get; } = new _Nullary(1);
        public static increasedTabblesImmediately ItiNoBecauseUserChoseNotToTag { get; } = new _Nullary(2);
        public static increasedTabblesImmediately ItiNoBecauseNoPermissionToTagInGeneral { get; } = new _Nullary(3);
        public static increasedTabblesImmediately NewItiNoBecauseNoPermission(Tuple<fileInDbFormat, string> item) => new ItiNoBecauseNoPermission(item);
        public static increasedTabblesImmediately NewItiNoBecausePathTooLongForDb(string item) => new ItiNoBecausePathTooLongForDb(item);
        public static increasedTabblesImmediately ItiNoBecauseTaggingFromForbiddenDrive { get; } = new _Nullary(6);

        public bool Equals(increasedTabblesImmediately obj) => StructuralUnion.Equals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as increasedTabblesImmediately);
        public bool Equals(object obj, IEqualityComparer comp) => StructuralUnion.Equals(this, obj as increasedTabblesImmediately, comp);
        public override int GetHashCode() => StructuralUnion.GetHashCode(this, LanguagePrimitives.GenericEqualityComparer);
        public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
        public int CompareTo(increasedTabblesImmediately obj) => obj == null ? 1 : CompareIncreasedTabbles(this, obj, null);
        public int CompareTo(object obj) => CompareTo((increasedTabblesImmediately)obj);
        public int CompareTo(object obj, IComparer comp) => CompareIncreasedTabblesWithComparer(comp, this, obj, (increasedTabblesImmediately)obj, null);

        internal sealed class _Nullary : increasedTabblesImmediately
        {
            internal _Nullary(int tag) : base(tag)
            {
            }
        }

        /// <summary>
        /// Tagged at once: the items whose tabbles grew.
        /// </summary>
        public sealed class ItiYes : increasedTabblesImmediately
        {
            internal readonly FSharpList<ctInDbFormat> item;

            internal ItiYes(FSharpList<ctInDbFormat> item) : base(0)
            {
                this.item = item;
            }
        }

        public sealed class ItiNoBecauseNoPermission : increasedTabblesImmediately
        {
            internal readonly Tuple<fileInDbFormat, string> item;

            internal ItiNoBecauseNoPermission(Tuple<fileInDbFormat, string> item) : base(4)
            {
                this.item = item;
            }
        }

        public sealed class ItiNoBecausePathTooLongForDb : increasedTabblesImmediately
        {
            internal readonly string item;

            internal ItiNoBecausePathTooLongForDb(string item) : base(5)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// How renaming a file or folder on disk ended: done, or why it failed.
    /// </summary>
    public sealed class renameError : FsStructural<renameError>
    {
        private renameError(int tag) : base(tag)
        {
        }

        public static renameError REOk { get; } = new renameError(0);
        public static renameError ReNoPermission { get; } = new renameError(1);
        public static renameError RENotSupportedExc { get; } = new renameError(2);
        public static renameError REFileNotFound { get; } = new renameError(3);
        public static renameError REDirectoryNotFound { get; } = new renameError(4);
        public static renameError REPathTooLong { get; } = new renameError(5);
        public static renameError REIOException { get; } = new renameError(6);
        public static renameError REArgumentException { get; } = new renameError(7);
        public bool IsREOk => _tag == 0;
    }
}
