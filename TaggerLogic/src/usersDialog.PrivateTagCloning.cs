/*
 * Adapts F# curried callbacks into WPF TextChanged and Click delegates, and builds the F# async
 * workflows used by the users dialog. Clearing the search box starts a workflow that refills the
 * user list: QuickTextChangedHandler.Invoke delays a QuickFilterAsync body and starts it at once,
 * and that body binds the refill to a workflow that finishes immediately. A tag-cloning result
 * passes through CloneResultHandler, which first awaits Tabbles_decl.disp() and then lets
 * CloneResultMessageAsync pick a message box from the result's case. Each bind-step class stores
 * one computation and one binder, and hands both to AsyncPrimitives.Bind when the activation runs
 * it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

public static partial class usersDialog
{
	internal sealed partial class TextChangedCallbackAdapter {
		/// <summary>
		/// Calls the curried two-argument F# callback with both WPF arguments in one InvokeFast
		/// call, so no partially applied closure is built per event; the returned Unit is
		/// discarded.
		/// </summary>
		internal void Invoke(Object delegateArg0, TextChangedEventArgs delegateArg1) {
			FSharpFunc<Object, TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Converts a curried F# handler into a TextChangedEventHandler. Each call wraps the callback
	/// in a new adapter, so two calls with the same callback give delegates that do not compare
	/// equal, and detaching needs the exact instance that was attached.
	/// </summary>
	[Serializable]
	internal sealed class TextChangedHandlerFactory : FSharpFunc<FSharpFunc<Object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler> {
		[DebuggerNonUserCode]
		internal TextChangedHandlerFactory() {
		}

		public override TextChangedEventHandler Invoke(FSharpFunc<Object, FSharpFunc<TextChangedEventArgs, Unit>> callback) {
			return new TextChangedEventHandler(new usersDialog.TextChangedCallbackAdapter(callback).Invoke);
		}

		/// <summary>
		/// The factory holds no state, so one shared instance serves every conversion.
		/// </summary>
		internal static readonly TextChangedHandlerFactory Instance = new TextChangedHandlerFactory();
	}

	/// <summary>
	/// Completes the given activation with unit and does no other work.
	/// </summary>
	[Serializable]
	internal sealed class UnitAsyncSuccessFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
		[DebuggerNonUserCode]
		internal UnitAsyncSuccessFunc() {
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			// Unit is represented by null at run time, so passing null is the unit result.
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly UnitAsyncSuccessFunc Instance = new UnitAsyncSuccessFunc();
	}

	/// <summary>
	/// Ignores its unit argument and returns a workflow that succeeds with unit at once; it serves
	/// as the binder that follows the list refill.
	/// </summary>
	[Serializable]
	internal sealed class EmptyAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
		[DebuggerNonUserCode]
		internal EmptyAsyncFactory() {
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			// Every call builds a new async around the shared UnitAsyncSuccessFunc, so nothing
			// runs until something starts or binds the result.
			return AsyncPrimitives.MakeAsync<Unit>(UnitAsyncSuccessFunc.Instance);
		}

		internal static readonly EmptyAsyncFactory Instance = new EmptyAsyncFactory();
	}

	/// <summary>
	/// Runs computation first and then passes its unit result to binder, so both run in sequence
	/// under the same activation.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	 {
		[DebuggerNonUserCode]
		internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
	}

	/// <summary>
	/// Holds the closure values of the text-changed handler plus the event arguments of one event.
	/// The seven type parameters are opaque here and are passed unchanged to
	/// fillUserListWithFilter.
	/// </summary>
	[Serializable]
	internal sealed class QuickFilterAsync<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble> : FSharpFunc<Unit, FSharpAsync<Unit>>
	 {
		[DebuggerNonUserCode]
		internal QuickFilterAsync(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitComboArrange initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers w2, TextChangedEventArgs ea) {
			this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
			this.size_quick_open = size_quick_open;
			this.initComboArrangeQuick = initComboArrangeQuick;
			this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
			this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
			this.openTabbleContextMenu2 = openTabbleContextMenu2;
			this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
			this.w2 = w2;
			this.ea = ea;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			// Trimming makes whitespace-only text count as empty: "  " becomes "" and the refill
			// runs. Any other text, such as " a", takes the else branch.
			bool flag = string.Equals(w2.txtSearch.Text.Trim(), "");
			FSharpAsync<Unit> result;
			if (flag) {
				// The event is marked handled only when the box is empty, before the refill
				// workflow has been built or run.
				ea.Handled = true;
				// This builds the refill workflow but does not start it; it runs only when the
				// bind below executes.
				FSharpAsync<Unit> fillList = usersDialog.fillUserListWithFilter<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2);
				FSharpFunc<Unit, FSharpAsync<Unit>> next = EmptyAsyncFactory.Instance;
				// Sequences the refill and then the empty continuation, so the whole workflow ends
				// with unit after the list has been filled.
				result = AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(fillList, next));
			}
			else {
				// Non-empty text leaves the list as it is and returns a workflow that does
				// nothing.
				result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			return result;
		}

		public TComputeOrdered computeOrderedTabblesForQuickFlat;
		public TSizeQuickOpen size_quick_open;
		public TInitComboArrange initComboArrangeQuick;
		public TRebuildList onTextChangedInQuickDialog_RebuildList;
		public TKeyDownQuick onTextBoxKeyDownQuick;
		public TContextMenu openTabbleContextMenu2;
		public TCreateTabble ui_create_tabble_on_the_fly;
		public TaggerLibCSharp.wndUsers w2;
		public TextChangedEventArgs ea;
	}

	/// <summary>
	/// Stores the values captured when the dialog wires up its search box. Its Invoke matches the
	/// TextChangedEventHandler signature, so a delegate can bind to it directly.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class QuickTextChangedHandler<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>
	 {
		public QuickTextChangedHandler(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitComboArrange initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, TaggerLibCSharp.wndUsers w2) {
			this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
			this.size_quick_open = size_quick_open;
			this.initComboArrangeQuick = initComboArrangeQuick;
			this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
			this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
			this.openTabbleContextMenu2 = openTabbleContextMenu2;
			this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
			this.w2 = w2;
		}

		internal void Invoke(Object s, TextChangedEventArgs ea) {
			// Delay postpones creating the QuickFilterAsync body until the workflow starts.
			// Because the body is created per event, each event's arguments travel with its own
			// workflow.
			FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickFilterAsync<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TRebuildList, TKeyDownQuick, TContextMenu, TCreateTabble>(computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, w2, ea));
			// StartImmediate runs the synchronous part on the thread that raised TextChanged,
			// which is where WPF allows txtSearch and ea to be read. The workflow is wrapped by
			// Misc.catchAsyncExcAndShowCrashExceptCanceled, and the null token gives the default
			// cancellation token.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
		}

		public TComputeOrdered computeOrderedTabblesForQuickFlat;
		public TSizeQuickOpen size_quick_open;
		public TInitComboArrange initComboArrangeQuick;
		public TRebuildList onTextChangedInQuickDialog_RebuildList;
		public TKeyDownQuick onTextBoxKeyDownQuick;
		public TContextMenu openTabbleContextMenu2;
		public TCreateTabble ui_create_tabble_on_the_fly;
		public TaggerLibCSharp.wndUsers w2;
	}

	/// <summary>
	/// Attaches the delegate it is given to the button's Click event. With ButtonClickRemover2 it
	/// forms the add/remove pair for the same button.
	/// </summary>
	[Serializable]
	internal sealed class ButtonClickAdder2 : FSharpFunc<RoutedEventHandler, Unit>
	 {
		[DebuggerNonUserCode]
		internal ButtonClickAdder2(Button eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate) {
			eventTarget.Click += eventDelegate;
			// Returns unit, represented as null.
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Button eventTarget;
	}

	/// <summary>
	/// Detaches the delegate from Click. Only the exact delegate instance that was added is
	/// removed, so a delegate freshly built by CreatePrivateTagButtonClickFactory will not match an
	/// earlier one.
	/// </summary>
	[Serializable]
	internal sealed class ButtonClickRemover2 : FSharpFunc<RoutedEventHandler, Unit>
	 {
		[DebuggerNonUserCode]
		internal ButtonClickRemover2(Button eventTarget) {
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate) {
			eventTarget.Click -= eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Button eventTarget;
	}

	/// <summary>
	/// Keeps a curried F# callback so that its Invoke can serve as the target of a
	/// RoutedEventHandler.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class RoutedEventCallbackHolder
	 {
		public RoutedEventCallbackHolder(FSharpFunc<Object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
			this.callback = callback;
		}

		internal void Invoke(Object delegateArg0, RoutedEventArgs delegateArg1) {
			// Applies both event arguments in one InvokeFast call instead of invoking the curried
			// function twice.
			FSharpFunc<Object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Object, FSharpFunc<RoutedEventArgs, Unit>> callback;
	}

	/// <summary>
	/// Wraps the callback in a new holder on every call, so each returned RoutedEventHandler is a
	/// distinct delegate instance.
	/// </summary>
	[Serializable]
	internal sealed class CreatePrivateTagButtonClickFactory : FSharpFunc<FSharpFunc<Object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	 {
		[DebuggerNonUserCode]
		internal CreatePrivateTagButtonClickFactory() {
		}

		public override RoutedEventHandler Invoke(FSharpFunc<Object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
			return new RoutedEventHandler(new usersDialog.RoutedEventCallbackHolder(callback).Invoke);
		}

		internal static readonly CreatePrivateTagButtonClickFactory Instance = new CreatePrivateTagButtonClickFactory();
	}

	/// <summary>
	/// Produces a new enumerator over the stored list each time it is invoked, so the list can be
	/// walked more than once, and each walk sees the list's contents at that moment.
	/// </summary>
	[Serializable]
	internal sealed class ListEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
	 {
		[DebuggerNonUserCode]
		internal ListEnumeratorFactory(IList inputSequence) {
			this.inputSequence = inputSequence;
		}

		public override IEnumerator Invoke(Unit unitVar) {
			return ((IEnumerable)inputSequence).GetEnumerator();
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IList inputSequence;
	}

	/// <summary>
	/// Advances the enumerator. A false result ends the walk, and Current must not be read after
	/// that.
	/// </summary>
	[Serializable]
	internal sealed class EnumeratorMoveNextFunc : FSharpFunc<IEnumerator, bool>
	 {
		[DebuggerNonUserCode]
		internal EnumeratorMoveNextFunc() {
		}

		public override bool Invoke(IEnumerator enumerator) {
			return enumerator.MoveNext();
		}

		internal static readonly EnumeratorMoveNextFunc Instance = new EnumeratorMoveNextFunc();
	}

	/// <summary>
	/// Reads the element at the current position. It is valid only after MoveNext has returned
	/// true, so callers must advance first.
	/// </summary>
	[Serializable]
	internal sealed class EnumeratorCurrentFunc : FSharpFunc<IEnumerator, object>
	 {
		[DebuggerNonUserCode]
		internal EnumeratorCurrentFunc() {
		}

		public override object Invoke(IEnumerator enumerator) {
			return enumerator.Current;
		}

		internal static readonly EnumeratorCurrentFunc Instance = new EnumeratorCurrentFunc();
	}

	/// <summary>
	/// Shows an owned error box saying that no user is selected, then yields a workflow that does
	/// nothing. The message box runs when the workflow body is invoked.
	/// </summary>
	[Serializable]
	internal sealed class NoUserSelectedWarning : FSharpFunc<Unit, FSharpAsync<Unit>>
	 {
		[DebuggerNonUserCode]
		internal NoUserSelectedWarning(TaggerLibCSharp.wndUsers w2) {
			this.w2 = w2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			// Passing w2 as owner ties the modal box to the users window, and both strings come
			// from the resource table through Tabbles_decl.sd.
			TaggerLibCSharp.MessageBoxUtils.showWithOwner(w2, Tabbles_decl.sd(TaggerLibCSharp.Resource1.youHaventSelectedAnyUser), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}

		public TaggerLibCSharp.wndUsers w2;
	}

	/// <summary>
	/// Bind step that runs computation and then binder, with unit flowing between them.
	/// </summary>
	[Serializable]
	internal sealed class ShowErrorBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	 {
		[DebuggerNonUserCode]
		internal ShowErrorBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
	}

	/// <summary>
	/// Maps one cloning result to a single owned message box titled with the error resource.
	/// Nothing else is done, and the result is always an empty workflow.
	/// </summary>
	[Serializable]
	internal sealed class CloneResultMessageAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	 {
		[DebuggerNonUserCode]
		internal CloneResultMessageAsync(TaggerLibCSharp.wndUsers w2, dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers res) {
			this.w2 = w2;
			this.res = res;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			// Tag is the union case index. Cases 1 to 4 each pick their own message; for example,
			// Tag 3 shows noValidTagFoundInInput. Tag 0 and any other value fall to the default,
			// which shows youAreNotSupervisor2.
			switch (res.Tag) {
				case 1:
					TaggerLibCSharp.MessageBoxUtils.showWithOwner(w2, Tabbles_decl.sd(TaggerLibCSharp.Resource1.someUsersYouTriedToModifyAreNotInYourOrg), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				case 2:
					TaggerLibCSharp.MessageBoxUtils.showWithOwner(w2, Tabbles_decl.sd(TaggerLibCSharp.Resource1.selectedTagsCloned), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				case 3:
					TaggerLibCSharp.MessageBoxUtils.showWithOwner(w2, Tabbles_decl.sd(TaggerLibCSharp.Resource1.noValidTagFoundInInput), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				case 4:
					TaggerLibCSharp.MessageBoxUtils.showWithOwner(w2, Tabbles_decl.sd(TaggerLibCSharp.Resource1.noValidUserFoundInInput), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				default:
					TaggerLibCSharp.MessageBoxUtils.showWithOwner(w2, Tabbles_decl.sd(TaggerLibCSharp.Resource1.youAreNotSupervisor2), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		public TaggerLibCSharp.wndUsers w2;
		public dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers res;
	}

	/// <summary>
	/// Bind step that awaits computation and then runs binder; CloneResultHandler uses it to order
	/// the dispatch workflow before the message.
	/// </summary>
	[Serializable]
	internal sealed class AsyncDisposeBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	 {
		[DebuggerNonUserCode]
		internal AsyncDisposeBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
	}

	/// <summary>
	/// The continuation that receives the cloning result. It captures the result in
	/// CloneResultMessageAsync so the message is chosen only after the dispatch workflow completes.
	/// </summary>
	[Serializable]
	internal sealed class CloneResultHandler : FSharpFunc<dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers, FSharpAsync<Unit>>
	 {
		[DebuggerNonUserCode]
		internal CloneResultHandler(TaggerLibCSharp.wndUsers w2) {
			this.w2 = w2;
		}

		public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers res) {
			// The workflow from Tabbles_decl.disp() runs first, so no message box appears until it
			// has completed.
			FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
			FSharpFunc<Unit, FSharpAsync<Unit>> showMessage = new CloneResultMessageAsync(w2, res);
			return AsyncPrimitives.MakeAsync<Unit>(new AsyncDisposeBindStep(dispatch, showMessage));
		}

		public TaggerLibCSharp.wndUsers w2;
	}

	/// <summary>
	/// Runs the cloning computation and passes the result value it produces to the binder, which is
	/// typically a CloneResultHandler.
	/// </summary>
	[Serializable]
	internal sealed class CloneResultBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	 {
		[DebuggerNonUserCode]
		internal CloneResultBindStep(FSharpAsync<dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers> computation, FSharpFunc<dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers, FSharpAsync<Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
			// Bind's first type argument is the overall unit result and its second is the cloning
			// result passed between the two stages.
			return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers>(ctxt, computation, binder);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<dbFunctionsWithTransactions.result_cloneTagsForSubordinateUsers, FSharpAsync<Unit>> binder;
	}

	[Serializable]
	internal sealed partial class UsernameListLookup<j> : FSharpFunc<FSharpOption<j>, FSharpAsync<Unit>> where j : IEnumerable<Tabbles_decl.phTabble> {
		/// <summary>
		/// Captures the users window and the list of usernames for a continuation that receives an
		/// optional sequence of phTabble values.
		/// </summary>
		[DebuggerNonUserCode]
		internal UsernameListLookup(TaggerLibCSharp.wndUsers w2, FSharpList<string> usernames) {
			this.w2 = w2;
			this.usernames = usernames;
		}

		public TaggerLibCSharp.wndUsers w2;
		public FSharpList<string> usernames;
	}

	[Serializable]
	internal sealed partial class BindOptionAsync<j> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> where j : IEnumerable<Tabbles_decl.phTabble> {
		/// <summary>
		/// The optional phTabble sequence is awaited first, and its value, Some or None, is then
		/// passed to binder.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<FSharpOption<j>> computation;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<FSharpOption<j>, FSharpAsync<Unit>> binder;
	}
}
