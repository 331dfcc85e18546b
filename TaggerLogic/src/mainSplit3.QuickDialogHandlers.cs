/*
 * Wraps several quick-dialog, tabble and group-window operations as F# function values so that F#
 * code can pass them around and apply them curried. Each factory class takes a first batch of
 * arguments and returns a handler object that stores them in public fields. When a handler later
 * receives its remaining arguments, it copies those fields to locals and forwards everything, in a
 * fixed order, to one function in mainSplit2, mainRec or groupsDialog. Classes without fields are
 * shared through a static Instance, and none of them does work beyond building handlers and
 * forwarding calls.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using TaggerLibCSharp;
using static Misc;
using Db;

public static partial class mainSplit3
{
    /// <summary>FSharpFunc{Microsoft.FSharp.Control.FSharpAsync{Microsoft.FSharp.Core.Unit},Misc.QuickOpenDisableDropDownMenu,Microsoft.FSharp.Control.FSharpAsync{Microsoft.FSharp.Core.Unit}}</summary>
    [Serializable]
    internal sealed class QuickDialogTextChangedHandler : FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Set from the first constructor argument; the attribute keeps it out of debugger variable
        /// windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickDialogHost Owner;

        /// <summary>
        /// Curried function of fifteen arguments, the last a QuickOpenDisableDropDownMenu, that
        /// yields an async; it is stored unchanged and passed as the first argument to
        /// onTextChangedInQuickDialog_RebuildList.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<System.Windows.Controls.TreeView, FSharpFunc<System.Windows.Controls.WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<System.Windows.Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;

        /// <summary>
        /// Curried function of fourteen arguments, the last a userData, that yields an async; it is
        /// stored unchanged and passed as the second argument to the rebuild call.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<System.Windows.Controls.ListView, FSharpFunc<bool, FSharpFunc<System.Windows.Controls.WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

        public uc_quick_tabble_selector ts;

        /// <summary>
        /// Passed as the fourth argument of the rebuild call, after the two functions and the
        /// selector.
        /// </summary>
        public System.Windows.Window dialog_win;

        /// <summary>
        /// Passed as the fifth argument of the rebuild call, right before the value supplied to
        /// Invoke.
        /// </summary>
        public arrange_mode_quick_dialog arm;

        /// <summary>
        /// Copies each argument into its field one to one, so one instance can be invoked many
        /// times with different QuickOpenDisableDropDownMenu values while the captured values stay
        /// the same.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal QuickDialogTextChangedHandler(QuickDialogHost a, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<System.Windows.Controls.TreeView, FSharpFunc<System.Windows.Controls.WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<System.Windows.Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<System.Windows.Controls.ListView, FSharpFunc<bool, FSharpFunc<System.Windows.Controls.WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm)
        {
            this.Owner = a;
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
        }

        /// <summary>
        /// The dropdown value is the only argument not captured at construction. For example, a
        /// handler built with (host, fillTree, fillRecent, sel, win, mode) and invoked with X calls
        /// onTextChangedInQuickDialog_RebuildList(fillTree, fillRecent, sel, win, mode, X).
        /// </summary>
        public override FSharpAsync<Unit> Invoke(QuickOpenDisableDropDownMenu disableDropdown)
        {
            var a = Owner;

            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<System.Windows.Controls.TreeView, FSharpFunc<System.Windows.Controls.WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<System.Windows.Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> b = quickFillTreeBg;

            FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<System.Windows.Controls.ListView, FSharpFunc<bool, FSharpFunc<System.Windows.Controls.WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<System.Windows.Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> c = riempi_lista_tabble_recenti_per_dialog_bg;

            uc_quick_tabble_selector d = ts;

            System.Windows.Window e = dialog_win;

            arrange_mode_quick_dialog f = arm;

            // The async is returned exactly as the callee produced it; F# asyncs are cold, so the
            // work inside it begins only when the caller runs it.
            return mainSplit2.onTextChangedInQuickDialog_RebuildList(b, c, d, e, f, disableDropdown);
        }
    }

    /// <summary>FSharpFunc{KeyEventArgs,uc_quick_tabble_selector,bool,bool,Window,FSharpFunc{FSharpAsync{Unit},FSharpFunc{arrange_mode_quick_dialog,FSharpFunc{FSharpFunc{Unit,Unit},FSharpFunc{userData,FSharpAsync{Unit}}}}}}</summary>
    [Serializable]
    internal sealed class KeyDownHandlerFactory : OptimizedClosures.FSharpFunc<System.Windows.Input.KeyEventArgs, uc_quick_tabble_selector, bool, bool, System.Windows.Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>
    {
        /// <summary>
        /// The factory has no fields, so the one static Instance serves every call.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal KeyDownHandlerFactory()
        {
        }

        /// <summary>
        /// Takes the first five arguments together and returns a KeyDownHandler that waits for the
        /// other four. When an F# caller supplies fewer than five arguments at a time, the
        /// FSharp.Core base class collects them in intermediate closures and still ends up here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(System.Windows.Input.KeyEventArgs ea, uc_quick_tabble_selector ts, bool allow_folder_tabbles, bool allow_extension_tabbles, System.Windows.Window wnd)
        {
            return new KeyDownHandler(this, ea, ts, allow_folder_tabbles, allow_extension_tabbles, wnd);
        }

        /// <summary>
        /// Single shared value for F# code to apply; because the class is stateless, any number of
        /// callers can use it at once without interfering.
        /// </summary>
        internal static readonly KeyDownHandlerFactory Instance = new KeyDownHandlerFactory();
    }

    /// <summary>FSharpFunc{FSharpAsync{Unit},FSharpFunc{arrange_mode_quick_dialog,FSharpFunc{FSharpFunc{Unit,Unit},FSharpFunc{userData,FSharpAsync{Unit}}}}}</summary>
    [Serializable]
    internal sealed class KeyDownHandler : OptimizedClosures.FSharpFunc<FSharpAsync<Unit>, arrange_mode_quick_dialog, FSharpFunc<Unit, Unit>, userData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Factory that created this handler, set from the this reference that the factory passes
        /// in its Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public KeyDownHandlerFactory Owner;

        /// <summary>
        /// Key event captured at the first application and handed on unchanged, even if the handler
        /// runs only later.
        /// </summary>
        public System.Windows.Input.KeyEventArgs ea;

        public uc_quick_tabble_selector ts;

        /// <summary>
        /// Third argument of onTextBoxKeyDownQuick; the flag after it is the fourth.
        /// </summary>
        public bool allow_folder_tabbles;

        public bool allow_extension_tabbles;

        public System.Windows.Window wnd;

        /// <summary>
        /// Stores the five values from the factory's Invoke in their fields one to one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal KeyDownHandler(KeyDownHandlerFactory a, System.Windows.Input.KeyEventArgs ea, uc_quick_tabble_selector ts, bool allow_folder_tabbles, bool allow_extension_tabbles, System.Windows.Window wnd)
        {
            this.Owner = a;
            this.ea = ea;
            this.ts = ts;
            this.allow_folder_tabbles = allow_folder_tabbles;
            this.allow_extension_tabbles = allow_extension_tabbles;
            this.wnd = wnd;
        }

        /// <summary>
        /// Completes the nine-argument call. For example, applying the factory to (ea, sel, true,
        /// false, w) and then this handler to (act, mode, esc, u) calls onTextBoxKeyDownQuick(ea,
        /// sel, true, false, w, act, mode, esc, u). The captured values always come first, and the
        /// four supplied here follow in the order they are received.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpAsync<Unit> closeDialogAndExecuteMainAction, arrange_mode_quick_dialog arm, FSharpFunc<Unit, Unit> on_esc_pressed, userData uid)
        {
            var a = Owner;

            System.Windows.Input.KeyEventArgs b = ea;

            TaggerLibCSharp.uc_quick_tabble_selector c = ts;

            bool d = allow_folder_tabbles;

            bool e = allow_extension_tabbles;

            System.Windows.Window f = wnd;

            // Argument order must match onTextBoxKeyDownQuick exactly; the two bool flags have the
            // same type, so swapping them would still compile.
            return mainRec.onTextBoxKeyDownQuick(b, c, d, e, f, closeDialogAndExecuteMainAction, arm, on_esc_pressed, uid);
        }
    }

    /// <summary>FSharpFunc{FSharpList{AkaEntry},FSharpFunc{FSharpOption{Button},FSharpFunc{tabble_menu_kind,FSharpFunc{FSharpOption{wnd_file_panel},FSharpFunc{FSharpFunc{Unit,Unit},FSharpFunc{userData,FSharpAsync{Unit}}}}}}}</summary>
    [Serializable]
    internal sealed class ContextMenuHandlerFactory : OptimizedClosures.FSharpFunc<FSharpList<AkaEntry>, FSharpOption<System.Windows.Controls.Button>, tabble_menu_kind, FSharpOption<wnd_file_panel>, FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>
    {
        /// <summary>
        /// Stateless, like the other factories, so it is used only through Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ContextMenuHandlerFactory()
        {
        }

        /// <summary>
        /// Captures everything except userData, so the resulting handler can be applied later with
        /// just a userData value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override FSharpFunc<userData, FSharpAsync<Unit>> Invoke(FSharpList<AkaEntry> akas, FSharpOption<System.Windows.Controls.Button> plac_target, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp, FSharpFunc<Unit, Unit> cleanupCode)
        {
            return new ContextMenuHandler(this, akas, plac_target, tkm, mfp, cleanupCode);
        }

        /// <summary>
        /// Shared instance that F# callers partially apply with five arguments.
        /// </summary>
        internal static readonly ContextMenuHandlerFactory Instance = new ContextMenuHandlerFactory();
    }

    /// <summary>FSharpFunc{userData,FSharpAsync{Unit}}</summary>
    [Serializable]
    internal sealed class ContextMenuHandler : FSharpFunc<userData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Factory that built this handler, hidden from debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ContextMenuHandlerFactory Owner;

        /// <summary>
        /// Captured list, forwarded unchanged as the first argument of openTabbleContextMenu2.
        /// </summary>
        public FSharpList<AkaEntry> akas;

        /// <summary>
        /// Optional button, passed second; it is stored as an FSharpOption, so absence is
        /// represented by None rather than a null check here.
        /// </summary>
        public FSharpOption<System.Windows.Controls.Button> plac_target;

        public tabble_menu_kind tkm;

        public FSharpOption<wnd_file_panel> mfp;

        /// <summary>
        /// Unit-to-unit function passed through as the fifth argument; this class never calls it.
        /// </summary>
        public FSharpFunc<Unit, Unit> cleanupCode;

        /// <summary>
        /// Stores the factory's five values plus the back reference to the factory.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ContextMenuHandler(ContextMenuHandlerFactory a, FSharpList<AkaEntry> akas, FSharpOption<System.Windows.Controls.Button> plac_target, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.Owner = a;
            this.akas = akas;
            this.plac_target = plac_target;
            this.tkm = tkm;
            this.mfp = mfp;
            this.cleanupCode = cleanupCode;
        }

        /// <summary>
        /// Adds the userData as the sixth and final argument, so for captured (l, b, k, p, cl) and
        /// input u the call is openTabbleContextMenu2(l, b, k, p, cl, u).
        /// </summary>
        public override FSharpAsync<Unit> Invoke(userData uid)
        {
            var a = Owner;

            FSharpList<AkaEntry> b = akas;

            FSharpOption<System.Windows.Controls.Button> c = plac_target;

            tabble_menu_kind d = tkm;

            FSharpOption<wnd_file_panel> e = mfp;

            FSharpFunc<Unit, Unit> f = cleanupCode;

            return mainRec.openTabbleContextMenu2(b, c, d, e, f, uid);
        }
    }

    /// <summary>FSharpFunc{bool,FSharpOption{string},uc_quick_tabble_selector,Window,arrange_mode_quick_dialog,FSharpFunc{userData,FSharpAsync{Unit}}}</summary>
    [Serializable]
    internal sealed class TabbleOnTheFlyHandlerFactory : OptimizedClosures.FSharpFunc<bool, FSharpOption<string>, uc_quick_tabble_selector, System.Windows.Window, arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>
    {
        /// <summary>
        /// No state is held, so a single shared instance is enough.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal TabbleOnTheFlyHandlerFactory()
        {
        }

        /// <summary>
        /// Captures every argument except userData and returns a TabbleOnTheFlyHandler that waits
        /// for it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override FSharpFunc<userData, FSharpAsync<Unit>> Invoke(bool hideFileNamePattern, FSharpOption<string> prefillName, uc_quick_tabble_selector ts, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm)
        {
            return new TabbleOnTheFlyHandler(this, hideFileNamePattern, prefillName, ts, dialog_win, arm);
        }

        /// <summary>
        /// Shared instance that F# code applies with five arguments.
        /// </summary>
        internal static readonly TabbleOnTheFlyHandlerFactory Instance = new TabbleOnTheFlyHandlerFactory();
    }

    /// <summary>FSharpFunc{userData,FSharpAsync{Unit}}</summary>
    [Serializable]
    internal sealed class TabbleOnTheFlyHandler : FSharpFunc<userData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Back reference to the factory that created this handler.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TabbleOnTheFlyHandlerFactory Owner;

        /// <summary>
        /// Forwarded as the first argument of ui_create_tabble_on_the_fly.
        /// </summary>
        public bool hideFileNamePattern;

        /// <summary>
        /// Optional string forwarded second; None and Some are passed through without inspection.
        /// </summary>
        public FSharpOption<string> prefillName;

        public uc_quick_tabble_selector ts;

        public System.Windows.Window dialog_win;

        public arrange_mode_quick_dialog arm;

        /// <summary>
        /// Copies the five factory arguments into their fields one to one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal TabbleOnTheFlyHandler(TabbleOnTheFlyHandlerFactory a, bool hideFileNamePattern, FSharpOption<string> prefillName, uc_quick_tabble_selector ts, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm)
        {
            this.Owner = a;
            this.hideFileNamePattern = hideFileNamePattern;
            this.prefillName = prefillName;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
        }

        /// <summary>
        /// For captured (true, Some s, sel, w, mode) and input u, this calls
        /// ui_create_tabble_on_the_fly(true, Some s, sel, w, mode, u); the userData always comes
        /// last.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(userData uid)
        {
            var a = Owner;

            bool b = hideFileNamePattern;

            FSharpOption<string> c = prefillName;

            uc_quick_tabble_selector d = ts;

            System.Windows.Window e = dialog_win;

            arrange_mode_quick_dialog f = arm;

            return mainRec.ui_create_tabble_on_the_fly(b, c, d, e, f, uid);
        }
    }

    /// <summary>FSharpFunc{FSharpOption{FSharpList{getGroupsThatUserCanAssignToTabbleResult}},phTag,wnd_change_category,FSharpAsync{Unit}}</summary>
    [Serializable]
    internal sealed class GroupListOnTagSelectedHandler : OptimizedClosures.FSharpFunc<FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>>, phTag, wnd_change_category, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds nothing, because all three values arrive together in one Invoke.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal GroupListOnTagSelectedHandler()
        {
        }

        /// <summary>
        /// Unlike the factories, this applies all three arguments in one step and forwards them in
        /// the same order to rebuildGroupListWhenSingleTagWasSelected. The optional group list is
        /// handed on whether it is None or Some.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabble, phTag tag, wnd_change_category wnd)
        {
            return mainSplit2.rebuildGroupListWhenSingleTagWasSelected(groupsThatUserCanAssignToTabble, tag, wnd);
        }

        /// <summary>
        /// One shared value, since the class captures nothing.
        /// </summary>
        internal static readonly GroupListOnTagSelectedHandler Instance = new GroupListOnTagSelectedHandler();
    }

    /// <summary>FSharpFunc{Window,userData,FSharpAsync{Unit}}</summary>
    [Serializable]
    internal sealed class ManageGroupsWindowHandler : OptimizedClosures.FSharpFunc<System.Windows.Window, userData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Stateless; both arguments arrive together at Invoke.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ManageGroupsWindowHandler()
        {
        }

        /// <summary>
        /// Forwards the owner window and userData in the same order to showManageGroupsWindow and
        /// returns its async unchanged.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(System.Windows.Window owner, userData uid)
        {
            return groupsDialog.showManageGroupsWindow(owner, uid);
        }

        /// <summary>
        /// Shared instance that F# callers apply to a window and a userData.
        /// </summary>
        internal static readonly ManageGroupsWindowHandler Instance = new ManageGroupsWindowHandler();
    }
}
