/*
 * Deletes a comment after the user confirms, then refreshes the comment list and related state as
 * one F# async chain spelled out as closure classes. DeleteCommentConfirmation asks for
 * confirmation and starts the chain. DisableAndDeleteStep disables the UI and deletes the entry,
 * then EnableAndRebuildStep re-enables the UI and rebuilds the comments. CritSecLoadStep then
 * enqueues a tag update under critSec and continues with WakeFilePanelAfterDelete. Each *BindStep
 * class joins two stages by running the first async and passing its result to the next, so every
 * stage starts only after the previous one has completed.
 */
using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Tabbles_decl;

public static partial class comments
{
    /// <summary>
    /// Joins the critSec tag update to the step that follows it: AsyncPrimitives.Bind runs
    /// computation under the caller's activation and, once it completes, calls binder with its unit
    /// result and continues with the async that binder returns. If computation raises an exception,
    /// binder is never called.
    /// </summary>
    [Serializable]
    internal sealed class CritSecBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal CritSecBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Last stage of the delete chain, reached only after the rebuild has finished; it holds only
    /// the comment target, because nothing later in the chain needs the UI elements.
    /// </summary>
    [Serializable]
    internal sealed class CritSecLoadStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ctInDbFormat CommentTarget;

        [DebuggerNonUserCode]
        internal CritSecLoadStep(ctInDbFormat CommentTarget)
        {
            this.CommentTarget = CommentTarget;
        }

