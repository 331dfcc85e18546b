/*
 * Rebuilds a file panel's sidebar tree as a chain of F# async steps, and sets up a curried closure
 * chain for the quick tabble dialog. LoadTreeAsync runs Tabbles_decl.disp(), then
 * ClearTreeThenRebuild empties FilePanel.tv and runs terminaSeNonHaiPiuIlDiritto, then
 * SidebarTreeBuilder adds the workspace, favorites and computer root tags through
 * addOneAkToTreeSidebar. Each bind class wraps AsyncPrimitives.Bind, so a stage starts only after
 * the one before it succeeds. The four captured values pass unchanged from stage to stage.
 * QuickOpenFactory and QuickOpenPartialOne each take five arguments and pass everything captured
 * on to FillTreeClosure.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using SidebarRoot = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>, Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem>, Tabbles_decl.labParentsForMoving>;

public static partial class mainRec {
    /// <summary>
    /// Bind step that ends SidebarTreeBuilder: it runs computation, which is the root insertion,
    /// and binder is called with unit only after that computation succeeds. An exception from
    /// computation goes to the continuation without calling binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep11:FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public FSharpAsync<Unit> computation;
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
     [DebuggerNonUserCode]
     internal AsyncBindStep11(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder; }
     public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, binder); }
    }
    /// <summary>
    /// Last stage of the rebuild chain. AsyncBindThen creates it as the binder after
    /// terminaSeNonHaiPiuIlDiritto, so its Invoke, including the read of the global tabble data,
    /// runs only once that computation has finished.
    /// </summary>
    [Serializable]
    internal sealed class SidebarTreeBuilder:FSharpFunc<Unit, FSharpAsync<Unit>> {
     public FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto;
     public Misc.ampiezzaOProfondità WidthOrDepth;
     public TaggerLibCSharp.wnd_file_panel FilePanel;
     public Tabbles_decl.userData uid;
     [DebuggerNonUserCode]
     internal SidebarTreeBuilder(FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto, Misc.ampiezzaOProfondità aop, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      this.terminaSeNonHaiPiuIlDiritto = terminaSeNonHaiPiuIlDiritto;
      this.WidthOrDepth = aop;
      this.FilePanel = fp;
      this.uid = uid; }
     public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Builds one root tuple per tag in the array order workspace, favorites, computer. Each
      // tuple holds a one-element list with the tag wrapped as NewPts(NewPtsTag(tag)), null for
      // the TreeViewItem option (F# reads this as None), and LpNotAvailable.
      FSharpList<SidebarRoot> roots = ListModule.OfSeq(new[] { uid.udWorkspaceTag, uid.udFavoritesTag, uid.udComputerTag }.Select(tag => new SidebarRoot(FSharpList<Tabbles_decl.phTabble>.Cons(Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(tag)), FSharpList<Tabbles_decl.phTabble>.Empty), null, Tabbles_decl.labParentsForMoving.LpNotAvailable)));
      // The global result is read at this moment, not when the chain was built, so the tree
      // reflects whatever data is current after the earlier stages ran.
      FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> allTabbles = Misc.gAllTabblesWithTheirParentChildRels;
      // A null option is F# None, meaning no computed tabble data. In that case the step completes
      // with unit and adds nothing, and because ClearTreeThenRebuild has already cleared the tree,
      // the sidebar is left empty.
      if (allTabbles == null) {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Creates the insertion computation without running it. Every root is appended at the tail,
      // and the same panel, mode, user data and terminaSeNonHaiPiuIlDiritto go down to the
      // insertion code.
      FSharpAsync<Unit> addRoots = mainRec.addOneAkToTreeSidebar(allTabbles.Value, Misc.whereToInsertNewTreeViewItem.WtiInsertInTail, false, terminaSeNonHaiPiuIlDiritto, FilePanel, WidthOrDepth, roots, uid);
      return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindStep11(addRoots, mainRec.EmptyAsyncFactory6.Instance)); }
    }
    /// <summary>
    /// Bind step used by ClearTreeThenRebuild. It runs terminaSeNonHaiPiuIlDiritto first and then
    /// calls binder (a SidebarTreeBuilder) with unit. If that computation throws, binder is skipped
    /// and no roots are added.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindThen:FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
     public FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto;
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
     [DebuggerNonUserCode]
     internal AsyncBindThen(FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.terminaSeNonHaiPiuIlDiritto = terminaSeNonHaiPiuIlDiritto;
      this.binder = binder; }
     public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, terminaSeNonHaiPiuIlDiritto, binder); }
    }
    /// <summary>
    /// Middle stage of the chain. AsyncRunDispatch calls it as the binder after disp() completes.
    /// </summary>
    [Serializable]
    internal sealed class ClearTreeThenRebuild:FSharpFunc<Unit, FSharpAsync<Unit>> {
     public FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto;
     public Misc.ampiezzaOProfondità WidthOrDepth;
     public TaggerLibCSharp.wnd_file_panel FilePanel;
     public Tabbles_decl.userData uid;
     [DebuggerNonUserCode]
     internal ClearTreeThenRebuild(FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto, Misc.ampiezzaOProfondità aop, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      this.terminaSeNonHaiPiuIlDiritto = terminaSeNonHaiPiuIlDiritto;
      this.WidthOrDepth = aop;
      this.FilePanel = fp;
      this.uid = uid; }
     public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Clearing runs right away when the binder is applied, before terminaSeNonHaiPiuIlDiritto
      // starts. So the tree stays empty if that computation fails or if no tabble data is
      // available.
      FilePanel.tv.Items.Clear();
      FSharpFunc<Unit, FSharpAsync<Unit>> buildTree = new mainRec.SidebarTreeBuilder(terminaSeNonHaiPiuIlDiritto, WidthOrDepth, FilePanel, uid);
      return AsyncPrimitives.MakeAsync(new mainRec.AsyncBindThen(terminaSeNonHaiPiuIlDiritto, buildTree)); }
    }
    /// <summary>
    /// Bind step used by LoadTreeAsync: computation is the result of disp(), and binder is the
    /// ClearTreeThenRebuild stage, which is applied to unit once disp() succeeds.
    /// </summary>
    [Serializable]
    internal sealed class AsyncRunDispatch:FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public FSharpAsync<Unit> computation;
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
     [DebuggerNonUserCode]
     internal AsyncRunDispatch(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder; }
     public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, binder); }
    }
    /// <summary>
    /// Entry stage of the rebuild chain. Invoke only assembles the async and does not touch the
    /// tree, so nothing changes until the returned async is started.
    /// </summary>
    [Serializable]
    internal sealed class LoadTreeAsync:FSharpFunc<Unit, FSharpAsync<Unit>> {
     public FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto;
     public Misc.ampiezzaOProfondità WidthOrDepth;
     public TaggerLibCSharp.wnd_file_panel FilePanel;
     public Tabbles_decl.userData uid;
     [DebuggerNonUserCode]
     internal LoadTreeAsync(FSharpAsync<Unit> terminaSeNonHaiPiuIlDiritto, Misc.ampiezzaOProfondità aop, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      this.terminaSeNonHaiPiuIlDiritto = terminaSeNonHaiPiuIlDiritto;
      this.WidthOrDepth = aop;
      this.FilePanel = fp;
      this.uid = uid; }
     public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // disp() is called here to get its computation. The clear-and-rebuild stage follows only
      // after that computation completes.
      FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> clearAndRebuild = new mainRec.ClearTreeThenRebuild(terminaSeNonHaiPiuIlDiritto, WidthOrDepth, FilePanel, uid);
      return AsyncPrimitives.MakeAsync(new mainRec.AsyncRunDispatch(dispatch, clearAndRebuild)); }
    }
    /// <summary>
    /// Activation that completes at once with null, which is how F# represents the unit value. It
    /// holds no state, so one shared Instance is used.
    /// </summary>
    [Serializable]
    internal sealed class AsyncDoneUnit2:FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
     [DebuggerNonUserCode]
     internal AsyncDoneUnit2() {}
     public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null); }
     internal static readonly AsyncDoneUnit2 Instance = new AsyncDoneUnit2();
    }
    /// <summary>
    /// Binder that ignores its unit argument and returns an async that completes immediately with
    /// unit, the same as return () inside an async block.
    /// </summary>
    [Serializable]
    internal sealed class AsyncDoneProvider:FSharpFunc<Unit, FSharpAsync<Unit>> {
     [DebuggerNonUserCode]
     internal AsyncDoneProvider() {}
     public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return AsyncPrimitives.MakeAsync(AsyncDoneUnit2.Instance); }
     internal static readonly AsyncDoneProvider Instance = new AsyncDoneProvider();
    }
    /// <summary>
    /// General bind step with the same shape as the other three: it runs computation and then
    /// continues with binder applied to unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindSequence2:FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public FSharpAsync<Unit> computation;
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
     [DebuggerNonUserCode]
     internal AsyncBindSequence2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder; }
     public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, binder); }
    }
    /// <summary>
    /// First stage of a fifteen-argument curried function, split into groups of five by
    /// OptimizedClosures. Invoke takes the termination function, keyboard state, tree data, user
    /// data and dispatcher priority and only captures them in a QuickOpenPartialOne. Nothing is
    /// built or run at this stage.
    /// </summary>
    [Serializable]
    internal sealed class QuickOpenFactory:OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, Misc.che_cosa_sto_digitando_da_tastiera, Tabbles_decl.suggestedTabblesComputationResult, Tabbles_decl.userData, DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>> {
     [DebuggerNonUserCode]
     internal QuickOpenFactory() {}
     [DebuggerNonUserCode]
     public override FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, Tabbles_decl.suggestedTabblesComputationResult treeData, Tabbles_decl.userData uid, DispatcherPriority dp) {
      return new mainRec.QuickOpenPartialOne(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp); }
     /// <summary>
     /// The factory holds no state, so a single shared instance serves every call.
     /// </summary>
     internal static readonly QuickOpenFactory Instance = new QuickOpenFactory();
    }
    /// <summary>
    /// Second stage. It keeps the five values from the factory and, when given the next five (tree
    /// view, tabble wrap panel, selector, typed flag and pattern), returns a FillTreeClosure.
    /// </summary>
    [Serializable]
    internal sealed class QuickOpenPartialOne:OptimizedClosures.FSharpFunc<TreeView, WrapPanel, TaggerLibCSharp.uc_quick_tabble_selector, bool, string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> {
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public mainRec.QuickOpenFactory Factory;
     public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
     public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;
     public Tabbles_decl.suggestedTabblesComputationResult treeData;
     public Tabbles_decl.userData uid;
     public DispatcherPriority Priority;
     [DebuggerNonUserCode]
     internal QuickOpenPartialOne(mainRec.QuickOpenFactory factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, Tabbles_decl.suggestedTabblesComputationResult treeData, Tabbles_decl.userData uid, DispatcherPriority dp) {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.ccsddt = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.Priority = dp; }
     [DebuggerNonUserCode]
     public override FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>> Invoke(TreeView tv, WrapPanel wp_tabbles, TaggerLibCSharp.uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat) {
      // Passes itself as closureState, so the third stage keeps a reference to this stage next to
      // copies of the values this stage holds.
      return new mainRec.FillTreeClosure(Factory, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, Priority, this, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat); }
    }
    [Serializable]
    internal sealed partial class FillTreeClosure:OptimizedClosures.FSharpFunc<Misc.matching_criterion, Window, Tabbles_decl.arrange_mode_quick_dialog, Style, Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>> {
     /// <summary>
     /// FillTreeClosure stores all ten arguments captured so far, plus the factory. By its base
     /// type it takes the last five: matching criterion, window, arrange mode, style and drop-down
     /// option, and yields an FSharpAsync&lt;Unit&gt;.
     /// </summary>
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public mainRec.QuickOpenFactory Factory;
     public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
     /// <summary>
     /// Same keyboard state that came into the factory as ccsddt.
     /// </summary>
     public Misc.che_cosa_sto_digitando_da_tastiera KeyboardInput;
     public Tabbles_decl.suggestedTabblesComputationResult treeData;
     public Tabbles_decl.userData uid;
     public DispatcherPriority Priority;
     [DebuggerBrowsable(DebuggerBrowsableState.Never)]
     public mainRec.QuickOpenPartialOne ClosureState;
     /// <summary>
     /// The tree view passed to the second stage as tv. Together with wp_tabbles and
     /// TabbleSelector, it comes from the same call as the pattern below.
     /// </summary>
     public TreeView TabbleTree;
     public WrapPanel wp_tabbles;
     public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
     public bool ho_digitato_qualcosa;
     /// <summary>
     /// The pattern string from the second stage, stored next to ho_digitato_qualcosa from the same
     /// call.
     /// </summary>
     public string Pattern;
     [DebuggerNonUserCode]
     internal FillTreeClosure(mainRec.QuickOpenFactory factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, Tabbles_decl.suggestedTabblesComputationResult treeData, Tabbles_decl.userData uid, DispatcherPriority dp, mainRec.QuickOpenPartialOne closureState, TreeView tv, WrapPanel wp_tabbles, TaggerLibCSharp.uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat) {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.KeyboardInput = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.Priority = dp;
      this.ClosureState = closureState;
      this.TabbleTree = tv;
      this.wp_tabbles = wp_tabbles;
      this.TabbleSelector = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.Pattern = pat; }
    }
}
