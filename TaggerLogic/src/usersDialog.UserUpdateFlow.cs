/*
 * After a batch update of user data yields a resultSetUserDataInBatch, these nested function
 * objects assemble one Unit async chain that runs in a fixed order. First, for an OK result that
 * carries an adcz value, the license is deactivated on the central server for the current user.
 * Next Tabbles_decl.disp() runs, then a message box reports the outcome chosen by the result tag,
 * and finally RefreshUserListIfChanged runs. Each step class captures the same window, seven
 * generic-typed values and newUserNameEmail, and hands them to the next step through its
 * constructor. Small activation classes link one async to the next with AsyncPrimitives.Bind, so a
 * step starts only when the previous one has completed.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class usersDialog
{
    internal sealed partial class DeferredComputationHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Returns the same stored async on every call and ignores the Unit it receives, so it
            // serves as the continuation that runs the refresh step after the message step.
            return this.computation2;
        }
    }

    /// <summary>
    /// Activation body that runs computation1 in the given async context, then calls part2 with its
    /// Unit result and continues with the async that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// ShowUserUpdateResultMessage uses this to run the message box first and the delayed
        /// refresh second.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Third step of the chain: shows one message box for the batch outcome, then continues into
    /// RefreshUserListIfChanged whatever the outcome was.
    /// </summary>
    [Serializable]
    internal sealed class ShowUserUpdateResultMessage<c, d, e, f, g, h, i> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// This field and the six generic fields after it are read only when they are forwarded
        /// unchanged to RefreshUserListIfChanged.
        /// </summary>
        public c computeOrderedTabblesForQuickFlat;

        public d size_quick_open;

        public e initComboArrangeQuick;

        public f onTextChangedInQuickDialog_RebuildList;

        public g onTextBoxKeyDownQuick;

        public h openTabbleContextMenu2;

        public i ui_create_tabble_on_the_fly;

        /// <summary>
        /// Owner window for every message box here, also forwarded to the refresh step.
        /// </summary>
        public wndUsers w2;

        public FSharpOption<string> newUserNameEmail;

        /// <summary>
        /// Outcome of the batch update; its Tag alone picks which message is shown.
        /// </summary>
        public dbFunctionsWithTransactions.resultSetUserDataInBatch res;

        [DebuggerNonUserCode]
        internal ShowUserUpdateResultMessage(c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, wndUsers w2, FSharpOption<string> newUserNameEmail, dbFunctionsWithTransactions.resultSetUserDataInBatch res)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.w2 = w2;
            this.newUserNameEmail = newUserNameEmail;
            this.res = res;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> value;
            // Tag 0 is success, 1 means not a supervisor, 3 means not admin of the group, 4 means
            // the key is used by another user and 5 means an authentication error; tag 2 and any
            // other value fall to the organization message in the default branch.
            switch (this.res.Tag)
            {
                case 0:
                    MessageBoxUtils.showWithOwner(this.w2, Tabbles_decl.sd(Resource1.changesApplied), Tabbles_decl.sd(Resource1.success));
                    // Clears the shared ref cell only on success, so after any error it keeps
                    // whatever value it already had.
                    usersDialog.licenseWasChangedAndNotAppliedAndDidntNotify.contents = false;
                    // Every branch yields Zero, an async that finishes at once, so the chain
                    // always continues to the refresh step.
                    value = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
                case 1:
                    MessageBoxUtils.showWithOwner(this.w2, Tabbles_decl.sd(Resource1.youAreNotSupervisor2), Tabbles_decl.sd(Resource1.error));
                    value = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
                case 3:
                    MessageBoxUtils.showWithOwner(this.w2, Tabbles_decl.sd(Resource1.youTriedToChangeUsersOfAGroupOfWhichYouAreNotAdmin), Tabbles_decl.sd(Resource1.error));
                    value = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
                case 4:
                    // The cast is valid because tag 4 is this case; its string replaces the {U}
                    // placeholder below.
                    string item = ((dbFunctionsWithTransactions.resultSetUserDataInBatch.RsudActivationKeyAlreadyUsedByAnotherTabblesUser)this.res).item;
                    // Replace substitutes every {U}; for example a template "…{U}…" with item
                    // "abc" gives "…abc…", and a template without {U} is left as it is.
                    string value2 = Resource1.yourLicenseKeyIsUsedByUserU.Replace("{U}", item);
                    MessageBoxUtils.showWithOwner(this.w2, Tabbles_decl.sd(value2), Tabbles_decl.sd(Resource1.error));
                    value = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
                case 5:
                    MessageBoxUtils.showWithOwner(this.w2, Tabbles_decl.sd(Resource1.authenticationErrorWhileSettingActivationKey), Tabbles_decl.sd(Resource1.error));
                    value = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
                default:
                    MessageBoxUtils.showWithOwner(this.w2, Tabbles_decl.sd(Resource1.youTriedToAlterUserNotInYourOrganization), Tabbles_decl.sd(Resource1.error));
                    value = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
            }
            FSharpAsync<Unit> computation = value;
            // Delay postpones building the refresh step until the bind reaches it, that is after
            // the message step has completed.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new usersDialog.RefreshUserListIfChanged<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, this.w2, this.newUserNameEmail));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new usersDialog.DeferredComputationHolder(computation2);
            // MakeAsync only wraps the activation; nothing in the chain runs until the returned
            // async is started.
            return AsyncPrimitives.MakeAsync<Unit>(new usersDialog.BindAsyncActivation(computation, part));
        }
    }

    /// <summary>
    /// Same bind pattern: runs computation, then runs the async that binder returns for its Unit
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindComputationActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second step: stores the same captured values and result, and chains Tabbles_decl.disp()
    /// before the message step.
    /// </summary>
    [Serializable]
    internal sealed class StartUserUpdateFlow<c, d, e, f, g, h, i> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public c computeOrderedTabblesForQuickFlat;

        public d size_quick_open;

        public e initComboArrangeQuick;

        public f onTextChangedInQuickDialog_RebuildList;

        public g onTextBoxKeyDownQuick;

        public h openTabbleContextMenu2;

        public i ui_create_tabble_on_the_fly;

        public wndUsers w2;

        public FSharpOption<string> newUserNameEmail;

        public dbFunctionsWithTransactions.resultSetUserDataInBatch res;

        [DebuggerNonUserCode]
        internal StartUserUpdateFlow(c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, wndUsers w2, FSharpOption<string> newUserNameEmail, dbFunctionsWithTransactions.resultSetUserDataInBatch res)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.w2 = w2;
            this.newUserNameEmail = newUserNameEmail;
            this.res = res;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The disp() async runs first; its Unit result goes to
            // ShowUserUpdateResultMessage.Invoke, which does not use it.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            // res is passed through unchanged, so the message reflects the batch result, not the
            // outcome of any license deactivation.
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new usersDialog.ShowUserUpdateResultMessage<c, d, e, f, g, h, i>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2, newUserNameEmail, res);
            return AsyncPrimitives.MakeAsync<Unit>(new usersDialog.BindComputationActivation(computation, part));
        }
    }

    /// <summary>
    /// Continuation that returns its stored async for any Unit input; DeactivateLicenseOnServer
    /// uses it to reach StartUserUpdateFlow.
    /// </summary>
    [Serializable]
    internal sealed class ReturnDelayedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnDelayedAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Binds the deactivation stage, or a Zero in its place, to the rest of the chain through
    /// AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindDeactivationActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindDeactivationActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// First step of the chain: on an OK result with an adcz value it deactivates the license on
    /// the central server, then always continues to StartUserUpdateFlow.
    /// </summary>
    [Serializable]
    internal sealed class DeactivateLicenseOnServer<c, d, e, f, g, h, i> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public c computeOrderedTabblesForQuickFlat;

        public d size_quick_open;

        public e initComboArrangeQuick;

        public f onTextChangedInQuickDialog_RebuildList;

        public g onTextBoxKeyDownQuick;

        public h openTabbleContextMenu2;

        public i ui_create_tabble_on_the_fly;

        public wndUsers w2;

        public FSharpOption<string> newUserNameEmail;

        public dbFunctionsWithTransactions.resultSetUserDataInBatch res;

        [DebuggerNonUserCode]
        internal DeactivateLicenseOnServer(c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, wndUsers w2, FSharpOption<string> newUserNameEmail, dbFunctionsWithTransactions.resultSetUserDataInBatch res)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.w2 = w2;
            this.newUserNameEmail = newUserNameEmail;
            this.res = res;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation;
            // Only an OK result can lead to deactivation; every error result skips it with Zero.
            if (this.res.Tag == 0)
            {
                dbFunctionsWithTransactions.resultSetUserDataInBatch.RsudOk rsudOk = (dbFunctionsWithTransactions.resultSetUserDataInBatch.RsudOk)this.res;
                dbFunctionsWithTransactions.rsudOk item = rsudOk.item;
                FSharpOption<string> adcz = item.adcz;
                // A None option is null at run time, so null here means there is nothing to
                // deactivate.
                if (adcz != null)
                {
                    string value = adcz.Value;
                    // The current user's udUserName is sent together with the adcz value and
                    // item.adda.
                    Tabbles_decl.userData uid = Misc.getUid();
                    // The call yields two bools; this code does not read them but passes them to
                    // DeactivationFlagsHandler.
                    FSharpAsync<Tuple<bool, bool>> deactivation = activation.disattivaLicenzaServerCentrale(FSharpOption<string>.Some(value), FSharpOption<string>.Some(uid.udUserName), item.adda);
                    // The shared DeactivationFlagsHandler instance turns the pair of bools into
                    // the Unit async that finishes this stage.
                    FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> handler = usersDialog.DeactivationFlagsHandler.DeactivationInstance;
                    computation = AsyncPrimitives.MakeAsync<Unit>(new usersDialog.BindDeactivationFlags(deactivation, handler));
                }
                else
                {
                    computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
            else
            {
                computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation2 = computation;
            // Delay keeps StartUserUpdateFlow from being built until the deactivation stage, or
            // its Zero, has completed.
            FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new usersDialog.StartUserUpdateFlow<c, d, e, f, g, h, i>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, this.w2, this.newUserNameEmail, this.res));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new usersDialog.ReturnDelayedAsync(computation3);
            // Deactivation first, then disp(), the message and the refresh, in that fixed order.
            return AsyncPrimitives.MakeAsync<Unit>(new usersDialog.BindDeactivationActivation(computation2, binder));
        }
    }

    /// <summary>
    /// Returns its stored async whatever Unit it is given, the same shape as ReturnDelayedAsync.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBinderWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncBinderWrapper(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Same bind shape as the other activation classes: computation1 runs first, then the async
    /// returned by part2.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindStep2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed partial class UserDataResultHandler<c, d, e, f, g, h, i> : FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>>
    {
        /// <summary>
        /// A function from resultSetUserDataInBatch to a Unit async; its seven generic fields match
        /// the values the step classes above take in their constructors.
        /// </summary>
        public c computeOrderedTabblesForQuickFlat;

        public d size_quick_open;

        public e initComboArrangeQuick;

        public f onTextChangedInQuickDialog_RebuildList;

        public g onTextBoxKeyDownQuick;

        public h openTabbleContextMenu2;

        public i ui_create_tabble_on_the_fly;

        /// <summary>
        /// Window value of the same type that the step classes use as message box owner.
        /// </summary>
        public wndUsers w2;

        /// <summary>
        /// List of user names held with the other inputs of this handler.
        /// </summary>
        public FSharpList<string> usernames;

        /// <summary>
        /// Optional serial; None when no serial value is given.
        /// </summary>
        public FSharpOption<string> maybeNewSerial;

        public FSharpOption<string> newPwd;

        /// <summary>
        /// Same option type as the newUserNameEmail field carried through the step classes.
        /// </summary>
        public FSharpOption<string> newUserNameEmail;

        /// <summary>
        /// User data record of the type that Misc.getUid returns.
        /// </summary>
        public Tabbles_decl.userData ud;

        /// <summary>
        /// Only stores the arguments; all processing happens when the function is invoked.
        /// </summary>
        [DebuggerNonUserCode]
        internal UserDataResultHandler(c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, wndUsers w2, FSharpList<string> usernames, FSharpOption<string> maybeNewSerial, FSharpOption<string> newPwd, FSharpOption<string> newUserNameEmail, Tabbles_decl.userData ud)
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
            this.newPwd = newPwd;
            this.newUserNameEmail = newUserNameEmail;
            this.ud = ud;
        }
    }
}
