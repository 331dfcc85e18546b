/*
 * Drives the flow for creating a user from the users window and adapts WPF click events to F#
 * callbacks. A click opens a modal create-user dialog whose OK button starts an async chain:
 * ValidateNewUser checks the trimmed email and password, AddUserDeferredAsync returns a pair of
 * result codes, ValidationResultHandler awaits Tabbles_decl.disp(), and CloseAndRefreshUsers
 * either closes the dialog and refills the user list or shows an error message. The seven generic
 * values are carried unchanged through every step and are only consumed by fillUserListWithFilter.
 * The remaining small classes attach or remove Click delegates, turn curried callbacks into
 * RoutedEventHandler instances, and clear the user list's selection.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf;

public static partial class usersDialog
{
    /// <summary>
    /// Last step of the create-user chain. It holds the two result codes from one add attempt and
    /// chooses between closing the dialog and refreshing the list, or reporting an error while the
    /// dialog stays open.
    /// </summary>
    [Serializable]
    internal sealed class CloseAndRefreshUsers<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Each add attempt builds its own instance, so the codes it captures never change after
        /// construction.
        /// </summary>
        public CloseAndRefreshUsers(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers usersWindow, TaggerLibCSharp.wndCreateUserForSupervisor createSupervisorWindow, int errorNotSupervisor, int errorAddUser)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.UsersWindow = usersWindow;
            this.CreateSupervisorWindow = createSupervisorWindow;
            this.errorNotSupervisor = errorNotSupervisor;
            this.errorAddUser = errorAddUser;
        }

        /// <summary>
        /// These seven generic fields are never read in this class except to be passed to
        /// fillUserListWithFilter.
        /// </summary>
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        /// <summary>
        /// The users window whose search box is cleared and whose list is refilled on success.
        /// </summary>
        public TaggerLibCSharp.wndUsers UsersWindow;
        /// <summary>
        /// The create-user dialog. It is closed on success and used as the owner of the message box
        /// on every error path.
        /// </summary>
        public TaggerLibCSharp.wndCreateUserForSupervisor CreateSupervisorWindow;
        /// <summary>
        /// This code is read only when errorAddUser is 0. For example, (errorAddUser 1,
        /// errorNotSupervisor 1) still shows the duplicate-email message.
        /// </summary>
        public int errorNotSupervisor;
        /// <summary>
        /// Codes 1 and 2 both show the duplicate-email text. Any other nonzero value falls through
        /// to the supervisor message.
        /// </summary>
        public int errorAddUser;

        /// <summary>
        /// The returned async does the UI work when it runs. Error paths finish at once with unit,
        /// and the success path finishes only after the list refill.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unused)
        {
            // Success requires both codes to be zero, for example (0, 0). A pair such as (0, 1)
            // goes to the error branch.
            if (errorAddUser == 0 && errorNotSupervisor == 0)
            {
                // The dialog is closed first, which lets the blocked ShowDialog call in
                // CreateUserClickHandler2 return. The search box is then cleared before the refill
                // computation is built.
                CreateSupervisorWindow.Close();
                UsersWindow.txtSearch.Clear();
                // This only obtains the refill async from fillUserListWithFilter. It runs when the
                // async returned below is run by the enclosing bind.
                var refreshUsers = fillUserListWithFilter(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, UsersWindow);
                var continuation = UnitAsyncFactory.Instance;
                // MakeAsync wraps the UnitBindAsync step that pairs the refill with
                // UnitAsyncFactory.Instance. Nothing inside executes until the caller's Bind
                // starts it.
                return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new UnitBindAsync(refreshUsers, continuation));
            }
            else
            {
                // Example: the pair (1, 0) shows the message below. The dialog is not closed, so
                // the user can edit the email and press OK again.
                if (errorAddUser == 1)
                {
                    TaggerLibCSharp.MessageBoxUtils.showWithOwner(CreateSupervisorWindow, Tabbles_decl.sd(TaggerLibCSharp.Resource1.thereIsAlreadyAUserWithThatEmail), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
                    // Zero completes with unit, so no list refill happens on this path.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    // Code 2 shows the same resource text as code 1.
                    if (errorAddUser == 2)
                    {
                        TaggerLibCSharp.MessageBoxUtils.showWithOwner(CreateSupervisorWindow, Tabbles_decl.sd(TaggerLibCSharp.Resource1.thereIsAlreadyAUserWithThatEmail), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                    else
                    {
                        // Reached for (0, n) with n nonzero, such as (0, 1), and for any
                        // errorAddUser other than 0, 1 or 2, such as (3, 0).
                        TaggerLibCSharp.MessageBoxUtils.showWithOwner(CreateSupervisorWindow, Tabbles_decl.sd(TaggerLibCSharp.Resource1.onlySupervisorsCanCreateUsers2), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                }
            }
        }
    }

    /// <summary>
    /// A bind step over unit: it runs computation, then passes its unit result to binder and
    /// continues with the async that binder returns. ValidationResultHandler uses it to run
    /// Tabbles_decl.disp() before CloseAndRefreshUsers.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindComputation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        public AsyncBindComputation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// This runs first. Its completion is what triggers binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        /// <summary>
        /// Called with unit once computation has finished, and returns the next async to run.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        /// <summary>
        /// The activation context is passed through to Bind, so continuations and cancellation from
        /// the outer workflow also apply to both halves.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives the (errorAddUser, errorNotSupervisor) pair produced by the add-user async and
    /// schedules the result handling after Tabbles_decl.disp().
    /// </summary>
    [Serializable]
    internal sealed class ValidationResultHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble> : FSharpFunc<Tuple<int, int>, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public ValidationResultHandler(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers usersWindow, TaggerLibCSharp.wndCreateUserForSupervisor createSupervisorWindow)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.UsersWindow = usersWindow;
            this.CreateSupervisorWindow = createSupervisorWindow;
        }

        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public TaggerLibCSharp.wndUsers UsersWindow;
        public TaggerLibCSharp.wndCreateUserForSupervisor CreateSupervisorWindow;

        /// <summary>
        /// Builds a new async for each result, so repeated OK clicks never share codes.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Tuple<int, int> addResult)
        {
            // Item2 is the supervisor code and Item1 the add code. For example, the tuple (1, 0)
            // gives errorAddUser 1 and errorNotSupervisor 0, which the CloseAndRefreshUsers
            // constructor takes in the reverse order.
            var errorNotSupervisor = addResult.Item2;
            var errorAddUser = addResult.Item1;
            // disp() is called now only to obtain its async. Binding it first means every window
            // and message-box action in CloseAndRefreshUsers runs after it completes.
            var dispatch = Tabbles_decl.disp();
            var handleResult = new CloseAndRefreshUsers<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, UsersWindow, CreateSupervisorWindow, errorNotSupervisor, errorAddUser);
            // The returned async runs disp's async and then CloseAndRefreshUsers, in that order.
            return AsyncPrimitives.MakeAsync(new AsyncBindComputation(dispatch, handleResult));
        }
    }

    /// <summary>
    /// The same bind shape as AsyncBindComputation, except that the first computation yields the
    /// Tuple&lt;int, int&gt; of result codes instead of unit.
    /// </summary>
    [Serializable]
    internal sealed class BindValidationResult : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        /// <summary>
        /// computation yields the result codes and binder maps them to the next async.
        /// </summary>
        public BindValidationResult(FSharpAsync<Tuple<int, int>> computation, FSharpFunc<Tuple<int, int>, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<int, int>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<int, int>, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        /// <summary>
        /// Passes the outer activation context through, so cancellation and continuations reach the
        /// add-user step and its handler.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// First step of the create-user chain. It is wrapped in Delay, so the text boxes are read when
    /// the workflow starts, not when the OK handler is built.
    /// </summary>
    [Serializable]
    internal sealed class ValidateNewUser<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public ValidateNewUser(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers usersWindow, TaggerLibCSharp.wndCreateUserForSupervisor createSupervisorWindow)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.UsersWindow = usersWindow;
            this.CreateSupervisorWindow = createSupervisorWindow;
        }

        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public TaggerLibCSharp.wndUsers UsersWindow;
        public TaggerLibCSharp.wndCreateUserForSupervisor CreateSupervisorWindow;

        /// <summary>
        /// Returns either a completed async after showing a validation message, or the
        /// add-then-handle chain.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unused)
        {
            var password = CreateSupervisorWindow.txtPassword.Text.Trim();
            var email = CreateSupervisorWindow.txtEmail.Text.Trim();
            // If either field is empty, no add attempt is made and the dialog stays open. For
            // example, an email of "   " trims to length 0.
            if (password.Length == 0 || email.Length == 0)
            {
                TaggerLibCSharp.MessageBoxUtils.showWithOwner(CreateSupervisorWindow, Tabbles_decl.sd(TaggerLibCSharp.Resource1.emailAndPwdCannotBeEmpty), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Delay keeps AddUserDeferredAsync from running until the bind below starts it.
                var addUser = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AddUserDeferredAsync(password, email));
                var handleResult = new ValidationResultHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, UsersWindow, CreateSupervisorWindow);
                // The add-user async is bound to the handler, so the result codes flow into
                // ValidationResultHandler once the add completes.
                return AsyncPrimitives.MakeAsync(new BindValidationResult(addUser, handleResult));
            }
        }
    }

    /// <summary>
    /// Handler for the OK button of one create-user dialog. It captures that dialog together with
    /// the users window and the seven values that are passed on.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CreateUserClickHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>
    {
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public TaggerLibCSharp.wndUsers UsersWindow;
        /// <summary>
        /// The specific dialog instance this handler was attached to. Each dialog opening creates a
        /// new one.
        /// </summary>
        public TaggerLibCSharp.wndCreateUserForSupervisor CreateSupervisorWindow;

        public CreateUserClickHandler(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers usersWindow, TaggerLibCSharp.wndCreateUserForSupervisor createSupervisorWindow)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.UsersWindow = usersWindow;
            this.CreateSupervisorWindow = createSupervisorWindow;
        }

        /// <summary>
        /// Every click builds and starts a fresh workflow from ValidateNewUser, reading the
        /// dialog's current text at that time.
        /// </summary>
        internal void Invoke(object sender, RoutedEventArgs args)
        {
            var workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ValidateNewUser<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, UsersWindow, CreateSupervisorWindow));
            // StartImmediate runs the workflow on the clicking thread until its first asynchronous
            // wait. The null token means the default cancellation token, and the workflow is first
            // wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(workflow), null);
        }
    }

    /// <summary>
    /// Handler that opens the create-user dialog from the users window. Unlike
    /// CreateUserClickHandler, it holds no dialog, because it creates a new one on every click.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CreateUserClickHandler2<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>
    {
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public TaggerLibCSharp.wndUsers UsersWindow;

        public CreateUserClickHandler2(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers usersWindow)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.UsersWindow = usersWindow;
        }

        /// <summary>
        /// Creates, wires up and modally shows a new dialog. It does not return until that dialog
        /// closes.
        /// </summary>
        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // A new window for each click means the OK button never carries handlers left over
            // from an earlier opening.
            var createWindow = new TaggerLibCSharp.wndCreateUserForSupervisor();
            // Owner and focus are set before ShowDialog, because ShowDialog blocks this method
            // until the dialog closes.
            Misc.setOwnerSafe(createWindow, UsersWindow);
            Tabbles_decl.setFocus(createWindow.txtEmail);
            // The OK button's Click is given a CreateUserClickHandler bound to this dialog. Adding
            // it through CreateEvent with attach and detach functions and a converter must happen
            // before ShowDialog, so the handler is in place while the dialog is open.
            Button okButton = createWindow.btnOk;
            ((IDelegateEvent<RoutedEventHandler>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>((FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>)(new AttachClickHandlerFunc(okButton)), (FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>)(new DetachClickHandlerFunc(okButton)), RoutedEventHandlerConverter.Instance)).AddHandler(new RoutedEventHandler(new CreateUserClickHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, UsersWindow, createWindow).Invoke));
            // This blocks until the dialog closes, either from the success path in
            // CloseAndRefreshUsers or from the user.
            var dialogResult = createWindow.ShowDialog();
        }
    }

    /// <summary>
    /// Adds the given delegate to the captured button's Click event. The null return is how the F#
    /// unit value is represented.
    /// </summary>
    [Serializable]
    internal sealed class AddClickHandler : FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        public AddClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes the given delegate from the captured button's Click event. It returns null as the
    /// unit value.
    /// </summary>
    [Serializable]
    internal sealed class RemoveClickHandler : FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        public RemoveClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# callback that takes a sender and then the args into a method with the
    /// RoutedEventHandler signature.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackInvoker
    {
        public CallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            this.callback = callback;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

        /// <summary>
        /// InvokeFast passes both arguments in one call when the callback supports it. Otherwise it
        /// applies them one at a time.
        /// </summary>
        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Converts an F# callback into a RoutedEventHandler, creating a new CallbackInvoker for every
    /// conversion.
    /// </summary>
    [Serializable]
    internal sealed class RoutedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
    {
        internal RoutedHandlerFactory2()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackInvoker(callback).Invoke);
        }

        /// <summary>
        /// The converter has no state, so a single shared instance serves every caller.
        /// </summary>
        internal static readonly RoutedHandlerFactory2 Instance = new RoutedHandlerFactory2();
    }

    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class SelectAllUsersClickHandler
    {
        /// <summary>
        /// Only stores the users window. This class declares no other behaviour of its own.
        /// </summary>
        public SelectAllUsersClickHandler(TaggerLibCSharp.wndUsers usersWindow)
        {
            this.UsersWindow = usersWindow;
        }

        /// <summary>
        /// The users window this handler works on.
        /// </summary>
        public TaggerLibCSharp.wndUsers UsersWindow;
    }

    /// <summary>
    /// Adds any delegate it is given to the captured button's Click event, and returns null as
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class AttachClickListener : FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        public AttachClickListener(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Despite its name, it removes whatever delegate it is given from the captured button's Click
    /// event. Nothing in it is specific to user selection.
    /// </summary>
    [Serializable]
    internal sealed class DeselectAllUsersClickRemover : FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        public DeselectAllUsersClickRemover(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as CallbackInvoker: it calls a curried sender-then-args callback from a
    /// RoutedEventHandler.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackRelay
    {
        public CallbackRelay(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            this.callback = callback;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Converts any F# callback into a RoutedEventHandler through a new CallbackRelay. Nothing in
    /// it is tied to deselection.
    /// </summary>
    [Serializable]
    internal sealed class DeselectAllUsersClickFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
    {
        internal DeselectAllUsersClickFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackRelay(callback).Invoke);
        }

        /// <summary>
        /// Stateless, so one shared instance serves every caller.
        /// </summary>
        internal static readonly DeselectAllUsersClickFactory Instance = new DeselectAllUsersClickFactory();
    }

    /// <summary>
    /// Click handler that empties the user list's selection in the captured users window.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClearSelectedUsers
    {
        public ClearSelectedUsers(TaggerLibCSharp.wndUsers usersWindow)
        {
            this.UsersWindow = usersWindow;
        }

        public TaggerLibCSharp.wndUsers UsersWindow;

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // Only the selection is cleared: the list keeps its items. Clearing an already empty
            // selection leaves it empty.
            UsersWindow.lbUsers.SelectedItems.Clear();
        }
    }
}
