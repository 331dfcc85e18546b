/*
 * Handles three file-view menu actions for a file panel: switching to the very compact view,
 * switching to the gallery view, and toggling whether folders are listed before files. Each click
 * handler holds the panel and a curried rebuild function. The compact and gallery handlers start a
 * delayed async that first writes the shared global Misc.gFileViewMode, calls fpShowCorrectPanel,
 * and then binds the panel rebuild to a continuation, while the folders handler flips
 * Misc.gFoldersBeforeFiles and starts the rebuild directly. Every rebuild here is called with
 * Fpr_recalc_files_no, false and None, and started through FSharpAsync.StartImmediate. The attach,
 * detach and converter classes add or remove RoutedEventHandler delegates on a MenuItem's Click
 * event and adapt curried two-argument F# functions into such delegates.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
public static partial class MiscAfterDb
{
    internal sealed partial class BindCompactStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The first async to run. For the compact view it is the panel rebuild returned by
        /// rebuildFilePanel.
        /// </summary>
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// Receives the unit result of computation and returns the async to run next.
        /// ShowCompactPanelAsync sets it to DeferredUnitAsyncFactory.Instance.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindCompactStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        /// <summary>
        /// Runs computation under the caller's activation context, then passes its result to binder
        /// and continues with the async that binder returns. The cancellation and exception
        /// continuations of ctxt cover both parts, so if the rebuild fails or is cancelled, binder
        /// is never called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(
              ctxt, 
              computation, 
              binder);
        }
    }
    /// <summary>
    /// Body of the delayed async for the very-compact menu item. It holds copies of the panel and
    /// the rebuild function so that the work can run later, when the async is started.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ShowCompactPanelAsync<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel filePanel;
        /// <summary>
        /// Curried rebuild function taking a rebuild option, a flag, the panel and an optional
        /// value of type T, and returning an async.
        /// </summary>
        public FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ShowCompactPanelAsync(TaggerLibCSharp.wnd_file_panel filePanel, FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.filePanel = filePanel;
            this.rebuildFilePanel = rebuildFilePanel;
        }
        /// <summary>
        /// Runs when the Delay wrapper is started, not when it is built. Inside StartImmediate, the
        /// mode write and the panel switch therefore happen on the thread that raised the click.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Written before fpShowCorrectPanel and the rebuild, so anything they read from
            // Misc.gFileViewMode already holds FvmVeryCompact. The gallery handler writes the same
            // global, so the view clicked last decides the mode.
            global::Misc.gFileViewMode = global::Misc.file_view_mode.FvmVeryCompact;
            global::MiscAfterDb.fpShowCorrectPanel(
              this.filePanel);
            // InvokeFast applies all four curried arguments in one call when the function supports
            // it, and otherwise applies them one by one. The null last argument is None for
            // FSharpOption<T>.
            FSharpAsync<Unit> arg00 = FSharpFunc<global::Misc.file_panel_rebuild_option, bool>.InvokeFast<TaggerLibCSharp.wnd_file_panel, FSharpOption<T>, FSharpAsync<Unit>>(
              this.rebuildFilePanel, 
              global::Misc.file_panel_rebuild_option.Fpr_recalc_files_no, 
              false, 
              this.filePanel, 
              null);
            // Step run after the rebuild completes. It gets the rebuild's unit result.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = global::MiscAfterDb.DeferredUnitAsyncFactory.Instance;
            // MakeAsync only packages the bind step as an FSharpAsync. Nothing runs until the
            // surrounding computation is started.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
              new global::MiscAfterDb.BindCompactStep(
                arg00, 
                continuation));
        }
    }
    /// <summary>
    /// Click handler for the very-compact menu item. Invoke has the RoutedEventHandler shape, so a
    /// delegate can point at it directly.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class CompactViewHandler<T>
    {
        public TaggerLibCSharp.wnd_file_panel filePanel;
        public FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
        public CompactViewHandler(TaggerLibCSharp.wnd_file_panel filePanel, FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.filePanel = filePanel;
            this.rebuildFilePanel = rebuildFilePanel;
            
        }
        /// <summary>
        /// Sender and event args are ignored. StartImmediate runs the computation on the current
        /// thread up to its first asynchronous wait, then returns, and the rest finishes later. The
        /// null token argument means no explicit cancellation token, so the default one applies.
        /// The computation is passed through Misc.catchAsyncExcAndShowCrashExceptCanceled before it
        /// starts.
        /// </summary>
        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            FSharpAsync<Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new global::MiscAfterDb.ShowCompactPanelAsync<T>(this.filePanel, this.rebuildFilePanel));
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(
              global::Misc.catchAsyncExcAndShowCrashExceptCanceled(
                computation), 
              null);
        }
    }
    /// <summary>
    /// Subscribe function for menuItem.Click, in the form of an F# function from a handler delegate
    /// to unit. It pairs with DetachMenuHandler as an add/remove pair.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AttachMenuHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem menuItem;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal AttachMenuHandler(System.Windows.Controls.MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }
        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            menuItem.Click
            +=
            eventDelegate;
            // null is the unit value returned by an F# function that yields unit.
            return null;
        }
    }
    /// <summary>
    /// Unsubscribe counterpart of AttachMenuHandler. Delegate removal matches on target and method,
    /// so only a delegate equal to one that was added is removed, and removing a delegate that is
    /// not present leaves Click unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DetachMenuHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem menuItem;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal DetachMenuHandler(System.Windows.Controls.MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }
        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            menuItem.Click
            -=
            eventDelegate;
            return null;
        }
    }
    /// <summary>
    /// Adapts a curried F# function of sender and RoutedEventArgs into a method whose signature
    /// fits RoutedEventHandler. Each instance wraps exactly one callback.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class RoutedEventCallback
    {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;
        public RoutedEventCallback(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
            
        }
        /// <summary>
        /// InvokeFast calls the callback with both arguments at once if it is a two-argument
        /// closure, and otherwise applies the sender first and then the args. The unit result is
        /// discarded.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }
    /// <summary>
    /// Converts a curried F# callback into a RoutedEventHandler. Every call wraps the callback in a
    /// new RoutedEventCallback, so two conversions of the same callback give delegates that are not
    /// equal, and a handler can only be detached with the exact delegate that was attached.
    /// </summary>
    [global::System.Serializable]
    internal sealed class GalleryItemEventConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal GalleryItemEventConverter()
        {
        }
        public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(
              new MiscAfterDb.RoutedEventCallback(
                callback).Invoke);
        }
        /// <summary>
        /// The converter keeps no state, so one shared instance serves every conversion.
        /// </summary>
        internal static readonly MiscAfterDb.GalleryItemEventConverter Instance = 
          new MiscAfterDb.GalleryItemEventConverter();
    }
    /// <summary>
    /// Async step that signals success with unit on ctxt right away and does no other work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CompletedStep()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(
              ctxt, 
              null);
        }
        /// <summary>
        /// Stateless, so a single shared instance is reused.
        /// </summary>
        internal static readonly MiscAfterDb.CompletedStep Instance = 
          new MiscAfterDb.CompletedStep();
    }
    /// <summary>
    /// Continuation that ignores its unit input and returns an async that completes immediately.
    /// Used after a bind, it ends the chain once the preceding step is done.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CompletedAsyncFactory()
        {
        }
        /// <summary>
        /// Wraps the shared CompletedStep as an FSharpAsync. Running the result completes at once
        /// with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
              global::MiscAfterDb.CompletedStep.Instance);
        }
        internal static readonly MiscAfterDb.CompletedAsyncFactory Instance = 
          new MiscAfterDb.CompletedAsyncFactory();
    }
    /// <summary>
    /// Same bind step as BindCompactStep, used on the gallery path. It runs computation, then
    /// binder, under one activation context.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindGalleryStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The gallery rebuild async, set by ShowGalleryPanelAsync.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// Set to CompletedAsyncFactory.Instance by ShowGalleryPanelAsync.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindGalleryStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(
              ctxt, 
              computation, 
              binder);
        }
    }
    /// <summary>
    /// Body of the delayed async for the gallery menu item. It matches ShowCompactPanelAsync except
    /// for the mode value and the continuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ShowGalleryPanelAsync<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel filePanel;
        public FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ShowGalleryPanelAsync(TaggerLibCSharp.wnd_file_panel filePanel, FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.filePanel = filePanel;
            this.rebuildFilePanel = rebuildFilePanel;
        }
        /// <summary>
        /// Runs only when the Delay wrapper starts, which is inside StartImmediate on the clicking
        /// thread.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Written before the panel switch and the rebuild, so both see FvmGallery in the
            // shared global. A later compact click overwrites it.
            global::Misc.gFileViewMode = 
              global::Misc.file_view_mode.FvmGallery;
            global::MiscAfterDb.fpShowCorrectPanel(
              this.filePanel);
            // The same rebuild arguments as the compact path: Fpr_recalc_files_no, false, this
            // panel, and None.
            FSharpAsync<Unit> arg00 = FSharpFunc<global::Misc.file_panel_rebuild_option, bool>.InvokeFast<TaggerLibCSharp.wnd_file_panel, FSharpOption<T>, FSharpAsync<Unit>>(
              this.rebuildFilePanel, 
              global::Misc.file_panel_rebuild_option.Fpr_recalc_files_no, 
              false, 
              this.filePanel, 
              null);
            // Completes at once, so the whole gallery async finishes as soon as the rebuild
            // finishes.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = 
              global::MiscAfterDb.CompletedAsyncFactory.Instance;
            // Packaging only. The bind runs when the surrounding delayed async is started.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
              new global::MiscAfterDb.BindGalleryStep(
                arg00, 
                continuation));
        }
    }
    /// <summary>
    /// Click handler for the gallery menu item. Invoke has the RoutedEventHandler shape.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class GalleryItemClickHandler<T>
    {
        public TaggerLibCSharp.wnd_file_panel filePanel;
        public FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
        public GalleryItemClickHandler(TaggerLibCSharp.wnd_file_panel filePanel, FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.filePanel = filePanel;
            this.rebuildFilePanel = rebuildFilePanel;
            
        }
        /// <summary>
        /// Sender and args are unused. Delay defers the mode change, the panel switch and the
        /// rebuild until StartImmediate starts the wrapped computation on this thread, with no
        /// explicit cancellation token.
        /// </summary>
        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            FSharpAsync<Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new global::MiscAfterDb.ShowGalleryPanelAsync<T>(this.filePanel, this.rebuildFilePanel));
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(
              global::Misc.catchAsyncExcAndShowCrashExceptCanceled(
                computation), 
              null);
        }
    }
    /// <summary>
    /// Subscribe function for a second menu item's Click event. It works the same way as
    /// AttachMenuHandler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AttachMenuHandlerTwo : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem menuItem;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal AttachMenuHandlerTwo(System.Windows.Controls.MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }
        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            menuItem.Click
            +=
            eventDelegate;
            // null is the unit result.
            return null;
        }
    }
    /// <summary>
    /// Removes a delegate from the item's Click. Only a delegate equal to one that was added is
    /// removed.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DetachMenuHandlerTwo : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem menuItem;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal DetachMenuHandlerTwo(System.Windows.Controls.MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }
        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            menuItem.Click
            -=
            eventDelegate;
            return null;
        }
    }
    /// <summary>
    /// Same adapter as RoutedEventCallback, from a curried F# sender/args function to a
    /// RoutedEventHandler-compatible method.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class RoutedEventCallbackTwo
    {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;
        public RoutedEventCallbackTwo(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
            
        }
        /// <summary>
        /// Calls the callback with sender and args, using the two-argument fast path when the
        /// callback supports it.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }
    /// <summary>
    /// Converts a curried callback into a RoutedEventHandler by wrapping it in a new
    /// RoutedEventCallbackTwo on each call. Delegates from separate calls are therefore not equal.
    /// </summary>
    [global::System.Serializable]
    internal sealed class GroupFoldersItemEventConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal GroupFoldersItemEventConverter()
        {
        }
        public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(
              new MiscAfterDb.RoutedEventCallbackTwo(
                callback).Invoke);
        }
        /// <summary>
        /// One stateless shared instance.
        /// </summary>
        internal static readonly MiscAfterDb.GroupFoldersItemEventConverter Instance = 
          new MiscAfterDb.GroupFoldersItemEventConverter();
    }
    /// <summary>
    /// Click handler for the folders-before-files menu item. It toggles a global flag and rebuilds
    /// the panel without changing the view mode or switching panels.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class GroupFoldersItemClickHandler<T>
    {
        public TaggerLibCSharp.wnd_file_panel filePanel;
        public FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
        public GroupFoldersItemClickHandler(TaggerLibCSharp.wnd_file_panel filePanel, FSharpFunc<global::Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel)
        {
            this.filePanel = filePanel;
            this.rebuildFilePanel = rebuildFilePanel;
            
        }
        /// <summary>
        /// Sender and args are ignored.
        /// </summary>
        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            // Flips the shared flag on each click, so true becomes false and a second click
            // restores true. The flag changes synchronously before the rebuild starts and stays
            // changed even if the rebuild later fails.
            global::Misc.gFoldersBeforeFiles = 
              !global::Misc.gFoldersBeforeFiles;
            // Unlike the compact and gallery handlers, there is no Delay here. rebuildFilePanel is
            // applied immediately in the click handler, so any work it does before returning its
            // async runs here, and any exception from that call leaves Invoke instead of going
            // through the wrapper below.
            FSharpAsync<Unit> asyncVar = FSharpFunc<global::Misc.file_panel_rebuild_option, bool>.InvokeFast<TaggerLibCSharp.wnd_file_panel, FSharpOption<T>, FSharpAsync<Unit>>(
              this.rebuildFilePanel, 
              global::Misc.file_panel_rebuild_option.Fpr_recalc_files_no, 
              false, 
              this.filePanel, 
              null);
            // Runs the rebuild on the current thread up to its first asynchronous wait, with no
            // explicit cancellation token. The handler does not wait for the rest to finish.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(
              global::Misc.catchAsyncExcAndShowCrashExceptCanceled(
                asyncVar), 
              null);
        }
    }
    /// <summary>
    /// Subscribe function for the folders menu item's Click event, paired with
    /// DetachFoldersMenuHandler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AttachFoldersMenuHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem menuItem;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal AttachFoldersMenuHandler(System.Windows.Controls.MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }
        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            menuItem.Click
            +=
            eventDelegate;
            // null is the unit result.
            return null;
        }
    }
    /// <summary>
    /// Removes a previously added delegate from the folders item's Click. A delegate that is not
    /// present leaves Click unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DetachFoldersMenuHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem menuItem;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal DetachFoldersMenuHandler(System.Windows.Controls.MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }
        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            menuItem.Click
            -=
            eventDelegate;
            return null;
        }
    }
    /// <summary>
    /// Adapts a curried F# sender/args callback into a method that fits RoutedEventHandler, for the
    /// folders item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class FoldersCallbackWrapper
    {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;
        public FoldersCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
            
        }
        /// <summary>
        /// Calls the callback with both arguments and discards the unit result.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }
    /// <summary>
    /// Produces a RoutedEventHandler for the folders item by wrapping the callback in a new
    /// FoldersCallbackWrapper on each call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FoldersHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal FoldersHandlerFactory()
        {
        }
        public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(
              new MiscAfterDb.FoldersCallbackWrapper(
                callback).Invoke);
        }
        /// <summary>
        /// The factory has no state, so one instance is shared.
        /// </summary>
        internal static readonly MiscAfterDb.FoldersHandlerFactory Instance = 
          new MiscAfterDb.FoldersHandlerFactory();
    }
    /// <summary>
    /// Same behaviour as CompletedStep: it signals success with unit on ctxt at once and does
    /// nothing else.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CompletedStepAlt()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(
              ctxt, 
              null);
        }
        /// <summary>
        /// A single shared stateless instance.
        /// </summary>
        internal static readonly MiscAfterDb.CompletedStepAlt Instance = 
          new MiscAfterDb.CompletedStepAlt();
    }
    [global::System.Serializable]
    internal sealed partial class DeferredUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Takes no arguments and stores nothing. ShowCompactPanelAsync uses the shared
        /// DeferredUnitAsyncFactory.Instance as the step that follows the compact-view rebuild.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal DeferredUnitAsyncFactory()
        {
        }
    }
}
