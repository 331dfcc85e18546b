/*
 * Function objects that serve a file panel window. They handle its keys: Ctrl+N opens a new
 * window, Delete removes the selected items and every other key is passed on. They also add and
 * remove Activated, Deactivated and PreviewKeyDown handlers, and turn curried F# callbacks into
 * WPF delegates. Static handlers register or unregister the global Alt+C hot key, gated by a
 * config flag that a failed registration clears. FilePanelKeyDownHandler wraps
 * FilePanelKeyDownAsync in a delayed async and starts it on the calling thread. A shared token in
 * Misc0 lets a preview request see whether a later request replaced it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.StringModule;
using static Misc;
using static Misc0;
using static Tabbles_decl;
using static TaggerLibCSharp.wnd_file_panel;
public static partial class mainSplit3
{
    internal sealed partial class ActivateSearchFpFunc2 : OptimizedClosures.FSharpFunc<reset_file_filter, Tabbles_decl.userData, Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Reads the captured fields and forwards them to mainRec.activateSearchFp. The captured
        /// values go first (tabble, origin, undo flag, panel, highlight option), followed by the
        /// three call arguments in their received order. The captured activateSearchClosure is read
        /// but not passed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(reset_file_filter rf, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            mainSplit3.SearchFpClosure activateSearchClosure = this.activateSearchClosure;

            Tabbles_decl.phTabble tabble = this.tabble;

            Tabbles_decl.TabOrigin htwa = this.htwa;

            bool save_undo_info = this.save_undo_info;

            wnd_file_panel fp = this.fp;

            FSharpOption<ctToHighlight> ctToHighlight = this.ctToHighlight;

            // The argument order here must match activateSearchFp's parameter list exactly,
            // because most of these values are distinct record types and only their positions bind
            // them.
            return mainRec.activateSearchFp(tabble, htwa, save_undo_info, fp, ctToHighlight, rf, uid, dat);
        }
    }

    /// <summary>
    /// Completion step that ends an async activation with unit, so a computation built from it
    /// finishes at once without doing any work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessReturn2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncSuccessReturn2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Null is how F# represents the unit value, so this reports success with no payload.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The class has no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly mainSplit3.AsyncSuccessReturn2 SuccessInstance = new mainSplit3.AsyncSuccessReturn2();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async that succeeds immediately, used as
    /// the tail of a bind when nothing should follow the first computation.
    /// </summary>
    [Serializable]
    internal sealed class MakeAsyncUnitFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal MakeAsyncUnitFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg31)
        {
            return AsyncPrimitives.MakeAsync(mainSplit3.AsyncSuccessReturn2.SuccessInstance);
        }

        internal static readonly mainSplit3.MakeAsyncUnitFunc MakeAsyncInstance = new mainSplit3.MakeAsyncUnitFunc();
    }

    /// <summary>
    /// Async step that runs computation and then feeds its unit result to binder, which supplies
    /// the continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncComputation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;

            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // AsyncPrimitives.Bind runs binder only after computation succeeds, so an exception or
            // cancellation in computation skips binder and propagates to the caller of the
            // combined async.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the async work for one KeyDown event on the file panel. It checks gestures in a fixed
    /// order and returns the work of the first one that matches.
    /// </summary>
    [Serializable]
    internal sealed class FilePanelKeyDownAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public Tabbles_decl.userData uid;

        public KeyEventArgs kea;

        [DebuggerNonUserCode]
        internal FilePanelKeyDownAsync(wnd_file_panel fp, Tabbles_decl.userData uid, KeyEventArgs kea)
        {
            this.fp = fp;

            this.uid = uid;

            this.kea = kea;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Matches compares the key and requires the live modifier state to equal the gesture's
            // modifiers. For example, Shift+Delete does not match the bare Delete gesture and
            // falls through to the final call.
            KeyGesture keyGesture = new KeyGesture(Key.Y, ModifierKeys.Alt);

            KeyGesture keyGesture2 = new KeyGesture(Key.N, ModifierKeys.Control);

            KeyGesture keyGesture3 = new KeyGesture(Key.Back);

            KeyGesture keyGesture4 = new KeyGesture(Key.T, ModifierKeys.Alt);

            KeyGesture keyGesture5 = new KeyGesture(Key.Delete);

            // Ctrl+N is tested before Delete. Only the first matching branch returns, so a key
            // event never triggers both.
            if (keyGesture2.Matches(null, kea))
            {
                FSharpAsync<Unit> computation = mainRec.openNewWindow();

                FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = mainSplit3.MakeAsyncUnitFunc.MakeAsyncInstance;

                // Opening the new window is bound to a unit continuation that does nothing, so the
                // returned async completes when openNewWindow completes.
                return AsyncPrimitives.MakeAsync(new mainSplit3.BindAsyncComputation2(computation, fSharpFunc));
            }

            if (keyGesture5.Matches(null, kea))
            {
                // The F# list of items currently selected in this panel, read once so that the
                // emptiness check and the delete use the same list.
                FSharpList<ctInDbFormat> tailOrNull = fp.selected_cts;

                // A null TailOrNull marks the empty F# list. For example, pressing Delete with no
                // selection takes this branch: it shows an error popup and returns an empty async,
                // so nothing is deleted.
                if (tailOrNull.TailOrNull == null)
                {
                    popup.showPopup3(sd(Resource1.error), sd(Resource1.you_havent), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, popupColor.PopupColorError, null, FSharpList<phTag>.Empty, mainSplit3.NoOpAsyncA.NoOpAsyncAInstance);

                    // Zero is an async that completes at once, so the caller still gets a valid
                    // computation on the empty-selection path.
                    return DefaultAsyncBuilder.Zero();
                }

                // Deletes the selected items from disk and database, passing DoNotUpdateAks and
                // this panel wrapped in Some.
                FSharpAsync<Unit> computation = MiscAfterDb.uiDeleteCtsFromDiskAndDb(recalculateSuggestedAndUpdateAks.DoNotUpdateAks, tailOrNull, FSharpOption<wnd_file_panel>.Some(fp));

                FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = mainSplit3.MakeAsyncUnitFunc.MakeAsyncInstance;

                return AsyncPrimitives.MakeAsync(new mainSplit3.BindAsyncComputation2(computation, fSharpFunc));
            }

            // Every key other than Ctrl+N and Delete goes to xxc, together with the Alt+Y,
            // Backspace and Alt+T gestures built above and a null final argument.
            return mainSplit3.xxc(fp, uid, kea, keyGesture, keyGesture3, keyGesture4, null);
        }
    }

    /// <summary>
    /// Closure over a panel and user data whose Invoke has the shape of a WPF KeyEventHandler.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class FilePanelKeyDownHandler
    {
        public wnd_file_panel fp;

        public Tabbles_decl.userData uid;

        public FilePanelKeyDownHandler(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;

            this.uid = uid;
        }

        /// <summary>
        /// Subscribed to KeyDown, so a key that the focused text box handles itself (Delete in the
        /// search box) does not reach it.
        /// </summary>
        internal void Invoke(object s, KeyEventArgs kea)
        {
            // Delay ensures the gesture checks run only when the computation starts, not while it
            // is being built.
            FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(new mainSplit3.FilePanelKeyDownAsync(fp, uid, kea));

            // StartImmediate runs the work synchronously on the event's thread up to its first
            // asynchronous wait, so the gesture checks see the KeyEventArgs while the event is
            // still being dispatched. Exceptions other than cancellation go to the crash handler
            // rather than escaping to the dispatcher.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Adds the given delegate to the panel's Activated event and returns unit.
    /// RemoveActivatedHandler performs the matching removal.
    /// </summary>
    [Serializable]
    internal sealed class AddActivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal AddActivatedHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            ((Window)(object)fp).Activated += eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Removes the given delegate from Activated. It must receive the same delegate instance that
    /// was added, otherwise the -= does nothing.
    /// </summary>
    [Serializable]
    internal sealed class RemoveActivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal RemoveActivatedHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            ((Window)(object)fp).Activated -= eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Wraps a curried F# callback so that it can sit behind the two-argument EventHandler
    /// signature.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class CallbackEventAdapter2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public CallbackEventAdapter2(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, EventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call instead of building an intermediate
            // partial application.
            FSharpFunc<object, EventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converts a curried F# callback into an EventHandler. Each call creates a new adapter, so two
    /// conversions of one callback yield different delegates.
    /// </summary>
    [Serializable]
    internal sealed class ToActivatedEventHandler : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        [DebuggerNonUserCode]
        internal ToActivatedEventHandler()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new mainSplit3.CallbackEventAdapter2(callback).Invoke;
        }

        internal static readonly mainSplit3.ToActivatedEventHandler ToEventHandlerInstance = new mainSplit3.ToActivatedEventHandler();
    }

    /// <summary>
    /// Returns Misc.noActionA for any input and is passed as the final argument of the popups
    /// raised in this file.
    /// </summary>
    [Serializable]
    internal sealed class NoOpAsyncA : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoOpAsyncA()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly mainSplit3.NoOpAsyncA NoOpAsyncAInstance = new mainSplit3.NoOpAsyncA();
    }

    /// <summary>
    /// Handler that unregisters the global Alt+C hot key from the invisible window's handle.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class UnregisterAltCHotKeyHandler
    {
        internal static void Invoke(object s, EventArgs ea)
        {
            // When the Alt+C shortcut is turned off in configuration, there is nothing to
            // unregister, so the handler returns without touching the window.
            if (!configFile.gGlobalShortcutAltC)
            {
                return;
            }

            FSharpOption<nint> mHwnd = wndInvisible.mHwnd;

            // If the invisible window has no handle yet, there is no registration to remove.
            if (mHwnd == null)
            {
                return;
            }

            FSharpOption<nint> fSharpOption = mHwnd;

            nint value = fSharpOption.Value;

            bool flag;

            try
            {
                // Any exception from the unregister call counts as a failed unregister, so the
                // popup path below runs instead of the exception propagating.
                flag = Misc.UnregisterHotKey(value, Misc.gIdHotKeyTabblesAltC);
            }
            catch (Exception obj)
            {
                object obj2 = ((!(obj is RuntimeWrappedException)) ? ((object)obj) : ((RuntimeWrappedException)obj).WrappedException);

                Exception ex = (Exception)obj2;

                flag = false;
            }

            // On success, the handler stops here and shows nothing.
            if (flag)
            {
                return;
            }

            try
            {
                // The parameterless Win32Exception takes its message from the calling thread's
                // last Win32 error code, so the popup text describes the most recent failing
                // native call.
                Win32Exception ex2 = new Win32Exception();

                string message = ((Exception)(object)ex2).Message;

                popup.showPopup3(sd(Resource1.infoShort), message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, popupColor.PopupColorError, null, FSharpList<phTag>.Empty, mainSplit3.NoOpAsyncA.NoOpAsyncAInstance);
            }
            catch (Exception obj3)
            {
                // A failure while showing the popup is caught here and goes no further, so this
                // event handler never throws.
                object obj4 = ((!(obj3 is RuntimeWrappedException)) ? ((object)obj3) : ((RuntimeWrappedException)obj3).WrappedException);

                Exception ex3 = (Exception)obj4;
            }
        }
    }

    /// <summary>
    /// Adds the given delegate to the panel's Deactivated event. RemoveDeactivatedHandler performs
    /// the matching removal with the same delegate.
    /// </summary>
    [Serializable]
    internal sealed class AddDeactivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal AddDeactivatedHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            ((Window)(object)fp).Deactivated += eventDelegate;

            return null;
        }
    }

    [Serializable]
    internal sealed class RemoveDeactivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal RemoveDeactivatedHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            ((Window)(object)fp).Deactivated -= eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Same adaptation as CallbackEventAdapter2, a curried callback behind an EventHandler
    /// signature, kept as a separate type for the Deactivated event.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class DeactivatedEventAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public DeactivatedEventAdapter(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, EventArgs delegateArg1)
        {
            FSharpFunc<object, EventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a new DeactivatedEventAdapter around the given callback for each call, so each
    /// conversion of one callback returns a different delegate.
    /// </summary>
    [Serializable]
    internal sealed class ToDeactivatedEventHandler : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        [DebuggerNonUserCode]
        internal ToDeactivatedEventHandler()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new mainSplit3.DeactivatedEventAdapter(callback).Invoke;
        }

        internal static readonly mainSplit3.ToDeactivatedEventHandler ToDeactivatedInstance = new mainSplit3.ToDeactivatedEventHandler();
    }

    /// <summary>
    /// Returns Misc.noActionA for any input, the final argument of the Alt+C registration failure
    /// popup.
    /// </summary>
    [Serializable]
    internal sealed class NoOpAsyncB : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoOpAsyncB()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly mainSplit3.NoOpAsyncB NoOpAsyncBInstance = new mainSplit3.NoOpAsyncB();
    }

    /// <summary>
    /// Handler that registers the global Alt+C hot key on the invisible window's handle.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class RegisterAltCHotKeyHandler
    {
        internal static void Invoke(object s, EventArgs ea)
        {
            // The config flag gates registration. Because a failure below clears this flag, both
            // this handler and the unregister handler return here from then on, so the error popup
            // appears at most once.
            if (!configFile.gGlobalShortcutAltC)
            {
                return;
            }

            FSharpOption<nint> mHwnd = wndInvisible.mHwnd;

            if (mHwnd == null)
            {
                return;
            }

            FSharpOption<nint> fSharpOption = mHwnd;

            nint value = fSharpOption.Value;

            // A successful registration ends the handler with no popup and the flag left set.
            if (Misc.myRegisterHotKeyAltC(value))
            {
                return;
            }

            popup.showPopup3(sd(Resource1.infoShort), sd(Resource1.couldNotInitializeGlobalAltC), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, popupColor.PopupColorError, null, FSharpList<phTag>.Empty, mainSplit3.NoOpAsyncB.NoOpAsyncBInstance);

            // Clearing the flag after a failed registration stops later calls from retrying, and
            // stops the unregister handler from trying to remove a hot key that was never
            // registered.
            configFile.gGlobalShortcutAltC = false;
        }
    }

    /// <summary>
    /// Adds the given key handler to the panel's PreviewKeyDown event. RemovePreviewKeyDownHandler
    /// removes it and needs the same delegate instance.
    /// </summary>
    [Serializable]
    internal sealed class AddPreviewKeyDownHandler : FSharpFunc<KeyEventHandler, Unit>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal AddPreviewKeyDownHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            ((UIElement)(object)fp).PreviewKeyDown += eventDelegate;

            return null;
        }
    }

    [Serializable]
    internal sealed class RemovePreviewKeyDownHandler : FSharpFunc<KeyEventHandler, Unit>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal RemovePreviewKeyDownHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            ((UIElement)(object)fp).PreviewKeyDown -= eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Adapts a curried callback taking a sender and KeyEventArgs to the KeyEventHandler signature.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class PreviewKeyDownEventAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

        public PreviewKeyDownEventAdapter(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, KeyEventArgs delegateArg1)
        {
            FSharpFunc<object, KeyEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converts a curried key callback into a new KeyEventHandler for each call. The instance below
    /// is shared because the converter has no state.
    /// </summary>
    [Serializable]
    internal sealed class ToPreviewKeyDownEventHandler : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        [DebuggerNonUserCode]
        internal ToPreviewKeyDownEventHandler()
        {
        }

        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            return new mainSplit3.PreviewKeyDownEventAdapter(callback).Invoke;
        }

        internal static readonly mainSplit3.ToPreviewKeyDownEventHandler ToPreviewKeyDownInstance = new mainSplit3.ToPreviewKeyDownEventHandler();
    }

    /// <summary>
    /// Returns a fresh enumerator over the captured UIElementCollection each time it runs, so each
    /// pass starts from the first child.
    /// </summary>
    [Serializable]
    internal sealed class GetChildEnumerator : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public UIElementCollection inputSequence;

        [DebuggerNonUserCode]
        internal GetChildEnumerator(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }
    }

    [Serializable]
    internal sealed class MoveNextFunc : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal MoveNextFunc()
        {
        }

        /// <summary>
        /// MoveNext must return true before Current is read. After the last child it returns false.
        /// </summary>
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly mainSplit3.MoveNextFunc MoveNextInstance = new mainSplit3.MoveNextFunc();
    }

    [Serializable]
    internal sealed class CurrentElementFunc : FSharpFunc<IEnumerator, UIElement>
    {
        [DebuggerNonUserCode]
        internal CurrentElementFunc()
        {
        }

        public override UIElement Invoke(IEnumerator enumerator)
        {
            // The cast relies on every item in a UIElementCollection being a UIElement.
            return (UIElement)enumerator.Current;
        }

        internal static readonly mainSplit3.CurrentElementFunc CurrentElementInstance = new mainSplit3.CurrentElementFunc();
    }

    /// <summary>
    /// Creates a new object, stores it as the current preview token in Misc0 and returns it to the
    /// caller, replacing any earlier token.
    /// </summary>
    [Serializable]
    internal sealed class CreatePreviewToken : FSharpFunc<Unit, object>
    {
        [DebuggerNonUserCode]
        internal CreatePreviewToken()
        {
        }

        public override object Invoke(Unit unitVar0)
        {
            // A plain new object is unique by reference, so it cannot equal any token created
            // earlier.
            object result = new object();

            Misc0.tokenCheDenotaIlPermessoDiScrivereIlPreviewPanel = result;

            return result;
        }

        internal static readonly mainSplit3.CreatePreviewToken CreatePreviewTokenInstance = new mainSplit3.CreatePreviewToken();
    }

    /// <summary>
    /// Reports whether the shared preview token is still the one captured in mioToken.
    /// </summary>
    [Serializable]
    internal sealed class PreviewTokenEqualityFunc : FSharpFunc<Unit, bool>
    {
        public object mioToken;

        [DebuggerNonUserCode]
        internal PreviewTokenEqualityFunc(object mioToken)
        {
            this.mioToken = mioToken;
        }

        public override bool Invoke(Unit unitVar0)
        {
            // For plain objects, generic equality comes down to reference equality. For example,
            // if request A stores token tA and request B later stores tB, A's check returns false
            // and only B's returns true.
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(Misc0.tokenCheDenotaIlPermessoDiScrivereIlPreviewPanel, mioToken);
        }
    }

    /// <summary>
    /// Continuation that starts the background preview for ct in fp only when it receives true,
    /// meaning permission is still held, and otherwise completes with no effect.
    /// </summary>
    [Serializable]
    internal sealed class CommentPreviewContinuation : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public ctInDbFormat ct;

        [DebuggerNonUserCode]
        internal CommentPreviewContinuation(wnd_file_panel fp, ctInDbFormat ct)
        {
            this.fp = fp;

            this.ct = ct;
        }

        public override FSharpAsync<Unit> Invoke(bool hoAncoraIlPermesso)
        {
            // With false, the token has been replaced, so no preview starts.
            if (!hoAncoraIlPermesso)
            {
                return DefaultAsyncBuilder.Zero();
            }

            // attivaPreviewDelFileInBg is called directly rather than awaited, and the async
            // completes right after the call returns.
            comments.attivaPreviewDelFileInBg(ct, fp);

            return DefaultAsyncBuilder.Zero();
        }
    }
}
