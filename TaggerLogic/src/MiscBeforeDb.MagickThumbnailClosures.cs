/*
 * Turns an optional decoded image into a displayable thumbnail, and separately opens a PDF
 * document, each as a chain of small asynchronous steps. BindOptionalMagickImage waits for the
 * image, then OptionalMagickImageToIcon either falls back to IconWithFlagFallback when there is no
 * image, or runs ThumbnailFromMagickImage inside a try-with whose handler is
 * ExceptionToIconFallback. ThumbnailFromMagickImage converts and disposes the image, may write the
 * bitmap to disk under its own try-with that logs failures, and then returns the bitmap paired
 * with false. On the PDF side, LoadPdfDocumentAsync loads the file from its path, and
 * PdfTryWithAsync routes any exception to LogPdfViewerError.
 */
using ImageMagick;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PdfiumViewer;
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static Tabbles_decl;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.Operators;

public static partial class MiscBeforeDb
{
	/// <summary>
	/// Step that runs computation and, once it finishes with unit, passes control to binder, all
	/// within the caller's activation context.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal AsyncBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Deferred body that writes the thumbnail for FileEntry from Bitmap; it only runs when the
	/// delayed computation built in ThumbnailFromMagickImage is started, so the write happens
	/// inside TryWithAsync.
	/// </summary>
	[Serializable]
	internal sealed class ThumbnailWriteAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public fileInDbFormat FileEntry;
		public BitmapSource Bitmap;

