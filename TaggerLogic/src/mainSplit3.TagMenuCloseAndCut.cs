/*
 * Implements tabble context-menu actions as F# async workflows built from small closure classes.
 * On a WPF Click, MenuClickHandler builds a delayed TabbleMenuClickAsync and starts it at once.
 * That workflow closes the quick dialog, removes the akas from the file panel's address bar, then
 * runs disp and the cleanup callback. PrepareClipboardAsync clears the system clipboard, builds a
 * list of akAndParent entries from the menu kind, stores it in Misc.clipboardTabbles under
 * critSec, then runs disp and cleanup. The Bind step classes chain two asyncs, and further helpers
 * adapt curried F# callbacks to RoutedEventHandler and add or remove MenuItem Click handlers.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainSplit3
{
  internal sealed partial class CleanupDelayWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Runs the cleanup only when this binder is applied, which is after the async in front of it
    /// (disp, in DisposeAndCleanupAsync) has completed. It then ends with an empty async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg18)
    {
      cleanupCode.Invoke((Unit) null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Async body that runs computation and, when it completes, passes its unit result to binder. An
  /// exception or cancellation in computation means binder is never called.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindAsyncStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(
      AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Built inside Delay, so disp() is called only when the workflow reaches this step, not when the
  /// click workflow is first created.
  /// </summary>
  [Serializable]
  internal sealed class DisposeAndCleanupAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> cleanupCode;

    [DebuggerNonUserCode]
    internal DisposeAndCleanupAsync(FSharpFunc<Unit, Unit> cleanupCode) => this.cleanupCode = cleanupCode;

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.CleanupDelayWrapper(this.cleanupCode);
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindAsyncStep5(computation, binder));
    }
  }

  /// <summary>
  /// Binder that ignores its unit argument and returns an async that was already built. As part2 of
  /// SequencedAsyncStep, it makes the delayed disp-and-cleanup start only after computation1
  /// finishes.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation10 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnComputation10(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Same bind shape as BindAsyncStep5: computation1 runs first, and part2 runs only if it
  /// completes.
  /// </summary>
  [Serializable]
  internal sealed class SequencedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequencedAsyncStep(
      FSharpAsync<Unit> computation1,
      FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(
      AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Delayed body of a menu click. It holds the values captured by MenuClickHandler, so each
  /// started workflow reads them at the moment it runs.
  /// </summary>
  [Serializable]
  internal sealed class TabbleMenuClickAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FSharpList<Misc.AkaEntry> akas;
    public Misc.tabble_menu_kind MenuKind;
    public FSharpOption<wnd_file_panel> FilePanel;
    public FSharpFunc<Unit, Unit> cleanupCode;

    [DebuggerNonUserCode]
    internal TabbleMenuClickAsync(
      Tabbles_decl.userData uid,
      FSharpList<Misc.AkaEntry> akas,
      Misc.tabble_menu_kind tkm,
      FSharpOption<wnd_file_panel> mfp2,
      FSharpFunc<Unit, Unit> cleanupCode)
    {
      this.uid = uid;
      this.akas = akas;
      this.MenuKind = tkm;
      this.FilePanel = mfp2;
      this.cleanupCode = cleanupCode;
    }

    /// <summary>
    /// Runs closeQuickDialogOfMenu with the menu kind first, then this panel step, then dispatch and cleanup, strictly
    /// in that order. Cleanup is chained with Bind, so it is skipped if an earlier step throws.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      mainSplit3.closeQuickDialogOfMenu(this.MenuKind, (Unit) null);
      FSharpAsync<Unit> computation1;
      // With no file panel there is no address bar to change, so fail2 is called with its code
      // string. If fail2 returns, this step becomes an empty async and disp and cleanup still
      // follow.
      if (this.FilePanel == null)
      {
        Tabbles_decl.fail2<Unit>("b0jsaa");
        computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        computation1 = mainSplit3.removeAkasFromAddressBar(this.uid, this.akas, this.FilePanel, (Unit) null);
      // Wrapping disp and cleanup in Delay keeps disp() from being called here. It is called only
      // after computation1 has finished, so the address-bar step always comes before it.
      FSharpAsync<Unit> fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.DisposeAndCleanupAsync(this.cleanupCode));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.ReturnComputation10(fsharpAsync);
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.SequencedAsyncStep(computation1, part2));
    }
  }

  /// <summary>
  /// Closure whose Invoke serves as a WPF Click handler. Each click builds a fresh delayed workflow
  /// from the captured uid, akas, menu kind, panel and cleanup.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MenuClickHandler
  {
    public Tabbles_decl.userData uid;
    public FSharpList<Misc.AkaEntry> akas;
    public Misc.tabble_menu_kind MenuKind;
    public FSharpOption<wnd_file_panel> FilePanel;
    public FSharpFunc<Unit, Unit> cleanupCode;

    public MenuClickHandler(
      Tabbles_decl.userData uid,
      FSharpList<Misc.AkaEntry> akas,
      Misc.tabble_menu_kind tkm,
      FSharpOption<wnd_file_panel> mfp2,
      FSharpFunc<Unit, Unit> cleanupCode)
    {
      this.uid = uid;
      this.akas = akas;
      this.MenuKind = tkm;
      this.FilePanel = mfp2;
      this.cleanupCode = cleanupCode;
    }

    internal void Invoke(object x, System.Windows.RoutedEventArgs ea)
    {
      FSharpAsync<Unit> fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.TabbleMenuClickAsync(this.uid, this.akas, this.MenuKind, this.FilePanel, this.cleanupCode));
      // StartImmediate runs the workflow on the calling thread, the UI thread for a Click, up to
      // its first asynchronous wait. The dialog close therefore happens before the handler
      // returns. With no token given, the default cancellation token is used.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fsharpAsync), (FSharpOption<CancellationToken>) null);
    }
  }

  /// <summary>
  /// Adds the given delegate to TargetItem.Click. RemoveClickHandler3 does the reverse, and a
  /// handler can be detached only by passing the same delegate instance that was added.
  /// </summary>
  [Serializable]
  internal sealed class AddClickHandler3 : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    public MenuItem TargetItem;

    [DebuggerNonUserCode]
    internal AddClickHandler3(MenuItem mi) => this.TargetItem = mi;

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      this.TargetItem.Click += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Removes the delegate from TargetItem.Click. If an equal delegate was never added, the Click
  /// event is unchanged.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClickHandler3 : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    public MenuItem TargetItem;

    [DebuggerNonUserCode]
    internal RemoveClickHandler3(MenuItem mi) => this.TargetItem = mi;

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      this.TargetItem.Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Adapts a curried F# callback to the two-argument RoutedEventHandler shape. InvokeFast supplies
  /// sender and args in one call instead of applying them one at a time.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackEventHandler2
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

    public CallbackEventHandler2(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed class CallbackToHandlerConverter : 
    FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
  {
    /// <summary>
    /// One shared converter instance. Every Invoke wraps the callback in a new
    /// CallbackEventHandler2, so two conversions of the same callback give delegates that are not
    /// equal, and one cannot unsubscribe the other.
    /// </summary>
    internal static readonly mainSplit3.CallbackToHandlerConverter Instance = new mainSplit3.CallbackToHandlerConverter();

    [DebuggerNonUserCode]
    internal CallbackToHandlerConverter()
    {
    }

    public override System.Windows.RoutedEventHandler Invoke(
      FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      return new System.Windows.RoutedEventHandler(new mainSplit3.CallbackEventHandler2(callback).Invoke);
    }
  }

  [Serializable]
  internal sealed class SaToAkWithParentMapper : FSharpFunc<TabbleSelection, Tabbles_decl.akAndParent>
  {
    internal static readonly mainSplit3.SaToAkWithParentMapper Instance = new mainSplit3.SaToAkWithParentMapper();

    [DebuggerNonUserCode]
    internal SaToAkWithParentMapper()
    {
    }

    /// <summary>
    /// Turns one panel selection into a clipboard entry: the tabble comes from sa_ak, and the
    /// parent info and data come from sa_ist.
    /// </summary>
    public override Tabbles_decl.akAndParent Invoke(TabbleSelection selection)
    {
      return new Tabbles_decl.akAndParent(selection.sa_ak, selection.sa_ist.istParent, selection.sa_ist.ist_dat);
    }
  }

  /// <summary>
  /// Body run inside critSec that overwrites the shared clipboard state. Any earlier list is
  /// replaced, not merged.
  /// </summary>
  [Serializable]
  internal sealed class SetClipboardMove : FSharpFunc<Unit, Unit>
  {
    public FSharpList<Tabbles_decl.akAndParent> Items;
    /// <summary>
    /// Starts as ComMove. PrepareClipboardAsync overwrites it with its own Mode when it creates
    /// this object.
    /// </summary>
    public Misc.clipboardTabbles.copyOrMove Mode = Misc.clipboardTabbles.copyOrMove.ComMove;

    [DebuggerNonUserCode]
    internal SetClipboardMove(FSharpList<Tabbles_decl.akAndParent> li) => this.Items = li;

    public override Unit Invoke(Unit unitVar0)
    {
      // The list and the mode (move for cut, copy for copy) are written together in this one function, so both assignments
      // happen inside the same critSec call.
      Misc.clipboardTabbles.l = this.Items;
      Misc.clipboardTabbles.cm = this.Mode;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Binder of BindComputationAsync. It runs the cleanup only after disp's async has completed,
  /// then finishes with an empty async.
  /// </summary>
  [Serializable]
  internal sealed class CleanupThenEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> cleanupCode;

    [DebuggerNonUserCode]
    internal CleanupThenEmptyAsync(FSharpFunc<Unit, Unit> cleanupCode) => this.cleanupCode = cleanupCode;

    public override FSharpAsync<Unit> Invoke(Unit _arg20)
    {
      this.cleanupCode.Invoke((Unit) null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Chains disp's async and then the cleanup binder. An exception from disp skips the cleanup.
  /// </summary>
  [Serializable]
  internal sealed class BindComputationAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindComputationAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(
      AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Called by Bind only after the clipboard store has completed. It then starts disp and chains
  /// the cleanup after it.
  /// </summary>
  [Serializable]
  internal sealed class DisposeThenCleanupAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> cleanupCode;

    [DebuggerNonUserCode]
    internal DisposeThenCleanupAsync(FSharpFunc<Unit, Unit> cleanupCode) => this.cleanupCode = cleanupCode;

    public override FSharpAsync<Unit> Invoke(Unit _arg19)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.CleanupThenEmptyAsync(this.cleanupCode);
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindComputationAsync(computation, binder));
    }
  }

  /// <summary>
  /// Chains the critSec store and then disp-and-cleanup. If the store throws or is cancelled,
  /// neither disp nor cleanup runs.
  /// </summary>
  [Serializable]
  internal sealed class BindCriticalSectionAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindCriticalSectionAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(
      AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Delayed body that fills the tabble clipboard from the menu's target. Its steps run in order:
  /// clear the system clipboard, build the list, store it under critSec, then run disp and cleanup.
  /// </summary>
  [Serializable]
  internal sealed class PrepareClipboardAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<Misc.AkaEntry> akas;
    public Misc.tabble_menu_kind MenuKind;
    public FSharpOption<wnd_file_panel> FilePanel;
    public FSharpFunc<Unit, Unit> cleanupCode;
    public Misc.clipboardTabbles.copyOrMove Mode = Misc.clipboardTabbles.copyOrMove.ComMove;

    [DebuggerNonUserCode]
    internal PrepareClipboardAsync(
      FSharpList<Misc.AkaEntry> akas,
      Misc.tabble_menu_kind tkm,
      FSharpOption<wnd_file_panel> mfp2,
      FSharpFunc<Unit, Unit> cleanupCode)
    {
      this.akas = akas;
      this.MenuKind = tkm;
      this.FilePanel = mfp2;
      this.cleanupCode = cleanupCode;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Runs synchronously as soon as the workflow starts, so the system clipboard is already
      // empty even if a later step throws. WPF's Clipboard must be called on an STA thread.
      Clipboard.Clear();
      FSharpList<Tabbles_decl.akAndParent> li;
      // Selected tabbles are mapped from the file panel's sas, one entry per selection in the same
      // order. Without a panel, fail2 is called with its code string.
      if (this.MenuKind.IsTkm_selected_tabbles)
      {
        if (this.FilePanel != null)
          li = ListModule.Map<TabbleSelection, Tabbles_decl.akAndParent>((FSharpFunc<TabbleSelection, Tabbles_decl.akAndParent>) mainSplit3.SaToAkWithParentMapper.Instance, this.FilePanel.Value.sas);
        else
          li = Tabbles_decl.fail2<FSharpList<Tabbles_decl.akAndParent>>("b..n.j.,fm,ehxuycu");
      }
      else if (this.MenuKind.IsTkm_quick_dialog)
      {
        // The quick dialog stores an empty list. The clipboard is still set to the chosen mode, holding
        // nothing.
        li = FSharpList<Tabbles_decl.akAndParent>.Empty;
      }
      else
      {
        // Any other menu kind is treated as a click on a tabble in the tree. The cast throws
        // InvalidCastException for a kind that is not Tkm_clickedTabbleInTree. Item1 of the
        // clicked item is the optional owning label.
        Misc.tabble_menu_kind.Tkm_clickedTabbleInTree clickedTabbleInTree = (Misc.tabble_menu_kind.Tkm_clickedTabbleInTree) this.MenuKind;
        FSharpOption<Tabbles_decl.phTag> labOwnerOp = clickedTabbleInTree.item.Item1;
        // True exactly when akas has one element. For example, [a] has tail [] whose own tail is
        // null. [a; b] has tail [b] whose tail is [] and not null. An empty list has a null tail.
        // Any count other than one goes to fail2.
        if (this.akas.TailOrNull != null && this.akas.TailOrNull.TailOrNull == null)
        {
          Misc.AkaEntry head = this.akas.HeadOrDefault;
          // A known owner becomes LpSingleLab(owner). A missing owner becomes LpNotAvailable, so
          // the entry carries no parent label for the move.
          Tabbles_decl.labParentsForMoving labParentsForMoving = labOwnerOp == null ? Tabbles_decl.labParentsForMoving.LpNotAvailable : Tabbles_decl.labParentsForMoving.NewLpSingleLab(labOwnerOp.Value);
          li = FSharpList<Tabbles_decl.akAndParent>.Cons(new Tabbles_decl.akAndParent(head.Tabble, labParentsForMoving, head.InitData), FSharpList<Tabbles_decl.akAndParent>.Empty);
        }
        else
          li = Tabbles_decl.fail2<FSharpList<Tabbles_decl.akAndParent>>("in the side-tree you do not have multiple selection");
      }
      // The store happens only after the list is built, so if a step above throws, the previous
      // clipboard contents stay. Mode is copied from this instance, which defaults to ComMove.
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>((FSharpFunc<Unit, Unit>) new mainSplit3.SetClipboardMove(li) { Mode = this.Mode });
      // disp and then cleanup run only if the critSec store completes.
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.DisposeThenCleanupAsync(this.cleanupCode);
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindCriticalSectionAsync(computation, part2));
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class TabbleMenuContext
  {
    /// <summary>
    /// Closure state kept by this partial class: the tabbles the menu acts on, the menu kind, the
    /// optional file panel and the cleanup callback. These are the same values the workflows above
    /// take in their constructors.
    /// </summary>
    public FSharpList<Misc.AkaEntry> akas;
    public Misc.tabble_menu_kind MenuKind;
    public FSharpOption<wnd_file_panel> FilePanel;
    public FSharpFunc<Unit, Unit> cleanupCode;

    public TabbleMenuContext(
      FSharpList<Misc.AkaEntry> akas,
      Misc.tabble_menu_kind tkm,
      FSharpOption<wnd_file_panel> mfp2,
      FSharpFunc<Unit, Unit> cleanupCode)
    {
      this.akas = akas;
      this.MenuKind = tkm;
      this.FilePanel = mfp2;
      this.cleanupCode = cleanupCode;
    }
  }
}
