/*
 * Builds the asynchronous workflow behind applying edits in the users dialog, as F# async values
 * and function objects. A click on Apply starts a delayed workflow on the calling thread through
 * ApplyClickHandler. When the batch user-data save returns its result, UserDataResultHandler may
 * first refresh the activation data for one account, and then always runs the license-deactivation
 * step. The remaining classes provide reusable async pieces, such as binding one step to the next
 * or finishing at once with unit. They also adapt curried F# callbacks to the Closing event of the
 * wndUsers window. Each closure receives the same UI helper values and the wndUsers window as
 * copies in its own fields, so the values travel together from one stage to the next.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using TaggerLibCSharp;

public static partial class usersDialog
{
    internal sealed partial class UserDataResultHandler<c, d, e, f, g, h, i>
        : FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Continues the workflow once the batch save has produced res. The result is an async that
        /// runs the optional own-account refresh and then the deactivation step. Nothing here runs
        /// until the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultSetUserDataInBatch res)
        {
            FSharpAsync<Unit> updateOwnAccount;
            // An F# list is empty exactly when TailOrNull is null, so this test makes
            // HeadOrDefault meaningful. The refresh happens only if the save succeeded and the
            // first entry of usernames equals ud.udUserName. For example, with usernames =
            // ["anna"; "bob"], the refresh runs for ud.udUserName "anna" but not for "bob".
            if (res.IsRsudOk && usernames.TailOrNull != null && string.Equals(usernames.HeadOrDefault, ud.udUserName))
            {
                // A Some in newPwd takes priority over the stored password, so the uid lookup uses
                // the password that has just been saved rather than the old one.
                string password = newPwd != null ? newPwd.Value : ud.udPassword;
                FSharpAsync<Unit> updateUid = activation.updateUidFromDb(ud.udUserName, password);
                FSharpFunc<Unit, FSharpAsync<Unit>> applySerial = new NewSerialActivation(maybeNewSerial);
                // Sequences the two steps: the uid is refreshed from the database first, and only
                // after that is maybeNewSerial handed to NewSerialActivation.
                updateOwnAccount = AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep(updateUid, applySerial));
            }
            else
            {
                // Zero is an async that completes at once with unit, so the bind below has the
                // same shape in both branches.
                updateOwnAccount = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay postpones building the deactivation step until it is reached, so it runs after
            // updateOwnAccount has finished. It receives the save result res together with the
            // captured UI helpers.
            FSharpAsync<Unit> deactivate = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new DeactivateLicenseOnServer<c, d, e, f, g, h, i>(
                    computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList,
                    onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2, newUserNameEmail, res));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new AsyncBinderWrapper(deactivate);
            // Binds updateOwnAccount to the deactivation step. If the refresh throws, the
            // deactivation never runs and the error passes to the enclosing async.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep2(updateOwnAccount, binder));
        }
    }

    /// <summary>
    /// Async step that runs the batch user-data save and hands its result to binder, which is
    /// typically a UserDataResultHandler. Exceptions and cancellation are passed on through ctxt.
    /// </summary>
    [Serializable]
    internal sealed class UserDataBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The save that yields a resultSetUserDataInBatch.
        /// </summary>
        public FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> computation;
        /// <summary>
        /// The continuation that turns the save result into the remaining work.
        /// </summary>
        public FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> binder;

        internal UserDataBindStep(FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> computation, FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultSetUserDataInBatch>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ApplyUserChangesWorkflowState<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
        : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The values from here to ui_create_tabble_on_the_fly are held only to be passed on
        /// unchanged to later closures. This type never reads them itself.
        /// </summary>
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        /// <summary>
        /// The users window whose edits are being applied.
        /// </summary>
        public wndUsers w2;
        /// <summary>
        /// The account names involved in the change. Its head is the one compared with
        /// ud.udUserName when deciding whether to refresh the activation data.
        /// </summary>
        public FSharpList<string> usernames;
        /// <summary>
        /// A serial to activate, or None when no new serial was entered.
        /// </summary>
        public FSharpOption<string> maybeNewSerial;

        internal ApplyUserChangesWorkflowState(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly, wndUsers w2, FSharpList<string> usernames, FSharpOption<string> maybeNewSerial)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.w2 = w2;
            this.usernames = usernames;
            this.maybeNewSerial = maybeNewSerial;
        }
    }

    /// <summary>
    /// Async body that completes immediately with unit. F# represents unit as null, which is why
    /// null is passed to Success.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// A single shared instance is enough because the object holds no state.
        /// </summary>
        internal static readonly UnitSuccessStep Instance = new UnitSuccessStep();

        internal UnitSuccessStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Produces, for any unit argument, an async that finishes at once without doing any work.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitSuccessAsyncFactory Instance = new UnitSuccessAsyncFactory();

        internal UnitSuccessAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessStep.Instance);
        }
    }

    /// <summary>
    /// Runs computation and then passes its unit result to binder. A failure in computation skips
    /// binder entirely.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Has the same behaviour as UnitSuccessStep: it ends the async at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessStepAsync Instance = new UnitSuccessStepAsync();

        internal UnitSuccessStepAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Wraps UnitSuccessStepAsync in an async. Every call returns a new async object, but all of
    /// them share the one stateless step.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessStepAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitSuccessStepAsyncFactory Instance = new UnitSuccessStepAsyncFactory();

        internal UnitSuccessStepAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessStepAsync.Instance);
        }
    }

    /// <summary>
    /// A plain sequence of two unit-valued asyncs: binder only runs after computation has
    /// completed.
    /// </summary>
    [Serializable]
    internal sealed class UnitSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitSequenceStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class QuickDialogClosure<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
        : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// These are the values ApplyClickHandler captured at creation. They are copied into this
        /// closure so that the delayed body can reach them when it runs.
        /// </summary>
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndUsers w2;

        internal QuickDialogClosure(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly, wndUsers w2)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.w2 = w2;
        }
    }

    /// <summary>
    /// Turns the Apply button's routed event into a start of the apply workflow. The fields are set
    /// once in the constructor and reused on every click.
    /// </summary>
    [Serializable]
    internal sealed class ApplyClickHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
    {
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndUsers w2;

        public ApplyClickHandler(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly, wndUsers w2)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.w2 = w2;
        }

        /// <summary>
        /// Delay ensures a new QuickDialogClosure body runs on each click, rather than reusing a
        /// computation that was evaluated once.
        /// </summary>
        internal void Invoke(object sender, RoutedEventArgs e)
        {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new QuickDialogClosure<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>(
                    computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList,
                    onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2));
            // StartImmediate begins the work on the thread that raised the event and does not
            // block the handler after the first asynchronous wait. The workflow is wrapped in
            // Misc.catchAsyncExcAndShowCrashExceptCanceled before it starts. Passing null means
            // the default cancellation token is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// Subscribes a delegate to the window's Closing event. It is the add half of a pair with
    /// CloseEventUnsubscriber.
    /// </summary>
    [Serializable]
    internal sealed class CloseEventSubscriber : FSharpFunc<CancelEventHandler, Unit>
    {
        public wndUsers w2;

        internal CloseEventSubscriber(wndUsers w2)
        {
            this.w2 = w2;
        }

        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
            // Removing this handler later needs a delegate that is equal to this one, with the
            // same target object and method. A handler built again from a new adapter would not
            // match and would stay attached.
            w2.Closing += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// The remove half of the Closing subscription. It must receive the same delegate that
    /// CloseEventSubscriber added.
    /// </summary>
    [Serializable]
    internal sealed class CloseEventUnsubscriber : FSharpFunc<CancelEventHandler, Unit>
    {
        public wndUsers w2;

        internal CloseEventUnsubscriber(wndUsers w2)
        {
            this.w2 = w2;
        }

        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
            w2.Closing -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Lets a curried F# function (sender, then CancelEventArgs) be called through the two-argument
    /// CancelEventHandler signature.
    /// </summary>
    [Serializable]
    internal sealed class CancelEventCallbackAdapter
    {
        public FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback;

        public CancelEventCallbackAdapter(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, CancelEventArgs e)
        {
            // InvokeFast applies both arguments in one call when the function object supports it,
            // and otherwise applies them one after the other.
            FSharpFunc<object, CancelEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    [Serializable]
    internal sealed class CancelEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>>, CancelEventHandler>
    {
        internal static readonly CancelEventHandlerFactory Instance = new CancelEventHandlerFactory();

        internal CancelEventHandlerFactory()
        {
        }

        /// <summary>
        /// Each call creates its own adapter, so two handlers made from the same callback are
        /// different delegates. One cannot be used to unsubscribe the other.
        /// </summary>
        public override CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback)
        {
            return new CancelEventHandler(new CancelEventCallbackAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Adapts a unit callback to the Closing event signature. The sender is ignored, and so are the
    /// CancelEventArgs, so this handler never cancels the close.
    /// </summary>
    [Serializable]
    internal sealed class UnitCallbackEventAdapter
    {
        public FSharpFunc<Unit, Unit> callback;

        public UnitCallbackEventAdapter(FSharpFunc<Unit, Unit> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, CancelEventArgs e)
        {
            callback.Invoke(null);
        }
    }

    /// <summary>
    /// Async body that opens the users window modally.
    /// </summary>
    [Serializable]
    internal sealed class ShowWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers w2;

        internal ShowWindowAsync(wndUsers w2)
        {
            this.w2 = w2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // ShowDialog returns only after the window has closed, so work bound after this async
            // runs after the dialog is gone. The dialog result is discarded.
            w2.ShowDialog();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The same kind of unit-to-unit bind as UnitBindStep: computation runs first, then binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncRunner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncRunner(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class UserDialogState<a, b, c, d, e, f, g, h, i, j>
        : FSharpFunc<Unit, FSharpAsync<Unit>>
        where j : IEnumerable<Tabbles_decl.phTabble>
    {
        /// <summary>
        /// The values from here to ui_create_tabble_on_the_fly are passed through as the leading
        /// arguments of uiChooseTabblesGeneralPurpose, apart from the window type, the wndUsers
        /// window and the userData argument.
        /// </summary>
        public a quickFillTreeBg;
        public b riempi_lista_tabble_recenti_per_dialog_bg;
        /// <summary>
        /// Curried chooser. After all of its arguments, ending with a Tabbles_decl.userData, it
        /// gives an async option of j, a sequence of phTabble. None stands for no selection, in
        /// contrast to an empty sequence.
        /// </summary>
        public FSharpFunc<a, FSharpFunc<b, FSharpFunc<Misc.uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<c, FSharpFunc<d, FSharpFunc<wndUsers, FSharpFunc<e, FSharpFunc<f, FSharpFunc<g, FSharpFunc<h, FSharpFunc<i, FSharpFunc<Tabbles_decl.userData, FSharpAsync<FSharpOption<j>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose;
        public c computeOrderedTabblesForQuickFlat;
        public d size_quick_open;
        public e initComboArrangeQuick;
        public f onTextChangedInQuickDialog_RebuildList;
        public g onTextBoxKeyDownQuick;
        public h openTabbleContextMenu2;
        public i ui_create_tabble_on_the_fly;
        /// <summary>
        /// The window that owns the dialog.
        /// </summary>
        public Window owner;
        /// <summary>
        /// A unit callback that is kept alongside the other state.
        /// </summary>
        public FSharpFunc<Unit, Unit> callback;
    }
}
