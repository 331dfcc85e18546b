/*
 * Builds, as F# async closure classes, two UI refresh workflows: refilling the group list box of
 * wnd_change_category, and clearing and redrawing every file panel's selection. For groups,
 * LoadGroupsIntoPanelWorkflow obtains the list through GroupsOrComputeFunc, either from a value
 * already held or from a background query. It then binds that list to RefillGroupListBinder, which
 * adds one unchecked item per group. For file panels, LoadFilePanelsAsync reads g_fps under
 * critSec, and ForEachFilePanelAsync visits the panels in order. For each panel,
 * CritSecRefreshPanel clears sas under critSec and then runs the redraw. Nothing executes when
 * these objects are constructed; work starts only when the resulting async is started.
 */
using System;
using System.Diagnostics;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit2
{
    internal sealed partial class CancellableUserGroupsQuery : FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<FSharpList<getGroupsOfUserResult>>>
    {
        /// <summary>
        /// The cancellation token argument is ignored. The result is a delayed async over
        /// UserGroupsQueryDelayed with this instance's ud, so the query itself runs only when the
        /// async is started, not when Invoke returns.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<FSharpList<getGroupsOfUserResult>> Invoke(global::System.Threading.CancellationToken _arg1)
        {
            return
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit2.UserGroupsQueryDelayed(ud));
        }
    }

    /// <summary>
    /// Wraps a group list that is already known as an async that completes at once. This lets the
    /// cached branch of GroupsOrComputeFunc return the same FSharpAsync type as the
    /// background-query branch.
    /// </summary>
    [Serializable]
    internal sealed class GroupsSuccessReturn : FSharpFunc<AsyncActivation<FSharpList<getGroupsOfUserResult>>, AsyncReturn>
    {
        public FSharpList<getGroupsOfUserResult> x;

        [DebuggerNonUserCodeAttribute()]
        internal GroupsSuccessReturn(FSharpList<getGroupsOfUserResult> x)
        {
            this.x = x;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<getGroupsOfUserResult>> ctxt)
        {
            // Completes the activation synchronously with the stored list; no query or background
            // work is involved.
            return AsyncActivation<FSharpList<getGroupsOfUserResult>>.Success(ctxt, x);
        }
    }

    /// <summary>
    /// Decides where the group list comes from: the option passed in, or a background query for ud
    /// shown through progressBar.computeInBg.
    /// </summary>
    [Serializable]
    internal sealed class GroupsOrComputeFunc : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<FSharpList<getGroupsOfUserResult>>>
    {
        /// <summary>
        /// An F# option, whose None is null at runtime. A Some holds a list obtained earlier, and
        /// that list may be empty.
        /// </summary>
        public FSharpOption<FSharpList<getGroupsOfUserResult>> groupsThatUserCanAssignToTabble;
        public userData ud;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal GroupsOrComputeFunc(global::Microsoft.FSharp.Core.FSharpOption<FSharpList<getGroupsOfUserResult>> groupsThatUserCanAssignToTabble, global::Tabbles_decl.userData ud)
        {
            this.groupsThatUserCanAssignToTabble = groupsThatUserCanAssignToTabble;
            this.ud = ud;
        }

        public override FSharpAsync<FSharpList<getGroupsOfUserResult>> Invoke(Unit unitVar)
        {
            // A null option means None, so the list must be queried in the background; any Some
            // skips the query. Example: Some([g1; g2]) yields an async producing [g1; g2] with no
            // progress bar, while Some([]) still counts as supplied and yields an empty list
            // rather than a query.
            if (this.groupsThatUserCanAssignToTabble != null)
            {
            }
            else
            {
                return
                    progressBar.computeInBg(null, null, new mainSplit2.CancellableUserGroupsQuery(ud));
            }

            // Reached only when the option is non-null, so reading Value here cannot hit None.
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<global::Db.getGroupsOfUserResult>> a = this.groupsThatUserCanAssignToTabble;
            global::Microsoft.FSharp.Collections.FSharpList<global::Db.getGroupsOfUserResult> b = a.Value;
            return
                global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new mainSplit2.GroupsSuccessReturn(b));
        }
    }

    [Serializable]
    internal sealed class AddGroupItemToListBinder : FSharpFunc<getGroupsOfUserResult, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_change_category wnd;

        [DebuggerNonUserCodeAttribute]
        internal AddGroupItemToListBinder(TaggerLibCSharp.wnd_change_category wnd)
        {
            this.wnd = wnd;
        }

        /// <summary>
        /// Builds one list item per group. Every new item has admin set to false and both chkR and
        /// chkW unchecked, whatever the user's actual rights on that group.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(getGroupsOfUserResult g)
        {
            TaggerLibCSharp.ucGroupCheckedListItem item;            
            item = new ucGroupCheckedListItem() { groupId = g.id, name = g.name, admin = false };            
            item.chkR.IsChecked = false;
            item.chkW.IsChecked = false;
            int id2 = this.wnd.lbGroups.Items.Add(item);
            // Zero is the async that completes with unit, which lets the For loop in
            // RefillGroupListBinder move on to the next group.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class RefillGroupListBinder : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<global::Db.getGroupsOfUserResult>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public TaggerLibCSharp.wnd_change_category wnd;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal RefillGroupListBinder(TaggerLibCSharp.wnd_change_category wnd)
        {
            this.wnd = wnd;
        }

        /// <summary>
        /// Clearing before the loop makes a refill replace the items rather than append to them; an
        /// empty result leaves the box empty. For adds the items one at a time in list order, so
        /// the display order matches the order of the list received.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(FSharpList<global::Db.getGroupsOfUserResult> res)
        {
            this.wnd.lbGroups.Items.Clear();
            return
                ExtraTopLevelOperators.DefaultAsyncBuilder.For(res, new mainSplit2.AddGroupItemToListBinder(this.wnd));
        }
    }

    /// <summary>
    /// Runs the group-list computation and then hands its result to the refill binder. Bind is
    /// called only when this activation is invoked, not at construction.
    /// </summary>
    [Serializable]
    internal sealed class BindGroupsContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<getGroupsOfUserResult>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<getGroupsOfUserResult>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCodeAttribute()]
        internal BindGroupsContinuation2(FSharpAsync<FSharpList<getGroupsOfUserResult>> computation, FSharpFunc<FSharpList<getGroupsOfUserResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed class LoadGroupsIntoPanelWorkflow : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public FSharpOption<FSharpList<getGroupsOfUserResult>> groupsThatUserCanAssignToTabble;
        public TaggerLibCSharp.wnd_change_category wnd;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal LoadGroupsIntoPanelWorkflow(global::Microsoft.FSharp.Core.FSharpOption<FSharpList<getGroupsOfUserResult>> groupsThatUserCanAssignToTabble,
            TaggerLibCSharp.wnd_change_category wnd)
        {
            this.groupsThatUserCanAssignToTabble = groupsThatUserCanAssignToTabble;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // getUid runs when this workflow's Invoke runs, not when the object is built. The
            // background query therefore uses the user id current at that moment.
            var ud = getUid();
            // Delay postpones GroupsOrComputeFunc until the bound async actually starts, so the
            // choice between the supplied list and a query happens then.
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit2.GroupsOrComputeFunc(this.groupsThatUserCanAssignToTabble, ud));

            var binder = new mainSplit2.RefillGroupListBinder(this.wnd);
            return
                AsyncPrimitives.MakeAsync(new mainSplit2.BindGroupsContinuation2(computation, binder));
        }
    }

    [Serializable]
    internal sealed class GetFilePanelsFunc : global::Microsoft.FSharp.Core.FSharpFunc<Unit, FSharpList<TaggerLibCSharp.wnd_file_panel>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal GetFilePanelsFunc()
        {
        }

        /// <summary>
        /// Returns the shared g_fps list. LoadFilePanelsAsync calls this through critSec, so the
        /// read takes place inside that critical section.
        /// </summary>
        public override global::Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.wnd_file_panel> Invoke(Unit unitVar0)
        {
            return Misc.g_fps;
        }

        /// <summary>
        /// The class holds no state, so a single shared instance serves every call; the same holds
        /// for the other Instance fields in this class.
        /// </summary>
        internal static readonly mainSplit2.GetFilePanelsFunc Instance = new mainSplit2.GetFilePanelsFunc();
    }

    [Serializable]
    internal sealed class ClearFilePanelSas : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Core.Unit>
    {
        public TaggerLibCSharp.wnd_file_panel fp;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ClearFilePanelSas(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(Unit unitVar0)
        {
			// Replaces the panel's selection list with an empty list. This class is only run
			// through critSec in CritSecRefreshPanel.
			this.fp.sas = FSharpList<TabbleSelection>.Empty;
            // Null is the runtime representation of F# unit.
            return null;
        }
    }

    [Serializable]
    internal sealed class UnitReturnWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UnitReturnWorkflow()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes the activation with unit at once.
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly mainSplit2.UnitReturnWorkflow Instance = new mainSplit2.UnitReturnWorkflow();
    }

    [Serializable]
    internal sealed class UnitAsyncFactory5 : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UnitAsyncFactory5()
        {
        }

        /// <summary>
        /// The argument is ignored. As a binder, this discards whatever the preceding async
        /// produced and finishes the chain with unit.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(Unit _arg5)
        {
            return
                AsyncPrimitives.MakeAsync(mainSplit2.UnitReturnWorkflow.Instance);
        }

        internal static readonly mainSplit2.UnitAsyncFactory5 Instance = new mainSplit2.UnitAsyncFactory5();
    }

    [Serializable]
    internal sealed class BindUnitAsync5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCodeAttribute()]
        internal BindUnitAsync5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            AsyncReturn TResult;
            // Runs the computation and then passes its unit result to the binder, only once this
            // activation is invoked.
            TResult = AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
            return TResult;
        }
    }

    [Serializable]
    internal sealed class RefreshFilePanelWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;

        [DebuggerNonUserCodeAttribute()]
        internal RefreshFilePanelWorkflow(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            // Calls aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp for this panel with
            // an empty TabbleSelection list and false. This matches the empty sas that
            // CritSecRefreshPanel set just before.
            var computation = MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(
                    FSharpList<TabbleSelection>.Empty, false, this.fp);
            // The refresh result is bound to UnitAsyncFactory5, so this workflow completes with
            // unit only after the refresh has completed.
            var binder = mainSplit2.UnitAsyncFactory5.Instance;
            return
                AsyncPrimitives.MakeAsync(new mainSplit2.BindUnitAsync5(computation, binder));
        }
    }

    [Serializable]
    internal sealed class SequenceUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCodeAttribute()]
        internal SequenceUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Sequencing point: the binder, which is the panel redraw, starts only after the
            // computation, which is the critSec clear, has finished.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed class CritSecRefreshPanel : FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCodeAttribute()]
        internal CritSecRefreshPanel()
        {
        }

        public override FSharpAsync<Unit> Invoke(TaggerLibCSharp.wnd_file_panel fp)
        {
            // Only the clearing of sas is passed to critSec; the redraw runs afterwards as the
            // bound step. The order matters because the redraw is given an empty selection that
            // should agree with the cleared field.
            var computation = critSec(new ClearFilePanelSas(fp));

            var binder = new mainSplit2.RefreshFilePanelWorkflow(fp);
            return
                AsyncPrimitives.MakeAsync(new mainSplit2.SequenceUnitAsync2(computation, binder));
        }

        internal static readonly mainSplit2.CritSecRefreshPanel Instance = new mainSplit2.CritSecRefreshPanel();
    }

    [Serializable]
    internal sealed class ForEachFilePanelAsync : FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ForEachFilePanelAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<TaggerLibCSharp.wnd_file_panel> fps)
        {
            // For runs CritSecRefreshPanel for each panel one after another. Each panel's clear
            // and redraw finishes before the next panel begins, and an empty list completes at
            // once without doing anything.
            return
                ExtraTopLevelOperators.DefaultAsyncBuilder.For(fps, mainSplit2.CritSecRefreshPanel.Instance);
        }

        internal static readonly mainSplit2.ForEachFilePanelAsync Instance = new mainSplit2.ForEachFilePanelAsync();
    }

    [Serializable]
    internal sealed class BindFilePanelListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCodeAttribute()]
        internal BindFilePanelListAsync(FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation, FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Binds the panel list read under critSec to the per-panel loop.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed class LoadFilePanelsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCodeAttribute()]
        internal LoadFilePanelsAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // g_fps is read once, under critSec, and that F# list is immutable. Panels placed into
            // g_fps after this read are therefore not visited in this pass.
            var computation = Tabbles_decl.critSec(mainSplit2.GetFilePanelsFunc.Instance);
            var binder = mainSplit2.ForEachFilePanelAsync.Instance;
            return
                AsyncPrimitives.MakeAsync(new mainSplit2.BindFilePanelListAsync(computation, binder));
        }

        internal static readonly mainSplit2.LoadFilePanelsAsync Instance = new mainSplit2.LoadFilePanelsAsync();
    }

    [Serializable]
    internal sealed class FalseAsyncReturn : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCodeAttribute()]
        internal FalseAsyncReturn()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            // Completes with false at once. SetColorIfAppliable uses this when there is no
            // category to apply.
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly mainSplit2.FalseAsyncReturn Instance = new mainSplit2.FalseAsyncReturn();
    }

    [Serializable]
    internal sealed class SetColorIfAppliable : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public categOptWithData cat_des;
        public Misc.AkaEntry aka;

        [DebuggerNonUserCodeAttribute()]
        internal SetColorIfAppliable(Tabbles_decl.categOptWithData cat_des, Misc.AkaEntry aka)
        {
            this.cat_des = cat_des;
            this.aka = aka;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // Any case of cat_des other than Cow_some produces false immediately, without touching
            // the database.
            if (!(this.cat_des is Tabbles_decl.categOptWithData.Cow_some))
            {
                return
                    AsyncPrimitives.MakeAsync(mainSplit2.FalseAsyncReturn.Instance);
            }
            // The type test above guarantees that this cast succeeds; Item1 is the category passed
            // on to the database call.
            Tabbles_decl.categOptWithData.Cow_some a = (Tabbles_decl.categOptWithData.Cow_some)(object)this.cat_des;
            // The bool returned here comes from setColorOfLogicalTabbleIfAppliable for aka.Tabble
            // and the chosen category.
            return
                dbFunctionsWithTransactions.setColorOfLogicalTabbleIfAppliable(this.aka.Tabble, a.Item1);
        }
    }

    [Serializable]
    internal sealed class OptionalTabbleReturn : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.phTabble>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tabbles_decl.phTabble> value;

        [DebuggerNonUserCodeAttribute()]
        internal OptionalTabbleReturn(FSharpOption<Tabbles_decl.phTabble> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.phTabble>> ctxt)
        {
            // Completes with the stored option unchanged, whether it is Some or None.
            return AsyncActivation<FSharpOption<Tabbles_decl.phTabble>>.Success(ctxt, this.value);
        }
    }
}
