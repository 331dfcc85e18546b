/*
 * Builds, as hand-written F# closure objects, an asynchronous activation chain for one user and a
 * set of function values that forward to UI and tagging routines in mainSplit3, mainSplit4 and
 * mainRec. The chain runs in order: CriticalSectionStarter runs Tabbles_decl.critSec over a
 * UserIdSetter, then ActivationStarter starts activation.doActivationOnCentralDb, then
 * ActivationContinuation awaits Tabbles_decl.disp() and hands the activation result to
 * ActivationStep. Each link is joined by an AsyncBind wrapper around AsyncPrimitives.Bind, so a
 * binder is only invoked after the previous async completes. The forwarding closures keep only
 * their captured arguments, and stateless ones are shared through a static Instance. The last
 * group attaches and detaches Application.DispatcherUnhandledException handlers and turns a
 * curried F# handler into a WPF delegate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class Tabbles_logic
{
    internal sealed partial class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stores the async to run first and the function that receives its unit result and yields
        /// the next async.
        /// </summary>
        internal AsyncBindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Called by the async machinery when the wrapper built by MakeAsync is started; Bind runs
        /// computation under the caller's activation context, so cancellation and continuations
        /// carry through, then passes its result to binder.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Third link of the activation chain, given the result of the central-database activation for
    /// the captured user.
    /// </summary>
    [Serializable]
    internal sealed class ActivationContinuation : FSharpFunc<Misc.activationResult, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal ActivationContinuation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Misc.activationResult activResult)
        {
            // disp() is awaited before ActivationStep, so ActivationStep(uid, activResult) only
            // runs after it completes; activResult is captured here and carried across that wait.
            FSharpAsync<Unit> item = Tabbles_decl.disp();
            FSharpAsync<Unit> computation = item;
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ActivationStep(uid, activResult);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnit(computation, binder));
        }
    }

    /// <summary>
    /// Same bind as AsyncBindUnit, except the first computation yields an activationResult, which
    /// Bind passes to binder; the combined async still yields unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Misc.activationResult> computation;
        public FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder;

        internal AsyncBindActivation(FSharpAsync<Misc.activationResult> computation, FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Misc.activationResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Second link of the activation chain, invoked with the unit result of the critical section.
    /// </summary>
    [Serializable]
    internal sealed class ActivationStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal ActivationStarter(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // The central-database activation is created only here, after the critical section has
            // finished, because this Invoke is the binder of that step.
            FSharpAsync<Misc.activationResult> asyncResult = activation.doActivationOnCentralDb(uid);
            FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder = new ActivationContinuation(uid);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindActivation(asyncResult, binder));
        }
    }

    /// <summary>
    /// Behaves the same as AsyncBindUnit; it sequences the critical section before
    /// ActivationStarter.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnitSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindUnitSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry link: invoking it with unit yields the whole async of critSec, then central-database
    /// activation, then disp, then ActivationStep, all for the captured user.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal CriticalSectionStarter(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // UserIdSetter runs through Tabbles_decl.critSec, and only once that async completes
            // does Bind call ActivationStarter, so activation never starts before this step is
            // done.
            FSharpAsync<Unit> item = Tabbles_decl.critSec<Unit>(new UserIdSetter(uid));
            FSharpAsync<Unit> computation = item;
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ActivationStarter(uid);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitSequence(computation, binder));
        }
    }

    /// <summary>
    /// Adapts myLog.logPrint to a one-argument F# function, passing null and false for its other
    /// two parameters.
    /// </summary>
    [Serializable]
    internal sealed class LogPrinter : FSharpFunc<string, Unit>
    {
        internal LogPrinter()
        {
        }

        public override Unit Invoke(string s)
        {
            myLog.logPrint(s, null, false);
            // F# represents unit as null, so null is the unit result.
            return null;
        }

        /// <summary>
        /// One shared instance is enough because the closure captures nothing.
        /// </summary>
        internal static readonly LogPrinter Instance = new LogPrinter();
    }

    /// <summary>
    /// Curried in two stages: Invoke(uid, cm, akas, tkm, mfp2) returns a ContextMenuClosure c, and
    /// c.Invoke(cleanup) calls fillTabbleContextMenu2(uid, cm, akas, tkm, mfp2, cleanup).
    /// </summary>
    [Serializable]
    internal sealed class ContextMenuBuilder : OptimizedClosures.FSharpFunc<Tabbles_decl.userData, ItemsControl, FSharpList<Misc.AkaEntry>, Misc.tabble_menu_kind, FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>
    {
        internal ContextMenuBuilder()
        {
        }

        public override FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>> Invoke(Tabbles_decl.userData uid, ItemsControl cm, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2)
        {
            return new ContextMenuClosure(this, uid, cm, akas, tkm, mfp2);
        }

        internal static readonly ContextMenuBuilder Instance = new ContextMenuBuilder();
    }

    [Serializable]
    internal sealed class ContextMenuClosure : FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Back-reference to the builder that made this closure; Invoke does not read it.
        /// </summary>
        public ContextMenuBuilder Factory;
        public Tabbles_decl.userData uid;
        public ItemsControl cm;
        public FSharpList<Misc.AkaEntry> akas;
        public Misc.tabble_menu_kind tkm;
        public FSharpOption<wnd_file_panel> mfp2;

        internal ContextMenuClosure(ContextMenuBuilder factory, Tabbles_decl.userData uid, ItemsControl cm, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2)
        {
            Factory = factory;
            this.uid = uid;
            this.cm = cm;
            this.akas = akas;
            this.tkm = tkm;
            this.mfp2 = mfp2;
        }

        /// <summary>
        /// Each call builds a new async from the captured arguments, so the same closure can be
        /// invoked again with a different cleanupCode.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpFunc<Unit, Unit> cleanupCode)
        {
            return mainSplit3.fillTabbleContextMenu2(uid, cm, akas, tkm, mfp2, cleanupCode);
        }
    }

    /// <summary>
    /// Stateless forwarder that passes its four arguments in order to
    /// mainSplit3.fillFileContextMenu and returns that async.
    /// </summary>
    [Serializable]
    internal sealed class FileContextMenuBuilder : OptimizedClosures.FSharpFunc<ItemsControl, FSharpList<Tabbles_decl.ctInDbFormat>, wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal FileContextMenuBuilder()
        {
        }

        public override FSharpAsync<Unit> Invoke(ItemsControl cmToplevel, FSharpList<Tabbles_decl.ctInDbFormat> cts, wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            return mainSplit3.fillFileContextMenu(cmToplevel, cts, fp, uid);
        }

        internal static readonly FileContextMenuBuilder Instance = new FileContextMenuBuilder();
    }

    /// <summary>
    /// Stateless forwarder to mainSplit3.rebuildFilePanel with the arguments in the same order.
    /// </summary>
    [Serializable]
    internal sealed class FileRebuilder : OptimizedClosures.FSharpFunc<Misc.file_panel_rebuild_option, bool, wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>
    {
        internal FileRebuilder()
        {
        }

        public override FSharpAsync<Unit> Invoke(Misc.file_panel_rebuild_option _ricalc_files2, bool _stampa_perc, wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
        {
            return mainSplit3.rebuildFilePanel(_ricalc_files2, _stampa_perc, fp, ctToHighlight);
        }

        internal static readonly FileRebuilder Instance = new FileRebuilder();
    }

    /// <summary>
    /// Two-stage factory: the first five arguments yield a TabbleElementClosure, which then takes
    /// uid and the init data; the declared result is curried, but the closure is a two-argument
    /// optimized function so callers supplying both at once skip the extra step.
    /// </summary>
    [Serializable]
    internal sealed class TabbleElementFactory : OptimizedClosures.FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.labParentsForMoving, Tabbles_decl.what_canvas_to_put_tabble_into, bool, FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>
    {
        internal TabbleElementFactory()
        {
        }

        public override FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>> Invoke(Tabbles_decl.phTabble ak2, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, bool selected, FSharpOption<wnd_file_panel> mfp)
        {
            return new TabbleElementClosure(this, ak2, labParent, wctpti, selected, mfp);
        }

        internal static readonly TabbleElementFactory Instance = new TabbleElementFactory();
    }

    [Serializable]
    internal sealed class TabbleElementClosure : OptimizedClosures.FSharpFunc<Tabbles_decl.userData, Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>
    {
        /// <summary>
        /// Back-reference to the creating factory; Invoke does not read it.
        /// </summary>
        public TabbleElementFactory Factory;
        public Tabbles_decl.phTabble ak2;
        public Tabbles_decl.labParentsForMoving labParent;
        public Tabbles_decl.what_canvas_to_put_tabble_into wctpti;
        public bool selected;
        public FSharpOption<wnd_file_panel> mfp;

        internal TabbleElementClosure(TabbleElementFactory factory, Tabbles_decl.phTabble ak2, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, bool selected, FSharpOption<wnd_file_panel> mfp)
        {
            Factory = factory;
            this.ak2 = ak2;
            this.labParent = labParent;
            this.wctpti = wctpti;
            this.selected = selected;
            this.mfp = mfp;
        }

        /// <summary>
        /// The seven arguments reach uiCreateTabbleElementOfAk in order: the five captured at
        /// construction, then uid and dat.
        /// </summary>
        public override FSharpAsync<TabbleControl> Invoke(Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            return mainSplit3.uiCreateTabbleElementOfAk(ak2, labParent, wctpti, selected, mfp, uid, dat);
        }
    }

    /// <summary>
    /// Stateless forwarder to mainSplit3.file_panel_init for a file panel and user.
    /// </summary>
    [Serializable]
    internal sealed class FilePanelInitializer : OptimizedClosures.FSharpFunc<wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal FilePanelInitializer()
        {
        }

        public override FSharpAsync<Unit> Invoke(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            return mainSplit3.file_panel_init(fp, uid);
        }

        internal static readonly FilePanelInitializer Instance = new FilePanelInitializer();
    }

    /// <summary>
    /// Stateless forwarder to mainSplit4.tagCtsMaybeRecursiveAndCreateRulesAndPopup, with the user
    /// first, then the cts list, then the tag list.
    /// </summary>
    [Serializable]
    internal sealed class TagCtsRulesPopup : OptimizedClosures.FSharpFunc<Tabbles_decl.userData, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.phTag>, FSharpAsync<Unit>>
    {
        internal TagCtsRulesPopup()
        {
        }

        public override FSharpAsync<Unit> Invoke(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.phTag> akStrL)
        {
            return mainSplit4.tagCtsMaybeRecursiveAndCreateRulesAndPopup(uid, cts, akStrL);
        }

        internal static readonly TagCtsRulesPopup Instance = new TagCtsRulesPopup();
    }

    /// <summary>
    /// Stateless forwarder to mainSplit4.showTaggingPopupAux; the bool is passed through as
    /// suppressPopups.
    /// </summary>
    [Serializable]
    internal sealed class TaggingPopupShower : OptimizedClosures.FSharpFunc<Tabbles_decl.appliedRuleGrouped, Misc.onlyShowAddedTags, bool, FSharpAsync<Unit>>
    {
        internal TaggingPopupShower()
        {
        }

        public override FSharpAsync<Unit> Invoke(Tabbles_decl.appliedRuleGrouped arg, Misc.onlyShowAddedTags osa, bool suppressPopups)
        {
            return mainSplit4.showTaggingPopupAux(arg, osa, suppressPopups);
        }

        internal static readonly TaggingPopupShower Instance = new TaggingPopupShower();
    }

    /// <summary>
    /// Stateless forwarder to mainRec.onCtsDroppedOnAtomsOrVicev with cts, tabbles and user in that
    /// order.
    /// </summary>
    [Serializable]
    internal sealed class CtsDropHandler : OptimizedClosures.FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.phTabble>, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal CtsDropHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.phTabble> aks, Tabbles_decl.userData uid)
        {
            return mainRec.onCtsDroppedOnAtomsOrVicev(cts, aks, uid);
        }

        internal static readonly CtsDropHandler Instance = new CtsDropHandler();
    }

    /// <summary>
    /// Stateless forwarder to mainRec.activateSearchDesktop; an empty mPrefillSearch or
    /// ctToHighlight option is passed through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class SearchDesktopActivator : OptimizedClosures.FSharpFunc<FSharpOption<string>, Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin, FSharpOption<Misc.ctToHighlight>, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal SearchDesktopActivator()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<string> mPrefillSearch, Tabbles_decl.logicalTabbleWithInitData ak, Tabbles_decl.TabOrigin groundFloorTabble, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            return mainRec.activateSearchDesktop(mPrefillSearch, ak, groundFloorTabble, ctToHighlight, uid);
        }

        internal static readonly SearchDesktopActivator Instance = new SearchDesktopActivator();
    }

    /// <summary>
    /// Stateless forwarder to mainRec.uiOpenRulesDialog; mRuleToEdit is an option and is passed
    /// through as given.
    /// </summary>
    [Serializable]
    internal sealed class RulesDialogOpener2 : OptimizedClosures.FSharpFunc<FSharpOption<Tabbles_decl.logicalRule>, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal RulesDialogOpener2()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<Tabbles_decl.logicalRule> mRuleToEdit, Tabbles_decl.userData uid)
        {
            return mainRec.uiOpenRulesDialog(mRuleToEdit, uid);
        }

        internal static readonly RulesDialogOpener2 Instance = new RulesDialogOpener2();
    }

    /// <summary>
    /// Captures an Application and, when given a handler, subscribes it to
    /// DispatcherUnhandledException; UnhandledExceptionUnhook is its counterpart on the same event.
    /// </summary>
    [Serializable]
    internal sealed class UnhandledExceptionHook : FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit>
    {
        public Application eventTarget;

        internal UnhandledExceptionHook(Application eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DispatcherUnhandledExceptionEventHandler eventDelegate)
        {
            // Each call adds one more subscription, so hooking the same delegate twice makes it
            // run twice per exception.
            eventTarget.DispatcherUnhandledException += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Counterpart of UnhandledExceptionHook that removes a handler from the captured Application's
    /// DispatcherUnhandledException.
    /// </summary>
    [Serializable]
    internal sealed class UnhandledExceptionUnhook : FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit>
    {
        public Application eventTarget;

        internal UnhandledExceptionUnhook(Application eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DispatcherUnhandledExceptionEventHandler eventDelegate)
        {
            // Removal matches by delegate equality, so it must receive a delegate equal to one
            // that was added; otherwise the subscription stays.
            eventTarget.DispatcherUnhandledException -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# handler so that its Invoke method can be bound as a
    /// DispatcherUnhandledExceptionEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class DispatcherHandlerAdapter
    {
        public FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback;

        public DispatcherHandlerAdapter(FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // InvokeFast applies sender and e together, taking the optimized two-argument path
            // when callback supports it and otherwise applying sender then e in turn.
            FSharpFunc<object, DispatcherUnhandledExceptionEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Converts a curried F# callback into the WPF delegate type that UnhandledExceptionHook and
    /// UnhandledExceptionUnhook take.
    /// </summary>
    [Serializable]
    internal sealed class DispatcherHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>>, DispatcherUnhandledExceptionEventHandler>
    {
        internal DispatcherHandlerFactory()
        {
        }

        public override DispatcherUnhandledExceptionEventHandler Invoke(FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback)
        {
            // A new adapter is made on every call, and delegate equality compares the target
            // object, so two calls with the same callback give unequal delegates and one cannot
            // unsubscribe the other.
            return new DispatcherUnhandledExceptionEventHandler(new DispatcherHandlerAdapter(callback).Invoke);
        }

        internal static readonly DispatcherHandlerFactory Instance = new DispatcherHandlerFactory();
    }

    [Serializable]
    internal sealed partial class EmptyAsyncActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Takes no arguments, so instances carry no captured state.
        /// </summary>
        internal EmptyAsyncActivation()
        {
        }
    }
}
