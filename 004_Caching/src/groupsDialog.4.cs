using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;

public static partial class groupsDialog
{
	internal sealed partial class GroupsDialogInitializer : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public override FSharpAsync<Unit> Invoke(Unit _arg4)
		{
			Button btnOk = Dialog.btnOk;
			IDelegateEvent<RoutedEventHandler> arg_0_0 = RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new OkButtonAddHandler(btnOk), new OkButtonRemoveHandler(btnOk), OkButtonEventFactory.Instance);
			RoutedEventHandler @delegate = new RoutedEventHandler(new OkClickForwarder(Dialog).Invoke);
			arg_0_0.AddHandler(@delegate);
			// The edit and new group handlers get this same dictionary instance, so state one
			// records for a group id is visible to the other.
			Dictionary<int, Tuple<adminState, memberState>> dictionary = new Dictionary<int, Tuple<adminState, memberState>>();
			TextBlock lblEditGroup = Dialog.lblEditGroup;
			IDelegateEvent<MouseButtonEventHandler> arg_1_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddMouseLeftButtonHandler(lblEditGroup), new EditGroupRemoveHandler(lblEditGroup), EditGroupEventFactory.Instance);
			MouseButtonEventHandler delegate2 = new MouseButtonEventHandler(new EditGroupClickHandler(uid, Dialog, dictionary).Invoke);
			arg_1_0.AddHandler(delegate2);
			// The variable is reused for each label. Every handler object has already captured the
			// label it was built with, so reassigning it leaves earlier subscriptions untouched.
			lblEditGroup = Dialog.lblSeeSharedTabblesInGroup;
			IDelegateEvent<MouseButtonEventHandler> arg_2_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new SharedTabblesAddHandler(lblEditGroup), new SharedTabblesRemoveHandler(lblEditGroup), SharedTabblesEventFactory.Instance);
			MouseButtonEventHandler delegate3 = new MouseButtonEventHandler(new SharedTabblesClickHandler(Dialog).Invoke);
			arg_2_0.AddHandler(delegate3);
			lblEditGroup = Dialog.lblNewGroup;
			IDelegateEvent<MouseButtonEventHandler> arg_3_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new NewGroupAddHandler(lblEditGroup), new NewGroupRemoveHandler(lblEditGroup), NewGroupEventFactory.Instance);
			MouseButtonEventHandler delegate4 = new MouseButtonEventHandler(new NewGroupClickHandler(uid, Dialog, dictionary).Invoke);
			arg_3_0.AddHandler(delegate4);
			lblEditGroup = Dialog.lblDeleteGroup;
			IDelegateEvent<MouseButtonEventHandler> arg_4_0 = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new DeleteGroupAddHandler(lblEditGroup), new DeleteGroupRemoveHandler(lblEditGroup), DeleteGroupEventFactory.SharedInstance);
			MouseButtonEventHandler delegate5 = new MouseButtonEventHandler(new DeleteGroupClickHandler(Dialog).Invoke);
			arg_4_0.AddHandler(delegate5);
			// This blocks until the window closes, so every handler has to be attached before this
			// call.
			bool? flag = Dialog.ShowDialog();
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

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
			// Runs the computation first and passes its unit result to the binder, which continues
			// within the same activation.
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class GroupsDialogStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public Window owner;

		public Tabbles_decl.userData uid;

		[DebuggerNonUserCode]
		internal GroupsDialogStarter(Window owner, Tabbles_decl.userData uid)
		{
			this.owner = owner;
			this.uid = uid;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			wndManageUserGroups obj = new wndManageUserGroups();
			// The owner is set before the window is shown.
			Misc.setOwnerSafe(obj, owner);
			// Loading must finish before the handlers are wired and the window is shown, so the
			// load is bound ahead of the initializer rather than run alongside it. Nothing here
			// runs until the returned async is started.
			FSharpAsync<Unit> computation = LoadDialogAsync(obj, null);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = new GroupsDialogInitializer(this.uid, obj);
			return AsyncPrimitives.MakeAsync<Unit>(new BoundAsyncStep(computation, binder));
		}
	}
}
