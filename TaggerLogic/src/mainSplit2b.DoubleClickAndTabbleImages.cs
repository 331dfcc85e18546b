/*
 * Turns a double-click on a file-panel item into the matching action, and builds small icon images
 * for tabble placeholders. DoubleClickedIfiBody looks at the item's ifi_ct case. It either runs a
 * command line, opens a URL, or passes a one-file list through mainSplit1.wrapper_file_inesistenti
 * to OpenFileContinuation. OpenFileContinuation then enters a directory, or opens the file and
 * afterwards clears and redoes the panel selection. The async classes are closures that chain
 * those steps with AsyncPrimitives.Bind. The image classes render a tabble visual to a frozen
 * bitmap, cache it in FilePanel.bmpCache under its phTabble key, and pass curried width/height
 * factories through thin adaptors.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainSplit2b
{
  internal sealed partial class ClearSelectionThenOpen : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The selection list is emptied before the preview panel is cleared and the item is selected
      // again. SelectAndHighlightAsync therefore starts from an empty selection rather than adding
      // to the old one.
      FilePanel.selected_cts = FSharpList<ctInDbFormat>.Empty;
      FSharpAsync<Unit> computation = Misc0.clearPreviewSidePanel(FilePanel);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit2b.SelectAndHighlightAsync(FileItem, FilePanel);
      // BindSelectAsync runs the preview-clearing computation first. It then hands its unit result
      // to the select-and-highlight binder, so highlighting only happens after the side panel is
      // cleared.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2b.BindSelectAsync(computation, binder));
    }
  }

  /// <summary>
  /// Binder that ignores its unit argument and returns the async it was built with. It lets an
  /// already-built computation be used as the second half of a bind.
  /// </summary>
  [Serializable]
  internal sealed class DeferredComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal DeferredComputation(FSharpAsync<Unit> computation2)
      : base()
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      // The same FSharpAsync instance is returned on every call. The caller builds it with Delay,
      // so its body still runs anew each time it is started.
      return this.computation2;
    }
  }

  /// <summary>
  /// Async step that runs computation1 and, once it completes, feeds its unit result to part2. Used
  /// to sequence file opening before the selection update.
  /// </summary>
  [Serializable]
  internal sealed class SequencedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequencedAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
      : base()
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Async body run after the target file list has been resolved. It either enters a directory or
  /// opens a file and then refreshes the selection.
  /// </summary>
  [Serializable]
  internal sealed class OpenFileOrDirectory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public i_file_item FileItem;

    public wnd_file_panel FilePanel;

    public FSharpOption<MouseButtonEventArgs> MouseArgs;

    public userData uid;

    public fileInDbFormat File;

    public FSharpList<fileInDbFormat> filesFullPaths;

    [DebuggerNonUserCode]
    internal OpenFileOrDirectory(i_file_item ifi, wnd_file_panel fp, FSharpOption<MouseButtonEventArgs> mea, userData uid, fileInDbFormat f, FSharpList<fileInDbFormat> filesFullPaths)
      : base()
    {
      this.FileItem = ifi;
      this.FilePanel = fp;
      this.MouseArgs = mea;
      this.uid = uid;
      this.File = f;
      this.filesFullPaths = filesFullPaths;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Head requires filesFullPaths to be non-empty; it throws on an empty list. Only the first
      // entry is used for the path, while the directory test below reads this.File.
      fileInDbFormat fileInDbFormat = this.filesFullPaths.Head;
      if (this.File.fiIsDir)
      {
        // A null MouseArgs is F#'s None, which gives a None position. Otherwise the point is the
        // click position relative to the panel, moved 50 units left: a click at (200, 80) yields
        // (150, 80).
        FSharpOption<Point> p = (object) this.MouseArgs == null ? (FSharpOption<Point>) null : new FSharpOption<Point>(new Point(this.MouseArgs.Value.GetPosition((IInputElement) this.FilePanel).X - 50.0, this.MouseArgs.Value.GetPosition((IInputElement) this.FilePanel).Y));
        // ReturnUnitAsync2 is bound after enterDirectory so the whole expression yields unit,
        // whatever enterDirectory completes with.
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2b.BindAsync(mainSplit2b.enterDirectory(fileInDbFormat.fiPath, this.FilePanel, p, this.uid), mainSplit2b.ReturnUnitAsync2.Instance));
      }
      // Delay wraps the open action so nothing starts until the sequence runs it.
      // TryWithFallbackAsync wraps only this opening step, not the selection update that follows.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2b.OpenFileProcessAction(fileInDbFormat));
      FSharpAsync<Unit> computation1 = AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2b.TryWithFallbackAsync(computation2));
      // computation2 is reused here: it now holds the delayed clear-selection-then-select step,
      // which becomes the second half of the sequence.
      computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2b.ClearSelectionThenOpen(this.FileItem, this.FilePanel));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2b.DeferredComputation(computation2);
      // The file is opened first, and only after that step completes is the selection cleared and
      // the item selected and highlighted again.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2b.SequencedAsyncStep(computation1, part2));
    }
  }

  /// <summary>
  /// Continuation handed to wrapper_file_inesistenti as its ifFalse argument. It receives a list of
  /// fileInDbFormat and defers all work into OpenFileOrDirectory.
  /// </summary>
  [Serializable]
  internal sealed class OpenFileContinuation : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
  {
    public i_file_item FileItem;

    public wnd_file_panel FilePanel;

    public FSharpOption<MouseButtonEventArgs> MouseArgs;

    public userData uid;

    public fileInDbFormat File;

    [DebuggerNonUserCode]
    internal OpenFileContinuation(i_file_item ifi, wnd_file_panel fp, FSharpOption<MouseButtonEventArgs> mea, userData uid, fileInDbFormat f)
      : base()
    {
      this.FileItem = ifi;
      this.FilePanel = fp;
      this.MouseArgs = mea;
      this.uid = uid;
      this.File = f;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> filesFullPaths)
    {
      // The captured item, panel, mouse arguments, uid and file are copied into a fresh
      // OpenFileOrDirectory with the list received here. Delay postpones the work until the async
      // is started.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2b.OpenFileOrDirectory(this.FileItem, this.FilePanel, this.MouseArgs, this.uid, this.File, filesFullPaths));
    }
  }

  /// <summary>
  /// Async body that completes at once with unit. It carries no state, so the single shared
  /// SuccessInstance is reused.
  /// </summary>
  [Serializable]
  internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SuccessContinuation()
      : base()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Unit is represented as null, so the success value passed on is a null reference cast to
      // Unit.
      return AsyncActivation<Unit>.Success(ctxt, (Unit) (object) null);
    }

    internal static readonly mainSplit2b.SuccessContinuation SuccessInstance = new mainSplit2b.SuccessContinuation();
  }

  /// <summary>
  /// Binder that discards its unit input and finishes immediately. It closes a chain whose result
  /// is not needed.
  /// </summary>
  [Serializable]
  internal sealed class EmptyAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal EmptyAsyncStep()
      : base()
    {
    }

    /// <summary>
    /// Each call returns a new MakeAsync wrapper, but all of them share the one SuccessContinuation
    /// instance.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg7)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit2b.SuccessContinuation.SuccessInstance);
    }

    internal static readonly mainSplit2b.EmptyAsyncStep EmptyInstance = new mainSplit2b.EmptyAsyncStep();
  }

  /// <summary>
  /// Same shape as SequencedAsyncStep. It runs computation and then passes its unit result to
  /// binder; DoubleClickedIfiBody uses it to end with EmptyAsyncStep.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindAsyncStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Async body for a double-click on a file-panel item. It chooses the action from the case of the
  /// item's ifi_ct value.
  /// </summary>
  [Serializable]
  internal sealed class DoubleClickedIfiBody : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public i_file_item FileItem;

    public wnd_file_panel FilePanel;

    public FSharpOption<MouseButtonEventArgs> MouseArgs;

    public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles;

    public userData uid;

    [DebuggerNonUserCode]
    internal DoubleClickedIfiBody(i_file_item ifi, wnd_file_panel fp, FSharpOption<MouseButtonEventArgs> mea, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles, userData uid)
      : base()
    {
      this.FileItem = ifi;
      this.FilePanel = fp;
      this.MouseArgs = mea;
      this.showDialogWhichDisplaysAndSolvesShadowFiles = showDialogWhichDisplaysAndSolvesShadowFiles;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ctInDbFormat ifi_ct = this.FileItem.ifi_ct;
      ctInDbFormat ctInDbFormat = ifi_ct;
      // CtGen items run through RunCommandLineAction. Only that action is inside
      // TryWithCatchAsync, so the other branches are not affected by that wrapper.
      if (ctInDbFormat is ctInDbFormat.CtGen)
      {
        logicalGeneric logicalGeneric = ((ctInDbFormat.CtGen) ifi_ct).Item;
        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2b.RunCommandLineAction(logicalGeneric));
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2b.TryWithCatchAsync(computation));
      }
      // Every case that is neither CtGen nor CtFile is cast to CtUrl. A value of any other case
      // would make this cast throw InvalidCastException.
      if (!(ctInDbFormat is ctInDbFormat.CtFile))
      {
        logicalUrl logicalUrl = ((ctInDbFormat.CtUrl) ifi_ct).Item;
        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2b.OpenUrlInBrowserAction(logicalUrl));
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2b.TryWithAsync(computation));
      }
      fileInDbFormat fileInDbFormat = ((ctInDbFormat.CtFile) ifi_ct).Item;
      // Nothing in the panel is changed yet. The open-or-enter continuation is only built here and
      // is run later by wrapper_file_inesistenti through ifFalse.
      FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> ifFalse = (FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>) new mainSplit2b.OpenFileContinuation(this.FileItem, this.FilePanel, this.MouseArgs, this.uid, fileInDbFormat);
      // wrapper_file_inesistenti gets the panel as Some, a list holding just this file, the
      // continuation and the shadow-files dialog function. Its async is the first half of the bind
      // below.
      FSharpAsync<Unit> computation1 = mainSplit1.wrapper_file_inesistenti(new FSharpOption<wnd_file_panel>(this.FilePanel), FSharpList<fileInDbFormat>.Cons(fileInDbFormat, FSharpList<fileInDbFormat>.Empty), ifFalse, this.showDialogWhichDisplaysAndSolvesShadowFiles);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2b.EmptyAsyncStep.EmptyInstance;
      // Binding to EmptyAsyncStep makes the result of the wrapper call end in a plain unit
      // completion.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2b.BindAsyncStep3(computation1, binder));
    }
  }

  /// <summary>
  /// Predicate that picks the TabbleSelection whose sa_ak equals the captured placeholder key,
  /// using F#'s generic structural equality rather than reference equality.
  /// </summary>
  [Serializable]
  internal sealed class MatchesPlaceholder : FSharpFunc<TabbleSelection, bool>
  {
    public phTabble PlaceholderKey;

    [DebuggerNonUserCode]
    internal MatchesPlaceholder(phTabble ak)
      : base()
    {
      this.PlaceholderKey = ak;
    }

    public override bool Invoke(TabbleSelection selection)
    {
      return selection.sa_ak.Equals((object) this.PlaceholderKey, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Renders a tabble visual at a given width and height. It stores the bitmap in the panel cache
  /// and returns a 16×16 Image showing it.
  /// </summary>
  [Serializable]
  internal sealed class TabbleImageBuilder : OptimizedClosures.FSharpFunc<double, double, Image>
  {
    public wnd_file_panel FilePanel;

    public phTabble PlaceholderKey;

    public UIElement ball;

    [DebuggerNonUserCode]
    internal TabbleImageBuilder(wnd_file_panel fp, phTabble ak, UIElement ball)
      : base()
    {
      this.FilePanel = fp;
      this.PlaceholderKey = ak;
      this.ball = ball;
    }

    public override Image Invoke(double wt, double ht)
    {
      // Measure and Arrange give the element a layout size before rendering. An element that has
      // not been arranged renders as empty.
      this.ball.Measure(new Size(wt, ht));
      this.ball.Arrange(new Rect(0.0, 0.0, wt, ht));
      // The casts to int drop the fraction, so wt = 20.7 gives a 20-pixel-wide bitmap. At 100 DPI
      // those 20 pixels cover 19.2 device-independent units, which Stretch.Uniform then fits into
      // 16×16.
      RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int) wt, (int) ht, 100.0, 100.0, PixelFormats.Default);
      renderTargetBitmap.Render((Visual) this.ball);
      // Freezing makes the bitmap immutable and usable from any thread. This matters because the
      // same object goes into the shared cache and into the Image.
      renderTargetBitmap.Freeze();
      // The indexer stores the bitmap under this placeholder key and replaces any bitmap already
      // there, so the cache holds the latest rendering for each key.
      this.FilePanel.bmpCache[this.PlaceholderKey] = renderTargetBitmap;
      Image image = new Image();
      ((UIElement) image).IsHitTestVisible = false;
      image.Source = (ImageSource) renderTargetBitmap;
      image.Width = 16.0;
      image.Height = 16.0;
      image.Stretch = Stretch.Uniform;
      return image;
    }
  }

  /// <summary>
  /// Adaptor over the function returned for one width. Calling it with the height forwards that
  /// height to the wrapped function unchanged.
  /// </summary>
  [Serializable]
  internal sealed class SizedImageFunc : FSharpFunc<double, Image>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<double, Image> InnerImageFunc;

    [DebuggerNonUserCode]
    internal SizedImageFunc(FSharpFunc<double, Image> clo2)
      : base()
    {
      this.InnerImageFunc = clo2;
    }

    public override Image Invoke(double arg20)
    {
      return this.InnerImageFunc.Invoke(arg20);
    }
  }

  /// <summary>
  /// Curried adaptor: it takes the first size argument and returns a SizedImageFunc waiting for the
  /// second.
  /// </summary>
  [Serializable]
  internal sealed class CurriedImageFactory1 : FSharpFunc<double, FSharpFunc<double, Image>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<double, FSharpFunc<double, Image>> OuterImageFunc;

    [DebuggerNonUserCode]
    internal CurriedImageFactory1(FSharpFunc<double, FSharpFunc<double, Image>> clo1)
      : base()
    {
      this.OuterImageFunc = clo1;
    }

    public override FSharpFunc<double, Image> Invoke(double arg10)
    {
      // OuterImageFunc here is the factory built by CreateTabbleImageFactory. Applying it to the
      // first size yields a function of the second size.
      FSharpFunc<double, Image> fSharpFunc = this.OuterImageFunc.Invoke(arg10);
      return new mainSplit2b.SizedImageFunc(fSharpFunc);
    }
  }

  /// <summary>
  /// Given a ucTabbleNucleusRound, it builds the curried image factory for the captured panel and
  /// placeholder key.
  /// </summary>
  [Serializable]
  internal sealed class TabbleImageRoundBuilder : FSharpFunc<ucTabbleNucleusRound, FSharpFunc<double, FSharpFunc<double, Image>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public wnd_file_panel FilePanel;

    public phTabble PlaceholderKey;

    [DebuggerNonUserCode]
    internal TabbleImageRoundBuilder(wnd_file_panel fp, phTabble ak)
      : base()
    {
      this.FilePanel = fp;
      this.PlaceholderKey = ak;
    }

    public override FSharpFunc<double, FSharpFunc<double, Image>> Invoke(ucTabbleNucleusRound arg00)
    {
      // The round control is passed straight to CreateTabbleImageFactory together with the panel
      // and key. The result is wrapped so callers apply the two sizes one at a time.
      FSharpFunc<double, FSharpFunc<double, Image>> fSharpFunc = mainSplit2b.CreateTabbleImageFactory(this.FilePanel, this.PlaceholderKey, arg00);
      return new mainSplit2b.CurriedImageFactory1(fSharpFunc);
    }
  }

  /// <summary>
  /// Pass-through wrapper with the same behaviour as SizedImageFunc, used on the folder path below.
  /// </summary>
  [Serializable]
  internal sealed class SizedImageWrapper : FSharpFunc<double, Image>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<double, Image> InnerImageFunc;

    [DebuggerNonUserCode]
    internal SizedImageWrapper(FSharpFunc<double, Image> clo2)
      : base()
    {
      this.InnerImageFunc = clo2;
    }

    public override Image Invoke(double arg20)
    {
      return this.InnerImageFunc.Invoke(arg20);
    }
  }

  /// <summary>
  /// Curried adaptor for the folder path: it applies the first size and wraps the resulting
  /// function in SizedImageWrapper.
  /// </summary>
  [Serializable]
  internal sealed class CurriedImageFactory2 : FSharpFunc<double, FSharpFunc<double, Image>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<double, FSharpFunc<double, Image>> OuterImageFunc;

    [DebuggerNonUserCode]
    internal CurriedImageFactory2(FSharpFunc<double, FSharpFunc<double, Image>> clo1)
      : base()
    {
      this.OuterImageFunc = clo1;
    }

    public override FSharpFunc<double, Image> Invoke(double arg10)
    {
      FSharpFunc<double, Image> fSharpFunc = this.OuterImageFunc.Invoke(arg10);
      return new mainSplit2b.SizedImageWrapper(fSharpFunc);
    }
  }

  /// <summary>
  /// Folder counterpart of TabbleImageRoundBuilder. It builds the curried factory from a
  /// ucTabbleNucleusFolder with the same panel and placeholder key.
  /// </summary>
  [Serializable]
  internal sealed class TabbleImageFolderBuilder : FSharpFunc<ucTabbleNucleusFolder, FSharpFunc<double, FSharpFunc<double, Image>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public wnd_file_panel FilePanel;

    public phTabble PlaceholderKey;

    [DebuggerNonUserCode]
    internal TabbleImageFolderBuilder(wnd_file_panel fp, phTabble ak)
      : base()
    {
      this.FilePanel = fp;
      this.PlaceholderKey = ak;
    }

    public override FSharpFunc<double, FSharpFunc<double, Image>> Invoke(ucTabbleNucleusFolder arg00)
    {
      // Same call as the round builder but with the folder control. Both paths therefore share one
      // factory and cache images under the same phTabble key.
      FSharpFunc<double, FSharpFunc<double, Image>> fSharpFunc = mainSplit2b.CreateTabbleImageFactory(this.FilePanel, this.PlaceholderKey, arg00);
      return new mainSplit2b.CurriedImageFactory2(fSharpFunc);
    }
  }

  /// <summary>
  /// Another pass-through wrapper that forwards the size argument to its inner image function and
  /// returns that function's Image.
  /// </summary>
  [Serializable]
  internal sealed class ImageSizeFunc : FSharpFunc<double, Image>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<double, Image> InnerImageFunc;

    [DebuggerNonUserCode]
    internal ImageSizeFunc(FSharpFunc<double, Image> clo2)
      : base()
    {
      this.InnerImageFunc = clo2;
    }

    public override Image Invoke(double arg20)
    {
      return this.InnerImageFunc.Invoke(arg20);
    }
  }
}
