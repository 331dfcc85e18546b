/*
 * Builds, as a chain of F# async continuation objects, the step that moves a file panel's
 * selection to one indexed item. PanelIndexStep records that item as the only selected and last
 * highlighted entry, then gets a token inside Tabbles_decl.critSec. StartAndSetStateStep starts a
 * separate delayed preview job that carries the token, while the main chain marks the item
 * selected, scrolls it into view and empties the tabble selection. Each bind class stores a
 * computation and a binder and hands both to AsyncPrimitives.Bind, so the binder runs only after
 * the computation completes. The Return classes complete with unit.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    /// <summary>
    /// Async body that runs computation and then feeds its bool result to binder; ctxt carries the
    /// caller's success, error and cancellation paths through both parts.
    /// </summary>
    internal sealed class BoolBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;

        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BoolBindStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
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
    /// Second stage of the delayed preview job, run after the sleep: it evaluates
    /// PreviewTokenEqualityFunc over mioToken inside Tabbles_decl.critSec and passes the resulting
    /// bool to CommentPreviewContinuation for the same panel and item.
    /// </summary>
    internal sealed class CriticalSectionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;

        public Tabbles_decl.ctInDbFormat TabbleItem;

        /// <summary>
        /// Token received by StartAndSetStateStep when this item was selected; it is carried
        /// unchanged through the delayed job, so the later check sees the value from selection
        /// time.
        /// </summary>
        public object mioToken;

        internal CriticalSectionStep(wnd_file_panel fp, Tabbles_decl.ctInDbFormat ct, object mioToken)
        {
            this.FilePanel = fp;
            this.TabbleItem = ct;
            this.mioToken = mioToken;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg33)
        {
            FSharpAsync<bool> computation = Tabbles_decl.critSec<bool>(new PreviewTokenEqualityFunc(mioToken));
            FSharpFunc<bool, FSharpAsync<Unit>> binder = new CommentPreviewContinuation(FilePanel, TabbleItem);
            // MakeAsync only wraps the body; nothing runs until the returned async is bound or
            // started.
            return AsyncPrimitives.MakeAsync<Unit>(new BoolBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Same bind shape as BoolBindStep but for a unit result; here it makes the sleep finish before
    /// the critical-section step runs.
    /// </summary>
    internal sealed class UnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// First stage of the delayed preview job, run when the Delay wrapper built in
    /// StartAndSetStateStep is started.
    /// </summary>
    internal sealed class SleepThenStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;

        public Tabbles_decl.ctInDbFormat TabbleItem;

        public object mioToken;

        internal SleepThenStep(wnd_file_panel fp, Tabbles_decl.ctInDbFormat ct, object mioToken)
        {
            this.FilePanel = fp;
            this.TabbleItem = ct;
            this.mioToken = mioToken;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Waits 1100 ms without blocking a thread, so the critSec check in CriticalSectionStep
            // runs at least that long after the selection was made.
            FSharpAsync<Unit> computation = FSharpAsync.Sleep(1100);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new CriticalSectionStep(FilePanel, TabbleItem, mioToken);
            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit (null is how Unit is passed); it holds no state,
    /// so one static instance is shared.
    /// </summary>
    internal sealed class ReturnUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnitStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitStep ReturnUnitInstance = new ReturnUnitStep();
    }

    /// <summary>
    /// Binder that ignores its input and returns the completed-unit async; it is the last link of
    /// ClearSelectionStep's chain.
    /// </summary>
    internal sealed class ReturnUnitAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg36)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitStep.ReturnUnitInstance);
        }

        internal static readonly ReturnUnitAsyncStep ReturnUnitAsyncInstance = new ReturnUnitAsyncStep();
    }

    /// <summary>
    /// Bind that runs the graphic update started in ClearSelectionStep, then the completed-unit
    /// step.
    /// </summary>
    internal sealed class ChainUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ChainUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Last stage of the main chain, run only after the selected state has been set for the chosen
    /// ct.
    /// </summary>
    internal sealed class ClearSelectionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;

        public i_file_item FileItem;

        internal ClearSelectionStep(wnd_file_panel fp, i_file_item ifi)
        {
            this.FilePanel = fp;
            this.FileItem = ifi;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg35)
        {
            // Runs synchronously as soon as this binder is invoked, before any of the async work
            // below.
            FileItem.ifi_fwel.BringIntoView();

            // sas becomes empty, and the update below receives the same empty list with false, so
            // it works from an empty selection.
            FilePanel.sas = FSharpList<TabbleSelection>.Empty;

            FSharpAsync<Unit> worker_aggiorna = MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(FSharpList<TabbleSelection>.Empty, false, FilePanel);
            FSharpFunc<Unit, FSharpAsync<Unit>> tobecalled = ReturnUnitAsyncStep.ReturnUnitAsyncInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new ChainUnitStep(worker_aggiorna, tobecalled));
        }
    }

    /// <summary>
    /// Bind that sequences setta_stato_selected_di_tutti_i_ct_item before ClearSelectionStep.
    /// </summary>
    internal sealed class SequenceUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder that receives the token from PanelIndexStep's critical section and splits the work
    /// into a detached preview job and the awaited selection update.
    /// </summary>
    internal sealed class StartAndSetStateStep : FSharpFunc<object, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;

        public i_file_item FileItem;

        public Tabbles_decl.ctInDbFormat TabbleItem;

        internal StartAndSetStateStep(wnd_file_panel fp, i_file_item ifi, Tabbles_decl.ctInDbFormat ct)
        {
            this.FilePanel = fp;
            this.FileItem = ifi;
            this.TabbleItem = ct;
        }

        public override FSharpAsync<Unit> Invoke(object mioToken)
        {
            // Delay keeps SleepThenStep from running until the async is started, so mioToken is
            // captured now but checked about 1100 ms later.
            FSharpAsync<Unit> delay_computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SleepThenStep(FilePanel, TabbleItem, mioToken));

            // Start launches the preview job without waiting for it, and the chain below continues
            // at once. Because nothing awaits the job, its exceptions go through
            // catchAsyncExcAndShowCrashExceptCanceled. null leaves the cancellation token option
            // empty.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(delay_computation), null);

            // Passes a one-element list, so only the chosen ct is handed to the selected-state
            // update for this panel.
            FSharpAsync<Unit> r = Misc.setta_stato_selected_di_tutti_i_ct_item(FSharpList<Tabbles_decl.ctInDbFormat>.Cons(TabbleItem, FSharpList<Tabbles_decl.ctInDbFormat>.Empty), FilePanel);
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ClearSelectionStep(FilePanel, FileItem);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitStep(r, next));
        }
    }

    /// <summary>
    /// Bind for the token result: it runs the critSec computation and passes the object it yields
    /// to StartAndSetStateStep.
    /// </summary>
    internal sealed class BindObjectStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<object> computation;

        public FSharpFunc<object, FSharpAsync<Unit>> binder;

        internal BindObjectStep(FSharpAsync<object> computation, FSharpFunc<object, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    internal sealed partial class PanelIndexStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;

        /// <summary>
        /// Position in the active panel's Children. It must be in range and the child must be an
        /// i_file_item, or the indexer or the cast throws when Invoke runs.
        /// </summary>
        public int Index;

        internal PanelIndexStep(wnd_file_panel fp, int i)
        {
            this.FilePanel = fp;
            this.Index = i;
        }

        /// <summary>
        /// Moves the selection to the item at Index of the panel, then previews it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Index is applied to Misc.getActivePanel(FilePanel), not to FilePanel itself, so it
            // counts children of the active panel.
            i_file_item ifi = (i_file_item)Misc.getActivePanel(FilePanel).Children[Index];
            Tabbles_decl.ctInDbFormat ct = ifi.ifi_ct;
            // Replaces any earlier multi-selection with a one-element list. These fields are set
            // synchronously, before any async step, so they already name the new item when the
            // token is requested.
            FilePanel.selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(ct, FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
            FilePanel.last_highlighted_ct = FSharpOption<Tabbles_decl.ctInDbFormat>.Some(ct);
            // The token is produced inside critSec. The same object is later passed back in, after
            // the sleep, to PreviewTokenEqualityFunc.
            FSharpAsync<object> token = Tabbles_decl.critSec<object>(CreatePreviewToken.CreatePreviewTokenInstance);
            return AsyncPrimitives.MakeAsync<Unit>(new BindObjectStep(token, new StartAndSetStateStep(FilePanel, ifi, ct)));
        }
    }

    /// <summary>
    /// Predicate that is true only for CtFile values whose Item.fiIsDir is set. For example, a
    /// CtFile for a folder gives true, while a CtUrl or CtGen gives false.
    /// </summary>
    internal sealed class IsDirectoryFilter : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
    {
        internal IsDirectoryFilter()
        {
        }

        public override bool Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            if (ct is Tabbles_decl.ctInDbFormat.CtUrl)
            {
                return false;
            }
            else if (ct is Tabbles_decl.ctInDbFormat.CtGen)
            {
                return false;
            }
            else
            {
                // Reaching here requires ct to be CtFile; the cast throws InvalidCastException for
                // any other case.
                Tabbles_decl.ctInDbFormat.CtFile ctFile = (Tabbles_decl.ctInDbFormat.CtFile)ct;
                return ctFile.Item.fiIsDir;
            }
        }

        internal static readonly IsDirectoryFilter IsDirectoryFilterInstance = new IsDirectoryFilter();
    }

    /// <summary>
    /// Projection from a TabbleSelection to its sa_ak tabble, kept as one shared stateless
    /// instance.
    /// </summary>
    internal sealed class SelectionTabbleGetter : FSharpFunc<TabbleSelection, Tabbles_decl.phTabble>
    {
        internal SelectionTabbleGetter()
        {
        }

        public override Tabbles_decl.phTabble Invoke(TabbleSelection sa)
        {
            return sa.sa_ak;
        }

        internal static readonly SelectionTabbleGetter SelectionTabbleGetterInstance = new SelectionTabbleGetter();
    }

    /// <summary>
    /// Completed-unit body with the same behaviour as ReturnUnitStep and its own shared instance.
    /// </summary>
    internal sealed class ReturnUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnitContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitContinuation ReturnUnitContinuationInstance = new ReturnUnitContinuation();
    }

    /// <summary>
    /// Binder that returns the completed-unit async from ReturnUnitContinuation, whatever its
    /// input.
    /// </summary>
    internal sealed class ReturnUnitAsyncStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsyncStep2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg37)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitContinuation.ReturnUnitContinuationInstance);
        }

        internal static readonly ReturnUnitAsyncStep2 ReturnUnitAsyncStep2Instance = new ReturnUnitAsyncStep2();
    }

    /// <summary>
    /// Bind of a unit computation to a unit binder, the same shape as SequenceUnitStep.
    /// </summary>
    internal sealed class SequenceUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceUnitStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Another completed-unit body that succeeds immediately with null for Unit.
    /// </summary>
    internal sealed class ReturnUnitContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnitContinuation2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitContinuation2 ReturnUnitContinuation2Instance = new ReturnUnitContinuation2();
    }

    /// <summary>
    /// Binder that returns the async wrapping ReturnUnitContinuation2, whatever its input.
    /// </summary>
    internal sealed class ReturnUnitAsyncStep3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsyncStep3()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg38)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitContinuation2.ReturnUnitContinuation2Instance);
        }

        internal static readonly ReturnUnitAsyncStep3 ReturnUnitAsyncStep3Instance = new ReturnUnitAsyncStep3();
    }

    /// <summary>
    /// Bind of a unit computation to a unit binder, the same shape as SequenceUnitStep2.
    /// </summary>
    internal sealed class SequenceUnitStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceUnitStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder that delegates to Misc.noActionA for every input, shared through one static instance.
    /// </summary>
    internal sealed class NoActionAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal NoActionAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAsyncStep NoActionAsyncInstance = new NoActionAsyncStep();
    }

    /// <summary>
    /// Completed-unit body that succeeds at once with null for Unit.
    /// </summary>
    internal sealed class ReturnUnitContinuation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnitContinuation3()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitContinuation3 ReturnUnitContinuation3Instance = new ReturnUnitContinuation3();
    }

    /// <summary>
    /// Binder that returns the async wrapping ReturnUnitContinuation3, whatever its input.
    /// </summary>
    internal sealed class ReturnUnitAsyncStep4 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsyncStep4()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg39)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitContinuation3.ReturnUnitContinuation3Instance);
        }

        internal static readonly ReturnUnitAsyncStep4 ReturnUnitAsyncStep4Instance = new ReturnUnitAsyncStep4();
    }
}
