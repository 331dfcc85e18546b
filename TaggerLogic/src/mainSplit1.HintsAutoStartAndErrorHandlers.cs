using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Win32;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

/// <summary>
/// Functions, values and closures of mainSplit1 that no file held, written from their callers.
/// </summary>
public static partial class mainSplit1
{
    /// <summary>
    /// The hints shown the first time the user clicks a tabble, a folder tabble or the navigator
    /// arrow; true until the hint has been shown (the saved value is loaded at start-up).
    /// </summary>
    public static bool g_never_clicked_on_folder_tabble { get; set; } = true;

    public static bool g_never_clicked_on_navigator_arrow { get; set; } = true;

    public static bool g_never_clicked_on_tabble { get; set; } = true;

    /// <summary>
    /// Until this time the one-click tagging popups stay off; None while they are on.
    /// </summary>
    public static FSharpOption<DateTime> gDisableOneClickPopupsUntil { get; set; } = null;

    /// <summary>
    /// Whether the Explorer context menu of the program shows its commands grouped in one submenu.
    /// </summary>
    public static FSharpAsync<Unit> setContextMenuGrouped(bool grouped, Window owner) =>
        DefaultAsyncBuilder.Delay<Unit>(new SetGroupedMenuAsync(grouped, owner));

    /// <summary>
    /// Removes the entry that starts the program with Windows; a missing entry is no error. The
    /// callback runs once the entry is gone.
    /// </summary>
    public static void unregisterAutoStart(FSharpFunc<Unit, Unit> onRemoved)
    {
        RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
        rkApp.DeleteValue("Tabbles", false);
        rkApp.Close();
        onRemoved.Invoke(null);
    }

    /// <summary>
    /// Runs code_to_execute on the files when all of them exist; otherwise the missing ones (the
    /// "shadow files") go to the dialog that displays and solves them.
    /// </summary>
    public static FSharpAsync<Unit> wrapper_file_inesistenti(FSharpOption<wnd_file_panel> fp, FSharpList<Tabbles_decl.fileInDbFormat> files, FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> code_to_execute, FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles) =>
        DefaultAsyncBuilder.Delay<Unit>(new ShadowFilesDeferred(files, code_to_execute, showDialogWhichDisplaysAndSolvesShadowFiles));

    /// <summary>
    /// The files of the list that are not on disk, in the order of the list.
    /// </summary>
    internal static FSharpAsync<FSharpList<Tabbles_decl.fileInDbFormat>> MissingFiles(FSharpList<Tabbles_decl.fileInDbFormat> files)
    {
        if (files.IsEmpty)
        {
            return DefaultAsyncBuilder.Return(FSharpList<Tabbles_decl.fileInDbFormat>.Empty);
        }
        Tabbles_decl.fileInDbFormat fi = files.Head;
        FSharpAsync<bool> exists = fi.fiIsDir ? DriveLogger.directoryExists(fi.fiPath) : DriveLogger.fileExists(fi.fiPath);
        return DefaultAsyncBuilder.Bind(exists, FSharpFunc<bool, FSharpAsync<FSharpList<Tabbles_decl.fileInDbFormat>>>.FromConverter(found =>
            DefaultAsyncBuilder.Bind(MissingFiles(files.Tail), FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<FSharpList<Tabbles_decl.fileInDbFormat>>>.FromConverter(rest =>
                DefaultAsyncBuilder.Return(found ? rest : FSharpList<Tabbles_decl.fileInDbFormat>.Cons(fi, rest))))));
    }

