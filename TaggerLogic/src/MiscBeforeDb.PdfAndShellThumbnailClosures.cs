/*
 * Builds F# async continuations that turn a file record into an image and a flag for display.
 * ThumbnailSourceSelector picks the route. With a native bitmap handle, it makes a BitmapSource,
 * may save it as an on-disk thumbnail, and then yields it with true. Without a handle, it loads a
 * PSD through Magick or a PDF/AI through Pdfium and passes the loaded option to a continuation, or
 * it falls back to IconWithFlagFallback. The small Bind, Success and TryWith classes are
 * hand-written closures that each forward to one AsyncPrimitives call, so the steps run in the
 * order they are chained.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ImageMagick;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PdfiumViewer;

public static partial class MiscBeforeDb
{
    internal sealed partial class OptionToIconContinuation : FSharpFunc<FSharpOption<PdfDocument>, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        /// <summary>
        /// Keeps the record, the loop-guard flag and the icon size so that Invoke can pass them on
        /// to IconWorkflow or to the fallback.
        /// </summary>
        internal OptionToIconContinuation(Tabbles_decl.fileInDbFormat fi, bool neverBuildThumbnailToAvoidLoop, int sizePixelIcon)
        {
            this.FileRecord = fi;
            this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
            this.sizePixelIcon = sizePixelIcon;
        }

        public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(FSharpOption<PdfDocument> vi)
        {
            // F# represents None as null, so a null option means no document was loaded, and the
            // file gets the icon and flag from IconWithFlagFallback instead.
            if (vi == null)
            {
                return MiscBeforeDb.IconWithFlagFallback(FileRecord, sizePixelIcon);
            }
            PdfDocument document = vi.Value;
            // Delay wraps IconWorkflow so rendering starts only when the returned async runs, not
            // when Invoke is called.
            FSharpAsync<Tuple<ImageSource, bool>> render = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<ImageSource, bool>>(new IconWorkflow(FileRecord, neverBuildThumbnailToAvoidLoop, sizePixelIcon, document));
            FSharpFunc<Unit, Unit> dispose = new DisposeDocumentAction(document);
            // The document is not released here; its cleanup action is handed together with the
            // render to TryFinallyCleanup, whose async is what the caller gets.
            return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new TryFinallyCleanup(render, dispose));
        }
    }

    /// <summary>
    /// Runs the document-loading async and then feeds its option result to the binder;
    /// ThumbnailSourceSelector pairs it with OptionToIconContinuation.
    /// </summary>
    internal sealed class PdfThumbnailBind : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<PdfDocument>> computation;
        public FSharpFunc<FSharpOption<PdfDocument>, FSharpAsync<Tuple<ImageSource, bool>>> binder;

        internal PdfThumbnailBind(FSharpAsync<FSharpOption<PdfDocument>> computation, FSharpFunc<FSharpOption<PdfDocument>, FSharpAsync<Tuple<ImageSource, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<ImageSource, bool>, FSharpOption<PdfDocument>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes a unit async at once; F# passes the unit value as null.
    /// </summary>
    internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccess Instance = new UnitSuccess();

        internal UnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Stateless, so a single shared Instance serves every thumbnail write as the final step that
    /// just returns unit.
    /// </summary>
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();

        internal UnitAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccess.Instance);
        }
    }

    /// <summary>
    /// Runs computation, then the async that binder builds from its unit result; used to chain the
    /// disk write and the trailing unit return.
    /// </summary>
    internal sealed class UnitComputationBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitComputationBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Delayed step that writes Bitmap as the thumbnail of SourceFile through
    /// createThumbnailOnDisk; it is built only when saving is allowed.
    /// </summary>
    internal sealed class ThumbnailWriter2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.fileInDbFormat SourceFile;
        public BitmapSource Bitmap;

        internal ThumbnailWriter2(Tabbles_decl.fileInDbFormat fi, BitmapSource bs)
        {
            this.SourceFile = fi;
            this.Bitmap = bs;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> write = MiscBeforeDb.createThumbnailOnDisk(SourceFile, Bitmap);
            FSharpFunc<Unit, FSharpAsync<Unit>> next = UnitAsyncFactory.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new UnitComputationBind(write, next));
        }
    }

    /// <summary>
    /// Returning Some for every exception marks each one as handled, so TryWith runs the logging
    /// async from LogThumbnailSaveErrorThree instead of rethrowing.
    /// </summary>
    internal sealed class ExceptionToOption2 : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal static readonly ExceptionToOption2 Instance = new ExceptionToOption2();

        internal ExceptionToOption2()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(MiscBeforeDb.LogThumbnailSaveErrorThree(x));
        }
    }

    /// <summary>
    /// Wraps the thumbnail write so that an exception from the save is logged and stops there, and
    /// the image is still returned to the caller.
    /// </summary>
    internal sealed class TryWithUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal TryWithUnit(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToOption2.Instance);
        }
    }

    /// <summary>
    /// Completes at once with the stored pair; it has the same shape as TupleReturn further down.
    /// </summary>
    internal sealed class TupleSuccess : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
    {
        public Tuple<ImageSource, bool> value;

        internal TupleSuccess(Tuple<ImageSource, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
        {
            return AsyncActivation<Tuple<ImageSource, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Final step of the handle route, delayed so that the pair is built only after the save step
    /// has finished.
    /// </summary>
    internal sealed class BitmapToTuple : FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        public BitmapSource Bitmap;

        internal BitmapToTuple(BitmapSource bs)
        {
            this.Bitmap = bs;
        }

        public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(Unit unitVar)
        {
            ImageSource image = Bitmap;
            // The flag is true on this route, where the image comes from a native handle; the
            // other routes leave the flag to IconWithFlagFallback or to the image continuations.
            Tuple<ImageSource, bool> result = new Tuple<ImageSource, bool>(image, true);
            return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new TupleSuccess(result));
        }
    }

    /// <summary>
    /// Ignores its unit argument and hands back a prebuilt async, letting UnitThenTupleBind run the
    /// save first and the result second.
    /// </summary>
    internal sealed class ComputationSecond : FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        public FSharpAsync<Tuple<ImageSource, bool>> computation2;

        internal ComputationSecond(FSharpAsync<Tuple<ImageSource, bool>> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the unit-returning save and then the async that part2 supplies, which yields the image
    /// pair.
    /// </summary>
    internal sealed class UnitThenTupleBind : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>> part2;

        internal UnitThenTupleBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<ImageSource, bool>, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation for an optional native bitmap handle; it chooses among the handle, PSD, PDF/AI
    /// and plain-icon routes.
    /// </summary>
    internal sealed class ThumbnailSourceSelector : FSharpFunc<FSharpOption<nint>, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        public Tabbles_decl.fileInDbFormat SourceFile;
        public bool neverBuildThumbnailToAvoidLoop;
        public int sizePixelIcon;

        internal ThumbnailSourceSelector(Tabbles_decl.fileInDbFormat fi, bool neverBuildThumbnailToAvoidLoop, int sizePixelIcon)
        {
            this.SourceFile = fi;
            this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
            this.sizePixelIcon = sizePixelIcon;
        }

        public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(FSharpOption<nint> mbi)
        {
            // A null option is None, meaning no handle was produced, so the image has to come from
            // the file itself.
            if (mbi == null)
            {
                // The lowercase copy makes the test case-insensitive, for example "Cover.PSD"
                // becomes "cover.psd" and takes the Magick route; the PSD test runs first.
                if (SourceFile.fiPath.ToLowerInvariant().EndsWith(".psd"))
                {
                    // tryFinallyDisp wraps the delayed load, and the loaded option then goes to
                    // OptionalMagickImageToIcon.
                    FSharpAsync<FSharpOption<MagickImage>> loadImage = Misc0.tryFinallyDisp<FSharpOption<MagickImage>>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<MagickImage>>(new MagickImageLoader(SourceFile)));
                    FSharpFunc<FSharpOption<MagickImage>, FSharpAsync<Tuple<ImageSource, bool>>> toIcon = new OptionalMagickImageToIcon(SourceFile, neverBuildThumbnailToAvoidLoop, sizePixelIcon);
                    return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new BindOptionalMagickImage(loadImage, toIcon));
                }
                // Illustrator .ai files take the same Pdfium route as .pdf, for example "logo.AI"
                // matches after lowercasing.
                if (SourceFile.fiPath.ToLowerInvariant().EndsWith(".pdf") || SourceFile.fiPath.ToLowerInvariant().EndsWith(".ai"))
                {
                    FSharpAsync<FSharpOption<PdfDocument>> loadDocument = Misc0.tryFinallyDisp<FSharpOption<PdfDocument>>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<PdfDocument>>(new DocumentLoadStarter(SourceFile)));
                    FSharpFunc<FSharpOption<PdfDocument>, FSharpAsync<Tuple<ImageSource, bool>>> toIcon = new OptionToIconContinuation(SourceFile, neverBuildThumbnailToAvoidLoop, sizePixelIcon);
                    return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new PdfThumbnailBind(loadDocument, toIcon));
                }
                // Any other extension, with no handle, gets the fallback icon and flag.
                return MiscBeforeDb.IconWithFlagFallback(SourceFile, sizePixelIcon);
            }
            nint handle = mbi.Value;
            // The bitmap is created as soon as Invoke runs, before the returned async starts.
            BitmapSource bitmap = MiscBeforeDb.CreateBitmapFromHandle(handle);
            FSharpAsync<Unit> saveThumbnail;
            // Saving is skipped for directories and whenever the caller set the loop-guard flag,
            // so no thumbnail file is written in those cases.
            if (!neverBuildThumbnailToAvoidLoop && !SourceFile.fiIsDir)
            {
                FSharpAsync<Unit> write = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ThumbnailWriter2(SourceFile, bitmap));
                saveThumbnail = AsyncPrimitives.MakeAsync<Unit>(new TryWithUnit(write));
            }
            else
            {
                // Zero is an async that completes with unit, so the bind below has the same shape
                // whether or not a save happens.
                saveThumbnail = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Tuple<ImageSource, bool>> result = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<ImageSource, bool>>(new BitmapToTuple(bitmap));
            FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>> then = new ComputationSecond(result);
            // The save runs first and the pair second, so the caller gets the bitmap only after
            // the write has finished or its error has been logged.
            return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new UnitThenTupleBind(saveThumbnail, then));
        }
    }

    /// <summary>
    /// Runs the handle-producing async and passes its option to the binder, normally a
    /// ThumbnailSourceSelector.
    /// </summary>
    internal sealed class OptionalHandleBind : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<nint>> computation;
        public FSharpFunc<FSharpOption<nint>, FSharpAsync<Tuple<ImageSource, bool>>> binder;

        internal OptionalHandleBind(FSharpAsync<FSharpOption<nint>> computation, FSharpFunc<FSharpOption<nint>, FSharpAsync<Tuple<ImageSource, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<ImageSource, bool>, FSharpOption<nint>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes at once with the stored pair, the same way TupleSuccess does.
    /// </summary>
    internal sealed class TupleReturn : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
    {
        public Tuple<ImageSource, bool> value;

        internal TupleReturn(Tuple<ImageSource, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
        {
            return AsyncActivation<Tuple<ImageSource, bool>>.Success(ctxt, value);
        }
    }

    internal sealed partial class ThumbnailFoundContinuation : FSharpFunc<MiscBeforeDb.thumb_trovato, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        public Tabbles_decl.fileInDbFormat SourceFile;
        public bool neverBuildThumbnailToAvoidLoop;
        public int sizePixelThumb;
        public int sizePixelIcon;

        /// <summary>
        /// Stores the record, loop-guard flag and both pixel sizes, the thumbnail size and the icon
        /// size, for the continuation to use.
        /// </summary>
        internal ThumbnailFoundContinuation(Tabbles_decl.fileInDbFormat fi, bool neverBuildThumbnailToAvoidLoop, int sizePixelThumb, int sizePixelIcon)
        {
            this.SourceFile = fi;
            this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
            this.sizePixelThumb = sizePixelThumb;
            this.sizePixelIcon = sizePixelIcon;
        }
    }
}
