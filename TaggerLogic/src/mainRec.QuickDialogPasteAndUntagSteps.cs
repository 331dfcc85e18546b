using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Windows.Controls;
using TaggerLibCSharp;

/// <summary>
/// The parts of mainRec (for the later mainRec files and the odd copies) that no file held.
/// </summary>
public static partial class mainRec
{
    // ---- quick open dialog size ----

    [Serializable]
    internal sealed class QuickSizeChangedAdder : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public wnd_quick_combine wnd;

        [DebuggerNonUserCode]
        internal QuickSizeChangedAdder(wnd_quick_combine wnd)
        {
            this.wnd = wnd;
        }

        public override Unit Invoke(SizeChangedEventHandler eventDelegate)
        {
            wnd.SizeChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class QuickSizeChangedRemover : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public wnd_quick_combine wnd;

        [DebuggerNonUserCode]
        internal QuickSizeChangedRemover(wnd_quick_combine wnd)
        {
            this.wnd = wnd;
        }

        public override Unit Invoke(SizeChangedEventHandler eventDelegate)
        {
            wnd.SizeChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Keeps the quick open dialog's size in g_size_quick_open, which the dialog reads back the
    /// next time it opens.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class QuickSizeChangedRecorder
    {
        public wnd_quick_combine wnd;

        public QuickSizeChangedRecorder(wnd_quick_combine wnd)
        {
            this.wnd = wnd;
        }

        internal void Invoke(object s, SizeChangedEventArgs ea)
        {
            Misc.g_size_quick_open.contents = new Size(wnd.ActualWidth, wnd.ActualHeight);
        }
    }

    /// <summary>
    /// What follows the flat ordering of the quick open dialog's tags: nothing; the rebuild is
    /// bound after it by QuickCombineState's caller.
    /// </summary>
    internal static class OrderedTabblesContinuation { internal static readonly EmptyAsyncFactory Instance = EmptyAsyncFactory.Instance; }

    // ---- quick open dialog, text changed ----

    /// <summary>
    /// What follows the rebuild of the quick dialog's list on a keystroke: nothing more.
    /// </summary>
    internal static class RebuildListContinuation { internal static readonly EmptyAsyncFactory ContinuationInstance = EmptyAsyncFactory.Instance; }

    // ---- paste from the clipboard onto tabbles ----

    /// <summary>
    /// The files and folders the user copied to the clipboard, as items (Some), or None when the
    /// clipboard holds no file list; the tabbles' own clipboard is pasted then.
    /// </summary>
    [Serializable]
    internal sealed class GetSelectedFilesFunc : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal GetSelectedFilesFunc(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            if (!Clipboard.ContainsData(DataFormats.FileDrop))
            {
                return async.Return<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>(null);
            }
            string[] paths = (string[])Clipboard.GetData(DataFormats.FileDrop);
            FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> cts = Misc.execTasks(ListModule.Map(new mainSplit3.DelayedDirectoryCheck(uid), ArrayModule.ToList(paths)));
            return async.Bind(cts, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>>>.FromConverter(
                l => async.Return(FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>.Some(l))));
        }
    }

    /// <summary>
    /// Tags the files taken from the clipboard with the tabbles. When none of them could be made
    /// into an item (a detached disk), the user is told and nothing is tagged.
    /// </summary>
    internal static FSharpAsync<Unit> PasteOnSelectedFiles(FSharpList<Tabbles_decl.phTabble> aks, Tabbles_decl.userData uid, FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>> cts, Unit unitVar)
    {
        if (!cts.Value.IsEmpty)
        {
            return onCtsDroppedOnAtomsOrVicev(cts.Value, aks, uid);
        }
        popup.showPopup(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.diskDetachedOperationNotCompleted), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    // ---- quick dialog tree search ----

    /// <summary>
    /// An error while the quick dialog's tree is searched is shown to the user over the dialog.
    /// </summary>
    internal static FSharpAsync<Unit> HandleDialogExceptionAsync(Window dialog_win, Exception x)
    {
        TaggerLibCSharp.MessageBox.Show(x.Message, Tabbles_decl.sd(Resource1.error), dialog_win, MessageBoxButton.OK, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    // ---- untag and popup (mainRec_from_from_FSharp.cs) ----

    /// <summary>
    /// Last step of untagCtsMaybeRecursiveAndPopup, once the open panels are refreshed: when the
    /// untag went through, the user is told how many items lost tags (the files, and the items of
    /// the folders that were untagged); when one item alone lost tags, the popup names it with its
    /// icon and the tags it still has (TagListPopupHandler). Refusals were already told by
    /// PermissionPopupHandler.
    /// </summary>
    [Serializable]
    internal sealed class UntagPanelsBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.phTag> akStrL;
        public FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles;
        public dbFunctionsWithTransactions.untagResultSingleFile resFile;

        [DebuggerNonUserCode]
        internal UntagPanelsBody(FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<Tabbles_decl.ctInDbFormat> foldersThatDecreasedTabbles, dbFunctionsWithTransactions.untagResultSingleFile resFile)
        {
            this.akStrL = akStrL;
            this.foldersThatDecreasedTabbles = foldersThatDecreasedTabbles;
            this.resFile = resFile;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (resFile is dbFunctionsWithTransactions.untagResultSingleFile.UrOk ok)
            {
                FSharpList<Tabbles_decl.ctInDbFormat> untagged = ListModule.Append(ok.Item, foldersThatDecreasedTabbles);
                if (untagged.Length == 1)
                {
                    FSharpAsync<FSharpList<Tabbles_decl.phTag>> tags = dbFunctionsWithTransactions.getTagsOfCtsMerged("untagCtsMaybeRecursiveAndPopup", untagged);
                    return AsyncPrimitives.MakeAsync<Unit>(new BindTagListAsync(tags, new TagListPopupHandler(akStrL, untagged.Head)));
                }
                int howMany = untagged.Length;
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.completed), Tabbles_decl.sd(Resource1.untag) + " " + howMany, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    // ---- image viewer ----

    /// <summary>
    /// After ShowImageViewerStep made the viewer window: back on the UI thread, which owns the
    /// window, its Next button is connected, the item's picture is put in it and the window is
    /// shown.
    /// </summary>
    [Serializable]
    internal sealed class ShowImageViewerContinuation<f> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item FileItem;
        public wnd_file_panel FilePanel;
        public FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<System.Windows.Controls.DockPanel, FSharpFunc<System.Windows.Controls.ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;
        public wnd_image_viewer wnd;

        [DebuggerNonUserCode]
        internal ShowImageViewerContinuation(i_file_item ifi, wnd_file_panel fp, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<System.Windows.Controls.DockPanel, FSharpFunc<System.Windows.Controls.ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, wnd_image_viewer wnd)
        {
            this.FileItem = ifi;
            this.FilePanel = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return async.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u =>
            {
                Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new MiscAfterDb2.ButtonClickAdder(wnd.btnNext), new MiscAfterDb2.ButtonClickRemover(wnd.btnNext), MiscAfterDb2.RoutedEventHandlerFactory.Instance)
                    .AddHandler(new RoutedEventHandler(new MiscAfterDb2.ViewerRefreshHandler<f>(wnd, FilePanel, aggiorna_pic_nel_viewer).Invoke));
                return async.Bind(MiscAfterDb2.RefreshViewerForItem(wnd, FilePanel, aggiorna_pic_nel_viewer, FileItem), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u2 =>
                {
                    wnd.Show();
                    return async.Zero();
                }));
            }));
        }
    }