		internal ThumbnailWriteAsync(fileInDbFormat fileEntry, BitmapSource bitmap)
		{
			this.FileEntry = fileEntry;
			this.Bitmap = bitmap;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> write = MiscBeforeDb.createThumbnailOnDisk(FileEntry, Bitmap);
			// Once the write finishes, control continues with ReturnUnitAsync2.
			FSharpFunc<Unit, FSharpAsync<Unit>> next = MiscBeforeDb.ReturnUnitAsync2.Instance;
			return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation(write, next));
		}
	}

	/// <summary>
	/// Handler for failed thumbnail writes: it returns Some for every exception, so each one counts
	/// as handled and is replaced by the async from LogThumbnailSaveErrorOne instead of failing the
	/// thumbnail.
	/// </summary>
	[Serializable]
	internal sealed class ExceptionToAsyncHandler2 : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		internal ExceptionToAsyncHandler2()
		{
		}

		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Unit>>.Some(MiscBeforeDb.LogThumbnailSaveErrorOne(x));
		}

		/// <summary>
		/// The class has no fields, so one shared instance serves every call.
		/// </summary>
		internal static readonly ExceptionToAsyncHandler2 Instance = new ExceptionToAsyncHandler2();
	}

	/// <summary>
	/// Wraps the disk write so its exceptions reach ExceptionToAsyncHandler2 rather than the
	/// enclosing thumbnail computation.
	/// </summary>
	[Serializable]
	internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;

		internal TryWithAsync(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToAsyncHandler2.Instance);
		}
	}

	/// <summary>
	/// Completes the activation at once with the stored tuple, without any further async work.
	/// </summary>
	[Serializable]
	internal sealed class ImageResultSuccess : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
	{
		public Tuple<ImageSource, bool> value;

		internal ImageResultSuccess(Tuple<ImageSource, bool> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
		{
			return AsyncActivation<Tuple<ImageSource, bool>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Produces the final result of a successful conversion from the bitmap already built in
	/// ThumbnailFromMagickImage.
	/// </summary>
	[Serializable]
	internal sealed class BitmapSourceResultAsync : FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>>
	{
		public BitmapSource Bitmap;

		internal BitmapSourceResultAsync(BitmapSource bitmap)
		{
			this.Bitmap = bitmap;
		}

		public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(Unit unitVar)
		{
			ImageSource image = Bitmap;
			// On this path the flag is always false; the tuples from IconWithFlagFallback and
			// RethrowUnlessAccessViolation come from code elsewhere.
			Tuple<ImageSource, bool> result = new Tuple<ImageSource, bool>(image, false);
			return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new ImageResultSuccess(result));
		}
	}

	/// <summary>
	/// Ignores its unit argument and returns the computation it was given, so that computation
	/// starts only after the preceding step completes.
	/// </summary>
	[Serializable]
	internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>>
	{
		public FSharpAsync<Tuple<ImageSource, bool>> computation2;

		internal ReturnComputation(FSharpAsync<Tuple<ImageSource, bool>> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 (the optional save) to completion, then continues with part2, whose result
	/// becomes the result of the whole step.
	/// </summary>
	[Serializable]
	internal sealed class SequenceBindThenReturn : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation1;
		public FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>> part2;

		internal SequenceBindThenReturn(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>> part2)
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
	/// Core of the thumbnail path: it converts the image, chooses whether to save, and sequences
	/// the save before returning the bitmap.
	/// </summary>
	[Serializable]
	internal sealed class ThumbnailFromMagickImage : FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>>
	{
		public fileInDbFormat FileEntry;
		public bool neverBuildThumbnailToAvoidLoop;
		public MagickImage Image;

		internal ThumbnailFromMagickImage(fileInDbFormat fileEntry, bool neverBuildThumbnailToAvoidLoop, MagickImage image)
		{
			this.FileEntry = fileEntry;
			this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
			this.Image = image;
		}

		public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(Unit unitVar)
		{
			// The conversion happens before disposal, and Image must not be touched after the next
			// line; the bitmap is the only copy that remains in use.
			BitmapSource bitmap = Image.ToBitmapSource();
			myLog.disposeSafe(Image);
			FSharpAsync<Unit> saveStep;
			// When neverBuildThumbnailToAvoidLoop is true, Zero completes immediately, so no file
			// is written and the bitmap is returned right away.
			if (neverBuildThumbnailToAvoidLoop)
			{
				saveStep = DefaultAsyncBuilder.Zero();
			}
			else
			{
				FSharpAsync<Unit> write = DefaultAsyncBuilder.Delay<Unit>(new ThumbnailWriteAsync(FileEntry, bitmap));
				// The write is delayed and wrapped, so a failed save is logged and the bitmap is
				// still returned.
				saveStep = AsyncPrimitives.MakeAsync<Unit>(new TryWithAsync(write));
			}
			FSharpAsync<Tuple<ImageSource, bool>> result = DefaultAsyncBuilder.Delay<Tuple<ImageSource, bool>>(new BitmapSourceResultAsync(bitmap));
			FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>> then = new ReturnComputation(result);
			// Order matters: the save step (or Zero) completes first, then the result computation
			// yields the tuple of bitmap and false.
			return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new SequenceBindThenReturn(saveStep, then));
		}
	}

	/// <summary>
	/// Handler for failures anywhere in the thumbnail computation; it always returns Some and
	/// leaves the outcome to RethrowUnlessAccessViolation, which gets the entry and icon size.
	/// </summary>
	[Serializable]
	internal sealed class ExceptionToIconFallback : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<ImageSource, bool>>>>
	{
		public fileInDbFormat FileEntry;
		public int sizePixelIcon;

		internal ExceptionToIconFallback(fileInDbFormat fileEntry, int sizePixelIcon)
		{
			this.FileEntry = fileEntry;
			this.sizePixelIcon = sizePixelIcon;
		}

		public override FSharpOption<FSharpAsync<Tuple<ImageSource, bool>>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Tuple<ImageSource, bool>>>.Some(MiscBeforeDb.RethrowUnlessAccessViolation(FileEntry, sizePixelIcon, x));
		}
	}

	/// <summary>
	/// Try-with around the whole thumbnail computation, including ToBitmapSource and disposal, with
	/// ExceptionToIconFallback built fresh for this entry and size.
	/// </summary>
	[Serializable]
	internal sealed class IconTryWithAsync : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
	{
		public fileInDbFormat FileEntry;
		public int sizePixelIcon;
		public FSharpAsync<Tuple<ImageSource, bool>> computation;

		internal IconTryWithAsync(fileInDbFormat fileEntry, int sizePixelIcon, FSharpAsync<Tuple<ImageSource, bool>> computation)
		{
			this.FileEntry = fileEntry;
			this.sizePixelIcon = sizePixelIcon;
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
		{
			return AsyncPrimitives.TryWith<Tuple<ImageSource, bool>>(ctxt, computation, new ExceptionToIconFallback(FileEntry, sizePixelIcon));
		}
	}

	/// <summary>
	/// Binder that receives the outcome of image loading and picks between the icon fallback and
	/// the thumbnail path.
	/// </summary>
	[Serializable]
	internal sealed class OptionalMagickImageToIcon : FSharpFunc<FSharpOption<MagickImage>, FSharpAsync<Tuple<ImageSource, bool>>>
	{
		public fileInDbFormat FileEntry;
		public bool neverBuildThumbnailToAvoidLoop;
		public int sizePixelIcon;

		internal OptionalMagickImageToIcon(fileInDbFormat fileEntry, bool neverBuildThumbnailToAvoidLoop, int sizePixelIcon)
		{
			this.FileEntry = fileEntry;
			this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
			this.sizePixelIcon = sizePixelIcon;
		}

		public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(FSharpOption<MagickImage> im)
		{
			// An F# option's None is represented as null, so this branch handles "no image was
			// produced".
			if (im == null)
			{
				return MiscBeforeDb.IconWithFlagFallback(FileEntry, sizePixelIcon);
			}
			MagickImage image = im.Value;
			// Delaying matters: the conversion runs only when the guarded computation starts, so
			// exceptions from it are caught by IconTryWithAsync and not thrown here.
			FSharpAsync<Tuple<ImageSource, bool>> thumbnail = DefaultAsyncBuilder.Delay<Tuple<ImageSource, bool>>(new ThumbnailFromMagickImage(FileEntry, neverBuildThumbnailToAvoidLoop, image));
			return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new IconTryWithAsync(FileEntry, sizePixelIcon, thumbnail));
		}
	}

	/// <summary>
	/// Waits for the optional image computation, then feeds its result to binder (normally
	/// OptionalMagickImageToIcon) in the same activation context.
	/// </summary>
	[Serializable]
	internal sealed class BindOptionalMagickImage : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
	{
		public FSharpAsync<FSharpOption<MagickImage>> computation;
		public FSharpFunc<FSharpOption<MagickImage>, FSharpAsync<Tuple<ImageSource, bool>>> binder;

		internal BindOptionalMagickImage(FSharpAsync<FSharpOption<MagickImage>> computation, FSharpFunc<FSharpOption<MagickImage>, FSharpAsync<Tuple<ImageSource, bool>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
		{
			return AsyncPrimitives.Bind<Tuple<ImageSource, bool>, FSharpOption<MagickImage>>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Completes the activation immediately with the already loaded, optional document.
	/// </summary>
	[Serializable]
	internal sealed class PdfDocumentSuccess : FSharpFunc<AsyncActivation<FSharpOption<PdfDocument>>, AsyncReturn>
	{
		public FSharpOption<PdfDocument> value;

		internal PdfDocumentSuccess(FSharpOption<PdfDocument> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<PdfDocument>> ctxt)
		{
			return AsyncActivation<FSharpOption<PdfDocument>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Loads the document for FileEntry.fiPath and wraps it in Some; a failing Load throws instead
	/// of yielding None, so a surrounding try-with such as PdfTryWithAsync has to turn it into a
	/// fallback.
	/// </summary>
	[Serializable]
	internal sealed class LoadPdfDocumentAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>>
	{
		public fileInDbFormat FileEntry;

		internal LoadPdfDocumentAsync(fileInDbFormat fileEntry)
		{
			this.FileEntry = fileEntry;
		}

		public override FSharpAsync<FSharpOption<PdfDocument>> Invoke(Unit unitVar)
		{
			// Load runs synchronously when this delayed body is invoked, not when the computation
			// is built.
			PdfDocument document = PdfDocument.Load(FileEntry.fiPath);
			FSharpOption<PdfDocument> result = FSharpOption<PdfDocument>.Some(document);
			return AsyncPrimitives.MakeAsync<FSharpOption<PdfDocument>>(new PdfDocumentSuccess(result));
		}
	}

	/// <summary>
	/// Completes the activation with a stored optional document; it has the same shape as
	/// PdfDocumentSuccess.
	/// </summary>
	[Serializable]
	internal sealed class OptionalPdfDocumentSuccess : FSharpFunc<AsyncActivation<FSharpOption<PdfDocument>>, AsyncReturn>
	{
		public FSharpOption<PdfDocument> value;

		internal OptionalPdfDocumentSuccess(FSharpOption<PdfDocument> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<PdfDocument>> ctxt)
		{
			return AsyncActivation<FSharpOption<PdfDocument>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// PDF error handler: it returns Some for every exception, so the async from LogPdfViewerError
	/// always replaces the failed load.
	/// </summary>
	[Serializable]
	internal sealed class ExceptionToPdfFallback : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<PdfDocument>>>>
	{
		internal ExceptionToPdfFallback()
		{
		}

		public override FSharpOption<FSharpAsync<FSharpOption<PdfDocument>>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<FSharpOption<PdfDocument>>>.Some(MiscBeforeDb.LogPdfViewerError(x));
		}

		/// <summary>
		/// The class has no fields, so one shared instance serves every call.
		/// </summary>
		internal static readonly ExceptionToPdfFallback Instance = new ExceptionToPdfFallback();
	}

	/// <summary>
	/// Guards a document-loading computation so that its exceptions go to ExceptionToPdfFallback.
	/// </summary>
	[Serializable]
	internal sealed class PdfTryWithAsync : FSharpFunc<AsyncActivation<FSharpOption<PdfDocument>>, AsyncReturn>
	{
		public FSharpAsync<FSharpOption<PdfDocument>> computation;

		internal PdfTryWithAsync(FSharpAsync<FSharpOption<PdfDocument>> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<PdfDocument>> ctxt)
		{
			return AsyncPrimitives.TryWith<FSharpOption<PdfDocument>>(ctxt, computation, ExceptionToPdfFallback.Instance);
		}
	}

	[Serializable]
	internal sealed partial class DeferredDocumentOpen : FSharpFunc<Unit, FSharpAsync<FSharpOption<PdfDocument>>>
	{
		/// <summary>
		/// Entry whose document this deferred step opens; it is kept until Invoke runs.
		/// </summary>
		public fileInDbFormat FileEntry;

		internal DeferredDocumentOpen(fileInDbFormat fileEntry)
		{
			this.FileEntry = fileEntry;
		}
	}
}
