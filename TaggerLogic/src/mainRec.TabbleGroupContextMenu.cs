/*
 * Builds the F# function objects that drive a tag context menu and a panel reset as asynchronous
 * workflows. ContextMenuStepper gets a menu-filling function from the gFillTabbleContextMenu2
 * reference through MenuFillerRef. It applies that function to the user data, menu, aka entries,
 * menu kind, optional file panel and cleanup callback, then binds the resulting fill to
 * OpenContextMenu, so the menu is shown only after filling finishes. FocusNewTabbleStep focuses
 * the new-tabble button and then, through a delayed ClearSelectionStep, empties the panel's
 * selection, clears the preview side panel and continues with OpenFolderAsync. The remaining
 * classes turn F# callbacks into WPF routed-event delegates, run cleanup when a button is clicked,
 * and add or remove Closed handlers on a context menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class mainRec
{
	/// <summary>
	/// Holds a curried F# callback that takes a sender and then the event arguments, and exposes it
	/// as a two-argument method so it can be bound to a RoutedEventHandler delegate.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[System.Runtime.CompilerServices.SpecialName()]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	[Serializable()]
	internal sealed class RoutedEventBridge
	{
		/// <summary>
		/// The callback is applied on every event raised through the delegate built from this
		/// object.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

		public RoutedEventBridge(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			this.callback = callback;
		}

		/// <summary>
		/// WPF calls this with sender and args. InvokeFast passes both in one call: it applies them
		/// together when the callback supports two-argument application and otherwise applies them
		/// one at a time, with the same result either way.
		/// </summary>
		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
			Microsoft.FSharp.Core.FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Turns a curried sender-then-args callback into a RoutedEventHandler. Each call creates a new
	/// RoutedEventBridge, so two calls with the same callback give delegates that are not equal,
	/// and one of them cannot be used to unsubscribe the other.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class RoutedEventHandlerFactory4 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler> {
		public override RoutedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			return new RoutedEventHandler(new mainRec.RoutedEventBridge(callback).Invoke);
		}

		/// <summary>
		/// The function holds no state, so this one shared instance serves every conversion.
		/// </summary>
		internal static readonly RoutedEventHandlerFactory4 Instance = new RoutedEventHandlerFactory4();
	}

	/// <summary>
	/// Click handler that captures an optional button together with a cleanup callback so that one
	/// handler can deal with both.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[System.Runtime.CompilerServices.SpecialName()]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	[Serializable()]
	internal sealed class ButtonClickHandlerFactory {
		/// <summary>
		/// FSharpOption represents None as null, which is what the null check in Invoke relies on.
		/// </summary>
		public Microsoft.FSharp.Core.FSharpOption<Button> plac_target;

		/// <summary>
		/// Run on every click, before the button is looked at.
		/// </summary>
		public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode;

		public ButtonClickHandlerFactory(Microsoft.FSharp.Core.FSharpOption<Button> plac_target, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode) {
			this.plac_target = plac_target;
			this.cleanupCode = cleanupCode;
		}

		/// <summary>
		/// cleanupCode runs first and always. If plac_target is None, the method returns straight
		/// after cleanup and the button is not touched.
		/// </summary>
		internal void Invoke(object s, RoutedEventArgs ea) {
			cleanupCode.Invoke((Microsoft.FSharp.Core.Unit)null);
			if ((object)plac_target != null) {
			} else {
				return;
			}
			Microsoft.FSharp.Core.FSharpOption<Button> a = plac_target;
			// When a button is present it stops being the default button, so pressing Enter no
			// longer activates it.
			a.Value.IsDefault = false;
		}
	}

	/// <summary>
	/// Takes a ref cell holding an optional menu-filling function and returns the function obtained
	/// from it through MiscBeforeDb.callRef. That function takes, in order, user data, the items
	/// control to fill, aka entries, menu kind, an optional file panel and a cleanup callback, and
	/// yields an async computation.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class MenuFillerRef : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry>, Microsoft.FSharp.Core.FSharpFunc<Misc.tabble_menu_kind, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>>>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry>, Microsoft.FSharp.Core.FSharpFunc<Misc.tabble_menu_kind, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>> {
		public override Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry>, Microsoft.FSharp.Core.FSharpFunc<Misc.tabble_menu_kind, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> Invoke(Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry>, Microsoft.FSharp.Core.FSharpFunc<Misc.tabble_menu_kind, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>>> mf) {
			return MiscBeforeDb.callRef<Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry>, Microsoft.FSharp.Core.FSharpFunc<Misc.tabble_menu_kind, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>>(mf);
		}

		/// <summary>
		/// Stateless, so one shared instance is reused for every call.
		/// </summary>
		internal static readonly MenuFillerRef Instance = new MenuFillerRef();
	}

	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class OpenContextMenu : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
		public ContextMenu Menu;

		internal OpenContextMenu(ContextMenu menu) {
			this.Menu = menu;
		}

		/// <summary>
		/// Ignores its unit argument, opens the menu synchronously and returns an empty async that
		/// completes at once. Because it is used as the binder after a fill, the menu appears only
		/// once the fill has completed.
		/// </summary>
		public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg213) {
			Menu.IsOpen = true;
			return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Async body that runs computation and then passes its unit result to binder. MakeAsync wraps
	/// it in ContextMenuStepper.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class ShowContextMenuAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

		internal ShowContextMenuAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
			// AsyncPrimitives.Bind starts computation in the given activation context. On success
			// it invokes binder and continues with the async that binder returns; if computation
			// throws or is cancelled, binder is never called.
			return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Prepares a context menu and opens it once it has been filled. It captures every argument the
	/// menu filler needs, plus the menu itself.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class ContextMenuStepper : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
		public FSharpList<Misc.AkaEntry> akas;

		public Misc.tabble_menu_kind MenuKind;

		public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;

		public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode;

		public Tabbles_decl.userData uid;

		public ContextMenu Menu;

		internal ContextMenuStepper(Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind menuKind, Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel> filePanel, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode, Tabbles_decl.userData uid, ContextMenu menu) {
			this.akas = akas;
			this.MenuKind = menuKind;
			this.FilePanel = filePanel;
			this.cleanupCode = cleanupCode;
			this.uid = uid;
			this.Menu = menu;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			// With StaysOpen false, WPF closes the menu on its own when the user clicks outside
			// it.
			Menu.StaysOpen = false;
			// The filler is read from the gFillTabbleContextMenu2 reference each time this step
			// runs, so whatever function is stored there at that moment is the one used.
			FSharpFunc<Tabbles_decl.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>> fillMenu = MenuFillerRef.Instance.Invoke(mainRec.gFillTabbleContextMenu2);
			// InvokeFast supplies the first five arguments in one call and the cleanup callback is
			// applied separately. Menu is passed as the ItemsControl to fill. The result is an
			// async value that runs only as part of the workflow built below.
			FSharpAsync<Unit> fill = FSharpFunc<Tabbles_decl.userData, ItemsControl>.InvokeFast<FSharpList<Misc.AkaEntry>, Misc.tabble_menu_kind, FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>(fillMenu, uid, Menu, akas, MenuKind, FilePanel).Invoke(cleanupCode);
			FSharpFunc<Unit, FSharpAsync<Unit>> open = new mainRec.OpenContextMenu(Menu);
			// Binds fill, then open. For example, if the fill throws, OpenContextMenu is never
			// invoked and the menu stays closed.
			return AsyncPrimitives.MakeAsync<Unit>(new mainRec.ShowContextMenuAsync(fill, open));
		}
	}

	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed partial class DeferredAsyncStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
	}

	internal sealed partial class AsyncBindStep3 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
		/// <summary>
		/// Stores the first computation and the binder that continues after it.
		/// </summary>
		internal AsyncBindStep3(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
			this.computation = computation;
			this.binder = binder;
		}

		public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
			// The same bind as in ShowContextMenuAsync: run computation, then call binder with its
			// unit result and run the async that binder returns.
			return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Clears the panel's selection and preview, then continues with OpenFolderAsync using the
	/// captured target, origin, panel, highlight option, filter reset, user data and element data.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class ClearSelectionStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
		public Tabbles_decl.phTabble Target;

		public Tabbles_decl.TabOrigin GroundFloor;

		public TaggerLibCSharp.wnd_file_panel FilePanel;

		public FSharpOption<Misc.ctToHighlight> ctToHighlight;

		public Misc.reset_file_filter ResetFilter;

		public Tabbles_decl.userData uid;

		public Tabbles_decl.initTabbleElementData ElementData;

		internal ClearSelectionStep(Tabbles_decl.phTabble target, Tabbles_decl.TabOrigin groundFloor, TaggerLibCSharp.wnd_file_panel filePanel, Microsoft.FSharp.Core.FSharpOption<Misc.ctToHighlight> ctToHighlight, Misc.reset_file_filter resetFilter, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData elementData) {
			this.Target = target;
			this.GroundFloor = groundFloor;
			this.FilePanel = filePanel;
			this.ctToHighlight = ctToHighlight;
			this.ResetFilter = resetFilter;
			this.uid = uid;
			this.ElementData = elementData;
		}

		public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
			// The selection is emptied synchronously as soon as Invoke runs, before any of the
			// async work below starts.
			FilePanel.selected_cts = Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
			// This only builds the preview-clearing computation; it runs when the bound workflow
			// is started.
			Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> a = Misc0.clearPreviewSidePanel(FilePanel);
			// Continuation that receives the unit result of clearing the preview; all seven
			// captured values are passed through unchanged.
			Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> b = new mainRec.OpenFolderAsync(Target, GroundFloor, FilePanel, ctToHighlight, ResetFilter, uid, ElementData);
			// The order is: clear the preview first, then run OpenFolderAsync. A failure while
			// clearing skips the folder step.
			return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.AsyncBindStep3(a, b));
		}
	}

	/// <summary>
	/// Binder that ignores its unit input and continues with a computation built in advance.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class ReturnComputation4 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

		internal ReturnComputation4(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) {
			this.computation2 = computation2;
		}

		public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
			// Returns the same stored computation on every call instead of building a new one.
			return computation2;
		}
	}

	/// <summary>
	/// Runs two unit-valued steps in order: computation1 runs, then part2 is invoked with its
	/// result and the async it returns is run.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class AsyncSequence : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

		internal AsyncSequence(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2) {
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
			// If computation1 fails or is cancelled, part2 is never invoked.
			return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
		}
	}

	/// <summary>
	/// Moves keyboard focus to the panel's new-tabble button, then runs the selection-clearing and
	/// folder-opening steps in order.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class FocusNewTabbleStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
		public Tabbles_decl.phTabble Target;

		public Tabbles_decl.TabOrigin GroundFloor;

		public bool save_undo_info;

		public TaggerLibCSharp.wnd_file_panel FilePanel;

		public FSharpOption<Misc.ctToHighlight> ctToHighlight;

		public Misc.reset_file_filter ResetFilter;

		public Tabbles_decl.userData uid;

		public Tabbles_decl.initTabbleElementData ElementData;

		internal FocusNewTabbleStep(Tabbles_decl.phTabble target, Tabbles_decl.TabOrigin groundFloor, bool save_undo_info, TaggerLibCSharp.wnd_file_panel filePanel, Microsoft.FSharp.Core.FSharpOption<Misc.ctToHighlight> ctToHighlight, Misc.reset_file_filter resetFilter, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData elementData) {
			this.Target = target;
			this.GroundFloor = groundFloor;
			this.save_undo_info = save_undo_info;
			this.FilePanel = filePanel;
			this.ctToHighlight = ctToHighlight;
			this.ResetFilter = resetFilter;
			this.uid = uid;
			this.ElementData = elementData;
		}

		public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
			// Focus is applied at once, when Invoke runs, not when the returned async is later
			// started.
			bool a = FilePanel.btnNewTabble.Focus();
			Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> e;
			if (save_undo_info) {
				e = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			} else {
				e = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// b completes immediately with unit and only serves as the first half of the sequence
			// below.
			Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> b = e;
			// Delay wraps ClearSelectionStep so that its Invoke, which clears selected_cts right
			// away, runs only when the sequence reaches this step. Without Delay, the selection
			// would be cleared while this method is still building the workflow.
			Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> c = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainRec.ClearSelectionStep(Target, GroundFloor, FilePanel, ctToHighlight, ResetFilter, uid, ElementData));
			Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> d = new mainRec.ReturnComputation4(c);
			// Runs b, then continues through ReturnComputation4 with c. The full order is: focus
			// the button (already done), clear the selection, clear the preview, open the folder.
			return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainRec.AsyncSequence(b, d));
		}
	}

	/// <summary>
	/// Subscribes a given handler to the menu's Closed event and returns null, which is the unit
	/// value.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class AddClosedHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit> {
		public ContextMenu Menu;

		internal AddClosedHandler(ContextMenu menu) {
			this.Menu = menu;
		}

		public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate) {
			// Each call adds another subscription, so adding the same delegate twice makes it run
			// twice on every close.
			Menu.Closed += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// The counterpart of AddClosedHandler: removes a handler from the menu's Closed event.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	[Serializable()]
	internal sealed class RemoveClosedHandler : Microsoft.FSharp.Core.FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit> {
		public ContextMenu Menu;

		internal RemoveClosedHandler(ContextMenu menu) {
			this.Menu = menu;
		}

		public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate) {
			// Removal matches by delegate equality, so this must receive the same
			// RoutedEventHandler that was added, or one equal to it. A fresh delegate built by
			// RoutedEventHandlerFactory4 for the same callback removes nothing.
			Menu.Closed -= eventDelegate;
			return null;
		}
	}

}
