/*
 * Gives a tabble tile its pointer, drag and drop behaviour. AttachDragAndClickHandlers subscribes
 * handlers on the tile's broadest element. Hover and drag-over animate the scale of the tile's
 * nucleus and, when a file panel is present, show or hide its drag hint window; a left press
 * starts the click handling in mainRec. A drop goes from DropHandler to DragStartHandler, which
 * resets the scale and hides the panel's drag windows, and then to DragDropContext.
 * DragDropContext reads the dropped data in a fixed order: tabble objects, then file paths, then
 * text that is a web address, and otherwise shows a popup. The drop and click computations are
 * FSharpAsync chains joined with AsyncPrimitives.Bind and are started with
 * FSharpAsync.StartImmediate on the thread that raised the event.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit3
{
  internal sealed partial class DragDropContext : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Not read here directly; it is passed on to onAksDroppedOnAk and to the file and address
    /// continuations.
    /// </summary>
    public Tabbles_decl.userData uid;
    /// <summary>
    /// Target tile; its ak goes along as the drop target in all three data branches.
    /// </summary>
    public TaggerLibCSharp.TabbleControl tabble;
    /// <summary>
    /// Read only when Invoke runs, which is when the delayed computation built by DragStartHandler
    /// starts, not when this object is created.
    /// </summary>
    public System.Windows.DragEventArgs dragArgs;

    internal DragDropContext(Tabbles_decl.userData uid, TaggerLibCSharp.TabbleControl tabble, System.Windows.DragEventArgs dragArgs)
    {
      this.uid = uid;
      this.tabble = tabble;
      this.dragArgs = dragArgs;
    }

    /// <summary>
    /// Chooses what to do with the drop by asking dragArgs.Data for formats in order and taking the
    /// first one present. Example: files dragged from the shell carry no AkDataObject but do carry
    /// FileDrop, so the second branch runs and the string format is never asked for.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // GetData returns null when the format is absent, and the cast keeps that null.
      TaggerLibCSharp.AkDataObject akDataObject = (TaggerLibCSharp.AkDataObject)this.dragArgs.Data.GetData(typeof(TaggerLibCSharp.AkDataObject));
      // F# equality against null; true means no tabble objects were dragged, so the other formats
      // are tried.
      bool flag = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<TaggerLibCSharp.AkDataObject>(akDataObject, (TaggerLibCSharp.AkDataObject)null);
      FSharpAsync<Unit> result;
      if (flag)
      {
        // FileDrop holds the dropped paths as a string array.
        string[] array = (string[])this.dragArgs.Data.GetData(System.Windows.DataFormats.FileDrop);
        bool flag2 = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<string[]>(array, (string[])null);
        if (flag2)
        {
          // Last try: plain text, which may hold a web address.
          string text = (string)this.dragArgs.Data.GetData(System.Windows.DataFormats.StringFormat);
          bool flag3 = string.Equals(text, null);
          if (flag3)
          {
            // No tabble objects, no files and no text: shows the popup built from the infoLong and
            // droppednr resources, with an empty list of string/async pairs, and finishes with
            // unit.
            popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.droppednr), ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>());
            result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          else
          {
            // Only text that mainSplit2.testo_è_un_indirizzo_internet accepts is stored as a link;
            // any other text gets the same popup as no text at all.
            bool flag4 = mainSplit2.testo_è_un_indirizzo_internet(text);
            if (flag4)
            {
              // The option this yields goes to TitleFetchContinuation, which uses the address
              // itself when it is None.
              FSharpAsync<FSharpOption<string>> fSharpAsync = Misc.titleOfUrl_mustExecInThread(text);
              FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> binder = new mainSplit3.TitleFetchContinuation(this.uid, this.tabble, text);
              // The bind runs the title fetch and the store in one activation, so an exception or
              // cancellation in either step reaches the caller's continuations.
              result = AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.AsyncBindOptionString(fSharpAsync, binder));
            }
            else
            {
              popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.droppednr), ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>());
              result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
          }
        }
        else
        {
          // Each path becomes its own delayed computation (DelayedDirectoryCheck, given uid) that
          // yields one ctInDbFormat; the array is first made into an F# list because
          // ListModule.Map takes a list.
          FSharpList<FSharpAsync<Tabbles_decl.ctInDbFormat>> list = ListModule.Map<string, FSharpAsync<Tabbles_decl.ctInDbFormat>>(new mainSplit3.DelayedDirectoryCheck(this.uid), ArrayModule.ToList<string>(array));
          // Misc.execTasks runs that list and yields the list of results that DroppedCtsAsync tags
          // with this tile.
          FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation = Misc.execTasks<Tabbles_decl.ctInDbFormat>(list);
          FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> binder = new mainSplit3.DroppedCtsAsync(this.uid, this.tabble);
          // Binds the combined result to the tagging continuation in the current activation.
          result = AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindSortedCtsStep(computation, binder));
        }
      }
      else
      {
        // Tabbles dragged onto a tile: this tile's ak and the dragged aks go to
        // mainRec.onAksDroppedOnAk, with CmUnspecified as the copy-or-move choice.
        FSharpAsync<Unit> computation = mainRec.onAksDroppedOnAk(this.tabble.ak, akDataObject.aks, Misc.copyOrMove.CmUnspecified, this.uid);
        // This continuation only returns unit, so the bind adds no work after onAksDroppedOnAk.
        FSharpFunc<Unit, FSharpAsync<Unit>> part = mainSplit3.AsyncUnitFactory2.Instance;
        result = AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindStep4(computation, part));
      }
      // Every branch sets result; the two popup branches finish synchronously with Zero.
      return result;
    }
  }

  /// <summary>
  /// Continuation that ignores its unit argument and returns the stored computation, so an async
  /// that is already built can be the second step of a bind.
  /// </summary>
  [Serializable]
  internal sealed class DelayedComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    internal DelayedComputation3(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      // Returns the same computation object on every call; because DragStartHandler stores a
      // delayed computation here, the drop data is read each time it starts, not here.
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 in the current activation and, once it completes, runs the async that part2
  /// returns. Used both for the drop sequence and for the tabble-on-tabble branch.
  /// </summary>
  [Serializable]
  internal sealed class BindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    internal BindStep4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Bind keeps the same context, so cancellation and exceptions from either step go to the
      // continuations of ctxt.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Body of the Drop handler, run as a delayed async: it resets the tile, clears the panel's drag
  /// windows, and then does the drop work in DragDropContext.
  /// </summary>
  [Serializable]
  internal sealed class DragStartHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp;
    public TaggerLibCSharp.TabbleControl t;
    public System.Windows.DragEventArgs ea;
    internal DragStartHandler(FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid, TaggerLibCSharp.TabbleControl t, System.Windows.DragEventArgs ea)
    {
      this.mfp = mfp;
      this.uid = uid;
      this.t = t;
      this.ea = ea;
    }
    /// <summary>
    /// Passed on unchanged to DragDropContext.
    /// </summary>
    public Tabbles_decl.userData uid;

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Marks the routed Drop event handled, so handlers further up the element tree that don't
      // ask for handled events won't process it again.
      this.ea.Handled = true;
      System.Windows.Duration duration = new System.Windows.Duration(TimeSpan.FromSeconds(0.15));
      // Neither From nor To is set, so WPF animates from the current scale back to the property's
      // base value over 0.15 s, undoing the 1.25 set by DragEnterCallback.
      System.Windows.Media.Animation.DoubleAnimation doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation();
      doubleAnimation.Duration = duration;
      this.t.tcNucleusRenderTransformScale.BeginAnimation(System.Windows.Media.ScaleTransform.ScaleXProperty, doubleAnimation);
      this.t.tcNucleusRenderTransformScale.BeginAnimation(System.Windows.Media.ScaleTransform.ScaleYProperty, doubleAnimation);
      // mfp is an F# option, and null is None, meaning the tile has no file panel.
      bool flag = this.mfp != null;
      FSharpAsync<Unit> async;
      if (flag)
      {
        FSharpOption<TaggerLibCSharp.wnd_file_panel> fSharpOption = this.mfp;
        TaggerLibCSharp.wnd_file_panel value = fSharpOption.Value;
        // All three drag windows of the panel are hidden here, while DragEndAnimation hides only
        // wnd_drag_tabble.
        value.wnd_drag_tabble.Hide();
        value.wnd_drag_file.Hide();
        value.wnd_drag_file_panel.Hide();
        // Both branches leave a finished unit computation; the real work here is the synchronous
        // UI reset above.
        async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        // No panel: Tabbles_decl.fail2 is called with a fixed code string; if it returns, the drop
        // still goes on with a unit result.
        Tabbles_decl.fail2<Unit>("bg9tlfròl5,mwsnvjk2");
        async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Delay defers DragDropContext.Invoke, and with it the reading of ea.Data, until the bind
      // below starts the second step.
      FSharpAsync<Unit> async2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.DragDropContext(this.uid, this.t, this.ea));
      // The wrapper lets async2 serve as the second step of BindStep4, which needs a function from
      // unit.
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainSplit3.DelayedComputation3(async2);
      // The first step is already complete, so the drop work starts right after the UI resets
      // above.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindStep4(async, part2));
    }
  }

  /// <summary>
  /// Drop handler attached by AttachDragAndClickHandlers; it keeps the tile, its optional panel and
  /// uid for each drop.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class DropHandler
  {
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp;
    public TaggerLibCSharp.TabbleControl t;
    public DropHandler(FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid, TaggerLibCSharp.TabbleControl t)
    {
      this.mfp = mfp;
      this.uid = uid;
      this.t = t;
    }
    public Tabbles_decl.userData uid;

    internal void Invoke(object s, System.Windows.DragEventArgs ea)
    {
      // Nothing runs yet: Delay only wraps DragStartHandler until the computation is started.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.DragStartHandler(this.mfp, this.uid, this.t, ea));
      // StartImmediate begins on the thread raising Drop, so the steps before the first
      // asynchronous wait run before this handler returns, including setting ea.Handled and
      // reading the drag data. The Misc wrapper covers the whole computation.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Add half of the F# event that AttachDragAndClickHandlers builds over MouseLeftButtonDown.
  /// </summary>
  [Serializable]
  internal sealed class AddMouseLeftButtonHandler : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public System.Windows.UIElement eventTarget;
    internal AddMouseLeftButtonHandler(System.Windows.UIElement eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown += eventDelegate;
      // Unit is represented by null here, as in the other add and remove halves.
      return null;
    }
  }

  /// <summary>
  /// Remove half of the same event; CreateEvent needs it, but nothing in this code calls
  /// RemoveHandler.
  /// </summary>
  [Serializable]
  internal sealed class RemoveMouseLeftButtonHandler : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public System.Windows.UIElement eventTarget;
    internal RemoveMouseLeftButtonHandler(System.Windows.UIElement eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# handler (sender, then args) into a method with the shape of a
  /// MouseButtonEventHandler.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MouseButtonCallbackAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
    public MouseButtonCallbackAdapter(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments at once and skips the intermediate function when the
      // callback supports two-argument calls.
      FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Delegate factory that CreateEvent uses to turn an F# handler into a MouseButtonEventHandler;
  /// it holds no state, so the single Instance is shared.
  /// </summary>
  [Serializable]
  internal sealed class MouseButtonHandlerFactory5 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, System.Windows.Input.MouseButtonEventHandler>
  {
    internal MouseButtonHandlerFactory5()
    {
    }

    public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
    {
      // Each call makes a new adapter, so every handler gets a delegate with its own target.
      return new System.Windows.Input.MouseButtonEventHandler(new mainSplit3.MouseButtonCallbackAdapter(callback).Invoke);
    }

    internal static readonly mainSplit3.MouseButtonHandlerFactory5 Instance = new mainSplit3.MouseButtonHandlerFactory5();
  }

  /// <summary>
  /// Left-button-down handler; it starts the tile's click handling in mainRec.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MouseDownHandler2
  {
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp;
    public TaggerLibCSharp.TabbleControl t;
    public MouseDownHandler2(FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid, TaggerLibCSharp.TabbleControl t)
    {
      this.mfp = mfp;
      this.uid = uid;
      this.t = t;
    }
    public Tabbles_decl.userData uid;

    internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
    {
      // Guard on the button state in the event args; when the left button isn't Pressed, nothing
      // happens.
      bool flag = ea.LeftButton == System.Windows.Input.MouseButtonState.Pressed;
      if (flag)
      {
        FSharpAsync<Unit> computation = mainRec.left_mouse_clicked_on_some_part_of_tabble(this.t, ea, this.mfp, this.uid);
        // Started like the drop computation: immediately on the event's thread, wrapped by
        // Misc.catchAsyncExcAndShowCrashExceptCanceled.
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
      }
    }
  }

  /// <summary>
  /// Async body that completes at once with the stored control; it ends AttachDragAndClickHandlers
  /// so that its caller gets the tile back.
  /// </summary>
  [Serializable]
  internal sealed class ReturnTabbleControl : FSharpFunc<AsyncActivation<TaggerLibCSharp.TabbleControl>, AsyncReturn>
  {
    public TaggerLibCSharp.TabbleControl t;
    internal ReturnTabbleControl(TaggerLibCSharp.TabbleControl t)
    {
      this.t = t;
    }

    public override AsyncReturn Invoke(AsyncActivation<TaggerLibCSharp.TabbleControl> ctxt)
    {
      return AsyncActivation<TaggerLibCSharp.TabbleControl>.Success(ctxt, this.t);
    }
  }

  /// <summary>
  /// Bind continuation that subscribes the tile's handlers and then returns the tile. The bool it
  /// receives is ignored, so it does the same whatever the preceding computation yields.
  /// </summary>
  [Serializable]
  internal sealed class AttachDragAndClickHandlers : FSharpFunc<bool, FSharpAsync<TaggerLibCSharp.TabbleControl>>
  {
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp;
    public TaggerLibCSharp.TabbleControl t;
    internal AttachDragAndClickHandlers(FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid, TaggerLibCSharp.TabbleControl t)
    {
      this.mfp = mfp;
      this.uid = uid;
      this.t = t;
    }
    public Tabbles_decl.userData uid;

    /// <summary>
    /// Every call adds a new set of six handlers and removes none, so calling it twice for one
    /// control makes each event run its handler twice.
    /// </summary>
    public override FSharpAsync<TaggerLibCSharp.TabbleControl> Invoke(bool _arg6)
    {
      // All handlers go on tc_broadest_element_for_detecting_drag_and_double_click rather than on
      // the control itself; MouseEnter grows the nucleus to 1.1.
      System.Windows.UIElement tc_broadest_element_for_detecting_drag_and_double_click = this.t.tc_broadest_element_for_detecting_drag_and_double_click;
      (Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseEventHandler, System.Windows.Input.MouseEventArgs>(new mainSplit3.AddMouseEnterHandler(tc_broadest_element_for_detecting_drag_and_double_click), new mainSplit3.RemoveMouseEnterHandler(tc_broadest_element_for_detecting_drag_and_double_click), MouseEnterHandlerFactory.Instance)).AddHandler(new System.Windows.Input.MouseEventHandler(new mainSplit3.MouseEnterCallback(this.t).Invoke));
      // MouseLeave sets the nucleus back to 1.0.
      tc_broadest_element_for_detecting_drag_and_double_click = this.t.tc_broadest_element_for_detecting_drag_and_double_click;
      (Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseEventHandler, System.Windows.Input.MouseEventArgs>(new mainSplit3.AddMouseLeaveHandler(tc_broadest_element_for_detecting_drag_and_double_click), new mainSplit3.RemoveMouseLeaveHandler(tc_broadest_element_for_detecting_drag_and_double_click), MouseLeaveHandlerFactory.Instance)).AddHandler(new System.Windows.Input.MouseEventHandler(new mainSplit3.MouseLeaveCallback(this.t).Invoke));
      // DragEnter grows the nucleus to 1.25 and, with a panel, shows the hint window.
      tc_broadest_element_for_detecting_drag_and_double_click = this.t.tc_broadest_element_for_detecting_drag_and_double_click;
      (Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.DragEventHandler, System.Windows.DragEventArgs>(new mainSplit3.AddDragEnterHandler2(tc_broadest_element_for_detecting_drag_and_double_click), new mainSplit3.RemoveDragEnterHandler2(tc_broadest_element_for_detecting_drag_and_double_click), DragEnterHandlerFactory.Instance)).AddHandler(new System.Windows.DragEventHandler(new mainSplit3.DragEnterCallback(this.mfp, this.t).Invoke));
      // DragLeave undoes what DragEnter set up, through DragEndAnimation.
      tc_broadest_element_for_detecting_drag_and_double_click = this.t.tc_broadest_element_for_detecting_drag_and_double_click;
      (Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.DragEventHandler, System.Windows.DragEventArgs>(new mainSplit3.AddDragLeaveHandler(tc_broadest_element_for_detecting_drag_and_double_click), new mainSplit3.RemoveDragLeaveHandler(tc_broadest_element_for_detecting_drag_and_double_click), DragLeaveHandlerFactory.Instance)).AddHandler(new System.Windows.DragEventHandler(new mainSplit3.DragEndAnimation(this.mfp, this.t).Invoke));
      // Drop runs the async drop sequence through DropHandler, with uid for the data work.
      tc_broadest_element_for_detecting_drag_and_double_click = this.t.tc_broadest_element_for_detecting_drag_and_double_click;
      (Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.DragEventHandler, System.Windows.DragEventArgs>(new mainSplit3.AddDropHandler(tc_broadest_element_for_detecting_drag_and_double_click), new mainSplit3.RemoveDropHandler(tc_broadest_element_for_detecting_drag_and_double_click), DropHandlerFactory.Instance)).AddHandler(new System.Windows.DragEventHandler(new mainSplit3.DropHandler(this.mfp, this.uid, this.t).Invoke));
      // MouseLeftButtonDown starts the click handling; a tile without a panel still gets it, with
      // mfp as None.
      tc_broadest_element_for_detecting_drag_and_double_click = this.t.tc_broadest_element_for_detecting_drag_and_double_click;
      (Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.MouseButtonEventHandler, System.Windows.Input.MouseButtonEventArgs>(new mainSplit3.AddMouseLeftButtonHandler(tc_broadest_element_for_detecting_drag_and_double_click), new mainSplit3.RemoveMouseLeftButtonHandler(tc_broadest_element_for_detecting_drag_and_double_click), MouseButtonHandlerFactory5.Instance)).AddHandler(new System.Windows.Input.MouseButtonEventHandler(new mainSplit3.MouseDownHandler2(this.mfp, this.uid, this.t).Invoke));
      return AsyncPrimitives.MakeAsync<TaggerLibCSharp.TabbleControl>(new mainSplit3.ReturnTabbleControl(this.t));
    }
  }

  /// <summary>
  /// Runs a bool computation and passes its value to a binder that yields the control;
  /// AttachDragAndClickHandlers has the matching binder type.
  /// </summary>
  [Serializable]
  internal sealed class BindTabbleControl : FSharpFunc<AsyncActivation<TaggerLibCSharp.TabbleControl>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<TaggerLibCSharp.TabbleControl>> binder;
    internal BindTabbleControl(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<TaggerLibCSharp.TabbleControl>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<TaggerLibCSharp.TabbleControl> ctxt)
    {
      return AsyncPrimitives.Bind<TaggerLibCSharp.TabbleControl, bool>(ctxt, this.computation, this.binder);
    }
  }

    /// <summary>
    /// Runs computation, then hands its result to binder in the same activation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindOptionString : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<string>> computation;
        public FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> binder;

        internal AsyncBindOptionString(FSharpAsync<FSharpOption<string>> computation, FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The type arguments are the final result type first, then the type passed between the
            // two steps.
            return AsyncPrimitives.Bind<Unit, FSharpOption<string>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// A continuation that ignores its unit argument and completes at once.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every bind that needs it.
        /// </summary>
        internal static readonly AsyncUnitFactory2 Instance = new AsyncUnitFactory2();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Adds a handler to MouseEnter of the UIElement it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class AddMouseEnterHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal AddMouseEnterHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from MouseEnter of the UIElement it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class RemoveMouseEnterHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal RemoveMouseEnterHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class MouseEnterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal static readonly MouseEnterHandlerFactory Instance = new MouseEnterHandlerFactory();

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            // The lambda captures callback and applies sender and args one at a time, so each
            // event goes through the curried form.
            return new MouseEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to MouseLeave of the UIElement it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class AddMouseLeaveHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal AddMouseLeaveHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from MouseLeave of the UIElement it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class RemoveMouseLeaveHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal RemoveMouseLeaveHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeave -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeaveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal static readonly MouseLeaveHandlerFactory Instance = new MouseLeaveHandlerFactory();

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            // Same shape as the MouseEnter factory; the two stay separate types, one for each
            // event built over the element.
            return new MouseEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to DragEnter of the UIElement it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class AddDragEnterHandler2 : FSharpFunc<DragEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal AddDragEnterHandler2(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.DragEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from DragEnter of the UIElement it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class RemoveDragEnterHandler2 : FSharpFunc<DragEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal RemoveDragEnterHandler2(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.DragEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a DragEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class DragEnterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
    {
        internal static readonly DragEnterHandlerFactory Instance = new DragEnterHandlerFactory();

        public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            // Each event's delegate runs the curried F# handler with the sender and then the drag
            // args.
            return new DragEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to DragLeave of the UIElement it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class AddDragLeaveHandler : FSharpFunc<DragEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal AddDragLeaveHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.DragLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from DragLeave of the UIElement it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class RemoveDragLeaveHandler : FSharpFunc<DragEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal RemoveDragLeaveHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.DragLeave -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a DragEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class DragLeaveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
    {
        internal static readonly DragLeaveHandlerFactory Instance = new DragLeaveHandlerFactory();

        public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            return new DragEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Drop of the UIElement it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class AddDropHandler : FSharpFunc<DragEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal AddDropHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.Drop += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Drop of the UIElement it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class RemoveDropHandler : FSharpFunc<DragEventHandler, Unit>
    {
        public UIElement eventTarget;

        internal RemoveDropHandler(UIElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.Drop -= eventDelegate;
            return null;
        }
    }

  /// <summary>
  /// A web address dropped on a tile: once its page title is known (the address itself when no
  /// title is found), the link is stored and tagged with the tile's tabble.
  /// </summary>
  [Serializable]
  internal sealed class TitleFetchContinuation : FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.TabbleControl tabble;
    public string url_str;

    internal TitleFetchContinuation(Tabbles_decl.userData uid, TaggerLibCSharp.TabbleControl tabble, string url_str)
    {
      this.uid = uid;
      this.tabble = tabble;
      this.url_str = url_str;
    }

    public override FSharpAsync<Unit> Invoke(FSharpOption<string> mt)
    {
      // An F# None is null, so a failed title lookup stores the link under its own address.
      // Example: dropping a page whose title can't be read gives a title equal to url_str.
      string title = mt == null ? this.url_str : mt.Value;
      // The tile's ak goes in a one-element list, the tag list that DropUrlWithTitle receives
      // together with uid and the address; the title is the argument of its Invoke.
      return new DropUrlWithTitle(this.uid, FSharpList<Tabbles_decl.phTabble>.Cons(this.tabble.ak, FSharpList<Tabbles_decl.phTabble>.Empty), this.url_str).Invoke(title);
    }
  }

  /// <summary>
  /// Files dropped on a tile: the items made from them are tagged with the tile's tabble.
  /// </summary>
  [Serializable]
  internal sealed class DroppedCtsAsync : FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.TabbleControl tabble;

    internal DroppedCtsAsync(Tabbles_decl.userData uid, TaggerLibCSharp.TabbleControl tabble)
    {
      this.uid = uid;
      this.tabble = tabble;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> cts)
    {
      // Uses the same single-tabble list as for links; CtsDropHandler gets all the items made from
      // the dropped paths at once.
      return new CtsDropHandler(this.uid, FSharpList<Tabbles_decl.phTabble>.Cons(this.tabble.ak, FSharpList<Tabbles_decl.phTabble>.Empty)).Invoke(cts);
    }
  }

  /// <summary>
  /// Scales the core of a tile to the given size over 0.15 s.
  /// </summary>
  internal static void ScaleTabbleNucleus(TaggerLibCSharp.TabbleControl t, double to)
  {
    // To is set but From isn't, so each call starts from the current scale; a leave during an
    // enter animation reverses smoothly from wherever the scale is.
    System.Windows.Media.Animation.DoubleAnimation doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation();
    doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.15));
    doubleAnimation.To = to;
    // The same animation on X and Y keeps the nucleus proportions.
    t.tcNucleusRenderTransformScale.BeginAnimation(System.Windows.Media.ScaleTransform.ScaleXProperty, doubleAnimation);
    t.tcNucleusRenderTransformScale.BeginAnimation(System.Windows.Media.ScaleTransform.ScaleYProperty, doubleAnimation);
  }

  /// <summary>
  /// The pointer over a tile grows its core a little.
  /// </summary>
  [Serializable]
  internal sealed class MouseEnterCallback
  {
    public TaggerLibCSharp.TabbleControl t;

    internal MouseEnterCallback(TaggerLibCSharp.TabbleControl t)
    {
      this.t = t;
    }

    internal void Invoke(object s, MouseEventArgs ea)
    {
      // 1.1 is the hover size; a drag uses the larger 1.25, so a drop target stands out more than
      // a hovered tile.
      ScaleTabbleNucleus(this.t, 1.1);
    }
  }

  /// <summary>
  /// The pointer leaving a tile gives its core back its size.
  /// </summary>
  [Serializable]
  internal sealed class MouseLeaveCallback
  {
    public TaggerLibCSharp.TabbleControl t;

    internal MouseLeaveCallback(TaggerLibCSharp.TabbleControl t)
    {
      this.t = t;
    }

    internal void Invoke(object s, MouseEventArgs ea)
    {
      // 1.0 is the resting size that DragEndAnimation also returns to.
      ScaleTabbleNucleus(this.t, 1.0);
    }
  }

  /// <summary>
  /// A drag over a tile grows its core and explains what a drop will do: tabbles dropped on it are
  /// combined with it, anything else gets tagged with it.
  /// </summary>
  [Serializable]
  internal sealed class DragEnterCallback
  {
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp;
    public TaggerLibCSharp.TabbleControl t;

    internal DragEnterCallback(FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, TaggerLibCSharp.TabbleControl t)
    {
      this.mfp = mfp;
      this.t = t;
    }

    internal void Invoke(object s, DragEventArgs ea)
    {
      ScaleTabbleNucleus(this.t, 1.25);
      // Without a panel, only the scale changes.
      if (this.mfp != null)
      {
        TaggerLibCSharp.wnd_file_panel fp = this.mfp.Value;
        fp.wnd_drag_tabble.Show();
        // Makes the same first check as DragDropContext.Invoke, so the hint follows the drop's
        // first branch: combine_tabble2 when tabble objects are dragged, tagVerb2 for anything
        // else.
        fp.wnd_drag_tabble.text1 = ea.Data.GetData(typeof(TaggerLibCSharp.AkDataObject)) == null
          ? Tabbles_decl.sd(TaggerLibCSharp.Resource1.tagVerb2)
          : Tabbles_decl.sd(TaggerLibCSharp.Resource1.combine_tabble2);
      }
    }
  }

  /// <summary>
  /// A drag leaving a tile gives its core back its size and hides the explanation.
  /// </summary>
  [Serializable]
  internal sealed class DragEndAnimation
  {
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp;
    public TaggerLibCSharp.TabbleControl t;

    internal DragEndAnimation(FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, TaggerLibCSharp.TabbleControl t)
    {
      this.mfp = mfp;
      this.t = t;
    }

    internal void Invoke(object s, DragEventArgs ea)
    {
      // Returns to the same resting size as MouseLeaveCallback.
      ScaleTabbleNucleus(this.t, 1.0);
      if (this.mfp != null)
      {
        // Only wnd_drag_tabble is hidden here; the other two drag windows are hidden by
        // DragStartHandler when a drop happens.
        this.mfp.Value.wnd_drag_tabble.Hide();
      }
    }
  }
}
