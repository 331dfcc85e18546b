/*
 * Holds the F# async building blocks behind a desktop-search activation: closures that each take
 * unit or an async activation and return the next piece of a workflow. TabbleQuickOpenWorkflow
 * runs the workflow from Tabbles_decl.bg() and then hands all its captured state unchanged to a
 * FrontierTraversalAsync. ActiveTabbleBuilder maps an index and a full path to a folder tabble
 * entry, and WindowActivator and AnimateAddressBarWorkflow wrap single UI steps as asyncs. The
 * many bind classes run a computation and then feed its unit result to a binder in the same
 * activation context. The starter and success pairs produce an async that completes at once with
 * unit.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using TaggerLibCSharp;

public static partial class mainRec
{
  internal sealed partial class ContinueBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Runs this.computation within ctxt and, once it yields unit, invokes this.binder and
    /// continues with the async it returns, so the two parts run strictly in sequence.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Captures the whole state of one quick-open step so it can run later as a unit-to-async
  /// continuation; every field is only read here, and all are passed on as they stand.
  /// </summary>
  [Serializable]
  internal sealed class TabbleQuickOpenWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Forwarded unchanged to FrontierTraversalAsync; this closure never calls it itself.
    /// </summary>
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public Tabbles_decl.suggestedTabblesComputationResult treeData;
    public Tabbles_decl.userData uid;
    public bool theTopmostTabbleHasBeenSelected;
    /// <summary>
    /// Each entry pairs a list of tabbles with an optional tree item; the list is immutable, so
    /// sharing the same reference with the next closure is harmless.
    /// </summary>
    public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>>> frontier;
    public DispatcherPriority dp;
    public string pat;
    public Misc.matching_criterion mc;
    public FSharpList<ucTabbleTree> kitsInAtb;
    public FSharpFunc<Tabbles_decl.phTabble, bool> akCompatibileConLObiettivo;
    public Window dialog_win;
    public Style tviStyle;
    public bool ho_digitato_qualcosa;
    public uc_quick_tabble_selector ts;
    public Tabbles_decl.arrange_mode_quick_dialog arm;
    public Panel wp_tabbles;
    public FSharpFunc<Misc.bordo_o_rett, FSharpFunc<double, FSharpFunc<Misc.flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo;
    public TreeView tv;
    public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

    /// <summary>
    /// The fields are passed on in Invoke in this same order, so adding or reordering a field means
    /// changing both this constructor and the FrontierTraversalAsync call.
    /// </summary>
    [DebuggerNonUserCode]
    internal TabbleQuickOpenWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.suggestedTabblesComputationResult treeData, Tabbles_decl.userData uid, bool theTopmostTabbleHasBeenSelected, FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>>> frontier, DispatcherPriority dp, string pat, Misc.matching_criterion mc, FSharpList<ucTabbleTree> kitsInAtb, FSharpFunc<Tabbles_decl.phTabble, bool> akCompatibileConLObiettivo, Window dialog_win, Style tviStyle, bool ho_digitato_qualcosa, uc_quick_tabble_selector ts, Tabbles_decl.arrange_mode_quick_dialog arm, Panel wp_tabbles, FSharpFunc<Misc.bordo_o_rett, FSharpFunc<double, FSharpFunc<Misc.flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo, TreeView tv, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
    {
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.treeData = treeData;
      this.uid = uid;
      this.theTopmostTabbleHasBeenSelected = theTopmostTabbleHasBeenSelected;
      this.frontier = frontier;
      this.dp = dp;
      this.pat = pat;
      this.mc = mc;
      this.kitsInAtb = kitsInAtb;
      this.akCompatibileConLObiettivo = akCompatibileConLObiettivo;
      this.dialog_win = dialog_win;
      this.tviStyle = tviStyle;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.ts = ts;
      this.arm = arm;
      this.wp_tabbles = wp_tabbles;
      this.fai_lampeggiare_bordo = fai_lampeggiare_bordo;
      this.tv = tv;
      this.disableDropdownMenu = disableDropdownMenu;
    }

    /// <summary>
    /// Builds a two-step async each time it is called, which means invoking it twice yields two
    /// independent workflows rather than one shared run.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The first step; the traversal below only starts after this workflow has completed
      // successfully.
      FSharpAsync<Unit> part2 = Tabbles_decl.bg();
      // Creating the closure here runs nothing yet: its Invoke is called by Bind only after part2
      // has finished, so the traversal sees the field values captured at this moment.
      FSharpFunc<Unit, FSharpAsync<Unit>> fsharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.FrontierTraversalAsync(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.treeData, this.uid, this.theTopmostTabbleHasBeenSelected, this.frontier, this.dp, this.pat, this.mc, this.kitsInAtb, this.akCompatibileConLObiettivo, this.dialog_win, this.tviStyle, this.ho_digitato_qualcosa, this.ts, this.arm, this.wp_tabbles, this.fai_lampeggiare_bordo, this.tv, this.disableDropdownMenu);
      // MakeAsync defers everything until the returned async is started, so building it has no
      // side effects.
      return (FSharpAsync<Unit>) AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.ContinueBindAsync(part2, fsharpFunc));
    }
  }

  /// <summary>
  /// Turns the position and text of one full path into an active folder tabble together with its
  /// initial display data, with the last path in the list marked differently.
  /// </summary>
  [Serializable]
  internal sealed class ActiveTabbleBuilder : OptimizedClosures.FSharpFunc<int, string, Tabbles_decl.activeTabbleAndData>
  {
    public Tabbles_decl.TabOrigin htwa;
    public Tabbles_decl.userData uid;
    public Tabbles_decl.logicalFolderShortcut folder2;
    /// <summary>
    /// Read only for its length, which tells Invoke which index is the last.
    /// </summary>
    public FSharpList<string> pathsFull;

    [DebuggerNonUserCode]
    internal ActiveTabbleBuilder(Tabbles_decl.TabOrigin htwa, Tabbles_decl.userData uid, Tabbles_decl.logicalFolderShortcut folder2, FSharpList<string> pathsFull)
    {
      this.htwa = htwa;
      this.uid = uid;
      this.folder2 = folder2;
      this.pathsFull = pathsFull;
    }

    /// <summary>
    /// i should be the position of paFull within pathsFull, as in an indexed map over that list;
    /// otherwise the last-element test does not line up with the path.
    /// </summary>
    public override Tabbles_decl.activeTabbleAndData Invoke(int i, string paFull)
    {
      // The new shortcut keeps the machine name and owner id of folder2 and puts paFull in both
      // path-like slots, so each path gets its own folder tabble that keeps the owner of the
      // source folder.
      Tabbles_decl.phTabble tabble = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsFolder(new Tabbles_decl.logicalFolderShortcut(this.folder2.lfMachineName, paFull, this.folder2.lfIdUserOwner, paFull)));
      // Every index gets identical init data; only the generic color and the user name come from
      // uid, and the other arguments are fixed literals.
      Tabbles_decl.initTabbleElementData init_tabbleele_dat = new Tabbles_decl.initTabbleElementData("--unused-i9ceed3ejkj", FSharpOption<string>.Some("--folder ancestor"), false, true, this.uid.udColorGeneric, false, FSharpOption<string>.Some(this.uid.udUserName), false, (FSharpOption<int>) null);
      // With three paths, indices 0 and 1 take the second branch and get Htwa_from_atb, while
      // index 2 keeps the origin stored in htwa.
      if (i == this.pathsFull.Length - 1)
        return new Tabbles_decl.activeTabbleAndData(new Tabbles_decl.active_tabble(tabble, this.htwa), init_tabbleele_dat);
      // Every non-final path is tagged with the Htwa_from_atb origin whatever htwa holds; if
      // pathsFull is empty no non-negative i matches, so this branch is always taken.
      return new Tabbles_decl.activeTabbleAndData(new Tabbles_decl.active_tabble(tabble, Tabbles_decl.TabOrigin.Htwa_from_atb), init_tabbleele_dat);
    }
  }

  /// <summary>
  /// Completes the activation at once; F# represents unit as null, hence the cast.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitSuccess2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Stateless, so one shared instance serves every use.
    /// </summary>
    internal static readonly mainRec.AsyncUnitSuccess2 SuccessInstance = new mainRec.AsyncUnitSuccess2();

    [DebuggerNonUserCode]
    internal AsyncUnitSuccess2()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }

  /// <summary>
  /// Serves as a binder that ignores its unit input and returns an async that finishes at once, the
  /// equivalent of returning unit inside an F# async block.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitStarter2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.AsyncUnitStarter2 StarterInstance = new mainRec.AsyncUnitStarter2();

    [DebuggerNonUserCode]
    internal AsyncUnitStarter2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg287)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.AsyncUnitSuccess2.SuccessInstance);
    }
  }

  /// <summary>
  /// Same bind-then-continue shape as the other bind steps, over a unit computation and a unit
  /// binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep8 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep8(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Errors or cancellation in computation go through ctxt, and binder then never runs.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Brings the window to the foreground as one step of an async chain.
  /// </summary>
  [Serializable]
  internal sealed class WindowActivator : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal WindowActivator(wnd_file_panel fp)
    {
      this.fp = fp;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Activate returns false when the window could not be activated; that case is only logged,
      // not raised.
      if (!((Window) this.fp).Activate())
        myLog.logPrint("debug: Window not activated! activateSearchDesktop", null, false);
      // Zero finishes with unit whether or not activation succeeded, so the following steps always
      // run.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Lets an async that is already built be used where a unit-to-async binder is expected.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsync3(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      // Returns the same stored instance each time, so invoking this twice runs the same async
      // twice.
      return this.computation2;
    }
  }

  /// <summary>
  /// Sequences computation1 before part2, which only runs after computation1 has completed.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSequence2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal AsyncSequence2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
  /// Another stateless completion that yields unit straight away.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly mainRec.AsyncUnitReturn SuccessInstanceB = new mainRec.AsyncUnitReturn();

    [DebuggerNonUserCode]
    internal AsyncUnitReturn()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }

  /// <summary>
  /// Binder that ends a chain with an immediately completed unit async.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitStarterB : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.AsyncUnitStarterB StarterInstanceB = new mainRec.AsyncUnitStarterB();

    [DebuggerNonUserCode]
    internal AsyncUnitStarterB()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg289)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.AsyncUnitReturn.SuccessInstanceB);
    }
  }

  /// <summary>
  /// Runs computation to completion before moving on to binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindAndWait : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindAndWait(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Rebuilds the file window with its address bar animation, then completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class AnimateAddressBarWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal AnimateAddressBarWorkflow(Tabbles_decl.userData uid, wnd_file_panel fp)
    {
      this.uid = uid;
      this.fp = fp;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg288)
    {
      // null is the F# representation of None, so no item is passed to highlight.
      FSharpAsync<Unit> part2 = mainSplit2b.animateAddressBarAndRebuildFileWindow(this.fp, (FSharpOption<Misc.ctToHighlight>) null, this.uid);
      // The trailing binder only completes with unit, so the overall result is that of the
      // animation step.
      FSharpFunc<Unit, FSharpAsync<Unit>> fsharpFunc = mainRec.AsyncUnitStarterB.StarterInstanceB;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncBindAndWait(part2, fsharpFunc));
    }
  }

  /// <summary>
  /// A further unit bind step: computation first, then binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindChain3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindChain3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Stateless completion with unit, shared through SuccessInstanceC.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitCompleted : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly mainRec.AsyncUnitCompleted SuccessInstanceC = new mainRec.AsyncUnitCompleted();

    [DebuggerNonUserCode]
    internal AsyncUnitCompleted()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }

  /// <summary>
  /// Binder that ignores its input and finishes at once with unit.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitStarterC : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.AsyncUnitStarterC StarterInstanceC = new mainRec.AsyncUnitStarterC();

    [DebuggerNonUserCode]
    internal AsyncUnitStarterC()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg290)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.AsyncUnitCompleted.SuccessInstanceC);
    }
  }

  /// <summary>
  /// Runs computation and then continues with the async that binder returns.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindNext : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindNext(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Stateless completion with unit, shared through SuccessInstanceD.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitCompletedB : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly mainRec.AsyncUnitCompletedB SuccessInstanceD = new mainRec.AsyncUnitCompletedB();

    [DebuggerNonUserCode]
    internal AsyncUnitCompletedB()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }

  /// <summary>
  /// Binder that ignores its input and finishes at once with unit.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitStarterD : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.AsyncUnitStarterD StarterInstanceD = new mainRec.AsyncUnitStarterD();

    [DebuggerNonUserCode]
    internal AsyncUnitStarterD()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg291)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.AsyncUnitCompletedB.SuccessInstanceD);
    }
  }

  [Serializable]
  internal sealed partial class AddressBarBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// The unit async run first in this bind step.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    /// <summary>
    /// Called with the unit result once computation completes; the async it returns continues in
    /// the same activation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    /// <summary>
    /// Stores both parts unchanged; nothing runs until the step is invoked with an activation.
    /// </summary>
    [DebuggerNonUserCode]
    internal AddressBarBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }
}
