/*
 * Builds the F# curried closures that start the quick dialog's background fills: one chain ends in
 * quickFillTreeBg, another in riempi_lista_tabble_recenti_per_dialog_bg, and a third rebuilds the
 * list and then adds a tabble. Each chain has stages that each take a batch of arguments, store
 * them and return the next stage; only the last stage calls the real worker. A later stage keeps a
 * reference to the stage before it and reads the earlier values from there. The remaining classes
 * are small async helpers that finish with unit, bind two steps in order, or hand back a stored
 * computation.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using static Misc;
using TaggerLibCSharp;

public static partial class mainRec
{
  internal sealed partial class TreeDrawInvocation : OptimizedClosures.FSharpFunc<TreeView, WrapPanel, uc_quick_tabble_selector, bool, string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>
  {
    /// <summary>
    /// Keeps the values captured before the tree's controls are known: the shared state, the
    /// terminate callback, the typed input, the suggested-tabbles result, the user and the
    /// dispatcher priority.
    /// </summary>
    [DebuggerNonUserCode]
    internal TreeDrawInvocation(mainRec.QuickFillState state, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp)
    {
      // The QuickFillState is kept as Factory and passed on unchanged to every TreeFillInvocation
      // this stage creates.
      this.Factory = state;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.TypedInput = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.DispatchPriority = dp;
    }

    /// <summary>
    /// Takes the second batch of arguments (tree view, tabble panel, selector, the typed flag and
    /// the pattern) and returns a closure that still waits for the last five arguments; nothing is
    /// drawn yet. Because the base is an OptimizedClosures type, F# callers can pass all five at
    /// once, or fewer and get a partial application.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>> Invoke(TreeView tv, WrapPanel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
    {
      return new mainRec.TreeFillInvocation(this.Factory, this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.TypedInput, this.treeData, this.uid, this.DispatchPriority, this, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat);
    }
  }

  /// <summary>
  /// Last stage of the tree chain: it has all arguments except the five taken by Invoke. It copies
  /// the earlier values into its own fields, but Invoke reads them through TreeStage.
  /// </summary>
  [Serializable]
  internal sealed class TreeFillInvocation : OptimizedClosures.FSharpFunc<matching_criterion, Window, arrange_mode_quick_dialog, Style, QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Same QuickFillState as the parent stage's Factory. Invoke does not read it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.QuickFillState SharedStateRef;

    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

    public che_cosa_sto_digitando_da_tastiera ccsddt;

    public suggestedTabblesComputationResult treeData;

    public userData uid;

    public DispatcherPriority dp;

    /// <summary>
    /// Invoke reads the terminate callback, typed input, tree data, user and priority from this
    /// parent stage, not from this object's own copies of them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.TreeDrawInvocation TreeStage;

    public TreeView tv;

    public WrapPanel wp_tabbles;

    public uc_quick_tabble_selector ts;

    public bool ho_digitato_qualcosa;

    public string pat;

    [DebuggerNonUserCode]
    internal TreeFillInvocation(mainRec.QuickFillState sharedState, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp, mainRec.TreeDrawInvocation treeStage, TreeView tv, WrapPanel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
    {
      this.SharedStateRef = sharedState;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.ccsddt = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.dp = dp;
      this.TreeStage = treeStage;
      this.tv = tv;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
    }

    /// <summary>
    /// Runs nothing itself: it returns the async made by quickFillTreeBg, which does the work only
    /// when someone starts or binds it.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, Style tviStyle, QuickOpenDisableDropDownMenu disableDropdownMenu)
    {
      FSharpFunc<Unit, FSharpAsync<Unit>> terminate;
      che_cosa_sto_digitando_da_tastiera typedInput;
      suggestedTabblesComputationResult data;
      userData user;
      DispatcherPriority priority;
      mainRec.TreeDrawInvocation stage = this.TreeStage;
      TreeView tree = this.tv;
      WrapPanel panel = this.wp_tabbles;
      uc_quick_tabble_selector selector = this.ts;
      bool typed = this.ho_digitato_qualcosa;
      string pattern = this.pat;
      // These five values come from the first stage; the other five come from this object, and the
      // rest arrive as arguments.
      terminate = stage.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      typedInput = stage.TypedInput;
      data = stage.treeData;
      user = stage.uid;
      priority = stage.DispatchPriority;
      // The arguments go to quickFillTreeBg in the order the curried chain collected them: the
      // first-stage values, then the controls and the pattern, then this call's five arguments.
      return mainRec.quickFillTreeBg(terminate, typedInput, data, user, priority, tree, panel, selector, typed, pattern, mc, dialog_win, arm, tviStyle, disableDropdownMenu);
    }
  }

  /// <summary>
  /// Entry stage of the recent-tabbles chain. It captures nothing, so one shared instance is
  /// enough, and each call gives a fresh RecentListInvocation holding that call's arguments.
  /// </summary>
  [Serializable]
  internal sealed class RecentListStage : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, DispatcherPriority, ListView, bool, WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>
  {
    /// <summary>
    /// Passed by QuickDialogRebuildAsync to onTextChangedInQuickDialog_RebuildList, together with
    /// QuickFillState.Instance.
    /// </summary>
    internal static readonly RecentListStage Instance = new RecentListStage();

    [DebuggerNonUserCode]
    internal RecentListStage()
    {
    }

    /// <summary>
    /// Takes the terminate callback, the priority, the recent ListView, the only-local flag and the
    /// tabble panel, and returns the next stage. That stage takes five more arguments and returns a
    /// further curried function.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles)
    {
      return new mainRec.RecentListInvocation(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, dp, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles);
    }
  }

  /// <summary>
  /// Middle stage: holds the first five values and waits for the selector, sort, matching tabbles,
  /// typed flag and pattern.
  /// </summary>
  [Serializable]
  internal sealed class RecentListInvocation : OptimizedClosures.FSharpFunc<uc_quick_tabble_selector, compact_sort, FSharpList<logicalTabbleWithInitData>, bool, string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.RecentListStage RecentListStage;

    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

    public DispatcherPriority dp;

    public ListView lv_recenti;

    public bool devoVedereSoloTabbleNormaliLocali;

    public WrapPanel wp_tabbles;

    [DebuggerNonUserCode]
    internal RecentListInvocation(mainRec.RecentListStage stage, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles)
    {
      this.RecentListStage = stage;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
    }

    /// <summary>
    /// Returns a RecentListFinal that holds both batches and a reference to this object; the list
    /// is not filled until the returned function gets its last four arguments and the resulting
    /// async is run.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(uc_quick_tabble_selector ts, compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat)
    {
      return new mainRec.RecentListFinal(this.RecentListStage, this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.dp, this.lv_recenti, this.devoVedereSoloTabbleNormaliLocali, this.wp_tabbles, this, ts, cs, aks_che_matchano_col_pat, ho_digitato_qualcosa, pat);
    }
  }

  /// <summary>
  /// Last stage of the recent-tabbles chain; Invoke takes the matching criterion, the dialog
  /// window, the arrange mode and the user.
  /// </summary>
  [Serializable]
  internal sealed class RecentListFinal : OptimizedClosures.FSharpFunc<matching_criterion, Window, arrange_mode_quick_dialog, userData, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.RecentListStage RecentListStateRef;

    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

    public DispatcherPriority dp;

    public ListView lv_recenti;

    public bool devoVedereSoloTabbleNormaliLocali;

    public WrapPanel wp_tabbles;

    /// <summary>
    /// Invoke reads the first five values through this reference, not from the copies kept in this
    /// object's own fields.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.RecentListInvocation RecentListInvocationRef;

    public uc_quick_tabble_selector ts;

    public compact_sort cs;

    public FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat;

    public bool ho_digitato_qualcosa;

    public string pat;

    [DebuggerNonUserCode]
    internal RecentListFinal(mainRec.RecentListStage stage, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles, mainRec.RecentListInvocation invocation, uc_quick_tabble_selector ts, compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat)
    {
      this.RecentListStateRef = stage;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
      this.RecentListInvocationRef = invocation;
      this.ts = ts;
      this.cs = cs;
      this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
    }

    /// <summary>
    /// Returns the async from riempi_lista_tabble_recenti_per_dialog_bg without starting it.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, userData uid)
    {
      FSharpFunc<Unit, FSharpAsync<Unit>> terminate;
      DispatcherPriority priority;
      ListView recentList;
      bool onlyLocal;
      WrapPanel panel;
      mainRec.RecentListInvocation invocation = this.RecentListInvocationRef;
      uc_quick_tabble_selector selector = this.ts;
      compact_sort sort = this.cs;
      FSharpList<logicalTabbleWithInitData> matching = this.aks_che_matchano_col_pat;
      bool typed = this.ho_digitato_qualcosa;
      string pattern = this.pat;
      // The terminate callback, priority, ListView, only-local flag and panel come from the middle
      // stage; the selector, sort, matching list, typed flag and pattern come from this object.
      terminate = invocation.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      priority = invocation.dp;
      recentList = invocation.lv_recenti;
      onlyLocal = invocation.devoVedereSoloTabbleNormaliLocali;
      panel = invocation.wp_tabbles;
      // Fourteen arguments, in the order they were collected: five from the first batch, five from
      // the second, then this call's four.
      return mainRec.riempi_lista_tabble_recenti_per_dialog_bg(terminate, priority, recentList, onlyLocal, panel, selector, sort, matching, typed, pattern, mc, dialog_win, arm, uid);
    }
  }

  /// <summary>
  /// Async body that does nothing and completes its activation with unit at once.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly mainRec.AsyncSuccessReturn SuccessInstance = new mainRec.AsyncSuccessReturn();

    [DebuggerNonUserCode]
    internal AsyncSuccessReturn()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // F# represents unit as null in compiled code, so null here is the unit result, not a
      // missing value.
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
  }

  /// <summary>
  /// Function that ignores its unit argument and returns an async that finishes with unit right
  /// away; it is used as a no-op continuation.
  /// </summary>
  [Serializable]
  internal sealed class AsyncNoOpStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.AsyncNoOpStart NoOpInstance = new mainRec.AsyncNoOpStart();

    [DebuggerNonUserCode]
    internal AsyncNoOpStart()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Every call builds a new async around the shared SuccessInstance; neither holds any state.
      return AsyncPrimitives.MakeAsync<Unit>(mainRec.AsyncSuccessReturn.SuccessInstance);
    }
  }

  /// <summary>
  /// Async body that runs computation and, once it has succeeded, passes its unit result to binder
  /// and continues with the async that binder returns.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // If computation fails or is cancelled, binder is not called and the failure passes on
      // through ctxt.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Continuation that adds one tabble to the quick dialog's selected list; QuickDialogRebuildAsync
  /// runs it after the list rebuild.
  /// </summary>
  [Serializable]
  internal sealed class QuickAddTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public uc_quick_tabble_selector ts;

    public Window dialog_win;

    public arrange_mode_quick_dialog arm;

    public userData uid;

    public phTag nome_tabble;

    public color color;

    public phTabble ak;

    [DebuggerNonUserCode]
    internal QuickAddTabbleAsync(uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm, userData uid, phTag nome_tabble, color color, phTabble ak)
    {
      this.ts = ts;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.nome_tabble = nome_tabble;
      this.color = color;
      this.ak = ak;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Only the colour and the user name (uid.udUserName) come from the captured fields; the
      // other constructor arguments are fixed values passed as they stand.
      initTabbleElementData initData = new initTabbleElementData("--unused-9eud3j3", FSharpOption<string>.Some("--tag on the fly"), false, true, this.color, false, FSharpOption<string>.Some(this.uid.udUserName), false, null);
      // The tag is added by its pgName, together with the tabble ak, the selector, the window, the
      // arrange mode, the user and the init data above.
      FSharpAsync<Unit> addTabble = mainRec.uiQuickAddTabbleToSelectedListWhenListNotYetFilled(this.nome_tabble.pgName, this.ak, this.ts, this.dialog_win, this.arm, this.uid, initData);
      // Binding to a no-op continuation gives an async that ends with unit once the add has
      // finished.
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = mainRec.AsyncNoOpStart.NoOpInstance;
      // The add only starts when the returned async is run, because MakeAsync delays the bind body
      // until then.
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindStep(addTabble, continuation));
    }
  }

  /// <summary>
  /// Works the same way as AsyncBindStep: run computation, then continue with binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Rebuilds the quick dialog's list for the current text and, only after that has finished, adds
  /// the tabble described by the captured name, colour and ak.
  /// </summary>
  [Serializable]
  internal sealed class QuickDialogRebuildAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public uc_quick_tabble_selector ts;

    public Window dialog_win;

    public arrange_mode_quick_dialog arm;

    public userData uid;

    public phTag nome_tabble;

    public color color;

    public phTabble ak;

    [DebuggerNonUserCode]
    internal QuickDialogRebuildAsync(uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm, userData uid, phTag nome_tabble, color color, phTabble ak)
    {
      this.ts = ts;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.nome_tabble = nome_tabble;
      this.color = color;
      this.ak = ak;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The shared QuickFillState and RecentListStage instances are the curried fill functions the
      // rebuild uses, and Qod_disableDropdownMenu is passed in as the dropdown option.
      FSharpAsync<Unit> rebuildList = mainSplit2.onTextChangedInQuickDialog_RebuildList<QuickOpenDisableDropDownMenu>(mainRec.QuickFillState.Instance, mainRec.RecentListStage.Instance, this.ts, this.dialog_win, this.arm, QuickOpenDisableDropDownMenu.Qod_disableDropdownMenu);
      // A new QuickAddTabbleAsync gets the same captured values; it is only the binder, so it is
      // not invoked yet.
      FSharpFunc<Unit, FSharpAsync<Unit>> addTabble = new mainRec.QuickAddTabbleAsync(this.ts, this.dialog_win, this.arm, this.uid, this.nome_tabble, this.color, this.ak);
      // The bind puts the two steps in order: rebuildList must succeed before addTabble runs, and
      // if it fails the add is skipped.
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindContinuation2(rebuildList, addTabble));
    }
  }

  /// <summary>
  /// Turns an existing async into a unit-taking function, so it can be used where a continuation or
  /// binder is expected.
  /// </summary>
  [Serializable]
  internal sealed class AsyncComputationWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal AsyncComputationWrapper(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      // Returns the same stored async on every call; since an F# async runs each time it is
      // started, binding it twice runs its work twice.
      return this.computation2;
    }
  }
}
