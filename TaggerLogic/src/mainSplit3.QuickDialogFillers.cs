/*
 * These classes wrap two routines in mainRec, quickFillTreeBg (15 arguments) and
 * riempi_lista_tabble_recenti_per_dialog_bg (14 arguments), as curried F# function values whose
 * arguments are supplied in groups. Each chain has three stages. A stateless factory singleton
 * takes the first five arguments and returns a binder. The binder stores those five, takes the
 * next five and returns a final closure. That closure takes the remaining arguments and passes all
 * of them to mainRec, reading the first group back from the binder it references.
 * QuickDialogContext derives from a five-argument function type whose first two parameters have
 * the curried shapes these factories implement.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class mainSplit3
{
  /// <summary>
  /// First stage of the tree-fill function: the first five of its fifteen arguments, the same
  /// split as RecentTabblesFactory.
  /// </summary>
  [Serializable]
  internal sealed class QuickFillTreeFactory : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>, Misc.che_cosa_sto_digitando_da_tastiera, Tabbles_decl.suggestedTabblesComputationResult, Tabbles_decl.userData, DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>>>
  {
    /// <summary>
    /// The factory has no fields, so one shared instance can serve every caller. State lives only
    /// in the binder that each Invoke call creates.
    /// </summary>
    internal static readonly mainSplit3.QuickFillTreeFactory Instance = new mainSplit3.QuickFillTreeFactory();

    /// <summary>
    /// Does nothing; the shown code obtains the factory only through Instance.
    /// </summary>
    [DebuggerNonUserCode]
    internal QuickFillTreeFactory()
    {
    }

    /// <summary>
    /// Callers can pass all five arguments at once. The FSharp.Core OptimizedClosures base class
    /// also supports one-at-a-time application, collecting partial arguments until all five arrive
    /// and then calling this override. Either way, nothing is computed here; it only builds the
    /// next stage.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>> Invoke(
      FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      Misc.che_cosa_sto_digitando_da_tastiera ccsddt,
      Tabbles_decl.suggestedTabblesComputationResult treeData,
      Tabbles_decl.userData uid,
      DispatcherPriority dp)
    {
      // A new binder per call means two fills started with different cancel functions or tree data
      // never share captured arguments.
      return new mainSplit3.QuickFillTreeBinder(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp);
    }
  }

  /// <summary>
  /// Second stage of the tree-fill function: holds the first five arguments and takes the next
  /// five.
  /// </summary>
  [Serializable]
  internal sealed class QuickFillTreeBinder : OptimizedClosures.FSharpFunc<TreeView, WrapPanel, TaggerLibCSharp.uc_quick_tabble_selector, bool, string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>
  {
    /// <summary>
    /// Kept only so the next stage can receive it as OuterState; nothing in the shown code reads
    /// it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit3.QuickFillTreeFactory Factory;
    /// <summary>
    /// These five public, mutable fields are the source the final QuickFillTreeClosure reads from
    /// when it runs. An assignment made after the closure was built still changes what reaches
    /// quickFillTreeBg, because the closure dereferences CaptureState instead of using its own
    /// copies.
    /// </summary>
    public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;
    public Tabbles_decl.suggestedTabblesComputationResult treeData;
    public Tabbles_decl.userData uid;
    public DispatcherPriority dp;

    /// <summary>
    /// Copies the arguments as given, with no null or range checks. A null TreeView or function is
    /// carried forward and only matters once mainRec uses it.
    /// </summary>
    [DebuggerNonUserCode]
    internal QuickFillTreeBinder(
      mainSplit3.QuickFillTreeFactory factory,
      FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      Misc.che_cosa_sto_digitando_da_tastiera ccsddt,
      Tabbles_decl.suggestedTabblesComputationResult treeData,
      Tabbles_decl.userData uid,
      DispatcherPriority dp)
    {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.ccsddt = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.dp = dp;
    }

    /// <summary>
    /// Each call returns a fresh closure, so one binder holding a single set of first-stage
    /// arguments can be paired with several tree views, wrap panels or typed patterns.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>> Invoke(TreeView tv, WrapPanel wp_tabbles, TaggerLibCSharp.uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
    {
      // Passes both copies of the five stored values and this binder itself. The closure keeps
      // both, but its Invoke reads the first-stage values only through the binder reference.
      return new mainSplit3.QuickFillTreeClosure(this.Factory, this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.ccsddt, this.treeData, this.uid, this.dp, this, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat);
    }
  }

  [Serializable]
  internal sealed partial class QuickFillTreeClosure : OptimizedClosures.FSharpFunc<Misc.matching_criterion, Window, Tabbles_decl.arrange_mode_quick_dialog, Style, Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    /// <summary>
    /// The factory from the first stage, held but not read by Invoke.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit3.QuickFillTreeFactory OuterState;
    /// <summary>
    /// Snapshots of the binder's first-stage fields taken at construction. Invoke does not use
    /// them, so changing these five fields has no effect on the call it makes.
    /// </summary>
    public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;
    public Tabbles_decl.suggestedTabblesComputationResult treeData;
    public Tabbles_decl.userData uid;
    public DispatcherPriority dp;
    /// <summary>
    /// The binder that produced this closure. Invoke reads the first five arguments for
    /// quickFillTreeBg from it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit3.QuickFillTreeBinder CaptureState;
    /// <summary>
    /// These five hold the second-stage arguments, and Invoke reads them from this closure
    /// directly, so each closure keeps its own view, panel, selector, typed flag and pattern.
    /// </summary>
    public TreeView tv;
    public WrapPanel wp_tabbles;
    public TaggerLibCSharp.uc_quick_tabble_selector ts;
    public bool ho_digitato_qualcosa;
    public string pat;

    /// <summary>
    /// Stores all twelve values unchanged. Validation, if any, is left to quickFillTreeBg.
    /// </summary>
    [DebuggerNonUserCode]
    internal QuickFillTreeClosure(
      mainSplit3.QuickFillTreeFactory outerState,
      FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      Misc.che_cosa_sto_digitando_da_tastiera ccsddt,
      Tabbles_decl.suggestedTabblesComputationResult treeData,
      Tabbles_decl.userData uid,
      DispatcherPriority dp,
      mainSplit3.QuickFillTreeBinder captureState,
      TreeView tv,
      WrapPanel wp_tabbles,
      TaggerLibCSharp.uc_quick_tabble_selector ts,
      bool ho_digitato_qualcosa,
      string pat)
    {
      this.OuterState = outerState;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.ccsddt = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.dp = dp;
      this.CaptureState = captureState;
      this.tv = tv;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
    }

    /// <summary>
    /// Final stage: given the last five arguments it returns whatever FSharpAsync quickFillTreeBg
    /// builds, and running it is left to the caller. For example, applying the factory to five
    /// values, the result to five more, and that result to these five leads to exactly one
    /// quickFillTreeBg call with all fifteen in declaration order.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(
      Misc.matching_criterion mc,
      Window dialog_win,
      Tabbles_decl.arrange_mode_quick_dialog arm,
      Style tviStyle,
      Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
    {
      // Read once into a local so all five first-stage arguments come from the same binder
      // reference within this call.
      mainSplit3.QuickFillTreeBinder state = this.CaptureState;
      // The arguments must stay in this exact order: first-stage values from the binder, then this
      // closure's five, then the parameters. Most neighbouring types differ, so a swap would
      // usually fail to compile.
      return mainRec.quickFillTreeBg(state.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, state.ccsddt, state.treeData, state.uid, state.dp, this.tv, this.wp_tabbles, this.ts, this.ho_digitato_qualcosa, this.pat, mc, dialog_win, arm, tviStyle, disableDropdownMenu);
    }
  }

  /// <summary>
  /// First stage of the recent-tabbles fill: takes five of its fourteen arguments and returns a
  /// RecentTabblesBinder. The chain is split five, five, then four.
  /// </summary>
  [Serializable]
  internal sealed class RecentTabblesFactory : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>, DispatcherPriority, ListView, bool, WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>>
  {
    /// <summary>
    /// Like the tree factory, this holds no fields, so a single shared instance is enough.
    /// </summary>
    internal static readonly mainSplit3.RecentTabblesFactory Instance = new mainSplit3.RecentTabblesFactory();

    /// <summary>
    /// Does nothing; every instance behaves identically.
    /// </summary>
    [DebuggerNonUserCode]
    internal RecentTabblesFactory()
    {
    }

    /// <summary>
    /// Accepts the cancel function, dispatcher priority, recent-items list view, the
    /// local-normal-only flag and the wrap panel. It returns a binder that waits for the selector,
    /// sort, matching list, typed flag and pattern.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>> Invoke(
      FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      DispatcherPriority dp,
      ListView lv_recenti,
      bool devoVedereSoloTabbleNormaliLocali,
      WrapPanel wp_tabbles)
    {
      // A fresh binder per call keeps different list views or priorities from mixing between
      // concurrent dialogs.
      return new mainSplit3.RecentTabblesBinder(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, dp, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles);
    }
  }

  /// <summary>
  /// Second stage of the recent-tabbles fill: holds the first five arguments and takes the next
  /// five.
  /// </summary>
  [Serializable]
  internal sealed class RecentTabblesBinder : OptimizedClosures.FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, Tabbles_decl.compact_sort, FSharpList<Tabbles_decl.logicalTabbleWithInitData>, bool, string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>
  {
    /// <summary>
    /// Passed along to the last stage and not read by the shown code.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit3.RecentTabblesFactory Factory;
    /// <summary>
    /// These public fields are what RecentTabblesDialogInvoker.Invoke reads at call time, so an
    /// assignment here after the invoker exists still changes what reaches mainRec.
    /// </summary>
    public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public DispatcherPriority dp;
    public ListView lv_recenti;
    public bool devoVedereSoloTabbleNormaliLocali;
    public WrapPanel wp_tabbles;

    /// <summary>
    /// Stores the arguments unchanged and does no checking.
    /// </summary>
    [DebuggerNonUserCode]
    internal RecentTabblesBinder(
      mainSplit3.RecentTabblesFactory factory,
      FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      DispatcherPriority dp,
      ListView lv_recenti,
      bool devoVedereSoloTabbleNormaliLocali,
      WrapPanel wp_tabbles)
    {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
    }

    /// <summary>
    /// aks_che_matchano_col_pat is an F# list, so an empty list arrives as FSharpList.Empty, not
    /// null. It is stored and passed on as given.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>> Invoke(
      TaggerLibCSharp.uc_quick_tabble_selector ts,
      Tabbles_decl.compact_sort cs,
      FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks_che_matchano_col_pat,
      bool ho_digitato_qualcosa,
      string pat)
    {
      // Hands over both copied values and this binder. The invoker reads first-stage values only
      // through the binder.
      return new mainSplit3.RecentTabblesDialogInvoker(this.Factory, this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.dp, this.lv_recenti, this.devoVedereSoloTabbleNormaliLocali, this.wp_tabbles, this, ts, cs, aks_che_matchano_col_pat, ho_digitato_qualcosa, pat);
    }
  }

  /// <summary>
  /// Last stage of the recent-tabbles fill: takes the final four arguments, unlike the tree chain's
  /// five, and calls mainRec.
  /// </summary>
  [Serializable]
  internal sealed class RecentTabblesDialogInvoker : OptimizedClosures.FSharpFunc<Misc.matching_criterion, Window, Tabbles_decl.arrange_mode_quick_dialog, Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    /// <summary>
    /// The first-stage factory, kept but unused by Invoke.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit3.RecentTabblesFactory Factory;
    /// <summary>
    /// These copies of the binder's fields are set at construction and not read by Invoke, which
    /// goes through Binder.
    /// </summary>
    public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public DispatcherPriority dp;
    public ListView lv_recenti;
    public bool devoVedereSoloTabbleNormaliLocali;
    public WrapPanel wp_tabbles;
    /// <summary>
    /// The binder that created this invoker; the source of the first five arguments at call time.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit3.RecentTabblesBinder Binder;
    /// <summary>
    /// These second-stage values come from this object's own fields, so each invoker keeps its own
    /// selector, sort, match list, typed flag and pattern.
    /// </summary>
    public TaggerLibCSharp.uc_quick_tabble_selector ts;
    public Tabbles_decl.compact_sort cs;
    public FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks_che_matchano_col_pat;
    public bool ho_digitato_qualcosa;
    public string pat;

    /// <summary>
    /// Stores all twelve values as given.
    /// </summary>
    [DebuggerNonUserCode]
    internal RecentTabblesDialogInvoker(
      mainSplit3.RecentTabblesFactory factory,
      FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      DispatcherPriority dp,
      ListView lv_recenti,
      bool devoVedereSoloTabbleNormaliLocali,
      WrapPanel wp_tabbles,
      mainSplit3.RecentTabblesBinder binder,
      TaggerLibCSharp.uc_quick_tabble_selector ts,
      Tabbles_decl.compact_sort cs,
      FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks_che_matchano_col_pat,
      bool ho_digitato_qualcosa,
      string pat)
    {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
      this.Binder = binder;
      this.ts = ts;
      this.cs = cs;
      this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
    }

    /// <summary>
    /// Takes the matching criterion, dialog window, arrange mode and user data, and returns the
    /// FSharpAsync built by riempi_lista_tabble_recenti_per_dialog_bg without running it.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(
      Misc.matching_criterion mc,
      Window dialog_win,
      Tabbles_decl.arrange_mode_quick_dialog arm,
      Tabbles_decl.userData uid)
    {
      // Read once so all first-stage arguments come from one binder reference.
      mainSplit3.RecentTabblesBinder binder = this.Binder;
      // Order matters most here because devoVedereSoloTabbleNormaliLocali and ho_digitato_qualcosa
      // are both bool. The compiler would accept them swapped, silently inverting the local-only
      // filter and the typed-input flag.
      return mainRec.riempi_lista_tabble_recenti_per_dialog_bg(binder.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, binder.dp, binder.lv_recenti, binder.devoVedereSoloTabbleNormaliLocali, binder.wp_tabbles, this.ts, this.cs, this.aks_che_matchano_col_pat, this.ho_digitato_qualcosa, this.pat, mc, dialog_win, arm, uid);
    }
  }

  [Serializable]
  internal sealed partial class QuickDialogContext : OptimizedClosures.FSharpFunc<FSharpFunc<FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>>>>>>, Misc.uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>, FSharpRef<Size>, FSharpFunc<TaggerLibCSharp.wndUsers, FSharpFunc<FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>, FSharpFunc<FSharpFunc<FSharpFunc<FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>, FSharpFunc<FSharpFunc<KeyEventArgs, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<Microsoft.FSharp.Control.FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>, FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>>>, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>>>>>>>>>>
  {
    // Takes no arguments and sets no fields, so an instance carries no captured state. Its base
    // function type takes the tree-fill shape, the recent-fill shape, a window type, a
    // sort-and-user callback and a shared mutable Size cell, then returns a further curried
    // function.
    [DebuggerNonUserCode]
    internal QuickDialogContext()
    {
    }
  }
}
