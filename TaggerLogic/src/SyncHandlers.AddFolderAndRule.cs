/*
 * Handles adding a folder to a sync group from the sync-group management window, as a chain of F#
 * async steps. A click handler starts a delayed async that checks a group is selected, shows a
 * dialog for folder and machine name, and normalizes both. The database call runs inside the
 * function handed to sqlServerInterop.ccr_toDel. After it, the window rebuilds its right panel and
 * may offer to sync the group at once. Each class is a function object holding the values that
 * later steps need, and the AsyncBindStep classes join one async to the next.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using Control = System.Windows.Controls.Control;
using System.Windows;
using System.Windows.Input;
using System.Security.Cryptography;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class SyncHandlers
{
    /// <summary>
    /// Adapts a curried F# function taking sender and then event args to the two-argument shape of
    /// a WPF RoutedEventHandler, so it can be bound as a delegate target.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RoutedEventCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        /// <summary>
        /// InvokeFast applies both arguments in one call where it can, rather than first building
        /// the partial function that takes only the sender.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converts an F# handler function into a RoutedEventHandler for RuntimeHelpers.CreateEvent; it
    /// is needed only when the event is subscribed with an F# function, since AddHandler below is
    /// given ready-made delegates.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory()
        {
        }

        public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(new RoutedEventCallback(callback).Invoke);
        }

        /// <summary>
        /// One shared instance is enough because the factory holds no state.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
    }
    /// <summary>
    /// The add half of the event built by CreateEvent: it subscribes the delegate to the captured
    /// button's Click event.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickAdder : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickAdder(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            // F# unit is represented as null, so returning null means the call completed.
            return null;
        }
    }

    /// <summary>
    /// The remove half paired with ButtonClickAdder, unsubscribing the same delegate from the
    /// captured button's Click event.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickRemover : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickRemover(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// The "..." button: the folder the user picks goes into the folder box.
    /// </summary>
    [Serializable]
    internal sealed class PickFolderClickHandler
    {
        public wndAddPathTranslationRuleItem Window;

        public PickFolderClickHandler(wndAddPathTranslationRuleItem w)
        {
            this.Window = w;
        }

        /// <summary>
        /// The dialog is modal and only an OK result writes the path, so cancelling leaves any text
        /// already typed in the folder box unchanged.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Window.txtFolder.Text = fbd.SelectedPath;
            }
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CloseWindowOkHandler
    {
        public wndAddPathTranslationRuleItem Window;

        public CloseWindowOkHandler(wndAddPathTranslationRuleItem w)
        {
            this.Window = w;
        }
        /// <summary>
        /// In WPF, setting DialogResult on a window opened with ShowDialog ends the dialog and
        /// makes ShowDialog return true, which is the only result the caller treats as
        /// confirmation.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            Window.DialogResult = new bool?(true);
            Window.Close();
        }
    }
    /// <summary>
    /// The final step of the database part: it runs after the Tabbles_decl.bg() async completes and
    /// calls the stored procedure with the captured folder, machine, group name and credentials.
    /// </summary>
    [Serializable]
    internal sealed class AddFolderAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem;

        public string machineName;

        public string folder;

        public Db.tabblesEntities dd;

        [DebuggerNonUserCode]
        internal AddFolderAsync(Tabbles_decl.userData uid, SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem, string machineName, string folder, Db.tabblesEntities dd)
        {
            this.uid = uid;
            this.selectedGroupItem = selectedGroupItem;
            this.machineName = machineName;
            this.folder = folder;
            this.dd = dd;
        }
        /// <summary>
        /// The database call runs synchronously inside Invoke, and the step then returns an already
        /// completed async, so the caller's bind continues at once.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            int? noAuth = null; int? errorCode = null;
            // The noAuth flag is checked first, so an authorization failure raises; a non-zero
            // errorCode then raises as well, so the flow does not report success.
            int returnValue = dd.AddFolderToSyncGroup(folder, machineName, selectedGroupItem.Data.name, uid.udUserName, uid.udPassword, ref noAuth, ref errorCode);
            Misc.failIfNoAuth(noAuth);
            // GetValueOrDefault treats a null errorCode as success; a non-zero value implies
            // HasValue, so errorCode.Value in the message cannot fail.
            if (errorCode.GetValueOrDefault() != 0)
            {
                throw new InvalidOperationException("Adding the folder to the sync group failed with error code " + errorCode.Value + ".");
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    /// <summary>
    /// Runs computation and passes its unit result to binder through AsyncPrimitives.Bind;
    /// AsyncBindStep2, 3 and 4 work the same way but are used at other points in the chain.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep1 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep1(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Deferred body built by AddFolderWithDatabase: the async is created only when the delayed
    /// computation starts, and it holds the database context it was given.
    /// </summary>
    [Serializable]
    internal sealed class DelayedAddFolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem;

        public string machineName;

        public string folder;

        public Db.tabblesEntities dd;

        [DebuggerNonUserCode]
        internal DelayedAddFolder(Tabbles_decl.userData uid, SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem, string machineName, string folder, Db.tabblesEntities dd)
        {
            this.uid = uid;
            this.selectedGroupItem = selectedGroupItem;
            this.machineName = machineName;
            this.folder = folder;
            this.dd = dd;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Whatever Tabbles_decl.bg() does as an async finishes before AddFolderAsync calls the
            // database.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new AddFolderAsync(uid, selectedGroupItem, machineName, folder, dd);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep1(computation, binder));
        }
    }
    /// <summary>
    /// The function given to sqlServerInterop.ccr_toDel, which supplies the Db.tabblesEntities
    /// instance; it wraps the rest of the work in Delay so nothing runs until the resulting async
    /// executes.
    /// </summary>
    [Serializable]
    internal sealed class AddFolderWithDatabase : FSharpFunc<Db.tabblesEntities, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem;

        public string machineName;

        public string folder;

        [DebuggerNonUserCode]
        internal AddFolderWithDatabase(Tabbles_decl.userData uid, SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem, string machineName, string folder)
        {
            this.uid = uid;
            this.selectedGroupItem = selectedGroupItem;
            this.machineName = machineName;
            this.folder = folder;
        }
        public override FSharpAsync<Unit> Invoke(Db.tabblesEntities Database)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DelayedAddFolder(uid, selectedGroupItem, machineName, folder, Database));
        }
    }
    /// <summary>
    /// An async body that succeeds at once with unit; there is one shared instance because it holds
    /// no state.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();
    }
    /// <summary>
    /// The binder after syncGroupNow: it discards that unit result and finishes with unit, so the
    /// sync step ends the chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg11)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync.Instance);
        }

        internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
    }
    [Serializable]
    internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Last step after the panel rebuild: it may ask the user whether to apply the rule now and, on
    /// Yes, runs syncGroupNow for the selected group.
    /// </summary>
    [Serializable]
    internal sealed class ShowApplyRulePromptAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public wndManageSyncGroups ManageGroupsWindow;

        public SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem;

        /// <summary>
        /// The item count of lbFoldersInGroup read by RefreshGroupAfterApply before the rebuild,
        /// not after it.
        /// </summary>
        public int howManyFoldersAreAlreadyInThisGroupBeforeRefresh;

        [DebuggerNonUserCode]
        internal ShowApplyRulePromptAsync(Tabbles_decl.userData uid, wndManageSyncGroups wndg, SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem, int howManyFoldersAreAlreadyInThisGroupBeforeRefresh)
        {
            this.uid = uid;
            this.ManageGroupsWindow = wndg;
            this.selectedGroupItem = selectedGroupItem;
            this.howManyFoldersAreAlreadyInThisGroupBeforeRefresh = howManyFoldersAreAlreadyInThisGroupBeforeRefresh;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg10)
        {
            // The prompt appears only when that list already had at least one item before the
            // rebuild; a count of 0 skips it and ends the chain with Zero.
            if (howManyFoldersAreAlreadyInThisGroupBeforeRefresh > 0)
            {
                // The MessageBox is owned by the management window so it shows above it; any
                // answer other than Yes ends without syncing.
                MessageBoxResult messageBoxResult = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.doYouWantToApplyRuleNow), Tabbles_decl.sd(Resource1.applyRuleNow), ManageGroupsWindow, MessageBoxButton.YesNo, false);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // Syncs by group name, the same name used when the folder was added, so both
                    // steps act on the same group.
                    FSharpAsync<Unit> computation = syncGroupNow(uid, ManageGroupsWindow, selectedGroupItem.Data.name);
                    FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory.Instance;
                    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep2(computation, binder));
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    [Serializable]
    internal sealed class AsyncBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Runs after the folder has been added: it reads the folder count, shows a popup, rebuilds the
    /// right panel, then hands the count to ShowApplyRulePromptAsync.
    /// </summary>
    [Serializable]
    internal sealed class RefreshGroupAfterApply : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public wndManageSyncGroups wndg;

        public SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem;

        [DebuggerNonUserCode]
        internal RefreshGroupAfterApply(Tabbles_decl.userData uid, wndManageSyncGroups wndg, SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem)
        {
            this.uid = uid;
            this.wndg = wndg;
            this.selectedGroupItem = selectedGroupItem;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg9)
        {
            // Read here, before the rebuild that follows, so the count shows how the list stood
            // before this addition; reading it after the rebuild would give a different value.
            int folderCountBeforeRefresh = wndg.lbFoldersInGroup.Items.Count;
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.changesApplied), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
            // The prompt step is bound after this async, so the question appears only once the
            // rebuild has finished.
            FSharpAsync<Unit> computation = onSelectedRuleChangedRebuildRightPanel(wndg);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ShowApplyRulePromptAsync(uid, wndg, selectedGroupItem, folderCountBeforeRefresh);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep3(computation, binder));
        }
    }
    [Serializable]
    internal sealed class AsyncBindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Main body of the add-rule action, started by AddRuleClickHandler on the UI thread; every
    /// early exit returns Zero, so nothing after it runs.
    /// </summary>
    [Serializable]
    internal sealed class AddPathTranslationRuleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public wndManageSyncGroups ManageGroupsWindow;

        [DebuggerNonUserCode]
        internal AddPathTranslationRuleAsync(Tabbles_decl.userData uid, wndManageSyncGroups wndg)
        {
            this.uid = uid;
            this.ManageGroupsWindow = wndg;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // SelectedIndex of -1 means no group is selected; the cast below would otherwise work
            // on a null SelectedItem.
            if (ManageGroupsWindow.lbGroups.SelectedIndex == -1)
            {
                MessageBoxUtils.showWithOwner(ManageGroupsWindow, Tabbles_decl.sd(Resource1.noSyncGroupSelected2), Tabbles_decl.sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The item is read once here and captured by every later step, so a change of
            // selection while the async runs does not change the target group.
            SimpleListItem<Db.getSyncGroupsOfUserResult> selectedGroupItem = (SimpleListItem<Db.getSyncGroupsOfUserResult>)ManageGroupsWindow.lbGroups.SelectedItem;
            wndAddPathTranslationRuleItem wndAddPathTranslationRuleItem = new wndAddPathTranslationRuleItem();
            // Owning the dialog to the management window makes it modal to that window.
            Misc.setOwnerSafe(wndAddPathTranslationRuleItem, ManageGroupsWindow);
            Button element = wndAddPathTranslationRuleItem.btnPickFolder;
            // Wires the "..." button; the add function is given the delegate directly, so
            // RoutedEventHandlerFactory is not used for this subscription.
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickAdder(element), new ButtonClickRemover(element), RoutedEventHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new PickFolderClickHandler(wndAddPathTranslationRuleItem).Invoke));
            element = wndAddPathTranslationRuleItem.btnOk;
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickAdder(element), new ButtonClickRemover(element), RoutedEventHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new CloseWindowOkHandler(wndAddPathTranslationRuleItem).Invoke));
            // ShowDialog blocks until the dialog closes, and only CloseWindowOkHandler sets its
            // result to true.
            bool? flag = wndAddPathTranslationRuleItem.ShowDialog();
            if (Misc.nullableIsTrue(flag))
            {
                string folderText = wndAddPathTranslationRuleItem.txtFolder.Text;
                // A typed machine name is upper-cased, so "pc1" is stored as "PC1";
                // Environment.MachineName is used as returned when the box is blank.
                string machineText = wndAddPathTranslationRuleItem.txtMachineName.Text.ToUpperInvariant();
                // A blank or whitespace-only folder is rejected before normalization, which also
                // makes sure Substring(0, 1) below has a character to read.
                if (string.IsNullOrWhiteSpace(folderText))
                {
                    System.Windows.MessageBox.Show(ManageGroupsWindow, Tabbles_decl.sd(Resource1.invalidFolder), Tabbles_decl.sd(Resource1.error));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                string machineOrDefault; if (string.IsNullOrWhiteSpace(machineText))
                {
                    machineOrDefault = Environment.MachineName;
                }
                else
                {
                    machineOrDefault = machineText;
                }
                string machine = machineOrDefault;
                // Treats one or two characters as a drive: "d" becomes "d:\" and "c:" becomes
                // "c:\"; longer text is kept as typed.
                string rootedFolder; if (folderText.Length == 1)
                {
                    rootedFolder = folderText + ":\\";
                }
                else
                {
                    if (folderText.Length == 2)
                    {
                        rootedFolder = folderText + "\\";
                    }
                    else
                    {
                        rootedFolder = folderText;
                    }
                }
                string str = rootedFolder;
                // Upper-cases only the first character, so "d:\" becomes "D:\" and "c:\data"
                // becomes "C:\data"; the rest keeps its case.
                string capitalized = str.Substring(0, 1).ToUpperInvariant() + str.Substring(1, str.Length - 1);
                // Ensures exactly one trailing backslash is added when missing: "C:\data" becomes
                // "C:\data\" while "D:\" stays as is.
                string withSlash; if (capitalized.EndsWith("\\"))
                {
                    withSlash = capitalized;
                }
                else
                {
                    withSlash = capitalized + "\\";
                }
                string normalizedFolder = withSlash;
                // The database work and the UI refresh are separate asyncs joined by a bind, so
                // the refresh and prompt run only if the add completes without throwing.
                FSharpAsync<Unit> computation = sqlServerInterop.ccr_toDel<Unit>(new AddFolderWithDatabase(uid, selectedGroupItem, machine, normalizedFolder));
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RefreshGroupAfterApply(uid, ManageGroupsWindow, selectedGroupItem);
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep4(computation, binder));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    /// <summary>
    /// Holds the user data and management window for the mouse handler, so each click starts a
    /// fresh add-rule flow with those values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AddRuleClickHandler
    {
        public Tabbles_decl.userData uid;

        public wndManageSyncGroups ManageGroupsWindow;

        public AddRuleClickHandler(Tabbles_decl.userData uid, wndManageSyncGroups wndg)
        {
            this.uid = uid;
            this.ManageGroupsWindow = wndg;
        }
        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddPathTranslationRuleAsync(uid, ManageGroupsWindow));
            // StartImmediate runs the flow on the calling UI thread up to its first asynchronous
            // point, so the selection check and dialog happen inside the click; the computation is
            // first passed through Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Subscribes a MouseButtonEventHandler, such as AddRuleClickHandler.Invoke, to the captured
    /// TextBlock's MouseLeftButtonDown event and returns unit.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftButtonSubscriber : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.TextBlock eventTarget;
        [DebuggerNonUserCode]
        internal MouseLeftButtonSubscriber(System.Windows.Controls.TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }
}