    // ---- file panel page ----

    /// <summary>
    /// The items of a tag view that the panel shows: those that the ignore settings don't hide,
    /// as the items of a folder are already chosen when the folder is read.
    /// </summary>
    internal sealed partial class CtInDbPredicate
    {
        public override bool Invoke(Tabbles_decl.ctInDbFormat ct) => Misc.ctMustNotBeIgnored(ct);
    }

    // ---- quick open dialog, menu button ----

    /// <summary>
    /// The menu button of the quick open dialog opens the menu of the tabbles picked so far, when
    /// the dialog allows the menu.
    /// </summary>
    internal sealed partial class MouseClickAsyncComputation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (disableDropdownMenu.Tag == 0)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpList<ucTabbleTree> kits = ListModule.OfSeq(System.Linq.Enumerable.OfType<ucTabbleTree>(wnd.ts.wp_tabbles.Children));
            FSharpList<Misc.AkaEntry> akas = ListModule.Map(TabbleDialogArgsFactory.TabbleDialogArgsFactoryInstance, kits);
            FSharpList<Tabbles_decl.logicalTabbleWithInitData> ltis = ListModule.Map(FSharpFunc<ucTabbleTree, Tabbles_decl.logicalTabbleWithInitData>.FromConverter(uc => new Tabbles_decl.logicalTabbleWithInitData(uc.m_ak, uc.mInitTabbleElementData)), kits);
            Misc.tabble_menu_kind kind = Misc.tabble_menu_kind.NewTkm_quick_dialog(new Misc.QuickDialogContext(null, wnd, ltis));
            FSharpAsync<Unit> menu = openTabbleContextMenu2(akas, FSharpOption<System.Windows.Controls.Button>.Some(wnd.ts.btn_menu), kind, null, NullUnitFunction.NullUnitFunctionInstance, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation7(menu, EmptyAsyncFactory3.EmptyAsyncFactoryInstance));
        }
    }

    // ---- file panel command line ----

    /// <summary>
    /// Runs the program of a command with the files as its arguments: each path in quotes, the
    /// paths joined by JoinWithDoubleSpace. The program runs on its own; nothing waits for it.
    /// </summary>
    internal sealed partial class CommandWithFiles
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<string> quoted = ListModule.Map(FSharpFunc<Tabbles_decl.fileInDbFormat, string>.FromConverter(f => "\"" + f.fiPath + "\""), files);
            string args = quoted.IsEmpty ? "" : ListModule.Reduce(JoinWithDoubleSpace.Instance, quoted);
            System.Diagnostics.Process.Start(cmd.CommandLine, args);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    // ---- add bookmark dialog ----

    /// <summary>
    /// Once the window is laid out: the bookmark fields, the paste button, the help link, the tag
    /// selector's create-new label, menu and OK button get their handlers; Enter confirms as OK
    /// does, Esc closes the dialog. Then the tag selector is set up (QuickDialogSetup).
    /// </summary>
    internal sealed partial class PrefillDialogState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            System.Windows.Controls.TextBox txtUrl = wnd.txt_url;
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Controls.TextChangedEventHandler, System.Windows.Controls.TextChangedEventArgs>(
                new AddTextChangedHandler(txtUrl), new RemoveTextChangedHandler(txtUrl), TextChangedHandlerFactory.Instance)
                .AddHandler(new System.Windows.Controls.TextChangedEventHandler(new OnUrlTextChanged(wnd, new FSharpRef<FSharpOption<System.Threading.CancellationTokenSource>>(null)).Invoke));
            System.Windows.Controls.TextBox txtName = wnd.txt_name;
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.KeyboardFocusChangedEventHandler, System.Windows.Input.KeyboardFocusChangedEventArgs>(
                new AddKeyboardFocusHandler(txtName), new RemoveKeyboardFocusHandler(txtName), KeyboardFocusHandlerFactory.Instance)
                .AddHandler(new System.Windows.Input.KeyboardFocusChangedEventHandler(new KeyboardFocusBookmarkHandler(wnd).Invoke));
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseEventHandler, System.Windows.Input.MouseEventArgs>(
                new TextBoxGotMouseCaptureAdder(txtName), new TextBoxGotMouseCaptureRemover(txtName), MouseEventHandlerFactory.Instance)
                .AddHandler(new System.Windows.Input.MouseEventHandler(new BookmarkMouseHandler(wnd).Invoke));
            System.Windows.Controls.Button paste = wnd.btnPaste;
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                new ButtonClickAdder2(paste), new ButtonClickRemover2(paste), ButtonClickHandlerFactory2.Instance)
                .AddHandler(new RoutedEventHandler(new PasteUrlHandler(wnd).Invoke));
            System.Windows.Documents.Run video = wnd.runVideoTutorial;
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseButtonEventHandler, System.Windows.Input.MouseButtonEventArgs>(
                new RunMouseLeftButtonDownAdder(video), new RunMouseLeftButtonDownRemover(video), RunMouseButtonHandlerFactory.Instance)
                .AddHandler(new System.Windows.Input.MouseButtonEventHandler(OpenVideoLinkHandler.Invoke));
            System.Windows.Controls.TextBlock createNew = wnd.ts.lblCreateNew;
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseButtonEventHandler, System.Windows.Input.MouseButtonEventArgs>(
                new TextBlockMouseLeftButtonDownAdder(createNew), new TextBlockMouseLeftButtonDownRemover(createNew), TextBlockMouseButtonHandlerFactory.Instance)
                .AddHandler(new System.Windows.Input.MouseButtonEventHandler(new StartCreateTabbleHandler(wnd, uid).Invoke));
            System.Windows.Controls.Button menu = wnd.ts.btn_menu;
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseButtonEventHandler, System.Windows.Input.MouseButtonEventArgs>(
                new ButtonPreviewMouseDownAdder(menu), new ButtonPreviewMouseDownRemover(menu), ButtonPreviewHandlerFactory.Instance)
                .AddHandler(new System.Windows.Input.MouseButtonEventHandler(new BookmarkClickHandler(wnd, uid).Invoke));
            FSharpAsync<Unit> dialog_close = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ValidateAndCloseDialog(wnd));
            System.Windows.Controls.Button ok = wnd.ts.btn_ok;
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                new AddClickHandler3(ok), new RemoveClickHandler2(ok), new RoutedHandlerFactory2())
                .AddHandler(new RoutedEventHandler((s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(dialog_close), null)));
            FSharpFunc<Unit, Unit> onEscPressed = FSharpFunc<Unit, Unit>.FromConverter(u =>
            {
                wnd.Close();
                return null;
            });
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickDialogSetup(owner, wnd, uid, dialog_close, onEscPressed));
        }
    }

    /// <summary>
    /// Shows the bookmark dialog; when the user confirms it (ValidateAndCloseDialog), the address
    /// is saved as a web link under its name, tagged with the tags picked in the dialog.
    /// </summary>
    internal sealed partial class CreateBookmarkAsyncClosure
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            bool? res = wnd.ShowDialog();
            if (res != true)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpList<Tabbles_decl.phTabble> aks = ListModule.OfSeq(System.Linq.Enumerable.Select(System.Linq.Enumerable.OfType<ucTabbleTree>(wnd.ts.wp_tabbles.Children), uc => uc.m_ak));
            Tabbles_decl.logicalUrl lu = new Tabbles_decl.logicalUrl(wnd.txt_url.Text.Trim(), uid.udUid, wnd.txt_name.Text.Trim());
            FSharpList<Tabbles_decl.ctInDbFormat> cts = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(Tabbles_decl.ctInDbFormat.NewCtUrl(lu), FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
            return onCtsDroppedOnAtomsOrVicev(cts, aks, uid);
        }
    }

    // ---- tabble tile ----

    /// <summary>
    /// Puts the tile's appearance on the control for a tile whose badge the control works out
    /// from its tabble (extension filters and folder shortcuts): the same writes as
    /// ApplyTabbleControlState, with no nucleus brush handed in.
    /// </summary>
    internal static void applyTabbleControlStateWithoutBrush(TabbleControl tc, Tabbles_decl.phTabble ak, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, bool selected, string text_short, Tabbles_decl.color color_main, System.Windows.Media.SolidColorBrush short_text_fg_brush, Unit unitVar)
    {
        tc.ak = ak;
        tc.tcColor = Tabbles_decl.windowsColorOfColor(color_main);
        tc.tcShortTextFgBrush = short_text_fg_brush;
        tc.tcTextShort = text_short;
        tc.tc_ist.istIsSelected = selected;
        tc.tc_ist.ist_wctpti = wctpti;
        tc.tcLabParent = labParent;
    }

    // ---- quick dialog recent list (main.rec.cs) ----

    /// <summary>
    /// Body of riempi_lista_tabble_recenti_per_dialog_bg: the tags that match the typed text (only
    /// the plain tags when the dialog asks for them) are added to the list, each marked on or off
    /// as it stands among the tags already picked (the kits in wp_tabbles).
    /// </summary>
    internal sealed partial class MatchingTabblesState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks = devoVedereSoloTabbleNormaliLocali
                ? ListModule.Filter(FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, bool>.FromConverter(lti => lti.ltiLt is Tabbles_decl.phTabble.PhysicalSetCase pts && pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag), aks_che_matchano_col_pat)
                : aks_che_matchano_col_pat;
            FSharpList<ucTabbleTree> kitsInAtb = ListModule.OfSeq(System.Linq.Enumerable.OfType<ucTabbleTree>(wp_tabbles.Children));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExecuteTabbleTasks(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, lv_recenti, wp_tabbles, ts, ho_digitato_qualcosa, pat, mc, dialog_win, arm, uid, kitsInAtb, aks));
        }
    }

    // ---- sidebar tree walk ----

    /// <summary>
    /// After a tabble's tree item is placed: its children (by name) join the queue of tabbles to
    /// place, under this item, after the rest of the queue when the walk goes in breadth and
    /// before it when it goes in depth; then the walk goes on with the queue.
    /// </summary>
    internal sealed partial class ExpandTabbleAsync
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<Tabbles_decl.phTabble> children = ListModule.SortWith(PhTabbleNameComparer.Instance,
                ListModule.OfSeq(Misc.itemDefault(allTabblesFreezato.stcrChildrenOf2, Tabble, new System.Collections.Generic.HashSet<Tabbles_decl.phTabble>())));
            Tabbles_decl.labParentsForMoving labParent = Tabble is Tabbles_decl.phTabble.PhysicalSetCase pts && pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag tag
                ? Tabbles_decl.labParentsForMoving.NewLpSingleLab(tag.Item)
                : Tabbles_decl.labParentsForMoving.LpNotAvailable;
            FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> entries = ListModule.Map(
                FSharpFunc<Tabbles_decl.phTabble, Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>>.FromConverter(
                    child => Tuple.Create(FSharpList<Tabbles_decl.phTabble>.Cons(child, FSharpList<Tabbles_decl.phTabble>.Cons(Tabble, path)), FSharpOption<TreeViewItem>.Some(TreeItem), labParent)),
                children);
            var queue = TraversalMode.Tag == 0 ? ListModule.Append(rest, entries) : ListModule.Append(entries, rest);
            FSharpAsync<Unit> walk = addOneAkToTreeSidebar(allTabblesFreezato, Misc.whereToInsertNewTreeViewItem.WtiInsertInTail, false, maybeCancel, FilePanel, TraversalMode, queue, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsyncPart(walk, EmptyAsyncFactory5.Instance));
        }
    }
}
