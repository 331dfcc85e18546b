/*
 * Loads a file's preview pages as an F# async built by hand and fills a WPF panel with them. Each
 * class is an FSharpFunc whose Invoke either returns a new FSharpAsync or runs one step against an
 * AsyncActivation continuation. LoadBitmapsFromFile runs Tabbles_decl.bg first, then
 * LoadPagesFromFile picks a loader. Names ending in ".pdf" or ".ai" take a PdfDocument path, and
 * every other name takes an ImageMagick path wrapped in a try-with whose handler accepts every
 * exception; both paths yield an option of a BitmapSource list. The remaining classes act on a
 * DockPanel and a ScrollViewer: they choose children, remove children or add docked page images,
 * add a note when there is more than one page, and scroll to the top.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using TaggerLibCSharp;

public static partial class comments
{
  internal sealed partial class BindAsyncPages : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
  {
    /// <summary>
    /// Holds a unit computation and a continuation; Invoke chains them with AsyncPrimitives.Bind,
    /// so the binder starts only after the computation completes, and the binder's result becomes
    /// this async's result.
    /// </summary>
    [DebuggerNonUserCode]
    internal BindAsyncPages(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<FSharpList<BitmapSource>>, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Delayed body of the ImageMagick branch: it opens the file as a MagickImage, then runs
  /// Tabbles_decl.disp and passes the image to BitmapFromImage to produce the page list.
  /// </summary>
  [Serializable]
  internal sealed class LoadMagickPages : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
  {
    [DebuggerNonUserCode]
    internal LoadMagickPages(Tabbles_decl.fileInDbFormat file)
    {
      this.file = file;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<System.Windows.Media.Imaging.BitmapSource>>> Invoke(Microsoft.FSharp.Core.Unit unitVar3)
    {
      // The image is created only when the delayed computation runs, after TryLoadPages has
      // installed its handler, not when the chain of steps is assembled.
      ImageMagick.MagickImage image = new ImageMagick.MagickImage(this.file.fiPath);
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder = new comments.BitmapFromImage(image);
      return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.BindAsyncPages(computation, binder));
    }

    public Tabbles_decl.fileInDbFormat file;
  }

  /// <summary>
  /// Async that does no work: Invoke passes the stored option straight to the success continuation,
  /// so the caller receives the value as it is, None included.
  /// </summary>
  [Serializable]
  internal sealed class ImageMagickFallbackAsync : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ImageMagickFallbackAsync(FSharpOption<FSharpList<BitmapSource>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
    {
      return AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>.Success(ctxt, this.value);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<FSharpList<BitmapSource>> value;
  }

  /// <summary>
  /// Exception handler for TryLoadPages. It returns Some for every exception, so TryWith never
  /// rethrows the original exception and instead continues with the async from
  /// comments.HandleImageMagickError.
  /// </summary>
  [Serializable]
  internal sealed class IgnoreLoadError : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>>
  {
    [DebuggerNonUserCode]
    internal IgnoreLoadError()
    {
    }

    public override FSharpOption<FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> Invoke(Exception x)
    {
      return FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<System.Windows.Media.Imaging.BitmapSource>>>>.Some(comments.HandleImageMagickError(x));
    }

    /// <summary>
    /// A single shared instance serves every load because the handler keeps no state.
    /// </summary>
    internal static readonly comments.IgnoreLoadError Instance = new comments.IgnoreLoadError();
  }

  /// <summary>
  /// Wraps the ImageMagick computation in AsyncPrimitives.TryWith with IgnoreLoadError, so the
  /// handler covers exceptions raised while that computation runs, including those from its delayed
  /// body.
  /// </summary>
  [Serializable]
  internal sealed class TryLoadPages : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal TryLoadPages(FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
    {
      return AsyncPrimitives.TryWith<FSharpOption<FSharpList<BitmapSource>>>(ctxt, this.computation, comments.IgnoreLoadError.Instance);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation;
  }

  /// <summary>
  /// Chooses the loader by file extension when its async is invoked, which happens after the
  /// background step in LoadBitmapsFromFile.
  /// </summary>
  [Serializable]
  internal sealed class LoadPagesFromFile : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
  {
    [DebuggerNonUserCode]
    internal LoadPagesFromFile(Tabbles_decl.fileInDbFormat file)
    {
      this.file = file;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<System.Windows.Media.Imaging.BitmapSource>>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      FSharpAsync<FSharpOption<PdfiumViewer.PdfDocument>> computation;
      
      // The whole path is lower-cased first, so "Scan.PDF" or "logo.Ai" take the PDF branch, while
      // "x.pdf.bak", any other extension, or no extension goes to ImageMagick.
      if (this.file.fiPath.ToLowerInvariant().EndsWith(".pdf") || this.file.fiPath.ToLowerInvariant().EndsWith(".ai"))
      {
        // The document load is delayed and wrapped by Misc0.tryFinallyDisp, and BindDocumentStep
        // then passes the resulting optional PdfDocument to NullableDocumentStart.
        computation = Misc0.tryFinallyDisp<FSharpOption<PdfiumViewer.PdfDocument>>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<PdfiumViewer.PdfDocument>>(new comments.LoadDocumentAsync(this.file)));
        FSharpFunc<FSharpOption<PdfiumViewer.PdfDocument>, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder = comments.NullableDocumentStart.Instance;
        return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.BindDocumentStep(computation, binder));
      }

      
      
      // Unlike the PDF branch, this path is guarded by a try-with instead of tryFinallyDisp.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<System.Windows.Media.Imaging.BitmapSource>>> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<System.Windows.Media.Imaging.BitmapSource>>>(new comments.LoadMagickPages(this.file));
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<System.Windows.Media.Imaging.BitmapSource>>>(new comments.TryLoadPages(computation2));
    }

    public Tabbles_decl.fileInDbFormat file;
  }

  /// <summary>
  /// Same shape as BindAsyncPages: runs a unit computation, then the binder, and completes with the
  /// binder's result.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitThen : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<BitmapSource>>>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal BindUnitThen(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<BitmapSource>>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<FSharpList<BitmapSource>>, Unit>(ctxt, this.computation, this.binder);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder;
  }

  /// <summary>
  /// Entry closure for loading a file's preview pages. Its async runs Tabbles_decl.bg first and
  /// only then invokes LoadPagesFromFile, so the extension check and the load itself come after
  /// that step.
  /// </summary>
  [Serializable]
  internal sealed class LoadBitmapsFromFile : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>>
  {
    [DebuggerNonUserCode]
    internal LoadBitmapsFromFile(Tabbles_decl.fileInDbFormat file)
    {
      this.file = file;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<System.Windows.Media.Imaging.BitmapSource>>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<BitmapSource>>>> binder = new comments.LoadPagesFromFile(this.file);
      return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<BitmapSource>>>(new comments.BindUnitThen(computation, binder));
    }

    public Tabbles_decl.fileInDbFormat file;
  }

  /// <summary>
  /// Chooser over DockPanel children that yields each Image and each TextBlock, except one
  /// TextBlock that is to stay.
  /// </summary>
  [Serializable]
  internal sealed class KeepTextFilter : FSharpFunc<object, FSharpOption<UIElement>>
  {
    [DebuggerNonUserCode]
    internal KeepTextFilter(FSharpOption<TextBlock> txtToNeverRemoveFromDp)
    {
      this.txtToNeverRemoveFromDp = txtToNeverRemoveFromDp;
    }

    public override FSharpOption<UIElement> Invoke(object child)
    {
      Image image;
      TextBlock txtOrImg;
      

      
      if (child is Image)
      {
        image = (Image)child;
        return FSharpOption<UIElement>.Some((UIElement)image);
      }

      if (child is TextBlock)
      {
        txtOrImg = (TextBlock)child;
        // F# represents None as null, so when no TextBlock is given, every TextBlock is returned.
        if (this.txtToNeverRemoveFromDp == null)
        {
          return FSharpOption<UIElement>.Some((UIElement)txtOrImg);
        }

        FSharpOption<TextBlock> txtToNeverRemoveFromDp = this.txtToNeverRemoveFromDp;
        TextBlock y = txtToNeverRemoveFromDp.Value;
        // TextBlock inherits DependencyObject's sealed reference equality, so only that exact
        // instance is skipped; another TextBlock with the same text is still returned.
        if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<TextBlock>((TextBlock)txtOrImg, y))
        {
          return null;
        }

        return FSharpOption<UIElement>.Some((UIElement)txtOrImg);
      }

      
      // A child that is neither an Image nor a TextBlock yields None.
      return null;
    }

    public FSharpOption<TextBlock> txtToNeverRemoveFromDp;
  }

  /// <summary>
  /// Invoke removes the given child from the captured DockPanel at once and returns an async that
  /// does nothing when run.
  /// </summary>
  [Serializable]
  internal sealed class RemoveChildElement : FSharpFunc<UIElement, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal RemoveChildElement(DockPanel dp)
    {
      this.dp = dp;
    }

    public override FSharpAsync<Unit> Invoke(UIElement ch)
    {
      this.dp.Children.Remove((UIElement)ch);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    public DockPanel dp;
  }

  /// <summary>
  /// Invoke wraps one page bitmap in a new Image, docks it to the top, appends it to the panel and
  /// returns an async that does nothing.
  /// </summary>
  [Serializable]
  internal sealed class AddPageImage : FSharpFunc<BitmapSource, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AddPageImage(DockPanel dp)
    {
      this.dp = dp;
    }

    public override FSharpAsync<Unit> Invoke(BitmapSource bs0)
    {
      Image image = new Image();
      image.Source = bs0;
      // Because each appended child is docked to the top, pages stack downwards in the order they
      // are added: page 1 above page 2, and so on.
      DockPanel.SetDock((UIElement)image, Dock.Top);
      int index = this.dp.Children.Add((UIElement)image);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    public DockPanel dp;
  }

  /// <summary>
  /// Delayed body that scrolls the captured ScrollViewer to its top when the async runs.
  /// </summary>
  [Serializable]
  internal sealed class ScrollToTopAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ScrollToTopAction(ScrollViewer sv)
    {
      this.sv = sv;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar4)
    {
      this.sv.ScrollToTop();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    public ScrollViewer sv;
  }

  /// <summary>
  /// Ignores its unit argument and returns the stored async, so a ready computation can serve as
  /// the second part of a Bind.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnComputation2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      return this.computation2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
  }

  /// <summary>
  /// Runs computation1, then the async that part2 returns, and completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SequenceUnitAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
  }

  /// <summary>
  /// Builds the async for the preview header: when the list holds more than one bitmap it adds a
  /// gray note first, then it scrolls to the top.
  /// </summary>
  [Serializable]
  internal sealed class PopulatePreview : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal PopulatePreview(DockPanel dp, ScrollViewer sv, FSharpList<BitmapSource> bs)
    {
      this.dp = dp;
      this.sv = sv;
      this.bs = bs;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      
      TextBlock textBlock;
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      // Count walks the F# list through IEnumerable. With 3 pages the note is added; with 1 or 0
      // pages it is not.
      if (this.bs.Count<BitmapSource>() > 1)
      {
        textBlock = new TextBlock();
        // RGB 144, 144, 144 is a mid gray.
        textBlock.Foreground = (Brush)new SolidColorBrush(Color.FromRgb(144, 144, 144));
        textBlock.Margin = new Thickness(20.0, 20.0, 20.0, 20.0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        // The note's text is a resource string passed through Tabbles_decl.sd.
        textBlock.Text = Tabbles_decl.sd(Resource1.thisIsAPreviewOfTheFirstNPages);
        DockPanel.SetDock((UIElement)textBlock, (Dock.Top));
        // The TextBlock is added while Invoke runs, not when the returned async runs, so both
        // branches leave only an empty async as the first part.
        int num = this.dp.Children.Add((UIElement)textBlock);
        computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      FSharpAsync<Unit> computation1_1 = computation1;
      // The scroll is delayed so that it takes place when the async runs, after the first part
      // completes.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new comments.ScrollToTopAction(this.sv));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new comments.ReturnComputation2(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new comments.SequenceUnitAsync(computation1_1, part2));
    }

    public DockPanel dp;
    public ScrollViewer sv;
    public FSharpList<BitmapSource> bs;
  }

  /// <summary>
  /// Same as ReturnComputation2: a binder that ignores its unit argument and returns the stored
  /// computation.
  /// </summary>
  [Serializable]
  internal sealed class DelayedPreview : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal DelayedPreview(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      return this.computation2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
  }

  [Serializable]
  internal sealed partial class BindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// The first unit step of BindStep2 and the binder that supplies its follow-up step.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
  }
}
