/*
 * Builds the inline text shown for a formula key, renames generic items, files and URLs (turning
 * failures into renameError values or error popups), and tracks rubber-band file selection in the
 * file panel. Each public method only wraps a closure in DefaultAsyncBuilder.Delay, so no work
 * runs until the returned async is started. The rename path starts in ApplyRenameFromDialog, which
 * picks the action by content type and sends file renames through
 * uiRenameFileAndGIveErrorPopupsNonBlocking. During a left-button drag, UpdateSelectionRectangle
 * redraws the selection rectangle and binds over all file items with the rectangle's corners and
 * edges, the same shapes IsSelectionIntersectingFrame takes. Mouse button states and picture
 * viewer size and window state live in Caching.GlobalState, shared by every caller of these
 * properties.
 */
using System;
using System.Linq;
using System.Windows;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Windows.Documents;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Db;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;
using wpf = System.Windows.Controls;
using static MiscAfterDb2;



public static partial class MiscAfterDb2 {

/// <summary>
/// Expects fk to be the FkCombo case; any other case fails the cast with InvalidCastException. Each
/// chosen branch maps inlinesOfAtom over its atoms, runs the tasks through Misc.execTasks, and
/// hands the per-atom inline lists, sort_string and the "and" joiner to an aggregator.
/// </summary>
internal static FSharpAsync<FSharpList<Inline>> BuildInlinesOfFormulaKey(formula_key fk, userData uid, FSharpList<Inline> sort_string, FSharpFunc<phTabble, FSharpAsync<FSharpList<Inline>>> inlinesOfAtom, Unit unitVar) {
  FSharpList<phTabble> atomsInFormula;
    {
    var chosen = ((formula_key.FkCombo)fk).Item;
    FSharpList<phTabble> l_1;
    // If a tagged atom is present, every atom matched by IsTaggedAtomCopy is dropped and one
    // IsTagged atom for the current user is appended at the end. This replaces it rather than
    // adding a duplicate.
    if (ListModule.Exists<phTabble>(IsTaggedAtom.TaggedAtomFilter, chosen)) {
      l_1 = Operators.op_Append<phTabble>(ListUtils.rimuoviDallaLista<phTabble>(chosen, IsTaggedAtomCopy.TaggedAtomFilterCopy), FSharpList<phTabble>.Cons(phTabble.NewPts(physicalTabbleSet.NewPtsIsTagged ((uid).udUid)), FSharpList<phTabble>.Empty));
    } else {
      l_1 = chosen;
    }
    atomsInFormula = l_1;
  }
  // Checks run on the list after the tagged-atom replacement, so an appended IsTagged atom is also
  // tested. When both flags are true, only the positive branch runs.
  var positive = ListModule.Exists<phTabble>(IsUrlAtom.UrlAtomFilter, atomsInFormula);
  var negative = ListModule.Exists<phTabble>(IsPtwFolderExtension.PtwFolderFilter, atomsInFormula);
  var and_ = sd(TaggerLibCSharp.Resource1.and_);
  // The localized "and" is padded with two spaces on each side, and JoinInlinesWithAnd places it between
  // the inlines of consecutive atoms.
  var sep = "  " + and_ + "  ";
  FSharpFunc<FSharpList<Inline>, FSharpFunc<FSharpList<Inline>, FSharpList<Inline>>> f10_1 = new JoinInlinesWithAnd(sep);
  // Positive atoms take precedence. When any exist, only atoms passing IsNotUrlAtom are
  // rendered and the rest are left out of the text.
  if (positive) {
    var l2 = ListModule.Filter<phTabble>(IsNotUrlAtom.NotUrlAtomFilter, atomsInFormula);
    var tasks_1 = ListModule.Map<phTabble, FSharpAsync<FSharpList<Inline>>>(inlinesOfAtom, l2);
    var c8 = Misc.execTasks<FSharpList<Inline>>(tasks_1);
    FSharpFunc<FSharpList<FSharpList<Inline>>, FSharpAsync<FSharpList<Inline>>> refreshFun_1 = new AggregateInlinesAsync(sort_string, f10_1);
    return AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineListsBind(c8, refreshFun_1));
  }
  // Reached only when no atom matched UrlAtomFilter. Atoms passing NotPtwFolderFilter are
  // rendered, and the results go through AggregateInlinesAltAsync and the Rebind step instead of
  // the Bind step.
  if (negative) {
    var l2_1 = ListModule.Filter<phTabble>(IsNotPtwFolderExtension.NotPtwFolderFilter, atomsInFormula);
    var tasks_2 = ListModule.Map<phTabble, FSharpAsync<FSharpList<Inline>>>(inlinesOfAtom, l2_1);
    var c8_1 = Misc.execTasks<FSharpList<Inline>>(tasks_2);
    FSharpFunc<FSharpList<FSharpList<Inline>>, FSharpAsync<FSharpList<Inline>>> refreshFun_2 = new AggregateInlinesAltAsync(sort_string, f10_1);
    return AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineListsRebind(c8_1, refreshFun_2));
  }
  {
    // Neither kind of atom is present, so every atom, including an appended IsTagged atom, is
    // rendered.
    var tasks_3 = ListModule.Map<phTabble, FSharpAsync<FSharpList<Inline>>>(inlinesOfAtom, atomsInFormula);
    var c8_2 = Misc.execTasks<FSharpList<Inline>>(tasks_3);
    FSharpFunc<FSharpList<FSharpList<Inline>>, FSharpAsync<FSharpList<Inline>>> refreshFun_3 = new AllInlinesBuilder(sort_string, f10_1);
    return AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineListsBind(c8_2, refreshFun_3));
  }
}

