/*
 * Builds the WPF click handlers and asynchronous steps behind a tabble context menu's tree-expand
 * and properties entries. Stateless factory singletons turn a curried (sender, args) F# callback
 * into a RoutedEventHandler. Small closures attach or detach such a handler on a captured
 * MenuItem's Click event. The properties click handler captures user data, tabble lists, an
 * optional file panel and two cleanup callbacks. On click it builds a delayed async that picks
 * which properties dialog to show, then starts it on the clicking thread. Each dialog async is
 * bound to a continuation that finishes at once with unit, and gets an updater that forwards
 * changes to mainRec.onAksModifiedInDbUpdateDesktopAndFps.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class mainSplit3
{
    internal sealed partial class RoutedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        /// <summary>
        /// Each call builds a new delegate around a new wrapper object, so two calls with the same
        /// callback give delegates that do not compare equal. Keep the returned instance if it must
        /// later be unsubscribed.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new mainSplit3.CallbackWrapper(callback).Invoke);
        }

        /// <summary>
        /// The factory holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly mainSplit3.RoutedHandlerFactory2 Instance = new mainSplit3.RoutedHandlerFactory2();
    }

    /// <summary>
    /// Captures the clicked tree item and a cleanup callback so a Click handler built from Invoke
    /// can act on that item later.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TreeExpandClickHandler
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        public TreeViewItem tviClicked;

        public TreeExpandClickHandler(FSharpFunc<Unit, Unit> cleanupCode, TreeViewItem tviClicked)
        {
            this.cleanupCode = cleanupCode;
            this.tviClicked = tviClicked;
        }

        /// <summary>
        /// Runs Misc.fpTreeExpandChildrenOfTvi on the captured item first and the cleanup second;
        /// if the first call throws, cleanup does not run.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            Misc.fpTreeExpandChildrenOfTvi(this.tviClicked);
            // Passing null supplies F#'s unit value, which is represented as null at runtime.
            this.cleanupCode.Invoke(null);
        }
    }

    /// <summary>
    /// Stateless adapter that hands a reference cell holding an optional four-argument async
    /// function to MiscBeforeDb.callRef and returns the curried function that call produces.
    /// </summary>
    [Serializable]
    internal sealed class FolderMenuEvent : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>>
    {
        [DebuggerNonUserCode]
        internal FolderMenuEvent()
        {
        }

        public override FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> mf)
        {
            return MiscBeforeDb.callRef(mf);
        }

        internal static readonly mainSplit3.FolderMenuEvent Instance = new mainSplit3.FolderMenuEvent();
    }

    /// <summary>
    /// Async body that finishes immediately by signalling success with unit on the activation's
    /// continuation, without awaiting anything.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncSuccessFunc()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit3.AsyncSuccessFunc Instance = new mainSplit3.AsyncSuccessFunc();
    }

    [Serializable]
    internal sealed class AsyncUnitWithSuccess : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitWithSuccess()
        {
        }

        /// <summary>
        /// Wraps the stateless body in a fresh FSharpAsync on each call. Starting it only reports
        /// completion, so it acts as the final step after a bind.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.AsyncSuccessFunc.Instance);
        }

        internal static readonly mainSplit3.AsyncUnitWithSuccess Instance = new mainSplit3.AsyncUnitWithSuccess();
    }

    /// <summary>
    /// Async body that runs computation and, when it succeeds, calls binder with its unit result,
    /// then continues with the async binder returns. Exceptions and cancellation from computation
    /// go to the activation's own continuations, and binder is not called.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed class MenuClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// The menu item whose Click event receives the handler; fixed at construction.
        /// </summary>
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal MenuClickAdder(MenuItem mi)
        {
            this.mi = mi;
        }

        /// <summary>
        /// Subscribes the given delegate and returns unit (null). Calling it twice with the same
        /// delegate subscribes it twice, so it then fires twice per click.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.mi.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a Click handler from the captured menu item.
    /// </summary>
    [Serializable]
    internal sealed class MenuClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal MenuClickRemover(MenuItem mi)
        {
            this.mi = mi;
        }

        /// <summary>
        /// Removal matches by delegate equality. Passing a freshly built delegate from the
        /// factories, which targets a new forwarder object, matches nothing and leaves the original
        /// subscribed without error.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.mi.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback so that its Invoke method can serve as the target of a
    /// RoutedEventHandler delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventForwarder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies the curried two-argument callback in one call when it is an
            // optimized two-argument closure. Otherwise it applies sender, then args, one at a
            // time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory()
        {
        }

        /// <summary>
        /// Unlike RoutedHandlerFactory2, the delegate targets a RoutedEventForwarder, whose
        /// behaviour is shown here.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new mainSplit3.RoutedEventForwarder(callback).Invoke);
        }

        internal static readonly mainSplit3.RoutedEventHandlerFactory Instance = new mainSplit3.RoutedEventHandlerFactory();
    }

    /// <summary>
    /// Three-argument closure handed to the single-tabble properties dialog. Taking all arguments
    /// at once spares callers from building intermediate partial applications.
    /// </summary>
    [Serializable]
    internal sealed class AksModifiedUpdater : OptimizedClosures.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>>, userData, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AksModifiedUpdater()
        {
        }

        public override FSharpAsync<Unit> Invoke(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>> aksActions, userData uid)
        {
            // Forwards unchanged and returns the async without starting it; the dialog decides
            // when it runs.
            return mainRec.onAksModifiedInDbUpdateDesktopAndFps(primaRicalcolaTuttiITabbleELeLoroRelazioni, aksActions, uid);
        }

        internal static readonly mainSplit3.AksModifiedUpdater Instance = new mainSplit3.AksModifiedUpdater();
    }

    /// <summary>
    /// Same immediate-success body as AsyncSuccessFunc; it backs the continuation bound after the
    /// single-tabble dialog.
    /// </summary>
    [Serializable]
    internal sealed class AsyncCompletedFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncCompletedFunc()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit3.AsyncCompletedFunc Instance = new mainSplit3.AsyncCompletedFunc();
    }

    [Serializable]
    internal sealed class AsyncUnitWithCompletion : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitWithCompletion()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Produces the async that AsyncBindTabbleDialog runs after the dialog completes, so
            // the whole computation finishes with unit.
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.AsyncCompletedFunc.Instance);
        }

        internal static readonly mainSplit3.AsyncUnitWithCompletion Instance = new mainSplit3.AsyncUnitWithCompletion();
    }
  
    /// <summary>
    /// Bind step for the single-tabble dialog: runs the dialog async, then the completion
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindTabbleDialog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    { 
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindTabbleDialog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        { 
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Same forwarding as AksModifiedUpdater, used as the updater for the all-tabbles dialog.
    /// </summary>
    [Serializable]
    internal sealed class AksModifiedUpdaterAll : OptimizedClosures.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>>, userData, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AksModifiedUpdaterAll()
        {
        }

        public override FSharpAsync<Unit> Invoke(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, FSharpList<Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>> aksActions, userData uid)
        {
            return mainRec.onAksModifiedInDbUpdateDesktopAndFps(primaRicalcolaTuttiITabbleELeLoroRelazioni, aksActions, uid);
        }

        internal static readonly mainSplit3.AksModifiedUpdaterAll Instance = new mainSplit3.AksModifiedUpdaterAll();
    }

    /// <summary>
    /// Another immediate-success body, used as the continuation for the all-tabbles dialog.
    /// </summary>
    [Serializable]
    internal sealed class AsyncNoOpFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncNoOpFunc()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit3.AsyncNoOpFunc Instance = new mainSplit3.AsyncNoOpFunc();
    }

    [Serializable]
    internal sealed class AsyncUnitWithNoOp : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitWithNoOp()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.AsyncNoOpFunc.Instance);
        }

        internal static readonly mainSplit3.AsyncUnitWithNoOp Instance = new mainSplit3.AsyncUnitWithNoOp();
    }

    /// <summary>
    /// Bind step for the all-tabbles dialog: runs the dialog async, then the no-op continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindAllTabblesDialog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    { 
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindAllTabblesDialog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Body of the delayed async started by a properties click. It decides which properties dialog,
    /// if any, to show from the captured list.
    /// </summary>
    [Serializable]
    internal sealed class TabblePropertiesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Supplies the workspace tabble that the single selected entry is compared against.
        /// </summary>
        public userData uid;

        /// <summary>
        /// Passed with ists_non_neg into theseTabbles when a single non-workspace tabble is edited.
        /// </summary>
        public FSharpList<Misc.AkaEntry> akas;

        public FSharpOption<wnd_file_panel> mfp2;

        public FSharpFunc<Unit, Unit> cleanupCode;

        public FSharpFunc<Unit, Unit> close_dialog_if_open;

        /// <summary>
        /// Selection entries that decide the branch: exactly one entry opens a dialog; zero or
        /// several do nothing.
        /// </summary>
        public FSharpList<Misc.AkaEntry> ists_non_neg;

        [DebuggerNonUserCode]
        internal TabblePropertiesAsync(userData uid, FSharpList<Misc.AkaEntry> akas, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg)
        {
            this.uid = uid;
            this.akas = akas;
            this.mfp2 = mfp2;
            this.cleanupCode = cleanupCode;
            this.close_dialog_if_open = close_dialog_if_open;
            this.ists_non_neg = ists_non_neg;
        }

        /// <summary>
        /// Examples: [a] where a.Tabble differs from the workspace tabble opens the dialog for
        /// these tabbles; [w] where w.Tabble is the workspace tabble opens the all-tabbles dialog;
        /// [] or [a; b] return an empty async and show nothing.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (!this.ists_non_neg.IsEmpty)
            {
                FSharpList<Misc.AkaEntry> tail = this.ists_non_neg.TailOrNull;
                // An empty tail means the list has exactly one element. The null check only guards
                // TailOrNull, which is null for an empty list and cannot happen after the IsEmpty
                // test.
                if (tail != null && tail.IsEmpty)
                {
                    Misc.AkaEntry head = this.ists_non_neg.HeadOrDefault;
                    // Uses F# generic structural equality, so phTabble's own equality decides the
                    // match, not reference identity.
                    if (!head.Tabble.Equals(this.uid.udWorkspaceTabble, LanguagePrimitives.GenericEqualityComparer))
                    {
                        // The third argument true is passed to theseTabbles together with both
                        // lists. The dialog async is only built here; it runs when the returned
                        // async is started.
                        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.AsyncBindTabbleDialog(mainSplit2.showTabblePropertiesDialog<wnd_file_panel, phTabble>(Misc.tabblesToAlter.NewTalTheseTabbles(new Misc.theseTabbles(this.akas, this.ists_non_neg, true)), this.close_dialog_if_open, this.mfp2, mainSplit3.AksModifiedUpdater.Instance, this.cleanupCode), mainSplit3.AsyncUnitWithCompletion.Instance));
                    }
                    // Reached only when the single selected entry is the workspace tabble; the
                    // dialog is then opened over every tabble.
                    return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.AsyncBindAllTabblesDialog(mainSplit2.showTabblePropertiesDialog<wnd_file_panel, phTabble>(Misc.tabblesToAlter.TalAllTabbles, this.close_dialog_if_open, this.mfp2, mainSplit3.AksModifiedUpdaterAll.Instance, this.cleanupCode), mainSplit3.AsyncUnitWithNoOp.Instance));
                }
            }
            // Zero is an async that completes at once with unit, so a click with no entries or
            // with several entries has no effect.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Captures the same six values as TabblePropertiesAsync and passes them on at each click, so
    /// every click gets a fresh async body.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TabblePropertiesClickHandler
    {
        public userData uid;

        public FSharpList<Misc.AkaEntry> akas;

        public FSharpOption<wnd_file_panel> mfp2;

        public FSharpFunc<Unit, Unit> cleanupCode;

        public FSharpFunc<Unit, Unit> close_dialog_if_open;

        public FSharpList<Misc.AkaEntry> ists_non_neg;

        public TabblePropertiesClickHandler(userData uid, FSharpList<Misc.AkaEntry> akas, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg)
        {
            this.uid = uid;
            this.akas = akas;
            this.mfp2 = mfp2;
            this.cleanupCode = cleanupCode;
            this.close_dialog_if_open = close_dialog_if_open;
            this.ists_non_neg = ists_non_neg;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay postpones the branch choice and dialog construction until the computation
            // starts, so the captured list is examined at click time.
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.TabblePropertiesAsync(this.uid, this.akas, this.mfp2, this.cleanupCode, this.close_dialog_if_open, this.ists_non_neg));
            // StartImmediate runs the computation on the calling UI thread until its first
            // asynchronous wait. The null token means no cancellation token option is supplied,
            // and exceptions are routed through Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Same subscription as MenuClickAdder: appends the delegate to the captured item's Click event
    /// and returns unit.
    /// </summary>
    [Serializable]
    internal sealed class MenuClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal MenuClickSubscriber(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // The subscription keeps a reference to the delegate and its target for as long as the
            // menu item holds it.
            this.mi.Click += eventDelegate;
            return null;
        }
    }
}
