/*
 * Builds async workflows for two jobs. One runs when an event fires: it shows a comment target's
 * file icon in a ucComments control, then rebuilds the comments and focuses the comment box. The
 * other opens a file as a PDF and renders pages into WPF bitmaps. Each class is a closure: its
 * fields hold captured values, and its Invoke either builds the next async or runs one step
 * against an AsyncActivation. CommentsRoutedClosure starts the comment chain, and
 * SequenceComputation with ComputationThunk runs the delayed RebuildThenFocusCommentBox after the
 * icon step. LoadDocumentAsync binds Tabbles_decl.bg() to a PdfDocument.Load guarded by TryWith,
 * and RenderThumbnailStep appends one rendered page to a shared list.
 */
using PdfiumViewer;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class comments
{
    internal sealed partial class RebuildThenFocusCommentBox : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Builds, but does not yet run, the rebuild workflow for the stored record and control
        /// with the flag set to true. It also builds a FocusCommentBoxWorkflow continuation, and
        /// both go to AsyncChainStep. Because this object is reached through Delay, rebuildComments
        /// is called only after the preceding icon step has finished.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> rebuild = comments.rebuildComments(commentRecord, commentControl, true, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel);
            FSharpFunc<Unit, FSharpAsync<Unit>> focus = new comments.FocusCommentBoxWorkflow(commentControl, siamoNelFilePanel);
            return AsyncPrimitives.MakeAsync<Unit>(new comments.AsyncChainStep(rebuild, focus));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the stored computation. This lets an
    /// async that is already built be passed where Bind expects a function of the previous result.
    /// </summary>
    internal sealed class ComputationThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ComputationThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 on the given activation and, when it succeeds, calls part2 with its unit
    /// result and runs the async part2 returns. If computation1 fails or is cancelled, Bind routes
    /// that to the activation's handlers and part2 is never invoked.
    /// </summary>
    internal sealed class SequenceComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Delayed body of the comment-loading workflow. Its fields are the values captured by
    /// CommentsRoutedClosure and are forwarded unchanged to RebuildThenFocusCommentBox.
    /// </summary>
    internal sealed class LoadCommentIconComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ucComments commentsControl;
        public Tabbles_decl.ctInDbFormat commentTarget;
        public FrameworkElement parentElementToDisableWhileQueryingDb;
        public Window winOwnerToCenterSubwindowEditComment;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        /// <summary>
        /// Passed on to FocusCommentBoxWorkflow through RebuildThenFocusCommentBox and used nowhere
        /// else here.
        /// </summary>
        public bool siamoNelFilePanel;

        internal LoadCommentIconComputation(ucComments commentsControl, Tabbles_decl.ctInDbFormat commentTarget, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel, bool siamoNelFilePanel)
        {
            this.commentsControl = commentsControl;
            this.commentTarget = commentTarget;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.siamoNelFilePanel = siamoNelFilePanel;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> iconStep;
            // Only a CtFile target carries a file whose icon can be shown; the type test gives
            // null for every other case of ctInDbFormat.
            var fileTarget = (object)commentTarget as Tabbles_decl.ctInDbFormat.CtFile;
            if (fileTarget != null)
            {
                Tabbles_decl.fileInDbFormat file = fileTarget.Item;
                // Requests the small icon; the result pairs an ImageSource with a bool, and
                // SetIconImageWorkflow receives the pair.
                FSharpAsync<Tuple<ImageSource, bool>> icon = MiscBeforeDb.iconOfFileAux(file, MiscBeforeDb.iconSize.Small, false, false);
                FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> setIcon = new comments.SetIconImageWorkflow(commentsControl);
                // IconLoadBindStep receives the icon computation and the setter workflow; the step
                // is only wrapped as an async here, not started.
                iconStep = AsyncPrimitives.MakeAsync<Unit>(new comments.IconLoadBindStep(icon, setIcon));
            }
            else
            {
                // Runs synchronously as soon as this body starts, so under StartImmediate it
                // happens on the thread that raised the event. Zero then lets the icon step finish
                // at once.
                commentsControl.imgIconFile.Visibility = Visibility.Collapsed;
                iconStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay keeps RebuildThenFocusCommentBox.Invoke, and so the rebuildComments call, from
            // running until the icon step has completed.
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new comments.RebuildThenFocusCommentBox(commentsControl, commentTarget, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel, siamoNelFilePanel));
            FSharpFunc<Unit, FSharpAsync<Unit>> thunk = new comments.ComputationThunk(rest);
            // Icon first, then rebuild and focus. A failing icon step therefore skips the rebuild,
            // and its exception reaches the wrapper installed by CommentsRoutedClosure.
            return AsyncPrimitives.MakeAsync<Unit>(new comments.SequenceComputation(iconStep, thunk));
        }
    }

    /// <summary>
    /// Captures the values the comment workflow needs so that Invoke can serve as a routed event
    /// handler; each call starts a fresh run of the whole workflow.
    /// </summary>
    internal sealed class CommentsRoutedClosure
    {
        public ucComments commentsControl;
        public Tabbles_decl.ctInDbFormat commentTarget;
        public FrameworkElement parentElementToDisableWhileQueryingDb;
        public Window winOwnerToCenterSubwindowEditComment;
        public FSharpOption<ScrollViewer> svParentIfInFilePanel;
        public bool siamoNelFilePanel;

        public CommentsRoutedClosure(ucComments commentsControl, Tabbles_decl.ctInDbFormat commentTarget, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel, bool siamoNelFilePanel)
        {
            this.commentsControl = commentsControl;
            this.commentTarget = commentTarget;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.siamoNelFilePanel = siamoNelFilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // The sender and event args are ignored; Delay defers
            // LoadCommentIconComputation.Invoke until the workflow is started.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new comments.LoadCommentIconComputation(commentsControl, commentTarget, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel, siamoNelFilePanel));
            // StartImmediate runs the workflow on the calling thread up to its first asynchronous
            // wait, so the early control changes happen before this handler returns. The null
            // argument leaves the default cancellation token in effect. The whole computation is
            // wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled rather than started bare.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Completes at once with the stored option; LoadPdfDocument uses it to return its Some result
    /// as an async.
    /// </summary>
    internal sealed class PdfDocumentOptionReturn : FSharpFunc<AsyncActivation<FSharpOption<PdfDocument>>, AsyncReturn>
    {
        public FSharpOption<PdfDocument> value;

        internal PdfDocumentOptionReturn(FSharpOption<PdfDocument> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<PdfDocument>> ctxt)
        {
            return AsyncActivation<FSharpOption<PdfDocument>>.Success(ctxt, value);
        }
    }

    internal sealed class LoadPdfDocument : FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>>
    {
        public Tabbles_decl.fileInDbFormat file;

        internal LoadPdfDocument(Tabbles_decl.fileInDbFormat file)
        {
            this.file = file;
        }

        public override FSharpAsync<FSharpOption<PdfDocument>> Invoke(Unit unitVar)
        {
            // PdfDocument.Load runs synchronously inside this delayed body, so a file that cannot
            // be opened throws right here. Because the Delay and TryLoadDocument wrap this call,
            // that exception becomes a failure of the async and goes to ExceptionToNoneHandler.
            PdfDocument document = PdfDocument.Load(file.fiPath);
            FSharpOption<PdfDocument> result = FSharpOption<PdfDocument>.Some(document);
            return AsyncPrimitives.MakeAsync<FSharpOption<PdfDocument>>(new comments.PdfDocumentOptionReturn(result));
        }
    }

    /// <summary>
    /// Behaves the same as PdfDocumentOptionReturn: it succeeds at once with the stored option.
    /// </summary>
    internal sealed class PdfDocumentOptionSuccess : FSharpFunc<AsyncActivation<FSharpOption<PdfDocument>>, AsyncReturn>
    {
        public FSharpOption<PdfDocument> value;

        internal PdfDocumentOptionSuccess(FSharpOption<PdfDocument> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<PdfDocument>> ctxt)
        {
            return AsyncActivation<FSharpOption<PdfDocument>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Exception filter for TryWith, where returning Some means the exception is handled. Since
    /// Invoke returns Some for any input, every exception from the load is caught and replaced by
    /// the async that HandlePdfLoadError builds for it.
    /// </summary>
    internal sealed class ExceptionToNoneHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<PdfDocument>>>>
    {
        internal ExceptionToNoneHandler()
        {
        }

        public override FSharpOption<FSharpAsync<FSharpOption<PdfDocument>>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<FSharpOption<PdfDocument>>>.Some(comments.HandlePdfLoadError(x));
        }

        /// <summary>
        /// The handler holds no state, so one shared instance serves every load.
        /// </summary>
        internal static readonly comments.ExceptionToNoneHandler Instance = new comments.ExceptionToNoneHandler();
    }

    internal sealed class TryLoadDocument : FSharpFunc<AsyncActivation<FSharpOption<PdfDocument>>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<PdfDocument>> computation;

        internal TryLoadDocument(FSharpAsync<FSharpOption<PdfDocument>> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<PdfDocument>> ctxt)
        {
            // Runs computation on this activation; if it raises, the handler supplies the
            // replacement computation, and that computation's option becomes the result.
            return AsyncPrimitives.TryWith<FSharpOption<PdfDocument>>(ctxt, computation, comments.ExceptionToNoneHandler.Instance);
        }
    }

    internal sealed class DelayedLoadDocument : FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>>
    {
        public Tabbles_decl.fileInDbFormat file;

        internal DelayedLoadDocument(Tabbles_decl.fileInDbFormat file)
        {
            this.file = file;
        }

        public override FSharpAsync<FSharpOption<PdfDocument>> Invoke(Unit unitVar)
        {
            // The load is delayed so that PdfDocument.Load runs inside the TryWith scope. Calling
            // LoadPdfDocument directly here would throw before the handler was in place.
            FSharpAsync<FSharpOption<PdfDocument>> load = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<PdfDocument>>(new comments.LoadPdfDocument(file));
            return AsyncPrimitives.MakeAsync<FSharpOption<PdfDocument>>(new comments.TryLoadDocument(load));
        }
    }

    internal sealed class BindDocumentLoad : FSharpFunc<AsyncActivation<FSharpOption<PdfDocument>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>> binder;

        internal BindDocumentLoad(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<PdfDocument>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<PdfDocument>, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Opens a file as a PDF and yields an option of PdfDocument, with any load error passed to
    /// HandlePdfLoadError.
    /// </summary>
    internal sealed class LoadDocumentAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>>
    {
        public Tabbles_decl.fileInDbFormat file;

        internal LoadDocumentAsync(Tabbles_decl.fileInDbFormat file)
        {
            this.file = file;
        }

        public override FSharpAsync<FSharpOption<PdfDocument>> Invoke(Unit unitVar)
        {
            // Tabbles_decl.bg() runs first, and BindDocumentLoad invokes DelayedLoadDocument only
            // after bg completes. The guarded load therefore runs in whatever context bg leaves
            // the workflow on.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>> binder = new comments.DelayedLoadDocument(file);
            return AsyncPrimitives.MakeAsync<FSharpOption<PdfDocument>>(new comments.BindDocumentLoad(computation, binder));
        }
    }

    /// <summary>
    /// Completes immediately with an optional list of rendered bitmaps.
    /// </summary>
    internal sealed class BitmapListResult : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
    {
        public FSharpOption<FSharpList<BitmapSource>> value;

        internal BitmapListResult(FSharpOption<FSharpList<BitmapSource>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Renders one page. Several steps can share the same list, which then holds the bitmaps in the
    /// order the steps ran.
    /// </summary>
    internal sealed class RenderThumbnailStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public PdfDocument pdfDocument;
        public List<BitmapSource> list;
        public int pageIndex;
        public int thumbWidth;

        internal RenderThumbnailStep(PdfDocument pdfDocument, List<BitmapSource> list, int pageIndex, int thumbWidth)
        {
            this.pdfDocument = pdfDocument;
            this.list = list;
            this.pageIndex = pageIndex;
            this.thumbWidth = thumbWidth;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Arguments are page pageIndex, width thumbWidth, a fixed height of 1000, 32 dpi
            // horizontally and vertically, and no extra render flags.
            System.Drawing.Image image = pdfDocument.Render(pageIndex, thumbWidth, 1000, 32f, 32f, PdfRenderFlags.None);
            // The GDI+ image is converted to a WPF BitmapSource before it is disposed; disposing
            // it any earlier would leave ToBitmapSource nothing valid to read.
            BitmapSource bitmap = BitmapHelper.ToBitmapSource(image);
            myLog.disposeSafe(image);
            list.Add(bitmap);
            // No asynchronous wait occurs, so the render, conversion and add all run on the thread
            // executing this step, and Zero completes it right after the add.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation, then calls binder with its unit result and runs the async that binder
    /// returns; an exception in computation skips the binder.
    /// </summary>
    internal sealed class BindThumbnailStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindThumbnailStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class RenderPdfPage : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// State for one page-rendering step: the open document, the list that collects bitmaps,
        /// the page index, and a page size kept in pagesize0.
        /// </summary>
        public PdfDocument Document;
        public List<BitmapSource> list;
        public int PageIndex;
        public System.Drawing.SizeF pagesize0;

        internal RenderPdfPage(PdfDocument document, List<BitmapSource> list, int pageIndex, System.Drawing.SizeF pagesize0)
        {
            this.Document = document;
            this.list = list;
            this.PageIndex = pageIndex;
            this.pagesize0 = pagesize0;
        }
    }
}
