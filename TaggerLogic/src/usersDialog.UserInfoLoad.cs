/*
 * Responds to selection changes in the users dialog's user list, and fills the dialog's permission
 * checkboxes, license-key, email and password boxes and group list from supervisor user info. Each
 * step is a small FSharpFunc class, and the Bind wrappers run one async and pass its result to the
 * next step. A selection change runs LicenseChangeNotifier, then UserSelectionHandler, then the
 * delayed WindowHolder, in that order. A user-info result goes to GetUserInfoResultHandler, which
 * on success runs Tabbles_decl.disp() before UserDialogLoader writes the controls. The static refs
 * nameOfLastSelectedUser, usernameEmailOriginal and licenseWasChangedAndNotAppliedAndDidntNotify
 * carry state between these steps and across selection events.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using TaggerLibCSharp;
using static sqlServerInterop;
using static dbFunctionsWithTransactions;
using static Tabbles_decl;
using Xceed.Wpf.Toolkit.Primitives;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class usersDialog
{
    /// <summary>
    /// Sequences the group-list loop and the empty tail built in UserDialogLoader: when started
    /// with a context, it runs computation1 and then the async that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The first async to run; here it is the For loop over uifsGroups.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        /// <summary>
        /// Called with the Unit result of computation1; here a ConstantAsync that returns a fixed,
        /// already-built async.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// AsyncPrimitives.Bind starts computation1 under ctxt, so cancellation and exception
        /// routing carry through to part2.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Step that runs after a successful user-info fetch and writes the fetched data into the
    /// window's controls.
    /// </summary>
    [Serializable]
    internal sealed class UserDialogLoader : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers Window;

        /// <summary>
        /// Names of the selected users; only its length is read, to decide whether single-user
        /// fields are editable.
        /// </summary>
        public FSharpList<string> usernames;

        /// <summary>
        /// The fetched info. Its uifsUsers list, not usernames, decides which email and key are
        /// shown.
        /// </summary>
        public usersInfoForSupervisor UserInfo;

        [DebuggerNonUserCode]
        internal UserDialogLoader(wndUsers Window, FSharpList<string> usernames, usersInfoForSupervisor UserInfo)
        {
            this.Window = Window;
            this.usernames = usernames;
            this.UserInfo = UserInfo;
        }

        /// <summary>
        /// Control updates happen in the synchronous part of Invoke, before the returned async for
        /// the group list is built.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg12)
        {
            // Each checkbox gets the value that CheckAllSupervisedUsers returns for one permission
            // flag over UserInfo, so the eight calls differ only in the flag instance.
            Window.chkIsSupervisor.IsChecked =
                CheckAllSupervisedUsers(UserInfo, SupervisorFlag.Instance);

            Window.chkCanCreateTabbles.IsChecked =
                CheckAllSupervisedUsers(UserInfo, CreateTabblesFlag.Instance);

            Window.chkCanDeleteTabbles.IsChecked =
                CheckAllSupervisedUsers(UserInfo, DeleteTabblesFlag.Instance);

            Window.chkCanRenameTabbles.IsChecked =
                CheckAllSupervisedUsers(UserInfo, RenameTabblesFlag.Instance);

            Window.chkCanShareTabbles.IsChecked =
                CheckAllSupervisedUsers(UserInfo, ShareTabblesFlag.Instance);

            Window.chkCanTagFiles.IsChecked =
                CheckAllSupervisedUsers(UserInfo, TagFilesFlag.Instance);

            Window.chkCanUntagFiles.IsChecked =
                CheckAllSupervisedUsers(UserInfo, UntagFilesFlag.Instance);

            Window.chkCanMoveSharedTags.IsChecked =
                CheckAllSupervisedUsers(UserInfo, MoveSharedTagsFlag.Instance);

            // F# list Length walks the list; with two or more names the single-user fields are
            // disabled below.
            bool multipleSelection =
                usernames.Length > 1;

            // The license TextChanged handler is detached before the text is set and reattached
            // afterwards, so loading a key doesn't run handlerTextChangedLicenza as if the user
            // had typed it.
            TextBox obj = Window.txtActivationKey;

            ((IDelegateEvent<TextChangedEventHandler>)
            RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(
            new LicenseKeyRemoveHandlerFactory(obj),
            new LicenseKeyRemoveEventFactory(obj),
            LicenseKeyRemoveConverter.Instance)).RemoveHandler(handlerTextChangedLicenza);

            // The pattern TailOrNull != null && TailOrNull.TailOrNull == null holds only for a
            // one-element F# list: for [] TailOrNull is null, for [a] the tail is [] whose
            // TailOrNull is null, and for [a;b] the tail's tail is [] and not null. A missing key
            // (null option) or any other count gives "".
            Window.txtActivationKey.Text =
                UserInfo.uifsUsers.TailOrNull != null && UserInfo.uifsUsers.TailOrNull.TailOrNull == null

                    ? UserInfo.uifsUsers.HeadOrDefault.uifActivationKey != null

                        ? UserInfo.uifsUsers.HeadOrDefault.uifActivationKey.Value

                        : ""

                    : "";

            // Reattaches the same handler through an add-side event wrapper on the same TextBox,
            // after the new text is in place.
            obj = Window.txtActivationKey;

            ((IDelegateEvent<TextChangedEventHandler>)
            RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(
            new LicenseKeyAddHandlerFactory(obj),
            new LicenseKeyAddEventFactory(obj),
            LicenseKeyAddConverter.Instance)).AddHandler(handlerTextChangedLicenza);

            // The password box is always cleared, whatever the selection.
            Window.txtPassword.Text = "";

            // Same one-element check as for the key: the email is shown only when uifsUsers holds
            // exactly one user.
            Window.txtEmail.Text =
                UserInfo.uifsUsers.TailOrNull != null && UserInfo.uifsUsers.TailOrNull.TailOrNull == null

                    ? UserInfo.uifsUsers.HeadOrDefault.Email
                    : "";

            // Stores the loaded email as Some for one user and None otherwise, so other code can
            // compare later edits with this value.
            usernameEmailOriginal.contents =
                UserInfo.uifsUsers.TailOrNull != null && UserInfo.uifsUsers.TailOrNull.TailOrNull == null

                    ? FSharpOption<string>.Some(UserInfo.uifsUsers.HeadOrDefault.Email)
                    : null;

            // The three single-user text fields are disabled together whenever more than one
            // username is selected.
            Window.txtEmail.IsEnabled =
                !multipleSelection;

            Window.txtActivationKey.IsEnabled =
                !multipleSelection;

            Window.txtPassword.IsEnabled =
                !multipleSelection;

            // Cleared before the loop below refills it, so groups from the last selection don't
            // stay in the list.
            Window.lbGroups.Items.Clear();

            // Builds an async For over uifsGroups that calls a GroupItemHandler bound to this
            // window and info for each group, one after another.
            FSharpAsync<Unit> computation1 =
                Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For(
                    UserInfo.uifsGroups,
                    new GroupItemHandler(Window, UserInfo));

            // A delayed async built from EmptyAsyncFunc, run after the loop as the tail of the
            // sequence.
            FSharpAsync<Unit> part2 =
                Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    EmptyAsyncFunc.Instance);

            // MakeAsync wraps the bind so nothing in the loop runs until the caller starts the
            // returned async.
            return AsyncPrimitives.MakeAsync<Unit>(
                new AsyncBindContinuation(
                    computation1, new ConstantAsync(part2)));
        }
    }

    /// <summary>
    /// Bind step used on success: runs the disp() async and then hands its Unit result to
    /// UserDialogLoader.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindComputation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Branches on the user-info query result. Only RguOk leads to any UI change.
    /// </summary>
    [Serializable]
    internal sealed class GetUserInfoResultHandler : FSharpFunc<resultGetUserInfoForSupervisor, FSharpAsync<Unit>>
    {
        public wndUsers Window;

        public FSharpList<string> usernames;

        [DebuggerNonUserCode]
        internal GetUserInfoResultHandler(wndUsers Window, FSharpList<string> usernames)
        {
            this.Window = Window;
            this.usernames = usernames;
        }

        /// <summary>
        /// The failure case _RguFailNoOrganization and any case not matched here return Zero, a
        /// finished async that touches no controls.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(resultGetUserInfoForSupervisor res)
        {
            var _arg1 = res;

            if (_arg1 is resultGetUserInfoForSupervisor._RguFailNoOrganization)
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            else if (_arg1 is resultGetUserInfoForSupervisor.RguOk)
            {
                // The payload of RguOk; the cast is valid because the type test above passed.
                var dat = ((resultGetUserInfoForSupervisor.RguOk)res).item;

                // Runs first so that disp() completes before UserDialogLoader touches the window.
                FSharpAsync<Unit> computation =
                    Tabbles_decl.disp();

                FSharpFunc<Unit, FSharpAsync<Unit>> binder =
                    new UserDialogLoader(
                Window, usernames, dat);

                // Returned unstarted; the caller's async chain decides when it runs.
                return AsyncPrimitives.MakeAsync<Unit>(
                    new AsyncBindComputation2(
                        computation, binder));
            }

            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Generic bind from an async user-info query to a result handler: when started, it runs the
    /// query and passes its resultGetUserInfoForSupervisor to binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUserInfo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<resultGetUserInfoForSupervisor> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<resultGetUserInfoForSupervisor, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUserInfo(FSharpAsync<resultGetUserInfoForSupervisor> computation, FSharpFunc<resultGetUserInfoForSupervisor, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Any exception from computation goes to ctxt's exception path, and binder is not called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(
                ctxt,
                computation,
                binder);
        }
    }

    [Serializable]
    internal sealed partial class WindowHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The window that WindowHolder's Invoke is given; it is delayed and run as the last step
        /// of UserSelectionHandler.
        /// </summary>
        public wndUsers Window;

        [DebuggerNonUserCode]
        internal WindowHolder(wndUsers Window)
        {
            this.Window = Window;
        }
    }

    /// <summary>
    /// Ignores its Unit argument and returns the async it was built with, so a prebuilt async can
    /// serve as a bind continuation.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantAsync2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the selection-recording step (action) and then the delayed WindowHolder async.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindSelection : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindSelection(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Records the newly selected user's name and then runs WindowHolder. It runs after
    /// LicenseChangeNotifier, which reads the name before it is overwritten.
    /// </summary>
    [Serializable]
    internal sealed class UserSelectionHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers Window;

        public ItemSelectionChangedEventArgs EventArgs;

        [DebuggerNonUserCode]
        internal UserSelectionHandler(wndUsers Window, ItemSelectionChangedEventArgs EventArgs)
        {
            this.Window = Window;
            this.EventArgs = EventArgs;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> action;

            // On deselection the recorded name is kept, so nameOfLastSelectedUser still holds the
            // most recent selection.
            if (EventArgs.IsSelected)
            {
                var item = (SimpleListItem<userDataSource>)EventArgs.Item;

                // The item cast to SimpleListItem<userDataSource> assumes the list holds only that
                // item type; any other type throws InvalidCastException.
                nameOfLastSelectedUser.contents =
                    FSharpOption<string>.Some(item.Data.username);

                action = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else

                action = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();


            // Delay makes sure WindowHolder is invoked only when this step's async runs, not when
            // it is built.
            FSharpAsync<Unit> computation2 =
                Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new WindowHolder(
                        Window));

            FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
                new ConstantAsync2(
                computation2);

            return AsyncPrimitives.MakeAsync<Unit>(
                new AsyncBindSelection(
                    action, part2));
        }
    }

    /// <summary>
    /// Same as ConstantAsync2: returns its stored async and ignores the Unit argument.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the license warning step and then the delayed UserSelectionHandler, which keeps the
    /// warning ahead of the name update.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindWithNotify : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindWithNotify(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Warns once about a changed, unapplied license key when the user selection moves, then passes
    /// the event on to UserSelectionHandler.
    /// </summary>
    [Serializable]
    internal sealed class LicenseChangeNotifier : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers Window;

        public ItemSelectionChangedEventArgs EventArgs;

        [DebuggerNonUserCode]
        internal LicenseChangeNotifier(wndUsers Window, ItemSelectionChangedEventArgs EventArgs)
        {
            this.Window = Window;
            this.EventArgs = EventArgs;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> action;

            // The flag is cleared below once shown, so a second selection event shows no further
            // warning until something sets it again.
            if (usersDialog.licenseWasChangedAndNotAppliedAndDidntNotify.contents)
            {
                string username;

                // On a selection event the name recorded before this event (the previous user) is
                // used; on a deselection the deselected item's name is used.
                if (EventArgs.IsSelected)
                {
                    var value = usersDialog.nameOfLastSelectedUser.contents;

                    if (value != null)
                    {
                        username = value.Value;
                    }
                    else
                    {
                        // Fallback when no user has been selected yet (the option is None).
                        username = "n.a.";
                    }
                }
                else
                {
                    // Same cast to SimpleListItem<userDataSource> as on the selection path.
                    var item = (SimpleListItem<userDataSource>)EventArgs.Item;

                    username = item.Data.username;
                }

                // The resource text's {U} placeholder is replaced with the chosen username, and
                // the box is owned by the dialog window.
                TaggerLibCSharp.MessageBoxUtils.showWithOwner(
                    Window,
                    Tabbles_decl.sd(TaggerLibCSharp.Resource1.yourLicenseKeyIsUsedByUserU.Replace("{U}", username)),
                    Tabbles_decl.sd(TaggerLibCSharp.Resource1.warning));

                // Cleared only after the message box call returns, so the warning is shown once
                // per change.
                usersDialog.licenseWasChangedAndNotAppliedAndDidntNotify.contents = false;

                action = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else

                action = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // UserSelectionHandler gets the same event args, so its IsSelected test matches the
            // one made here.
            FSharpAsync<Unit> computation2 =
                Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new UserSelectionHandler(
                        Window, EventArgs));

            FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
                new ReturnComputation(
                computation2);

            return AsyncPrimitives.MakeAsync<Unit>(
                new AsyncBindWithNotify(
                    action, part2));
        }
    }

    /// <summary>
    /// Event handler object bound to one dialog window; its Invoke takes the list's
    /// selection-changed sender and event args.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SelectionChangedHandler
    {
        public wndUsers Window;

        public SelectionChangedHandler(wndUsers Window)
        {
            this.Window = Window;
        }

        /// <summary>
        /// The sender s is not used; only the event args and the stored window feed the chain.
        /// </summary>
        internal void Invoke(object s, ItemSelectionChangedEventArgs ea)
        {
            FSharpAsync<Unit> computation =
                Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new LicenseChangeNotifier(
                    Window, ea));

            // StartImmediate runs the chain on the calling thread, the UI thread for this event,
            // until its first real wait. The wrapper from Misc catches exceptions other than
            // cancellation and reports them as crashes, so they don't stay unobserved.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }
}
