/*
 * Rebuilds the side panel and then the file panel for every panel in a list, using F# async
 * function objects chained by binds. PanelListForLoop walks a list of wnd_file_panel values with
 * the default async builder's For, so each panel's work finishes before the next panel's starts.
 * For one panel, SidePanelRebuilder runs mainRec.rebuildSidePanel and then
 * RebuildPanelContinuation. That continuation gets the rebuild function from the
 * mainSplit2b.gRebuildFilePanel reference cell, calls it, and ends in a unit success step.
 * FilePanelListProvider reads the shared Misc.g_fps list when it is invoked. The other classes are
 * stateless unit steps, holders of a computation and binder pair, or holders of an owner window,
 * success callback, table list and user data.
 */
#pragma warning disable 1182
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainRec
{
  internal sealed partial class EmptyAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Completes at once through ctxt with the unit value and does no other work. It holds no
    /// state, so the single shared Instance is reused.
    /// </summary>
    public override AsyncReturn Invoke(
      AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainRec.EmptyAsyncStep2 Instance = new mainRec.EmptyAsyncStep2();
  }

  [Serializable]
  internal sealed class UnitAsyncFactory5 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Ignores unitValue and builds a fresh async around EmptyAsyncStep2, so the computation it
    /// returns just finishes with unit. This lets it stand in a binder slot that ends a chain.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitValue)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.EmptyAsyncStep2.Instance);
    }

    [DebuggerNonUserCode]
    internal UnitAsyncFactory5()
    {
    }

    internal static readonly mainRec.UnitAsyncFactory5 Instance = new mainRec.UnitAsyncFactory5();
  }

  [Serializable]
  internal sealed class UnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // AsyncPrimitives.Bind starts computation in ctxt and, once it yields unit, calls binder for
      // the next async and continues with it. If computation throws or is cancelled, binder never
      // runs and the failure reaches ctxt.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    [DebuggerNonUserCode]
    internal UnitBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class UnitSuccessActivationAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Behaves the same as EmptyAsyncStep2: immediate unit success. It is the step that
    /// UnitSuccessAsyncFactory wraps.
    /// </summary>
    public override AsyncReturn Invoke(
      AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    [DebuggerNonUserCode]
    internal UnitSuccessActivationAlt()
    {
    }

    internal static readonly mainRec.UnitSuccessActivationAlt Instance = new mainRec.UnitSuccessActivationAlt();
  }

  [Serializable]
  internal sealed class UnitSuccessAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public override FSharpAsync<Unit> Invoke(Unit unitValue)
    {
      // Each call returns a new async. The activation step is the shared UnitSuccessActivationAlt
      // instance.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.UnitSuccessActivationAlt.Instance);
    }

    [DebuggerNonUserCode]
    internal UnitSuccessAsyncFactory()
    {
    }

    internal static readonly mainRec.UnitSuccessAsyncFactory Instance = new mainRec.UnitSuccessAsyncFactory();
  }

  [Serializable]
  internal sealed class UnitBindStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Same sequencing as UnitBindStep: binder runs only after computation succeeds.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    [DebuggerNonUserCode]
    internal UnitBindStepAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  /// <summary>
  /// Holds the owner window, the callback run on success, the table list and the user data for a
  /// step bound to a list of (table, flag) pairs.
  /// </summary>
  [Serializable]
  internal sealed partial class PanelTablesState : FSharpFunc<FSharpList<Tuple<phTabble, bool>>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// An FSharpOption, so null stands for None, meaning no owner window.
    /// </summary>
    public FSharpOption<wnd_file_panel> wndOwner;
    public FSharpFunc<Unit, Unit> contIfSuccess;
    public FSharpList<phTabble> Tables;
    public userData uid;

    /// <summary>
    /// The table list arrives as aks and is stored in Tables. All four values are kept as given,
    /// with no null or empty check.
    /// </summary>
    [DebuggerNonUserCode]
    internal PanelTablesState(
      FSharpOption<wnd_file_panel> wndOwner,
      FSharpFunc<Unit, Unit> contIfSuccess,
      FSharpList<phTabble> aks,
      userData uid)
    {
      this.wndOwner = wndOwner;
      this.contIfSuccess = contIfSuccess;
      this.Tables = aks;
      this.uid = uid;
    }
  }

  [Serializable]
  internal sealed class TupleListBindStep : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<Tuple<phTabble, bool>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<Tuple<phTabble, bool>>, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs a computation yielding (table, flag) pairs, then feeds that list to binder. A
      // PanelTablesState has exactly the binder's type.
      return AsyncPrimitives.Bind<Unit, FSharpList<Tuple<phTabble, bool>>>(ctxt, this.computation, this.binder);
    }

    [DebuggerNonUserCode]
    internal TupleListBindStep(
      FSharpAsync<FSharpList<Tuple<phTabble, bool>>> computation,
      FSharpFunc<FSharpList<Tuple<phTabble, bool>>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed partial class PanelTablesContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Holds the same four values as PanelTablesState, but this function takes unit rather than the
    /// pair list.
    /// </summary>
    public FSharpOption<wnd_file_panel> wndOwner;
    public FSharpFunc<Unit, Unit> contIfSuccess;
    public FSharpList<phTabble> Tables;
    public userData uid;

    /// <summary>
    /// As in PanelTablesState, aks is stored in Tables and nothing is validated.
    /// </summary>
    [DebuggerNonUserCode]
    internal PanelTablesContinuation(
      FSharpOption<wnd_file_panel> wndOwner,
      FSharpFunc<Unit, Unit> contIfSuccess,
      FSharpList<phTabble> aks,
      userData uid)
    {
      this.wndOwner = wndOwner;
      this.contIfSuccess = contIfSuccess;
      this.Tables = aks;
      this.uid = uid;
    }
  }

  [Serializable]
  internal sealed class FilePanelListProvider : FSharpFunc<Unit, FSharpList<wnd_file_panel>>
  {
    public override FSharpList<wnd_file_panel> Invoke(Unit unitVar0)
    {
      // Reads Misc.g_fps on each call, not at construction, so the result is whatever the shared
      // field holds at that moment.
      return Misc.g_fps;
    }

    [DebuggerNonUserCode]
    internal FilePanelListProvider()
    {
    }

    internal static readonly mainRec.FilePanelListProvider Instance = new mainRec.FilePanelListProvider();
  }

  [Serializable]
  internal sealed class RebuildOptionRefInvoker : 
    FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>
  {
    public override FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>> Invoke(
      FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>> mf)
    {
      // Hands the reference cell to MiscBeforeDb.callRef and returns the function that call
      // yields. That function is curried over rebuild option, flag, panel and optional highlight,
      // in that order.
      return MiscBeforeDb.callRef<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>(mf);
    }

    [DebuggerNonUserCode]
    internal RebuildOptionRefInvoker()
    {
    }

    internal static readonly mainRec.RebuildOptionRefInvoker Instance = new mainRec.RebuildOptionRefInvoker();
  }

  [Serializable]
  internal sealed class UnitSuccessActivationThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public override AsyncReturn Invoke(
      AsyncActivation<Unit> ctxt)
    {
      // Another immediate unit success, used through UnitSuccessAsyncProvider.
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    [DebuggerNonUserCode]
    internal UnitSuccessActivationThird()
    {
    }

    internal static readonly mainRec.UnitSuccessActivationThird Instance = new mainRec.UnitSuccessActivationThird();
  }

  [Serializable]
  internal sealed class UnitSuccessAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public override FSharpAsync<Unit> Invoke(Unit unitValue)
    {
      // Used as the final binder in RebuildPanelContinuation, so whatever the panel rebuild yields
      // is followed by a plain unit finish.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.UnitSuccessActivationThird.Instance);
    }

    [DebuggerNonUserCode]
    internal UnitSuccessAsyncProvider()
    {
    }

    internal static readonly mainRec.UnitSuccessAsyncProvider Instance = new mainRec.UnitSuccessAsyncProvider();
  }

  [Serializable]
  internal sealed class UnitBindContinuation : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs the file panel rebuild first, then the unit success step. An exception from the
      // rebuild skips the binder.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    [DebuggerNonUserCode]
    internal UnitBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class RebuildPanelContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// The panel whose side panel rebuild precedes this continuation. It is set once by the
    /// constructor.
    /// </summary>
    public wnd_file_panel FilePanel;

    public override FSharpAsync<Unit> Invoke(Unit unitValue)
    {
      // A null FSharpOption is None, so no ctToHighlight is passed to the rebuild.
      FSharpOption<Misc.ctToHighlight> fsharpOption = (FSharpOption<Misc.ctToHighlight>) null;
      FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>> fsharpFunc = mainRec.RebuildOptionRefInvoker.Instance;
      // Passes the option Fpr_recalc_files_yes, with true as the flag argument.
      Misc.file_panel_rebuild_option recalc_files_yes = Misc.file_panel_rebuild_option.Fpr_recalc_files_yes;
      wnd_file_panel wnd_file_panel = this.FilePanel;
      FSharpOption<Misc.ctToHighlight> other = fsharpOption;
      // InvokeFast applies RebuildOptionRefInvoker to the gRebuildFilePanel cell, then applies the
      // resulting function to option, true, panel and None in one call. The cell is read only when
      // this continuation runs, which is after the side panel async has succeeded.
      FSharpAsync<Unit> async1 = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>(fsharpFunc, mainSplit2b.gRebuildFilePanel, recalc_files_yes, true, wnd_file_panel, other);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.UnitSuccessAsyncProvider.Instance;
      // Wrapping in MakeAsync means the rebuild async starts only when the returned computation is
      // run.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.UnitBindContinuation(async1, binder));
    }

    [DebuggerNonUserCode]
    internal RebuildPanelContinuation(wnd_file_panel fp1)
    {
      this.FilePanel = fp1;
    }
  }

  [Serializable]
  internal sealed class RebuildPanelBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Sequences the side panel async before RebuildPanelContinuation for the same panel.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    [DebuggerNonUserCode]
    internal RebuildPanelBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed class SidePanelRebuilder : FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>
  {
    public override FSharpAsync<Unit> Invoke(wnd_file_panel fp1)
    {
      // rebuildSidePanel is called when Invoke runs, meaning when the For loop reaches this panel;
      // it returns the async that is bound next.
      FSharpAsync<Unit> async2 = mainRec.rebuildSidePanel(fp1);
      // The continuation captures fp1, so the file panel rebuild targets the same panel as the
      // side panel rebuild.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.RebuildPanelContinuation(fp1);
      // Example for panel A: rebuildSidePanel(A) runs, then the gRebuildFilePanel function runs on
      // A with recalculation option and true, then the chain finishes with unit.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.RebuildPanelBind(async2, binder));
    }

    [DebuggerNonUserCode]
    internal SidePanelRebuilder()
    {
    }

    internal static readonly mainRec.SidePanelRebuilder Instance = new mainRec.SidePanelRebuilder();
  }

  [Serializable]
  internal sealed class PanelListForLoop : FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>>
  {
    public override FSharpAsync<Unit> Invoke(FSharpList<wnd_file_panel> fps)
    {
      // For runs SidePanelRebuilder for each panel in list order, one at a time. An empty list
      // completes at once with unit. Example: [A; B] gives side A, file A, side B, file B. An
      // exception in any step stops the loop before the remaining panels.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.For<wnd_file_panel>((IEnumerable<wnd_file_panel>) fps, (FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>) mainRec.SidePanelRebuilder.Instance);
    }

    [DebuggerNonUserCode]
    internal PanelListForLoop()
    {
    }

    internal static readonly mainRec.PanelListForLoop Instance = new mainRec.PanelListForLoop();
  }

  [Serializable]
  internal sealed class PanelListBind : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<wnd_file_panel>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs a computation yielding a panel list, then passes that list to binder.
      // PanelListForLoop has the binder's type.
      return AsyncPrimitives.Bind<Unit, FSharpList<wnd_file_panel>>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// Stores both values as given; nothing runs until Invoke is called with an activation context.
    /// </summary>
    [DebuggerNonUserCode]
    internal PanelListBind(
      FSharpAsync<FSharpList<wnd_file_panel>> computation,
      FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }

  [Serializable]
  internal sealed partial class EmptyUnitAsync4 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal EmptyUnitAsync4()
    {
    }
  }
}

#pragma warning restore 1182
