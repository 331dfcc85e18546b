/*
 * Builds the async workflow that prepares a sharing and colour window, shows it modally, and then
 * acts on the result. SingleTagSharingContinuation configures the window and rebuilds its group
 * list. It then hands off to SelectSharingTabContinuation, which picks the starting tab. That in
 * turn hands off to ShowSharingDialogContinuation, which shows the window and, on a positive
 * result, either recolours the tags or refreshes the global cache. The same Window, callback,
 * cleanupCode and uid are passed along the chain, and the small Bind and Return classes join each
 * step to the next.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;

public static partial class mainSplit2
{
    /// <summary>
    /// Last step of the chain: shows the window modally and, once the chosen follow-up work
    /// finishes, runs the cleanup.
    /// </summary>
    [Serializable]
    internal sealed class ShowSharingDialogContinuation<b> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.tabblesToAlter tabbles;
        /// <summary>
        /// Callback that updates the tree, desktop and related views after a database change; it is
        /// forwarded, not called here.
        /// </summary>
        public FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        public FSharpFunc<Unit, Unit> cleanupCode;
        public userData uid;
        public TaggerLibCSharp.wnd_change_category Window;

        internal ShowSharingDialogContinuation(Misc.tabblesToAlter tabbles, FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode, userData uid, TaggerLibCSharp.wnd_change_category window)
        {
            this.tabbles = tabbles;
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.cleanupCode = cleanupCode;
            this.uid = uid;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // ShowDialog blocks until the window closes, so all handlers and tab selection must
            // already be set up by the earlier steps.
            bool? dialogResult = Window.ShowDialog();
            FSharpAsync<Unit> afterDialog;
            // A null result counts as not confirmed. For example, Cancel gives false, so the code
            // takes the Zero branch and goes straight to cleanup.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                var theseTabbles = tabbles as Misc.tabblesToAlter.TalTheseTabbles;
                if (theseTabbles != null)
                {
                    // For a specific tag set, only the tags in NotNegated are passed for the
                    // colour change and popup.
                    FSharpAsync<Unit> popup = changeColorToTagsAndPopup<b, userData>(onAksModifiedInDbUpdateDesktopAndFps, Window, theseTabbles.Item.NotNegated, uid);
                    // Runs the popup computation, then completes with unit so the sequence can
                    // continue to cleanup.
                    afterDialog = AsyncPrimitives.MakeAsync<Unit>(new UnitBindActivationAlt(popup, UnitSuccessAsyncFactory.Instance));
                }
                else
                {
                    // Outside the specific-tag case, the whole global cache of tabbles and
                    // relations is reloaded, tagged with a label string.
                    FSharpAsync<Unit> refreshCache = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("share-all-tags-completed");
                    // The tree refresh is bound after the cache reload, so it sees the reloaded
                    // data.
                    afterDialog = AsyncPrimitives.MakeAsync<Unit>(new UnitBindActivation(refreshCache, new CritSecTreeRefresh<b>(onAksModifiedInDbUpdateDesktopAndFps, uid)));
                }
            }
            else
            {
                // Zero is an async that completes at once, so a cancelled dialog still reaches the
                // cleanup below.
                afterDialog = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay keeps DisposeThenCleanup from running while the workflow is being built;
            // cleanupCode runs only when the sequence reaches this step.
            FSharpAsync<Unit> cleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DisposeThenCleanup(cleanupCode));
            // Cleanup is sequenced after whichever post-dialog branch was chosen, and its result
            // is the workflow's result.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceBindActivation(afterDialog, new ConstantAsyncFunc(cleanup)));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the stored computation; it turns the
    /// show-dialog step into the second half of a bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 in the given async context and then passes its unit result to part2; it
    /// links tab selection to showing the dialog.
    /// </summary>
    [Serializable]
    internal sealed class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Middle step: chooses which tab of the window is selected before the window is shown.
    /// </summary>
    [Serializable]
    internal sealed class SelectSharingTabContinuation<b> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.tabblesToAlter tabbles;
        public FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        public FSharpFunc<Unit, Unit> cleanupCode;
        public userData uid;
        public TaggerLibCSharp.wnd_change_category Window;

        internal SelectSharingTabContinuation(Misc.tabblesToAlter tabbles, FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode, userData uid, TaggerLibCSharp.wnd_change_category window)
        {
            this.tabbles = tabbles;
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.cleanupCode = cleanupCode;
            this.uid = uid;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> selectTab;
            var theseTabbles = tabbles as Misc.tabblesToAlter.TalTheseTabbles;
            // A null cast here means the whole workspace is being changed; that case, and tags
            // whose OpenOnSharingTab flag is set, open on the sharing tab, any other tag set opens on colour.
            if (theseTabbles == null || theseTabbles.Item.OpenOnSharingTab)
            {
                Window.tiSharing.IsSelected = true;
                // Both branches only set a WPF property synchronously; Zero just gives a unit
                // computation to bind on.
                selectTab = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                Window.tiColor.IsSelected = true;
                selectTab = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpAsync<Unit> showDialog = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ShowSharingDialogContinuation<b>(tabbles, onAksModifiedInDbUpdateDesktopAndFps, cleanupCode, uid, Window));
            // Tab selection completes first, and then the delayed show-dialog step runs.
            return AsyncPrimitives.MakeAsync<Unit>(new BindComputation(selectTab, new ReturnComputation2(showDialog)));
        }
    }

    /// <summary>
    /// Same shape as ReturnComputation2; it returns the delayed tab-selection step as the
    /// continuation after setup.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFollowUpComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnFollowUpComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds the setup computation to its continuation; it works the same way as BindComputation.
    /// </summary>
    [Serializable]
    internal sealed class BindFollowUpComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindFollowUpComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// First step: configures the window for one of three cases and rebuilds the group list before
    /// the tab is chosen.
    /// </summary>
    [Serializable]
    internal sealed class SingleTagSharingContinuation<b> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.tabblesToAlter tabbles;
        public FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        public FSharpFunc<Unit, Unit> cleanupCode;
        public userData uid;
        /// <summary>
        /// An F# option, so null is None. Within the specific-tag case, None disables the
        /// single-tag sharing controls.
        /// </summary>
        public FSharpOption<phTag> isSingleTag;
        /// <summary>
        /// Passed only to the group-list rebuild in the single-tag case.
        /// </summary>
        public FSharpOption<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles;
        public TaggerLibCSharp.wnd_change_category Window;

        internal SingleTagSharingContinuation(Misc.tabblesToAlter tabbles, FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode, userData uid, FSharpOption<phTag> isSingleTag, FSharpOption<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles, TaggerLibCSharp.wnd_change_category window)
        {
            this.tabbles = tabbles;
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.cleanupCode = cleanupCode;
            this.uid = uid;
            this.isSingleTag = isSingleTag;
            this.groupsThatUserCanAssignToTabbles = groupsThatUserCanAssignToTabbles;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> setup;
            // Whole-workspace case: the colour tab is hidden, and changes are forced to apply to
            // descendants with the checkbox locked.
            if (!(tabbles is Misc.tabblesToAlter.TalTheseTabbles))
            {
                Window.tiColor.Visibility = Visibility.Collapsed;
                Window.chkApplyChangesToDescendants.IsChecked = true;
                Window.chkApplyChangesToDescendants.IsEnabled = false;

                var applyButton = Window.btnApplySharingToSingleTag;
                // Wraps the button's Click event as an F# event from attach and detach functions,
                // then subscribes a handler bound to this Window.
                RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                    new AttachButtonClickAlt(applyButton),
                    new DetachButtonClickAlt(applyButton),
                    RoutedEventHandlerFactoryAlt.Instance
                ).AddHandler(new RoutedEventHandler(new RoutedWindowHandler(Window).Invoke));

                // Clicking the manage-groups label with the left mouse button opens group
                // management with the user data and window.
                var manageGroupsLabel = Window.lblManageGroups;
                RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new AddMouseLeftButtonDownHandler(manageGroupsLabel),
                    new RemoveMouseLeftButtonDownHandler(manageGroupsLabel),
                    MouseButtonHandlerFactory.Instance
                ).AddHandler(new MouseButtonEventHandler(new ManageGroupsClickHandler(uid, Window).Invoke));

                FSharpAsync<Unit> rebuildGroups = rebuildGroupListWhenWorkspaceWasSelected(null, Window);
                // Runs the rebuild and then completes with unit, so the tab-selection step follows
                // only after the group list is ready.
                setup = AsyncPrimitives.MakeAsync<Unit>(new NestedUnitBind(rebuildGroups, SuccessAsyncUnitFactory.Instance));
            }
            else if (isSingleTag == null)
            {
                // Specific tags without a single tag: group list, apply button and descendants
                // checkbox are all disabled, with the checkbox cleared.
                Window.lbGroups.IsEnabled = false;
                Window.btnApplySharingToSingleTag.IsEnabled = false;
                Window.chkApplyChangesToDescendants.IsEnabled = false;
                Window.chkApplyChangesToDescendants.IsChecked = false;
                setup = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Safe to read Value because the None case was handled by the previous branch.
                phTag singleTag = isSingleTag.Value;

                var applyButton = Window.btnApplySharingToSingleTag;
                RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                    new ButtonClickAttacher2(applyButton),
                    new ButtonClickDetacher2(applyButton),
                    RoutedEventHandlerFactory5.Instance
                ).AddHandler(new RoutedEventHandler(new ApplyTagClickHandler(Window, singleTag).Invoke));

                var manageGroupsLabel = Window.lblManageGroups;
                RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new MouseDownAttacher(manageGroupsLabel),
                    new MouseDownDetacher(manageGroupsLabel),
                    MouseButtonHandlerFactory2.Instance
                ).AddHandler(new MouseButtonEventHandler(new ManageGroupsContext(uid, Window, singleTag).Invoke));

                // Rebuilds the group list for this tag from the groups the user can assign, if
                // that list was supplied.
                FSharpAsync<Unit> rebuildGroups = rebuildGroupListWhenSingleTagWasSelected(groupsThatUserCanAssignToTabbles, singleTag, Window);
                setup = AsyncPrimitives.MakeAsync<Unit>(new BindActivation(rebuildGroups, SuccessAsyncFactory2.Instance));
            }

            FSharpAsync<Unit> selectTab = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SelectSharingTabContinuation<b>(tabbles, onAksModifiedInDbUpdateDesktopAndFps, cleanupCode, uid, Window));
            // Setup must finish before the delayed tab-selection step starts; that step then leads
            // on to showing the dialog.
            return AsyncPrimitives.MakeAsync<Unit>(new BindFollowUpComputation(setup, new ReturnFollowUpComputation(selectTab)));
        }
    }

    /// <summary>
    /// Continuation of the same shape as the other Return classes: it ignores its unit input and
    /// returns the stored computation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFinalComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnFinalComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds computation1 to part2 in the given async context, in the same way as the other Bind
    /// classes.
    /// </summary>
    [Serializable]
    internal sealed class BindLastComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindLastComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }
}
