/*
 * Clears a file panel's tabble selection and redraws its tabbles, built from F# async closure
 * objects. ResetSelectionAsync empties the panel's selection lists, then binds the side-panel
 * preview clear to RefreshAllTabAppearance, which redraws every tabble with an empty selection and
 * binds to EmptyAsyncFactory2.Instance. The Bind classes each hold a computation and a binder and
 * call AsyncPrimitives.Bind when activated, so steps run strictly one after another. The Completed
 * singletons finish an async at once with unit, and the Matches classes are predicates that
 * compare phTabble values with F# generic equality.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows.Controls;
using System.Windows.Input;

public static partial class mainRec {
  internal sealed partial class BindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Runs the stored computation inside the caller's activation and, when it succeeds, passes its
    /// unit result to the binder; cancellation and errors flow through ctxt as usual for F# async.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Closure capturing the file panel, used as the second step after the preview panel has been
  /// cleared.
  /// </summary>
  [Serializable]
  internal sealed class RefreshAllTabAppearance : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public TaggerLibCSharp.wnd_file_panel fp;
    [System.Diagnostics.DebuggerNonUserCode]
    internal RefreshAllTabAppearance(TaggerLibCSharp.wnd_file_panel fp) {
      this.fp = fp;
    }

    /// <summary>
    /// Builds the redraw with an empty selection list and false as arguments, then chains the
    /// shared factory from EmptyAsyncFactory2.Instance after it; MakeAsync wraps the bind so it
    /// runs only when the returned async is started.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _unit) {
      FSharpAsync<Unit> a = MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(ListModule.Empty<TaggerLibCSharp.TabbleSelection>(), false, this.fp);
      FSharpFunc<Unit, FSharpAsync<Unit>> b = EmptyAsyncFactory2.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindContinuation2(a, b));
    }
  }

  /// <summary>
  /// Holds one computation and its continuation for a single bind step; ResetSelectionAsync uses it
  /// to order the preview clear before the tabble redraw.
  /// </summary>
  [Serializable]
  internal sealed class BindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// The attributes on these fields and the constructor only change debugger display and
    /// stepping, not behaviour.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same bind shape as the other step classes: the binder is called with unit only after
    /// computation completes successfully.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Closure that resets a panel's selection and then refreshes the view; it keeps the panel
  /// reference it was created with.
  /// </summary>
  [Serializable]
  internal sealed class ResetSelectionAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public TaggerLibCSharp.wnd_file_panel fp;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResetSelectionAsync(TaggerLibCSharp.wnd_file_panel fp) {
      this.fp = fp;
    }

    /// <summary>
    /// The two assignments happen as soon as Invoke is called, before the returned async is
    /// started, so the panel's selection is already empty even if the caller never runs the async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _unit) {
      // Both selections become empty F# lists rather than null, so later code can iterate them
      // without a null check.
      fp.sas = ListModule.Empty<TaggerLibCSharp.TabbleSelection>();
      fp.selected_cts = ListModule.Empty<Tabbles_decl.ctInDbFormat>();
      // Preview clearing comes first; the redraw below is its binder, so it starts only after this
      // async completes without error.
      FSharpAsync<Unit> a = Misc0.clearPreviewSidePanel(fp);
      FSharpFunc<Unit, FSharpAsync<Unit>> b = new mainRec.RefreshAllTabAppearance(fp);
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindStep2(a, b));
    }
  }

  /// <summary>
  /// Another single bind step with the same semantics: run computation, then pass its unit result
  /// to binder.
  /// </summary>
  [Serializable]
  internal sealed class ChainedBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ChainedBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Predicate that is true when an active tabble's current tab equals the control's ak, for
  /// searching lists of active tabbles.
  /// </summary>
  [Serializable]
  internal sealed class MatchesTabbleControl : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
    public TaggerLibCSharp.TabbleControl Tabble;
    [System.Diagnostics.DebuggerNonUserCode]
    internal MatchesTabbleControl(TaggerLibCSharp.TabbleControl t) {
      this.Tabble = t;
    }

    /// <summary>
    /// GenericEqualityComparer gives F# structural equality, so two distinct phTabble instances
    /// with equal contents match.
    /// </summary>
    public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
      Tabbles_decl.phTabble a = at.atdAt.CurrentTab;
      Tabbles_decl.phTabble b = this.Tabble.ak;
      return a.Equals(b, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Activation body that completes immediately, reporting unit (represented as null) to the
  /// success continuation.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedUnit() {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly CompletedUnit Instance = new CompletedUnit();
  }

  /// <summary>
  /// Shared factory that ignores its input and returns an async that completes at once; usable as a
  /// do-nothing binder at the end of a chain.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedAsync() {
    }
    public override FSharpAsync<Unit> Invoke(Unit _unit) {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedUnit.Instance);
    }
    internal static readonly CompletedAsync Instance = new CompletedAsync();
  }

  /// <summary>
  /// Bind step holder; like the others, the binder runs only on successful completion of
  /// computation.
  /// </summary>
  [Serializable]
  internal sealed class SequenceBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal SequenceBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Predicate that is true when an active tabble's current tab is the user's workspace tabble,
  /// again compared with structural equality.
  /// </summary>
  [Serializable]
  internal sealed class MatchesUserWorkspace : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
    public Tabbles_decl.userData uid;
    [System.Diagnostics.DebuggerNonUserCode]
    internal MatchesUserWorkspace(Tabbles_decl.userData uid) {
      this.uid = uid;
    }

    public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
      Tabbles_decl.phTabble a = at.atdAt.CurrentTab;
      Tabbles_decl.phTabble b = this.uid.udWorkspaceTabble;
      return a.Equals(b, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Immediate-success activation, identical in effect to CompletedUnit.
  /// </summary>
  [Serializable]
  internal sealed class CompletedSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedSignal() {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly CompletedSignal Instance = new CompletedSignal();
  }

  /// <summary>
  /// Do-nothing async factory paired with CompletedSignal, one shared instance.
  /// </summary>
  [Serializable]
  internal sealed class CompletedSignalAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedSignalAsync() {
    }
    public override FSharpAsync<Unit> Invoke(Unit _unit) {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedSignal.Instance);
    }
    internal static readonly CompletedSignalAsync Instance = new CompletedSignalAsync();
  }

  /// <summary>
  /// Bind step holder with the same run-then-continue behaviour.
  /// </summary>
  [Serializable]
  internal sealed class DeferredBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal DeferredBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Five-argument closure that forwards its arguments in the same order to
  /// mainSplit2b.createComboSearchFp; deriving from OptimizedClosures lets callers pass all five
  /// arguments in one call instead of applying them one at a time.
  /// </summary>
  [Serializable]
  internal sealed class ComboSearchFpCreator : OptimizedClosures.FSharpFunc<bool, FSharpList<Misc.AkaEntry>, bool, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ComboSearchFpCreator() {
    }
    public override FSharpAsync<Unit> Invoke(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
    }
    internal static readonly ComboSearchFpCreator Instance = new ComboSearchFpCreator();
  }

  /// <summary>
  /// Immediate-success activation that reports unit and nothing else.
  /// </summary>
  [Serializable]
  internal sealed class CompletedFlag : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedFlag() {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly CompletedFlag Instance = new CompletedFlag();
  }

  /// <summary>
  /// Do-nothing async factory paired with CompletedFlag.
  /// </summary>
  [Serializable]
  internal sealed class CompletedFlagAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedFlagAsync() {
    }
    public override FSharpAsync<Unit> Invoke(Unit _unit) {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedFlag.Instance);
    }
    internal static readonly CompletedFlagAsync Instance = new CompletedFlagAsync();
  }

  /// <summary>
  /// Bind step holder; failure of computation skips binder and goes to the error continuation.
  /// </summary>
  [Serializable]
  internal sealed class TailBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal TailBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Immediate-success activation, same effect as the other Completed classes.
  /// </summary>
  [Serializable]
  internal sealed class CompletedMarker : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedMarker() {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly CompletedMarker Instance = new CompletedMarker();
  }

  /// <summary>
  /// Do-nothing async factory paired with CompletedMarker, one shared instance.
  /// </summary>
  [Serializable]
  internal sealed class CompletedMarkerAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedMarkerAsync() {
    }
    public override FSharpAsync<Unit> Invoke(Unit _unit) {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedMarker.Instance);
    }
    internal static readonly CompletedMarkerAsync Instance = new CompletedMarkerAsync();
  }

  /// <summary>
  /// Bind step holder of the same shape as the others.
  /// </summary>
  [Serializable]
  internal sealed class FinalBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal FinalBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class PendingTabbleAction : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// State captured for a deferred tabble action: the control, an optional panel that may be
    /// None, and the user data.
    /// </summary>
    public TaggerLibCSharp.TabbleControl Tabble;
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> OptionalPanel;
    public Tabbles_decl.userData uid;
    [System.Diagnostics.DebuggerNonUserCode]
    internal PendingTabbleAction(TaggerLibCSharp.TabbleControl t, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid) {
      this.Tabble = t;
      this.OptionalPanel = mfp;
      this.uid = uid;
    }
  }

  /// <summary>
  /// Bind step holder; Invoke chains computation into binder within the caller's activation.
  /// </summary>
  [Serializable]
  internal sealed class LastBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal LastBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Predicate matching a selection entry whose sa_ak equals the control's ak, for finding whether
  /// a given control is among the selected tabbles.
  /// </summary>
  [Serializable]
  internal sealed class MatchesTabbleSlot : FSharpFunc<TaggerLibCSharp.TabbleSelection, bool> {
    public TaggerLibCSharp.TabbleControl Tabble;
    [System.Diagnostics.DebuggerNonUserCode]
    internal MatchesTabbleSlot(TaggerLibCSharp.TabbleControl t) {
      this.Tabble = t;
    }

    /// <summary>
    /// Structural equality again, so a selection built from an equal phTabble value still matches
    /// the control.
    /// </summary>
    public override bool Invoke(TaggerLibCSharp.TabbleSelection sa) {
      Tabbles_decl.phTabble a = sa.sa_ak;
      Tabbles_decl.phTabble b = this.Tabble.ak;
      return a.Equals(b, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Captures a tabble control, the mouse event and the panel so the mouse-down handling can be run
  /// later as a unit-to-unit function.
  /// </summary>
  [Serializable]
  internal sealed class TabbleClickHandler : FSharpFunc<Unit, Unit> {
    public TaggerLibCSharp.TabbleControl Tabble;
    public MouseButtonEventArgs ea;
    public TaggerLibCSharp.wnd_file_panel fp;
    [System.Diagnostics.DebuggerNonUserCode]
    internal TabbleClickHandler(TaggerLibCSharp.TabbleControl t, MouseButtonEventArgs ea, TaggerLibCSharp.wnd_file_panel fp) {
      this.Tabble = t;
      this.ea = ea;
      this.fp = fp;
    }

    public override Unit Invoke(Unit unitVar0) {
      // The fourth argument is passed as null here; the handler's result is discarded and unit
      // (null) is returned.
      TabbleMouseDown(this.Tabble, this.ea, this.fp, null);
      return null;
    }
  }

  /// <summary>
  /// Immediate-success activation; its shared Instance is the only object created.
  /// </summary>
  [Serializable]
  internal sealed class CompletedEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedEmpty() { }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    internal static readonly CompletedEmpty Instance = new CompletedEmpty();
  }

  [Serializable]
  internal sealed partial class AsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal AsyncThunk() {}
  }
}
