/*
 * Holds the state types of the file panel's mouse handling and the closures that carry out its
 * asynchronous steps: dragging tabbles and files, paging through the viewer, untagging folders,
 * renaming, building the panel heading, the quick tabble dialog, mail-integration messages,
 * finding moved files and installing an update. The union-like classes keep a numeric case tag,
 * and code that switches on the tag depends on those numbers. Most closures subclass FSharpFunc
 * and do their work only when invoked by an async builder. The quick-dialog handlers share
 * FSharpRef cells for the window, the tabble selector and the result: a handler must set result
 * before it closes the window, and QuickDialogAsyncState reads result once ShowDialog returns. The
 * missing-file search shares one dictionary among its handlers and a cancel flag set when the
 * progress window closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

/// <summary>
/// Types of MiscAfterDb2 that its files and the later modules use.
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
        /// <summary>
        /// Each case passes its own number: 0 released, 1 tabble, 2 tree tabble, 3 maybe selection,
        /// 4 drawing selection, 5 file. Anything that switches on the tag depends on these numbers
        /// staying distinct.
        /// </summary>
        internal left_mouse_button_state_fp(int tag) : base(tag)
        {
        }

        /// <summary>
        /// The released case has no payload, so one shared instance stands for every released
        /// state.
        /// </summary>
        public static left_mouse_button_state_fp Lmf_released { get; } = new _Lmf_released();
        /// <summary>
        /// The factories only wrap their arguments; each call makes a new case object.
        /// </summary>
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_dragging_tabble(Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item) => new Lmf_pressed_maybe_dragging_tabble(item);
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_dragging_tabble_tree(Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item) => new Lmf_pressed_maybe_dragging_tabble_tree(item);
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_drawing_file_and_tabble_sel(Point item1, what_to_do_if_i_dont_draw_file_selection item2) => new Lmf_pressed_maybe_drawing_file_and_tabble_sel(item1, item2);
        public static left_mouse_button_state_fp NewLmf_pressed_drawing_file_sel_volatile(Point item1, FSharpList<ctInDbFormat> item2) => new Lmf_pressed_drawing_file_sel_volatile(item1, item2);
        public static left_mouse_button_state_fp NewLmf_pressed_maybe_dragging_file(Tuple<i_file_item, Point, what_to_do_if_i_dont_drag_file2> item) => new Lmf_pressed_maybe_dragging_file(item);

        /// <summary>
        /// Internal, so outside code gets the released state only through Lmf_released.
        /// </summary>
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
            /// <summary>
            /// Item1 is the pressed tabble, Item2 the canvas it stands in, Item3 the point of the
            /// press in panel coordinates.
            /// </summary>
            internal readonly Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item;

            internal Lmf_pressed_maybe_dragging_tabble(Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, Point> item) : base(1)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Same payload as the panel-tabble case but tag 2, so a press on the side tree is told
        /// apart from a press on a panel tabble; dragTreeTabbleIfMovedFar casts the state to this
        /// class.
        /// </summary>
        public sealed class Lmf_pressed_maybe_dragging_tabble_tree : left_mouse_button_state_fp
        {
            /// <summary>
            /// dragTreeTabbleIfMovedFar measures the mouse distance from Item3 and drags Item1
            /// alone.
            /// </summary>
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
            /// <summary>
            /// The point where the rectangle would be anchored if the mouse moves on.
            /// </summary>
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
            /// <summary>
            /// The selection held when drawing began; it can serve as the base that the rectangle's
            /// selection is combined with.
            /// </summary>
            internal readonly FSharpList<ctInDbFormat> item2;

            internal Lmf_pressed_drawing_file_sel_volatile(Point item1, FSharpList<ctInDbFormat> item2) : base(4)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        /// <summary>
        /// Pressed on a file: the file, the point of the press, and what to do if the button is
        /// released without a drag.
        /// </summary>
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
        /// <summary>
        /// The case number comes from each subclass; RmbPressedOn passes 0.
        /// </summary>
        internal rmb_maybe_dragging_fp(int tag) : base(tag)
        {
        }
    }

    public abstract partial class right_mouse_button_state_fp
    {
        /// <summary>
        /// A single cached instance, so every released right-button state is the same object.
        /// </summary>
        internal static readonly right_mouse_button_state_fp _unique_Rmbfp_released = new _Rmbfp_released();

        public static right_mouse_button_state_fp Rmbfp_released => _unique_Rmbfp_released;
        public static right_mouse_button_state_fp NewRmbfp_pressed_maybe_dragging_fake(rmb_maybe_dragging_fp item) => new Rmbfp_pressed_maybe_dragging_fake(item);
        /// <summary>
        /// True for any value that is not the pressed case, not only for the cached released
        /// instance.
        /// </summary>
        public bool IsRmbfp_released => !(this is Rmbfp_pressed_maybe_dragging_fake);
        /// <summary>
        /// The comparer is ignored; equality falls back to Equals(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        /// <summary>
        /// The hash is computed by StructuralUnion from this value with the comparer given.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
    }

    public partial class what_to_do_if_i_dont_draw_file_selection : FsStructural<what_to_do_if_i_dont_draw_file_selection>
    {
        /// <summary>
        /// The tag goes to the base and is also written to _tag, so reads of _tag see the case
        /// number set here; the two cases below use 3 and 4.
        /// </summary>
        internal what_to_do_if_i_dont_draw_file_selection(int tag) : base(tag)
        {
            _tag = tag;
        }

        public static what_to_do_if_i_dont_draw_file_selection NewWtdfs_select_or_deselect_file(i_file_item item) => new Wtdfs_select_or_deselect_file(item);
        public static what_to_do_if_i_dont_draw_file_selection NewWtdfs_select_or_deselect_tabble(ISelectableTabble item) => new Wtdfs_select_or_deselect_tabble(item);

        /// <summary>
        /// Released without drawing: the file pressed has its selection toggled.
        /// </summary>
        public sealed class Wtdfs_select_or_deselect_file : what_to_do_if_i_dont_draw_file_selection
        {
            internal readonly i_file_item item;

            internal Wtdfs_select_or_deselect_file(i_file_item item) : base(3)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Released without drawing: the tabble pressed has its selection toggled.
        /// </summary>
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
    public abstract class increasedTabblesImmediately
    {
        /// <summary>
        /// Case number: 0 ItiYes, 1 queued, 2 user chose not to, 3 no permission in general, 4 no
        /// permission on a file, 5 path too long, 6 forbidden drive.
        /// </summary>
        internal readonly int _tag;

        internal increasedTabblesImmediately(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;
        public static increasedTabblesImmediately NewItiYes(FSharpList<ctInDbFormat> item) => new ItiYes(item);
        /// <summary>
        /// The payload-free cases share the _Nullary class and differ only by tag, so they are told
        /// apart by Tag or by reference to these static instances, never by their runtime type.
        /// </summary>
        public static increasedTabblesImmediately ItiNoBecauseTheirTaggingWasQueued { get; } = new _Nullary(1);
        public static increasedTabblesImmediately ItiNoBecauseUserChoseNotToTag { get; } = new _Nullary(2);
        public static increasedTabblesImmediately ItiNoBecauseNoPermissionToTagInGeneral { get; } = new _Nullary(3);
        /// <summary>
        /// The folder that could not be tagged, and a string about it.
        /// </summary>
        public static increasedTabblesImmediately NewItiNoBecauseNoPermission(Tuple<fileInDbFormat, string> item) => new ItiNoBecauseNoPermission(item);
        /// <summary>
        /// The path that was too long for the database.
        /// </summary>
        public static increasedTabblesImmediately NewItiNoBecausePathTooLongForDb(string item) => new ItiNoBecausePathTooLongForDb(item);
        public static increasedTabblesImmediately ItiNoBecauseTaggingFromForbiddenDrive { get; } = new _Nullary(6);

        /// <summary>
        /// Only this file can make _Nullary instances; the four static properties are the only
        /// ones.
        /// </summary>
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
            /// <summary>
            /// The items whose tabbles grew when the tagging was done.
            /// </summary>
            internal readonly FSharpList<ctInDbFormat> item;

            internal ItiYes(FSharpList<ctInDbFormat> item) : base(0)
            {
                this.item = item;
            }
        }

        public sealed class ItiNoBecauseNoPermission : increasedTabblesImmediately
        {
            /// <summary>
            /// Item1 is the folder, Item2 the accompanying text.
            /// </summary>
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
        /// <summary>
        /// With the constructor private, the eight static instances below are the only values, tags
        /// 0 to 7.
        /// </summary>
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
        /// <summary>
        /// Only tag 0 means success; UiRenameFileClosure turns each of the other seven into the
        /// text of an error popup.
        /// </summary>
        public bool IsREOk => _tag == 0;
    }

    /// <summary>
    /// How the files of a file panel are sorted.
    /// </summary>
    [Serializable]
    public sealed class file_sort_mode : FsStructural<file_sort_mode>
    {
        /// <summary>
        /// Four instances, tags 0 to 3; InlinesOfFkForFilePanelClosure picks the heading text by
        /// these tags, with 0 falling to the alphabetical default.
        /// </summary>
        private file_sort_mode(int tag) : base(tag)
        {
        }

        public static file_sort_mode Fsm_name { get; } = new file_sort_mode(0);
        public static file_sort_mode Fsm_size { get; } = new file_sort_mode(1);
        public static file_sort_mode Fsm_similarity { get; } = new file_sort_mode(2);
        public static file_sort_mode Fsm_name_desc { get; } = new file_sort_mode(3);
    }

    /// <summary>
    /// The dialog that asks whether a folder is untagged alone or with everything inside it.
    /// </summary>
    public static class UntagDialog
    {
        /// <summary>
        /// Two instances only: 0 untags the folder alone, 1 untags it with everything inside.
        /// </summary>
        public sealed class preference : FsStructural<preference>
        {
            private preference(int tag) : base(tag)
            {
            }

            public static preference UdOnlyThisFolder { get; } = new preference(0);
            public static preference UdRecursively { get; } = new preference(1);
        }
    }

    /// <summary>
    /// Each class holds one renameError and hands it back as an already completed async result.
    /// </summary>
    internal sealed class ReturnNoPermission : AsyncValue<renameError> { internal ReturnNoPermission(renameError e) : base(e) { } }
    internal sealed class ReturnNotSupported : AsyncValue<renameError> { internal ReturnNotSupported(renameError e) : base(e) { } }
    internal sealed class ReturnFileNotFound : AsyncValue<renameError> { internal ReturnFileNotFound(renameError e) : base(e) { } }
    internal sealed class ReturnDirectoryNotFound : AsyncValue<renameError> { internal ReturnDirectoryNotFound(renameError e) : base(e) { } }
    internal sealed class ReturnPathTooLong : AsyncValue<renameError> { internal ReturnPathTooLong(renameError e) : base(e) { } }
    internal sealed class ReturnIOException : AsyncValue<renameError> { internal ReturnIOException(renameError e) : base(e) { } }
    internal sealed class ReturnArgumentException : AsyncValue<renameError> { internal ReturnArgumentException(renameError e) : base(e) { } }

    /// <summary>
    /// Whether a selection entry is the given tabble.
    /// </summary>
    internal sealed class SelectionMatchesTabble : FSharpFunc<TabbleSelection, bool>
    {
        /// <summary>
        /// The tabble whose key the selection entries are compared with.
        /// </summary>
        public ISelectableTabble ist;

        internal SelectionMatchesTabble(ISelectableTabble ist)
        {
            this.ist = ist;
        }

        /// <summary>
        /// The keys are compared with F# generic equality, so two distinct key objects with equal
        /// contents match.
        /// </summary>
        public override bool Invoke(TabbleSelection sa)
        {
            return sa.sa_ak.Equals(ist.ist_ak, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    internal sealed partial class InlineListHolder
    {
        internal InlineListHolder(FSharpList<Inline> value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the activation at once with the stored list; there is no asynchronous wait.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt)
        {
            return AsyncActivation<FSharpList<Inline>>.Success(ctxt, value);
        }
    }

    internal sealed partial class EmptyAsyncFactory
    {
        /// <summary>
        /// After a drag the left button is up again.
        /// </summary>
        public override FSharpAsync<left_mouse_button_state_fp> Invoke(Unit unitVar)
        {
            // Whatever the drag ended with, the left button state after it is the released
            // instance.
            return AsyncPrimitives.MakeAsync(new ReturnStateSuccess(left_mouse_button_state_fp.Lmf_released));
        }
    }

    /// <summary>
    /// Starts dragging the tabbles selected in the panel: they travel as an AkDataObject, and a
    /// failed drag shows the error popup.
    /// </summary>
    internal sealed class DragTabblesStart : FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>>
    {
        public wnd_file_panel fp;
        public MouseEventArgs e;
        public what_canvas_to_put_tabble_into wctpti;
        public ISelectableTabble ist;

        internal DragTabblesStart(wnd_file_panel fp, MouseEventArgs e, what_canvas_to_put_tabble_into wctpti, ISelectableTabble ist)
        {
            this.fp = fp;
            this.e = e;
            this.wctpti = wctpti;
            this.ist = ist;
        }

        public override FSharpAsync<left_mouse_button_state_fp> Invoke(Unit unitVar)
        {
            // Every entry of fp.sas goes into the drag, not only the pressed tabble, so dragging
            // one tabble of a selection carries the whole selection in its order, each with its
            // key, parent and data.
            FSharpList<akAndParent> aks = ListModule.Map(FSharpFunc<TabbleSelection, akAndParent>.FromConverter(sa => new akAndParent(sa.sa_ak, sa.sa_ist.istParent, sa.sa_ist.ist_dat)), fp.sas);
            // The format of the data is the AkDataObject type, so a drop target reads it back by
            // that type; applications outside the program do not understand it.
            return dragAndGetState(fp, new DataObject(typeof(AkDataObject), new AkDataObject(aks)), "drag-tabbles-fp");
        }
    }

    /// <summary>
    /// Starts dragging the files selected in the panel, as a list of paths.
    /// </summary>
    internal sealed class DragFilesStart : FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>>
    {
        public wnd_file_panel fp;
        public MouseEventArgs e;
        public i_file_item ifi;

        internal DragFilesStart(wnd_file_panel fp, MouseEventArgs e, i_file_item ifi)
        {
            this.fp = fp;
            this.e = e;
            this.ifi = ifi;
        }

        public override FSharpAsync<left_mouse_button_state_fp> Invoke(Unit unitVar)
        {
            // Only file items become paths; other selected items are left out, and with none the
            // drag carries an empty array.
            List<string> paths = new List<string>();
            foreach (ctInDbFormat ct in fp.selected_cts)
            {
                if (ct is ctInDbFormat.CtFile)
                {
                    paths.Add(((ctInDbFormat.CtFile)ct).Item.fiPath);
                }
            }
            // FileDrop is the standard file-list format, so Explorer and other programs can accept
            // the drop.
            return dragAndGetState(fp, new DataObject(DataFormats.FileDrop, paths.ToArray()), "drag-files-fp");
        }
    }

    /// <summary>
    /// Runs the drag and drop of data out of the panel; a crash during it is reported and the
    /// drag counts as failed.
    /// </summary>
    internal static FSharpAsync<left_mouse_button_state_fp> dragAndGetState(wnd_file_panel fp, DataObject data, string crashId)
    {
        // The drag is wrapped in a function so that it starts only when the async runs; DoDragDrop
        // blocks until the drop ends.
        FSharpFunc<Unit, FSharpAsync<Unit>> drag = FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            // All three effects are allowed; the drop target picks which one happens.
            DragDrop.DoDragDrop(fp, data, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        });
        // crashId tells the crash report which kind of drag failed; the continuation handles both
        // success and failure, and a failure shows the drop-failure popup.
        return AsyncPrimitives.MakeAsync(new BindSuccessOrFailureContinuation(Misc.ifCrashSendCrashReportAndStayAlive(crashId, drag), DropFailurePopupHandler.Instance));
    }

    /// <summary>
    /// A move while a tabble of the tree is pressed: far enough from the press point, the tabble is
    /// dragged alone; else the state stays as it is.
    /// </summary>
    internal static FSharpAsync<left_mouse_button_state_fp> dragTreeTabbleIfMovedFar(Point new_pos_fp, wnd_file_panel fp, MouseEventArgs e, left_mouse_button_state_fp state, Unit unitVar)
    {
        // The cast assumes the caller has already matched the tree case; any other state throws
        // InvalidCastException here.
        left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_tabble_tree pressed = (left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_tabble_tree)state;
        ISelectableTabble ist = pressed.item.Item1;
        // 13 device-independent units: pressed at (10,10) and moved to (20,20), the distance is
        // about 14.14 and the drag starts; moved to (19,18), it is about 12.04 and nothing
        // happens.
        if (Point.Subtract(pressed.item.Item3, new_pos_fp).Length > 13.0)
        {
            // A one-item list, only the tree tabble pressed, unlike DragTabblesStart, which takes
            // the whole panel selection.
            FSharpList<akAndParent> aks = FSharpList<akAndParent>.Cons(new akAndParent(ist.ist_ak, ist.istParent, ist.ist_dat), FSharpList<akAndParent>.Empty);
            return dragAndGetState(fp, new DataObject(typeof(AkDataObject), new AkDataObject(aks)), "drag-tabble-tree-fp");
        }
        // The state is handed back unchanged, so later moves still measure from the original press
        // point.
        return AsyncPrimitives.MakeAsync(new ReturnStateValue(state));
    }

    internal sealed partial class AsyncBindContinuation
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    /// <summary>
    /// Shows in the viewer the item before ifi in the file panel that can be shown, skipping the
    /// files that cannot be previewed or no longer exist.
    /// </summary>
    internal static FSharpAsync<Unit> aggiorna_viewer_col_prevItem<T>(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, i_file_item ifi)
    {
        // The work is done by LoadItemsStep, which runs only when the async is started.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadItemsStep<T>(vi, fp, aggiorna_pic_nel_viewer, ifi));
    }

    /// <summary>
    /// Shows in the viewer the item after ifi in the file panel that can be shown; at the last
    /// item the viewer stays where it is.
    /// </summary>
    internal static FSharpAsync<Unit> aggiorna_viewer_col_nextItem<T>(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, i_file_item ifi)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // Delay makes the item list be read again on each start; TryWith wraps the whole chain,
        // recursive calls included, so any exception ends in HandleViewerError.
        return async.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => async.TryWith(async.Bind(Misc.allIfisInFp(fp), FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>>.FromConverter(ifis =>
        {
            // FindIndex throws when ifi is no longer in the panel, and that exception reaches
            // HandleViewerError. With 5 items and ifi at index 4, indexOfNext is 5, which is not
            // less than 5, so the last-item popup shows.
            int indexOfNext = ListModule.FindIndex(new FileItemEqualityPredicate(ifi), ifis) + 1;
            if (indexOfNext >= ifis.Length)
            {
                popup.showPopup(sd(Resource1.infoLong), "You have reached the last item.", FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                return async.Zero();
            }
            // Indexing an F# list walks it from the head.
            i_file_item nextIfi = ifis[indexOfNext];
            ctInDbFormat.CtFile ctFile = nextIfi.ifi_ct as ctInDbFormat.CtFile;
            // Items that are not files, and folders, are shown directly, without the preview and
            // existence checks.
            if (ctFile == null || ctFile.Item.fiIsDir)
            {
                return RefreshViewerForItem(vi, fp, aggiorna_pic_nel_viewer, nextIfi);
            }
            fileInDbFormat fi = ctFile.Item;
            // The file is shown only if it both exists and can be previewed; otherwise the method
            // calls itself from that item. The recursion stops at a showable item or at the
            // last-item popup, and each step reads the panel's item list again.
            return async.Bind(MiscBeforeDb.fileSupportedForPreview(fi.fiPath), FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(supported =>
                async.Bind(async.Delay(new FileExistsCheck(fi)), FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(exists =>
                    exists && supported ? RefreshViewerForItem(vi, fp, aggiorna_pic_nel_viewer, nextIfi) : aggiorna_viewer_col_nextItem(vi, fp, aggiorna_pic_nel_viewer, nextIfi)))));
        })), FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(HandleViewerError))));
    }

    /// <summary>
    /// Shows ifi in the viewer.
    /// </summary>
    internal static FSharpAsync<Unit> RefreshViewerForItem<T>(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, i_file_item ifi)
    {
        // vi.ifi is set first, so the next prev or next step starts from the item shown here.
        vi.ifi = ifi;
        // The null second argument is F# None for the option of T.
        FSharpFunc<ctInDbFormat, FSharpOption<T>>.InvokeFast(aggiorna_pic_nel_viewer, ifi.ifi_ct, null, vi.dpImmagini, vi.svImmagini, FSharpOption<Window>.Some(vi));
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Returns Zero, so after logging and the popup the error goes no further and the viewer stays
    /// open.
    /// </summary>
    internal static FSharpAsync<Unit> HandleViewerError(Exception x)
    {
        myLog.logPrint("image viewer: " + x.Message, null, false);
        popup.showPopupNoLists(sd(Resource1.error), x.Message, popupKind.PkNormal, Misc.popupColor.PopupColorError);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal sealed partial class UntagResultHandler
    {
        public FSharpList<phTag> akStrL;

        internal UntagResultHandler(FSharpList<phTag> akStrL)
        {
            this.akStrL = akStrL;
        }
    }

    /// <summary>
    /// The folder itself was untagged: the items that lost tabbles are the result.
    /// </summary>
    internal sealed class AfterUntagContinuation : FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.untagFolderResult>>
    {
        public FSharpList<ctInDbFormat> _ctsWhichLostTags;

        internal AfterUntagContinuation(FSharpList<ctInDbFormat> _ctsWhichLostTags)
        {
            this._ctsWhichLostTags = _ctsWhichLostTags;
        }

        public override FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> Invoke(Unit unitVar)
        {
            // The result of untagging the folder alone: the non-recursive case, Ok with the items
            // that lost tags.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(dbFunctionsWithTransactions.untagFolderResult.NewUfNonRec(dbFunctionsWithTransactions.untagResultSingleFile.NewUrOk(_ctsWhichLostTags)));
        }
    }

    internal sealed partial class PendingFolderName
    {
        /// <summary>
        /// The question asked for the folder: the tags to remove and the folder they are removed
        /// from.
        /// </summary>
        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            // Tag names are joined with ", ": tags a and b on folder C:\x give the untag word,
            // then " a, b: C:\x".
            string tags = ListUtils.aggregateStringList(", ", ListModule.Map(FSharpFunc<phTag, string>.FromConverter(t => t.pgName), akStrL));
            return AsyncPrimitives.MakeAsync(new StringSuccessResult(sd(Resource1.untag) + " " + tags + ": " + folder.fiPath));
        }
    }

    /// <summary>
    /// Untags a folder as chosen for it, or asks: Yes untags it with everything inside, No only the
    /// folder, Cancel nothing (None). The choice holds for this folder only.
    /// </summary>
    internal sealed class UntagRecursivelyDialogClosure : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>>
    {
        public fileInDbFormat folder;
        public FSharpOption<UntagDialog.preference> whatToDoForThisFolder;
        public int howManyFoldersRemain;
        public FSharpList<phTag> akStrL;
        public Window owner;

        internal UntagRecursivelyDialogClosure(fileInDbFormat folder, FSharpOption<UntagDialog.preference> whatToDoForThisFolder, int howManyFoldersRemain, FSharpList<phTag> akStrL, Window owner)
        {
            this.folder = folder;
            this.whatToDoForThisFolder = whatToDoForThisFolder;
            this.howManyFoldersRemain = howManyFoldersRemain;
            this.akStrL = akStrL;
            this.owner = owner;
        }

        public override FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Whatever preference is used, the pair carries the original whatToDoForThisFolder, so
            // after the dialog the second element is None and the next folder is asked again.
            FSharpFunc<UntagDialog.preference, FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>> untag = FSharpFunc<UntagDialog.preference, FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>>.FromConverter(pref =>
                async.Bind(UntagFolderAsync(folder, akStrL, pref), FSharpFunc<dbFunctionsWithTransactions.untagFolderResult, FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>>.FromConverter(r =>
                    async.Return(FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>.Some(Tuple.Create(r, whatToDoForThisFolder))))));
            // With a preference given, the folder is untagged at once and no dialog appears.
            if (whatToDoForThisFolder != null)
            {
                return untag.Invoke(whatToDoForThisFolder.Value);
            }
            // The question text is built first; the message box is shown only after disp()
            // completes.
            return async.Bind(async.Delay(new PendingFolderName(folder, akStrL)), FSharpFunc<string, FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>>.FromConverter(question =>
                async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>>.FromConverter(_ =>
                {
                    MessageBoxResult answer = TaggerLibCSharp.MessageBox.Show(question, sd(Resource1.untag), owner, MessageBoxButton.YesNoCancel);
                    if (answer == MessageBoxResult.Yes)
                    {
                        return untag.Invoke(UntagDialog.preference.UdRecursively);
                    }
                    if (answer == MessageBoxResult.No)
                    {
                        return untag.Invoke(UntagDialog.preference.UdOnlyThisFolder);
                    }
                    // Cancel, or closing the box, yields None and untags nothing.
                    return async.Return<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>(null);
                }))));
        }
    }

    /// <summary>
    /// Renames a file or folder on disk and queues the change of its path for the database; an
    /// exception of the rename becomes the renameError that tells why.
    /// </summary>
    internal sealed class RenameCoreClosure : FSharpFunc<Unit, FSharpAsync<renameError>>
    {
        public fileInDbFormat file_old;
        public string fpath_new_inDbFormat;
        public FSharpOption<wnd_file_panel> fp;

        internal RenameCoreClosure(fileInDbFormat file_old, string fpath_new_inDbFormat, FSharpOption<wnd_file_panel> fp)
        {
            this.file_old = file_old;
            this.fpath_new_inDbFormat = fpath_new_inDbFormat;
            this.fp = fp;
        }

        public override FSharpAsync<renameError> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Delay puts the move inside the async, so its exceptions reach the TryWith below
            // rather than the caller.
            FSharpAsync<renameError> rename = async.Delay(FSharpFunc<Unit, FSharpAsync<renameError>>.FromConverter(_ =>
            {
                // The choice between Directory.Move and File.Move follows the database flag
                // fiIsDir, not a check of the disk.
                if (file_old.fiIsDir)
                {
                    Directory.Move(file_old.fiPath, fpath_new_inDbFormat);
                }
                else
                {
                    File.Move(file_old.fiPath, fpath_new_inDbFormat);
                }
                // The path change is queued for the database only after the move on disk
                // succeeded; if the move throws, the database is left alone.
                Misc.renamePart2UpdateDb(file_old, fpath_new_inDbFormat);
                return async.Return(renameError.REOk);
            }));
            // MapRenameException turns the exception into the matching renameError, so this async
            // always ends with a value.
            return async.TryWith(rename, FSharpFunc<Exception, FSharpAsync<renameError>>.FromConverter(MapRenameException));
        }
    }

    /// <summary>
    /// Renames a file or folder and tells with a popup why it could not be done.
    /// </summary>
    internal sealed class UiRenameFileClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public fileInDbFormat file_old;
        public string fpath_new_inDbFormat;
        public FSharpOption<wnd_file_panel> fp;

        internal UiRenameFileClosure(fileInDbFormat file_old, string fpath_new_inDbFormat, FSharpOption<wnd_file_panel> fp)
        {
            this.file_old = file_old;
            this.fpath_new_inDbFormat = fpath_new_inDbFormat;
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(renameCore(file_old, fpath_new_inDbFormat, fp), FSharpFunc<renameError, FSharpAsync<Unit>>.FromConverter(res =>
            {
                if (!res.IsREOk)
                {
                    string text;
                    // Two or more cases share a message, for example file and folder not found;
                    // REIOException, and any case not listed, falls to the last branch and shows
                    // only the old path.
                    if (res.Equals(renameError.ReNoPermission))
                    {
                        text = sd(Resource1.noPermissionToPerformAction);
                    }
                    else if (res.Equals(renameError.REFileNotFound) || res.Equals(renameError.REDirectoryNotFound))
                    {
                        text = sd(Resource1.notFoundGeneric);
                    }
                    else if (res.Equals(renameError.REArgumentException) || res.Equals(renameError.RENotSupportedExc))
                    {
                        text = sd(Resource1.Thegivenfilenamecontainsinvalidcharacters);
                    }
                    else if (res.Equals(renameError.REPathTooLong))
                    {
                        text = sd(Resource1.someFileHasNotBeenUpdatedPathTooLong);
                    }
                    else
                    {
                        text = file_old.fiPath;
                    }
                    popup.showPopupNoLists(sd(Resource1.error), text, popupKind.PkNormal, Misc.popupColor.PopupColorError);
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
        }
    }

    /// <summary>
    /// Asks a new name for a file, folder, web link or generic item, and renames it.
    /// </summary>
    internal sealed class UiRenameCtClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ctInDbFormat ct0;
        public FSharpOption<wnd_file_panel> mfp;

        internal UiRenameCtClosure(ctInDbFormat ct0, FSharpOption<wnd_file_panel> mfp)
        {
            this.ct0 = ct0;
            this.mfp = mfp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                wnd_rename_file wnd = new wnd_rename_file();
                wnd.txt_name.Text = Misc.getNameOfLogicalTaggable(ct0);
                wnd.txt_name.SelectAll();
                // ok turns true only through the OK button; closing the window any other way
                // leaves it false and nothing is renamed.
                bool ok = false;
                wnd.btnOk.Click += (s, ea) => { ok = true; wnd.Close(); };
                // With no panel, the dialog has no owner.
                if (mfp != null)
                {
                    wnd.Owner = mfp.Value;
                }
                wnd.ShowDialog();
                if (!ok)
                {
                    return async.Zero();
                }
                // Delay runs ApplyRenameFromDialog inside TryWith, so its exceptions reach
                // HandleRenameArgumentError instead of the caller.
                return async.TryWith(async.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ => ApplyRenameFromDialog(ct0, mfp, wnd, null))), FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(HandleRenameArgumentError));
            }));
        }
    }

    /// <summary>
    /// A generic item got a new name: the file panels show it again.
    /// </summary>
    internal sealed class GenRenamedContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string name_new;
        public logicalGeneric g;

        internal GenRenamedContinuation(string name_new, logicalGeneric g)
        {
            this.name_new = name_new;
            this.g = g;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A new record with the same command line and owner and only the name changed.
            logicalGeneric renamed = new logicalGeneric(g.lgCommandLine, g.lgIdUserOwner, name_new);
            // The renamed item is pushed onto the global list the panel updater reads.
            return queueForFilePanels(() => Misc.gGensToUpdateInFpanelsBecauseRenamed = FSharpList<Misc.genRenameData>.Cons(new Misc.genRenameData(renamed), Misc.gGensToUpdateInFpanelsBecauseRenamed));
        }
    }

    /// <summary>
    /// Queues, under the lock, what the file panels are to show again, and wakes their updater.
    /// </summary>
    private static FSharpAsync<Unit> queueForFilePanels(Action queue)
    {
        // The queuing and the wake-up run together inside critSec; ZeroAsyncFactory continues with
        // nothing.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(critSec(FSharpFunc<Unit, Unit>.FromConverter(_ =>
        {
            queue();
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            // null is F# unit.
            return null;
        })), ZeroAsyncFactory.Shared);
    }

    /// <summary>
    /// A web link got a new name: the file panels show it again.
    /// </summary>
    internal sealed class UrlRenamedContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string name_new;
        public logicalUrl url;

        internal UrlRenamedContinuation(string name_new, logicalUrl url)
        {
            this.name_new = name_new;
            this.url = url;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Same address and owner, new name.
            logicalUrl renamed = new logicalUrl(url.luUrl, url.luIdUserOwner, name_new);
            return queueForFilePanels(() => Misc.gUrlsToUpdateInFpanelsBecauseRenamed = FSharpList<Misc.urlRenameData>.Cons(new Misc.urlRenameData(renamed), Misc.gUrlsToUpdateInFpanelsBecauseRenamed));
        }
    }

    /// <summary>
    /// Marks as selected every tabble of the file panel that the selection holds, and the others as
    /// not selected.
    /// </summary>
    internal sealed class UpdateTabblesSelectionClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<TabbleSelection> sel_searches;
        public wnd_file_panel fp;

        internal UpdateTabblesSelectionClosure(FSharpList<TabbleSelection> sel_searches, wnd_file_panel fp)
        {
            this.sel_searches = sel_searches;
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                // The walk starts at the panel itself, so every tabble in its visual tree is
                // updated.
                updateSelectedStateIn(fp);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
        }

        private void updateSelectedStateIn(DependencyObject d)
        {
            ISelectableTabble ist = d as ISelectableTabble;
            if (ist != null)
            {
                UpdateSelectedState(sel_searches, ist);
            }
            // Recursion over every visual child reaches tabbles nested at any depth.
            int n = VisualTreeHelper.GetChildrenCount(d);
            for (int i = 0; i < n; i++)
            {
                updateSelectedStateIn(VisualTreeHelper.GetChild(d, i));
            }
        }
    }

    /// <summary>
    /// A move of the mouse in the file panel: the state of the left button moves on, and while the
    /// selection rectangle is drawn the rectangle and the selection follow the mouse.
    /// </summary>
    internal sealed class OnMouseMovedFpClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public MouseEventArgs e;
        public wnd_file_panel fp;

        internal OnMouseMovedFpClosure(MouseEventArgs e, wnd_file_panel fp)
        {
            this.e = e;
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // The position is read in panel coordinates, the same space as the press points stored
            // in the button states.
            Point new_pos_fp = e.GetPosition(fp);
            // The new state is computed first, then stored under critSec, and only then is the
            // position saved.
            return async.Bind(calcNewStateLeft(new_pos_fp, fp, e), FSharpFunc<left_mouse_button_state_fp, FSharpAsync<Unit>>.FromConverter(newStateLeft =>
                async.Bind(critSec(new SetLeftMouseStateAction(newStateLeft)), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    FSharpAsync<Unit> setPos = async.Delay(new SetOldMousePosAsync(fp, new_pos_fp));
                    // Only while the rectangle is being drawn is it redrawn, and setPos runs after
                    // that redraw, so the stored old position is replaced only once the rectangle
                    // has been updated.
                    if (newStateLeft is left_mouse_button_state_fp.Lmf_pressed_drawing_file_sel_volatile)
                    {
                        return async.Bind(UpdateSelectionRectangle(e, fp, newStateLeft, null), new ReturnComputation2(setPos));
                    }
                    return setPos;
                }))));
        }
    }

    /// <summary>
    /// The inlines that name a tabble, in bold.
    /// </summary>
    internal sealed class TabbleInlinesClosure : FSharpFunc<Unit, FSharpAsync<FSharpList<Inline>>>
    {
        public userData uid;
        public phTabble ak;

        internal TabbleInlinesClosure(userData uid, phTabble ak)
        {
            this.uid = uid;
            this.ak = ak;
        }

        public override FSharpAsync<FSharpList<Inline>> Invoke(Unit unitVar)
        {
            // The readable name of the tabble, in bold.
            Run name = new Run(Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, ak));
            name.FontWeight = FontWeights.Bold;
            return AsyncPrimitives.MakeAsync(new AsyncInlineValue(FSharpList<Inline>.Cons(name, FSharpList<Inline>.Empty)));
        }
    }

    /// <summary>
    /// The heading of a file panel: what the panel shows, then how its files are sorted; a right
    /// click on the sort opens the menu that changes it.
    /// </summary>
    internal sealed class InlinesOfFkForFilePanelClosure<a> : FSharpFunc<Unit, FSharpAsync<FSharpList<Inline>>> where a : wnd_file_panel
    {
        public a fp;
        public FSharpFunc<ContextMenu, FSharpFunc<a, Unit>> fillFileSortMenu;
        public formula_key fk;
        public userData uid;

        internal InlinesOfFkForFilePanelClosure(a fp, FSharpFunc<ContextMenu, FSharpFunc<a, Unit>> fillFileSortMenu, formula_key fk, userData uid)
        {
            this.fp = fp;
            this.fillFileSortMenu = fillFileSortMenu;
            this.fk = fk;
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<Inline>> Invoke(Unit unitVar)
        {
            string sortName;
            // Tag 1 shows the size text, 2 the similarity text, 3 name descending; 0 and any other
            // tag show alphabetical.
            switch (g_file_sort_mode.Tag)
            {
                case 1:
                    sortName = sd(Resource1.size);
                    break;
                case 2:
                    sortName = sd(Resource1.String47_r);
                    break;
                case 3:
                    sortName = sd(Resource1.nameDescending);
                    break;
                default:
                    sortName = sd(Resource1.alphabetical_r);
                    break;
            }
            // For example "  (size)"; this run is the one that opens the sort menu.
            Run sortRun = new Run("  (" + sortName + ")");
            AttachFileSortMenu(fp, fillFileSortMenu, sortRun);
            FSharpList<Inline> sort_string = FSharpList<Inline>.Cons(sortRun, FSharpList<Inline>.Empty);
            // A single tabble key builds its inlines directly; any other formula key goes through
            // BuildInlinesOfFormulaKey, which loads each tabble's bold name with
            // LoadInlinesForTabble.
            if (fk is formula_key.FkTabble)
            {
                return BuildFormulaKeyInlines(fk, uid, sort_string, null);
            }
            return BuildInlinesOfFormulaKey(fk, uid, sort_string, FSharpFunc<phTabble, FSharpAsync<FSharpList<Inline>>>.FromConverter(ak => LoadInlinesForTabble(uid, ak)), null);
        }
    }

    /// <summary>
    /// A right click on the sort of the heading opens the menu of the sorts.
    /// </summary>
    internal sealed class FileSortMenuClickHandler<a> where a : wnd_file_panel
    {
        public a fp;
        public FSharpFunc<ContextMenu, FSharpFunc<a, Unit>> fillFileSortMenu;

        internal FileSortMenuClickHandler(a fp, FSharpFunc<ContextMenu, FSharpFunc<a, Unit>> fillFileSortMenu)
        {
            this.fp = fp;
            this.fillFileSortMenu = fillFileSortMenu;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // A new menu on each click, filled by the caller's function for this panel.
            ContextMenu cm = new ContextMenu();
            FSharpFunc<ContextMenu, a>.InvokeFast(fillFileSortMenu, cm, fp);
            cm.IsOpen = true;
            // Handled stops the click from reaching the elements behind the run.
            ea.Handled = true;
        }
    }

    internal sealed class InlineMouseEnterHandler
    {
        public Inline u;

        internal InlineMouseEnterHandler(Inline u)
        {
            this.u = u;
        }

        internal void Invoke(object s, MouseEventArgs ea)
        {
            // Underlined while the mouse is over it, as a cue that it can be clicked.
            u.TextDecorations = TextDecorations.Underline;
        }
    }

    internal sealed class InlineMouseLeaveHandler<a> where a : wnd_file_panel
    {
        public a fp;
        public Inline u;

        internal InlineMouseLeaveHandler(a fp, Inline u)
        {
            this.fp = fp;
            this.u = u;
        }

        internal void Invoke(object s, MouseEventArgs ea)
        {
            // The underline goes away when the mouse leaves.
            u.TextDecorations = null;
        }
    }

    /// <summary>
    /// Joins the inlines of all the atoms of a combination with "and", after the lead-in of the
    /// file panel and before the sort.
    /// </summary>
    internal sealed class AllInlinesBuilder : FSharpFunc<FSharpList<FSharpList<Inline>>, FSharpAsync<FSharpList<Inline>>>
    {
        public FSharpList<Inline> sort_string;
        public FSharpFunc<FSharpList<Inline>, FSharpFunc<FSharpList<Inline>, FSharpList<Inline>>> concatWithAnd;

        internal AllInlinesBuilder(FSharpList<Inline> sort_string, FSharpFunc<FSharpList<Inline>, FSharpFunc<FSharpList<Inline>, FSharpList<Inline>>> concatWithAnd)
        {
            this.sort_string = sort_string;
            this.concatWithAnd = concatWithAnd;
        }

        public override FSharpAsync<FSharpList<Inline>> Invoke(FSharpList<FSharpList<Inline>> inlines)
        {
            // The atom lists are combined by ListUtils.aggrega with concatWithAnd, then
            // PrefixedInlinesAsync adds the lead-in and the sort.
            return new PrefixedInlinesAsync(sort_string).Invoke(ListUtils.aggrega(concatWithAnd, inlines));
        }
    }

    /// <summary>
    /// Picks tabbles in a quick dialog: the window chosen by the purpose, with the typed text
    /// filtering its list; the tabbles picked, or None when the dialog is cancelled.
    /// </summary>
    public static FSharpAsync<FSharpOption<FSharpList<phTabble>>> uiChooseTabblesGeneralPurpose<a, b, c, d>(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurposeWindowType purpose, FSharpFunc<compact_sort, FSharpFunc<c, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat, FSharpRef<Size> size_quick_open, Window parent, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick, FSharpFunc<a, FSharpFunc<b, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<d>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2, FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<c, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly, c uid)
    {
        // Delay makes the dialog be built afresh on each start of the async.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new QuickOpenDialogInvoker<a, b, c, d>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, purpose, computeOrderedTabblesForQuickFlat, size_quick_open, parent, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, uid));
    }

    internal sealed partial class QuickDialogState<a, b>
    {
        internal QuickDialogState(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<a, FSharpFunc<b, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpRef<windowWithTabbleSelector> wndTs, FSharpRef<Window> wnd, che_cosa_sto_digitando_da_tastiera KeyboardTyping)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.wndTs = wndTs;
            this.wnd = wnd;
            this.KeyboardTyping = KeyboardTyping;
        }

        /// <summary>
        /// The text of the dialog changed: what is being typed is recorded, then the list is
        /// rebuilt for it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A new critical-section step is made for each change, with the same shared refs and
            // typing mode.
            return new QuickDialogCriticalSection<a, b>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, onTextChangedInQuickDialog_RebuildList, wndTs, wnd, KeyboardTyping).Invoke(null);
        }
    }

    internal sealed class QuickTextChangedHandler<a, b>
    {
        public QuickDialogState<a, b> state;

        internal QuickTextChangedHandler(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<a, FSharpFunc<b, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpRef<windowWithTabbleSelector> wndTs, FSharpRef<Window> wnd, che_cosa_sto_digitando_da_tastiera KeyboardTyping)
        {
            // The state is built once per handler and reused for every text change.
            state = new QuickDialogState<a, b>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, onTextChangedInQuickDialog_RebuildList, wndTs, wnd, KeyboardTyping);
        }

        internal void Invoke(object s, TextChangedEventArgs ea)
        {
            // Starts and returns at once: each change starts its own run, without waiting for an
            // earlier one.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(state)), null);
        }
    }

    internal sealed class QuickDialogCloser : FSharpFunc<Unit, Unit>
    {
        public FSharpRef<Window> window;

        internal QuickDialogCloser(FSharpRef<Window> window)
        {
            this.window = window;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // The ref is read at call time, so the window stored in it when the call happens is
            // the one closed.
            window.contents.Close();
            return null;
        }
    }

    internal sealed class KeyHandlerAttacher : FSharpFunc<KeyEventHandler, Unit>
    {
        public FSharpRef<Window> window;

        internal KeyHandlerAttacher(FSharpRef<Window> window)
        {
            this.window = window;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            // PreviewKeyDown tunnels, so the window gets keys before the text box inside it.
            window.contents.PreviewKeyDown += eventDelegate;
            return null;
        }
    }

    internal sealed class KeyHandlerDetacher : FSharpFunc<KeyEventHandler, Unit>
    {
        public FSharpRef<Window> window;

        internal KeyHandlerDetacher(FSharpRef<Window> window)
        {
            this.window = window;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            window.contents.PreviewKeyDown -= eventDelegate;
            return null;
        }
    }

    internal sealed class KeyHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        internal static readonly KeyHandlerFactory Instance = new KeyHandlerFactory();

        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            // Turns the curried F# callback into a WPF delegate.
            return (s, ea) => FSharpFunc<object, KeyEventArgs>.InvokeFast(callback, s, ea);
        }
    }

    /// <summary>
    /// A key in the dialog: the key handling of the quick dialogs decides; the main action closes
    /// the dialog with the tabbles picked.
    /// </summary>
    internal sealed class QuickKeyDownHandler<c>
    {
        public FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick;
        public c uid;
        public FSharpRef<windowWithTabbleSelector> wndTs;
        public FSharpRef<Window> window;
        public FSharpRef<quick_dialog_result> result;
        public FSharpFunc<Unit, Unit> closeDialog;

        internal QuickKeyDownHandler(FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick, c uid, FSharpRef<windowWithTabbleSelector> wndTs, FSharpRef<Window> window, FSharpRef<quick_dialog_result> result, FSharpFunc<Unit, Unit> closeDialog)
        {
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.uid = uid;
            this.wndTs = wndTs;
            this.window = window;
            this.result = result;
            this.closeDialog = closeDialog;
        }

        internal void Invoke(object s, KeyEventArgs ea)
        {
            // mainAction only runs if onTextBoxKeyDownQuick runs it; it sets the result before
            // closing, so QuickDialogAsyncState finds the main action once ShowDialog returns.
            FSharpAsync<Unit> mainAction = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                result.contents = quick_dialog_result.Qdr_main_action;
                window.contents.Close();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
            // The arguments are the key, the selector, two true flags, the window, then the main
            // action, the tag arrange mode, the close function and the user.
            FSharpAsync<Unit> a = FSharpFunc<KeyEventArgs, uc_quick_tabble_selector>.InvokeFast(onTextBoxKeyDownQuick, ea, wndTs.contents.ts, true, true, window.contents).Invoke(mainAction).Invoke(gArrangeModeQuickTag).Invoke(closeDialog).Invoke(uid);
            // Fire and forget: errors other than cancellation go to the crash report.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    internal class OkClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button button;

        internal OkClickAttacher(Button button)
        {
            this.button = button;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            button.Click += eventDelegate;
            return null;
        }
    }

    internal class OkClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button button;

        internal OkClickDetacher(Button button)
        {
            this.button = button;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            button.Click -= eventDelegate;
            return null;
        }
    }

    internal static class OkClickHandlerFactory
    {
        /// <summary>
        /// The same factory instance as the shared routed-event one.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory Instance = RoutedEventHandlerFactory.Instance;
    }

    /// <summary>
    /// OK closes the dialog with the tabbles picked.
    /// </summary>
    internal sealed class OkClickHandler
    {
        public FSharpRef<Window> window;
        public FSharpRef<quick_dialog_result> result;

        internal OkClickHandler(FSharpRef<Window> window, FSharpRef<quick_dialog_result> result)
        {
            this.window = window;
            this.result = result;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // The result must be set before Close, since the code after ShowDialog reads it.
            result.contents = quick_dialog_result.Qdr_main_action;
            window.contents.Close();
        }
    }

    internal sealed class MenuMouseAttacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Button button;

        internal MenuMouseAttacher(Button button)
        {
            this.button = button;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // The preview event, so this handler runs before the button's own click handling.
            button.PreviewMouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    internal sealed class MenuMouseDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Button button;

        internal MenuMouseDetacher(Button button)
        {
            this.button = button;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            button.PreviewMouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    internal sealed class MenuMouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly MenuMouseHandlerFactory Instance = new MenuMouseHandlerFactory();

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return (s, ea) => FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(callback, s, ea);
        }
    }

    /// <summary>
    /// The menu button of the dialog opens the menu of the tabbles picked so far.
    /// </summary>
    internal sealed class MenuMouseHandler<c, d>
    {
        public FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<d>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2;
        public c uid;
        public FSharpRef<windowWithTabbleSelector> wndTs;
        public FSharpRef<Window> window;

        internal MenuMouseHandler(FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<d>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2, c uid, FSharpRef<windowWithTabbleSelector> wndTs, FSharpRef<Window> window)
        {
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.uid = uid;
            this.wndTs = wndTs;
            this.window = window;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpList<AkaEntry> akas = FSharpList<AkaEntry>.Empty;
            FSharpList<logicalTabbleWithInitData> ltis = FSharpList<logicalTabbleWithInitData>.Empty;
            // Only ucTabbleTree children of the picked-tabbles panel are taken; other elements are
            // skipped.
            foreach (UIElement el in wndTs.contents.ts.wp_tabbles.Children)
            {
                ucTabbleTree t = el as ucTabbleTree;
                if (t != null)
                {
                    // Cons builds the lists backwards; Reverse at their use restores the panel's
                    // order.
                    akas = FSharpList<AkaEntry>.Cons(new AkaEntry(t.ist_ak, what_canvas_to_put_tabble_into.Wctpti_dialog, ListItemOrigin.AkpOther, t.ist_dat, false), akas);
                    ltis = FSharpList<logicalTabbleWithInitData>.Cons(new logicalTabbleWithInitData(t.ist_ak, t.ist_dat), ltis);
                }
            }
            tabble_menu_kind kind = tabble_menu_kind.NewTkm_quick_dialog(new QuickDialogContext(null, window.contents, ListModule.Reverse(ltis)));
            // QuickDialogCloser is handed to the menu, so a menu command can close the dialog.
            FSharpAsync<Unit> a = FSharpFunc<FSharpList<AkaEntry>, FSharpOption<Button>>.InvokeFast(openTabbleContextMenu2, ListModule.Reverse(akas), FSharpOption<Button>.Some(wndTs.contents.ts.btn_menu), kind, null, new QuickDialogCloser(window)).Invoke(uid);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
            // Handled keeps the press from reaching the button's own click.
            ea.Handled = true;
        }
    }

    internal sealed class CreateNewMouseAttacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock label;

        internal CreateNewMouseAttacher(TextBlock label)
        {
            this.label = label;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            label.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    internal sealed class CreateNewMouseDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock label;

        internal CreateNewMouseDetacher(TextBlock label)
        {
            this.label = label;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            label.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    internal static class CreateNewMouseHandlerFactory
    {
        internal static readonly MenuMouseHandlerFactory Instance = MenuMouseHandlerFactory.Instance;
    }

    /// <summary>
    /// The "create a new tag" label creates a tabble named as the text typed.
    /// </summary>
    internal sealed class CreateNewMouseHandler<c>
    {
        public FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<c, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly;
        public c uid;
        public FSharpRef<windowWithTabbleSelector> wndTs;
        public FSharpRef<Window> window;

        internal CreateNewMouseHandler(FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<c, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly, c uid, FSharpRef<windowWithTabbleSelector> wndTs, FSharpRef<Window> window)
        {
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.uid = uid;
            this.wndTs = wndTs;
            this.window = window;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // The typed text goes in as Some, with false as the first flag and the tag arrange
            // mode.
            FSharpAsync<Unit> a = FSharpFunc<bool, FSharpOption<string>>.InvokeFast(ui_create_tabble_on_the_fly, false, FSharpOption<string>.Some(wndTs.contents.ts.txt_tabble.Text), wndTs.contents.ts, window.contents, gArrangeModeQuickTag).Invoke(uid);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    /// <summary>
    /// The flat list of the dialog is ordered: nothing more to do before the dialog shows.
    /// </summary>
    internal static class FlatOrderContinuation
    {
        /// <summary>
        /// The shared Zero continuation: once the list is ordered, nothing else is done.
        /// </summary>
        internal static readonly ZeroAsyncFactory Instance = ZeroAsyncFactory.Shared;
    }

    internal sealed partial class QuickDialogAsyncState
    {
        /// <summary>
        /// Shows the dialog; when it closes with the main action, the tabbles in its panel are the
        /// result.
        /// </summary>
        public override FSharpAsync<FSharpOption<FSharpList<phTabble>>> Invoke(Unit unitVar)
        {
            // The owner is set before the blocking ShowDialog; the rest runs only after the dialog
            // closes.
            DialogWindow.contents.Owner = parent;
            DialogWindow.contents.ShowDialog();
            // Any close other than the main action, such as the close box, gives None.
            if (!result.contents.IsQdr_main_action)
            {
                return AsyncPrimitives.MakeAsync(new AsyncSuccessTabbleListResult(null));
            }
            // The panel's children are walked in order; anything that is not an ISelectableTabble
            // is skipped.
            FSharpFunc<Unit, IEnumerator> children = new UIElementEnumeratorFactory(TabbleSelectorWindow.contents.ts.wp_tabbles.Children);
            List<phTabble> picked = new List<phTabble>();
            IEnumerator en = children.Invoke(null);
            while (EnumeratorMoveNextFunc.Instance.Invoke(en))
            {
                ISelectableTabble ist = EnumeratorCurrentElementFunc.Instance.Invoke(en) as ISelectableTabble;
                if (ist != null)
                {
                    picked.Add(ist.ist_ak);
                }
            }
            // Some with a possibly empty list, so "nothing picked" stays distinct from "cancelled"
            // (None).
            return AsyncPrimitives.MakeAsync(new AsyncSuccessTabbleList(FSharpOption<FSharpList<phTabble>>.Some(ListModule.OfSeq(picked))));
        }
    }

    internal sealed partial class UserDataElementHandler
    {
        /// <summary>
        /// A message of the mail integration for this user (form chosen here, as the add-in is
        /// not in this source):
        ///   &lt;tag_email cmd_line="" subject=""&gt;&lt;tag name="" r="" g="" b=""/&gt;...&lt;/tag_email&gt;: the
        ///     mail gets exactly these tags, the missing ones made with their colour (else the
        ///     user's colour for new tabbles);
        ///   &lt;entry_id_changed old_cmd_line="" new_cmd_line=""/&gt;: the mail's entry in the database
        ///     takes its new command line.
        /// Any other message is only logged.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(XElement xml)
        {
            // The match is on the local name only, so any namespace on the element is ignored.
            switch (xml.Name.LocalName)
            {
                case "tag_email":
                    // Each tag child becomes a name owned by this user; each colour attribute
                    // missing on its own falls back to the same channel of the user's colour. An
                    // attribute that is not an integer throws FormatException, and under unchecked
                    // conversion a value above 255 wraps, so 300 becomes 44.
                    FSharpList<tagWithColor> tags = ListModule.OfSeq(System.Linq.Enumerable.Select(xml.Elements("tag"), t => new tagWithColor(new phTag((string)t.Attribute("name"), ud.udUid),
                        (byte?)(int?)t.Attribute("r") ?? ud.udColorGeneric.cR, (byte?)(int?)t.Attribute("g") ?? ud.udColorGeneric.cG, (byte?)(int?)t.Attribute("b") ?? ud.udColorGeneric.cB)));
                    // A missing subject becomes ""; a missing cmd_line stays null.
                    FSharpAsync<dbFunctionsWithTransactions.tagEmailResult> tagging = dbFunctionsWithTransactions.dbTagEmailExactlyWithTheseTags((string)xml.Attribute("cmd_line"), (string)xml.Attribute("subject") ?? "", tags);
                    return AsyncPrimitives.MakeAsync(new TagEmailBindContinuation(tagging, TagEmailResultLogger.Instance));
                case "entry_id_changed":
                    string oldCmdLine = (string)xml.Attribute("old_cmd_line");
                    string newCmdLine = (string)xml.Attribute("new_cmd_line");
                    // The change goes through ccr_toDel, and EntryIdChangeLogger then logs the old
                    // and new command lines.
                    return AsyncPrimitives.MakeAsync(new UnitAsyncBind(sqlServerInterop.ccr_toDel(new EntryIdChangeDelay(ud, oldCmdLine, newCmdLine)), new EntryIdChangeLogger(oldCmdLine, newCmdLine)));
                default:
                    // Unknown messages are logged with the user id and element name, and do
                    // nothing else.
                    myLog.logPrint("outlook-integration: message for user " + ud.udUid + ": " + xml.Name.LocalName, null, false);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    internal partial class FilesNotFoundState
    {
        public FSharpList<fileInDbFormat> files_not_found;
        public wnd_files_not_found wnd;
    }

    /// <summary>
    /// "Tell where they are": the user names a folder, and the missing files are looked for in it.
    /// </summary>
    internal sealed class SpecifyLocationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<fileInDbFormat> files_not_found;
        public wnd_files_not_found wnd;

        internal SpecifyLocationAsync(FSharpList<fileInDbFormat> files_not_found, wnd_files_not_found wnd)
        {
            this.files_not_found = files_not_found;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The method group becomes a Func, and FuncConvert turns it into the F# function that
            // buttonSpecifyLocationClicked expects.
            Func<FSharpList<DirectoryInfo>, FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<Unit, bool>, FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>> iterDirs = Misc.iterFilesInDirRecursively;
            return buttonSpecifyLocationClicked(files_not_found, FuncConvert.FromFunc(iterDirs), wnd);
        }
    }

    /// <summary>
    /// "Remove them from the database": the missing files are purged.
    /// </summary>
    internal sealed class FilesNotFoundClickHandler
    {
        public FSharpList<fileInDbFormat> files_not_found;
        public wnd_files_not_found wnd;

        internal FilesNotFoundClickHandler(FSharpList<fileInDbFormat> files_not_found, wnd_files_not_found wnd)
        {
            this.files_not_found = files_not_found;
            this.wnd = wnd;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay makes the purge start only when the async is started here.
            FSharpAsync<Unit> purge = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => specifyPathPurgeCts(files_not_found, wnd)));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(purge), null);
        }
    }

    /// <summary>
    /// When the missing files are purged, their window closes.
    /// </summary>
    internal sealed class FilesNotFoundWorker : FSharpFunc<Unit, Unit>
    {
        public FSharpList<fileInDbFormat> files_not_found;
        public wnd_files_not_found wnd;

        internal FilesNotFoundWorker(FSharpList<fileInDbFormat> files_not_found, wnd_files_not_found wnd)
        {
            this.files_not_found = files_not_found;
            this.wnd = wnd;
        }

        public override Unit Invoke(Unit unitVar)
        {
            wnd.Close();
            return null;
        }
    }

    /// <summary>
    /// Purges the items from the database, as deleted from disk.
    /// </summary>
    internal sealed class CtProgressHandler<a> : OptimizedClosures.FSharpFunc<a, ProgressBar, FSharpAsync<Unit>>
    {
        public FSharpList<ctInDbFormat> cts;

        internal CtProgressHandler(FSharpList<ctInDbFormat> cts)
        {
            this.cts = cts;
        }

        public override FSharpAsync<Unit> Invoke(a cancToken, ProgressBar pb)
        {
            // The purge uses the slow recalculation, names deletion from disk as the reason, and
            // passes true.
            return MiscAfterDb.dbPurgeCtsWithOrWithoutDescendantsIntelligent_CAREFUL_removesTaggingMadeByOthers(Misc.recalculateSuggestedAndUpdateAks.RecalculateSuggestedAndUpdateAks_Slow, MiscAfterDb.whyAreWeDeletingTheCtFromTheDb.WeAreDeletingTheCtFromDbBecauseDeletedFromDisk, true, cts);
        }
    }

    internal sealed partial class MovedFileSearchState
    {
        /// <summary>
        /// Asks the folder to search, then walks it with a progress window (closing the window
        /// stops the search), and at the end records the files found.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
                // Any result but OK ends the step without searching.
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return async.Zero();
                }
                DirectoryInfo di = new DirectoryInfo(dlg.SelectedPath);
                wnd_searching_for_moved_files progressWin = new wnd_searching_for_moved_files();
                progressWin.Owner = wnd;
                // Closed sets the flag whether the user closes the window or FadeProgressAsync
                // does; CancelFlagDelay reads it to stop the walk.
                FSharpRef<bool> cancelPressed = new FSharpRef<bool>(false);
                progressWin.Closed += (s, ea) => cancelPressed.contents = true;
                // Show, not ShowDialog, so this async goes on while the progress window is open.
                progressWin.Show();
                // Keyed by the missing record and filled by MissingFileCheckHandler;
                // AllFilesFoundCheck and FilesNotFoundWindowState read the same dictionary.
                Dictionary<fileInDbFormat, fileInDbFormat> found = new Dictionary<fileInDbFormat, fileInDbFormat>();
                FSharpAsync<Unit> search = async.Delay(new DelayedSearchAsync(files_not_found, iterFilesInDirRecursively, Misc.getUid(), di, progressWin, cancelPressed, found));
                // The search runs first; the window-state step runs after it.
                return AsyncPrimitives.MakeAsync(new BindChainedAsync(search, new AsyncThen<Unit>(async.Delay(new FilesNotFoundWindowState(files_not_found, wnd, found)))));
            }));
        }
    }

    internal sealed partial class FilesNotFoundWindowState
    {
        /// <summary>
        /// The files found get their new paths in the database; the window of the missing files
        /// closes once none is missing.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pairs = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Empty;
            foreach (KeyValuePair<fileInDbFormat, fileInDbFormat> kv in found)
            {
                pairs = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Cons(Tuple.Create(kv.Key, kv.Value), pairs);
            }
            // With nothing found, critSec is skipped.
            FSharpAsync<Unit> record = pairs.IsEmpty ? async.Zero() : critSec(new EnqueueMovedPairs(pairs));
            return async.Bind(record, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                // The categorization tasks are woken even when nothing was recorded.
                Misc.gAwakeThreadCategorizationTasks.Set();
                return async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                {
                    // For example "3 / 5" when 3 of 5 were found; the window then stays open.
                    popup.showPopup(sd(Resource1.infoLong), found.Count + " / " + files_not_found.Length, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                    if (found.Count >= files_not_found.Length)
                    {
                        wnd.Close();
                    }
                    return async.Zero();
                }));
            }));
        }
    }

    /// <summary>
    /// Shows the folder being searched.
    /// </summary>
    internal sealed class FileFoundHandler : FSharpFunc<string, FSharpAsync<Unit>>
    {
        public wnd_searching_for_moved_files progressWin;

        internal FileFoundHandler(wnd_searching_for_moved_files progressWin)
        {
            this.progressWin = progressWin;
        }

        public override FSharpAsync<Unit> Invoke(string dir)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                progressWin.lblCurrentPath.Text = dir;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
        }
    }

    /// <summary>
    /// A file met in the search is taken as the new place of the missing file of the same name
    /// that was not found yet.
    /// </summary>
    internal sealed class MissingFileCheckHandler : FSharpFunc<string, FSharpAsync<Unit>>
    {
        public FSharpList<fileInDbFormat> files_not_found;
        public userData UserData;
        public wnd_searching_for_moved_files progressWin;
        public Dictionary<fileInDbFormat, fileInDbFormat> found;

        internal MissingFileCheckHandler(FSharpList<fileInDbFormat> files_not_found, userData ud, wnd_searching_for_moved_files progressWin, Dictionary<fileInDbFormat, fileInDbFormat> found)
        {
            this.files_not_found = files_not_found;
            this.UserData = ud;
            this.progressWin = progressWin;
            this.found = found;
        }

        public override FSharpAsync<Unit> Invoke(string path)
        {
            // Only the file name is compared, not the folder or the contents.
            string name = Path.GetFileName(path);
            foreach (fileInDbFormat fi in files_not_found)
            {
                // Case-insensitive. With two missing a.txt files, the first one met goes to the
                // first not-yet-found record in list order, and the next one to the second.
                if (!found.ContainsKey(fi) && string.Equals(Path.GetFileName(fi.fiPath), name, StringComparison.OrdinalIgnoreCase))
                {
                    // The new path keeps the machine, organization and folder flag of the missing
                    // record.
                    found[fi] = new fileInDbFormat(path, fi.fiMachineName, fi.fiOrganization, fi.fiIsDir);
                    break;
                }
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The search ends when every missing file was found.
    /// </summary>
    internal sealed class AllFilesFoundCheck : FSharpFunc<Unit, bool>
    {
        public FSharpList<fileInDbFormat> files_not_found;
        public Dictionary<fileInDbFormat, fileInDbFormat> found;

        internal AllFilesFoundCheck(FSharpList<fileInDbFormat> files_not_found, Dictionary<fileInDbFormat, fileInDbFormat> found)
        {
            this.files_not_found = files_not_found;
            this.found = found;
        }

        public override bool Invoke(Unit unitVar)
        {
            // The search ends once the number found reaches the number missing; each record is
            // found at most once.
            return found.Count >= files_not_found.Length;
        }
    }

    /// <summary>
    /// The search stops when its window was closed.
    /// </summary>
    internal sealed class CancelFlagDelay : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpRef<bool> cancelPressed;

        internal CancelFlagDelay(FSharpRef<bool> cancelPressed)
        {
            this.cancelPressed = cancelPressed;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // Read when the walk asks, so a close during the search is seen at the next check.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(cancelPressed.contents);
        }
    }

    /// <summary>
    /// The search is over: its window closes.
    /// </summary>
    internal sealed class FadeProgressAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_searching_for_moved_files progressWin;

        internal FadeProgressAsync(wnd_searching_for_moved_files progressWin)
        {
            this.progressWin = progressWin;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                // Closing fires Closed, which also sets the cancel flag.
                progressWin.Close();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
        }
    }

    internal sealed class ScanBindActivation : AsyncBinding<Unit, Unit>
    {
        internal ScanBindActivation(FSharpAsync<Unit> search, FSharpFunc<Unit, FSharpAsync<Unit>> fail) : base(search, fail)
        {
        }
    }

    internal partial class DownloadTarget
    {
        internal DownloadTarget(string localPath)
        {
            this.localPath = localPath;
        }

        /// <summary>
        /// Starts the installer that was downloaded.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Exceptions here reach the TryWith of DownloadAndInstallClosure.
            Process.Start(localPath);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Downloads the installer of the new version into the temporary folder, with a progress bar,
    /// and starts it.
    /// </summary>
    internal sealed class DownloadAndInstallClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<Window> owner;
        public string urlDownload;

        internal DownloadAndInstallClosure(FSharpOption<Window> owner, string urlDownload)
        {
            this.owner = owner;
            this.urlDownload = urlDownload;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // The temporary file takes the last segment of the URL's path: a URL whose path ends
            // in /dl/setup.exe gives setup.exe in the temp folder.
            string localPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(urlDownload).LocalPath));
            // Any earlier copy is deleted first, because the existence check after the download
            // looks at the same path.
            FSharpAsync<Unit> deleteOld = AsyncPrimitives.MakeAsync(new TryWithAsyncWrapper(async.Delay(new DeleteLocalFileAsync(localPath))));
            // The progress bar runs from 0 to 100 while MakeDownloadProgressHandler downloads to
            // localPath.
            return async.Bind(deleteOld, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                async.Bind(progressBar.executeLongBlockingOperation(FSharpOption<string>.Some(sd(Resource1.downloadingNewVersion3)), FSharpOption<double>.Some(100.0), MakeDownloadProgressHandler<CancellationToken>(urlDownload, localPath), NoOpUnitFunc.Instance, null, owner), FSharpFunc<Tuple<bool, FSharpOption<Unit>>, FSharpAsync<Unit>>.FromConverter(res =>
                {
                    // With no file at the path, the step ends with no message and nothing is
                    // started.
                    if (!File.Exists(localPath))
                    {
                        return async.Zero();
                    }
                    // The installer is started after disp(); ShowWin32ErrorOrRethrow shows Win32
                    // failures and rethrows anything else.
                    return async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                        async.TryWith(async.Delay(new DownloadTarget(localPath)), FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(ShowWin32ErrorOrRethrow))));
                }))));
        }
    }

    /// <summary>
    /// Tells that a newer version exists, with its changes, and offers to download and install it.
    /// </summary>
    internal static void NotifyNewVersionAvailable(TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData data, int v0, int v1, int v2, FSharpOption<DateTime> buildDate, string customTextChangeLog, string urlToDownloadLatest, string urlCompleteChangelog, Unit unitVar)
    {
        // For example 5, 2 and 11 give "5.2.11".
        string version = v0 + "." + v1 + "." + v2;
        // The build date is added only when it is Some.
        string text = "A new version is available: " + version + (buildDate != null ? " (" + buildDate.Value.ToShortDateString() + ")" : "");
        if (!string.IsNullOrEmpty(customTextChangeLog))
        {
            text = text + Environment.NewLine + customTextChangeLog;
        }
        myLog.logPrint(text, null, false);
        // The Download action is an async that runs only if the user picks it.
        FSharpList<Tuple<string, FSharpAsync<Unit>>> actions = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(Tuple.Create("Download", downloadAndInstallTabbles(null, urlToDownloadLatest)), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        if (!string.IsNullOrEmpty(urlCompleteChangelog))
        {
            // The changelog action is labelled by its URL and consed in front, so it comes before
            // Download.
            actions = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(Tuple.Create(urlCompleteChangelog, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                Process.Start(urlCompleteChangelog);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }))), actions);
        }
        popup.showPopup(sd(Resource1.infoLong), text, actions);
    }
}
