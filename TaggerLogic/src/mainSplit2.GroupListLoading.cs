/*
 * Fills a change-category window's group list box with the groups the current user can assign, and
 * builds a similar query chain for the user's own groups. LoadGroupsIntoWindow is the entry point.
 * It reads the current user and takes a group list either from a cached option or from a
 * background query. It then clears lbGroups and adds one checked-list item per group. The query
 * path is a chain of nested delayed steps: CancellableGroupsQuery delays GroupsDbQuery, which
 * hands GroupsFetchFromDb to ccr_toDel; that receives a tabblesEntities value and delays
 * DeferredGroupsFetch, which sequences Tabbles_decl.bg() before GroupsFetchBinder. Each closure
 * keeps only the tag, user data, tabblesEntities and window values stored in its fields at
 * construction.
 */
using System;
using System.Diagnostics;
using System.Windows;

using System.Windows.Controls;

using Db;
using static Tabbles_decl;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

using static Misc;
using static progressBar;
using static sqlServerInterop;

using TaggerLibCSharp;

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class mainSplit2
{
  /// <summary>
  /// Finishes an async activation with the list stored in value and does no further work, the same
  /// shape as GroupsValueReturn.
  /// </summary>
  [Serializable]
  internal sealed class GroupsReturnContinuation : FSharpFunc<AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<getGroupsThatUserCanAssignToTabbleResult> value;

    [DebuggerNonUserCode]
    internal GroupsReturnContinuation(FSharpList<getGroupsThatUserCanAssignToTabbleResult> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> ctxt)
    {
      // Success hands value to the activation's success continuation, so whatever was bound after
      // this async receives exactly this list.
      return AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed partial class GroupsFetchBinder : FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>
  {
    /// <summary>
    /// Holds tag, ud and dd so the query bound after Tabbles_decl.bg() has them when it runs.
    /// </summary>
    public phTag tag;

    public userData ud;

    public tabblesEntities dd;

    [DebuggerNonUserCode]
    internal GroupsFetchBinder(phTag tag, userData ud, tabblesEntities dd)
    {
      this.tag = tag;
      this.ud = ud;
      this.dd = dd;
    }
  }

    /// <summary>
    /// Continuation that runs computation when the async starts and then feeds its unit result to
    /// binder; the group list binder produces becomes the result of the whole activation.
    /// </summary>
    [Serializable]
    internal sealed class BindGroupsContinuation : FSharpFunc<AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> binder;

    [DebuggerNonUserCode]
    internal BindGroupsContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> ctxt)
    {
      // Bind invokes binder only after computation has completed, so the query held by binder
      // cannot start before that step finishes.
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Delayed body of the per-context query. Building it does no work; each time the delayed async
  /// starts, Invoke builds a fresh step-then-query chain.
  /// </summary>
  [Serializable]
  internal sealed class DeferredGroupsFetch : FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>
  {
    public phTag tag;

    public userData ud;

    public tabblesEntities dd;

    [DebuggerNonUserCode]
    internal DeferredGroupsFetch(phTag tag, userData ud, tabblesEntities dd)
    {
      this.tag = tag;
      this.ud = ud;
      this.dd = dd;
    }

    public override FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> Invoke(Unit unitVar)
    {
      // Tabbles_decl.bg() is bound first, so the query captured in GroupsFetchBinder starts only after
      // that step completes.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      // tag, ud and dd are passed on unchanged, so the bound step sees the same values this
      // closure was given.
      FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>> binder = new GroupsFetchBinder(tag, ud, dd);
      return AsyncPrimitives.MakeAsync(new BindGroupsContinuation(computation, binder));
    }
  }

  /// <summary>
  /// Maps a tabblesEntities value to the group query. In this document it is constructed only for
  /// ccr_toDel, so the dd it receives is whatever that call supplies.
  /// </summary>
  [Serializable]
  internal sealed class GroupsFetchFromDb : FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>
  {
    public phTag tag;

    public userData ud;

    [DebuggerNonUserCode]
    internal GroupsFetchFromDb(phTag tag, userData ud)
    {
      this.tag = tag;
      this.ud = ud;
    }

    /// <summary>
    /// Delay means Tabbles_decl.bg() and the query run when the workflow is started, not when dd is
    /// supplied.
    /// </summary>
    public override FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> Invoke(tabblesEntities dd)
    {
      // A new DeferredGroupsFetch is built for each dd, so every call gets its own closure holding
      // tag, ud and that dd.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DeferredGroupsFetch(tag, ud, dd));
    }
  }

  /// <summary>
  /// Delayed body that passes GroupsFetchFromDb to ccr_toDel. The ccr_toDel call happens when the
  /// delayed async starts, not when this object is built.
  /// </summary>
  [Serializable]
  internal sealed class GroupsDbQuery : FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>
  {
    public phTag tag;

    public userData ud;

    [DebuggerNonUserCode]
    internal GroupsDbQuery(phTag tag, userData ud)
    {
      this.tag = tag;
      this.ud = ud;
    }

    public override FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> Invoke(Unit unitVar)
    {
      // tag and ud are carried into GroupsFetchFromDb here; dd is added later by whoever invokes
      // it.
      return ccr_toDel<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>(new GroupsFetchFromDb(tag, ud));
    }
  }

  /// <summary>
  /// Query factory that GroupsCachedOrLoad gives to computeInBg. Calling it returns a delayed
  /// async, so computeInBg receives a workflow that has not yet started the query chain.
  /// </summary>
  [Serializable]
  internal sealed class CancellableGroupsQuery : FSharpFunc<System.Threading.CancellationToken, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>
  {
    public phTag tag;

    public userData ud;

    [DebuggerNonUserCode]
    internal CancellableGroupsQuery(phTag tag, userData ud)
    {
      this.tag = tag;
      this.ud = ud;
    }

    public override FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> Invoke(System.Threading.CancellationToken _arg1)
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GroupsDbQuery(tag, ud));
    }
  }

  /// <summary>
  /// Completes the activation directly with a list already in hand. This is the cached case, so no
  /// query and no Tabbles_decl.bg() step runs.
  /// </summary>
  [Serializable]
  internal sealed class GroupsValueReturn : FSharpFunc<AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>, AsyncReturn>
  {
    public FSharpList<getGroupsThatUserCanAssignToTabbleResult> x;

    [DebuggerNonUserCode]
    internal GroupsValueReturn(FSharpList<getGroupsThatUserCanAssignToTabbleResult> x)
    {
      this.x = x;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> ctxt)
    {
      return AsyncActivation<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>.Success(ctxt, x);
    }
  }

  [Serializable]
  internal sealed class GroupsCachedOrLoad : FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>>
  {
    /// <summary>
    /// F# represents None as null, so a null field means no list was supplied and the query path is
    /// taken.
    /// </summary>
    public FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabble;

    public phTag tag;

    public userData ud;

    [DebuggerNonUserCode]
    internal GroupsCachedOrLoad(FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabble, phTag tag, userData ud)
    {
      this.groupsThatUserCanAssignToTabble = groupsThatUserCanAssignToTabble;
      this.tag = tag;
      this.ud = ud;
    }

    public override FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> Invoke(Unit unitVar)
    {
      // Some(list) takes the cached branch even when the list is empty. For example, Some([])
      // returns an empty list without querying, and the window ends with an empty list box.
      if (groupsThatUserCanAssignToTabble != null)
      {
      }
      else
      {
        // None: the groups come from computeInBg, running CancellableGroupsQuery built from this
        // closure's tag and ud.
        return computeInBg<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>(null, null, new CancellableGroupsQuery(tag, ud));
      }
      FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> fSharpOption = groupsThatUserCanAssignToTabble;
      // Reading Value relies on the null case having already returned in the else branch.
      FSharpList<getGroupsThatUserCanAssignToTabbleResult> x = fSharpOption.Value;
      return AsyncPrimitives.MakeAsync(new GroupsValueReturn(x));
    }
  }

  /// <summary>
  /// Per-group body of the For loop in PopulateGroupList, run once per element in list order. It
  /// creates and adds WPF controls, so it has to run on the thread that owns wnd.
  /// </summary>
  [Serializable]
  internal sealed class AddGroupItemToList : FSharpFunc<getGroupsThatUserCanAssignToTabbleResult, FSharpAsync<Unit>>
  {
    public wnd_change_category wnd;

    [DebuggerNonUserCode]
    internal AddGroupItemToList(wnd_change_category wnd)
    {
      this.wnd = wnd;
    }

    public override FSharpAsync<Unit> Invoke(getGroupsThatUserCanAssignToTabbleResult g)
    {
      ucGroupCheckedListItem ucGroupCheckedListItem;
      // groupId, name and admin are set on the new item before it is added, so the item carries
      // them from the moment it enters lbGroups.
      ucGroupCheckedListItem x = new ucGroupCheckedListItem();
      x.groupId = g.id;
      x.name = g.name;
      x.admin = g.admin;
      ucGroupCheckedListItem = x;
      ((System.Windows.Controls.Primitives.ToggleButton)ucGroupCheckedListItem.chkR).IsChecked = nullEq(g.tabbleIsInGroupR, 1);
      ((System.Windows.Controls.Primitives.ToggleButton)ucGroupCheckedListItem.chkW).IsChecked = nullEq(g.tabbleIsInGroupW, 1);
      // Add appends at the end, so the on-screen order follows the order of the fetched list.
      int num = ((ItemsControl)wnd.lbGroups).Items.Add(ucGroupCheckedListItem);
      // Zero returns a completed unit async, letting For move on to the next group.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Binder that receives the fetched group list and rebuilds lbGroups from it.
  /// </summary>
  [Serializable]
  internal sealed class PopulateGroupList : FSharpFunc<FSharpList<getGroupsThatUserCanAssignToTabbleResult>, FSharpAsync<Unit>>
  {
    public wnd_change_category wnd;

    [DebuggerNonUserCode]
    internal PopulateGroupList(wnd_change_category wnd)
    {
      this.wnd = wnd;
    }

    /// <summary>
    /// Clearing happens only after the list has arrived, so the old entries stay visible while the
    /// query runs. A repeated load replaces the entries instead of adding to them: two loads of 3
    /// groups leave 3 items, not 6.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpList<getGroupsThatUserCanAssignToTabbleResult> res)
    {
      ((ItemsControl)wnd.lbGroups).Items.Clear();
      // For walks the F# list. With an empty list the loop body never runs and the box stays
      // cleared.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For(res, new AddGroupItemToList(wnd));
    }
  }

  /// <summary>
  /// Runs the group fetch, then PopulateGroupList on its result; the combined async yields unit.
  /// </summary>
  [Serializable]
  internal sealed class BindPopulateGroups : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<getGroupsThatUserCanAssignToTabbleResult>, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindPopulateGroups(FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> computation, FSharpFunc<FSharpList<getGroupsThatUserCanAssignToTabbleResult>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Entry closure that ties together the cached list, the tag and the window whose lbGroups is
  /// refilled.
  /// </summary>
  [Serializable]
  internal sealed class LoadGroupsIntoWindow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabble;

    public phTag tag;

    public wnd_change_category wnd;

    [DebuggerNonUserCode]
    internal LoadGroupsIntoWindow(FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabble, phTag tag, wnd_change_category wnd)
    {
      this.groupsThatUserCanAssignToTabble = groupsThatUserCanAssignToTabble;
      this.tag = tag;
      this.wnd = wnd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // getUid() is read on each Invoke, not when LoadGroupsIntoWindow is constructed, so a later
      // run uses the user current at that time.
      userData ud = getUid();
      // Delay keeps the cache check, and any query it chooses, from running until the returned
      // async is started.
      FSharpAsync<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GroupsCachedOrLoad(groupsThatUserCanAssignToTabble, tag, ud));
      FSharpFunc<FSharpList<getGroupsThatUserCanAssignToTabbleResult>, FSharpAsync<Unit>> binder = new PopulateGroupList(wnd);
      // The fetch is bound before PopulateGroupList, so the list box is touched only after a group
      // list exists.
      return AsyncPrimitives.MakeAsync(new BindPopulateGroups(computation, binder));
    }
  }

  /// <summary>
  /// Finishes an activation with a stored list of the user's groups, the counterpart of
  /// GroupsReturnContinuation for getGroupsOfUserResult.
  /// </summary>
  [Serializable]
  internal sealed class UserGroupsReturn : FSharpFunc<AsyncActivation<FSharpList<getGroupsOfUserResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<getGroupsOfUserResult> value;

    [DebuggerNonUserCode]
    internal UserGroupsReturn(FSharpList<getGroupsOfUserResult> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getGroupsOfUserResult>> ctxt)
    {
      return AsyncActivation<FSharpList<getGroupsOfUserResult>>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed partial class UserGroupsFetch : FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsOfUserResult>>>
  {
    /// <summary>
    /// Holds ud and dd for the query bound after Tabbles_decl.bg().
    /// </summary>
    public userData ud;

    /// <summary>
    /// The tabblesEntities value supplied to UserGroupsDbQuery, kept for the step bound after
    /// Tabbles_decl.bg().
    /// </summary>
    public tabblesEntities dd;

    [DebuggerNonUserCode]
    internal UserGroupsFetch(userData ud, tabblesEntities dd)
    {
      this.ud = ud;
      this.dd = dd;
    }
  }

  /// <summary>
  /// The same bind as BindGroupsContinuation, typed for getGroupsOfUserResult: binder runs only
  /// after computation completes.
  /// </summary>
  [Serializable]
  internal sealed class BindUserGroupsContinuation : FSharpFunc<AsyncActivation<FSharpList<getGroupsOfUserResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsOfUserResult>>> binder;

    [DebuggerNonUserCode]
    internal BindUserGroupsContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsOfUserResult>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getGroupsOfUserResult>> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Delayed user-groups body. Unlike DeferredGroupsFetch it holds no tag, only ud and dd.
  /// </summary>
  [Serializable]
  internal sealed class DeferredUserGroupsFetch : FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsOfUserResult>>>
  {
    public userData ud;

    public tabblesEntities dd;

    [DebuggerNonUserCode]
    internal DeferredUserGroupsFetch(userData ud, tabblesEntities dd)
    {
      this.ud = ud;
      this.dd = dd;
    }

    public override FSharpAsync<FSharpList<getGroupsOfUserResult>> Invoke(Unit unitVar)
    {
      // Same order as the tag groups query: Tabbles_decl.bg() first, then UserGroupsFetch.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsOfUserResult>>> binder = new UserGroupsFetch(ud, dd);
      return AsyncPrimitives.MakeAsync(new BindUserGroupsContinuation(computation, binder));
    }
  }

  /// <summary>
  /// User-groups counterpart of GroupsFetchFromDb. It turns the supplied tabblesEntities value into
  /// a delayed DeferredUserGroupsFetch, so nothing runs when dd is supplied.
  /// </summary>
  [Serializable]
  internal sealed class UserGroupsDbQuery : FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<getGroupsOfUserResult>>>
  {
    public userData ud;

    [DebuggerNonUserCode]
    internal UserGroupsDbQuery(userData ud)
    {
      this.ud = ud;
    }

    public override FSharpAsync<FSharpList<getGroupsOfUserResult>> Invoke(tabblesEntities dd)
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DeferredUserGroupsFetch(ud, dd));
    }
  }

  /// <summary>
  /// Counterpart of GroupsDbQuery: it hands UserGroupsDbQuery to ccr_toDel only when the delayed
  /// async starts.
  /// </summary>
  [Serializable]
  internal sealed class UserGroupsQueryDelayed : FSharpFunc<Unit, FSharpAsync<FSharpList<getGroupsOfUserResult>>>
  {
    public userData ud;

    [DebuggerNonUserCode]
    internal UserGroupsQueryDelayed(userData ud)
    {
      this.ud = ud;
    }

    public override FSharpAsync<FSharpList<getGroupsOfUserResult>> Invoke(Unit unitVar)
    {
      return ccr_toDel<FSharpList<getGroupsOfUserResult>>(new UserGroupsDbQuery(ud));
    }
  }

  [Serializable]
  internal sealed partial class CancellableUserGroupsQuery : FSharpFunc<System.Threading.CancellationToken, FSharpAsync<FSharpList<getGroupsOfUserResult>>>
  {
    /// <summary>
    /// Holds the ud for this token-taking query factory, the user-groups counterpart of
    /// CancellableGroupsQuery.
    /// </summary>
    public userData ud;

    [DebuggerNonUserCode]
    internal CancellableUserGroupsQuery(userData ud)
    {
      this.ud = ud;
    }
  }
}
