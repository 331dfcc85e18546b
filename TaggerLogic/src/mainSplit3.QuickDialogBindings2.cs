/*
 * Holds the captured values of a curried F# function for the quick tabble selection dialog, and
 * applies its first five arguments in one step. The constructor stores an outer context and five
 * captured values. When a caller supplies the window, the combo initialiser and the three
 * callbacks, Invoke bundles them with the stored values and returns a QuickOpenInvocation as the
 * function for the remaining arguments. Nothing is computed or changed here; all work happens only
 * once the returned function is applied further.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit3
  {
    /// <summary>
    /// Deriving from OptimizedClosures.FSharpFunc with five argument types lets F# callers pass all
    /// five leading arguments at once; supplying fewer makes the F# runtime build partial
    /// applications that end in the five-argument Invoke. The result after five arguments is itself
    /// curried. It first takes a callback over a flag, an optional string, the selector control,
    /// the window, the arrange mode and userData, returning an async unit. It then takes userData
    /// and yields an async of an optional list of phTabble.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogBindings2 : OptimizedClosures.FSharpFunc<wndUsers, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<System.Windows.Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>, FSharpFunc<System.Windows.Input.KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<userData, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>>>
      {
        // Shared context of the enclosing function, forwarded unchanged to each
        // QuickOpenInvocation; the attribute only hides it from debugger variable windows.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickDialogContext OuterScope;
        // Has exactly the type that onTextChangedInQuickDialog_RebuildList takes as its first
        // argument, so the next stage can hand it over without any adaptation.
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<System.Windows.Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;
        // Likewise has exactly the type of the second argument of
        // onTextChangedInQuickDialog_RebuildList; its parameters include a ListView and a list of
        // logicalTabbleWithInitData.
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;
        // Forwarded as is to every invocation built by Invoke; this class never reads it.
        public uiChooseTabblesGeneralPurposeWindowType purpose;
        // Curried function from a compact_sort and userData to an async unit, stored here only so
        // it can be passed on.
        public FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat;
        // An F# reference cell rather than a Size value, so an assignment to its Value made
        // through any holder of the cell is seen by every other holder, including every
        // QuickOpenInvocation built from this closure.
        public FSharpRef<Size> size_quick_open;

        // Stores each argument in the field of the same name and does nothing else. No argument is
        // checked for null, so a null value surfaces only later, when a later stage uses it.
        [DebuggerNonUserCode]
        internal QuickDialogBindings2(QuickDialogContext outerScope, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<System.Windows.Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurposeWindowType purpose, FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat, FSharpRef<Size> size_quick_open)
        {
          this.OuterScope = outerScope;
          this.quickFillTreeBg = quickFillTreeBg;
          this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
          this.purpose = purpose;
          this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
          this.size_quick_open = size_quick_open;
        }
        // Called once all five leading arguments are available. It builds and returns a new
        // QuickOpenInvocation on each call instead of running anything, so evaluating the dialog
        // logic waits until the returned function gets its remaining arguments. Separate calls
        // yield separate invocations that still share OuterScope and the size_quick_open cell.
        [DebuggerNonUserCode]
        public override FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<userData, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>> Invoke(wndUsers parent, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<System.Windows.Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpFunc<System.Windows.Input.KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2)
        {
          // The six stored values come first, then this closure itself, then parent and the four
          // callbacks in the order Invoke received them. Several of these parameters have long,
          // similar function types, so keeping this order aligned with the QuickOpenInvocation
          // constructor matters when either one is edited.
          return new QuickOpenInvocation(this.OuterScope, this.quickFillTreeBg, this.riempi_lista_tabble_recenti_per_dialog_bg, this.purpose, this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this, parent, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2);
        }
      }
  }
