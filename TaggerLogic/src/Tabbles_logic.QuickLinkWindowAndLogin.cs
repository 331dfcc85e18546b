/*
 * Adapts WPF events to F# function values, and runs the login step of startup as an F# async
 * workflow. Subscriber and unsubscriber pairs attach or detach a delegate on a fixed Button or
 * TextBlock. The handler factories turn a curried F# callback into a WPF delegate through an
 * adapter object that forwards both event arguments. Two handler classes capture a userData value
 * and, when their event fires, start the quick-link OK action or the create-on-the-fly action with
 * StartImmediate. For login, ShowLoginDialogAsync delays LoginDialogOrCachedAuth and binds its
 * optional result to ProcessLoginResult, which fetches the user's data and binds that to
 * AuthContinuation, so each stage runs only after the previous one completes.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using static dbFunctionsWithTransactions;
using static Misc;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    #region /UI functions

    /// <summary>
    /// Applying this F# function to a RoutedEventHandler attaches it to the captured Button's
    /// Click. ButtonClickUnsubscriber2 removes a handler only when it gets the same delegate
    /// instance that was attached here.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickSubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;
        [DebuggerNonUserCode]
        internal ButtonClickSubscriber2(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            // Null is how the F# unit value is represented, so callers receive unit.
            return null;
        }
    }

    /// <summary>
    /// Counterpart of ButtonClickSubscriber2 that detaches the delegate from Click. Removing a
    /// delegate that was never attached leaves the event's handler list unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickUnsubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;
        [DebuggerNonUserCode]
        internal ButtonClickUnsubscriber2(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }


    /// <summary>
    /// Holds a curried F# callback that takes the sender and then the RoutedEventArgs. Its Invoke
    /// method has the RoutedEventHandler signature, so a WPF delegate can be bound to it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the callback supports
            // two-argument application, and otherwise applies them one at a time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converts a curried F# callback into a RoutedEventHandler. Each call builds a new adapter, so
    /// two calls with the same callback give delegates that are not equal, and the exact delegate
    /// returned must be kept if it is to be unsubscribed later.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory4 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory4()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventAdapter(callback).Invoke);
        }

        /// <summary>
        /// A single shared instance is enough because the factory holds no state.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory4 Instance = new RoutedEventHandlerFactory4();
    }


    /// <summary>
    /// Click handler for the quick-link window's OK button. The captured uid is passed on every
    /// click.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OkButtonPressedHandler
    {
        public userData uid;

        public OkButtonPressedHandler(userData uid)
        {
            this.uid = uid;
        }
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> t = mainRec.on_ok_button_pressed_in_wnd_quick_link(false, this.uid);
            // StartImmediate runs the workflow's first synchronous part on the calling thread,
            // which for a click is the UI thread. Passing null as the token option means the
            // default cancellation token is used.
            FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(t), null);
        }
    }

    /// <summary>
    /// Same subscribe pattern as the Button pair, but on a TextBlock's MouseLeftButtonDown event.
    /// </summary>
    [Serializable]
    internal sealed class MouseDownSubscriber2 : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;
        [DebuggerNonUserCode]
        internal MouseDownSubscriber2(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches from MouseLeftButtonDown. This only works when given the delegate instance that
    /// MouseDownSubscriber2 attached.
    /// </summary>
    [Serializable]
    internal sealed class MouseDownUnsubscriber2 : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;
        [DebuggerNonUserCode]
        internal MouseDownUnsubscriber2(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }



    /// <summary>
    /// Forwards a curried F# callback as a MouseButtonEventHandler, in the same way
    /// RoutedEventAdapter does for routed events.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseButtonCallbackAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackAdapter(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a new MouseButtonCallbackAdapter for each callback, so the delegate it returns must
    /// be kept in order to detach it later.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal MouseButtonHandlerFactory2()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackAdapter(callback).Invoke);
        }

        internal static readonly MouseButtonHandlerFactory2 Instance = new MouseButtonHandlerFactory2();
    }



    /// <summary>
    /// Mouse handler that starts creating a tabble from the text typed in the quick-tag window.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CreateTabbleClickHandler
    {
        public userData uid;

        public CreateTabbleClickHandler(userData uid)
        {
            this.uid = uid;
        }
        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // The global gWndQuickTag is read when the click happens, not when the handler is
            // built, so whichever window is current at that moment is used.
            var akTxtBoxTBTopTag = Misc.gWndQuickTag.ts;
            var t3 = akTxtBoxTBTopTag.txt_tabble.Text.Trim();
            // The trimmed text becomes the option. For example, "  work " gives Some("work"),
            // while "" or a string of only spaces gives None (null).
            FSharpOption<string> str = !string.Equals(t3, "") ? FSharpOption<string>.Some(t3) : null;
            // The same text-box holder, window and arrange-mode globals read for this click are
            // passed along with the captured uid.
            FSharpAsync<Unit> t = mainRec.ui_create_tabble_on_the_fly(false, str, akTxtBoxTBTopTag, Misc.gWndQuickTag, Misc.gArrangeModeQuickTag, this.uid);
            // Started the same way as the OK handler: the first synchronous part runs on the UI
            // thread with the default cancellation token.
            FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(t), null);
        }
    }

    /// <summary>
    /// Attaches to PreviewMouseLeftButtonDown. As a tunnelling event, it reaches a handler attached
    /// here before the bubbling MouseLeftButtonDown does.
    /// </summary>
    [Serializable]
    internal sealed class PreviewMouseDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;
        [DebuggerNonUserCode]
        internal PreviewMouseDownSubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.PreviewMouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches from PreviewMouseLeftButtonDown and needs the same delegate instance that
    /// PreviewMouseDownSubscriber attached.
    /// </summary>
    [Serializable]
    internal sealed class PreviewMouseDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;
        [DebuggerNonUserCode]
        internal PreviewMouseDownUnsubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.PreviewMouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }



    /// <summary>
    /// Same two-argument forwarding as MouseButtonCallbackAdapter, kept as a separate type used by
    /// MouseButtonCallbackHandlerFactory.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseButtonCallbackForwarder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackForwarder(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Each call wraps the callback in a new MouseButtonCallbackForwarder, so delegates from
    /// separate calls are never equal for removal.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonCallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal MouseButtonCallbackHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackForwarder(callback).Invoke);
        }

        internal static readonly MouseButtonCallbackHandlerFactory Instance = new MouseButtonCallbackHandlerFactory();
    }


    /// <summary>
    /// Applying this to unit gives a fresh enumerator over the captured UIElementCollection.
    /// Together with the MoveNext and Current functions below, this lets the collection be walked
    /// as a sequence more than once.
    /// </summary>
    [Serializable]
    internal sealed class UIElementEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public UIElementCollection inputSequence;
        [DebuggerNonUserCode]
        internal UIElementEnumeratorFactory(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }
        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Advances the enumerator. It returns false once it moves past the last element, and on the
    /// first call when the collection is empty.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextFunc : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal EnumeratorMoveNextFunc()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly EnumeratorMoveNextFunc Instance = new EnumeratorMoveNextFunc();
    }

    /// <summary>
    /// Reads the current item as a UIElement. This is only meaningful after MoveNext has returned
    /// true.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorCurrentFunc : FSharpFunc<IEnumerator, UIElement>
    {
        [DebuggerNonUserCode]
        internal EnumeratorCurrentFunc()
        {
        }

        public override UIElement Invoke(IEnumerator enumerator)
        {
            return (UIElement)enumerator.Current;
        }

        internal static readonly EnumeratorCurrentFunc Instance = new EnumeratorCurrentFunc();
    }

    /// <summary>
    /// Maps a ucTabbleTree to an AkaEntry built from its m_ak and mInitTabbleElementData. The entry
    /// uses the dialog canvas target, the AkpOther origin and false for the last flag.
    /// </summary>
    [Serializable]
    internal sealed class TabbleTreeToAkaFactory : FSharpFunc<ucTabbleTree, AkaEntry>
    {
        [DebuggerNonUserCode]
        internal TabbleTreeToAkaFactory()
        {
        }

        public override AkaEntry Invoke(ucTabbleTree uc)
        {
            return new AkaEntry(uc.m_ak, what_canvas_to_put_tabble_into.Wctpti_dialog, ListItemOrigin.AkpOther, uc.mInitTabbleElementData, false);
        }

        internal static readonly TabbleTreeToAkaFactory Instance = new TabbleTreeToAkaFactory();
    }

    /// <summary>
    /// A no-op function from unit to unit that can be used wherever an F# unit -&gt; unit function
    /// is required.
    /// </summary>
    [Serializable]
    internal sealed class UnitIdentity : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal UnitIdentity()
        {
        }

        public override Unit Invoke(Unit a)
        {
            return null;
        }

        internal static readonly UnitIdentity Instance = new UnitIdentity();
    }
    #endregion /UI functions


    #region /Login

    [Serializable]
    internal sealed partial class AuthContinuation : FSharpFunc<FSharpOption<userData>, FSharpAsync<FSharpOption<userData>>>
    {
        /// <summary>
        /// These fields are state captured for the step after the user data fetch: the startup
        /// result, the login result and its AuthOk form.
        /// </summary>
        public tabblesStartupResult startResult;
        public showWndLoginResult LoginResult;
        public authResult newAuthResult;
        [DebuggerNonUserCode]
        internal AuthContinuation(tabblesStartupResult startResult, showWndLoginResult swl, authResult newAuthResult)
        {
            this.startResult = startResult;
            this.LoginResult = swl;
            this.newAuthResult = newAuthResult;
        }

        /// <summary>
        /// The user's data, as fetched for the login; None when there is no such user.
        /// </summary>
        public override FSharpAsync<FSharpOption<userData>> Invoke(FSharpOption<userData> ud)
        {
            // Wraps the fetched option in a new async through ReturnUserDataOption. The workflow
            // therefore yields the fetch's outcome as its own result.
            return AsyncPrimitives.MakeAsync(new ReturnUserDataOption(ud));
        }
    }

    /// <summary>
    /// Async step that runs the computation and then passes its user-data option to the binder.
    /// ProcessLoginResult uses it to chain the user-data fetch into AuthContinuation.
    /// </summary>
    [Serializable]
    internal sealed class BindAsync : FSharpFunc<AsyncActivation<FSharpOption<userData>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<userData>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<userData>, FSharpAsync<FSharpOption<userData>>> binder;
        [DebuggerNonUserCode]
        internal BindAsync(FSharpAsync<FSharpOption<userData>> computation, FSharpFunc<FSharpOption<userData>, FSharpAsync<FSharpOption<userData>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<userData>> ctxt)
        {
            // Bind runs in the caller's activation context, so the outer workflow's cancellation
            // and its exception continuations apply to both the computation and the binder.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second stage of the login chain. It receives the login result as an option and turns it into
    /// the user's data.
    /// </summary>
    [Serializable]
    internal sealed class ProcessLoginResult : FSharpFunc<FSharpOption<showWndLoginResult>, FSharpAsync<FSharpOption<userData>>>
    {
        public tabblesStartupResult startResult;
        [DebuggerNonUserCode]
        internal ProcessLoginResult(tabblesStartupResult startResult)
        {
            this.startResult = startResult;
        }
        public override FSharpAsync<FSharpOption<userData>> Invoke(FSharpOption<showWndLoginResult> mUid)
        {
            // A null option is None, meaning there is no login result. In that case disp() runs
            // first, and then the workflow continues with NoUserDataAfterDispatch.
            if (mUid == null)
            {
                FSharpAsync<Unit> a = Tabbles_decl.disp();
                FSharpFunc<Unit, FSharpAsync<FSharpOption<userData>>> b = NoUserDataAfterDispatch.Instance;
                return AsyncPrimitives.MakeAsync(new BindDispatchThenNoUserData(a, b));
            }

            showWndLoginResult value = mUid.Value;
            // The login result is wrapped as an AuthOk authResult here so that AuthContinuation
            // receives both the raw login result and its authResult form.
            authResult swlAsAuthResult = authResult.NewAuthOk(value);

            // The splash text is set before the startup check, so the logged-in message appears
            // even when that check fails.
            gSplashScreen.txt.Text = Tabbles_decl.sd(Resource1.weAreLoggedIn);

            // A failed startup result is not expected at this point. It is reported through fail2,
            // and if fail2 returns, the workflow yields None.
            if (startResult.IsSuccess == false)
            {
                Tabbles_decl.fail2<Unit>("should have exited before vrj8fr4j7f4yhf4");
                return AsyncPrimitives.MakeAsync(new ReturnUserDataOption(null));
            }

            // Shown while the fetch below runs, so the splash screen reflects the wait for user
            // data.
            gSplashScreen.txt.Text = Tabbles_decl.sd(Resource1.gettingYourDataAndDbVer);

            // The fetch uses the UserName and Password values from the login result. Its outcome is handed
            // to AuthContinuation, which also keeps startResult for the next step.
            var t = dbFunctionsWithTransactions.getUserDataOfUserIdRetryForever2(value.UserName, value.Password);
            var b2 = new AuthContinuation(startResult, value, swlAsAuthResult);
            // MakeAsync only describes the bind. The fetch starts when the outer workflow reaches
            // this step, not when ProcessLoginResult is applied.
            return AsyncPrimitives.MakeAsync(new BindAsync(t, b2));
        }
    }

    /// <summary>
    /// Same bind shape as BindAsync, but its computation yields the login window's optional result
    /// instead of user data.
    /// </summary>
    [Serializable]
    internal sealed class BindLoginResultAsync : FSharpFunc<AsyncActivation<FSharpOption<userData>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<showWndLoginResult>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<showWndLoginResult>, FSharpAsync<FSharpOption<userData>>> binder;
        [DebuggerNonUserCode]
        internal BindLoginResultAsync(FSharpAsync<FSharpOption<showWndLoginResult>> computation, FSharpFunc<FSharpOption<showWndLoginResult>, FSharpAsync<FSharpOption<userData>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<userData>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Entry point of the login chain. Applying it to unit builds the workflow, and nothing runs
    /// until that workflow is started.
    /// </summary>
    [Serializable]
    internal sealed class ShowLoginDialogAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<userData>>>
    {
        public tabblesStartupResult startResult;
        public FSharpOption<authResult> doNotShowWndLoginIfThisAuthResultIsOk;
        [DebuggerNonUserCode]
        internal ShowLoginDialogAsync(tabblesStartupResult startResult, FSharpOption<authResult> doNotShowWndLoginIfThisAuthResultIsOk)
        {
            this.startResult = startResult;
            this.doNotShowWndLoginIfThisAuthResultIsOk = doNotShowWndLoginIfThisAuthResultIsOk;
        }

        public override FSharpAsync<FSharpOption<userData>> Invoke(Unit a)
        {
            // Logs entry into the login step before any dialog or fetch work begins.
            myLog.logPrint("showLoginDialogAndCheckDbVersion2", null, false);

            // Delay defers the work of LoginDialogOrCachedAuth until the workflow runs. The
            // optional authResult is handed to it unchanged.
            FSharpAsync<FSharpOption<showWndLoginResult>> t = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoginDialogOrCachedAuth(doNotShowWndLoginIfThisAuthResultIsOk));
            FSharpFunc<FSharpOption<showWndLoginResult>, FSharpAsync<FSharpOption<userData>>> b = new ProcessLoginResult(startResult);

            // The login result flows into ProcessLoginResult, so the whole workflow's value is the
            // user's data option produced at the end of that chain.
            return AsyncPrimitives.MakeAsync(new BindLoginResultAsync(t, b));
        }
    }

    #endregion Login
}
