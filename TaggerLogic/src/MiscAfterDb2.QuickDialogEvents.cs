/*
 * Connects WPF events from a quick dialog and an image viewer to F# function values and async
 * workflows. A viewer refresh handler builds a deferred async from the viewer context and starts
 * it on the UI thread. Attacher and detacher pairs add or remove SizeChanged handlers on a window
 * held in a ref cell, or TextChanged handlers on a text box. Handler factories wrap curried F#
 * callbacks into those delegate types through forwarder objects, and WindowSizeTracker copies the
 * window's actual size into a ref cell on every resize. For typing in the dialog,
 * QuickDialogCriticalSection first stores the typing value through Tabbles_decl.critSec, then
 * binds to QuickDialogRebuildAsync, which rebuilds the list with the dropdown menu disabled and
 * finishes with unit.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb2
{
    internal sealed partial class ViewerPictureRefresher<T>
    {
        internal void Invoke ( object s, RoutedEventArgs ea )
        {
            // Delay does not call the ViewerContext function until the async starts, so building
            // `refresh` does no work. The viewer, panel and picture-update function are captured
            // from this instance at the moment the event fires.
            FSharpAsync<Unit> refresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ViewerContext<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer));
            // StartImmediate begins on the calling thread, which is the UI thread for T routed
            // event, so the first step can touch WPF controls directly. The wrapper reports
            // exceptions as T crash, except cancellation, so T cancelled refresh is dropped
            // silently. The event handler returns without waiting for the refresh to finish.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(refresh), null);
        }
    }
    /// <summary>
    /// F# function that subscribes a handler to SizeChanged on whatever window the ref cell holds
    /// when Invoke runs. The cell must hold a window by then, or the dereference throws. Removal
    /// through SizeChangedDetacher needs the same delegate instance, because .NET events match
    /// delegates on removal.
    /// </summary>
    [Serializable]
    internal sealed class SizeChangedAttacher : FSharpFunc<SizeChangedEventHandler, Unit>
    {
      /// <summary>
      /// Reading through the ref cell, rather than storing the window itself, lets a window
      /// assigned after construction be the one that gets the handler.
      /// </summary>
      public FSharpRef<Window> wnd;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SizeChangedAttacher ( FSharpRef<Window> wnd )
      {
        this.wnd = wnd;
      }
      public override Unit Invoke ( SizeChangedEventHandler eventDelegate )
      {
        wnd.contents.SizeChanged += eventDelegate;
        // Null is how F# unit is represented, so this is the normal "no result" return.
        return null;
      }
    }
    [Serializable]
    internal sealed class SizeChangedDetacher : FSharpFunc<SizeChangedEventHandler, Unit>
    {
      public FSharpRef<Window> wnd;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SizeChangedDetacher ( FSharpRef<Window> wnd )
      {
        this.wnd = wnd;
      }
      /// <summary>
      /// A delegate that was never added, or an equal-looking but different instance, is silently
      /// ignored by the event's remove accessor.
      /// </summary>
      public override Unit Invoke ( SizeChangedEventHandler eventDelegate )
      {
        wnd.contents.SizeChanged -= eventDelegate;
        return null;
      }
    }
    /// <summary>
    /// Adapts a curried F# callback (sender, then args) to the two-parameter delegate shape. The
    /// delegate built in SizeChangedHandlerFactory points at this object's Invoke.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SizeChangedCallbackForwarder
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback;
      public SizeChangedCallbackForwarder ( FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback )
      {
        this.callback = callback;
      }
      internal void Invoke ( object delegateArg0, SizeChangedEventArgs delegateArg1 )
      {
        // InvokeFast passes both arguments in one call when the callback supports direct
        // two-argument invocation, and otherwise applies them one at a time.
        FSharpFunc<object, SizeChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
      }
    }
    /// <summary>
    /// Turns a curried callback into a SizeChangedEventHandler. Each call creates a new forwarder
    /// and so a new delegate, so a caller that wants to detach later must keep the returned
    /// delegate instead of calling the factory again.
    /// </summary>
    [Serializable]
    internal sealed class SizeChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>>, SizeChangedEventHandler>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SizeChangedHandlerFactory ()
      {
      }
      public override SizeChangedEventHandler Invoke ( FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback )
      {
        return new SizeChangedEventHandler(new SizeChangedCallbackForwarder(callback).Invoke);
      }
      /// <summary>
      /// The factory holds no state, so one shared instance serves every conversion.
      /// </summary>
      internal static readonly SizeChangedHandlerFactory Instance = new SizeChangedHandlerFactory();
    }
    /// <summary>
    /// Resize handler that records the window's rendered size into a shared Size cell, so the
    /// latest size can be read later without the window.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WindowSizeTracker
    {
      public FSharpRef<Size> size_quick_open;
      public FSharpRef<Window> wnd;
      public WindowSizeTracker ( FSharpRef<Size> size_quick_open, FSharpRef<Window> wnd )
      {
        this.size_quick_open = size_quick_open;
        this.wnd = wnd;
      }
      internal void Invoke ( object s, SizeChangedEventArgs ea )
      {
        // Sender and args are ignored; the size comes from the window in the cell. For example,
        // after a resize to 800 by 600 units, the cell holds Size(800, 600). Each event overwrites
        // the previous value.
        size_quick_open.contents = new Size(wnd.contents.ActualWidth, wnd.contents.ActualHeight);
      }
    }
    /// <summary>
    /// Same pattern as SizeChangedAttacher, but the text box is captured directly at construction,
    /// so it cannot change afterwards.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedAttacher : FSharpFunc<TextChangedEventHandler, Unit>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public TextBox eventTarget;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TextChangedAttacher ( TextBox eventTarget )
      {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke ( TextChangedEventHandler eventDelegate )
      {
        eventTarget.TextChanged += eventDelegate;
        return null;
      }
    }
    /// <summary>
    /// Removes a handler from the same text box captured at construction. It must receive the exact
    /// delegate instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedDetacher : FSharpFunc<TextChangedEventHandler, Unit>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public TextBox eventTarget;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TextChangedDetacher ( TextBox eventTarget )
      {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke ( TextChangedEventHandler eventDelegate )
      {
        eventTarget.TextChanged -= eventDelegate;
        return null;
      }
    }
    /// <summary>
    /// Bridges a curried sender-then-args callback to the two-argument TextChangedEventHandler
    /// signature.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextChangedCallbackForwarder
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;
      public TextChangedCallbackForwarder ( FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback )
      {
        this.callback = callback;
      }
      internal void Invoke ( object delegateArg0, TextChangedEventArgs delegateArg1 )
      {
        FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
      }
    }
    /// <summary>
    /// Each call wraps the callback in a new forwarder and delegate. Keep the returned handler if
    /// it must later be passed to TextChangedDetacher.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TextChangedHandlerFactory ()
      {
      }
      public override TextChangedEventHandler Invoke ( FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback )
      {
        return new TextChangedEventHandler(new TextChangedCallbackForwarder(callback).Invoke);
      }
      internal static readonly TextChangedHandlerFactory Instance = new TextChangedHandlerFactory();
    }
    /// <summary>
    /// Unit-to-unit step that records the captured typing value in shared settings.
    /// QuickDialogCriticalSection runs it through Tabbles_decl.critSec before the list rebuild
    /// starts.
    /// </summary>
    [Serializable]
    internal sealed class KeyboardTypingSetter : FSharpFunc<Unit, Unit>
    {
      public Misc.che_cosa_sto_digitando_da_tastiera KeyboardTyping;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal KeyboardTypingSetter ( Misc.che_cosa_sto_digitando_da_tastiera KeyboardTyping )
      {
        this.KeyboardTyping = KeyboardTyping;
      }
      public override Unit Invoke ( Unit unitVar0 )
      {
        // Wrapping the value in Some replaces whatever was stored before, including None.
        Misc.QuickDialogSettings.gCcs = FSharpOption<Misc.che_cosa_sto_digitando_da_tastiera>.Some(KeyboardTyping);
        return null;
      }
    }
    /// <summary>
    /// Async body that completes its activation at once with a unit result and does no other work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessFunction : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AsyncSuccessFunction ()
      {
      }
      public override AsyncReturn Invoke ( AsyncActivation<Unit> ctxt )
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }
      internal static readonly AsyncSuccessFunction Instance = new AsyncSuccessFunction();
    }
    /// <summary>
    /// Continuation that ignores its unit input and returns an async that finishes immediately.
    /// Binding it after the rebuild makes the combined workflow end only when the rebuild ends.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AsyncUnitFactory ()
      {
      }
      public override FSharpAsync<Unit> Invoke ( Unit _arg3 )
      {
        // Each call wraps the shared success function in a fresh FSharpAsync.
        return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessFunction.Instance);
      }
      internal static readonly AsyncUnitFactory Instance = new AsyncUnitFactory();
    }
    /// <summary>
    /// Runs `computation`, then passes its unit result to `binder`. Exceptions and cancellation
    /// from `computation` flow through the activation and skip `binder`.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AsyncBindStep5 ( FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder )
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke ( AsyncActivation<Unit> ctxt )
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }
    /// <summary>
    /// Step that runs the dialog's list rebuild with the values captured when typing was handled.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogRebuildAsync<TTreeFiller, TRecentFiller> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public TTreeFiller quickFillTreeBg;
      public TRecentFiller riempi_lista_tabble_recenti_per_dialog_bg;
      /// <summary>
      /// Curried rebuild function taking six arguments: the two fillers, the selector, the window,
      /// the arrange mode and the dropdown-menu option.
      /// </summary>
      public FSharpFunc<TTreeFiller, FSharpFunc<TRecentFiller, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;
      public FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> wndTs;
      public FSharpRef<Window> wnd;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal QuickDialogRebuildAsync ( TTreeFiller quickFillTreeBg, TRecentFiller riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<TTreeFiller, FSharpFunc<TRecentFiller, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> wndTs, FSharpRef<Window> wnd )
      {
        this.quickFillTreeBg = quickFillTreeBg;
        this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
        this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
        this.wndTs = wndTs;
        this.wnd = wnd;
      }
      public override FSharpAsync<Unit> Invoke ( Unit _arg2 )
      {
        // InvokeFast applies the first five arguments in one call and leaves a function waiting
        // for the dropdown-menu option. The selector, the window and Misc.gArrangeModeQuickTag are
        // read now, when the step runs, not when this object was built.
        FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>> rebuildWithMenuMode =
          FSharpFunc<TTreeFiller, TRecentFiller>.InvokeFast<TaggerLibCSharp.uc_quick_tabble_selector, Window, Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>(
            onTextChangedInQuickDialog_RebuildList, quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, wndTs.contents.ts, wnd.contents, Misc.gArrangeModeQuickTag);
        // The dropdown menu is disabled for every rebuild started from here.
        FSharpAsync<Unit> rebuild = rebuildWithMenuMode.Invoke(Misc.QuickOpenDisableDropDownMenu.Qod_disableDropdownMenu);
        // The returned async does nothing until started. When run, it awaits the rebuild and then
        // completes with unit.
        return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep5(rebuild, AsyncUnitFactory.Instance));
      }
    }
    /// <summary>
    /// Same bind shape as AsyncBindStep5. Here it makes the rebuild wait until the typing value has
    /// been stored.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CriticalSectionBindStep ( FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder )
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke ( AsyncActivation<Unit> ctxt )
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }
    /// <summary>
    /// Entry step for handling typing in the quick dialog. It stores the typing value first and
    /// then triggers the rebuild, keeping both in that order.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogCriticalSection<TTreeFiller, TRecentFiller> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public TTreeFiller quickFillTreeBg;
      public TRecentFiller riempi_lista_tabble_recenti_per_dialog_bg;
      public FSharpFunc<TTreeFiller, FSharpFunc<TRecentFiller, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;
      public FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> wndTs;
      public FSharpRef<Window> wnd;
      public Misc.che_cosa_sto_digitando_da_tastiera KeyboardTyping;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal QuickDialogCriticalSection ( TTreeFiller quickFillTreeBg, TRecentFiller riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<TTreeFiller, FSharpFunc<TRecentFiller, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> wndTs, FSharpRef<Window> wnd, Misc.che_cosa_sto_digitando_da_tastiera KeyboardTyping )
      {
        this.quickFillTreeBg = quickFillTreeBg;
        this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
        this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
        this.wndTs = wndTs;
        this.wnd = wnd;
        this.KeyboardTyping = KeyboardTyping;
      }
      public override FSharpAsync<Unit> Invoke ( Unit _arg1 )
      {
        // The setter is handed to Tabbles_decl.critSec, which returns the async that performs the
        // store.
        FSharpAsync<Unit> storeTyping = Tabbles_decl.critSec<Unit>(new KeyboardTypingSetter(KeyboardTyping));
        // The rebuild object is created here, but its Invoke runs only after storeTyping
        // completes. Window and selector contents are therefore read after the typing value is in
        // place.
        FSharpFunc<Unit, FSharpAsync<Unit>> rebuild = new QuickDialogRebuildAsync<TTreeFiller, TRecentFiller>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, onTextChangedInQuickDialog_RebuildList, wndTs, wnd);
        // Swapping computation and binder would let the rebuild run before the typing value is
        // stored.
        return AsyncPrimitives.MakeAsync<Unit>(new CriticalSectionBindStep(storeTyping, rebuild));
      }
    }
    /// <summary>
    /// Another bind of a unit computation to a unit continuation, identical in behaviour to the
    /// other two bind steps.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindDeferred : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AsyncBindDeferred ( FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder )
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke ( AsyncActivation<Unit> ctxt )
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }
    [Serializable]
    internal sealed partial class QuickDialogState<a, b> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public a quickFillTreeBg;
      public b riempi_lista_tabble_recenti_per_dialog_bg;
      /// <summary>
      /// Same curried rebuild function shape as in QuickDialogCriticalSection, with the two filler
      /// types given as `a` and `b`.
      /// </summary>
      public FSharpFunc<a, FSharpFunc<b, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;
      public FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> wndTs;
      public FSharpRef<Window> wnd;
      /// <summary>
      /// Together with the fields above, this holds the same six values that
      /// QuickDialogCriticalSection captures.
      /// </summary>
      public Misc.che_cosa_sto_digitando_da_tastiera KeyboardTyping;
    }
}
