/*
 * Opens a tabble-chooser dialog from a button click in the users window, and adds a supervised
 * user to the database asynchronously. CreatePrivateTagClickHandler keeps the dialog's helper
 * functions and the window. On a click, it wraps QuickDialogStarter in a delayed async and starts
 * that on the clicking thread. Small adapter classes turn curried two-argument F# callbacks into
 * WPF RoutedEventHandler delegates and attach them to, or detach them from, a Button's Click
 * event. The add-user chain runs AddUserDeferredAsync, then sqlServerInterop.ccr_toDel, then
 * AddUserWithEntitiesAsync, then DelayAddUserAsync, which first awaits Tabbles_decl.bg() and then
 * runs AddSupervisedUserAsync2 to get a two-int tuple.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Resources;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class usersDialog {
    internal sealed partial class BindOptionAsync<j> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> where j : IEnumerable<phTabble> {
        [DebuggerNonUserCode]
        internal BindOptionAsync(FSharpAsync<FSharpOption<j>> computation, FSharpFunc<FSharpOption<j>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation, which yields an optional sequence of tabbles, and passes that option
        /// unchanged to binder. The Unit result of binder becomes the result of the whole async.
        /// Both must be set by the constructor before Invoke is called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind(ctxt, computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class QuickDialogStarter<TQuickFillTree, TFillRecent, TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TContextMenu, TCreateTabble, TTabbles> : FSharpFunc<Unit, FSharpAsync<Unit>> where TTabbles : IEnumerable<phTabble> {
        public TQuickFillTree quickFillTreeBg;
        public TFillRecent riempi_lista_tabble_recenti_per_dialog_bg;
        /// <summary>
        /// Curried function of twelve arguments, returning an optional tabble collection
        /// asynchronously. The window type and the userData are not among the fields here, so they
        /// are supplied separately from these captured values.
        /// </summary>
        public FSharpFunc<TQuickFillTree, FSharpFunc<TFillRecent, FSharpFunc<uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<TComputeOrdered, FSharpFunc<TSizeQuickOpen, FSharpFunc<wndUsers, FSharpFunc<TInitCombo, FSharpFunc<TOnTextChanged, FSharpFunc<TOnKeyDown, FSharpFunc<TContextMenu, FSharpFunc<TCreateTabble, FSharpFunc<userData, FSharpAsync<FSharpOption<TTabbles>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose;
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public wndUsers UsersWindow;

        /// <summary>
        /// Each value is stored as it is given. Delay runs this function only when the async
        /// starts, so the fields are read at start time, not when this object is built.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickDialogStarter(TQuickFillTree quickFillTreeBg, TFillRecent riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<TQuickFillTree, FSharpFunc<TFillRecent, FSharpFunc<uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<TComputeOrdered, FSharpFunc<TSizeQuickOpen, FSharpFunc<wndUsers, FSharpFunc<TInitCombo, FSharpFunc<TOnTextChanged, FSharpFunc<TOnKeyDown, FSharpFunc<TContextMenu, FSharpFunc<TCreateTabble, FSharpFunc<userData, FSharpAsync<FSharpOption<TTabbles>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose, TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, wndUsers UsersWindow) {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.uiChooseTabblesGeneralPurpose = uiChooseTabblesGeneralPurpose;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.UsersWindow = UsersWindow;
        }
    }

    /// <summary>
    /// Holds the helper values that a click needs, so that Invoke can rebuild a fresh
    /// QuickDialogStarter for every click. A second click therefore starts a separate async, not a
    /// reuse of the first.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CreatePrivateTagClickHandler<TQuickFillTree, TFillRecent, TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TContextMenu, TCreateTabble, TTabbles> where TTabbles : IEnumerable<phTabble> {

        public TQuickFillTree quickFillTreeBg;
        public TFillRecent riempi_lista_tabble_recenti_per_dialog_bg;
        /// <summary>
        /// Same curried signature as in QuickDialogStarter; the value is passed through to it
        /// unchanged.
        /// </summary>
        public FSharpFunc<TQuickFillTree, FSharpFunc<TFillRecent, FSharpFunc<uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<TComputeOrdered, FSharpFunc<TSizeQuickOpen, FSharpFunc<wndUsers, FSharpFunc<TInitCombo, FSharpFunc<TOnTextChanged, FSharpFunc<TOnKeyDown, FSharpFunc<TContextMenu, FSharpFunc<TCreateTabble, FSharpFunc<userData, FSharpAsync<FSharpOption<TTabbles>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose;
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public wndUsers usersWindow;

        public CreatePrivateTagClickHandler(TQuickFillTree quickFillTreeBg, TFillRecent riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<TQuickFillTree, FSharpFunc<TFillRecent, FSharpFunc<uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<TComputeOrdered, FSharpFunc<TSizeQuickOpen, FSharpFunc<wndUsers, FSharpFunc<TInitCombo, FSharpFunc<TOnTextChanged, FSharpFunc<TOnKeyDown, FSharpFunc<TContextMenu, FSharpFunc<TCreateTabble, FSharpFunc<userData, FSharpAsync<FSharpOption<TTabbles>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose, TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, wndUsers usersWindow) {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.uiChooseTabblesGeneralPurpose = uiChooseTabblesGeneralPurpose;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.usersWindow = usersWindow;
        }

        /// <summary>
        /// Matches the RoutedEventHandler signature, so it can be attached straight to a Click
        /// event. The sender and the event args are ignored.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea) {
            // Delay wraps the starter, so none of the dialog work runs while k is being built. It
            // runs only once k is started below.
            FSharpAsync<Unit> k = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new QuickDialogStarter<TQuickFillTree, TFillRecent, TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TContextMenu, TCreateTabble, TTabbles>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg,
                    uiChooseTabblesGeneralPurpose, computeOrderedTabblesForQuickFlat,
                    size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList,
                    onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, usersWindow));
            // StartImmediate runs k on the calling thread, normally the UI thread for a click, up
            // to its first asynchronous switch. The null argument means no cancellation token is
            // supplied. The handler has no try/catch of its own; k is wrapped by
            // catchAsyncExcAndShowCrashExceptCanceled first.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(k), null);
        }
    }

    /// <summary>
    /// Add half of an add/remove pair for eventTarget's Click. It subscribes whatever
    /// RoutedEventHandler it is given.
    /// </summary>
    [Serializable]
    internal sealed class AttachClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal AttachClickHandler(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            // Adding the same delegate twice subscribes it twice, and the handler then fires twice
            // per click.
            this.eventTarget.Click += eventDelegate;
            // Unit is represented by null, so null is the normal return value here and not a
            // failure.
            return null;
        }
    }

    /// <summary>
    /// Remove half of the pair. To unsubscribe, it must receive the same delegate instance that was
    /// added.
    /// </summary>
    [Serializable]
    internal sealed class CreateUserClickRemover : FSharpFunc<RoutedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal CreateUserClickRemover(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            // WPF removes a handler only if it equals one already subscribed. Removing a handler
            // that was never added does nothing and raises no error.
            this.eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Keeps a curried F# callback, so that its Invoke method can serve as the target of a
    /// RoutedEventHandler delegate.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ClickCallbackHolder {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ClickCallbackHolder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
            // InvokeFast passes both arguments in one call rather than applying them one at a
            // time. The result is Unit and is discarded.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns a curried sender-then-args callback into a RoutedEventHandler that AttachClickHandler
    /// or CreateUserClickRemover can use.
    /// </summary>
    [Serializable]
    internal sealed class CreateUserClickFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
        /// <summary>
        /// Holds no state, so one shared instance serves every conversion.
        /// </summary>
        internal static readonly CreateUserClickFactory Instance = new CreateUserClickFactory();

        [DebuggerNonUserCode]
        internal CreateUserClickFactory() {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            // Every call wraps the callback in a new holder and a new delegate. Converting the
            // same callback twice gives two delegates, and each one has to be removed separately.
            return new RoutedEventHandler(new ClickCallbackHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Same add behaviour as AttachClickHandler, kept as a separate type for a second button's
    /// wiring.
    /// </summary>
    [Serializable]
    internal sealed class AttachClickHandlerFunc : FSharpFunc<RoutedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal AttachClickHandlerFunc(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            this.eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove counterpart of AttachClickHandlerFunc. It follows the same rule that the exact
    /// delegate added earlier must be passed in.
    /// </summary>
    [Serializable]
    internal sealed class DetachClickHandlerFunc : FSharpFunc<RoutedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal DetachClickHandlerFunc(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            this.eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same role as ClickCallbackHolder; RoutedEventHandlerConverter builds on this one.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ClickCallbackHolderAlt {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ClickCallbackHolderAlt(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter paired with ClickCallbackHolderAlt. It makes a new delegate on every
    /// call, as CreateUserClickFactory does.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
        internal static readonly RoutedEventHandlerConverter Instance = new RoutedEventHandlerConverter();

        [DebuggerNonUserCode]
        internal RoutedEventHandlerConverter() {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            return new RoutedEventHandler(new ClickCallbackHolderAlt(callback).Invoke);
        }
    }

    /// <summary>
    /// Async body that finishes at once with a tuple already computed. It is used to return the
    /// add-user result without any further waiting.
    /// </summary>
    [Serializable]
    internal sealed class TupleResultAsync : FSharpFunc<AsyncActivation<Tuple<int, int>>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<int, int> value;

        [DebuggerNonUserCode]
        internal TupleResultAsync(Tuple<int, int> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int>> ctxt) {
            // Completes the activation synchronously with the stored tuple; nothing is awaited.
            return AsyncActivation<Tuple<int, int>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Binder that runs after Tabbles_decl.bg() completes. It performs the database call to add a
    /// supervised user and yields the two ints that come back from it.
    /// </summary>
    [Serializable]
    internal sealed class AddSupervisedUserAsync2 : FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>> {
        public string pwd;
        public string nameEmail;
        public tabblesEntities Entities;

        [DebuggerNonUserCode]
        internal AddSupervisedUserAsync2(string pwd, string nameEmail, tabblesEntities Entities) {
            this.pwd = pwd;
            this.nameEmail = nameEmail;
            this.Entities = Entities;
        }

        public override FSharpAsync<Tuple<int, int>> Invoke(Unit unitVar) {
            // Four nullable out-slots filled by addUserSupervised through ref parameters. They
            // start as null, so any slot the call leaves unset stays null.
            int? authResult = null, secondResult = null, num = null, num2 = null;
            // The current user's name and password are passed along with the new account details,
            // and the call is authorised against them.
            userData uid = getUid();
            // True for every gProdForm except PfTabbles, and false for PfTabbles. It is passed as
            // the first of the two bool flags.
            bool falseIfTabbles = gProdForm is prodForm.PfTabbles
                ? false : true;
            // Synchronous database call inside the async body, with the second flag fixed to
            // false. It blocks whatever thread bg() left the computation on.
            Entities.addUserSupervised(nameEmail, pwd, uid.udUserName, uid.udPassword, new bool?(falseIfTabbles), new bool?(false), ref authResult, ref secondResult, ref num, ref num2);
            // authResult goes to failIfNoAuth before num and num2 are read, so that check is
            // settled before any result is built.
            failIfNoAuth(authResult);
            // Nullable Value throws InvalidOperationException if the call left num null; the same
            // holds for num2 on the next line.
            int next_a_rKey = num.Value;
            int next_a_rGroupNumber = num2.Value;
            // If the call set num to 12 and num2 to 3, the async yields (12, 3), with the key
            // first and the group number second.
            Tuple<int, int> tuple = new Tuple<int, int>(next_a_rKey, next_a_rGroupNumber);
            // Wrapping the finished tuple keeps the return type async, so the caller's Bind can
            // carry on uniformly.
            return AsyncPrimitives.MakeAsync(new TupleResultAsync(tuple));
        }
    }

    /// <summary>
    /// Runs a Unit computation, here the bg() step, and then hands control to a binder that
    /// produces the tuple. The tuple becomes the final result.
    /// </summary>
    [Serializable]
    internal sealed class BindTupleAsync : FSharpFunc<AsyncActivation<Tuple<int, int>>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>> binder;

        [DebuggerNonUserCode]
        internal BindTupleAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int>> ctxt) {
            // The binder is invoked only after computation succeeds. If computation fails or is
            // cancelled, the binder is never run.
            return AsyncPrimitives.Bind(ctxt, computation, this.binder);
        }
    }

    /// <summary>
    /// Delay body that sequences the background step before the add-user call. It is built fresh
    /// each time the delayed async starts.
    /// </summary>
    [Serializable]
    internal sealed class DelayAddUserAsync : FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>> {
        public string pwd;
        public string nameEmail;
        public tabblesEntities database;

        [DebuggerNonUserCode]
        internal DelayAddUserAsync(string pwd, string nameEmail, tabblesEntities database) {
            this.pwd = pwd;
            this.nameEmail = nameEmail;
            this.database = database;
        }

        public override FSharpAsync<Tuple<int, int>> Invoke(Unit unitVar) {
            // The Tabbles_decl.bg() step is bound first and the add-user call second. The database work
            // therefore starts only after that step completes, never on the thread that began the
            // computation.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            // The name, password and entities are passed on unchanged; the binder does nothing
            // until Bind calls it.
            var binder = new AddSupervisedUserAsync2(pwd, nameEmail, database);
            return AsyncPrimitives.MakeAsync(new BindTupleAsync(computation, binder));
        }
    }

    /// <summary>
    /// Receives the tabblesEntities to use and returns a delayed add-user async bound to it. This
    /// class does not create or dispose the entities object.
    /// </summary>
    [Serializable]
    internal sealed class AddUserWithEntitiesAsync : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<int, int>>> {
        public string pwd;
        public string nameEmail;

        [DebuggerNonUserCode]
        internal AddUserWithEntitiesAsync(string pwd, string nameEmail) {
            this.pwd = pwd;
            this.nameEmail = nameEmail;
        }

        public override FSharpAsync<Tuple<int, int>> Invoke(tabblesEntities entities) {
            // Delay postpones building the bg-then-add chain until the returned async is started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<int, int>>(new DelayAddUserAsync(pwd, nameEmail, entities));
        }
    }

    /// <summary>
    /// Entry point of the add-user chain. Its async yields the (key, group number) tuple that
    /// AddSupervisedUserAsync2 produces.
    /// </summary>
    [Serializable]
    internal sealed class AddUserDeferredAsync : FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>> {
        public string pwd;
        public string nameEmail;

        [DebuggerNonUserCode]
        internal AddUserDeferredAsync(string pwd, string nameEmail) {
            this.pwd = pwd;
            this.nameEmail = nameEmail;
        }

        public override FSharpAsync<Tuple<int, int>> Invoke(Unit unitVar) {
            // Hands the entities-taking function to sqlServerInterop.ccr_toDel. The async returned
            // from that call is the result here, so the tabblesEntities instance in use comes from
            // ccr_toDel.
            return sqlServerInterop.ccr_toDel<Tuple<int, int>>(new AddUserWithEntitiesAsync(pwd, nameEmail));
        }
    }

    /// <summary>
    /// Async body that completes at once with Unit. It is stateless, so one shared Instance is
    /// enough.
    /// </summary>
    [Serializable]
    internal sealed class SuccessUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal static readonly SuccessUnitActivation Instance = new SuccessUnitActivation();

        [DebuggerNonUserCode]
        internal SuccessUnitActivation() {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            // null is the Unit value passed as the success result.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that ignores its input and returns an async that finishes immediately. It can end a
    /// Unit chain without doing further work.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();

        [DebuggerNonUserCode]
        internal UnitAsyncFactory() {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // Reuses the shared SuccessUnitActivation instead of allocating a new body for each
            // call.
            return AsyncPrimitives.MakeAsync(SuccessUnitActivation.Instance);
        }
    }

    /// <summary>
    /// Sequences two Unit-returning steps: computation first, then the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            // The binder runs only after computation completes successfully, so a failure in the
            // first step skips the second.
            return AsyncPrimitives.Bind(ctxt, computation, this.binder);
        }
    }
}
