/*
 * Builds F# async workflows by hand from closure classes, for two jobs: a combined search over
 * several tabbles on a file panel, and recording left-mouse state when a tabble is pressed.
 * CreateComboSearchBody is the entry point of the search chain. It refuses fewer than two aka
 * entries, then runs an empty step followed by a delayed ClearSelectionAndPreview. That step
 * clears the panel's selection and preview and then hands the same four captured values to
 * ResetFiltersWorkflow. The many Bind, Succeed and Forward classes are small building blocks that
 * sequence one async after another or finish immediately with unit.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class mainSplit2b {
  internal sealed partial class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Captures a first async and the continuation that receives its unit result;
    /// ClearSelectionAndPreview uses this to chain the preview clear to the filter reset.
    /// </summary>
    internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Search step that resets the panel's focus and selection, then clears the preview side panel,
  /// then resets filters.
  /// </summary>
  [Serializable]
  internal sealed class ClearSelectionAndPreview : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public bool resetTextFilter;
    public FSharpList<Misc.AkaEntry> akas;
    public TaggerLibCSharp.wnd_file_panel fp;
    public Tabbles_decl.userData uid;

    internal ClearSelectionAndPreview(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      this.resetTextFilter = resetTextFilter;
      this.akas = akas;
      this.fp = fp;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // These synchronous UI changes happen when Invoke runs, which under
      // DefaultAsyncBuilder.Delay is when the workflow starts, not when it is built.
      fp.btnNewTabble.Focus();
      fp.selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
      // Only builds the clearing async here; nothing in it runs until the bind below executes it.
      FSharpAsync<Unit> clearPreview = Misc0.clearPreviewSidePanel(fp);
      // Receives the same four captured values, so the reset step sees the same panel, aka list,
      // user data and resetTextFilter flag.
      FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ResetFiltersWorkflow(resetTextFilter, akas, fp, uid);
      // The filter reset begins only after the preview clear completes, so the two never overlap.
      return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep(clearPreview, rest));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns an async that was already built, so that async can serve
  /// as the continuation of a bind.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;

    internal ReturnComputation(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// Runs computation1 to completion, then passes its unit result to part2 and continues with the
  /// async that part2 returns.
  /// </summary>
  [Serializable]
  internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal SequenceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Body of the combo search: validates the aka list, then sequences an empty step before the
  /// delayed clear-and-reset chain.
  /// </summary>
  [Serializable]
  internal sealed class CreateComboSearchBody : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public bool resetTextFilter;
    public FSharpList<Misc.AkaEntry> akas;
    public bool save_undo_info;
    public TaggerLibCSharp.wnd_file_panel fp;
    public Tabbles_decl.userData uid;

    internal CreateComboSearchBody(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      this.resetTextFilter = resetTextFilter;
      this.akas = akas;
      this.save_undo_info = save_undo_info;
      this.fp = fp;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Lists of zero or one entry only log and return Zero, which completes with unit and leaves
      // the UI untouched; with two akas the full chain runs.
      if (akas.Length <= 1) {
        myLog.logPrint("createComboSearchFp called with less than two tabbles", null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> undoStep;
      if (save_undo_info) {
        undoStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      } else {
        undoStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> first = undoStep;
      // Delay defers constructing and running ClearSelectionAndPreview until the outer workflow
      // reaches this step.
      FSharpAsync<Unit> search = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ClearSelectionAndPreview(resetTextFilter, akas, fp, uid));
      FSharpFunc<Unit, FSharpAsync<Unit>> rest = new ReturnComputation(search);
      // Runs first, then through ReturnComputation continues with the delayed search, so the panel
      // is cleared only after the first step finishes.
      return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync(first, rest));
    }
  }

  /// <summary>
  /// Predicate over active tabbles that is true when an entry's CurrentTab equals the selected
  /// tabble's ist_ak.
  /// </summary>
  [Serializable]
  internal sealed class SameTabbleMatcher : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
    public TaggerLibCSharp.ISelectableTabble ist;

    internal SameTabbleMatcher(TaggerLibCSharp.ISelectableTabble ist) {
      this.ist = ist;
    }

    public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
      Tabbles_decl.phTabble activeTabble = at.atdAt.CurrentTab;
      Tabbles_decl.phTabble selectedTabble = ist.ist_ak;
      // Uses F# generic equality, so the two tabbles are compared by their own Equals logic rather
      // than by reference alone.
      return activeTabble.Equals(selectedTabble, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Exposes createComboSearchFp as a five-argument F# function value; the shared Instance avoids
  /// allocating a new closure at each use.
  /// </summary>
  [Serializable]
  internal sealed class CreateComboSearchFunc : OptimizedClosures.FSharpFunc<bool, FSharpList<Misc.AkaEntry>, bool, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>> {
    internal CreateComboSearchFunc() {
    }

    public override FSharpAsync<Unit> Invoke(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
    }

    internal static readonly CreateComboSearchFunc Instance = new CreateComboSearchFunc();
  }

  /// <summary>
  /// Async body that completes at once with unit; null is how F# represents the unit value.
  /// </summary>
  [Serializable]
  internal sealed class CompleteAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    internal CompleteAsync() {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompleteAsync Instance = new CompleteAsync();
  }

  [Serializable]
  internal sealed class CompleteAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal CompleteAsyncFactory() {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1) {
      // Each call wraps the shared body in a new async object; no state is carried between calls.
      return AsyncPrimitives.MakeAsync<Unit>(CompleteAsync.Instance);
    }

    internal static readonly CompleteAsyncFactory Instance = new CompleteAsyncFactory();
  }

  /// <summary>
  /// Same sequencing as the other bind wrappers: computation first, then binder with its unit
  /// result.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncWithBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindAsyncWithBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Another immediately succeeding async body, used together with SucceedAsyncFactory.
  /// </summary>
  [Serializable]
  internal sealed class SucceedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    internal SucceedAsync() {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly SucceedAsync Instance = new SucceedAsync();
  }

  [Serializable]
  internal sealed class SucceedAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal SucceedAsyncFactory() {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg2) {
      return AsyncPrimitives.MakeAsync<Unit>(SucceedAsync.Instance);
    }

    internal static readonly SucceedAsyncFactory Instance = new SucceedAsyncFactory();
  }

  /// <summary>
  /// Runs computation, then continues with the async that binder builds from its result.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindAsyncStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Marks the left button as pressed on a tabble that may turn into a drag.
  /// </summary>
  [Serializable]
  internal sealed class LeftMouseDragStart : FSharpFunc<Unit, Unit> {
    public TaggerLibCSharp.ISelectableTabble ist;
    public Point pos_fp;

    internal LeftMouseDragStart(TaggerLibCSharp.ISelectableTabble ist, Point pos_fp) {
      this.ist = ist;
      this.pos_fp = pos_fp;
    }

    public override Unit Invoke(Unit unitVar0) {
      // The target canvas is read from ist_wctpti when Invoke runs, and pos_fp keeps the press
      // position captured at construction; together they form the stored drag state.
      MiscAfterDb2.g_left_mouse_button_state_fp = MiscAfterDb2.left_mouse_button_state_fp.NewLmf_pressed_maybe_dragging_tabble(new Tuple<TaggerLibCSharp.ISelectableTabble, Tabbles_decl.what_canvas_to_put_tabble_into, Point>(ist, ist.ist_wctpti, pos_fp));
      return null;
    }
  }

  /// <summary>
  /// Async body that finishes at once with unit; UnitAsyncFactory wraps it in a new async on each
  /// call.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncComplete : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    internal UnitAsyncComplete() {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly UnitAsyncComplete Instance = new UnitAsyncComplete();
  }

  [Serializable]
  internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal UnitAsyncFactory() {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg3) {
      return AsyncPrimitives.MakeAsync<Unit>(UnitAsyncComplete.Instance);
    }

    internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
  }

  /// <summary>
  /// Chains computation into binder, continuing only after computation has succeeded.
  /// </summary>
  [Serializable]
  internal sealed class ChainAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal ChainAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Step that records the captured tick_ms in mainSplit2.g_time_left_mouse_button, then completes.
  /// </summary>
  [Serializable]
  internal sealed class SetLeftMouseTick : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public int tick_ms;

    internal SetLeftMouseTick(int tick_ms) {
      this.tick_ms = tick_ms;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Writes the shared global each time the step runs, so the most recent call overwrites the
      // stored value.
      mainSplit2.g_time_left_mouse_button = tick_ms;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Returns its stored async unchanged, which lets a ready-built async serve as a bind
  /// continuation.
  /// </summary>
  [Serializable]
  internal sealed class ForwardComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;

    internal ForwardComputation2(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// Runs computation1, then part2, as one sequential async.
  /// </summary>
  [Serializable]
  internal sealed class SequenceAsyncPart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal SequenceAsyncPart(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed partial class MouseDownContext : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Captures the pressed tabble, the mouse event arguments, the owning file panel and the user
    /// data for use when this closure is invoked.
    /// </summary>
    public TaggerLibCSharp.ISelectableTabble Tabble;
    public MouseButtonEventArgs MouseArgs;
    public TaggerLibCSharp.wnd_file_panel FilePanel;
    public Tabbles_decl.userData uid;

    internal MouseDownContext(TaggerLibCSharp.ISelectableTabble ist, MouseButtonEventArgs ea, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      this.Tabble = ist;
      this.MouseArgs = ea;
      this.FilePanel = fp;
      this.uid = uid;
    }
  }
}
