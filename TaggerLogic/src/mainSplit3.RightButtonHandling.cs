/*
 * Handles the right mouse button in a file panel in two steps that share one global state. On
 * press, RightButtonDownHandler finds what lies under the pointer (a tabble, else something
 * derived from the panel's file items) and stores it in
 * MiscAfterDb2.g_right_mouse_button_state_fp. On release, RightButtonHandler starts
 * RightClickAsync, which reads that state and passes it to doRightButtonForFile to open the
 * matching context menu, then resets the state to released. A release with no recorded press
 * therefore only resets the state. The many small sealed classes are F# functions written as
 * explicit FSharpFunc subclasses: async return and bind steps, a list walk that marks file items
 * and then refreshes the panel, DragEnter add and remove wrappers, and filters over tabbles.
 */
using FSharpFuncA = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>;
using FSharpAsync_1U = Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>;
using FSharpFunc2 = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;
using System;

public static partial class mainSplit3
{
  internal sealed partial class CtMatchPredicate : FSharpFunc<ctInDbFormat, bool>
  {
    /// <summary>
    /// True when ct3 equals FileItem.ifi_ct under F# generic structural equality;
    /// doRightButtonForFile passes it to ListModule.Exists to test whether the right-clicked item's
    /// ct is among the panel's selected cts.
    /// </summary>
    public override bool Invoke(ctInDbFormat ct3) => ct3.Equals(FileItem.ifi_ct, LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Async body that completes at once with unit through the success continuation of the activation
  /// it is given; it holds no state, so one shared instance serves every use.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnUnitAsync2 : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ReturnUnitAsync2()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

    internal static readonly ReturnUnitAsync2 ReturnUnitInstance = new ReturnUnitAsync2();
  }

  /// <summary>
  /// On every call, ignores its unit argument and wraps ReturnUnitAsync2 in a new async, so it can
  /// serve as the last binder of a chain that must end in unit.
  /// </summary>
  [global::System.Serializable]
  internal sealed class UnitAsyncFactory4 : FSharpFunc2
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal UnitAsyncFactory4()
    {
    }

    public override FSharpAsync_1U Invoke(Unit unitValue) => AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync2.ReturnUnitInstance);

