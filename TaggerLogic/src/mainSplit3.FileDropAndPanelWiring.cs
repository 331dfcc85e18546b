/*
 * Handles drops onto the file panel's drag border and wires the file panel's window, menu, mouse,
 * drag and keyboard events. Each step is an F# async closure, and the steps are chained with
 * AsyncPrimitives.Bind. On a drop, FileDropHandler starts FileDropComputation on the UI thread.
 * That computation hides the drag window, restores the border's brush and then routes the payload:
 * an AkDataObject opens a folder or goes to DropAksOnPanel, a file list goes to CtsDropHandler,
 * and a web address goes to DropUrlWithTitle. PanelEventWiring attaches every panel handler,
 * including that drop handler with the border brush read at wiring time, and then rebuilds the
 * side panel; BindUnitStep2, BindBoolStep, ReturnUnitStep3 and UnitAsyncFactory5 are the small
 * sequencing steps these chains share.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Tabbles_decl;

public static partial class mainSplit3
{
  internal sealed partial class FileDropComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Runs when FileDropHandler starts the delayed async. The window hide and the brush reset come
    /// first, so the drag feedback is undone whatever the payload turns out to be, including
    /// payloads that end in an error popup.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ((Window) this.fp.wnd_drag_atb).Hide();
      // old_bg is the brush read from the border when the handlers were wired, so every drop puts
      // back that same brush rather than whatever the drag-enter handling set.
      this.fp.border_drag_to_atb.Background = this.old_bg;
      // GetData with a type returns null when the drag carries no AkDataObject. In that case
      // control skips this whole branch and tries the file and text formats below.
      TaggerLibCSharp.AkDataObject akDataObject = (TaggerLibCSharp.AkDataObject) this.ea.Data.GetData(typeof (TaggerLibCSharp.AkDataObject));
      FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc;
      FSharpAsync<Unit> computation;
      FSharpList<akAndParent> akAndParents;
      FSharpList<akAndParent> fSharpList;
      akAndParent akAndParent;
      // The internal-object path is taken whenever the object is present, even if its list turns
      // out to be empty; in that case it still goes to DropAksOnPanel.
      if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<TaggerLibCSharp.AkDataObject>(akDataObject, (TaggerLibCSharp.AkDataObject) null))
      {
        ((RoutedEventArgs) this.ea).Handled = true;
        // aks is an F# list, and the test below reads its cons cells directly instead of taking
        // its length.
        akAndParents = akDataObject.aks;
        // TailOrNull is null only on the empty list, so this holds for exactly one element. For
        // [a], the first tail is the empty list, whose own tail is null. For [a; b], the second
        // test fails and control falls to the many-item drop after this block.
        if (akAndParents.TailOrNull != null && (fSharpList = akAndParents).TailOrNull.TailOrNull == null)
        {
          akAndParent = fSharpList.HeadOrDefault;
          phTabble apAk = akAndParent.Tabble;
          // A drop opens a folder only when it carries a single item, and that item is a physical
          // set tagged PtsFolder. A single item of any other kind is dropped instead.
          if (apAk is phTabble.PhysicalSetCase && ((phTabble.PhysicalSetCase) apAk).Item.Tag == physicalTabbleSet.Tags.PtsFolder)
          {
            logicalFolderShortcut logicalFolderShortcut = ((physicalTabbleSet.PtsFolder) ((phTabble.PhysicalSetCase) apAk).Item).Item;
            // enterDirectory gets the folder's lfPath and no point (a null option). The shared
            // unit-returning continuation then ends the chain.
            computation = mainSplit2b.enterDirectory(logicalFolderShortcut.lfPath, this.fp, (FSharpOption<Point>) null, this.uid);
            fSharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) mainSplit3.ReturnUnitAsyncFactory2.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindUnitStep2(computation, fSharpFunc));
          }
          // A single non-folder item is dropped on the panel like several items would be, with a
          // null option as the last argument.
          computation = mainSplit3.DropAksOnPanel(this.fp, this.uid, akDataObject, (FSharpOption<TaggerLibCSharp.t_pts_null_gifcol>) null);
          fSharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) mainSplit3.ReturnUnitAsyncFactoryAlt.Instance;
          return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindUnitStep2(computation, fSharpFunc));
        }
        // Zero or two or more items: the whole object is handed to DropAksOnPanel unchanged.
        computation = mainSplit3.DropAksOnPanel(this.fp, this.uid, akDataObject, (FSharpOption<TaggerLibCSharp.t_pts_null_gifcol>) null);
        fSharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) mainSplit3.ReturnUnitAsyncFactoryThird.Instance;
        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindUnitStep2(computation, fSharpFunc));
      }
      // The destinations are the panel's active entries (fp.ats), each mapped to a phTabble. Both
      // the file branch and the URL branch below receive this same list.
      FSharpList<phTabble> destTab = ListModule.Map<activeTabbleAndData, phTabble>((FSharpFunc<activeTabbleAndData, phTabble>) mainSplit3.ActiveTabbleSelector2.Instance, this.fp.ats);
      // FileDrop data is an array of paths. Null means the drag carried no files, and the text
      // format is tried next.
      string[] data1 = (string[]) this.ea.Data.GetData(DataFormats.FileDrop);
      FSharpAsync<FSharpList<ctInDbFormat>> source;
      FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> fSharpFunc1;
      if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<string[]>(data1, (string[]) null))
      {
        // Each dropped path becomes its own delayed async through DelayedDirectoryCheck.
        // Misc.execTasks runs the list and yields their ctInDbFormat results as one list, which
        // BindSortedCtsStep passes to CtsDropHandler together with the destinations.
        FSharpList<FSharpAsync<ctInDbFormat>> tasks = ListModule.Map<string, FSharpAsync<ctInDbFormat>>((FSharpFunc<string, FSharpAsync<ctInDbFormat>>) new mainSplit3.DelayedDirectoryCheck(this.uid), ArrayModule.ToList<string>(data1));
        source = Misc.execTasks<ctInDbFormat>(tasks);
        fSharpFunc1 = (FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>>) new mainSplit3.CtsDropHandler(this.uid, destTab);
        computation = AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindSortedCtsStep(source, fSharpFunc1));
      }
      else
      {
        // Plain text is the last format tried. Control reaches this line only when the drag
        // carried neither an AkDataObject nor a file list.
        string data2 = (string) this.ea.Data.GetData("System.String");
        // No usable data at all: an info popup with the dropped-not-recognised message appears,
        // and the computation does nothing further.
        if (string.Equals(data2, (string) null))
        {
          popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.droppednr), (FSharpList<Tuple<string, FSharpAsync<Unit>>>) FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
          computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else if (mainSplit2.testo_è_un_indirizzo_internet(data2))
        {
          // For a web address the title is fetched first. It is wrapped in Delay so
          // TitleFromUrlAsync builds nothing until the bind runs it. DropUrlWithTitle then
          // receives that title along with the address and the destinations.
          FSharpAsync<string> urlComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>((FSharpFunc<Unit, FSharpAsync<string>>) new mainSplit3.TitleFromUrlAsync(data2));
          FSharpFunc<string, FSharpAsync<Unit>> fSharpFunc2 = (FSharpFunc<string, FSharpAsync<Unit>>) new mainSplit3.DropUrlWithTitle(this.uid, destTab, data2);
          computation = AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindNameStep(urlComputation, fSharpFunc2));
        }
        else
        {
          // Text that is not a web address gets the same message as an empty drop, but through
          // showPopup3 with the error colour, no image, no tags and no action.
          popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.droppednr), (FSharpList<Tuple<string, FSharpAsync<Unit>>>) FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, (FSharpOption<System.Windows.Media.ImageSource>) null, (FSharpList<phTag>) FSharpList<phTag>.Empty, mainSplit3.NoActionHandler.NoActionInstance);
          computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
      // The three non-AkDataObject branches all end here. Here MarkDragHandled runs only after the
      // chosen computation has finished, whereas the AkDataObject branch set Handled before
      // starting any of its work.
      FSharpAsync<Unit> innerTask = computation;
      // Delay keeps MarkDragHandled from being built or run until the bind reaches it, after
      // innerTask completes.
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.MarkDragHandled(this.ea));
      fSharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.ReturnComputation2(computation1);
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindUnitStep2(innerTask, fSharpFunc));
    }
  }

  /// <summary>
  /// Closure behind the border's Drop event. It keeps the panel, the user data and the border's
  /// original brush, so each drop can start a fresh FileDropComputation.
  /// </summary>
  [Serializable]
  internal sealed class FileDropHandler
  {
    public TaggerLibCSharp.wnd_file_panel fp;

    public Tabbles_decl.userData uid;

    /// <summary>
    /// Brush read from border_drag_to_atb at wiring time. It is passed unchanged to every
    /// computation this handler starts.
    /// </summary>
    public System.Windows.Media.Brush old_bg;

    public FileDropHandler(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, System.Windows.Media.Brush old_bg)
    {
      this.fp = fp;
      this.uid = uid;
      this.old_bg = old_bg;
    }

    /// <summary>
    /// Matches the DragEventHandler signature. The sender s is not read; only the drag args travel
    /// into the computation.
    /// </summary>
    internal void Invoke(object s, System.Windows.DragEventArgs ea)
    {
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.FileDropComputation(this.fp, this.uid, this.old_bg, ea));
      // StartImmediate runs the computation on the calling UI thread up to its first asynchronous
      // wait, so the window hide and brush reset happen before this handler returns. The wrapper
      // shows a crash report for any exception except cancellation, and no cancellation token is
      // supplied.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<CancellationToken>) null);
    }
  }

  /// <summary>
  /// Final step of an async chain: it completes the activation successfully with unit, which F#
  /// represents as null. One shared Instance is enough because the class holds no state.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly mainSplit3.ReturnUnitStep3 Instance = new mainSplit3.ReturnUnitStep3();

    [DebuggerNonUserCode]
    internal ReturnUnitStep3()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }

  [Serializable]
  internal sealed class UnitAsyncFactory5 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainSplit3.UnitAsyncFactory5 Instance = new mainSplit3.UnitAsyncFactory5();

    [DebuggerNonUserCode]
    internal UnitAsyncFactory5()
    {
    }

    /// <summary>
    /// The argument is ignored. The returned async finishes at once with unit, so this serves as
    /// the continuation that ends a chain after its last real step, as in PanelEventWiring.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg112)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.ReturnUnitStep3.Instance);
    }
  }

  /// <summary>
  /// Sequencing step: when the async runs, it first runs computation, then passes the unit result
  /// to binder, and binder's async supplies the final result. FileDropComputation and
  /// PanelEventWiring build their step-then-continue chains from it.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Bind carries the activation's continuation, cancellation and exception paths. So if
      // computation throws or is cancelled, binder is never invoked.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Continuation that wires every event of one file panel and then rebuilds its side panel. Its
  /// bool argument is never read.
  /// </summary>
  [Serializable]
  internal sealed class PanelEventWiring : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wnd_file_panel fp;

    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal PanelEventWiring(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
    {
      this.fp = fp;
      this.uid = uid;
    }

    /// <summary>
    /// Each CreateEvent call pairs an add and a remove function for one event with a converter from
    /// a curried F# function to that delegate type, and AddHandler sends the given delegate through
    /// the add function. Handlers are only ever added here, so running Invoke twice on the same
    /// panel would attach every handler twice.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool _arg71)
    {
      ((IDelegateEvent<CancelEventHandler>) RuntimeHelpers.CreateEvent<CancelEventHandler, CancelEventArgs>((FSharpFunc<CancelEventHandler, Unit>) new mainSplit3.ClosingSubscriber(this.fp), (FSharpFunc<CancelEventHandler, Unit>) new mainSplit3.ClosingUnsubscriber(this.fp), mainSplit3.CancelEventHandlerFactory.Instance)).AddHandler(new CancelEventHandler(new mainSplit3.FilePanelClosingHandler(this.fp).Invoke));
      ((IDelegateEvent<EventHandler>) RuntimeHelpers.CreateEvent<EventHandler, EventArgs>((FSharpFunc<EventHandler, Unit>) new mainSplit3.ClosedSubscriber(this.fp), (FSharpFunc<EventHandler, Unit>) new mainSplit3.ClosedUnsubscriber(this.fp), mainSplit3.EventHandlerFactory2.Instance)).AddHandler(new EventHandler(new mainSplit3.ClearTreeItemsHandler(this.fp).Invoke));
      MenuItem recent = this.fp.miRecent;
      ((IDelegateEvent<RoutedEventHandler>) RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>((FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedSubscriber(recent), (FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedUnsubscriber(recent), mainSplit3.RoutedEventHandlerFactory5.Instance)).AddHandler(new RoutedEventHandler(new mainSplit3.RecentMenuFiller(this.fp, this.uid).Invoke));
      // Sharing, Tools and Edit are filled each time they open, as Recent is.
      MenuItem sharing = this.fp.miSharing, tools = this.fp.miTools, edit = this.fp.miEdit;
      ((IDelegateEvent<RoutedEventHandler>) RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>((FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedSubscriber(sharing), (FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedUnsubscriber(sharing), mainSplit3.RoutedEventHandlerFactory5.Instance)).AddHandler(new RoutedEventHandler(new mainSplit3.QuickOpenClickHandler(this.fp).Invoke));
      ((IDelegateEvent<RoutedEventHandler>) RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>((FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedSubscriber2(tools), (FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedUnsubscriber2(tools), mainSplit3.RoutedHandlerFactory6.Instance)).AddHandler(new RoutedEventHandler(new mainSplit3.OpenToolsMenuHandler(this.fp, this.uid).Invoke));
      ((IDelegateEvent<RoutedEventHandler>) RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>((FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedAdder(edit), (FSharpFunc<RoutedEventHandler, Unit>) new mainSplit3.SubmenuOpenedRemover(edit), mainSplit3.MenuHandlerFactory.Instance)).AddHandler(new RoutedEventHandler(new mainSplit3.EditMenuBuilder(this.fp, this.uid).Invoke));
      // View holds the view modes and the options of the files, built afresh each time it opens.
      MenuItem view = this.fp.miView;
      // The menu is cleared before fillFileViewModeMenu refills it. Without that, each opening
      // would append another full set of entries to the previous ones.
      view.SubmenuOpened += (s, ea) => { view.Items.Clear(); MiscAfterDb.fillFileViewModeMenu<Misc.ctToHighlight>(view, this.fp, mainSplit3.RebuildFilePanelFunc.Instance); };
      ((IDelegateEvent<MouseEventHandler>) RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>((FSharpFunc<MouseEventHandler, Unit>) new mainSplit3.MouseMoveSubscriber(this.fp), (FSharpFunc<MouseEventHandler, Unit>) new mainSplit3.MouseMoveUnsubscriber(this.fp), mainSplit3.MouseEventHandlerFactory.Instance)).AddHandler(new MouseEventHandler(new mainSplit3.MouseMoveHandler(this.fp).Invoke));
      ((IDelegateEvent<MouseButtonEventHandler>) RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>) new mainSplit3.PreviewMouseUpSubscriber(this.fp), (FSharpFunc<MouseButtonEventHandler, Unit>) new mainSplit3.PreviewMouseUpUnsubscriber(this.fp), mainSplit3.MouseButtonHandlerFactory4.MouseButtonHandlerFactoryInstance)).AddHandler(new MouseButtonEventHandler(new mainSplit3.MouseDownHandler(this.fp, this.uid).Invoke));
      ((IDelegateEvent<MouseButtonEventHandler>) RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>) new mainSplit3.RightButtonDownAttacher(this.fp), (FSharpFunc<MouseButtonEventHandler, Unit>) new mainSplit3.RightButtonDownDetacher(this.fp), mainSplit3.MouseEventHandlerFactory2.Instance)).AddHandler(new MouseButtonEventHandler(new mainSplit3.RightButtonDownHandler(this.fp).Invoke));
      ((IDelegateEvent<MouseButtonEventHandler>) RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>) new mainSplit3.SubscribeRightButtonUp(this.fp), (FSharpFunc<MouseButtonEventHandler, Unit>) new mainSplit3.UnsubscribeRightButtonUp(this.fp), mainSplit3.HandlerConverter.Instance)).AddHandler(new MouseButtonEventHandler(new mainSplit3.RightButtonHandler(this.fp, this.uid).Invoke));
      // The border's brush is read once, before any drag handler is attached. The same value is
      // given to both DragHideRestoreHandler and FileDropHandler, so the leave path and the drop
      // path restore the identical brush.
      System.Windows.Media.Brush background = this.fp.border_drag_to_atb.Background;
      // border_drag_to_atb, border and border_atb all refer to the same border, so the enter,
      // leave and drop handlers below all sit on that one element.
      Border border_drag_to_atb = this.fp.border_drag_to_atb;
      ((IDelegateEvent<DragEventHandler>) RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>((FSharpFunc<DragEventHandler, Unit>) new mainSplit3.AddDragEnterHandler(border_drag_to_atb), (FSharpFunc<DragEventHandler, Unit>) new mainSplit3.RemoveDragEnterHandler(border_drag_to_atb), mainSplit3.DragHandlerFactory.DragHandlerFactoryInstance)).AddHandler(new DragEventHandler(new mainSplit3.FilePanelHolder(this.fp).Invoke));
      Border border = this.fp.border_drag_to_atb;
      ((IDelegateEvent<DragEventHandler>) RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>((FSharpFunc<DragEventHandler, Unit>) new mainSplit3.DragLeaveAttacher(border), (FSharpFunc<DragEventHandler, Unit>) new mainSplit3.DragLeaveDetacher(border), mainSplit3.DragEnterHandlerFactory2.Instance)).AddHandler(new DragEventHandler(new mainSplit3.DragHideRestoreHandler(this.fp, background).Invoke));
      Border border_atb = this.fp.border_drag_to_atb;
      ((IDelegateEvent<DragEventHandler>) RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>((FSharpFunc<DragEventHandler, Unit>) new mainSplit3.AddDropHandler(border_atb), (FSharpFunc<DragEventHandler, Unit>) new mainSplit3.RemoveDropHandler(border_atb), mainSplit3.DropHandlerFactory.Instance)).AddHandler(new DragEventHandler(new mainSplit3.FileDropHandler(this.fp, this.uid, background).Invoke));
      // The global Alt+C is released while the panel is active and taken back when it is not;
      // the panel's own keys go to FilePanelKeyDownHandler.
      ((IDelegateEvent<EventHandler>) RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new mainSplit3.AddActivatedHandler(this.fp), new mainSplit3.RemoveActivatedHandler(this.fp), mainSplit3.ToActivatedEventHandler.ToEventHandlerInstance)).AddHandler(new EventHandler(mainSplit3.UnregisterAltCHotKeyHandler.Invoke));
      ((IDelegateEvent<EventHandler>) RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new mainSplit3.AddDeactivatedHandler(this.fp), new mainSplit3.RemoveDeactivatedHandler(this.fp), mainSplit3.ToDeactivatedEventHandler.ToDeactivatedInstance)).AddHandler(new EventHandler(mainSplit3.RegisterAltCHotKeyHandler.Invoke));
      ((IDelegateEvent<KeyEventHandler>) RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(new mainSplit3.KeyDownAdder(this.fp), new mainSplit3.KeyDownRemover(this.fp), mainSplit3.KeyEventHandlerFactory.DefaultKeyConverter)).AddHandler(new KeyEventHandler(new mainSplit3.FilePanelKeyDownHandler(this.fp, this.uid).Invoke));
      // The new-tag button creates a tag in the workspace and scrolls the tag tree to show it.
      this.fp.btnNewTabble.Click += (s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(mainRec.uiCreateNewTabbleInWorkspaceAndScrollTreeToShowIt(this.fp, this.uid)), null);
      // The side panel is rebuilt only after every handler is in place. The returned async is that
      // rebuild followed by UnitAsyncFactory5's immediate unit result.
      FSharpAsync<Unit> computation = mainRec.rebuildSidePanel(this.fp);
      FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) mainSplit3.UnitAsyncFactory5.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindUnitStep2(computation, fSharpFunc));
    }
  }

  /// <summary>
  /// Same shape as BindUnitStep2, but the first computation yields a bool, and that value is passed
  /// to binder. A binder typed FSharpFunc&lt;bool, FSharpAsync&lt;Unit&gt;&gt;, such as
  /// PanelEventWiring, fits it.
  /// </summary>
  [Serializable]
  internal sealed class BindBoolStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindBoolStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // The type arguments are the chain's result type (Unit) and the intermediate bool handed
      // from computation to binder.
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class DefaultTextClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// The constructor stores its fp argument under the name FilePanel. uid and defText are kept
    /// exactly as given.
    /// </summary>
    public TaggerLibCSharp.wnd_file_panel FilePanel;

    public Tabbles_decl.userData uid;

    public string defText;

    [DebuggerNonUserCode]
    internal DefaultTextClosure(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, string defText)
    {
      this.FilePanel = fp;
      this.uid = uid;
      this.defText = defText;
    }
  }

    /// <summary>
    /// Adds a handler to Closing of the TaggerLibCSharp.wnd_file_panel it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ClosingSubscriber : FSharpFunc<CancelEventHandler, Unit>
    {
        /// <summary>
        /// Panel whose Closing event receives the handler. It is fixed at construction, so this
        /// subscriber always targets that one window.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel eventTarget;

        internal ClosingSubscriber(TaggerLibCSharp.wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
            // The return value is null because F# represents the unit value as null.
            this.eventTarget.Closing += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Closing of the TaggerLibCSharp.wnd_file_panel it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ClosingUnsubscriber : FSharpFunc<CancelEventHandler, Unit>
    {
        public TaggerLibCSharp.wnd_file_panel eventTarget;

        internal ClosingUnsubscriber(TaggerLibCSharp.wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
            // It must target the same panel as the matching ClosingSubscriber for removal to find
            // the delegate that was added there.
            this.eventTarget.Closing -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a CancelEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class CancelEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>>, CancelEventHandler>
    {
        internal static readonly CancelEventHandlerFactory Instance = new CancelEventHandlerFactory();

        public override CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback)
        {
            // On every raise, the callback is applied in two steps, first to the sender and then
            // to the args. It therefore sees exactly the pair WPF passes to the delegate.
            return new CancelEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to PreviewMouseRightButtonUp of the TaggerLibCSharp.wnd_file_panel it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class SubscribeRightButtonUp : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        /// <summary>
        /// Panel whose PreviewMouseRightButtonUp event receives the handler, fixed at construction.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel eventTarget;

        internal SubscribeRightButtonUp(TaggerLibCSharp.wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // The handler is attached to the preview (tunnelling) event, so the panel sees the
            // right-button release before its child elements do.
            this.eventTarget.PreviewMouseRightButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from PreviewMouseRightButtonUp of the TaggerLibCSharp.wnd_file_panel it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class UnsubscribeRightButtonUp : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TaggerLibCSharp.wnd_file_panel eventTarget;

        internal UnsubscribeRightButtonUp(TaggerLibCSharp.wnd_file_panel eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Removal takes effect only for the same delegate instance that SubscribeRightButtonUp
            // added to this panel.
            this.eventTarget.PreviewMouseRightButtonUp -= eventDelegate;
            return null;
        }
    }
}
