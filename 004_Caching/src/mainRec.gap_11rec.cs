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
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using DialogContinuation = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpRef<Misc.quick_dialog_result>, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_quick_combine, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>;

/// <summary>
/// The parts of mainRec that no file held, written from their callers, their names and the
/// comments beside them: the missing halves of closures (their fields or their Invoke), the
/// closures that start a workflow and the functions they call.
/// </summary>
public static partial class mainRec
{
    /// <summary>
    /// Runs the first computation, then the binder with its result.
    /// </summary>
    internal sealed class BindAsyncStep<T, U> : FSharpFunc<AsyncActivation<U>, AsyncReturn>
    {
        public FSharpAsync<T> computation;
        public FSharpFunc<T, FSharpAsync<U>> binder;

        internal BindAsyncStep(FSharpAsync<T> computation, FSharpFunc<T, FSharpAsync<U>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<U> ctxt) => AsyncPrimitives.Bind<U, T>(ctxt, computation, binder);
    }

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
    internal static FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> ysk(phTabble akCheIlParentDeveAvere, FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> frontier, FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> acc)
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
    internal sealed class eyz : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<FSharpList<string>, int?>>>
    {
        public userData uid;
        public string machine_name_old;
        public string machine_name_new;

        internal eyz(userData uid, string machine_name_old, string machine_name_new)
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
    internal sealed class ezi : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>>>
    {
        public userData uid;
        public string machine_name_old;
        public string machine_name_new;

        internal ezi(userData uid, string machine_name_old, string machine_name_new)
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
    internal sealed class ezj : FSharpFunc<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>, FSharpAsync<Unit>>
    {
        public wndDeleteFilesInDbStep2 wnd2;

        internal ezj(wndDeleteFilesInDbStep2 wnd2)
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
}
