/*
 * Builds the asynchronous workflow that previews a file content item inside a DockPanel. It loads
 * bitmaps from the item's file, removes the panel's removable children, adds one page per bitmap,
 * and then sets the hosting window's title to the file name. Each class is one closure or bind
 * step of an F# async expression. The Bind steps run their first computation and pass its result
 * to a continuation object, so the order comes from how PreviewContentLoader, PreviewFileLoader
 * and PreviewBitmapsFlow nest them. If loading returns None, an error popup replaces the page
 * rendering, but the title step still runs.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Misc;
using static Misc0;
using static Tabbles_decl;


public static partial class comments {
  internal sealed partial class BindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Runs computation1 to completion, then continues with part2. PreviewBitmapsFlow uses it so
    /// that every page is added before the delayed preview step starts.
    /// </summary>
    [DebuggerNonUserCode]
    internal BindStep2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) : base() {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation1, this.part2);
  }
  /// <summary>
  /// Continuation that renders a loaded bitmap list into the panel. It adds the pages with
  /// AddPageImage, and only after the last one does it run PopulatePreview, wrapped by
  /// DelayedPreview. With an empty list the loop adds nothing, but the second step still runs.
  /// </summary>
  [Serializable]
  internal sealed class PreviewBitmapsFlow : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public DockPanel DockHost;
    public ScrollViewer Scroller;
    public FSharpList<BitmapSource> Bitmaps;
    [DebuggerNonUserCode]
    internal PreviewBitmapsFlow(DockPanel dp, ScrollViewer sv, FSharpList<BitmapSource> bs) : base() {
      this.DockHost = dp;
      this.Scroller = sv;
      this.Bitmaps = bs;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // One loop iteration per bitmap, taken in list order, so pages appear in the same order the
      // loader produced them.
      FSharpAsync<Unit> computation0 = DefaultAsyncBuilder.For<BitmapSource>(Bitmaps, new AddPageImage(DockHost));
      // Delay keeps PopulatePreview from being invoked here; it runs only when the bind reaches
      // part2.
      FSharpAsync<Unit> computation1 = DefaultAsyncBuilder.Delay<Unit>(new PopulatePreview(DockHost, Scroller, Bitmaps));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new DelayedPreview(computation1);
      return AsyncPrimitives.MakeAsync<Unit>(new BindStep2(computation0, part2));
    }
  }
  /// <summary>
  /// Continuation that ignores its unit input and returns a computation built in advance.
  /// PreviewFileLoader uses it to chain the bitmap flow after the removal loop.
  /// </summary>
  [Serializable]
  internal sealed class StoredComputationReturn : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal StoredComputationReturn(FSharpAsync<Unit> computation2) : base() {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }
  /// <summary>
  /// Binds the child-removal loop to the bitmap flow, so old elements leave the panel before new
  /// pages are added.
  /// </summary>
  [Serializable]
  internal sealed class BindBitmapsStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal BindBitmapsStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) : base() {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation1, this.part2);
  }
  /// <summary>
  /// Shared callback handed to the error popup; each invocation returns whatever noActionA()
  /// yields.
  /// </summary>
  [Serializable]
  internal sealed class NoAction : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal NoAction() : base() {}
    public override FSharpAsync<Unit> Invoke(Unit a) => noActionA();
    internal static readonly NoAction Instance = new NoAction();
  }
  /// <summary>
  /// Title step. It runs on both the success and failure paths, and nothing happens when no window
  /// was supplied.
  /// </summary>
  [Serializable]
  internal sealed class SetWindowTitle : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpOption<Window> windowForTitle;
    public string fname;
    [DebuggerNonUserCode]
    internal SetWindowTitle(FSharpOption<Window> windowForTitle, string fname) : base() {
      this.windowForTitle = windowForTitle;
      this.fname = fname;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // F# represents None as null, so this test means "a window was given".
      if (windowForTitle != null) {
        Window expr_02 = windowForTitle.Value;
        expr_02.Title = this.fname;
        return DefaultAsyncBuilder.Zero();
      }
      else return DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Same shape as StoredComputationReturn: it returns the delayed title computation once the
  /// preceding branch finishes.
  /// </summary>
  [Serializable]
  internal sealed class TitleStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal TitleStep(FSharpAsync<Unit> computation2) : base() {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }
  /// <summary>
  /// Runs whichever branch computation PreviewFileLoader chose, then the title step, so the title
  /// is set only after clearing and rendering, or after the popup.
  /// </summary>
  [Serializable]
  internal sealed class BindTitleStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal BindTitleStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) : base() {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation1, this.part2);
  }
  /// <summary>
  /// Binder that receives the load result. Some list triggers panel clearing and rendering; None
  /// triggers an error popup. Either way, it finishes by setting the title.
  /// </summary>
  [Serializable]
  internal sealed class PreviewFileLoader : FSharpFunc<FSharpOption<FSharpList<BitmapSource>>, FSharpAsync<Unit>> {
    public FSharpOption<TextBlock> txtToNeverRemoveFromDp;
    public DockPanel DockHost;
    public ScrollViewer Scroller;
    public FSharpOption<Window> windowForTitle;
    public fileInDbFormat file;
    [DebuggerNonUserCode]
    internal PreviewFileLoader(FSharpOption<TextBlock> txtToNeverRemoveFromDp, DockPanel dp, ScrollViewer sv, FSharpOption<Window> windowForTitle, fileInDbFormat file) : base() {
      this.txtToNeverRemoveFromDp = txtToNeverRemoveFromDp;
      this.DockHost = dp;
      this.Scroller = sv;
      this.windowForTitle = windowForTitle;
      this.file = file;
    }
    public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpList<BitmapSource>> bs) {
      // Computed once and shared by the popup text and the window title. A path ending in
      // "\report.pdf" yields "report.pdf".
      string fname = Path.GetFileName(file.fiPath);
      FSharpAsync<Unit> computation1;
      // A non-null option is Some, meaning loading produced a list, which may still be empty.
      if (bs != null) {
        FSharpList<BitmapSource> b = bs.Value;
        UIElementCollection children = this.DockHost.Children;
        // Each current child is mapped through KeepTextFilter, which is given
        // txtToNeverRemoveFromDp, to an option. selsom over those options then gives the list the
        // removal loop walks.
        FSharpList<FSharpOption<UIElement>> candidates = ListModule.Map<object, FSharpOption<UIElement>>(new KeepTextFilter(this.txtToNeverRemoveFromDp), (FSharpList<object>)listOfIenum((IEnumerable)children));
        FSharpList<UIElement> toRemove = selsom<UIElement>(candidates);
        // This loop is bound first in BindBitmapsStep, so removal completes before
        // PreviewBitmapsFlow adds anything.
        FSharpAsync<Unit> computation0 = DefaultAsyncBuilder.For<UIElement>(toRemove, new RemoveChildElement(this.DockHost));
        FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay<Unit>(new PreviewBitmapsFlow(this.DockHost, this.Scroller, b));
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new StoredComputationReturn(computation2);
        computation1 = AsyncPrimitives.MakeAsync<Unit>(new BindBitmapsStep(computation0, part2));
      }
      else {
        // The popup is shown while Invoke builds the workflow, not inside the returned async. The
        // failure branch then contributes only Zero before the title step.
        string n = "Cannot preview file " + fname;
        popup.showPopup3(sd(TaggerLibCSharp.Resource1.error), n, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, popupColor.PopupColorError, null, FSharpList<phTag>.Empty, NoAction.Instance);
        computation1 = DefaultAsyncBuilder.Zero();
      }
      // Delay defers the Title assignment until BindTitleStep reaches it, after computation1 has
      // finished.
      FSharpAsync<Unit> part3 = DefaultAsyncBuilder.Delay<Unit>(new SetWindowTitle(this.windowForTitle, fname));
      FSharpFunc<Unit, FSharpAsync<Unit>> titleStep = new TitleStep(part3);
      return AsyncPrimitives.MakeAsync<Unit>(new BindTitleStep(computation1, titleStep));
    }
  }
  /// <summary>
  /// Runs the bitmap-loading computation and passes its optional list to PreviewFileLoader.
  /// </summary>
  [Serializable]
  internal sealed class BindLoadedBitmaps : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<FSharpList<BitmapSource>>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindLoadedBitmaps(FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation, FSharpFunc<FSharpOption<FSharpList<BitmapSource>>, FSharpAsync<Unit>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit,FSharpOption<FSharpList<BitmapSource>>>(ctxt, this.computation, this.binder);
  }
  /// <summary>
  /// Entry step of the preview workflow. It picks the file out of the content item, loads its
  /// bitmaps, and hands the result to PreviewFileLoader, which carries the same panel, scroller,
  /// protected text block and window.
  /// </summary>
  [Serializable]
  internal sealed class PreviewContentLoader : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public ctInDbFormat Target;
    public FSharpOption<TextBlock> txtToNeverRemoveFromDp;
    public DockPanel DockHost;
    public ScrollViewer Scroller;
    public FSharpOption<Window> windowForTitle;
    [DebuggerNonUserCode]
    internal PreviewContentLoader(ctInDbFormat ct, FSharpOption<TextBlock> txtToNeverRemoveFromDp, DockPanel dp, ScrollViewer sv, FSharpOption<Window> windowForTitle) : base() {
      this.Target = ct;
      this.txtToNeverRemoveFromDp = txtToNeverRemoveFromDp;
      this.DockHost = dp;
      this.Scroller = sv;
      this.windowForTitle = windowForTitle;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      fileInDbFormat file;
      ctInDbFormat tmp = this.Target;
      // Any target that is neither CtUrl nor CtGen is cast to CtFile; those two cases go to fail2
      // instead.
      if (!(tmp is ctInDbFormat.CtUrl) && !(tmp is ctInDbFormat.CtGen)) {
        file = ((ctInDbFormat.CtFile)(this.Target)).Item;
      }
      else file = fail2<fileInDbFormat>("é?XIW_a.,a");
      // Delay means the file is not read when Invoke runs; loading starts only when
      // BindLoadedBitmaps starts this computation.
      FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> computation = tryFinallyDisp<FSharpOption<FSharpList<BitmapSource>>>(DefaultAsyncBuilder.Delay<FSharpOption<FSharpList<BitmapSource>>>(new LoadBitmapsFromFile(file)));
      FSharpFunc<FSharpOption<FSharpList<BitmapSource>>, FSharpAsync<Unit>> binder = new PreviewFileLoader(this.txtToNeverRemoveFromDp, this.DockHost, this.Scroller, this.windowForTitle, file);
      return AsyncPrimitives.MakeAsync<Unit>(new BindLoadedBitmaps(computation, binder));
    }
  }
  /// <summary>
  /// Completes the activation at once with unit; null is the runtime value of F#'s Unit.
  /// </summary>
  [Serializable]
  internal sealed class SuccessOnly : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal SuccessOnly() : base() {}
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);
    internal static readonly SuccessOnly Instance = new SuccessOnly();
  }
  /// <summary>
  /// Async that finishes immediately without doing any work. A single shared instance is reused.
  /// </summary>
  [Serializable]
  internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal EmptyAsync() : base() {}
    public override FSharpAsync<Unit> Invoke(Unit _arg15) => AsyncPrimitives.MakeAsync<Unit>(SuccessOnly.Instance);
    internal static readonly EmptyAsync Instance = new EmptyAsync();
  }
  [Serializable]
  internal sealed partial class BoundComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BoundComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
  }
  /// <summary>
  /// Always returns Some, so TryWith treats every exception as handled and continues with the
  /// computation HandleLoadError builds for it.
  /// </summary>
  [Serializable]
  internal sealed class ExceptionToAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
    [DebuggerNonUserCode]
    internal ExceptionToAsync() : base() {}
    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) => FSharpOption<FSharpAsync<Unit>>.Some(HandleLoadError(x));
    internal static readonly ExceptionToAsync Instance = new ExceptionToAsync();
  }
  /// <summary>
  /// Runs computation under TryWith. An exception thrown inside it is routed through
  /// ExceptionToAsync instead of reaching the caller.
  /// </summary>
  [Serializable]
  internal sealed class TryWithHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerNonUserCode]
    internal TryWithHandler(FSharpAsync<Unit> computation) : base() {
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, ExceptionToAsync.Instance);
  }
  [Serializable]
  internal sealed partial class CommentsViewSetup : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Holds the same content item, panel, scroller, protected text block and optional window types
    /// that PreviewContentLoader takes.
    /// </summary>
    public ctInDbFormat Content;
    public FSharpOption<TextBlock> txtToNeverRemoveFromDp;
    public DockPanel DockHost;
    public ScrollViewer Scroller;
    public FSharpOption<Window> windowForTitle;
  }
}
