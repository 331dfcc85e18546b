/*
 * Builds the deferred actions that F# async workflows run when a tabble is pressed or
 * double-clicked, as small function objects that hold the values each step needs.
 * TabbleDoubleClickHandler is the centre: it decides whether a press is a double click, runs
 * either the click path or the plain mouse-down path, and then records the press time. Other
 * handlers set the shared left-button state `g_left_mouse_button_state_fp`, or update a formula's
 * usage. The remaining classes are Bind steps that run one computation and then its continuation,
 * and starters that finish at once with unit.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;
using static MiscAfterDb2;
using static dbFunctionsWithTransactions;

public static partial class mainRec
{
  internal sealed partial class AsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Ignores its unit argument and wraps the shared `CompletedEmpty.Instance` step in a new async
    /// on every call.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg224)
    {
      return AsyncPrimitives.MakeAsync(CompletedEmpty.Instance);
    }

    /// <summary>
    /// One shared instance, created by the static constructor; the object holds no state.
    /// </summary>
    internal static readonly AsyncThunk Instance;

    static AsyncThunk()
    {
      Instance = new AsyncThunk();
    }
  }

  [Serializable]
  internal sealed class AsyncBindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// The step that runs first; `binder` receives its unit result.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Hands control to `AsyncPrimitives.Bind`, so `binder` starts only after `computation`
    /// succeeds; an exception or cancellation in `computation` skips `binder`.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class MouseButtonPressedAction : FSharpFunc<Unit, Unit>
  {
    public TabbleControl Tabble;

    public MouseButtonEventArgs MouseArgs;

    public wnd_file_panel FilePanel;

    [DebuggerNonUserCode]
    internal MouseButtonPressedAction(TabbleControl t, MouseButtonEventArgs ea, wnd_file_panel fp)
    {
      this.Tabble = t;
      this.MouseArgs = ea;
      this.FilePanel = fp;
    }

    /// <summary>
    /// Passes null as the last argument to `HandleMouseDownInFilePanel` and returns null, which is
    /// how F# represents unit.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      HandleMouseDownInFilePanel(Tabble, MouseArgs, FilePanel, null);
      return null;
    }
  }

  [Serializable]
  internal sealed class AsyncSuccessUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncSuccessUnit2()
    {
    }

    /// <summary>
    /// Completes the activation at once with the unit value (null), so an async built on it does
    /// nothing and finishes right away.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly AsyncSuccessUnit2 Instance;

    static AsyncSuccessUnit2()
    {
      Instance = new AsyncSuccessUnit2();
    }
  }

  [Serializable]
  internal sealed class AsyncUnitStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AsyncUnitStarter()
    {
    }

    /// <summary>
    /// Gives a fresh async for each call; binding to it only adds an empty final step after the
    /// first computation.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg225)
    {
      return AsyncPrimitives.MakeAsync(AsyncSuccessUnit2.Instance);
    }

    internal static readonly AsyncUnitStarter Instance;

    static AsyncUnitStarter()
    {
      Instance = new AsyncUnitStarter();
    }
  }

  [Serializable]
  internal sealed class AsyncSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncSequenceStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same Bind shape as the other step classes: `computation` first, then `binder` with its unit
    /// result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class TabblePressHandler : FSharpFunc<Unit, Unit>
  {
    public TabbleControl Tabble;

    public System.Windows.Point pos_fp;

    [DebuggerNonUserCode]
    internal TabblePressHandler(TabbleControl t, System.Windows.Point pos_fp)
    {
      this.Tabble = t;
      this.pos_fp = pos_fp;
    }

    /// <summary>
    /// Puts the global left-button state into "pressed, may draw a file selection", keeping the
    /// press point. The attached fallback means that if no selection rectangle is drawn, this
    /// tabble is selected or deselected instead.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      g_left_mouse_button_state_fp = left_mouse_button_state_fp.NewLmf_pressed_maybe_drawing_file_and_tabble_sel(pos_fp, what_to_do_if_i_dont_draw_file_selection.NewWtdfs_select_or_deselect_tabble(Tabble.tc_ist));
      return null;
    }
  }

  [Serializable]
  internal sealed class AsyncCompletedUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncCompletedUnit2()
    {
    }

    /// <summary>
    /// Finishes immediately with unit, exactly like the other no-op completion steps in this class
    /// set.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly AsyncCompletedUnit2 Instance;

    static AsyncCompletedUnit2()
    {
      Instance = new AsyncCompletedUnit2();
    }
  }

  [Serializable]
  internal sealed class AsyncCompletedStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AsyncCompletedStarter()
    {
    }

    /// <summary>
    /// Returns a new async over the shared no-op completion, used as an empty continuation.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg226)
    {
      return AsyncPrimitives.MakeAsync(AsyncCompletedUnit2.Instance);
    }

    internal static readonly AsyncCompletedStarter Instance;

    static AsyncCompletedStarter()
    {
      Instance = new AsyncCompletedStarter();
    }
  }

  [Serializable]
  internal sealed class AsyncChainStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncChainStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Bind step: `binder` runs only after `computation` has finished.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class TickTimeRecorder : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// The `Environment.TickCount` value captured when the press was handled, not when the handling
    /// finished.
    /// </summary>
    public int tick_ms;

    [DebuggerNonUserCode]
    internal TickTimeRecorder(int tick_ms)
    {
      this.tick_ms = tick_ms;
    }

    /// <summary>
    /// Stores the press time so that the next press can measure the gap against it. It returns the
    /// builder's `Zero`, an async that does nothing more.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      mainSplit2.g_time_left_mouse_button = tick_ms;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed class AsyncPassThrough : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal AsyncPassThrough(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Ignores the unit result of the earlier step and returns the stored computation, so the two
    /// run in sequence.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  [Serializable]
  internal sealed class AsyncSequenceBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal AsyncSequenceBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Runs `computation1` first, then `part2`; `TabbleDoubleClickHandler` uses this to record the
    /// tick after the click handling.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed class TabbleDoubleClickHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public TabbleControl Tabble;

    public MouseButtonEventArgs MouseArgs;

    /// <summary>
    /// Holds null when there is no file panel, because F# represents None as null.
    /// </summary>
    public FSharpOption<wnd_file_panel> MaybeFilePanel;

    public userData uid;

    [DebuggerNonUserCode]
    internal TabbleDoubleClickHandler(TabbleControl t, MouseButtonEventArgs ea, FSharpOption<wnd_file_panel> mfp, userData uid)
    {
      this.Tabble = t;
      this.MouseArgs = ea;
      this.MaybeFilePanel = mfp;
      this.uid = uid;
    }

    /// <summary>
    /// Marks the event handled first, then swaps in this tabble as the last double-clicked element.
    /// The old value is kept in `previousElement` so it can still be compared.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      MouseArgs.Handled = true;
      // A tag of 1 on the canvas choice marks the tree case, which takes the click path even on a
      // single press.
      bool isTreeTabble = Tabble.tc_ist.ist_wctpti.Tag == 1;
      FSharpOption<UIElement> previousElement = mainSplit2.gLastUIElementDoubleClicked;
      mainSplit2.gLastUIElementDoubleClicked = FSharpOption<UIElement>.Some(Tabble.tc_broadest_element_for_detecting_drag_and_double_click);
      int tickCount = Environment.TickCount;
      // Unchecked int subtraction keeps the gap right even when `TickCount` wraps past
      // int.MaxValue. Example: last press at 1000 and now 1250 gives an elapsed time of 250.
      int elapsed = tickCount - mainSplit2.g_time_left_mouse_button;
      bool sameElement;
      // With no earlier element there is nothing to match, so no double click is possible.
      if (previousElement == null)
      {
        sameElement = false;
      }
      else
      {
        sameElement = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(previousElement.Value, Tabble.tc_broadest_element_for_detecting_drag_and_double_click);
      }
      // A double click needs the same element within 320 ms. With the example above, 250 < 320
      // counts as a double click; a gap of 400 does not and falls through to the mouse-down path.
      bool isDoubleClick = sameElement && elapsed < 320;
      FSharpAsync<Unit> computation;
      if (isDoubleClick || isTreeTabble)
      {
        Window window;
        // The click path needs a window. With no file panel, `fail2` is called with the code
        // string instead of a window being used.
        if (MaybeFilePanel == null)
        {
          window = Tabbles_decl.fail2<Window>("f89virk4mk3kw,");
        }
        else
        {
          window = MaybeFilePanel.Value;
        }
        // Runs `HandleTabbleClick` first; `PendingTabbleAction` is bound after it so it runs only
        // once the click has finished.
        FSharpAsync<Unit> part = HandleTabbleClick(isTreeTabble, Tabble, window);
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new PendingTabbleAction(Tabble, MaybeFilePanel, uid);
        computation = AsyncPrimitives.MakeAsync(new LastBind(part, part2));
      }
      else
      {
        computation = HandleMouseDownOnTabble(Tabble, MouseArgs, MaybeFilePanel, null);
      }
      // On every path the start-time tick is recorded after the chosen computation, which sets the
      // baseline for the next double-click check. If the computation fails, the Bind skips this
      // step and the old time stays.
      FSharpAsync<Unit> part3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TickTimeRecorder(tickCount));
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new AsyncPassThrough(part3);
      return AsyncPrimitives.MakeAsync(new AsyncSequenceBind(computation, binder));
    }
  }

  [Serializable]
  internal sealed class TabbleTreeDragStarter : FSharpFunc<Unit, Unit>
  {
    public ISelectableTabble SelectableTabble;

    public System.Windows.Point pos_fp;

    [DebuggerNonUserCode]
    internal TabbleTreeDragStarter(ISelectableTabble ist, System.Windows.Point pos_fp)
    {
      this.SelectableTabble = ist;
      this.pos_fp = pos_fp;
    }

    /// <summary>
    /// Sets the global button state to "pressed, may drag the tabble tree", storing the tabble, its
    /// canvas choice and the press point.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      g_left_mouse_button_state_fp = left_mouse_button_state_fp.NewLmf_pressed_maybe_dragging_tabble_tree(new Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, System.Windows.Point>(SelectableTabble, SelectableTabble.ist_wctpti, pos_fp));
      return null;
    }
  }

  [Serializable]
  internal sealed class LogicalTabbleComparer : OptimizedClosures.FSharpFunc<logicalTabbleWithInitData, logicalTabbleWithInitData, int>
  {
    [DebuggerNonUserCode]
    internal LogicalTabbleComparer()
    {
    }

    /// <summary>
    /// Orders by `ltiLt` alone, returning the sign from `CompareTo`; two entries with equal `ltiLt`
    /// compare as 0 whatever their other data.
    /// </summary>
    public override int Invoke(logicalTabbleWithInitData lti1, logicalTabbleWithInitData lti2)
    {
      return lti1.ltiLt.CompareTo(lti2.ltiLt);
    }

    internal static readonly LogicalTabbleComparer Instance;

    static LogicalTabbleComparer()
    {
      Instance = new LogicalTabbleComparer();
    }
  }

  [Serializable]
  internal sealed class AsyncNoOpCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncNoOpCompletion()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly AsyncNoOpCompletion Instance;

    static AsyncNoOpCompletion()
    {
      Instance = new AsyncNoOpCompletion();
    }
  }

  [Serializable]
  internal sealed class AsyncNoOpStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AsyncNoOpStarter()
    {
    }

    /// <summary>
    /// Empty continuation used after a formula usage update.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg228)
    {
      return AsyncPrimitives.MakeAsync(AsyncNoOpCompletion.Instance);
    }

    internal static readonly AsyncNoOpStarter Instance;

    static AsyncNoOpStarter()
    {
      Instance = new AsyncNoOpStarter();
    }
  }

  [Serializable]
  internal sealed class AsyncBindSecond2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindSecond2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Standard Bind: `computation`, then `binder`.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class FormulaUsageUpdater : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;

    public formulaWithData Formula;

    [DebuggerNonUserCode]
    internal FormulaUsageUpdater(userData uid, formulaWithData fk)
    {
      this.uid = uid;
      this.Formula = fk;
    }

    /// <summary>
    /// Updates the usage of the formula extracted from `Formula` for `uid.udUid`. It then binds the
    /// empty `AsyncNoOpStarter` continuation, so the result is unit once the update completes.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg227)
    {
      FSharpAsync<Unit> usageUpdate = update_usage_of_formula<int>(formulaOfFormulaWithData(Formula), uid.udUid);
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = AsyncNoOpStarter.Instance;
      return AsyncPrimitives.MakeAsync(new AsyncBindSecond2(usageUpdate, continuation));
    }
  }

  [Serializable]
  internal sealed class AsyncBindThird2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindThird2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs `computation`, then passes its unit result to `binder`.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class FormulaUsageRecord : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// The user whose id goes with the recorded formula usage.
    /// </summary>
    public userData uid;

    /// <summary>
    /// The formula with its data, as passed to the constructor.
    /// </summary>
    public formulaWithData Formula;

    [DebuggerNonUserCode]
    internal FormulaUsageRecord(userData uid, formulaWithData fk)
    {
      this.uid = uid;
      this.Formula = fk;
    }
  }
}
