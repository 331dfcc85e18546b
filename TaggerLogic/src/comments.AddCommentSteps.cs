/*
 * Builds the async steps of the comments panel as chained function objects: a refresh step, an
 * add-comment workflow, and a post-add sequence. The add path runs DelayedAddComment, then
 * AddCommentWorkflow, which runs bg() and then AddCommentOperation to send the comment to the
 * database. The post-add path runs CriticalRebuildWorkflow: it queues a tag update inside critSec,
 * wakes the file panel updater, re-enables the disabled element, rebuilds the comments, scrolls to
 * the bottom and focuses the new-comment box. Each Invoke only builds an FSharpAsync by binding
 * one computation to the next step, so nothing runs until the async is started.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Data.Linq;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Misc;
using static Tabbles_decl;
using static sqlServerInterop;
/// functions to show, hide and manipulate the comments block in the rightmost part of the ui
public static partial class comments {
    internal sealed partial class CommentsRefreshStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// Reads the user once and passes that same uid to the fetch and to the result handler. It
        /// also disables the given element before the query is built, and hands that element to the
        /// handler.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            var uid = getUid();
            parentElementToDisableWhileQueryingDb.IsEnabled = false;
            // The fetch is built from a delay object holding the target and user. Its result is a
            // single-result set of getCommentsOfTaggableResult rows, which is fed to the handler
            // below.
            var computation = ccr_toDel<ISingleResult<getCommentsOfTaggableResult>>(new CommentsFetchDelay(CommentTarget, uid));
            FSharpFunc<ISingleResult<getCommentsOfTaggableResult>, FSharpAsync<Unit>> part2 = new CommentsQueryResultHandler(CommentTarget, CommentsControl, focusLastElement,
                parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel, uid);
            // The returned async runs the fetch first and then the handler on its result; building
            // it does not start either one.
            return AsyncPrimitives.MakeAsync<Unit>(new CommentsQueryBindStep(computation, part2));
        }
    }

    [Serializable]
    internal sealed class AddCommentsButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
        /// <summary>
        /// Target button whose Click event receives the delegate.
        /// </summary>
        public Button eventTarget;
        internal AddCommentsButtonClickHandler(Button eventTarget) {
            this.eventTarget = eventTarget;
        }
        /// <summary>
        /// Adds the delegate to Click; returning null is how F# unit is returned from this function
        /// shape.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class ClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit> {
        /// <summary>
        /// Must be the same button used for subscribing, or the removal has no effect.
        /// </summary>
        public Button eventTarget;
        internal ClickUnsubscriber(Button eventTarget) {
            this.eventTarget = eventTarget;
        }
        /// <summary>
        /// Removal only detaches a delegate equal to one that was added, so callers must pass the
        /// same delegate they subscribed.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class RoutedCallbackInvoker {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public RoutedCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            this.callback = callback;
        }
        internal void Invoke(object sender, RoutedEventArgs e) {
            // InvokeFast applies both curried arguments in one call instead of building the
            // partial application first.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    [Serializable]
    internal sealed class CommentsButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
        internal CommentsButtonHandlerFactory() {
        }
        /// <summary>
        /// Each call wraps a new invoker, which makes two calls with the same callback produce
        /// unequal delegates. Keep the returned delegate if it must be unsubscribed later.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            return new RoutedEventHandler(new RoutedCallbackInvoker(callback).Invoke);
        }
        internal static readonly CommentsButtonHandlerFactory Instance = new CommentsButtonHandlerFactory();
    }

    [Serializable]
    internal sealed class AddCommentOperation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ctInDbFormat CtInDb;
        public userData uid;
        public string comment;
        public Db.tabblesEntities Database;
        internal AddCommentOperation(ctInDbFormat ct2, userData uid, string comment, Db.tabblesEntities dd) {
            CtInDb = ct2;
            this.uid = uid;
            this.comment = comment;
            Database = dd;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg1) {
            // Filled by the procedure through ref; failIfNoAuth reads it after the call.
            int? errorCode = null; // non-null if there was an error
            int? logId = null;

            // machine name, path, isDir and organization apply to files only
            string mn = null; string path = null; bool? isDir = null; int? organization = null;
            // description and command line apply to logical items only
            string lgdesc = null; string cmdLine = null; int? idUserOwnerIfLogical_orNull = null;
            // urlPath applies to urls only
            string urlDesc = null; int? urlIdUserOwner = null; string urlPath = null;

            // Only the branch matching the item's kind fills its parameter group; every other
            // group stays null. If no branch matches, the procedure gets just the comment, the
            // machine name and the credentials.
            if (CtInDb.IsCtFile) { var fi2 = ((ctInDbFormat.CtFile)CtInDb).Item;
                // mn is the machine stored with the file record, which can differ from the local
                // Environment.MachineName passed below.
                mn = fi2.fiMachineName; path = fi2.fiPath; isDir = fi2.fiIsDir; organization = fi2.fiOrganization;
            }
            else if (CtInDb.IsCtGen) { var pa = ((ctInDbFormat.CtGen)CtInDb).Item;
                lgdesc = pa.lgDesc; cmdLine = pa.lgCommandLine; idUserOwnerIfLogical_orNull = pa.lgIdUserOwner;
            }
            else if (CtInDb.IsCtUrl) { var url2 = ((ctInDbFormat.CtUrl)CtInDb).Item;
                urlDesc = url2.luDesc; urlIdUserOwner = url2.luIdUserOwner; urlPath = url2.luUrl;
            }

            // This database call runs synchronously when the bind reaches this step, not when the
            // step object is created.
            var q = Database.addCommentToTaggable(
                comment,
                Environment.MachineName, mn, path, isDir, organization,
                urlPath, urlDesc, urlIdUserOwner,
                lgdesc, cmdLine, idUserOwnerIfLogical_orNull,
                uid.udUserName, uid.udPassword,
                ref errorCode, ref logId);
            // Whatever failIfNoAuth does with a non-null code happens before the empty async below
            // is returned.
            failIfNoAuth(errorCode);
            return DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class AddCommentBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal AddCommentBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class AddCommentWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ctInDbFormat CtInDb;
        public userData uid;
        public string comment;
        public Db.tabblesEntities Database;
        internal AddCommentWorkflow(ctInDbFormat ct2, userData uid, string comment, Db.tabblesEntities dd) {
            CtInDb = ct2;
            this.uid = uid;
            this.comment = comment;
            Database = dd;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // bg() runs first and the database step is bound after it, so the call happens in
            // whatever context bg() leaves the workflow.
            var computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new AddCommentOperation(CtInDb, uid, comment, Database);
            return AsyncPrimitives.MakeAsync<Unit>(new AddCommentBindStep(computation, part2));
        }
    }

    [Serializable]
    internal sealed class DelayedAddComment : FSharpFunc<Db.tabblesEntities, FSharpAsync<Unit>> {
        public ctInDbFormat CtInDb;
        public userData uid;
        public string comment;
        internal DelayedAddComment(ctInDbFormat ct2, userData uid, string comment) {
            CtInDb = ct2;
            this.uid = uid;
            this.comment = comment;
        }
        public override FSharpAsync<Unit> Invoke(Db.tabblesEntities dd) {
            // Delay defers building AddCommentWorkflow until the async starts, so bg() and the
            // database call run only then.
            return DefaultAsyncBuilder.Delay<Unit>(new AddCommentWorkflow(CtInDb, uid, comment, dd));
        }
    }

    [Serializable]
    internal sealed class EnqueueTagUpdate : FSharpFunc<Unit, Unit> {
        public ctInDbFormat CtInDb;
        internal EnqueueTagUpdate(ctInDbFormat ct2) {
            CtInDb = ct2;
        }
        public override Unit Invoke(Unit unitVar0) {
            // update file panel
            var hm = new operationUpdateTagsOfCts(ListModule.OfArray(new ctInDbFormat[] { CtInDb }), DateTime.Now);
            gCtsToUpdateInFpanelsBecauseTheyChangedTabbles.Enqueue(hm);
            return null;
        }
    }

    [Serializable]
    internal sealed class FocusNewCommentStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ucComments CommentsControl;
        internal FocusNewCommentStep(ucComments uc) {
            CommentsControl = uc;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // Last step of the post-add sequence; it runs only after the scroll step.
            setFocus(CommentsControl.txtNewComment);
            return DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class ReturnComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpAsync<Unit> computation2;
        internal ReturnComputationStep(FSharpAsync<Unit> computation2) {
            this.computation2 = computation2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class ScrollThenFocusBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        internal ScrollThenFocusBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class ScrollToBottomStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ucComments CommentsControl;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        internal ScrollToBottomStep(ucComments uc, FSharpOption<ScrollViewer> svParentIfInFilePanel) {
            CommentsControl = uc;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg4) {
            // An F# None option is null at runtime, so this null test means None, and Value is
            // read only for Some.
            if (svParentIfInFilePanel != null) { var sv = svParentIfInFilePanel.Value;
                // The scroll happens synchronously when this step is invoked, before the focus
                // step is bound.
                sv.ScrollToBottom();
            }
            // Zero does nothing; it only gives the bind a first computation to run before the
            // focus step.
            var part3 = DefaultAsyncBuilder.Zero();

            // Delay postpones setFocus until the bound chain reaches it.
            var part4 = DefaultAsyncBuilder.Delay<Unit>(new FocusNewCommentStep(CommentsControl));
            FSharpFunc<Unit, FSharpAsync<Unit>> part5 = new ReturnComputationStep(part4);
            return AsyncPrimitives.MakeAsync<Unit>(new ScrollThenFocusBind(part3, part5));
        }
    }

    [Serializable]
    internal sealed class RebuildThenScrollBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal RebuildThenScrollBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class EnableAndRebuildStep2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ucComments CommentsControl;
        public ctInDbFormat CtInDb;
        public FrameworkElement parentElementToDisableWhileQueryingDb;
        public Window winOwnerToCenterSubwindowEditComment;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        internal EnableAndRebuildStep2(ucComments uc, ctInDbFormat ct2, FrameworkElement parentElementToDisableWhileQueryingDb,
            Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel) {
            CommentsControl = uc;
            CtInDb = ct2;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg3) {
            // Called after the critSec enqueue step, so the item is already in the queue when the
            // file panel updater is woken.
            wakeUpThreadWhoUpdatesFilePanel();
            // re-enable the element disabled while querying the db
            parentElementToDisableWhileQueryingDb.IsEnabled = true;
            // The rebuild async is bound first, so the scroll and focus run only after the
            // comments list is rebuilt.
            var part42 = rebuildComments(CtInDb, CommentsControl, true, parentElementToDisableWhileQueryingDb,
                winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel);
            FSharpFunc<Unit, FSharpAsync<Unit>> part3 = new ScrollToBottomStep(CommentsControl, svParentIfInFilePanel);
            return AsyncPrimitives.MakeAsync<Unit>(new RebuildThenScrollBind(part42, part3));
        }
    }

    [Serializable]
    internal sealed class RebuildBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        internal RebuildBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CriticalRebuildWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ucComments CommentsControl;
        public ctInDbFormat CtInDb;
        public FrameworkElement parentElementToDisableWhileQueryingDb;
        public Window winOwnerToCenterSubwindowEditComment;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        internal CriticalRebuildWorkflow(ucComments uc, ctInDbFormat ct2, FrameworkElement parentElementToDisableWhileQueryingDb,
            Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel) {
            CommentsControl = uc;
            CtInDb = ct2;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg2) {
            // Only the enqueue runs inside the critical section; the later steps are bound after
            // it and run outside it.
            var computation = critSec<Unit>(new EnqueueTagUpdate(CtInDb));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new EnableAndRebuildStep2(CommentsControl, CtInDb, parentElementToDisableWhileQueryingDb,
                winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel);
            return AsyncPrimitives.MakeAsync<Unit>(new RebuildBindStep2(computation, part2));
        }
    }
}
