/*
 * Builds what the Rename and Untag entries of a tabble context menu do when clicked, as F# async
 * workflows put together by hand from FSharpFunc closures and AsyncPrimitives. A click handler
 * wraps the rename closure in Delay, puts it inside the crash-reporting wrapper and starts it with
 * StartImmediate. The rename closure closes the menu's quick dialog, runs the rename dialog
 * workflow, then awaits Tabbles_decl.disp and runs the caller's cleanupCode. The untag closure has
 * the same shape, but first checks that exactly one aka holding a tag on a tabbles-menu or
 * file-panel canvas was chosen before it untags that tag. Each bind step keeps its computation and
 * continuation in fields and hands them to AsyncPrimitives.Bind, so a continuation is only built
 * after the step before it finishes. Small helpers add or remove MenuItem.Click handlers and turn
 * curried F# callbacks into RoutedEventHandler delegates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using MenuItem = System.Windows.Controls.MenuItem;

public static partial class mainSplit3
{
    internal sealed partial class CleanupHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Returns a workflow that awaits the disp workflow and only then calls the continuation
        /// built from cleanupCode; nothing is awaited until the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RunCleanupAndZeroUnitAsync(cleanupCode);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncContinuation2(computation, binder));
        }
    }

    /// <summary>
    /// Activation step that runs computation and then passes its unit result to binder;
    /// RenameTabbleAsync uses it to chain the rename dialog to the cleanup tail.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncStep6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Body of the delayed rename workflow; its fields are copied from RenameMenuClickHandler so
    /// the click's context is still there when the workflow runs.
    /// </summary>
    [Serializable]
    internal sealed class RenameTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public Misc.tabble_menu_kind MenuKind;
        /// <summary>
        /// Null, the F# None, when the menu was not opened from a file panel; passed unchanged to
        /// the rename dialog.
        /// </summary>
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
        /// <summary>
        /// Action supplied by the caller, run after the rename and disp steps have completed.
        /// </summary>
        public FSharpFunc<Unit, Unit> cleanupCode;
        /// <summary>
        /// The tabble entry whose name the dialog edits.
        /// </summary>
        public Misc.AkaEntry TabbleAka;

        internal RenameTabbleAsync(Tabbles_decl.userData uid, Misc.tabble_menu_kind menuKind, FSharpOption<TaggerLibCSharp.wnd_file_panel> filePanel, FSharpFunc<Unit, Unit> cleanupCode, Misc.AkaEntry tabbleAka)
        {
            this.uid = uid;
            this.MenuKind = menuKind;
            this.FilePanel = filePanel;
            this.cleanupCode = cleanupCode;
            this.TabbleAka = tabbleAka;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // closeQuickDialogOfMenu runs with the menu kind before the rename dialog async is built.
            mainSplit3.closeQuickDialogOfMenu(MenuKind, null);
            // The rename workflow is created here and awaited by the bind step below.
            FSharpAsync<Unit> rename = mainRec.uiRenameTabbleWithDialog<TaggerLibCSharp.wnd_file_panel>(TabbleAka, FilePanel, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> then = new CleanupHolder(cleanupCode);
            // If the rename workflow raises, Bind passes the exception on without calling
            // CleanupHolder, so the cleanup tail does not run.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep6(rename, then));
        }
    }

    /// <summary>
    /// Holds the state captured for the Rename item; Invoke has the RoutedEventHandler signature,
    /// so it can be attached to Click directly.
    /// </summary>
    [Serializable]
    internal sealed class RenameMenuClickHandler
    {
        public Tabbles_decl.userData uid;
        public Misc.tabble_menu_kind MenuKind;
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
        public FSharpFunc<Unit, Unit> cleanupCode;
        public Misc.AkaEntry TabbleAka;

        public RenameMenuClickHandler(Tabbles_decl.userData uid, Misc.tabble_menu_kind menuKind, FSharpOption<TaggerLibCSharp.wnd_file_panel> filePanel, FSharpFunc<Unit, Unit> cleanupCode, Misc.AkaEntry tabbleAka)
        {
            this.uid = uid;
            this.MenuKind = menuKind;
            this.FilePanel = filePanel;
            this.cleanupCode = cleanupCode;
            this.TabbleAka = tabbleAka;
        }

        internal void Invoke(object x, RoutedEventArgs ea)
        {
            // Delay defers RenameTabbleAsync.Invoke, including the closeQuickDialogOfMenu call and the dialog setup,
            // until StartImmediate starts the workflow.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RenameTabbleAsync(uid, MenuKind, FilePanel, cleanupCode, TabbleAka));
            // StartImmediate runs the workflow synchronously on the thread raising Click up to its
            // first asynchronous wait; the wrapper surrounds the whole chain, so an exception from
            // any step reaches it.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// Add function for a MenuItem's Click event in F# event form; RemoveClickHandler4 only
    /// detaches a handler when it is given an equal delegate.
    /// </summary>
    [Serializable]
    internal sealed class AddClickHandler4 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal AddClickHandler4(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            // Null is the F# unit value.
            return null;
        }
    }

    [Serializable]
    internal sealed class RemoveClickHandler4 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        internal RemoveClickHandler4(MenuItem menu)
        {
            this.Menu = menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Removing a delegate that was never added leaves the Click handlers unchanged.
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# function of object, then RoutedEventArgs, to unit to the two-argument
    /// RoutedEventHandler shape.
    /// </summary>
    [Serializable]
    internal sealed class CallbackHandlerWrapper3
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackHandlerWrapper3(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies both arguments in one call when the closure supports it, instead
            // of first building a partial application over sender.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory8 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory8()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackHandlerWrapper3(callback).Invoke);
        }

        /// <summary>
        /// The factory holds no state, so one shared instance serves every conversion.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory8 Instance = new RoutedEventHandlerFactory8();
    }

    /// <summary>
    /// Activation step that completes at once with unit; ReturnUnitAsyncFactory wraps it as the
    /// workflow form of returning unit.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SuccessReturn()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SuccessReturn Instance = new SuccessReturn();
    }

    /// <summary>
    /// Continuation that ignores its input and returns a finished unit workflow; UntagSingleAka
    /// binds the untag workflow to it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessReturn.Instance);
        }

        internal static readonly ReturnUnitAsyncFactory Instance = new ReturnUnitAsyncFactory();
    }

    /// <summary>
    /// Bind step that chains the untag workflow to ReturnUnitAsyncFactory.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncCont : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncCont(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Last step of the untag tail: calls cleanupCode synchronously, then returns Zero, so the
    /// workflow ends with unit and does nothing more.
    /// </summary>
    [Serializable]
    internal sealed class CleanupThenZero2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        internal CleanupThenZero2(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            cleanupCode.Invoke(null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step that chains the disp workflow to CleanupThenZero2.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncDelayed : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncDelayed(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Body of the untag cleanup tail: awaits disp, then CleanupThenZero2. It is wrapped in Delay,
    /// so disp is only requested once the untag step has finished, not when UntagTabbleAction
    /// builds the chain.
    /// </summary>
    [Serializable]
    internal sealed class DisposeCleanupStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        internal DisposeCleanupStep(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new CleanupThenZero2(cleanupCode);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncDelayed(computation, binder));
        }
    }

    /// <summary>
    /// Continuation that ignores the unit from the step before it and returns a workflow built
    /// earlier; that workflow is a Delay, so building it early does not run it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation11 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation11(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion, then part2; UntagTabbleAction uses it to put the cleanup
    /// tail after the untag.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsync4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceAsync4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class UntagTabbleAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        /// <summary>
        /// The chosen aka entries; UntagSingleAka accepts only a list with one element.
        /// </summary>
        public FSharpList<Misc.AkaEntry> akas;
        public Misc.tabble_menu_kind MenuKind;
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
        public FSharpFunc<Unit, Unit> cleanupCode;

        internal UntagTabbleAction(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind menuKind, FSharpOption<TaggerLibCSharp.wnd_file_panel> filePanel, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = menuKind;
            this.FilePanel = filePanel;
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The quick dialog is closed before the checks in UntagSingleAka, so it is closed even
            // when those checks fail.
            mainSplit3.closeQuickDialogOfMenu(MenuKind, null);
            // Called now, so its checks and fail2 reports run while Invoke runs; only awaiting the
            // untag is left to the returned workflow.
            FSharpAsync<Unit> untag = UntagSingleAka();
            FSharpAsync<Unit> cleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DisposeCleanupStep(cleanupCode));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputation11(cleanup);
            // If the untag raises, Bind passes the exception on and the cleanup tail is skipped.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync4(untag, part2));
        }

        /// <summary>
        /// After each failed check this reports through fail2 and, if that returns, yields an empty
        /// workflow; the untag and its popup are then skipped, but the cleanup tail still runs.
        /// </summary>
        private FSharpAsync<Unit> UntagSingleAka()
        {
            // Exactly one aka is accepted; for example, a two-entry list has a non-empty Tail and
            // fails here, and so does an empty list.
            if (akas.IsEmpty || !akas.Tail.IsEmpty)
            {
                Tabbles_decl.fail2<Unit>("l,vm<9§");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            Misc.AkaEntry entry = akas.Head;
            // Only the tabbles-menu and file-panel canvas cases carry a ctInDbFormat; any other
            // case fails.
            Tabbles_decl.what_canvas_to_put_tabble_into target = entry.canvasTarget;
            Tabbles_decl.ctInDbFormat ct;
            if (target.IsWctTabblesMenu)
            {
                ct = ((Tabbles_decl.what_canvas_to_put_tabble_into.WctTabblesMenu)target).Item;
            }
            else if (target.IsWctpti_file_panel)
            {
                ct = ((Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_file_panel)target).Item;
            }
            else
            {
                Tabbles_decl.fail2<Unit>("c,vl22");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The tabble must be a physical set of the PtsTag kind; any other tabble or set kind
            // fails.
            Tabbles_decl.phTabble.PhysicalSetCase ptsTabble = entry.Tabble as Tabbles_decl.phTabble.PhysicalSetCase;
            if (ptsTabble == null || !ptsTabble.Item.IsPtsTag)
            {
                Tabbles_decl.fail2<Unit>("'ògjn222");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            Tabbles_decl.phTag tag = ((Tabbles_decl.physicalTabbleSet.PtsTag)ptsTabble.Item).Item;

            // A null FSharpOption is None in F#, so menus not opened from a file panel are
            // rejected here, because the untag call needs the panel.
            if (FilePanel == null)
            {
                Tabbles_decl.fail2<Unit>("not in a file panel. the menu option should not have been available");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            TaggerLibCSharp.wnd_file_panel panel = FilePanel.Value;
            // The canvas target and the tag are each passed as a one-element list, in line with
            // the single-aka rule above.
            FSharpAsync<Unit> untag = mainRec.untagCtsMaybeRecursiveAndPopup(
                FSharpList<Tabbles_decl.ctInDbFormat>.Cons(ct, FSharpList<Tabbles_decl.ctInDbFormat>.Empty),
                FSharpList<Tabbles_decl.phTag>.Cons(tag, FSharpList<Tabbles_decl.phTag>.Empty),
                panel,
                uid);
            // Binding to ReturnUnitAsyncFactory ends the workflow with unit once the untag has
            // completed.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncCont(untag, ReturnUnitAsyncFactory.Instance));
        }
    }

    [Serializable]
    internal sealed partial class TabbleMenuClickStarter
    {
        /// <summary>
        /// Holds the same captured state as UntagTabbleAction: user data, the chosen akas, the menu
        /// kind, the optional file panel and the cleanup action.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.AkaEntry> akas;
        public Misc.tabble_menu_kind MenuKind;
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
        public FSharpFunc<Unit, Unit> cleanupCode;

        public TabbleMenuClickStarter(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind menuKind, FSharpOption<TaggerLibCSharp.wnd_file_panel> filePanel, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = menuKind;
            this.FilePanel = filePanel;
            this.cleanupCode = cleanupCode;
        }
    }
}
