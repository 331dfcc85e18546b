/*
 * These classes build, closure by closure, an F# async pipeline that makes a PDF thumbnail. A
 * starter switches to a background thread and then opens the PDF. A render step takes the first
 * page's size, draws it into a bitmap, optionally saves that bitmap to disk, and returns it with
 * the flag false. Any exception from the render step is replaced by the async from
 * PdfPreviewErrorFallback, and TryFinallyCleanup with DisposeDocumentAction can dispose the
 * document whether the image step succeeds, throws or is cancelled. Each class captures its inputs
 * as fields, and Invoke either builds the next async with MakeAsync or runs a step through
 * AsyncPrimitives Bind, TryWith or TryFinally.
 */
using System;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PdfiumViewer;
using TaggerLibCSharp;
using PdfOption = Microsoft.FSharp.Core.FSharpOption<PdfiumViewer.PdfDocument>;
using ImageResult = System.Tuple<System.Windows.Media.ImageSource, bool>;

public static partial class MiscBeforeDb
{
    internal sealed partial class DeferredDocumentOpen : FSharpFunc<Unit, FSharpAsync<PdfOption>>
    {
        /// <summary>
        /// Builds the document-open async. The load is wrapped in PdfTryWithAsync's step and is not
        /// run here.
        /// </summary>
        public override FSharpAsync<PdfOption> Invoke(Unit unitVar)
        {
            // Delay means LoadPdfDocumentAsync runs only when the returned async is started, not
            // while Invoke builds it.
            FSharpAsync<PdfOption> load =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<PdfOption>(new LoadPdfDocumentAsync(FileEntry));
            return AsyncPrimitives.MakeAsync<PdfOption>(new PdfTryWithAsync(load));
        }
    }

    /// <summary>
    /// Activation step that runs computation, passes its unit result to binder, and completes ctxt
    /// with the PdfOption that binder's async produces.
    /// </summary>
    [Serializable]
    internal sealed class BindDocumentStep : FSharpFunc<AsyncActivation<PdfOption>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<PdfOption>> binder;

