/*
 * Hands the quick-open tabble chooser the values it needs, and adapts a set of curried F# function
 * values into fixed module functions. QuickOpenInvocation reads the quick-dialog bindings from
 * InnerState and the parent window. It combines them with module-level callbacks, the on-the-fly
 * tabble creator and the user data, and passes them all to
 * MiscAfterDb2.uiChooseTabblesGeneralPurpose, returning its async optional list of chosen tabbles.
 * Most other classes hold no fields, keep one shared instance built in a static constructor, and
 * have an Invoke that forwards its arguments unchanged to a single function in mainRec, mainSplit2
 * or SyncHandlers. QuickDialogHost differs: it takes five arguments and returns a new
 * QuickDialogTextChangedHandler that still waits for a sixth.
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
  internal partial class QuickOpenInvocation : OptimizedClosures.FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>, Tabbles_decl.userData, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>>>
  {
    /// <summary>
    /// Takes both arguments in one call because the base is the two-argument optimized closure, so
    /// F# callers passing both at once skip building an intermediate function. InnerState and
    /// parent are read on each call, so the chooser sees their values at the moment of invocation
    /// rather than at construction.
    /// </summary>
    public override FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>> Invoke(FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly, Tabbles_decl.userData uid)
    {
      FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTree;
      FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> fillRecentTabbles;
      Misc.uiChooseTabblesGeneralPurposeWindowType purpose;
      FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> computeOrdered;
      FSharpRef<Size> quickOpenSize;
      // InnerState is read once into a local so that all five bound values below come from the
      // same bindings object, even if InnerState is replaced later.
      QuickDialogBindings2 bindings = InnerState;
      wndUsers owner = parent;
      // These four are module-level function values passed through untouched as callbacks; the
      // chooser decides when to call them. Their shapes must match the parameter order of
      // uiChooseTabblesGeneralPurpose exactly.
      FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initCombo = initComboArrangeQuick;
      FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChanged = onTextChangedInQuickDialog_RebuildList;
      FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>> onKeyDown = onTextBoxKeyDownQuick;
      FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> openContextMenu = openTabbleContextMenu2;
      // The two fill functions, purpose, ordering function and shared size cell are copied out of
      // the bindings; quickOpenSize is a reference cell, so writes to it by the chooser are
      // visible through the bindings too.
      quickFillTree = bindings.quickFillTreeBg;
      fillRecentTabbles = bindings.riempi_lista_tabble_recenti_per_dialog_bg;
      purpose = bindings.purpose;
      computeOrdered = bindings.computeOrderedTabblesForQuickFlat;
      quickOpenSize = bindings.size_quick_open;
      // Arguments are positional and several share a type, so reordering them would still compile
      // but mix up the callbacks. The explicit generic arguments fix the tree-fill and recent-list
      // function types, the user-data type and wnd_file_panel as the owner type.
      return MiscAfterDb2.uiChooseTabblesGeneralPurpose<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, Tabbles_decl.userData, wnd_file_panel>(quickFillTree, fillRecentTabbles, purpose, computeOrdered, quickOpenSize, owner, initCombo, onTextChanged, onKeyDown, openContextMenu, ui_create_tabble_on_the_fly, uid);
    }
  }

  /// <summary>
  /// Adapts a call taking a close-continuation and an owner window into
  /// SyncHandlers.manageGroupsWindowNew, with no state of its own.
  /// </summary>
  [Serializable]
  internal class ManageGroupsClickedHandler : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, wnd_file_panel, FSharpAsync<Unit>>
  {
    internal ManageGroupsClickedHandler()
    {
    }

    /// <summary>
    /// The continuation is passed through so the group-management window can run it when it closes;
    /// this method adds no behaviour of its own.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> contWhenClosed, wnd_file_panel wndOwner)
    {
      return SyncHandlers.manageGroupsWindowNew(contWhenClosed, wndOwner);
    }
    /// <summary>
    /// Shared instance, assigned in the static constructor, which runs before the first access, so
    /// a read of this field never sees null.
    /// </summary>
    internal static readonly mainSplit3.ManageGroupsClickedHandler ManageGroupsClickedInstance;
    static ManageGroupsClickedHandler()
    {
      mainSplit3.ManageGroupsClickedHandler.ManageGroupsClickedInstance = new mainSplit3.ManageGroupsClickedHandler();
    }
  }

  /// <summary>
  /// Two-way adapter over mainRec.onAksModifiedInDbUpdateDesktopAndFps; because the optimized
  /// three-argument base is also a curried FSharpFunc, this instance fits the fourth parameter of
  /// ShowTabblePropertiesClosure.Invoke.
  /// </summary>
  [Serializable]
  internal class AksModifiedHandler : OptimizedClosures.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, Tabbles_decl.userData, FSharpAsync<Unit>>
  {
    internal AksModifiedHandler()
    {
    }

    /// <summary>
    /// Forwards the recompute flag, the list of tabble actions (each a tabble, an optional second
    /// tabble and a bring-into-view choice) and the user data, in that order.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions, Tabbles_decl.userData uid)
    {
      return mainRec.onAksModifiedInDbUpdateDesktopAndFps(primaRicalcolaTuttiITabbleELeLoroRelazioni, aksActions, uid);
    }
    /// <summary>
    /// Single shared instance created when the class is first touched.
    /// </summary>
    internal static readonly mainSplit3.AksModifiedHandler AksModifiedInstance;
    static AksModifiedHandler()
    {
      mainSplit3.AksModifiedHandler.AksModifiedInstance = new mainSplit3.AksModifiedHandler();
    }
  }

  /// <summary>
  /// Five-argument adapter that opens the tabble properties dialog through
  /// mainSplit2.showTabblePropertiesDialog.
  /// </summary>
  [Serializable]
  internal class ShowTabblePropertiesClosure : OptimizedClosures.FSharpFunc<Misc.tabblesToAlter, FSharpFunc<Unit, Unit>, FSharpOption<wnd_file_panel>, FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>, FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>
  {
    internal ShowTabblePropertiesClosure()
    {
    }

    /// <summary>
    /// The fourth argument is the handler run after tabble data changes in the database, passed in
    /// curried form; close_dialog_if_open and cleanupCode are plain unit callbacks forwarded
    /// unchanged.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Misc.tabblesToAlter tabbles, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode)
    {
      // The generic arguments fix the optional owner panel type to wnd_file_panel and the tabble
      // type to phTabble.
      return mainSplit2.showTabblePropertiesDialog<wnd_file_panel, Tabbles_decl.phTabble>(tabbles, close_dialog_if_open, mfp2, onAksModifiedInDbUpdateDesktopAndFps, cleanupCode);
    }
    /// <summary>
    /// Single shared instance created when the class is first touched.
    /// </summary>
    internal static readonly mainSplit3.ShowTabblePropertiesClosure ShowTabblePropertiesInstance;
    static ShowTabblePropertiesClosure()
    {
      mainSplit3.ShowTabblePropertiesClosure.ShowTabblePropertiesInstance = new mainSplit3.ShowTabblePropertiesClosure();
    }
  }

  /// <summary>
  /// Single-argument function from unit, so it derives from plain FSharpFunc rather than an
  /// optimized multi-argument base.
  /// </summary>
  [Serializable]
  internal class RebuildFilePanelsClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal RebuildFilePanelsClosure()
    {
    }

    /// <summary>
    /// The unit argument carries no data and is ignored; each call asks mainRec for a fresh async
    /// that rebuilds all file panels and side trees.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      return mainRec.rebuildAllFilePanelsAndSideTrees_updateCacheBefore();
    }
    /// <summary>
    /// Single shared instance created when the class is first touched.
    /// </summary>
    internal static readonly mainSplit3.RebuildFilePanelsClosure RebuildFilePanelsInstance;
    static RebuildFilePanelsClosure()
    {
      mainSplit3.RebuildFilePanelsClosure.RebuildFilePanelsInstance = new mainSplit3.RebuildFilePanelsClosure();
    }
  }

  /// <summary>
  /// Matches the curried shape of the computeOrdered value used by QuickOpenInvocation: a sort
  /// mode, then user data, giving an async.
  /// </summary>
  [Serializable]
  internal class ComputeOrderedTabblesClosure : OptimizedClosures.FSharpFunc<Tabbles_decl.compact_sort, Tabbles_decl.userData, FSharpAsync<Unit>>
  {
    internal ComputeOrderedTabblesClosure()
    {
    }

    /// <summary>
    /// Forwards the sort mode and user data unchanged to
    /// mainSplit2.computeOrderedTabblesForQuickFlat.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Tabbles_decl.compact_sort sm, Tabbles_decl.userData uid)
    {
      return mainSplit2.computeOrderedTabblesForQuickFlat(sm, uid);
    }
    /// <summary>
    /// Single shared instance created when the class is first touched.
    /// </summary>
    internal static readonly mainSplit3.ComputeOrderedTabblesClosure ComputeOrderedTabblesInstance;
    static ComputeOrderedTabblesClosure()
    {
      mainSplit3.ComputeOrderedTabblesClosure.ComputeOrderedTabblesInstance = new mainSplit3.ComputeOrderedTabblesClosure();
    }
  }

  /// <summary>
  /// Matches the initCombo callback shape: selector control, keyboard-input mode and dialog window,
  /// returning unit.
  /// </summary>
  [Serializable]
  internal class InitComboArrangeQuickClosure : OptimizedClosures.FSharpFunc<uc_quick_tabble_selector, Misc.che_cosa_sto_digitando_da_tastiera, Window, Unit>
  {
    internal InitComboArrangeQuickClosure()
    {
    }

    public override Unit Invoke(uc_quick_tabble_selector ts, Misc.che_cosa_sto_digitando_da_tastiera ccs, Window dialog_win)
    {
      // Runs synchronously; the combo set-up happens during this call, not later.
      mainRec.initComboArrangeQuick(ts, ccs, dialog_win);
      // F# represents the unit value as null, so returning null is how this method yields unit.
      return null;
    }
    /// <summary>
    /// Single shared instance created when the class is first touched.
    /// </summary>
    internal static readonly mainSplit3.InitComboArrangeQuickClosure InitComboArrangeQuickInstance;
    static InitComboArrangeQuickClosure()
    {
      mainSplit3.InitComboArrangeQuickClosure.InitComboArrangeQuickInstance = new mainSplit3.InitComboArrangeQuickClosure();
    }
  }

  /// <summary>
  /// Its curried shape matches the onTextChanged callback: two fill functions, selector, window and
  /// arrange mode, then a drop-down-menu flag. Applying the first five yields a handler that still
  /// waits for the flag.
  /// </summary>
  [Serializable]
  internal class QuickDialogHost : OptimizedClosures.FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, uc_quick_tabble_selector, Window, Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>
  {
    internal QuickDialogHost()
    {
    }

    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over this method by default. It does no work
    /// itself; it only captures the five arguments.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>> Invoke(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm)
    {
      // A new handler object is built on each call, so each dialog, selector and arrange mode gets
      // its own captured set; this instance is passed along too.
      return new mainSplit3.QuickDialogTextChangedHandler(this, quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm);
    }
    /// <summary>
    /// Single shared instance created when the class is first touched; since the type holds no
    /// fields, every call shares it safely.
    /// </summary>
    internal static readonly mainSplit3.QuickDialogHost QuickDialogFactoryInstance;
    static QuickDialogHost()
    {
      mainSplit3.QuickDialogHost.QuickDialogFactoryInstance = new mainSplit3.QuickDialogHost();
    }
  }
}
