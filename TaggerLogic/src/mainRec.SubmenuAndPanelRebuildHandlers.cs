/*
 * Wraps F# functions and asynchronous steps as .NET objects for menu and panel code. Subscriber
 * classes attach or detach a RoutedEventHandler on a MenuItem's SubmenuOpened or Click event, and
 * factory classes turn a curried F# handler into that delegate type. Two static handlers only mark
 * a routed event as handled. The async classes chain a rebuild: rebuildSidePanel for a file panel
 * runs first, then the function held in mainSplit2b.gRebuildFilePanel, then a step that completes
 * with unit. Parameterless classes share one static Instance, while the others capture the menu
 * item or panel they act on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Shapes;
using System.Windows.Threading;
using Db;
using ImageMagick;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Misc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using PdfiumViewer;
using static Tabbles_decl;
using TaggerLibCSharp;
using Path = System.IO.Path;

public static partial class mainRec
{
    /// <summary>
    /// Asynchronous step that runs a computation yielding an optional (panel, flag) pair and passes
    /// that option, whether Some or None, to the binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindPanelOption : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs first; its option result is the only input the binder receives.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> computation;

        /// <summary>
        /// Receives the option and returns the async that completes this step, so any handling of
        /// None lives in the binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindPanelOption(FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> computation, FSharpFunc<FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs the computation under the caller's activation context, then continues with
            // the binder's async under that same context. Cancellation and exception continuations
            // therefore reach the caller unchanged.
            return AsyncPrimitives.Bind<Unit, FSharpOption<Tuple<wnd_file_panel, bool>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Holds the values a panel rebuild step needs: the optional item to highlight, the list of
    /// pairs, and uid.
    /// </summary>
    [Serializable]
    internal sealed partial class PanelRebuildState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// A null value here is the F# None, meaning no item is highlighted.
        /// </summary>
        public FSharpOption<ctToHighlight> ctToHighlight;

        /// <summary>
        /// Pairs each logicalTabbleWithInitData with its TabOrigin. The empty F# list is a value,
        /// not null.
        /// </summary>
        public FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>> coppie_ak_htwa;

        public userData uid;

        [DebuggerNonUserCode]
        internal PanelRebuildState(FSharpOption<ctToHighlight> ctToHighlight, FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>> coppie_ak_htwa, userData uid)
        {
            this.ctToHighlight = ctToHighlight;
            this.coppie_ak_htwa = coppie_ak_htwa;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Subscribe half of an F# event pair for one MenuItem's SubmenuOpened event, bound to the item
    /// given at construction.
    /// </summary>
    [Serializable]
    internal sealed class SubmenuOpenedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal SubmenuOpenedAdder(MenuItem mi)
        {
            this.mi = mi;
        }

        /// <summary>
        /// Adds the delegate as given. Adding the same delegate twice makes it run twice per
        /// opening.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.SubmenuOpened += eventDelegate;
            // Unit is represented as null, so null is the normal result here.
            return null;
        }
    }

    /// <summary>
    /// Unsubscribe counterpart of SubmenuOpenedAdder. Removal matches by delegate equality, so the
    /// caller must pass the same RoutedEventHandler instance it added. A freshly wrapped handler
    /// would compare unequal and remove nothing.
    /// </summary>
    [Serializable]
    internal sealed class SubmenuOpenedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal SubmenuOpenedRemover(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.SubmenuOpened -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# handler so that its Invoke method can back a RoutedEventHandler delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the function accepts two at once,
            // and otherwise applies them one at a time. The handler sees the event's sender and
            // args either way.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converts a curried F# handler into a RoutedEventHandler. Each call creates a new wrapper and
    /// delegate, so two calls with the same callback give delegates that do not compare equal.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory6 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory6()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallback(callback).Invoke);
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory6 Instance = new RoutedEventHandlerFactory6();
    }

    /// <summary>
    /// Handler body that only sets Handled on the event args.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HandledMarker
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            // SubmenuOpened and Click bubble up the element tree. Setting Handled stops ancestor
            // menu items from running handlers registered without handledEventsToo, for example
            // when a nested submenu opens inside a parent item.
            ea.Handled = true;
        }
    }

    /// <summary>
    /// Attaches a handler to this menu item's SubmenuOpened, paired with SubmenuOpenedUnsubscriber.
    /// </summary>
    [Serializable]
    internal sealed class SubmenuOpenedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal SubmenuOpenedSubscriber(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.SubmenuOpened += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a handler from SubmenuOpened. Removal only works with the delegate instance that
    /// SubmenuOpenedSubscriber added.
    /// </summary>
    [Serializable]
    internal sealed class SubmenuOpenedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal SubmenuOpenedUnsubscriber(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.SubmenuOpened -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Wraps a curried F# handler so its Invoke method can serve as a RoutedEventHandler target.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallbackWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Shared factory that builds a RoutedEventHandler around RoutedEventCallbackWrapper. Every
    /// call yields a distinct delegate.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerMaker : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerMaker()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackWrapper(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerMaker Instance = new RoutedEventHandlerMaker();
    }

    /// <summary>
    /// Marks a routed event as handled so bubbling handlers on ancestor elements are skipped.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HandledFlagSetter
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            ea.Handled = true;
        }
    }

    /// <summary>
    /// Subscribe half of the Click event pair for the captured MenuItem.
    /// </summary>
    [Serializable]
    internal sealed class ClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal ClickAdder(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribe half of the Click event pair. It needs the exact delegate instance that
    /// ClickAdder attached.
    /// </summary>
    [Serializable]
    internal sealed class ClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mi;

        [DebuggerNonUserCode]
        internal ClickRemover(MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried click handler so that its Invoke method can back a RoutedEventHandler
    /// delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClickCallbackWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ClickCallbackWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a new Click-compatible delegate around each callback it receives.
    /// </summary>
    [Serializable]
    internal sealed class ClickHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal ClickHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new ClickCallbackWrapper(callback).Invoke);
        }

        internal static readonly ClickHandlerFactory Instance = new ClickHandlerFactory();
    }

    /// <summary>
    /// Turns the reference cell holding the optional file-panel rebuild function into that
    /// function. The function takes a rebuild option, a flag, the panel and an optional highlight.
    /// </summary>
    [Serializable]
    internal sealed class RebuildFilePanelRefCaller : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>>, FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>
    {
        [DebuggerNonUserCode]
        internal RebuildFilePanelRefCaller()
        {
        }

        public override FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>> mf)
        {
            // The cell is read only when this runs, so whichever function is stored there at that
            // moment is the one used.
            return MiscBeforeDb.callRef<FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>(mf);
        }

        internal static readonly RebuildFilePanelRefCaller Instance = new RebuildFilePanelRefCaller();
    }

    /// <summary>
    /// Asynchronous step that completes at once with unit, doing no work.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedUnitAsync2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Calls the success continuation directly, so the enclosing Bind resumes in the same
            // call.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedUnitAsync2 Instance = new SucceedUnitAsync2();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the immediately completing async.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory4 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory4()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg236)
        {
            // Every call gets a new async, but all of them wrap the same shared SucceedUnitAsync2.
            return AsyncPrimitives.MakeAsync<Unit>(SucceedUnitAsync2.Instance);
        }

        internal static readonly UnitAsyncFactory4 Instance = new UnitAsyncFactory4();
    }

    /// <summary>
    /// Runs the file-panel rebuild async, then continues with UnitAsyncFactory4.
    /// </summary>
    [Serializable]
    internal sealed class FilePanelRebuildBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal FilePanelRebuildBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The binder starts only after the rebuild completes, and an exception in the rebuild
            // skips it and goes to the caller's exception continuation.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Second stage of the panel refresh: rebuilds the captured file panel once the side panel is
    /// done.
    /// </summary>
    [Serializable]
    internal sealed class RebuildFilePanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal RebuildFilePanelAsync(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg235)
        {
            // Reads gRebuildFilePanel through RebuildFilePanelRefCaller and applies it to
            // Fpr_recalc_files_yes, true, the panel and null. The null is F# None, so no item is
            // highlighted. This happens inside Invoke, so the cell is read only after
            // rebuildSidePanel has finished.
            return AsyncPrimitives.MakeAsync<Unit>(new FilePanelRebuildBind(FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>>, file_panel_rebuild_option>.InvokeFast<bool, wnd_file_panel, FSharpOption<ctToHighlight>, FSharpAsync<Unit>>(RebuildFilePanelRefCaller.Instance, mainSplit2b.gRebuildFilePanel, file_panel_rebuild_option.Fpr_recalc_files_yes, true, fp, null), UnitAsyncFactory4.Instance));
        }
    }

    /// <summary>
    /// Sequences the side-panel rebuild before the binder that rebuilds the file panel.
    /// </summary>
    [Serializable]
    internal sealed class SidePanelRebuildBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SidePanelRebuildBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Cancellation of the caller's context also applies to the file-panel stage that
            // follows.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Starts the panel refresh for one panel in a fixed order: side panel, then file panel with
    /// file recalculation, then completion with unit.
    /// </summary>
    [Serializable]
    internal sealed class SidePanelRebuildAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal SidePanelRebuildAsync(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg234)
        {
            // rebuildSidePanel(fp) is called here, when this function is invoked, so the async it
            // returns is created now. The RebuildFilePanelAsync stage is created but waits until
            // that async completes.
            return AsyncPrimitives.MakeAsync<Unit>(new SidePanelRebuildBind(rebuildSidePanel(fp), new RebuildFilePanelAsync(fp)));
        }
    }

    /// <summary>
    /// Generic unit-to-unit sequencing step: runs the computation, then the async returned by the
    /// binder.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitAsyncBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // A failure in the computation means the binder is never called.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
}
