/*
 * Builds, as a chain of F# async closures, the workflow that refills the window's folder list for
 * the selected sync group. Control enters at DisposeAndRefreshStep, which awaits
 * Tabbles_decl.disp() and then awaits CheckLastCallAsync. It then reads the selected group's
 * folders, awaits CheckLastCallAsync and disp again, clears lbFoldersInGroup and walks the folders
 * one at a time, awaiting CheckLastCallAsync before each. For each folder, a ucFolderInSyncGroup
 * row is filled in and its icon is loaded before AddFolderItemWithIcon receives the row. The Bind*
 * classes only run one async computation and hand its result to the next stage, while Window, uid
 * and myUniqueId are copied unchanged from stage to stage.
 */
using System;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class SyncHandlers {

    /// <summary>
    /// Async step that runs the icon load and passes its image-and-flag tuple to the binder, which
    /// adds the finished row to the window.
    /// </summary>
    internal sealed class IconLoadBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Tuple<ImageSource, bool>> computation;
        public FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder;

        internal IconLoadBinding(FSharpAsync<Tuple<ImageSource, bool>> computation, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind runs computation on the current activation and continues with binder on its result,
        /// so nothing in binder starts before the icon load completes.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Tuple<ImageSource, bool>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the list row for one folder record and then loads its icon; Window, uid and Folder
    /// are captured per folder by FolderLoadStep.
    /// </summary>
    internal sealed class FolderItemSetup : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public Db.getFoldersInSyncGroupResult Folder;

        internal FolderItemSetup(wndManageSyncGroups window, Tabbles_decl.userData uid, Db.getFoldersInSyncGroupResult folder) {
            this.Window = window;
            this.uid = uid;
            this.Folder = folder;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit) {
            // The row is created and its texts are set synchronously when this closure is invoked,
            // before the icon load starts.
            ucFolderInSyncGroup option = new ucFolderInSyncGroup();
            Run runBtnRemove = option.runBtnRemove;
            // Wraps the left-button-down event of the row's runBtnRemove run in an F# event via
            // the add and remove handler classes, then attaches a FolderClickHandler that carries
            // this window, user and folder record.
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                new AddLeftButtonDownHandler(runBtnRemove),
                new RemoveLeftButtonDownHandler(runBtnRemove),
                HandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new FolderClickHandler(Window, uid, Folder).Invoke));
            string path = Folder.path;
            option.runPath.Text = path;
            option.runMachine.Text = Folder.machineName;
            // The file descriptor is built from the folder's path, its machine name and the user's
            // udOrganization, so the icon comes from that folder entry. The result is a tuple of
            // an ImageSource and a bool.
            FSharpAsync<Tuple<ImageSource, bool>> iconLoad = MiscBeforeDb.iconOfFileAux(new Tabbles_decl.fileInDbFormat(Folder.path, Folder.machineName, uid.udOrganization, true), MiscBeforeDb.iconSize.Large, false, false);
            FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> addItem = new AddFolderItemWithIcon(Window, option);
            // The row is handed to AddFolderItemWithIcon only after the icon tuple arrives, so
            // each folder reaches the window already carrying its icon.
            return AsyncPrimitives.MakeAsync<Unit>(new IconLoadBinding(iconLoad, addItem));
        }
    }

    /// <summary>
    /// Runs the CheckLastCallAsync computation and then continues with the FolderItemSetup for one
    /// folder.
    /// </summary>
    internal sealed class BindAfterCleanup : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAfterCleanup(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Loop body applied to each folder record. It gates the work for that folder behind
    /// CheckLastCallAsync, using the same myUniqueId as the rest of the chain.
    /// </summary>
    internal sealed class FolderLoadStep : FSharpFunc<Db.getFoldersInSyncGroupResult, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public long myUniqueId;

        internal FolderLoadStep(wndManageSyncGroups window, Tabbles_decl.userData uid, long myUniqueId) {
            this.Window = window;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<Unit> Invoke(Db.getFoldersInSyncGroupResult f) {
            // The check is built fresh for each folder, so it is awaited again before every row
            // rather than once for the whole list.
            FSharpAsync<Unit> lastCallCheck = CheckLastCallAsync(myUniqueId, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> setup = new FolderItemSetup(Window, uid, f);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterCleanup(lastCallCheck, setup));
        }
    }

    /// <summary>
    /// Final stage of the chain. It empties the folder list and then adds one row per folder record
    /// returned for the group.
    /// </summary>
    internal sealed class ClearAndLoadFolders : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public long myUniqueId;
        public FSharpList<Db.getFoldersInSyncGroupResult> folders;

        internal ClearAndLoadFolders(wndManageSyncGroups window, Tabbles_decl.userData uid, long myUniqueId, FSharpList<Db.getFoldersInSyncGroupResult> folders) {
            this.Window = window;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
            this.folders = folders;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit) {
            // Clearing comes before any row is added, so rows from a previous load never mix with
            // the new ones.
            Window.lbFoldersInGroup.Items.Clear();
            // An empty group still leaves the list cleared. Zero completes the workflow at once
            // with unit.
            if (folders.IsEmpty) {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The async For runs FolderLoadStep for each folder in list order, starting the next
            // folder only after the previous one's icon load and add have completed.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<Db.getFoldersInSyncGroupResult>(folders, new FolderLoadStep(Window, uid, myUniqueId));
        }
    }

    /// <summary>
    /// Runs the Tabbles_decl.disp() computation and then continues with ClearAndLoadFolders.
    /// </summary>
    internal sealed class BindAfterDispose : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAfterDispose(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Carries the fetched folder list across the awaited Tabbles_decl.disp() call so that
    /// ClearAndLoadFolders receives it.
    /// </summary>
    internal sealed class LoadFoldersAfterDispose : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public long myUniqueId;
        public FSharpList<Db.getFoldersInSyncGroupResult> folders;

        internal LoadFoldersAfterDispose(wndManageSyncGroups window, Tabbles_decl.userData uid, long myUniqueId, FSharpList<Db.getFoldersInSyncGroupResult> folders) {
            this.Window = window;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
            this.folders = folders;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit) {
            // A new disp computation is created on each invocation, and the clearing does not
            // start until it completes.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> clearAndLoad = new ClearAndLoadFolders(Window, uid, myUniqueId, folders);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterDispose(dispatch, clearAndLoad));
        }
    }

    /// <summary>
    /// Runs the CheckLastCallAsync computation and then continues with LoadFoldersAfterDispose.
    /// </summary>
    internal sealed class BindAfterLoadFolders : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAfterLoadFolders(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives the folder list fetched for the selected group and awaits CheckLastCallAsync before
    /// the list is shown.
    /// </summary>
    internal sealed class ShowFoldersStep : FSharpFunc<FSharpList<Db.getFoldersInSyncGroupResult>, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public long myUniqueId;

        internal ShowFoldersStep(wndManageSyncGroups window, Tabbles_decl.userData uid, long myUniqueId) {
            this.Window = window;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Db.getFoldersInSyncGroupResult> folders) {
            // The check is awaited after the fetch, so it runs once the list is available and
            // before the window is touched.
            FSharpAsync<Unit> lastCallCheck = CheckLastCallAsync(myUniqueId, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> loadFolders = new LoadFoldersAfterDispose(Window, uid, myUniqueId, folders);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterLoadFolders(lastCallCheck, loadFolders));
        }
    }

    /// <summary>
    /// Runs the folder query and passes the resulting F# list of folder records to ShowFoldersStep.
    /// </summary>
    internal sealed class BindFoldersResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<FSharpList<Db.getFoldersInSyncGroupResult>> computation;
        public FSharpFunc<FSharpList<Db.getFoldersInSyncGroupResult>, FSharpAsync<Unit>> binder;

        internal BindFoldersResult(FSharpAsync<FSharpList<Db.getFoldersInSyncGroupResult>> computation, FSharpFunc<FSharpList<Db.getFoldersInSyncGroupResult>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, FSharpList<Db.getFoldersInSyncGroupResult>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Reads the group selected in lbGroups and starts the query for that group's folders.
    /// </summary>
    internal sealed class LoadSelectedGroupFolders : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public long myUniqueId;

        internal LoadSelectedGroupFolders(wndManageSyncGroups window, Tabbles_decl.userData uid, long myUniqueId) {
            this.Window = window;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit) {
            // SelectedIndex -1 means no group is selected. The folder list is cleared so it does
            // not keep the previous group's folders, and the workflow ends without running a
            // query.
            if (Window.lbGroups.SelectedIndex == -1) {
                Window.lbFoldersInGroup.Items.Clear();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The cast requires every entry in lbGroups to be a SimpleListItem of
            // Db.getSyncGroupsOfUserResult; any other item type throws InvalidCastException here.
            var item = (SimpleListItem<Db.getSyncGroupsOfUserResult>)Window.lbGroups.SelectedItem;
            // Delay defers FoldersInGroupAsync until the bound workflow runs, so no query starts
            // while the chain is only being built.
            FSharpAsync<FSharpList<Db.getFoldersInSyncGroupResult>> list = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Db.getFoldersInSyncGroupResult>>(new FoldersInGroupAsync(uid, item));
            FSharpFunc<FSharpList<Db.getFoldersInSyncGroupResult>, FSharpAsync<Unit>> showFolders = new ShowFoldersStep(Window, uid, myUniqueId);
            return AsyncPrimitives.MakeAsync<Unit>(new BindFoldersResult(list, showFolders));
        }
    }

    /// <summary>
    /// Runs the CheckLastCallAsync computation and then continues with LoadSelectedGroupFolders.
    /// </summary>
    internal sealed class BindAfterRefresh : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAfterRefresh(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Awaits CheckLastCallAsync once before the selection is read and the folders are loaded.
    /// </summary>
    internal sealed class RefreshGroupFoldersStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public long myUniqueId;

        internal RefreshGroupFoldersStep(wndManageSyncGroups window, Tabbles_decl.userData uid, long myUniqueId) {
            this.Window = window;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit) {
            FSharpAsync<Unit> lastCallCheck = CheckLastCallAsync(myUniqueId, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> loadSelected = new LoadSelectedGroupFolders(Window, uid, myUniqueId);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterRefresh(lastCallCheck, loadSelected));
        }
    }

    /// <summary>
    /// Runs the Tabbles_decl.disp() computation and then continues with RefreshGroupFoldersStep.
    /// </summary>
    internal sealed class BindAfterDisposeAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAfterDisposeAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry stage of the refresh chain. It awaits Tabbles_decl.disp() before any later stage reads
    /// the selection.
    /// </summary>
    internal sealed class DisposeAndRefreshStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndManageSyncGroups Window;
        public Tabbles_decl.userData uid;
        public long myUniqueId;

        internal DisposeAndRefreshStep(wndManageSyncGroups window, Tabbles_decl.userData uid, long myUniqueId) {
            this.Window = window;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit) {
            // Both this stage and LoadFoldersAfterDispose await their own disp computation, once
            // before the selection is read and once before the list is cleared.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> refresh = new RefreshGroupFoldersStep(Window, uid, myUniqueId);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAfterDisposeAlt(dispatch, refresh));
        }
    }

    /// <summary>
    /// Exception filter for an async try-with. It turns every exception into a HandleExceptionAsync
    /// workflow.
    /// </summary>
    internal sealed class ExceptionToWorkflow : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
        internal ExceptionToWorkflow() {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception exception) {
            // The result is always Some, so no exception reaching this filter is passed on
            // unhandled.
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleExceptionAsync(exception));
        }

        /// <summary>
        /// A single shared instance is enough because the class holds no state.
        /// </summary>
        internal static readonly ExceptionToWorkflow Instance = new ExceptionToWorkflow();
    }
}