/// <summary>
/// The closure receives the panel, the sort menu filler, the key and the user; construction does no
/// work until the async runs.
/// </summary>
public static FSharpAsync<FSharpList<Inline>> inlinesOfFkForFilePanel<a, b>(
  a fp, 
  FSharpFunc<ContextMenu, FSharpFunc<a, Unit>> fillFileSortMenu, 
  b rebuildFilePanel, 
  formula_key fk, 
  userData uid
)
 where a: wnd_file_panel
  {
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Inline>>(new InlinesOfFkForFilePanelClosure<a>(
  fp, 
  fillFileSortMenu, 
  fk, uid
  ));
}

/// <summary>
/// Order matters: FileNotFoundException, DirectoryNotFoundException and PathTooLongException derive
/// from IOException, so testing IOException first would map all three to REIOException.
/// ArgumentException is tested last, so subclasses such as ArgumentNullException also map to
/// REArgumentException.
/// </summary>
internal static FSharpAsync<renameError> MapRenameException(Exception _arg3) {
{
  {
    if (_arg3 is UnauthorizedAccessException) {
      var e = renameError.ReNoPermission;
      return AsyncPrimitives.MakeAsync<renameError>(new ReturnNoPermission(e));
    }
    if (_arg3 is NotSupportedException) {
      var e_1 = renameError.RENotSupportedExc;
      return AsyncPrimitives.MakeAsync<renameError>(new ReturnNotSupported(e_1));
    }
    if (_arg3 is FileNotFoundException) {
      var e_2 = renameError.REFileNotFound;
      return AsyncPrimitives.MakeAsync<renameError>(new ReturnFileNotFound(e_2));
    }
    if (_arg3 is DirectoryNotFoundException) {
      var e_3 = renameError.REDirectoryNotFound;
      return AsyncPrimitives.MakeAsync<renameError>(new ReturnDirectoryNotFound(e_3));
    }
    if (_arg3 is PathTooLongException) {
      var e_4 = renameError.REPathTooLong;
      return AsyncPrimitives.MakeAsync<renameError>(new ReturnPathTooLong(e_4));
    }
    if (_arg3 is IOException) {
      var e_5 = renameError.REIOException;
      return AsyncPrimitives.MakeAsync<renameError>(new ReturnIOException(e_5));
    }
    if (_arg3 is ArgumentException) {
      var e_6 = renameError.REArgumentException;
      return AsyncPrimitives.MakeAsync<renameError>(new ReturnArgumentException(e_6));
    }
    // Any other exception is rethrown with its original stack trace kept; the following return is
    // never reached.
    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(_arg3).Throw();
    return null;
  }
}

}

