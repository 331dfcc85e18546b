/*
 * Builds one tabble entry for the quick dialog as a chain of F# async steps, each one a function
 * object that holds the values the next step needs. LowMemoryTabbleStep awaits an element for the
 * tabble. FolderNameStep then works out the readable name and awaits Tabbles_decl.disp().
 * TabbleCreationStep builds and initializes a ucTabbleTree. TabbleSetupStep places the element in
 * the tree's icon border, attaches mouse handlers, and then runs the stop check followed by
 * AddRecentItemAsync. The small bind classes pass a computation and a continuation to
 * AsyncPrimitives.Bind, so no step starts until the previous computation has produced its value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class BindAsyncStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Only stores the first computation and its continuation; nothing runs until Invoke
        /// receives an activation.
        /// </summary>
        internal BindAsyncStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation in ctxt and, when it completes with unit, runs the async returned by
        /// binder in the same context. If computation throws or is cancelled, binder is never
        /// called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class TabbleSetupStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Its result is awaited before AddRecentItemAsync runs; it is invoked once per setup, with
        /// null standing for unit.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public ListView lv_recenti;
        public Panel wp_tabbles;
        public uc_quick_tabble_selector ts;
        /// <summary>
        /// Whether the user has typed anything; this step only forwards it to AddRecentItemAsync.
        /// </summary>
        public bool ho_digitato_qualcosa;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arm;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Position forwarded unchanged to AddRecentItemAsync.
        /// </summary>
        public int indice;
        public Tabbles_decl.phTabble ak;
        public Tabbles_decl.initTabbleElementData dat;
        /// <summary>
        /// The element produced by uiCreateTabbleNucleusForLowMemoryOfAk, which becomes the child
        /// of kit.border_icon.
        /// </summary>
        public FrameworkElement ball;
        public string tname;
        /// <summary>
        /// The ucTabbleTree built by TabbleCreationStep; this step wires it up but does not create
        /// it.
        /// </summary>
        public ucTabbleTree kit;

        internal TabbleSetupStep(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ListView lv_recenti, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, Tabbles_decl.userData uid, int indice, Tabbles_decl.phTabble ak, Tabbles_decl.initTabbleElementData dat, FrameworkElement ball, string tname, ucTabbleTree kit)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.lv_recenti = lv_recenti;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.uid = uid;
            this.indice = indice;
            this.ak = ak;
            this.dat = dat;
            this.ball = ball;
            this.tname = tname;
            this.kit = kit;
        }

        /// <summary>
        /// Runs when the delayed async starts, not when the step is built. Decorator.Child holds a
        /// single element, so setting it replaces any child border_icon already had.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            ((Decorator)kit.border_icon).Child = (UIElement)ball;

            // CreateEvent builds an event object from an add function, a remove function and a
            // factory that turns a handler function into a MouseButtonEventHandler. AddHandler
            // then registers through the add function bound to kit.border_icon.
            var iconEvent = (IDelegateEvent<MouseButtonEventHandler>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                new MouseLeftDownAdder(kit.border_icon),
                new MouseLeftDownRemover(kit.border_icon),
                LeftButtonHandlerFactory2.Instance);
            // Clicks on the icon go to TabbleItemClickHandler, which captures the recent list,
            // window, user data, tabble, init data and kit. Each setup run registers a new
            // handler, and none is removed here.
            iconEvent.AddHandler(new MouseButtonEventHandler(new TabbleItemClickHandler(lv_recenti, dialog_win, uid, ak, dat, kit).Invoke));

            Border itemBorder = kit.border_item;
            var itemEvent = (IDelegateEvent<MouseButtonEventHandler>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                new MouseLeftDownAdder(itemBorder),
                new MouseLeftDownRemover(itemBorder),
                LeftButtonHandlerFactory2.Instance);
            // Clicks on kit.border_item go to TabbleClickHandler2. That handler gets the tabble
            // panel, selector, arrange mode and readable name instead of the recent list and
            // window.
            itemEvent.AddHandler(new MouseButtonEventHandler(new TabbleClickHandler2(wp_tabbles, ts, arm, uid, ak, dat, tname, kit).Invoke));

            // Both handlers are attached before this computation runs, so they stay in place even
            // if the chain stops here.
            FSharpAsync<Unit> stopIfNoLongerAllowed = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick.Invoke(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> addRecent = new AddRecentItemAsync(lv_recenti, ho_digitato_qualcosa, indice, kit);
            // AddRecentItemAsync runs only after stopIfNoLongerAllowed completes normally. If that
            // computation throws or is cancelled, lv_recenti is not updated by this chain.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep3(stopIfNoLongerAllowed, addRecent));
        }
    }

    /// <summary>
    /// A continuation that ignores its unit argument and returns the computation it was built with,
    /// so a Bind can continue into an async that was prepared in advance.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationStep3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputationStep3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Returns the same instance on every call; because setup is built with Delay, its body
            // still runs again each time it is started.
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then the async chosen by part2. TabbleCreationStep uses it to run an
    /// empty Zero step followed by the delayed setup.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceAsyncStep2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Receives the element (ball) and the readable name, then builds the tree control for the
    /// dialog.
    /// </summary>
    [Serializable]
    internal sealed class TabbleCreationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public ListView lv_recenti;
        public Panel wp_tabbles;
        public uc_quick_tabble_selector ts;
        public bool ho_digitato_qualcosa;
        public string pat;
        public Misc.matching_criterion mc;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arm;
        public Tabbles_decl.userData uid;
        public FSharpList<ucTabbleTree> kitsInAtb;
        public int indice;
        public Tabbles_decl.phTabble ak;
        public Tabbles_decl.initTabbleElementData dat;
        public FrameworkElement ball;
        public string tname;

        internal TabbleCreationStep(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ListView lv_recenti, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat, Misc.matching_criterion mc, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, Tabbles_decl.userData uid, FSharpList<ucTabbleTree> kitsInAtb, int indice, Tabbles_decl.phTabble ak, Tabbles_decl.initTabbleElementData dat, FrameworkElement ball, string tname)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.lv_recenti = lv_recenti;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
            this.mc = mc;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.uid = uid;
            this.kitsInAtb = kitsInAtb;
            this.indice = indice;
            this.ak = ak;
            this.dat = dat;
            this.ball = ball;
            this.tname = tname;
        }

        /// <summary>
        /// Called as the continuation after Tabbles_decl.disp() completes. The kit is created,
        /// initialized and marked during this call, before the returned async starts; the handler
        /// wiring waits for that async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Built for the dialog canvas, with LpNotAvailable as its labParentsForMoving value,
            // using the name computed in FolderNameStep.
            var kit = new ucTabbleTree(tname, ak, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Tabbles_decl.labParentsForMoving.LpNotAvailable, dat);
            MiscAfterDb.initUcTabbleTree(kit);
            // kitsInAtb is only passed through here, so the helper can set this kit's state from
            // that list.
            Misc.attivaODisattivaKitASecondaSeEInAtb(kit, kitsInAtb);

            if (ho_digitato_qualcosa)
            {
                // pat is wrapped in Some and applied with mc to kit.tbl only when
                // ho_digitato_qualcosa is true. For example, with ho_digitato_qualcosa false and
                // pat "ab", the call is skipped and pat is ignored.
                MiscBeforeDb.setBoldTextInTextblockIfPresent(kit.tbl, FSharpOption<string>.Some(pat), mc);
            }
            // Zero completes at once with unit, so sequencing it first adds no wait before setup.
            FSharpAsync<Unit> highlightDone = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Delay postpones TabbleSetupStep.Invoke until this async is run, so the icon child
            // and handlers are set only when the chain actually executes.
            FSharpAsync<Unit> setup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new TabbleSetupStep(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, lv_recenti, wp_tabbles, ts, ho_digitato_qualcosa, dialog_win, arm, uid, indice, ak, dat, ball, tname, kit));
            FSharpFunc<Unit, FSharpAsync<Unit>> then = new ReturnComputationStep3(setup);
            // Equivalent to running highlightDone and then setup, in that order.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsyncStep2(highlightDone, then));
        }
    }

    /// <summary>
    /// Binds the completion of Tabbles_decl.disp() to TabbleCreationStep.
    /// </summary>
    [Serializable]
    internal sealed class DispatchBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DispatchBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Receives the FrameworkElement produced by the low-memory nucleus call and forwards it as
    /// ball.
    /// </summary>
    [Serializable]
    internal sealed class FolderNameStep : FSharpFunc<FrameworkElement, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public ListView lv_recenti;
        public Panel wp_tabbles;
        public uc_quick_tabble_selector ts;
        public bool ho_digitato_qualcosa;
        public string pat;
        public Misc.matching_criterion mc;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arm;
        public Tabbles_decl.userData uid;
        public FSharpList<ucTabbleTree> kitsInAtb;
        public int indice;
        public Tabbles_decl.phTabble ak;
        public Tabbles_decl.initTabbleElementData dat;

        internal FolderNameStep(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ListView lv_recenti, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat, Misc.matching_criterion mc, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, Tabbles_decl.userData uid, FSharpList<ucTabbleTree> kitsInAtb, int indice, Tabbles_decl.phTabble ak, Tabbles_decl.initTabbleElementData dat)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.lv_recenti = lv_recenti;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
            this.mc = mc;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.uid = uid;
            this.kitsInAtb = kitsInAtb;
            this.indice = indice;
            this.ak = ak;
            this.dat = dat;
        }

        public override FSharpAsync<Unit> Invoke(FrameworkElement ball)
        {
            // Uses the readable-name variant of whatNameForFolderTabble. The name is computed once
            // here and shared by the tree constructor and TabbleClickHandler2.
            string tname = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, ak);
            // Everything in TabbleCreationStep runs only after this computation completes
            // normally.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> create = new TabbleCreationStep(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, lv_recenti, wp_tabbles, ts, ho_digitato_qualcosa, pat, mc, dialog_win, arm, uid, kitsInAtb, indice, ak, dat, ball, tname);
            return AsyncPrimitives.MakeAsync<Unit>(new DispatchBindStep(dispatch, create));
        }
    }

    /// <summary>
    /// Has the same shape as the unit binds, except that its computation yields a FrameworkElement,
    /// which Bind passes to the binder as its argument.
    /// </summary>
    [Serializable]
    internal sealed class ElementBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FrameworkElement> computation;
        public FSharpFunc<FrameworkElement, FSharpAsync<Unit>> binder;

        internal ElementBindStep(FSharpAsync<FrameworkElement> computation, FSharpFunc<FrameworkElement, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FrameworkElement>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Starts the chain by unpacking lti and requesting the tabble's element.
    /// </summary>
    [Serializable]
    internal sealed class LowMemoryTabbleStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public ListView lv_recenti;
        public Panel wp_tabbles;
        public uc_quick_tabble_selector ts;
        public bool ho_digitato_qualcosa;
        public string pat;
        public Misc.matching_criterion mc;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arm;
        public Tabbles_decl.userData uid;
        public FSharpList<ucTabbleTree> kitsInAtb;
        public int indice;
        public Tabbles_decl.logicalTabbleWithInitData lti;

        internal LowMemoryTabbleStep(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ListView lv_recenti, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat, Misc.matching_criterion mc, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, Tabbles_decl.userData uid, FSharpList<ucTabbleTree> kitsInAtb, int indice, Tabbles_decl.logicalTabbleWithInitData lti)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.lv_recenti = lv_recenti;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
            this.mc = mc;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.uid = uid;
            this.kitsInAtb = kitsInAtb;
            this.indice = indice;
            this.lti = lti;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // From here on, ltiLt and ltiDat travel separately as ak and dat, and every later step
            // captures both.
            Tabbles_decl.phTabble ak = lti.ltiLt;
            Tabbles_decl.initTabbleElementData dat = lti.ltiDat;
            // Yields the FrameworkElement that later becomes the icon child in TabbleSetupStep.
            FSharpAsync<FrameworkElement> nucleus = mainSplit2.uiCreateTabbleNucleusForLowMemoryOfAk(ak, uid, dat);
            FSharpFunc<FrameworkElement, FSharpAsync<Unit>> withBall = new FolderNameStep(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, lv_recenti, wp_tabbles, ts, ho_digitato_qualcosa, pat, mc, dialog_win, arm, uid, kitsInAtb, indice, ak, dat);
            // FolderNameStep receives the element only after nucleus completes; a failure in
            // nucleus stops the chain before any kit is built.
            return AsyncPrimitives.MakeAsync<Unit>(new ElementBindStep(nucleus, withBall));
        }
    }

    /// <summary>
    /// Same unit-to-unit bind as DispatchBindStep and SequenceAsyncStep2: computation first, then
    /// binder in the same context.
    /// </summary>
    [Serializable]
    internal sealed class ContinuationBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ContinuationBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class QuickDialogRunner : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same captured values as LowMemoryTabbleStep, from the stop-check function
        /// through lti, which identifies the tabble to build.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public ListView lv_recenti;
        public Panel wp_tabbles;
        public uc_quick_tabble_selector ts;
        public bool ho_digitato_qualcosa;
        public string pat;
        public Misc.matching_criterion mc;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arm;
        public Tabbles_decl.userData uid;
        public FSharpList<ucTabbleTree> kitsInAtb;
        public int indice;
        public Tabbles_decl.logicalTabbleWithInitData lti;
    }
}
