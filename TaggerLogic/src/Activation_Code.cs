/*
 * Composes F# async workflows for licence activation and for closing the manual activation window,
 * plus the glue that hooks F# callbacks to WPF button clicks. `RequestActivationAsync` calls the
 * web activation client and awaits its task, and `BindActivationResponse` passes the reply to
 * `ActivationResultHandler`. That handler turns an internal error or an unmanaged licence type
 * into a failure result, and sends any other reply to `activation.tryActivateSerial_withAnswer`.
 * On the window side, `ActivationOutcomeHandler` takes a pair of flags, runs `Tabbles_decl.disp()`
 * first, then lets `ShowActivationMessage` pick a message. Only after that message step does the
 * window close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using TaggerLibCSharp.WebServActivation;
using static Misc;

public static partial class activation
{
    internal sealed partial class ActivationResultReturn9 : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        /// <summary>
        /// Captures the result that every later `Invoke` reports as the async success value.
        /// </summary>
        internal ActivationResultReturn9(activationResult value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the async context at once with the stored value, with no waiting or further
        /// binding.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, value);
        }
    }

    internal sealed class ReturnResultContinuationCopy : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        public activationResult value;

        internal ReturnResultContinuationCopy(activationResult value)
        {
            this.value = value;
        }

        /// <summary>
        /// Ends the workflow by handing the stored result to the context's success continuation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncActivation<activationResult>.Success(ctxt, value);
        }
    }

    internal sealed class SucceededActivationAsync : FSharpFunc<Unit, FSharpAsync<activationResult>>
    {
        internal SucceededActivationAsync()
        {
        }

        /// <summary>
        /// Each call builds a fresh async that succeeds with `ArsOkActivationSucceeded`, so one
        /// shared `Instance` can serve as a binder after any unit-returning step.
        /// </summary>
        public override FSharpAsync<activationResult> Invoke(Unit _arg5)
        {
            activationResult a = activationResult.ArsOkActivationSucceeded;
            return AsyncPrimitives.MakeAsync<activationResult>(new ReturnResultContinuationCopy(a));
        }

        internal static readonly SucceededActivationAsync Instance = new SucceededActivationAsync();
    }

    /// <summary>
    /// Runs `computation` and feeds its unit result to `binder`, so the activation result comes
    /// from whatever async the binder returns.
    /// </summary>
    internal sealed class BindActivationResult : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<activationResult>> binder;

        internal BindActivationResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<activationResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncPrimitives.Bind<activationResult, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class ActivationResultHandler : FSharpFunc<ActivationResult, FSharpAsync<activationResult>>
    {
        public Tabbles_decl.userData uid;

        internal ActivationResultHandler(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Checks run in a fixed order. A non-null `errorInternal` wins over the licence-type flag,
        /// and only a reply with neither problem goes on to serial activation.
        /// </summary>
        public override FSharpAsync<activationResult> Invoke(ActivationResult ret)
        {
            activationResult a;
            // Any non-null error text counts as an internal error here, whatever the other fields
            // of the reply hold.
            if (string.Equals(ret.errorInternal, null) == false)
            {
                // The server's error text is appended to a fixed prefix before it is passed to
                // `Tabbles_decl.fail2`.
                a = Tabbles_decl.fail2<activationResult>("Activation internal error " + ret.errorInternal);
                return AsyncPrimitives.MakeAsync<activationResult>(new ActivationResultReturn2(a));
            }
            if (ret.errorLicenseTypeNotManaged == true)
            {
                a = activationResult.ArsFailLicenseTypeNotManaged;
                return AsyncPrimitives.MakeAsync<activationResult>(new ActivationResultReturn3(a));
            }
            // The original user data and the whole reply go on to the serial-activation step, with
            // null as the last argument.
            return activation.tryActivateSerial_withAnswer(uid, ret, null);
        }
    }

    internal sealed class BindActivationResponse : FSharpFunc<AsyncActivation<activationResult>, AsyncReturn>
    {
        public FSharpAsync<ActivationResult> computation;
        public FSharpFunc<ActivationResult, FSharpAsync<activationResult>> binder;

        internal BindActivationResponse(FSharpAsync<ActivationResult> computation, FSharpFunc<ActivationResult, FSharpAsync<activationResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Awaits the service reply and passes it to `ActivationResultHandler` inside the same
        /// async context, so errors and cancellation follow that context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<activationResult> ctxt)
        {
            return AsyncPrimitives.Bind<activationResult, ActivationResult>(ctxt, computation, binder);
        }
    }

    internal sealed class RequestActivationAsync : FSharpFunc<Unit, FSharpAsync<activationResult>>
    {
        public Tabbles_decl.userData uid;
        public int licComprata;
        public string serialScrambled;
        public ActivationClient Client;
        public string fingerpr;

        internal RequestActivationAsync(Tabbles_decl.userData uid, int licComprata, string serialScrambled, ActivationClient cl, string fingerpr)
        {
            this.uid = uid;
            this.licComprata = licComprata;
            this.serialScrambled = serialScrambled;
            this.Client = cl;
            this.fingerpr = fingerpr;
        }

        /// <summary>
        /// The service call is made when this closure is invoked, not when it is constructed.
        /// Machine, user and domain names are therefore read from `Environment` at that moment.
        /// </summary>
        public override FSharpAsync<activationResult> Invoke(Unit unitVar)
        {
            // This is true for every product form except `PfTabbles`, and it is sent to the
            // service as the second argument.
            bool isNotTabbles = !(Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles);
            // The returned task is wrapped by `AwaitTask`, so a faulted task surfaces as a failure
            // of this async workflow.
            FSharpAsync<ActivationResult> computation = FSharpAsync.AwaitTask<ActivationResult>(Client.activationAsync(serialScrambled, isNotTabbles, Environment.MachineName, Environment.UserName, fingerpr, licComprata, Environment.UserDomainName, uid.udUserName, null));
            FSharpFunc<ActivationResult, FSharpAsync<activationResult>> binder = new ActivationResultHandler(uid);
            return AsyncPrimitives.MakeAsync<activationResult>(new BindActivationResponse(computation, binder));
        }
    }

    internal sealed class JoinWithSeparator : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<string, string, string>
    {
        internal JoinWithSeparator()
        {
        }

        /// <summary>
        /// Joins two strings with a double section-sign separator. For example, "a" and "b" give
        /// "a§§b".
        /// </summary>
        public override string Invoke(string s1, string s2)
        {
            return s1 + "§§" + s2;
        }

        internal static readonly JoinWithSeparator Instance = new JoinWithSeparator();
    }

    internal sealed class AttachButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal AttachButtonClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Subscribes the given delegate to the button's Click event. It returns null, which stands
        /// for unit here.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    internal sealed class DetachButtonClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal DetachButtonClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Removes the delegate from Click. It only takes effect for a delegate equal to one that
        /// was added earlier.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    internal sealed class CallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Calls the curried F# callback with sender and event args as two arguments in a single
        /// call.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    internal sealed class CallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal CallbackHandlerFactory()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a new invoker, so two calls with the same callback give
        /// delegates that are not equal. Detaching must reuse the exact handler that was attached.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackInvoker(callback).Invoke);
        }

        internal static readonly CallbackHandlerFactory Instance = new CallbackHandlerFactory();
    }

    internal sealed class CloseWindowHandler
    {
        public wndActivationManual wndActiv;

        public CloseWindowHandler(wndActivationManual wndActiv)
        {
            this.wndActiv = wndActiv;
        }

        /// <summary>
        /// Closes the window on any routed event and ignores the sender and the arguments.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            wndActiv.Close();
        }
    }

    internal sealed class AttachButtonClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal AttachButtonClickSubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Adds the delegate to the button's Click event. The paired detach class below must
        /// receive the same delegate instance to undo this.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    internal sealed class DetachButtonClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal DetachButtonClickSubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Removes the delegate from Click. A delegate that was never added leaves the event
        /// unchanged.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    internal sealed class DelegateCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public DelegateCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Spreads the WPF event's two arguments over the curried callback in one call.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    internal sealed class DelegateCallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal DelegateCallbackHandlerFactory()
        {
        }

        /// <summary>
        /// Every call builds a fresh `DelegateCallbackInvoker`, so the resulting handler must be
        /// kept if it is to be removed later.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new DelegateCallbackInvoker(callback).Invoke);
        }

        internal static readonly DelegateCallbackHandlerFactory Instance = new DelegateCallbackHandlerFactory();
    }

    internal sealed class CloseWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndActivationManual wndActiv;

        internal CloseWindowAsync(wndActivationManual wndActiv)
        {
            this.wndActiv = wndActiv;
        }

        /// <summary>
        /// Closes the window when the delayed step actually runs, then finishes with an empty unit
        /// async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wndActiv.Close();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed class ContinueWithComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ContinueWithComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores its unit input and always returns the same stored computation, which makes it a
        /// binder that sequences two unit workflows.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    internal sealed class BindUnitSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindUnitSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Runs `computation1` first and then the async produced by `part2`. In
        /// `ShowActivationMessage` this means the window closes after the message step.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed class ShowActivationMessage : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndActivationManual wndActiv;
        public bool licenzaNonLiberataPerErroreInternet;
        public bool licenzaNonLiberataPerErroreAltro;

        internal ShowActivationMessage(wndActivationManual wndActiv, bool licenzaNonLiberataPerErroreInternet, bool licenzaNonLiberataPerErroreAltro)
        {
            this.wndActiv = wndActiv;
            this.licenzaNonLiberataPerErroreInternet = licenzaNonLiberataPerErroreInternet;
            this.licenzaNonLiberataPerErroreAltro = licenzaNonLiberataPerErroreAltro;
        }

        /// <summary>
        /// The other-error flag is tested before the internet flag. With (internet=true,
        /// other=true), only the other-error box appears; with both false, the free-version popup
        /// is shown instead of a warning.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            FSharpAsync<Unit> computation1;
            if (licenzaNonLiberataPerErroreAltro)
            {
                // The returned button value is not used, since only OK is offered.
                MessageBoxResult messageBoxResult = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.activationKeyNotFreedOtherError), Tabbles_decl.sd(Resource1.warning), null, MessageBoxButton.OK, true);
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else if (licenzaNonLiberataPerErroreInternet)
            {
                MessageBoxResult messageBoxResult = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.activationKeyNotFreedInternet), Tabbles_decl.sd(Resource1.warning), null, MessageBoxButton.OK, true);
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // An empty list is passed, so the popup gets no extra actions.
                popup.showPopup(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.freeVersion_2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // `Delay` postpones `CloseWindowAsync`, so `Close` runs when the sequence reaches it
            // rather than while this closure is building the workflow.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CloseWindowAsync(wndActiv));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ContinueWithComputation(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitSequence(computation1, part2));
        }
    }

    internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Binds one unit workflow to the next inside the given context. `ActivationOutcomeHandler`
        /// uses it to run `disp()` before the message step.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class ActivationOutcomeHandler : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>>
    {
        public wndActivationManual wndActiv;

        internal ActivationOutcomeHandler(wndActivationManual wndActiv)
        {
            this.wndActiv = wndActiv;
        }

        /// <summary>
        /// The tuple's first item is the internet-failure flag and the second is the other-failure
        /// flag. Swapping them would show the wrong warning.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<bool, bool> _arg7)
        {
            bool licenzaNonLiberataPerErroreInternet = _arg7.Item1;
            bool licenzaNonLiberataPerErroreAltro = _arg7.Item2;
            // The async from `Tabbles_decl.disp()` is placed first, so the message and the window
            // close follow it.
            FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ShowActivationMessage(wndActiv, licenzaNonLiberataPerErroreInternet, licenzaNonLiberataPerErroreAltro);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitContinuation(computation1, part2));
        }
    }
}
