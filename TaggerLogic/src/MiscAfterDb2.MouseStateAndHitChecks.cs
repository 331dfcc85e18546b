/*
 * Builds the left-button mouse-move handling for the file panel out of small F# function objects
 * that compose async computations. CriticalSectionMouseHandler reads the shared
 * g_left_mouse_button_state_fp through Tabbles_decl.critSec and binds that state into
 * MouseStateTransitionHandler, which compares the press point with the new pointer position and
 * returns the next state as an async value. Once the pointer has moved more than 13 units from
 * where the button went down, a pending tabble or file press turns into a drag and a pending
 * background press turns into a rubber-band selection. Otherwise the state is rebuilt with the
 * same contents. The remaining classes return a value, chain one async into the next, or serve as
 * point-in-rectangle and edge-crossing predicates.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class MiscAfterDb2
{
    /// <summary>
    /// Async body that completes at once with the stored state by passing it to the activation's
    /// success continuation. It behaves the same as ReturnStateValue; the two are interchangeable.
    /// </summary>
    [Serializable]
    internal sealed class ReturnStateSuccess : FSharpFunc<AsyncActivation<left_mouse_button_state_fp>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public left_mouse_button_state_fp value;

        [DebuggerNonUserCode]
        internal ReturnStateSuccess(left_mouse_button_state_fp value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<left_mouse_button_state_fp> ctxt)
        {
            return AsyncActivation<left_mouse_button_state_fp>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed partial class EmptyAsyncFactory : FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>>
    {
        /// <summary>
        /// Carries no state, so the single shared Instance below serves every caller.
        /// </summary>
        [DebuggerNonUserCode]
        internal EmptyAsyncFactory()
        {
        }

        internal static readonly EmptyAsyncFactory Instance = new EmptyAsyncFactory();
    }

    /// <summary>
    /// Turns an already-built async into the unit-taking continuation that Bind expects. It ignores
    /// its argument and returns the same stored computation object on every call.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsyncProvider : FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<left_mouse_button_state_fp> computation2;

        [DebuggerNonUserCode]
        internal ConstantAsyncProvider(FSharpAsync<left_mouse_button_state_fp> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<left_mouse_button_state_fp> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Async body that runs computation1 to completion and then calls part2 with unit to get the
    /// computation whose state becomes the overall result. Callers use it to run selection side
    /// effects before a drag starts.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncContinuation : FSharpFunc<AsyncActivation<left_mouse_button_state_fp>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>> part2;

        [DebuggerNonUserCode]
        internal BindUnitAsyncContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<left_mouse_button_state_fp> ctxt)
        {
            // Bind passes this activation through, so cancellation and exceptions from either
            // stage reach the caller's continuations.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation for a drag-and-drop outcome. It reports a failure to the user and then yields
    /// the computation produced by EmptyAsyncFactory.Instance. The single shared Instance is enough
    /// because the handler holds no state.
    /// </summary>
    [Serializable]
    internal sealed class DropFailurePopupHandler : FSharpFunc<successOrFailure, FSharpAsync<left_mouse_button_state_fp>>
    {
        [DebuggerNonUserCode]
        internal DropFailurePopupHandler()
        {
        }

        public override FSharpAsync<left_mouse_button_state_fp> Invoke(successOrFailure success)
        {
            FSharpAsync<Unit> d;

            // The success branch is empty on purpose; only a failure produces a popup.
            if (success is successOrFailure._Success)
            {
            }
            else
                popup.showPopup3(sd(Resource1.error), sd(Resource1.dragDropFailed), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, popupColor.PopupColorError, null, FSharpList<phTag>.Empty, ZeroAsyncFactory.Shared);

            // Zero is a unit async with no effect, so the bind below goes straight on to the
            // delayed computation.
            d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> a = d;

            // Delay defers calling the factory until the async actually runs.
            FSharpAsync<left_mouse_button_state_fp> b = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(EmptyAsyncFactory.Instance);

            FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>> c = new ConstantAsyncProvider(b);

            return AsyncPrimitives.MakeAsync(new BindUnitAsyncContinuation(a, c));
        }

        internal static readonly DropFailurePopupHandler Instance = new DropFailurePopupHandler();
    }

    /// <summary>
    /// Async body that waits for a successOrFailure result and passes it to binder, for example
    /// DropFailurePopupHandler, to get the final state computation.
    /// </summary>
    [Serializable]
    internal sealed class BindSuccessOrFailureContinuation : FSharpFunc<AsyncActivation<left_mouse_button_state_fp>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<successOrFailure> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<successOrFailure, FSharpAsync<left_mouse_button_state_fp>> binder;

        [DebuggerNonUserCode]
        internal BindSuccessOrFailureContinuation(FSharpAsync<successOrFailure> computation, FSharpFunc<successOrFailure, FSharpAsync<left_mouse_button_state_fp>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<left_mouse_button_state_fp> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class ReturnStateValue : FSharpFunc<AsyncActivation<left_mouse_button_state_fp>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public left_mouse_button_state_fp value;

        [DebuggerNonUserCode]
        internal ReturnStateValue(left_mouse_button_state_fp value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<left_mouse_button_state_fp> ctxt)
        {
            return AsyncActivation<left_mouse_button_state_fp>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Core transition step. It receives the current left-button state and returns an async
    /// yielding the state that should follow this mouse move. It captures the new pointer position
    /// in panel coordinates, the panel, and the event args needed to start a WPF drag.
    /// </summary>
    [Serializable]
    internal sealed class MouseStateTransitionHandler : FSharpFunc<left_mouse_button_state_fp, FSharpAsync<left_mouse_button_state_fp>>
    {
        public System.Windows.Point new_pos_fp;

        public wnd_file_panel fp;

        public System.Windows.Input.MouseEventArgs e;

        [DebuggerNonUserCode]
        internal MouseStateTransitionHandler(System.Windows.Point new_pos_fp, wnd_file_panel fp, System.Windows.Input.MouseEventArgs e)
        {
            this.new_pos_fp = new_pos_fp;
            this.fp = fp;
            this.e = e;
        }

        public override FSharpAsync<left_mouse_button_state_fp> Invoke(left_mouse_button_state_fp state)
        {
            // The tag numbers follow the declaration order of the left_mouse_button_state_fp
            // cases. Any tag not listed here falls to default.
            switch (state.Tag)
            {
                // Released: nothing is pending, so the state stays released.
                case 0:
                {
                    left_mouse_button_state_fp value4 = left_mouse_button_state_fp.Lmf_released;

                    return AsyncPrimitives.MakeAsync(new ReturnStateSuccess(value4));
                }

                // Pressed on a tabble but not yet dragging. The tuple holds the tabble, its target
                // canvas, and the press point.
                case 1:
                {
                    left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_tabble lmf_pressed_maybe_dragging_tabble = (left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_tabble)state;

                    what_canvas_to_put_tabble_into item7 = lmf_pressed_maybe_dragging_tabble.item.Item2;

                    System.Windows.Point point3 = lmf_pressed_maybe_dragging_tabble.item.Item3;

                    ISelectableTabble item8 = lmf_pressed_maybe_dragging_tabble.item.Item1;

                    // Example: a press at (100,100) and a move to (110,110) gives a length of
                    // about 14.14, which is over 13, so a drag starts. A move to (105,105) gives
                    // about 7.07, so the press stays pending.
                    System.Windows.Vector v = System.Windows.Point.Subtract(point3, new_pos_fp);

                    if (v.Length > 13.0)
                    {
                        FSharpAsync<Unit> a2;

                        // When the pressed tabble is already part of the selection, the selection
                        // is left as it is, so the whole multi-selection is dragged.
                        if (SeqModule.Exists(new SelectionMatchesTabble(item8), fp.sas))
                        {
                            a2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                        else
                        {
                            // Otherwise the selection is replaced by this one tabble, and its
                            // appearance is refreshed before the drag begins.
                            fp.sas = FSharpList<TabbleSelection>.Cons(new TabbleSelection(item8.ist_ak, Misc.htwa_of_wctpti(item8.ist_wctpti, item8, FSharpOption<wnd_file_panel>.Some(fp)), item8), FSharpList<TabbleSelection>.Empty);

                            FSharpAsync<Unit> computation4 = aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(fp.sas, false, fp);

                            FSharpFunc<Unit, FSharpAsync<Unit>> part3 = ZeroAsyncFactory.Shared;

                            a2 = AsyncPrimitives.MakeAsync(new AsyncBindStep(computation4, part3));
                        }

                        FSharpAsync<Unit> computation5 = a2;

                        // The drag itself runs through DragTabblesStart, whose state becomes the
                        // result. It is delayed so it runs only after the selection update in
                        // computation5 has finished.
                        FSharpAsync<left_mouse_button_state_fp> computation6 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DragTabblesStart(fp, e, item7, item8));

                        FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>> part4 = new ConstantAsyncProvider(computation6);

                        return AsyncPrimitives.MakeAsync(new BindUnitAsyncContinuation(computation5, part4));
                    }

                    // Below the threshold, an equal state is rebuilt so the next move still
                    // measures distance from the original press point rather than from this
                    // position.
                    left_mouse_button_state_fp value6 = left_mouse_button_state_fp.NewLmf_pressed_maybe_dragging_tabble(new Tuple<ISelectableTabble, what_canvas_to_put_tabble_into, System.Windows.Point>(item8, item7, point3));

                    return AsyncPrimitives.MakeAsync(new ReturnStateValue(value6));
                }

                case 2:
                    // This state is handled entirely by dragTreeTabbleIfMovedFar, which gets the original state and
                    // null.
                    return dragTreeTabbleIfMovedFar(new_pos_fp, fp, e, state, null);

                case 4:
                {
                    // Already drawing a volatile file selection, so the state is returned with the
                    // same start point and selection list. The rectangle is not updated in this
                    // branch.
                    left_mouse_button_state_fp.Lmf_pressed_drawing_file_sel_volatile lmf_pressed_drawing_file_sel_volatile = (left_mouse_button_state_fp.Lmf_pressed_drawing_file_sel_volatile)state;

                    System.Windows.Point item5 = lmf_pressed_drawing_file_sel_volatile.item1;

                    FSharpList<ctInDbFormat> item6 = lmf_pressed_drawing_file_sel_volatile.item2;

                    left_mouse_button_state_fp value5 = left_mouse_button_state_fp.NewLmf_pressed_drawing_file_sel_volatile(item5, item6);

                    return AsyncPrimitives.MakeAsync(new ReturnStateSuccess(value5));
                }

                case 5:
                {
                    // Pressed on a file item but not yet dragging. The tuple holds the item, the
                    // press point, and the action to take if no drag happens.
                    left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_file lmf_pressed_maybe_dragging_file = (left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_file)state;

                    what_to_do_if_i_dont_drag_file2 item3 = lmf_pressed_maybe_dragging_file.item.Item3;

                    System.Windows.Point point2 = lmf_pressed_maybe_dragging_file.item.Item2;

                    i_file_item item4 = lmf_pressed_maybe_dragging_file.item.Item1;

                    System.Windows.Vector v = System.Windows.Point.Subtract(point2, new_pos_fp);

                    if (v.Length > 13.0)
                    {
                        FSharpAsync<Unit> a;

                        // This uses the same rule as for tabbles: a file that is already selected
                        // keeps the current multi-selection for the drag.
                        if (SeqModule.Exists(new CtEqualityPredicate(item4.ifi_ct), fp.selected_cts))
                        {
                            a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                        else
                        {
                            // An unselected file becomes the only selected item. Its preview is
                            // started in the background, and the selected look of every item is
                            // updated to match the new one-item list.
                            fp.selected_cts = FSharpList<ctInDbFormat>.Cons(item4.ifi_ct, FSharpList<ctInDbFormat>.Empty);

                            comments.attivaPreviewDelFileInBg(item4.ifi_ct, fp);

                            FSharpAsync<Unit> computation1 = setta_stato_selected_di_tutti_i_ct_item(FSharpList<ctInDbFormat>.Cons(item4.ifi_ct, FSharpList<ctInDbFormat>.Empty), fp);

                            FSharpFunc<Unit, FSharpAsync<Unit>> part = ZeroAsyncFactory.Shared;

                            a = AsyncPrimitives.MakeAsync(new AsyncBindStep(computation1, part));
                        }

                        FSharpAsync<Unit> computation2 = a;

                        // DragFilesStart produces the resulting state once the selection update
                        // has completed.
                        FSharpAsync<left_mouse_button_state_fp> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DragFilesStart(fp, e, item4));

                        FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>> part2 = new ConstantAsyncProvider(computation3);

                        return AsyncPrimitives.MakeAsync(new BindUnitAsyncContinuation(computation2, part2));
                    }

                    // The state is unchanged, so the original press point remains the reference
                    // for the 13-unit test.
                    left_mouse_button_state_fp value3 = left_mouse_button_state_fp.NewLmf_pressed_maybe_dragging_file(new Tuple<i_file_item, System.Windows.Point, what_to_do_if_i_dont_drag_file2>(item4, point2, item3));

                    return AsyncPrimitives.MakeAsync(new ReturnStateSuccess(value3));
                }

                default:
                {
                    // The cast expects the only tag left here to be the press on empty space that
                    // may become a rubber-band selection. It holds the press point and the action
                    // to take if no selection is drawn.
                    left_mouse_button_state_fp.Lmf_pressed_maybe_drawing_file_and_tabble_sel lmf_pressed_maybe_drawing_file_and_tabble_sel = (left_mouse_button_state_fp.Lmf_pressed_maybe_drawing_file_and_tabble_sel)state;

                    what_to_do_if_i_dont_draw_file_selection item = lmf_pressed_maybe_drawing_file_and_tabble_sel.item2;

                    System.Windows.Point point = lmf_pressed_maybe_drawing_file_and_tabble_sel.item1;

                    System.Windows.Vector v = System.Windows.Point.Subtract(point, new_pos_fp);

                    // Crossing the threshold starts a rubber-band selection. The volatile
                    // rectangle is shown and the cursor over the file list changes to a cross.
                    if (v.Length > 13.0)
                    {
                        fp.rect_selected_files_volatile_.Visibility = System.Windows.Visibility.Visible;

                        fp.svFiles.Cursor = System.Windows.Input.Cursors.Cross;

                        // The current selection is captured with the new state, so the rubber band
                        // can combine with or restore the selection it began from.
                        FSharpList<ctInDbFormat> item2 = fp.selected_cts;

                        left_mouse_button_state_fp value = left_mouse_button_state_fp.NewLmf_pressed_drawing_file_sel_volatile(point, item2);

                        return AsyncPrimitives.MakeAsync(new ReturnStateValue(value));
                    }

                    // Below the threshold the press stays pending, keeping its start point and
                    // fallback action.
                    left_mouse_button_state_fp value2 = left_mouse_button_state_fp.NewLmf_pressed_maybe_drawing_file_and_tabble_sel(point, item);

                    return AsyncPrimitives.MakeAsync(new ReturnStateValue(value2));
                }
            }
        }
    }

    /// <summary>
    /// Async body that waits for a state computation and feeds its result to binder. Here it links
    /// the state read to MouseStateTransitionHandler.
    /// </summary>
    [Serializable]
    internal sealed class BindStateContinuation : FSharpFunc<AsyncActivation<left_mouse_button_state_fp>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<left_mouse_button_state_fp> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<left_mouse_button_state_fp, FSharpAsync<left_mouse_button_state_fp>> binder;

        [DebuggerNonUserCode]
        internal BindStateContinuation(FSharpAsync<left_mouse_button_state_fp> computation, FSharpFunc<left_mouse_button_state_fp, FSharpAsync<left_mouse_button_state_fp>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<left_mouse_button_state_fp> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point for one mouse-move event. Invoking it builds an async that reads the global
    /// left-button state and runs the transition on the value it read. Nothing runs until the
    /// returned async is started.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionMouseHandler : FSharpFunc<Unit, FSharpAsync<left_mouse_button_state_fp>>
    {
        public System.Windows.Point new_pos_fp;

        public wnd_file_panel fp;

        public System.Windows.Input.MouseEventArgs e;

        [DebuggerNonUserCode]
        internal CriticalSectionMouseHandler(System.Windows.Point new_pos_fp, wnd_file_panel fp, System.Windows.Input.MouseEventArgs e)
        {
            this.new_pos_fp = new_pos_fp;
            this.fp = fp;
            this.e = e;
        }

        public override FSharpAsync<left_mouse_button_state_fp> Invoke(Unit unitVar)
        {
            // Only the state read is wrapped in critSec. The transition and its selection side
            // effects run after the read has returned.
            return AsyncPrimitives.MakeAsync(new BindStateContinuation(Tabbles_decl.critSec(GetLeftMouseStateFunc.Instance), new MouseStateTransitionHandler(new_pos_fp, fp, e)));
        }
    }

    /// <summary>
    /// Writes a new value to the shared g_left_mouse_button_state_fp when invoked with unit. It
    /// returns null, which is the runtime value of F# unit.
    /// </summary>
    [Serializable]
    internal sealed class SetLeftMouseStateAction : FSharpFunc<Unit, Unit>
    {
        public left_mouse_button_state_fp newStateLeft;

        [DebuggerNonUserCode]
        internal SetLeftMouseStateAction(left_mouse_button_state_fp newStateLeft)
        {
            this.newStateLeft = newStateLeft;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            g_left_mouse_button_state_fp = newStateLeft;

            return null;
        }
    }

    /// <summary>
    /// Reads the shared left-button state. Its single Instance is the getter that
    /// CriticalSectionMouseHandler passes to critSec.
    /// </summary>
    [Serializable]
    internal sealed class GetLeftMouseStateFunc : FSharpFunc<Unit, left_mouse_button_state_fp>
    {
        [DebuggerNonUserCode]
        internal GetLeftMouseStateFunc()
        {
        }

        public override left_mouse_button_state_fp Invoke(Unit unitVar0)
        {
            return g_left_mouse_button_state_fp;
        }

        internal static readonly GetLeftMouseStateFunc Instance = new GetLeftMouseStateFunc();
    }

    /// <summary>
    /// Point predicate that reports whether a point falls inside the captured rectangle, as decided
    /// by IsPointInRect.
    /// </summary>
    [Serializable]
    internal sealed class RectHitTest : FSharpFunc<System.Windows.Point, bool>
    {
        public Rect2 rect;

        [DebuggerNonUserCode]
        internal RectHitTest(Rect2 rect)
        {
            this.rect = rect;
        }

        public override bool Invoke(System.Windows.Point p)
        {
            return IsPointInRect(p, rect);
        }
    }

    /// <summary>
    /// Point predicate with the same test as RectHitTest, made against a file's rectangle.
    /// </summary>
    [Serializable]
    internal sealed class RectFileHitTest : FSharpFunc<System.Windows.Point, bool>
    {
        public Rect2 rect_file;

        [DebuggerNonUserCode]
        internal RectFileHitTest(Rect2 rect_file)
        {
            this.rect_file = rect_file;
        }

        public override bool Invoke(System.Windows.Point p)
        {
            return IsPointInRect(p, rect_file);
        }
    }

    /// <summary>
    /// Edge predicate that is true when the given edge crosses the captured edge e1, as decided by
    /// Misc.edges_crossing. Code that holds a collection of edges can use it to find those crossing
    /// e1.
    /// </summary>
    [Serializable]
    internal sealed class EdgeCrossingTest : FSharpFunc<Edge, bool>
    {
        public Edge e1;

        [DebuggerNonUserCode]
        internal EdgeCrossingTest(Edge e1)
        {
            this.e1 = e1;
        }

        public override bool Invoke(Edge e2)
        {
            return Misc.edges_crossing(e1, e2);
        }
    }

    [Serializable]
    internal sealed partial class EdgeMembershipPredicate : FSharpFunc<Edge, bool>
    {
        /// <summary>
        /// The four edges are captured from the constructor's r_e_l, r_e_r, r_e_t and r_e_b
        /// arguments, in that order, into left, right, top and bottom.
        /// </summary>
        public Edge EdgeLeft;

        public Edge EdgeRight;

        public Edge EdgeTop;

        public Edge EdgeBottom;

        [DebuggerNonUserCode]
        internal EdgeMembershipPredicate(Edge r_e_l, Edge r_e_r, Edge r_e_t, Edge r_e_b)
        {
            this.EdgeLeft = r_e_l;
            this.EdgeRight = r_e_r;
            this.EdgeTop = r_e_t;
            this.EdgeBottom = r_e_b;
        }
    }
}
