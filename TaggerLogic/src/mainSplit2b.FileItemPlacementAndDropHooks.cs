using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Closures and values of mainSplit2b that no file held, written from their callers: the steps
/// that put a file item in a panel, the drop of files on a folder item, the address bar of
/// tabbles and the colours combo.
/// </summary>
public static partial class mainSplit2b
{
    // ---- generic steps of the workflows ----

    /// <summary>
    /// Run the computation, then the binder, on the same activation.
    /// </summary>
    internal sealed class CalculatedInsertBindStep : AsyncBinding<Unit, Unit> { internal CalculatedInsertBindStep(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<Unit>> b) : base(c, b) { } }
    internal sealed class AsyncSequenceStep2 : AsyncBinding<Unit, Unit> { internal AsyncSequenceStep2(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<Unit>> b) : base(c, b) { } }
    internal sealed class AsyncBindStep4 : AsyncBinding<Unit, Unit> { internal AsyncBindStep4(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<Unit>> b) : base(c, b) { } }
    internal sealed class NewTabbleBindStep : AsyncBinding<Unit, Unit> { internal NewTabbleBindStep(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<Unit>> b) : base(c, b) { } }
    internal sealed class FromPointBindStep : AsyncBinding<Unit, Unit> { internal FromPointBindStep(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<Unit>> b) : base(c, b) { } }
    internal sealed class NoPointBindStep : AsyncBinding<Unit, Unit> { internal NoPointBindStep(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<Unit>> b) : base(c, b) { } }

    /// <summary>
    /// The step after an animation of the address bar: nothing more.
    /// </summary>
    internal static class NewTabbleUnitWrapper { internal static readonly CompleteAsyncFactory Instance = CompleteAsyncFactory.Instance; }
    internal static class FromPointUnitWrapper { internal static readonly CompleteAsyncFactory Instance = CompleteAsyncFactory.Instance; }
    internal static class NoPointUnitWrapper { internal static readonly CompleteAsyncFactory Instance = CompleteAsyncFactory.Instance; }

    /// <summary>
    /// Ignores its unit argument and gives back the stored computation.
    /// </summary>
    internal sealed class ReturnComputationStep : AsyncThen<Unit> { internal ReturnComputationStep(FSharpAsync<Unit> c) : base(c) { } }

    internal sealed class FileItemComputationThunk : AsyncThen<i_file_item> { internal FileItemComputationThunk(FSharpAsync<i_file_item> c) : base(c) { } }

    /// <summary>
    /// Completes with the file item.
    /// </summary>
    internal sealed class FileItemResultThunk : FSharpFunc<Unit, FSharpAsync<i_file_item>>
    {
        public i_file_item FileItem;

        internal FileItemResultThunk(i_file_item ifi)
        {
            this.FileItem = ifi;
        }

