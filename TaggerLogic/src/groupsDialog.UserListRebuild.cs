/*
 * Fills and saves the user list of the group users window through F# async closures. A rebuild in
 * UserListRebuilder makes a fresh cancellation source and passes it to CancelPreviousRebuild,
 * which cancels the source kept in gThreadRebuildingUserList and stores the new one. The rebuild
 * then starts UserFilterContinuation in the background, which queries matching users with
 * UserGroupQuery and hands the list and token to ReloadUsersAsync. Saving through
 * RefreshClickHandler and GroupUserRefreshStep turns the ticks in stateOfUserInGui into rows for
 * setUsersOfGroup, and PermissionResultHandler then closes the window or shows an error. The
 * remaining classes turn F# callbacks into WPF handlers, add or remove them, and walk a
 * non-generic IList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class groupsDialog
{
    internal sealed partial class UserFilterContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the query inputs and the token of one rebuild. targetUser supplies the name and
        /// password that UserGroupQuery sends to the database, and filter arrives already wrapped
        /// in percent signs.
        /// </summary>
        internal UserFilterContinuation(
            Tabbles_decl.userData uid,
            Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui,
            FSharpOption<int> groupId,
            wndEditGroupUsers wndEditUsers,
            Tabbles_decl.userData targetUser,
            string filter,
            CancellationToken cancToken)
        {
            this.uid = uid;
            this.stateOfUserInGui = stateOfUserInGui;
            this.groupId = groupId;
            this.wndEditUsers = wndEditUsers;
            this.targetUser = targetUser;
            this.filter = filter;
            this.cancToken = cancToken;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // This check runs before any query, so a rebuild cancelled while waiting to start ends
            // here with OperationCanceledException and never reaches the database or the window.
            cancToken.ThrowIfCancellationRequested();

            // Delay makes the query run only when the bind below starts it, not when Invoke builds
            // it.
            FSharpAsync<FSharpList<userIsInGroup>> users =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<userIsInGroup>>(
                    new UserGroupQuery(uid, groupId, targetUser, filter));
            // The same token is passed on to ReloadUsersAsync, together with the GUI state
            // dictionary and the window.
            FSharpFunc<FSharpList<userIsInGroup>, FSharpAsync<Unit>> fillList =
                new ReloadUsersAsync(stateOfUserInGui, wndEditUsers, cancToken);

            // BindGroupsStep runs the query and passes its list of userIsInGroup to fillList.
            return AsyncPrimitives.MakeAsync<Unit>(new BindGroupsStep(users, fillList));
        }
    }

    /// <summary>
    /// Swaps the running rebuild's cancellation source for a new one. UserListRebuilder runs it
    /// through Tabbles_decl.critSec before starting the new task.
    /// </summary>
    internal sealed class CancelPreviousRebuild : FSharpFunc<Unit, Unit>
    {
        public CancellationTokenSource cancTokenSource;

        internal CancelPreviousRebuild(CancellationTokenSource cancTokenSource)
        {
            this.cancTokenSource = cancTokenSource;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // An F# None is null here, so before the first rebuild previous is null and nothing is
            // cancelled. Example: rebuild A stores source A, then rebuild B cancels A and stores
            // B, so A's token reports cancellation to any step that checks it.
            FSharpOption<CancellationTokenSource> previous = gThreadRebuildingUserList;
            if (previous != null)
            {
                previous.Value.Cancel();
            }
            // The new source is stored after the old one is cancelled, so the swap never cancels
            // the source it has just stored.
            gThreadRebuildingUserList = FSharpOption<CancellationTokenSource>.Some(cancTokenSource);
            return null;
        }
    }

    /// <summary>
    /// Starts the list-filling task without waiting for it; the returned Zero lets the rebuild
    /// finish at once.
    /// </summary>
    internal sealed class StartUserListTask : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> taskCancellabileCheRiempieElencoUtenti;

        internal StartUserListTask(FSharpAsync<Unit> taskCancellabileCheRiempieElencoUtenti)
        {
            this.taskCancellabileCheRiempieElencoUtenti = taskCancellabileCheRiempieElencoUtenti;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg9)
        {
            // Start gets null for its cancellation token, so the default token is used. The
            // rebuild is stopped through the token captured in UserFilterContinuation, not through
            // Start. The task is wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled because
            // no caller awaits it to see its exceptions.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(taskCancellabileCheRiempieElencoUtenti), null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async bind of two unit steps: it runs computation and passes its result to binder within the
    /// same activation context. UserListRebuilder uses it to cancel first and start second.
    /// </summary>
    internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Each Invoke starts a fresh rebuild of the user list and cancels the rebuild stored before
    /// it.
    /// </summary>
    internal sealed class UserListRebuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public string filter;
        public FSharpOption<int> idg;
        public wndEditGroupUsers wndEditUsers;

        internal UserListRebuilder(
            Tabbles_decl.userData uid,
            Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui,
            string filter,
            FSharpOption<int> idg,
            wndEditGroupUsers wndEditUsers)
        {
            this.uid = uid;
            this.stateOfUserInGui = stateOfUserInGui;
            this.filter = filter;
            this.idg = idg;
            this.wndEditUsers = wndEditUsers;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // ud is the current user from Misc.getUid and becomes targetUser, whose name and
            // password the query sends. The uid field is passed along separately.
            Tabbles_decl.userData ud = Misc.getUid();
            // Example: the filter "ann" becomes "%ann%", and an empty filter becomes "%%".
            string filter1 = string.Concat("%", filter, "%");

            // Each rebuild gets its own source. Its token is captured by the continuation before
            // the source is published in gThreadRebuildingUserList.
            var cancTokenSource = new CancellationTokenSource();
            CancellationToken cancToken = cancTokenSource.Token;

            FSharpAsync<Unit> taskCheRiempieElencoUtenti =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new UserFilterContinuation(uid, stateOfUserInGui, idg, wndEditUsers, ud, filter1, cancToken));

            // The swap must finish before the task starts, and the bind order below makes it do
            // so; otherwise a new task could run while the older one was still uncancelled.
            FSharpAsync<Unit> cancelPrevious = Tabbles_decl.critSec<Unit>(new CancelPreviousRebuild(cancTokenSource));
            FSharpFunc<Unit, FSharpAsync<Unit>> startTask = new StartUserListTask(taskCheRiempieElencoUtenti);

            // Nothing runs until the returned async is started. Then cancelPrevious completes
            // first and startTask launches the background fill.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep2(cancelPrevious, startTask));
        }
    }

    /// <summary>
    /// Adds a handler to a TextBlock's MouseLeftButtonDown; EditGroupRemoveHandler below is the
    /// matching remover.
    /// </summary>
    internal sealed class AddMouseLeftButtonHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal AddMouseLeftButtonHandler(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Returns null because F# unit is represented by null.
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    internal sealed class EditGroupRemoveHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal EditGroupRemoveHandler(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback, taking sender and then args, to the two-argument WPF delegate
    /// shape.
    /// </summary>
    internal sealed class MouseButtonCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            // InvokeFast applies both arguments in one call when the callback supports it, instead
            // of applying sender and then args separately.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Turns an F# callback into a MouseButtonEventHandler bound to a new invoker. Every call makes
    /// a distinct delegate, so removing a handler needs the same delegate instance that was added.
    /// </summary>
    internal sealed class EditGroupEventFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal EditGroupEventFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackInvoker(callback).Invoke);
        }

        /// <summary>
        /// One shared instance is enough because the factory holds no state.
        /// </summary>
        internal static readonly EditGroupEventFactory Instance = new EditGroupEventFactory();
    }

    /// <summary>
    /// Source of enumerators over a non-generic IList; EnumeratorMoveNext and EnumeratorCurrent act
    /// on what it returns. Each Invoke returns a new enumerator positioned before the first item.
    /// </summary>
    internal sealed class ListEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        public IList inputSequence;

        internal ListEnumeratorFactory(IList inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            // The cast selects the non-generic GetEnumerator, so elements come back as object.
            return ((IEnumerable)inputSequence).GetEnumerator();
        }
    }

    internal sealed class EnumeratorMoveNext : FSharpFunc<IEnumerator, bool>
    {
        internal EnumeratorMoveNext()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            // Returns false once the list is exhausted, and on the very first call for an empty
            // list.
            return enumerator.MoveNext();
        }

        internal static readonly EnumeratorMoveNext Instance = new EnumeratorMoveNext();
    }

    internal sealed class EnumeratorCurrent : FSharpFunc<IEnumerator, object>
    {
        internal EnumeratorCurrent()
        {
        }

        public override object Invoke(IEnumerator enumerator)
        {
            // Current is valid only after MoveNext has returned true.
            return enumerator.Current;
        }

        internal static readonly EnumeratorCurrent Instance = new EnumeratorCurrent();
    }

    /// <summary>
    /// Adds a handler to a Button's Click; RemoveClickHandler below is the matching remover.
    /// </summary>
    internal sealed class AddClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal AddClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal RemoveClickHandler(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as MouseButtonCallbackInvoker, for RoutedEventHandler.
    /// </summary>
    internal sealed class RoutedEventCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // A new invoker per call, so each returned delegate is distinct.
            return new RoutedEventHandler(new RoutedEventCallbackInvoker(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
    }

    /// <summary>
    /// Passed as the final argument to popup.showPopup3 in PermissionResultHandler; it returns
    /// Misc.noActionA().
    /// </summary>
    internal sealed class NoActionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal NoActionStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionStep Instance = new NoActionStep();
    }

    /// <summary>
    /// Receives the bool from setUsersOfGroup and reads it as a permission error flag.
    /// </summary>
    internal sealed class PermissionResultHandler : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public wndEditGroupUsers win;

        internal PermissionResultHandler(wndEditGroupUsers win)
        {
            this.win = win;
        }

        public override FSharpAsync<Unit> Invoke(bool permissionError)
        {
            // When true, an error popup with an empty button list appears and the window stays
            // open with its ticks; when false, the window closes.
            if (permissionError)
            {
                popup.showPopup3(
                    Tabbles_decl.sd(Resource1.error),
                    Tabbles_decl.sd(Resource1.onlyGroupAdminCanDoThat),
                    FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty,
                    Tabbles_decl.popupKind.PkNormal,
                    Misc.popupColor.PopupColorError,
                    null,
                    FSharpList<Tabbles_decl.phTag>.Empty,
                    NoActionStep.Instance);
            }
            else
            {
                win.Close();
            }
            // Both branches end with Zero, so the caller resumes the same way in each case.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Binds the bool result of the save to PermissionResultHandler.
    /// </summary>
    internal sealed class PermissionBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal PermissionBindStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    internal sealed partial class GroupUserRefreshStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public wndEditGroupUsers win;
        public int idGroup;

        internal GroupUserRefreshStep(
            Tabbles_decl.userData uid,
            Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui,
            wndEditGroupUsers win,
            int idGroup)
        {
            this.uid = uid;
            this.stateOfUserInGui = stateOfUserInGui;
            this.win = win;
            this.idGroup = idGroup;
        }

        /// <summary>
        /// OK in the window of a group's users: the ticks made in the dialog are saved, then
        /// PermissionResultHandler closes the window or tells the user who may not change them.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // One tuple per dictionary entry: id, admin flag and member flag. Example: key 7 with
            // IsAdmin and a member state other than IsMember becomes (7, true, false).
            List<Tuple<int, bool, bool>> users = new List<Tuple<int, bool, bool>>();
            foreach (KeyValuePair<int, Tuple<adminState, memberState>> kv in stateOfUserInGui)
            {
                users.Add(new Tuple<int, bool, bool>(kv.Key, kv.Value.Item1.IsIsAdmin, kv.Value.Item2.IsIsMember));
            }
            // setUsersOfGroup receives the whole list in one call, together with the acting user's
            // udUid.
            FSharpAsync<bool> save = dbFunctionsWithTransactions.setUsersOfGroup(idGroup, users, uid.udUid);
            // The save runs only when the returned async starts; its bool then goes to
            // PermissionResultHandler.
            return AsyncPrimitives.MakeAsync<Unit>(new PermissionBindStep(save, new PermissionResultHandler(win)));
        }
    }

    /// <summary>
    /// Click handler for saving; it holds everything GroupUserRefreshStep needs.
    /// </summary>
    internal sealed class RefreshClickHandler
    {
        public Tabbles_decl.userData uid;
        public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;
        public wndEditGroupUsers win;
        public int idGroup;

        public RefreshClickHandler(
            Tabbles_decl.userData uid,
            Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui,
            wndEditGroupUsers win,
            int idGroup)
        {
            this.uid = uid;
            this.stateOfUserInGui = stateOfUserInGui;
            this.win = win;
            this.idGroup = idGroup;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> refresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new GroupUserRefreshStep(uid, stateOfUserInGui, win, idGroup));
            // StartImmediate begins on the clicking thread and runs up to the first asynchronous
            // wait, so the handler returns without waiting for the save.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(refresh), null);
        }
    }

    /// <summary>
    /// Adds a handler to a TextBox's PreviewKeyDown; RemovePreviewKeyDownHandler below is the
    /// matching remover.
    /// </summary>
    internal sealed class AddPreviewKeyDownHandler : FSharpFunc<KeyEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal AddPreviewKeyDownHandler(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            eventTarget.PreviewKeyDown += eventDelegate;
            return null;
        }
    }

    internal sealed class RemovePreviewKeyDownHandler : FSharpFunc<KeyEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal RemovePreviewKeyDownHandler(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            eventTarget.PreviewKeyDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as MouseButtonCallbackInvoker, for KeyEventHandler.
    /// </summary>
    internal sealed class KeyEventCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

        public KeyEventCallbackInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, KeyEventArgs args)
        {
            FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed partial class KeyEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        internal KeyEventHandlerFactory()
        {
        }

        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            // A new invoker per call, so each returned delegate is distinct.
            return new KeyEventHandler(new KeyEventCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// The rebuild of the group's user list that may still fill it; a newer rebuild cancels it.
    /// </summary>
    internal static FSharpOption<CancellationTokenSource> gThreadRebuildingUserList;

    /// <summary>
    /// Reads the users whose name matches filter, with their admin and member flags in the group.
    /// </summary>
    internal sealed class UserGroupQuery : FSharpFunc<Unit, FSharpAsync<FSharpList<userIsInGroup>>>
    {
        public Tabbles_decl.userData uid;
        public FSharpOption<int> groupId;
        public Tabbles_decl.userData targetUser;
        public string filter;

        internal UserGroupQuery(Tabbles_decl.userData uid, FSharpOption<int> groupId, Tabbles_decl.userData targetUser, string filter)
        {
            this.uid = uid;
            this.groupId = groupId;
            this.targetUser = targetUser;
            this.filter = filter;
        }

        /// <summary>
        /// ccr_toDel receives a function of the database context. That function binds
        /// Tabbles_decl.bg() first, so the query body runs only after that step.
        /// </summary>
        public override FSharpAsync<FSharpList<userIsInGroup>> Invoke(Unit unitVar)
        {
            return sqlServerInterop.ccr_toDel(FSharpFunc<Db.tabblesEntities, FSharpAsync<FSharpList<userIsInGroup>>>.FromConverter(dd =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.bg(), FSharpFunc<Unit, FSharpAsync<FSharpList<userIsInGroup>>>.FromConverter(_ =>
                {
                    int? noAuth = null;
                    // A None group becomes a null id for getUsersOfGroup.
                    int? idGroup = groupId == null ? (int?)null : groupId.Value;
                    List<userIsInGroup> users = new List<userIsInGroup>();
                    // noAuth starts as null and is passed by ref, so the call can set it.
                    foreach (Db.getUsersOfGroupResult u in dd.getUsersOfGroup(idGroup, filter, targetUser.udUserName, targetUser.udPassword, ref noAuth))
                    {
                        // Each flag counts as true only when it equals 1; any other value, such as
                        // 0, reads as false.
                        users.Add(new userIsInGroup(u.idUser, u.userName, u.admin == 1, u.member == 1));
                    }
                    // noAuth is checked only after the loop has read every row, so a failure
                    // throws at that point and no list is returned.
                    Misc.failIfNoAuth(noAuth);
                    // Rows keep the order in which they were read, now as an F# list.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.OfSeq(users));
                }))));
        }
    }
}
