/*
 * Implements rectangle (marquee) selection in a file panel as a chain of F# function objects and
 * async steps. FilterAndSelectAsync receives the panel's file items and keeps those whose frame
 * FileItemInRectFilter reports as touching the selection rectangle. It projects them to their ct
 * values, drops any already selected, and appends the rest after the existing selection. The
 * combined list first goes to Misc.setta_stato_selected_di_tutti_i_ct_item. SelectCtsAsync then
 * stores it in fp.selected_cts and updates the preview panel, and RefreshSelectionAsync finally
 * redraws using fp.sas. The steps share mutable state on the wnd_file_panel instance
 * (selected_cts, sas, old_mouse_pos), so their order matters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using Db;

public static partial class MiscAfterDb2 {

    internal sealed partial class EdgeMembershipPredicate : FSharpFunc<Misc.Edge, bool> {
        /// <summary>
        /// ListModule.Exists stops at the first match, so the edges are tested in the order left,
        /// right, top, bottom, and later edges are skipped once one crosses e1.
        /// </summary>
        public override bool Invoke(Misc.Edge e1) {
            // Builds a four-element list of the stored edges and returns true when e1 crosses any
            // of them.
            return ListModule.Exists<Misc.Edge>(new EdgeCrossingTest(e1),
                         FSharpList<Misc.Edge>.Cons(EdgeLeft,
                         FSharpList<Misc.Edge>.Cons(EdgeRight,
                         FSharpList<Misc.Edge>.Cons(EdgeTop,
                         FSharpList<Misc.Edge>.Cons(EdgeBottom,
                         FSharpList<Misc.Edge>.Empty)))));
        }
    }

    /// <summary>
    /// Predicate over file items for ListModule.Filter: it captures the selection rectangle's four
    /// corners, four edges and its Rect2 form. It answers per item by passing all of them, together
    /// with the item's ifi_fwel, to IsSelectionIntersectingFrame.
    /// </summary>
    [Serializable]
    internal sealed class FileItemInRectFilter : FSharpFunc<i_file_item, bool> {
        /// <summary>
        /// Panel whose items are being tested; it is passed through unchanged to
        /// IsSelectionIntersectingFrame.
        /// </summary>
        public wnd_file_panel fp;
        public System.Windows.Point rtl;
        public System.Windows.Point TopRight;
        public System.Windows.Point BottomLeft;
        public System.Windows.Point BottomRight;
        public Misc.Edge EdgeLeft;
        public Misc.Edge EdgeRight;
        public Misc.Edge EdgeTop;
        public Misc.Edge EdgeBottom;
        public Misc.Rect2 rect;

        /// <summary>
        /// Parameters map positionally: rtl to rtl, rtr to TopRight, rbl to BottomLeft, rbr to
        /// BottomRight, and r_e_l/r/t/b to EdgeLeft/Right/Top/Bottom. Argument order at the call
        /// site must follow this list.
        /// </summary>
        internal FileItemInRectFilter(wnd_file_panel fp, System.Windows.Point rtl, System.Windows.Point rtr, System.Windows.Point rbl, System.Windows.Point rbr, Misc.Edge r_e_l, Misc.Edge r_e_r, Misc.Edge r_e_t, Misc.Edge r_e_b, Misc.Rect2 rect) {
            this.fp = fp;
            this.rtl = rtl;
            this.TopRight = rtr;
            this.BottomLeft = rbl;
            this.BottomRight = rbr;
            this.EdgeLeft = r_e_l;
            this.EdgeRight = r_e_r;
            this.EdgeTop = r_e_t;
            this.EdgeBottom = r_e_b;
            this.rect = rect;
        }

        /// <summary>
        /// Only the item's ifi_fwel varies between calls; every other argument is the same captured
        /// rectangle data for the whole filtering pass.
        /// </summary>
        public override bool Invoke(i_file_item cti) {
            return IsSelectionIntersectingFrame(fp, rtl, TopRight, BottomLeft, BottomRight, EdgeLeft, EdgeRight, EdgeTop, EdgeBottom,
                 cti.ifi_fwel, rect);
        }
    }

    /// <summary>
    /// Matches one captured ct value using F# structural equality (GenericEqualityComparer), not
    /// reference identity. Two distinct ct instances with equal contents therefore count as the
    /// same.
    /// </summary>
    [Serializable]
    internal sealed class CtEqualityPredicate : FSharpFunc<Tabbles_decl.ctInDbFormat, bool> {
        public Tabbles_decl.ctInDbFormat ct;
        internal CtEqualityPredicate(Tabbles_decl.ctInDbFormat ct) {
            this.ct = ct;
        }

        public override bool Invoke(Tabbles_decl.ctInDbFormat ct1) {
            return ct1.Equals(ct, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Keeps a ct only when no structurally equal value is in ct_already_sel. Each call scans the
    /// whole list, so filtering n candidates against m selected values costs about n times m
    /// comparisons. An empty ct_already_sel lets every candidate through.
    /// </summary>
    [Serializable]
    internal sealed class NotAlreadySelectedFilter : FSharpFunc<Tabbles_decl.ctInDbFormat, bool> {
        public FSharpList<Tabbles_decl.ctInDbFormat> ct_already_sel;
        internal NotAlreadySelectedFilter(FSharpList<Tabbles_decl.ctInDbFormat> ct_already_sel) {
            this.ct_already_sel = ct_already_sel;
        }

        public override bool Invoke(Tabbles_decl.ctInDbFormat ct) {
            return !ListModule.Exists<Tabbles_decl.ctInDbFormat>(new CtEqualityPredicate(ct), ct_already_sel);
        }
    }

    /// <summary>
    /// Stateless projection from a file item to its ifi_ct, so a single Shared instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class FileItemCtSelector : FSharpFunc<i_file_item, Tabbles_decl.ctInDbFormat> {
        internal static readonly FileItemCtSelector Shared = new FileItemCtSelector();

        public override Tabbles_decl.ctInDbFormat Invoke(i_file_item cti) {
            return cti.ifi_ct;
        }
    }

    /// <summary>
    /// Async body that completes at once with the unit result; F# represents unit as null, which is
    /// why null is passed to Success.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        internal static readonly ReturnUnitAsync Shared = new ReturnUnitAsync();

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async that finishes immediately
    /// with unit. It serves as the trailing "do nothing more" step after a bind.
    /// </summary>
    [Serializable]
    internal sealed class ZeroAsyncFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        internal static readonly ZeroAsyncFactory Shared = new ZeroAsyncFactory();

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg6) {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(ReturnUnitAsync.Shared);
        }
    }

    /// <summary>
    /// Async body that runs computation and, when it succeeds, calls binder with its unit result
    /// and continues with the async that binder returns. It is used in SelectCtsAsync to follow the
    /// preview clearing with ZeroAsyncFactory.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        internal AsyncBindStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation,
               Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same immediate-unit async body as ReturnUnitAsync, paired with ZeroAsyncFactory2.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync2 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        internal static readonly ReturnUnitAsync2 Shared = new ReturnUnitAsync2();

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Same "finish with unit" continuation as ZeroAsyncFactory, used after the redraw in
    /// RefreshSelectionAsync.
    /// </summary>
    [Serializable]
    internal sealed class ZeroAsyncFactory2 : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        internal static readonly ZeroAsyncFactory2 Shared = new ZeroAsyncFactory2();

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg7) {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(ReturnUnitAsync2.Shared);
        }
    }

    /// <summary>
    /// Runs computation, then continues with binder; RefreshSelectionAsync uses it to follow the
    /// redraw with ZeroAsyncFactory2.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep2 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        internal AsyncBindStep2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation,
               Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }



    /// <summary>
    /// Delayed redraw step. SelectCtsAsync wraps it in Delay, so Invoke runs only when the sequence
    /// reaches it, after the preview work. The fp.sas value read here is therefore the one current
    /// at that moment, not when the selection began.
    /// </summary>
    [Serializable]
    internal sealed class RefreshSelectionAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public wnd_file_panel fp;

        internal RefreshSelectionAsync(wnd_file_panel fp) {
            this.fp = fp;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            fp.sas = Operators.op_Append(fp.sas, FSharpList<TabbleSelection>.Empty);
            // The redraw is passed fp.sas and false; the returned async does not run until the
            // bound step below starts it.
            FSharpAsync<Unit> computation =
                   MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(fp.sas, false, fp);
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = ZeroAsyncFactory2.Shared;
            FSharpAsync<Unit> p =
                       Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncBindStep2(computation, part2));
            return p;
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the prebuilt computation2. It lets
    /// an already constructed async serve as the second half of a bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        internal ReturnComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// Sequences two unit asyncs: computation1 runs first, then part2 is called with its unit
    /// result and the async it returns runs next.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        internal AsyncSequenceStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1,
               Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation run after the selected state has been set; sel_ct_totali is the full combined
    /// selection built by FilterAndSelectAsync.
    /// </summary>
    [Serializable]
    internal sealed class SelectCtsAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public wnd_file_panel fp;
        public FSharpList<Tabbles_decl.ctInDbFormat> sel_ct_totali;

        internal SelectCtsAsync(wnd_file_panel fp, FSharpList<Tabbles_decl.ctInDbFormat> sel_ct_totali) {
            this.fp = fp;
            this.sel_ct_totali = sel_ct_totali;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg5) {
            // This assignment and the single-item preview call below happen synchronously when the
            // continuation is invoked, before any of the async work built here runs.
            fp.selected_cts = sel_ct_totali;
            FSharpAsync<Unit> computation1;
            // Empty selection: the async returned by Misc0.clearPreviewSidePanel runs as the first
            // step, followed by a no-op.
            if (sel_ct_totali.IsEmpty) {
                FSharpAsync<Unit> clearing = Misc0.clearPreviewSidePanel(fp);
                computation1 = AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(clearing, ZeroAsyncFactory.Shared));
            } else if (sel_ct_totali.Length == 1) {
                comments.attivaPreviewDelFileInBg(sel_ct_totali.Head, fp);
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            } else {
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay defers RefreshSelectionAsync.Invoke, so the redraw is built and run only after
            // computation1 has finished. For an empty selection, that means after the preview
            // panel is cleared.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RefreshSelectionAsync(fp));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputation(computation2);
            FSharpAsync<Unit> p = AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep(computation1, part2));
            return p;
        }
    }

    /// <summary>
    /// Runs computation (setting the selected state) and then binder (SelectCtsAsync) with its unit
    /// result, which keeps the state update ahead of the selected_cts assignment.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep3 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        internal AsyncBindStep3(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation,
               Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step for one selection pass. It receives the panel's file items and yields the async
    /// that applies the new selection.
    /// </summary>
    [Serializable]
    internal sealed class FilterAndSelectAsync : FSharpFunc<FSharpList<i_file_item>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public wnd_file_panel fp;
        /// <summary>
        /// Selection present before this pass; it is kept in front of the newly selected values.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> ct_already_sel;
        public System.Windows.Point rtl;
        public System.Windows.Point rtr;
        public System.Windows.Point rbl;
        public System.Windows.Point rbr;
        public Misc.Edge r_e_l;
        public Misc.Edge r_e_r;
        public Misc.Edge r_e_t;
        public Misc.Edge r_e_b;
        public Misc.Rect2 rect;

        internal FilterAndSelectAsync(wnd_file_panel fp, FSharpList<Tabbles_decl.ctInDbFormat> ct_already_sel, System.Windows.Point rtl, System.Windows.Point rtr, System.Windows.Point rbl, System.Windows.Point rbr, Misc.Edge r_e_l, Misc.Edge r_e_r, Misc.Edge r_e_t, Misc.Edge r_e_b, Misc.Rect2 rect) {
            this.fp = fp;
            this.ct_already_sel = ct_already_sel;
            this.rtl = rtl;
            this.rtr = rtr;
            this.rbl = rbl;
            this.rbr = rbr;
            this.r_e_l = r_e_l;
            this.r_e_r = r_e_r;
            this.r_e_t = r_e_t;
            this.r_e_b = r_e_b;
            this.rect = rect;
        }

        /// <summary>
        /// Order of the pipeline: keep items touching the rectangle, map each to ifi_ct, drop
        /// values already in ct_already_sel, and append the result after ct_already_sel. Example:
        /// ct_already_sel [A] and items in the rectangle with cts [A, B, C] give [A, B, C]; A is
        /// filtered out and B, C are appended. Duplicates among the new items are not removed, so
        /// two items with the same ct add it twice.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(FSharpList<i_file_item> all_c) {
            FSharpList<Tabbles_decl.ctInDbFormat> e = ct_already_sel;
            FSharpList<Tabbles_decl.ctInDbFormat> list =
                         Operators.op_Append<Tabbles_decl.ctInDbFormat>(e,
                                                         ListModule.Filter<Tabbles_decl.ctInDbFormat>(new NotAlreadySelectedFilter(ct_already_sel),
                                                                                         ListModule.Map<i_file_item, Tabbles_decl.ctInDbFormat>(FileItemCtSelector.Shared, ListModule.Filter(new FileItemInRectFilter(fp, rtl, rtr, rbl, rbr, r_e_l, r_e_r, r_e_t, r_e_b, rect), all_c))));
            // Built first and run first through AsyncBindStep3, so the items' selected state is
            // set before SelectCtsAsync updates fp.selected_cts and the preview.
            FSharpAsync<Unit> computation =
                                   Misc.setta_stato_selected_di_tutti_i_ct_item(list, fp);
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new SelectCtsAsync(fp, list);

            FSharpAsync<Unit> p = AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep3(computation, part2));
            return p;
        }
    }

    /// <summary>
    /// Async body that runs a computation producing a list of file items and passes that list to
    /// binder. Its input type matches FilterAndSelectAsync.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFileItems : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        public Microsoft.FSharp.Control.FSharpAsync<FSharpList<i_file_item>> computation;
        public Microsoft.FSharp.Core.FSharpFunc<FSharpList<i_file_item>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        internal AsyncBindFileItems(Microsoft.FSharp.Control.FSharpAsync<FSharpList<i_file_item>> computation,
                  FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, FSharpList<i_file_item>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that records new_pos_fp as the panel's old_mouse_pos when the async reaches
    /// this step, then completes with no further work.
    /// </summary>
    [Serializable]
    internal sealed class SetOldMousePosAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public wnd_file_panel fp;
        public System.Windows.Point new_pos_fp;

        internal SetOldMousePosAsync(wnd_file_panel fp, System.Windows.Point new_pos_fp) {
            this.fp = fp;
            this.new_pos_fp = new_pos_fp;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            fp.old_mouse_pos = new_pos_fp;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Identical in behaviour to ReturnComputation: it ignores its unit argument and hands back the
    /// stored computation2 to continue a bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation2 : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        internal ReturnComputation2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
            return this.computation2;
        }
    }


}
