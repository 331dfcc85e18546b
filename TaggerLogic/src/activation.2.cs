/*
 * Builds the async steps behind the manual activation window and the activation request, using F#
 * async primitives from C#. Clicks go through ValidateResponseClickHandler or
 * ActivationRemoveHandler; each delays its work, wraps it with
 * catchAsyncExcAndShowCrashExceptCanceled and starts it on the calling thread. On a valid response
 * the validation path closes the window and sets a shared FSharpRef<bool>.
 * ShowActivationDialogAsync reads that flag after the modal dialog returns to pick the
 * activationResult. FingerprintActivationAsync turns a fingerprint into an activation request
 * guarded by a try-with, and the Bind* classes each chain one computation to its continuation.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using static Tabbles_decl;
using TaggerLibCSharp;
using TaggerLibCSharp.WebServActivation;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using static Misc;

public static partial class activation {

    /// <summary>
    /// Continuation step for the remove path: runs the two-flag result of the database removal,
    /// then passes that tuple to the binder, which is an ActivationOutcomeHandler.
    /// </summary>
    internal sealed class BindActivationPairAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Tuple<bool, bool>> computation;
        public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;

        internal BindActivationPairAsync(FSharpAsync<Tuple<bool, bool>> computation, FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Tuple<bool, bool>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delayed remove computation. It is invoked only when the async starts, so the
    /// removal call is made at click time and not when the handler is built.
    /// </summary>
    internal sealed class RemoveActivationsThenBind : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public wndActivationManual wndActiv;

        internal RemoveActivationsThenBind(wndActivationManual wndActiv) {
            this.wndActiv = wndActiv;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // The tuple's two booleans come from removing the current user's activation in both
            // databases; ActivationOutcomeHandler receives them next, with the same window so it
            // can report on it.
            var bothDb = removeActivationInBothDatabasesForCurrentUser();
            var handler = new ActivationOutcomeHandler(wndActiv);
            return AsyncPrimitives.MakeAsync<Unit>(new BindActivationPairAsync(bothDb, handler));
        }
    }

    /// <summary>
    /// Click handler for removing the activation. It keeps the window so the async chain can report
    /// against it after the click returns.
    /// </summary>
    internal sealed class ActivationRemoveHandler {
        public wndActivationManual wndActiv;

        public ActivationRemoveHandler(wndActivationManual wndActiv) {
            this.wndActiv = wndActiv;
        }

        internal void Invoke(object s, RoutedEventArgs ea) {
            // Delay defers the call to removeActivationInBothDatabasesForCurrentUser until the
            // async runs, so any exception it throws is raised inside the wrapped computation.
            var a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveActivationsThenBind(wndActiv));
            // StartImmediate runs synchronously on the UI thread up to the first real asynchronous
            // wait, so the early steps can touch WPF controls directly. No cancellation token is
            // passed, so the default token is used.
            FSharpAsync.StartImmediate(
                catchAsyncExcAndShowCrashExceptCanceled(a),
                FSharpOption<System.Threading.CancellationToken>.None);
        }
    }

    /// <summary>
    /// Adapts Button.Click subscription to an F# function so F# event helpers can attach a handler;
    /// it pairs with DetachClickHandler.
    /// </summary>
    internal sealed class AttachClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
        public Button eventTarget;

        internal AttachClickHandler(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            eventTarget.Click += eventDelegate;
            // F# unit is represented as null in .NET, so null is the unit return value here.
            return null;
        }
    }

    /// <summary>
    /// Counterpart of AttachClickHandler. Removal only succeeds if the exact delegate instance that
    /// was added is passed back.
    /// </summary>
    internal sealed class DetachClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
        public Button eventTarget;

        internal DetachClickHandler(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback (sender, then args) to the two-argument shape that a
    /// RoutedEventHandler needs.
    /// </summary>
    internal sealed class CallbackEventHandlerInvoker {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventHandlerInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args) {
            // InvokeFast applies both arguments in one call instead of building the intermediate
            // partially applied function.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Stateless singleton that turns an F# callback into a RoutedEventHandler. Each call wraps the
    /// callback in a new invoker and delegate, so two calls with the same callback produce
    /// delegates that do not compare equal; keep the returned instance if it must be detached
    /// later.
    /// </summary>
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();

        internal RoutedEventHandlerFactory() {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            return new RoutedEventHandler(new CallbackEventHandlerInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and completes with unit. It is used to drop the
    /// result of the license retrieval step.
    /// </summary>
    internal sealed class ZeroAsyncUnit : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal static readonly ZeroAsyncUnit Instance = new ZeroAsyncUnit();

        internal ZeroAsyncUnit() {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs a unit computation, then the binder. Here it sequences retrieveLicenseAndLogData before
    /// ZeroAsyncUnit.
    /// </summary>
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Reacts to the validity check of a typed response. It holds the shared success flag and the
    /// trimmed response text so it can retrieve the license once the response is accepted.
    /// </summary>
    internal sealed class ActivationResponseHandler : FSharpFunc<bool, FSharpAsync<Unit>> {
        public Tabbles_decl.userData uid;
        public wndActivationManual wndActiv;
        public FSharpRef<bool> activatedSuccessfully;
        public string responseInserita;

        internal ActivationResponseHandler(Tabbles_decl.userData uid, wndActivationManual wndActiv, FSharpRef<bool> activatedSuccessfully, string responseInserita) {
            this.uid = uid;
            this.wndActiv = wndActiv;
            this.activatedSuccessfully = activatedSuccessfully;
            this.responseInserita = responseInserita;
        }

        public override FSharpAsync<Unit> Invoke(bool isvalid) {
            // The valid case has an empty body and falls through to the success steps after the
            // if/else.
            if (isvalid) {
            } else {
                // The dialog is shown modally over the activation window, and Zero is then
                // returned, so the window stays open and the user can correct the response and try
                // again.
                TaggerLibCSharp.MessageBox.Show(
                    "The activation response you entered is not valid.",
                    "Activation error",
                    wndActiv,
                    MessageBoxButton.OK,
                    false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The window is closed before the flag is set and the license is retrieved. Both
            // happen in the same synchronous run started by the click, so
            // ShowActivationDialogAsync sees the flag as true once ShowDialog returns.
            wndActiv.Close();
            activatedSuccessfully.contents = true;
            // The untrimmed text is never used: the response passed here is the same trimmed
            // string that was validated.
            var retrieve = retrieveLicenseAndLogData(uid, responseInserita);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(retrieve, ZeroAsyncUnit.Instance));
        }
    }

    /// <summary>
    /// Runs the bool validity check, then feeds its result to ActivationResponseHandler.
    /// </summary>
    internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delayed validation computation. It carries everything needed to check a response
    /// against the license data and the scrambled serial.
    /// </summary>
    internal sealed class ValidateResponseAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public Tabbles_decl.userData uid;
        public Tabbles_decl.licenseData ld;
        public int licComprata;
        public string serialScrambled;
        public wndActivationManual wndActiv;
        public FSharpRef<bool> activatedSuccessfully;

        internal ValidateResponseAsync(Tabbles_decl.userData uid, Tabbles_decl.licenseData ld, int licComprata, string serialScrambled, wndActivationManual wndActiv, FSharpRef<bool> activatedSuccessfully) {
            this.uid = uid;
            this.ld = ld;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.wndActiv = wndActiv;
            this.activatedSuccessfully = activatedSuccessfully;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // The text box is read when the async starts, which is at click time, so each click
            // validates the current contents. Surrounding whitespace is trimmed, so pasted
            // responses with spaces or newlines at the ends still match.
            var responseInserita0 = wndActiv.txtResponse.Text.Trim();
            var isvalid = isResponseValid0ASYNC(ld, licComprata, serialScrambled, responseInserita0);
            var handler = new ActivationResponseHandler(uid, wndActiv, activatedSuccessfully, responseInserita0);
            return AsyncPrimitives.MakeAsync<Unit>(new BindBoolAsync(isvalid, handler));
        }
    }

    /// <summary>
    /// Click handler for submitting a response. Each click starts an independent validation run;
    /// nothing here stops a second click while a check is still pending.
    /// </summary>
    internal sealed class ValidateResponseClickHandler {
        public Tabbles_decl.userData uid;
        public Tabbles_decl.licenseData ld;
        public int licComprata;
        public string serialScrambled;
        public wndActivationManual wndActiv;
        public FSharpRef<bool> activatedSuccessfully;

        public ValidateResponseClickHandler(Tabbles_decl.userData uid, Tabbles_decl.licenseData ld, int licComprata, string serialScrambled, wndActivationManual wndActiv, FSharpRef<bool> activatedSuccessfully) {
            this.uid = uid;
            this.ld = ld;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.wndActiv = wndActiv;
            this.activatedSuccessfully = activatedSuccessfully;
        }

        internal void Invoke(object s, RoutedEventArgs ea) {
            // Delay makes the text read and the validation call happen inside the wrapped
            // computation, so their exceptions reach catchAsyncExcAndShowCrashExceptCanceled.
            var a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ValidateResponseAsync(uid, ld, licComprata, serialScrambled, wndActiv, activatedSuccessfully));
            FSharpAsync.StartImmediate(
                catchAsyncExcAndShowCrashExceptCanceled(a),
                FSharpOption<System.Threading.CancellationToken>.None);
        }
    }

    /// <summary>
    /// Completes an async with a fixed activationResult. ShowActivationDialogAsync uses it for the
    /// failure outcome.
    /// </summary>
    internal sealed class ReturnActivationResult : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn> {
        public activationResult value;

        internal ReturnActivationResult(activationResult value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt) {
            return AsyncActivation<activationResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same behaviour as ReturnActivationResult; ShowActivationDialogAsync uses it for the success
    /// outcome.
    /// </summary>
    internal sealed class ReturnActivationOutcome : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn> {
        public activationResult value;

        internal ReturnActivationOutcome(activationResult value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt) {
            return AsyncActivation<activationResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Shows the manual activation window modally and maps the shared flag to an outcome.
    /// </summary>
    internal sealed class ShowActivationDialogAsync : FSharpFunc<Unit, FSharpAsync<activationResult>> {
        public wndActivationManual wndActiv;
        public FSharpRef<bool> activatedSuccessfully;

        internal ShowActivationDialogAsync(wndActivationManual wndActiv, FSharpRef<bool> activatedSuccessfully) {
            this.wndActiv = wndActiv;
            this.activatedSuccessfully = activatedSuccessfully;
        }

        public override FSharpAsync<activationResult> Invoke(Unit unitVar) {
            // ShowDialog blocks until the window closes. The flag is true only if
            // ActivationResponseHandler accepted a response; any other way of closing the window
            // yields ArsFailPressedQuitOnManualActivation.
            wndActiv.ShowDialog();
            if (activatedSuccessfully.contents) {
                return AsyncPrimitives.MakeAsync<activationResult>(
                    new ReturnActivationOutcome(activationResult.ArsOkActivationSucceeded));
            }
            return AsyncPrimitives.MakeAsync<activationResult>(
                new ReturnActivationResult(activationResult.ArsFailPressedQuitOnManualActivation));
        }
    }

    /// <summary>
    /// Runs a unit computation, then a binder that produces the final activationResult, for example
    /// a preparation step followed by ShowActivationDialogAsync.
    /// </summary>
    internal sealed class BindDialogResultAsync : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<activationResult>> binder;

        internal BindDialogResultAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<activationResult>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt) {
            return AsyncPrimitives.Bind<activationResult, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Exception filter for the activation try-with. It keeps the request's context, including the
    /// fingerprint, so the error path can retry or report with the same data.
    /// </summary>
    internal sealed class ActivationExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<activationResult>>> {
        public Tabbles_decl.userData uid;
        public Tabbles_decl.licenseData ld;
        public int licComprata;
        public string serialScrambled;
        public string fingerpr;

        internal ActivationExceptionHandler(Tabbles_decl.userData uid, Tabbles_decl.licenseData ld, int licComprata, string serialScrambled, string fingerpr) {
            this.uid = uid;
            this.ld = ld;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.fingerpr = fingerpr;
        }

        public override FSharpOption<FSharpAsync<activationResult>> Invoke(Exception x) {
            // Returning Some for every exception means no exception is rethrown from here; each
            // one is turned into the async returned by handleActivationErrorASYNC, and its result
            // becomes the activation result.
            return FSharpOption<FSharpAsync<activationResult>>.Some(
                handleActivationErrorASYNC(uid, ld, licComprata, serialScrambled, fingerpr, x));
        }
    }

    /// <summary>
    /// Wraps the activation request in a try-with so that failures become an activationResult
    /// through ActivationExceptionHandler and are not propagated.
    /// </summary>
    internal sealed class TryActivationAsync : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn> {
        public Tabbles_decl.userData uid;
        public Tabbles_decl.licenseData ld;
        public int licComprata;
        public string serialScrambled;
        public string fingerpr;
        public FSharpAsync<activationResult> computation;

        internal TryActivationAsync(Tabbles_decl.userData uid, Tabbles_decl.licenseData ld, int licComprata, string serialScrambled, string fingerpr, FSharpAsync<activationResult> computation) {
            this.uid = uid;
            this.ld = ld;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.fingerpr = fingerpr;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt) {
            return AsyncPrimitives.TryWith<activationResult>(
                ctxt,
                computation,
                new ActivationExceptionHandler(uid, ld, licComprata, serialScrambled, fingerpr));
        }
    }

    /// <summary>
    /// Continuation that receives the machine fingerprint and builds the guarded activation request
    /// from it.
    /// </summary>
    internal sealed class FingerprintActivationAsync : FSharpFunc<string, FSharpAsync<activationResult>> {
        public Tabbles_decl.userData uid;
        public Tabbles_decl.licenseData ld;
        public int licComprata;
        public string serialScrambled;
        public ActivationClient cl;

        internal FingerprintActivationAsync(Tabbles_decl.userData uid, Tabbles_decl.licenseData ld, int licComprata, string serialScrambled, ActivationClient cl) {
            this.uid = uid;
            this.ld = ld;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.cl = cl;
        }

        public override FSharpAsync<activationResult> Invoke(string fingerpr) {
            // The request is delayed so that building RequestActivationAsync runs inside the
            // try-with, and any failure there also reaches handleActivationErrorASYNC.
            var request = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<activationResult>(
                new RequestActivationAsync(uid, licComprata, serialScrambled, cl, fingerpr));
            return AsyncPrimitives.MakeAsync<activationResult>(
                new TryActivationAsync(uid, ld, licComprata, serialScrambled, fingerpr, request));
        }
    }

    internal sealed partial class AsyncBindString : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn> {
        /// <summary>
        /// The string computation and the continuation that takes its result and produces an
        /// activationResult, for example a FingerprintActivationAsync.
        /// </summary>
        public FSharpAsync<string> computation;
        public FSharpFunc<string, FSharpAsync<activationResult>> binder;

        internal AsyncBindString(FSharpAsync<string> computation, FSharpFunc<string, FSharpAsync<activationResult>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
