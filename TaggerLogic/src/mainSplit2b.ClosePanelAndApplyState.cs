/*
 * Builds, from hand-written F# closures over the async primitives, the work that runs after a file
 * panel's active tabbles change. ApplyFilePanelState is the entry point. With an empty active list
 * it removes the panel from g_fps and closes its window under critSec. Otherwise it stores the
 * list on the panel, optionally awaits reset_filter_fp, then removes selections matching the given
 * keys, rebuilds the window and refreshes the selected appearance, strictly in that order. Each
 * bind-step class runs one async and hands its result to the next closure.
 * VisitedLocationsThenUsage separately chains the visited-location history and formula-usage
 * updates for one formula.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.Win32;
using static dbFunctionsWithTransactions;
using static Tabbles_decl;
using static Misc;
using static ListUtils;
using static MiscAfterDb2;
using TaggerLibCSharp;
using Xceed.Wpf.Toolkit;
using System.Windows.Controls.Primitives;
using PdfiumViewer;
using System.Windows.Threading;

public static partial class mainSplit2b
{
  internal sealed partial class UpdateFormulaUsage2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal UpdateFormulaUsage2(userData uid, formulaWithData formula)
    {
      this.uid = uid;
      this.Formula = formula;
    }

    /// <summary>
    /// Second half of the VisitedLocationsThenUsage chain; the unit argument is ignored because it
    /// is only the result of the history update.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // The usage update is keyed by the formula extracted from the formula-with-data pair and by
      // the user's udUid.
      FSharpAsync<Unit> a = update_usage_of_formula<int>(formulaOfFormulaWithData(this.Formula), this.uid.udUid);
      FSharpFunc<Unit, FSharpAsync<Unit>> b = UnitAsyncFactory2.CompletedAsync;
      // The usage async is sequenced before UnitAsyncFactory2.CompletedAsync, so this closure's
      // async finishes only after the usage update does.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new BindUnitSequence(a, b));
    }
  }
  /// <summary>
  /// Generic bind step: when started with a continuation context, it runs computation and feeds its
  /// unit result to binder, the same shape as the other step classes below.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> 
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
  
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }
  
  [Serializable]
  internal sealed class VisitedLocationsThenUsage : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;
    public formulaWithData Formula;
  
    [DebuggerNonUserCode]
    internal VisitedLocationsThenUsage(userData uid, formulaWithData formula)
    {
      this.uid = uid;
      this.Formula = formula;
    }

    /// <summary>
    /// The history update is created immediately, but the usage update is only built when the bind
    /// step calls the UpdateFormulaUsage2 closure after the history async completes.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> a = updateVisitedLocationsHistory(this.Formula);
      FSharpFunc<Unit, FSharpAsync<Unit>> b = new UpdateFormulaUsage2(this.uid, this.Formula);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new AsyncBindStep2(a, b));
    }
  }
  
  /// <summary>
  /// Predicate used to drop one panel from a list of panels; it keeps every element that is not
  /// equal to the stored panel.
  /// </summary>
  [Serializable]
  internal sealed class IsOtherFilePanel : FSharpFunc<wnd_file_panel, bool>
  {
    public wnd_file_panel Panel;
  
    [DebuggerNonUserCode]
    internal IsOtherFilePanel(wnd_file_panel panel)
    {
      this.Panel = panel;
    }
  
    public override bool Invoke(wnd_file_panel fp1)
    {
      // Uses F# generic equality, so what counts as "the same panel" follows wnd_file_panel's
      // equality, not necessarily reference identity.
      return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<wnd_file_panel>(fp1, this.Panel);
    }
  }
  
  /// <summary>
  /// Unit-to-unit action run through critSec when a panel has no active tabbles left.
  /// </summary>
  [Serializable]
  internal sealed class ClosePanelAndRemove : FSharpFunc<Unit, Unit>
  {
    public wnd_file_panel Panel;

    [DebuggerNonUserCode]
    internal ClosePanelAndRemove(wnd_file_panel panel)
    {
      this.Panel = panel;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // g_fps is reassigned before the window closes, so code reading the global list no longer
      // sees this panel even if Close triggers handlers.
      g_fps = ListModule.Filter<wnd_file_panel>((FSharpFunc<wnd_file_panel, bool>) new IsOtherFilePanel(this.Panel), g_fps);
      ((Window) this.Panel).Close();
      // F# represents the unit value as null, so this is the normal unit result.
      return (Unit) (object) null;
    }
  }
  
  /// <summary>
  /// Continuation that completes immediately with unit; a single shared Instance is reused since it
  /// holds no state.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitContinuation()
    {
    }
  
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  
    internal static readonly ReturnUnitContinuation Instance = new ReturnUnitContinuation();
  }
  /// <summary>
  /// Binder that ignores its unit input and returns an async that completes at once, used as the
  /// tail of the close-panel branch.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnCompletedAsync()
    {
    }
  
    public override FSharpAsync<Unit> Invoke(Unit _arg3)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) ReturnUnitContinuation.Instance);
    }
  
    internal static readonly ReturnCompletedAsync Instance = new ReturnCompletedAsync();
  }

  /// <summary>
  /// Bind step for the close-panel branch: runs the critSec async, then the completed-async binder.
  /// </summary>
  [Serializable]
  internal sealed class SequenceAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  
    [DebuggerNonUserCode]
    internal SequenceAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Discards the bool produced by reset_filter_fp and returns the builder's Zero, an async that
  /// does nothing, so the filter branch yields unit like the no-reset branch.
  /// </summary>
  [Serializable]
  internal sealed class ZeroAsyncFromBool : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ZeroAsyncFromBool()
    {
    }
  
    public override FSharpAsync<Unit> Invoke(bool _arg4)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  
    internal static readonly ZeroAsyncFromBool Instance = new ZeroAsyncFromBool();
  }
  /// <summary>
  /// Bind step whose computation yields bool rather than unit; its binder converts that bool back
  /// to a unit async.
  /// </summary>
  [Serializable]
  internal sealed class ResetFilterBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;
  
    [DebuggerNonUserCode]
    internal ResetFilterBindStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Predicate testing whether one phTabble equals the sa_ak of the captured selection, using F#
  /// generic equality.
  /// </summary>
  [Serializable]
  internal sealed class MatchesTabbleKey : FSharpFunc<phTabble, bool>
  {
    public TabbleSelection Sa;
  
    [DebuggerNonUserCode]
    internal MatchesTabbleKey(TabbleSelection sa)
    {
      this.Sa = sa;
    }
  
    public override bool Invoke(phTabble ak2)
    {
      return this.Sa.sa_ak.Equals((object) ak2, LanguagePrimitives.GenericEqualityComparer);
    }
  }
  /// <summary>
  /// Predicate over selections: true when any key in Keys matches the selection's sa_ak. Example:
  /// Keys = [k1; k2], a selection with sa_ak k1 gives true, one with sa_ak k3 gives false. An empty
  /// Keys list gives false for every selection.
  /// </summary>
  [Serializable]
  internal sealed class ContainsTabbleKey : FSharpFunc<TabbleSelection, bool>
  {
    public FSharpList<phTabble> Keys;
  
    [DebuggerNonUserCode]
    internal ContainsTabbleKey(FSharpList<phTabble> keys)
    {
      this.Keys = keys;
    }
  
    public override bool Invoke(TabbleSelection at)
    {
      // A fresh MatchesTabbleKey is created per selection tested, so the scan over Keys is linear
      // for each one.
      return SeqModule.Exists<phTabble>((FSharpFunc<phTabble, bool>) new MatchesTabbleKey(at), (IEnumerable<phTabble>) this.Keys);
    }
  }

  /// <summary>
  /// Same immediate unit completion as ReturnUnitContinuation, used at the end of the appearance
  /// refresh.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitSuccess()
    {
    }
  
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  
    internal static readonly ReturnUnitSuccess Instance = new ReturnUnitSuccess();
  }
  [Serializable]
  internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitAsync()
    {
    }
  
    public override FSharpAsync<Unit> Invoke(Unit _arg6)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) ReturnUnitSuccess.Instance);
    }
  
    internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();
  }
  /// <summary>
  /// Bind step that runs the appearance refresh and then the unit-returning binder.
  /// </summary>
  [Serializable]
  internal sealed class AggregateAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  
    [DebuggerNonUserCode]
    internal AggregateAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Runs after the window rebuild; Panel.sas is read here, at run time, so it sees the list
  /// already filtered by RemoveSasAndRebuildWindow.
  /// </summary>
  [Serializable]
  internal sealed class RefreshSelectedAppearance : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel Panel;

    [DebuggerNonUserCode]
    internal RefreshSelectedAppearance(wnd_file_panel panel)
    {
      this.Panel = panel;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg5)
    {
      // The second argument is passed as true, and the panel is passed both as the source of sas
      // and as the target.
      FSharpAsync<Unit> a = aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(
        this.Panel.sas, true, this.Panel);
      FSharpFunc<Unit, FSharpAsync<Unit>> b = ReturnUnitAsync.Instance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new AggregateAsyncStep(a, b));
    }
  }
  [Serializable]
  internal sealed class RefreshAppearanceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  
    [DebuggerNonUserCode]
    internal RefreshAppearanceStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Invoked through Delay, so the sas mutation and rebuild happen only when the chain reaches this
  /// point, after any filter reset.
  /// </summary>
  [Serializable]
  internal sealed class RemoveSasAndRebuildWindow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<phTabble> Keys;
    public wnd_file_panel Panel;
    public userData uid;

    [DebuggerNonUserCode]
    internal RemoveSasAndRebuildWindow(FSharpList<phTabble> keys, wnd_file_panel panel, userData uid)
    {
      this.Keys = keys;
      this.Panel = panel;
      this.uid = uid;
    }
  
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Panel.sas is replaced with the result of rimuoviDallaLista given the key-matching
      // predicate; this must precede the rebuild and refresh, which both depend on the panel's
      // current state.
      this.Panel.sas = rimuoviDallaLista<TabbleSelection>(this.Panel.sas, (FSharpFunc<TabbleSelection, bool>) new ContainsTabbleKey(this.Keys));
      // The rebuild is called with null as its second argument.
      FSharpAsync<Unit> a = mainSplit2b.animateAddressBarAndRebuildFileWindow(this.Panel, null, this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> b = new RefreshSelectedAppearance(this.Panel);
      // The rebuild async is bound to the appearance refresh, so the refresh starts only after the
      // rebuild completes.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new RefreshAppearanceStep(a, b));
    }
  }
  /// <summary>
  /// Binder that ignores its unit input and returns the async it was built with, so that async
  /// starts only once the first part has finished.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
  
    [DebuggerNonUserCode]
    internal ReturnStoredAsync(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
  
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }
  /// <summary>
  /// Runs computation1, then the async produced by part2; used to put the optional filter reset
  /// before the delayed rebuild work.
  /// </summary>
  [Serializable]
  internal sealed class SequenceTwoAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
  
    [DebuggerNonUserCode]
    internal SequenceTwoAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
  /// Top-level closure applying a new active-tabble list, optional filter reset and selection
  /// removal to one file panel.
  /// </summary>
  [Serializable]
  internal sealed class ApplyFilePanelState : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// When true, the panel's filter is reset before selections are removed and the window rebuilt.
    /// </summary>
    public bool resetFilter;
    /// <summary>
    /// Tabble keys whose selections are dropped from Panel.sas.
    /// </summary>
    public FSharpList<phTabble> Keys;
    public wnd_file_panel Panel;
    public userData uid;
    public FSharpList<activeTabbleAndData> ActiveTabbles;

    [DebuggerNonUserCode]
    internal ApplyFilePanelState(bool resetFilter, FSharpList<phTabble> keys, wnd_file_panel panel, userData uid, FSharpList<activeTabbleAndData> activeTabbles)
    {
      this.resetFilter = resetFilter;
      this.Keys = keys;
      this.Panel = panel;
      this.uid = uid;
      this.ActiveTabbles = activeTabbles;
    }

    /// <summary>
    /// Returns an async description; nothing inside it runs until the returned async is started,
    /// except the ats assignment, which happens during this call.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // In an F# list only the empty list has a null tail, so this branch is taken exactly when
      // there are no active tabbles; e.g. a one-element list has an empty but non-null tail and
      // goes to the rebuild path.
      if (ActiveTabbles.TailOrNull==null)
        {
        // The panel is closed instead of rebuilt, and none of the later steps run.
        FSharpAsync<Unit> a = critSec<Unit>((FSharpFunc<Unit, Unit>) new ClosePanelAndRemove(this.Panel));
        FSharpFunc<Unit, FSharpAsync<Unit>> b = ReturnCompletedAsync.Instance;
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new SequenceAsyncStep(a, b));
      }
      // The new active list is stored on the panel immediately, before the filter reset or rebuild
      // starts, so those steps see it.
      this.Panel.ats = this.ActiveTabbles;
      FSharpAsync<Unit> a1;
      FSharpAsync<bool> c;
      FSharpFunc<bool, FSharpAsync<Unit>> d;
      if (this.resetFilter)
      {
        // Its bool result is not used; ZeroAsyncFromBool discards it.
        c = reset_filter_fp(this.Panel);
        d = mainSplit2b.ZeroAsyncFromBool.Instance;
        a1 = AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new ResetFilterBindStep(c, d));
      }
      else
        a1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay wraps the mutating work so it is not performed now but each time the sequence
      // reaches it.
      FSharpAsync<Unit> e = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new RemoveSasAndRebuildWindow(this.Keys, this.Panel, this.uid));
      FSharpFunc<Unit, FSharpAsync<Unit>> b1 = new ReturnStoredAsync(e);
      // Final order: optional filter reset, then selection removal and rebuild, then appearance
      // refresh, then unit.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new SequenceTwoAsync(a1, b1));
    }
  }
}
