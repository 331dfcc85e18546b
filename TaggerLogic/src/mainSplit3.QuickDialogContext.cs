/*
 * Wraps a curried F# function as a five-argument optimized closure. Callers pass five things: the
 * tree-filling function quickFillTreeBg, the list filler
 * riempi_lista_tabble_recenti_per_dialog_bg, the window purpose, the flat ordering function and
 * the size reference cell. In return they get a curried function of seven more arguments:
 * wndUsers, four callback functions, a bool-led function and finally userData, ending in an async
 * computation that yields an optional list of phTabble. The class keeps no per-call state:
 * everything supplied lives in the QuickDialogBindings2 object that Invoke builds, and the static
 * singleton is created before any use.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
  internal sealed partial class QuickDialogContext : OptimizedClosures.FSharpFunc<
    FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
    FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera,
    FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult,
    FSharpFunc<Tabbles_decl.userData,
    FSharpFunc<DispatcherPriority,
    FSharpFunc<TreeView,
    FSharpFunc<WrapPanel,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<bool,
    FSharpFunc<string,
    FSharpFunc<Misc.matching_criterion,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
    FSharpFunc<Style,
    FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>,
    FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
    FSharpFunc<DispatcherPriority,
    FSharpFunc<ListView,
    FSharpFunc<bool,
    FSharpFunc<WrapPanel,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<Tabbles_decl.compact_sort,
    FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>,
    FSharpFunc<bool,
    FSharpFunc<string,
    FSharpFunc<Misc.matching_criterion,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>,
    Misc.uiChooseTabblesGeneralPurposeWindowType,
    FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>,
    FSharpRef<Size>,
    FSharpFunc<wndUsers,
    FSharpFunc<FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>,
    FSharpFunc<FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
    FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera,
    FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult,
    FSharpFunc<Tabbles_decl.userData,
    FSharpFunc<DispatcherPriority,
    FSharpFunc<TreeView,
    FSharpFunc<WrapPanel,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<bool,
    FSharpFunc<string,
    FSharpFunc<Misc.matching_criterion,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
    FSharpFunc<Style,
    FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>,
    FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
    FSharpFunc<DispatcherPriority,
    FSharpFunc<ListView,
    FSharpFunc<bool,
    FSharpFunc<WrapPanel,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<Tabbles_decl.compact_sort,
    FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>,
    FSharpFunc<bool,
    FSharpFunc<string,
    FSharpFunc<Misc.matching_criterion,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>,
    FSharpFunc<FSharpFunc<KeyEventArgs,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>,
    FSharpFunc<FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>,
    FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>,
    FSharpFunc<Tabbles_decl.userData, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>>>>>>>>>>
  {
    // Shared singleton. The class has no instance fields, so one object serves every caller. It
    // can be applied one argument at a time through the inherited single-argument Invoke. F# call
    // sites that supply all five arguments at once reach the five-argument override directly,
    // without building intermediate closures.
    internal static readonly mainSplit3.QuickDialogContext Instance;

    // Binds the first five arguments and does no other work: nothing is called, checked or awaited
    // here, so null or unusual arguments pass through untouched until the returned function is
    // applied. For size_quick_open, the same FSharpRef cell object is handed on, not a copy of its
    // current Size. Note that the third of the returned function's seven arguments is itself a
    // function whose first two parameters have exactly the types of quickFillTreeBg and
    // riempi_lista_tabble_recenti_per_dialog_bg.
    [DebuggerNonUserCode]
    public override FSharpFunc<wndUsers,
    FSharpFunc<FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>,
    FSharpFunc<FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
    FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera,
    FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult,
    FSharpFunc<Tabbles_decl.userData,
    FSharpFunc<DispatcherPriority,
    FSharpFunc<TreeView,
    FSharpFunc<WrapPanel,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<bool,
    FSharpFunc<string,
    FSharpFunc<Misc.matching_criterion,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
    FSharpFunc<Style,
    FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>,
    FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
    FSharpFunc<DispatcherPriority,
    FSharpFunc<ListView,
    FSharpFunc<bool,
    FSharpFunc<WrapPanel,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<Tabbles_decl.compact_sort,
    FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>,
    FSharpFunc<bool,
    FSharpFunc<string,
    FSharpFunc<Misc.matching_criterion,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<Window,
    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>,
    FSharpFunc<FSharpFunc<KeyEventArgs,
    FSharpFunc<uc_quick_tabble_selector,
    FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>,
    FSharpFunc<FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>,
    FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>,
    FSharpFunc<Tabbles_decl.userData, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>>>>>>>>> Invoke(
      FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg,
      FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, Misc.uiChooseTabblesGeneralPurposeWindowType purpose,
      FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat, FSharpRef<Size> size_quick_open)
    {
      // Each call builds a fresh bindings object, so two calls with different purpose values, for
      // example, give two independent functions that share no captured arguments. The only thing
      // they have in common is this singleton, which is passed along with the five values.
      return new mainSplit3.QuickDialogBindings2(this, quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, purpose, computeOrderedTabblesForQuickFlat, size_quick_open);
    }

    // Runs once, before Instance is first read. Instance is readonly, so this is the only place it
    // can be assigned.
    static QuickDialogContext()
    {
      // Every later call through Instance goes to this one object. Creating it has no side
      // effects, because the class has no constructor body or fields beyond Instance.
      mainSplit3.QuickDialogContext.Instance = new mainSplit3.QuickDialogContext();
    }
  }
}