        public override FSharpAsync<i_file_item> Invoke(Unit u) => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FileItem);
    }

    internal sealed class FileItemBindStep : AsyncBinding<i_file_item, Unit> { internal FileItemBindStep(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<i_file_item>> b) : base(c, b) { } }

    // ---- putting a file item in a panel ----

    internal sealed partial class HighlightAndBringIntoView
    {
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public ctInDbFormat ItemKey;
        public i_file_item FileItem;

        internal HighlightAndBringIntoView(FSharpOption<Misc.ctToHighlight> ctToHighlight, ctInDbFormat itemKey, i_file_item ifi)
        {
            this.ctToHighlight = ctToHighlight;
            this.ItemKey = itemKey;
            this.FileItem = ifi;
        }
    }

    /// <summary>
    /// Adds the item's element to the panel, on the thread of the panel.
    /// </summary>
    internal sealed class PanelAddChild : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item FileItem;
        public Panel Panel;

        internal PanelAddChild(i_file_item ifi, Panel pan)
        {
            this.FileItem = ifi;
            this.Panel = pan;
        }

        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            Panel.Children.Add(FileItem.ifi_fwel);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Inserts the item's element at the index (at the end when the panel holds fewer).
    /// </summary>
    internal sealed class PanelInsertWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item FileItem;
        public Panel Panel;
        public int Index;

        internal PanelInsertWorkflow(i_file_item ifi, Panel pan, int index)
        {
            this.FileItem = ifi;
            this.Panel = pan;
            this.Index = index;
        }

        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(v =>
            {
                Panel.Children.Insert(Math.Min(Index, Panel.Children.Count), FileItem.ifi_fwel);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
        }
    }

    /// <summary>
    /// Puts the item where its name sorts among the items already in the panel, after checking
    /// (when asked) that the panel is still the user's.
    /// </summary>
    internal sealed class CalculatedInsertWorkflow<b> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;
        public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;
        public i_file_item FileItem;
        public Panel ActivePanel;

        internal CalculatedInsertWorkflow(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, b dp, FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName, i_file_item ifi, Panel pan)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.annotateCtWithName = annotateCtWithName;
            this.FileItem = ifi;
            this.ActivePanel = pan;
        }

        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            FSharpAsync<Unit> check = funThatThrowsIfYouLostAccessToThisFp != null ? funThatThrowsIfYouLostAccessToThisFp.Value.Invoke(null) : ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(check, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(v =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(w =>
                {
                    Tuple<ctInDbFormat, string> mine = annotateCtWithName.Invoke(FileItem.ifi_ct);
                    int index = 0;
                    foreach (UIElement child in ActivePanel.Children)
                    {
                        i_file_item other = child as i_file_item;
                        if (other != null)
                        {
                            Tuple<ctInDbFormat, string> theirs = annotateCtWithName.Invoke(other.ifi_ct);
                            if (Misc.ct_comparison_alphabetic(theirs.Item1, theirs.Item2, mine.Item1, mine.Item2) > 0)
                            {
                                break;
                            }
                        }
                        index++;
                    }
                    ActivePanel.Children.Insert(index, FileItem.ifi_fwel);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }))));
        }
    }

    /// <summary>
    /// Makes the element of the file item: one column with its name and where it is.
    /// </summary>
    internal sealed class PreviewLookupAsync : FSharpFunc<Unit, FSharpAsync<i_file_item>>
    {
        public ctInDbFormat TabbleCt;

        internal PreviewLookupAsync(ctInDbFormat ct, wnd_file_panel fp)
        {
            this.TabbleCt = ct;
        }

        public override FSharpAsync<i_file_item> Invoke(Unit u)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<i_file_item>>.FromConverter(v =>
            {
                ucFileItemSingleColumn item = new ucFileItemSingleColumn(TabbleCt);
                item.ifiLblFileName.Text = Misc.getNameOfLogicalTaggable(TabbleCt);
                ctInDbFormat.CtFile file = TabbleCt as ctInDbFormat.CtFile;
                if (file != null)
                {
                    item.ifiLblFilePath.Text = Path.GetDirectoryName(file.Item.fiPath) ?? file.Item.fiPath;
                }
                else if (TabbleCt is ctInDbFormat.CtUrl)
                {
                    item.ifiLblFilePath.Text = ((ctInDbFormat.CtUrl)TabbleCt).Item.luUrl;
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<i_file_item>(item);
            }));
        }
    }

    /// <summary>
    /// Whether the file or folder of the item is on disk (web links and generic items are not).
    /// </summary>
    internal sealed class CtExistenceCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public ctInDbFormat Ct;

        internal CtExistenceCheck(ctInDbFormat ct)
        {
            this.Ct = ct;
        }

        public override FSharpAsync<bool> Invoke(Unit u)
        {
            ctInDbFormat.CtFile file = Ct as ctInDbFormat.CtFile;
            if (file == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(false);
            }
            return file.Item.fiIsDir ? DriveLogger.directoryExists(file.Item.fiPath) : DriveLogger.fileExists(file.Item.fiPath);
        }
    }

    /// <summary>
    /// The tabble of the file item, as the text beside it shows it.
    /// </summary>
    internal sealed class TextTabbleMapper : FSharpFunc<logicalTabbleWithInitDataAndWhoAssignedIt, ISelectableTabble>
    {
        public wnd_file_panel FilePanel;
        public ctInDbFormat Ct;
        public userData uid;

        internal TextTabbleMapper(wnd_file_panel fp, ctInDbFormat ct0, userData uid)
        {
            this.FilePanel = fp;
            this.Ct = ct0;
            this.uid = uid;
        }

        public override ISelectableTabble Invoke(logicalTabbleWithInitDataAndWhoAssignedIt lt)
        {
            tabble_text_for_file_item but = new tabble_text_for_file_item(lt.ltiaLt, false, what_canvas_to_put_tabble_into.NewWctpti_file_panel(Ct),
                Tabbles_decl.windowsColorOfColor(lt.ltiaDat.uiuTextColor), labParentsForMoving.LpNotAvailable, lt.ltiaDat);
            but.lbl.Text = lt.ltiaDat.uiuName;
            CreateTabbleImage(FilePanel, uid, lt.ltiaLt, lt.ltiaDat.uiuTextColor, but, null);
            // A click opens the tag, the pointer lights it, and files dropped on it are tagged.
            new BorderLeftMouseDownAdder(but.border_click).Invoke(new MouseButtonEventHandler(new TabbleClickHandler(FilePanel, uid, but).Invoke));
            new BorderMouseEnterAdder(but.border_click).Invoke(new MouseEventHandler(new TabbleHoverHighlighter(but).Invoke));
            new BorderMouseLeaveAdder(but.border_click).Invoke(new MouseEventHandler(new SelectionStateSync(but).Invoke));
            new TabbleDropAdder(but).Invoke(new DragEventHandler(new TextTabbleDropHandler(uid, but).Invoke));
            return but;
        }
    }

    /// <summary>
    /// Files dropped on a tag shown under a file item are tagged with that tag; the drop stops
    /// there, so the file item under it does not take it as a move into a folder.
    /// </summary>
    internal sealed class TextTabbleDropHandler
    {
        public userData uid;
        public tabble_text_for_file_item Tabble;

        internal TextTabbleDropHandler(userData uid, tabble_text_for_file_item but)
        {
            this.uid = uid;
            this.Tabble = but;
        }

        internal void Invoke(object s, DragEventArgs ea)
        {
            ea.Handled = true;
            if (!(ea.Data.GetData(DataFormats.FileDrop) is string[] paths))
            {
                return;
            }
            FSharpList<ctInDbFormat> cts = ListModule.OfArray(Array.ConvertAll(paths, p => ctInDbFormat.NewCtFile(new fileInDbFormat(p, Environment.MachineName, uid.udOrganization, Directory.Exists(p)))));
            FSharpAsync<Unit> tag = RefCallWrapper.Instance.Invoke(gonCtsDroppedOnAtomsOrVicev).Invoke(cts).Invoke(FSharpList<phTabble>.Cons(Tabble.ist_ak, FSharpList<phTabble>.Empty)).Invoke(uid);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(tag), null);
        }
    }

    /// <summary>
    /// The active tabble of the panel that a tabble control of its address bar shows.
    /// </summary>
    internal sealed class ActiveTabbleOfControlPicker : FSharpFunc<activeTabbleAndData, bool>
    {
        public userData uid;
        public TabbleControl Control;

        internal ActiveTabbleOfControlPicker(userData uid, TabbleControl tc)
        {
            this.uid = uid;
            this.Control = tc;
        }

        public override bool Invoke(activeTabbleAndData at) =>
            LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(at.atdAt.CurrentTab, Control.ak);
    }

    /// <summary>
    /// A selected item is the same as the item the files are dropped on.
    /// </summary>
    internal sealed class IsFileItemCt : FSharpFunc<ctInDbFormat, bool>
    {
        public i_file_item ifi;

        internal IsFileItemCt(i_file_item ifi)
        {
            this.ifi = ifi;
        }

        public override bool Invoke(ctInDbFormat ct) => LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ct, ifi.ifi_ct);
    }

    /// <summary>
    /// The path resolved to a file or folder of this machine.
    /// </summary>
    internal sealed class LocalFileOfPath : FSharpFunc<bool, FSharpAsync<fileInDbFormat>>
    {
        public userData uid;
        public string f;

        internal LocalFileOfPath(userData uid, string f)
        {
            this.uid = uid;
            this.f = f;
        }

        public override FSharpAsync<fileInDbFormat> Invoke(bool isDir) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new fileInDbFormat(f, Environment.MachineName, uid.udOrganization, isDir));
    }

    /// <summary>
    /// Files dropped on a folder item are moved into it (copied when they come from another
    /// drive); a drop on anything else does nothing.
    /// </summary>
    internal sealed partial class DropFileContext
    {
        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            ctInDbFormat.CtFile dest = ifi.ifi_ct as ctInDbFormat.CtFile;
            if (dest == null || !dest.Item.fiIsDir || !ea.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpList<string> paths = ListModule.OfArray((string[])ea.Data.GetData(DataFormats.FileDrop));
            FSharpAsync<FSharpList<fileInDbFormat>> files = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                FSharpAsync.Parallel(ListModule.Map(new DirectoryCheckFactory(uid), paths)),
                FSharpFunc<fileInDbFormat[], FSharpAsync<FSharpList<fileInDbFormat>>>.FromConverter(a => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.OfArray(a))));
            return AsyncPrimitives.MakeAsync(new FileListBindContinuation(files, new PasteFilesHandler(dest.Item, paths)));
        }
    }

    /// <summary>
    /// Copies or moves the files into the folder; a move is then recorded in the database.
    /// </summary>
    internal sealed partial class CopyFilesState
    {
        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            foreach (fileInDbFormat fi in filesSrc)
            {
                string dest = Path.Combine(dir_dest.fiPath, Path.GetFileName(fi.fiPath.TrimEnd('\\')));
                if (fi.fiIsDir)
                {
                    if (copy)
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(fi.fiPath, dest);
                    }
                    else
                    {
                        Directory.Move(fi.fiPath, dest);
                    }
                }
                else if (copy)
                {
                    File.Copy(fi.fiPath, dest);
                }
                else
                {
                    File.Move(fi.fiPath, dest);
                }
            }
            return copy ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero() : Misc.pasteFilesToDirPart2UpdateDb_noCrashIfDiskDetached(filesSrc, dir_dest);
        }
    }

    // ---- the address bar of tabbles ----

    /// <summary>
    /// Makes the tabble control of an active tabble and puts it, in a block, at its place in the
    /// address bar.
    /// </summary>
    internal sealed partial class TabbleAnimationStep
    {
        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>> create = gUiCreateTabbleElementOfAk.contents.Value;
            FSharpAsync<TabbleControl> tc = create.Invoke(ActiveTabbleData.atdAt.CurrentTab).Invoke(labParentsForMoving.LpNotAvailable).Invoke(what_canvas_to_put_tabble_into.Wctpti_atb)
                .Invoke(false).Invoke(FSharpOption<wnd_file_panel>.Some(FilePanel)).Invoke(uid).Invoke(ActiveTabbleData.atdData);
            return AsyncPrimitives.MakeAsync(new BindTabbleStep(tc, new TabbleSwitchHandler(FilePanel, durata_animaz, Index, ActiveTabbleData)));
        }
    }

    /// <summary>
    /// Empties the address bar and builds it again from the panel's active tabbles.
    /// </summary>
    internal sealed partial class TaggingContext
    {
        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            fp.sp_atb.Children.Clear();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AnimateTabblesAsync(fp, ctToHighlight, uid));
        }
    }

    /// <summary>
    /// Takes the tabbles out of the panel's address bar (and, when asked, clears the text
    /// filter), then shows the panel again.
    /// </summary>
    internal sealed partial class RemoveTabblesFromAtbBody
    {
        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            FilePanel.ats = ListModule.Filter(FSharpFunc<activeTabbleAndData, bool>.FromConverter(at =>
                !ListModule.Exists(FSharpFunc<phTabble, bool>.FromConverter(ak => LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ak, at.atdAt.CurrentTab)), Tabbles)), FilePanel.ats);
            FSharpAsync<Unit> reset = resetFilter ? AsyncPrimitives.MakeAsync(new BindBoolAsyncStep(Misc.reset_filter_fp(FilePanel), ZeroBoolStep.Instance)) : ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            return AsyncPrimitives.MakeAsync(new AsyncBindStep(reset, new ReturnComputationStep(RebuildPanel(FilePanel))));
        }
    }

    /// <summary>
    /// Makes the tabbles the panel's address bar, records the location as visited, then shows
    /// the panel again.
    /// </summary>
    internal sealed partial class ResetTabbleArgs
    {
        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            FilePanel.ats = ListModule.Map(new AkaToActiveTabbleMapper(FilePanel), akas);
            FSharpAsync<Unit> history = akas.IsEmpty ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()
                : ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new UpdateVisitedHistoryStep(uid, FormulaOfAkas(akas)));
            return AsyncPrimitives.MakeAsync(new AsyncBindStep(history, new ReturnComputationStep(RebuildPanel(FilePanel))));
        }
    }

    /// <summary>
    /// The formula of the tabbles: the tabble itself when it is one, their combination otherwise.
    /// </summary>
    internal static formulaWithData FormulaOfAkas(FSharpList<Misc.AkaEntry> akas)
    {
        FSharpList<logicalTabbleWithInitData> ltis = ListModule.Map(FSharpFunc<Misc.AkaEntry, logicalTabbleWithInitData>.FromConverter(a => new logicalTabbleWithInitData(a.Tabble, a.InitData)), akas);
        return ltis.Tail.IsEmpty ? formulaWithData.NewFkdTabble(ltis.Head) : formulaWithData.NewFkdCombo(ltis);
    }

    /// <summary>
    /// Shows the selection and the contents of the panel again.
    /// </summary>
    internal static FSharpAsync<Unit> RebuildPanel(wnd_file_panel fp)
    {
        FSharpAsync<Unit> refresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RefreshAppearanceStep2(fp));
        FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>> rebuild = gRebuildFilePanel.contents;
        if (rebuild == null)
        {
            return refresh;
        }
        FSharpAsync<Unit> again = rebuild.Value.Invoke(Misc.file_panel_rebuild_option.Fpr_recalc_files_yes).Invoke(true).Invoke(fp).Invoke(null);
        return AsyncPrimitives.MakeAsync(new AsyncBindStep(refresh, new ReturnComputationStep(again)));
    }

    // ---- the colours combo ----

    /// <summary>
    /// The colours of the user's palette, read from the database.
    /// </summary>
    internal sealed partial class CategoryQueryBinder
    {
        public override FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> Invoke(Unit u) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(SeqModule.ToList(dbContext.getColorsInPaletteOfUserSorted(uid.udUid)));
    }

    /// <summary>
    /// Fills the combo with the colours of the palette.
    /// </summary>
    internal sealed partial class ColorComboFiller
    {
        public override FSharpAsync<Unit> Invoke(Unit u)
        {
            mainSplit2.FillColorItems(cmbColori.Items, categsWithData);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    // ---- events of the file items ----

    internal class DragEnterAdder : mainSplit2.EventHook<DragEventHandler> { internal DragEnterAdder(FrameworkElement x) : base(h => x.DragEnter += h) { } }
    internal class DragEnterRemover : mainSplit2.EventHook<DragEventHandler> { internal DragEnterRemover(FrameworkElement x) : base(h => x.DragEnter -= h) { } }
    internal sealed class FileItemDragEnterAdder : DragEnterAdder { internal FileItemDragEnterAdder(FrameworkElement x) : base(x) { } }
    internal sealed class FileItemDragEnterRemover : DragEnterRemover { internal FileItemDragEnterRemover(FrameworkElement x) : base(x) { } }

    internal sealed class DropAdder : mainSplit2.EventHook<DragEventHandler> { internal DropAdder(FrameworkElement x) : base(h => x.Drop += h) { } }
    internal sealed class DropRemover : mainSplit2.EventHook<DragEventHandler> { internal DropRemover(FrameworkElement x) : base(h => x.Drop -= h) { } }

    internal static class DragEnterEventFactory { internal static readonly DragEventHandlerConverter Instance = new DragEventHandlerConverter(); }
    internal static class DropEventFactory { internal static readonly DragEventHandlerConverter Instance = DragEnterEventFactory.Instance; }
    internal static class FileItemDragEventFactory { internal static readonly DragEventHandlerConverter Instance = DragEnterEventFactory.Instance; }

    /// <summary>
    /// Files dragged over a folder item may be dropped there: moved, or copied from another
    /// drive; over any other item they may not.
    /// </summary>
    internal static void ShowDropEffect(i_file_item ifi, DragEventArgs ea)
    {
        ctInDbFormat.CtFile dest = ifi.ifi_ct as ctInDbFormat.CtFile;
        if (dest != null && dest.Item.fiIsDir && ea.Data.GetDataPresent(DataFormats.FileDrop))
        {
            string[] paths = (string[])ea.Data.GetData(DataFormats.FileDrop);
            bool sameRoot = Array.TrueForAll(paths, p => string.Equals(Path.GetPathRoot(p), Path.GetPathRoot(dest.Item.fiPath), StringComparison.OrdinalIgnoreCase));
            ea.Effects = sameRoot ? DragDropEffects.Move : DragDropEffects.Copy;
        }
        else
        {
            ea.Effects = DragDropEffects.None;
        }
        ea.Handled = true;
    }

    internal class DragEnterForwarder
    {
        public i_file_item FileItem;

        internal DragEnterForwarder(wnd_file_panel fp, i_file_item ifi)
        {
            this.FileItem = ifi;
        }

        internal void Invoke(object s, DragEventArgs ea) => ShowDropEffect(FileItem, ea);
    }

    internal sealed class FileItemDragForwarder : DragEnterForwarder { internal FileItemDragForwarder(wnd_file_panel fp, i_file_item ifi) : base(fp, ifi) { } }

    internal sealed class TabbleBallEnterAdder : mainSplit2.EventHook<MouseEventHandler> { internal TabbleBallEnterAdder(UIElement x) : base(h => x.MouseEnter += h) { } }
    internal sealed class TabbleBallEnterRemover : mainSplit2.EventHook<MouseEventHandler> { internal TabbleBallEnterRemover(UIElement x) : base(h => x.MouseEnter -= h) { } }
    internal sealed class TabbleBallLeaveAdder : mainSplit2.EventHook<MouseEventHandler> { internal TabbleBallLeaveAdder(UIElement x) : base(h => x.MouseLeave += h) { } }
    internal sealed class TabbleBallLeaveRemover : mainSplit2.EventHook<MouseEventHandler> { internal TabbleBallLeaveRemover(UIElement x) : base(h => x.MouseLeave -= h) { } }

    internal static class TabbleBallEnterEventFactory { internal static readonly MouseEventHandlerConverter Instance = new MouseEventHandlerConverter(); }
    internal static class TabbleBallLeaveEventFactory { internal static readonly MouseEventHandlerConverter Instance = TabbleBallEnterEventFactory.Instance; }

    /// <summary>
    /// The ball of the item's tags grows while the mouse is on it (scale 1.3), and shrinks back
    /// when it leaves (scale 1).
    /// </summary>
    internal class TabbleBallEnterForwarder
    {
        public ucTabbleBall Ball;
        public double Scale;

        internal TabbleBallEnterForwarder(ucTabbleBall ball, double scale = 1.3)
        {
            this.Ball = ball;
            this.Scale = scale;
        }

        internal void Invoke(object s, MouseEventArgs ea)
        {
            Ball.scaleTransf.ScaleX = Scale;
            Ball.scaleTransf.ScaleY = Scale;
        }
    }

    internal sealed class TabbleBallLeaveForwarder : TabbleBallEnterForwarder { internal TabbleBallLeaveForwarder(ucTabbleBall ball) : base(ball, 1.0) { } }

    // ---- the comments window ----

    internal sealed class CommentsKeyDownHandler : mainSplit2.EventHook<KeyEventHandler> { internal CommentsKeyDownHandler(Window wnd) : base(h => wnd.KeyDown += h) { } }
    internal sealed class CommentsKeyUpHandler : mainSplit2.EventHook<KeyEventHandler> { internal CommentsKeyUpHandler(Window wnd) : base(h => wnd.KeyDown -= h) { } }
    internal static class CommentsKeyEventFactory { internal static readonly groupsDialog.KeyEventHandlerFactory Instance = new groupsDialog.KeyEventHandlerFactory(); }

    /// <summary>
    /// Escape closes the comments window.
    /// </summary>
    internal sealed class CommentsKeyEventInvoker
    {
        public Window wnd;

        internal CommentsKeyEventInvoker(Window wnd)
        {
            this.wnd = wnd;
        }

        internal void Invoke(object s, KeyEventArgs ea)
        {
            if (ea.Key == Key.Escape)
            {
                wnd.Close();
            }
        }
    }

    internal sealed partial class FilesInOrgHolder
    {
        /// <summary>
        /// The resync task is queued and shown in the task list; the worker thread does the rest,
        /// so nothing more is left to do here.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
}
