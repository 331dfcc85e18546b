/*
 * Builds the file panel's sort menu, shortens the text shown in a nucleus, and exposes many UI and
 * data workflows (tabble elements, bookmarks, drops of contents onto folders or tabbles, the quick
 * selector tree, search, panels, untagging and deleting) as F# async values. Most entry points
 * only wrap a closure object in DefaultAsyncBuilder.Delay, so nothing runs until the caller starts
 * the returned async. Small exception handlers either log or show a popup and complete, or rethrow
 * through ExceptionDispatchInfo so the stack trace is kept. The sort menu reads the shared
 * g_file_sort_mode, and the nucleus text depends on the shared mainSplit1.g_show_text_in_nucleus
 * flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

using static Tabbles_decl;
using static Misc;
using static MiscAfterDb2;

public static partial class mainRec
{
  /// <summary>
  /// Appends four checkable items to me, in a fixed order: alphabetical, similarity, size, name
  /// descending. Each item is checked only when g_file_sort_mode.Tag equals its own case (0, 2, 1
  /// and 3 in that order). The checked item is also disabled, so the current mode cannot be chosen
  /// again. Each item gets its own click handler built around fp.
  /// </summary>
  public static void fillFileSortMenu(ItemsControl me, wnd_file_panel fp)
  {
    MenuItem menu_item_at_or_subord;
    string str;
    MenuItem menu_item_similarity;
    MenuItem menu_item_at_ord;
    MenuItem menu_item_name_descending;
    int num;
    menu_item_at_or_subord = new MenuItem();
    menu_item_at_or_subord.IsCheckable = true;
    str = sd(Resource1.alphabetical_r);
    menu_item_at_or_subord.Header = (object) str;
    MenuItem menu_item_at_or_subord1 = menu_item_at_or_subord;
        // Only Tag 0 yields true. Tags 1 to 3 and any unknown value leave the alphabetical item
        // unchecked.
        int tag = g_file_sort_mode.Tag;
        bool flag;
        switch (tag)
        {
            case 0:
                {
                    flag = true;
                    break;
                }
            case 1:
                {
                    flag = false;
                    break;
                }
            case 2:
                {
                    flag = false;
                    break;
                }
            case 3:
                {
                    flag = false;
                    break;
                }
            default:
                {
                    flag = false;
                    break;
                }
        }
    menu_item_at_or_subord1.IsChecked = flag;
    // Disabling the checked item means a click can only ever switch to a different mode.
    menu_item_at_or_subord.IsEnabled = !menu_item_at_or_subord.IsChecked;
    // CreateEvent turns the add and remove click adapters into an F# event, and AddHandler
    // subscribes the Invoke of a handler that captures fp.
    Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new mainRec.AddClickHandler(menu_item_at_or_subord), new mainRec.RemoveClickHandler(menu_item_at_or_subord), mainRec.HandlerFactory3.Instance).AddHandler(new RoutedEventHandler(new mainRec.SortAlphabeticalHandler(fp).Invoke));
    num = me.Items.Add((object) menu_item_at_or_subord);
    menu_item_similarity = new MenuItem();
    menu_item_similarity.IsCheckable = true;
    // The similarity item is checked only for Tag 2.
    str = sd(Resource1.String47_r);
    menu_item_similarity.Header = (object) str;
    MenuItem menu_item_similarity1 = menu_item_similarity;
        int tag1 = g_file_sort_mode.Tag;
        bool flag1;
        switch (tag1)
        {
            case 0:
                {
                    flag1 = false;
                    break;
                }
            case 1:
                {
                    flag1 = false;
                    break;
                }
            case 2:
                {
                    flag1 = true;
                    break;
                }
            case 3:
                {
                    flag1 = false;
                    break;
                }
            default:
                {
                    flag1 = false;
                    break;
                }
        }
    menu_item_similarity1.IsChecked = flag1;
    menu_item_similarity.IsEnabled = !menu_item_similarity.IsChecked;
    Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new mainRec.AddClickHandler(menu_item_similarity), new mainRec.RemoveClickHandler(menu_item_similarity), mainRec.HandlerFactory3.Instance).AddHandler(new RoutedEventHandler(new mainRec.SortBySimilarityHandler(fp).Invoke));
    num = me.Items.Add((object) menu_item_similarity);
    menu_item_at_ord = new MenuItem();
    menu_item_at_ord.IsCheckable = true;
    // This item is labelled from Resource1.size and is checked only for Tag 1.
    str = sd(Resource1.size);
    menu_item_at_ord.Header = (object) str;
    MenuItem menu_item_at_ord1 = menu_item_at_ord;
        int tag2 = g_file_sort_mode.Tag;
        bool flag2;
        switch (tag2)
        {
            case 0:
                {
                    flag2 = false;
                    break;
                }
            case 1:
                {
                    flag2 = true;
                    break;
                }
            case 2:
                {
                    flag2 = false;
                    break;
                }
            case 3:
                {
                    flag2 = false;
                    break;
                }
            default:
                {
                    flag2 = false;
                    break;
                }
        }
    menu_item_at_ord1.IsChecked = flag2;
    menu_item_at_ord.IsEnabled = !menu_item_at_ord.IsChecked;
    Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new mainRec.AddClickHandler(menu_item_at_ord), new mainRec.RemoveClickHandler(menu_item_at_ord), mainRec.HandlerFactory3.Instance).AddHandler(new RoutedEventHandler(new mainRec.SortBySizeHandler(fp).Invoke));
    num = me.Items.Add((object) menu_item_at_ord);
    menu_item_name_descending = new MenuItem();
    menu_item_name_descending.IsCheckable = true;
    // This header is read straight from Resource1.nameDescending, without going through sd like
    // the other three headers.
    str = Resource1.nameDescending;
    menu_item_name_descending.Header = (object) str;
    MenuItem menu_item_name_descending1 = menu_item_name_descending;
        // The name-descending item is checked only for Tag 3.
        int tag3 = g_file_sort_mode.Tag;
        bool flag3;
        switch (tag3)
        {
            case 0:
                {
                    flag3 = false;
                    break;
                }
            case 1:
                {
                    flag3 = false;
                    break;
                }
            case 2:
                {
                    flag3 = false;
                    break;
                }
            case 3:
                {
                    flag3 = true;
                    break;
                }
            default:
                {
                    flag3 = false;
                    break;
                }
        }
    menu_item_name_descending1.IsChecked = flag3;
    menu_item_name_descending.IsEnabled = !menu_item_name_descending.IsChecked;
    Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new mainRec.AddClickHandler(menu_item_name_descending), new mainRec.RemoveClickHandler(menu_item_name_descending), mainRec.HandlerFactory3.Instance).AddHandler(new RoutedEventHandler(new mainRec.SortByNameDescHandler(fp).Invoke));
    num = me.Items.Add((object) menu_item_name_descending);
  }

  /// <summary>
  /// Returns null whenever the nucleus text setting is off. Otherwise, text whose every character
  /// passes DigitCharTest and whose length is at most 4 is returned whole. Any other text longer
  /// than 2 characters is cut to its first 2 characters, for example a 6-character string that
  /// fails the test returns its first 2. A null text_long throws at ToCharArray.
  /// </summary>
  internal static string AbbreviateNucleusText(string text_long, Unit unitVar0)
  {
    if (!mainSplit1.g_show_text_in_nucleus)
      return (string) null;
    char[] charArray = text_long.ToCharArray();
    bool flag;
    // ForAll is true on an empty array, so an empty string passes this test and is returned as is.
    if (ArrayModule.ForAll<char>((FSharpFunc<char, bool>) mainRec.DigitCharTest.Instance, charArray))
      flag = ArrayModule.Length<char>(charArray) <= 4;
    else
      flag = false;
    // Text that passes this check is kept whole, even when it is longer than 2 characters.
    if (flag)
      return text_long;
    if (text_long.Length > 2)
      return text_long.Substring(0, 2);
    return text_long;
  }

  /// Called inside UI task. Adds a new element to the visual tree and to the logic tree.
  public static FSharpAsync<bool> uiInitOrUpdateTabbleElement<c>(TabbleControl tc, phTabble ak, labParentsForMoving labParent, what_canvas_to_put_tabble_into wctpti, bool selected, FSharpOption<wnd_file_panel> mfp, c overrideColor, userData uid, initTabbleElementData dat)
  {
    // The work lives in the TabbleLabelAsync closure. Delay defers it, so calling this method only
    // builds the computation, and the existing comment's UI-task requirement applies when that
    // computation runs.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>((FSharpFunc<Unit, FSharpAsync<bool>>) new mainRec.TabbleLabelAsync(tc, ak, labParent, wctpti, selected, uid, dat));
  }

  /// <summary>
  /// Selects all of the name box text, but only when the text is not blank after trimming. A name
  /// made only of whitespace counts as blank and leaves the selection alone.
  /// </summary>
  internal static void SelectAllIfNameNotBlank(wnd_create_bookmark wnd, Unit unitVar0)
  {
    string str = wnd.txt_name.Text.Trim();
    string empty = "";
    if (string.Equals(str, empty))
      return;
    ((TextBoxBase) wnd.txt_name).SelectAll();
  }

  /// <summary>
  /// A cancellation is logged and swallowed, and Zero gives an async that completes with unit. Any
  /// other exception is rethrown with its original stack trace, because Capture().Throw() never
  /// returns.
  /// </summary>
  internal static FSharpAsync<Unit> HandleBookmarkCancellation(Exception _arg250)
  {
    if (!(_arg250 is OperationCanceledException))
      ExceptionDispatchInfo.Capture(_arg250).Throw();
    else
      myLog.logPrint(" operation canceled - add bookmark url title", (object) null, false);
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  /// <summary>
  /// The ref cell itself is handed to the closure, not its current value. The deferred body
  /// therefore reads, and may replace, whatever token-source option the cell holds at the time it
  /// runs.
  /// </summary>
  internal static FSharpAsync<Unit> RedrawBookmarkWindowAsync(wnd_create_bookmark wnd, FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws, Unit unitVar0)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.CreateBookmarkAsync(wnd, gPreviousThreadWhichRedraws));
  }

  /// <summary>
  /// Both the owner window and the (string, string) prefill are optional. The bookmark window work
  /// only starts when the returned async is run.
  /// </summary>
  public static FSharpAsync<Unit> ui_add_bookmark_with_quick_link(FSharpOption<Window> owner, FSharpOption<Tuple<string, string>> mPrefill)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.CreateBookmarkWindowAsync(owner, mPrefill));
  }

  /// <summary>
  /// ArgumentException and PathTooLongException each show an error popup with the exception's
  /// message and no buttons or tags, then complete normally. PathTooLongException is not an
  /// ArgumentException, so it needs its own check. Every other exception is rethrown with its stack
  /// trace kept.
  /// </summary>
  internal static FSharpAsync<Unit> HandlePathErrorAsync(Exception _arg268)
  {
    if (_arg268 is ArgumentException)
    {
      popup.showPopup3(sd(Resource1.error), _arg268.Message, ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>(), popupKind.PkNormal, popupColor.PopupColorError, (FSharpOption<System.Windows.Media.ImageSource>) null, ListModule.Empty<phTag>(), mainRec.NullAsyncUnitB.NullAsyncUnitBInstance);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    if (_arg268 is PathTooLongException)
    {
      popup.showPopup3(sd(Resource1.error), _arg268.Message, ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>(), popupKind.PkNormal, popupColor.PopupColorError, (FSharpOption<System.Windows.Media.ImageSource>) null, ListModule.Empty<phTag>(), mainRec.NullAsyncUnitF.NullAsyncUnitFInstance);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // Throw always raises the exception, so the null return that follows only satisfies the
    // method's signature.
    ExceptionDispatchInfo.Capture(_arg268).Throw();
    return (FSharpAsync<Unit>) null;
  }

  /// <summary>
  /// Checks are made in a set order, and the first failing check shows an error popup and ends the
  /// drop. If any content matches ExcludeFileAndGenFilter, the url message is shown. Otherwise, if
  /// any content matches ExcludeFileAndUrlFilter, the gen message is shown. Otherwise the contents
  /// are reduced to files not already in destDir. An empty cts passes both Exists checks but ends
  /// with an empty others list, so it shows the names-equal popup.
  /// </summary>
  internal static FSharpAsync<Unit> DropCtsIntoFolderAsync(FSharpList<ctInDbFormat> cts, userData uid, logicalFolderShortcut destDir, Unit unitVar)
  {
    bool flag1 = ListModule.Exists<ctInDbFormat>((FSharpFunc<ctInDbFormat, bool>) mainRec.ExcludeFileAndGenFilter.ExcludeFileAndGenFilterInstance, cts);
    bool flag2 = ListModule.Exists<ctInDbFormat>((FSharpFunc<ctInDbFormat, bool>) mainRec.ExcludeFileAndUrlFilter.ExcludeFileAndUrlFilterInstance, cts);
    if (flag1)
    {
      popup.showPopup3(sd(Resource1.error), sd(Resource1.cannotDropUrlIntoFolder), ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>(), popupKind.PkNormal, popupColor.PopupColorError, (FSharpOption<System.Windows.Media.ImageSource>) null, ListModule.Empty<phTag>(), mainRec.NullAsyncUnitE.NullAsyncUnitEInstance);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    if (flag2)
    {
      popup.showPopup3(sd(Resource1.error), sd(Resource1.cannotDropGenIntoFolder), ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>(), popupKind.PkNormal, popupColor.PopupColorError, (FSharpOption<System.Windows.Media.ImageSource>) null, ListModule.Empty<phTag>(), mainRec.NullAsyncUnitD.NullAsyncUnitDInstance);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // Each content is mapped to an optional file, and selsom then reduces these options to a plain
    // list of fileInDbFormat.
    FSharpList<FSharpOption<fileInDbFormat>> options = ListModule.Map<ctInDbFormat, FSharpOption<fileInDbFormat>>((FSharpFunc<ctInDbFormat, FSharpOption<fileInDbFormat>>) mainRec.ToFileOption.ToFileOptionInstance, cts);
    FSharpList<fileInDbFormat> src = selsom<fileInDbFormat>((IEnumerable<FSharpOption<fileInDbFormat>>) options);
    // NotInDestDirFilter captures destDir and keeps only the files that this filter does not
    // reject as already belonging there.
    FSharpList<fileInDbFormat> others = ListModule.Filter<fileInDbFormat>((FSharpFunc<fileInDbFormat, bool>) new mainRec.NotInDestDirFilter(destDir), src);
    // When nothing is left to move, the popup says that source and destination are the same, and
    // no paste runs.
    if (others.IsEmpty)
    {
      popup.showPopup3(sd(Resource1.error), sd(Resource1.sourceAndDestinationNamesEqual), ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>(), popupKind.PkNormal, popupColor.PopupColorError, (FSharpOption<System.Windows.Media.ImageSource>) null, ListModule.Empty<phTag>(), mainRec.NullAsyncUnitC.NullAsyncUnitCInstance);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // The paste workflow receives the full cts as well as the filtered others list. The body is
    // handed to TryWithUnitAsync, which builds the async that is actually returned.
    FSharpAsync<Unit> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.PasteFilesWorkflow(cts, uid, destDir, others));
    return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.TryWithUnitAsync(body));
  }

  public static FSharpAsync<Unit> onCtsDroppedOnAtomsOrVicev(FSharpList<ctInDbFormat> cts, FSharpList<phTabble> aks, userData uid)
  {
    // Deferred: the closure holds the dropped contents, the tabbles and the user data until the
    // async runs.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.PasteWorkflowState(cts, aks, uid));
  }

  /// <summary>
  /// A NullReferenceException is swallowed silently, with no log or popup, and the async completes.
  /// Every other exception is rethrown with its stack trace kept.
  /// </summary>
  internal static FSharpAsync<Unit> IgnoreNullReferenceAsync(Exception _arg276)
  {
    if (!(_arg276 is NullReferenceException))
      ExceptionDispatchInfo.Capture(_arg276).Throw();
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  /// <summary>
  /// The OK button is enabled only while wp_tabbles has at least one child. The menu button needs
  /// both disableDropdownMenu.Tag equal to 1 and an enabled OK button. For example, 3 children and
  /// Tag 1 enable both buttons, while 0 children disable both whatever the tag. Tag 0 always
  /// disables the menu button.
  /// </summary>
  internal static void UpdateQuickSelectorButtons(uc_quick_tabble_selector ts, QuickOpenDisableDropDownMenu disableDropdownMenu, Unit unitVar0)
  {
    bool isEnabled = ts.wp_tabbles.Children.Count > 0;
    ((UIElement) ts.btn_ok).IsEnabled = isEnabled;
    Button button_menu = ts.btn_menu;
    int tag1 = disableDropdownMenu.Tag;
    bool flag;
    switch (tag1)
        {
            case 0:
                {
                    flag = false;
                    break;
                }
            case 1:
                {
                    flag = isEnabled;
                    break;
                }
            default:
                {
                    flag = false;
                    break;
                }
        }
    ((UIElement) button_menu).IsEnabled = flag;
  }

  public static FSharpAsync<Unit> addOneAkToTreeQuick(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, suggestedTabblesComputationResult treeData, userData uid, bool theTopmostTabbleHasBeenSelected, FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>>> frontier, DispatcherPriority dp, string pat, matching_criterion mc, FSharpList<ucTabbleTree> kitsInAtb, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, Window dialog_win, Style tviStyle, bool ho_digitato_qualcosa, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, Panel wp_tabbles, FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo, TreeView tv, QuickOpenDisableDropDownMenu disableDropdownMenu)
  {
    // All nineteen arguments are captured into the TabbleQuickOpenWorkflow closure. The quick-tree
    // work only happens once the returned async is started.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.TabbleQuickOpenWorkflow(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, theTopmostTabbleHasBeenSelected, frontier, dp, pat, mc, kitsInAtb, akCompatibileConLObiettivo, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, fai_lampeggiare_bordo, tv, disableDropdownMenu));
  }

  public static FSharpAsync<Unit> activateSearchDesktop(FSharpOption<string> mPrefillSearch, logicalTabbleWithInitData ak, TabOrigin groundFloorTabble, FSharpOption<ctToHighlight> ctToHighlight, userData uid)
  {
    // Deferred: the optional prefill search, the tabble, its origin and the optional content to
    // highlight are all held for the search workflow.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.SearchDesktopAsync(mPrefillSearch, ak, groundFloorTabble, ctToHighlight, uid));
  }

  public static FSharpAsync<Unit> createOrActivateFp(userData uid)
  {
    // Deferred: the file panel work only starts when the returned async is run.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.LoadFilePanels(uid));
  }

  /// This un-tags the cts and, if necessary, their folders, too.
  public static FSharpAsync<Unit> untagCtsMaybeRecursiveAndPopup(FSharpList<ctInDbFormat> cts, FSharpList<phTag> akStrL, Window owner, userData uid)
  {
    // The deferred closure receives the contents, the tags and the owner window.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.LoadMatchingFilesAsync(cts, akStrL, owner));
  }

  public static FSharpAsync<Unit> deleteTabblesWithoutConfirmationAndUpdatePanels(FSharpList<phTabble> aks, userData uid)
  {
    // Deletion is deferred until the returned async runs, and it starts from the
    // AccumulateTabblesStep closure over aks and uid.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.AccumulateTabblesStep(aks, uid));
  }
}
