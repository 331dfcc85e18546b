/*
 * Turns an activation result into the next asynchronous step. For most failure tags it first shows
 * a localized error box, then returns an async that either pairs the dispatcher from
 * Tabbles_decl.disp() with a shutdown-named continuation or runs activationByDialog for the same
 * user and afterwards a per-user continuation. Each returned async comes from MakeAsync wrapping a
 * function object whose Invoke calls AsyncPrimitives.Bind, so the second computation starts only
 * after the first completes. Tags without a case yield an empty async.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Principal;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class activation
{
    internal sealed partial class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal BindComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs when the async built by MakeAsync is started. Bind runs computation inside ctxt,
        /// then passes its unit result to binder and continues with the async binder returns, so
        /// cancellation and exceptions flow through the same context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder that runs after an activation dialog: it refreshes the user record for uid and then
    /// continues into LogoutAsync.
    /// </summary>
    internal sealed class UpdateUidThenBind : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the user data whose name and password are read only when Invoke runs, not at
        /// construction.
        /// </summary>
        public Tabbles_decl.userData uid;

        internal UpdateUidThenBind(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg20)
        {
            // Only builds the async here. This method does not start it; the enclosing Bind runs
            // it in the context passed to BindComputation.Invoke.
            FSharpAsync<Unit> update = activation.updateUidFromDb(uid.udUserName, uid.udPassword);
            // LogoutAsyncInstance is the binder, so it runs only after the update computation has
            // finished.
            return AsyncPrimitives.MakeAsync<Unit>(new BindComputation(update, LogoutAsync.LogoutAsyncInstance));
        }
    }

    /// <summary>
    /// Same Bind-over-context shape as BindComputation, used by the serial-not-yet-enabled branch
    /// with public fields instead.
    /// </summary>
    internal sealed class BindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder that maps the stored activation result to follow-up work for the user in uid.
    /// </summary>
    internal sealed class ActivationResultHandler2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.activationResult activResult;
        public Tabbles_decl.userData uid;

        internal ActivationResultHandler2(Misc.activationResult activResult, Tabbles_decl.userData uid)
        {
            this.activResult = activResult;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each message box runs synchronously inside Invoke, before the returned async is
            // started, so the user sees the error before any dialog or shutdown step begins.
            switch (activResult.Tag)
            {
                case Misc.activationResult.Tags.activationResultLicenseChange:
                    TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.licenseUnhandled),
                                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationError),
                                        null, MessageBoxButton.OK, true);
                    // License change: after the message, the shutdown-named step is bound to the
                    // dispatcher value, with no dialog shown.
                    return AsyncPrimitives.MakeAsync<Unit>(new BindStepFirst(Tabbles_decl.disp(), ShutdownAfterDeactivation.ShutdownInstance));

                case Misc.activationResult.Tags.activationResultDataProblem:
                    // Data problem shows no message and goes straight to the dispatcher-based
                    // shutdown-named step.
                    return AsyncPrimitives.MakeAsync<Unit>(new BindStepSecond(Tabbles_decl.disp(), ShutdownStep.ShutdownInstance));

                case Misc.activationResult.Tags.activationResultActivatedByBulk:
                    TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationFailedUsedBySomeoneElse),
                                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationError),
                                        null, MessageBoxButton.OK, true);
                    // activationByDialog is called here with a null second argument, and its async
                    // becomes the first half of the bind. The uid refresh runs only after it
                    // completes.
                    return AsyncPrimitives.MakeAsync<Unit>(new BindStepFifth(activation.activationByDialog(uid, null), new UpdateUidStep(uid)));

                case Misc.activationResult.Tags.activationResultFailed:
                    TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationFailedMoreThanOneMachine),
                                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationError),
                                        null, MessageBoxButton.OK, true);
                    // Same dialog-then-continuation pattern as the branch above, with its own pair
                    // of classes.
                    return AsyncPrimitives.MakeAsync<Unit>(new BindStepEighth(activation.activationByDialog(uid, null), new UpdateUidBindStep(uid)));

                case Misc.activationResult.Tags.activationResultFailed3Machines:
                    TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationFailedMoreThan3Machines),
                                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationError),
                                        null, MessageBoxButton.OK, true);
                    // Same dialog-then-continuation pattern, here for the more-than-three-machines
                    // message.
                    return AsyncPrimitives.MakeAsync<Unit>(new SequenceActivation(activation.activationByDialog(uid, null), new RefreshUidAsync(uid)));

                case Misc.activationResult.Tags.activationResultFailedRepeated:
                    TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationFailedTooSoon),
                                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationError),
                                        null, MessageBoxButton.OK, true);
                    return AsyncPrimitives.MakeAsync<Unit>(new FinishActivation(activation.activationByDialog(uid, null), new RefreshUidThenAsync(uid)));

                case Misc.activationResult.Tags.activationResultFailed7Days:
                    TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationFailedTooLate),
                                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationError),
                                        null, MessageBoxButton.OK, true);
                    return AsyncPrimitives.MakeAsync<Unit>(new CloseActivation(activation.activationByDialog(uid, null), new ReloadUidAsync(uid)));

                case Misc.activationResult.Tags.activationResultFailedSerialNotYetEnabled:
                    TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationFailedSerialNotYetEnabled),
                                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationError),
                                        null, MessageBoxButton.OK, true);
                    return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation(activation.activationByDialog(uid, null), new UpdateUidThenBind(uid)));

                // Any tag not listed, including a successful activation, yields the builder's
                // Zero: an async that completes at once with unit and shows nothing.
                default:
                    // activated, or nothing to report
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}
