/*
 * Opens the window for managing the user's groups as an F# async. showManageGroupsWindow delays
 * GroupsDialogStarter, which builds the window, sets its owner and binds reloadGroups to
 * GroupsDialogInitializer. The initializer attaches the click handlers and then shows the window
 * modally. The edit and new-group handlers share one dictionary of per-user admin and member
 * ticks, which editUsersOfGroup clears before each use. The new-group and shared-tags handlers run
 * their database work through sqlServerInterop.ccr_toDel and then continue with UI work, and each
 * such flow is started with StartImmediate inside an exception catcher that skips cancellation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;

public static partial class groupsDialog
{
	internal sealed partial class GroupsDialogInitializer : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Runs only after reloadGroups has finished, because BoundAsyncStep binds it as the
		/// continuation, so the group list is filled before any handler is attached and before the
		/// window opens.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit _arg4)
		{
			Button btnOk = Dialog.btnOk;
			IDelegateEvent<RoutedEventHandler> arg_0_0 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AddClickHandler(btnOk), new RemoveClickHandler(btnOk), RoutedEventHandlerFactory.Instance);
			RoutedEventHandler @delegate = new RoutedEventHandler(new OkClickForwarder(Dialog).Invoke);
			arg_0_0.AddHandler(@delegate);
			// One dictionary is shared by the edit-group and new-group handlers, and
			// editUsersOfGroup empties it at the start of each use.
			Dictionary<int, Tuple<adminState, memberState>> dictionary = new Dictionary<int, Tuple<adminState, memberState>>();
			TextBlock lblEditGroup = Dialog.lblEditGroup;
			IDelegateEvent<MouseButtonEventHandler> arg_1_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddMouseLeftButtonHandler(lblEditGroup), new EditGroupRemoveHandler(lblEditGroup), EditGroupEventFactory.Instance);
			MouseButtonEventHandler delegate2 = new MouseButtonEventHandler(new EditGroupClickHandler(uid, Dialog, dictionary).Invoke);
			arg_1_0.AddHandler(delegate2);
			// The lblEditGroup variable is reused to hold each of the other labels in turn, and
			// each label is wired with the same add and remove wrappers.
			lblEditGroup = Dialog.lblSeeSharedTabblesInGroup;
			IDelegateEvent<MouseButtonEventHandler> arg_2_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddMouseLeftButtonHandler(lblEditGroup), new EditGroupRemoveHandler(lblEditGroup), EditGroupEventFactory.Instance);
			MouseButtonEventHandler delegate3 = new MouseButtonEventHandler(new SharedTabblesClickHandler(Dialog).Invoke);
			arg_2_0.AddHandler(delegate3);
			lblEditGroup = Dialog.lblNewGroup;
			IDelegateEvent<MouseButtonEventHandler> arg_3_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddMouseLeftButtonHandler(lblEditGroup), new EditGroupRemoveHandler(lblEditGroup), EditGroupEventFactory.Instance);
			MouseButtonEventHandler delegate4 = new MouseButtonEventHandler(new NewGroupClickHandler(uid, Dialog, dictionary).Invoke);
			arg_3_0.AddHandler(delegate4);
			lblEditGroup = Dialog.lblDeleteGroup;
			// The delete label gets its own add and remove wrappers and its own factory instance.
			IDelegateEvent<MouseButtonEventHandler> arg_4_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new DeleteGroupAddHandler(lblEditGroup), new DeleteGroupRemoveHandler(lblEditGroup), DeleteGroupEventFactory.SharedInstance);
			MouseButtonEventHandler delegate5 = new MouseButtonEventHandler(new DeleteGroupClickHandler(Dialog).Invoke);
			arg_4_0.AddHandler(delegate5);
			// ShowDialog blocks until the window closes, so the Zero below completes the async
			// only once the dialog has been dismissed.
			bool? flag = Dialog.ShowDialog();
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Forms the first step of the async: it runs computation and then passes its unit result to
	/// binder.
	/// </summary>
	[Serializable]
	internal sealed class BoundAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BoundAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Bind sequences the two steps under the caller's activation context, so the binder
			// starts only when computation succeeds.
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class GroupsDialogStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// The owner and user data are captured here so that the delayed start can use them later.
		/// </summary>
		public Window owner;

		public Tabbles_decl.userData uid;

		[DebuggerNonUserCode]
		internal GroupsDialogStarter(Window owner, Tabbles_decl.userData uid)
		{
			this.owner = owner;
			this.uid = uid;
		}

		/// <summary>
		/// Because the starter is delayed, a new window is created each time the returned async is
		/// started, and not when it is built.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			wndManageUserGroups obj = new wndManageUserGroups();
			Misc.setOwnerSafe(obj, owner);
			// The group list is loaded into the new window before the initializer runs; the second
			// argument is null.
			FSharpAsync<Unit> computation = reloadGroups(obj, null);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = new GroupsDialogInitializer(this.uid, obj);
			return AsyncPrimitives.MakeAsync<Unit>(new BoundAsyncStep(computation, binder));
		}
	}

	/// <summary>
	/// The window of the user's groups: new, edit, delete, and the tags shared in a group.
	/// </summary>
	public static FSharpAsync<Unit> showManageGroupsWindow(Window owner, Tabbles_decl.userData uid)
	{
		// Delay means nothing is created or shown until the caller starts the returned async.
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new GroupsDialogStarter(owner, uid));
	}

	/// <summary>
	/// OK closes the window: every change is saved as it is made.
	/// </summary>
	internal sealed class OkClickForwarder
	{
		public wndManageUserGroups Dialog;

		public OkClickForwarder(wndManageUserGroups dialog)
		{
			this.Dialog = dialog;
		}

		internal void Invoke(object s, RoutedEventArgs ea)
		{
			Dialog.Close();
		}
	}

	/// <summary>
	/// Opens the users of a group, each with a member and an admin checkbox; OK saves the ticks.
	/// </summary>
	internal static void editUsersOfGroup(Tabbles_decl.userData uid, wndManageUserGroups dialog, Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui, int idGroup)
	{
		// The ticks are kept per group, so the ones of a group edited before are dropped.
		stateOfUserInGui.Clear();
		wndEditGroupUsers win = new wndEditGroupUsers();
		Misc.setOwnerSafe(win, dialog);
		Button btnOk = win.btnOk;
		// The OK handler receives the same tick dictionary and group id as the list, so it can
		// read the ticks the user changed.
		RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AddClickHandler(btnOk), new RemoveClickHandler(btnOk), RoutedEventHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new RefreshClickHandler(uid, stateOfUserInGui, win, idGroup).Invoke));
		// Rebuilds the user list for this group; it is given an empty string, the group id as Some
		// and the window.
		FSharpAsync<Unit> rebuild = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UserListRebuilder(uid, stateOfUserInGui, "", FSharpOption<int>.Some(idGroup), win));
		// StartImmediate begins the rebuild on the current thread before ShowDialog blocks, so the
		// list fills while the modal window is open.
		FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(rebuild), null);
		win.ShowDialog();
	}

	internal sealed class EditGroupClickHandler
	{
		public Tabbles_decl.userData uid;
		public wndManageUserGroups Dialog;
		public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;

		public EditGroupClickHandler(Tabbles_decl.userData uid, wndManageUserGroups dialog, Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui)
		{
			this.uid = uid;
			this.Dialog = dialog;
			this.stateOfUserInGui = stateOfUserInGui;
		}

		internal void Invoke(object s, MouseButtonEventArgs ea)
		{
			// The as-cast yields null when nothing is selected, and then the click does nothing.
			SimpleListItem<Db.getGroupsOfUserResult> item = Dialog.lbGroups.SelectedItem as SimpleListItem<Db.getGroupsOfUserResult>;
			if (item != null)
			{
				editUsersOfGroup(uid, Dialog, stateOfUserInGui, item.Data.id);
			}
		}
	}

	/// <summary>
	/// Asks the name of the new group, creates it, reloads the list and opens its users.
	/// </summary>
	internal sealed class NewGroupClickHandler
	{
		public Tabbles_decl.userData uid;
		public wndManageUserGroups Dialog;
		public Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui;

		public NewGroupClickHandler(Tabbles_decl.userData uid, wndManageUserGroups dialog, Dictionary<int, Tuple<adminState, memberState>> stateOfUserInGui)
		{
			this.uid = uid;
			this.Dialog = dialog;
			this.stateOfUserInGui = stateOfUserInGui;
		}

		internal void Invoke(object s, MouseButtonEventArgs ea)
		{
			wnd_rename_file w = new wnd_rename_file();
			Misc.setOwnerSafe(w, Dialog);
			// The OK button of the reused rename window sets DialogResult to true, which also
			// closes the window.
			w.btnOk.Click += (sender, e) => w.DialogResult = true;
			// Cancelling, closing the window or entering a blank name ends the handler here,
			// before any database call is made.
			if (!Misc.nullableIsTrue(w.ShowDialog()) || string.IsNullOrWhiteSpace(w.txt_name.Text))
			{
				return;
			}
			// Surrounding spaces are trimmed, so "  Team A " becomes "Team A".
			string groupName = w.txt_name.Text.Trim();
			FSharpAsync<FSharpOption<int>> create = sqlServerInterop.ccr_toDel(FSharpFunc<Db.tabblesEntities, FSharpAsync<FSharpOption<int>>>.FromConverter(dd =>
				ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.bg(), FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>>.FromConverter(_ =>
				{
					// These nullables are passed by ref to createGroup and are filled by that
					// call.
					int? noAuth = null;
					int? idGroup = null;
					int? error = null;
					dd.createGroup(uid.udUserName, uid.udPassword, ref noAuth, false, groupName, ref idGroup, ref error);
					// The authorization result is checked only after createGroup has returned.
					Misc.failIfNoAuth(noAuth);
					// A nonzero error gives None, and otherwise idGroup is turned into an option:
					// error 0 with idGroup 12 gives Some 12, and a null idGroup gives None.
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(error.HasValue && error.Value != 0 ? null : Misc.optionOfNullable<int>(idGroup));
				}))));
			// reloadGroups runs whatever the outcome, so the list is refreshed even when creation
			// returned None.
			FSharpAsync<Unit> flow = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(create, FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>>.FromConverter(idGroup =>
				ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(reloadGroups(Dialog, null), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
				{
					// None covers both an error code and a missing id, and both are reported as a
					// lack of permission.
					if (idGroup == null)
					{
						MessageBoxUtils.showWithOwner(Dialog, Tabbles_decl.sd(Resource1.noPermissionToPerformAction), Tabbles_decl.sd(Resource1.error));
					}
					else
					{
						// A successful create goes straight on to choosing the members of the new
						// group.
						editUsersOfGroup(uid, Dialog, stateOfUserInGui, idGroup.Value);
					}
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				}))));
			// The flow is started here and is not awaited, so the click handler returns while the
			// database work continues.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(flow), null);
		}
	}

	/// <summary>
	/// Lists the tags shared in the selected group, with their owner and permission.
	/// </summary>
	internal sealed class SharedTabblesClickHandler
	{
		public wndManageUserGroups Dialog;

		public SharedTabblesClickHandler(wndManageUserGroups dialog)
		{
			this.Dialog = dialog;
		}

		internal void Invoke(object s, MouseButtonEventArgs ea)
		{
			SimpleListItem<Db.getGroupsOfUserResult> item = Dialog.lbGroups.SelectedItem as SimpleListItem<Db.getGroupsOfUserResult>;
			if (item == null)
			{
				return;
			}
			// The user data comes from Misc.getUid here, not from the uid captured by the other
			// handlers.
			Tabbles_decl.userData uid = Misc.getUid();
			FSharpAsync<FSharpList<string>> tags = sqlServerInterop.ccr_toDel(FSharpFunc<Db.tabblesEntities, FSharpAsync<FSharpList<string>>>.FromConverter(dd =>
				ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.bg(), FSharpFunc<Unit, FSharpAsync<FSharpList<string>>>.FromConverter(_ =>
				{
					int? noAuth = null;
					List<string> lines = new List<string>();
					// Each shared tag becomes one line of the form "name (owner, permission)".
					foreach (Db.getTagsSharedInGroupResult t in dd.getTagsSharedInGroup(uid.udUserName, uid.udPassword, ref noAuth, item.Data.id))
					{
						lines.Add(t.tagName + " (" + t.tagOwnerName + ", " + t.permission + ")");
					}
					// The authorization result is checked only after all the rows have been read.
					Misc.failIfNoAuth(noAuth);
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.OfSeq(lines));
				}))));
			FSharpAsync<Unit> flow = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(tags, FSharpFunc<FSharpList<string>, FSharpAsync<Unit>>.FromConverter(lines =>
				ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
				{
					// The lines are joined with newlines and the group name is used as the title,
					// so a group with no shared tags shows an empty message.
					MessageBoxUtils.showWithOwner(Dialog, string.Join(Environment.NewLine, lines), item.Data.name);
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				}))));
			// The flow is started without being awaited, and any exception other than cancellation
			// is shown by the wrapper.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(flow), null);
		}
	}
}