public static FSharpAsync<renameError> renameCore(
  fileInDbFormat file_old, 
  string fpath_new_inDbFormat, 
  FSharpOption<wnd_file_panel> fp
)
  {
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<renameError>(new RenameCoreClosure(
  file_old, fpath_new_inDbFormat, fp
  ));
}

public static FSharpAsync<Unit> uiRenameFileAndGIveErrorPopupsNonBlocking(
  fileInDbFormat file_old, 
  string fpath_new_inDbFormat, 
  FSharpOption<wnd_file_panel> fp
)
  {
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UiRenameFileClosure(
  file_old, fpath_new_inDbFormat, fp
  ));
}

/// <summary>
/// Only ArgumentException is handled: the user sees the invalid-characters error popup and the
/// async completes with no value. Every other exception is rethrown with its stack trace kept.
/// </summary>
internal static FSharpAsync<Unit> HandleRenameArgumentError(Exception _arg6) {
{
  if (_arg6 is ArgumentException)
  {
    popup.showPopupNoLists(sd(TaggerLibCSharp.Resource1.error), sd(TaggerLibCSharp.Resource1.Thegivenfilenamecontainsinvalidcharacters), popupKind.PkNormal, Misc.popupColor.PopupColorError);
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }
  System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(_arg6).Throw();
  return null;
}

}

/// <summary>
/// The name is trimmed, so leading or trailing spaces typed in the dialog never reach the
/// description or the file name.
/// </summary>
internal static FSharpAsync<Unit> ApplyRenameFromDialog(ctInDbFormat ct0, FSharpOption<wnd_file_panel> mfp, wnd_rename_file wnd, Unit unitVar) {
  var name_new = wnd.txt_name.Text.Trim();
  {
    var match_0 = ct0;
    FSharpAsync<Unit> e_1;
    FSharpFunc<Unit, FSharpAsync<Unit>> f11_1;
    // A generic item only gets its description changed in the database, and then
    // GenRenamedContinuation runs with the new name.
    if (match_0 is ctInDbFormat.CtGen) {
    var g = ((ctInDbFormat.CtGen)ct0).Item;
    e_1 = dbFunctionsWithTransactions.setGenDescription(g, name_new);
    f11_1 = new GenRenamedContinuation(name_new, g);
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(e_1, f11_1));
    }
    if (match_0 is ctInDbFormat.CtFile) {
    var fi0 = ((ctInDbFormat.CtFile)ct0).Item;
    string newPath;
    {
      // The new path keeps the old directory and replaces only the last part, e.g. a file at
      // C:\a\b.txt renamed to "c.txt" becomes C:\a\c.txt.
      var match_1 = Tabbles_decl.GetDirectoryNameSafe((fi0).fiPath);
      FSharpOption<string> _res;
      if (match_1 != null) {
        var path1 = match_1.Value;
        _res = FSharpOption<string>.Some(Path.Combine(path1, name_new));
      }
      else _res = null;
      if (_res != null) {
        var path = _res.Value;
        newPath = path;
      }
      else {
        // When no directory can be taken from the old path, the invalid-characters popup is shown
        // and the rename is dropped without touching the file.
        popup.showPopupNoLists(sd(TaggerLibCSharp.Resource1.error), sd(TaggerLibCSharp.Resource1.Thegivenfilenamecontainsinvalidcharacters), popupKind.PkNormal, Misc.popupColor.PopupColorError);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    e_1 = MiscAfterDb2.uiRenameFileAndGIveErrorPopupsNonBlocking(fi0, newPath, mfp);
    // After a file rename, the continuation only completes; errors are left to the popups of the
    // rename step.
    f11_1 = ZeroAsyncFactory.Shared;
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(e_1, f11_1));
    }
    {
    // Every case other than CtGen and CtFile is cast to CtUrl, so a new ctInDbFormat case would
    // fail here with InvalidCastException.
    var url = ((ctInDbFormat.CtUrl)ct0).Item;
    e_1 = dbFunctionsWithTransactions.setUrlDescription(url, name_new);
    f11_1 = new UrlRenamedContinuation(name_new, url);
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(e_1, f11_1));
    }
  }
}

public static FSharpAsync<Unit> uiRenameCt(ctInDbFormat ct0, FSharpOption<wnd_file_panel> mfp)
  {
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UiRenameCtClosure(ct0, mfp));
}

