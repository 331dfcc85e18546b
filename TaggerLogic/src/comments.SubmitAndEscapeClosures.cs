/*
 * Builds the F# async workflows behind a comments control as C# closure classes, each holding its
 * captured values in public fields. The click and key-down handlers wrap a workflow in
 * DefaultAsyncBuilder.Delay, pass it through Misc.catchAsyncExcAndShowCrashExceptCanceled and
 * start it with StartImmediate, so the workflow body begins on the calling UI thread. Submitting
 * reads the new-comment box, stops on blank text, clears the box and then binds the database
 * insert to a CriticalRebuildWorkflow that gets the same captured values. The remaining workflows
 * close a window on Escape, show the icon image or focus the comment box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using TaggerLibCSharp;

public static partial class comments
{
    /// <summary>
    /// Workflow body for adding a comment; its six fields are copied unchanged from
    /// AddCommentClickClosure, and five of them go on to CriticalRebuildWorkflow.
    /// </summary>
    internal sealed class SubmitCommentWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ucComments commentControl;
        public Tabbles_decl.ctInDbFormat commentRecord;
        public FrameworkElement parentElementToDisableWhileQueryingDb;
        public Window winOwnerToCenterSubwindowEditComment;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        public Tabbles_decl.userData uid;

        internal SubmitCommentWorkflow(
            ucComments commentControl,
            Tabbles_decl.ctInDbFormat commentRecord,
            FrameworkElement parentElementToDisableWhileQueryingDb,
            Window winOwnerToCenterSubwindowEditComment,
            FSharpOption<ScrollViewer> svParentIfInFilePanel,
            Tabbles_decl.userData uid
            )
        {
            this.commentControl = commentControl;
            this.commentRecord = commentRecord;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The parent is disabled before anything else, so a second click cannot start another
            // submit while this one runs; only the blank-text branch below enables it again here.
            parentElementToDisableWhileQueryingDb.IsEnabled = false;
            string txt = commentControl.txtNewComment.Text;

            // Null, empty and whitespace-only text, such as "   ", counts as no comment and
            // nothing is sent to the database.
            if (
                String.IsNullOrWhiteSpace( txt )
                )
            {
                parentElementToDisableWhileQueryingDb.IsEnabled = true;
                // Zero is an async that finishes at once with unit, so the handler ends without an
                // insert or a rebuild.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The box is cleared before the insert starts, but txt still holds the submitted text
            // for DelayedAddComment.
            commentControl.txtNewComment.Text = "";

            FSharpAsync<Unit> insertComment = sqlServerInterop.ccr_toDel<Unit>(new DelayedAddComment(commentRecord, uid, txt));
            // CriticalRebuildWorkflow gets every captured value except uid.
            FSharpFunc<Unit, FSharpAsync<Unit>> afterInsert = new CriticalRebuildWorkflow(
                commentControl,
                commentRecord,
                parentElementToDisableWhileQueryingDb,
                winOwnerToCenterSubwindowEditComment,
                svParentIfInFilePanel
                );
            // Bind runs afterInsert only after insertComment completes; if the insert throws, the
            // rebuild is skipped and the exception goes to the wrapper applied in
            // AddCommentClickClosure.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(insertComment, afterInsert);
        }
    }

    /// <summary>
    /// Holds the values the Add-comment click needs; Invoke matches the RoutedEventHandler
    /// signature so it can be attached to a button's Click.
    /// </summary>
    internal sealed class AddCommentClickClosure
    {
        public ucComments commentControl;
        public Tabbles_decl.ctInDbFormat commentRecord;
        public FrameworkElement parentElementToDisableWhileQueryingDb;
        public Window winOwnerToCenterSubwindowEditComment;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        public Tabbles_decl.userData uid;

        public AddCommentClickClosure(
            ucComments commentControl,
            Tabbles_decl.ctInDbFormat commentRecord,
            FrameworkElement parentElementToDisableWhileQueryingDb,
            Window winOwnerToCenterSubwindowEditComment,
            FSharpOption<ScrollViewer> svParentIfInFilePanel,
            Tabbles_decl.userData uid
            )
        {
            this.commentControl = commentControl;
            this.commentRecord = commentRecord;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.uid = uid;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers the body, so the control is disabled and its text read only when the
            // workflow is started, not when it is built.
            FSharpAsync<Unit> addComment = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new SubmitCommentWorkflow(
                    commentControl,
                    commentRecord,
                    parentElementToDisableWhileQueryingDb,
                    winOwnerToCenterSubwindowEditComment,
                    svParentIfInFilePanel,
                    uid
                    ));
            // StartImmediate runs the workflow on the current thread until its first asynchronous
            // wait; passing null uses the default cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(addComment), null);
        }
    }

    /// <summary>
    /// Closes the optional window only when the key event is a plain Escape.
    /// </summary>
    internal sealed class EscapeKeyCloseWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<Window> winToCloseWhenEscPressed;
        public KeyEventArgs kea;

        internal EscapeKeyCloseWorkflow(FSharpOption<Window> winToCloseWhenEscPressed, KeyEventArgs kea)
        {
            this.winToCloseWhenEscPressed = winToCloseWhenEscPressed;
            this.kea = kea;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var escGesture = new KeyGesture(Key.Escape);
            // Matches requires both the key and the modifier state to agree, so Shift+Escape or
            // Ctrl+Escape does not close the window.
            if (escGesture.Matches(null, kea))
            {
                // In F#, None is represented as null, so this check means the option is Some.
                if (winToCloseWhenEscPressed != null)
                {
                    winToCloseWhenEscPressed.Value.Close();
                }
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed class EscapeCloseHandler
    {
        public FSharpOption<Window> winToCloseWhenEscPressed;

        public EscapeCloseHandler(FSharpOption<Window> winToCloseWhenEscPressed)
        {
            this.winToCloseWhenEscPressed = winToCloseWhenEscPressed;
        }

        /// <summary>
        /// Matches the KeyEventHandler signature; each key press builds and starts a fresh workflow
        /// for that event.
        /// </summary>
        internal void Invoke(object s, KeyEventArgs kea)
        {
            FSharpAsync<Unit> closeOnEsc = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new EscapeKeyCloseWorkflow(winToCloseWhenEscPressed, kea));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(closeOnEsc), null);
        }
    }

    /// <summary>
    /// Continuation that receives a tuple of an image and a bool.
    /// </summary>
    internal sealed class SetIconImageWorkflow : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>>
    {
        public ucComments commentControl;

        internal SetIconImageWorkflow(ucComments commentControl)
        {
            this.commentControl = commentControl;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<ImageSource, bool> loadedImage)
        {
            // Only Item1 is used; the bool is ignored. The image is made visible after its source
            // is set.
            commentControl.imgIconFile.Source = loadedImage.Item1;
            commentControl.imgIconFile.Visibility = Visibility.Visible;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed class FocusCommentBoxWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ucComments commentControl;
        public bool siamoNelFilePanel;

        internal FocusCommentBoxWorkflow(ucComments commentControl, bool siamoNelFilePanel)
        {
            this.commentControl = commentControl;
            this.siamoNelFilePanel = siamoNelFilePanel;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The text box is focused only when siamoNelFilePanel is false; otherwise focus stays
            // where it is.
            if (!siamoNelFilePanel)
            {
                Tabbles_decl.setFocus(commentControl.txtNewComment);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class RebuildThenFocusCommentBox : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// These fields match CriticalRebuildWorkflow's inputs plus siamoNelFilePanel, which
        /// matches FocusCommentBoxWorkflow's flag.
        /// </summary>
        public ucComments commentControl;
        public Tabbles_decl.ctInDbFormat commentRecord;
        public FrameworkElement parentElementToDisableWhileQueryingDb;
        public Window winOwnerToCenterSubwindowEditComment;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        public bool siamoNelFilePanel;
    }
}
