/*
 * Builds the F# async workflow that runs when a file panel is clicked and no file selection is
 * drawn, written as FSharpFunc closure classes. FilePanelActionDispatcher reads the union tag of
 * what_to_do, starts the matching panel action and wraps it in a bind whose continuation only
 * completes with unit. The same shape repeats: a bind class stores a computation and a binder and
 * passes both to AsyncPrimitives.Bind. A start class is a binder that ignores its unit argument
 * and returns an async built from a fieldless activation that succeeds at once. Fieldless closures
 * are shared through static readonly singletons, while bind classes carry per-call state in fields
 * set by their constructors.
 */
using System;
using Db;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using Microsoft.FSharp.Control;

public static partial class mainSplit3
{
    internal sealed partial class AsyncBindPending : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Only stores the inner async and its continuation; nothing runs until the async machinery
        /// calls Invoke with an activation context.
        /// </summary>
        internal AsyncBindPending(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation on ctxt; when it succeeds, binder is applied to the unit
            // result and ctxt continues with the async binder returns. An exception or
            // cancellation in computation goes to ctxt's continuations and binder is never called.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Activation that ends the workflow at once by passing unit to the context's success
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedUnitActivation2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // F# represents unit as null, so this reports success with no value.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The class has no fields, so one shared instance serves every workflow that needs it.
        /// </summary>
        internal static readonly SucceedUnitActivation2 SucceedUnitInstance = new SucceedUnitActivation2();
    }

