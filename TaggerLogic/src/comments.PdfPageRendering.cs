/*
 * Builds the F# async computation that turns an optional PDF document into an optional list of
 * page bitmaps. A bind step waits for the document option. When the option is absent the result is
 * None. Otherwise up to the first ten pages are walked inside a try-finally that disposes the
 * document. Each page runs in its own try-with whose handler logs the error and lets the loop
 * continue, and every page step shares one mutable BitmapSource list that is copied into an F#
 * list after the loop. A separate path wraps a single MagickImage as a one-element list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Media.Imaging;
using ImageMagick;
using PdfiumViewer;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class comments
{
    internal sealed partial class RenderPdfPage : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Width-to-height ratio scaled by 1000 so it survives as an integer. For example, a
            // 612 by 792 page gives 772.72…, which Convert.ToInt32 rounds to 773. A zero height
            // makes the value infinite or NaN, Convert.ToInt32 then throws, and the enclosing
            // try-with catches it.
            float num = pagesize0.Width * 1000f / pagesize0.Height;
            int num2 = Convert.ToInt32(num);
            // The render step gets the document, shared list, page index and ratio only after this
            // computation completes.
            FSharpAsync<Unit> computation1 = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new comments.RenderThumbnailStep(Document, list, PageIndex, num2);
            return AsyncPrimitives.MakeAsync<Unit>(new comments.BindThumbnailStep(computation1, binder));
        }
    }

    /// <summary>
    /// Exception filter for the per-page try-with. It returns Some for every exception, so no error
    /// is rethrown. The handler computation from LogPdfErrorAndContinue runs in place of the failed
    /// page, and the loop moves on to the next index.
    /// </summary>
    [Serializable]
    internal sealed class ErrorToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ErrorToOption()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(comments.LogPdfErrorAndContinue(x));
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every page.
        /// </summary>
        internal static readonly comments.ErrorToOption Instance = new comments.ErrorToOption();
    }

    /// <summary>
    /// Runs one page's delayed computation with ErrorToOption as the handler, which confines a
    /// failure to that page.
    /// </summary>
    [Serializable]
    internal sealed class TryWithBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal TryWithBody(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, comments.ErrorToOption.Instance);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
    }

    /// <summary>
    /// Body of the for loop over page indices. It captures the document and the single list that
    /// every iteration's render step receives.
    /// </summary>
    [Serializable]
    internal sealed class PageLoopBody : FSharpFunc<int, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal PageLoopBody(PdfDocument Document, List<BitmapSource> list)
        {
            this.Document = Document;
            this.list = list;
        }

        public override FSharpAsync<Unit> Invoke(int i)
        {
            // The index is always below PageSizes.Count, because the loop range stops at the page
            // cap minus one.
            SizeF size = Document.PageSizes[i];
            // Delay keeps the page work from starting until the try-with activates it, so
            // exceptions thrown while computing the ratio are caught too.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new comments.RenderPdfPage(Document, list, i, size));
            return AsyncPrimitives.MakeAsync<Unit>(new comments.TryWithBody(computation));
        }

        public PdfDocument Document;
        public List<BitmapSource> list;
    }

    /// <summary>
    /// Completes the activation with a value fixed at construction. ListPages uses it to return its
    /// snapshot.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResult : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessResult(FSharpOption<FSharpList<BitmapSource>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>.Success(ctxt, value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpList<BitmapSource>> value;
    }

    /// <summary>
    /// Runs only after the page loop, since it is the second half of the bind in LoadFirstTenPages.
    /// </summary>
    [Serializable]
    internal sealed class ListPages : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
    {
        [DebuggerNonUserCode]
        internal ListPages(List<BitmapSource> list)
        {
            this.list = list;
        }

        public override FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> Invoke(Unit unitVar)
        {
            // Copies the mutable list into a new immutable F# list in the same order. With zero
            // pages the result is Some of an empty list, not None.
            FSharpList<BitmapSource> value = SeqModule.ToList<BitmapSource>(list);
            FSharpOption<FSharpList<BitmapSource>> some = FSharpOption<FSharpList<BitmapSource>>.Some(value);
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.SuccessResult(some));
        }

        public List<BitmapSource> list;
    }

    /// <summary>
    /// Continuation for the bind. It ignores the unit from the loop and returns the delayed listing
    /// computation, whose body only runs once it is started after the loop.
    /// </summary>
    [Serializable]
    internal sealed class ComputationHolder : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
    {
        [DebuggerNonUserCode]
        internal ComputationHolder(FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> Invoke(Unit unitVar0)
        {
            return computation2;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation2;
    }

    /// <summary>
    /// Sequences computation1 before part2. If the page loop fails outside its per-page handlers,
    /// part2 is never called.
    /// </summary>
    [Serializable]
    internal sealed class BindStep : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<FSharpList<BitmapSource>>, Unit>(ctxt, computation1, part2);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> part2;
    }

    /// <summary>
    /// Renders at most ten pages into a fresh list, then returns that list as Some.
    /// </summary>
    [Serializable]
    internal sealed class LoadFirstTenPages : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
    {
        [DebuggerNonUserCode]
        internal LoadFirstTenPages(PdfDocument Document)
        {
            this.Document = Document;
        }

        public override FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> Invoke(Unit unitVar)
        {
            // Caps the count at ten. A 3-page file gives 3, a 40-page file gives 10 and an empty
            // one gives 0.
            int num = (Document.PageSizes.Count > 10) ? 10 : Document.PageSizes.Count;
            // Created on each invocation, so each run fills its own list rather than appending to
            // an earlier one.
            List<BitmapSource> list = new List<BitmapSource>();
            // RangeInt32(0, 1, num - 1) is inclusive. num 3 yields 0, 1 and 2, and num 0 yields an
            // empty range, so the loop body never runs.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, num - 1), new comments.PageLoopBody(Document, list));
            FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpList<BitmapSource>>>(new comments.ListPages(list));
            FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> part2 = new comments.ComputationHolder(computation2);
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.BindStep(computation1, part2));
        }

        public PdfDocument Document;
    }

    /// <summary>
    /// Compensation for the try-finally, which hands the document to myLog.disposeSafe. Returning
    /// null is how the F# unit value is represented.
    /// </summary>
    [Serializable]
    internal sealed class DisposeDocument : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal DisposeDocument(PdfDocument Document)
        {
            this.Document = Document;
        }

        public override Unit Invoke(Unit unitVar)
        {
            myLog.disposeSafe(Document);
            return null;
        }

        public PdfDocument Document;
    }

    /// <summary>
    /// Runs compensation after computation whether it returns normally or throws, so the document
    /// is released once the page work ends on either path.
    /// </summary>
    [Serializable]
    internal sealed class FinallyStep : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal FinallyStep(FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
        {
            return AsyncPrimitives.TryFinally<FSharpOption<FSharpList<BitmapSource>>>(ctxt, computation, compensation);
        }

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> compensation;
    }

    /// <summary>
    /// Continuation that receives the loaded document option and picks between the empty result and
    /// the page-loading path.
    /// </summary>
    [Serializable]
    internal sealed class NullableDocumentStart : FSharpFunc<FSharpOption<PdfDocument>, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
    {
        [DebuggerNonUserCode]
        internal NullableDocumentStart()
        {
        }

        public override FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> Invoke(FSharpOption<PdfDocument> vi)
        {
            // F# represents None as null, so this is the no-document case. It yields a None result
            // and builds no finally or page logic.
            if (vi == null)
            {
                FSharpOption<FSharpList<BitmapSource>> value = null;
                return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.BitmapListResult(value));
            }
            PdfDocument value2 = vi.Value;
            FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpList<BitmapSource>>>(new comments.LoadFirstTenPages(value2));
            // Disposal wraps the whole load rather than each page, so the document stays open
            // across every page's render step and is released once.
            FSharpFunc<Unit, Unit> compensation = new comments.DisposeDocument(value2);
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.FinallyStep(computation1, compensation));
        }

        internal static readonly comments.NullableDocumentStart Instance = new comments.NullableDocumentStart();
    }

    /// <summary>
    /// First bind of the pipeline. It waits for the document option, then passes it to binder,
    /// whose computation produces the final result.
    /// </summary>
    [Serializable]
    internal sealed class BindDocumentStep : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindDocumentStep(FSharpAsync<FSharpOption<PdfDocument>> computation, FSharpFunc<FSharpOption<PdfDocument>, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<FSharpList<BitmapSource>>, FSharpOption<PdfDocument>>(ctxt, computation, binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<PdfDocument>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<PdfDocument>, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder;
    }

    /// <summary>
    /// Completes the activation with the fixed one-element list built by BitmapFromImage.
    /// </summary>
    [Serializable]
    internal sealed class SuccessOneList : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessOneList(FSharpOption<FSharpList<BitmapSource>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>.Success(ctxt, value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpList<BitmapSource>> value;
    }

    /// <summary>
    /// Takes ownership of the image, which it disposes after converting it.
    /// </summary>
    [Serializable]
    internal sealed class BitmapFromImage : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
    {
        [DebuggerNonUserCode]
        internal BitmapFromImage(MagickImage Image)
        {
            this.Image = Image;
        }

        public override FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> Invoke(Unit _arg8)
        {
            // The conversion has to run before disposeSafe below, because the image data is no
            // longer available once it is disposed.
            BitmapSource bitmapSource = this.Image.ToBitmapSource();
            myLog.disposeSafe(this.Image);
            // Wraps the single bitmap as a one-element list, so callers get the same Some-of-list
            // shape as the PDF path.
            FSharpList<BitmapSource> list = FSharpList<BitmapSource>.Cons(bitmapSource, FSharpList<BitmapSource>.Empty);
            FSharpOption<FSharpList<BitmapSource>> some = FSharpOption<FSharpList<BitmapSource>>.Some(list);
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.SuccessOneList(some));
        }

        public MagickImage Image;
    }

    [Serializable]
    internal sealed partial class BindAsyncPages : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
    {
        /// <summary>
        /// Computation run first; its unit result is passed to binder to produce the bitmap list
        /// option.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder;
    }
}
