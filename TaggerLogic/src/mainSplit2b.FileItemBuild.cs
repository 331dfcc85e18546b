/*
 * Builds the asynchronous pipeline that finishes a file item in a file panel. A lookup produces
 * the item, then later stages attach drag, drop, tabble-ball hover and enlarge-preview mouse
 * handlers, and finally hand off to a further delayed stage. FileItemBuilder takes the
 * preview-support flag and binds the lookup to FileItemAsyncBinder, which in turn delays
 * FileItemDropAsync. Each stage copies the same captured values (panel, insert position, pattern,
 * filters, data provider and the rest) into the next. The Bind* and constant-function classes glue
 * the stages together: each runs a first async and feeds its result, or unit, into the next.
 * Because every stage is wrapped in Delay, handlers are attached only when the resulting async
 * actually runs, not when a builder is invoked.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Web;

using Newtonsoft.Json;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

using TaggerLibCSharp;

public static partial class mainSplit2b
{
  internal sealed partial class FileItemDropAsync<a, b> : FSharpFunc<Unit, FSharpAsync<i_file_item>> where a : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    /// <summary>
    /// Runs when the delayed async created by FileItemAsyncBinder starts, working on the item that
    /// stage received. It attaches drag-enter and drop handlers to the item's element and sets up
    /// the enlarge preview according to preview_supportata. It then chains into a further delayed
    /// stage that receives every captured value plus the item.
    /// </summary>
    public override FSharpAsync<i_file_item> Invoke(Unit unitVar)
    {
      FrameworkElement fwel = this.FileItem.ifi_fwel;
      // DragEnter on the element is forwarded to a handler that holds the panel and the item.
      // FileItemAsyncBinder has already attached its own DragEnter forwarder to this same element,
      // so one drag-enter raises both.
      RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new DragEnterAdder(fwel), new DragEnterRemover(fwel), DragEnterEventFactory.Instance).AddHandler(new DragEventHandler(new DragEnterForwarder(this.FilePanel, this.FileItem).Invoke));
      FrameworkElement fwel2 = this.FileItem.ifi_fwel;
      // Besides the panel and the item, the drop handler also receives uid.
      RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new DropAdder(fwel2), new DropRemover(fwel2), DropEventFactory.Instance).AddHandler(new DragEventHandler(new DropFileHandler(this.FilePanel, this.uid, this.FileItem).Invoke));
      // Every branch below ends with an empty unit async. The branches differ only in the side
      // effects they perform immediately, so zero just marks the point the next stage is sequenced
      // after.
      FSharpAsync<Unit> zero;
      // With preview support, hover events on the enlarge element drive the preview; without it,
      // the enlarge image is hidden.
      if (this.preview_supportata)
      {
        FSharpOption<UIElement> ifi_elemento_mouseover_enlarge = this.FileItem.ifi_elemento_mouseover_enlarge;
        // An F# None option is null here, so an item without an enlarge element gets no hover
        // handlers.
        if (ifi_elemento_mouseover_enlarge == null)
        {
          zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          UIElement value = ifi_elemento_mouseover_enlarge.Value;
          // Enter, move and leave each get their own updater built from the same file item, so all
          // three act on that one item.
          RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new MouseEnterAttacher(value), new MouseEnterDetacher(value), MouseEnterHandlerFactory.Instance).AddHandler(new MouseEventHandler(new MouseEnterEnlargeUpdater(this.FileItem).Invoke));
          RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new MouseMoveAttacher(value), new MouseMoveDetacher(value), MouseMoveHandlerFactory.Instance).AddHandler(new MouseEventHandler(new MouseMoveEnlargeUpdater(this.FileItem).Invoke));
          RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new MouseLeaveAttacher(value), new MouseLeaveDetacher(value), MouseLeaveHandlerFactory.Instance).AddHandler(new MouseEventHandler(new MouseLeaveEnlargeUpdater(this.FileItem).Invoke));
          zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
      else
      {
        // Without preview support there are no hover handlers; the enlarge image, if the item has
        // one, is only collapsed.
        FSharpOption<System.Windows.Controls.Image> ifi_img_enlarge = this.FileItem.ifi_img_enlarge;
        if (ifi_img_enlarge == null)
        {
          zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          System.Windows.Controls.Image value2 = ifi_img_enlarge.Value;
          // Collapsed removes the image from layout, whereas Hidden would still reserve its space.
          value2.Visibility = System.Windows.Visibility.Collapsed;
          zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
      FSharpAsync<Unit> computation = zero;
      // FileItemDelayedAsync is deferred, so it does not run until the returned async reaches it.
      // It receives the item and every captured value except preview_supportata, which has already
      // been used above.
      FSharpAsync<i_file_item> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(new FileItemDelayedAsync<a, b>(this.funThatThrowsIfYouLostAccessToThisFp, this.aTabblesOfCtLower, this.ctToHighlight, this.thereIsAFolderInAtb, this.hidden, this.pattern, this.CtInDb, this.FilePanel, this.InsertPlacement, this.DataProvider, this.uid, this.annotateCtWithName, this.FileItem));
      FSharpFunc<Unit, FSharpAsync<i_file_item>> part = new ConstantAsyncFromFallback(computation2);
      // Runs the unit placeholder first and then the prebuilt delayed stage, so this Invoke yields
      // whatever item that stage produces.
      return AsyncPrimitives.MakeAsync<i_file_item>(new AsyncBindFallback(computation, part));
    }
  }

  /// <summary>
  /// Wraps an already-built async as a unit continuation. Each Invoke returns the same async
  /// instance, which lets a Bind run it after a unit computation.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsyncFunc : FSharpFunc<Unit, FSharpAsync<i_file_item>>
  {
    /// <summary>
    /// Kept out of the debugger's variable views, like the other plumbing fields below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<i_file_item> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsyncFunc(FSharpAsync<i_file_item> computation2) => this.computation2 = computation2;

    public override FSharpAsync<i_file_item> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Sequencing body: when started with an activation context, it runs computation1 and then the
  /// async returned by part2, completing the context with that async's file item.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncStep4 : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<i_file_item>> part2;

    [DebuggerNonUserCode]
    internal BindAsyncStep4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<i_file_item>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Bind runs computation1, passes its unit result to part2 and continues in the same context.
    /// An exception or cancellation in computation1 skips part2.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt) => AsyncPrimitives.Bind<i_file_item, Unit>(ctxt, this.computation1, this.part2);
  }

  /// <summary>
  /// Continuation that receives the file item produced by the preview lookup. It holds the full set
  /// of captured values, including preview_supportata, mostly to pass them on.
  /// </summary>
  [Serializable]
  internal sealed class FileItemAsyncBinder<a, b> : FSharpFunc<i_file_item, FSharpAsync<i_file_item>> where a : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    /// <summary>
    /// Kept as an option and passed on unchanged; this class never calls it.
    /// </summary>
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;
    public FSharpOption<a> aTabblesOfCtLower;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;
    public bool thereIsAFolderInAtb;
    public bool hidden;
    public string pattern;
    /// <summary>
    /// The same value FileItemBuilder gives to the preview lookup.
    /// </summary>
    public Tabbles_decl.ctInDbFormat TabbleCt;
    public wnd_file_panel FilePanel;
    public Misc.whereToInsertFile InsertPosition;
    public b DataProvider;
    public Tabbles_decl.userData uid;
    public FSharpFunc<Tabbles_decl.ctInDbFormat, System.Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName;
    /// <summary>
    /// Not read by this class's own logic. In FileItemDropAsync it decides between attaching hover
    /// handlers and collapsing the enlarge image.
    /// </summary>
    public bool preview_supportata;

    /// <summary>
    /// Copies every parameter into its field; ct2, fp, wta and dp land in TabbleCt, FilePanel,
    /// InsertPosition and DataProvider.
    /// </summary>
    [DebuggerNonUserCode]
    internal FileItemAsyncBinder(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<a> aTabblesOfCtLower, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, bool hidden, string pattern, Tabbles_decl.ctInDbFormat ct2, wnd_file_panel fp, Misc.whereToInsertFile wta, b dp, Tabbles_decl.userData uid, FSharpFunc<Tabbles_decl.ctInDbFormat, Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName, bool preview_supportata)
    {
      this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
      this.aTabblesOfCtLower = aTabblesOfCtLower;
      this.ctToHighlight = ctToHighlight;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.hidden = hidden;
      this.pattern = pattern;
      this.TabbleCt = ct2;
      this.FilePanel = fp;
      this.InsertPosition = wta;
      this.DataProvider = dp;
      this.uid = uid;
      this.annotateCtWithName = annotateCtWithName;
      this.preview_supportata = preview_supportata;
    }

    /// <summary>
    /// Attaches handlers in a fixed order: the element's drag-enter first, then tabble-ball hover
    /// if the item has a ball, then the drop stage. The first two are attached while this method
    /// runs, before the delayed drop stage starts.
    /// </summary>
    public override FSharpAsync<i_file_item> Invoke(i_file_item ifi)
    {
      FrameworkElement fwel = ifi.ifi_fwel;
      RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new FileItemDragEnterAdder(fwel), new FileItemDragEnterRemover(fwel), FileItemDragEventFactory.Instance).AddHandler(new DragEventHandler(new FileItemDragForwarder(this.FilePanel, ifi).Invoke));
      FSharpAsync<Unit> zero;
      // A missing ball (None, so null) leaves zero as an empty async and skips the hover wiring.
      FSharpOption<ucTabbleBall> ifiTabbleBall = ifi.ifiTabbleBall;
      if(ifiTabbleBall == null)
      {
        zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        ucTabbleBall value = ifiTabbleBall.Value;
        // The enter and leave forwarders are built from the ball itself, not from the file item,
        // so they act on the ball control only.
        RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TabbleBallEnterAdder(value), new TabbleBallEnterRemover(value), TabbleBallEnterEventFactory.Instance).AddHandler(new MouseEventHandler(new TabbleBallEnterForwarder(value).Invoke));
        RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TabbleBallLeaveAdder(value), new TabbleBallLeaveRemover(value), TabbleBallLeaveEventFactory.Instance).AddHandler(new MouseEventHandler(new TabbleBallLeaveForwarder(value).Invoke));
        zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation = zero;
      // FileItemDropAsync is deferred and receives the same values plus ifi. Drop wiring and
      // preview setup therefore happen only after this stage's handlers are in place.
      FSharpAsync<i_file_item> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(new FileItemDropAsync<a, b>(this.funThatThrowsIfYouLostAccessToThisFp, this.aTabblesOfCtLower, this.ctToHighlight, this.thereIsAFolderInAtb, this.hidden, this.pattern, this.TabbleCt, this.FilePanel, this.InsertPosition, this.DataProvider, this.uid, this.annotateCtWithName, this.preview_supportata, ifi));
      FSharpFunc<Unit, FSharpAsync<i_file_item>> part = new ConstantAsyncFunc(computation2);
      // Runs the unit placeholder, then the delayed drop stage, and yields that stage's file item.
      return AsyncPrimitives.MakeAsync<i_file_item>(new BindAsyncStep4(computation, part));
    }
  }

  /// <summary>
  /// Runs computation to get a file item, then continues with the async that binder builds from it.
  /// FileItemBuilder uses it to chain the lookup into FileItemAsyncBinder.
  /// </summary>
  [Serializable]
  internal sealed class BindFileItemAsync : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<i_file_item> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<i_file_item, FSharpAsync<i_file_item>> binder;

    [DebuggerNonUserCode]
    internal BindFileItemAsync(FSharpAsync<i_file_item> computation, FSharpFunc<i_file_item, FSharpAsync<i_file_item>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// If computation fails or is cancelled, binder is never called.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt) => AsyncPrimitives.Bind<i_file_item, i_file_item>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Entry stage of the pipeline. It takes the preview-support flag as its argument rather than as
  /// a field, so a flag computed asynchronously can be supplied, for instance through
  /// BindBoolAsync2. It stores the remaining values for FileItemAsyncBinder.
  /// </summary>
  [Serializable]
  internal sealed class FileItemBuilder<a, b> : FSharpFunc<bool, FSharpAsync<i_file_item>> where a : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;
    public FSharpOption<a> aTabblesOfCtLower;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;
    public bool thereIsAFolderInAtb;
    public bool hidden;
    public string pattern;
    public Tabbles_decl.ctInDbFormat TabbleCt;
    public wnd_file_panel FilePanel;
    public Misc.whereToInsertFile InsertPosition;
    public b DataProvider;
    public Tabbles_decl.userData uid;
    public FSharpFunc<Tabbles_decl.ctInDbFormat, System.Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName;

    /// <summary>
    /// Same field mapping as FileItemAsyncBinder's constructor, without preview_supportata.
    /// </summary>
    [DebuggerNonUserCode]
    internal FileItemBuilder(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<a> aTabblesOfCtLower, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, bool hidden, string pattern, Tabbles_decl.ctInDbFormat ct2, wnd_file_panel fp, Misc.whereToInsertFile wta, b dp, Tabbles_decl.userData uid, FSharpFunc<Tabbles_decl.ctInDbFormat, System.Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName)
    {
      this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
      this.aTabblesOfCtLower = aTabblesOfCtLower;
      this.ctToHighlight = ctToHighlight;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.hidden = hidden;
      this.pattern = pattern;
      this.TabbleCt = ct2;
      this.FilePanel = fp;
      this.InsertPosition = wta;
      this.DataProvider = dp;
      this.uid = uid;
      this.annotateCtWithName = annotateCtWithName;
    }

    /// <summary>
    /// Each call returns a new, not yet started async; nothing below runs until it is started. The
    /// flag is stored as a field of the binder.
    /// </summary>
    public override FSharpAsync<i_file_item> Invoke(bool preview_supportata)
    {
      // The lookup receives only TabbleCt and the panel; the item it yields feeds the binder.
      FSharpAsync<i_file_item> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(new PreviewLookupAsync(this.TabbleCt, this.FilePanel));
      FSharpFunc<i_file_item, FSharpAsync<i_file_item>> binder = new FileItemAsyncBinder<a, b>(this.funThatThrowsIfYouLostAccessToThisFp, this.aTabblesOfCtLower, this.ctToHighlight, this.thereIsAFolderInAtb, this.hidden, this.pattern, this.TabbleCt, this.FilePanel, this.InsertPosition, this.DataProvider, this.uid, this.annotateCtWithName, preview_supportata);
      return AsyncPrimitives.MakeAsync<i_file_item>(new BindFileItemAsync(computation, binder));
    }
  }

  /// <summary>
  /// Runs a bool async and passes the result to a binder with the same shape as
  /// FileItemBuilder.Invoke, so a flag computed asynchronously can select the pipeline's preview
  /// behaviour.
  /// </summary>
  [Serializable]
  internal sealed class BindBoolAsync2 : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<i_file_item>> binder;

    [DebuggerNonUserCode]
    internal BindBoolAsync2(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<i_file_item>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// The bool result reaches binder only if computation completes normally.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt) => AsyncPrimitives.Bind<i_file_item, bool>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed partial class FileItemLoader<a, b> : FSharpFunc<Unit, FSharpAsync<i_file_item>> where a : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    /// <summary>
    /// The same values the other stages carry, without preview_supportata.
    /// </summary>
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;
    public FSharpOption<a> aTabblesOfCtLower;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;
    public bool thereIsAFolderInAtb;
    public bool hidden;
    public string pattern;
    public Tabbles_decl.ctInDbFormat TabbleCt;
    public wnd_file_panel FilePanel;
    public Misc.whereToInsertFile InsertPosition;
    public b DataProvider;
    public Tabbles_decl.userData uid;
    public FSharpFunc<Tabbles_decl.ctInDbFormat, System.Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName;

    /// <summary>
    /// Copies each parameter one for one; ct2, fp, wta and dp become TabbleCt, FilePanel,
    /// InsertPosition and DataProvider.
    /// </summary>
    [DebuggerNonUserCode]
    internal FileItemLoader(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<a> aTabblesOfCtLower, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, bool hidden, string pattern, Tabbles_decl.ctInDbFormat ct2, wnd_file_panel fp, Misc.whereToInsertFile wta, b dp, Tabbles_decl.userData uid, FSharpFunc<Tabbles_decl.ctInDbFormat, System.Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName)
    {
      this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
      this.aTabblesOfCtLower = aTabblesOfCtLower;
      this.ctToHighlight = ctToHighlight;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.hidden = hidden;
      this.pattern = pattern;
      this.TabbleCt = ct2;
      this.FilePanel = fp;
      this.InsertPosition = wta;
      this.DataProvider = dp;
      this.uid = uid;
      this.annotateCtWithName = annotateCtWithName;
    }
  }
}
