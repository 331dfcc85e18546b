/*
 * Builds F# async workflows as explicit function objects for the sync-group management window.
 * They load the folders of a selected sync group, remove a folder when its mouse handler fires,
 * and add folder items with icons to the window's list. Each database step is a function of
 * tabblesEntities handed to sqlServerInterop.ccr_toDel, runs after Tabbles_decl.bg() completes,
 * and passes the stored procedure's auth out value to Misc.failIfNoAuth before its result is used.
 * Results then flow into continuations that either show an error box or rebuild the right panel,
 * and list changes run only after Tabbles_decl.disp().
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;
using System.Windows.Documents;
using System.Drawing.Text;
using System.Drawing;
using Db;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class SyncHandlers {

    internal sealed partial class FoldersInGroupFromDb : FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<getFoldersInSyncGroupResult>>> {
        public Tabbles_decl.userData uid;
        public SimpleListItem<getSyncGroupsOfUserResult> selectedGroupItem;

        internal FoldersInGroupFromDb(Tabbles_decl.userData uid, SimpleListItem<getSyncGroupsOfUserResult> selectedGroupItem) {
            this.uid = uid;
            this.selectedGroupItem = selectedGroupItem;
        }

        public override FSharpAsync<FSharpList<getFoldersInSyncGroupResult>> Invoke(tabblesEntities entities) {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<getFoldersInSyncGroupResult>>(new FolderListLoader(uid, selectedGroupItem, entities));
        }
    }

    /// <summary>
    /// Reads the folders of the selected sync group from the database.
    /// </summary>
    internal sealed class FolderListLoader : FSharpFunc<Unit, FSharpAsync<FSharpList<getFoldersInSyncGroupResult>>> {
        public Tabbles_decl.userData uid;
        public SimpleListItem<getSyncGroupsOfUserResult> selectedGroupItem;
        public tabblesEntities entities;

        internal FolderListLoader(Tabbles_decl.userData uid, SimpleListItem<getSyncGroupsOfUserResult> selectedGroupItem, tabblesEntities entities) {
            this.uid = uid;
            this.selectedGroupItem = selectedGroupItem;
            this.entities = entities;
        }

        /// <summary>
        /// Bind runs the lambda only after Tabbles_decl.bg() has completed, so the query below
        /// follows that switch.
        /// </summary>
        public override FSharpAsync<FSharpList<getFoldersInSyncGroupResult>> Invoke(Unit unitVar) {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.bg(), FSharpFunc<Unit, FSharpAsync<FSharpList<getFoldersInSyncGroupResult>>>.FromConverter(_ => {
                // Starts as null and is filled by the stored procedure through the ref argument;
                // it is checked only after the call returns.
                int? noAuth = null;
                // ListModule.OfSeq reads the whole result into an immutable F# list here, so the
                // rows are read inside this step rather than later by whoever consumes the list.
                FSharpList<getFoldersInSyncGroupResult> folders = ListModule.OfSeq(entities.getFoldersInSyncGroup(uid.udUserName, uid.udPassword, ref noAuth, selectedGroupItem.Data.name));
                // Runs before Return, so a failed authorization raises instead of completing with
                // a folder list.
                Misc.failIfNoAuth(noAuth);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(folders);
            }));
        }
    }

    /// <summary>
    /// Entry point for loading folders: it supplies the group name and credentials and lets
    /// ccr_toDel provide the tabblesEntities argument that FoldersInGroupFromDb expects.
    /// </summary>
    internal sealed class FoldersInGroupAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<getFoldersInSyncGroupResult>>> {
        public Tabbles_decl.userData uid;
        public SimpleListItem<getSyncGroupsOfUserResult> selectedGroupItem;

        internal FoldersInGroupAsync(Tabbles_decl.userData uid, SimpleListItem<getSyncGroupsOfUserResult> selectedGroupItem) {
            this.uid = uid;
            this.selectedGroupItem = selectedGroupItem;
        }

        public override FSharpAsync<FSharpList<getFoldersInSyncGroupResult>> Invoke(Unit unitVar) {
            return sqlServerInterop.ccr_toDel<FSharpList<getFoldersInSyncGroupResult>>(new FoldersInGroupFromDb(uid, selectedGroupItem));
        }
    }

    /// <summary>
    /// Adds a delegate to the Run's MouseLeftButtonDown in the shape of an F# event add function;
    /// the null it returns is how F# represents the unit value.
    /// </summary>
    internal sealed class AddLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
        public Run eventTarget;

        internal AddLeftButtonDownHandler(Run eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a delegate added by AddLeftButtonDownHandler; it returns null as the unit value.
    /// </summary>
    internal sealed class RemoveLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
        public Run eventTarget;

        internal RemoveLeftButtonDownHandler(Run eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback (sender, then event args) to the two-argument signature that
    /// MouseButtonEventHandler needs.
    /// </summary>
    internal sealed class LeftButtonDownCallback {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public LeftButtonDownCallback(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args) {
            // InvokeFast applies both arguments in one call rather than first building the partial
            // function for the sender.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Converts a curried F# callback into a WPF MouseButtonEventHandler; it holds no state, so the
    /// single Instance is shared.
    /// </summary>
    internal sealed class HandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
        internal HandlerFactory() {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            return new MouseButtonEventHandler(new LeftButtonDownCallback(callback).Invoke);
        }

        internal static readonly HandlerFactory Instance = new HandlerFactory();
    }

    /// <summary>
    /// Completes an async at once with a stored nullable error code, letting a synchronous result
    /// take part in the Bind chain.
    /// </summary>
    internal sealed class NullableIntResult : FSharpFunc<AsyncActivation<int?>, AsyncReturn> {
        public int? value;

        internal NullableIntResult(int? value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<int?> ctxt) {
            return AsyncActivation<int?>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Performs the removal itself; it runs inside the bind that follows Tabbles_decl.bg(), with
    /// the entities passed down from ccr_toDel.
    /// </summary>
    internal sealed class RemoveFolderStep : FSharpFunc<Unit, FSharpAsync<int?>> {
        public Tabbles_decl.userData uid;
        public getFoldersInSyncGroupResult folder;
        public tabblesEntities entities;

        internal RemoveFolderStep(Tabbles_decl.userData uid, getFoldersInSyncGroupResult folder, tabblesEntities entities) {
            this.uid = uid;
            this.folder = folder;
            this.entities = entities;
        }

        public override FSharpAsync<int?> Invoke(Unit unitVar) {
            // Both out values start as null; the stored procedure may set either through its ref
            // parameters.
            int? authError = null;
            int? error = null;
            // The folder is identified by its path together with its machine name, both taken from
            // the row that was clicked.
            entities.removeFolderFromSyncGroup(folder.path, folder.machineName, uid.udUserName, uid.udPassword, ref authError, ref error);
            // An authorization failure raises here, before the error code is handed to
            // ShowRemoveFolderError.
            Misc.failIfNoAuth(authError);
            return AsyncPrimitives.MakeAsync<int?>(new NullableIntResult(error));
        }
    }

    /// <summary>
    /// Runs the unit computation first and then the binder on its result; this is the step that
    /// sequences bg() before RemoveFolderStep.
    /// </summary>
    internal sealed class BindNullableIntAsync2 : FSharpFunc<AsyncActivation<int?>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<int?>> binder;

        internal BindNullableIntAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<int?>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<int?> ctxt) {
            return AsyncPrimitives.Bind<int?, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class RemoveFolderComputation : FSharpFunc<Unit, FSharpAsync<int?>> {
        public Tabbles_decl.userData uid;
        public getFoldersInSyncGroupResult folder;
        public tabblesEntities entities;

        internal RemoveFolderComputation(Tabbles_decl.userData uid, getFoldersInSyncGroupResult folder, tabblesEntities entities) {
            this.uid = uid;
            this.folder = folder;
            this.entities = entities;
        }

        /// <summary>
        /// The removal is bound after Tabbles_decl.bg(), so the synchronous entities call
        /// in RemoveFolderStep runs only once that switch has completed, not on the thread that
        /// started the click handler.
        /// </summary>
        public override FSharpAsync<int?> Invoke(Unit unitVar) {
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<int?>> remove = new RemoveFolderStep(uid, folder, entities);
            return AsyncPrimitives.MakeAsync<int?>(new BindNullableIntAsync2(toBackground, remove));
        }
    }

    /// <summary>
    /// Delay defers both the bg() call and the removal until the async runs, instead of performing
    /// them when ccr_toDel applies this function.
    /// </summary>
    internal sealed class DelayRemoveFolder : FSharpFunc<tabblesEntities, FSharpAsync<int?>> {
        public Tabbles_decl.userData uid;
        public getFoldersInSyncGroupResult folder;

        internal DelayRemoveFolder(Tabbles_decl.userData uid, getFoldersInSyncGroupResult folder) {
            this.uid = uid;
            this.folder = folder;
        }

        public override FSharpAsync<int?> Invoke(tabblesEntities entities) {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int?>(new RemoveFolderComputation(uid, folder, entities));
        }
    }

    /// <summary>
    /// Passes DelayRemoveFolder to ccr_toDel. Removal chain: CallRemoveFolderOnDb, ccr_toDel,
    /// DelayRemoveFolder, RemoveFolderComputation, bg(), then RemoveFolderStep, which yields the
    /// error code.
    /// </summary>
    internal sealed class CallRemoveFolderOnDb : FSharpFunc<Unit, FSharpAsync<int?>> {
        public Tabbles_decl.userData uid;
        public getFoldersInSyncGroupResult folder;

        internal CallRemoveFolderOnDb(Tabbles_decl.userData uid, getFoldersInSyncGroupResult folder) {
            this.uid = uid;
            this.folder = folder;
        }

        public override FSharpAsync<int?> Invoke(Unit unitVar) {
            return sqlServerInterop.ccr_toDel<int?>(new DelayRemoveFolder(uid, folder));
        }
    }

    /// <summary>
    /// Completes an async with the unit value, represented by null; it holds no state, so one
    /// Instance is shared.
    /// </summary>
    internal sealed class UnitResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal UnitResult() {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly UnitResult Instance = new UnitResult();
    }

    /// <summary>
    /// Async that returns unit at once; binding it after the panel rebuild makes the whole
    /// continuation finish with unit.
    /// </summary>
    internal sealed class UnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal UnitComputation() {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            return AsyncPrimitives.MakeAsync<Unit>(UnitResult.Instance);
        }

        internal static readonly UnitComputation Instance = new UnitComputation();
    }

    /// <summary>
    /// Runs the panel rebuild first and then UnitComputation on its result.
    /// </summary>
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Maps the removal's error code to the next step. For example, error = 2 fails the first test,
    /// matches the second and shows the not-found message. Only when neither test matches is the
    /// right panel rebuilt.
    /// </summary>
    internal sealed class ShowRemoveFolderError : FSharpFunc<int?, FSharpAsync<Unit>> {
        public wndManageSyncGroups GroupsWindow;

        internal ShowRemoveFolderError(wndManageSyncGroups groupsWindow) {
            this.GroupsWindow = groupsWindow;
        }

        public override FSharpAsync<Unit> Invoke(int? error) {
            // Code 1 shows the youCanOnlyRemoveAFolderIf3 message with the groups window as owner.
            if (Misc.nullEq<int>(error, 1)) {
                MessageBoxUtils.showWithOwner(GroupsWindow, Tabbles_decl.sd(Resource1.youCanOnlyRemoveAFolderIf3), Tabbles_decl.sd(Resource1.error));
                // Zero ends the workflow with unit, so after an error the right panel is not
                // rebuilt.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            if (Misc.nullEq<int>(error, 2)) {
                MessageBoxUtils.showWithOwner(GroupsWindow, Tabbles_decl.sd(Resource1.notFoundGeneric), Tabbles_decl.sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Rebuilds the right panel for the groups window only after a removal that reported
            // neither code 1 nor code 2.
            FSharpAsync<Unit> refresh = onSelectedRuleChangedRebuildRightPanel(GroupsWindow);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep(refresh, UnitComputation.Instance));
        }
    }

    /// <summary>
    /// Feeds the nullable error code from the removal into ShowRemoveFolderError.
    /// </summary>
    internal sealed class BindRemoveFolderResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<int?> computation;
        public FSharpFunc<int?, FSharpAsync<Unit>> binder;

        internal BindRemoveFolderResult(FSharpAsync<int?> computation, FSharpFunc<int?, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, int?>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Links the database removal to its result handling: the delayed CallRemoveFolderOnDb produces
    /// the error code and ShowRemoveFolderError consumes it.
    /// </summary>
    internal sealed class RemoveFolderFromGroupAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups GroupsWindow;
        public Tabbles_decl.userData uid;
        public getFoldersInSyncGroupResult folder;

        internal RemoveFolderFromGroupAsync(wndManageSyncGroups groupsWindow, Tabbles_decl.userData uid, getFoldersInSyncGroupResult folder) {
            this.GroupsWindow = groupsWindow;
            this.uid = uid;
            this.folder = folder;
        }

        /// <summary>
        /// Delay keeps the ccr_toDel call from running until this outer workflow is itself started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            FSharpAsync<int?> remove = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int?>(new CallRemoveFolderOnDb(uid, folder));
            FSharpFunc<int?, FSharpAsync<Unit>> showResult = new ShowRemoveFolderError(GroupsWindow);
            return AsyncPrimitives.MakeAsync<Unit>(new BindRemoveFolderResult(remove, showResult));
        }
    }

    /// <summary>
    /// Click callback for one folder row; it captures the window, credentials and folder when it is
    /// created.
    /// </summary>
    internal sealed class FolderClickHandler {
        public wndManageSyncGroups GroupsWindow;
        public Tabbles_decl.userData uid;
        public getFoldersInSyncGroupResult folder;

        public FolderClickHandler(wndManageSyncGroups groupsWindow, Tabbles_decl.userData uid, getFoldersInSyncGroupResult folder) {
            this.GroupsWindow = groupsWindow;
            this.uid = uid;
            this.folder = folder;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea) {
            // Builds the removal workflow anew on each click, so every click starts its own
            // independent removal.
            FSharpAsync<Unit> removal = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveFolderFromGroupAsync(GroupsWindow, uid, folder));
            // StartImmediate runs the workflow on the calling thread up to its first switch. The
            // wrapper reports exceptions other than cancellation, and no cancellation token is
            // supplied.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(removal), FSharpOption<CancellationToken>.None);
        }
    }

    /// <summary>
    /// Sets the item's icon and appends it to lbFoldersInGroup. It is bound after
    /// Tabbles_decl.disp(), since WPF elements may be changed only from the thread that owns them.
    /// </summary>
    internal sealed class AddFolderItemStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups GroupsWindow;
        public ucFolderInSyncGroup FolderItem;
        public ImageSource Icon;

        internal AddFolderItemStep(wndManageSyncGroups groupsWindow, ucFolderInSyncGroup folderItem, ImageSource icon) {
            this.GroupsWindow = groupsWindow;
            this.FolderItem = folderItem;
            this.Icon = icon;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // The icon is set before the item is added, so the item enters the list with its image
            // already assigned.
            FolderItem.img.Source = Icon;
            GroupsWindow.lbFoldersInGroup.Items.Add(FolderItem);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs the disp() computation first and then AddFolderItemStep on its unit result.
    /// </summary>
    internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation for an icon lookup: it takes the image from the pair and schedules the list
    /// update after Tabbles_decl.disp().
    /// </summary>
    internal sealed class AddFolderItemWithIcon : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> {
        public wndManageSyncGroups GroupsWindow;
        public ucFolderInSyncGroup FolderItem;

        internal AddFolderItemWithIcon(wndManageSyncGroups groupsWindow, ucFolderInSyncGroup folderItem) {
            this.GroupsWindow = groupsWindow;
            this.FolderItem = folderItem;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<ImageSource, bool> iconResult) {
            // Only Item1, the image, is read; the Boolean in the pair has no effect on the steps
            // below.
            ImageSource icon = iconResult.Item1;
            FSharpAsync<Unit> toUiThread = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> addItem = new AddFolderItemStep(GroupsWindow, FolderItem, icon);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync3(toUiThread, addItem));
        }
    }
}
