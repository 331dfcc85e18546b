/*
 * Wires a click to a chain of F# async steps that run in order: the async from Tabbles_decl.bg(),
 * ToggleSubordinateTagsHandler.Instance run through Tabbles_decl.critSec,
 * aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("show tags of all users"), the captured
 * rebuildAllFilePanelsAndSideTrees_updateCacheBefore function, and finally
 * EmptyAsyncMaker.Instance. Each step is an FSharpFunc<Unit, FSharpAsync<Unit>>. It builds its
 * async from a Bind activation that pairs its own computation with the next step, so no step
 * starts before the one before it completes. The one rebuild function is handed down the chain
 * through each constructor. The file also holds a closure with eighteen captured values, an update
 * that prepends tags to a shared Misc list and wakes the file-panel thread, and helpers that give
 * a completed unit async.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;


//6.0.1.0
public static partial class MiscAfterDb
{
    /// <summary>
    /// Last step of the chain; it awaits the captured rebuild function and then binds
    /// EmptyAsyncMaker.Instance as the continuation.
    /// </summary>
    [Serializable]
    internal sealed class RebuildPanelsAsyncStep :
        FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The same function instance is passed from RebuildPanelsClickHandler through every step,
        /// so all steps share one rebuild function.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        [DebuggerNonUserCode]
        internal RebuildPanelsAsyncStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        /// <summary>
        /// The Unit argument is ignored. The rebuild function is called at once, but the async it
        /// returns only runs when the Bind built below is activated.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg7)
        {
            // null is the F# unit value, so passing it here is the ordinary way to call a unit
            // function from C#.
            FSharpAsync<Unit> a = rebuildAllFilePanelsAndSideTrees_updateCacheBefore.Invoke(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> b = EmptyAsyncMaker.Instance;
            // MakeAsync wraps the activation so the Bind runs only when the resulting async is
            // started or awaited by the previous step's Bind.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncActivation(a, b));
        }
    }

    /// <summary>
    /// Activation that runs computation, passes its unit result to binder, and then continues with
    /// the async that binder returns. The other Bind* classes in this file have the same shape and
    /// differ only in which step creates them.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncActivation :
        FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind hands ctxt on to the continuation, so a success, an exception or a cancellation in
        /// either part reaches the caller's continuations.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Third step; it refreshes the global cache before any panel rebuild runs, so the rebuild sees
    /// the updated cache.
    /// </summary>
    [Serializable]
    internal sealed class RebuildPanelsAndCacheStep :
        FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        [DebuggerNonUserCode]
        internal RebuildPanelsAndCacheStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg6)
        {
            // The string is passed as a label for the cache update. Only its argument here is
            // shown, not how the value is used.
            var a = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("show tags of all users");
            // The next step is created now but not run. Bind invokes it only after the cache
            // update completes.
            var b = new RebuildPanelsAsyncStep(
                        rebuildAllFilePanelsAndSideTrees_updateCacheBefore);
            return AsyncPrimitives.MakeAsync<Unit>(
                new BindAsyncContinuation(a, b));
        }
    }

    [Serializable]
    internal sealed class BindAsyncContinuation :
        FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second step; it runs ToggleSubordinateTagsHandler.Instance through Tabbles_decl.critSec and
    /// only then moves on to the cache update.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionStep :
        FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        [DebuggerNonUserCode]
        internal CriticalSectionStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // critSec is generic in its result type, and here it is given Unit because the handler
            // returns no value.
            FSharpAsync<Unit> a = Tabbles_decl.critSec<Unit>(
                ToggleSubordinateTagsHandler.Instance);
            var b = new RebuildPanelsAndCacheStep(
                        rebuildAllFilePanelsAndSideTrees_updateCacheBefore);
            return AsyncPrimitives.MakeAsync<Unit>(
                new BindActivationContinuation(a, b));
        }
    }

    [Serializable]
    internal sealed class BindActivationContinuation :
        FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindActivationContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// First step; it is invoked by the Delay in RebuildPanelsClickHandler, so none of the chain is
    /// built until the async starts.
    /// </summary>
    [Serializable]
    internal sealed class DelayedRebuildStep :
        FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        [DebuggerNonUserCode]
        internal DelayedRebuildStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // This async is awaited before the critical-section step, so everything after it runs
            // in whatever context it completes in.
            FSharpAsync<Unit> a = Tabbles_decl.bg();
            var b = new CriticalSectionStep(
                        rebuildAllFilePanelsAndSideTrees_updateCacheBefore);
            return AsyncPrimitives.MakeAsync<Unit>(
                new BindAsyncStep(a, b));
        }
    }

    [Serializable]
    internal sealed class BindAsyncStep :
        FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }


    /// <summary>
    /// Click-handler closure that keeps the rebuild function and starts the whole chain each time
    /// Invoke runs.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RebuildPanelsClickHandler
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        public RebuildPanelsClickHandler(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        /// <summary>
        /// Matches the routed event signature. Both the sender and the event args are ignored.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers building the steps until start time, so every click builds a new chain
            // of step objects.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                new DelayedRebuildStep(
                    rebuildAllFilePanelsAndSideTrees_updateCacheBefore));
            // StartImmediate starts on the calling thread, usually the UI thread for a click,
            // until the first async hop. The null option means no token is given, so the default
            // cancellation token is used. The wrapper is passed the computation so that exceptions
            // can be caught and reported, with cancellation left out.
            FSharpAsync.StartImmediate(
                Misc.catchAsyncExcAndShowCrashExceptCanceled(computation),
                (FSharpOption<CancellationToken>)null);
        }
    }

    [Serializable]
    internal sealed partial class ManageUsersWindowState<a, b, c, d, e, f, g, h, i, j, k>
        : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The closure holds eighteen captured values. The type parameters a to k stand in for the
        /// types of the functions stored in the fields that use them.
        /// </summary>
        public a quickFillTreeBg;
        public b riempi_lista_tabble_recenti_per_dialog_bg;
        public c uiChooseTabblesGeneralPurpose;
        public FSharpFunc<
        FSharpFunc<Unit,
            FSharpAsync<Unit>>,
            FSharpFunc
        <wnd_file_panel,
        FSharpAsync<Unit>>> onManageGroupsClicked;
        /// <summary>
        /// Type parameter d is also one argument of showTabblePropertiesDialog, so the value stored
        /// here fits that parameter exactly.
        /// </summary>
        public d onAksModifiedInDbUpdateDesktopAndFps;

        public
            FSharpFunc<
        Misc.tabblesToAlter,
            FSharpFunc<
            FSharpFunc<Unit, Unit>,
            FSharpFunc<
            FSharpOption<wnd_file_panel>,
            FSharpFunc<
            d,
            FSharpFunc<
            FSharpFunc<Unit, Unit>,
            FSharpAsync<Unit>>>>>> showTabblePropertiesDialog;

        /// <summary>
        /// Same rebuild-function type as the one used by the click chain above.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public e computeOrderedTabblesForQuickFlat;
        public f size_quick_open;
        public g initComboArrangeQuick;
        public h onTextChangedInQuickDialog_RebuildList;
        public i onTextBoxKeyDownQuick;
        public j openTabbleContextMenu2;
        public k ui_create_tabble_on_the_fly;
        public FSharpFunc<Window,
            FSharpFunc
        <Tabbles_decl.userData,
        FSharpAsync<Unit>>> showManageGroupsWindow;

        /// <summary>
        /// Curried function whose arguments come in the order a, b, c, e, f, g, h, i, j, k, then a
        /// Window, then a unit callback. Type parameter d is not among them.
        /// </summary>
        public FSharpFunc<a,
                       FSharpFunc<b,
                                FSharpFunc<c,
                                            FSharpFunc<e,
                                                FSharpFunc<f,
                                                        FSharpFunc<g,
                                                            FSharpFunc<h,
                                                                    FSharpFunc<i,
                                                                        FSharpFunc<j,
                                                                                FSharpFunc<k,
                                                                                    FSharpFunc<Window,
                                                                                    FSharpFunc
        <
                FSharpFunc<Unit, Unit>,
        FSharpAsync<Unit>>>>>>>>>>>>> showManageUsersWindow;

        /// <summary>
        /// The menu item and file panel are captured with the functions so that later code can
        /// reach them without other state.
        /// </summary>
        public MenuItem menuItem;
        public wnd_file_panel filePanel;

        [DebuggerNonUserCode]
        internal ManageUsersWindowState(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, c uiChooseTabblesGeneralPurpose, FSharpFunc
            <FSharpFunc
            <Unit,
            FSharpAsync<Unit>>,
        FSharpFunc<wnd_file_panel,
        FSharpAsync<Unit>>> onManageGroupsClicked, d onAksModifiedInDbUpdateDesktopAndFps,
                                       FSharpFunc<Misc.tabblesToAlter, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<d, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>
        showTabblePropertiesDialog, FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, e computeOrderedTabblesForQuickFlat, f size_quick_open, g initComboArrangeQuick, h onTextChangedInQuickDialog_RebuildList, i onTextBoxKeyDownQuick, j openTabbleContextMenu2,
                                       k ui_create_tabble_on_the_fly, FSharpFunc<Window, FSharpFunc
            <
                Tabbles_decl.userData,
            FSharpAsync<Unit>>> showManageGroupsWindow, FSharpFunc<a, FSharpFunc<b, FSharpFunc<c, FSharpFunc<e, FSharpFunc<f, FSharpFunc<g, FSharpFunc<h, FSharpFunc<i, FSharpFunc<j, FSharpFunc<k, FSharpFunc<Window, FSharpFunc
            <
                FSharpFunc<Unit, Unit>,
            FSharpAsync<Unit>>>>>>>>>>>>> showManageUsersWindow, MenuItem menuItem, wnd_file_panel filePanel)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.uiChooseTabblesGeneralPurpose = uiChooseTabblesGeneralPurpose;
            this.onManageGroupsClicked = onManageGroupsClicked;
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.showTabblePropertiesDialog = showTabblePropertiesDialog;
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.showManageGroupsWindow = showManageGroupsWindow;
            this.showManageUsersWindow = showManageUsersWindow;
            this.menuItem = menuItem;
            this.filePanel = filePanel;
        }


    }




    /// <summary>
    /// Unit callback that may prepend existingTags to
    /// Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc and then always wakes the
    /// file-panel updater thread.
    /// </summary>
    [Serializable]
    internal sealed class AppendSuggestedTagsUpdate :
        FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Discriminated-union value. Only its Tag is read, to choose whether the list is changed.
        /// </summary>
        public Misc.recalculateSuggestedAndUpdateAks recalcSuggested;
        public FSharpList<Tabbles_decl.phTag> existingTags;

        [DebuggerNonUserCode]
        internal AppendSuggestedTagsUpdate(Misc.recalculateSuggestedAndUpdateAks recalcSuggested, FSharpList<Tabbles_decl.phTag> existingTags)
        {
            this.recalcSuggested = recalcSuggested;
            this.existingTags = existingTags;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // When Tag is 1 the shared list is left as it is. Any other tag appends to it.
            if (recalcSuggested.Tag == 1)
            {
            }
            else
            {
                // op_Append puts existingTags first. For example, existingTags [x; y] and a shared
                // list [z] give [x; y; z]. An empty existingTags leaves the list unchanged, and
                // duplicates are not removed. The read and the write of the field are separate
                // steps with no lock here.
                Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = Operators.op_Append(this.existingTags, Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc);
            }
            // This runs in both branches, so the updater thread is woken even when the list did
            // not change.
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            // null is the unit return value.
            return null;
        }
    }

    /// <summary>
    /// Activation that completes at once with the unit result and does no work, so a bind awaiting
    /// it continues straight away.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitActivation :
        FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitActivation() { }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Shared singleton. The class has no fields, so one instance serves every use.
        /// </summary>
        internal static readonly ReturnUnitActivation Instance = new ReturnUnitActivation();
    }

    /// <summary>
    /// Unit function that returns a new async that completes with unit as soon as it runs.
    /// </summary>
    [Serializable]
    internal sealed class UnitToAsyncUnit :
        FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitToAsyncUnit() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // Each call wraps the same singleton activation in a new FSharpAsync object.
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation.Instance);
        }

        internal static readonly UnitToAsyncUnit Instance = new UnitToAsyncUnit();
    }

    [Serializable]
    internal sealed partial class BindContinuationState :
        FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Same computation/binder pair as the Bind activations above: the computation runs first
        /// and the binder receives its unit result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}
