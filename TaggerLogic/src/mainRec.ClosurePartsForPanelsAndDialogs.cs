using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using DialogContinuation = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpRef<Misc.quick_dialog_result>, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_quick_combine, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>;

/// <summary>
/// The parts of mainRec that no file held, written from their callers, their names and the
/// comments beside them: the missing halves of closures (their fields or their Invoke), the
/// closures that start a workflow and the functions they call.
/// </summary>
public static partial class mainRec
{
    internal sealed partial class BindUnitState
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }

    internal sealed partial class AsyncBindPending
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }

    internal sealed partial class AsyncSequenceStep2
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }

    internal sealed partial class ConstantResultAsyncJ
    {
        public override AsyncReturn Invoke(AsyncActivation<Tuple<nucleusKind, string>> ctxt) => AsyncActivation<Tuple<nucleusKind, string>>.Success(ctxt, value);
    }

    internal sealed partial class TextBlockMouseDownSubscriber
    {
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    // ---- The quick dialog that combines tabbles ----

    internal sealed partial class QuickCombineDialogState
    {
        public FSharpOption<Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public DialogContinuation continuationAfterUserClosesDialog;
        public userData uid;
        public wnd_quick_combine wnd;
        public FSharpRef<Misc.quick_dialog_result> result;

        internal QuickCombineDialogState(FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, DialogContinuation continuationAfterUserClosesDialog, userData uid, wnd_quick_combine wnd, FSharpRef<Misc.quick_dialog_result> result)
        {
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.uid = uid;
            this.wnd = wnd;
            this.result = result;
        }
    }

    /// <summary>
    /// Shows the dialog until the user closes it, then hands what the handlers wrote in the result
    /// cell to the continuation.
    /// </summary>
    internal sealed class QuickCombineWindowShower : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<wnd_file_panel> mfp;
        public DialogContinuation continuationAfterUserClosesDialog;
        public userData uid;
        public wnd_quick_combine wnd;
        public FSharpRef<Misc.quick_dialog_result> result;

        internal QuickCombineWindowShower(FSharpOption<wnd_file_panel> mfp, DialogContinuation continuationAfterUserClosesDialog, userData uid, wnd_quick_combine wnd, FSharpRef<Misc.quick_dialog_result> result)
        {
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.uid = uid;
            this.wnd = wnd;
            this.result = result;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wnd.ShowDialog();
            return FSharpFunc<FSharpRef<Misc.quick_dialog_result>, wnd_quick_combine>.InvokeFast(continuationAfterUserClosesDialog, result, wnd, mfp, uid);
        }
    }

    /// <summary>
    /// The "create new" label of the dialog creates a tabble named as the text typed.
    /// </summary>
    internal sealed class TabbleCreateOnClickHandler
    {
        public userData uid;
        public wnd_quick_combine wnd;

        public TabbleCreateOnClickHandler(userData uid, wnd_quick_combine wnd)
        {
            this.uid = uid;
            this.wnd = wnd;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpAsync<Unit> a = DefaultAsyncBuilder.Delay<Unit>(new QuickDialogStart(false, FSharpOption<string>.Some(wnd.ts.txt_tabble.Text), wnd.ts, wnd, Misc.gArrangeModeQuickOpen, uid));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    // ---- Opening a file panel for a combination of tabbles ----

    /// <summary>
    /// Reads the handler that start-up stored in a forward cell (MiscBeforeDb.callRef).
    /// </summary>
    internal sealed class CallRef<T> : FSharpFunc<FSharpRef<FSharpOption<T>>, T>
    {
        public override T Invoke(FSharpRef<FSharpOption<T>> mf) => MiscBeforeDb.callRef<T>(mf);

        internal static readonly CallRef<T> Instance = new CallRef<T>();
    }

    internal static class FilePanelInitializers
    {
        internal static readonly CallRef<FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>> Instance = CallRef<FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>.Instance;
    }

    internal sealed partial class FilePanelInitAsync
    {
        public userData uid;
        public wnd_file_panel fp;

        internal FilePanelInitAsync(userData uid, wnd_file_panel fp)
        {
            this.uid = uid;
            this.fp = fp;
        }
    }

    /// <summary>
    /// The panel was made by this call: it is returned with the created flag set.
    /// </summary>
    internal sealed class ReturnFilePanelAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>>
    {
        public wnd_file_panel fp;

        internal ReturnFilePanelAsync(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> Invoke(Unit unitVar) =>
            AsyncPrimitives.MakeAsync(new SuccessResult(FSharpOption<Tuple<wnd_file_panel, bool>>.Some(new Tuple<wnd_file_panel, bool>(fp, true))));
    }

    /// <summary>
    /// A new panel joins the list of the open file panels.
    /// </summary>
    internal sealed class InitializeFilePanel : FSharpFunc<Unit, Unit>
    {
        public wnd_file_panel panel;

        internal InitializeFilePanel(wnd_file_panel panel)
        {
            this.panel = panel;
        }

        public override Unit Invoke(Unit unitVar)
        {
            Misc.g_fps = FSharpList<wnd_file_panel>.Cons(panel, Misc.g_fps);
            return null;
        }
    }

    /// <summary>
    /// The new panel shows the chosen tabbles.
    /// </summary>
    internal sealed class SyncTabbleFilesToPanel : FSharpFunc<Unit, Unit>
    {
        public FSharpList<activeTabbleAndData> ats;
        public wnd_file_panel fp;

        internal SyncTabbleFilesToPanel(FSharpList<activeTabbleAndData> ats, wnd_file_panel fp)
        {
            this.ats = ats;
            this.fp = fp;
        }

        public override Unit Invoke(Unit unitVar)
        {
            fp.ats = ats;
            return null;
        }
    }

    /// <summary>
    /// The open panel that already shows these tabbles, in this order, if there is one.
    /// </summary>
    internal sealed class FindPanelForTabbles : FSharpFunc<Unit, FSharpOption<wnd_file_panel>>
    {
        public FSharpList<activeTabbleAndData> ats;

        internal FindPanelForTabbles(FSharpList<activeTabbleAndData> ats)
        {
            this.ats = ats;
        }

        public override FSharpOption<wnd_file_panel> Invoke(Unit unitVar)
        {
            phTabble[] wanted = ats.Select(a => a.atdAt.CurrentTab).ToArray();
            wnd_file_panel found = Misc.g_fps.FirstOrDefault(fp => fp.ats.Select(a => a.atdAt.CurrentTab).SequenceEqual(wanted));
            return found == null ? null : FSharpOption<wnd_file_panel>.Some(found);
        }
    }

    internal sealed partial class PanelRebuildState
    {
        /// <summary>
        /// Opens the panel of the combination (or brings back the one that shows it) and fills it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<activeTabbleAndData> ats = ListModule.Map(ActiveTabbleFactory.Instance, coppie_ak_htwa);
            FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> panel = createNewFilePanelOrReuse(ats, uid);
            return AsyncPrimitives.MakeAsync(new AsyncBindPanelOption(panel, new PanelInitHandler(ctToHighlight, uid)));
        }
    }

    // ---- The tree of tabbles beside a file panel ----

    /// <summary>
    /// The tabble a tree item shows, if it shows one.
    /// </summary>
    internal static FSharpOption<phTabble> tabbleOfTreeItem(TreeViewItem tvi) =>
        tvi.Header is ucTabbleTree kit ? FSharpOption<phTabble>.Some(kit.m_ak) : null;

    /// <summary>
    /// The items of the tree, with their path from the root (the item's own tabble first), whose
    /// tabble is akCheIlParentDeveAvere; the walk goes down from the frontier through the items
    /// already loaded.
    /// </summary>
    internal static FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> treeItemsOfTabble(phTabble akCheIlParentDeveAvere, FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> frontier, FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> acc)
    {
        while (!frontier.IsEmpty)
        {
            FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> next = FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>.Empty;
            foreach (Tuple<TreeViewItem, FSharpList<phTabble>> node in frontier)
            {
                if (node.Item2.Head.Equals(akCheIlParentDeveAvere))
                {
                    acc = FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>.Cons(node, acc);
                }
                foreach (object child in node.Item1.Items)
                {
                    TreeViewItem tvi = child as TreeViewItem;
                    FSharpOption<phTabble> ak = tvi == null ? null : tabbleOfTreeItem(tvi);
                    if (ak != null)
                    {
                        next = FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>.Cons(new Tuple<TreeViewItem, FSharpList<phTabble>>(tvi, FSharpList<phTabble>.Cons(ak.Value, node.Item2)), next);
                    }
                }
            }
            frontier = ListModule.Reverse(next);
        }
        return ListModule.Reverse(acc);
    }

    /// <summary>
    /// The roots of the panel's tree, each with its one-tabble path.
    /// </summary>
    internal static FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> treeRoots(TreeView tv) =>
        ListModule.OfSeq(tv.Items.OfType<TreeViewItem>()
            .Where(tvi => tabbleOfTreeItem(tvi) != null)
            .Select(tvi => new Tuple<TreeViewItem, FSharpList<phTabble>>(tvi, FSharpList<phTabble>.Cons(tabbleOfTreeItem(tvi).Value, FSharpList<phTabble>.Empty))));

    internal sealed partial class AddOneAkContext
    {
        /// <summary>
        /// On the UI thread, the items of the panel's tree that show the tabble, with their paths.
        /// </summary>
        public override FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>> Invoke(Unit unitVar)
        {
            phTabble target = akCheIlParentDeveAvere;
            TreeView tv = FilePanel.tv;
            FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>> build =
                FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>>.FromConverter(_ => new BuildFrontierAsync(target, treeRoots(tv)).Invoke(null));
            return AsyncPrimitives.MakeAsync(new BindFrontierAsync(disp(), build));
        }
    }

    /// <summary>
    /// Takes the items of a tabble out of a tree, wherever they stand.
    /// </summary>
    internal static void removeTabbleFromTree(ItemsControl parent, phTabble ak)
    {
        foreach (TreeViewItem tvi in parent.Items.OfType<TreeViewItem>().ToList())
        {
            FSharpOption<phTabble> shown = tabbleOfTreeItem(tvi);
            if (shown != null && shown.Value.Equals(ak))
            {
                parent.Items.Remove(tvi);
            }
            else
            {
                removeTabbleFromTree(tvi, ak);
            }
        }
    }

    internal sealed partial class RefreshClosureState
    {
        /// <summary>
        /// The panel's tree drops the items of the tabble (and of its old version), then shows it
        /// again under each of its parent tags.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (oldAk != null)
            {
                removeTabbleFromTree(fp.tv, oldAk.Value);
            }
            removeTabbleFromTree(fp.tv, ak);
            IEnumerable<phTag> parentTags = Misc.itemDefault(globalCacheTree.stcrParentsOfIncludingWs2, ak, new HashSet<logicalTabbleWithInitData>())
                .Select(p => p.ltiLt).OfType<phTabble.PhysicalSetCase>().Select(p => p.Item).OfType<physicalTabbleSet.PtsTag>().Select(t => t.Item);
            return DefaultAsyncBuilder.For(ListModule.OfSeq(parentTags), new TagTabbleRefreshStep(uid, bringIntoView2, ak, fp));
        }
    }

    // ---- Files of the database: deleting them, changing their machine, moving them ----

    internal sealed partial class LoadPathsWorkflow
    {
        /// <summary>
        /// Lists, without deleting anything, the files of this computer stored under the path,
        /// with the database's answer on whether the user is a supervisor.
        /// </summary>
        public override FSharpAsync<Tuple<FSharpList<string>, int?>> Invoke(Unit unitVar)
        {
            int? noAuth = null;
            int? notSupervisor = null;
            FSharpList<string> paths = ListModule.OfSeq(dd.deleteAllFilesMatchingPathInOrg(Environment.MachineName, strPathToDelete, true, uid.udUserName, uid.udPassword, ref noAuth, ref notSupervisor).Select(r => r.fiPath).ToList());
            Misc.failIfNoAuth(noAuth);
            return AsyncPrimitives.MakeAsync(new SuccessResultWrapper(new Tuple<FSharpList<string>, int?>(paths, notSupervisor)));
        }
    }

    /// <summary>
    /// Lists, without changing anything, the files whose machine name would change.
    /// </summary>
    internal sealed class ReplaceMachineNamePreviewQuery : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<FSharpList<string>, int?>>>
    {
        public userData uid;
        public string machine_name_old;
        public string machine_name_new;

        internal ReplaceMachineNamePreviewQuery(userData uid, string machine_name_old, string machine_name_new)
        {
            this.uid = uid;
            this.machine_name_old = machine_name_old;
            this.machine_name_new = machine_name_new;
        }

        public override FSharpAsync<Tuple<FSharpList<string>, int?>> Invoke(tabblesEntities dd)
        {
            int? noAuth = null;
            int? notSupervisor = null;
            FSharpList<string> paths = ListModule.OfSeq(dd.replaceMachineNameOfAllFilesInOrg(machine_name_old, machine_name_new, true, uid.udUserName, uid.udPassword, ref noAuth, ref notSupervisor).Select(r => r.fiPath).ToList());
            Misc.failIfNoAuth(noAuth);
            return AsyncPrimitives.MakeAsync(new SuccessResultWrapper(new Tuple<FSharpList<string>, int?>(paths, notSupervisor)));
        }
    }

    /// <summary>
    /// Changes the machine name of the files.
    /// </summary>
    internal sealed class ReplaceMachineNameQuery : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>>>
    {
        public userData uid;
        public string machine_name_old;
        public string machine_name_new;

        internal ReplaceMachineNameQuery(userData uid, string machine_name_old, string machine_name_new)
        {
            this.uid = uid;
            this.machine_name_old = machine_name_old;
            this.machine_name_new = machine_name_new;
        }

        public override FSharpAsync<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>> Invoke(tabblesEntities dd)
        {
            int? noAuth = null;
            int? notSupervisor = null;
            ISingleResult<replaceMachineNameOfAllFilesInOrgResult> changed = dd.replaceMachineNameOfAllFilesInOrg(machine_name_old, machine_name_new, false, uid.udUserName, uid.udPassword, ref noAuth, ref notSupervisor);
            Misc.failIfNoAuth(noAuth);
            return DefaultAsyncBuilder.Return(new Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>(changed, notSupervisor));
        }
    }

    /// <summary>
    /// Once the names are changed, the user is told and the window closes.
    /// </summary>
    internal sealed class ReplaceMachineNameDoneHandler : FSharpFunc<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>, FSharpAsync<Unit>>
    {
        public wndDeleteFilesInDbStep2 wnd2;

        internal ReplaceMachineNameDoneHandler(wndDeleteFilesInDbStep2 wnd2)
        {
            this.wnd2 = wnd2;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?> result)
        {
            TaggerLibCSharp.MessageBox.Show(sd(Resource1.completed), sd(Resource1.infoLong), wnd2, MessageBoxButton.OK, false);
            wnd2.Close();
            return DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class BindReplaceResultContinuation
    {
        public FSharpAsync<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>> computation;
        public FSharpFunc<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>, FSharpAsync<Unit>> binder;

        internal BindReplaceResultContinuation(FSharpAsync<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>> computation, FSharpFunc<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    internal sealed partial class PathChangeQueryBody
    {
        /// <summary>
        /// The files of this computer stored under the old folder, each with the path it gets
        /// under the new folder, and the authorisation answer of the database.
        /// </summary>
        public override FSharpAsync<Tuple<int?, FSharpList<dbFunctionsWithTransactions.pathChanged>>> Invoke(Unit unitVar)
        {
            string oldPath = strOldPathFull;
            string newPath = strNewPathFull;
            int? noAuth = null;
            FSharpList<dbFunctionsWithTransactions.pathChanged> changes = ListModule.OfSeq(dd.getFilesToMove(ud.udUserName, ud.udPassword, ref noAuth, oldPath, Environment.MachineName).ToList()
                .Select(f => new dbFunctionsWithTransactions.pathChanged(f.path, newPath + f.path.Substring(Math.Min(oldPath.Length, f.path.Length)))));
            return AsyncPrimitives.MakeAsync(new ReturnPathChangesSuccess(new Tuple<int?, FSharpList<dbFunctionsWithTransactions.pathChanged>>(noAuth, changes)));
        }
    }

    // ---- One item of the tree beside a file panel: where it goes, what its events do ----

    internal sealed partial class ChainedTreeItemAsync
    {
        public FSharpAsync<Unit> maybeCanc;
        public FSharpFunc<Unit, FSharpAsync<TreeViewItem>> binder;

        internal ChainedTreeItemAsync(FSharpAsync<Unit> maybeCanc, FSharpFunc<Unit, FSharpAsync<TreeViewItem>> binder)
        {
            this.maybeCanc = maybeCanc;
            this.binder = binder;
        }
    }

    /// <summary>
    /// Where an item of the tabble goes among the items: before the first one whose tabble comes
    /// after it by name (FindSortedInsertIndex), the order the tree's children are sorted in.
    /// </summary>
    internal static int positionAmongSiblings(ItemCollection items, phTabble ak) =>
        FindSortedInsertIndex(0, ak, ListModule.OfSeq(items.OfType<TreeViewItem>().Select(tabbleOfTreeItem).Where(t => t != null).Select(t => t.Value)));

    internal sealed partial class InsertContinuation
    {
        /// <summary>
        /// Puts the item under its parent, at the end or at its place in the order; an insertion
        /// that fails adds it at the end (AddItemToParentOnError).
        /// </summary>
        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar)
        {
            int pos = whereToInsert.Tag == 1 ? positionAmongSiblings(tviParent.Items, TabbleHandle) : tviParent.Items.Count;
            FSharpAsync<Unit> insert = DefaultAsyncBuilder.Delay(new InsertItemAsync(Item, tviParent, pos));
            FSharpAsync<Unit> guarded = AsyncPrimitives.MakeAsync(new TryInsertAsync(Item, tviParent, insert));
            return AsyncPrimitives.MakeAsync(new BindSequence(guarded, new MakeItemAsync(Item)));
        }
    }

    /// <summary>
    /// Puts a root item of the tree at its place in the order of the tabbles.
    /// </summary>
    internal sealed class InsertTopLevelInPlace : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        public phTabble TabbleHandle;
        public IFilePanelExplorer Explorer;
        public TreeViewItem TreeItem;

        internal InsertTopLevelInPlace(phTabble tabbleHandle, IFilePanelExplorer explorer, TreeViewItem treeItem)
        {
            this.TabbleHandle = tabbleHandle;
            this.Explorer = explorer;
            this.TreeItem = treeItem;
        }

        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar)
        {
            ItemCollection items = Explorer.treeView.Items;
            items.Insert(positionAmongSiblings(items, TabbleHandle), TreeItem);
            return AsyncPrimitives.MakeAsync(new SuccessReturn(TreeItem));
        }
    }

    /// <summary>
    /// Puts a root item of the tree after the others.
    /// </summary>
    internal sealed class InsertTopLevelAtEnd : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        public IFilePanelExplorer Explorer;
        public TreeViewItem TreeItem;

        internal InsertTopLevelAtEnd(IFilePanelExplorer explorer, TreeViewItem treeItem)
        {
            this.Explorer = explorer;
            this.TreeItem = treeItem;
        }

        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar)
        {
            Explorer.treeView.Items.Add(TreeItem);
            return AsyncPrimitives.MakeAsync(new SuccessReturn(TreeItem));
        }
    }

    internal sealed partial class TabbleDragContext
    {
        /// <summary>
        /// Something dragged over the item: the item is lit (DragEnterHighlighter puts it back
        /// when the drag leaves) and, if it is closed, it opens when the open timer fires.
        /// </summary>
        internal void Invoke(object s, DragEventArgs ea)
        {
            ((RoutedEventArgs)ea).Handled = true;
            System.Windows.Media.SolidColorBrush scb = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(80, 200, 200, 200));
            scb.Freeze();
            TabbleTree.border_item.Background = scb;
            if (!TreeItem.IsExpanded)
            {
                mainSplit2.timerOpenTvi.tvi = FSharpOption<TreeViewItem>.Some(TreeItem);
                mainSplit2.timerOpenTvi.timer.Enabled = true;
            }
        }
    }

    /// <summary>
    /// A drop on an item of the tree: tabbles dropped go under the item's tabble, files and
    /// folders dropped are tagged with it.
    /// </summary>
    internal sealed class TreeItemDropHandler
    {
        public phTabble TargetTabble;
        public userData uid;
        public ucTabbleTree TabbleTree;

        public TreeItemDropHandler(phTabble ak, userData uid, IFilePanelExplorer fp, ucTabbleTree kit)
        {
            this.TargetTabble = ak;
            this.uid = uid;
            this.TabbleTree = kit;
        }

        internal void Invoke(object s, DragEventArgs ea)
        {
            ((RoutedEventArgs)ea).Handled = true;
            TabbleTree.border_item.Background = System.Windows.Media.Brushes.Transparent;
            FSharpAsync<Unit> a;
            AkDataObject ado = ea.Data.GetData(typeof(AkDataObject)) as AkDataObject;
            if (ado != null)
            {
                FSharpList<akAndParent> aks = ListModule.Filter(new ExcludesTabblePredicate(TargetTabble), ado.aks);
                a = onAksDroppedOnAk(TargetTabble, aks, Misc.copyOrMove.CmUnspecified, uid);
            }
            else if (ea.Data.GetData(DataFormats.FileDrop) is string[] paths)
            {
                FSharpList<ctInDbFormat> cts = ListModule.OfSeq(paths.Select(p => ctInDbFormat.NewCtFile(new fileInDbFormat(p, Environment.MachineName, uid.udOrganization, System.IO.Directory.Exists(p)))));
                a = onCtsDroppedOnAtomsOrVicev(cts, FSharpList<phTabble>.Cons(TargetTabble, FSharpList<phTabble>.Empty), uid);
            }
            else
            {
                a = DefaultAsyncBuilder.Zero();
            }
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    /// <summary>
    /// The right button on an item of the tree opens the menu of its tabble.
    /// </summary>
    internal sealed class TreeItemContextMenuHandler
    {
        public initTabbleElementData InitData;
        public phTabble TargetTabble;
        public FSharpOption<TreeViewItem> parent;
        public userData uid;
        public IFilePanelExplorer FilePanel;
        public TreeViewItem TreeItem;

        public TreeItemContextMenuHandler(initTabbleElementData initData, phTabble ak, FSharpOption<TreeViewItem> parent, userData uid, IFilePanelExplorer fp, TreeViewItem tvi, ucTabbleTree kit)
        {
            this.InitData = initData;
            this.TargetTabble = ak;
            this.parent = parent;
            this.uid = uid;
            this.FilePanel = fp;
            this.TreeItem = tvi;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            ((RoutedEventArgs)ea).Handled = true;
            FSharpOption<phTabble> parentAk = parent == null ? null : tabbleOfTreeItem(parent.Value);
            FSharpOption<phTag> parentTag = parentAk != null && parentAk.Value is phTabble.PhysicalSetCase pts && pts.Item is physicalTabbleSet.PtsTag tag ? FSharpOption<phTag>.Some(tag.Item) : null;
            Misc.AkaEntry entry = new Misc.AkaEntry(TargetTabble, what_canvas_to_put_tabble_into.WctTreeFp, Misc.ListItemOrigin.AkpOther, InitData, false);
            wnd_file_panel fp = FilePanel as wnd_file_panel;
            FSharpAsync<Unit> a = openTabbleContextMenu2(FSharpList<Misc.AkaEntry>.Cons(entry, FSharpList<Misc.AkaEntry>.Empty), null,
                Misc.tabble_menu_kind.NewTkm_clickedTabbleInTree(new Tuple<FSharpOption<phTag>, TreeViewItem>(parentTag, TreeItem)),
                fp == null ? null : FSharpOption<wnd_file_panel>.Some(fp), NoOpUnitFunction.NoOpInstance, uid);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    /// <summary>
    /// The left button on an item of the tree: a double click opens or closes it, a single one may
    /// start dragging it.
    /// </summary>
    internal sealed class TreeItemLeftClickHandler
    {
        public IFilePanelExplorer FilePanel;
        public TreeViewItem TreeItem;
        public ucTabbleTree TabbleTree;

        public TreeItemLeftClickHandler(IFilePanelExplorer fp, TreeViewItem tvi, ucTabbleTree kit)
        {
            this.FilePanel = fp;
            this.TreeItem = tvi;
            this.TabbleTree = kit;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            if (FilePanel is wnd_file_panel fp)
            {
                left_mouse_clicked_on_some_part_of_tabble_tree_fp(TabbleTree, ea, fp, TreeItem);
            }
        }
    }

    // ---- Creating tabbles, the quick dialogs ----

    /// <summary>
    /// Creating an extension tabble: the extension is checked and created by
    /// uiCreateNewTabbleWithDialogPart2_5, which reports to the continuation.
    /// </summary>
    internal sealed class CreateTabbleContinuation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string est_desiderata;
        public int colorDesired;
        public userData uid;
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;

        internal CreateTabbleContinuation2(string est_desiderata, int colorDesired, userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont)
        {
            this.est_desiderata = est_desiderata;
            this.colorDesired = colorDesired;
            this.uid = uid;
            this.cont = cont;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) => uiCreateNewTabbleWithDialogPart2_5(est_desiderata, colorDesired, uid, cont);
    }

    /// <summary>
    /// After a tabble was added to the chosen ones, the selector's other items are enabled again
    /// where they may be.
    /// </summary>
    internal sealed class RefreshQuickSelector : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public uc_quick_tabble_selector ts;

        internal RefreshQuickSelector(uc_quick_tabble_selector ts)
        {
            this.ts = ts;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) => wnd_riattiva_gli_item_che_lo_richiedono(ts);
    }

    /// <summary>
    /// The OK and menu buttons of a quick selector are enabled only while some tabble is chosen.
    /// </summary>
    internal static void UpdateQuickSelectorState(uc_quick_tabble_selector ts, Unit unitVar0)
    {
        bool some = ts.wp_tabbles.Children.Count > 0;
        ts.btn_ok.IsEnabled = some;
        ts.btn_menu.IsEnabled = some;
    }

    /// <summary>
    /// The item before tvi among its siblings, or None when tvi is the first (or has no parent
    /// that can be walked).
    /// </summary>
    internal static FSharpOption<TreeViewItem> FindPreviousSiblingItem(TreeViewItem tvi)
    {
        FSharpOption<mainSplit2.virtualTreeNode> parent = mainSplit2.createVirtualTreeNode(tvi.Parent);
        if (parent == null)
        {
            return null;
        }
        ItemCollection items = mainSplit2.vtnGetItems(parent.Value);
        int i = items.IndexOf(tvi);
        return i > 0 ? FSharpOption<TreeViewItem>.Some((TreeViewItem)items.GetItemAt(i - 1)) : null;
    }

    internal sealed partial class QuickDialogClosureState<TPanel>
    {
        /// <summary>
        /// When the dialog closed with its main action, the chosen tabbles are opened together: in
        /// the panel the dialog was opened from, or else in a panel of their own.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (!result.contents.IsQdr_main_action)
            {
                return DefaultAsyncBuilder.Zero();
            }
            FSharpList<logicalTabbleWithInitData> chosen = ListModule.OfSeq(wnd.ts.wp_tabbles.Children.OfType<ucTabbleTree>().Select(kit => new logicalTabbleWithInitData(kit.m_ak, kit.mInitTabbleElementData)));
            if (chosen.IsEmpty)
            {
                return DefaultAsyncBuilder.Zero();
            }
            FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>> pairs = ListModule.Map(PairWithEmptyTabbleState.Instance, chosen);
            if (mfp != null)
            {
                return mainSplit2b.createComboSearchFp(true, ListModule.Map(CreateAttachmentFromTabble.Instance, pairs), true, mfp.Value, uid);
            }
            return createComboSearchDesktop(null, pairs, uid);
        }
    }

    // ---- The side panel (the tree beside a file panel) ----

    /// <summary>
    /// The latest rebuild asked for each panel's tree; an older one still running stops.
    /// </summary>
    private static readonly Dictionary<wnd_file_panel, long> sidePanelRebuildEntitled = new Dictionary<wnd_file_panel, long>();

    private static long sidePanelRebuildCount;

    /// <summary>
    /// Rebuilds the tree beside the panel; a rebuild asked for later cancels this one, which ends
    /// quietly (HandleRedrawCancelled).
    /// </summary>
    internal sealed class RebuildSidePanelWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        internal RebuildSidePanelWorkflow(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            long myUniqueId = Interlocked.Increment(ref sidePanelRebuildCount);
            lock (sidePanelRebuildEntitled)
            {
                sidePanelRebuildEntitled[fp] = myUniqueId;
            }
            return DefaultAsyncBuilder.TryWith(RebuildPanelIfCurrent(fp, Misc.getUid(), myUniqueId), FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(HandleRedrawCancelled));
        }
    }

    /// <summary>
    /// Fills the tree while this rebuild is still the latest one asked for the panel.
    /// </summary>
    internal sealed class RebuildPanelIfCurrentWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public userData uid;
        public long myUniqueId;

        internal RebuildPanelIfCurrentWorkflow(wnd_file_panel fp, userData uid, long myUniqueId)
        {
            this.fp = fp;
            this.uid = uid;
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wnd_file_panel panel = fp;
            long id = myUniqueId;
            FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                lock (sidePanelRebuildEntitled)
                {
                    if (sidePanelRebuildEntitled.TryGetValue(panel, out long entitled) && entitled != id)
                    {
                        throw new OperationCanceledException();
                    }
                }
                return DefaultAsyncBuilder.Zero();
            }));
            return fpFillTreeInBg(terminaSeNonHaiPiuIlDiritto, Misc.ampiezzaOProfondità.AopAmpiezza, DispatcherPriority.Normal, fp, uid);
        }
    }

    // ---- Files: pasting, selecting, locating ----

    /// <summary>
    /// Pastes the files and folders of the clipboard into the folder: moved if they were cut,
    /// copied otherwise.
    /// </summary>
    internal sealed class PasteFilesInClipboardWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public fileInDbFormat destDir;

        internal PasteFilesInClipboardWorkflow(fileInDbFormat destDir)
        {
            this.destDir = destDir;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (!Clipboard.ContainsData(DataFormats.FileDrop))
            {
                popup.showPopup(sd(Resource1.infoLong), sd(Resource1.the_clip_does_not_3), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                return DefaultAsyncBuilder.Zero();
            }
            string[] paths = (string[])Clipboard.GetData(DataFormats.FileDrop);
            // The program that cut the files says so with the "Preferred DropEffect" format (2 is
            // a move).
            bool cut = Clipboard.GetData("Preferred DropEffect") is System.IO.MemoryStream ms && ms.Length > 0 && (ms.ReadByte() & 2) != 0;
            int org = Misc.getUid().udOrganization;
            FSharpList<fileInDbFormat> files = ListModule.OfSeq(paths.Select(p => new fileInDbFormat(p, Environment.MachineName, org, System.IO.Directory.Exists(p))));
            return mainSplit2b.pasteFilesToDir(files, destDir, !cut);
        }
    }

    /// <summary>
    /// A click on a file: with Ctrl it joins or leaves the selection, without it becomes the only
    /// file selected (and is previewed).
    /// </summary>
    internal sealed class SelectOrDeselectFileStep<g> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item ifi;
        public wnd_file_panel fp;
        public FSharpFunc<ContextMenu, FSharpFunc<ctInDbFormat, FSharpFunc<wnd_file_panel, FSharpFunc<g, FSharpFunc<FSharpFunc<userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>, FSharpAsync<Unit>>>>>> fillMenuWithTabblesOfCt;
        public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles;
        public g uid;

        internal SelectOrDeselectFileStep(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ContextMenu, FSharpFunc<ctInDbFormat, FSharpFunc<wnd_file_panel, FSharpFunc<g, FSharpFunc<FSharpFunc<userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>, FSharpAsync<Unit>>>>>> fillMenuWithTabblesOfCt, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles, g uid)
        {
            this.ifi = ifi;
            this.fp = fp;
            this.fillMenuWithTabblesOfCt = fillMenuWithTabblesOfCt;
            this.showDialogWhichDisplaysAndSolvesShadowFiles = showDialogWhichDisplaysAndSolvesShadowFiles;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            ctInDbFormat ct = ifi.ifi_ct;
            FSharpList<ctInDbFormat> selection;
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                bool wasSelected = SeqModule.Exists(new mainSplit2b.IsFileItemCt(ifi), fp.selected_cts);
                selection = wasSelected ? ListModule.Filter(FSharpFunc<ctInDbFormat, bool>.FromConverter(c => !c.Equals(ct)), fp.selected_cts) : FSharpList<ctInDbFormat>.Cons(ct, fp.selected_cts);
            }
            else
            {
                selection = FSharpList<ctInDbFormat>.Cons(ct, FSharpList<ctInDbFormat>.Empty);
            }
            FSharpAsync<Unit> marks = Misc.setta_stato_selected_di_tutti_i_ct_item(selection, fp);
            return AsyncPrimitives.MakeAsync(new BindAsyncStep(marks, new MiscAfterDb2.SelectCtsAsync(fp, selection)));
        }
    }

    /// <summary>
    /// A right click on the empty part of a file panel: no file stays selected and the panel's
    /// menu opens.
    /// </summary>
    internal sealed class OpenFilePanelContextMenuStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public userData uid;

        internal OpenFilePanelContextMenuStep(wnd_file_panel fp, userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> deselect = DefaultAsyncBuilder.Delay(new MiscAfterDb2.SelectCtsAsync(fp, FSharpList<ctInDbFormat>.Empty));
            FSharpAsync<Unit> marks = Misc.setta_stato_selected_di_tutti_i_ct_item(FSharpList<ctInDbFormat>.Empty, fp);
            FSharpAsync<Unit> cleared = AsyncPrimitives.MakeAsync(new BindAsyncStep(marks, new ConstantAsync4(deselect)));
            return AsyncPrimitives.MakeAsync(new BindAsyncStep(cleared, new mainSplit3.BuildContextMenu(uid, FSharpList<ctInDbFormat>.Empty, fp)));
        }
    }

    /// <summary>
    /// The tabble of the folder a file is in, and the file as the item to highlight there.
    /// </summary>
    internal static Tuple<logicalTabbleWithInitData, FSharpOption<ctToHighlight>> folderTabbleOfFile(fileInDbFormat fi, userData uid)
    {
        string dir = System.IO.Path.GetDirectoryName(fi.fiPath.TrimEnd(System.IO.Path.DirectorySeparatorChar)) ?? fi.fiPath;
        initTabbleElementData dat = new initTabbleElementData("---unused---", FSharpOption<string>.Some("--dir"), false, true, uid.udColorGeneric, false, FSharpOption<string>.Some(uid.udUserName), false, null);
        phTabble ak = phTabble.NewPts(physicalTabbleSet.NewPtsFolder(new logicalFolderShortcut(fi.fiMachineName, dir, uid.udUid, dir)));
        return new Tuple<logicalTabbleWithInitData, FSharpOption<ctToHighlight>>(new logicalTabbleWithInitData(ak, dat), FSharpOption<ctToHighlight>.Some(new ctToHighlight(ctInDbFormat.NewCtFile(fi), true)));
    }

    /// <summary>
    /// Shows a file in a new panel: its folder, with the file highlighted.
    /// </summary>
    internal sealed class LocateFileNewWinStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public fileInDbFormat fpath;
        public userData uid;

        internal LocateFileNewWinStep(fileInDbFormat fpath, userData uid)
        {
            this.fpath = fpath;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tuple<logicalTabbleWithInitData, FSharpOption<ctToHighlight>> folder = folderTabbleOfFile(fpath, uid);
            FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>> pairs = FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>>.Cons(new Tuple<logicalTabbleWithInitData, TabOrigin>(folder.Item1, TabOrigin.NewHtwa_from_ground_floor(htwagf.Htwagf_none)), FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>>.Empty);
            return createComboSearchDesktop(folder.Item2, pairs, uid);
        }
    }

    /// <summary>
    /// Shows a file in the panel: its folder, with the file highlighted.
    /// </summary>
    internal sealed class LocateFileExistingWinStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public fileInDbFormat fi;
        public wnd_file_panel fp;
        public userData uid;

        internal LocateFileExistingWinStep(fileInDbFormat fi, wnd_file_panel fp, userData uid)
        {
            this.fi = fi;
            this.fp = fp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tuple<logicalTabbleWithInitData, FSharpOption<ctToHighlight>> folder = folderTabbleOfFile(fi, uid);
            return activateSearchFp(folder.Item1.ltiLt, TabOrigin.NewHtwa_from_ground_floor(htwagf.Htwagf_none), true, fp, folder.Item2, Misc.reset_file_filter.Rf_reset_filter, uid, folder.Item1.ltiDat);
        }
    }

    // ---- Tabbles: creating them, clicking them ----

    internal sealed partial class ShowCreatedPopupAsync
    {
        public dbFunctionsWithTransactions.parent parent;
        public dbFunctionsWithTransactions.createTabbleRes res;
        public phTabble TabbleHandle;

        internal ShowCreatedPopupAsync(dbFunctionsWithTransactions.parent parent, dbFunctionsWithTransactions.createTabbleRes res, phTabble tabbleHandle)
        {
            this.parent = parent;
            this.res = res;
            this.TabbleHandle = tabbleHandle;
        }
    }

    /// <summary>
    /// Once the rule on the file-name pattern is stored, the binder (which clears the rules cache)
    /// gets the rules.
    /// </summary>
    internal sealed class BindRulesAsync : AsyncBinding<Unit, FSharpList<logicalRule>> { internal BindRulesAsync(FSharpAsync<FSharpList<logicalRule>> c, FSharpFunc<FSharpList<logicalRule>, FSharpAsync<Unit>> b) : base(c, b) { } }

    internal sealed partial class AsyncBindStep13
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep13(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    /// <summary>
    /// Opens a file panel for the user (or brings one back).
    /// </summary>
    internal sealed class CreateFilePanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => createOrActivateFp(Misc.getUid());

        internal static readonly CreateFilePanelAsync Instance = new CreateFilePanelAsync();
    }

    internal sealed partial class BringExplorerOnTopAction
    {
        /// <summary>
        /// The open file panels come back on top of the other windows.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            foreach (wnd_file_panel fp in Misc.g_fps)
            {
                if (fp.WindowState == WindowState.Minimized)
                {
                    fp.WindowState = WindowState.Normal;
                }
                fp.Activate();
            }
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The colours of the user's palette, in the order the dialogs show them.
    /// </summary>
    internal sealed class PaletteColorsQuery : FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>
    {
        public userData uid;

        internal PaletteColorsQuery(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar) => dbFunctionsWithTransactions.getColorsOrderedForDialog(uid.udUid);
    }

    /// <summary>
    /// The three colour combos of the dialog that creates a tabble get the palette.
    /// </summary>
    internal sealed class ApplyPaletteColorsToWindow : FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>>
    {
        public win_create_tabble wnd;

        internal ApplyPaletteColorsToWindow(win_create_tabble wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<getColorsInPaletteOfUserSortedResult> colors)
        {
            FSharpAsync<Unit> normal = new mainSplit2b.ColorComboUpdater(wnd.cmb_normal_category).Invoke(colors);
            FSharpAsync<Unit> special = new mainSplit2b.ColorComboUpdater(wnd.cmb_special_category).Invoke(colors);
            FSharpAsync<Unit> extension = new mainSplit2b.ColorComboUpdater(wnd.cmb_color_extension).Invoke(colors);
            return DefaultAsyncBuilder.Bind(normal, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => DefaultAsyncBuilder.Bind(special, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ => extension))));
        }
    }

    internal sealed class BindPaletteColorsAsync : AsyncBinding<Unit, FSharpList<getColorsInPaletteOfUserSortedResult>> { internal BindPaletteColorsAsync(FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> c, FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<Unit>> b) : base(c, b) { } }

    internal sealed partial class PendingTabbleAction
    {
        /// <summary>
        /// Once the tabble is opened (HandleTabbleClick), the panel goes to it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
            OptionalPanel == null ? DefaultAsyncBuilder.Zero() : SelectTabbleInPanel(OptionalPanel.Value, Tabble.ak, Tabble.tc_ist, uid, null);
    }

    internal sealed partial class TabbleActivationState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => SelectTabbleInPanel(fp, ak, ist, uid, null);
    }

    internal sealed partial class PendingTabbleAddData
    {
        /// <summary>
        /// Adds the tabble to the ones chosen in the quick selector (unless it is there already):
        /// its line is made with the tabble's element as icon, then the choice is cleared and the
        /// line flies in (SelectCategoryAndAddStep).
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            phTabble chosen = ak;
            if (ts.wp_tabbles.Children.OfType<ucTabbleTree>().Any(k => k.m_ak.Equals(chosen)))
            {
                return DefaultAsyncBuilder.Zero();
            }
            FSharpRef<ucTabbleTree> uct = new FSharpRef<ucTabbleTree>(new ucTabbleTree(akStr, ak, what_canvas_to_put_tabble_into.Wctpti_dialog, labParentsForMoving.LpNotAvailable, dat));
            MiscAfterDb.initUcTabbleTree(uct.contents);
            FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>> factory = MiscBeforeDb.callRef(mainSplit2b.gUiCreateTabbleElementOfAk);
            FSharpAsync<TabbleControl> element = FSharpFunc<FSharpOption<wnd_file_panel>, userData>.InvokeFast(
                FSharpFunc<phTabble, labParentsForMoving>.InvokeFast(factory, ak, labParentsForMoving.LpNotAvailable, what_canvas_to_put_tabble_into.Wctpti_dialog, false), null, uid, dat);
            FSharpAsync<Unit> added = AsyncPrimitives.MakeAsync(new BindTabbleStep(element, new TabbleAddStep(ak, ts, dialog_win, arm, uid, dat, uct)));
            FSharpAsync<Unit> animated = DefaultAsyncBuilder.Delay(new SelectCategoryAndAddStep(chosenKit, ak, akStr, ts, arm, uid, uct));
            return AsyncPrimitives.MakeAsync(new BindAsyncStep(added, new ConstantAsync4(animated)));
        }
    }

    /// <summary>
    /// A press on a tabble of the panel (in the address bar or among the files) may start dragging
    /// it: the press is remembered with its place.
    /// </summary>
    internal static void HandleMouseDownInFilePanel(TabbleControl t, MouseButtonEventArgs ea, wnd_file_panel fp, Unit unitVar)
    {
        Point pos = ea.GetPosition(fp);
        if (t.tc_ist.ist_wctpti.Tag == 4)
        {
            new TabbleTreeDragStarter(t.tc_ist, pos).Invoke(null);
        }
        else
        {
            new mainSplit2b.LeftMouseDragStart(t.tc_ist, pos).Invoke(null);
        }
    }

    /// <summary>
    /// A press on a tabble of the desktop: the press is remembered, as it may start a drag.
    /// </summary>
    internal static void TabbleMouseDown(TabbleControl t, MouseButtonEventArgs ea, wnd_file_panel fp, Unit unitVar)
    {
        new mainSplit2b.LeftMouseDragStart(t.tc_ist, ea.GetPosition(fp)).Invoke(null);
    }

    /// <summary>
    /// A press on the name of a tabble beside the files: the press is remembered, as it may start
    /// a drag.
    /// </summary>
    internal static void TabbleLabelMouseDown(TabbleControl t, MouseButtonEventArgs ea, wnd_file_panel fp, FSharpOption<Unit> unitVar)
    {
        new mainSplit2b.LeftMouseDragStart(t.tc_ist, ea.GetPosition(fp)).Invoke(null);
    }

    // ---- The quick dialog's tree ----

    internal sealed partial class QuickTabbleContinuation
    {
        /// <summary>
        /// Redraws the quick dialog's tree: with something typed, the tabbles whose name matches
        /// it; otherwise the tabbles of the workspace; in the order of their names.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            TreeViewControl.Items.Clear();
            IEnumerable<phTabble> candidates = ho_digitato_qualcosa
                ? treeData.stcrAllSuggestedNodes2.Where(ak => Misc.stringMatchesPattern(Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, ak), SearchPattern, MatchCriterion))
                : Misc.itemDefault(treeData.stcrChildrenOf2, uid.udWorkspaceTabble, new HashSet<phTabble>());
            FSharpList<phTabble> aks = ListModule.SortWith(CompareByNameFunc.Singleton, ListModule.OfSeq(candidates));
            return DefaultAsyncBuilder.Delay(new QuickDialogRefreshAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, TypingState, treeData, uid, DispatchPriority, TreeViewControl, wp_tabbles, TabbleSelector, ho_digitato_qualcosa, SearchPattern, MatchCriterion, dialog_win, ArrangeMode, tviStyle, disableDropdownMenu, kitsInAtb, aks));
        }
    }

    internal sealed partial class QuickTabbleStateLite
    {
        /// <summary>
        /// The same redraw, with the tabbles already chosen read from the selector.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<ucTabbleTree> kitsInAtb = ListModule.OfSeq(wp_tabbles.Children.OfType<ucTabbleTree>());
            return new QuickTabbleContinuation(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, TypingState, treeData, uid, DispatchPriority, TreeViewControl, wp_tabbles, TabbleSelector, ho_digitato_qualcosa, SearchPattern, MatchCriterion, dialog_win, ArrangeMode, tviStyle, disableDropdownMenu, kitsInAtb).Invoke(null);
        }
    }

    internal sealed partial class QuickTagDispatchClosure
    {
        /// <summary>
        /// Fills the quick dialog's tree, as QuickFillState does.
        /// </summary>
        public override FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp) =>
            QuickFillState.Instance.Invoke(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp);
    }

    // ---- Deleting tabbles ----

    internal sealed partial class PanelTablesContinuation
    {
        /// <summary>
        /// First asks the database whether each tabble may be deleted.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            userData u = uid;
            FSharpAsync<FSharpList<Tuple<phTabble, bool>>> checks = Misc.execTasks(ListModule.Map(FSharpFunc<phTabble, FSharpAsync<Tuple<phTabble, bool>>>.FromConverter(ak => DefaultAsyncBuilder.Delay(new CheckEliminableTabble(u, ak))), Tables));
            return AsyncPrimitives.MakeAsync(new TupleListBindStep(checks, new PanelTablesState(wndOwner, contIfSuccess, Tables, uid)));
        }
    }

    internal sealed partial class PanelTablesState
    {
        /// <summary>
        /// A tabble the user may not delete stops the whole deletion; otherwise the user confirms,
        /// the tabbles are deleted (deleteTabblesWithoutConfirmationAndUpdatePanels) and the
        /// caller's continuation runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<phTabble, bool>> pairs)
        {
            Window owner = wndOwner == null ? null : wndOwner.Value;
            if (pairs.Any(p => NegateEliminableFlag.Instance.Invoke(p)))
            {
                TaggerLibCSharp.MessageBox.Show(sd(Resource1.noPermissionToPerformAction), sd(Resource1.error), owner, MessageBoxButton.OK, false);
                return DefaultAsyncBuilder.Zero();
            }
            string names = string.Join(", ", Tables.Select(ak => Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, ak)));
            if (TaggerLibCSharp.MessageBox.Show(sd(Resource1.deletet2) + ": " + names + "?", sd(Resource1.confirm), owner, MessageBoxButton.YesNo, false) != MessageBoxResult.Yes)
            {
                return DefaultAsyncBuilder.Zero();
            }
            FSharpFunc<Unit, Unit> cont = contIfSuccess;
            return AsyncPrimitives.MakeAsync(new BindAsyncStep(deleteTabblesWithoutConfirmationAndUpdatePanels(Tables, uid), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                cont.Invoke(null);
                return DefaultAsyncBuilder.Zero();
            })));
        }
    }

    internal sealed partial class DeleteRulesState
    {
        /// <summary>
        /// The rules of the tabbles are gone and none was refused: the report follows.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
            new RuleDeletionState(aks, rulesDeleted, FSharpList<phTabble>.Empty, FSharpList<phTabble>.Empty).Invoke(null);
    }

    internal sealed partial class RuleDeletionState
    {
        /// <summary>
        /// The tabbles not refused are the deleted ones; the report follows.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<phTabble> refused = ListModule.Append(nonEliminatiPerPermessiInsuffInGeneral, nonEliminatiPerPermessiInsuff);
            FSharpList<phTabble> eliminati = ListModule.Filter(FSharpFunc<phTabble, bool>.FromConverter(ak => !refused.Contains(ak)), aks);
            return new DeleteTabblesContinuation(aks, rulesDeleted, nonEliminatiPerPermessiInsuffInGeneral, nonEliminatiPerPermessiInsuff, eliminati).Invoke(null);
        }
    }

    internal sealed partial class DeleteTabblesContinuation
    {
        /// <summary>
        /// The end of a deletion: the deleted tabbles are queued for the file panels, whose updater
        /// is woken; the plug-ins hear of them, and the user is told of those that could not be
        /// deleted.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            myLog.logPrint("tabbles deleted: " + eliminati.Length + ", rules deleted with them: " + rulesDeleted, null, false);
            Misc.gAksToRemoveFromFilePanelsBecauseTheyWereDeleted = ListModule.Append(eliminati, Misc.gAksToRemoveFromFilePanelsBecauseTheyWereDeleted);
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            FSharpList<phTabble> refused = ListModule.Append(nonEliminatiPerPermessiInsuffInGeneral, nonEliminatiPerPermessiInsuff);
            if (!refused.IsEmpty)
            {
                string names = string.Join(", ", refused.Select(ak => Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, ak)));
                popup.showPopup(sd(Resource1.error), sd(Resource1.noPermissionToPerformAction) + " " + names, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
            }
            return new NotifyPluginsAsync(eliminati).Invoke(null);
        }
    }

    internal sealed partial class PluginNotifier
    {
        /// <summary>
        /// The plug-in interface carries no notice of deleted tags, so a plug-in learns nothing here.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(TaggerApi.IPlugin plugin) => DefaultAsyncBuilder.Zero();
    }

    internal sealed partial class QuickFillTreeArgs
    {
        public QuickFillState Context;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public Misc.che_cosa_sto_digitando_da_tastiera KeyboardInput;
        public suggestedTabblesComputationResult treeData;
        public userData uid;
        public DispatcherPriority Priority;
    }

    internal sealed partial class RecentTabblesDialogClosure
    {
        public RecentListStage Context;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public DispatcherPriority dp;
        public ListView lv_recenti;
        public bool devoVedereSoloTabbleNormaliLocali;
        public WrapPanel wp_tabbles;
        public RecentListInvocation State;
        public uc_quick_tabble_selector ts;
        public compact_sort cs;
        public FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat;
        public bool ho_digitato_qualcosa;
        public string pat;
    }

    // ---- tabble nucleus picture ----

    /// <summary>
    /// The picture in the nucleus of a tag's tabble. A tag holds only its name and owner, so it
    /// has no picture of its own: the nucleus shows the short form of the name instead.
    /// </summary>
    internal static mainSplit1.drawingbrush_type TagDrawingBrush(what_canvas_to_put_tabble_into wctpti, userData uid, phTag tag, Unit unitVar) =>
        mainSplit1.drawingbrush_type.Dbr_none;

    /// <summary>
    /// The brush and the text a nucleus shows for a picture: the picture's brush and no text, or
    /// neither when there is no picture.
    /// </summary>
    internal static Tuple<System.Windows.Media.TileBrush, string> BrushTupleOfDrawingBrush(mainSplit1.drawingbrush_type brushType, Unit unitVar)
    {
        if (brushType is mainSplit1.drawingbrush_type.Dbr_imagebrush image)
        {
            return new Tuple<System.Windows.Media.TileBrush, string>(image.item, null);
        }
        if (brushType is mainSplit1.drawingbrush_type.Dbr_parsed parsed)
        {
            return new Tuple<System.Windows.Media.TileBrush, string>(parsed.item, null);
        }
        return new Tuple<System.Windows.Media.TileBrush, string>(null, null);
    }

    // ---- next page of a file panel and the per-item tag refresh ----

    internal sealed partial class PageNextClickHandler
    {
        public wnd_file_panel FilePanel;
        public FSharpOption<ctToHighlight> ctToHighlight;
    }

    /// <summary>
    /// The file item of the panel that shows the item ctl (compared in lower case), if the panel
    /// shows it.
    /// </summary>
    internal sealed partial class FileItemLookup
    {
        public override FSharpOption<i_file_item> Invoke(Unit unitVar)
        {
            ctInDbFormat ctLower = sqlServerInterop.ctLowercaseOfCt(ctl);
            foreach (UIElement child in getActivePanel(fp).Children)
            {
                if (child is i_file_item ifi && sqlServerInterop.ctLowercaseOfCt(ifi.ifi_ct).Equals(ctLower))
                {
                    return FSharpOption<i_file_item>.Some(ifi);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// For one item of the page: on the UI thread, finds the item's file item in the panel, then
    /// refreshes its tags from the suggested tags (nothing when the panel does not show it).
    /// </summary>
    internal sealed partial class CtTabblesPreparationStep<TDp>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            ctInDbFormat ctToLoad = sqlServerInterop.ctLowercaseOfCt(CtItem);
            FSharpFunc<Unit, FSharpAsync<Unit>> lookupAndUpdate = FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                FSharpOption<i_file_item> fileItem = new FileItemLookup(FilePanel, ctToLoad).Invoke(null);
                return DefaultAsyncBuilder.Delay<Unit>(new CtFileItemUpdateStep<TDp>(FilePanel, thereIsAFolderInAtb, file_filter_untrimmed, DataProvider, uid, SuggestedCts, CtItem, ctToLoad, fileItem));
            });
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep(disp(), lookupAndUpdate));
        }
    }

    /// <summary>
    /// Folder views (not a folder alone): after checking the panel is still the user's, refreshes
    /// the tags of every item of the page from the suggested tags, one item after the other.
    /// Without suggested tags there is nothing to show.
    /// </summary>
    internal sealed class ForEachCtStep<d> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;
        public wnd_file_panel fp;
        public FSharpOption<sqlServerInterop.suggestedTabblesAndCts1> suggestedTabblesAndAnnotatedCts;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public d dp;
        public userData uid;
        public FSharpList<ctInDbFormat> sortedCtsPerCuiCreareUIelements;

        internal ForEachCtStep(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, FSharpOption<sqlServerInterop.suggestedTabblesAndCts1> suggestedTabblesAndAnnotatedCts, bool thereIsAFolderInAtb, string file_filter_untrimmed, d dp, userData uid, FSharpList<ctInDbFormat> sortedCtsPerCuiCreareUIelements)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.fp = fp;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.sortedCtsPerCuiCreareUIelements = sortedCtsPerCuiCreareUIelements;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (suggestedTabblesAndAnnotatedCts == null)
            {
                return DefaultAsyncBuilder.Zero();
            }
            sqlServerInterop.suggestedTabblesAndCts1 suggested = suggestedTabblesAndAnnotatedCts.Value;
            FSharpList<FSharpAsync<Unit>> tasks = ListModule.Map<ctInDbFormat, FSharpAsync<Unit>>(
                FSharpFunc<ctInDbFormat, FSharpAsync<Unit>>.FromConverter(ct =>
                    DefaultAsyncBuilder.Delay<Unit>(new CtTabblesPreparationStep<d>(fp, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, suggested, ct))),
                sortedCtsPerCuiCreareUIelements);
            FSharpFunc<Unit, FSharpAsync<Unit>> refreshAll = FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                AsyncPrimitives.MakeAsync<Unit>(new ListBindActivation(execTasks<Unit>(tasks), EmptyAsyncContinuation.Instance)));
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep(funThatThrowsIfYouLostAccessToThisFp.Invoke(null), refreshAll));
        }
    }

    // ---- quick dialog tree ----

    /// <summary>
    /// Once a tree item is loaded: a tabble none of whose children suits what the user is doing
    /// shows no expander triangle (the triangle's part may not be there yet, which is ignored).
    /// </summary>
    internal sealed partial class TabbleSearchClosure
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            HashSet<phTabble> children;
            if (treeData.stcrChildrenOf2.TryGetValue(tabble, out children) && children.Any(c => akCompatibileConLObiettivo.Invoke(c)))
            {
                return DefaultAsyncBuilder.Zero();
            }
            return AsyncPrimitives.MakeAsync<Unit>(new TryWithAsync(DefaultAsyncBuilder.Delay<Unit>(new HideTriangleAsync(tvi))));
        }
    }

    /// <summary>
    /// Places the nucleus just built for ak in the quick dialog's tree, under its parent item or at
    /// the top (the first top-level item is selected), then goes on with the walk: the children
    /// of ak that suit what the user is doing come next, under the new item, before the rest of
    /// the frontier. A click on the item adds the tabble to the dialog's choice; a click on its
    /// icon, or a right click, opens its menu.
    /// </summary>
    internal sealed class PlaceQuickTreeItem : FSharpFunc<FrameworkElement, FSharpAsync<Unit>>
    {
        private readonly Func<FrameworkElement, FSharpAsync<Unit>> run;

        internal PlaceQuickTreeItem(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, suggestedTabblesComputationResult treeData, userData uid, bool theTopmostTabbleHasBeenSelected, DispatcherPriority dp, string pat, matching_criterion mc, FSharpList<ucTabbleTree> kitsInAtb, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, Window dialog_win, Style tviStyle, bool ho_digitato_qualcosa, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, Panel wp_tabbles, FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo, TreeView tv, QuickOpenDisableDropDownMenu disableDropdownMenu, FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>>> rest, FSharpList<phTabble> path, FSharpOption<TreeViewItem> parent, phTabble ak, initTabbleElementData i)
        {
            run = ball =>
            {
                string tname = stringOfAkForTabble(whatNameForFolderTabble.WhatNameForFolderTabble_readableName, ak);
                FSharpFunc<Unit, FSharpAsync<Unit>> place = FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    ucTabbleTree kit = new ucTabbleTree(tname, ak, what_canvas_to_put_tabble_into.Wctpti_dialog, labParentsForMoving.LpNotAvailable, i);
                    MiscAfterDb.initUcTabbleTree(kit);
                    attivaODisattivaKitASecondaSeEInAtb(kit, kitsInAtb);
                    if (ho_digitato_qualcosa)
                    {
                        MiscBeforeDb.setBoldTextInTextblockIfPresent(kit.tbl, FSharpOption<string>.Some(pat), mc);
                    }
                    kit.border_icon.Child = ball;
                    kit.border_icon.MouseLeftButtonDown += new TabbleMenuClickHandler(uid, dialog_win, ak, i).Invoke;
                    kit.PreviewMouseRightButtonDown += new TabbleMenuClickHandler(uid, dialog_win, ak, i).Invoke;
                    kit.border_item.MouseLeftButtonDown += new TabbleClickHandler2(wp_tabbles, ts, arm, uid, ak, i, tname, kit).Invoke;
                    TreeViewItem tvi = new TreeViewItem { Header = kit, Style = tviStyle };
                    tvi.Loaded += new TabbleSearchClickHandler(treeData, akCompatibileConLObiettivo, dialog_win, ak, tvi).Invoke;
                    bool selectedNow = false;
                    if (parent == null)
                    {
                        tv.Items.Add(tvi);
                        if (!theTopmostTabbleHasBeenSelected)
                        {
                            tvi.IsSelected = true;
                            selectedNow = true;
                        }
                    }
                    else
                    {
                        parent.Value.Items.Add(tvi);
                    }
                    HashSet<phTabble> children;
                    IEnumerable<phTabble> shown = treeData.stcrChildrenOf2.TryGetValue(ak, out children)
                        ? children.Where(c => akCompatibileConLObiettivo.Invoke(c)).OrderBy(c => c, Comparer<phTabble>.Create(atom_comparison_by_name))
                        : Enumerable.Empty<phTabble>();
                    FSharpList<phTabble> pathOfChildren = FSharpList<phTabble>.Cons(ak, path);
                    FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>>> frontier = ListModule.Append(
                        ListModule.OfSeq(shown.Select(c => Tuple.Create(FSharpList<phTabble>.Cons(c, pathOfChildren), FSharpOption<TreeViewItem>.Some(tvi)))),
                        rest);
                    return addOneAkToTreeQuick(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, theTopmostTabbleHasBeenSelected || selectedNow, frontier, dp, pat, mc, kitsInAtb, akCompatibileConLObiettivo, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, fai_lampeggiare_bordo, tv, disableDropdownMenu);
                });
                return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep(disp(), place));
            };
        }

        public override FSharpAsync<Unit> Invoke(FrameworkElement ball) => run(ball);
    }
}