    internal static readonly UnitAsyncFactory4 UnitAsyncInstance = new UnitAsyncFactory4();
  }

  /// <summary>
  /// Async step that runs computation and then hands its unit result to binder; the async that
  /// binder returns continues on the same activation. Both fields are set only by the constructor.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindAsyncStep4 : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync_1U computation;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc2 binder;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindAsyncStep4(FSharpAsync_1U computation, FSharpFunc2 binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// AsyncPrimitives.Bind sends exceptions and cancellation of computation to the activation's
    /// other continuations, so binder runs only after a successful result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Same immediate unit return as ReturnUnitAsync2, paired with UnitAsyncFactorySecond.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnUnitAsyncSecond : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ReturnUnitAsyncSecond()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

    internal static readonly ReturnUnitAsyncSecond ReturnUnitSecondInstance = new ReturnUnitAsyncSecond();
  }

  [global::System.Serializable]
  internal sealed class UnitAsyncFactorySecond : FSharpFunc2
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal UnitAsyncFactorySecond()
    {
    }

    public override FSharpAsync_1U Invoke(Unit unitValue) => AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsyncSecond.ReturnUnitSecondInstance);

    internal static readonly UnitAsyncFactorySecond UnitAsyncSecondInstance = new UnitAsyncFactorySecond();
  }

  /// <summary>
  /// Same bind step as BindAsyncStep4, for a unit computation and a unit binder.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindAsyncSecond3 : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync_1U computation;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc2 binder;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindAsyncSecond3(FSharpAsync_1U computation, FSharpFunc2 binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Immediate unit return used through UnitAsyncFactoryThird, which ends the refresh chain built
  /// by MarkItemStatesAndSave.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnUnitAsyncThird : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ReturnUnitAsyncThird()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

    internal static readonly ReturnUnitAsyncThird ReturnUnitThirdInstance = new ReturnUnitAsyncThird();
  }

  [global::System.Serializable]
  internal sealed class UnitAsyncFactoryThird : FSharpFunc2
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal UnitAsyncFactoryThird()
    {
    }

    public override FSharpAsync_1U Invoke(Unit unitValue) => AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsyncThird.ReturnUnitThirdInstance);

    internal static readonly UnitAsyncFactoryThird UnitAsyncThirdInstance = new UnitAsyncFactoryThird();
  }

  [global::System.Serializable]
  internal sealed class BindAsyncThird2 : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync_1U computation;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc2 binder;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindAsyncThird2(FSharpAsync_1U computation, FSharpFunc2 binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Binder over a panel's complete list of file items. It changes the state of the items that
  /// share ifi's ct, then returns an async that refreshes fp for that one ct.
  /// </summary>
  [global::System.Serializable]
  internal sealed class MarkItemStatesAndSave : FSharpFunc<FSharpList<i_file_item>, FSharpAsync_1U>
  {
    public wnd_file_panel fp;

    public userData uid;

    public i_file_item ifi;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal MarkItemStatesAndSave(wnd_file_panel fp, userData uid, i_file_item ifi)
    {
      this.fp = fp;
      this.uid = uid;
      this.ifi = ifi;
    }

    /// <summary>
    /// The marking happens as soon as Invoke is called, that is, when the bind reaches this step.
    /// The refresh in the returned async runs later.
    /// </summary>
    public override FSharpAsync_1U Invoke(FSharpList<i_file_item> allif)
    {
      // Walks the F# list node by node. A node whose TailOrNull is null is the empty end, so an
      // empty list marks nothing and goes straight to the refresh.
      var rest = allif;
      for (; ; )
      {
        var tail = rest.TailOrNull;
        if (tail != null)
        {
          var x = rest.HeadOrDefault;
          // Structural equality on ct means every item with that ct is changed, not only the first
          // one found. Items are changed in place in the list that was passed in.
          if (x.ifi_ct.Equals(ifi.ifi_ct, LanguagePrimitives.GenericEqualityComparer))
          {
            // Matching items are marked as present in the database only; the others keep their
            // state.
            x.ifi_state = ifi_st.ifi_st_db_only;
          }
          rest = tail;
          continue;
        }
        break;
      }
      // The refresh gets the single ct as a one-element list, and UnitAsyncFactoryThird closes the
      // chain with unit. MakeAsync defers the refresh until the returned async is run.
      return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncThird2(mainSplit3.refreshFilePanelAfterDbChange(uid, ListModule.Singleton(ifi.ifi_ct), fp), UnitAsyncFactoryThird.UnitAsyncThirdInstance));
    }
  }

  /// <summary>
  /// Bind step that feeds the list of file items produced by computation into binder, a list
  /// consumer such as MarkItemStatesAndSave.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindItemListAsync : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<i_file_item>> computation;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<i_file_item>, FSharpAsync_1U> binder;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal BindItemListAsync(FSharpAsync<FSharpList<i_file_item>> computation, FSharpFunc<FSharpList<i_file_item>, FSharpAsync_1U> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind(ctxt, computation, binder);
  }

  /// <summary>
  /// Resets the shared right-button state to released. RightClickAsync runs it after the menu work,
  /// so a later release without a new press opens nothing.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReleaseMouseState : FSharpFunc2
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ReleaseMouseState()
    {
    }

    public override FSharpAsync_1U Invoke(Unit unitValue)
    {
      MiscAfterDb2.g_right_mouse_button_state_fp = MiscAfterDb2.right_mouse_button_state_fp.Rmbfp_released;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly ReleaseMouseState ReleaseMouseInstance = new ReleaseMouseState();
  }

  [global::System.Serializable]
  internal sealed class ReturnStoredAsync : FSharpFunc2
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync_1U computation2;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ReturnStoredAsync(FSharpAsync_1U computation2)
    {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Returns the same stored async whatever the argument. In RightClickAsync that async is the
    /// delayed ReleaseMouseState step.
    /// </summary>
    public override FSharpAsync_1U Invoke(Unit unitValue) => computation2;
  }

  /// <summary>
  /// Runs computation1 and then part2. By bind semantics, part2 is not reached when computation1
  /// fails or is cancelled.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SequenceAsync2 : FSharpFuncA
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync_1U computation1;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc2 part2;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal SequenceAsync2(FSharpAsync_1U computation1, FSharpFunc2 part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind(ctxt, computation1, part2);
  }

  [global::System.Serializable]
  internal sealed class RightClickAsync : FSharpFunc2
  {
    public wnd_file_panel fp;

    public userData uid;

    public System.Windows.Input.MouseButtonEventArgs ea;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal RightClickAsync(wnd_file_panel fp, userData uid, System.Windows.Input.MouseButtonEventArgs ea)
    {
      this.fp = fp;
      this.uid = uid;
      this.ea = ea;
    }

    public override FSharpAsync_1U Invoke(Unit unitValue)
    {
      // Marking the event handled stops it from reaching handlers further along the routed event
      // path that do not ask for handled events.
      ea.Handled = true;
      // The state is read once, before the reset that is built below, so doRightButtonForFile
      // receives the press recorded by RightButtonDownHandler.
      var state = MiscAfterDb2.g_right_mouse_button_state_fp;
      // When the state is released (no press recorded, or already used), part1 does nothing, but
      // the reset still runs.
      var part1 = state.IsRmbfp_released ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero() : mainSplit3.doRightButtonForFile(fp, uid, state, null);
      FSharpAsync_1U computation;
      {
        // The reset is delayed and sequenced after part1, so the state goes back to released only
        // once part1's async, including any menu work it returns, has finished.
        FSharpAsync_1U computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(ReleaseMouseState.ReleaseMouseInstance);
        FSharpFunc2 part2 = new ReturnStoredAsync(computation1);
        computation = AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync2(part1, part2));
      }
      return computation;
    }
  }

  /// <summary>
  /// Handler object for the right-button release on a file panel. It keeps the panel and user data
  /// that the menu code needs.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName()]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class RightButtonHandler
  {
    public wnd_file_panel fp;

    public userData uid;

    public RightButtonHandler(wnd_file_panel fp, userData uid) { this.fp = fp; this.uid = uid; }

    internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
    {
      // Delay defers RightClickAsync until the async starts. StartImmediate then runs it on the
      // thread raising the event, up to its first real asynchronous wait, so ea.Handled is set
      // while the event is still being routed.
      var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RightClickAsync(fp, uid, ea));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Subscribes the given handler to DragEnter on the border. RemoveDragEnterHandler undoes this,
  /// and removal only works with the same delegate instance that was added.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AddDragEnterHandler : FSharpFunc<System.Windows.DragEventHandler, Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Border eventTarget;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal AddDragEnterHandler(System.Windows.Controls.Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.DragEventHandler eventDelegate)
    {
      eventTarget.DragEnter += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Counterpart of AddDragEnterHandler. Removing a delegate that is not subscribed leaves
  /// DragEnter unchanged.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RemoveDragEnterHandler : FSharpFunc<System.Windows.DragEventHandler, Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Border eventTarget;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal RemoveDragEnterHandler(System.Windows.Controls.Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.DragEventHandler eventDelegate)
    {
      eventTarget.DragEnter -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# callback to the two-argument WPF drag delegate.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName()]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class DragCallbackInvoker
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.DragEventArgs, Unit>> callback;

    public DragCallbackInvoker(FSharpFunc<object, FSharpFunc<System.Windows.DragEventArgs, Unit>> callback) { this.callback = callback; }

    /// <summary>
    /// InvokeFast applies sender and arguments in one call, which avoids building an intermediate
    /// closure when callback supports a direct two-argument call.
    /// </summary>
    internal void Invoke(object delegateArg0, System.Windows.DragEventArgs delegateArg1) => FSharpFunc<object, System.Windows.DragEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
  }

  [global::System.Serializable]
  internal sealed class DragHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.DragEventArgs, Unit>>, System.Windows.DragEventHandler>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal DragHandlerFactory()
    {
    }

    /// <summary>
    /// Each call creates a new delegate around callback, so a caller that later unsubscribes must
    /// keep the instance returned here.
    /// </summary>
    public override System.Windows.DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.DragEventArgs, Unit>> callback) => new System.Windows.DragEventHandler(new mainSplit3.DragCallbackInvoker(callback).Invoke);

    internal static readonly DragHandlerFactory DragHandlerFactoryInstance = new DragHandlerFactory();
  }

  /// <summary>
  /// Keeps only physical-set tabbles whose item is a pts tag. Any other union case gives false.
  /// </summary>
  [global::System.Serializable]
  internal sealed class IsPtsTabbleFilter : FSharpFunc<phTabble, bool>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal IsPtsTabbleFilter()
    {
    }

    public override bool Invoke(phTabble tabble)
    {
      if (tabble is phTabble.PhysicalSetCase)
      {
        var p = (phTabble.PhysicalSetCase)tabble;
        if (p.Item.IsPtsTag)
        {
          return true;
        }
      }
      return false;
    }

    internal static readonly IsPtsTabbleFilter IsPtsTabbleFilterInstance = new IsPtsTabbleFilter();
  }

  /// <summary>
  /// Maps an active tabble entry to the tabble currently shown in its tab.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ActiveTabbleSelector : FSharpFunc<activeTabbleAndData, phTabble>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ActiveTabbleSelector()
    {
    }

    public override phTabble Invoke(activeTabbleAndData at) => at.atdAt.CurrentTab;

    internal static readonly ActiveTabbleSelector ActiveTabbleSelectorInstance = new ActiveTabbleSelector();
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName()]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed partial class FilePanelHolder
  {
    /// <summary>
    /// Panel kept by this holder object; it is set only in the constructor.
    /// </summary>
    public wnd_file_panel fp;

    public FilePanelHolder(wnd_file_panel fp) { this.fp = fp; }
  }

  /// <summary>
  /// Right button pressed in a file panel: what it is on (a tabble, else a file item, else the
  /// panel itself) is kept until the button is released.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RightButtonDownHandler
  {
    public wnd_file_panel fp;

    internal RightButtonDownHandler(wnd_file_panel fp)
    {
      this.fp = fp;
    }

    internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
    {
      // Starts from OriginalSource, the element actually hit, rather than s, the element the
      // handler is attached to.
      System.Windows.DependencyObject d = ea.OriginalSource as System.Windows.DependencyObject;
      // Climbs toward the root until an ISelectableTabble is found or there is no parent.
      // VisualTreeHelper.GetParent accepts only Visual or Visual3D, so other elements, such as
      // text content elements, climb through the logical tree instead.
      while (d != null && !(d is ISelectableTabble))
      {
        d = d is System.Windows.Media.Visual || d is System.Windows.Media.Media3D.Visual3D ? System.Windows.Media.VisualTreeHelper.GetParent(d) : System.Windows.LogicalTreeHelper.GetParent(d);
      }
      // A tabble found above the hit point wins. Otherwise the panel's file items are fetched with
      // allIfisInFp and passed to FileListLoader to decide what was pressed.
      FSharpAsync<MiscAfterDb2.su_cosa_ho_premuto_fp> pressed = d is ISelectableTabble ist
        ? ExtraTopLevelOperators.DefaultAsyncBuilder.Return(MiscAfterDb2.su_cosa_ho_premuto_fp.NewScpTabble(ist))
        : ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Misc.allIfisInFp(fp), new FileListLoader(fp));
      FSharpAsync_1U keep = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(pressed, FSharpFunc<MiscAfterDb2.su_cosa_ho_premuto_fp, FSharpAsync_1U>.FromConverter(su =>
      {
        // There is only one global state, so a new press replaces an earlier press that was never
        // released.
        MiscAfterDb2.g_right_mouse_button_state_fp = MiscAfterDb2.right_mouse_button_state_fp.NewRmbfp_pressed_maybe_dragging_fake(new MiscAfterDb2.RmbPressedOn(su));
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }));
      // Started immediately, so a tabble hit is stored before this handler returns. The file-item
      // branch can finish later, once allIfisInFp completes.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(keep), null);
    }
  }

  /// <summary>
  /// Right button released after a press in a file panel: opens the menu of what was pressed. The
  /// menu of a file item acts on all the selected items when it is one of them, else on it alone;
  /// a press on no item opens the menu of the panel.
  /// </summary>
  internal static FSharpAsync_1U doRightButtonForFile(wnd_file_panel fp, userData uid, MiscAfterDb2.right_mouse_button_state_fp state, Unit unitVar)
  {
    // Stays ScpNothing unless the state is a press whose item is RmbPressedOn. That case leads to
    // the panel menu at the end.
    MiscAfterDb2.su_cosa_ho_premuto_fp su = MiscAfterDb2.su_cosa_ho_premuto_fp.ScpNothing;
    if (state is MiscAfterDb2.right_mouse_button_state_fp.Rmbfp_pressed_maybe_dragging_fake pressed && pressed.item is MiscAfterDb2.RmbPressedOn on)
    {
      su = on.item;
    }
    if (su is MiscAfterDb2.su_cosa_ho_premuto_fp.ScpFile file)
    {
      // Example: with selected cts [a; b], a right-click on b gives a menu for [a; b], and a
      // right-click on c gives [c]. selected_cts itself is not changed here.
      FSharpList<ctInDbFormat> cts = ListModule.Exists(new CtMatchPredicate(file.item), fp.selected_cts)
        ? fp.selected_cts
        : FSharpList<ctInDbFormat>.Cons(file.item.ifi_ct, FSharpList<ctInDbFormat>.Empty);
      // Delay means BuildContextMenu runs only when the returned async is run, which is inside
      // RightClickAsync's sequence, before the state reset.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new BuildContextMenu(uid, cts, fp));
    }
    // SuggestedTabbles is an F# option whose None is null. Without suggestions, a tabble press
    // falls through to the panel menu.
    if (su is MiscAfterDb2.su_cosa_ho_premuto_fp.ScpTabble tabble && fp.SuggestedTabbles != null)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ContextMenuBuilder(fp, uid, tabble.item, fp.SuggestedTabbles.Value));
    }
    // Reached for ScpNothing, for any other pressed kind, and for a tabble press without
    // suggestions. unitVar is never read.
    return mainRec.openFilePanelContextMenu(fp, uid);
  }
}