/// <summary>
/// The flag is recomputed from scratch: true when at least one selection matches this tabble, false
/// otherwise, including when sel_searches is empty.
/// </summary>
internal static void UpdateSelectedState(FSharpList<TabbleSelection> sel_searches, ISelectableTabble ist) {
  ist.istIsSelected = SeqModule.Exists<TabbleSelection>(new SelectionMatchesTabble(ist), sel_searches);
}

public static FSharpAsync<Unit> aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<a>(
  FSharpList<TabbleSelection> sel_searches, 
  a solo_atb, 
  wnd_file_panel fp
)
  {
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UpdateTabblesSelectionClosure(
  sel_searches, fp
  ));
}

/// <summary>
/// Reads and writes go straight to Caching.GlobalState, so every panel sees one shared right-button
/// state.
/// </summary>
public static right_mouse_button_state_fp g_right_mouse_button_state_fp {
  get => Caching.GlobalState.RightMouseButtonStateFp; 
  set {
    Caching.GlobalState.RightMouseButtonStateFp = value;
  }
}

public static left_mouse_button_state_fp g_left_mouse_button_state_fp {
  get => Caching.GlobalState.LeftMouseButtonStateFp; 
  set {
    Caching.GlobalState.LeftMouseButtonStateFp = value;
  }
}

public static FSharpAsync<left_mouse_button_state_fp> calcNewStateLeft(
  Point new_pos_fp, 
  wnd_file_panel fp, 
  System.Windows.Input.MouseEventArgs e
)
  {
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<left_mouse_button_state_fp>(new CriticalSectionMouseHandler(
  new_pos_fp, fp, e
  ));
}

/// <summary>
/// Bounds are inclusive: with Left 0 and Right 10, a point at X = 10 still counts as inside.
/// </summary>
internal static bool IsPointInRect(Point p, Rect2 r) {
  return r.Left <= p.X && p.X <= r.Right && r.Top <= p.Y && p.Y <= r.Bottom;
}

/// <summary>
/// Returns true on the first of three tests that succeeds: a frame corner in the selection, a
/// selection corner in the frame, then an edge test. The edge test only runs when neither rectangle
/// has a corner inside the other, as when the two cross like a plus sign.
/// </summary>
internal static bool IsSelectionIntersectingFrame(
  wnd_file_panel fp, 
  Point rtl, 
  Point rtr, 
  Point rbl, 
  Point rbr, 
  Edge r_e_l, 
  Edge r_e_r, 
  Edge r_e_t, 
  Edge r_e_b, 
  FrameworkElement fw, 
  Rect2 rect
) {
  var wf = fw.ActualWidth;
  var hf = fw.ActualHeight;
  var pos = new Point(wf, hf);
  // Both frame corners are translated into canvas_selection coordinates, the space the selection
  // rectangle uses. For example, a 100 by 40 element at canvas offset (10, 20) gives x1 = 10, y1 =
  // 20, x2 = 110, y2 = 60.
  var w_p_f = fw.TranslatePoint(Misc.p00, fp.canvas_selection);
  var w_p_s = fw.TranslatePoint(pos, fp.canvas_selection);
  var x1 = w_p_f.X;
  var y1 = w_p_f.Y;
  var x2 = w_p_s.X;
  var y2 = w_p_s.Y;
  var p21 = new Point(x1, y1);
  var p22 = new Point(x1, y2);
  var p23 = new Point(x2, y1);
  var p24 = new Point(x2, y2);
  // Arguments follow the same x1, y1, y2, x2 order that UpdateSelectionRectangle uses for the
  // selection Rect2.
  var frame_rect = new Rect2(x1, y1, y2, x2);
  var p12 = new Edge(p21, p22);
  var p14 = new Edge(p23, p24);
  var p13 = new Edge(p21, p23);
  var p11 = new Edge(p22, p24);
  var ls14 = FSharpList<Point>.Cons(p21, FSharpList<Point>.Cons(p23, FSharpList<Point>.Cons(p22, FSharpList<Point>.Cons(p24, FSharpList<Point>.Empty))));
  if (!SeqModule.Exists<Point>(new RectHitTest(rect), ls14)) {
    var ls = FSharpList<Point>.Cons(rtl, FSharpList<Point>.Cons(rtr, FSharpList<Point>.Cons(rbl, FSharpList<Point>.Cons(rbr, FSharpList<Point>.Empty))));
    if (!SeqModule.Exists<Point>(new RectFileHitTest(frame_rect), ls)) {
      var ls_1 = FSharpList<Edge>.Cons(p12, FSharpList<Edge>.Cons(p14, FSharpList<Edge>.Cons(p13, FSharpList<Edge>.Cons(p11, FSharpList<Edge>.Empty))));
      return SeqModule.Exists<Edge>(new EdgeMembershipPredicate(r_e_l, r_e_r, r_e_t, r_e_b), ls_1);
    }
  }
  return true;
}

