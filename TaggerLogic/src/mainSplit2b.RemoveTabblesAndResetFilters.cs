/*
 * Builds F# async workflows out of closure objects, each holding its captured values in fields and
 * producing or running one step of a chain. The bind-step classes keep a computation and a binder
 * and pass both to AsyncPrimitives.Bind, so the first computation completes before the binder
 * builds the next async. ResetFiltersWorkflow optionally clears the panel's text filter and then
 * runs a delayed body built from its captured akas, panel and user. UpdateVisitedHistoryStep
 * records the formula in the visited-locations history and only then updates the formula's usage
 * in the database. The singleton steps end a chain with a completed unit result, and nothing is
 * shared between instances beyond what their constructors capture.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit2b
{

  /// <summary>
  /// Ignores its unit argument and hands back the async captured at construction, so a fixed
  /// computation can be used where Bind expects a binder.
  /// </summary>
  [Serializable]
  internal sealed class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ReturnSecondComputation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }
  /// <summary>
  /// Sequences two unit asyncs: computation1 runs to completion, then part2 is called with its unit
  /// result to get the async that continues the same activation.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsyncStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal BindUnitAsyncStep3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Bind keeps the cancellation and exception continuations of ctxt, so a failure in
      // computation1 skips part2.
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  [Serializable]
  internal sealed partial class RemoveTabblesFromAtbBody : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// When true, the body is also meant to reset the panel's filter; the field is only stored
    /// here.
    /// </summary>
    public bool resetFilter;
    /// <summary>
    /// Tabbles to remove, as an immutable F# list captured at construction.
    /// </summary>
    public FSharpList<phTabble> Tabbles;
    public wnd_file_panel FilePanel;
    public userData uid;
    [DebuggerNonUserCode]
    internal RemoveTabblesFromAtbBody(bool resetFilter, FSharpList<phTabble> aks, wnd_file_panel fp, userData uid)
    {
      this.resetFilter = resetFilter;
      this.Tabbles = aks;
      this.FilePanel = fp;
      this.uid = uid;
    }
  }
  /// <summary>
  /// Binder that discards a bool result and yields an empty unit async, turning an
  /// FSharpAsync&lt;bool&gt; into an FSharpAsync&lt;Unit&gt; when used with BindBoolAsyncStep.
  /// </summary>
  [Serializable]
  internal sealed class ZeroBoolStep : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    internal static readonly ZeroBoolStep Instance = new ZeroBoolStep();
    [DebuggerNonUserCode]
    internal ZeroBoolStep()
    {
    }
    public override FSharpAsync<Unit> Invoke(bool _arg2)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Runs a bool-returning async and passes its value to binder; with ZeroBoolStep the value is
  /// dropped.
  /// </summary>
  [Serializable]
  internal sealed class BindBoolAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindBoolAsyncStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Two-argument comparer over logicalTabbleWithInitData, deriving from the optimized closure type
  /// so both items are passed in one call instead of one curried call per argument.
  /// </summary>
  [Serializable]
  internal sealed class LogicalTabbleComparer2 : OptimizedClosures.FSharpFunc<logicalTabbleWithInitData, logicalTabbleWithInitData, int>
  {
    internal static readonly LogicalTabbleComparer2 Instance = new LogicalTabbleComparer2();
    [DebuggerNonUserCode]
    internal LogicalTabbleComparer2()
    {
    }
    public override int Invoke(logicalTabbleWithInitData lti1, logicalTabbleWithInitData lti2)
    {
      // Orders only by ltiLt; init data is ignored, so two entries with equal ltiLt compare as 0
      // even if their init data differs.
      return lti1.ltiLt.CompareTo(lti2.ltiLt);
    }
  }
  /// <summary>
  /// Completes the activation at once with the unit value, which F# represents as null.
  /// </summary>
  [Serializable]
  internal sealed class SuccessUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly SuccessUnitStep Instance = new SuccessUnitStep();
    [DebuggerNonUserCode]
    internal SuccessUnitStep()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
  }
  /// <summary>
  /// Binder that ignores its unit input and returns an async wrapping SuccessUnitStep, i.e. a step
  /// that finishes immediately.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncStep3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly UnitAsyncStep3 Instance = new UnitAsyncStep3();
    [DebuggerNonUserCode]
    internal UnitAsyncStep3()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg4)
    {
      return AsyncPrimitives.MakeAsync<Unit>(mainSplit2b.SuccessUnitStep.Instance);
    }
  }
  /// <summary>
  /// Runs a unit async, then continues with binder; used after the formula usage update so the
  /// chain ends through UnitAsyncStep3.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Captures the user and formula for the database usage update step.
  /// </summary>
  [Serializable]
  internal sealed class UpdateFormulaUsageStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public formulaWithData Formula;
    [DebuggerNonUserCode]
    internal UpdateFormulaUsageStep(userData uid, formulaWithData fk)
    {
      this.uid = uid;
      this.Formula = fk;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg3)
    {
      // The formula is extracted from its data wrapper and the update is keyed by uid.udUid; the
      // database call is made when this Invoke runs, and its async is bound to a step that just
      // completes.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.BindUnitStep(dbFunctionsWithTransactions.update_usage_of_formula<int>(Tabbles_decl.formulaOfFormulaWithData(Formula), uid.udUid), mainSplit2b.UnitAsyncStep3.Instance));
    }
  }
  /// <summary>
  /// Same Bind pattern, used to run the visited-history update before the usage update.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitChainStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitChainStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Binder whose Invoke chains two steps for one formula: history first, database usage second.
  /// </summary>
  [Serializable]
  internal sealed class UpdateVisitedHistoryStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public formulaWithData Formula;
    [DebuggerNonUserCode]
    internal UpdateVisitedHistoryStep(userData uid, formulaWithData fk)
    {
      this.uid = uid;
      this.Formula = fk;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Order matters: UpdateFormulaUsageStep is only invoked after updateVisitedLocationsHistory
      // completes, and not at all if it throws or is cancelled.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.BindUnitChainStep(Misc.updateVisitedLocationsHistory(Formula), new mainSplit2b.UpdateFormulaUsageStep(uid, Formula)));
    }
  }
  /// <summary>
  /// Maps an AkaEntry to an activeTabbleAndData for one file panel, for use with list mapping.
  /// </summary>
  [Serializable]
  internal sealed class AkaToActiveTabbleMapper : FSharpFunc<Misc.AkaEntry, activeTabbleAndData>
  {
    public wnd_file_panel FilePanel;
    [DebuggerNonUserCode]
    internal AkaToActiveTabbleMapper(wnd_file_panel fp)
    {
      this.FilePanel = fp;
    }
    public override activeTabbleAndData Invoke(Misc.AkaEntry aka)
    {
      // The panel is passed as Some so htwaOfAka works against this specific panel; the entry's
      // tabble and init data are copied across unchanged.
      return new activeTabbleAndData(new active_tabble(aka.Tabble, Misc.htwaOfAka(aka, FSharpOption<wnd_file_panel>.Some(this.FilePanel))), aka.InitData);
    }
  }
  /// <summary>
  /// Binder that ignores its input and returns an empty async, ending a chain without doing
  /// anything.
  /// </summary>
  [Serializable]
  internal sealed class ZeroUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly ZeroUnitStep Instance = new ZeroUnitStep();
    [DebuggerNonUserCode]
    internal ZeroUnitStep()
    {
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg6)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Runs the appearance refresh and then the binder it was built with.
  /// </summary>
  [Serializable]
  internal sealed class BindRefreshStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindRefreshStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Binder that refreshes the selection appearance of the tabbles in the given panel.
  /// </summary>
  [Serializable]
  internal sealed class RefreshAppearanceStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel FilePanel;
    [DebuggerNonUserCode]
    internal RefreshAppearanceStep2(wnd_file_panel fp)
    {
      this.FilePanel = fp;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg5)
    {
      // Called with an empty TabbleSelection list and true; its result is dropped by ZeroUnitStep.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.BindRefreshStep(MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(FSharpList<TabbleSelection>.Empty, true, this.FilePanel), mainSplit2b.ZeroUnitStep.Instance));
    }
  }
  /// <summary>
  /// Generic unit-to-unit Bind step; like the others it just holds a computation and a binder.
  /// </summary>
  [Serializable]
  internal sealed class BindContinuationStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindContinuationStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  [Serializable]
  internal sealed partial class ResetTabbleArgs : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Entries the delayed body works from, together with the panel and user captured alongside
    /// them.
    /// </summary>
    public FSharpList<Misc.AkaEntry> akas;
    public wnd_file_panel FilePanel;
    public userData uid;
    [DebuggerNonUserCode]
    internal ResetTabbleArgs(FSharpList<Misc.AkaEntry> akas, wnd_file_panel fp, userData uid)
    {
      this.akas = akas;
      this.FilePanel = fp;
      this.uid = uid;
    }
  }
  /// <summary>
  /// Returns the async captured at construction whatever the unit input, letting a delayed
  /// computation act as Bind's binder.
  /// </summary>
  [Serializable]
  internal sealed class DelayedUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal DelayedUnitStep(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }
  /// <summary>
  /// Bind step used by ResetFiltersWorkflow: the optional filter reset runs as computation1, and
  /// part2 yields the delayed tabble body.
  /// </summary>
  [Serializable]
  internal sealed class BindDelayedStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal BindDelayedStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Binder that builds the full reset workflow from its captured flag, entries, panel and user.
  /// </summary>
  [Serializable]
  internal sealed class ResetFiltersWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Decides whether Misc.reset_filter_fp runs before the tabble body.
    /// </summary>
    public bool resetTextFilter;
    public FSharpList<Misc.AkaEntry> akas;
    public wnd_file_panel FilePanel;
    public userData uid;
    [DebuggerNonUserCode]
    internal ResetFiltersWorkflow(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, wnd_file_panel fp, userData uid)
    {
      this.resetTextFilter = resetTextFilter;
      this.akas = akas;
      this.FilePanel = fp;
      this.uid = uid;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // When resetTextFilter is false the first step is an empty async, so the workflow goes
      // straight to the tabble body; when true, reset_filter_fp is called here and its bool result
      // is discarded.
      FSharpAsync<Unit> fsharpAsync = this.resetTextFilter ? AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.BindBoolAsyncStep(Misc.reset_filter_fp(this.FilePanel), mainSplit2b.ZeroBoolStep.Instance)) : ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay means the body's Invoke runs only when the async reaches this point, after the
      // filter reset has finished.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2b.ResetTabbleArgs(this.akas, this.FilePanel, this.uid));
      // Wraps the delayed body so Bind can call it with the unit from the first step.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit2b.DelayedUnitStep(computation2);
      // The returned async does nothing until it is started; starting it runs the filter step and
      // then the body in that order.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.BindDelayedStep(fsharpAsync, binder));
    }
  }
  [Serializable]
  internal sealed partial class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Unit async run first when this step is invoked.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    /// <summary>
    /// Builds the async that continues after computation completes.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  }

}
