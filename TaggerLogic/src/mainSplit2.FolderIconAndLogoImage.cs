/*
 * Builds, as F# async computations, the small WPF element shown for a folder shortcut: an Image
 * with a drive's icon, a folder image, or a fallback panel. FolderLoadStarter first runs the async
 * from Tabbles_decl.disp and then hands control to FolderIconLoader, which picks a branch by
 * comparing the shortcut's path with its root. Each step is a function object: binder classes
 * chain a first async to a continuation through AsyncPrimitives.Bind, and return classes complete
 * the activation with an element they hold. The drive branch feeds an optional bitmap into
 * BitmapOptionToImageElement. Other wrappers hand back an Image, one after setting the global logo
 * bitmap on it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
  /// <summary>
  /// Runs a unit-valued async and, once it finishes, the continuation that yields the element; the
  /// folder branch of FolderIconLoader uses it to put the empty step ahead of the delayed
  /// FolderImageFactory work.
  /// </summary>
  [Serializable]
  internal sealed class UnitThenElementBinder : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    /// <summary>
    /// First step; only its completion matters, since its value is unit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    /// <summary>
    /// Continuation that produces the final element and completes the same activation the binder
    /// was started with.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2;

    [DebuggerNonUserCode]
    internal UnitThenElementBinder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      // Bind starts computation1 on ctxt and routes its result to part2; errors and cancellation
      // travel through ctxt rather than returning here.
      return AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Completes an activation at once with an element fixed at construction; the drive branch uses
  /// it when an icon bitmap was found.
  /// </summary>
  [Serializable]
  internal sealed class ElementSuccessReturn : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FrameworkElement value;

    [DebuggerNonUserCode]
    internal ElementSuccessReturn(FrameworkElement value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      // Success hands the value to ctxt's success continuation, so the async finishes with no
      // further work.
      return AsyncActivation<FrameworkElement>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Same immediate completion as ElementSuccessReturn; BitmapOptionToImageElement uses it for the
  /// disk panel fallback.
  /// </summary>
  [Serializable]
  internal sealed class ElementValueReturn : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FrameworkElement value;

    [DebuggerNonUserCode]
    internal ElementValueReturn(FrameworkElement value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      return AsyncActivation<FrameworkElement>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Continuation for the drive branch: turns the optional icon into either the shared Image or a
  /// disk panel.
  /// </summary>
  [Serializable]
  internal sealed class BitmapOptionToImageElement : FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<FrameworkElement>>
  {
    /// <summary>
    /// Passed only to DriveNucleusInColor when no icon is available.
    /// </summary>
    public Tabbles_decl.initTabbleElementData dat;
    /// <summary>
    /// Created empty by FolderIconLoader and filled here, so the same instance becomes the result
    /// when an icon exists.
    /// </summary>
    public Image im;

    [DebuggerNonUserCode]
    internal BitmapOptionToImageElement(Tabbles_decl.initTabbleElementData dat, Image im)
    {
      this.dat = dat;
      this.im = im;
    }

    /// <summary>
    /// A null option is F#'s None: no icon was found for the drive. It falls back to a default disk
    /// panel built by DriveNucleusInColor instead of an empty Image.
    /// </summary>
    public override FSharpAsync<FrameworkElement> Invoke(FSharpOption<BitmapSource> q)
    {
      // Some(bitmap) case: the bitmap becomes the Image source and the element is fixed at 16 by
      // 16 device-independent units whatever the bitmap's own size.
      if (q != null)
      {
        BitmapSource v = q.Value;
        this.im.Source = (ImageSource) v;
        this.im.Width = 16.0;
        this.im.Height = 16.0;
        FrameworkElement x1 = (FrameworkElement) this.im;
        return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.ElementSuccessReturn(x1));
      }
      // A new ucTabbleNucleusDisk is built on every None result; nothing is cached between calls.
      ucTabbleNucleusDisk model = new ucTabbleNucleusDisk();
      FrameworkElement x = mainSplit2.DriveNucleusInColor(this.dat, model);
      return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.ElementValueReturn(x));
    }
  }

  /// <summary>
  /// Binds the icon lookup for a drive root to BitmapOptionToImageElement, so the Image is only
  /// filled once the lookup has produced its option.
  /// </summary>
  [Serializable]
  internal sealed class BitmapOptionBinder : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<BitmapSource>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<FrameworkElement>> binder;

    [DebuggerNonUserCode]
    internal BitmapOptionBinder(FSharpAsync<FSharpOption<BitmapSource>> computation, FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<FrameworkElement>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      // The option type is the intermediate value: Bind waits for computation's result and passes
      // it, Some or None, to binder.
      return AsyncPrimitives.Bind<FrameworkElement, FSharpOption<BitmapSource>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Chooses how the folder's element is produced from the shortcut's path and its root, returning
  /// an async that yields that element.
  /// </summary>
  [Serializable]
  internal sealed class FolderIconLoader : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public Tabbles_decl.initTabbleElementData dat;
    public Tabbles_decl.logicalFolderShortcut foldPath;

    [DebuggerNonUserCode]
    internal FolderIconLoader(Tabbles_decl.initTabbleElementData dat, Tabbles_decl.logicalFolderShortcut foldPath)
    {
      this.dat = dat;
      this.foldPath = foldPath;
    }

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
    {
      // A null option here is None, meaning no root could be derived from lfPath.
      FSharpOption<string> pathRootMaybe2 = Misc.getPathRootMaybe2(this.foldPath.lfPath);
      // When no root can be derived from lfPath, the loader skips both icon lookups and completes
      // at once with the PlainFolderNucleus fallback.
      if (pathRootMaybe2 == null)
      {
        FrameworkElement fallback = mainSplit2.PlainFolderNucleus(null);
        return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.ReturnElementResult(fallback));
      }
      string drive = pathRootMaybe2.Value;
      // string.Equals is ordinal and case-sensitive. With a root of "C:\", an lfPath of "C:\" is
      // the drive itself and falls through to the icon lookup below, while "C:\Docs" enters this
      // folder branch; a path differing from its root only in letter case also lands here.
      if (!string.Equals(this.foldPath.lfPath, drive))
      {
        FSharpAsync<Unit> computation1;
        // Checks the global small generic folder icon before the folder image is built; the result
        // of the step is the same empty unit async either way.
        if (Globals.gIconFolderGenericWindowsSmall == null)
        {
          // fail2 receives a message naming the missing global; if it returns, the same empty step
          // is used as in the other case.
          Tabbles_decl.fail2<Unit>("gIconFolderGenericWindowsSmall is null");
          computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
          computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // Delay defers creating the FolderImageFactory work until the bound sequence reaches it,
        // so nothing runs while the async is only being built.
        FSharpAsync<FrameworkElement> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrameworkElement>((FSharpFunc<Unit, FSharpAsync<FrameworkElement>>) new mainSplit2.FolderImageFactory(this.foldPath));
        FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2 = new mainSplit2.ReturnComputation6(computation2);
        return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.UnitThenElementBinder(computation1, part2));
      }
      // The Image is made up front and shared with BitmapOptionToImageElement, which sets its
      // source only when an icon comes back.
      Image im = new Image();
      // Looks up the icon for the root string with three flag arguments passed as true, true,
      // false; the result is an optional bitmap.
      FSharpAsync<FSharpOption<BitmapSource>> computation = Misc0.iconOfPath(drive, true, true, false);
      FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<FrameworkElement>> binder = new mainSplit2.BitmapOptionToImageElement(this.dat, im);
      return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.BitmapOptionBinder(computation, binder));
    }
  }

  /// <summary>
  /// Sequences the unit async from Tabbles_decl.disp before FolderIconLoader, so the loader's
  /// branch choice and Image creation happen only after that step completes.
  /// </summary>
  [Serializable]
  internal sealed class DispatchThenLoader : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder;

    [DebuggerNonUserCode]
    internal DispatchThenLoader(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      // Bind runs computation first and calls binder with its unit result; a failure in the first
      // step skips the loader entirely.
      return AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Entry step for a folder shortcut: builds the dispatch-then-load chain from the element data
  /// and shortcut it holds.
  /// </summary>
  [Serializable]
  internal sealed class FolderLoadStarter : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public Tabbles_decl.initTabbleElementData dat;
    public Tabbles_decl.logicalFolderShortcut foldPath;

    [DebuggerNonUserCode]
    internal FolderLoadStarter(Tabbles_decl.initTabbleElementData dat, Tabbles_decl.logicalFolderShortcut foldPath)
    {
      this.dat = dat;
      this.foldPath = foldPath;
    }

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
    {
      // A fresh disp async is requested on each Invoke, so every run of the returned computation
      // starts with its own dispatch step.
      FSharpAsync<Unit> unit = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2 = new mainSplit2.FolderIconLoader(this.dat, this.foldPath);
      return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.DispatchThenLoader(unit, part2));
    }
  }

  /// <summary>
  /// Continuation that ignores its unit argument and returns the async it was built with, the same
  /// object on every call rather than a new one.
  /// </summary>
  [Serializable]
  internal sealed class StoredElementAsync : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FrameworkElement> computation2;

    [DebuggerNonUserCode]
    internal StoredElementAsync(FSharpAsync<FrameworkElement> computation2) => this.computation2 = computation2;

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Unit-then-element binder with the same behaviour as UnitThenElementBinder: completion of
  /// computation1 triggers part2 on the same activation.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindContinuation4 : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2;

    [DebuggerNonUserCode]
    internal UnitBindContinuation4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      return AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Completes the activation immediately with the element given, used by ImageAsyncWrapper.
  /// </summary>
  [Serializable]
  internal sealed class ImageSuccessReturn : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FrameworkElement value;

    [DebuggerNonUserCode]
    internal ImageSuccessReturn(FrameworkElement value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      return AsyncActivation<FrameworkElement>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Yields its Image as the result without changing it; any source must already be set by whoever
  /// created it.
  /// </summary>
  [Serializable]
  internal sealed class ImageAsyncWrapper : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public Image im;

    [DebuggerNonUserCode]
    internal ImageAsyncWrapper(Image im) => this.im = im;

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
    {
      // The Image is upcast so it fits the FrameworkElement result type shared by all branches.
      FrameworkElement x = (FrameworkElement) this.im;
      return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.ImageSuccessReturn(x));
    }
  }

  /// <summary>
  /// Returns the stored async each time it is called, ignoring the unit argument.
  /// </summary>
  [Serializable]
  internal sealed class StoredElementProvider : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FrameworkElement> computation2;

    [DebuggerNonUserCode]
    internal StoredElementProvider(FSharpAsync<FrameworkElement> computation2) => this.computation2 = computation2;

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Another binder that runs a unit async and then continues with part2 on the same activation.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindSequence : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2;

    [DebuggerNonUserCode]
    internal UnitBindSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      return AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Immediate success with a stored element, used by ImageAsyncProvider.
  /// </summary>
  [Serializable]
  internal sealed class ElementSuccessWrapper : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FrameworkElement value;

    [DebuggerNonUserCode]
    internal ElementSuccessWrapper(FrameworkElement value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      return AsyncActivation<FrameworkElement>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Yields its Image unchanged, like ImageAsyncWrapper, but completes through
  /// ElementSuccessWrapper.
  /// </summary>
  [Serializable]
  internal sealed class ImageAsyncProvider : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public Image im;

    [DebuggerNonUserCode]
    internal ImageAsyncProvider(Image im) => this.im = im;

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
    {
      FrameworkElement x = (FrameworkElement) this.im;
      return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.ElementSuccessWrapper(x));
    }
  }

  /// <summary>
  /// Passes its stored async through on every call; the computation may have started or finished
  /// before, since it is shared rather than rebuilt.
  /// </summary>
  [Serializable]
  internal sealed class ElementAsyncPassthrough : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FrameworkElement> computation2;

    [DebuggerNonUserCode]
    internal ElementAsyncPassthrough(FSharpAsync<FrameworkElement> computation2) => this.computation2 = computation2;

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Unit-then-element binder: part2 runs only after computation1 finishes.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindStep4 : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2;

    [DebuggerNonUserCode]
    internal UnitBindStep4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      return AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Immediate success with the element given; LogoImageAsyncSetter uses it to finish after setting
  /// the logo.
  /// </summary>
  [Serializable]
  internal sealed class ElementSuccessResult : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FrameworkElement value;

    [DebuggerNonUserCode]
    internal ElementSuccessResult(FrameworkElement value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
    {
      return AsyncActivation<FrameworkElement>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Produces its Image showing the global 16-pixel logo bitmap.
  /// </summary>
  [Serializable]
  internal sealed class LogoImageAsyncSetter : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public Image im;

    [DebuggerNonUserCode]
    internal LogoImageAsyncSetter(Image im) => this.im = im;

    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
    {
      // Source is overwritten on every Invoke, replacing whatever the Image showed before;
      // whatever gBitmapTabblesLogo16 holds at that moment is what is shown.
      this.im.Source = (ImageSource) Globals.gBitmapTabblesLogo16;
      FrameworkElement x = (FrameworkElement) this.im;
      return AsyncPrimitives.MakeAsync<FrameworkElement>((FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>) new mainSplit2.ElementSuccessResult(x));
    }
  }
}
