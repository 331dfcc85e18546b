/*
 * Implements curried F# functions as C# closure classes so that the quick tabble selector dialog,
 * its key handling and the tabble context menu can be passed around as F# function values. Each
 * factory is a singleton or stateless object whose Invoke takes the first group of arguments and
 * returns a new closure object that stores them in fields. When that closure is later invoked with
 * the remaining arguments, it forwards the stored values and the new ones, in declaration order,
 * to one target function such as onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick or
 * openTabbleContextMenu2. The only state is what each closure captures at construction, so every
 * partial application gets its own independent copy of the references.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Misc;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainRec
{
    /// <summary>
    /// A two-argument F# function value that holds no captured state and only forwards its
    /// arguments, so callers can pass both at once through the optimized multi-argument Invoke.
    /// </summary>
    [Serializable]
    internal sealed class ComputeOrderedTabblesFunc : OptimizedClosures.FSharpFunc<compact_sort, userData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// One shared instance is enough because the class has no fields and every call behaves the
        /// same.
        /// </summary>
        internal static readonly ComputeOrderedTabblesFunc Instance = new ComputeOrderedTabblesFunc();

        /// <summary>
        /// DebuggerNonUserCode makes a Just My Code debugger step over this trivial constructor.
        /// </summary>
        [DebuggerNonUserCode]
        internal ComputeOrderedTabblesFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(compact_sort sm, userData uid)
        {
            // The returned FSharpAsync only describes the work; nothing runs until the caller
            // starts it or binds it in another async workflow.
            return mainSplit2.computeOrderedTabblesForQuickFlat(sm, uid);
        }
    }

    /// <summary>
    /// A three-argument function that runs initComboArrangeQuick synchronously and returns F# unit.
    /// </summary>
    [Serializable]
    internal sealed class InitComboArrangeQuickFunc : OptimizedClosures.FSharpFunc<uc_quick_tabble_selector, che_cosa_sto_digitando_da_tastiera, Window, Unit>
    {
        internal static readonly InitComboArrangeQuickFunc Instance = new InitComboArrangeQuickFunc();

        [DebuggerNonUserCode]
        internal InitComboArrangeQuickFunc()
        {
        }

        public override Unit Invoke(uc_quick_tabble_selector ts, che_cosa_sto_digitando_da_tastiera ccs, Window dialog_win)
        {
            initComboArrangeQuick(ts, ccs, dialog_win);
            // F# represents the single unit value as null, so returning null is the correct unit
            // result here.
            return null;
        }
    }

    /// <summary>
    /// A partial application step: it receives two background fill callbacks, the selector, the
    /// window and the arrange mode, and returns a one-argument function that still waits for a
    /// QuickOpenDisableDropDownMenu before producing the rebuild workflow.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogBuilder : OptimizedClosures.FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, uc_quick_tabble_selector, Window, arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>
    {
        /// <summary>
        /// Stateless like the other factories, so one shared instance serves every dialog.
        /// </summary>
        internal static readonly QuickDialogBuilder Instance = new QuickDialogBuilder();

        [DebuggerNonUserCode]
        internal QuickDialogBuilder()
        {
        }

        [DebuggerNonUserCode]
        public override FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>> Invoke(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm)
        {
            // Each call allocates a fresh closure, so two dialogs open at once keep separate
            // selectors, windows and modes. The factory passes itself in only as a back-reference.
            return new QuickOpenRebuildListClosure(this, quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm);
        }
    }

    /// <summary>
    /// Holds the five values captured by QuickDialogBuilder until the drop-down flag arrives, then
    /// forwards all six to onTextChangedInQuickDialog_RebuildList.
    /// </summary>
    [Serializable]
    internal sealed class QuickOpenRebuildListClosure : FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Back-reference to the factory that built this closure; Invoke never reads it, and it is
        /// hidden from debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickDialogBuilder Factory;

        /// <summary>
        /// Curried fifteen-argument callback whose last argument is the same
        /// QuickOpenDisableDropDownMenu type this closure receives. It is handed over unapplied, so
        /// the rebuild function decides when and with what values it is called.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;

        /// <summary>
        /// Curried fourteen-argument callback ending in userData, also forwarded without applying
        /// any of its arguments.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

        public uc_quick_tabble_selector ts;

        public Window dialog_win;

        public arrange_mode_quick_dialog arm;

        [DebuggerNonUserCode]
        internal QuickOpenRebuildListClosure(QuickDialogBuilder factory, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm)
        {
            // The assignments mirror the constructor parameters one to one; adding a captured
            // value means adding a field, a parameter, an assignment here and an argument in
            // Invoke.
            Factory = factory;
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
        }

        public override FSharpAsync<Unit> Invoke(QuickOpenDisableDropDownMenu disableDropdown)
        {
            // The fields are public and mutable, so copying them into locals fixes the values used
            // for this one call before the target function starts.
            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> tmp = quickFillTreeBg;
            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg2 = riempi_lista_tabble_recenti_per_dialog_bg;
            uc_quick_tabble_selector ts2 = ts;
            Window dialog_win2 = dialog_win;
            arrange_mode_quick_dialog arm2 = arm;
            // Argument order must match onTextChangedInQuickDialog_RebuildList: the five captured
            // values first, then disableDropdown last.
            return mainSplit2.onTextChangedInQuickDialog_RebuildList(tmp, riempi_lista_tabble_recenti_per_dialog_bg2, ts2, dialog_win2, arm2, disableDropdown);
        }
    }

    /// <summary>
    /// First stage of a curried key-down handler: it takes the event args, selector, both
    /// permission flags and the window, and returns a four-argument function still waiting for the
    /// dialog's action, mode, Escape callback and user data.
    /// </summary>
    [Serializable]
    internal sealed class KeyDownHandlerFactory : OptimizedClosures.FSharpFunc<KeyEventArgs, uc_quick_tabble_selector, bool, bool, Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>
    {
        internal static readonly KeyDownHandlerFactory Instance = new KeyDownHandlerFactory();

        [DebuggerNonUserCode]
        internal KeyDownHandlerFactory()
        {
        }

        [DebuggerNonUserCode]
        public override FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(KeyEventArgs ea, uc_quick_tabble_selector ts, bool allow_folder_tabbles, bool allow_extension_tabbles, Window wnd)
        {
            // A new closure per key event, so the captured KeyEventArgs belongs to exactly that
            // keystroke.
            return new KeyDownClosure(this, ea, ts, allow_folder_tabbles, allow_extension_tabbles, wnd);
        }
    }

    /// <summary>
    /// Second stage of the key-down handler; the optimized base class lets callers supply all four
    /// remaining arguments in one Invoke call.
    /// </summary>
    [Serializable]
    internal sealed class KeyDownClosure : OptimizedClosures.FSharpFunc<FSharpAsync<Unit>, arrange_mode_quick_dialog, FSharpFunc<Unit, Unit>, userData, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public KeyDownHandlerFactory Factory;

        /// <summary>
        /// Keeps the same KeyEventArgs object the factory received, so the handler it reaches sees
        /// that event's state when the closure runs.
        /// </summary>
        public KeyEventArgs ea;

        public uc_quick_tabble_selector ts;

        /// <summary>
        /// The two flags travel unchanged to onTextBoxKeyDownQuick.
        /// </summary>
        public bool allow_folder_tabbles;

        public bool allow_extension_tabbles;

        public Window wnd;

        [DebuggerNonUserCode]
        internal KeyDownClosure(KeyDownHandlerFactory factory, KeyEventArgs ea, uc_quick_tabble_selector ts, bool allow_folder_tabbles, bool allow_extension_tabbles, Window wnd)
        {
            Factory = factory;
            this.ea = ea;
            this.ts = ts;
            this.allow_folder_tabbles = allow_folder_tabbles;
            this.allow_extension_tabbles = allow_extension_tabbles;
            this.wnd = wnd;
        }

        /// <summary>
        /// Combines the five captured values with these four arguments into the nine-argument
        /// onTextBoxKeyDownQuick call. closeDialogAndExecuteMainAction is passed as an async value,
        /// not started here, so the handler alone decides whether it runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpAsync<Unit> closeDialogAndExecuteMainAction, arrange_mode_quick_dialog arm, FSharpFunc<Unit, Unit> on_esc_pressed, userData uid)
        {
            KeyEventArgs ea2 = ea;
            uc_quick_tabble_selector ts = this.ts;
            bool allow_folder_tabbles = this.allow_folder_tabbles;
            bool allow_extension_tabbles = this.allow_extension_tabbles;
            Window wnd2 = wnd;
            return onTextBoxKeyDownQuick(ea2, ts, allow_folder_tabbles, allow_extension_tabbles, wnd2, closeDialogAndExecuteMainAction, arm, on_esc_pressed, uid);
        }
    }

    /// <summary>
    /// First stage of a curried context-menu opener: it captures the aliases, optional button, menu
    /// kind, optional panel and cleanup callback, and returns a function that only needs userData.
    /// </summary>
    [Serializable]
    internal sealed class TabbleContextMenuFactory : OptimizedClosures.FSharpFunc<FSharpList<AkaEntry>, FSharpOption<Button>, tabble_menu_kind, FSharpOption<wnd_file_panel>, FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>
    {
        internal static readonly TabbleContextMenuFactory Instance = new TabbleContextMenuFactory();

        [DebuggerNonUserCode]
        internal TabbleContextMenuFactory()
        {
        }

        [DebuggerNonUserCode]
        public override FSharpFunc<userData, FSharpAsync<Unit>> Invoke(FSharpList<AkaEntry> akas, FSharpOption<Button> plac_target, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp, FSharpFunc<Unit, Unit> cleanupCode)
        {
            // Every call builds a separate closure, so menus opened for different tabbles do not
            // share captured lists or options.
            return new TabbleContextMenuClosure(this, akas, plac_target, tkm, mfp, cleanupCode);
        }
    }

    /// <summary>
    /// Single-argument closure holding the context-menu arguments until the user data is known.
    /// </summary>
    [Serializable]
    internal sealed class TabbleContextMenuClosure : FSharpFunc<userData, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TabbleContextMenuFactory Factory;

        public FSharpList<AkaEntry> akas;

        /// <summary>
        /// An FSharpOption, so None is a valid captured value and is forwarded as is.
        /// </summary>
        public FSharpOption<Button> plac_target;

        public tabble_menu_kind tkm;

        public FSharpOption<wnd_file_panel> mfp;

        /// <summary>
        /// The unit-to-unit callback is stored unapplied; only openTabbleContextMenu2 decides when
        /// to call it.
        /// </summary>
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal TabbleContextMenuClosure(TabbleContextMenuFactory factory, FSharpList<AkaEntry> akas, FSharpOption<Button> plac_target, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp, FSharpFunc<Unit, Unit> cleanupCode)
        {
            Factory = factory;
            this.akas = akas;
            this.plac_target = plac_target;
            this.tkm = tkm;
            this.mfp = mfp;
            this.cleanupCode = cleanupCode;
        }

        /// <summary>
        /// userData is the only late argument; all others were fixed when the factory built this
        /// closure.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(userData uid)
        {
            FSharpList<AkaEntry> akas = this.akas;
            FSharpOption<Button> plac_target = this.plac_target;
            tabble_menu_kind tkm = this.tkm;
            FSharpOption<wnd_file_panel> mfp = this.mfp;
            FSharpFunc<Unit, Unit> cleanupCode2 = cleanupCode;
            // Forwards the five captured values followed by uid, matching the parameter order of
            // openTabbleContextMenu2.
            return openTabbleContextMenu2(akas, plac_target, tkm, mfp, cleanupCode2, uid);
        }
    }

    [Serializable]
    internal sealed partial class QuickDialogOpenerFactory : OptimizedClosures.FSharpFunc<bool, FSharpOption<string>, uc_quick_tabble_selector, Window, arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>
    {
        /// <summary>
        /// Parameterless constructor marked DebuggerNonUserCode like the other factories'
        /// constructors.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickDialogOpenerFactory()
        {
        }
    }
}
