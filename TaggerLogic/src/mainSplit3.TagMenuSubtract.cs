/*
 * Handles the menu command that adds alias tabbles to a file panel's address bar, and defines
 * small function objects used around tabble menus. The click handler builds a delayed
 * TabbleAddWorkflow and starts it immediately through
 * Misc.catchAsyncExcAndShowCrashExceptCanceled. The workflow closes the menu's quick dialog, adds
 * the tabbles when a panel is present, and then runs the supplied cleanup function. The other
 * types are building blocks: predicates over a panel's active tabbles, adapters that add or remove
 * a MenuItem Click handler, a factory that turns curried callbacks into RoutedEventHandler
 * delegates, and async steps that bind one unit computation to the next or complete at once with
 * unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    /// Add tabbles to address bar
    internal sealed partial class TabbleAddWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Builds the workflow body and then appends the cleanup step. It runs only when the Delay
        /// in TabbleAddClickHandler.Invoke is started, so all these side effects happen at start
        /// time and not when the handler is built.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The quick dialog is closed first, on both branches, so it is gone even when no panel
            // is available.
            closeQuickDialogOfMenu(MenuKind, null);
            FSharpAsync<Unit> body;
            // An F# None option is represented as null, so this branch is the no-panel case.
            if (FilePanel == null)
            {
                // Reports the missing panel through fail2 and then continues with an empty async,
                // so the cleanup step below still runs.
                Tabbles_decl.fail2<Unit>("vb0b9bn");
                body = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                wnd_file_panel fp = FilePanel.Value;
                // Only builds the address-bar computation. It takes the alias list, the panel and
                // the user data, plus the search activation and combo creation callbacks.
                FSharpAsync<Unit> addTabbles = mainSplit2.addTabblesToAddressBarWithMinus<Misc.ctToHighlight>(akas, fp, uid, ActivateSearchFunc.Instance, CreateComboSearchFunc.Instance);
                // Binds the address-bar computation to TabbleAddressBarHolderC.Instance, which
                // handles its result.
                body = AsyncPrimitives.MakeAsync<Unit>(new BindAsync3(addTabbles, TabbleAddressBarHolderC.Instance));
            }
            // Wrapping cleanupCode in Delay keeps it from running while the workflow is being
            // built. It runs only when the sequence reaches it.
            FSharpAsync<Unit> cleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CleanupDelayStep(cleanupCode));
            // Runs the body first and then the cleanup. Cleanup therefore comes after the
            // address-bar work on the panel path, and after the fail2 report on the no-panel path.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync3(body, new ReturnComputation9(cleanup)));
        }
    }

    /// Add tabbles to address bar
    [Serializable]
    internal sealed class TabbleAddClickHandler
    {
        /// <summary>
        /// User data handed unchanged to addTabblesToAddressBarWithMinus.
        /// </summary>
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Alias entries whose tabbles are added. The list is forwarded as is, without filtering.
        /// </summary>
        public FSharpList<Misc.AkaEntry> akas;
        /// <summary>
        /// Tells closeQuickDialogOfMenu which menu's dialog to close.
        /// </summary>
        public Misc.tabble_menu_kind MenuKind;
        /// <summary>
        /// Target panel. When it is None, the workflow reports a failure instead of adding
        /// anything.
        /// </summary>
        public FSharpOption<wnd_file_panel> FilePanel;
        /// <summary>
        /// Run after the body on both branches.
        /// </summary>
        public FSharpFunc<Unit, Unit> cleanupCode;

        /// <summary>
        /// The parameters tkm and mfp2 are stored as MenuKind and FilePanel.
        /// </summary>
        public TabbleAddClickHandler(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = tkm;
            this.FilePanel = mfp2;
            this.cleanupCode = cleanupCode;
        }

        /// <summary>
        /// Matches the RoutedEventHandler signature. The sender and event arguments are ignored,
        /// and every click starts a new workflow built from the same captured fields.
        /// </summary>
        internal void Invoke(object x, RoutedEventArgs ea)
        {
            // Delay defers the whole workflow, including the closeQuickDialogOfMenu call and the panel check, until
            // it is started on the next line.
            FSharpAsync<Unit> workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TabbleAddWorkflow(uid, akas, MenuKind, FilePanel, cleanupCode));
            // StartImmediate runs the workflow on the calling thread, normally the UI thread,
            // until its first asynchronous wait. A null cancellation option means the default
            // token is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(workflow), null);
        }
    }

    /// <summary>
    /// Matches an active tabble whose at_ak equals the alias entry's Tabble.
    /// </summary>
    [Serializable]
    internal sealed class MatchesAkaTabble2 : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
        public Misc.AkaEntry TargetAlias;

        internal MatchesAkaTabble2(Misc.AkaEntry aka)
        {
            this.TargetAlias = aka;
        }

        /// <summary>
        /// Takes the current tabble of the active tabble and compares it with the alias's Tabble
        /// using F# generic structural equality, not reference equality.
        /// </summary>
        public override bool Invoke(Tabbles_decl.activeTabbleAndData at2)
        {
            Tabbles_decl.phTabble atAk = at2.atdAt.CurrentTab;
            Tabbles_decl.phTabble akaTabble = TargetAlias.Tabble;
            return atAk.Equals(akaTabble, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class AkaInPanelPredicate : FSharpFunc<Misc.AkaEntry, bool>
    {
        public wnd_file_panel Panel;

        /// <summary>
        /// Captures the panel whose active tabbles are searched on each call.
        /// </summary>
        internal AkaInPanelPredicate(wnd_file_panel fp)
        {
            this.Panel = fp;
        }

        /// <summary>
        /// Returns true as soon as any entry in Panel.ats matches the alias. If ats is empty, the
        /// result is false.
        /// </summary>
        public override bool Invoke(Misc.AkaEntry aka)
        {
            return SeqModule.Exists<Tabbles_decl.activeTabbleAndData>(new MatchesAkaTabble2(aka), Panel.ats);
        }
    }

    [Serializable]
    internal sealed class MenuItemClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem ClickTarget;

        internal MenuItemClickAdder(MenuItem mi)
        {
            this.ClickTarget = mi;
        }

        /// <summary>
        /// Subscribes the given delegate to the captured MenuItem's Click event. The F# unit result
        /// is returned as null.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ClickTarget.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuItemClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem ClickTarget;

        internal MenuItemClickRemover(MenuItem mi)
        {
            this.ClickTarget = mi;
        }

        /// <summary>
        /// Unsubscribes from Click. WPF removes a handler only when it receives the same delegate
        /// instance that was added, so a newly built delegate removes nothing.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ClickTarget.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class RoutedCallbackInvoker3
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedCallbackInvoker3(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Calls the curried callback with the sender and the event arguments in a single
        /// InvokeFast call, instead of applying them one at a time.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory6 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory6()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a new invoker and returns a new delegate. To unsubscribe
        /// later, the caller must keep the delegate returned here.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedCallbackInvoker3(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactory6 Instance = new RoutedEventHandlerFactory6();
    }

    [Serializable]
    internal sealed class FolderParentPredicate : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
        public Tabbles_decl.logicalFolderShortcut FolderShortcut;

        internal FolderParentPredicate(Tabbles_decl.logicalFolderShortcut akFo)
        {
            this.FolderShortcut = akFo;
        }

        /// <summary>
        /// Delegates the parent test to Misc.folderTabbleIsParentOfTabble, passing the captured
        /// folder shortcut and the active tabble's current tab.
        /// </summary>
        public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
        {
            return Misc.folderTabbleIsParentOfTabble(FolderShortcut, at.atdAt.CurrentTab);
        }
    }

    [Serializable]
    internal sealed class CompleteUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompleteUnitContinuation()
        {
        }

        /// <summary>
        /// Completes the activation at once with unit. Nothing is awaited.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompleteUnitContinuation Instance = new CompleteUnitContinuation();
    }

    [Serializable]
    internal sealed class UnitAsyncProducer : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncProducer()
        {
        }

        /// <summary>
        /// Returns an async that finishes immediately with unit. It is used as the final binder
        /// after the selection refresh.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitContinuation.Instance);
        }

        internal static readonly UnitAsyncProducer Instance = new UnitAsyncProducer();
    }

    [Serializable]
    internal sealed class BindFirstAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindFirstAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation and passes its unit result to binder. The activation carries
        /// cancellation and exception continuations through the bind.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class ClearSelectionRefreshAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel Panel;

        internal ClearSelectionRefreshAsync(wnd_file_panel fp)
        {
            this.Panel = fp;
        }

        /// <summary>
        /// Clears the panel's selection before the refresh starts. The refresh is then given an
        /// empty selection list and false, so the displayed state matches the cleared list.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg13)
        {
            Panel.sas = FSharpList<TabbleSelection>.Empty;
            FSharpAsync<Unit> refresh = MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(FSharpList<TabbleSelection>.Empty, false, Panel);
            // Runs the refresh and then ends with an immediate unit return.
            return AsyncPrimitives.MakeAsync<Unit>(new BindFirstAsync(refresh, UnitAsyncProducer.Instance));
        }
    }

    [Serializable]
    internal sealed class BindSecondAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindSecondAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Same bind shape as BindFirstAsync: computation first, then binder applied to its
            // unit result.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CompleteUnitContinuationB : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompleteUnitContinuationB()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes immediately with unit, the same as CompleteUnitContinuation.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompleteUnitContinuationB Instance = new CompleteUnitContinuationB();
    }

    [Serializable]
    internal sealed class UnitAsyncProducerB : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncProducerB()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg15)
        {
            // Produces an async that completes with unit at once, through
            // CompleteUnitContinuationB.
            return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitContinuationB.Instance);
        }

        internal static readonly UnitAsyncProducerB Instance = new UnitAsyncProducerB();
    }

    [Serializable]
    internal sealed class BindThirdAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindThirdAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Binds computation to binder in the same way as the other Bind classes.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CompleteUnitContinuationC : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompleteUnitContinuationC()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes the activation immediately with unit.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompleteUnitContinuationC Instance = new CompleteUnitContinuationC();
    }

    [Serializable]
    internal sealed class UnitAsyncProducerC : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncProducerC()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg16)
        {
            // Returns an immediately completing unit async built on CompleteUnitContinuationC.
            return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitContinuationC.Instance);
        }

        internal static readonly UnitAsyncProducerC Instance = new UnitAsyncProducerC();
    }

    [Serializable]
    internal sealed class BindFourthAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindFourthAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation, then continues with binder.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class AkaTabbleSelector : FSharpFunc<Misc.AkaEntry, Tabbles_decl.phTabble>
    {
        internal AkaTabbleSelector()
        {
        }

        /// <summary>
        /// Projects an alias entry to its tabble, so alias lists can be mapped to tabble lists.
        /// </summary>
        public override Tabbles_decl.phTabble Invoke(Misc.AkaEntry aka)
        {
            return aka.Tabble;
        }

        internal static readonly AkaTabbleSelector Instance = new AkaTabbleSelector();
    }

    [Serializable]
    internal sealed class CompleteUnitContinuationD : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompleteUnitContinuationD()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes immediately with unit.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompleteUnitContinuationD Instance = new CompleteUnitContinuationD();
    }

    [Serializable]
    internal sealed class UnitAsyncProducerD : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncProducerD()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg17)
        {
            // Returns an async that completes at once through CompleteUnitContinuationD.
            return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitContinuationD.Instance);
        }

        internal static readonly UnitAsyncProducerD Instance = new UnitAsyncProducerD();
    }

    [Serializable]
    internal sealed class BindFifthAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindFifthAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation, then hands its unit result to binder.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CleanupDelayWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The cleanup function held by this wrapper.
        /// </summary>
        public FSharpFunc<Unit, Unit> cleanupCode;

        internal CleanupDelayWrapper(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }
    }
}
