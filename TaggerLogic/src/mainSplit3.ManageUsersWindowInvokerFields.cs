/*
 * Holds the captured state of a two-argument F# closure that takes a WPF Window and a unit-to-unit
 * callback and yields an FSharpAsync<Unit>. The constructor copies twelve values into public
 * fields: a QuickOpenContext, a QuickDialogBindings, a shared mutable size cell and nine curried
 * F# functions. Several function fields have exactly the types that uiChooseTabblesGeneralPurpose
 * takes as parameters, and onTextChangedInQuickDialog_RebuildList takes the quickFillTreeBg and
 * riempi_lista_tabble_recenti_per_dialog_bg shapes as its first two arguments, so the stored
 * values fit into one another. Because the base class is OptimizedClosures.FSharpFunc with two
 * inputs, F# callers can supply both arguments in one call instead of building an intermediate
 * closure.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using System.Windows;
using TaggerLibCSharp;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Misc;
using Size = System.Windows.Size;
using static Tabbles_decl;
using System.Windows.Threading;

public static partial class mainSplit3
{
    [Serializable]
    internal sealed partial class ManageUsersWindowInvoker : OptimizedClosures.FSharpFunc<Window, FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The attribute hides Context from the debugger's variable windows. The constructor sets
        /// it once, but as a public field it can still be reassigned from inside the assembly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickOpenContext Context;

        /// <summary>
        /// A curried function of fifteen parameters, from a unit-to-async function through to a
        /// QuickOpenDisableDropDownMenu. Its FSharpAsync&lt;Unit&gt; result does nothing until
        /// started, so applying only some of the arguments just yields another closure. Two
        /// parameters are strings or bools at fixed positions, so swapped arguments of the same
        /// type still compile.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>> >>>>>>>> quickFillTreeBg;

        /// <summary>
        /// Fourteen curried parameters, shaped like quickFillTreeBg but taking a ListView where
        /// that one takes a TreeView, plus a compact_sort and an
        /// FSharpList&lt;logicalTabbleWithInitData&gt;. The two bool parameters sit at the fourth
        /// and ninth positions, so exchanging them compiles silently.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> >>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

        /// <summary>
        /// Twelve curried parameters in this order: a quickFillTreeBg-shaped function, a
        /// riempi_lista_tabble_recenti_per_dialog_bg-shaped function, a
        /// uiChooseTabblesGeneralPurposeWindowType, then the shapes of
        /// computeOrderedTabblesForQuickFlat, size_quick_open, a wndUsers, initComboArrangeQuick,
        /// onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2
        /// and ui_create_tabble_on_the_fly, and last a userData. Every type is spelled out in full
        /// with no alias, so changing any of those field signatures means editing it here and in
        /// the constructor too. The async result is an option, and a Some may still hold an empty
        /// list.
        /// </summary>
        public FSharpFunc<
            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>> >>>>>>>>,
            FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> >>>>>>>,
            FSharpFunc<uiChooseTabblesGeneralPurposeWindowType,
            FSharpFunc<FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>>,
            FSharpFunc<FSharpRef<Size>,
            FSharpFunc<wndUsers,
            FSharpFunc<FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>,
            FSharpFunc<FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>> >>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> >>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>,
            FSharpFunc<FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>,
            FSharpFunc<FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>,
            FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>,
            FSharpFunc<userData, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>
            >>>>>>>>>>> uiChooseTabblesGeneralPurpose;

        /// <summary>
        /// Takes a compact_sort and then a userData and returns an unstarted async. Its type
        /// matches the fourth parameter of uiChooseTabblesGeneralPurpose.
        /// </summary>
        public FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat;

        /// <summary>
        /// FSharpRef is a reference-type cell, so this field and whoever passed it in share one
        /// cell, and a write to its Value is seen by every holder. Size is a struct, so reading
        /// Value yields a copy, and changing that copy's Width or Height leaves the cell unchanged.
        /// </summary>
        public FSharpRef<Size> size_quick_open;

        /// <summary>
        /// The attribute hides Scope from the debugger's variable windows, the same as Context.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickDialogBindings Scope;

        /// <summary>
        /// Unlike the other function fields, this one returns Unit rather than an async, so its
        /// effects happen as soon as the third argument, a Window, is applied.
        /// </summary>
        public FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick;

        /// <summary>
        /// The first two arguments are functions with the quickFillTreeBg and
        /// riempi_lista_tabble_recenti_per_dialog_bg shapes, followed by a selector, Window,
        /// arrange mode and QuickOpenDisableDropDownMenu. Which fill functions it runs therefore
        /// depends on what the caller passes, not on this object's fields.
        /// </summary>
        public FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>> >>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> >>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;

        /// <summary>
        /// Takes nine curried arguments, starting with the KeyEventArgs of the key press. The two
        /// bool arguments are adjacent, so their order matters. The FSharpAsync&lt;Unit&gt;
        /// argument is passed as a computation value, and passing it does not start it.
        /// </summary>
        public FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick;

        /// <summary>
        /// Absent values for the Button and wnd_file_panel arguments are FSharpOption values. From
        /// C# these are written as FSharpOption&lt;T&gt;.None, and a present value is made with
        /// FSharpOption&lt;T&gt;.Some.
        /// </summary>
        public FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2;

        /// <summary>
        /// Takes a bool, an optional string, a selector, a Window, an arrange mode and a userData,
        /// and returns an unstarted async. Its type matches the last function parameter of
        /// uiChooseTabblesGeneralPurpose.
        /// </summary>
        public FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly;

        /// <summary>
        /// Internal, so only code in the same assembly can build the closure. Under Just My Code,
        /// the DebuggerNonUserCode attribute makes the debugger step over this constructor. No
        /// argument is checked, so a null argument is stored as it is.
        /// </summary>
        [DebuggerNonUserCode]
        internal ManageUsersWindowInvoker(QuickOpenContext context, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>>, FSharpFunc<FSharpRef<Size>, FSharpFunc<wndUsers, FSharpFunc<FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>, FSharpFunc<FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>, FSharpFunc<FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<userData, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose, FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat, FSharpRef<Size> size_quick_open, QuickDialogBindings scope, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2, FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly)
        {
            // Assignments follow the parameter order one-for-one, and each parameter shares its
            // field's name, which is why this. is needed to tell them apart.
            this.Context = context;
            // Only the reference to the function object is stored, so the closure and the caller
            // hold the same instance.
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            // This value must keep the exact nested type of the field. A function built for
            // different argument shapes will not convert to it.
            this.uiChooseTabblesGeneralPurpose = uiChooseTabblesGeneralPurpose;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            // Stores the caller's cell itself, not a copy of its Size, which is what lets later
            // size changes be shared.
            this.size_quick_open = size_quick_open;
            // The lower-case parameter scope fills the Scope field. It is the only parameter whose
            // name differs from its field in more than capitalization of Context.
            this.Scope = scope;
            this.initComboArrangeQuick = initComboArrangeQuick;
            // The callback functions this value needs are not bound to quickFillTreeBg or
            // riempi_lista_tabble_recenti_per_dialog_bg here. They are supplied whenever it is
            // applied.
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            // This is the last of the twelve fields. Any field added to the class stays at its
            // default value unless an assignment for it is added here.
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
        }
    }
}
