/*
 * Handles a click on a file panel by building an F# async workflow that opens the sharing menu for
 * that panel, then running it on the calling thread. QuickOpenClickHandler wraps an
 * OpenSharingMenuStep in a delayed async, so the menu call is made only when the workflow starts.
 * The step passes shared singleton handlers, the quick-open size reference and the panel's
 * miSharing item to MiscAfterDb.openSharingMenu2. It then binds that async to a binder that yields
 * an already-completed unit async. The remaining types are function objects for AsyncPrimitives,
 * plus a pair that attaches and detaches a SubmenuOpened handler on a MenuItem.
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

public static partial class mainSplit3
{
    /// <summary>
    /// Async body that finishes at once with the unit value. It runs no work of its own, so it is
    /// the end step of a workflow that only needs to report success.
    /// </summary>
    [Serializable()]
    internal sealed class AsyncSuccessUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode()]
        internal AsyncSuccessUnit()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Unit is represented by null in F#, so the cast null is the unit result passed to the
            // success continuation of the given activation context.
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        /// <summary>
        /// One shared instance is enough because the type has no fields; CompletedAsyncBinder
        /// reuses it on every call.
        /// </summary>
        internal static readonly AsyncSuccessUnit SuccessInstance = new AsyncSuccessUnit();
    }
    /// <summary>
    /// Binder that ignores its unit input and returns a new async which completes immediately. It
    /// lets a bind finish with unit after the first computation ends, without adding more work.
    /// </summary>
    [Serializable()]
    internal sealed class CompletedAsyncBinder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode()]
        internal CompletedAsyncBinder()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg24)
        {
            // Each call wraps the shared AsyncSuccessUnit body in a fresh FSharpAsync; the body
            // holds no state, so sharing it across calls is harmless.
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessUnit.SuccessInstance);
        }

        /// <summary>
        /// Stateless, so one shared instance serves every OpenSharingMenuStep.
        /// </summary>
        internal static readonly CompletedAsyncBinder CompletedInstance = new CompletedAsyncBinder();
    }

    /// <summary>
    /// Async body that runs one computation and then continues with the async produced by a binder.
    /// Both are fixed at construction and read only when the body is invoked.
    /// </summary>
    [Serializable()]
    internal sealed class BindAsyncContinuation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode()]
        internal BindAsyncContinuation3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs computation within the caller's activation context, so cancellation and
            // exception routing carry through to the binder's async.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Delayed body of the click workflow. It is invoked only when the async built around it
    /// starts, so creating this object does not open anything.
    /// </summary>
    [Serializable()]
    internal sealed class OpenSharingMenuStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Panel whose miSharing item and instance are passed to openSharingMenu2; set once by the
        /// constructor.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        [DebuggerNonUserCode()]
        internal OpenSharingMenuStep(TaggerLibCSharp.wnd_file_panel FilePanel)
        {
            this.FilePanel = FilePanel;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The explicit generic arguments fix the function type of each handler argument in
            // order. If a handler's signature changes, the matching type argument here must change
            // too. Every handler is a shared static instance from mainSplit3,
            // Misc.g_size_quick_open is passed as a shared mutable Size reference, and the last
            // two arguments are the panel's sharing menu item and the panel itself.
            var a = MiscAfterDb.openSharingMenu2<
                FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<Misc.uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>, FSharpFunc<FSharpRef<Size>, FSharpFunc<TaggerLibCSharp.wndUsers, FSharpFunc<FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>, FSharpFunc<FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>, FSharpFunc<FSharpFunc<KeyEventArgs, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>>>>>>>>>>>>>>,
                FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>,
                FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>,
                FSharpRef<Size>,
                FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>>,
                FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>, FSharpFunc<FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>,
                FSharpFunc<KeyEventArgs, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>,
                FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>,
                FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>,
                FSharpFunc<FSharpOption<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>>, FSharpFunc<Tabbles_decl.phTag, FSharpFunc<TaggerLibCSharp.wnd_change_category, FSharpAsync<Unit>>>>>(mainSplit3.QuickFillTreeFactory.Instance, mainSplit3.RecentTabblesFactory.Instance, mainSplit3.QuickDialogContext.Instance, mainSplit3.ManageGroupsClickedHandler.ManageGroupsClickedInstance, mainSplit3.AksModifiedHandler.AksModifiedInstance, mainSplit3.ShowTabblePropertiesClosure.ShowTabblePropertiesInstance, mainSplit3.RebuildFilePanelsClosure.RebuildFilePanelsInstance, mainSplit3.ComputeOrderedTabblesClosure.ComputeOrderedTabblesInstance, Misc.g_size_quick_open, mainSplit3.InitComboArrangeQuickClosure.InitComboArrangeQuickInstance, mainSplit3.QuickDialogHost.QuickDialogFactoryInstance, mainSplit3.KeyDownHandlerFactory.Instance, mainSplit3.ContextMenuHandlerFactory.Instance, mainSplit3.TabbleOnTheFlyHandlerFactory.Instance, mainSplit3.GroupListOnTagSelectedHandler.Instance, mainSplit3.ManageGroupsWindowHandler.Instance, mainSplit3.QuickOpenContext.Instance, this.FilePanel.miSharing, this.FilePanel);
            // Binding the menu async to the completed binder makes the step's result unit once the
            // menu async ends, whatever that async does before finishing.
            var b = CompletedAsyncBinder.CompletedInstance;
            // Bind, not a direct return of a, so the step's async always ends with the unit
            // success produced by CompletedAsyncBinder.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncContinuation3(a, b));
        }
    }

    /// <summary>
    /// Click handler carrying the file panel it was created for. Invoke matches the
    /// RoutedEventHandler signature, so it can be attached to a WPF routed event.
    /// </summary>
    [Serializable()]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class QuickOpenClickHandler
    {
        /// <summary>
        /// Captured panel, passed to each new OpenSharingMenuStep on every click.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        public QuickOpenClickHandler(TaggerLibCSharp.wnd_file_panel FilePanel)
        {
            this.FilePanel = FilePanel;
        }
        /// <summary>
        /// Sender and event args are ignored; the only input is the captured panel. Each click
        /// builds and starts a separate workflow, so rapid repeated clicks can start overlapping
        /// runs.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers running OpenSharingMenuStep until the async starts, so the call to
            // openSharingMenu2 happens inside the wrapped, started workflow.
            var a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OpenSharingMenuStep(FilePanel));
            // StartImmediate runs the workflow synchronously on the UI thread up to its first
            // asynchronous wait, so UI work before that point needs no dispatcher hop. Passing
            // null is the F# None option, which means the default cancellation token is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    /// <summary>
    /// Function object that attaches a given handler to the SubmenuOpened event of the stored
    /// MenuItem. It is paired with SubmenuOpenedUnsubscriber2 for the same item.
    /// </summary>
    [Serializable()]
    internal sealed class SubmenuOpenedSubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public MenuItem eventTarget;
        [DebuggerNonUserCode()]
        internal SubmenuOpenedSubscriber2(MenuItem eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        /// <summary>
        /// Returns null, the unit value, after adding the delegate. The same delegate instance must
        /// later go to the unsubscriber to detach it.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.SubmenuOpened += eventDelegate;
            return null;
        }
    }
    /// <summary>
    /// Counterpart of SubmenuOpenedSubscriber2: detaches a handler from the stored MenuItem's
    /// SubmenuOpened event.
    /// </summary>
    [Serializable()]
    internal sealed class SubmenuOpenedUnsubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public MenuItem eventTarget;
        [DebuggerNonUserCode()]
        internal SubmenuOpenedUnsubscriber2(MenuItem eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        /// <summary>
        /// Removal matches the delegate passed in, so only the instance given to the subscriber is
        /// detached; null is again the unit result.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.SubmenuOpened -= eventDelegate;
            return null;
        }
    }
}
