/*
 * Builds the WPF click handlers that start a shared-database (TmLan) login from the login window,
 * plus the async steps they chain together. A click handler delays a start function, passes it
 * through Misc.catchAsyncExcAndShowCrashExceptCanceled and starts it on the clicking thread. The
 * start function disables the window, sets the global mode to TmLan and binds
 * CreateLoginForUserAsync to a final step. There are two nearly identical chains, which differ in
 * the flag given to CreateLoginForUserAsync and in the final step. Closures for one window share a
 * single lUid reference cell, so a value one step stores there is seen by the others. Small
 * helpers attach or detach RoutedEventHandlers on a Button and turn curried F# callbacks into
 * RoutedEventHandler delegates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit2
{
    internal sealed partial class BindAsyncStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs the computation field in the caller's activation context; on success it calls
        /// binder with unit and continues with the async binder returns, and that async's outcome
        /// becomes this step's outcome.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Start function for the first login button, built by LoginClickHandler2 and run by Delay only
    /// when the async is started; it captures the shared lUid cell and the login window.
    /// </summary>
    [Serializable]
    internal sealed class LoginStartFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Mutable reference cell handed on to CreateLoginForUserAsync, so anything stored in it is
        /// visible to every closure holding the same cell.
        /// </summary>
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        public TaggerLibCSharp.wndLogin wndLog;

        internal LoginStartFunc(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The window's controls stop taking input, such as a second click, before any login
            // step runs; because StartImmediate runs the delayed function at once, this happens
            // synchronously inside the click.
            wndLog.IsEnabled = false;
            // The mode is set to TmLan before CreateLoginForUserAsync is called, so the login steps built by CreateLoginForUserAsync
            // already see shared-database mode when they run.
            Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(Tabbles_decl.tabblesMode.TmLan);
            // false selects the first-button variant, while LoginStartFuncAlt passes true; the
            // async returned here is started by Bind below, not by this line.
            FSharpAsync<Unit> computation = mainSplit2.CreateLoginForUserAsync(lUid, wndLog, false);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2.MakeUnitAsyncFactoryB.Instance;
            // Bind runs CreateLoginForUserAsync's computation first and only then calls the binder. If CreateLoginForUserAsync throws or
            // is cancelled, the binder is skipped and the failure goes on to the caller.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindAsyncStep5(computation, binder));
        }
    }

    /// <summary>
    /// Holds the state a Click delegate needs, so Invoke can be a plain instance method with the
    /// RoutedEventHandler signature.
    /// </summary>
    [Serializable]
    internal sealed class LoginClickHandler2
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        public TaggerLibCSharp.wndLogin wndLog;

        public LoginClickHandler2(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers LoginStartFunc.Invoke until the computation starts, so its side
            // effects, and any exception it throws while building the chain, happen inside the
            // async and reach the wrapper below instead of escaping the event handler.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2.LoginStartFunc(lUid, wndLog));
            // StartImmediate runs on the current thread and returns to the caller at the first
            // asynchronous wait; null means no cancellation token is given, so the default one is
            // used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Event-add function for a Button's Click, in the delegate-taking shape F# uses for
    /// subscription; the returned null is the unit value.
    /// </summary>
    [Serializable]
    internal sealed class AddClickHandler4 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal AddClickHandler4(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Counterpart of AddClickHandler4; -= only detaches a delegate equal to one that was added, so
    /// the same RoutedEventHandler instance must be passed.
    /// </summary>
    [Serializable]
    internal sealed class RemoveClickHandler4 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal RemoveClickHandler4(Button eventTarget)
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
    /// Adapts a curried F# function of the form object -&gt; RoutedEventArgs -&gt; unit into a
    /// method with the RoutedEventHandler signature.
    /// </summary>
    [Serializable]
    internal sealed class CallbackInvoker3
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackInvoker3(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies both arguments in one call when callback supports that, instead
            // of first building the partial application with sender and then applying args.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class CallbackInvokerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        /// <summary>
        /// The factory has no state, so one shared instance suffices; each Invoke still creates a
        /// new CallbackInvoker3.
        /// </summary>
        internal static readonly mainSplit2.CallbackInvokerFactory Instance = new mainSplit2.CallbackInvokerFactory();

        internal CallbackInvokerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Each call yields a new delegate, so two calls with the same callback give handlers
            // that are not equal, and one cannot be used to remove the other.
            return new RoutedEventHandler(new mainSplit2.CallbackInvoker3(callback).Invoke);
        }
    }

    /// <summary>
    /// Body of an async that finishes at once with unit; it is stateless, which is why one shared
    /// Instance is used.
    /// </summary>
    [Serializable]
    internal sealed class SuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly mainSplit2.SuccessStep Instance = new mainSplit2.SuccessStep();

        internal SuccessStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // null is the unit value handed to the success continuation in ctxt.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns an async built on SuccessStep, which
    /// completes at once; BindAsyncStepAlt uses it as the last step after CreateLoginForUserAsync.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit2.ReturnUnitAsyncStep Instance = new mainSplit2.ReturnUnitAsyncStep();

        internal ReturnUnitAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit2.SuccessStep.Instance);
        }
    }

    [Serializable]
    internal sealed class BindAsyncStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Async that Bind starts first; LoginStartFuncAlt fills it with the result of
        /// CreateLoginForUserAsync called with true.
        /// </summary>
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncStepAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Same shape as BindAsyncStep5, but here the binder is always ReturnUnitAsyncStep, so the
        /// result is just CreateLoginForUserAsync's computation followed by a plain finish.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Start function for the second login button, built by LoginClickHandlerAlt; it captures the
    /// same kind of state as LoginStartFunc.
    /// </summary>
    [Serializable]
    internal sealed class LoginStartFuncAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        public TaggerLibCSharp.wndLogin wndLog;

        internal LoginStartFuncAlt(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Runs synchronously inside the click, before the mode change and before any login
            // step.
            wndLog.IsEnabled = false;
            Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(Tabbles_decl.tabblesMode.TmLan);
            // Same sequence as LoginStartFunc, except CreateLoginForUserAsync gets true and the chain ends with
            // ReturnUnitAsyncStep instead of MakeUnitAsyncFactoryB.Instance.
            FSharpAsync<Unit> computation = mainSplit2.CreateLoginForUserAsync(lUid, wndLog, true);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2.ReturnUnitAsyncStep.Instance;
            // The whole chain is wrapped as one async, so none of its steps run until the outer
            // computation is started.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindAsyncStepAlt(computation, binder));
        }
    }

    /// <summary>
    /// Click handler for the second button; it matches LoginClickHandler2 except that it delays
    /// LoginStartFuncAlt.
    /// </summary>
    [Serializable]
    internal sealed class LoginClickHandlerAlt
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        public TaggerLibCSharp.wndLogin wndLog;

        public LoginClickHandlerAlt(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2.LoginStartFuncAlt(lUid, wndLog));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Same behaviour as AddClickHandler4, adding the delegate to the Click event of the Button it
    /// was built with.
    /// </summary>
    [Serializable]
    internal sealed class AddButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal AddButtonClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same behaviour as RemoveClickHandler4; the delegate must be the same instance that was
    /// added.
    /// </summary>
    [Serializable]
    internal sealed class RemoveButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal RemoveButtonClickHandler(Button eventTarget)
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
    /// Same adapter as CallbackInvoker3, turning a curried F# callback into a
    /// RoutedEventHandler-shaped method.
    /// </summary>
    [Serializable]
    internal sealed class CallbackInvokerAlt
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackInvokerAlt(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Stateless counterpart of CallbackInvokerFactory; each call wraps the callback in a new
    /// CallbackInvokerAlt and delegate.
    /// </summary>
    [Serializable]
    internal sealed class CallbackInvokerAltFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly mainSplit2.CallbackInvokerAltFactory Instance = new mainSplit2.CallbackInvokerAltFactory();

        internal CallbackInvokerAltFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new mainSplit2.CallbackInvokerAlt(callback).Invoke);
        }
    }

    /// <summary>
    /// Completes at once with unit, like SuccessStep; ReturnUnitAsyncStepAlt uses it as its body.
    /// </summary>
    [Serializable]
    internal sealed class SuccessStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly mainSplit2.SuccessStepAlt Instance = new mainSplit2.SuccessStepAlt();

        internal SuccessStepAlt()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Final binder after HandleLoginResultAsync in LoginResultHandler3; it ignores its argument
    /// and yields an async that completes at once.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsyncStepAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit2.ReturnUnitAsyncStepAlt Instance = new mainSplit2.ReturnUnitAsyncStepAlt();

        internal ReturnUnitAsyncStepAlt()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit2.SuccessStepAlt.Instance);
        }
    }

    /// <summary>
    /// Bind step built by LoginResultHandler3: it runs HandleLoginResultAsync's async, then
    /// ReturnUnitAsyncStepAlt.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStepAlt2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncStepAlt2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Its type matches the binder of TryLoginBindStep, so it can receive the resultTryLoginCommon
    /// that the login attempt yields.
    /// </summary>
    [Serializable]
    internal sealed class LoginResultHandler3 : FSharpFunc<mainSplit2.resultTryLoginCommon, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        public TaggerLibCSharp.wndLogin wndLog;

        internal LoginResultHandler3(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        /// <summary>
        /// Passes the result of the shared login attempt to HandleLoginResultAsync together with the same lUid
        /// reference and window. Because lUid is an FSharpRef, a value HandleLoginResultAsync writes to it is visible
        /// to everyone else holding that reference.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(mainSplit2.resultTryLoginCommon res)
        {
            FSharpAsync<Unit> computation = mainSplit2.HandleLoginResultAsync(lUid, wndLog, res);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2.ReturnUnitAsyncStepAlt.Instance;
            // If HandleLoginResultAsync's async fails or is cancelled, the final unit step is
            // skipped and the failure passes out through the activation context.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindAsyncStepAlt2(computation, binder));
        }
    }

    /// <summary>
    /// Bind step whose first computation yields a resultTryLoginCommon; Bind passes that value to
    /// binder, and the step finishes with the unit async the binder returns.
    /// </summary>
    [Serializable]
    internal sealed class TryLoginBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<mainSplit2.resultTryLoginCommon> computation;

        public FSharpFunc<mainSplit2.resultTryLoginCommon, FSharpAsync<Unit>> binder;

        internal TryLoginBindStep(FSharpAsync<mainSplit2.resultTryLoginCommon> computation, FSharpFunc<mainSplit2.resultTryLoginCommon, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The type arguments are the step's result type and the computation's result type:
            // ctxt expects Unit, and computation produces resultTryLoginCommon.
            return AsyncPrimitives.Bind<Unit, mainSplit2.resultTryLoginCommon>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ConnectionStringContinuation : FSharpFunc<mainSplit2.getConnectionStringResult, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Continuation that takes a getConnectionStringResult and returns a unit async; it carries
        /// the shared lUid cell, the window and the credentials it needs.
        /// </summary>
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        public TaggerLibCSharp.wndLogin wndLog;

        /// <summary>
        /// The user name or email and the password are captured when the continuation is built, so
        /// they are available once the connection string result arrives.
        /// </summary>
        public string sytadorUserNameEmail;

        public string sytadorPassword;

        internal ConnectionStringContinuation(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog, string sytadorUserNameEmail, string sytadorPassword)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.sytadorUserNameEmail = sytadorUserNameEmail;
            this.sytadorPassword = sytadorPassword;
        }
    }
}
