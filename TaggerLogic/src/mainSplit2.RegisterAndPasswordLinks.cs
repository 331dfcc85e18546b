/*
 * Wires the login window's register and forgotten-password links to F# async workflows, using
 * classes that stand in for F# closures. A click on the register link disables the window and asks
 * the web service for cloud connection info. Once that result arrives, it either opens the browser
 * at a returned URL or shows an error box, and a try/finally step then re-enables the window.
 * Subscriber and unsubscriber pairs attach or detach MouseLeftButtonDown handlers on a TextBlock,
 * and factory and bridge pairs turn curried F# callbacks into MouseButtonEventHandler delegates.
 * The password classes repeat the register chain with their own URL.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using TaggerLibCSharp;

  public static partial class mainSplit2 {

    internal sealed partial class ContLoginFailedDelayed<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception {
        
        /// <summary>
        /// Each argument is stored only to be handed on to LoginErrorStep. lUid is an F# ref cell,
        /// so that step and the creator of this closure share one mutable cell rather than separate
        /// values.
        /// </summary>
        internal ContLoginFailedDelayed(FSharpOption<Exception> maybeExc, wndLogin wndLog, string connStringLocalForCreateDb,  FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand, string nameEmail, string pwd,  FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid) {
            this.maybeExc = maybeExc;
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }
        
        /// <summary>
        /// Builds the failure continuation: the async from Tabbles_decl.disp() and the
        /// LoginErrorStep are both passed to BindLoginFailStep. MakeAsync only wraps that step, so
        /// nothing runs until the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new LoginErrorStep<b>(maybeExc, wndLog, connStringLocalForCreateDb, doCommand, nameEmail, pwd, lUid);
            return AsyncPrimitives.MakeAsync(new BindLoginFailStep(dispatch, next));
        }
    }
    
    [Serializable]
    internal sealed class ConnectionLinkMouseSubscriber : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit> {
        
        /// <summary>
        /// The link whose left-button presses are being subscribed to.
        /// </summary>
        public TextBlock eventTarget;
        
        internal ConnectionLinkMouseSubscriber(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }
        
        /// <summary>
        /// Adding the same delegate twice makes it fire twice per press. Returning null is how F#
        /// unit is represented in .NET.
        /// </summary>
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate) {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }
    
    [Serializable]
    internal sealed class ConnectionLinkMouseUnsubscriber : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit> {
        
        public TextBlock eventTarget;
        
        /// <summary>
        /// Pairs with ConnectionLinkMouseSubscriber on the same TextBlock.
        /// </summary>
        internal ConnectionLinkMouseUnsubscriber(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }
        
        /// <summary>
        /// Removal only has an effect for a delegate equal to one added earlier; removing an
        /// unknown delegate does nothing.
        /// </summary>
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate) {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RegisterMouseButtonBridge {
        
        /// <summary>
        /// Curried F# handler taking sender, then event args, matching the shape of a
        /// MouseButtonEventHandler.
        /// </summary>
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
        
        public RegisterMouseButtonBridge(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback) {
            this.callback = callback;
        }
        
        /// <summary>
        /// InvokeFast applies both arguments in one call when the callback is an optimized
        /// two-argument closure, and otherwise applies them one at a time.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1) {
            FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }
    
    [Serializable]
    internal sealed class RegisterMouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, System.Windows.Input.MouseButtonEventHandler> {
        
        internal RegisterMouseButtonHandlerFactory() {
        }
        
        /// <summary>
        /// Each call creates a new bridge, so two delegates made from the same callback are not
        /// equal. Unsubscribing therefore needs the exact delegate instance that was subscribed.
        /// </summary>
        public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback) {
            return new System.Windows.Input.MouseButtonEventHandler(new RegisterMouseButtonBridge(callback).Invoke);
        }

        /// <summary>
        /// The factory holds no state, so one shared instance serves every conversion.
        /// </summary>
        internal static readonly RegisterMouseButtonHandlerFactory RegisterFactoryInstance = new RegisterMouseButtonHandlerFactory();
    }
    
    [Serializable]
    internal sealed class RegisterResultDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        
        public wndLogin wndLog;
        
        public getConnectionStringResult mconn;
        
        internal RegisterResultDialogAsync(wndLogin wndLog, getConnectionStringResult mconn) {
            this.wndLog = wndLog;
            this.mconn = mconn;
        }
        
        /// <summary>
        /// Runs on the UI thread, since it is started from a click handler with StartImmediate. All
        /// the dialog work happens synchronously, so each branch returns an already finished async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            string detail;

            // Both the proxy-blocked case and the endpoint-not-found case carry a string and break
            // to a shared message below. The other-error case logs its exception and shows a
            // generic message, the OK case opens the browser, and any remaining case is reported
            // as a timeout.
            switch (mconn) {
                case getConnectionStringResult.GcsProxyBlocked _:
                    detail = ((getConnectionStringResult.GcsProxyBlocked)mconn).item;
                    break;
                case getConnectionStringResult.GcsEndpointNotFoundMaybeFirewallToWebService _:
                    detail = ((getConnectionStringResult.GcsEndpointNotFoundMaybeFirewallToWebService)mconn).item;
                    break;
                case getConnectionStringResult.GcsErrorOther other:
                    Exception exc = other.item;
                    // The full exception text goes only to the log; the user sees the localized
                    // unexpected-error text.
                    myLog.logPrint(string.Concat("Error getConnectionStringFromWebService: ", Tabbles_decl.stringOfException(exc)), null, false);
                    TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.unexpectedErrorWebService), Tabbles_decl.sd(Resource1.error));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case getConnectionStringResult.GcsOk ok:
                    CrashReport.TabblesServ.Tabbles4CloudSqlServerData cloudData = ok.item;
                    // The popup is shown before the browser launch, so it appears even if the
                    // launch fails.
                    popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.startingBrowser), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
                    // The returned option is not inspected here, so a failed launch produces no
                    // message from this method.
                    FSharpOption<Exception> openError = Tabbles_decl.openUrlInBrowserSafe(cloudData.UrlRegisterCloud);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                default:
                    TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.timeoutWebService), Tabbles_decl.sd(Resource1.error));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The "{A}" placeholder in the localized text is replaced with the case's detail
            // string. For example, "Cannot reach {A}" with detail "proxy" becomes "Cannot reach
            // proxy". Text without "{A}" is shown unchanged.
            string message = Tabbles_decl.sd(Resource1.cannotRetrieveInfoAboutTheServerCloud).Replace("{A}", detail);
            TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, message, Tabbles_decl.sd(Resource1.error));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    
    [Serializable]
    internal sealed class ReenableLoginWindow : FSharpFunc<Unit, Unit> {
        public wndLogin wndLog;
        
        internal ReenableLoginWindow(wndLogin wndLog) {
            this.wndLog = wndLog;
        }
        
        /// <summary>
        /// Used as the finally step, so the window comes back whichever branch the dialog code
        /// took.
        /// </summary>
        public override Unit Invoke(Unit unitVar) {
            wndLog.IsEnabled = true;
            return null;
        }
    }
    
    [Serializable]
    internal sealed class TryFinallyAsyncRegister : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        
        /// <summary>
        /// The dialog body to protect.
        /// </summary>
        public FSharpAsync<Unit> computation;
        
        /// <summary>
        /// Run after computation finishes, whether it succeeds, throws or is cancelled.
        /// </summary>
        public FSharpFunc<Unit, Unit> compensation;
        
        internal TryFinallyAsyncRegister(FSharpAsync<Unit> computation,  FSharpFunc<Unit, Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
            // AsyncPrimitives.TryFinally runs the compensation on every exit path and then passes
            // that exit path on to ctxt.
            return AsyncPrimitives.TryFinally(ctxt, computation, compensation);
        }
    }
    
    [Serializable]
    internal sealed class RegisterResultBinder : FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> {
        public wndLogin wndLog;
        
        internal RegisterResultBinder(wndLogin wndLog) {
            this.wndLog = wndLog;
        }
        
        /// <summary>
        /// Delay keeps the dialog code from running until the async runs inside the try/finally.
        /// Without it, an exception raised while building the async would escape before the
        /// re-enable step was set up.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(getConnectionStringResult mconn) {
            FSharpAsync<Unit> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RegisterResultDialogAsync(wndLog, mconn));
            FSharpFunc<Unit, Unit> reenable = new ReenableLoginWindow(wndLog);
            return AsyncPrimitives.MakeAsync(new TryFinallyAsyncRegister(body, reenable));
        }
    }
    
    [Serializable]
    internal sealed class BindRegisterResultAsync : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        
        /// <summary>
        /// The web service request.
        /// </summary>
        public FSharpAsync<getConnectionStringResult> computation;
        
        public FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> binder;
        
        internal BindRegisterResultAsync(FSharpAsync<getConnectionStringResult> computation,  FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        
        /// <summary>
        /// The binder is reached only if computation produces a value. If the request itself throws
        /// or is cancelled, the try/finally in RegisterResultBinder never starts, and the error
        /// goes straight to ctxt.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    
    [Serializable]
    internal sealed class RegisterLinkClickAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        
        public wndLogin wndLog;
        
        internal RegisterLinkClickAsync(wndLogin wndLog) {
            this.wndLog = wndLog;
        }
        
        /// <summary>
        /// The window is disabled before the request starts, so further clicks cannot start
        /// overlapping requests while it is pending. The request is created only when this delayed
        /// body runs, so each click makes its own call.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            wndLog.IsEnabled = false;
            FSharpAsync<getConnectionStringResult> connResult = getConnectionStringFromWebService();
            FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> handler = new RegisterResultBinder(wndLog);
            return AsyncPrimitives.MakeAsync(new BindRegisterResultAsync(connResult, handler));
        }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RegisterLinkClickHandler {
        public wndLogin wndLog;
        
        public RegisterLinkClickHandler(wndLogin wndLog) {
            this.wndLog = wndLog;
        }
        
        /// <summary>
        /// StartImmediate runs the workflow on the clicking thread up to its first asynchronous
        /// wait, so the window is disabled before this handler returns. The work is wrapped in
        /// Misc.catchAsyncExcAndShowCrashExceptCanceled, and the null argument means no
        /// cancellation token is supplied.
        /// </summary>
        internal void Invoke(object s, MouseButtonEventArgs ea) {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RegisterLinkClickAsync(wndLog));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }
    
    [Serializable]
    internal sealed class PasswordLinkMouseSubscriber : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit> {
        
        public TextBlock eventTarget;
        
        internal PasswordLinkMouseSubscriber(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }
        
        /// <summary>
        /// Same subscription step as ConnectionLinkMouseSubscriber, applied to the password link.
        /// </summary>
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate) {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }
    
    [Serializable]
    internal sealed class PasswordLinkMouseUnsubscriber : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit> {
      
        public TextBlock eventTarget;
        
        internal PasswordLinkMouseUnsubscriber(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate) {
            // Needs the same delegate instance that PasswordLinkMouseSubscriber added.
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }
    
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PasswordMouseButtonBridge {
      
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
        
        public PasswordMouseButtonBridge(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback) {
            this.callback = callback;
        }
        
        /// <summary>
        /// Same two-argument forwarding as RegisterMouseButtonBridge.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1) {
            FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }
    
    [Serializable]
    internal sealed class PasswordMouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, System.Windows.Input.MouseButtonEventHandler> {
      
        internal PasswordMouseButtonHandlerFactory() {
        }
        
        public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback) {
            // As with the register factory, every call returns a new, unequal delegate.
            return new System.Windows.Input.MouseButtonEventHandler(new PasswordMouseButtonBridge(callback).Invoke);
        }

        /// <summary>
        /// One stateless instance is shared by all callers.
        /// </summary>
        internal static readonly PasswordMouseButtonHandlerFactory PasswordFactoryInstance = new PasswordMouseButtonHandlerFactory();
    }
    
    [Serializable]
    internal sealed class PasswordResultDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        
        public wndLogin wndLog;
        
        public getConnectionStringResult mconn;
        
        internal PasswordResultDialogAsync(wndLogin wndLog, getConnectionStringResult mconn) {
            this.wndLog = wndLog;
            this.mconn = mconn;
        }
        
        /// <summary>
        /// Follows the same branch structure as RegisterResultDialogAsync. Only the OK case
        /// differs, and changes to the error branches should be made in both classes to keep their
        /// messages consistent.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            string detail;
            switch (mconn) {
                case getConnectionStringResult.GcsProxyBlocked _:
                    detail = ((getConnectionStringResult.GcsProxyBlocked)mconn).item;
                    break;
                case getConnectionStringResult.GcsEndpointNotFoundMaybeFirewallToWebService _:
                    detail = ((getConnectionStringResult.GcsEndpointNotFoundMaybeFirewallToWebService)mconn).item;
                    break;
                case getConnectionStringResult.GcsErrorOther other:
                    Exception exc = other.item;
                    myLog.logPrint(string.Concat("Error getConnectionStringFromWebService: ", Tabbles_decl.stringOfException(exc)), null, false);
                    TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.unexpectedErrorWebService), Tabbles_decl.sd(Resource1.error));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case getConnectionStringResult.GcsOk ok:
                    CrashReport.TabblesServ.Tabbles4CloudSqlServerData cloudData = ok.item;
                    popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.startingBrowser), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
                    // Opens the forgotten-password URL from the cloud data instead of the register
                    // URL. The option describing a launch failure is ignored, as in the register
                    // flow.
                    FSharpOption<Exception> openError = Tabbles_decl.openUrlInBrowserSafe(cloudData.UrlForgottenPasswordCloud);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                default:
                    TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.timeoutWebService), Tabbles_decl.sd(Resource1.error));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Fills "{A}" with the proxy or endpoint detail, exactly as the register dialog does.
            string message = Tabbles_decl.sd(Resource1.cannotRetrieveInfoAboutTheServerCloud).Replace("{A}", detail);
            TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, message, Tabbles_decl.sd(Resource1.error));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    
    [Serializable]
    internal sealed class ReenableLoginWindowAfterPassword : FSharpFunc<Unit, Unit> {
        public wndLogin wndLog;

        internal ReenableLoginWindowAfterPassword(wndLogin wndLog) {
            this.wndLog = wndLog;
        }
        
        public override Unit Invoke(Unit unitVar) {
            // Compensation step that restores the login window after the password dialog logic.
            wndLog.IsEnabled = true;
            return null;
        }
    }
    
    [Serializable]
    internal sealed class TryFinallyAsyncPassword : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        
        public FSharpAsync<Unit> computation;
        
        public FSharpFunc<Unit, Unit> compensation;

        internal TryFinallyAsyncPassword(FSharpAsync<Unit> computation,  FSharpFunc<Unit, Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
            // Same try/finally semantics as TryFinallyAsyncRegister: the compensation runs on
            // success, on an exception or on cancellation.
            return AsyncPrimitives.TryFinally(ctxt, computation, compensation);
        }
    }
    
    [Serializable]
    internal sealed partial class ConnectionStringHandler : FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> {
      
        public wndLogin wndLog;

        /// <summary>
        /// Has the same FSharpFunc shape as RegisterResultBinder: it takes the web service result
        /// and yields the async to run. wndLog is the owner window captured for that work.
        /// </summary>
        internal ConnectionStringHandler(wndLogin wndLog) {
            this.wndLog = wndLog;
        }

    }
    
  }
