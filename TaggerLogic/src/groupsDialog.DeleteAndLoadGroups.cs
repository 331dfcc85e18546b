/*
 * Deletes a user group chosen in the group-management window and then refills that window's group
 * list, with both steps run as F# async workflows started from a mouse click. A click reaches
 * DeleteGroupClickHandler, which delays ReloadGroupsWorkflow. That workflow reads the selected
 * item, runs the delete stored procedure through sqlServerInterop.ccr_toDel and binds the optional
 * permission result to CheckPermissionAsync. CheckPermissionAsync may show a refusal message and
 * then sequences reloadGroups, which fetches the user's groups and rebuilds lbGroups. Each small
 * FSharpFunc class holds one step or continuation, and the window object is passed along the chain
 * rather than kept in shared state.
 */
using System.Collections;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Db;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class groupsDialog
{
	/// <summary>
	/// Subscribes a given handler to the stored TextBlock's MouseLeftButtonDown; paired with
	/// DeleteGroupRemoveHandler so the event can be attached and detached through function values.
	/// </summary>
	internal sealed class DeleteGroupAddHandler : FSharpFunc<MouseButtonEventHandler, Unit>
	{
		public TextBlock eventTarget;

		internal DeleteGroupAddHandler(TextBlock eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(MouseButtonEventHandler eventDelegate)
		{
			eventTarget.MouseLeftButtonDown += eventDelegate;
			// F# represents the unit value as null, so null is the only possible result.
			return null;
		}
	}

	/// <summary>
	/// Removal matches a delegate with the same target and method as one added earlier; if none
	/// matches, the event is left unchanged.
	/// </summary>
	internal sealed class DeleteGroupRemoveHandler : FSharpFunc<MouseButtonEventHandler, Unit>
	{
		public TextBlock eventTarget;

		internal DeleteGroupRemoveHandler(TextBlock eventTarget)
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
	/// Adapts a curried F# callback (sender first, then event args) to the two-argument shape a
	/// MouseButtonEventHandler needs.
	/// </summary>
	internal sealed class CallbackInvoker
	{
		public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

		public CallbackInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object sender, MouseButtonEventArgs args)
		{
			// InvokeFast applies both arguments in one call instead of first building a partial
			// function for sender.
			FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
		}
	}

	/// <summary>
	/// Holds no state, so one shared instance serves every conversion; each call wraps the callback
	/// in a new CallbackInvoker, so two calls with the same callback give delegates that are not
	/// equal.
	/// </summary>
	internal sealed class DeleteGroupEventFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
	{
		internal DeleteGroupEventFactory()
		{
		}

		public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
		{
			return new MouseButtonEventHandler(new CallbackInvoker(callback).Invoke);
		}

		internal static readonly DeleteGroupEventFactory SharedInstance = new DeleteGroupEventFactory();
	}

	/// <summary>
	/// Returns a fresh enumerator over the stored list on each call, so each pass restarts from the
	/// first element.
	/// </summary>
	internal sealed class ListEnumeratorFactory2 : FSharpFunc<Unit, IEnumerator>
	{
		public IList inputSequence;

		internal ListEnumeratorFactory2(IList inputSequence)
		{
			this.inputSequence = inputSequence;
		}

		public override IEnumerator Invoke(Unit unitVar)
		{
			return ((IEnumerable)inputSequence).GetEnumerator();
		}
	}

	/// <summary>
	/// Together with EnumeratorCurrent2 this steps an enumerator: MoveNext must have returned true
	/// before Current is read, and once it returns false the sequence is finished.
	/// </summary>
	internal sealed class EnumeratorMoveNext2 : FSharpFunc<IEnumerator, bool>
	{
		internal EnumeratorMoveNext2()
		{
		}

		public override bool Invoke(IEnumerator enumerator)
		{
			return enumerator.MoveNext();
		}

		internal static readonly EnumeratorMoveNext2 Instance = new EnumeratorMoveNext2();
	}

	internal sealed class EnumeratorCurrent2 : FSharpFunc<IEnumerator, object>
	{
		internal EnumeratorCurrent2()
		{
		}

		public override object Invoke(IEnumerator enumerator)
		{
			return enumerator.Current;
		}

		internal static readonly EnumeratorCurrent2 CurrentFunc = new EnumeratorCurrent2();
	}

	/// <summary>
	/// Completes an async step with a value that was already computed, so no further work happens
	/// when the activation runs.
	/// </summary>
	internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<FSharpOption<int>>, AsyncReturn>
	{
		public FSharpOption<int> value;

		internal SuccessReturn(FSharpOption<int> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt)
		{
			return AsyncActivation<FSharpOption<int>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Invoking this runs the delete: it reads the credentials, calls deleteUserGroup with two
	/// output parameters, hands the authorization result to failIfNoAuth and only then wraps the
	/// permission result as an option.
	/// </summary>
	internal sealed class DeleteGroupAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>>
	{
		public int idGroup;
		public tabblesEntities context;

		internal DeleteGroupAsync(int idGroup, tabblesEntities context)
		{
			this.idGroup = idGroup;
			this.context = context;
		}

		public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar)
		{
			Tabbles_decl.userData uid = Misc.getUid();
			int? authResult = null, permissionResult = null;
			context.deleteUserGroup(new int?(idGroup), uid.udUserName, uid.udPassword, ref authResult, ref permissionResult);
			Misc.failIfNoAuth(authResult);
			FSharpOption<int> result = Misc.optionOfNullable<int>(permissionResult);
			// The database call has already happened by this point; the returned async only
			// delivers its outcome.
			return AsyncPrimitives.MakeAsync<FSharpOption<int>>(new SuccessReturn(result));
		}
	}

	/// <summary>
	/// Runs computation and then passes its unit result to binder, whose async supplies the final
	/// optional permission value.
	/// </summary>
	internal sealed class BindAsync : FSharpFunc<AsyncActivation<FSharpOption<int>>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> binder;

		internal BindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt)
		{
			return AsyncPrimitives.Bind<FSharpOption<int>, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Orders the delete after Tabbles_decl.bg(): Bind runs toBackground first and only then
	/// invokes DeleteGroupAsync, which is where the database call is made.
	/// </summary>
	internal sealed class DeleteGroupWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>>
	{
		public int idGroup;
		public tabblesEntities Database;

		internal DeleteGroupWorkflow(int idGroup, tabblesEntities database)
		{
			this.idGroup = idGroup;
			this.Database = database;
		}

		public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
			FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> deleteStep = new DeleteGroupAsync(idGroup, Database);
			return AsyncPrimitives.MakeAsync<FSharpOption<int>>(new BindAsync(toBackground, deleteStep));
		}
	}

	/// <summary>
	/// Takes the database context as its argument, so whoever runs it decides which tabblesEntities
	/// the delete uses; Delay keeps the workflow from being built until the async starts.
	/// </summary>
	internal sealed class DeleteGroupDelay : FSharpFunc<tabblesEntities, FSharpAsync<FSharpOption<int>>>
	{
		public int idGroup;

		internal DeleteGroupDelay(int idGroup)
		{
			this.idGroup = idGroup;
		}

		public override FSharpAsync<FSharpOption<int>> Invoke(tabblesEntities database)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<int>>(new DeleteGroupWorkflow(idGroup, database));
		}
	}

	/// <summary>
	/// Completes a unit-typed async at once; one shared instance is enough because it holds no
	/// state.
	/// </summary>
	internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal UnitSuccess()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly UnitSuccess SuccessInstance = new UnitSuccess();
	}

	/// <summary>
	/// Yields an async that only succeeds, used as the last continuation after a reload.
	/// </summary>
	internal sealed class UnitReturnFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal UnitReturnFactory()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync<Unit>(UnitSuccess.SuccessInstance);
		}

		internal static readonly UnitReturnFactory UnitReturnInstance = new UnitReturnFactory();
	}

	/// <summary>
	/// Same binding as BindAsync, but with unit results on both sides.
	/// </summary>
	internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Delayed by CheckPermissionAsync, so reloadGroups is called, and its credentials read, only
	/// when this step starts, which is after the delete and the permission check.
	/// </summary>
	internal sealed class LoadGroupsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wndManageUserGroups owner2;

		internal LoadGroupsAsync(wndManageUserGroups owner2)
		{
			this.owner2 = owner2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// reloadGroups ignores its unit argument, so null is passed.
			FSharpAsync<Unit> reload = groupsDialog.reloadGroups(owner2, null);
			FSharpFunc<Unit, FSharpAsync<Unit>> done = UnitReturnFactory.UnitReturnInstance;
			return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(reload, done));
		}
	}

	/// <summary>
	/// Ignores its unit argument and returns the computation it was built with, so the same reload
	/// async is handed back on every call.
	/// </summary>
	internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpAsync<Unit> computation2;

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
	/// Runs computation1 to completion before starting the async that part2 returns, which fixes
	/// the order of the two.
	/// </summary>
	internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation1;
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		internal SequenceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
		}
	}

	/// <summary>
	/// Receives the delete's permission result; a refusal is reported in a message box owned by the
	/// window, and the list is reloaded in both branches.
	/// </summary>
	internal sealed class CheckPermissionAsync : FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>>
	{
		public wndManageUserGroups owner3;

		internal CheckPermissionAsync(wndManageUserGroups owner3)
		{
			this.owner3 = owner3;
		}

		public override FSharpAsync<Unit> Invoke(FSharpOption<int> hasPermission)
		{
			FSharpAsync<Unit> permissionStep;
			// None is represented as null, so a missing value and Some 0 both count as refused and
			// show the message; Some 1 or any other nonzero value goes to the else branch.
			if ((object)hasPermission == null || hasPermission.Value == 0)
			{
				MessageBoxUtils.showWithOwner(owner3, Tabbles_decl.sd(Resource1.noPermissionToPerformAction), Tabbles_decl.sd(Resource1.error));
				permissionStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			else
			{
				permissionStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			FSharpAsync<Unit> reload = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoadGroupsAsync(owner3));
			FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnComputation(reload);
			return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync(permissionStep, next));
		}
	}

	/// <summary>
	/// Binds the delete's async, which yields an optional int, to a continuation that produces the
	/// unit-typed rest of the workflow.
	/// </summary>
	internal sealed class BindOptionAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<FSharpOption<int>> computation;
		public FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder;

		internal BindOptionAsync(FSharpAsync<FSharpOption<int>> computation, FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, FSharpOption<int>>(ctxt, computation, binder);
		}
	}

	internal sealed partial class ReloadGroupsWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wndManageUserGroups owner4;

		internal ReloadGroupsWorkflow(wndManageUserGroups owner4)
		{
			this.owner4 = owner4;
		}

		/// <summary>
		/// Deletes the selected group, then CheckPermissionAsync reports a refusal and reloads the
		/// list. With no group selected nothing happens.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			SimpleListItem<getGroupsOfUserResult> item = owner4.lbGroups.SelectedItem as SimpleListItem<getGroupsOfUserResult>;
			if (item == null)
			{
				// With no selection, an empty async is returned: no database call is made and the
				// list is not reloaded.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// The id is taken here, so changing the selection after the workflow starts does not
			// change which group is deleted.
			FSharpAsync<FSharpOption<int>> delete = sqlServerInterop.ccr_toDel<FSharpOption<int>>(new DeleteGroupDelay(item.Data.id));
			return AsyncPrimitives.MakeAsync<Unit>(new BindOptionAsync(delete, new CheckPermissionAsync(owner4)));
		}
	}

	internal sealed class DeleteGroupClickHandler
	{
		public wndManageUserGroups owner5;

		public DeleteGroupClickHandler(wndManageUserGroups owner5)
		{
			this.owner5 = owner5;
		}

		internal void Invoke(object s, MouseButtonEventArgs ea)
		{
			// Delay defers ReloadGroupsWorkflow.Invoke until start, and StartImmediate begins
			// running it on the calling thread, so SelectedItem is read on the thread that raised
			// the click.
			FSharpAsync<Unit> workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ReloadGroupsWorkflow(owner5));
			// Passing null leaves the cancellation token option empty, so the default token is
			// used.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(workflow), null);
		}
	}

	internal sealed partial class GroupsDialogInitializer : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Holds the user data and dialog window supplied to the constructor.
		/// </summary>
		public Tabbles_decl.userData uid;
		public wndManageUserGroups Dialog;

		internal GroupsDialogInitializer(Tabbles_decl.userData uid, wndManageUserGroups dialog)
		{
			this.uid = uid;
			this.Dialog = dialog;
		}
	}

	/// <summary>
	/// Fills the list with the groups of the current user.
	/// </summary>
	internal static FSharpAsync<Unit> reloadGroups(wndManageUserGroups owner, Unit unitVar)
	{
		// Credentials are read once, when reloadGroups is called, and the returned async uses
		// these values even if it starts later.
		Tabbles_decl.userData uid = Misc.getUid();
		// ccr_toDel receives a function from a database context to the fetch; inside it,
		// Tabbles_decl.bg() is bound first and the query runs in its continuation.
		FSharpAsync<Microsoft.FSharp.Collections.FSharpList<getGroupsOfUserResult>> groups = sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<Microsoft.FSharp.Collections.FSharpList<getGroupsOfUserResult>>>.FromConverter(dd =>
			ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.bg(), FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Collections.FSharpList<getGroupsOfUserResult>>>.FromConverter(_ =>
			{
				int? noAuth = null;
				// The results are copied into an F# list before noAuth is checked, so the whole
				// result set has been read by then.
				var result = Microsoft.FSharp.Collections.ListModule.OfSeq(dd.getGroupsOfUser(uid.udUserName, uid.udPassword, ref noAuth));
				Misc.failIfNoAuth(noAuth);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(result);
			}))));
		// After the fetch, Tabbles_decl.disp() is bound first, and the ListBox is changed only
		// inside its continuation.
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(groups, FSharpFunc<Microsoft.FSharp.Collections.FSharpList<getGroupsOfUserResult>, FSharpAsync<Unit>>.FromConverter(gs =>
			ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
			{
				// Clearing first keeps a reload from appending duplicates; when gs is empty, the
				// list ends up empty.
				owner.lbGroups.Items.Clear();
				foreach (getGroupsOfUserResult g in gs)
				{
					// Each item keeps the full row as Data, which the delete later reads id from,
					// and is given the group's name.
					owner.lbGroups.Items.Add(new SimpleListItem<getGroupsOfUserResult>(g, g.name));
				}
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}))));
	}
}
