/*
 * Hand-built F# async closures drive two flows: quick-tagging the rules selected in the
 * applied-rules list box, and handling a real-time XML message from Outlook. Each closure
 * subclasses FSharpFunc, and its body lives in Invoke. A click on quick open delays
 * SelectedItemsTagCollector. That collector turns every selected index into a lookup async,
 * combines the lookups into one async list of ctInDbFormat, and binds that list to
 * QuickTagCtsAsync. The Outlook path gives handleMessageFromOutlookRealTime shared singleton
 * closures for the dialog, the combo search desktop and tag/untag, then binds the result to a step
 * that completes at once. The Bind-based step classes all run their computation first and pass its
 * result to their binder.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using DialogContinuation = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpRef<Misc.quick_dialog_result>, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_quick_combine, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>;

public static partial class Tabbles_logic
{
    internal sealed partial class QuickTagCtsBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stores the async that yields the looked-up ctInDbFormat list and the function that
        /// consumes that list; nothing runs until Invoke.
        /// </summary>
        internal QuickTagCtsBinding(FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind starts computation under ctxt and, when it succeeds, calls binder with the list, so
        /// the tagging step runs only after every lookup has finished.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Tabbles_decl.ctInDbFormat>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delayed quick-tag work; uid is captured here so the tagging step knows which
    /// user data to act on.
    /// </summary>
    [Serializable]
    internal sealed class SelectedItemsTagCollector : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal SelectedItemsTagCollector(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The selection is read when the async is started, not when the handler was built, so
            // the rules tagged are those selected at click time; StartImmediate makes this read
            // happen on the clicking (UI) thread.
            IList selectedItems = MiscAfterDb.gWndAppliedRules.lbRules.SelectedItems;
            // One index per selected item, from 0 to Count - 1. With no selection the list is
            // empty and so are the lookups.
            FSharpList<int> indexes = ListModule.OfSeq(Enumerable.Range(0, selectedItems.Count));
            // Each index becomes its own async lookup via ProcessSelectedItemAsync, which holds
            // the same selectedItems list.
            FSharpList<FSharpAsync<FSharpOption<Tabbles_decl.ctInDbFormat>>> lookups =
                ListModule.Map<int, FSharpAsync<FSharpOption<Tabbles_decl.ctInDbFormat>>>(new ProcessSelectedItemAsync(selectedItems), indexes);
            // Misc.execTasks runs the lookups and Misc.selsomAsync reduces their optional results
            // to a plain list of ctInDbFormat.
            FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> cts =
                Misc.selsomAsync<Tabbles_decl.ctInDbFormat>(Misc.execTasks<FSharpOption<Tabbles_decl.ctInDbFormat>>(lookups));
            FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> tagCts = new QuickTagCtsAsync(uid);
            // The lookups and the tagging are wrapped into one async through QuickTagCtsBinding,
            // so the caller gets a single FSharpAsync<Unit>.
            return AsyncPrimitives.MakeAsync<Unit>(new QuickTagCtsBinding(cts, tagCts));
        }
    }

    [Serializable]
    internal sealed class QuickOpenClickHandler
    {
        public Tabbles_decl.userData uid;

        public QuickOpenClickHandler(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Routed-event handler signature; the sender and event args are not read, and the action
        /// depends only on uid and the current selection.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers SelectedItemsTagCollector.Invoke until the async is started, so nothing
            // touches the list box while the handler is only being built.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SelectedItemsTagCollector(uid));
            // Started on the current thread without being awaited. The handler returns at the
            // first asynchronous wait, and exceptions pass through
            // Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// A unit-to-bool predicate that returns true on every call; it holds no state, so one shared
    /// instance is enough.
    /// </summary>
    [Serializable]
    internal sealed class AlwaysTrueFunc : FSharpFunc<Unit, bool>
    {
        internal AlwaysTrueFunc()
        {
        }

        public override bool Invoke(Unit unitVar)
        {
            return true;
        }

        internal static readonly AlwaysTrueFunc AlwaysTrueInstance = new AlwaysTrueFunc();
    }

    /// <summary>
    /// Curried closure over five arguments. It returns a function that still needs userData, so
    /// callers can supply the user data later.
    /// </summary>
    [Serializable]
    internal sealed class QuickOpenDialogFactory : OptimizedClosures.FSharpFunc<FSharpOption<string>, FSharpOption<Window>, FSharpOption<wnd_file_panel>, DialogContinuation, Misc.QuickOpenDisableDropDownMenu, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>
    {
        internal QuickOpenDialogFactory()
        {
        }

        public override FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> Invoke(FSharpOption<string> prefill, FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, DialogContinuation continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            // Captures all five arguments in a new invoker; the dialog opens only when the
            // returned function is applied to a uid.
            return new QuickOpenDialogInvoker(this, prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu);
        }

        internal static readonly QuickOpenDialogFactory QuickOpenDialogFactoryInstance = new QuickOpenDialogFactory();
    }

    /// <summary>
    /// Second half of the curried quick-open call: it holds the arguments captured by
    /// QuickOpenDialogFactory until the uid arrives.
    /// </summary>
    [Serializable]
    internal sealed class QuickOpenDialogInvoker : FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        public QuickOpenDialogFactory QuickOpenFactory;
        public FSharpOption<string> prefill;
        public FSharpOption<Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        public DialogContinuation continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

        internal QuickOpenDialogInvoker(QuickOpenDialogFactory factory, FSharpOption<string> prefill, FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, DialogContinuation continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            QuickOpenFactory = factory;
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
        }

        /// <summary>
        /// Forwards the five captured arguments plus uid to mainRec.uiQuickOpenTabbles, in the same
        /// order they were given to the factory.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tabbles_decl.userData uid)
        {
            return mainRec.uiQuickOpenTabbles(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid);
        }
    }

    /// <summary>
    /// Stateless three-argument closure passed to the Outlook message handler; each call goes
    /// straight to mainRec.createComboSearchDesktop.
    /// </summary>
    [Serializable]
    internal sealed class ComboSearchDesktopRunner : OptimizedClosures.FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpList<Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin>>, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal ComboSearchDesktopRunner()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<Misc.ctToHighlight> ctToHighlight, FSharpList<Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin>> coppie_ak_htwa, Tabbles_decl.userData uid)
        {
            return mainRec.createComboSearchDesktop(ctToHighlight, coppie_ak_htwa, uid);
        }

        internal static readonly ComboSearchDesktopRunner ComboSearchDesktopInstance = new ComboSearchDesktopRunner();
    }

    /// <summary>
    /// Stateless four-argument closure passed to the Outlook message handler; the uncategorizing
    /// flag picks untagging over tagging in mainRec.uiQuickTagOrUntagCts.
    /// </summary>
    [Serializable]
    internal sealed class QuickTagOrUntagRunner : OptimizedClosures.FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, Misc.whoCalledQuickCategorize, bool, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal QuickTagOrUntagRunner()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> cts2, Misc.whoCalledQuickCategorize whoCalledQuickCategorize, bool uncategorizing, Tabbles_decl.userData uid)
        {
            return mainRec.uiQuickTagOrUntagCts(cts2, whoCalledQuickCategorize, uncategorizing, uid);
        }

        internal static readonly QuickTagOrUntagRunner QuickTagOrUntagInstance = new QuickTagOrUntagRunner();
    }

    /// <summary>
    /// Async body that finishes at once with the unit result. F# represents unit as null, hence the
    /// null passed to Success.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedAsyncStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedAsyncStep CompletedAsyncStepInstance = new CompletedAsyncStep();
    }

    /// <summary>
    /// Returns a fresh async built on the shared immediate-success body, whatever unit value it is
    /// given; used as the "nothing more to do" continuation after a bind.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncStepProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal CompletedAsyncStepProvider()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncStep.CompletedAsyncStepInstance);
        }

        internal static readonly CompletedAsyncStepProvider CompletedAsyncStepProviderInstance = new CompletedAsyncStepProvider();
    }

    /// <summary>
    /// Bind step for the Outlook path: runs the message-handling async and then calls binder with
    /// its unit result.
    /// </summary>
    [Serializable]
    internal sealed class SendOutlookMessagesStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SendOutlookMessagesStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Holds the parsed Outlook message until the async is started; the message is handled only
    /// when Invoke runs.
    /// </summary>
    [Serializable]
    internal sealed class OutlookRealTimeHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public XDocument xdoc;

        internal OutlookRealTimeHandler(XDocument xdoc)
        {
            this.xdoc = xdoc;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The three singleton closures are how the message handler reaches the quick-open
            // dialog, the combo search desktop and quick tag/untag.
            FSharpAsync<Unit> handleMessage = MiscAfterDb2.handleMessageFromOutlookRealTime<string, Window, wnd_file_panel, wnd_quick_combine, FSharpOption<wnd_file_panel>>(
                QuickOpenDialogFactory.QuickOpenDialogFactoryInstance,
                ComboSearchDesktopRunner.ComboSearchDesktopInstance,
                QuickTagOrUntagRunner.QuickTagOrUntagInstance,
                xdoc);
            FSharpFunc<Unit, FSharpAsync<Unit>> afterwards = CompletedAsyncStepProvider.CompletedAsyncStepProviderInstance;
            // Binding to the immediate-success continuation makes the result complete once message
            // handling completes, with no further work.
            return AsyncPrimitives.MakeAsync<Unit>(new SendOutlookMessagesStep(handleMessage, afterwards));
        }
    }

    /// <summary>
    /// Same immediate-success body as CompletedAsyncStep, used through CompletedAsyncUnitProvider
    /// by the sleep step below.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedAsyncUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedAsyncUnit CompletedAsyncUnitInstance = new CompletedAsyncUnit();
    }

    [Serializable]
    internal sealed class CompletedAsyncUnitProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal CompletedAsyncUnitProvider()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncUnit.CompletedAsyncUnitInstance);
        }

        internal static readonly CompletedAsyncUnitProvider CompletedAsyncUnitProviderInstance = new CompletedAsyncUnitProvider();
    }

    /// <summary>
    /// Runs computation and then hands its unit result to binder; in this file it chains the
    /// three-second sleep to the immediate-success continuation.
    /// </summary>
    [Serializable]
    internal sealed class DelayedBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DelayedBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Stateless delayed body that waits and then completes; one shared instance is used.
    /// </summary>
    [Serializable]
    internal sealed class SleepThenContinueStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal SleepThenContinueStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.Sleep takes milliseconds, so this waits 3 seconds without blocking a
            // thread.
            FSharpAsync<Unit> sleep = FSharpAsync.Sleep(3000);
            FSharpFunc<Unit, FSharpAsync<Unit>> afterwards = CompletedAsyncUnitProvider.CompletedAsyncUnitProviderInstance;
            // The sleep is bound to an immediate-success continuation, so the async finishes right
            // after the 3000 ms wait.
            return AsyncPrimitives.MakeAsync<Unit>(new DelayedBindStep(sleep, afterwards));
        }

        internal static readonly SleepThenContinueStep SleepThenContinueInstance = new SleepThenContinueStep();
    }

    /// <summary>
    /// Generic unit-to-unit bind step with the same shape as DelayedBindStep: computation first,
    /// then binder with its result.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CreatePipeServerHandler : FSharpFunc<Misc.createPipeServerResult, FSharpAsync<Unit>>
    {
        internal CreatePipeServerHandler()
        {
        }
    }
}
