/*
 * Closures behind a file panel's context menu items. A click on the shortcut item starts an async
 * chain: LoadFileNameAsync gets a name for the file entry, CreateTabbleFromName passes that name
 * with the file's machine name and path to mainRec.uiCreateNewTabbleWithDialogPart2ChecksFolder_2
 * under the workspace parent, and CreateTabbleContinuation with ActivateSearchAsync reacts to the
 * creation result by activating a search on the user's workspace tabble in the same panel. The
 * other click handlers pass their sender and event arguments to mainRec.file_action_clicked. The
 * Add/Remove subscriber pairs attach and detach RoutedEventHandlers on MenuItem events, and the
 * factory classes turn curried callbacks into those delegates.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit3
{
	internal sealed partial class AsyncBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Runs computation first, then hands its Unit result to binder, and continues in ctxt
			// with whatever async binder returns.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class ActivateSearchAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// The panel passed on to activateSearchFp when the creation result is tag 2.
		/// </summary>
		public wnd_file_panel FilePanel;

		public userData uid;

		/// <summary>
		/// The union returned by tabble creation. Only its Tag is read here.
		/// </summary>
		public mainSplit1.resCreateTabble CreateResult;

		[DebuggerNonUserCode]
		internal ActivateSearchAsync(wnd_file_panel filePanel, userData uid, mainSplit1.resCreateTabble createResult)
		{
			this.FilePanel = filePanel;
			this.uid = uid;
			this.CreateResult = createResult;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Tags 1 and 3 call fail2 with an identifier string. The Zero after it is returned
			// only if fail2 returns normally. Tag 0 and any other tag fall to default and yield an
			// async that does nothing. Only tag 2 starts a search.
			switch (CreateResult.Tag)
			{
			case 1:
			case 3:
				Tabbles_decl.fail2<Unit>("g9iufifkkde34");
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			case 2:
			{
				// The search always targets the user's workspace tabble, whatever tabble was just
				// created.
				phTabble ud_workspaceTabble = uid.udWorkspaceTabble;
				TabOrigin htw = TabOrigin.NewHtwa_from_ground_floor(htwagf.Htwagf_none);
				// Element data built from the user's generic color and user name. The literal
				// strings are passed through as they stand.
				initTabbleElementData init = new initTabbleElementData("--unused-fi9kf4if4r", FSharpOption<string>.Some("--ws"), false, true, uid.udColorGeneric, false, FSharpOption<string>.Some(uid.udUserName), false, null);
				// The search runs with an origin of none, the flag true, a null fifth argument and
				// the file filter reset. Building this async does not start the search yet.
				FSharpAsync<Unit> computation = mainRec.activateSearchFp(ud_workspaceTabble, htw, true, FilePanel, null, Misc.reset_file_filter.Rf_reset_filter, uid, init);
				FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit3.CompletionStep.Instance;
				// MakeAsync wraps the bind so that nothing runs until the returned async is itself
				// started.
				return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.AsyncBindStep3(computation, binder));
			}
			default:
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}
	}

	[Serializable]
	internal sealed class CreateTabbleContinuation : FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>>
	{
		public wnd_file_panel FilePanel;

		public userData uid;

		[DebuggerNonUserCode]
		internal CreateTabbleContinuation(wnd_file_panel filePanel, userData uid)
		{
			this.FilePanel = filePanel;
			this.uid = uid;
		}

		public override FSharpAsync<Unit> Invoke(mainSplit1.resCreateTabble createResult)
		{
			// Delay defers ActivateSearchAsync.Invoke, so the switch on createResult.Tag is made
			// only when the returned async runs and not when the continuation is called.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.ActivateSearchAsync(FilePanel, uid, createResult));
		}
	}

	[Serializable]
	internal sealed class CompletedAsyncReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// Stateless, so one shared instance serves every use.
		/// </summary>
		internal static readonly mainSplit3.CompletedAsyncReturn Instance = new mainSplit3.CompletedAsyncReturn();

		[DebuggerNonUserCode]
		internal CompletedAsyncReturn()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Completes the activation at once with the Unit result, which is represented by null.
			return AsyncActivation<Unit>.Success(ctxt, null);
		}
	}

	[Serializable]
	internal sealed class CompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly mainSplit3.CompletedAsync Instance = new mainSplit3.CompletedAsync();

		[DebuggerNonUserCode]
		internal CompletedAsync()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg23)
		{
			// Returns an already completed async. Binders use it to end a chain and drop the
			// previous step's Unit result.
			return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.CompletedAsyncReturn.Instance);
		}
	}

	[Serializable]
	internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Same bind pattern as AsyncBindStep3, so computation always finishes before binder is
			// called.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class CreateTabbleFromName : FSharpFunc<string, FSharpAsync<Unit>>
	{
		public wnd_file_panel FilePanel;

		public userData uid;

		public fileInDbFormat FileEntry;

		[DebuggerNonUserCode]
		internal CreateTabbleFromName(wnd_file_panel filePanel, userData uid, fileInDbFormat fileEntry)
		{
			this.FilePanel = filePanel;
			this.uid = uid;
			this.FileEntry = fileEntry;
		}

		public override FSharpAsync<Unit> Invoke(string name)
		{
			// The user's generic color id is passed as the new tabble's color.
			int argb = uid.udIdColorGeneric;
			// The shortcut links the file's machine name and path to the user's id and to the name
			// received from the previous async step.
			logicalFolderShortcut folder = new logicalFolderShortcut(FileEntry.fiMachineName, FileEntry.fiPath, uid.udUid, name);
			FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> continuation = new mainSplit3.CreateTabbleContinuation(FilePanel, uid);
			// The continuation receives the creation result and decides whether a search follows.
			// The parent is always the workspace.
			FSharpAsync<Unit> computation = mainRec.uiCreateNewTabbleWithDialogPart2ChecksFolder_2(folder, argb, uid, dbFunctionsWithTransactions.parent.ParWorkspace, continuation);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit3.CompletedAsync.Instance;
			// The creation async runs first, then CompletedAsync discards its Unit result.
			return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindUnitStep(computation, binder));
		}
	}

	[Serializable]
	internal sealed class BindNameStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<string> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindNameStep(FSharpAsync<string> computation, FSharpFunc<string, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Binds a string-producing step to a binder that returns an async of Unit. The name
			// computed first becomes the argument of CreateTabbleFromName.
			return AsyncPrimitives.Bind<Unit, string>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class LoadFileNameAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel FilePanel;

		public userData uid;

		public fileInDbFormat FileEntry;

		[DebuggerNonUserCode]
		internal LoadFileNameAsync(wnd_file_panel filePanel, userData uid, fileInDbFormat fileEntry)
		{
			this.FilePanel = filePanel;
			this.uid = uid;
			this.FileEntry = fileEntry;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Delay defers producing the name until the chain runs. The name comes from FileEntry
			// alone.
			FSharpAsync<string> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new mainSplit3.DelayedFileNameAsync(FileEntry));
			// Receives that name, together with the same panel, user and file entry this closure
			// holds.
			FSharpFunc<string, FSharpAsync<Unit>> binder = new mainSplit3.CreateTabbleFromName(FilePanel, uid, FileEntry);
			return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindNameStep(computation, binder));
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class ShortcutClickInvoker
	{
		public wnd_file_panel FilePanel;

		public userData uid;

		public fileInDbFormat FileEntry;

		public ShortcutClickInvoker(wnd_file_panel filePanel, userData uid, fileInDbFormat fileEntry)
		{
			this.FilePanel = filePanel;
			this.uid = uid;
			this.FileEntry = fileEntry;
		}

		/// <summary>
		/// Click handler of the shortcut menu item. Sender and event arguments are ignored; the
		/// captured panel, user and file entry drive the whole chain.
		/// </summary>
		internal void Invoke(object s, RoutedEventArgs ea)
		{
			FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.LoadFileNameAsync(FilePanel, uid, FileEntry));
			// StartImmediate runs the chain on the calling thread (the UI thread for a click)
			// until its first real asynchronous wait. No cancellation token is given. The wrapper
			// from Misc is applied before starting.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), FSharpOption<CancellationToken>.None);
		}
	}

	[Serializable]
	internal sealed class AddClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
	{
		public MenuItem MenuItem;

		[DebuggerNonUserCode]
		internal AddClickSubscriber(MenuItem menuItem)
		{
			this.MenuItem = menuItem;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			// Add half of an add/remove pair for Click. Returning null is how Unit is returned.
			MenuItem.Click += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed class RemoveClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
	{
		public MenuItem MenuItem;

		[DebuggerNonUserCode]
		internal RemoveClickSubscriber(MenuItem menuItem)
		{
			this.MenuItem = menuItem;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			// Removal detaches only a delegate equal to one added earlier. Delegates made by
			// separate factory calls wrap separate invoker objects and are not equal, so the
			// handler that was added must be kept and passed here.
			MenuItem.Click -= eventDelegate;
			return null;
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class RoutedEventInvoker
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

		public RoutedEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
		{
			// InvokeFast applies the curried callback to both arguments in one call when the
			// closure supports it, and otherwise one argument at a time.
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	[Serializable]
	internal sealed class RenameEventFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		/// <summary>
		/// Stateless factory, shared as one instance.
		/// </summary>
		internal static readonly mainSplit3.RenameEventFactory Instance = new mainSplit3.RenameEventFactory();

		[DebuggerNonUserCode]
		internal RenameEventFactory()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			// Each call creates a new invoker, so every returned handler is a distinct delegate.
			return new RoutedEventHandler(new mainSplit3.RoutedEventInvoker(callback).Invoke);
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class FileActionClickHandler4
	{
		public userData uid;

		public FileActionClickHandler4(userData uid)
		{
			this.uid = uid;
		}

		internal void Invoke(object s, RoutedEventArgs ea)
		{
			// Forwards sender and event arguments to file_action_clicked, which receives the
			// source menu item through s.
			FSharpAsync<Unit> computation = mainRec.file_action_clicked(uid, s, ea);
			// Started like the shortcut chain: on the calling thread, with no cancellation token,
			// and wrapped by the Misc helper.
			FSharpAsync.StartImmediate(
				Misc.catchAsyncExcAndShowCrashExceptCanceled(computation),
				FSharpOption<CancellationToken>.None);
		}
	}

	[Serializable]
	internal sealed class AddMenuItemClick : FSharpFunc<RoutedEventHandler, Unit>
	{
		public MenuItem MenuItem;

		[DebuggerNonUserCode]
		internal AddMenuItemClick(MenuItem menuItem)
		{
			this.MenuItem = menuItem;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			// Same Click add pattern as AddClickSubscriber, bound to its own captured menu item.
			MenuItem.Click += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed class RemoveMenuItemClick : FSharpFunc<RoutedEventHandler, Unit>
	{
		public MenuItem MenuItem;

		[DebuggerNonUserCode]
		internal RemoveMenuItemClick(MenuItem menuItem)
		{
			this.MenuItem = menuItem;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			// Detaches an earlier-added delegate from the captured item's Click. A delegate never
			// added leaves the event unchanged.
			MenuItem.Click -= eventDelegate;
			return null;
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class CallbackRoutedInvoker
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

		public CallbackRoutedInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
		{
			// Adapts the curried callback to RoutedEventHandler's two-argument signature.
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	[Serializable]
	internal sealed class CallbackRoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		internal static readonly mainSplit3.CallbackRoutedHandlerFactory Instance = new mainSplit3.CallbackRoutedHandlerFactory();

		[DebuggerNonUserCode]
		internal CallbackRoutedHandlerFactory()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			// Wraps the callback in a fresh CallbackRoutedInvoker for each handler it makes.
			return new RoutedEventHandler(new mainSplit3.CallbackRoutedInvoker(callback).Invoke);
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class DeleteHandler
	{
		public userData uid;

		public DeleteHandler(userData uid)
		{
			this.uid = uid;
		}

		internal void Invoke(object s, RoutedEventArgs ea)
		{
			// Same forwarding as FileActionClickHandler4. Which action runs depends on the sender
			// that file_action_clicked receives.
			FSharpAsync<Unit> computation = mainRec.file_action_clicked(uid, s, ea);
			FSharpAsync.StartImmediate(
				Misc.catchAsyncExcAndShowCrashExceptCanceled(computation),
				FSharpOption<CancellationToken>.None);
		}
	}

	[Serializable]
	internal sealed class AddSecondaryClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
	{
		public MenuItem SecondaryMenuItem;

		[DebuggerNonUserCode]
		internal AddSecondaryClickSubscriber(MenuItem secondaryMenuItem)
		{
			this.SecondaryMenuItem = secondaryMenuItem;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			// Subscription for the secondary item's Click. It has the same shape as the primary
			// pair but a separate captured item.
			SecondaryMenuItem.Click += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed class RemoveSecondaryClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
	{
		public MenuItem SecondaryMenuItem;

		[DebuggerNonUserCode]
		internal RemoveSecondaryClickSubscriber(MenuItem secondaryMenuItem)
		{
			this.SecondaryMenuItem = secondaryMenuItem;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			// Needs the same delegate instance that AddSecondaryClickSubscriber attached.
			SecondaryMenuItem.Click -= eventDelegate;
			return null;
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class SecondaryRoutedInvoker
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

		public SecondaryRoutedInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
		{
			// Same two-argument adaptation as the other invokers.
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	[Serializable]
	internal sealed class SecondaryRoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		internal static readonly mainSplit3.SecondaryRoutedHandlerFactory Instance = new mainSplit3.SecondaryRoutedHandlerFactory();

		[DebuggerNonUserCode]
		internal SecondaryRoutedHandlerFactory()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			// Builds a new delegate around a fresh SecondaryRoutedInvoker.
			return new RoutedEventHandler(new mainSplit3.SecondaryRoutedInvoker(callback).Invoke);
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class FileActionMenuHandler
	{
		public userData uid;

		public FileActionMenuHandler(userData uid)
		{
			this.uid = uid;
		}

		internal void Invoke(object s, RoutedEventArgs ea)
		{
			// Passes the click through to file_action_clicked with the captured user data, started
			// at once on the current thread.
			FSharpAsync<Unit> computation = mainRec.file_action_clicked(uid, s, ea);
			FSharpAsync.StartImmediate(
				Misc.catchAsyncExcAndShowCrashExceptCanceled(computation),
				FSharpOption<CancellationToken>.None);
		}
	}

	[Serializable]
	internal sealed class AddAdvancedSubmenuOpened : FSharpFunc<RoutedEventHandler, Unit>
	{
		public MenuItem mAdvanced;

		[DebuggerNonUserCode]
		internal AddAdvancedSubmenuOpened(MenuItem mAdvanced)
		{
			this.mAdvanced = mAdvanced;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			// Subscribes to SubmenuOpened, not Click, so the handler runs when the submenu opens.
			mAdvanced.SubmenuOpened += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed partial class RemoveAdvancedSubmenuOpened : FSharpFunc<RoutedEventHandler, Unit>
	{
		/// <summary>
		/// The item whose SubmenuOpened handlers this class detaches. It is set once by the
		/// constructor.
		/// </summary>
		public MenuItem mAdvanced;

		[DebuggerNonUserCode]
		internal RemoveAdvancedSubmenuOpened(MenuItem mAdvanced)
		{
			this.mAdvanced = mAdvanced;
		}
	}
}
