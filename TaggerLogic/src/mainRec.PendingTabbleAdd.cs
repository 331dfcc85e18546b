/*
 * Runs the quick tabble selector's add and remove flows as chains of F# async steps. A step holds
 * the values it needs in fields, and each Invoke either does UI work or builds the next async link
 * with AsyncPrimitives.Bind and MakeAsync. When a tabble is added, the selection is reset, the
 * tabble is scrolled into view and animated, Tabbles_decl.disp runs, and focus returns to
 * txt_tabble. TabbleAddStep wires mouse handlers onto the new ucTabbleTree and puts it in
 * wp_tabbles, and its left-button handler starts the remove animation. The steps share the
 * ucTabbleTree through one FSharpRef, so each reads the current contents when it runs.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TaggerLibCSharp;

public static partial class mainRec
{
  internal sealed partial class AnimateRemoveState
  {
    /// <summary>
    /// Mouse handler attached by TabbleAddStep. It builds the remove animation and starts it at
    /// once on the calling thread, so its first part runs on the UI thread that raised the event.
    /// </summary>
    internal void Invoke(object s, MouseButtonEventArgs ea)
    {
      // Delay keeps AnimateRemoveAsync from doing anything until the async is started on the next
      // line.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.AnimateRemoveAsync(TabbleSelector, ArrangeMode, uid, TabbleTreeRef));
      // The computation is wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled before it
      // starts, and a null option means no cancellation token is given.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation2), (FSharpOption<CancellationToken>) null);
    }
  }

  /// <summary>
  /// Binder that receives the TabbleControl built for a new tabble and inserts it into the
  /// selector. The ucTabbleTree comes from the uct ref cell, so the one in uct.contents at call
  /// time is used.
  /// </summary>
  [Serializable]
  internal sealed class TabbleAddStep : FSharpFunc<TabbleControl, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Fields are copies of the enclosing values, kept so the handlers built in Invoke can capture
    /// them.
    /// </summary>
    public Tabbles_decl.phTabble ak;
    public uc_quick_tabble_selector ts;
    public Window dialog_win;
    public Tabbles_decl.arrange_mode_quick_dialog arm;
    public Tabbles_decl.userData uid;
    public Tabbles_decl.initTabbleElementData dat;
    /// <summary>
    /// A ref cell rather than a plain ucTabbleTree, so this step and the handlers it creates all
    /// reach the same contents.
    /// </summary>
    public FSharpRef<ucTabbleTree> uct;

    [DebuggerNonUserCode]
    internal TabbleAddStep(
      Tabbles_decl.phTabble ak,
      uc_quick_tabble_selector ts,
      Window dialog_win,
      Tabbles_decl.arrange_mode_quick_dialog arm,
      Tabbles_decl.userData uid,
      Tabbles_decl.initTabbleElementData dat,
      FSharpRef<ucTabbleTree> uct)
    {
      this.ak = ak;
      this.ts = ts;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.dat = dat;
      this.uct = uct;
    }

    /// <summary>
    /// Event wiring happens before the control is added to the panel, so the tabble already answers
    /// clicks when it first appears.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(TabbleControl ta)
    {
      // CreateEvent builds an event from the attacher and detacher closures over uct, and
      // AddHandler runs the attacher with a delegate that wraps DialogMouseHandler.
      RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>) new mainRec.PreviewRightButtonAttacher(uct), (FSharpFunc<MouseButtonEventHandler, Unit>) new mainRec.PreviewRightButtonDetacher(uct), (FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>) mainRec.PreviewMouseButtonHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new mainRec.DialogMouseHandler(ak, dialog_win, uid, dat).Invoke));
      ((Decorator) uct.contents.border_icon).Child = ta.uiel;
      // The left-button handler is AnimateRemoveState, so a click on the added tabble starts its
      // removal animation.
      RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>) new mainRec.LeftButtonAttacher(uct), (FSharpFunc<MouseButtonEventHandler, Unit>) new mainRec.LeftButtonDetacher(uct), (FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>) mainRec.LeftButtonHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new mainRec.AnimateRemoveState(ts, arm, uid, uct).Invoke));
      // The child count is read before the Add, so it tells whether the panel was empty. For
      // example, with 0 children the flash below runs, and with 2 children it does not.
      int count = ((Panel) ts.wp_tabbles).Children.Count;
      int num = ((Panel) ts.wp_tabbles).Children.Add((UIElement) uct.contents);
      // Selector state is refreshed after the Add, so it sees the new child.
      mainRec.UpdateQuickSelectorState(ts, null);
      // Only the first tabble added to an empty panel flashes border_flash, for 3.0 with low
      // intensity. Both branches return the same empty async.
      if (count == 0)
      {
        Misc.fai_lampeggiare_bordo(Misc.bordo_o_rett.NewBor_border(ts.border_flash), 3.0, Misc.flash_max_intensity.Fmi_low, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Bind link that runs the TabbleControl computation and passes its result to the binder, which
  /// here is the TabbleAddStep shape.
  /// </summary>
  [Serializable]
  internal sealed class BindTabbleStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<TabbleControl> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindTabbleStep(
      FSharpAsync<TabbleControl> computation,
      FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Bind runs computation in the caller's activation context and continues with binder, so
    /// cancellation and exceptions follow ctxt.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, TabbleControl>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Last step of the add chain: puts keyboard focus back in txt_tabble.
  /// </summary>
  [Serializable]
  internal sealed class FocusTabbleTextStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public uc_quick_tabble_selector ts;

    [DebuggerNonUserCode]
    internal FocusTabbleTextStep(uc_quick_tabble_selector ts) => this.ts = ts;

    public override FSharpAsync<Unit> Invoke(Unit _arg199)
    {
      Tabbles_decl.setFocus(ts.txt_tabble);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Bind link used by DisposeThenFocusStep so that the focus step starts only after
  /// Tabbles_decl.disp has completed.
  /// </summary>
  [Serializable]
  internal sealed class ContinueAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal ContinueAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Runs Tabbles_decl.disp and then FocusTabbleTextStep, in that order.
  /// </summary>
  [Serializable]
  internal sealed class DisposeThenFocusStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public uc_quick_tabble_selector ts;

    [DebuggerNonUserCode]
    internal DisposeThenFocusStep(uc_quick_tabble_selector ts) => this.ts = ts;

    public override FSharpAsync<Unit> Invoke(Unit _arg198)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.FocusTabbleTextStep(ts);
      // MakeAsync wraps the bind, so nothing runs until this returned async is itself bound or
      // started.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.ContinueAsyncStep(computation, binder));
    }
  }

  /// <summary>
  /// Same bind link shape, used to run DisposeThenFocusStep after the add animation finishes.
  /// </summary>
  [Serializable]
  internal sealed class ContinueAfterStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal ContinueAfterStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Runs animateTabbleAddedToQuickDialog and then the dispose-and-focus step.
  /// </summary>
  [Serializable]
  internal sealed class AnimateTabbleAddedStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public UIElement chosenKit;
    public Tabbles_decl.phTabble ak;
    public string akStr;
    public uc_quick_tabble_selector ts;
    public Tabbles_decl.userData uid;
    public FSharpRef<ucTabbleTree> uct;

    [DebuggerNonUserCode]
    internal AnimateTabbleAddedStep(
      UIElement chosenKit,
      Tabbles_decl.phTabble ak,
      string akStr,
      uc_quick_tabble_selector ts,
      Tabbles_decl.userData uid,
      FSharpRef<ucTabbleTree> uct)
    {
      this.chosenKit = chosenKit;
      this.ak = ak;
      this.akStr = akStr;
      this.ts = ts;
      this.uid = uid;
      this.uct = uct;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // uct.contents is read here, when the step runs, so the animation targets whatever control
      // the ref cell holds at that moment.
      FSharpAsync<Unit> computation = mainRec.animateTabbleAddedToQuickDialog(this.chosenKit, this.ak, this.akStr, this.ts, this.uct.contents, this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.DisposeThenFocusStep(this.ts);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.ContinueAfterStep(computation, binder));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the stored computation. This turns an already built
  /// async into the second half of a sequence.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputationStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnComputationStep2(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    /// <summary>
    /// The same computation instance is returned on every call. It is built once by Delay, and its
    /// body runs afresh each time it is started.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Sequencing link: runs computation1, then part2 with its unit result.
  /// </summary>
  [Serializable]
  internal sealed class RunThenStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal RunThenStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
  /// Entry of the add chain. It clears the current selection, then builds the animation, dispose
  /// and focus chain behind it.
  /// </summary>
  [Serializable]
  internal sealed class SelectCategoryAndAddStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public UIElement chosenKit;
    public Tabbles_decl.phTabble ak;
    public string akStr;
    public uc_quick_tabble_selector ts;
    public Tabbles_decl.arrange_mode_quick_dialog arm;
    public Tabbles_decl.userData uid;
    public FSharpRef<ucTabbleTree> uct;

    [DebuggerNonUserCode]
    internal SelectCategoryAndAddStep(
      UIElement chosenKit,
      Tabbles_decl.phTabble ak,
      string akStr,
      uc_quick_tabble_selector ts,
      Tabbles_decl.arrange_mode_quick_dialog arm,
      Tabbles_decl.userData uid,
      FSharpRef<ucTabbleTree> uct)
    {
      this.chosenKit = chosenKit;
      this.ak = ak;
      this.akStr = akStr;
      this.ts = ts;
      this.arm = arm;
      this.uid = uid;
      this.uct = uct;
    }

    /// <summary>
    /// BringIntoView and the selection change run synchronously in Invoke, before the returned
    /// async is started.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ((FrameworkElement) this.uct.contents).BringIntoView();
      FSharpAsync<Unit> zero;
      // In flat mode the selection to clear is in lv_recent_tabbles, and -1 means no item is
      // selected. Otherwise the selection is the selected TreeViewItem in tv_cats.
      if (this.arm.IsAmqFlat)
      {
        ((Selector) this.ts.lv_recent_tabbles).SelectedIndex = -1;
        zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        TreeViewItem selectedItem = (TreeViewItem) this.ts.tv_cats.SelectedItem;
        // tv_cats may have nothing selected, and then there is nothing to clear.
        if (selectedItem == null)
        {
          zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          selectedItem.IsSelected = false;
          zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
      FSharpAsync<Unit> computation = zero;
      // Delay defers building the animation step until the first computation completes, so
      // uct.contents is read after the selection reset.
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.AnimateTabbleAddedStep(this.chosenKit, this.ak, this.akStr, this.ts, this.uid, this.uct));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.ReturnComputationStep2(computation1);
      // The zero computation comes first, so the animation begins right after it, within the same
      // async run.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.RunThenStep(computation, part2));
    }
  }

  /// <summary>
  /// Same shape as ReturnComputationStep2: the unit argument is ignored and a prebuilt computation
  /// is handed back as the next part of a sequence.
  /// </summary>
  [Serializable]
  internal sealed class ReturnSecondComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnSecondComputationStep(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Sequencing link like RunThenStep: computation1 runs, then part2 is called with its unit
  /// result.
  /// </summary>
  [Serializable]
  internal sealed class RunThenPartStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal RunThenPartStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  [Serializable]
  internal sealed partial class PendingTabbleAddData : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Captured state shared by the add closures. TabbleAddStep and SelectCategoryAndAddStep use
    /// subsets of these fields, plus the uct ref cell.
    /// </summary>
    public UIElement chosenKit;
    public Tabbles_decl.phTabble ak;
    public string akStr;
    public uc_quick_tabble_selector ts;
    public Window dialog_win;
    public Tabbles_decl.arrange_mode_quick_dialog arm;
    public Tabbles_decl.userData uid;
    public Tabbles_decl.initTabbleElementData dat;

    [DebuggerNonUserCode]
    internal PendingTabbleAddData(
      UIElement chosenKit,
      Tabbles_decl.phTabble ak,
      string akStr,
      uc_quick_tabble_selector ts,
      Window dialog_win,
      Tabbles_decl.arrange_mode_quick_dialog arm,
      Tabbles_decl.userData uid,
      Tabbles_decl.initTabbleElementData dat)
    {
      this.chosenKit = chosenKit;
      this.ak = ak;
      this.akStr = akStr;
      this.ts = ts;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.dat = dat;
    }
  }

  /// <summary>
  /// Predicate over active tabbles that is true when fol is a parent of the tabble's CurrentTab, as
  /// decided by Misc.folderTabbleIsParentOfTabble.
  /// </summary>
  [Serializable]
  internal sealed class FolderParentFilter : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
  {
    public Tabbles_decl.logicalFolderShortcut fol;

    [DebuggerNonUserCode]
    internal FolderParentFilter(Tabbles_decl.logicalFolderShortcut fol) => this.fol = fol;

    public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
    {
      return Misc.folderTabbleIsParentOfTabble(this.fol, at.atdAt.CurrentTab);
    }
  }

  /// <summary>
  /// Shared singleton link that completes its activation at once with unit and no further work.
  /// </summary>
  [Serializable]
  internal sealed class SuccessReturnStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Set once by the static constructor, so every use shares one instance.
    /// </summary>
    internal static readonly mainRec.SuccessReturnStep Instance;

    [DebuggerNonUserCode]
    internal SuccessReturnStep()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    static SuccessReturnStep() => mainRec.SuccessReturnStep.Instance = new mainRec.SuccessReturnStep();
  }

  /// <summary>
  /// Binder that ignores its argument and returns an async that succeeds at once. It is used where
  /// a chain needs a step that does nothing.
  /// </summary>
  [Serializable]
  internal sealed class EmptyAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.EmptyAsyncStep Instance;

    [DebuggerNonUserCode]
    internal EmptyAsyncStep()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg201)
    {
      // Each call creates a fresh async around the shared SuccessReturnStep.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.SuccessReturnStep.Instance);
    }

    static EmptyAsyncStep() => mainRec.EmptyAsyncStep.Instance = new mainRec.EmptyAsyncStep();
  }

  [Serializable]
  internal sealed partial class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }
}
