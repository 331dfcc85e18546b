/*
 * Runs the window for managing sync groups. It hooks the search box, the auto-rule checkbox, the
 * group list and the command labels to small handler objects, fills the list from the database,
 * and then passes control to a continuation holding the caller's close callback. Each database
 * step goes through sqlServerInterop.ccr_toDel and checks the procedure's noAuth output with
 * Misc.failIfNoAuth; controls are touched only after disp() is bound. Folder redraws share one
 * static id, so a redraw started later makes an earlier one end with OperationCanceledException,
 * which HandleExceptionAsync swallows. Delete and create report a nonzero database error code in a
 * message box.
 */
using System;
using System.Runtime.ExceptionServices;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using System.Windows;
using Microsoft.FSharp.Control;
using static Tabbles_decl;

public static partial class SyncHandlers
{
    /// <summary>
    /// Nothing is built until the returned workflow runs. Each run makes a fresh window whose
    /// handler objects all share the one uid read at that moment.
    /// </summary>
    public static FSharpAsync<Unit> manageGroupsWindowNew(FSharpFunc<Unit, FSharpAsync<Unit>> contWhenClosed, System.Windows.Window wndOwner)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter((Unit unitVar) =>
        {
            var uid = Misc.getUid();
            var wnd = new wndManageSyncGroups();
            wnd.txtSearch.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(new ReturnKeyHandler(uid, wnd).Invoke);
            wnd.txtSearch.TextChanged += new System.Windows.Controls.TextChangedEventHandler(new EmptySearchHandler(uid, wnd).Invoke);
            // Checked and Unchecked each get their own RebuildGroupsRoutedHandler, so toggling the
            // box either way rebuilds.
            wnd.chkShowAutoRules.Checked += new RoutedEventHandler(new RebuildGroupsRoutedHandler(uid, wnd).Invoke);
            wnd.chkShowAutoRules.Unchecked += new RoutedEventHandler(new RebuildGroupsRoutedHandler(uid, wnd).Invoke);
            Misc.setOwnerSafe(wnd, wndOwner);
            wnd.lbGroups.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(new GroupSelectionChangedHandler(wnd).Invoke);
            wnd.lblAddFolder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new AddRuleClickHandler(uid, wnd).Invoke);
            wnd.lblResyncGroupNow.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new SyncGroupClickHandler(uid, wnd).Invoke);
            wnd.lblDeleteGroup.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new DeleteSyncGroupClickHandler(uid, wnd).Invoke);
            wnd.lblNewGroup.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new NewGroupClickHandler(uid, wnd).Invoke);
            var computation = rebuildSyncGroupListInManageGroupsWindow(wnd, uid);
            // The continuation holds contWhenClosed and the window. Bind runs it only after the
            // first list fill finishes; if the fill throws, the continuation never starts.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new SelectedRuleChangedAsync(contWhenClosed, wnd);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, continuation);
        }));
    }

    /// <summary>
    /// Id of the folder-list redraw that may still draw. A newer redraw takes it over, and the
    /// older one stops at its next check.
    /// </summary>
    internal static FSharpOption<long> gThreadEntitledToRedrawPathTranslationRulesRightPanel;

    /// <summary>
    /// Redraws the folders of the selected group. The redraw runs apart from the caller, and a
    /// later call supersedes it.
    /// </summary>
    public static FSharpAsync<Unit> onSelectedRuleChangedRebuildRightPanel(wndManageSyncGroups wndg)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new NewFolderRedrawAsync(wndg));
    }

    /// <summary>
    /// Delayed, so GuardedFolderRedraw starts only when the workflow is run. myUniqueId is the
    /// value that CheckLastCallAsync compares with the entitled id.
    /// </summary>
    internal static FSharpAsync<Unit> redrawSelectedGroupFolders(wndManageSyncGroups wndg, userData uid, long myUniqueId)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GuardedFolderRedraw(wndg, uid, myUniqueId));
    }

    /// <summary>
    /// Ends this redraw with OperationCanceledException once a newer one has been started.
    /// </summary>
    internal static FSharpAsync<Unit> CheckLastCallAsync(long myUniqueId, Unit unitVar)
    {
        // The shared entitled id is read inside critSec, not directly.
        FSharpAsync<FSharpOption<long>> entitled = critSec(FSharpFunc<Unit, FSharpOption<long>>.FromConverter(_ => gThreadEntitledToRedrawPathTranslationRulesRightPanel));
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(entitled, FSharpFunc<FSharpOption<long>, FSharpAsync<Unit>>.FromConverter(id =>
        {
            // No entitled id at all counts as a failure passed to fail2, not as a quiet cancel.
            if (id == null)
            {
                fail2<Unit>("no redraw of the sync group folders is entitled");
            }
            else if (id.Value != myUniqueId)
            {
                // Example: the field holds Some 8 while redraw 7 checks, so redraw 7 throws here
                // and redraw 8 keeps going.
                throw new OperationCanceledException();
            }
            // The ids match, so this redraw may go on drawing.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));
    }

    /// <summary>
    /// A redraw that a newer one superseded ends quietly; any other failure goes on.
    /// </summary>
    internal static FSharpAsync<Unit> HandleExceptionAsync(Exception exn)
    {
        if (exn is OperationCanceledException)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // Rethrows the same exception and keeps its original stack trace.
        ExceptionDispatchInfo.Capture(exn).Throw();
        // Never reached, because Throw always throws. C# still needs every path to return a value.
        return null;
    }

    /// <summary>
    /// Fills the group list with the user's sync groups that match the search box.
    /// </summary>
    public static FSharpAsync<Unit> rebuildSyncGroupListInManageGroupsWindow(wndManageSyncGroups wnd, userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter((Unit unitVar) =>
        {
            // Read and trimmed once, before the query closure captures it. "  abc " therefore
            // searches "abc".
            string filter = wnd.txtSearch.Text.Trim();
            FSharpAsync<FSharpList<getSyncGroupsOfUserResult>> groups = sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<getSyncGroupsOfUserResult>>>.FromConverter(dd =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<FSharpList<getSyncGroupsOfUserResult>>>.FromConverter(_ =>
                {
                    int? noAuth = null;
                    // ListModule.OfSeq enumerates the whole procedure result into an F# list while
                    // dd is still in use.
                    FSharpList<getSyncGroupsOfUserResult> result = ListModule.OfSeq(dd.getSyncGroupsOfUser(uid.udUserName, uid.udPassword, ref noAuth, filter));
                    // The check runs before the result is returned, so rejected credentials yield
                    // an exception instead of a list.
                    Misc.failIfNoAuth(noAuth);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(result);
                }))));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(groups, FSharpFunc<FSharpList<getSyncGroupsOfUserResult>, FSharpAsync<Unit>>.FromConverter(gs =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    // Cleared first, so repeated rebuilds replace the entries and never pile up
                    // duplicates.
                    wnd.lbGroups.Items.Clear();
                    foreach (getSyncGroupsOfUserResult g in gs)
                    {
                        // The whole row is kept as Data, and its name is the shown text. The click
                        // handlers later cast SelectedItem back to this type.
                        wnd.lbGroups.Items.Add(new SimpleListItem<getSyncGroupsOfUserResult>(g, g.name));
                    }
                    // Re-enables the list even if a delete left it disabled.
                    wnd.lbGroups.IsEnabled = true;
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }))));
        }));
    }

    /// <summary>
    /// Asks the name of the new group and the shared folder it syncs, creates the group, then runs
    /// callback.
    /// </summary>
    public static FSharpAsync<Unit> onNewGroupClicked(FSharpFunc<Unit, FSharpAsync<Unit>> callback, wndManageSyncGroups wndg)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter((Unit unitVar) =>
        {
            var uid = Misc.getUid();
            var w = new wnd_rename_file();
            Misc.setOwnerSafe(w, wndg);
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true.
            w.btnOk.Click += (s, ea) => w.DialogResult = true;
            // Closing the dialog any other way, or leaving the name blank, ends the command with
            // no group created.
            if (!Misc.nullableIsTrue(w.ShowDialog()) || string.IsNullOrWhiteSpace(w.txt_name.Text))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            string groupName = w.txt_name.Text.Trim();
            var fbd = new System.Windows.Forms.FolderBrowserDialog();
            // Cancelling the folder choice also ends quietly, so a group is created only when it
            // has both a name and a folder.
            if (fbd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            string uncPath = fbd.SelectedPath;
            FSharpAsync<int?> add = sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<int?>>.FromConverter(dd =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<int?>>.FromConverter(_ =>
                {
                    int? noAuth = null;
                    int? error = null;
                    // The procedure reports through its ref arguments: noAuth for rejected
                    // credentials and error for a failure code.
                    dd.addSyncGroup(groupName, uncPath, uid.udUserName, uid.udPassword, ref noAuth, ref error);
                    Misc.failIfNoAuth(noAuth);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(error);
                }))));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(add, FSharpFunc<int?, FSharpAsync<Unit>>.FromConverter(error =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    // A null or 0 code is success. A code of 3, for example, shows the error text
                    // followed by " 3", and callback is skipped.
                    if (error.HasValue && error.Value != 0)
                    {
                        MessageBoxUtils.showWithOwner(wndg, sd(Resource1.error) + " " + error.Value, sd(Resource1.error));
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                    // Unit is passed as null, which is how F# represents unit.
                    return callback.Invoke(null);
                }))));
        }));
    }

    /// <summary>
    /// "Sync now": the database brings the files of the group in line with its rules.
    /// </summary>
    internal static FSharpAsync<Unit> syncGroupNow(userData uid, wndManageSyncGroups wndg, string groupName)
    {
        FSharpAsync<Unit> resync = sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<Unit>>.FromConverter(dd =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                int? noAuth = null;
                int? error = null;
                FSharpList<resyncGroupNowResult> files = ListModule.OfSeq(dd.resyncGroupNow(uid.udUserName, uid.udPassword, ref noAuth, groupName, ref error));
                // The auth check runs before the workflow completes, so the popup below never
                // appears for rejected credentials.
                Misc.failIfNoAuth(noAuth);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }))));
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(resync, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
            {
                // Shown only after the resync call has finished without throwing.
                popup.showPopup(sd(Resource1.infoLong), sd(Resource1.resyncCompleted2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }))));
    }

    /// <summary>
    /// After a delete: an error code is shown; the list is enabled again and redrawn.
    /// </summary>
    internal sealed class SyncGroupDeleteResultHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public wndManageSyncGroups wndg;
        public int? error;

        internal SyncGroupDeleteResultHandler(userData uid, wndManageSyncGroups wndg, int? error)
        {
            this.uid = uid;
            this.wndg = wndg;
            this.error = error;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Re-enabled first, whether or not the delete failed.
            wndg.lbGroups.IsEnabled = true;
            if (error.HasValue && error.Value != 0)
            {
                MessageBoxUtils.showWithOwner(wndg, sd(Resource1.error) + " " + error.Value, sd(Resource1.error));
            }
            // The list is refilled before the folder panel redraws. Refilling clears the old
            // items, so the redraw follows the new list and not the deleted group.
            FSharpAsync<Unit> rebuild = rebuildSyncGroupListInManageGroupsWindow(wndg, uid);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(rebuild, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => onSelectedRuleChangedRebuildRightPanel(wndg)));
        }
    }

    /// <summary>
    /// Deletes the chosen sync group and gives back the error code of the database.
    /// </summary>
    internal sealed class RunDeleteSyncGroup : FSharpFunc<Unit, FSharpAsync<int?>>
    {
        public userData uid;
        public SimpleListItem<getSyncGroupsOfUserResult> item;

        internal RunDeleteSyncGroup(userData uid, SimpleListItem<getSyncGroupsOfUserResult> item)
        {
            this.uid = uid;
            this.item = item;
        }

        /// <summary>
        /// The group is named by item.Data.name, so item must be a row taken from the group list.
        /// </summary>
        public override FSharpAsync<int?> Invoke(Unit unitVar)
        {
            return sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<int?>>.FromConverter(dd =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<int?>>.FromConverter(_ =>
                {
                    int? noAuth = null;
                    int? error = null;
                    // noAuth and error are filled by the procedure; error is handed back unchecked
                    // for SyncGroupDeleteResultHandler to report.
                    dd.deleteSyncGroup(uid.udUserName, uid.udPassword, ref noAuth, item.Data.name, ref error);
                    Misc.failIfNoAuth(noAuth);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(error);
                }))));
        }
    }

    /// <summary>
    /// A new group selected: its folders are drawn.
    /// </summary>
    internal sealed class GroupSelectionChangedHandler
    {
        public wndManageSyncGroups wndg;

        public GroupSelectionChangedHandler(wndManageSyncGroups wndg)
        {
            this.wndg = wndg;
        }

        internal void Invoke(object s, System.Windows.Controls.SelectionChangedEventArgs ea)
        {
            // StartImmediate begins on the thread that raised the event. Passing null means no
            // cancellation token is supplied. Each selection change starts a new redraw, and the
            // shared entitled id lets only the newest one finish.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(onSelectedRuleChangedRebuildRightPanel(wndg)), null);
        }
    }

    /// <summary>
    /// "Sync now" on the selected group.
    /// </summary>
    internal sealed class SyncGroupClickHandler
    {
        public userData uid;
        public wndManageSyncGroups wndg;

        public SyncGroupClickHandler(userData uid, wndManageSyncGroups wndg)
        {
            this.uid = uid;
            this.wndg = wndg;
        }

        internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
        {
            // SelectedIndex is -1 when no group is selected, so an error box is shown and nothing
            // is started.
            if (wndg.lbGroups.SelectedIndex == -1)
            {
                MessageBoxUtils.showWithOwner(wndg, sd(Resource1.noSyncGroupSelected2), sd(Resource1.error));
                return;
            }
            // The cast holds because rebuildSyncGroupListInManageGroupsWindow adds only
            // SimpleListItem entries to the list.
            var item = (SimpleListItem<getSyncGroupsOfUserResult>)wndg.lbGroups.SelectedItem;
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(syncGroupNow(uid, wndg, item.Data.name)), null);
        }
    }
}
