/*
 * Exposes the asynchronous entry points of the tagging window code and the closure objects behind
 * them. The public methods each wrap a closure object in DefaultAsyncBuilder.Delay, so no work
 * happens until the returned async is started, and it runs again each time it is started. The
 * properties near the top only hand back shared function slots kept in Caching.GlobalFunctionRefs.
 * Dropping tabbles onto a tag runs a transactional move or copy, then passes what moved to
 * onAksModifiedInDbUpdateDesktopAndFps. Opening the rules window leads through EditRuleFunc to
 * uiEditRuleWithDialog and EditRuleWithDialogBody. SubmitNewTabbleDialog reads the create-tabble
 * window and continues into the folder or extension checks.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Security.Cryptography;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using static System.Math;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Misc;
using static Misc0;
using static Tabbles_decl;
using Db;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Visibility;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class mainRec
{

/// <summary>
/// The getter forwards to the FillTabbleContextMenu2 slot in Caching.GlobalFunctionRefs. Callers
/// read or set the option inside the returned ref, and must check that it holds a function before
/// calling it.
/// </summary>
[CompilationMapping(SourceConstructFlags.Value)]
public static FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<global::TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>> gFillTabbleContextMenu2
{
  get
  {
    return Caching.GlobalFunctionRefs.FillTabbleContextMenu2 ;
  }
}



/// <summary>
/// Same kind of shared slot, here for the file context menu. The curried function takes a menu
/// control, the files, the panel and the user.
/// </summary>
[CompilationMapping(SourceConstructFlags.Value)]
public static FSharpRef<FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<global::TaggerLibCSharp.wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> gFillFileContextMenu
{
  get
  {
    return Caching.GlobalFunctionRefs.FillFileContextMenu ;
  }
}



/// <summary>
/// Shared slot for the panel initialiser. The stored function takes a file panel and a user and
/// yields an async that must be started to do anything.
/// </summary>
[CompilationMapping(SourceConstructFlags.Value)]
public static FSharpRef<FSharpOption<FSharpFunc<global::TaggerLibCSharp.wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>> gFilePanelInit
{
  get
  {
    return Caching.GlobalFunctionRefs.FilePanelInit ;
  }
}



/// <summary>
/// Shared slot for the tagging step that may recurse into folders. Its arguments are curried in
/// order: user, files, tags.
/// </summary>
[CompilationMapping(SourceConstructFlags.Value)]
public static FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>> gTagCtsMaybeRecursiveAndCreateRulesAndPopup
{
  get
  {
    return Caching.GlobalFunctionRefs.TagCtsMaybeRecursiveAndCreateRulesAndPopup ;
  }
}



/// <summary>
/// Shared slot for the tagging popup helper. Its arguments are the grouped rule result, the
/// onlyShowAddedTags choice and a bool.
/// </summary>
[CompilationMapping(SourceConstructFlags.Value)]
public static FSharpRef<FSharpOption<FSharpFunc<appliedRuleGrouped, FSharpFunc<onlyShowAddedTags, FSharpFunc<bool, FSharpAsync<Unit>>>>>> gShowTaggingPopupAux
{
  get
  {
    return Caching.GlobalFunctionRefs.ShowTaggingPopupAux ;
  }
}



/// <summary>
/// The three arguments are captured in CheckTabbleStateAndLock. Its Invoke runs only when the
/// returned async is started.
/// </summary>
[CompilationArgumentCounts(new int[] { 1, 1, 1 })]
public static FSharpAsync<Unit> updatePanelsAfterRenameTabble(AkaEntry aka, userData uid, string nome_des)
{
  return DefaultAsyncBuilder.Delay<Unit>(new CheckTabbleStateAndLock(aka, uid, nome_des));
}


/// <summary>
/// Nothing is renamed here; RenameTagAndShowPopupBody holds the old tag, the new name, the entry
/// and the user until the async runs.
/// </summary>
[CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
public static FSharpAsync<Unit> renameTagAndShowPopup(phTag ltOld, string nome_des, AkaEntry aka, userData uid)
{
  return DefaultAsyncBuilder.Delay<Unit>(new RenameTagAndShowPopupBody(ltOld, nome_des, aka, uid));
}


/// <summary>
/// Generic over the window type a, which must derive from Window; mfp2 is an optional window of
/// that type passed to the closure.
/// </summary>
[CompilationArgumentCounts(new int[] { 1, 1, 1 })]
public static FSharpAsync<Unit> uiRenameTabbleWithDialog<a>(AkaEntry aka, FSharpOption<a> mfp2, userData uid) where a : Window
{
  return DefaultAsyncBuilder.Delay(new RenameDialogClosure<a>(aka, mfp2, uid));
}


/// <summary>
/// activateSearchFp is a curried function the closure can call later. It is stored in
/// SearchPanelArgs together with the panel and the user.
/// </summary>
[CompilationArgumentCounts(new int[] { 1, 1, 1 })]
public static FSharpAsync<Unit> go_to_parent_dir(wnd_file_panel fp, userData uid, FSharpFunc<phTabble, FSharpFunc<TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<reset_file_filter, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp)
{
  return DefaultAsyncBuilder.Delay<Unit>(new SearchPanelArgs(fp, uid, activateSearchFp));
}


/// <summary>
/// Each entry in aksActions pairs a tabble with an optional parent and a bringIntoView choice. The
/// first argument selects how the global tree is refreshed before the panels are updated.
/// </summary>
[CompilationArgumentCounts(new int[] { 1, 1, 1 })]
public static FSharpAsync<Unit> onAksModifiedInDbUpdateDesktopAndFps(aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>> aksActions, userData uid)
{
  return DefaultAsyncBuilder.Delay<Unit>(new AksActionsAsync(primaRicalcolaTuttiITabbleELeLoroRelazioni, aksActions, uid));
}


/// <summary>
/// The attribute lists one entry per parameter, so F# callers see fifteen separate curried
/// arguments. All fifteen are captured unchanged in BackgroundLoadStep2.
/// </summary>
[CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
public static FSharpAsync<Unit> quickFillTreeBg(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp, TreeView tv, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat, matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, Style tviStyle, QuickOpenDisableDropDownMenu disableDropdownMenu)
{
  return DefaultAsyncBuilder.Delay<Unit>(new BackgroundLoadStep2(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat, mc, dialog_win, arm, tviStyle, disableDropdownMenu));
}


[CompilationArgumentCounts(new int[] { 1, 1 })]
public static FSharpAsync<Unit> on_ok_button_pressed_in_wnd_quick_link(bool secondaryButtonPressed, userData uid)
{
  // The body receives only the secondary-button flag and the user.
  return DefaultAsyncBuilder.Delay<Unit>(new QuickLinkOkButtonBody(secondaryButtonPressed, uid));
}


/// <summary>
/// The body captures nothing, so one shared instance serves every call.
/// </summary>
public static FSharpAsync<Unit> openNewWindow()
{
  return DefaultAsyncBuilder.Delay<Unit>(OpenNewWindowBody.Instance);
}

/// <summary>
/// Static fields of a generic class are separate for each T, so there is one shared instance per
/// element type.
/// </summary>
internal static FSharpFunc<T, FSharpAsync<Unit>> IgnoreResultAsync<T>()
{
  return DelayedEmptyAsync<T>.Instance ;
}

[CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
public static FSharpAsync<MiscAfterDb2.increasedTabblesImmediately> tagSingleFolderOrScheduleForTagging(userData uid, MiscAfterDb2.dct.t dc, fileInDbFormat folder, FSharpList<phTag> akStrL)
{
  // The async yields MiscAfterDb2.increasedTabblesImmediately once TagSingleFolderBody has run
  // with the folder, its dct.t choice and the tags.
  return DefaultAsyncBuilder.Delay(new TagSingleFolderBody(uid, dc, folder, akStrL));
}

[CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
public static FSharpAsync<FSharpOption<MiscAfterDb2.folderCatResult>> maybeShowDialogThatAsksHowToTagThisFolder(userData uid, FSharpOption<MiscAfterDb2.dct.t> whatToDoForThisFolder, int howManyFoldersRemain, fileInDbFormat folder, FSharpList<phTag> akStrL)
{
  // The result is an option: the body may produce no folderCatResult. howManyFoldersRemain is
  // handed to the body as is.
  return DefaultAsyncBuilder.Delay<FSharpOption<MiscAfterDb2.folderCatResult>>(new AskHowToTagFolderBody(uid, whatToDoForThisFolder, howManyFoldersRemain, folder, akStrL));
}

internal static FSharpFunc<T, FSharpFunc<ProgressBar, FSharpAsync<Unit>>> CreateSaveProgressHandler<T>(Microsoft.Win32.SaveFileDialog dial1)
{
    // OptimizedClosures lets F# code call the handler with both arguments at once instead of
    // through two single-argument calls.
    return new SaveProgressHandler<T>(dial1);
}

/// <summary>
/// pa must not be null, because its Length is read first. Paths shorter than three characters get a
/// trailing backslash: "c:" becomes "c:\", while "c:\data" (length 7) is passed on unchanged. The
/// result then goes through Misc0.firstLetterToUpper.
/// </summary>
internal static string FormatRootPath(string pa)
{
  string mut_pa = pa;
  if (pa.Length < 3)
  {
    mut_pa = string.Concat(pa, "\\");
  }
  return Misc0.firstLetterToUpper(mut_pa);
}

internal static FSharpAsync<StringBuilder> BuildPathStringAsync(StringBuilder stringa_attuale, FSharpList<string> pathsRimasti)
{
  // No text is appended until the async runs. The result is the StringBuilder that
  // RemainingPathsAppender produces from stringa_attuale and pathsRimasti.
  return DefaultAsyncBuilder.Delay<StringBuilder>(new RemainingPathsAppender(stringa_attuale, pathsRimasti));
}

internal static FSharpAsync<StringBuilder> AppendRemainingPathsAsync(StringBuilder stringa_attuale, FSharpList<string> pathsRimasti)
{
  // Builds the same RemainingPathsAppender closure from the same two arguments as
  // BuildPathStringAsync.
  return DefaultAsyncBuilder.Delay<StringBuilder>(new RemainingPathsAppender(stringa_attuale, pathsRimasti));
}

internal static FSharpAsync<StringBuilder> ApplyPathChangesAsync(StringBuilder stringa_attuale, FSharpList<dbFunctionsWithTransactions.pathChanged> pairs_rem)
{
  // Like the path appenders, but it walks a list of dbFunctionsWithTransactions.pathChanged
  // records through AppendPathChangesBody.
  return DefaultAsyncBuilder.Delay<StringBuilder>(new AppendPathChangesBody(stringa_attuale, pairs_rem));
}

[CompilationArgumentCounts(new int[] { 1, 1, 1 })]
public static FSharpAsync<Unit> ui_riempi_tabble_da_clipboard(FSharpList<phTabble> aks, Window owner, userData uid)
{
  // The closure receives only the tabble list and the user.
  return DefaultAsyncBuilder.Delay(new PasteAsyncFunc(aks, uid));
}

[CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
public static FSharpAsync<Unit> uiQuickTagOrUntagCts(FSharpList<ctInDbFormat> cts2, whoCalledQuickCategorize whoCalledQuickCategorize, bool uncategorizing, userData uid)
{
  // cts2 are the files to act on. uncategorizing selects untagging instead of tagging, and the
  // caller kind is handed to ResetDialogAsyncStep.
  return DefaultAsyncBuilder.Delay<Unit>(new ResetDialogAsyncStep(cts2, whoCalledQuickCategorize, uncategorizing, uid));
}

[CompilationArgumentCounts(new int[] { 1, 1 })]
public static FSharpAsync<Unit> uiEditRuleWithDialog(logicalRule ru, userData uid)
{
  return DefaultAsyncBuilder.Delay<Unit>(new EditRuleWithDialogBody(ru, uid));
}

[CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
public static FSharpAsync<Unit> onAksDroppedOnAk(phTabble akParentDesired, FSharpList<akAndParent> aksChild, copyOrMove copyMove, userData uid)
{
  // copyMove decides between moving and copying inside AksDroppedOnAkBody.
  return DefaultAsyncBuilder.Delay<Unit>(new AksDroppedOnAkBody(akParentDesired, aksChild, copyMove, uid));
}

[CompilationArgumentCounts(new int[] { 1, 1 })]
public static FSharpAsync<Unit> uiOpenRulesDialog(FSharpOption<logicalRule> mRuleToEdit, userData uid)
{
  // A None rule only shows the rules window; Some also opens that rule in the editor afterwards.
  return DefaultAsyncBuilder.Delay<Unit>(new OpenRulesDialogBody(mRuleToEdit, uid));
}


internal static FSharpAsync<Unit> CreateTabbleFromWindow(userData uid, win_create_tabble d, Unit unitVar0)
{
  // unitVar0 only fills the curried Unit position; the closure is built from uid and the window d.
  return DefaultAsyncBuilder.Delay<Unit>(new PaletteColorLoader(uid, d));
}

internal static FSharpAsync<Unit> SubmitNewTabbleDialog(userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble d, Unit unitVar)
{
    int num ;
  string extensionDesired;
  logicalFolderShortcut lsi;
  FSharpAsync<Unit> continuation ;
  // The selected tab picks the path: the special tab builds a folder shortcut tabble, and the
  // extension tab builds an extension tabble.
  if (d.ti_special.IsSelected)
  {
    // With no category chosen, the user's generic colour id uid.udIdColorGeneric is used.
    if (d.cmb_special_category.SelectedItem == null)
    {
      num = uid.udIdColorGeneric;
    }
    else
    {
      // The selected item is cast to cat_combo_item_color, so any other item type in the combo
      // throws InvalidCastException.
      int gid=((cat_combo_item_color)d.cmb_special_category.SelectedItem).cat;
      num = gid;
    }
    int colorDesired = num;
    string text = d.txt_folder.Text.Trim();
    // The shortcut is tied to this computer through Environment.MachineName. It also holds the
    // trimmed folder text, the user id and the trimmed special name.
    logicalFolderShortcut logicalFolderShortcut = new logicalFolderShortcut(Environment.MachineName, text, uid.udUid, d.txt_special_name.Text.Trim());
    extensionDesired = text;
    lsi = logicalFolderShortcut;
    // Folder shortcuts are created under the workspace parent.
    continuation = uiCreateNewTabbleWithDialogPart2ChecksFolder_2(lsi, colorDesired, uid, dbFunctionsWithTransactions.parent.ParWorkspace, cont);
    // MakeAsync wraps the continuation with AsyncBindAfterDelay and a shared completion step into
    // a new async.
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindAfterDelay(continuation, UnitToCompletedAsyncThree.Instance));
  }
  else if (d.ti_extension.IsSelected)
  {
    // The text is lower-cased, then trimmed, and a dot is added only when missing. " PDF" becomes
    // "pdf" and then ".pdf", ".TXT" becomes ".txt", and an empty box yields just ".".
    string extensionDesired2 = d.txt_extension.Text.ToLowerInvariant().Trim();
    string extensionDesired3;
    if (extensionDesired2.StartsWith("."))
    {
      extensionDesired3 = extensionDesired2;
    }
    else
    {
      extensionDesired3 = "." + extensionDesired2;
    }
    extensionDesired = extensionDesired3;
    int num2;
    // Same colour fallback as the special tab, read from the extension colour combo.
    if (d.cmb_color_extension.SelectedItem == null)
    {
      num2 = uid.udIdColorGeneric;
    }
    else
    {
      int gid2 = ((cat_combo_item_color)d.cmb_color_extension.SelectedItem).cat;
      num2 = gid2;
    }
    num = num2;
    // Unlike the folder path, no parent is passed here.
    continuation = uiCreateNewTabbleWithDialogPart2ChecksExt(extensionDesired, num, uid, cont);
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindAfterFlow(continuation, UnitToCompletedAsyncFour.Instance));
  }
  // Reached only when neither tab is selected. fail2 gets a fixed code string, and Zero is
  // returned should fail2 return.
  fail2<Unit>("c9kqb((=");
  return DefaultAsyncBuilder.Zero();
}

/// <summary>
/// This returns the same shared instance as IgnoreResultAsync.
/// </summary>
internal static FSharpFunc<T, FSharpAsync<Unit>> IgnoreResultAsyncFunc<T>()
{
  return DelayedEmptyAsync<T>.Instance ;
}

[CompilationArgumentCounts(new int[] { 1, 1 })]
public static FSharpAsync<Unit> uiCreateNewTabbleInWorkspaceAndScrollTreeToShowIt(wnd_file_panel fp, userData uid)
{
  // The lambda postpones calling UiCreateTabbleAsync until the returned async is started.
  return DefaultAsyncBuilder.Delay<Unit>(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => UiCreateTabbleAsync(fp, uid)));
}

[CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
public static FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> uiCreateNewTabbleWithDialogPart3_4(FSharpOption<string> fileNamePattern, logiTabble ak_des, int colorDesired, userData uid, dbFunctionsWithTransactions.parent parent)
{
  // The async yields the createTabbleRes from CreateTabbleThenHandleAsync. fileNamePattern may be
  // None.
  return DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.createTabbleRes>(new CreateTabbleThenHandleAsync(fileNamePattern, ak_des, colorDesired, uid, parent));
}

[CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1 })]
public static FSharpAsync<Unit> uiCreateNewTabbleWithDialogPart2ChecksLabel2(string lab, win_create_tabble wndOwner, bool wndOwnerWasTopMost, int colorDesired, string textFileNamePattern, userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont)
{
  // wndOwnerWasTopMost is captured with the owner window, so the workflow can act on that earlier
  // topmost state of the window.
  return DefaultAsyncBuilder.Delay<Unit>(new CreateTabbleWorkflow(lab, wndOwner, wndOwnerWasTopMost, colorDesired, textFileNamePattern, uid, cont));
}

[CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
public static FSharpAsync<Unit> uiCreateNewTabbleWithDialogPart2ChecksFolder_2(logicalFolderShortcut lf, int colorDesired, userData uid, dbFunctionsWithTransactions.parent parent, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont)
{
  // The lambda defers uiCreateNewTabbleOfType and passes through every argument, including the
  // continuation cont.
  return DefaultAsyncBuilder.Delay<Unit>(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => uiCreateNewTabbleOfType(lf, colorDesired, uid, parent, cont)));
}

/// <summary>
/// Body of uiEditRuleWithDialog: the rule editor, filled from the rule, above the rules window.
/// The editor's OK button saves the rule and refreshes the rules list.
/// </summary>
[Serializable]
internal sealed class EditRuleWithDialogBody : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public logicalRule ru;
  public userData uid;

  internal EditRuleWithDialogBody(logicalRule ru, userData uid)
  {
    this.ru = ru;
    this.uid = uid;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // A fresh editor window is made on every run, so no state carries over from an earlier edit.
    wndEditRule wed = new wndEditRule();
    setOwnerSafe((Window)wed, Globals.gWndRules);
    // The initialiser receives shared factory singletons, the quick-open size, the editor and the
    // rule wrapped in Some. It also receives EditRuleFunc(), so uiEditRuleWithDialog itself is
    // handed over as a value.
    editRule.initEditSingleRuleDialog<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>,
      FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>,
      wnd_file_panel>(TreeClosureFactory.Instance, ListClosureFactory.Instance, ComputeOrderedTabblesFunc.Instance, g_size_quick_open, wed, FSharpOption<logicalRule>.Some(ru), InitComboArrangeQuickFunc.Instance, QuickDialogBuilder.Instance, KeyDownHandlerFactory.Instance, TabbleContextMenuFactory.Instance, QuickDialogOpenerFactory.Instance, EditRuleFunc(), uid);
    // The dialog is filled from the rule before it is shown. ShowDialog is modal in WPF, so this
    // async completes only after the editor closes.
    return DefaultAsyncBuilder.Bind(editRule.fillEditDialogFromRule(wed, ru), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
    {
      wed.ShowDialog();
      return DefaultAsyncBuilder.Zero();
    }));
  }
}

/// <summary>
/// uiEditRuleWithDialog as a function value.
/// </summary>
internal static FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> EditRuleFunc()
{
  // Each call builds a new curried wrapper. Applying both arguments just calls
  // uiEditRuleWithDialog.
  return FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>>.FromConverter(r => FSharpFunc<userData, FSharpAsync<Unit>>.FromConverter(u => uiEditRuleWithDialog(r, u)));
}

/// <summary>
/// Body of uiOpenRulesDialog: fills and shows the rules window, then opens the given rule, if
/// any, in the rule editor.
/// </summary>
[Serializable]
internal sealed class OpenRulesDialogBody : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public FSharpOption<logicalRule> mRuleToEdit;
  public userData uid;

  internal OpenRulesDialogBody(FSharpOption<logicalRule> mRuleToEdit, userData uid)
  {
    this.mRuleToEdit = mRuleToEdit;
    this.uid = uid;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // The list is filled before the window is shown, so the window never appears with a stale
    // list.
    return DefaultAsyncBuilder.Bind(rulesDialog.fillListboxWithRules(EditRuleFunc(), uid), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
    {
      Globals.gWndRules.Show();
      Globals.gWndRules.Activate();
      // An F# None option is represented as null, so this test means a rule was supplied.
      if (mRuleToEdit != null)
      {
        // The editor opens only after the rules window is shown and active.
        return uiEditRuleWithDialog(mRuleToEdit.Value, uid);
      }
      return DefaultAsyncBuilder.Zero();
    }));
  }
}

/// <summary>
/// Body of openNewWindow: a new file panel (or an unused one) for the user who is logged in,
/// shown in front.
/// </summary>
[Serializable]
internal sealed class OpenNewWindowBody : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  internal static readonly OpenNewWindowBody Instance = new OpenNewWindowBody();

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // The panel is requested with no active tabbles, for the user returned by getUid().
    FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> panel = createNewFilePanelOrReuse(FSharpList<activeTabbleAndData>.Empty, getUid());
    // The window is touched only after disp() completes.
    return DefaultAsyncBuilder.Bind(panel, FSharpFunc<FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpAsync<Unit>>.FromConverter(res => DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
    {
      // A null result is None: no panel came back, so nothing is shown.
      if (res != null)
      {
        res.Value.Item1.Show();
        res.Value.Item1.Activate();
      }
      return DefaultAsyncBuilder.Zero();
    }))));
  }
}

/// <summary>
/// The job that CreateSaveProgressHandler hands to a progress window: nothing in the program
/// starts it, and no file tells what it wrote to the file chosen in dial1, so it only shows the
/// bar busy and ends.
/// </summary>
[Serializable]
internal sealed class SaveProgressHandler<T> : OptimizedClosures.FSharpFunc<T, ProgressBar, FSharpAsync<Unit>>
{
  public Microsoft.Win32.SaveFileDialog dial1;

  internal SaveProgressHandler(Microsoft.Win32.SaveFileDialog dial1)
  {
    this.dial1 = dial1;
  }

  public override FSharpAsync<Unit> Invoke(T res, ProgressBar pb)
  {
    // The result argument res is not read; only the bar changes, after disp() completes.
    return DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
    {
      // An indeterminate WPF progress bar animates without showing any value.
      pb.IsIndeterminate = true;
      return DefaultAsyncBuilder.Zero();
    }));
  }
}

/// <summary>
/// Body of onAksDroppedOnAk: the dropped tabbles become children of the tag they were dropped on,
/// moved away from their old parent when the clipboard or the drop says so and added otherwise.
/// Only a tag can hold other tabbles. A refusal from the database is shown in a popup; the
/// desktop and the file panels are then updated for every tabble moved.
/// </summary>
[Serializable]
internal sealed class AksDroppedOnAkBody : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public phTabble akParentDesired;
  public FSharpList<akAndParent> aksChild;
  public copyOrMove copyMove;
  public userData uid;

  internal AksDroppedOnAkBody(phTabble akParentDesired, FSharpList<akAndParent> aksChild, copyOrMove copyMove, userData uid)
  {
    this.akParentDesired = akParentDesired;
    this.aksChild = aksChild;
    this.copyMove = copyMove;
    this.uid = uid;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // The target must be a physical set whose item is a tag. Anything else, such as a tabble of
    // another kind, shows the error popup and changes nothing.
    if (!(akParentDesired is phTabble.PhysicalSetCase pts && pts.Item is physicalTabbleSet.PtsTag tag))
    {
      popup.showPopupNoLists(sd(Resource1.error), sd(Resource1.cannotPasteTabbleInto2), popupKind.PkNormal, popupColor.PopupColorError);
      return DefaultAsyncBuilder.Zero();
    }
    // Any copyOrMove case other than CmMove is treated as a copy.
    bool move = copyMove.Equals(copyOrMove.CmMove);
    // The move or copy runs as a delayed transaction against the tag's item. It starts only when
    // the bind below runs it.
    FSharpAsync<FSharpList<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> moved = DefaultAsyncBuilder.Delay(new dbFunctionsWithTransactions.TransactionalMoveOrCopy(aksChild, tag.Item, uid, move));
    return DefaultAsyncBuilder.Bind(moved, FSharpFunc<FSharpList<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, FSharpAsync<Unit>>.FromConverter(results =>
    {
      // Cons puts each item at the head, so actions ends up in reverse order: results [a; b] give
      // actions [b; a].
      FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>> actions = FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>.Empty;
      foreach (dbFunctionsWithTransactions.moveOrCopyTabblesResult r in results)
      {
        if (r is dbFunctionsWithTransactions.moveOrCopyTabblesResult.MocrTabbleMoved ok)
        {
          // Each moved tabble is paired with the tag it was dropped on and is not scrolled into
          // view.
          actions = FSharpList<Tuple<phTabble, FSharpOption<phTabble>, bringIntoView>>.Cons(Tuple.Create(ok.Item.tmiTabble, FSharpOption<phTabble>.Some(akParentDesired), bringIntoView.DoNotBringIntoView), actions);
        }
        else if (r.IsMocrCannotMoveSharedTags)
        {
          popup.showPopupNoLists(sd(Resource1.error), sd(Resource1.cannotMoveSharedTags), popupKind.PkNormal, popupColor.PopupColorError);
        }
        else
        {
          popup.showPopupNoLists(sd(Resource1.error), sd(Resource1.someTabbleDoesNotExistAnymore2), popupKind.PkNormal, popupColor.PopupColorError);
        }
      }
      // When nothing moved, no refresh of the desktop or panels is done.
      if (actions.IsEmpty)
      {
        return DefaultAsyncBuilder.Zero();
      }
      // The SLOW mode rebuilds the global tabble tree and relations from the database before the
      // panels are updated.
      return onAksModifiedInDbUpdateDesktopAndFps(aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.SLOW_AccedeAlDb_AggiornaPrimaAlberoDeiTabblesERelazioni, actions, uid);
    }));
  }
}

}
