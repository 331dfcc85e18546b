/*
 * Handles a click on a tabble tree item in the quick tabble selector dialog. If the clicked item
 * is visible enough, it builds a new tree item for the same tabble, creates its icon control
 * asynchronously, inserts the item into the panel and animates it, then marks the mouse event
 * handled. TabbleClickHandler2 starts the chain, CreateTabbleOnClick decides what to do,
 * InsertTabbleControl receives the created control, and TabbleAddedAnimation plays the animation.
 * The small classes in between link F# async steps: each holds a first computation and the
 * continuation to run after it. AddRecentItemAsync separately appends an item to a recent-items
 * list and may select the first row.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLibCSharp;
using TabbleElementFactory = Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.phTabble, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.labParentsForMoving, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.initTabbleElementData, Microsoft.FSharp.Control.FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>;

public static partial class mainRec {

  internal sealed partial class AsyncBindTemplate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Stores a unit computation and the continuation to run once that computation completes.
    /// </summary>
    internal AsyncBindTemplate(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Binds within the caller's activation context, so the binder runs only after the
      // computation finishes and receives its unit result.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Delayed body built by InsertTabbleControl. It runs only after the first-flash step and shows
  /// the newly added item with an animation.
  /// </summary>
  [Serializable]
  internal sealed class TabbleAddedAnimation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public uc_quick_tabble_selector TabbleSelector;
    public userData uid;
    public ucTabbleTree TabbleTree;
    public ucTabbleTree new_item;
    internal TabbleAddedAnimation(uc_quick_tabble_selector ts, userData uid, ucTabbleTree kit, ucTabbleTree new_item)
    {
      this.TabbleSelector = ts;
      this.uid = uid;
      this.TabbleTree = kit;
      this.new_item = new_item;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The item is scrolled into view first, so it is visible while the animation plays on it.
      new_item.BringIntoView();
      // Passes the clicked tree item's m_ak and m_ak_str, not the new item's, together with the
      // new item as the animation target.
      FSharpAsync<Unit> animation = mainRec.animateTabbleAddedToQuickDialog(TabbleTree, TabbleTree.m_ak, TabbleTree.m_ak_str, TabbleSelector, new_item, uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.AsyncUnitFactory.Instance;
      // The resulting async finishes the animation first, then continues with whatever
      // AsyncUnitFactory.Instance yields.
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindTemplate(animation, binder));
    }
  }

  /// <summary>
  /// Ignores its unit argument and hands back the stored computation. Because it is the second half
  /// of a Bind, the stored async starts only after the first one completes.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;
    internal ReturnStoredUnitAsync(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequences two unit computations: computation1 runs first, then part2 is invoked with its
  /// result.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    internal SequenceUnitAsync3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Continuation that receives the created TabbleControl and puts it into the dialog.
  /// </summary>
  [Serializable]
  internal sealed class InsertTabbleControl : FSharpFunc<TabbleControl, FSharpAsync<Unit>> {
    public Panel wp_tabbles;
    public uc_quick_tabble_selector TabbleSelector;
    public arrange_mode_quick_dialog ArrangeMode;
    public userData uid;
    public ucTabbleTree TabbleTree;
    public ucTabbleTree new_item;
    internal InsertTabbleControl(Panel wp_tabbles, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, userData uid, ucTabbleTree kit, ucTabbleTree new_item)
    {
      this.wp_tabbles = wp_tabbles;
      this.TabbleSelector = ts;
      this.ArrangeMode = arm;
      this.uid = uid;
      this.TabbleTree = kit;
      this.new_item = new_item;
    }
    public override FSharpAsync<Unit> Invoke(TabbleControl ta)
    {
      // The control's UI element becomes the icon inside the new item's border.
      new_item.border_icon.Child = ta.uiel;
      // Wraps the new item's left-button-down event in add and remove closures, so a handler can
      // be attached through an F# event object.
      IDelegateEvent<MouseButtonEventHandler> leftButtonDown = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new mainRec.NewItemLeftDownAdder(new_item), new mainRec.NewItemLeftDownRemover(new_item), mainRec.LeftButtonBridgeFactory.Instance);
      // After this, clicking the added item runs AnimateRemoveClickHandler, which is given the
      // same panel, selector, arrange mode and user data.
      leftButtonDown.AddHandler(new MouseButtonEventHandler(new mainRec.AnimateRemoveClickHandler(wp_tabbles, TabbleSelector, ArrangeMode, uid, new_item).Invoke));
      // The count is read from the selector's own wp_tabbles before the Add below, so zero means
      // the list was empty before this click.
      int numTabbles = TabbleSelector.wp_tabbles.Children.Count;
      wp_tabbles.Children.Add(new_item);
      // Both refreshes run after the Add, so they see the new item in the panel.
      mainSplit2.wnd_riattiva_gli_item_che_lo_richiedono(TabbleSelector);
      mainRec.UpdateQuickSelectorState(TabbleSelector, null);
      FSharpAsync<Unit> firstFlash;
      // Only for the first item is the selector's border flashed: duration argument 3.0, low
      // intensity. The flash is called directly, so the async returned here does not wait on it.
      // Both branches yield an empty async.
      if (numTabbles == 0) {
        Misc.fai_lampeggiare_bordo(Misc.bordo_o_rett.NewBor_border(TabbleSelector.border_flash), 3.0, Misc.flash_max_intensity.Fmi_low, false);
        firstFlash = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      } else {
        firstFlash = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation1 = firstFlash;
      // Delay defers BringIntoView and the animation until the returned async actually runs, which
      // is after firstFlash.
      FSharpAsync<Unit> a = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.TabbleAddedAnimation(TabbleSelector, uid, TabbleTree, new_item));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainRec.ReturnStoredUnitAsync(a);
      // Builds the returned async: the empty first step, then the delayed animation.
      return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitAsync3(computation1, part2));
    }
  }

  /// <summary>
  /// Binds the control-creating computation to a continuation that takes the TabbleControl and
  /// returns a unit async.
  /// </summary>
  [Serializable]
  internal sealed class BindTabbleControlAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<TabbleControl> computation;
    public FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder;
    internal BindTabbleControlAsync2(FSharpAsync<TabbleControl> computation, FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, TabbleControl>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// When run, sets Handled on the mouse event, so WPF skips later handlers that do not ask for
  /// handled events.
  /// </summary>
  [Serializable]
  internal sealed class MarkEventHandled : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public MouseButtonEventArgs MouseEventArgs;
    internal MarkEventHandled(MouseButtonEventArgs ea)
    {
      this.MouseEventArgs = ea;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      MouseEventArgs.Handled = true;
      // Completes immediately once the flag is set.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Returns the stored mark-handled computation when invoked, making it the second step of
  /// SequenceHandledAsync.
  /// </summary>
  [Serializable]
  internal sealed class ContinueWithHandledAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;
    internal ContinueWithHandledAsync(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Runs the add-item step first and the mark-handled step second. Handled is set only if the
  /// first step completes.
  /// </summary>
  [Serializable]
  internal sealed class SequenceHandledAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    internal SequenceHandledAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Delayed body of a click. It captures everything needed to build the new item and, at the end,
  /// mark the event handled.
  /// </summary>
  [Serializable]
  internal sealed class CreateTabbleOnClick : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public Panel wp_tabbles;
    public uc_quick_tabble_selector TabbleSelector;
    public arrange_mode_quick_dialog ArrangeMode;
    public userData uid;
    public phTabble PhTabble;
    public initTabbleElementData InitData;
    public string tname;
    public ucTabbleTree TabbleTree;
    public MouseButtonEventArgs MouseEventArgs;
    internal CreateTabbleOnClick(Panel wp_tabbles, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, userData uid, phTabble ak, initTabbleElementData dat, string tname, ucTabbleTree kit, MouseButtonEventArgs ea)
    {
      this.wp_tabbles = wp_tabbles;
      this.TabbleSelector = ts;
      this.ArrangeMode = arm;
      this.uid = uid;
      this.PhTabble = ak;
      this.InitData = dat;
      this.tname = tname;
      this.TabbleTree = kit;
      this.MouseEventArgs = ea;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> addItem;
      // Nothing is added when the clicked item's opacity is 0.5 or less. For example, at 0.3
      // addItem is empty, but the event is still marked handled.
      if (TabbleTree.Opacity > 0.5) {
        // New tree item for the same tabble and name, placed in the dialog canvas with no parents
        // available for moving.
        ucTabbleTree newItem = new ucTabbleTree(tname, PhTabble, what_canvas_to_put_tabble_into.Wctpti_dialog, labParentsForMoving.LpNotAvailable, InitData);
        MiscAfterDb.initUcTabbleTree(newItem);
        // Reads the globally registered element factory through its reference cell at the moment
        // of the click.
        FSharpRef<FSharpOption<TabbleElementFactory>> factoryRef = mainSplit2b.gUiCreateTabbleElementOfAk;
        // Partially applies the factory with the tabble, no move parents, the dialog canvas and
        // false. The file panel, user data and init data remain to be supplied.
        FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>> boundFactory = FSharpFunc<FSharpRef<FSharpOption<TabbleElementFactory>>, phTabble>.InvokeFast<labParentsForMoving, what_canvas_to_put_tabble_into, bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>(mainRec.FunctionRefInvoker.Instance, factoryRef, PhTabble, labParentsForMoving.LpNotAvailable, what_canvas_to_put_tabble_into.Wctpti_dialog, false);
        // A null FSharpOption is None, so no file panel is passed.
        FSharpOption<wnd_file_panel> noFilePanel = null;
        FSharpAsync<TabbleControl> createControl = FSharpFunc<FSharpOption<wnd_file_panel>, userData>.InvokeFast<initTabbleElementData, FSharpAsync<TabbleControl>>(boundFactory, noFilePanel, uid, InitData);
        FSharpFunc<TabbleControl, FSharpAsync<Unit>> insert = new mainRec.InsertTabbleControl(wp_tabbles, TabbleSelector, ArrangeMode, uid, TabbleTree, newItem);
        // The control is created first; its result is then bound to InsertTabbleControl, which
        // inserts newItem.
        addItem = AsyncPrimitives.MakeAsync<Unit>(new BindTabbleControlAsync2(createControl, insert));
      } else {
        addItem = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> markHandled = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.MarkEventHandled(MouseEventArgs));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainRec.ContinueWithHandledAsync(markHandled);
      return AsyncPrimitives.MakeAsync<Unit>(new SequenceHandledAsync(addItem, part2));
    }
  }

  /// <summary>
  /// Holds the state captured for one tabble entry; Invoke is used as the body of a
  /// MouseButtonEventHandler.
  /// </summary>
  [Serializable]
  internal sealed class TabbleClickHandler2 {
    public Panel wp_tabbles;
    public uc_quick_tabble_selector TabbleSelector;
    public arrange_mode_quick_dialog ArrangeMode;
    public userData uid;
    public phTabble PhTabble;
    public initTabbleElementData InitData;
    public string tname;
    public ucTabbleTree TabbleTree;
    public TabbleClickHandler2(Panel wp_tabbles, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, userData uid, phTabble ak, initTabbleElementData dat, string tname, ucTabbleTree kit)
    {
      this.wp_tabbles = wp_tabbles;
      this.TabbleSelector = ts;
      this.ArrangeMode = arm;
      this.uid = uid;
      this.PhTabble = ak;
      this.InitData = dat;
      this.tname = tname;
      this.TabbleTree = kit;
    }
    internal void Invoke(object s, MouseButtonEventArgs ea)
    {
      FSharpAsync<Unit> a = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.CreateTabbleOnClick(wp_tabbles, TabbleSelector, ArrangeMode, uid, PhTabble, InitData, tname, TabbleTree, ea));
      // StartImmediate runs the chain on the calling UI thread until its first asynchronous wait.
      // Exceptions other than cancellation are caught and shown as a crash, and the null option
      // means no cancellation token is supplied.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), (FSharpOption<System.Threading.CancellationToken>) null);
    }
  }

  /// <summary>
  /// Appends a tree item to the recent list as a delayed async step.
  /// </summary>
  [Serializable]
  internal sealed class AddRecentItemAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public ListView lv_recenti;
    public bool ho_digitato_qualcosa;
    public int indice;
    public ucTabbleTree TabbleTree;
    internal AddRecentItemAsync(ListView lv_recenti, bool ho_digitato_qualcosa, int indice, ucTabbleTree kit)
    {
      this.lv_recenti = lv_recenti;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.indice = indice;
      this.TabbleTree = kit;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg369)
    {
      // The index returned by Add is not used.
      int a = lv_recenti.Items.Add(TabbleTree);
      // Selects the first row only when this is item 0 and something has been typed. For example,
      // indice 0 with typing selects row 0, while indice 0 without typing selects nothing.
      if (indice == 0 && ho_digitato_qualcosa)
      {
        lv_recenti.SelectedIndex = 0;
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed partial class BindAsyncStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// The unit computation to run first and the continuation it is bound to.
    /// </summary>
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  }
}