    internal sealed partial class ShadowFilesDeferred
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<FSharpList<Tabbles_decl.fileInDbFormat>> computation = MissingFiles(files);
            FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> binder = new ShadowFilesGate(files, code_to_execute, showDialogWhichDisplaysAndSolvesShadowFiles);
            return AsyncPrimitives.MakeAsync(new BindShadowFileList(computation, binder));
        }
    }

    /// <summary>
    /// The row i of the applied-rules window belongs to the rule.
    /// </summary>
    internal sealed partial class AppliedRuleFilter
    {
        public override bool Invoke(int i)
        {
            ucRuleListItem item = MiscAfterDb.gWndAppliedRules.lbRules.Items[i] as ucRuleListItem;
            return item != null && item.AppliedRule != null
                && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(item.AppliedRule.Value, AppliedRule);
        }
    }

    /// <summary>
    /// Removes the rows of the applied rule from the applied-rules window and adds the rule again
    /// on top, with a fresh icon.
    /// </summary>
    internal static FSharpAsync<Unit> ReAddAppliedRuleOnTop(Tabbles_decl.appliedRuleGrouped ar, Unit unitVar) =>
        DefaultAsyncBuilder.Delay<Unit>(new CollectRemovalIndices(ar));

    /// <summary>
    /// An entry that could not be added to the applied-rules window is logged and left out.
    /// </summary>
    internal static FSharpAsync<Unit> HandleRuleItemException(ucRuleListItem newItem, Exception x)
    {
        myLog.logPrint("error adding an entry to the applied rules window: " + Tabbles_decl.stringOfException(x), null, false);
        return DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// A failed update check is logged; when the user asked for it, a popup says so.
    /// </summary>
    internal static FSharpAsync<Unit> HandleUpdateCheckException(bool initiatedManually, Exception x)
    {
        myLog.logPrint("error checking for update: " + Tabbles_decl.stringOfException(x), null, false);
        if (initiatedManually)
        {
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.error), x.Message, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
        }
        return DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// What is sent to the update service to ask for the newest version: the version running.
    /// </summary>
    internal static object buildInputGetNewVersion() => myLog.code_version();

    /// <summary>
    /// An image that could not be decoded leaves no image.
    /// </summary>
    internal static FSharpAsync<FSharpOption<BitmapImage>> NoImageOnDecodeError(Exception x) =>
        AsyncPrimitives.MakeAsync(new BitmapValueContinuation(null));

    /// <summary>
    /// A thumbnail that could not be loaded leaves no image.
    /// </summary>
    internal static FSharpAsync<FSharpOption<BitmapImage>> NoImageOnThumbnailError(Exception x) =>
        AsyncPrimitives.MakeAsync(new FallbackImageResult(null));

    internal sealed partial class BitmapValueContinuation
    {
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<BitmapImage>> ctxt) =>
            AsyncActivation<FSharpOption<BitmapImage>>.Success(ctxt, value);
    }

    internal sealed partial class FallbackImageResult
    {
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<BitmapImage>> ctxt) =>
            AsyncActivation<FSharpOption<BitmapImage>>.Success(ctxt, value);
    }

    /// <summary>
    /// Decodes the image in the stream, which is disposed once the image is read.
    /// </summary>
    public static FSharpAsync<FSharpOption<BitmapImage>> icon_from_memorystream<TPayload>(MemoryStream ms, int wt, TPayload dp) =>
        DefaultAsyncBuilder.TryFinally(DefaultAsyncBuilder.Delay(new DisposeThenDecodeBitmap(ms, wt)),
            FSharpFunc<Unit, Unit>.FromConverter(u => { ms.Dispose(); return null; }));

    /// <summary>
    /// Writing to the registry was refused: the user is told; any other error goes on.
    /// </summary>
    internal static FSharpAsync<Unit> HandleRegistryWriteException(Window owner, Exception x)
    {
        if (x is UnauthorizedAccessException || x is System.Security.SecurityException)
        {
            return DefaultAsyncBuilder.Delay(new ShowRegistryError(owner));
        }
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
        return null;
    }

    /// <summary>
    /// A folder that could not be created is reported in a popup.
    /// </summary>
    internal static FSharpAsync<Unit> ShowCreateFolderError(Exception x)
    {
        popup.showPopupNoLists(Tabbles_decl.sd(Resource1.error), x.Message, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
        return DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Asks for a name and creates that folder in the folder that the panel shows; without a
    /// folder among the panel's active tabbles there is nowhere to create it.
    /// </summary>
    internal sealed partial class FilePanelAsyncHolder
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            string folder = null;
            foreach (Tabbles_decl.activeTabbleAndData at in FilePanel.ats)
            {
                Tabbles_decl.phTabble.PhysicalSetCase pts = at.atdAt.CurrentTab as Tabbles_decl.phTabble.PhysicalSetCase;
                if (pts != null && pts.Item is Tabbles_decl.physicalTabbleSet.PtsFolder)
                {
                    folder = ((Tabbles_decl.physicalTabbleSet.PtsFolder)pts.Item).Item.lfPath;
                }
            }
            if (folder == null)
            {
                return DefaultAsyncBuilder.Zero();
            }
            wnd_rename_file wnd = new wnd_rename_file();
            wnd.Owner = FilePanel;
            wnd.KeyDown += new EnterKeyCloser(wnd).Invoke;
            wnd.btnOk.Click += new DialogConfirmHandler(wnd).Invoke;
            bool? ok = wnd.ShowDialog();
            string name = wnd.txt_name.Text.Trim();
            if (ok != true || name == "")
            {
                return DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> create = DefaultAsyncBuilder.Delay(new DirectoryCreator(Path.Combine(folder, name)));
            return AsyncPrimitives.MakeAsync(new TryWithAsyncRunner(create));
        }
    }

    /// <summary>
    /// The action of the export error popups: clicking them does nothing more.
    /// </summary>
    internal sealed class ErrorPopupCallback : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ErrorPopupCallback Instance = new ErrorPopupCallback();

        public override FSharpAsync<Unit> Invoke(Unit a) => Misc.noActionA();
    }

    internal sealed class DirectoryMissingCallback : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly DirectoryMissingCallback Instance = new DirectoryMissingCallback();

        public override FSharpAsync<Unit> Invoke(Unit a) => Misc.noActionA();
    }

    /// <summary>
    /// A save that failed reports false.
    /// </summary>
    internal sealed class UnauthorizedCallback : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly UnauthorizedCallback Instance = new UnauthorizedCallback();

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncActivation<bool>.Success(ctxt, false);
    }

    internal sealed class ExportFailureCallback : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly ExportFailureCallback Instance = new ExportFailureCallback();

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncActivation<bool>.Success(ctxt, false);
    }

    internal sealed class ExportLogCallback : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly ExportLogCallback Instance = new ExportLogCallback();

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncActivation<bool>.Success(ctxt, false);
    }

    /// <summary>
    /// When the registry cannot be read, the menus count as grouped, as they are by default.
    /// </summary>
    internal sealed class MenuGroupingCallback : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly MenuGroupingCallback Instance = new MenuGroupingCallback();

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncActivation<bool>.Success(ctxt, true);
    }

    /// <summary>
    /// Saves what the program keeps of the session (the settings read back at start-up and the
    /// configuration file) unless saving was turned off after an error; true when it saved. A
    /// failed save of the configuration is only logged; the other errors go to
    /// HandleExportException.
    /// </summary>
    internal sealed class SaveDbComputation : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpOption<Tabbles_decl.userData> ud;

        internal SaveDbComputation(FSharpOption<Tabbles_decl.userData> ud)
        {
            this.ud = ud;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            if (Misc.g_disable_db_saving_due_to_error)
            {
                return DefaultAsyncBuilder.Return(false);
            }
            // The settings that the start-up reads back (Tabbles_logic.StartupSettingsLoad), each under its name.
            configFile.saveVar(MiscAfterDb2.g_file_sort_mode, "g_file_sort_mode");
            configFile.saveVar(Misc.gFileViewMode, "gViewModeFiles7");
            configFile.saveVar(g_text_with_tabbles_visible, "g_text_with_tabbles_visible");
            configFile.saveVar(g_show_text_in_nucleus, "g_show_text_in_nucleus");
            configFile.saveVar(g_never_clicked_on_folder_tabble, "g_never_clicked_on_folder_tabble");
            configFile.saveVar(g_never_clicked_on_tabble, "g_never_clicked_on_tabble");
            configFile.saveVar(g_never_clicked_on_navigator_arrow, "g_never_clicked_on_navigator_arrow");
            configFile.saveVarOption(MiscAfterDb2.g_last_check_for_new_version, "g_last_check_for_new_version");
            FSharpAsync<Unit> save = DefaultAsyncBuilder.TryWith(configFile.saveBlocking(ud), FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(LogConfigSaveError));
            FSharpAsync<bool> saved = DefaultAsyncBuilder.Bind(save, FSharpFunc<Unit, FSharpAsync<bool>>.FromConverter(u => DefaultAsyncBuilder.Return(true)));
            return DefaultAsyncBuilder.TryWith(saved, FSharpFunc<Exception, FSharpAsync<bool>>.FromConverter(HandleExportException));
        }
    }

    internal sealed class AutoStartCallback : FSharpFunc<Unit, Unit>
    {
        internal static readonly AutoStartCallback Instance = new AutoStartCallback();

        public override Unit Invoke(Unit a)
        {
            myLog.logPrint("unregistered for autostart with Windows", null, false);
            return null;
        }
    }

    /// <summary>
    /// Turns the one-click tagging popups off for an hour.
    /// </summary>
    internal sealed class DisablePopupsCallback : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly DisablePopupsCallback Instance = new DisablePopupsCallback();

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            gDisableOneClickPopupsUntil = FSharpOption<DateTime>.Some(DateTime.Now.AddHours(1.0));
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Closes every file panel.
    /// </summary>
    internal sealed class CloseAllFpsCallback : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly CloseAllFpsCallback Instance = new CloseAllFpsCallback();

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            FSharpList<wnd_file_panel> fps = Misc.g_fps;
            Misc.g_fps = FSharpList<wnd_file_panel>.Empty;
            foreach (wnd_file_panel fp in fps)
            {
                fp.Close();
            }
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Fills and opens the options (Tools) menu of a file panel: new window and closing every
    /// panel, then mainRec's item handlers. Headers the resources don't hold are plain English.
    /// </summary>
    internal sealed class OpenOptionsMenuComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public MenuItem me;
        public wnd_file_panel fp;
        public FSharpFunc<Unit, FSharpAsync<Unit>> closeAllFps;
        public FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> createOrActivateFp;
        public Tabbles_decl.userData uid;

        internal OpenOptionsMenuComputation(MenuItem me, wnd_file_panel fp, FSharpFunc<Unit, FSharpAsync<Unit>> closeAllFps, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> createOrActivateFp, Tabbles_decl.userData uid)
        {
            this.me = me;
            this.fp = fp;
            this.closeAllFps = closeAllFps;
            this.createOrActivateFp = createOrActivateFp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            me.Items.Clear();
            toolsItem(me, Tabbles_decl.sd(Resource1.newWindow)).Click += new RoutedEventHandler(new AsyncClickHandler<Tabbles_decl.userData>(createOrActivateFp, uid).Invoke);
            toolsItem(me, "Close all windows").Click += new RoutedEventHandler(new AsyncClickHandler<Unit>(closeAllFps, null).Invoke);
            me.Items.Add(new Separator());
            MenuItem mi = toolsItem(me, Tabbles_decl.sd(Resource1.quick_open_tabbles_shortc2));
            onClick(new mainRec.ClickSubscriber3(mi), new mainRec.ClickUnsubscriber3(mi), mainRec.CallbackRoutedHandlerFactory3.Instance, new mainRec.QuickOpenClickHandler(fp, uid).Invoke);
            mi = toolsItem(me, Tabbles_decl.sd(Resource1.search_tabbles_2));
            onClick(new mainRec.ClickSubscriber4(mi), new mainRec.ClickUnsubscriber4(mi), mainRec.CallbackRoutedHandlerFactory4.Instance, mainRec.GlobalSearchClickHandler.Invoke);
            mi = toolsItem(me, "Add a bookmark");
            onClick(new mainRec.ClickSubscriber5(mi), new mainRec.ClickUnsubscriber5(mi), mainRec.CallbackRoutedHandlerFactory5.Instance, new mainRec.AddBookmarkClickHandler(fp).Invoke);
            mi = toolsItem(me, "Tagging rules");
            onClick(new mainRec.ClickSubscriber6(mi), new mainRec.ClickUnsubscriber6(mi), mainRec.CallbackRoutedHandlerFactory6.Instance, new mainRec.RulesDialogClickHandler(uid).Invoke);
            toolsItem(me, "Folders excluded from automatic tagging").Click += new RoutedEventHandler(new AsyncClickHandler<Tabbles_decl.userData>(FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>.FromConverter(u => MiscAfterDb.foldersToExclude.showWindow(fp, closeAllFps, createOrActivateFp, u)), uid).Invoke);
            mi = toolsItem(me, "Create tags from a list");
            onClick(new mainRec.MenuItemClickAdder(mi), new mainRec.MenuItemClickRemover(mi), mainRec.MenuHandlerFactory.Instance, new mainRec.CreateTagsDialogState(fp, uid).Invoke);
            me.Items.Add(new Separator());
            mi = toolsItem(me, "Wizard");
            onClick(new mainRec.MenuClickAttacherB(mi), new mainRec.MenuClickDetacherB(mi), mainRec.CallbackToHandlerConverterC.Instance, new mainRec.WizardOpenHandler(fp).Invoke);
            mi = toolsItem(me, "Reactivate hints and confirmations");
            onClick(new mainRec.MenuClickAttacherD(mi), new mainRec.MenuClickDetacherD(mi), mainRec.CallbackToHandlerConverterE.Instance, new mainRec.HintsReenableHandler(fp).Invoke);
            me.Items.Add(new Separator());
            mi = toolsItem(me, "Register");
            onClick(new mainRec.MenuClickAttacher(mi), new mainRec.MenuClickDetacher(mi), mainRec.CallbackToHandlerConverter.Instance, mainRec.RegisterWindowHandler.Invoke);
            mi = toolsItem(me, "Check for updates");
            onClick(new mainRec.MenuClickSubscriber(mi), new mainRec.MenuClickUnsubscriber(mi), mainRec.CallbackToHandlerConverterB.Instance, new mainRec.StartupUpdateHandler(fp).Invoke);
            me.Items.Add(new Separator());
            mi = toolsItem(me, "Manual");
            onClick(new mainRec.MenuClickAttacherC(mi), new mainRec.MenuClickDetacherC(mi), mainRec.CallbackToHandlerConverterD.Instance, mainRec.ManualOpenHandler.Invoke);
            mi = toolsItem(me, "Forum");
            onClick(new mainRec.MenuClickAttacherE(mi), new mainRec.MenuClickDetacherE(mi), mainRec.RoutedHandlerFactory.Instance, mainRec.ForumLinkOpener.Invoke);
            mi = toolsItem(me, "Home page");
            onClick(new mainRec.ClickSubscriber22(mi), new mainRec.ClickUnsubscriber22(mi), mainRec.CallbackRoutedHandlerFactory2.Instance, mainRec.HomepageOpener.Invoke);
            mi = toolsItem(me, "Report a bug");
            onClick(new mainRec.ClickSubscriber2(mi), new mainRec.ClickUnsubscriber2(mi), mainRec.CallbackRoutedHandlerFactory.Instance, mainRec.BugMailOpener.Invoke);
            mi = toolsItem(me, "About");
            onClick(new mainRec.MenuItemClickAttacher(mi), new mainRec.MenuItemClickDetacher(mi), mainRec.RoutedEventHandlerFactoryFour.Instance, mainRec.AboutBoxHandler.Invoke);
            me.IsSubmenuOpen = true;
            return DefaultAsyncBuilder.Zero();
        }

        private static MenuItem toolsItem(MenuItem me, string header)
        {
            MenuItem mi = new MenuItem { Header = header };
            me.Items.Add(mi);
            return mi;
        }

        private static void onClick(FSharpFunc<RoutedEventHandler, Unit> add, FSharpFunc<RoutedEventHandler, Unit> remove, FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> factory, RoutedEventHandler handler)
        {
            ((IDelegateEvent<RoutedEventHandler>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(add, remove, factory)).AddHandler(handler);
        }
    }

    /// <summary>
    /// A menu item that starts f arg on the UI thread, showing any failure but a cancel.
    /// </summary>
    internal sealed class AsyncClickHandler<T>
    {
        public FSharpFunc<T, FSharpAsync<Unit>> f;
        public T arg;

        internal AsyncClickHandler(FSharpFunc<T, FSharpAsync<Unit>> f, T arg)
        {
            this.f = f;
            this.arg = arg;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => f.Invoke(arg)))), null);
        }
    }

    /// <summary>
    /// Fills the colour editor (the panel of the new-colour and edit-colour dialogs) with the
    /// colour and the name given: the picker shows the colour, the name box the name, or stays
    /// empty when the colour has none. The owner is the window the dialog opens over; the picker
    /// is part of the panel itself, so nothing else needs it.
    /// </summary>
    public static void init_cat_conf<T>(category_config cc, MiscAfterDb.cad_dialog data, T owner)
    {
        cc.colorPicker.SelectedColor = data.Color;
        cc.txt_name.Text = data.Name == null ? "" : data.Name.Value;
        cc.txt_name.SelectAll();
        cc.txt_name.Focus();
    }
}