    /// <summary>
    /// Binder run after a tabble is selected or deselected; it discards the unit result and adds no
    /// further work.
    /// </summary>
    [Serializable]
    internal sealed class AfterTabbleSelectionStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AfterTabbleSelectionStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // The returned async succeeds immediately, so binding to it makes the whole bind
            // finish as soon as the selection step finishes.
            return AsyncPrimitives.MakeAsync<Unit>(SucceedUnitActivation2.SucceedUnitInstance);
        }

        internal static readonly AfterTabbleSelectionStart AfterTabbleSelectionInstance = new AfterTabbleSelectionStart();
    }

    /// <summary>
    /// Bind node for the tabble selection branch (tag 4) of FilePanelActionDispatcher.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindTabbleSelection : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Public fields are written once by the constructor and read by Invoke; each instance
        /// belongs to one dispatch.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindTabbleSelection(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Activation that completes with unit right after the file panel context menu step.
    /// </summary>
    [Serializable]
    internal sealed class ContextMenuDoneActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ContextMenuDoneActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ContextMenuDoneActivation ContextMenuDoneInstance = new ContextMenuDoneActivation();
    }

    /// <summary>
    /// Binder for the context menu branch (tag 1); ignores its argument and yields an async that
    /// succeeds at once.
    /// </summary>
    [Serializable]
    internal sealed class ContextMenuDoneStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ContextMenuDoneStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ContextMenuDoneActivation.ContextMenuDoneInstance);
        }

        internal static readonly ContextMenuDoneStart ContextMenuDoneStartInstance = new ContextMenuDoneStart();
    }

    /// <summary>
    /// Bind node pairing the context menu async with ContextMenuDoneStart.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContextMenu : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindContextMenu(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Closure whose Invoke picks the panel action when the workflow starts, using the panel, user
    /// data and click outcome captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class FilePanelActionDispatcher : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Union value describing what the click should do; its Tag selects the branch and the last
        /// two cases carry the item to toggle.
        /// </summary>
        public MiscAfterDb2.what_to_do_if_i_dont_draw_file_selection what_to_do;

        internal FilePanelActionDispatcher(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, MiscAfterDb2.what_to_do_if_i_dont_draw_file_selection what_to_do)
        {
            this.fp = fp;
            this.uid = uid;
            this.what_to_do = what_to_do;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            FSharpAsync<Unit> computation;
            FSharpFunc<Unit, FSharpAsync<Unit>> binder;
            // Example: a click on a tabble yields a Wtdfs_select_or_deselect_tabble value with tag
            // 4, so the tabble is read from it and passed to selectOrDeselectTabble with fp.
            switch (what_to_do.Tag)
            {
                // Tag 1 opens the panel's context menu for uid, then completes through
                // ContextMenuDoneStart.
                case 1:
                    computation = mainRec.openFilePanelContextMenu(fp, uid);
                    binder = ContextMenuDoneStart.ContextMenuDoneStartInstance;
                    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContextMenu(computation, binder));
                // Tag 2 handles a click on empty space in the panel; its result is sequenced
                // through AsyncSequenceBinder with AsyncUnitFactory as the continuation.
                case 2:
                    computation = mainSplit1.file_panel_cliccato_nel_vuoto(fp);
                    binder = AsyncUnitFactory.AsyncUnitFactoryInstance;
                    return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceBinder(computation, binder));
                case 3:
                    {
                        // The cast depends on tag 3 matching this union case; if they ever
                        // disagreed it would throw InvalidCastException.
                        var fileCase = (MiscAfterDb2.what_to_do_if_i_dont_draw_file_selection.Wtdfs_select_or_deselect_file)what_to_do;
                        TaggerLibCSharp.i_file_item item = fileCase.item;
                        // The generic argument is fixed to userData, and the two singleton
                        // closures are passed as callbacks alongside the item, the panel and uid.
                        computation = mainRec.selectOrDeselectFile<Tabbles_decl.userData>(item, fp, TabbleMenuFiller.TabbleMenuFillerInstance, ShadowFilesDialogRunner.ShadowFilesDialogRunnerInstance, uid);
                        binder = AsyncUnitCompletionFactory.AsyncUnitCompletionFactoryInstance;
                        return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindPending(computation, binder));
                    }
                case 4:
                    {
                        var tabbleCase = (MiscAfterDb2.what_to_do_if_i_dont_draw_file_selection.Wtdfs_select_or_deselect_tabble)what_to_do;
                        TaggerLibCSharp.ISelectableTabble tabble = tabbleCase.item;
                        // The tabble supplies its own ist_wctpti value as the first argument, so
                        // both values come from the same item.
                        computation = mainSplit1.selectOrDeselectTabble(tabble.ist_wctpti, tabble, fp);
                        binder = AfterTabbleSelectionStart.AfterTabbleSelectionInstance;
                        return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindTabbleSelection(computation, binder));
                    }
                default:
                    // Any other tag, tag 0 included, returns Zero(): an async that does nothing
                    // and completes with unit.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Same bind shape as the others: runs computation, then the async produced by binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStepTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStepTwo(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Activation that succeeds at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class ClosedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ClosedUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ClosedUnitActivation ClosedUnitInstance = new ClosedUnitActivation();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async built on ClosedUnitActivation, which
    /// adds no work after the bound step.
    /// </summary>
    [Serializable]
    internal sealed class ClosedUnitStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ClosedUnitStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ClosedUnitActivation.ClosedUnitInstance);
        }

        internal static readonly ClosedUnitStart ClosedUnitStartInstance = new ClosedUnitStart();
    }

    /// <summary>
    /// Bind node with the same fields and Invoke as the other bind classes.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStepThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStepThree(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Plain synchronous unit function, not an async, that changes shared static state when
    /// applied.
    /// </summary>
    [Serializable]
    internal sealed class ReleaseLeftMouseState : FSharpFunc<Unit, Unit>
    {
        internal ReleaseLeftMouseState()
        {
        }

        public override Unit Invoke(Unit unitArg)
        {
            // Writes a global flag, so code that later reads g_left_mouse_button_state_fp sees the
            // button as released; applying this again leaves the same value.
            MiscAfterDb2.g_left_mouse_button_state_fp = MiscAfterDb2.left_mouse_button_state_fp.Lmf_released;
            // Returns unit, which F# represents as null.
            return null;
        }

        internal static readonly ReleaseLeftMouseState ReleaseLeftMouseStateInstance = new ReleaseLeftMouseState();
    }

    /// <summary>
    /// Activation that completes immediately with unit.
    /// </summary>
    [Serializable]
    internal sealed class FinishedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal FinishedUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly FinishedUnitActivation FinishedUnitInstance = new FinishedUnitActivation();
    }

    /// <summary>
    /// Binder returning an async built on FinishedUnitActivation, so the step it follows is the
    /// last one.
    /// </summary>
    [Serializable]
    internal sealed class FinishedUnitStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal FinishedUnitStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(FinishedUnitActivation.FinishedUnitInstance);
        }

        internal static readonly FinishedUnitStart FinishedUnitStartInstance = new FinishedUnitStart();
    }

    [Serializable]
    internal sealed partial class AsyncBindStepFour : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Set once in the constructor and consumed by Invoke when the bind runs.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStepFour(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The type arguments are inferred as Unit and Unit from the field types, so this is
            // the same call as in the other bind classes.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Five-argument curried closure; the OptimizedClosures base lets callers that pass all five
    /// arguments at once reach Invoke without building intermediate closures.
    /// </summary>
    [Serializable]
    internal sealed class ComboSearchFpFunc : OptimizedClosures.FSharpFunc<bool, Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry>, bool, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal ComboSearchFpFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(bool resetTextFilter, Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            // Forwards the arguments unchanged and in order, so the filter reset flag, aka list,
            // undo flag, panel and user data keep the meaning createComboSearchFp gives them.
            return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
        }

        /// <summary>
        /// Fieldless, so a single shared instance is enough.
        /// </summary>
        internal static readonly ComboSearchFpFunc ComboSearchFpInstance = new ComboSearchFpFunc();
    }

    /// <summary>
    /// Activation that completes with unit as soon as it is invoked.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedUnitActivation CompletedUnitInstance = new CompletedUnitActivation();
    }

    /// <summary>
    /// Binder that ignores its input and returns an async that succeeds at once.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal CompletedUnitStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitActivation.CompletedUnitInstance);
        }

        internal static readonly CompletedUnitStart CompletedUnitStartInstance = new CompletedUnitStart();
    }

    /// <summary>
    /// Bind node: runs computation, then continues with what binder returns for its unit result.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStepFive : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStepFive(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Activation that hands unit to the success continuation immediately.
    /// </summary>
    [Serializable]
    internal sealed class ResolvedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ResolvedUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ResolvedUnitActivation ResolvedUnitInstance = new ResolvedUnitActivation();
    }

    /// <summary>
    /// Binder returning an async built on ResolvedUnitActivation, adding no work after the bound
    /// step.
    /// </summary>
    [Serializable]
    internal sealed class ResolvedUnitStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ResolvedUnitStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ResolvedUnitActivation.ResolvedUnitInstance);
        }

        internal static readonly ResolvedUnitStart ResolvedUnitStartInstance = new ResolvedUnitStart();
    }

    /// <summary>
    /// Bind node with the same behaviour as the other bind classes; failures in computation skip
    /// binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStepSix : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStepSix(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
}
