/*
 * Handles clicks, presses and quick-add actions on tags shown in the file panel, the sidebar and
 * the tree, and returns F# async workflows that carry them out. Most public entry points wrap a
 * closure object in DefaultAsyncBuilder.Delay, so nothing runs until the caller starts the
 * returned async, and the work sits in that closure type. The methods with visible bodies choose
 * which workflow to start: SelectTabbleInPanel chooses between entering a folder,
 * activateSearchFp, or adding the tag to the panel's active tags, and HandleMouseDownOnTabble
 * branches on the kind of canvas the tag was placed in. Shared state lives in mainSplit1
 * (first-click hint flags) and mainSplit2 (the last pressed element and the time of that press,
 * used to detect double clicks).
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainRec
{
  /// <summary>
  /// Delay defers the closure, so each start of the returned async runs CreateTreeItemAsync again
  /// with the same captured arguments.
  /// </summary>
  public static FSharpAsync<TreeViewItem> uiCreateTviForSidePanelAndAddItToSidePanel<b>(
    suggestedTabblesComputationResult sugg,
    FSharpAsync<Unit> maybeCanc,
    initTabbleElementData dat,
    phTabble ak,
    b path,
    FSharpOption<TreeViewItem> parent,
    labParentsForMoving labParent,
    whereToInsertNewTreeViewItem whereToInsert,
    userData uid,
    IFilePanelExplorer fp)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TreeViewItem>((FSharpFunc<Unit, FSharpAsync<TreeViewItem>>) new mainRec.CreateTreeItemAsync(sugg, maybeCanc, dat, ak, parent, labParent, whereToInsert, uid, fp));
  }

  public static FSharpAsync<Unit> uiQuickAddTabbleToSelectedListWhenListNotYetFilled(
    string tabble_name,
    phTabble ak,
    uc_quick_tabble_selector ts,
    Window dialog_win,
    arrange_mode_quick_dialog ccs,
    userData uid,
    initTabbleElementData dat)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.ShowDialogTabbleAsync(tabble_name, ak, ts, dialog_win, ccs, uid, dat));
  }

  /// <summary>
  /// Like the other Delay wrappers, calling this method does no work; the captured arguments are
  /// read only when the async is started.
  /// </summary>
  public static FSharpAsync<Unit> uiQuickAddTabbleToSelectedList(
    UIElement chosenKit,
    phTabble ak,
    string akStr,
    bool allow_folder_tabbles,
    bool allow_extension_tabbles,
    uc_quick_tabble_selector ts,
    Window dialog_win,
    arrange_mode_quick_dialog arm,
    userData uid,
    initTabbleElementData dat)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.PendingTabbleAddData(chosenKit, ak, akStr, ts, dialog_win, arm, uid, dat));
  }

  /// <summary>
  /// Picks one of three outcomes for a tag chosen in a file panel. A folder set enters that
  /// directory, starting from the tag's canvas position. When the panel's only active tag passes
  /// WorkspaceTabbleMatcher, the search goes through activateSearchFp. In every other case the tag
  /// is appended to the panel's active tags.
  /// </summary>
  internal static FSharpAsync<Unit> SelectTabbleInPanel(
    wnd_file_panel fp,
    phTabble ak,
    ISelectableTabble ist,
    userData uid,
    Unit unitVar)
  {
    // Misc.p00 on the tag element, converted to canvas_anim coordinates; the same point goes to
    // enterDirectory and into the list item origin below.
    Point p_canvas = ist.ist_uiel.TranslatePoint(Misc.p00, (UIElement) fp.canvas_anim);
    if (ak is phTabble.PhysicalSetCase pts)
    {
      if (pts.Item.Tag == physicalTabbleSet.Tags.PtsFolder)
      {
        // This cast holds because the Tag check above has already matched PtsFolder.
        string lfPath = ((physicalTabbleSet.PtsFolder) pts.Item).Item.lfPath;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(mainSplit2b.enterDirectory(lfPath, fp, FSharpOption<Point>.Some(p_canvas), uid), (FSharpFunc<Unit, FSharpAsync<Unit>>) mainRec.AsyncUnitReturner.Instance);
      }
    }
    bool flag;
    // unsearch is true only when a match exists and the list holds exactly one entry. With two
    // active tags it stays false even if one of them matches, so the new tag is added rather than
    // searched through activateSearchFp.
    if (SeqModule.Exists<activeTabbleAndData>((FSharpFunc<activeTabbleAndData, bool>) new mainRec.WorkspaceTabbleMatcher(uid), (IEnumerable<activeTabbleAndData>) fp.ats))
    {
      FSharpList<activeTabbleAndData> ats = fp.ats;
      flag = ats.Length == 1;
    }
    else
      flag = false;
    bool unsearch = flag;
    AkaEntry aka = new AkaEntry(ist.ist_ak, ist.ist_wctpti, ListItemOrigin.NewAkpFilePanel(p_canvas), ist.ist_dat, false);
    if (unsearch)
    {
      TabOrigin htwa = Misc.htwaOfAka(aka, FSharpOption<wnd_file_panel>.Some(fp));
      // The search saves undo information and resets the file filter; no highlight is passed (null
      // option).
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(mainRec.activateSearchFp(ist.ist_ak, htwa, true, fp, (FSharpOption<ctToHighlight>) null, reset_file_filter.Rf_reset_filter, uid, ist.ist_dat), (FSharpFunc<Unit, FSharpAsync<Unit>>) mainRec.AsyncCompletedUnitFactory.Instance);
    }
    // Cons onto Empty builds a one-element list, so exactly this one tag is added to the panel.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(mainSplit2.aggiungi_tabbles_all_atb_fp_aka((FSharpList<AkaEntry>) FSharpList<AkaEntry>.Cons(aka, FSharpList<AkaEntry>.Empty), fp, mainRec.ComboSearchFactory.Instance, uid), (FSharpFunc<Unit, FSharpAsync<Unit>>) mainRec.AsyncNoOpFactory.Instance);
  }

  public static FSharpAsync<Unit> cliccatoTabbleNelMenuCombinableChildren(
    wnd_file_panel fp,
    phTabble ak,
    ISelectableTabble ist,
    userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.TabbleActivationState(fp, ak, ist, uid));
  }

  /// <summary>
  /// SelectTabbleInPanel calls this with save_undo_info true and Rf_reset_filter; all arguments are
  /// captured by FocusNewTabbleStep and used only when the async runs.
  /// </summary>
  public static FSharpAsync<Unit> activateSearchFp(
    phTabble ak,
    TabOrigin htwa,
    bool save_undo_info,
    wnd_file_panel fp,
    FSharpOption<ctToHighlight> ctToHighlight,
    reset_file_filter rf,
    userData uid,
    initTabbleElementData dat)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.FocusNewTabbleStep(ak, htwa, save_undo_info, fp, ctToHighlight, rf, uid, dat));
  }

  public static FSharpAsync<Unit> openTabbleContextMenu2(
    FSharpList<AkaEntry> akas,
    FSharpOption<Button> plac_target,
    tabble_menu_kind tkm,
    FSharpOption<wnd_file_panel> mfp,
    FSharpFunc<Unit, Unit> cleanupCode,
    userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.ContextMenuOpener(akas, plac_target, tkm, mfp, cleanupCode, uid));
  }

  /// <summary>
  /// Shows a one-time hint when a tag is clicked. Every where-kind and the URL-style set kinds
  /// return an empty async straight away, so only tag sets and folder sets can show a dialog.
  /// </summary>
  internal static FSharpAsync<Unit> ShowFirstTimeClickDialog(
    TabbleControl t_cliccato,
    Window owner,
    Unit unitVar)
  {
    if (t_cliccato.ak is phTabble.PhysicalWhereCase ptw)
    {
      switch (ptw.Item.Tag)
      {
        case physicalTabbleWhere.Tags.PtwTaggableNameContains:
        case physicalTabbleWhere.Tags.PtwDoesNotHaveTag:
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case physicalTabbleWhere.Tags.PtwExtensionIs:
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case physicalTabbleWhere.Tags.PtwExtensionIsNot:
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case physicalTabbleWhere.Tags.PtwIsNotAnUrl:
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case 5:
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    else if (t_cliccato.ak is phTabble.PhysicalSetCase pts)
    {
      switch (pts.Item.Tag)
      {
        case physicalTabbleSet.Tags.PtsTag:
          // The global flag gates the hint. Once it is false, this branch returns without building
          // a window.
          if (!mainSplit1.g_never_clicked_on_tabble)
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          wnd_first_time_clicked_on_a_tabble clickedOnATabble = new wnd_first_time_clicked_on_a_tabble();
          Misc.setOwnerSafe((Window) clickedOnATabble, owner);
          clickedOnATabble.btn_close.Click += new RoutedEventHandler(new mainRec.CloseTabbleDialogHandler(clickedOnATabble).Invoke);
          // ShowDialog blocks until the window closes. The flag is cleared only when the result is
          // true and "do not show" is checked; any other close leaves the flag set, so the hint
          // shows again on the next click.
          bool? nullable = ((Window) clickedOnATabble).ShowDialog();
          if (Misc.nullableIsTrue(nullable))
          {
            if (Misc.nullableIsTrue(((CheckBox) clickedOnATabble.chk_do_not_show).IsChecked))
            {
              mainSplit1.g_never_clicked_on_tabble = false;
              return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case physicalTabbleSet.Tags.PtsIsUrl:
        case 3:
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        default:
          // The default branch treats every remaining set kind as a folder shortcut and casts to
          // PtsFolder.
          logicalFolderShortcut item = ((physicalTabbleSet.PtsFolder) pts.Item).Item;
          // Folder tags use their own flag, g_never_clicked_on_folder_tabble, so the tag hint and
          // the folder hint are tracked separately.
          if (!mainSplit1.g_never_clicked_on_folder_tabble)
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          FSharpAsync<Unit> asyncAction = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.CheckRootFolderPrompt(owner, item));
          return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.TryWithStep(asyncAction));
      }
    }
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  /// <summary>
  /// The address-bar flag, the clicked control and the owner window are captured by TabbleOpenStep,
  /// which runs only when the async is started.
  /// </summary>
  internal static FSharpAsync<Unit> HandleTabbleClick(
    bool thisTabbleIsInTheAddressBar,
    TabbleControl t_cliccato,
    Window owner)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.TabbleOpenStep(thisTabbleIsInTheAddressBar, t_cliccato, owner));
  }

  internal static FSharpAsync<Unit> HandleMouseDownOnTabble(
    TabbleControl t,
    MouseButtonEventArgs ea,
    FSharpOption<wnd_file_panel> mfp,
    Unit unitVar)
  {
    // mfp.Value.sas is read only when mfp is Some; when it is None, the fail2 call supplies the
    // list instead.
    FSharpList<TabbleControl> tabbleControlList = ListModule.Exists<TabbleSelection>((FSharpFunc<TabbleSelection, bool>) new mainRec.MatchesTabbleSlot(t), mfp != null ? mfp.Value.sas : Tabbles_decl.fail2<FSharpList<TabbleSelection>>("gfi9ufieow,.x.,x.vnvkf")) ? (mfp != null ? FSharpList<TabbleControl>.Cons(t, FSharpList<TabbleControl>.Empty) : Tabbles_decl.fail2<FSharpList<TabbleControl>>("vbgu8figbglbjgkblm.c_dd_d.dfm,t45kj9wex")) : FSharpList<TabbleControl>.Cons(t, FSharpList<TabbleControl>.Empty);
    // Every branch below needs the panel. Without one, fail2 is called and an empty async is
    // returned.
    if (mfp == null)
    {
      Tabbles_decl.fail2<Unit>("bg98u4ieklmlgbmflm,fb");
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    wnd_file_panel panel = mfp.Value;
    // Branches on the canvas the tag was placed in. Each handled kind runs its handler inside
    // critSec, then chains that async with a fixed follow-up step through MakeAsync. The menu
    // kind, kind 6 and unknown tags call fail2 and do nothing else.
    switch (t.tc_ist.ist_wctpti.Tag)
    {
      case 0:
        // Canvas kind 0 uses TabbleClickHandler with the raw event args and the panel.
        FSharpAsync<Unit> asyncAction1 = Tabbles_decl.critSec<Unit>((FSharpFunc<Unit, Unit>) new mainRec.TabbleClickHandler(t, ea, panel));
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncBindStep4(asyncAction1, mainRec.AsyncThunk.Instance));
      case 1:
      case 4:
      case what_canvas_to_put_tabble_into.Tags.Wctpti_file_panel:
        // Kinds 1, 4 and the file panel share one handler, MouseButtonPressedAction.
        FSharpAsync<Unit> asyncAction2 = Tabbles_decl.critSec<Unit>((FSharpFunc<Unit, Unit>) new mainRec.MouseButtonPressedAction(t, ea, panel));
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncSequenceStep(asyncAction2, mainRec.AsyncUnitStarter.Instance));
      case what_canvas_to_put_tabble_into.Tags.WctTabblesMenu:
        Tabbles_decl.fail2<Unit>("gt9iotbkb");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case 6:
        Tabbles_decl.fail2<Unit>("tu8fivjkfk");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case 2:
        // In the sidebar, a press on the label text or on the side item's own element goes through
        // TabbleLabelMouseDown straight away. A press anywhere else on the tag starts the press handler, with the
        // position taken relative to the panel.
        bool overSideItem = t.tc_fwel is ucTabbleSide ucTabbleSide1 && ((UIElement) ucTabbleSide1.itn.itnFwel).IsMouseOver;
        if (((UIElement) t.tcLblText).IsMouseOver || overSideItem)
        {
          mainRec.TabbleLabelMouseDown(t, ea, panel, (FSharpOption<Unit>) null);
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        Point positionWhereFileMenu = ((MouseEventArgs) ea).GetPosition((IInputElement) panel);
        FSharpAsync<Unit> asyncAction3 = Tabbles_decl.critSec<Unit>((FSharpFunc<Unit, Unit>) new mainRec.TabblePressHandler(t, positionWhereFileMenu));
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncChainStep(asyncAction3, mainRec.AsyncCompletedStarter.Instance));
      default:
        Tabbles_decl.fail2<Unit>("1 of9o3ik34r9riw.d_f,gkx");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// The click is not handled when this method is called; TabbleDoubleClickHandler receives the
  /// event args, the optional panel and uid when the async starts.
  /// </summary>
  public static FSharpAsync<Unit> left_mouse_clicked_on_some_part_of_tabble(
    TabbleControl t,
    MouseButtonEventArgs ea,
    FSharpOption<wnd_file_panel> mfp,
    userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.TabbleDoubleClickHandler(t, ea, mfp, uid));
  }

  /// <summary>
  /// Tells a double click from a single press on a tree item. A double click toggles the item's
  /// expansion. A single press passes the panel-relative point to TabbleTreeDragStarter. In both
  /// cases the event is marked handled.
  /// </summary>
  public static void left_mouse_clicked_on_some_part_of_tabble_tree_fp(
    ISelectableTabble ist,
    MouseButtonEventArgs ea,
    wnd_file_panel fp,
    TreeViewItem tvi)
  {
    int tickCount = Environment.TickCount;
    // Milliseconds since the previous left press anywhere that uses this handler. Int subtraction
    // in the default unchecked context gives the right difference even when TickCount wraps past
    // int.MaxValue.
    int num1 = tickCount - mainSplit2.g_time_left_mouse_button;
    FSharpOption<UIElement> beingDoubleClicked = mainSplit2.gLastUIElementDoubleClicked;
    bool flag1 = beingDoubleClicked != null && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<UIElement>(beingDoubleClicked.Value, ist.ist_uiel);
    // A double click needs both conditions. For example, a previous press at 10000 and a press now
    // at 10250 on the same element gives 250 < 320, so the item toggles. The same timing on a
    // different element counts as a single press.
    int num2 = num1 < 320 ? 1 : 0;
    bool flag2 = num2 != 0;
    // The element is recorded before branching, so the next press compares against this one
    // whatever this press did.
    mainSplit2.gLastUIElementDoubleClicked = FSharpOption<UIElement>.Some(ist.ist_uiel);
    if (flag1 & flag2)
    {
      // Toggling covers both directions, so a double click on an expanded item collapses it.
      tvi.IsExpanded = !tvi.IsExpanded;
    }
    else
    {
      Point p = ((MouseEventArgs) ea).GetPosition((IInputElement) fp);
      // critSecQuandoNonSonoAsync runs TabbleTreeDragStarter synchronously here, because this
      // method returns void rather than an async.
      Tabbles_decl.critSecQuandoNonSonoAsync<Unit>((FSharpFunc<Unit, Unit>) new mainRec.TabbleTreeDragStarter(ist, p));
    }
    // The time is stored after both branches. With presses at 0, 200 and 400 on the same element,
    // the second and third presses each toggle the item, because each gap is under 320 ms.
    mainSplit2.g_time_left_mouse_button = tickCount;
    ((RoutedEventArgs) ea).Handled = true;
  }

  /// <summary>
  /// Each pair of tag and origin in coppie_ak_htwa is captured with the highlight option by
  /// PanelRebuildState and processed only when the async runs.
  /// </summary>
  public static FSharpAsync<Unit> createComboSearchDesktop(
    FSharpOption<ctToHighlight> ctToHighlight,
    FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>> coppie_ak_htwa,
    userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.PanelRebuildState(ctToHighlight, coppie_ak_htwa, uid));
  }
}
