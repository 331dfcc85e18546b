/*
 * Builds the F# async chains that run after a users dialog action, out of small function objects
 * that each hold one step and the values it needs. A new serial starts the chain:
 * doActivationOnCentralDb runs for the current user, its result is bound to disp, then to
 * gestisciActivResult, and then to a step that finishes with unit. Each Bind* class hands
 * AsyncPrimitives.Bind a computation and a binder, so a step starts only after the one before it
 * has finished. A pair of flags picks which warning, if any, is shown after disp. The user list is
 * refilled only when the stored name/email differs from the new one.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class usersDialog {
    internal sealed partial class StartAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        /// <summary>
        /// One shared instance is enough because the class has no fields.
        /// </summary>
        internal static readonly StartAsyncStep Instance = new StartAsyncStep();

        /// <summary>
        /// Finishes at once by passing null, which is how F# unit is represented, to the success
        /// continuation of ctxt, so no work is done.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Final binder of the activation chain, so the chain ends with a plain unit result once
    /// gestisciActivResult has finished.
    /// </summary>
    [Serializable]
    internal sealed class DeferredAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal DeferredAsyncStep(){
        }
        /// <summary>
        /// Each call wraps the shared StartAsyncStep in a new async value.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar){
            return (AsyncPrimitives.MakeAsync(StartAsyncStep.Instance));
        }
        internal static readonly DeferredAsyncStep Instance = new DeferredAsyncStep();
    }

    /// <summary>
    /// Runs computation under ctxt, passes its unit result to binder, and carries on with the async
    /// that binder returns, as AsyncPrimitives.Bind does.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Third stage of the activation chain. It keeps ud and activResult in fields so that both are
    /// still available after the disp step has finished.
    /// </summary>
    [Serializable]
    internal sealed class ActivationResultHandler2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public Tabbles_decl.userData ud;
        public Misc.activationResult activResult;
        [DebuggerNonUserCode]
        internal ActivationResultHandler2(Tabbles_decl.userData ud, Misc.activationResult activResult){
            this.ud = ud;
            this.activResult = activResult;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar){
            // The gestisciActivResult async is built only when this binder is invoked, so it
            // starts only after disp has completed.
            FSharpAsync<Unit> handling = activation.gestisciActivResult(activResult, ud);
            FSharpFunc<Unit, FSharpAsync<Unit>> next = DeferredAsyncStep.Instance;
            return AsyncPrimitives.MakeAsync(new BindAsyncStep(handling, next));
        }
    }

    /// <summary>
    /// Same bind pattern as BindAsyncStep. ActivationCompletionHandler uses it to run disp before
    /// ActivationResultHandler2.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterDisposeStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAfterDisposeStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Second stage: it receives the activationResult produced by doActivationOnCentralDb, together
    /// with the ud that produced it.
    /// </summary>
    [Serializable]
    internal sealed class ActivationCompletionHandler : FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> {
        public Tabbles_decl.userData ud;
        [DebuggerNonUserCode]
        internal ActivationCompletionHandler(Tabbles_decl.userData ud){
            this.ud = ud;
        }
        public override FSharpAsync<Unit> Invoke(Misc.activationResult activResult){
            // disp is sequenced before gestisciActivResult. Changing the order here would let the
            // result handling start before disp has run.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ActivationResultHandler2(ud, activResult);
            return AsyncPrimitives.MakeAsync(new BindAfterDisposeStep(dispatch, next));
        }
    }

    /// <summary>
    /// Like the other bind steps, but its computation yields an activationResult, which it passes
    /// on to binder.
    /// </summary>
    [Serializable]
    internal sealed class BindActivationStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Misc.activationResult> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindActivationStep(FSharpAsync<Misc.activationResult> computation, FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Entry point of the activation chain. Only whether maybeNewSerial holds a value is checked;
    /// the string itself is never read.
    /// </summary>
    [Serializable]
    internal sealed class NewSerialActivation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpOption<string> maybeNewSerial;
        [DebuggerNonUserCode]
        internal NewSerialActivation(FSharpOption<string> maybeNewSerial){
            this.maybeNewSerial = maybeNewSerial;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar){
            // F# None is null, so a null maybeNewSerial returns the empty Zero async and nothing
            // else runs.
            if(maybeNewSerial != null){
            }
            else{
                return (ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
            // The user data is fetched each time Invoke runs, not when the object is built. The
            // same instance goes to the central-db call and to the completion handler.
            Tabbles_decl.userData userData = Misc.getUid();
            // The activation call is only built here; it runs when the returned async is started.
            FSharpAsync<Misc.activationResult> activationOnDb = activation.doActivationOnCentralDb(userData);
            FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> next = new ActivationCompletionHandler(userData);
            // When the activation finishes, its result is handed to ActivationCompletionHandler,
            // which continues the chain.
            return (AsyncPrimitives.MakeAsync(new BindActivationStep(activationOnDb, next)));
        }
    }

    /// <summary>
    /// Generic unit-to-unit bind step: computation runs first, then binder's async.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncSequenceStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Shows an OK-only warning with the activationKeyNotFreedOtherError text and a warning
    /// caption, both passed through Tabbles_decl.sd. The box result is stored but never checked.
    /// </summary>
    [Serializable]
    internal sealed class OtherErrorMessageStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal OtherErrorMessageStep(){
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar){
            MessageBoxResult result;
            result = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationKeyNotFreedOtherError), Tabbles_decl.sd(TaggerLibCSharp.Resource1.warning), null, MessageBoxButton.OK, true);
            // Returns Zero, so the chain ends normally whatever button closes the box.
            return (ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
        }
        internal static readonly OtherErrorMessageStep OtherErrorInstance = new OtherErrorMessageStep();
    }

    /// <summary>
    /// Binds disp in front of OtherErrorMessageStep, so the box is shown only after disp has
    /// finished.
    /// </summary>
    [Serializable]
    internal sealed class BindDisposeStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindDisposeStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Same as OtherErrorMessageStep, but uses the activationKeyNotFreedInternet text.
    /// </summary>
    [Serializable]
    internal sealed class InternetErrorMessageStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal InternetErrorMessageStep(){
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar){
            MessageBoxResult result;
            result = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.activationKeyNotFreedInternet), Tabbles_decl.sd(TaggerLibCSharp.Resource1.warning), null, MessageBoxButton.OK, true);
            return (ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
        }
        internal static readonly InternetErrorMessageStep InternetErrorInstance = new InternetErrorMessageStep();
    }

    /// <summary>
    /// Binds disp in front of InternetErrorMessageStep.
    /// </summary>
    [Serializable]
    internal sealed class BindWarningStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindWarningStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Turns the two flags into at most one warning. No flag is ever shown together with the other.
    /// </summary>
    [Serializable]
    internal sealed class DeactivationFlagsHandler : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal DeactivationFlagsHandler(){
        }
        public override FSharpAsync<Unit> Invoke(Tuple<bool, bool> flags){
            FSharpAsync<Unit> dispatch;
            FSharpFunc<Unit, FSharpAsync<Unit>> next;
            // Item2 is tested first. For example, (true, true) shows only the other-error box,
            // (true, false) shows the internet box, and (false, false) returns Zero without
            // running disp.
            if(flags.Item2){
                dispatch = Tabbles_decl.disp();
                next = OtherErrorMessageStep.OtherErrorInstance;
                return (AsyncPrimitives.MakeAsync(new BindDisposeStep(dispatch, next)));
            }
            if(flags.Item1){
                dispatch = Tabbles_decl.disp();
                next = InternetErrorMessageStep.InternetErrorInstance;
                return (AsyncPrimitives.MakeAsync(new BindWarningStep(dispatch, next)));
            }
            return (ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
        }
        internal static readonly DeactivationFlagsHandler DeactivationInstance = new DeactivationFlagsHandler();
    }

    /// <summary>
    /// Runs an async that yields the flag pair and hands that pair to binder, for example
    /// DeactivationInstance.
    /// </summary>
    [Serializable]
    internal sealed class BindDeactivationFlags : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<bool, bool>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindDeactivationFlags(FSharpAsync<Tuple<bool, bool>> computation, FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Succeeds at once with unit, in the same way as StartAsyncStep.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal CompletedAsyncStep2(){
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncActivation<Unit>.Success(ctxt, null));
        }
        internal static readonly CompletedAsyncStep2 Instance = new CompletedAsyncStep2();
    }

    [Serializable]
    internal sealed class CompletedAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal CompletedAsyncFactory(){
        }
        /// <summary>
        /// Each call wraps the shared step in a new async. Used as the last binder after the list
        /// refill.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar){
            FSharpAsync<Unit> completed = AsyncPrimitives.MakeAsync(CompletedAsyncStep2.Instance);
            return (completed);
        }
        internal static readonly CompletedAsyncFactory CompletedFactoryInstance = new CompletedAsyncFactory();
    }

    [Serializable]
    internal sealed class BindRefreshStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindRefreshStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
            return (AsyncPrimitives.Bind(ctxt, computation, binder));
        }
    }

    /// <summary>
    /// Refreshes the users window after a name/email change. The type parameters only carry
    /// callbacks, which are passed unchanged to fillUserListWithFilter.
    /// </summary>
    [Serializable]
    internal sealed class RefreshUserListIfChanged<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TContextMenu, TCreateTabble> : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public TaggerLibCSharp.wndUsers wUsers;
        public FSharpOption<string> newUserNameEmail;
        [DebuggerNonUserCode]
        internal RefreshUserListIfChanged(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers wUsers, FSharpOption<string> newUserNameEmail){
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.wUsers = wUsers;
            this.newUserNameEmail = newUserNameEmail;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar){
            // Reads the shared ref cell when Invoke runs, so it sees any value stored after this
            // object was built.
            FSharpOption<string> originalUserNameEmail = usersDialog.usernameEmailOriginal.contents;
            // Uses F# structural equality: None equals None, and two Some values are equal when
            // their strings match. Some "a" against None counts as a change and triggers the
            // refresh.
            if(!(LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(newUserNameEmail, originalUserNameEmail))){
                // The search box is emptied before the refill is built and run.
                wUsers.txtSearch.Clear();
                FSharpAsync<Unit> fillList;
                fillList = usersDialog.fillUserListWithFilter(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, wUsers);
                FSharpFunc<Unit, FSharpAsync<Unit>> next = CompletedAsyncFactory.CompletedFactoryInstance;
                // The refill is followed by a step that finishes with unit. When nothing changed,
                // Zero is returned and the list stays as it is.
                return (AsyncPrimitives.MakeAsync(new BindRefreshStep(fillList, next)));
            }
            return (ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
        }
    }

    [Serializable]
    internal sealed partial class DeferredComputationHolder : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// Holds a prepared unit async for later use by this partial class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
        [DebuggerNonUserCode]
        internal DeferredComputationHolder(FSharpAsync<Unit> computation2){
            this.computation2 = computation2;
        }
    }
}
