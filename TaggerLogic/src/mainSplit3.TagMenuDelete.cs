/*
 * Builds the function objects behind tabble context-menu items for pasting and deleting. Click
 * handlers start F# async workflows on the calling thread through StartImmediate, wrapped in
 * catchAsyncExcAndShowCrashExceptCanceled. The paste path runs PasteWithMenuKind inside a
 * try/finally, so cleanupCode runs after it returns, throws or is cancelled. The delete path
 * closes the menu's quick dialog, maps the chosen akas to their tabbles and hands them to mainRec
 * for deletion with confirmation. It then chains Tabbles_decl.disp and cleanupCode with Bind, so
 * those steps run only after the deletion completes normally. The remaining classes are Click
 * add/remove pairs, forwarders that turn curried callbacks into RoutedEventHandler delegates, and
 * bind steps.
 */
using Db;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using PdfiumViewer;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Collections;
using static Microsoft.VisualBasic.Conversion;
using static Misc;
using TaggerLibCSharp;
using static Tabbles_decl.userData;
using AkaEntry = Misc.AkaEntry;
using TabbleSelection = TaggerLibCSharp.TabbleSelection;

public static partial class mainSplit3
{
    internal sealed partial class AsyncCompensationHolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stores the body and the compensation; nothing runs until Invoke is called with an
        /// activation context.
        /// </summary>
        [DebuggerNonUserCode]
        internal AsyncCompensationHolder(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// TryFinally invokes compensation after computation ends, whether it returned, threw or
        /// was cancelled; an exception from computation still propagates once compensation has run.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryFinally((ctxt), (computation), (compensation));
        }
    }

    /// <summary>
    /// Runs the paste workflow for the menu kind and then always runs cleanupCode afterwards.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class TabblePasteWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public FSharpList<AkaEntry> akas;

        public tabble_menu_kind MenuKind;

        public FSharpOption<wnd_file_panel> FilePanel;

        /// <summary>
        /// Handed to CleanupRunner, which Invoke installs as the finally step of the paste.
        /// </summary>
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal TabblePasteWorkflow(Tabbles_decl.userData uid, FSharpList<AkaEntry> akas, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = tkm;
            this.FilePanel = mfp2;
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay keeps PasteWithMenuKind from doing any work until the returned async is run,
            // so each run starts the paste afresh.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PasteWithMenuKind(uid, akas, MenuKind, FilePanel));
            FSharpFunc<Unit, Unit> compensation = new CleanupRunner(cleanupCode);
            // MakeAsync turns the try/finally holder into an async, tying the compensation to this
            // one run of the paste.
            return AsyncPrimitives.MakeAsync<Unit>((new AsyncCompensationHolder((computation), (compensation))));
        }
    }

    /// <summary>
    /// Holds the values captured for one paste menu item; Invoke has the RoutedEventHandler
    /// signature, so it can serve as a Click handler.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [CompilerGenerated]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class TabblePasteClickHandler
    {
        public Tabbles_decl.userData uid;

        public FSharpList<AkaEntry> akas;

        public tabble_menu_kind MenuKind;

        public FSharpOption<wnd_file_panel> FilePanel;

        public FSharpFunc<Unit, Unit> cleanupCode;

        public TabblePasteClickHandler(Tabbles_decl.userData uid, FSharpList<AkaEntry> akas, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = tkm;
            this.FilePanel = mfp2;
            this.cleanupCode = cleanupCode;
        }

        internal void Invoke(object x, RoutedEventArgs ea)
        {
            // The outer Delay makes TabblePasteWorkflow.Invoke, and so a new try/finally pair, be
            // built on each click rather than once.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TabblePasteWorkflow(uid, akas, MenuKind, FilePanel, cleanupCode));
            // StartImmediate runs the workflow on the thread raising the click until its first
            // asynchronous wait; null means no cancellation token is supplied, so the default one
            // is used.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Function object that adds a given handler to the captured MenuItem's Click event; with
    /// MenuItemClickDetacher it gives the add and remove functions for that event.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MenuItemClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem MenuItem;

        [DebuggerNonUserCode]
        internal MenuItemClickAttacher(MenuItem mi)
        {
            this.MenuItem = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            MenuItem.Click += eventDelegate;
            // Unit is represented by null in compiled F#, so null is the unit result.
            return null;
        }
    }

    /// <summary>
    /// Counterpart of MenuItemClickAttacher; removing a delegate that was never added leaves the
    /// Click event unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MenuItemClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem MenuItem;

        [DebuggerNonUserCode]
        internal MenuItemClickDetacher(MenuItem mi)
        {
            this.MenuItem = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            MenuItem.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried two-argument F# function to the (sender, args) shape a RoutedEventHandler
    /// needs.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [CompilerGenerated]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class CallbackForwarder2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackForwarder2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the function object supports it,
            // instead of applying them one at a time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless, so the single Instance is shared. Each call wraps a new CallbackForwarder2, so
    /// two handlers made from the same callback are distinct delegates, and removing one does not
    /// remove the other.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RoutedEventHandlerFactory7 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory7()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackForwarder2(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactory7 Instance = new RoutedEventHandlerFactory7();
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AkaToTabbleSelector : FSharpFunc<AkaEntry, Tabbles_decl.phTabble>
    {
        [DebuggerNonUserCode]
        internal AkaToTabbleSelector()
        {
        }

        /// <summary>
        /// Maps an aka entry to the tabble stored in its Tabble field; several akas of one tabble
        /// give that tabble several times.
        /// </summary>
        public override Tabbles_decl.phTabble Invoke(AkaEntry aka)
        {
            return aka.Tabble;
        }

        /// <summary>
        /// Stateless, so one shared instance serves every ListModule.Map call.
        /// </summary>
        internal static readonly AkaToTabbleSelector Instance = new AkaToTabbleSelector();
    }

    /// <summary>
    /// Clears the source selections of the file panel, when one is given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ClearPanelSourcesAction : FSharpFunc<Unit, Unit>
    {
        public FSharpOption<wnd_file_panel> Panel;

        [DebuggerNonUserCode]
        internal ClearPanelSourcesAction(FSharpOption<wnd_file_panel> mfp2)
        {
            this.Panel = mfp2;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // FSharpOption None is represented as null, so with no panel this is a no-op.
            if (Panel == null)
            {
                return null;
            }

            // Assigns a new empty list instead of changing the old one. Example: a panel whose sas
            // held two selections ends with none.
            Panel.Value.sas = FSharpList<TabbleSelection>.Empty;
            return null;
        }
    }

    /// <summary>
    /// Binder that runs after Tabbles_decl.disp: calls cleanupCode synchronously, then returns
    /// Zero, an async that completes at once with unit.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RunCleanupAndZeroAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal RunCleanupAndZeroAsync(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg30)
        {
            // Reached only if the bound computation before it completed normally, since Bind does
            // not call its binder on exception or cancellation.
            cleanupCode.Invoke(null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body that runs computation, passes its unit result to binder, and continues with the
    /// async that binder returns.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class BindAsyncActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind((ctxt), (computation), (binder));
        }
    }

    /// <summary>
    /// Step that follows the deletion async: awaits Tabbles_decl.disp, then runs cleanupCode
    /// through RunCleanupAndZeroAsync.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DisposeThenCleanupAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal DisposeThenCleanupAsync2(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg29)
        {
            // disp is called when this binder runs, after the deletion has finished, not when
            // DeleteTabblesAsync.Invoke builds the chain.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RunCleanupAndZeroAsync(cleanupCode);
            return AsyncPrimitives.MakeAsync<Unit>((new BindAsyncActivation((computation), (binder))));
        }
    }

    /// <summary>
    /// Same bind shape as BindAsyncActivation; DeleteTabblesAsync uses it to join the deletion to
    /// its follow-up step.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class BindAsyncReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncReturn(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind((ctxt), (computation), (binder));
        }
    }

    /// <summary>
    /// Body of the delete workflow; DeleteTabblesClickHandler creates one per click from its own
    /// fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DeleteTabblesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public FSharpList<AkaEntry> akas;

        public tabble_menu_kind MenuKind;

        public FSharpOption<wnd_file_panel> FilePanel;

        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal DeleteTabblesAsync(Tabbles_decl.userData uid, FSharpList<AkaEntry> akas, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = tkm;
            this.FilePanel = mfp2;
            this.cleanupCode = cleanupCode;
        }

        /// <summary>
        /// This runs when the delayed async starts, so closeQuickDialogOfMenu is called before any confirmation is
        /// shown, even if the user then declines.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            closeQuickDialogOfMenu(MenuKind, null);
            // One tabble per aka, in the same order. If two akas name the same tabble, that tabble
            // appears twice in the list passed on; an empty akas list gives an empty tabble list.
            FSharpList<Tabbles_decl.phTabble> tabbles = ListModule.Map<AkaEntry, Tabbles_decl.phTabble>(AkaToTabbleSelector.Instance, akas);
            // Passed to the deletion call so it can clear the panel's source selections; nothing
            // is cleared at this point.
            FSharpFunc<Unit, Unit> clearSources = new ClearPanelSourcesAction(FilePanel);
            // FilePanel and uid are passed through unchanged; the returned async is run by the
            // bind below.
            FSharpAsync<Unit> deletion = mainRec.deleteTabblesWithConfirmationAndUpdatePanels(FilePanel, (clearSources), (tabbles), uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> afterDelete = new DisposeThenCleanupAsync2(cleanupCode);
            // Bind runs the deletion, then disp, then cleanupCode. If the deletion throws or is
            // cancelled, neither follow-up runs and the exception reaches the wrapper the click
            // handler added.
            return AsyncPrimitives.MakeAsync<Unit>((new BindAsyncReturn((deletion), (afterDelete))));
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [CompilerGenerated]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class DeleteTabblesClickHandler
    {
        public Tabbles_decl.userData uid;

        public FSharpList<AkaEntry> akas;

        public tabble_menu_kind MenuKind;

        public FSharpOption<wnd_file_panel> FilePanel;

        public FSharpFunc<Unit, Unit> cleanupCode;

        public DeleteTabblesClickHandler(Tabbles_decl.userData uid, FSharpList<AkaEntry> akas, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = tkm;
            this.FilePanel = mfp2;
            this.cleanupCode = cleanupCode;
        }

        internal void Invoke(object x, RoutedEventArgs ea)
        {
            // Delay means DeleteTabblesAsync.Invoke, including the closeQuickDialogOfMenu call, runs only once
            // StartImmediate starts it.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DeleteTabblesAsync(uid, akas, MenuKind, FilePanel, cleanupCode));
            // Same start pattern as the paste handler: the work runs on the clicking thread until
            // its first wait, with the default cancellation token.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// A second add function for a MenuItem's Click event, behaving like MenuItemClickAttacher.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MenuItemClickAdder2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem MenuItem;

        [DebuggerNonUserCode]
        internal MenuItemClickAdder2(MenuItem mi)
        {
            this.MenuItem = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            MenuItem.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove counterpart of MenuItemClickAdder2, behaving like MenuItemClickDetacher.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MenuItemClickRemover2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem MenuItem;

        [DebuggerNonUserCode]
        internal MenuItemClickRemover2(MenuItem mi)
        {
            this.MenuItem = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            MenuItem.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same forwarding as CallbackForwarder2: both event arguments go to the curried callback in
    /// one InvokeFast call.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [CompilerGenerated]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class CallbackEventForwarder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Same as RoutedEventHandlerFactory7 but uses CallbackEventForwarder as the target; each call
    /// yields a distinct delegate.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CallbackRoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal CallbackRoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackEventForwarder(callback).Invoke);
        }

        internal static readonly CallbackRoutedEventHandlerFactory Instance = new CallbackRoutedEventHandlerFactory();
    }

    /// <summary>
    /// Runs cleanupCode and completes at once with unit, like RunCleanupAndZeroAsync. As a binder
    /// it runs only after the step it follows completes normally.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RunCleanupAndZeroUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal RunCleanupAndZeroUnitAsync(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg32)
        {
            cleanupCode.Invoke(null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind body of the same shape as BindAsyncActivation: computation first, then the async that
    /// binder returns for its result.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class BindAsyncContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind((ctxt), (computation), (binder));
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class CleanupHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured cleanup function; the constructor only stores it and calls nothing.
        /// </summary>
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal CleanupHolder(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }
    }
}
