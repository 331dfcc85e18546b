/*
 * Builds and opens the quick combine dialog as a chain of F# async steps, each running once the
 * step before it has finished. QuickDialogCreateStep creates the window and applies any saved
 * width. HeightAdjustStep then applies any saved height. QuickDialogSetupStep sets the OK label,
 * attaches a SizeChanged handler and, in flat arrange mode, computes the ordered tabbles.
 * QuickCombineState rebuilds the list and hands off to QuickCombineInit. Every step copies the
 * same captured values (prefill, parent, mfp, continuation, dropdown flag, uid) into the next, and
 * from HeightAdjustStep onward also the window created by the first step.
 */
using System;
using System.Diagnostics;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class mainRec
{
    internal partial class QuickCombineState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the values needed to rebuild the dialog list and to build the QuickCombineInit
        /// step that follows it; the continuation is not called here, only passed on.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickCombineState(FSharpOption<string> prefill, FSharpOption<System.Windows.Window> parent, FSharpOption<wnd_file_panel> mfp, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd)
        {
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
            this.wnd = wnd;
        }

        /// <summary>
        /// The unit argument is ignored; the result is an async that rebuilds the list first and
        /// only then runs QuickCombineInit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Rebuilds the dialog's list for the window's current text, using the global
            // quick-open arrange mode and the dropdown flag; this must finish before
            // QuickCombineInit sees the window.
            FSharpAsync<Unit> asyncVar = mainSplit2.onTextChangedInQuickDialog_RebuildList<Misc.QuickOpenDisableDropDownMenu>(mainRec.TreeClosureFactory.Instance, mainRec.ListClosureFactory.Instance, wnd.ts, wnd, Misc.gArrangeModeQuickOpen, disableDropdownMenu);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.QuickCombineInit(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid, wnd);
            // Wraps the bind so the rebuild starts only when the returned async is run, not when
            // Invoke is called.
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainRec.AsyncBindWrapper(asyncVar, binder));
        }
    }

    /// <summary>
    /// Adapts an async that is already built into the binder shape that Bind expects, a function of
    /// unit; whatever unit value it gets, it returns the same stored computation.
    /// </summary>
    [Serializable]
    internal class DelayedComputationThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal DelayedComputationThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then part2 on the same async activation; used in QuickDialogSetupStep
    /// to order the flat-mode tabble computation before the list rebuild.
    /// </summary>
    [Serializable]
    internal class SetupBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SetupBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs computation1 to completion and then passes its unit result to part2; if
            // computation1 fails, part2 is not run.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Third step of the chain: labels the OK button, starts listening for size changes and, only
    /// in flat arrange mode, orders the tabbles before QuickCombineState runs.
    /// </summary>
    [Serializable]
    internal class QuickDialogSetupStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> prefill;
        public FSharpOption<System.Windows.Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        /// <summary>
        /// Curried callback passed unchanged along the chain; it takes the result ref, the window,
        /// the optional file panel and the user data.
        /// </summary>
        public FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;
        public wnd_quick_combine wnd;

        [DebuggerNonUserCode]
        internal QuickDialogSetupStep(FSharpOption<string> prefill, FSharpOption<System.Windows.Window> parent, FSharpOption<wnd_file_panel> mfp, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd)
        {
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Sets the OK button label from the localized open resource.
            wnd.ts.lbl_btn_ok.Text = Tabbles_decl.sd(Resource1.open_);
            // Attaches the handler from QuickSizeChangedRecorder to the window's SizeChanged event
            // through the add and remove wrappers; each run of this step attaches a new handler,
            // so running it twice on one window attaches two.
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.SizeChangedEventHandler, System.Windows.SizeChangedEventArgs>(new mainRec.QuickSizeChangedAdder(wnd), new mainRec.QuickSizeChangedRemover(wnd), mainRec.SizeChangedHandlerFactory.Instance).AddHandler(new System.Windows.SizeChangedEventHandler(new mainRec.QuickSizeChangedRecorder(wnd).Invoke));
            FSharpAsync<Unit> async;
            // The global arrange mode is read once here; only the AmqFlat case does extra work
            // before the list is rebuilt.
            Tabbles_decl.arrange_mode_quick_dialog arrangeModeQuickDialog = Misc.gArrangeModeQuickOpen;
            if (arrangeModeQuickDialog is Tabbles_decl.arrange_mode_quick_dialog.AmqFlat)
            {
                Tabbles_decl.arrange_mode_quick_dialog.AmqFlat amqFlat = (Tabbles_decl.arrange_mode_quick_dialog.AmqFlat)arrangeModeQuickDialog;
                Tabbles_decl.compact_sort mode = amqFlat.Item;
                // In flat mode, the sort mode carried by AmqFlat and the user data are used to
                // compute the ordered tabbles, and OrderedTabblesContinuation then receives the
                // result.
                FSharpAsync<Unit> asyncVar = mainSplit2.computeOrderedTabblesForQuickFlat(mode, uid);
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.OrderedTabblesContinuation.Instance;
                async = AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainRec.SetupBind(asyncVar, binder));
            }
            else
            {
                // Any other arrange mode adds no work, so the chain goes straight on to the list
                // rebuild.
                async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> asyncVar0 = async;
            // Delay keeps QuickCombineState from running until the flat-mode work, or the empty
            // step, has completed, so the rebuild sees the ordered tabbles.
            FSharpAsync<Unit> asyncVar1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainRec.QuickCombineState(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid, wnd));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder0 = new mainRec.DelayedComputationThunk(asyncVar1);
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainRec.SetupBind(asyncVar0, binder0));
        }
    }

    /// <summary>
    /// Same role as DelayedComputationThunk: returns the delayed QuickDialogSetupStep whatever unit
    /// value it gets, so it can serve as the binder after the height step.
    /// </summary>
    [Serializable]
    internal class HeightAdjustThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal HeightAdjustThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Orders the height adjustment before the delayed setup step by binding the first async to the
    /// second.
    /// </summary>
    [Serializable]
    internal class HeightAdjustBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal HeightAdjustBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Second step of the chain: applies the saved dialog height to the window made by
    /// QuickDialogCreateStep, then continues with QuickDialogSetupStep.
    /// </summary>
    [Serializable]
    internal class HeightAdjustStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> prefill;
        public FSharpOption<System.Windows.Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;
        public wnd_quick_combine wnd;

        [DebuggerNonUserCode]
        internal HeightAdjustStep(FSharpOption<string> prefill, FSharpOption<System.Windows.Window> parent, FSharpOption<wnd_file_panel> mfp, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid, wnd_quick_combine wnd)
        {
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> asyncVar;
            // The saved height is applied only when it is above 20; a stored height of 0 leaves
            // the window's own height, while 480 sets Height to 480. Both branches yield an empty
            // async, so the chain goes on either way.
            if (Misc.g_size_quick_open.contents.Height > 20d)
            {
                wnd.Height = Misc.g_size_quick_open.contents.Height;
                asyncVar = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                asyncVar = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> asyncVar0 = asyncVar;
            // The window created in QuickDialogCreateStep is passed on as wnd from here on, so
            // every later step works on that same instance.
            FSharpAsync<Unit> asyncVar1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainRec.QuickDialogSetupStep(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid, wnd));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.HeightAdjustThunk(asyncVar1);
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainRec.HeightAdjustBind(asyncVar0, binder));
        }
    }

    /// <summary>
    /// Returns the delayed HeightAdjustStep whatever unit value it gets, linking the width step to
    /// the height step.
    /// </summary>
    [Serializable]
    internal class WidthAdjustThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal WidthAdjustThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the width step's async and then the thunk that yields the delayed HeightAdjustStep.
    /// </summary>
    [Serializable]
    internal class WidthAdjustBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal WidthAdjustBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// First step of the chain: the only place that creates the dialog window; it takes no window
    /// and builds a new one on each call.
    /// </summary>
    [Serializable]
    internal class QuickDialogCreateStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> prefill;
        public FSharpOption<System.Windows.Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal QuickDialogCreateStep(FSharpOption<string> prefill, FSharpOption<System.Windows.Window> parent, FSharpOption<wnd_file_panel> mfp, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid)
        {
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg348)
        {
            // The window is created on whatever thread runs this step, so the chain is expected to
            // start on a thread that can create WPF windows.
            var winx = new wnd_quick_combine();
            winx.Topmost = true;
            // Focus is requested on the text box before any size is set, so that typing goes
            // straight to the search text once the window shows.
            Tabbles_decl.setFocus(winx.ts.txt_tabble);

            FSharpAsync<Unit> asyncVar;
            // Same 20 threshold as for height: a stored width of 15 is ignored and the window
            // keeps its own width, while 640 sets Width to 640.
            if (Misc.g_size_quick_open.contents.Width > 20d)
            {
                winx.Width = Misc.g_size_quick_open.contents.Width;
                asyncVar = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                asyncVar = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> asyncVar0 = asyncVar;
            // Delay stops HeightAdjustStep, and with it the rest of the chain, from running until
            // the width step has completed.
            FSharpAsync<Unit> asyncVar1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainRec.HeightAdjustStep(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid, winx));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.WidthAdjustThunk(asyncVar1);
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainRec.WidthAdjustBind(asyncVar0, binder));
        }
    }

    /// <summary>
    /// Plain bind wrapper: runs computation and then passes its unit result to binder on the same
    /// activation, with no added logic.
    /// </summary>
    [Serializable]
    internal class GenericBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal GenericBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal partial class QuickDialogStateHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same captured values as the step classes, so whoever builds one can pass them
        /// into the chain.
        /// </summary>
        public FSharpOption<string> prefill;
        public FSharpOption<System.Windows.Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        public Tabbles_decl.userData uid;
    }
}