internal static FSharpAsync<Unit> UpdateSelectionRectangle(System.Windows.Input.MouseEventArgs e, wnd_file_panel fp, left_mouse_button_state_fp leftState, Unit unitVar) {
  // The left-button state must be the Lmf_pressed_drawing_file_sel_volatile case, holding the
  // press point and the items selected when the drag began; any other state throws
  // InvalidCastException.
  var old_pos = ((left_mouse_button_state_fp.Lmf_pressed_drawing_file_sel_volatile)leftState).item1;
  var initSelectedItsInDb = ((left_mouse_button_state_fp.Lmf_pressed_drawing_file_sel_volatile)leftState).item2;
  var new_abs_pos = e.GetPosition(fp.canvas_selection);
  // Min and Max normalize the corners so dragging up or left still gives a positive size. Pressing
  // at (50, 80) and moving to (20, 30) gives x1 = 20, x2 = 50, y1 = 30, y2 = 80: width 30, height
  // 50.
  var x1 = Math.Min(new_abs_pos.X, old_pos.X);
  var x2 = Math.Max(new_abs_pos.X, old_pos.X);
  var y1 = Math.Min(new_abs_pos.Y, old_pos.Y);
  var y2 = Math.Max(new_abs_pos.Y, old_pos.Y);
  var p11 = new Point(x1, y1);
  var p12 = new Point(x2, y1);
  var p21 = new Point(x1, y2);
  var p22 = new Point(x2, y2);
  var p_edge_lef = new Edge(p11, p21);
  var p_edge_rig = new Edge(p12, p22);
  var p_edge_top = new Edge(p11, p12);
  var p_edge_bottom = new Edge(p21, p22);
  // The visible rectangle is moved and resized before any item is tested, so the drawing follows
  // the pointer even while the item check is still pending.
  fp.rect_selected_files_volatile_.SetValue(Canvas.TopProperty, y1);
  fp.rect_selected_files_volatile_.SetValue(Canvas.LeftProperty, x1);
  fp.rect_selected_files_volatile_.Width = x2 - x1;
  fp.rect_selected_files_volatile_.Height = y2 - y1;
  var rect = new Rect2(x1, y1, y2, x2);
  var c10 = Misc.allIfisInFp(fp);
  // Corners, edges and rect describe the current selection, and initSelectedItsInDb carries the
  // selection from the start of the drag; all are handed to the filter that runs over every file
  // item in the panel.
  FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>> refreshFun = new FilterAndSelectAsync(fp, initSelectedItsInDb, p11, p12, p21, p22, p_edge_lef, p_edge_rig, p_edge_top, p_edge_bottom, rect);
  return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindFileItems(c10, refreshFun));
}

public static FSharpAsync<Unit> onMouseMovedFp(System.Windows.Input.MouseEventArgs e, wnd_file_panel fp)
  {
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OnMouseMovedFpClosure(e, fp));
}

/// <summary>
/// Size and window state of the picture viewer are kept in Caching.GlobalState, so all readers
/// share the last stored value.
/// </summary>
public static Size g_size_pic_viewer {
  get => Caching.GlobalState.SizePicViewer; 
  set {
    Caching.GlobalState.SizePicViewer = value;
  }
}

public static WindowState g_pic_viewer_window_state {
  get => Caching.GlobalState.PicViewerWindowState; 
  set {
    Caching.GlobalState.PicViewerWindowState = value;
  }
}

}
