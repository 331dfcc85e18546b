/*
 * Backs the supervisor's users dialog: it fills and filters the user list, imports users from an
 * Active Directory domain, copies picked tabbles to the selected users, loads and saves their
 * settings, deletes them and gives them activation keys in batch. Most work is built as F# async
 * values on the default builder. Database or directory calls sit behind bg(), and writes to WPF
 * controls sit behind disp(). The multi-user flows (import, deletion, batch activation) run one
 * user at a time and carry the remaining lists and the results gathered so far. The static
 * gThreadRebuildingUserList holds the token source of the running list fill, so a newer fill can
 * cancel an older one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

/// <summary>
/// Types and closures of the users dialog that its other files use.
/// </summary>
public static partial class usersDialog
{
    /// <summary>
    /// How activating one user with one key ended.
    /// </summary>
    [Serializable]
    public abstract class resultActivateUsers
    {
        /// <summary>
        /// The case number, 0 to 4, fixed by each nested class's constructor. Callers branch on Tag
        /// rather than on the runtime type, for example Tag 1 for success and Tag 0 for a user
        /// outside the organization.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Internal, so new cases can only be added inside this assembly; each nested case passes
        /// its own fixed tag.
        /// </summary>
        internal resultActivateUsers(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;
        /// <summary>
        /// The factories return the base type, so callers build a case without naming the nested
        /// class. The success case carries both user and key, the user-side failures carry the
        /// username, and the key-side failures carry the serial.
        /// </summary>
        public static resultActivateUsers NewRauFailUserNotInYourOrg(string username) => new RauFailUserNotInYourOrg(username);
        public static resultActivateUsers NewRauOk(string username, string serial) => new RauOk(username, serial);
        public static resultActivateUsers NewRauFailAuthFailureUserSubord(string username) => new RauFailAuthFailureUserSubord(username);
        public static resultActivateUsers NewRauFailLicenseUsedByAnotherUser(string serial) => new RauFailLicenseUsedByAnotherUser(serial);
        public static resultActivateUsers NewRauFailLicenseInvalid(string serial) => new RauFailLicenseInvalid(serial);

        /// <summary>
        /// Tag 0; ActivateUsersBatchClosure checks for this case to show its own message instead of
        /// the summary.
        /// </summary>
        public sealed class RauFailUserNotInYourOrg : resultActivateUsers
        {
            internal readonly string _username;

            internal RauFailUserNotInYourOrg(string username) : base(0)
            {
                _username = username;
            }
        }

        /// <summary>
        /// Tag 1, the only case left out of the summary text built after a batch.
        /// </summary>
        public sealed class RauOk : resultActivateUsers
        {
            internal readonly string _username;
            internal readonly string _serial;

            internal RauOk(string username, string serial) : base(1)
            {
                _username = username;
                _serial = serial;
            }
        }

        /// <summary>
        /// Tag 2; chosen first whenever the third activation code is non-zero, ahead of every other
        /// failure.
        /// </summary>
        public sealed class RauFailAuthFailureUserSubord : resultActivateUsers
        {
            internal readonly string _username;

            internal RauFailAuthFailureUserSubord(string username) : base(2)
            {
                _username = username;
            }
        }

        /// <summary>
        /// Tag 3; chosen when the second activation code is non-zero and not 1.
        /// </summary>
        public sealed class RauFailLicenseUsedByAnotherUser : resultActivateUsers
        {
            internal readonly string _serial;

            internal RauFailLicenseUsedByAnotherUser(string serial) : base(3)
            {
                _serial = serial;
            }
        }

        /// <summary>
        /// Tag 4; chosen when the second activation code is exactly 1.
        /// </summary>
        public sealed class RauFailLicenseInvalid : resultActivateUsers
        {
            internal readonly string _serial;

            internal RauFailLicenseInvalid(string serial) : base(4)
            {
                _serial = serial;
            }
        }
    }

    /// <summary>
    /// How deleting users ended: all deleted, or some were not in the organization.
    /// </summary>
    public sealed class resultDeleteUsers : FsStructural<resultDeleteUsers>
    {
        /// <summary>
        /// Private, so the three static instances below are the only values created;
        /// DeleteUserClickHandler compares results with Equals against them.
        /// </summary>
        private resultDeleteUsers(int tag) : base(tag)
        {
        }

        /// <summary>
        /// Also the starting value of the deletion loop; it survives only while no deletion reports
        /// an error.
        /// </summary>
        public static resultDeleteUsers RduOk { get; } = new resultDeleteUsers(0);
        /// <summary>
        /// Once a deletion reports an error this value is carried on, because later successes keep
        /// the previous result instead of resetting it.
        /// </summary>
        public static resultDeleteUsers RduSomeUsersNotInYourOrg { get; } = new resultDeleteUsers(1);
        /// <summary>
        /// Returned at once when a deletion reports noAuth, ending the loop with the remaining
        /// users untouched.
        /// </summary>
        public static resultDeleteUsers RduNotSupervisor { get; } = new resultDeleteUsers(2);
    }

    /// <summary>
    /// A user of the list of the users dialog.
    /// </summary>
    public sealed class userDataSource
    {
        /// <summary>
        /// The list shows only username; selectedUsernames and the delete handler read these
        /// objects back from the selected list items.
        /// </summary>
        public int id { get; }
        public string username { get; }

        public userDataSource(int id, string username)
        {
            this.id = id;
            this.username = username;
        }
    }

    internal sealed partial class UserListFilterWorkflow
    {
        public wndUsers wndUsers;

        internal UserListFilterWorkflow(wndUsers wndUsers)
        {
            this.wndUsers = wndUsers;
        }
    }

    /// <summary>
    /// Fills the list of the dialog with the users of the supervisor whose name holds the search
    /// text; a newer fill cancels this one.
    /// </summary>
    internal sealed class FillFilteredUserList : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The window whose lbUsers this fill rewrites.
        /// </summary>
        public wndUsers wndUsers;
        /// <summary>
        /// Matched with Contains against the lowercased name, so it must already be lowercase to
        /// match case-insensitively; an empty text matches every non-null name.
        /// </summary>
        public string searchText;
        /// <summary>
        /// Only checked just before the list is written; the query itself runs to the end even when
        /// cancelled.
        /// </summary>
        public CancellationToken token;

        internal FillFilteredUserList(wndUsers wndUsers, string searchText, CancellationToken token)
        {
            this.wndUsers = wndUsers;
            this.searchText = searchText;
            this.token = token;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Credentials are read when the fill starts, not when the query runs.
            userData ud = getUid();
            FSharpAsync<FSharpList<userDataSource>> users = sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<userDataSource>>>.FromConverter(dd =>
                async.Bind(bg(), FSharpFunc<Unit, FSharpAsync<FSharpList<userDataSource>>>.FromConverter(_ =>
                {
                    int? noAuth = null;
                    int? error = null;
                    List<userDataSource> res = new List<userDataSource>();
                    // ud's username and password go to the stored query together with the two ref
                    // codes it sets.
                    foreach (getUsersOfWhichYouAreSupervisorResult u in dd.getUsersOfWhichYouAreSupervisor(ud.udUserName, ud.udPassword, ref noAuth, ref error))
                    {
                        // Rows without a name are skipped. For example, the search text "min"
                        // keeps "Admin2" because "admin2" contains it.
                        if (u.name != null && u.name.ToLowerInvariant().Contains(searchText))
                        {
                            res.Add(new userDataSource(u.id, u.name));
                        }
                    }
                    // noAuth is passed to failIfNoAuth only after the loop has read every row.
                    failIfNoAuth(noAuth);
                    // OfSeq keeps the order the query returned.
                    return async.Return(ListModule.OfSeq(res));
                }))));
            return async.Bind(users, FSharpFunc<FSharpList<userDataSource>, FSharpAsync<Unit>>.FromConverter(us =>
                async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    // A newer fill cancels this token, so a slow older fill that finishes late
                    // does not overwrite the newer result.
                    if (!token.IsCancellationRequested)
                    {
                        // The list is rebuilt rather than merged, so the current selection is lost
                        // on every fill.
                        wndUsers.lbUsers.Items.Clear();
                        foreach (userDataSource u in us)
                        {
                            // Wrapping in SimpleListItem keeps the userDataSource in Data for the
                            // selection handlers, while the username is what the list shows.
                            wndUsers.lbUsers.Items.Add(new SimpleListItem<userDataSource>(u, u.username));
                        }
                    }
                    return async.Zero();
                }))));
        }
    }

    /// <summary>
    /// The fill that was running is cancelled, and this one becomes the running one.
    /// </summary>
    internal sealed class CancelPreviousUserListFill : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The token source of the fill that is about to start.
        /// </summary>
        public CancellationTokenSource cts;

        internal CancelPreviousUserListFill(CancellationTokenSource cts)
        {
            this.cts = cts;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // gThreadRebuildingUserList is an F# option; null stands for None, meaning no fill has
            // started yet.
            if (gThreadRebuildingUserList != null)
            {
                // Cancel the older fill before the field is overwritten; in the other order the
                // new fill's own source would be cancelled.
                gThreadRebuildingUserList.Value.Cancel();
            }
            gThreadRebuildingUserList = FSharpOption<CancellationTokenSource>.Some(cts);
            // Null is the unit value that F# expects back.
            return null;
        }
    }

    internal sealed class ThenFillUserList : AsyncThen<Unit>
    {
        internal ThenFillUserList(FSharpAsync<Unit> computation) : base(computation)
        {
        }
    }

    internal sealed class BindUserListFill : AsyncBinding<Unit, Unit>
    {
        internal BindUserListFill(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base(computation, binder)
        {
        }
    }

    /// <summary>
    /// Shows in the import window only the users whose name holds the text of its filter.
    /// </summary>
    internal static void filterImportUsersList(wndActiveDirImportUsers wImport, Unit unitVar)
    {
        // Both sides are lowercased and the filter trimmed. For example, "  MIN " becomes "min"
        // and keeps the label "Admin".
        string filter = wImport.txtFilter.Text.Trim().ToLowerInvariant();
        // Null is passed as the unit argument.
        IEnumerator items = new ItemsEnumeratorFactory(wImport.lbUsers.Items).Invoke(null);
        while (items.MoveNext())
        {
            // Items that are not ucCheckListItem are left as they are.
            ucCheckListItem item = items.Current as ucCheckListItem;
            if (item != null)
            {
                // Items are collapsed rather than removed, so they and their ticks stay in
                // lbUsers.Items while hidden.
                item.Visibility = filter == "" || item.lbl.Text.ToLowerInvariant().Contains(filter) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

    internal sealed class ImportCheckedUserAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<importUserResult>>>
    {
        /// <summary>
        /// Passed unchanged to importUserDialogCheckAddImport for this one item.
        /// </summary>
        public bool usaEmail;
        public ucCheckListItem item;

        internal ImportCheckedUserAsync(bool usaEmail, ucCheckListItem item)
        {
            this.usaEmail = usaEmail;
            this.item = item;
        }

        public override FSharpAsync<FSharpOption<importUserResult>> Invoke(Unit unitVar)
        {
            // Building the import only when invoked lets callers delay it until the previous item
            // has finished.
            return importUserDialogCheckAddImport(usaEmail, item);
        }
    }

    internal sealed class BindImportOptionResult : AsyncBinding<FSharpOption<importUserResult>, Unit>
    {
        internal BindImportOptionResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<importUserResult>>> binder) : base(computation, binder)
        {
        }
    }

    internal sealed partial class ImportUsersFlow
    {
        /// <summary>
        /// Adds the users ticked in the import window, one after the other; the result of each one
        /// added.
        /// </summary>
        public override FSharpAsync<FSharpList<importUserResult>> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // A snapshot of the items, so adding or removing items after this call does not change
            // what gets imported.
            List<object> items = new List<object>();
            foreach (object item in wImport.lbUsers.Items)
            {
                items.Add(item);
            }
            // Each iteration wraps the chain so far, so the imports run one at a time in list
            // order once the result is started.
            FSharpAsync<FSharpList<importUserResult>> acc = async.Return(FSharpList<importUserResult>.Empty);
            foreach (object item in items)
            {
                // acc is reassigned on every pass; the lambda must capture this copy, or it would
                // bind to the final chain and call itself.
                FSharpAsync<FSharpList<importUserResult>> before = acc;
                object it = item;
                acc = async.Bind(before, FSharpFunc<FSharpList<importUserResult>, FSharpAsync<FSharpList<importUserResult>>>.FromConverter(done_ =>
                    async.Bind(async.Delay(new CheckListItemImportState(usaEmail, it)), FSharpFunc<FSharpOption<importUserResult>, FSharpAsync<FSharpList<importUserResult>>>.FromConverter(r =>
                        async.Return(r == null ? done_ : FSharpList<importUserResult>.Cons(r.Value, done_))))));
            }
            // The reverse restores item order, giving r1 then r3 in the example.
            return AsyncPrimitives.MakeAsync(new BindResultList(acc, FSharpFunc<FSharpList<importUserResult>, FSharpAsync<FSharpList<importUserResult>>>.FromConverter(res =>
                AsyncPrimitives.MakeAsync(new ResultListContinuation(ListModule.Reverse(res))))));
        }
    }

    internal sealed partial class ImportCompletionHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly>
    {
        /// <summary>
        /// Tells how many users were added and which were not, then refreshes the list.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            StringBuilder sb = new StringBuilder();
            // The first line of the message counts the results that pass ImportSucceededCheck
            // against all results, for example "2 / 3".
            int added = ListModule.Filter(ImportSucceededCheck.Instance, risultatiDellAggiuntaDegliUtenti).Length;
            sb.AppendLine(added + " / " + risultatiDellAggiuntaDegliUtenti.Length);
            foreach (importUserResult r in risultatiDellAggiuntaDegliUtenti)
            {
                // Results whose Tag is 3 are left out of the listing; this test is separate from
                // the check used for the count above.
                if (r.Tag != 3)
                {
                    sb.AppendLine(r.ToString());
                }
            }
            // The quick-dialog arguments are only carried through to the next step with the
            // finished message; Invoke(null) runs it now.
            return new ShowImportResultAndRefresh<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly>(wUsers, computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, wImport, sb.ToString()).Invoke(null);
        }
    }

    internal sealed partial class ImportFlowState<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Null is the unit argument; the list returned keeps item order.
            FSharpAsync<FSharpList<importUserResult>> results = ImportActiveDirUsersWorkflow(wImport, usaEmail, null);
            // ResultListHandler receives the list together with the windows and the quick-dialog
            // arguments it passes on.
            return AsyncPrimitives.MakeAsync(new BindResultListToUnit(results, new ResultListHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly>(wUsers, computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, wImport)));
        }
    }

    internal sealed partial class RoutedHandlerFactory
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Turns a curried F# callback taking sender and then event args into a WPF
            // RoutedEventHandler; ApplyClickFactory and DeleteUserClickFactory each keep their own
            // instance.
            return new RoutedEventHandler(new RoutedHandlerAdapter(callback).Invoke);
        }
    }

    internal sealed partial class LoadUsersStep<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
    {
        /// <summary>
        /// Reads the users of the Active Directory domain and shows them in the import window,
        /// where the ones to add are ticked (by name, or by e-mail address when asked).
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return async.Bind(bg(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                List<activeDirUser> found = new List<activeDirUser>();
                // Both context and searcher are disposed when the loop ends; found keeps only
                // strings, so nothing from the principals is used afterwards.
                using (PrincipalContext ctx = new PrincipalContext(ContextType.Domain, domainName, username, pwd))
                using (PrincipalSearcher searcher = new PrincipalSearcher(new UserPrincipal(ctx)))
                {
                    foreach (Principal p in searcher.FindAll())
                    {
                        UserPrincipal up = p as UserPrincipal;
                        // Principals that are not users, or that have no SamAccountName, are
                        // skipped.
                        if (up != null && up.SamAccountName != null)
                        {
                            // A missing e-mail address becomes None rather than an empty string.
                            found.Add(new activeDirUser(up.SamAccountName, up.EmailAddress == null ? null : FSharpOption<string>.Some(up.EmailAddress)));
                        }
                    }
                }
                FSharpList<activeDirUser> users = ListModule.OfSeq(found);
                return async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                {
                    wndActiveDirImportUsers wImport = new wndActiveDirImportUsers();
                    wImport.Owner = ownerWindow;
                    // The import button stays disabled while this window exists;
                    // EnableImportButtonHandler is attached to Closed with the same owner window.
                    ownerWindow.btnImportUsersFromActiveDir.IsEnabled = false;
                    wImport.txtFilter.PreviewKeyDown += new EnterKeyHandler(wImport).Invoke;
                    wImport.txtFilter.TextChanged += new FilterEmptyTextHandler(wImport).Invoke;
                    wImport.Closed += new EnableImportButtonHandler(ownerWindow).Invoke;
                    wImport.btnImport.Click += (s, ea) =>
                    {
                        // Each click starts a new import on the current thread; the last argument
                        // passed is false.
                        FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(ImportActiveDirUsersAsync(ownerWindow, computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, wImport, false)), null);
                    };
                    // Show, not ShowDialog, so this workflow continues and fills the window while
                    // it is open.
                    wImport.Show();
                    // The users are put into the window only after it is shown; the fill gets no
                    // cancellation token.
                    return new ImportUsersDelayed(users, wImport).Invoke(CancellationToken.None);
                }));
            }));
        }
    }

    internal sealed partial class UsernameListLookup<j>
    {
        /// <summary>
        /// The tabbles picked are created for each of the users selected.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<j> picked)
        {
            // A null option is None: nothing was picked, so nothing is cloned.
            if (picked == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The usernames are the ones captured when the picker opened, not the selection at
            // this moment.
            FSharpAsync<dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers> clone = dbFunctionsWithTransactions.cloneTagsForSubordinateUsers(picked.Value, usernames);
            // CloneResultHandler reports the clone result on w2.
            return AsyncPrimitives.MakeAsync(new CloneResultBindStep(clone, new CloneResultHandler(w2)));
        }
    }

    internal sealed partial class QuickDialogStarter<TQuickFillTree, TFillRecent, TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TContextMenu, TCreateTabble, TTabbles>
    {
        /// <summary>
        /// Picks the tabbles to create for the users selected in the dialog.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<string> usernames = selectedUsernames(UsersWindow);
            // Nothing selected: tell the user and end without opening the picker.
            if (usernames.IsEmpty)
            {
                MessageBoxUtils.showWithOwner(UsersWindow, sd(Resource1.youHaventSelectedAnyUser), sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // InvokeFast applies the first five arguments at once and the rest one by one;
            // getUid() is read when the picker starts.
            FSharpAsync<FSharpOption<TTabbles>> picked = FSharpFunc<TQuickFillTree, TFillRecent>.InvokeFast(uiChooseTabblesGeneralPurpose, quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurposeWindowType.GpwCreateTabblesForSubUsers, computeOrderedTabblesForQuickFlat, size_quick_open).Invoke(UsersWindow).Invoke(initComboArrangeQuick).Invoke(onTextChangedInQuickDialog_RebuildList).Invoke(onTextBoxKeyDownQuick).Invoke(openTabbleContextMenu2).Invoke(ui_create_tabble_on_the_fly).Invoke(getUid());
            // UsernameListLookup runs only with the picker's option result and the usernames taken
            // above.
            return AsyncPrimitives.MakeAsync(new BindOptionAsync<TTabbles>(picked, new UsernameListLookup<TTabbles>(UsersWindow, usernames)));
        }
    }

    /// <summary>
    /// The names of the users selected in the dialog.
    /// </summary>
    internal static FSharpList<string> selectedUsernames(wndUsers w)
    {
        // Follows the order of SelectedItems, which is also the order in which batch activation
        // pairs users with keys.
        List<string> res = new List<string>();
        foreach (object o in w.lbUsers.SelectedItems)
        {
            // Entries that are not SimpleListItem<userDataSource> are skipped, so the result can
            // be shorter than the selection.
            SimpleListItem<userDataSource> item = o as SimpleListItem<userDataSource>;
            if (item != null)
            {
                res.Add(item.Data.username);
            }
        }
        // Empty when nothing usable is selected; every caller tests IsEmpty before going on.
        return ListModule.OfSeq(res);
    }

    internal sealed partial class SelectAllUsersClickHandler
    {
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Cleared first, so the loop adds each item exactly once.
            UsersWindow.lbUsers.SelectedItems.Clear();
            foreach (object item in UsersWindow.lbUsers.Items)
            {
                UsersWindow.lbUsers.SelectedItems.Add(item);
            }
        }
    }

    internal sealed partial class GroupMembershipPredicate
    {
        public override bool Invoke(sqlServerInterop.userGroupPair x)
        {
            // True only for the pair of this user and this group.
            return x.ugpUid == User.userId && x.GroupId == Group.Id;
        }
    }

    /// <summary>
    /// One group of the users loaded: its member and administrator boxes are ticked when all the
    /// users are, empty when none is, and undecided otherwise; a change marks the group altered.
    /// </summary>
    internal sealed class GroupItemHandler : FSharpFunc<sqlServerInterop.groupInfoForSupervisor, FSharpAsync<Unit>>
    {
        public wndUsers Window;
        public sqlServerInterop.usersInfoForSupervisor UserInfo;

        internal GroupItemHandler(wndUsers Window, sqlServerInterop.usersInfoForSupervisor UserInfo)
        {
            this.Window = Window;
            this.UserInfo = UserInfo;
        }

        public override FSharpAsync<Unit> Invoke(sqlServerInterop.groupInfoForSupervisor g)
        {
            // idUser receives the group's Id; ApplyUserChangesWorkflowState reads it back as the
            // group to change.
            ucGroupUser item = new ucGroupUser();
            item.idUser = g.Id;
            item.lblUserId.Text = g.Name;
            // The admin box comes from threeState with AllAdminPredicate and AnyNonAdminPredicate
            // for this group.
            item.chkAdmin.IsChecked = threeState(new AllAdminPredicate(UserInfo, g), new AnyNonAdminPredicate(UserInfo, g));
            // Membership means a pair for this user and this group in uifsUserGroup. With 3 users
            // of whom 2 are members, not all match but one does, so the box is undecided (null);
            // with 0 it is false, with 3 true.
            item.chkMember.IsChecked = threeState(new AllMemberPredicate(UserInfo, g), FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool>.FromConverter(u => SeqModule.Exists(new GroupMembershipPredicate(g, u), UserInfo.uifsUserGroup)));
            // The boxes get their initial values before these handlers are attached, so loading
            // does not mark a group altered; only later tick changes add it.
            RoutedEventHandler altered = (s, ea) => groupsAltered.Add(item);
            item.chkAdmin.Checked += altered;
            item.chkAdmin.Unchecked += altered;
            item.chkMember.Checked += altered;
            item.chkMember.Unchecked += altered;
            // The item is added directly, so the returned async has nothing left to do.
            Window.lbGroups.Items.Add(item);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// The order of the tests matters: when uifsUsers is empty, ForAll is true, so the result
        /// is true before the second test runs.
        /// </summary>
        private bool? threeState(FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool> all, FSharpFunc<sqlServerInterop.userInfoForSupervisor, bool> any)
        {
            if (ListModule.ForAll(all, UserInfo.uifsUsers))
            {
                return true;
            }
            // Only when the any-predicate holds for no user is the box cleared.
            if (!ListModule.Exists(any, UserInfo.uifsUsers))
            {
                return false;
            }
            return null;
        }
    }

    internal static class EmptyAsyncFunc
    {
        /// <summary>
        /// Another name for UnitSuccessAsyncFactory.Instance.
        /// </summary>
        internal static readonly UnitSuccessAsyncFactory Instance = UnitSuccessAsyncFactory.Instance;
    }

    internal sealed class ConstantAsync : AsyncThen<Unit>
    {
        internal ConstantAsync(FSharpAsync<Unit> computation) : base(computation)
        {
        }
    }

    internal sealed partial class WindowHolder
    {
        /// <summary>
        /// Loads in the form the data of the users selected.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<string> usernames = selectedUsernames(Window);
            // Cleared before the empty check, so a reload with no selection still forgets changes
            // made for earlier users.
            groupsAltered.Clear();
            if (usernames.IsEmpty)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // GetUserInfoResultHandler receives the loaded info together with the same usernames.
            return AsyncPrimitives.MakeAsync(new AsyncBindUserInfo(dbFunctionsWithTransactions.dbGetUserInfoForSupervisor(usernames), new GetUserInfoResultHandler(Window, usernames)));
        }
    }

    internal sealed partial class SummaryFetchAsync
    {
        /// <summary>
        /// The activation keys of the users of the supervisor.
        /// </summary>
        public override FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>> Invoke(Unit unitVar)
        {
            int? noAuth = null;
            // The whole result is read into a list before noAuth is checked.
            FSharpList<summarizeActivationKeysOfUsersResult> summ = ListModule.OfSeq(Database.summarizeActivationKeysOfUsers(CurrentUser.udUserName, CurrentUser.udPassword, ref noAuth));
            failIfNoAuth(noAuth);
            return AsyncPrimitives.MakeAsync(new SummaryListSuccess(summ));
        }
    }

    internal sealed partial class LoadUsersContinuation
    {
        /// <summary>
        /// Shows the users with their activation keys, one a line.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wndSummarizeUsersAndActivationKeys wnd = new wndSummarizeUsersAndActivationKeys();
            wnd.Owner = Window;
            StringBuilder sb = new StringBuilder();
            // Each row is paired with None as its date before sorting.
            FSharpList<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>> rows = ListModule.Map(FSharpFunc<summarizeActivationKeysOfUsersResult, Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>>.FromConverter(r => Tuple.Create((FSharpOption<DateTime>)null, r)), summ);
            // SortWith keeps rows that compare equal in their original order.
            FSharpList<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>> sorted = ListModule.SortWith(FSharpFunc<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>, FSharpFunc<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>, int>>.FromConverter(x => new ExpiryKeyComparerFactory(Comparer.Default).Invoke(x)), rows);
            // SummaryLineWriter appends one line per row to sb, in sorted order.
            FSharpAsync<Unit> write = ExtraTopLevelOperators.DefaultAsyncBuilder.For(sorted, new SummaryLineWriter(sb));
            // The window is shown only after every line has been written.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(write, new ShowUsersDialogStep(wnd, sb));
        }
    }

    internal sealed partial class ActivationResultHandler
    {
        public override FSharpAsync<Unit> Invoke(Misc.activationResult activResult)
        {
            // Delay, so HandleActivationResult runs only when the async is started, not when this
            // handler is called.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new HandleActivationResult(UserData, activResult));
        }
    }

    internal sealed partial class QuickDialogClosure<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
    {
        /// <summary>
        /// Apply: the form is saved for the users selected.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<string> usernames = selectedUsernames(w2);
            // Nothing selected: tell the user and save nothing.
            if (usernames.IsEmpty)
            {
                MessageBoxUtils.showWithOwner(w2, sd(Resource1.youHaventSelectedAnyUser), sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The new key is read from the text box here, before the save workflow is built.
            return ApplyUserChangesWorkflow(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2, usernames, GetNewSerialFromTextBox(usernames, w2.txtActivationKey), null);
        }
    }

    internal sealed partial class ApplyUserChangesWorkflowState<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
    {
        /// <summary>
        /// Saves the rights, the groups altered, and (for one user) the e-mail address, the
        /// password and the activation key; a box left undecided changes nothing.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each right comes from GetCheckBoxValue on its own box.
            dbFunctionsWithTransactions.flagsSetUserData flags = new dbFunctionsWithTransactions.flagsSetUserData(
                GetCheckBoxValue(w2.chkCanCreateTabbles), GetCheckBoxValue(w2.chkCanDeleteTabbles), GetCheckBoxValue(w2.chkCanRenameTabbles),
                GetCheckBoxValue(w2.chkCanShareTabbles), GetCheckBoxValue(w2.chkCanTagFiles), GetCheckBoxValue(w2.chkCanUntagFiles),
                GetCheckBoxValue(w2.chkIsSupervisor), GetCheckBoxValue(w2.chkCanMoveSharedTags));
            List<int> asAdmin = new List<int>();
            List<int> asMember = new List<int>();
            List<int> removed = new List<int>();
            // Only groups whose boxes were touched since the last load are sent; untouched groups
            // keep their memberships.
            foreach (ucGroupUser g in groupsAltered)
            {
                // Admin wins over member. For example, admin true with member false gives admin;
                // admin null with member false gives removed; admin null with member null is
                // skipped.
                if (nullableIsTrue(g.chkAdmin.IsChecked))
                {
                    asAdmin.Add(g.idUser);
                }
                else if (nullableIsTrue(g.chkMember.IsChecked))
                {
                    asMember.Add(g.idUser);
                }
                else if (g.chkMember.IsChecked.HasValue)
                {
                    removed.Add(g.idUser);
                }
            }
            // Password and e-mail changes apply only when exactly one user is selected; with
            // several users they are ignored.
            bool single = usernames.Length == 1;
            string pwd = w2.txtPassword.Text;
            // An empty password box keeps the current password.
            FSharpOption<string> newPwd = single && pwd != "" ? FSharpOption<string>.Some(pwd) : null;
            string email = w2.txtEmail.Text.Trim();
            // The e-mail is sent only when it is non-empty after trimming and differs from the one
            // loaded. The same address with spaces around it trims to an equal string and sends
            // nothing. A null contents means no address was loaded.
            FSharpOption<string> newUserNameEmail = single && email != "" && (usernameEmailOriginal.contents == null || email != usernameEmailOriginal.contents.Value) ? FSharpOption<string>.Some(email) : null;
            // The groups go as three separate id lists; the seventh argument is passed as null.
            FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> save = dbFunctionsWithTransactions.dbSetUserDataInBatch(usernames, flags, asAdmin, asMember, removed, newPwd, null, newUserNameEmail, maybeNewSerial);
            // The result handler gets the same values that were sent, plus the user read now.
            return AsyncPrimitives.MakeAsync(new UserDataBindStep(save, new UserDataResultHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2, usernames, maybeNewSerial, newPwd, newUserNameEmail, getUid())));
        }
    }

    /// <summary>
    /// Attacher and detacher pairs bound to one button; the apply and delete pairs share the same
    /// base types.
    /// </summary>
    internal sealed class ApplyClickAdder : MiscAfterDb2.OkClickAttacher { internal ApplyClickAdder(Button eventTarget) : base(eventTarget) { } }

    internal sealed class ApplyClickRemover : MiscAfterDb2.OkClickDetacher { internal ApplyClickRemover(Button eventTarget) : base(eventTarget) { } }

    internal static class ApplyClickFactory
    {
        internal static readonly RoutedHandlerFactory Instance = new RoutedHandlerFactory();
    }

    internal sealed class DeleteUserClickAdder : MiscAfterDb2.OkClickAttacher { internal DeleteUserClickAdder(Button eventTarget) : base(eventTarget) { } }

    internal sealed class DeleteUserClickRemover : MiscAfterDb2.OkClickDetacher { internal DeleteUserClickRemover(Button eventTarget) : base(eventTarget) { } }

    internal static class DeleteUserClickFactory
    {
        internal static readonly RoutedHandlerFactory Instance = new RoutedHandlerFactory();
    }

    /// <summary>
    /// Deletes the users selected, after asking, and refreshes the list.
    /// </summary>
    internal sealed class DeleteUserClickHandler<c, d, e, f, g, h, i>
    {
        private readonly wndUsers w2;
        /// <summary>
        /// Captures the quick-dialog arguments so the list can be refilled after deleting without
        /// storing them as fields; each call builds a new async.
        /// </summary>
        private readonly Func<FSharpAsync<Unit>> refillList;

        internal DeleteUserClickHandler(c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, wndUsers w2)
        {
            this.w2 = w2;
            refillList = () => fillUserListWithFilter(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2);
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            List<userDataSource> todo = new List<userDataSource>();
            // Collects the userDataSource of each selected entry, skipping entries of any other
            // type.
            foreach (object o in w2.lbUsers.SelectedItems)
            {
                SimpleListItem<userDataSource> item = o as SimpleListItem<userDataSource>;
                if (item != null)
                {
                    todo.Add(item.Data);
                }
            }
            if (todo.Count == 0)
            {
                MessageBoxUtils.showWithOwner(w2, sd(Resource1.youHaventSelectedAnyUser), sd(Resource1.error));
                return;
            }
            // Anything but Yes, including closing the box, cancels the deletion.
            if (TaggerLibCSharp.MessageBox.Show(sd(Resource1.delete) + "?", sd(Resource1.delete), w2, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            // The loop starts at index 0 with RduOk as the result so far.
            FSharpAsync<Unit> a = async.Bind(DeleteUsersWorkflow(0, ListModule.OfSeq(todo), resultDeleteUsers.RduOk), FSharpFunc<resultDeleteUsers, FSharpAsync<Unit>>.FromConverter(res =>
                async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    // RduOk shows no message; the other two results each show their own error.
                    if (res.Equals(resultDeleteUsers.RduNotSupervisor))
                    {
                        MessageBoxUtils.showWithOwner(w2, sd(Resource1.youAreNotSupervisor2), sd(Resource1.error));
                    }
                    else if (res.Equals(resultDeleteUsers.RduSomeUsersNotInYourOrg))
                    {
                        MessageBoxUtils.showWithOwner(w2, sd(Resource1.someUsersYouTriedToModifyAreNotInYourOrg), sd(Resource1.error));
                    }
                    // The list is refilled in every case, including when the supervisor was
                    // refused, since earlier deletions may already have happened.
                    return refillList();
                }))));
            // Started on the click's thread; exceptions other than cancellation go through
            // catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    /// <summary>
    /// Deletes the users one after the other; a user not in the organization is told in the
    /// result, and a refusal of the supervisor stops the deletions.
    /// </summary>
    internal sealed class DeleteUsersWorkflowState : FSharpFunc<Unit, FSharpAsync<resultDeleteUsers>>
    {
        public int i;
        public FSharpList<userDataSource> todo;
        public resultDeleteUsers done_;

        internal DeleteUsersWorkflowState(int i, FSharpList<userDataSource> todo, resultDeleteUsers done_)
        {
            this.i = i;
            this.todo = todo;
            this.done_ = done_;
        }

        public override FSharpAsync<resultDeleteUsers> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Also reached at once for an empty list, giving back the starting value.
            if (todo.IsEmpty)
            {
                return async.Return(done_);
            }
            userDataSource u = todo.Head;
            // Credentials are read again for each user.
            userData ud = getUid();
            FSharpAsync<Tuple<int?, int?>> del = sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<Tuple<int?, int?>>>.FromConverter(dd =>
                async.Bind(bg(), FSharpFunc<Unit, FSharpAsync<Tuple<int?, int?>>>.FromConverter(_ =>
                {
                    int? noAuth = null;
                    int? error = null;
                    dd.deleteUserSubordinate(u.username, ud.udUserName, ud.udPassword, ref noAuth, ref error);
                    return async.Return(Tuple.Create(noAuth, error));
                }))));
            return async.Bind(del, FSharpFunc<Tuple<int?, int?>, FSharpAsync<resultDeleteUsers>>.FromConverter(r =>
            {
                // A non-zero noAuth stops the loop: users before this one are already deleted, and
                // those after it are not tried.
                if (r.Item1.HasValue && r.Item1.Value != 0)
                {
                    return async.Return(resultDeleteUsers.RduNotSupervisor);
                }
                // For three users where the second reports an error, the result becomes
                // RduSomeUsersNotInYourOrg, and the third user's success keeps it.
                resultDeleteUsers next = r.Item2.HasValue && r.Item2.Value != 0 ? resultDeleteUsers.RduSomeUsersNotInYourOrg : done_;
                return DeleteUsersWorkflow(i + 1, todo.Tail, next);
            }));
        }
    }

    /// <summary>
    /// "Set keys of many users": the keys typed, one a line, are given to the users selected, in
    /// order.
    /// </summary>
    internal sealed class SetKeysBatchClickHandler
    {
        public wndUsers UsersWindow;

        internal SetKeysBatchClickHandler(wndUsers usersWindow)
        {
            UsersWindow = usersWindow;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // The users are read when this button is clicked, before the key window opens.
            FSharpList<string> usernames = selectedUsernames(UsersWindow);
            if (usernames.IsEmpty)
            {
                MessageBoxUtils.showWithOwner(UsersWindow, sd(Resource1.youHaventSelectedAnyUser), sd(Resource1.error));
                return;
            }
            wndActivateUsersBatch w3 = new wndActivateUsersBatch();
            w3.Owner = UsersWindow;
            w3.btnOk.Click += (s2, ea2) =>
            {
                List<string> serials = new List<string>();
                // Splitting on both CR and LF with RemoveEmptyEntries keeps "\r\n" from making
                // empty lines; lines of only spaces are dropped by the Trim test.
                foreach (string line in w3.txtSerials.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.Trim() != "")
                    {
                        serials.Add(line.Trim());
                    }
                }
                // Only as many pairs as the shorter list are processed. With 5 users and 3 keys
                // the maximum is 3, and the last 2 users get no key.
                w3.pb.Maximum = Math.Min(usernames.Length, serials.Count);
                // CreateActivateUsersBatch is given no cancellation and reports progress on w3.pb.
                FSharpAsync<Unit> a = CreateActivateUsersBatch<CancellationToken>(usernames, w3, ListModule.OfSeq(serials)).Invoke(CancellationToken.None).Invoke(w3.pb);
                FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(a), null);
            };
            // Modal; the batch started by OK runs while this dialog stays open.
            w3.ShowDialog();
        }
    }

    /// <summary>
    /// Activates the users with the keys, pairing them in order, and tells the users that could not
    /// be activated.
    /// </summary>
    internal sealed class ActivateUsersBatchClosure<k> : OptimizedClosures.FSharpFunc<k, ProgressBar, FSharpAsync<Unit>>
    {
        public FSharpList<string> usernames;
        public wndActivateUsersBatch w3;
        public FSharpList<string> serials;

        internal ActivateUsersBatchClosure(FSharpList<string> usernames, wndActivateUsersBatch w3, FSharpList<string> serials)
        {
            this.usernames = usernames;
            this.w3 = w3;
            this.serials = serials;
        }

        public override FSharpAsync<Unit> Invoke(k cancToken, ProgressBar pb)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // The loop starts at index 0 with no results.
            return async.Bind(ActivateUsersBatchWorkflow(pb, 0, usernames, serials, FSharpList<resultActivateUsers>.Empty), FSharpFunc<FSharpList<resultActivateUsers>, FSharpAsync<Unit>>.FromConverter(done_ =>
                async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (resultActivateUsers r in done_)
                    {
                        // Every result except a success is written, one per line.
                        if (r.Tag != 1)
                        {
                            sb.AppendLine(r.ToString());
                        }
                    }
                    // If any user was outside the organization, NotInOrgMessageAsync takes over;
                    // the summary in sb is not shown and w3 is not closed here.
                    if (ListModule.Exists(FSharpFunc<resultActivateUsers, bool>.FromConverter(r => r.Tag == 0), done_))
                    {
                        return new NotInOrgMessageAsync(w3).Invoke(null);
                    }
                    // When every pair succeeded, sb is empty and the infoLong text serves as both
                    // message and title.
                    MessageBoxUtils.showWithOwner(w3, sb.Length == 0 ? sd(Resource1.infoLong) : sb.ToString(), sd(Resource1.infoLong));
                    w3.Close();
                    return async.Zero();
                }))));
        }
    }

    /// <summary>
    /// Activates the next user with the next key, and goes on with the rest.
    /// </summary>
    internal sealed class ActivateUsersBatchWorkflowState : FSharpFunc<Unit, FSharpAsync<FSharpList<resultActivateUsers>>>
    {
        public ProgressBar pb;
        public int i;
        public FSharpList<string> usersTodo;
        public FSharpList<string> serialsTodo;
        public FSharpList<resultActivateUsers> done_;

        internal ActivateUsersBatchWorkflowState(ProgressBar pb, int i, FSharpList<string> usersTodo, FSharpList<string> serialsTodo, FSharpList<resultActivateUsers> done_)
        {
            this.pb = pb;
            this.i = i;
            this.usersTodo = usersTodo;
            this.serialsTodo = serialsTodo;
            this.done_ = done_;
        }

        public override FSharpAsync<FSharpList<resultActivateUsers>> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Ends when either list runs out; the reverse restores the order in which users were
            // processed.
            if (usersTodo.IsEmpty || serialsTodo.IsEmpty)
            {
                return AsyncPrimitives.MakeAsync(new ResultListSuccess(ListModule.Reverse(done_)));
            }
            string user = usersTodo.Head;
            string serial = serialsTodo.Head;
            // The activation is delayed so it runs only when this step is started; it returns
            // three codes.
            return async.Bind(async.Delay(new DeferredSubordinateActivation(user, serial, getUid())), FSharpFunc<Tuple<int, int, int>, FSharpAsync<FSharpList<resultActivateUsers>>>.FromConverter(codes =>
            {
                resultActivateUsers r;
                // Codes are tested in a fixed priority. For example, (0, 2, 0) gives key used by
                // another user, and (1, 1, 0) gives user not in organization because Item1 is
                // tested before Item2.
                if (codes.Item3 != 0)
                {
                    r = resultActivateUsers.NewRauFailAuthFailureUserSubord(user);
                }
                else if (codes.Item1 != 0)
                {
                    r = resultActivateUsers.NewRauFailUserNotInYourOrg(user);
                }
                else if (codes.Item2 == 1)
                {
                    r = resultActivateUsers.NewRauFailLicenseInvalid(serial);
                }
                else if (codes.Item2 != 0)
                {
                    r = resultActivateUsers.NewRauFailLicenseUsedByAnotherUser(serial);
                }
                else
                {
                    r = resultActivateUsers.NewRauOk(user, serial);
                }
                return async.Bind(disp(), FSharpFunc<Unit, FSharpAsync<FSharpList<resultActivateUsers>>>.FromConverter(_ =>
                {
                    // After the nth pair the bar shows n, so it reaches the maximum set by the
                    // click handler when the shorter list ends.
                    pb.Value = i + 1;
                    // Newest result first; the reverse at the end puts the list back in order.
                    return ActivateUsersBatchWorkflow(pb, i + 1, usersTodo.Tail, serialsTodo.Tail, FSharpList<resultActivateUsers>.Cons(r, done_));
                }));
            }));
        }
    }
}
