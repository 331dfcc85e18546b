/*
 * Holds every value that a two-argument F# function object uses. The object derives from
 * OptimizedClosures.FSharpFunc: it takes a curried callback ending in FSharpAsync<Unit> and a
 * Tabbles_decl.userData, and it yields an async optional list of Tabbles_decl.phTabble. The
 * constructor copies each of its twelve arguments into the public field of the same name. After
 * construction, state changes only inside the shared reference cell and the two state objects. The
 * parameter types of onTextChangedInQuickDialog_RebuildList match quickFillTreeBg and
 * riempi_lista_tabble_recenti_per_dialog_bg, so those two fields can be passed straight into it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    [Serializable]
    internal sealed partial class QuickOpenInvocation : OptimizedClosures.FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>, Tabbles_decl.userData, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>>>
    {
        /// <summary>
        /// The DebuggerBrowsable Never attribute hides this field from debugger variable windows,
        /// but it is still an ordinary public field at run time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public mainSplit3.QuickDialogContext OuterState;

        /// <summary>
        /// Curried function of fifteen arguments, from a Unit-to-async callback through a
        /// Misc.QuickOpenDisableDropDownMenu, that fills a TreeView. It returns an
        /// FSharpAsync&lt;Unit&gt;, which does no work until it is run.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;

        /// <summary>
        /// Curried function of fourteen arguments that fills a ListView from a list of
        /// Tabbles_decl.logicalTabbleWithInitData. The Tabbles_decl.compact_sort argument is its
        /// seventh, and the trailing userData is its last.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

        /// <summary>
        /// Stored as given, with no check of which Misc.uiChooseTabblesGeneralPurposeWindowType
        /// case it holds.
        /// </summary>
        public Misc.uiChooseTabblesGeneralPurposeWindowType purpose;

        /// <summary>
        /// Takes a sort choice and user data and returns an async with no result value, so any
        /// output must come out as a side effect.
        /// </summary>
        public FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat;

        /// <summary>
        /// F# reference cell, a reference type, so every holder of this same instance sees a Size
        /// written through its contents.
        /// </summary>
        public FSharpRef<Size> size_quick_open;

        /// <summary>
        /// Also hidden from debugger variable windows by the DebuggerBrowsable Never attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public mainSplit3.QuickDialogBindings2 InnerState;

        /// <summary>
        /// Kept as a wndUsers reference; the constructor does not check it for null.
        /// </summary>
        public wndUsers parent;

        /// <summary>
        /// Unlike most stored functions here, this one is synchronous: given a selector, a
        /// Misc.che_cosa_sto_digitando_da_tastiera and a Window, it returns Unit directly.
        /// </summary>
        public FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick;

        /// <summary>
        /// Takes six arguments: a function with the exact type of quickFillTreeBg, a function with
        /// the exact type of riempi_lista_tabble_recenti_per_dialog_bg, then a selector, a Window,
        /// an arrange mode and a Misc.QuickOpenDisableDropDownMenu. It returns an
        /// FSharpAsync&lt;Unit&gt;.
        /// </summary>
        public FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;

        /// <summary>
        /// Nine-argument curried key handler that receives the raw KeyEventArgs first. Among its
        /// arguments are an already built FSharpAsync&lt;Unit&gt; and a Unit-to-Unit callback,
        /// ahead of the user data.
        /// </summary>
        public FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick;

        /// <summary>
        /// Six-argument curried function whose Button and wnd_file_panel arguments are
        /// FSharpOption, so a caller can pass None for either.
        /// </summary>
        public FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2;
        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this constructor when Just My Code is
        /// on. The parameters are positional and several share identical function types, so
        /// swapping two of them would still compile.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickOpenInvocation(mainSplit3.QuickDialogContext outerState, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, Misc.uiChooseTabblesGeneralPurposeWindowType purpose, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat, FSharpRef<Size> size_quick_open, mainSplit3.QuickDialogBindings2 innerState, wndUsers parent, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<System.Windows.Threading.DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2)
        {
            // Each assignment stores the argument exactly as passed. No null check or copy is
            // made, so a null argument stays null in its field.
            this.OuterState = outerState;
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.purpose = purpose;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            // The cell itself is shared with the caller, not its current Size, so later writes by
            // either side are seen by both.
            this.size_quick_open = size_quick_open;
            // outerState and innerState are stored in the same way, though they sit first and
            // seventh in the parameter list.
            this.InnerState = innerState;
            this.parent = parent;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            // Once this last field is set, the object holds all twelve values and is ready to be
            // invoked.
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
        }
    }
}
