/*
 * Exposes shared resources from Caching.AppResources, wraps several database and cache operations
 * as deferred F# async computations, and builds and handles the file panel's view menu. Each async
 * entry point returns DefaultAsyncBuilder.Delay over a computation object, so no work starts until
 * the caller runs the result. The menu reads global view settings in Misc and MiscBeforeDb to set
 * each item's checked and enabled state. The compact, date, size and thumbnails handlers change
 * one global setting and call changeFileView. That method swaps the panel's visible container and
 * restarts the panel rebuild on the calling thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    public static Thickness margin_sep => Caching.AppResources.MarginSep;

    /// <summary>
    /// A mutable cell holding an optional function that, given an optional logicalRule and a
    /// userData, yields the async that opens the rules dialog. The cell can hold None, so a reader
    /// has to unwrap the option before calling it, and a write to the cell is seen by every reader
    /// of this property.
    /// </summary>
    public static FSharpRef<FSharpOption<FSharpFunc<FSharpOption<logicalRule>, FSharpFunc<userData, FSharpAsync<Unit>>>>> guiOpenRulesDialog => Caching.AppResources.GuiOpenRulesDialog;

    /// <summary>
    /// Only data is given to the computation object, and Delay builds that object's body lazily.
    /// Misc0.tryFinallyDisp wraps the deferred async, so its effect applies only once the returned
    /// async is started.
    /// </summary>
    public static FSharpAsync<suggestedTabblesComputationResult> computeSuggestedTabblesPart2CalcolaOutmost<a>(FSharpOption<FSharpList<activeTabbleAndData>> fpAts, a workspaceSpecialLogic, sqlServerInterop.suggestedTabblesCalculationOutputIntermediate data)
    {
        return Misc0.tryFinallyDisp(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SuggestedTabblesPart2Computation(data)));
    }

    /// <summary>
    /// The caller's string, flag, tabble list, workspace logic and active-tabble list are captured
    /// into the computation object. Nothing runs until the returned async is started, so the values
    /// in effect are those passed at this call.
    /// </summary>
    public static FSharpAsync<suggestedTabblesComputationResult> computeSuggestedTabblesFromDirectlyAssociatedTabbles2<a>(string debugChiHaChiamato, bool includeTagsOfSubordUsers, FSharpList<phTabble> aksDirectlyAssociatedWithCts, a workspaceSpecialLogic, userData uid, FSharpList<activeTabbleAndData> fpAts)
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SuggestedTabblesFromAssociatedComputation<a>(debugChiHaChiamato, includeTagsOfSubordUsers, aksDirectlyAssociatedWithCts, workspaceSpecialLogic, fpAts));
    }

    /// <summary>
    /// Same deferred pattern as the other suggestion entry points. The option of active tabbles is
    /// forwarded as is, so None reaches the computation unchanged.
    /// </summary>
    public static FSharpAsync<suggestedTabblesComputationResult> computeSuggestedTabblesForWorkspace2(string debugChiHaChiamato, bool includeTagsOfSubordUsers, userData uid, FSharpOption<FSharpList<activeTabbleAndData>> fpAts)
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SuggestedTabblesForWorkspaceComputation(debugChiHaChiamato, includeTagsOfSubordUsers, fpAts));
    }

    /// <summary>
    /// Returns a deferred async that refreshes the global tabble cache. The caller string is only
    /// handed to the operation object, and starting the async twice runs the operation twice.
    /// </summary>
    public static FSharpAsync<Unit> aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni(string debugInfoChiamante)
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RefreshGlobalTabbleCacheOperation(debugInfoChiamante));
    }

    /// <summary>
    /// Deferred rename of a folder shortcut. The new name is passed through without trimming or
    /// emptiness checks here.
    /// </summary>
    public static FSharpAsync<Unit> renameFolderShortcut(logicalFolderShortcut lf, string name)
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RenameFolderShortcutOperation(lf, name));
    }

    /// <summary>
    /// Deferred purge of the given cts. The recalculation callback, the reason value and the
    /// updateFpanels flag are all handed to PurgeCtsOperation, which does the work when the async
    /// is started.
    /// </summary>
    public static FSharpAsync<Unit> dbPurgeCtsWithOrWithoutDescendantsIntelligent_CAREFUL_removesTaggingMadeByOthers(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks, whyAreWeDeletingTheCtFromTheDb why, bool updateFpanels, System.Collections.Generic.IEnumerable<ctInDbFormat> cts)
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PurgeCtsOperation(recalculateSuggestedAndUpdateAks, why, updateFpanels, cts));
    }

    /// <summary>
    /// Picks which container shows files for the current Misc.gFileViewMode, then sets wrap
    /// direction and scrolling. Gallery, compact and very compact use the wrap panel wpFiles. Every
    /// other mode, such as single column, uses the stack panel spFiles.
    /// </summary>
    public static void fpShowCorrectPanel(TaggerLibCSharp.wnd_file_panel fp)
    {
        var assignTmp = Misc.gFileViewMode;
        if (assignTmp.IsFvmGallery || assignTmp.IsFvmCompact || assignTmp.IsFvmVeryCompact)
        {
            TaggerLibCSharp.wnd_file_panel other = fp;
            var children = other.spFiles.Children;
            // Empties the stack panel being hidden, so its old items do not linger behind the wrap
            // panel.
            children.Clear();
            other.wpFiles.Visibility = Visibility.Visible;
            other.spFiles.Visibility = Visibility.Collapsed;
        }
        else
        {
            TaggerLibCSharp.wnd_file_panel other = fp;
            var children = other.wpFiles.Children;
            // Same for the other branch: the wrap panel is cleared before it is collapsed.
            children.Clear();
            other.wpFiles.Visibility = Visibility.Collapsed;
            other.spFiles.Visibility = Visibility.Visible;
        }

        var assignTmp2 = Misc.gFileViewMode;
        // Very compact lays items out top to bottom in columns and scrolls only sideways. Other
        // modes wrap rows left to right and scroll only vertically.
        if (assignTmp2.IsFvmVeryCompact)
        {
            fp.wpFiles.Orientation = Orientation.Vertical;
            fp.svFiles.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            fp.svFiles.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        }
        else
        {
            fp.wpFiles.Orientation = Orientation.Horizontal;
            fp.svFiles.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            fp.svFiles.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }
    }

    /// <summary>
    /// Appends items to me in a fixed order: four view modes, a separator, then display toggles.
    /// The settings are read once, when the menu is filled. Clicking an item changes a global
    /// setting but does not update this menu's checks, so the menu shows the new state only after
    /// it is filled again.
    /// </summary>
    public static void fillFileViewModeMenu<a>(ItemsControl me, TaggerLibCSharp.wnd_file_panel fp, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel)
    {
        var mi = new MenuItem();
        string header = Tabbles_decl.sd(TaggerLibCSharp.Resource1.normal);
        mi.Header = header;
        var assignTmp = Misc.gFileViewMode;
        bool bool1 = assignTmp.IsFvmSingleColumn;
        // The current mode is shown checked and also disabled, so it cannot be chosen again. The
        // same pattern is used for the next three mode items.
        mi.IsChecked = bool1;
        mi.IsEnabled = !bool1;
        mi.Click += new RoutedEventHandler(new NormalItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        var i = me.Items.Add(mi);
        var mi2 = new MenuItem();
        string header2 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.compact);
        mi2.Header = header2;
        var assignTmp2 = Misc.gFileViewMode;
        bool bool2 = assignTmp2.IsFvmCompact;
        mi2.IsChecked = bool2;
        mi2.IsEnabled = !bool2;
        mi2.Click += new RoutedEventHandler(new CompactItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i2 = me.Items.Add(mi2);
        var mi3 = new MenuItem();
        string header3 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.veryCompact);
        mi3.Header = header3;
        var assignTmp3 = Misc.gFileViewMode;
        bool bool3 = assignTmp3.IsFvmVeryCompact;
        mi3.IsChecked = bool3;
        mi3.IsEnabled = !bool3;
        mi3.Click += new RoutedEventHandler(new CompactViewHandler<a>(fp, rebuildFilePanel).Invoke);
        int i3 = me.Items.Add(mi3);
        var mi4 = new MenuItem();
        string header4 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.gallery);
        mi4.Header = header4;
        var assignTmp4 = Misc.gFileViewMode;
        bool bool4 = assignTmp4.IsFvmGallery;
        mi4.IsChecked = bool4;
        mi4.IsEnabled = !bool4;
        mi4.Click += new RoutedEventHandler(new GalleryItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i4 = me.Items.Add(mi4);
        int i5 = me.Items.Add(new Separator());
        var mi5 = new MenuItem();
        string header5 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.groupFoldersBeforeFiles);
        mi5.Header = header5;
        // This toggle stays enabled in every mode and just mirrors the stored flag.
        bool gFoldersBeforeFiles = Misc.gFoldersBeforeFiles;
        mi5.IsChecked = gFoldersBeforeFiles;
        mi5.Click += new RoutedEventHandler(new GroupFoldersItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i6 = me.Items.Add(mi5);
        var mi6 = new MenuItem();
        string header6 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.showTabblesBelowFiles2);
        mi6.Header = header6;
        var assignTmp5 = Misc.gFileViewMode;
        // Outside single column this item always shows unchecked, whatever
        // Misc.gShowTabblesBelowFiles holds. For example, in compact mode with the flag true,
        // IsChecked is still false.
        bool bool5 = assignTmp5.IsFvmSingleColumn ? Misc.gShowTabblesBelowFiles : false;
        mi6.IsChecked = bool5;
        mi6.Click += new RoutedEventHandler(new TabblesBelowItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i7 = me.Items.Add(mi6);
        var mi7 = new MenuItem();
        string header7 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.showFilePath);
        mi7.Header = header7;
        var assignTmp6 = Misc.gFileViewMode;
        // Same rule as the previous toggle, applied to the file path flag.
        bool bool6 = assignTmp6.IsFvmSingleColumn ? Misc.gShowFilePaths : false;
        mi7.IsChecked = bool6;
        mi7.Click += new RoutedEventHandler(new FilePathItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i8 = me.Items.Add(mi7);
        var mi8 = new MenuItem();
        string header8 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.showFileDate);
        mi8.Header = header8;
        var mi9 = mi8;
        var assignTmp7 = Misc.gFileViewMode;
        // Date is disabled in single column and shown checked there. The stored gShowFileDate only
        // affects the checkmark in the other modes.
        mi9.IsEnabled = !assignTmp7.IsFvmSingleColumn;
        var assignTmp8 = Misc.gFileViewMode;
        bool bool7 = assignTmp8.IsFvmSingleColumn ? true : Misc.gShowFileDate;
        mi9.IsChecked = bool7;
        mi9.Click += new RoutedEventHandler(new FileDateItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i9 = me.Items.Add(mi9);
        var mi10 = new MenuItem();
        string header9 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.showFileSize);
        mi10.Header = header9;
        var mi11 = mi10;
        var assignTmp9 = Misc.gFileViewMode;
        // Size follows the same rule as date: disabled in single column and shown checked there.
        mi11.IsEnabled = !assignTmp9.IsFvmSingleColumn;
        var assignTmp10 = Misc.gFileViewMode;
        bool bool8 = assignTmp10.IsFvmSingleColumn ? true : Misc.gShowFileSize;
        mi11.IsChecked = bool8;
        mi11.Click += new RoutedEventHandler(new FileSizeItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i10 = me.Items.Add(mi11);
        var mi12 = new MenuItem();
        string header10 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.showThumbnails);
        mi12.Header = header10;
        // The thumbnails flag is read from MiscBeforeDb, not Misc, and is shown in every mode.
        bool gShowThumbnails = MiscBeforeDb.gShowThumbnails;
        mi12.IsChecked = gShowThumbnails;
        mi12.Click += new RoutedEventHandler(new ThumbnailsItemClickHandler<a>(fp, rebuildFilePanel).Invoke);
        int i11 = me.Items.Add(mi12);
        return;
    }

    /// <summary>
    /// Builds the dialog result from the colour picker and the name box. The name is trimmed, and
    /// an empty result becomes None. For example, "  Work " gives Some "Work", while "   " gives
    /// None.
    /// </summary>
    public static cad_dialog cdd_of_cat_config(TaggerLibCSharp.category_config cat_conf)
    {
        var col = cat_conf.colorPicker.SelectedColor;
        string s = cat_conf.txt_name.Text.Trim();
        string s2 = s;
        var por = string.Equals(s2, "") ? null : FSharpOption<string>.Some(s2);
        return new cad_dialog(col, por);
    }

    /// <summary>
    /// Settable. Assigning replaces the brush in the shared resources for every later reader.
    /// </summary>
    public static System.Windows.Media.SolidColorBrush gScbBgTreeItemMouseOver { get => Caching.AppResources.ScbBgTreeItemMouseOver; set => Caching.AppResources.ScbBgTreeItemMouseOver = value; }

    public static System.Windows.Media.SolidColorBrush gScbTransparent { get => Caching.AppResources.ScbTransparent; set => Caching.AppResources.ScbTransparent = value; }

    public static Microsoft.FSharp.Collections.FSharpList<string> suffissiDirsAssociateAiFileHtm => Caching.AppResources.SuffissiDirsAssociateAiFileHtm;

    /// <summary>
    /// Applies a change of the file view chosen in the menu, then redraws the panel.
    /// </summary>
    internal static void changeFileView<a>(TaggerLibCSharp.wnd_file_panel fp, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel, Action change)
    {
        // The change runs first, so that fpShowCorrectPanel and the rebuild both see the new
        // setting.
        change();
        fpShowCorrectPanel(fp);
        // InvokeFast applies the curried rebuild function in one call. It passes
        // Fpr_recalc_files_no, false, the panel, and null, which is None for the option argument.
        FSharpAsync<Unit> rebuild = FSharpFunc<Misc.file_panel_rebuild_option, bool>.InvokeFast(rebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_no, false, fp, null);
        // StartImmediate begins on the current thread, here the UI thread of the click. The
        // rebuild is wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled, and the null
        // argument means no cancellation token is given.
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(rebuild), null);
    }

    /// <summary>
    /// Click target for the normal view item. Unlike the handlers that follow, it does not call
    /// changeFileView; it starts a deferred ToggleFilePanelClosure with the same panel and rebuild
    /// function.
    /// </summary>
    internal sealed class NormalItemClickHandler<a>
    {
        /// <summary>
        /// Both fields are stored at menu build time, so that Invoke, which runs later on click,
        /// can reach the panel and the rebuild function.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel;

        public NormalItemClickHandler(TaggerLibCSharp.wnd_file_panel fp, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.fp = fp;
            this.rebuildFilePanel = rebuildFilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay builds the closure's body lazily, and StartImmediate below starts it on the
            // clicking thread.
            FSharpAsync<Unit> normal = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ToggleFilePanelClosure<a>(fp, rebuildFilePanel));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(normal), null);
        }
    }

    /// <summary>
    /// Click target that switches the global view mode to compact.
    /// </summary>
    internal sealed class CompactItemClickHandler<a>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel;

        public CompactItemClickHandler(TaggerLibCSharp.wnd_file_panel fp, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.fp = fp;
            this.rebuildFilePanel = rebuildFilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // This sets the mode outright, so clicking while already in compact still redraws the
            // panel. The menu normally prevents that by disabling the current mode's item.
            changeFileView(fp, rebuildFilePanel, () => Misc.gFileViewMode = Misc.file_view_mode.FvmCompact);
        }
    }

    /// <summary>
    /// Click target that flips Misc.gShowFileDate. The date item is disabled in single column, so
    /// this handler's effect is visible only in the other modes.
    /// </summary>
    internal sealed class FileDateItemClickHandler<a>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel;

        public FileDateItemClickHandler(TaggerLibCSharp.wnd_file_panel fp, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.fp = fp;
            this.rebuildFilePanel = rebuildFilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // The flag is negated from its current global value, not from the menu's checkmark, so
            // a second click restores the first value.
            changeFileView(fp, rebuildFilePanel, () => Misc.gShowFileDate = !Misc.gShowFileDate);
        }
    }

    /// <summary>
    /// Click target that flips Misc.gShowFileSize, with the same enabling rule as the date item.
    /// </summary>
    internal sealed class FileSizeItemClickHandler<a>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel;

        public FileSizeItemClickHandler(TaggerLibCSharp.wnd_file_panel fp, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.fp = fp;
            this.rebuildFilePanel = rebuildFilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            changeFileView(fp, rebuildFilePanel, () => Misc.gShowFileSize = !Misc.gShowFileSize);
        }
    }

    /// <summary>
    /// Click target that flips MiscBeforeDb.gShowThumbnails. That is the same flag the menu reads
    /// for this item's checkmark.
    /// </summary>
    internal sealed class ThumbnailsItemClickHandler<a>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel;

        public ThumbnailsItemClickHandler(TaggerLibCSharp.wnd_file_panel fp, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.fp = fp;
            this.rebuildFilePanel = rebuildFilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // The panel is rebuilt with Fpr_recalc_files_no, as in every changeFileView call.
            changeFileView(fp, rebuildFilePanel, () => MiscBeforeDb.gShowThumbnails = !MiscBeforeDb.gShowThumbnails);
        }
    }
}