        /// <summary>
        /// Runs the tag update for the deleted comment's target inside critSec, then continues with
        /// the shared WakeFilePanelAfterDelete instance. Both parts are only wrapped into an async
        /// here, and nothing runs until the caller's Bind starts it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg9)
        {
            FSharpAsync<Unit> updateTags = critSec<Unit>(new EnqueueTagUpdate(CommentTarget));
            // A single shared instance serves as the continuation, so no per-call state is passed
            // on to the file-panel step.
            FSharpFunc<Unit, FSharpAsync<Unit>> wakePanel = WakeFilePanelAfterDelete.WakeFilePanelAfterDeleteInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new CritSecBindStep(updateTags, wakePanel));
        }
    }

    /// <summary>
    /// Joins the rebuild of the comment list to CritSecLoadStep with the same Bind pattern, so the
    /// tag update begins only after rebuildComments has completed.
    /// </summary>
    [Serializable]
    internal sealed class RebuildBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal RebuildBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs after the delete has completed, so it receives everything rebuildComments needs except
    /// the user and the query row.
    /// </summary>
    [Serializable]
    internal sealed class EnableAndRebuildStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ctInDbFormat CommentTarget;

        public ucComments CommentsControl;

        public FrameworkElement parentElementToDisableWhileQueryingDb;

        public Window winOwnerToCenterSubwindowEditComment;

        public FSharpOption<ScrollViewer> svParentIfInFilePanel;

        [DebuggerNonUserCode]
        internal EnableAndRebuildStep(ctInDbFormat CommentTarget, ucComments CommentsControl, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel)
        {
            this.CommentTarget = CommentTarget;
            this.CommentsControl = CommentsControl;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
        }

        /// <summary>
        /// The UI is re-enabled before the rebuild is started, so the rebuild runs with the element
        /// already enabled. If the delete stage raised an exception, this step is never reached and
        /// the element stays disabled.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            parentElementToDisableWhileQueryingDb.IsEnabled = true;
            // Passes false for focusLastElement, because after a delete there is no new last
            // comment to focus.
            FSharpAsync<Unit> rebuild = rebuildComments(CommentTarget, CommentsControl, false, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel);
            // Only the target is passed on, because the tag update needs nothing else.
            FSharpFunc<Unit, FSharpAsync<Unit>> afterRebuild = new CritSecLoadStep(CommentTarget);
            return AsyncPrimitives.MakeAsync<Unit>(new RebuildBindStep(rebuild, afterRebuild));
        }
    }

    /// <summary>
    /// Joins the database delete to EnableAndRebuildStep, so the UI is not re-enabled and the list
    /// is not rebuilt until ccr_toDel's async has completed.
    /// </summary>
    [Serializable]
    internal sealed class DeleteBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal DeleteBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// First stage of the delete chain. It holds every value that later stages need, plus the user
    /// and the query row, which are used only by the delete itself.
    /// </summary>
    [Serializable]
    internal sealed class DisableAndDeleteStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ctInDbFormat CommentTarget;

        public ucComments CommentsControl;

        public FrameworkElement parentElementToDisableWhileQueryingDb;

        public Window winOwnerToCenterSubwindowEditComment;

        public FSharpOption<ScrollViewer> svParentIfInFilePanel;

        /// <summary>
        /// The user on whose behalf the delete is performed; it goes only to DeleteCommentEntry.
        /// </summary>
        public userData uid;

        /// <summary>
        /// The comment row as returned by the query; it identifies the entry to delete and carries
        /// its canEditOrDelete flag.
        /// </summary>
        public Db.getCommentsOfTaggableResult CommentsResult;

        [DebuggerNonUserCode]
        internal DisableAndDeleteStep(ctInDbFormat CommentTarget, ucComments CommentsControl, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel, userData uid, Db.getCommentsOfTaggableResult CommentsResult)
        {
            this.CommentTarget = CommentTarget;
            this.CommentsControl = CommentsControl;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.uid = uid;
            this.CommentsResult = CommentsResult;
        }

        /// <summary>
        /// Invoke runs when the delayed async starts, which is on the calling thread under
        /// StartImmediate, so the element is disabled before control returns to the click handler.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            parentElementToDisableWhileQueryingDb.IsEnabled = false; // per evitare doppi click ad es. su Elimina commento
            // Builds the delete as an async through ccr_toDel with DeleteCommentEntry; it does not
            // run until the Bind below starts it.
            FSharpAsync<Unit> delete = sqlServerInterop.ccr_toDel<Unit>(new DeleteCommentEntry(CommentTarget, uid, CommentsResult));
            // The continuation captures the UI references but not uid or CommentsResult, because
            // nothing after the delete uses them.
            FSharpFunc<Unit, FSharpAsync<Unit>> afterDelete = new EnableAndRebuildStep(CommentTarget, CommentsControl, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel);
            return AsyncPrimitives.MakeAsync<Unit>(new DeleteBindStep(delete, afterDelete));
        }
    }

    /// <summary>
    /// Entry point for deleting one comment. It captures the target, the UI elements and the
    /// comment row, and hands them to the async chain in the order the chain needs them.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class DeleteCommentConfirmation
    {
        public ctInDbFormat CommentTarget;

        public ucComments CommentsControl;

        public FrameworkElement parentElementToDisableWhileQueryingDb;

        public Window winOwnerToCenterSubwindowEditComment;

        public FSharpOption<ScrollViewer> svParentIfInFilePanel;

        public userData uid;

        public Db.getCommentsOfTaggableResult CommentsResult;

        public DeleteCommentConfirmation(ctInDbFormat CommentTarget, ucComments CommentsControl, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel, userData uid, Db.getCommentsOfTaggableResult CommentsResult)
        {
            this.CommentTarget = CommentTarget;
            this.CommentsControl = CommentsControl;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.uid = uid;
            this.CommentsResult = CommentsResult;
        }

        /// <summary>
        /// Only a row whose canEditOrDelete equals 1 gets a prompt. For any other value, 0
        /// included, the method returns without showing anything, and the same happens when the
        /// user answers anything other than Yes.
        /// </summary>
        internal void Invoke()
        {
            if (CommentsResult.canEditOrDelete == 1)
            {
                // The prompt is owned by winOwnerToCenterSubwindowEditComment, and its texts come
                // from the resource table through sd.
                var msgRes = TaggerLibCSharp.MessageBox.Show(sd(Resource1.areYouSureDeleteComment), sd(Resource1.confirm), winOwnerToCenterSubwindowEditComment, MessageBoxButton.YesNo, false);
                if (msgRes == MessageBoxResult.Yes)
                {
                    // Delay defers DisableAndDeleteStep.Invoke until the async is started, so
                    // nothing is disabled or deleted unless the computation actually runs.
                    FSharpAsync<Unit> computation =
                        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                            new DisableAndDeleteStep(CommentTarget, CommentsControl, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel, uid, CommentsResult)
                        );
                    // StartImmediate runs the chain on the current thread until its first
                    // asynchronous wait. The null argument is the F# None option, so the default
                    // cancellation token is used. The whole chain is wrapped, so any exception
                    // from the delete, the rebuild or the tag update reaches the wrapper.
                    FSharpAsync.StartImmediate(
                        Misc.catchAsyncExcAndShowCrashExceptCanceled(
                            computation
                        ),
                        null
                    );
                }
            }
        }
    }

    /// <summary>
    /// Final step of the scroll sequence: it re-enables the element and completes at once with
    /// Zero.
    /// </summary>
    [Serializable]
    internal sealed class EnableUiStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FrameworkElement parentElementToDisableWhileQueryingDb;

        [DebuggerNonUserCode]
        internal EnableUiStep(FrameworkElement parentElementToDisableWhileQueryingDb)
        {
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            parentElementToDisableWhileQueryingDb.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Ignores its unit input and returns an async built earlier, letting an already delayed
    /// computation serve as a Bind continuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnDelayedStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnDelayedStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Joins the scroll stage to the re-enable stage, so IsEnabled becomes true only after
    /// computation1 has completed.
    /// </summary>
    [Serializable]
    internal sealed class ScrollThenEnableBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal ScrollThenEnableBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Optionally scrolls the file-panel ScrollViewer to the bottom, then re-enables the element
    /// that was disabled during the database query.
    /// </summary>
    [Serializable]
    internal sealed class ScrollAndEnableStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FrameworkElement parentElementToDisableWhileQueryingDb;

        public FSharpOption<ScrollViewer> svParentIfInFilePanel;

        [DebuggerNonUserCode]
        internal ScrollAndEnableStep(FrameworkElement parentElementToDisableWhileQueryingDb, FSharpOption<ScrollViewer> svParentIfInFilePanel)
        {
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
        }

        /// <summary>
        /// An F# None option is represented as null, so the null test picks the case where the
        /// comments are shown inside a file panel.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation1;
            if (svParentIfInFilePanel != null)
            {
                var sv = svParentIfInFilePanel.Value;
                // The scroll happens right away during Invoke, not inside computation1, so it has
                // already happened before the re-enable stage can run.
                sv.ScrollToBottom();
                // Both branches yield Zero, so computation1 only sequences the chain and does no
                // work of its own.
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay keeps EnableUiStep from running until the Bind reaches it, which keeps the
            // element disabled until the chain gets that far.
            FSharpAsync<Unit> computation2 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                    new EnableUiStep(parentElementToDisableWhileQueryingDb)
                );

            return AsyncPrimitives.MakeAsync<Unit>(
                new ScrollThenEnableBindStep(computation1, new ReturnDelayedStep(computation2))
            );
        }
    }

    /// <summary>
    /// Has the same shape as ReturnDelayedStep: it returns the stored async for any unit input.
    /// </summary>
    [Serializable]
    internal sealed class ReturnPrebuiltStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnPrebuiltStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Has the same Bind shape as the other join steps: it runs computation1 and then part2 with
    /// its unit result.
    /// </summary>
    [Serializable]
    internal sealed class DelayedBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal DelayedBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class CommentsQueryResultHandler : FSharpFunc<ISingleResult<Db.getCommentsOfTaggableResult>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Receives the result set of the comments query. Its fields keep the same target, control
        /// and UI references that the rebuild needs, plus the user and whether the last element
        /// should get focus.
        /// </summary>
        public ctInDbFormat CommentTarget;

        public ucComments CommentsControl;

        /// <summary>
        /// True when the last comment in the rebuilt list should get focus; the delete chain passes
        /// false.
        /// </summary>
        public bool focusLastElement;

        public FrameworkElement parentElementToDisableWhileQueryingDb;

        public Window winOwnerToCenterSubwindowEditComment;

        public FSharpOption<ScrollViewer> svParentIfInFilePanel;

        /// <summary>
        /// The current user, probably used to decide what each comment row allows.
        /// </summary>
        public userData uid;

        [DebuggerNonUserCode]
        internal CommentsQueryResultHandler(ctInDbFormat CommentTarget, ucComments CommentsControl, bool focusLastElement, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel, userData uid)
        {
            this.CommentTarget = CommentTarget;
            this.CommentsControl = CommentsControl;
            this.focusLastElement = focusLastElement;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Joins the comments query, whose result is an ISingleResult of getCommentsOfTaggableResult
    /// rows, to a handler such as CommentsQueryResultHandler. Unlike the other join steps, the
    /// binder receives the query result rather than unit.
    /// </summary>
    [Serializable]
    internal sealed class CommentsQueryBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ISingleResult<Db.getCommentsOfTaggableResult>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<ISingleResult<Db.getCommentsOfTaggableResult>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal CommentsQueryBindStep(FSharpAsync<ISingleResult<Db.getCommentsOfTaggableResult>> computation, FSharpFunc<ISingleResult<Db.getCommentsOfTaggableResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CommentsRefreshStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the inputs for refreshing the comment list: the same values as
        /// CommentsQueryResultHandler without the user.
        /// </summary>
        public ctInDbFormat CommentTarget;

        public ucComments CommentsControl;

        public bool focusLastElement;

        public FrameworkElement parentElementToDisableWhileQueryingDb;

        public Window winOwnerToCenterSubwindowEditComment;

        public FSharpOption<ScrollViewer> svParentIfInFilePanel;

        [DebuggerNonUserCode]
        internal CommentsRefreshStep(ctInDbFormat CommentTarget, ucComments CommentsControl, bool focusLastElement, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel)
        {
            this.CommentTarget = CommentTarget;
            this.CommentsControl = CommentsControl;
            this.focusLastElement = focusLastElement;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
        }
    }
}
