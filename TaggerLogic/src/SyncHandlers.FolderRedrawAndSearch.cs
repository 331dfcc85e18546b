/*
 * Launches redraws of the selected group's folders and wires search and checkbox events in the
 * sync-group management window to rebuilds of its group list. A redraw starts in
 * NewFolderRedrawAsync, which reads the user data and binds a new id from getNextUniqueId into
 * ClaimRedrawThenStart. That step first stores the id in the shared
 * gThreadEntitledToRedrawPathTranslationRulesRightPanel inside critSec, then
 * StartFolderRedrawAsync launches redrawSelectedGroupFolders with the same id without waiting for
 * it. The Adder/Remover classes attach or detach a delegate on one control event. The Factory
 * classes turn a curried F# callback into a WPF delegate. The handler classes start
 * rebuildSyncGroupListInManageGroupsWindow on the calling thread.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class SyncHandlers {
	/// <summary>
	/// Runs the wrapped workflow under AsyncPrimitives.TryWith, so an exception raised inside it is
	/// passed to ExceptionToWorkflow.Instance instead of escaping the activation.
	/// </summary>
	[Serializable]
	internal sealed class AsyncGuard : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerNonUserCode]
		internal AsyncGuard(FSharpAsync<Unit> computation) {
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			return AsyncPrimitives.TryWith(ctxt, computation, ExceptionToWorkflow.Instance);
		}
	}
	/// <summary>
	/// Builds a workflow that, when started, runs a DisposeAndRefreshStep for the stored window,
	/// user data and id inside an AsyncGuard. Invoke itself does no work on the window.
	/// </summary>
	[Serializable]
	internal sealed class GuardedFolderRedraw : FSharpFunc<Unit, FSharpAsync<Unit>> {
		public wndManageSyncGroups wndg;

		public userData uid;

		public long myUniqueId;

		[DebuggerNonUserCode]
		internal GuardedFolderRedraw(wndManageSyncGroups wndg, userData uid, long myUniqueId) {
			this.wndg = wndg;
			this.uid = uid;
			this.myUniqueId = myUniqueId;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			// Delay defers creating the step's body until the workflow runs, and re-runs it each
			// time the returned workflow is started.
			FSharpAsync<Unit> fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DisposeAndRefreshStep(wndg, uid, myUniqueId));
			return AsyncPrimitives.MakeAsync(new AsyncGuard(fSharpAsync));
		}
	}
	/// <summary>
	/// Records the given id in the shared global as Some(id), replacing any id stored before. The
	/// last claim to run wins.
	/// </summary>
	[Serializable]
	internal sealed class SetRedrawTargetId : FSharpFunc<Unit, Unit> {
		public long idOfNewAsync;

		[DebuggerNonUserCode]
		internal SetRedrawTargetId(long idOfNewAsync) {
			this.idOfNewAsync = idOfNewAsync;
		}

		public override Unit Invoke(Unit unitVar0) {
			gThreadEntitledToRedrawPathTranslationRulesRightPanel = FSharpOption<long>.Some(idOfNewAsync);
			return null;
		}
	}

	/// <summary>
	/// Launches the folder redraw for the claimed id and returns at once, without waiting for the
	/// redraw to finish.
	/// </summary>
	[Serializable]
	internal sealed class StartFolderRedrawAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
		public wndManageSyncGroups wndg;

		public userData uid;

		public long idOfNewAsync;

		[DebuggerNonUserCode]
		internal StartFolderRedrawAsync(wndManageSyncGroups wndg, userData uid, long idOfNewAsync) {
			this.wndg = wndg;
			this.uid = uid;
			this.idOfNewAsync = idOfNewAsync;
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg17) {
			FSharpAsync<Unit> asy = catchAsyncExcAndShowCrashExceptCanceled(redrawSelectedGroupFolders(wndg, uid, idOfNewAsync));
			// FSharpAsync.Start queues the workflow on the thread pool; the null argument is an
			// absent cancellation token, so the default one is used. Failures of the redraw are
			// not seen by the caller, only by the wrappers around it.
			FSharpAsync.Start(catchAsyncExcAndShowCrashExceptCanceled(asy), null);
			// Returns an already completed unit workflow, so the bind in ClaimRedrawThenStart
			// ends right after the launch.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Sequences a unit workflow and a unit-to-workflow continuation through AsyncPrimitives.Bind.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Given a new id, claims the redraw slot and then launches the redraw for that id.
	/// </summary>
	[Serializable]
	internal sealed class ClaimRedrawThenStart : FSharpFunc<long, FSharpAsync<Unit>> {
		public wndManageSyncGroups wndg;

		public userData uid;

		[DebuggerNonUserCode]
		internal ClaimRedrawThenStart(wndManageSyncGroups wndg, userData uid) {
			this.wndg = wndg;
			this.uid = uid;
		}

		public override FSharpAsync<Unit> Invoke(long idOfNewAsync) {
			// The claim is the first half of the bind and the launch is the binder. This order
			// means the global already holds this id when redrawSelectedGroupFolders starts. For
			// example, with id 7 the global becomes Some(7) before the redraw tagged 7 is queued.
			FSharpAsync<Unit> wfPatternBindResult = critSec(new SetRedrawTargetId(idOfNewAsync));
			FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new StartFolderRedrawAsync(wndg, uid, idOfNewAsync);
			return AsyncPrimitives.MakeAsync(new AsyncBindStep(wfPatternBindResult, continuation));
		}
	}
	/// <summary>
	/// Binds the freshly drawn id into ClaimRedrawThenStart, so every later step sees the same
	/// id.
	/// </summary>
	[Serializable]
	internal sealed class AsyncGetIdThenBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<long> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<long, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncGetIdThenBind(FSharpAsync<long> computation, FSharpFunc<long, FSharpAsync<Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Entry workflow for a new folder redraw: reads user data, draws a new id and passes both on.
	/// </summary>
	[Serializable]
	internal sealed class NewFolderRedrawAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
		public wndManageSyncGroups wndg;

		[DebuggerNonUserCode]
		internal NewFolderRedrawAsync(wndManageSyncGroups wndg) {
			this.wndg = wndg;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			// The user data is read once here and carried by value into every later step.
			userData uid = getUid();
			FSharpAsync<long> wfPatternBindResult = getNextUniqueId();
			FSharpFunc<long, FSharpAsync<Unit>> continuation = new ClaimRedrawThenStart(wndg, uid);
			return AsyncPrimitives.MakeAsync(new AsyncGetIdThenBind(wfPatternBindResult, continuation));
		}
	}

	/// <summary>
	/// Attaches the given handler to the text box's PreviewKeyDown event. PreviewKeyDownRemover
	/// below detaches the same delegate.
	/// </summary>
	[Serializable]
	internal sealed class PreviewKeyDownAdder : FSharpFunc<KeyEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;

		[DebuggerNonUserCode]
		internal PreviewKeyDownAdder(TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(KeyEventHandler eventDelegate) {
			eventTarget.PreviewKeyDown += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed class PreviewKeyDownRemover : FSharpFunc<KeyEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;

		[DebuggerNonUserCode]
		internal PreviewKeyDownRemover(TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(KeyEventHandler eventDelegate) {
			eventTarget.PreviewKeyDown -= eventDelegate;
			return null;
		}
	}
	/// <summary>
	/// Adapts a curried F# callback taking sender, then key args, to the two-argument
	/// KeyEventHandler signature.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class KeyEventCallbackHolder {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

		public KeyEventCallbackHolder(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback) {
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, KeyEventArgs delegateArg1) {
			// InvokeFast applies both arguments in one call rather than building the partial
			// application first.
			FSharpFunc<object, KeyEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
		}
	}
	/// <summary>
	/// Wraps a curried callback in a new KeyEventCallbackHolder and returns its Invoke as a
	/// KeyEventHandler. Each call yields a distinct delegate. The factory itself holds no state, so
	/// one shared Instance serves every caller.
	/// </summary>
	[Serializable]
	internal sealed class KeyEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler> {
		[DebuggerNonUserCode]
		internal KeyEventHandlerFactory() {
		}

		public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback) {
			return new KeyEventCallbackHolder(callback).Invoke;
		}

		internal static readonly KeyEventHandlerFactory Instance = new KeyEventHandlerFactory();
	}
	/// <summary>
	/// Key handler for the search box that rebuilds the group list when Return is pressed.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class ReturnKeyHandler {
		public userData uid;

		public wndManageSyncGroups wndg;

		public ReturnKeyHandler(userData uid, wndManageSyncGroups wndg) {
			this.uid = uid;
			this.wndg = wndg;
		}

		internal void Invoke(object s, KeyEventArgs ea) {
			KeyGesture keyGesture = new KeyGesture(Key.Return);
			// KeyGesture.Matches compares the pressed key and the current keyboard modifiers. So
			// Return alone matches, while Shift+Return and other keys pass through untouched.
			if (keyGesture.Matches(null, ea)) {
				// Marking the event handled stops the key from travelling further, and it is done
				// before the rebuild starts.
				ea.Handled = true;
				FSharpAsync<Unit> computation = rebuildSyncGroupListInManageGroupsWindow(wndg, uid);
				// StartImmediate runs the rebuild on the calling UI thread until its first
				// asynchronous wait.
				FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(computation), null);
			}
		}
	}

	/// <summary>
	/// Attaches the given handler to the text box's TextChanged event. TextChangedRemover below
	/// detaches it.
	/// </summary>
	[Serializable]
	internal sealed class TextChangedAdder : FSharpFunc<TextChangedEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;

		[DebuggerNonUserCode]
		internal TextChangedAdder(TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(TextChangedEventHandler eventDelegate) {
			eventTarget.TextChanged += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed class TextChangedRemover : FSharpFunc<TextChangedEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;

		[DebuggerNonUserCode]
		internal TextChangedRemover(TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(TextChangedEventHandler eventDelegate) {
			eventTarget.TextChanged -= eventDelegate;
			return null;
		}
	}
	/// <summary>
	/// Adapts a curried F# callback to the two-argument TextChangedEventHandler signature.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class TextChangedCallbackHolder {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

		public TextChangedCallbackHolder(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback) {
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1) {
			FSharpFunc<object, TextChangedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
		}
	}
	/// <summary>
	/// Wraps a curried callback in a new TextChangedCallbackHolder and returns its Invoke as a
	/// TextChangedEventHandler. The stateless factory is shared through Instance.
	/// </summary>
	[Serializable]
	internal sealed class TextChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler> {
		[DebuggerNonUserCode]
		internal TextChangedHandlerFactory() {
		}

		public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback) {
			return new TextChangedCallbackHolder(callback).Invoke;
		}

		internal static readonly TextChangedHandlerFactory Instance = new TextChangedHandlerFactory();
	}
	/// <summary>
	/// Text-changed handler that rebuilds the group list only once the search box is cleared.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class EmptySearchHandler {
		public userData uid;

		public wndManageSyncGroups wndg;

		public EmptySearchHandler(userData uid, wndManageSyncGroups wndg) {
			this.uid = uid;
			this.wndg = wndg;
		}

		internal void Invoke(object s, TextChangedEventArgs ea) {
			// The check reads the window's search box, not the sender. Text of three spaces trims
			// to nothing and triggers a rebuild; text "ab" leaves the list as is and the event
			// unhandled.
			if (string.Equals(wndg.txtSearch.Text.Trim(), "")) {
				ea.Handled = true;
				FSharpAsync<Unit> computation = rebuildSyncGroupListInManageGroupsWindow(wndg, uid);
				FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(computation), null);
			}
		}
	}

	/// <summary>
	/// Attaches the given handler to the checkbox's Checked event. CheckedRemover below detaches
	/// it.
	/// </summary>
	[Serializable]
	internal sealed class CheckedAdder : FSharpFunc<RoutedEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal CheckedAdder(CheckBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate) {
			eventTarget.Checked += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed class CheckedRemover : FSharpFunc<RoutedEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal CheckedRemover(CheckBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate) {
			eventTarget.Checked -= eventDelegate;
			return null;
		}
	}
	/// <summary>
	/// Adapts a curried F# callback to the two-argument RoutedEventHandler signature.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class RoutedEventCallbackHolder {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

		public RoutedEventCallbackHolder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
			FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
		}
	}
	/// <summary>
	/// Wraps a curried callback in a new RoutedEventCallbackHolder and returns its Invoke as a
	/// RoutedEventHandler. The stateless factory is shared through Instance.
	/// </summary>
	[Serializable]
	internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
		[DebuggerNonUserCode]
		internal RoutedEventHandlerFactory2() {
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
			return new RoutedEventCallbackHolder(callback).Invoke;
		}

		internal static readonly RoutedEventHandlerFactory2 Instance = new RoutedEventHandlerFactory2();
	}
	/// <summary>
	/// Routed-event handler that marks the event handled and always rebuilds the group list,
	/// whatever the event or sender. It suits both the Checked and Unchecked wiring in this file.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class RebuildGroupsRoutedHandler {
		public userData uid;

		public wndManageSyncGroups wndg;

		public RebuildGroupsRoutedHandler(userData uid, wndManageSyncGroups wndg) {
			this.uid = uid;
			this.wndg = wndg;
		}

		internal void Invoke(object s, RoutedEventArgs ea) {
			ea.Handled = true;
			FSharpAsync<Unit> computation = rebuildSyncGroupListInManageGroupsWindow(wndg, uid);
			FSharpAsync.StartImmediate(catchAsyncExcAndShowCrashExceptCanceled(computation), null);
		}
	}

	/// <summary>
	/// Attaches the given handler to the checkbox's Unchecked event. UncheckedRemover below
	/// detaches it, mirroring the Checked pair.
	/// </summary>
	[Serializable]
	internal sealed class UncheckedAdder : FSharpFunc<RoutedEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal UncheckedAdder(CheckBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate) {
			eventTarget.Unchecked += eventDelegate;
			return null;
		}
	}

	[Serializable]
	internal sealed class UncheckedRemover : FSharpFunc<RoutedEventHandler, Unit> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal UncheckedRemover(CheckBox eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate) {
			eventTarget.Unchecked -= eventDelegate;
			return null;
		}
	}
}
