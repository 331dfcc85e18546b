/*
 * Handles keys pressed in the quick tabble selector's text box. Enter adds the selected item from
 * the category tree (tv_cats) or, in flat mode, from the recent list (lv_recent_tabbles); if
 * nothing is selected and wp_tabbles has children, Enter closes the dialog and runs the main
 * action. Escape calls the supplied callback, and Up/Down move the selection. The tree helpers
 * climb through items by way of the mainSplit2 virtual tree node functions. Every public entry
 * point returns an F# async built with Delay, so no work happens until that async is started.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
  /// <summary>
  /// Delay defers building CreateTabbleContinuation2's work until the returned async is started.
  /// </summary>
  public static FSharpAsync<Unit> uiCreateNewTabbleWithDialogPart2ChecksExt(
    string est_desiderata,
    int colorDesired,
    userData uid,
    FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont
  ) =>
    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
      new CreateTabbleContinuation2(est_desiderata, colorDesired, uid, cont));

  internal static FSharpAsync<Unit> AddSelectedTabbleToList(
    KeyEventArgs ea,
    uc_quick_tabble_selector ts,
    bool allow_folder_tabbles,
    bool allow_extension_tabbles,
    Window wnd,
    FSharpAsync<Unit> closeDialogAndExecuteMainAction,
    arrange_mode_quick_dialog arm,
    userData uid,
    Unit unitVar)
  {
    // Marking the event handled stops further routing of Enter, whichever branch below runs.
    ea.Handled = true;
    // With nothing selected, Enter only closes the dialog when wp_tabbles holds at least one
    // child; otherwise it does nothing.
    var folder_button_active = ts.wp_tabbles.Children.Count > 0;
    // Flat mode skips the tree branch and falls through to the recent list at the bottom.
    if (arm is arrange_mode_quick_dialog.AmqFlat) { }
    else
    {
      if (ts.tv_cats.SelectedItem != null)
      {
        var tviSelcat = (TreeViewItem)ts.tv_cats.SelectedItem;
        var clicked_item = (ucTabbleTree)tviSelcat.Header;
        // Opacity works as a gate: an item at 1.0 is added, while one at 0.5 or lower is ignored
        // and the branch returns an empty computation.
        if (clicked_item.Opacity > 0.5)
        {
          var addTabble = uiQuickAddTabbleToSelectedList(
                clicked_item,
                clicked_item.m_ak,
                clicked_item.m_ak_str,
                allow_folder_tabbles,
                allow_extension_tabbles,
                ts,
                wnd,
                arm,
                uid,
                clicked_item.mInitTabbleElementData);
          // BindUnitStep2 runs addTabble first and then RefreshQuickSelector on ts; the flat
          // branch chains EmptyAsyncStarter instead.
          FSharpFunc<Unit, FSharpAsync<Unit>> afterAdd = new RefreshQuickSelector(ts);
          return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep2(addTabble, afterAdd));
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      if (folder_button_active)
      {
        // Reached only with no tree selection and a non-empty wp_tabbles, so closing is the only
        // action left.
        FSharpFunc<Unit, FSharpAsync<Unit>> afterClose = EmptyCategoryNavigation.Instance;
        return AsyncPrimitives.MakeAsync<Unit>(
          new CloseDialogBinder(closeDialogAndExecuteMainAction, afterClose));
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    if (ts.lv_recent_tabbles.SelectedItem != null)
    {
      var clicked_item2 = (ucTabbleTree)ts.lv_recent_tabbles.SelectedItem;
      if (clicked_item2.Opacity > 0.5)
      {
        var addTabble = uiQuickAddTabbleToSelectedList(
              clicked_item2,
              clicked_item2.m_ak,
              clicked_item2.m_ak_str,
              allow_folder_tabbles,
              allow_extension_tabbles,
              ts,
              wnd,
              arm,
              uid,
              clicked_item2.mInitTabbleElementData);
        FSharpFunc<Unit, FSharpAsync<Unit>> afterAdd = EmptyAsyncStarter.Instance;
        return AsyncPrimitives.MakeAsync<Unit>(new ComputationBinder(addTabble, afterAdd));
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    if (folder_button_active)
    {
      FSharpFunc<Unit, FSharpAsync<Unit>> afterClose = EmptyRecentFallback.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(
        new CloseDialogOnRecentFallback(closeDialogAndExecuteMainAction, afterClose));
    }
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  /// <summary>
  /// Returns the item after the nearest ancestor of tvi that has a following sibling. It starts at
  /// tvi's parent because SelectNextTreeItem has already checked tvi's own siblings. For example,
  /// if tvi is the last child of A and A is followed by B, it returns B. A null option means None,
  /// which happens when no virtual node can be built for a level.
  /// </summary>
  internal static FSharpOption<TreeViewItem> FindNextSiblingItem(
    TreeViewItem tvi
  ) {
    while (true) {
      // Etsi VirtualTreeNode, jonka lapsi on annettu tvi
      var virtPtAn = mainSplit2.createVirtualTreeNode(tvi.Parent);
      if (virtPtAn is null) return null;
      // Get parentti virtPtAn
      var parent = mainSplit2.vtnGetParent(virtPtAn.Value);
      var virtPt = mainSplit2.createVirtualTreeNode(parent);
      if (virtPt is null) return null;
      // Etsi tvi:n indeksi
      var lC = mainSplit2.vtnGetItems(virtPt.Value);
      // tvi2 is the parent item itself, and its index among the grandparent's items decides
      // whether a next sibling exists.
      var tvi2 = mainSplit2.vtnExtractTvi(virtPtAn.Value);
      var tvI = lC.IndexOf(tvi2);
      if (tvI < lC.Count - 1)
        return FSharpOption<TreeViewItem>.Some((TreeViewItem)lC.GetItemAt(tvI + 1));

      // Climbs one level so the next pass checks the parent's own siblings.
      tvi = tvi2;
    }
  }

  /// <summary>
  /// Moves the tree selection down by one step when selIt has no children. It picks the next
  /// sibling, or, when selIt is last, the sibling found by FindNextSiblingItem. A target is only
  /// selected and scrolled into view when its header is a ucTabbleTree.
  /// </summary>
  internal static FSharpAsync<Unit> SelectNextTreeItem(
    TreeViewItem selIt,
    Unit unitVar
  ) {
    // Etsi VirtualTreeNode, jonka lapsi on selIt
    var p = mainSplit2.createVirtualTreeNode(selIt.Parent);
    if (p is null) return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    // Etsi selIt:n indeksi
    var lC = mainSplit2.vtnGetItems(p.Value);
    var selInd = lC.IndexOf(selIt);
    if (selInd < lC.Count - 1)
    {
      // selIt ei ole viimeinen!
      var newI = selInd + 1;
      selIt.IsSelected = false;
      TreeViewItem lbi = (TreeViewItem)lC.GetItemAt(newI);
      var hdTne = lbi.Header as ucTabbleTree;
      if (hdTne is not null)
      {
        lbi.IsSelected = true;
        lbi.BringIntoView();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    var selIt2 = FindNextSiblingItem(
      selIt);
    if (selIt2 is null) return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    var selIt3 = selIt2.Value;
    selIt.IsSelected = false;
    var hdTne2 = selIt3.Header as ucTabbleTree;
    if (hdTne2 is not null)
    {
      selIt3.IsSelected = true;
      selIt3.BringIntoView();
    }
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  internal static FSharpAsync<Unit> MoveSelectionDown(
    KeyEventArgs ea,
    uc_quick_tabble_selector ts,
    arrange_mode_quick_dialog arm,
    Unit unitVar) {

    // moved stays empty except in the leaf case, which delegates to SelectNextTreeItem.
    FSharpAsync<Unit> moved = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    if (arm is arrange_mode_quick_dialog.AmqFlat) {
      // SelectedIndex is -1 when nothing is selected, so Down then selects index 0. With 5 items
      // and index 4 selected, 4 < 4 fails and nothing moves.
      if (ts.lv_recent_tabbles.SelectedIndex < ts.lv_recent_tabbles.Items.Count - 1) {
        var i = ts.lv_recent_tabbles.SelectedIndex + 1;
        var item2 = ts.lv_recent_tabbles.Items.GetItemAt(i);
        if (item2 is ucTabbleTree item)
        {
          ts.lv_recent_tabbles.SelectedIndex = i;
          item.BringIntoView();
        }
      }
    }
    else {
      if (ts.tv_cats.SelectedItem is null)
      {
        // With no tree selection, Down picks the first root item but does not call BringIntoView.
        if (ts.tv_cats.Items.Count > 0)
        {
          var firstTvi = (TreeViewItem)ts.tv_cats.Items.GetItemAt(0);
          var hdTne = firstTvi.Header as ucTabbleTree;
          if (hdTne is not null)
          {
            firstTvi.IsSelected = true;
          }
        }
      }
      else
      {
        var pChdTvi = (TreeViewItem)ts.tv_cats.SelectedItem;
        // Down descends into the first child whenever the selected item has children, whether or
        // not it is expanded.
        if (pChdTvi.Items.Count > 0)  // Oli lapsia.
        {
          pChdTvi.IsSelected = false;
          var firstTvi = (TreeViewItem)pChdTvi.Items.GetItemAt(0);
          var hdTne = firstTvi.Header as ucTabbleTree;
          if (hdTne is not null)
          {
            firstTvi.IsSelected = true;
            firstTvi.BringIntoView();
          }
        }
        else
        {
          moved = SelectNextTreeItem(pChdTvi, null);
        }
      }
    }
    // After moved completes, a delayed step built over the same ea runs.
    var afterMove = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new KeyEventDelayed(ea));
    FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ContinueWithComputation(afterMove);
    return AsyncPrimitives.MakeAsync<Unit>(new KeyEventAsync(moved, continuation));
  }

  /// <summary>
  /// Walks to the last child repeatedly and returns the deepest last descendant, which can be tvi
  /// itself. It follows Items only, without reading IsExpanded.
  /// </summary>
  internal static TreeViewItem FindLastVisibleItem(
    TreeViewItem tvi
  ) {
    while (true)
    {
      if (tvi.Items.Count == 0)
      {
        return tvi;
      }
      else
        tvi = (TreeViewItem)tvi.Items.GetItemAt(
          tvi.Items.Count - 1);
    }
  }

  /// <summary>
  /// Moves the tree selection up. If a previous sibling exists, it selects that sibling's deepest
  /// last descendant; otherwise it selects the parent item. The caller only calls this with a
  /// non-null SelectedItem, which the cast at the start relies on.
  /// </summary>
  internal static FSharpAsync<Unit> MoveSelectionUp(
    uc_quick_tabble_selector ts,
    Unit unitVar) {

    var tviSelcat = (TreeViewItem)ts.tv_cats.SelectedItem;
    var gp_opt = FindPreviousSiblingItem(tviSelcat);
    if (gp_opt is null) {
      if (tviSelcat.Parent == null)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      var par = tviSelcat.Parent;
      // A top-level item's parent is the TreeView itself, so Up at the first root item does
      // nothing.
      if (par is TreeView)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      if (!(par is TreeViewItem parentTvi)) {
        // A parent that is neither a TreeView nor a TreeViewItem is reported through fail2, and an
        // empty computation is returned.
        Tabbles_decl.fail2<Unit>("48ficujks._s72_vc.jhjhvcm");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      var hdParent = parentTvi.Header as ucTabbleTree;
      if (hdParent is not null) {
        parentTvi.IsSelected = true;
        parentTvi.BringIntoView();
        // The old item is deselected only after the new one is selected, and only when the
        // parent's header is a ucTabbleTree.
        tviSelcat.IsSelected = false;
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    else {
      var tviGper = gp_opt.Value;
      var gp = FindLastVisibleItem(tviGper);
      var hdTne = gp.Header as ucTabbleTree;
      if (hdTne is not null) {
        gp.IsSelected = true;
        gp.BringIntoView();
        tviSelcat.IsSelected = false;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else {
        // Jokin puun yksilöistä on muuta kuin pölkky.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
  }

  /// <summary>
  /// Dispatches on ea.Key. Keys other than Enter, Escape, Up and Down return an empty computation
  /// and leave ea.Handled as it was.
  /// </summary>
  internal static FSharpAsync<Unit> HandleQuickDialogKeyDown(
    KeyEventArgs ea,
    uc_quick_tabble_selector ts,
    bool allow_folder_tabbles,
    bool allow_extension_tabbles,
    Window wnd,
    FSharpAsync<Unit> closeDialogAndExecuteMainAction,
    arrange_mode_quick_dialog arm,
    FSharpFunc<Unit,Unit> on_esc_pressed,
    userData uid,
    Unit unitVar) {

    if (ea.Key == Key.Enter) {
      return AddSelectedTabbleToList(
        ea,
        ts,
        allow_folder_tabbles,
        allow_extension_tabbles,
        wnd,
        closeDialogAndExecuteMainAction,
        arm,
        uid,
        null);
    }
    else if (ea.Key == Key.Escape) {
      // Escape runs the callback right away rather than inside the async, and does not set
      // ea.Handled.
      on_esc_pressed.Invoke(null);

      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // Move selection in Tabbles
    else if (ea.Key == Key.Down) {
      return MoveSelectionDown(
        ea,
        ts,
        arm,
        null);
    }
    else if (ea.Key == Key.Up) {
      FSharpAsync<Unit> moved = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      if (arm is arrange_mode_quick_dialog.AmqFlat) {
        // Move selection in recent tabbles, flat
        if (ts.lv_recent_tabbles.SelectedIndex > 0) {
          var i = ts.lv_recent_tabbles.SelectedIndex - 1;
          var item2 = ts.lv_recent_tabbles.Items.GetItemAt(i);
          if (item2 is ucTabbleTree item)
          {
            ts.lv_recent_tabbles.SelectedIndex = i;
            item.BringIntoView();
          }
        }
      }
      else {
        if (ts.tv_cats.SelectedItem is null)
          moved = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        else
          moved = MoveSelectionUp(
            ts,
            null);
      }
      // As on the Down path, moved is bound first and a delayed step over ea follows it.
      var afterMove = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new EscKeyDelayed(ea));
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ContinueWithSecond(afterMove);
      return AsyncPrimitives.MakeAsync<Unit>(new EscKeyAsync(moved, continuation));
    }
    else return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  /// <summary>
  /// Delay means the key event is only examined when the caller starts the returned async.
  /// </summary>
  public static FSharpAsync<Unit> onTextBoxKeyDownQuick(
    KeyEventArgs ea,
    uc_quick_tabble_selector ts,
    bool allow_folder_tabbles,
    bool allow_extension_tabbles,
    Window wnd,
    FSharpAsync<Unit> closeDialogAndExecuteMainAction,
    arrange_mode_quick_dialog arm,
    FSharpFunc<Unit,Unit> on_esc_pressed,
    userData uid
  ) =>
      ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new QuickSelectorKeyHandler(
          ea,
          ts,
          allow_folder_tabbles,
          allow_extension_tabbles,
          wnd,
          closeDialogAndExecuteMainAction,
          arm,
          on_esc_pressed,
          uid));

  /// <summary>
  /// QuickDialogStart receives all arguments and runs only when the async is started.
  /// </summary>
  public static FSharpAsync<Unit> ui_create_tabble_on_the_fly(
    bool hideFileNamePattern,
    FSharpOption<string> prefillName,
    uc_quick_tabble_selector ts,
    Window dialog_win,
    arrange_mode_quick_dialog arm,
    userData uid
  ) =>
    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
      new QuickDialogStart(hideFileNamePattern, prefillName, ts, dialog_win, arm, uid));

  /// <summary>
  /// Deferred the same way: ClickedItemFlow runs when the async starts.
  /// </summary>
  public static FSharpAsync<Unit> animateTabbleRemovedFromQuickDialog(
    ucTabbleTree clicked_item,
    uc_quick_tabble_selector ts,
    arrange_mode_quick_dialog arm,
    userData uid
  ) =>
    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
      new ClickedItemFlow(clicked_item, ts, arm, uid));

  /// <summary>
  /// Deferred as well; NewItemCreationAsync is built with both the clicked element and the new
  /// item.
  /// </summary>
  public static FSharpAsync<Unit> animateTabbleAddedToQuickDialog(
    UIElement clicked_item,
    phTabble akClicked,
    string akStrClicked,
    uc_quick_tabble_selector ts,
    ucTabbleTree new_item,
    userData uid
  ) =>
    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
      new NewItemCreationAsync(clicked_item, akClicked, akStrClicked, ts, new_item, uid));

  internal static void SetItemLeftMargin(TreeViewItem tvi, double marg)
  {
    // Thickness takes (left, top, right, bottom), so this replaces only the top margin with marg
    // and keeps the other three sides.
    tvi.Margin = new Thickness(tvi.Margin.Left, marg, tvi.Margin.Right, tvi.Margin.Bottom);
  }

  /// <summary>
  /// Scans akL, which is expected to be ordered by name, and returns i plus the number of leading
  /// elements that ak does not sort before. For example, with i=0, the list a, c, e and ak=d, the
  /// result is 2. An equal name compares as 0 and is not below zero, so ak lands after it. An empty
  /// list returns i unchanged.
  /// </summary>
  internal static int FindSortedInsertIndex(int i, phTabble ak, FSharpList<phTabble> akL)
  {
    while (true)
    {
      if (akL.IsEmpty)
        return i;
      if (Misc.atom_comparison_by_name(ak, akL.Head) < 0)
        return i;
      i = i + 1;
      akL = akL.Tail;
    }
  }

  internal static FSharpAsync<Unit> AddItemToTreeOnError(IFilePanelExplorer fp, TreeViewItem tvi, Exception ex)
  {
    // Only an ArgumentException falls back to appending tvi at the end of the tree's items.
    if (ex is ArgumentException)
    {
      fp.treeView.Items.Add(tvi);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // Rethrows any other exception with its original stack trace. Throw does not return, so the
    // null below is never returned.
    ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }

  internal static FSharpAsync<Unit> AddItemToParentOnError(TreeViewItem tvi, TreeViewItem tviParent, Exception ex)
  {
    // Same fallback as above, but tvi is appended to tviParent's children.
    if (ex is ArgumentException)
    {
      tviParent.Items.Add(tvi);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }
}