        internal BindDocumentStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<PdfOption>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<PdfOption> ctxt)
        {
            return AsyncPrimitives.Bind<PdfOption, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry closure for opening a document. Its async first awaits Tabbles_decl.bg() and only then
    /// runs the open built by DeferredDocumentOpen.
    /// </summary>
    [Serializable]
    internal sealed class DocumentLoadStarter : FSharpFunc<Unit, FSharpAsync<PdfOption>>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal DocumentLoadStarter(Tabbles_decl.fileInDbFormat fileRecord)
        {
            this.FileRecord = fileRecord;
        }

        public override FSharpAsync<PdfOption> Invoke(Unit unitVar)
        {
            // switch to a background thread before opening the document
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            // Opening is bound after the thread switch, so the PDF load cannot start before the
            // switch has completed.
            FSharpFunc<Unit, FSharpAsync<PdfOption>> open = new DeferredDocumentOpen(FileRecord);
            return AsyncPrimitives.MakeAsync<PdfOption>(new BindDocumentStep(toBackground, open));
        }
    }

    /// <summary>
    /// Stateless step that completes its activation at once with unit, passed as null because F#
    /// unit is represented that way. One shared instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedUnitContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedUnitContinuation SharedInstance = new CompletedUnitContinuation();
    }

    /// <summary>
    /// Equivalent of return (): its async ends immediately with unit through the shared
    /// CompletedUnitContinuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsync2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitContinuation.SharedInstance);
        }

        internal static readonly ReturnUnitAsync2 Instance = new ReturnUnitAsync2();
    }

    /// <summary>
    /// Unit-to-unit bind step: computation runs first, then binder's async, and the activation
    /// completes with binder's result.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Saving the thumbnail is started only when this closure is invoked by Delay, not when it is
    /// constructed. The bind to ReturnUnitAsync2 ends the workflow with unit once the save
    /// completes.
    /// </summary>
    [Serializable]
    internal sealed class ThumbnailSaveWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;
        public BitmapSource Bitmap;

        internal ThumbnailSaveWorkflow(Tabbles_decl.fileInDbFormat fileRecord, BitmapSource bitmap)
        {
            this.FileRecord = fileRecord;
            this.Bitmap = bitmap;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> save = MiscBeforeDb.createThumbnailOnDisk(FileRecord, Bitmap);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep(save, ReturnUnitAsync2.Instance));
        }
    }

    /// <summary>
    /// Catches every exception, because it always returns Some. The failed save is replaced by the
    /// async from LogThumbnailSaveErrorTwo, so the exception does not reach the caller.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionFallbackHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal ExceptionFallbackHandler()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(MiscBeforeDb.LogThumbnailSaveErrorTwo(x));
        }

        internal static readonly ExceptionFallbackHandler SharedInstance = new ExceptionFallbackHandler();
    }

    /// <summary>
    /// Runs computation under TryWith with the shared ExceptionFallbackHandler. A failing unit
    /// workflow then completes normally instead of faulting.
    /// </summary>
    [Serializable]
    internal sealed class TryWithUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal TryWithUnitStep(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionFallbackHandler.SharedInstance);
        }
    }

    /// <summary>
    /// Completes its activation at once with the stored image tuple. No work is done between
    /// construction and Invoke.
    /// </summary>
    [Serializable]
    internal sealed class ImageResultReturn : FSharpFunc<AsyncActivation<ImageResult>, AsyncReturn>
    {
        public ImageResult value;

        internal ImageResultReturn(ImageResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageResult> ctxt)
        {
            return AsyncActivation<ImageResult>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class WrapBitmapAsResult : FSharpFunc<Unit, FSharpAsync<ImageResult>>
    {
        public BitmapSource Bitmap;

        internal WrapBitmapAsResult(BitmapSource bitmap)
        {
            this.Bitmap = bitmap;
        }

        /// <summary>
        /// Wraps the already rendered bitmap as an ImageSource paired with false. The bitmap is not
        /// copied or changed.
        /// </summary>
        public override FSharpAsync<ImageResult> Invoke(Unit unitVar)
        {
            ImageSource y = Bitmap;
            ImageResult result = new ImageResult(y, false);
            return AsyncPrimitives.MakeAsync<ImageResult>(new ImageResultReturn(result));
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns the prebuilt computation2. Because that async
    /// is delayed, wrapping the bitmap happens only after computation1 has finished.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<ImageResult>>
    {
        public FSharpAsync<ImageResult> computation2;

        internal ReturnComputation2(FSharpAsync<ImageResult> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<ImageResult> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async that part2 returns, and completes ctxt with its
    /// ImageResult.
    /// </summary>
    [Serializable]
    internal sealed class BindImageResultStep : FSharpFunc<AsyncActivation<ImageResult>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<ImageResult>> part2;

        internal BindImageResultStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<ImageResult>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageResult> ctxt)
        {
            return AsyncPrimitives.Bind<ImageResult, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Renders page 0 of Document into a BitmapSource, optionally saves it, then returns it. All of
    /// this runs inside the TryWith that IconWorkflow sets up.
    /// </summary>
    [Serializable]
    internal sealed class RenderThumbnailWorkflow : FSharpFunc<Unit, FSharpAsync<ImageResult>>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;
        public bool neverBuildThumbnailToAvoidLoop;
        public PdfDocument Document;
        public SizeF pagesize0;

        internal RenderThumbnailWorkflow(Tabbles_decl.fileInDbFormat fileRecord, bool neverBuildThumbnailToAvoidLoop, PdfDocument document, SizeF pagesize0)
        {
            this.FileRecord = fileRecord;
            this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
            this.Document = document;
            this.pagesize0 = pagesize0;
        }

        public override FSharpAsync<ImageResult> Invoke(Unit unitVar)
        {
            // compute size knowing that it will be taller than large
            float h = 1000f;
            // Width keeps the page's aspect ratio at a fixed height of 1000. For a 612 by 792
            // page, 612*1000/792 is about 772.7, and Convert.ToInt32 rounds it to 773. A zero
            // height gives Infinity or NaN, and Convert.ToInt32 then throws OverflowException,
            // which goes to the icon fallback.
            float u0 = pagesize0.Width * 1000f / pagesize0.Height;
            int w = Convert.ToInt32(u0);
            // Draws the first page at w by 1000 pixels with 32 dpi in both directions.
            Image im = Document.Render(0, w, (int)h, 32f, 32f, PdfRenderFlags.None);
            // The GDI image is converted before disposeSafe runs, since the conversion reads from
            // im.
            BitmapSource bs = BitmapHelper.ToBitmapSource(im);
            myLog.disposeSafe(im);

            FSharpAsync<Unit> computation1;
            // When the flag is set, no save is queued. Zero is a completed unit async, so the same
            // bind below still applies.
            if (neverBuildThumbnailToAvoidLoop)
            {
                // do nothing but still need the async{} construction
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // we will have to save it to disk later
                FSharpAsync<Unit> save =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ThumbnailSaveWorkflow(FileRecord, bs));
                // The save runs under TryWithUnitStep, so a save failure is handled there and the
                // bitmap is still returned.
                computation1 = AsyncPrimitives.MakeAsync<Unit>(new TryWithUnitStep(save));
            }

            FSharpAsync<ImageResult> computation2 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImageResult>(new WrapBitmapAsResult(bs));
            FSharpFunc<Unit, FSharpAsync<ImageResult>> part2 = new ReturnComputation2(computation2);
            // Runs the optional save to completion and then yields (bs, false), so the caller
            // waits for the save before getting the image.
            return AsyncPrimitives.MakeAsync<ImageResult>(new BindImageResultStep(computation1, part2));
        }
    }

    /// <summary>
    /// Catches every exception from rendering and substitutes PdfPreviewErrorFallback for this file
    /// and icon size. It carries per-call data, so it is created per use rather than shared.
    /// </summary>
    [Serializable]
    internal sealed class IconFallbackHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<ImageResult>>>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;
        public int sizePixelIcon;

        internal IconFallbackHandler(Tabbles_decl.fileInDbFormat fileRecord, int sizePixelIcon)
        {
            this.FileRecord = fileRecord;
            this.sizePixelIcon = sizePixelIcon;
        }

        public override FSharpOption<FSharpAsync<ImageResult>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<ImageResult>>.Some(MiscBeforeDb.PdfPreviewErrorFallback(FileRecord, sizePixelIcon, x));
        }
    }

    [Serializable]
    internal sealed class TryWithIconFallback : FSharpFunc<AsyncActivation<ImageResult>, AsyncReturn>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;
        public int sizePixelIcon;
        public FSharpAsync<ImageResult> computation;

        internal TryWithIconFallback(Tabbles_decl.fileInDbFormat fileRecord, int sizePixelIcon, FSharpAsync<ImageResult> computation)
        {
            this.FileRecord = fileRecord;
            this.sizePixelIcon = sizePixelIcon;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageResult> ctxt)
        {
            // A new handler is made on each Invoke so that it captures this record's file and icon
            // size.
            return AsyncPrimitives.TryWith<ImageResult>(ctxt, computation, new IconFallbackHandler(FileRecord, sizePixelIcon));
        }
    }

    /// <summary>
    /// Reads the first page size, delays the render, and wraps it so render errors fall back to
    /// PdfPreviewErrorFallback.
    /// </summary>
    [Serializable]
    internal sealed class IconWorkflow : FSharpFunc<Unit, FSharpAsync<ImageResult>>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;
        public bool neverBuildThumbnailToAvoidLoop;
        public int sizePixelIcon;
        public PdfDocument Document;

        internal IconWorkflow(Tabbles_decl.fileInDbFormat fileRecord, bool neverBuildThumbnailToAvoidLoop, int sizePixelIcon, PdfDocument document)
        {
            this.FileRecord = fileRecord;
            this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
            this.sizePixelIcon = sizePixelIcon;
            this.Document = document;
        }

        public override FSharpAsync<ImageResult> Invoke(Unit unitVar)
        {
            // Runs before the TryWith is set up, so an exception here, such as a document with no
            // pages, is not passed to IconFallbackHandler.
            SizeF pagesize0 = Document.PageSizes[0];
            FSharpAsync<ImageResult> render =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImageResult>(
                    new RenderThumbnailWorkflow(FileRecord, neverBuildThumbnailToAvoidLoop, Document, pagesize0));
            return AsyncPrimitives.MakeAsync<ImageResult>(new TryWithIconFallback(FileRecord, sizePixelIcon, render));
        }
    }

    /// <summary>
    /// Compensation that disposes the document through myLog.disposeSafe and returns null as unit.
    /// </summary>
    [Serializable]
    internal sealed class DisposeDocumentAction : FSharpFunc<Unit, Unit>
    {
        public PdfDocument Document;

        internal DisposeDocumentAction(PdfDocument document)
        {
            this.Document = document;
        }

        public override Unit Invoke(Unit unitVar)
        {
            myLog.disposeSafe(Document);
            return null;
        }
    }

    /// <summary>
    /// Runs computation under TryFinally, so compensation runs after success, after an exception
    /// and after cancellation.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyCleanup : FSharpFunc<AsyncActivation<ImageResult>, AsyncReturn>
    {
        public FSharpAsync<ImageResult> computation;
        public FSharpFunc<Unit, Unit> compensation;

        internal TryFinallyCleanup(FSharpAsync<ImageResult> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImageResult> ctxt)
        {
            return AsyncPrimitives.TryFinally<ImageResult>(ctxt, computation, compensation);
        }
    }

    [Serializable]
    internal sealed partial class OptionToIconContinuation : FSharpFunc<PdfOption, FSharpAsync<ImageResult>>
    {
        /// <summary>
        /// Fields carried by the continuation that maps the loaded document option to an image.
        /// They are the same values IconWorkflow and IconFallbackHandler take.
        /// </summary>
        public Tabbles_decl.fileInDbFormat FileRecord;
        public bool neverBuildThumbnailToAvoidLoop;
        public int sizePixelIcon;
    }
}
