/*
 * Builds the refresh of sidebar trees as chains of F# async closures. CriticalSectionRefresh
 * fetches a suggestedTabblesComputationResult through Tabbles_decl.critSec, then
 * ApplyCacheTreeResult runs Tabbles_decl.disp and ForEachAksAction walks the aksActions list one
 * tuple at a time. For each tuple, AksActionHandler fetches the file panel list through critSec,
 * and ForEachPanelRefresh visits every panel, where PanelRefreshFunc runs disp again before
 * handing that panel to RefreshClosureState. TagTabbleRefreshStep is a separate step that turns a
 * parent tag into a tabble key, gathers tree items for it and passes them to ForEachParentAsync.
 * The AsyncBind classes each hold one computation and one continuation and join them with
 * AsyncPrimitives.Bind, so a stage starts only after the one before it has produced its value, and
 * nothing runs until the returned FSharpAsync is started.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec {
  /// <summary>
  /// Runs the tree-item computation and feeds its list of (TreeViewItem, tabble list) pairs to the
  /// binder; TagTabbleRefreshStep wraps it with MakeAsync, so this body runs only when that async
  /// is started.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindTreeItems : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Async yielding the pairs the binder receives; in TagTabbleRefreshStep it is a Delay around
    /// AddOneAkContext, so building this object does no lookup work.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>> computation;
    
    /// <summary>
    /// Continuation given the computed list; the async it returns becomes the rest of the chain,
    /// and its completion completes the whole step.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal AsyncBindTreeItems(FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>> computation, FSharpFunc<FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    /// <summary>
    /// Bind starts computation under ctxt and, when it yields, calls binder with the result and
    /// continues with the async the binder returns; if computation throws or is cancelled, the
    /// binder is never called and ctxt's handlers take over.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      AsyncReturn result;
      result = AsyncPrimitives.Bind<Unit, FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>>(ctxt, this.computation, this.binder);
      
      return result;
    }
  }
  
  /// <summary>
  /// Maps a parent tag to the async that refreshes the tree under it; the captured user data,
  /// bringIntoView setting, current tabble and file panel stay the same for every tag it is applied
  /// to, and only the tag varies.
  /// </summary>
  [Serializable]
  internal sealed class TagTabbleRefreshStep : FSharpFunc<Tabbles_decl.phTag, FSharpAsync<Unit>> {
    public Tabbles_decl.userData uid;
    
    public Misc.bringIntoView bringIntoView2;
    
    /// <summary>
    /// Filled from the constructor's ak argument; it goes only to ForEachParentAsync, while the
    /// tree-item lookup uses the key built from the tag instead.
    /// </summary>
    public Tabbles_decl.phTabble CurrentTabble;
    
    /// <summary>
    /// Panel passed both to the lookup and to the continuation, so both work on the same panel.
    /// </summary>
    public TaggerLibCSharp.wnd_file_panel FilePanel;
    
    [DebuggerNonUserCode]
    internal TagTabbleRefreshStep(Tabbles_decl.userData uid, Misc.bringIntoView bringIntoView2, Tabbles_decl.phTabble ak, TaggerLibCSharp.wnd_file_panel fp) {
      this.uid = uid;
      this.bringIntoView2 = bringIntoView2;
      this.CurrentTabble = ak;
      this.FilePanel = fp;
    }
    
    public override FSharpAsync<Unit> Invoke(Tabbles_decl.phTag ltagParent) {
      Tabbles_decl.phTabble key;
      // Wraps the tag twice, first as a PtsTag tabble set and then as a Pts tabble, so the lookup
      // gets a phTabble key for this single tag; tag T becomes Pts(PtsTag T).
      key = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(ltagParent));
      
      FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>> computation;
      // Delay keeps AddOneAkContext from running until the bind starts it, so invoking this step
      // for many tags only builds values and does not touch the panel yet.
      computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>>(new AddOneAkContext(this.uid, this.FilePanel, key));
      
      FSharpFunc<FSharpList<Tuple<TreeViewItem, FSharpList<Tabbles_decl.phTabble>>>, FSharpAsync<Unit>> binder;
      // The continuation receives the tag itself as well as the lookup's result, so it knows which
      // parent the returned tree items belong to.
      binder = new ForEachParentAsync(this.uid, this.bringIntoView2, this.CurrentTabble, this.FilePanel, ltagParent);
      
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindTreeItems(computation, binder));
    }
  }
  
  [Serializable]
  internal sealed partial class RefreshClosureState : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Holds the values one panel's refresh needs: user data, the cache tree fetched once per run,
    /// the old and new tabble, the bringIntoView setting and the panel itself; PanelRefreshFunc
    /// makes one per panel and uses it as the continuation after disp.
    /// </summary>
    public Tabbles_decl.userData uid;
    
    public Tabbles_decl.suggestedTabblesComputationResult globalCacheTree;
    
    /// <summary>
    /// None or Some previous tabble, taken from the second item of the action tuple.
    /// </summary>
    public FSharpOption<Tabbles_decl.phTabble> oldAk;
    
    public Misc.bringIntoView bringIntoView2;
    
    public Tabbles_decl.phTabble ak;
    
    public TaggerLibCSharp.wnd_file_panel fp;
    
    [DebuggerNonUserCode]
    internal RefreshClosureState(Tabbles_decl.userData uid, Tabbles_decl.suggestedTabblesComputationResult globalCacheTree, FSharpOption<Tabbles_decl.phTabble> oldAk, Misc.bringIntoView bringIntoView2, Tabbles_decl.phTabble ak, TaggerLibCSharp.wnd_file_panel fp) {
      this.uid = uid;
      this.globalCacheTree = globalCacheTree;
      this.oldAk = oldAk;
      this.bringIntoView2 = bringIntoView2;
      this.ak = ak;
      this.fp = fp;
    }
  }
  
  /// <summary>
  /// Joins a unit async to a unit continuation; PanelRefreshFunc uses it so the per-panel state
  /// runs only after that panel's disp has finished.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal AsyncBindUnit2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    /// <summary>
    /// Same Bind pattern as AsyncBindTreeItems, with unit as the value passed between the two
    /// parts.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      AsyncReturn result;
      result = AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      
      return result;
    }
  }
  
  /// <summary>
  /// Loop body for one file panel; its fields are identical for every panel of one action, and only
  /// the panel argument changes.
  /// </summary>
  [Serializable]
  internal sealed class PanelRefreshFunc : FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpAsync<Unit>> {
    public Tabbles_decl.userData uid;
    
    public Tabbles_decl.suggestedTabblesComputationResult globalCacheTree;
    
    public FSharpOption<Tabbles_decl.phTabble> oldAk;
    
    public Misc.bringIntoView bringIntoView2;
    
    public Tabbles_decl.phTabble ak;
    
    [DebuggerNonUserCode]
    internal PanelRefreshFunc(Tabbles_decl.userData uid, Tabbles_decl.suggestedTabblesComputationResult globalCacheTree, FSharpOption<Tabbles_decl.phTabble> oldAk, Misc.bringIntoView bringIntoView2, Tabbles_decl.phTabble ak) {
      this.uid = uid;
      this.globalCacheTree = globalCacheTree;
      this.oldAk = oldAk;
      this.bringIntoView2 = bringIntoView2;
      this.ak = ak;
    }
    
    public override FSharpAsync<Unit> Invoke(TaggerLibCSharp.wnd_file_panel fp) {
      FSharpAsync<Unit> computation1;
      // A disp async is bound per panel, so disp runs before each panel's refresh rather than once
      // for the list; with three panels it runs three times.
      computation1 = Tabbles_decl.disp();
      
      FSharpFunc<Unit, FSharpAsync<Unit>> part2;
      // The panel is the only value added here; every other argument is passed through from the
      // loop's captured fields.
      part2 = new RefreshClosureState(this.uid, this.globalCacheTree, this.oldAk, this.bringIntoView2, this.ak, fp);
      
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnit2(computation1, part2));
    }
  }
  
  /// <summary>
  /// Continuation for the panel list; it visits panels in list order, and each panel's refresh
  /// starts only after the previous one completes, while an empty list completes at once with no
  /// refresh.
  /// </summary>
  [Serializable]
  internal sealed class ForEachPanelRefresh : FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> {
    public Tabbles_decl.userData uid;
    
    public Tabbles_decl.suggestedTabblesComputationResult globalCacheTree;
    
    public FSharpOption<Tabbles_decl.phTabble> oldAk;
    
    public Misc.bringIntoView bringIntoView2;
    
    public Tabbles_decl.phTabble ak;
    
    [DebuggerNonUserCode]
    internal ForEachPanelRefresh(Tabbles_decl.userData uid, Tabbles_decl.suggestedTabblesComputationResult globalCacheTree, FSharpOption<Tabbles_decl.phTabble> oldAk, Misc.bringIntoView bringIntoView2, Tabbles_decl.phTabble ak) {
      this.uid = uid;
      this.globalCacheTree = globalCacheTree;
      this.oldAk = oldAk;
      this.bringIntoView2 = bringIntoView2;
      this.ak = ak;
    }
    
    public override FSharpAsync<Unit> Invoke(FSharpList<TaggerLibCSharp.wnd_file_panel> fps) {
      // One PanelRefreshFunc is built per action and shared by all of that action's panels.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.For<TaggerLibCSharp.wnd_file_panel>(fps, new PanelRefreshFunc(this.uid, this.globalCacheTree, this.oldAk, this.bringIntoView2, this.ak));
    }
  }
  
  /// <summary>
  /// Runs the panel-list fetch and passes the resulting list on to ForEachPanelRefresh.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindPanelList : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal AsyncBindPanelList(FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation, FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      AsyncReturn result;
      result = AsyncPrimitives.Bind<Unit, FSharpList<TaggerLibCSharp.wnd_file_panel>>(ctxt, this.computation, this.binder);
      
      return result;
    }
  }
  
  /// <summary>
  /// Handles one action tuple of (new tabble, optional old tabble, bringIntoView) by refreshing it
  /// in every file panel present when the handler runs.
  /// </summary>
  [Serializable]
  internal sealed class AksActionHandler : FSharpFunc<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>, FSharpAsync<Unit>> {
    public Tabbles_decl.userData uid;
    
    public Tabbles_decl.suggestedTabblesComputationResult globalCacheTree;
    
    [DebuggerNonUserCode]
    internal AksActionHandler(Tabbles_decl.userData uid, Tabbles_decl.suggestedTabblesComputationResult globalCacheTree) {
      this.uid = uid;
      this.globalCacheTree = globalCacheTree;
    }
    
    /// <summary>
    /// The tuple is split by position into its three parts, which then go unchanged to every
    /// panel's refresh.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView> _arg18) {
      FSharpOption<Tabbles_decl.phTabble> oldAk;
      oldAk = _arg18.Item2;
      
      Misc.bringIntoView bringIntoView2;
      bringIntoView2 = _arg18.Item3;
      
      Tabbles_decl.phTabble ak;
      ak = _arg18.Item1;
      
      FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation;
      // The panel list is fetched again for each action, inside critSec, so each action sees the
      // list as it stands when that action starts rather than when the run began.
      computation = Tabbles_decl.critSec<FSharpList<TaggerLibCSharp.wnd_file_panel>>(FpsListGetter.Instance);
      
      FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder;
      binder = new ForEachPanelRefresh(this.uid, this.globalCacheTree, oldAk, bringIntoView2, ak);
      
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindPanelList(computation, binder));
    }
  }
  
  /// <summary>
  /// Runs after disp in ApplyCacheTreeResult and handles the actions strictly one after another,
  /// all with the same cache tree.
  /// </summary>
  [Serializable]
  internal sealed class ForEachAksAction : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions;
    
    public Tabbles_decl.userData uid;
    
    public Tabbles_decl.suggestedTabblesComputationResult globalCacheTree;
    
    [DebuggerNonUserCode]
    internal ForEachAksAction(FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions, Tabbles_decl.userData uid, Tabbles_decl.suggestedTabblesComputationResult globalCacheTree) {
      this.aksActions = aksActions;
      this.uid = uid;
      this.globalCacheTree = globalCacheTree;
    }
    
    public override FSharpAsync<Unit> Invoke(Unit _arg17) {
      // With an empty aksActions list this completes immediately, though by then the cache tree
      // has already been fetched and disp has already run once.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>(this.aksActions, new AksActionHandler(this.uid, this.globalCacheTree));
    }
  }
  
  /// <summary>
  /// Binds disp to ForEachAksAction inside ApplyCacheTreeResult; it has the same shape as
  /// AsyncBindUnit2.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindUnitSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal AsyncBindUnitSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      AsyncReturn result;
      result = AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      
      return result;
    }
  }
  
  /// <summary>
  /// Continuation that receives the cache tree from CriticalSectionRefresh and holds it for all
  /// actions, so every action and panel in one run uses the same result.
  /// </summary>
  [Serializable]
  internal sealed class ApplyCacheTreeResult : FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpAsync<Unit>> {
    public FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions;
    
    public Tabbles_decl.userData uid;
    
    [DebuggerNonUserCode]
    internal ApplyCacheTreeResult(FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions, Tabbles_decl.userData uid) {
      this.aksActions = aksActions;
      this.uid = uid;
    }
    
    public override FSharpAsync<Unit> Invoke(Tabbles_decl.suggestedTabblesComputationResult globalCacheTree) {
      FSharpAsync<Unit> computation;
      // disp runs once here before any action, in addition to the per-panel disp runs inside
      // PanelRefreshFunc.
      computation = Tabbles_decl.disp();
      
      FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      binder = new ForEachAksAction(this.aksActions, this.uid, globalCacheTree);
      
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitSequence(computation, binder));
    }
  }
  
  /// <summary>
  /// Links the cache tree fetch to ApplyCacheTreeResult, which receives the fetched value.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindCacheResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tabbles_decl.suggestedTabblesComputationResult> computation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal AsyncBindCacheResult(FSharpAsync<Tabbles_decl.suggestedTabblesComputationResult> computation, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      AsyncReturn result;
      result = AsyncPrimitives.Bind<Unit, Tabbles_decl.suggestedTabblesComputationResult>(ctxt, this.computation, this.binder);
      
      return result;
    }
  }
  
  /// <summary>
  /// Start of the chain, taking unit: it fetches the cache tree once through critSec and then
  /// applies the action list to it; two actions over three panels give one tree fetch, 1 + 6 disp
  /// runs, two panel-list fetches and six RefreshClosureState continuations.
  /// </summary>
  [Serializable]
  internal sealed class CriticalSectionRefresh : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions;
    
    public Tabbles_decl.userData uid;
    
    [DebuggerNonUserCode]
    internal CriticalSectionRefresh(FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions, Tabbles_decl.userData uid) {
      this.aksActions = aksActions;
      this.uid = uid;
    }
    
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      FSharpAsync<Tabbles_decl.suggestedTabblesComputationResult> computation;
      // The tree result comes out of critSec before any disp or panel work starts.
      computation = Tabbles_decl.critSec<Tabbles_decl.suggestedTabblesComputationResult>(AllTabblesResultGetter.Instance);
      
      FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpAsync<Unit>> binder;
      binder = new ApplyCacheTreeResult(this.aksActions, this.uid);
      
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindCacheResult(computation, binder));
    }
  }
  
  /// <summary>
  /// Continuation that ignores its unit argument and returns the async it was built with, letting a
  /// fixed computation follow another in a Bind; each call returns the same stored instance.
  /// </summary>
  [Serializable]
  internal sealed class ReturnAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    
    [DebuggerNonUserCode]
    internal ReturnAsyncStep(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }
    
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return this.computation2;
    }
  }
  
  /// <summary>
  /// Runs computation1 and then the async part2 returns; with a ReturnAsyncStep as part2, it runs
  /// two fixed unit computations in order.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSequenceStep6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    
    [DebuggerNonUserCode]
    internal AsyncSequenceStep6(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    
    /// <summary>
    /// As with the other binds, a failure or cancellation in computation1 means part2 is never
    /// called.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      AsyncReturn result;
      result = AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
      
      return result;
    }
  }
}
