/*
 * Async entry points for panel rebuilding, tabble deletion, the quick-open dialog, pasting and
 * zooming, plus a few synchronous helpers. Most public methods capture their arguments in a
 * workflow object and pass it to DefaultAsyncBuilder.Delay, so nothing runs until the caller
 * starts the returned FSharpAsync, and each start runs the workflow again. HandleRedrawCancelled
 * and HandleMissingCtKey have the shape of try-with handlers: each absorbs one exception type and
 * rethrows anything else. initComboArrangeQuick writes the shared QuickDialogSettings.gCcs before
 * wiring the sort toggles, and SelectIfiAtIndex changes both an item's state and the panel's
 * selected_cts list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Linq;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;
public static partial class mainRec
{
 
  /// <summary>
  /// Returns a deferred workflow, so no confirmation or deletion happens until the caller starts
  /// it; contIfSuccess is handed to the workflow object along with the other arguments.
  /// </summary>
  public static FSharpAsync<Unit> deleteTabblesWithConfirmationAndUpdatePanels(FSharpOption<wnd_file_panel> wndOwner, FSharpFunc<Unit, Unit> contIfSuccess, FSharpList<phTabble> aks, userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PanelTablesContinuation(wndOwner, contIfSuccess, aks, uid));
  }

  public static FSharpAsync<Unit> rebuildAllFilePanelsAndSideTrees_updateCacheBefore()
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyUnitAsync4.Instance);
  }

  public static FSharpAsync<Unit> rebuildAllFilePanelsWithoutSideTrees_updateCacheBefore()
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(RebuildEachFilePanelSynced.Instance);
  }

  /// <summary>
  /// The generic parameter a is limited to Dictionary&lt;ctInDbFormat, ctInfo&gt;, so the optional
  /// lookup keyed by ct must be that dictionary type or a subclass of it.
  /// </summary>
  internal static FSharpAsync<Unit> BuildCtItemsForPanel<d, a>(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, FSharpOption<ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, d dp, userData uid, FSharpList<ctInDbFormat> sortedCtsPerCuiCreareUIelements, FSharpOption<a> aTabblesOfCtLower) where a: Dictionary<ctInDbFormat, ctInfo>
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CtListRefreshWorkflow<d, a>(funThatThrowsIfYouLostAccessToThisFp, fp, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, sortedCtsPerCuiCreareUIelements, aTabblesOfCtLower));
  }

  /// <summary>
  /// The values of all arguments, including the cancellation check
  /// funThatThrowsIfYouLostAccessToThisFp, are captured when this is called, not when the workflow
  /// starts.
  /// </summary>
  public static FSharpAsync<Unit> addCtItemsToFp<d>(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<bool> onlyAFolderIsOpen, wnd_file_panel fp, FSharpList<ctInDbFormat> sortedCts1, FSharpOption<sqlServerInterop.suggestedTabblesAndCts1> suggestedTabblesAndAnnotatedCts, FSharpOption<ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, d dp, userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PageSliceLoader<d>(funThatThrowsIfYouLostAccessToThisFp, onlyAFolderIsOpen, fp, sortedCts1, suggestedTabblesAndAnnotatedCts, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid));
  }

  /// <summary>
  /// Handler for a failed side-panel redraw: cancellation is logged and ends as an empty async, so
  /// a cancelled redraw finishes quietly.
  /// </summary>
  internal static FSharpAsync<Unit> HandleRedrawCancelled(Exception _arg345)
  {
    var canceled = _arg345 as OperationCanceledException;
    if (canceled != null)
    {
      myLog.logPrint("operation canceled - redrawing side panel ", null, false);
      // Zero completes at once with unit, so the caller goes on as if the redraw had succeeded.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    else
      ExceptionDispatchInfo.Capture(_arg345).Throw();
    // Never reached, because Throw always raises; the compiler still needs a return value on this
    // path.
    return null;
  }

  /// <summary>
  /// myUniqueId goes to the workflow with the panel; by the name, the rebuild runs only while this
  /// id is still the panel's current one.
  /// </summary>
  internal static FSharpAsync<Unit> RebuildPanelIfCurrent(wnd_file_panel fp, userData uid, long myUniqueId)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RebuildPanelIfCurrentWorkflow(fp, uid, myUniqueId));
  }

  public static FSharpAsync<Unit> rebuildSidePanel(wnd_file_panel fp)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RebuildSidePanelWorkflow(fp));
  }

  public static FSharpAsync<Unit> uiQuickOpenTabbles(FSharpOption<string> prefill, FSharpOption<System.Windows.Window> parent, FSharpOption<wnd_file_panel> mfp, FSharpFunc<FSharpRef<quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, QuickOpenDisableDropDownMenu disableDropdownMenu, userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickDialogStateHolder(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid));
  }

  /// <summary>
  /// The constraint on e lets a subclass of wnd_file_panel be passed as the optional panel.
  /// </summary>
  public static FSharpAsync<Unit> continueAfterQuickOpen<e>(FSharpRef<quick_dialog_result> result, wnd_quick_combine wnd, FSharpOption<e> mfp, userData uid) where e: wnd_file_panel
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickDialogClosureState<e>(result, wnd, mfp, uid));
  }

  public static FSharpAsync<Unit> riempi_lista_tabble_recenti_per_dialog_bg(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, System.Windows.Controls.ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, System.Windows.Controls.Panel wp_tabbles, uc_quick_tabble_selector ts, compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat, matching_criterion mc, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm, userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MatchingTabblesState(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles, ts, aks_che_matchano_col_pat, ho_digitato_qualcosa, pat, mc, dialog_win, arm, uid));
  }

  public static FSharpAsync<Unit> addOneAkToTreeSidebar(suggestedTabblesComputationResult allTabblesFreezato, whereToInsertNewTreeViewItem whereToInsertFirst, bool bringNextIntoView, FSharpAsync<Unit> maybeCancel, TaggerLibCSharp.IFilePanelExplorer fp, ampiezzaOProfondità aop, FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<System.Windows.Controls.TreeViewItem>, labParentsForMoving>> aksToProcess, userData uid)
  {
    // The delayed queue workflow is wrapped by Misc0.tryFinallyDisp before it is returned, so the
    // caller gets the wrapped async.
    return Misc0.tryFinallyDisp<Unit>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartQueueProcessing(allTabblesFreezato, bringNextIntoView, maybeCancel, fp, aop, aksToProcess, uid)));
  }

  public static FSharpAsync<Unit> fpFillTreeInBg(FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto, ampiezzaOProfondità aop, DispatcherPriority dp, wnd_file_panel fp, userData uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoadTreeAsync(terminaSeNonHaiPiuIlDiritto, aop, fp, uid));
  }

  internal static FSharpAsync<Unit> RunQuickDialogKeyboardUpdate(uc_quick_tabble_selector ts, che_cosa_sto_digitando_da_tastiera ccs, System.Windows.Window dialog_win, Unit unitVar0)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ArrangeModeQuickDialogAsync(ts, ccs, dialog_win));
  }

  public static void initComboArrangeQuick(uc_quick_tabble_selector ts, che_cosa_sto_digitando_da_tastiera ccs, System.Windows.Window dialog_win)
  {
    Misc.QuickDialogSettings.gCcs = new FSharpOption<che_cosa_sto_digitando_da_tastiera>(ccs);
    // Tags 1 to 4 use the global arrange mode for tagging and every other tag uses the one for
    // opening, so the toggles show the settings of the current kind of dialog.
    var armq = (ccs.Tag == 1 || ccs.Tag == 2 || ccs.Tag == 3 || ccs.Tag == 4) ? Misc.gArrangeModeQuickTag : Misc.gArrangeModeQuickOpen;

    var name = ts.btnSortByName;
    var recent = ts.btnSortByRecentAddedToFiles;
    var recentOpen = ts.btnSortByRecentOpen;

    // The name toggle is on exactly when the mode is not flat; the two recency toggles can be on
    // only in flat mode, and then they follow the flat item's kind.
    name.IsChecked = !armq.IsAmqFlat;
    recent.IsChecked = armq.IsAmqFlat ? ((arrange_mode_quick_dialog.AmqFlat)armq).Item.IsFamqRecent : false;
    recentOpen.IsChecked = armq.IsAmqFlat ? ((arrange_mode_quick_dialog.AmqFlat)armq).Item.IsFamqRecentOpen : false;

    // Handlers are attached after IsChecked has been set, so setting the initial state above does
    // not fire the handlers added here. Each call adds a new subscription to each toggle.
    name.Checked += new RoutedEventHandler(new ToolbarClickHandler(ts, ccs, dialog_win).Invoke);
    recent.Checked += new RoutedEventHandler(new ToolbarClickHandlerTwo(ts, ccs, dialog_win).Invoke);
    recentOpen.Checked += new RoutedEventHandler(new ToolbarClickHandlerThree(ts, ccs, dialog_win).Invoke);
  }

  /// <summary>
  /// Returns text that can be appended straight to a message: an empty string when there is no
  /// expiration, otherwise a leading space, the localized label, the short date and a final period.
  /// </summary>
  internal static string FormatLicenseExpiration(licenseData x)
  {
    var expiration = x.ldExpiration;
    string result;
    if (expiration != null)
    {
      var scadenza = expiration.Value;
      // ToShortDateString formats with the current culture, so the order of day and month depends
      // on the user's settings.
      result = " " + Tabbles_decl.sd(TaggerLibCSharp.Resource1.expirationDate) + " " + scadenza.ToShortDateString() + ".";
    }
    else
      result = "";
    return result;
  }

  public static FSharpAsync<Unit> pasteFilesInClipboardToDir(fileInDbFormat destDir)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PasteFilesInClipboardWorkflow(destDir));
  }

  internal static FSharpAsync<Unit> UpdatePicInViewerAsync<f>(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, Unit unitVar0)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DisplayThenShowViewer<f>(ifi, fp, aggiorna_pic_nel_viewer));
  }
  public static FSharpAsync<Unit> zoomIfi<f>(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ChooseViewerPathStep<f>(ifi, fp, aggiorna_pic_nel_viewer, showDialogWhichDisplaysAndSolvesShadowFiles));
  }

  internal static FSharpAsync<Unit> ProcessIfiInPanel(i_file_item ifi, wnd_file_panel fp, Unit unitVar0)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2b.SelectAndHighlightAsync(ifi, fp));
  }

  /// <summary>
  /// i_da_0 is zero-based. ElementAtOrDefault gives null for a negative index or one at or beyond
  /// the end; for example, index 3 on a three-item list takes the failure branch.
  /// </summary>
  internal static void SelectIfiAtIndex(wnd_file_panel fp, FSharpList<i_file_item> allIfis, int i_da_0)
  {
    var ifi = allIfis.ElementAtOrDefault(i_da_0);
    if (ifi == null)
    {
      fail2<Unit>("diuvdfui2");
      return;
    }

    // The item is marked before its ct is added, so the item state changes even when its ct is
    // already selected.
    ifi.ifi_state = ifi_st.ifi_st_selected_end;
    // Duplicates are skipped: the ct is prepended only if no selected ct matches the item, so
    // selecting the same index twice leaves selected_cts unchanged.
    if (!SeqModule.Exists(new mainSplit2b.IsFileItemCt(ifi), fp.selected_cts))
      fp.selected_cts = FSharpList<ctInDbFormat>.Cons(ifi.ifi_ct, fp.selected_cts);
    return;
  }

  /// <summary>
  /// Handler for a failed ct lookup: on KeyNotFoundException it runs ProcessIfiInPanel for the same
  /// item and panel and binds the result to EmptyAsyncStarter; other exceptions are rethrown with
  /// their stack trace kept.
  /// </summary>
  internal static FSharpAsync<Unit> HandleMissingCtKey(i_file_item ifi, wnd_file_panel fp, Exception _arg412)
  {
    var missingKey = _arg412 as KeyNotFoundException;
    if (missingKey != null)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(ProcessIfiInPanel(ifi, fp, null), EmptyAsyncStarter.Instance);
    }
    else
      ExceptionDispatchInfo.Capture(_arg412).Throw();
    // Never reached, because Throw always raises; it only satisfies the compiler.
    return null;
  }
}
