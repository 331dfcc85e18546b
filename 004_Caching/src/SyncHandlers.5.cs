using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using System.Windows;
using Microsoft.FSharp.Control;
using static Tabbles_decl;

public static partial class SyncHandlers
{
    public static FSharpAsync<Unit> manageGroupsWindowNew(FSharpFunc<Unit, FSharpAsync<Unit>> contWhenClosed, System.Windows.Window wndOwner)
    {
        // Delay defers all of this until the returned async is started, so each run creates and
        // wires a fresh window rather than reusing one built when this method was called.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter((Unit unitVar) =>
        {
            var uid = Misc.getUid();
            var wnd = new wndManageSyncGroups();
            wnd.txtSearch.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(new ReturnKeyHandler(uid, wnd).Invoke);
            wnd.txtSearch.TextChanged += new System.Windows.Controls.TextChangedEventHandler(new EmptySearchHandler(uid, wnd).Invoke);
            wnd.chkShowAutoRules.Checked += new RoutedEventHandler(new RebuildGroupsRoutedHandler(uid, wnd).Invoke);
            wnd.chkShowAutoRules.Unchecked += new RoutedEventHandler(new RebuildGroupsRoutedHandler(uid, wnd).Invoke);
            Misc.setOwnerSafe(wnd, wndOwner);
            wnd.lbGroups.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(new GroupSelectionChangedHandler(wnd).Invoke);
            wnd.lblAddFolder.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new AddRuleClickHandler(uid, wnd).Invoke);
            wnd.lblResyncGroupNow.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new SyncGroupClickHandler(uid, wnd).Invoke);
            wnd.lblDeleteGroup.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new DeleteSyncGroupClickHandler(uid, wnd).Invoke);
            wnd.lblNewGroup.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(new NewGroupClickHandler(uid, wnd).Invoke);
            // The handlers and this rebuild all receive the same uid.
            var computation = rebuildSyncGroupListInManageGroupsWindow(wnd, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new SelectedRuleChangedAsync(contWhenClosed, wnd);
            // Bind runs the continuation only after the rebuild finishes. If the rebuild throws,
            // the continuation never runs, so it cannot pass control on to contWhenClosed.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, continuation);
        }));
    }
}
