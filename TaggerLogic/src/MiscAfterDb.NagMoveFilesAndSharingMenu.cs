/*
 * Builds three pieces of the file panel's user interface. maybeShowNag wraps a licence check in a
 * deferred async. showMoveFileInDb opens a modal window whose two buttons get handlers sharing one
 * user-data value. openSharingMenu2 refills a given MenuItem each time its async is started: every
 * entry's click handler captures filePanel and the functions passed in, and the submenu opens once
 * all entries are in place. The type parameters c to l are never used here; they are only handed
 * on to the handlers that need them.
 */
using TaggerLibCSharp;
using Microsoft.FSharp.Collections;
using System.Windows.Controls;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Members of MiscAfterDb that only the main modules (mainRec, mainSplit3, mainSplit4) use and no
/// file held.
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// Shows the reminder over parent when the bought licence has expired; nothing follows it.
    /// </summary>
    public static FSharpAsync<Unit> maybeShowNag(FSharpOption<Window> parent)
    {
        // LicenseNagCheck is built when maybeShowNag is called but runs only when the returned
        // async is started, and again on each start; the continuation it is given yields Zero, so
        // the async ends as soon as the check is done.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LicenseNagCheck(parent, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero())));
    }

    /// <summary>
    /// Shows over the file panel the supervisor's window of the files in the database: Move gives the
    /// files of one computer to another, Remove drops the files under a path.
    /// </summary>
    internal static void showMoveFileInDb(wnd_file_panel filePanel)
    {
        // The user data is read once, when the window opens, and both button handlers share that
        // value for the whole life of the window.
        Tabbles_decl.userData uid = Misc.getUid();
        // Owner is set before ShowDialog, so the modal window stays above the file panel and is
        // tied to it.
        wnd_move_file_in_db wnd = new wnd_move_file_in_db { Owner = filePanel };
        // CreateEvent wraps btn_move's Click as an F# event through the add and remove functions;
        // AddHandler then attaches the handler, which holds uid and the window.
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new mainRec.AddClickHandlerFunc(wnd.btn_move), new mainRec.RemoveClickHandlerFunc(wnd.btn_move), mainRec.RoutedEventHandlerFactory.Instance)
            .AddHandler(new RoutedEventHandler(new mainRec.MoveFilesClickHandler(uid, wnd).Invoke));
        // Same wiring for btn_delete, with its own adder, remover and factory types, and a
        // separate handler object that gets the same uid and window.
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new mainRec.ButtonClickAdder(wnd.btn_delete), new mainRec.ButtonClickRemover(wnd.btn_delete), mainRec.RoutedEventHandlerFactory2.Instance)
            .AddHandler(new RoutedEventHandler(new mainRec.MoveFileClickHandler(uid, wnd).Invoke));
        // ShowDialog blocks until the window closes, so showMoveFileInDb returns only then; both
        // button handlers run inside the modal loop.
        wnd.ShowDialog();
    }

    /// <summary>
    /// Fills and opens the Sharing menu of a file panel: the sync groups, the groups of users,
    /// the users, the network drives, the resync of the cache, the files in the database, the sharing
    /// of a tag and of every tag, and whether the tags of the subordinate users show.
    /// </summary>
    public static FSharpAsync<Unit> openSharingMenu2<c, d, e, f, g, h, i, j, k, l>(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, c uiChooseTabblesGeneralPurpose,
        FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>> onManageGroupsClicked, d onAksModifiedInDbUpdateDesktopAndFps,
        FSharpFunc<Misc.tabblesToAlter, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<d, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>> showTabblePropertiesDialog,
        FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, e computeOrderedTabblesForQuickFlat, f size_quick_open, g initComboArrangeQuick,
        h onTextChangedInQuickDialog_RebuildList, i onTextBoxKeyDownQuick, j openTabbleContextMenu2, k ui_create_tabble_on_the_fly, l onGroupsOfTagChosen,
        FSharpFunc<Window, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> showManageGroupsWindow,
        FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<c, FSharpFunc<e, FSharpFunc<f, FSharpFunc<g, FSharpFunc<h, FSharpFunc<i, FSharpFunc<j, FSharpFunc<k, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>>>>>> showManageUsersWindow,
        MenuItem menuItem, wnd_file_panel filePanel)
    {
        // The body runs each time the returned async is started, not when openSharingMenu2 is
        // called, so every start rebuilds the menu from scratch.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            // Clearing first keeps repeated opens from piling up duplicate entries.
            menuItem.Items.Clear();
            MenuItem syncGroups = new MenuItem { Header = "Sync groups" };
            // The handler captures onManageGroupsClicked and filePanel; nothing is evaluated until
            // the click.
            syncGroups.Click += new RoutedEventHandler(new ManageGroupsClickHandler(onManageGroupsClicked, filePanel).Invoke);
            menuItem.Items.Add(syncGroups);
            MenuItem groups = new MenuItem { Header = "Groups of users" };
            groups.Click += new RoutedEventHandler(new ShowManageGroupsClickHandler(showManageGroupsWindow, filePanel).Invoke);
            menuItem.Items.Add(groups);
            MenuItem users = new MenuItem { Header = "Users" };
            // The long type argument list only restates the types of the quick-dialog functions;
            // the opener holds all of them, plus showManageUsersWindow and filePanel, and invokes
            // none of them before the click.
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new MenuItemClickAdder(users), new MenuItemClickRemover(users), RoutedEventHandlerFactory3.Instance)
                .AddHandler(new RoutedEventHandler(new ManageUsersWindowOpener<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, c, e, f, g, h, i, j, k>(quickFillTreeBg,
                    riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurpose, computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick,
                    onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, showManageUsersWindow, filePanel).Invoke));
            menuItem.Items.Add(users);
            MenuItem miS = new MenuItem { Header = "Network drives" };
            // Misc.getUid() is read when the menu is built, not at click time; the menu is rebuilt
            // on each open, so the value is at most one open old.
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AddMenuItemClickHandler(miS), new RemoveMenuItemClickHandler(miS), CallbackHandlerFactory2.Instance)
                .AddHandler(new RoutedEventHandler(new OpenDrivePanelHandler(filePanel, Misc.getUid()).Invoke));
            menuItem.Items.Add(miS);
            MenuItem resync = new MenuItem { Header = "Resync the database cache" };
            // StartImmediate begins the resync on the calling thread and returns at its first
            // asynchronous step; any exception except cancellation goes to the crash report and
            // does not escape the click handler.
            resync.Click += (s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(mainSplit2b.resyncXmlDb(filePanel)), null);
            menuItem.Items.Add(resync);
            MenuItem filesInDb = new MenuItem { Header = "Files in the database" };
            // Runs synchronously: the click returns only after the modal window closes.
            filesInDb.Click += (s, ea) => showMoveFileInDb(filePanel);
            menuItem.Items.Add(filesInDb);
            menuItem.Items.Add(new Separator());
            MenuItem sharing = new MenuItem { Header = Tabbles_decl.sd(Resource1.sharing) };
            // A static handler: the popup it opens needs no panel or user data.
            sharing.Click += new RoutedEventHandler(SharingTipPopupHandler.Invoke);
            menuItem.Items.Add(sharing);
            MenuItem shareAll = new MenuItem { Header = Tabbles_decl.sd(Resource1.shareAllTabbles2) };
            // The type d of onAksModifiedInDbUpdateDesktopAndFps is only carried through to the
            // handler, which hands it to showTabblePropertiesDialog.
            shareAll.Click += new RoutedEventHandler(new TabblePropertiesDialogHandler<d>(onAksModifiedInDbUpdateDesktopAndFps, showTabblePropertiesDialog, filePanel).Invoke);
            menuItem.Items.Add(shareAll);
            menuItem.Items.Add(new Separator());
            // IsChecked reads the global flag when the menu is built; because the menu is rebuilt
            // on every open, the tick shows the current value.
            MenuItem subordinates = new MenuItem { Header = "Show the tags of subordinate users", IsCheckable = true, IsChecked = Misc.gShowTagsOfSubordinateUsers };
            // The click rebuilds every file panel and side tree, refreshing the cache first, so
            // that the tags shown follow the setting.
            subordinates.Click += new RoutedEventHandler(new RebuildPanelsClickHandler(rebuildAllFilePanelsAndSideTrees_updateCacheBefore).Invoke);
            menuItem.Items.Add(subordinates);
            // The submenu is opened in code only after all the entries are added, so it never
            // shows a half-filled list.
            menuItem.IsSubmenuOpen = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));
    }
}
