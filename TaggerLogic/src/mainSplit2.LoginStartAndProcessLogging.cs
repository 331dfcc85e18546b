/*
 * Builds the asynchronous steps behind the login window, and the steps that log a launched
 * process's output, as F# async values made from FSharpFunc subclasses. A mouse-button handler
 * starts the login flow at once on the calling thread. That flow disables the window, fetches a
 * connection string and passes the result to ConnectionStringHandler. Bind classes chain one async
 * to the next through AsyncPrimitives.Bind, and stateless singletons supply asyncs that just
 * complete with unit. Separate loggers read a process's standard output and error and pass the
 * text to logLocal, and small adapters attach or detach RoutedEventHandlers on a Button's Click
 * event.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static dbFunctionsWithTransactions;
using TaggerLibCSharp;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;


public static partial class mainSplit2
{
    internal sealed partial class ConnectionStringHandler : FSharpFunc<mainSplit2.getConnectionStringResult, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Does no work itself: it packages a delayed step built from the login window and the
        /// fetched result, together with a function built from the same window, into the async that
        /// TryFinallyAsyncPassword produces.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(mainSplit2.getConnectionStringResult mconn)
        {
            // Delay defers creating the PasswordResultDialogAsync body until the returned async
            // actually runs, so building this value touches nothing.
            FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PasswordResultDialogAsync(wndLog, mconn));

            FSharpFunc<Unit, Unit> b = new ReenableLoginWindowAfterPassword(wndLog);

            return AsyncPrimitives.MakeAsync<Unit>(new TryFinallyAsyncPassword(a, b));
        }
    }

    /// <summary>
    /// Runs the connection-string fetch and, once it yields a result, passes that result to the
    /// binder to get the next async. If the fetch fails or is cancelled, Bind passes that outcome
    /// through the activation and never calls the binder.
    /// </summary>
    [Serializable]
    internal sealed class ConnectionStringBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<mainSplit2.getConnectionStringResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<mainSplit2.getConnectionStringResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ConnectionStringBinding(FSharpAsync<mainSplit2.getConnectionStringResult> computation, FSharpFunc<mainSplit2.getConnectionStringResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, mainSplit2.getConnectionStringResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the login flow. It runs when its delayed async is started, not when this object is
    /// created.
    /// </summary>
    [Serializable]
    internal sealed class LoginStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The login window that is disabled at start and then handed to ConnectionStringHandler.
        /// </summary>
        public TaggerLibCSharp.wndLogin wndLog;

        [DebuggerNonUserCode]
        internal LoginStart(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A disabled WPF window ignores user input, so no further interaction reaches it while
            // the fetch is pending; nothing in this method turns it back on.
            wndLog.IsEnabled = false;

            // Only the returned async value is obtained here; the Bind below is what starts it.
            FSharpAsync<mainSplit2.getConnectionStringResult> computation = mainSplit2.getConnectionStringFromWebService();

            FSharpFunc<mainSplit2.getConnectionStringResult, FSharpAsync<Unit>> binder = new ConnectionStringHandler(wndLog);

            return AsyncPrimitives.MakeAsync<Unit>(new ConnectionStringBinding(computation, binder));
        }
    }

    /// <summary>
    /// Holds the login window for a handler with the MouseButtonEventHandler shape.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WndLoginClickHandler
    {
        public TaggerLibCSharp.wndLogin wndLog;

        public WndLoginClickHandler(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Because LoginStart is wrapped in Delay, disabling the window and creating the fetch
            // happen only when the async starts, not at this line.
            FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoginStart(wndLog));

            // StartImmediate runs the async synchronously on the current thread up to its first
            // real suspension, so the window is already disabled before this handler returns.
            // Passing null means no cancellation token is supplied, so the default one is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    [Serializable]
    internal sealed partial class LoginContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// An FSharpRef is a shared mutable box, so a value written into it is seen by every
        /// closure holding the same instance.
        /// </summary>
        public FSharpRef<FSharpOption<showWndLoginResult>> lUid;
        public TaggerLibCSharp.wndLogin wndLog;
        /// <summary>
        /// The login outcome that is carried into the next step unchanged.
        /// </summary>
        public mainSplit2.resultTryLoginCommon authResult;

        [DebuggerNonUserCode]
        internal LoginContext(FSharpRef<FSharpOption<showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog, mainSplit2.resultTryLoginCommon authResult)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.authResult = authResult;
        }
    }

    /// <summary>
    /// Sequences two unit asyncs: the binder is called only after the computation completes
    /// successfully, and its async continues in the same activation.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Runs Tabbles_decl.disp() first and only then the LoginContext step. The same three captured
    /// values are passed through untouched, so the later step shares the same ref cell.
    /// </summary>
    [Serializable]
    internal sealed class DisposeThenLogin : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<showWndLoginResult>> lUid;
        public TaggerLibCSharp.wndLogin wndLog;
        public mainSplit2.resultTryLoginCommon authResult;

        [DebuggerNonUserCode]
        internal DisposeThenLogin(FSharpRef<FSharpOption<showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog, mainSplit2.resultTryLoginCommon authResult)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.authResult = authResult;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> a = Tabbles_decl.disp();

            FSharpFunc<Unit, FSharpAsync<Unit>> b = new LoginContext(lUid, wndLog, authResult);

            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep3(a, b));
        }
    }

    [Serializable]
    internal sealed class AddClickHandler3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal AddClickHandler3(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Returns null because F# represents unit as null.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Click -= only detaches a delegate equal to one already added, meaning the same target object
    /// and method. A new handler from RoutedEventHandlerFactory6 wraps a new RoutedEventCallback3,
    /// so passing one here removes nothing; the caller must pass the same instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class RemoveClickHandler3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal RemoveClickHandler3(Button eventTarget)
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
    /// Adapts a curried F# function, taking the sender and then RoutedEventArgs, to the
    /// two-argument signature that RoutedEventHandler requires.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallback3
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallback3(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the callback supports
            // two-argument invocation; otherwise it applies them one at a time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Each call creates a new adapter and a new delegate, so two handlers made from the same
    /// callback are not equal as delegates.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory6 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory6() { }

        public override RoutedEventHandler Invoke(
            FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallback3(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactory6 Instance = new RoutedEventHandlerFactory6();
    }

    /// <summary>
    /// Completes the current activation at once with unit (null) and does no other work; a single
    /// shared instance is enough because it holds no state.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedUnit() { }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedUnit Instance = new SucceedUnit();
    }

    /// <summary>
    /// Ignores its argument and returns an async that just finishes with unit; it is used as the
    /// step after the output log call.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsync2() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SucceedUnit.Instance);
        }

        internal static readonly ReturnUnitAsync2 Instance = new ReturnUnitAsync2();
    }

    /// <summary>
    /// Runs the output-log async and then ReturnUnitAsync2. An exception from logLocal skips the
    /// binder and goes down the activation's exception path.
    /// </summary>
    [Serializable]
    internal sealed class LogThenReturnBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal LogThenReturnBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed class ProcessOutputLogger : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndLogin wndLog;

        /// <summary>
        /// This process must have been started with standard output redirected; otherwise reading
        /// StandardOutput throws InvalidOperationException.
        /// </summary>
        public System.Diagnostics.Process LaunchedProcess;

        [DebuggerNonUserCode]
        internal ProcessOutputLogger(TaggerLibCSharp.wndLogin wndLog, System.Diagnostics.Process LaunchedProcess)
        {
            this.wndLog = wndLog;
            this.LaunchedProcess = LaunchedProcess;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // ReadToEnd blocks until the process closes its output stream, and it runs
            // synchronously inside Invoke on whichever thread executes this step, before any async
            // is created.
            string text = LaunchedProcess.StandardOutput.ReadToEnd();

            // Text is logged even when it is empty; for example, "ok" becomes "output: ok" and an
            // empty read becomes "output: ".
            FSharpAsync<Unit> a = mainSplit2.logLocal("output: " + text, wndLog);

            FSharpFunc<Unit, FSharpAsync<Unit>> b = ReturnUnitAsync2.Instance;

            return AsyncPrimitives.MakeAsync<Unit>(new LogThenReturnBind(a, b));
        }
    }

    /// <summary>
    /// Behaves the same as SucceedUnit, but as its own singleton, reached through
    /// ReturnSucceedUnit.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedUnitAlt() { }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedUnitAlt Instance = new SucceedUnitAlt();
    }

    /// <summary>
    /// Binder for ErrorLogBind: once the error line is logged, it returns an async that completes
    /// with unit.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSucceedUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnSucceedUnit() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg9)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SucceedUnitAlt.Instance);
        }

        internal static readonly ReturnSucceedUnit Instance = new ReturnSucceedUnit();
    }

    /// <summary>
    /// Runs the error-log async and then ReturnSucceedUnit; a failure in logging skips the binder.
    /// </summary>
    [Serializable]
    internal sealed class ErrorLogBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ErrorLogBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed class ProcessErrorLogger : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndLogin wndLog;

        public System.Diagnostics.Process LaunchedProcess;

        [DebuggerNonUserCode]
        internal ProcessErrorLogger(TaggerLibCSharp.wndLogin wndLog, System.Diagnostics.Process LaunchedProcess)
        {
            this.wndLog = wndLog;
            this.LaunchedProcess = LaunchedProcess;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            string text = LaunchedProcess.StandardError.ReadToEnd();
            // Standard error that is null, empty or only whitespace, such as "  \r\n", produces no
            // log entry. Zero is an async that simply completes with unit.
            if (string.IsNullOrWhiteSpace(text))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Non-blank text gets a prefix, so "fail" is logged as "err: fail".
            FSharpAsync<Unit> a = mainSplit2.logLocal("err: " + text, wndLog);
            return AsyncPrimitives.MakeAsync<Unit>(new ErrorLogBind(a, ReturnSucceedUnit.Instance));
        }
    }

    /// <summary>
    /// Completes immediately with the nested option stored at construction, passing it on unchanged
    /// even when it is None.
    /// </summary>
    [Serializable]
    internal sealed class ResultSuccess2 : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpOption<Exception>> value;

        [DebuggerNonUserCode]
        internal ResultSuccess2(FSharpOption<FSharpOption<Exception>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpOption<Exception>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves the same as ResultSuccess2: it completes at once with the stored nested option.
    /// </summary>
    [Serializable]
    internal sealed class ResultSuccessAlt : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Exception>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpOption<Exception>> value;

        [DebuggerNonUserCode]
        internal ResultSuccessAlt(FSharpOption<FSharpOption<Exception>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Exception>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpOption<Exception>>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed partial class ProcessExitCheck : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Exception>>>>
    {
        /// <summary>
        /// The process this step is built around. Its async result is a nested option that can take
        /// three shapes: None, Some None, or Some holding an exception.
        /// </summary>
        public System.Diagnostics.Process LaunchedProcess;

        [DebuggerNonUserCode]
        internal ProcessExitCheck(System.Diagnostics.Process LaunchedProcess)
        {
            this.LaunchedProcess = LaunchedProcess;
        }
    }
}
