/*
 * Builds tabble controls asynchronously, filters active tabbles, and wires WPF event handlers for
 * a file panel's search UI, all as F# function objects. TabbleInitAsync delays
 * CreateTabbleControlAsync and binds its result to TabbleInitContinuation, which runs
 * uiInitOrUpdateTabbleElement and then hands the control to AttachDragAndClickHandlers.
 * IsNonRootTabble, IsWorkspaceOnlyFilter and SpecialTabbleFilter classify an active tabble by the
 * kind of its CurrentTab and by the tags stored in userData. The rest come in matching groups per
 * event: a subscriber and unsubscriber that add or remove a delegate on one captured control, a
 * factory and adapter that turn a curried F# callback into that delegate, and handlers that act on
 * the file panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Data.Linq;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using Xceed.Wpf.Toolkit;



public static partial class mainSplit3 {

	/// <summary>
	/// Second stage of the tabble pipeline: given the control made by the first stage, it runs the
	/// UI init or update on it and then passes the boolean outcome, together with the same control,
	/// to AttachDragAndClickHandlers.
	/// </summary>
	[Serializable]
	internal sealed class TabbleInitContinuation : FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<TaggerLibCSharp.TabbleControl>> {
		/// <summary>
		/// These seven fields hold the values that TabbleInitAsync passes in, unchanged, and are
		/// forwarded as they are to uiInitOrUpdateTabbleElement.
		/// </summary>
		public Tabbles_decl.phTabble Tabble;
		public Tabbles_decl.labParentsForMoving labParent;
		public Tabbles_decl.what_canvas_to_put_tabble_into TargetCanvas;
		public bool selected;
		public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
		public Tabbles_decl.userData uid;
		public Tabbles_decl.initTabbleElementData InitData;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal TabbleInitContinuation(Tabbles_decl.phTabble ak2, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, bool selected, Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat) {
			this.Tabble = ak2;
			this.labParent = labParent;
			this.TargetCanvas = wctpti;
			this.selected = selected;
			this.FilePanel = mfp;
			this.uid = uid;
			this.InitData = dat;
		}
		
		public override FSharpAsync<TaggerLibCSharp.TabbleControl> Invoke(TaggerLibCSharp.TabbleControl t) {
			// Only an async is built here; the init or update does not run until the returned
			// async is started.
			FSharpAsync<bool> a = mainRec.uiInitOrUpdateTabbleElement<FSharpOption<object>>(t, this.Tabble, this.labParent, this.TargetCanvas, this.selected, this.FilePanel, null, this.uid, this.InitData);
			// The continuation captures t, so whatever AttachDragAndClickHandlers does after the
			// update works on the same control this stage received.
			FSharpFunc<bool, FSharpAsync<TaggerLibCSharp.TabbleControl>> b = new mainSplit3.AttachDragAndClickHandlers(this.FilePanel, this.uid, t);
			// BindTabbleControl joins the update with its continuation into the async that this
			// stage returns, so a caller sees a single computation that yields a TabbleControl.
			return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<TaggerLibCSharp.TabbleControl>(new mainSplit3.BindTabbleControl(a, b));
		}
	}

	/// <summary>
	/// Async body used with MakeAsync: when the async is started with an activation context, it
	/// runs computation and feeds its result to binder, like let! in an F# async block.
	/// </summary>
	[Serializable]
	internal sealed class BindAsyncContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<TaggerLibCSharp.TabbleControl>, Microsoft.FSharp.Control.AsyncReturn> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<TaggerLibCSharp.TabbleControl> computation;
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<TaggerLibCSharp.TabbleControl>> binder;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal BindAsyncContinuation(FSharpAsync<TaggerLibCSharp.TabbleControl> computation, FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<TaggerLibCSharp.TabbleControl>> binder) {
			this.computation = computation;
			this.binder = binder;
		}
		
		public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<TaggerLibCSharp.TabbleControl> ctxt) {
			// Under F# async rules, an exception or cancellation in computation goes through ctxt,
			// and binder is then not called.
			return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<TaggerLibCSharp.TabbleControl, TaggerLibCSharp.TabbleControl>(ctxt, this.computation, this.binder);
		}
	}

	/// <summary>
	/// Entry point of the tabble pipeline: invoked with unit, it returns a cold async that first
	/// creates the control and then initialises it through TabbleInitContinuation.
	/// </summary>
	[Serializable]
	internal sealed class TabbleInitAsync : FSharpFunc<Unit, FSharpAsync<TaggerLibCSharp.TabbleControl>> {
		public Tabbles_decl.phTabble Tabble;
		public Tabbles_decl.labParentsForMoving labParent;
		public Tabbles_decl.what_canvas_to_put_tabble_into TargetCanvas;
		public bool selected;
		public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
		public Tabbles_decl.userData uid;
		public Tabbles_decl.initTabbleElementData InitData;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal TabbleInitAsync(Tabbles_decl.phTabble ak2, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, bool selected, Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat) {
			this.Tabble = ak2;
			this.labParent = labParent;
			this.TargetCanvas = wctpti;
			this.selected = selected;
			this.FilePanel = mfp;
			this.uid = uid;
			this.InitData = dat;
		}
		
		/// <summary>
		/// Each call builds a new pipeline from the captured fields; several calls give independent
		/// asyncs that create separate controls.
		/// </summary>
		public override FSharpAsync<TaggerLibCSharp.TabbleControl> Invoke(Unit unitVar) {
			// Delay keeps CreateTabbleControlAsync from running when the async is built. Only this first stage is
			// wrapped by tryFinallyDisp; the update in TabbleInitContinuation runs outside that
			// wrapper.
			FSharpAsync<TaggerLibCSharp.TabbleControl> a = Misc0.tryFinallyDisp<TaggerLibCSharp.TabbleControl>(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TaggerLibCSharp.TabbleControl>(new mainSplit3.CreateTabbleControlAsync(this.Tabble, this.TargetCanvas, this.selected, this.uid, this.InitData)));
			// labParent and FilePanel reach only the second stage; CreateTabbleControlAsync is built without them.
			FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<TaggerLibCSharp.TabbleControl>> b = new mainSplit3.TabbleInitContinuation(this.Tabble, this.labParent, this.TargetCanvas, this.selected, this.FilePanel, this.uid, this.InitData);
			// Nothing has run yet at this point; creation starts only when the returned async is
			// started.
			return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<TaggerLibCSharp.TabbleControl>(new mainSplit3.BindAsyncContinuation(a, b));
		}
	}

	/// <summary>
	/// Predicate over active tabbles that is true for folders, URL sets and tags other than the
	/// user's workspace, computer and favorites tags. PhysicalWhereCase tabbles and any other set
	/// kind give false.
	/// </summary>
	[Serializable]
	internal sealed class IsNonRootTabble : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
		public Tabbles_decl.userData UserData;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal IsNonRootTabble(Tabbles_decl.userData ud) {
			this.UserData = ud;
		}
		
		public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
			// Only the current tab of the active tabble is examined; the rest of the tabble's data
			// is ignored.
			Tabbles_decl.phTabble a = at.atdAt.CurrentTab;
			if (a is Tabbles_decl.phTabble.PhysicalSetCase) {
				var t2 = (Tabbles_decl.phTabble.PhysicalSetCase)a;
				switch (t2.Item.Tag) {
				case Tabbles_decl.physicalTabbleSet.Tags.PtsTag:
					Tabbles_decl.phTag tag = ((Tabbles_decl.physicalTabbleSet.PtsTag)t2.Item).Item;
					// GenericEqualityComparer compares F# values structurally, so a tag equal in
					// value to the workspace tag is excluded even if it is a different instance.
					if (tag.Equals(this.UserData.udWorkspaceTag, LanguagePrimitives.GenericEqualityComparer)) { return false; }
					if (tag.Equals(this.UserData.udComputerTag, LanguagePrimitives.GenericEqualityComparer)) { return false; }
					if (tag.Equals(this.UserData.udFavoritesTag, LanguagePrimitives.GenericEqualityComparer)) { return false; }
					return true;
				case Tabbles_decl.physicalTabbleSet.Tags.PtsFolder:
				case Tabbles_decl.physicalTabbleSet.Tags.PtsIsUrl:
					return true;
				// Set kinds other than tag, folder and URL land here and are treated as not
				// matching.
				default:
					return false;
				}
			}
			// Non-set tabbles, such as PhysicalWhereCase, never match.
			return false;
		}
	}

	/// <summary>
	/// Closure-style class with a plain internal Invoke rather than an FSharpFunc subclass. Its
	/// Invoke is true for PhysicalWhereCase tabbles and for the workspace tag, and false otherwise.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class IsWorkspaceOnlyFilter {
		public Tabbles_decl.userData UserData;
		
		public IsWorkspaceOnlyFilter(Tabbles_decl.userData ud) {
			this.UserData = ud;
		}
		
		internal bool Invoke(Tabbles_decl.activeTabbleAndData at) {
			Tabbles_decl.phTabble a = at.atdAt.CurrentTab;
			// A where-tabble passes without any of the tag checks below.
			if (a is Tabbles_decl.phTabble.PhysicalWhereCase) {
				return true;
			}
			// Precondition: every tabble that is not PhysicalWhereCase must be PhysicalSetCase, or
			// this cast throws InvalidCastException.
			var t1 = (Tabbles_decl.phTabble.PhysicalSetCase)a;
			if (t1.Item.Tag != Tabbles_decl.physicalTabbleSet.Tags.PtsTag) { return false; }
			Tabbles_decl.phTag tag = ((Tabbles_decl.physicalTabbleSet.PtsTag)t1.Item).Item;
			if (tag.Equals(this.UserData.udWorkspaceTag, LanguagePrimitives.GenericEqualityComparer)) { return true; }
			// The computer and favorites checks return the same false as the fall-through below,
			// so among tags only the workspace tag yields true.
			if (tag.Equals(this.UserData.udComputerTag, LanguagePrimitives.GenericEqualityComparer)) { return false; }
			if (tag.Equals(this.UserData.udFavoritesTag, LanguagePrimitives.GenericEqualityComparer)) { return false; }
			return false;
		}
	}

	/// <summary>
	/// Stateless predicate shared through Instance. It is true only for a set tabble whose union
	/// case tag is 3, and false for every other tabble.
	/// </summary>
	[Serializable]
	internal sealed class SpecialTabbleFilter : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
		internal static readonly mainSplit3.SpecialTabbleFilter Instance = new mainSplit3.SpecialTabbleFilter();
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal SpecialTabbleFilter() {
		}
		
		public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
			bool b;
			Tabbles_decl.phTabble a = at.atdAt.CurrentTab;
			if (a is Tabbles_decl.phTabble.PhysicalSetCase) {
				var t1 = (Tabbles_decl.phTabble.PhysicalSetCase)a;
				// The raw integer case tag is compared here instead of a named Tags constant; any
				// change to the case order of physicalTabbleSet would change which kind matches.
				if (t1.Item.Tag == 3) {
					b = true;
				} else { b = false; }
			} else { b = false; }
			return b;
		}
	}

	/// <summary>
	/// Adds a given SelectionChanged delegate to the captured TabControl. Removing it later through
	/// SelectionChangedUnsubscriber works only with that same delegate instance, since .NET removes
	/// handlers by delegate equality.
	/// </summary>
	[Serializable]
	internal sealed class SelectionChangedSubscriber : FSharpFunc<SelectionChangedEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TabControl eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal SelectionChangedSubscriber(System.Windows.Controls.TabControl eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Controls.SelectionChangedEventHandler eventDelegate) {
			this.eventTarget.SelectionChanged += eventDelegate;
			// Null is how F# represents unit, so this is the normal return.
			return null;
		}
	}

	/// <summary>
	/// Removes the given delegate from the captured TabControl; if that delegate is not currently
	/// attached, the -= is a no-op.
	/// </summary>
	[Serializable]
	internal sealed class SelectionChangedUnsubscriber : FSharpFunc<SelectionChangedEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TabControl eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal SelectionChangedUnsubscriber(System.Windows.Controls.TabControl eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Controls.SelectionChangedEventHandler eventDelegate) {
			this.eventTarget.SelectionChanged -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Holds a curried F# callback of sender and event args. Invoke supplies both in one call
	/// through InvokeFast, so it can serve as the target of a SelectionChangedEventHandler.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class SelectionChangedHandlerAdapter {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<SelectionChangedEventArgs, Unit>> callback;
		
		public SelectionChangedHandlerAdapter(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.SelectionChangedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			this.callback = callback;
		}
		
		internal void Invoke(object delegateArg0, System.Windows.Controls.SelectionChangedEventArgs delegateArg1) {
			FSharpFunc<object, SelectionChangedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Turns a curried callback into a SelectionChangedEventHandler. Each call wraps a new adapter,
	/// so two calls with the same callback give delegates that are not equal; to unsubscribe, keep
	/// and pass the exact delegate this returned.
	/// </summary>
	[Serializable]
	internal sealed class SelectionChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<SelectionChangedEventArgs, Unit>>, SelectionChangedEventHandler> {
		internal static readonly mainSplit3.SelectionChangedHandlerFactory Instance = new mainSplit3.SelectionChangedHandlerFactory();
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal SelectionChangedHandlerFactory() {
		}
		
		public override System.Windows.Controls.SelectionChangedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.SelectionChangedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			return new SelectionChangedEventHandler(new mainSplit3.SelectionChangedHandlerAdapter(callback).Invoke);
		}
	}

	/// <summary>
	/// Selection-change reaction for a file panel: it refreshes how tabbles look in the side tree.
	/// The sender and args are ignored.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class SearchPanelSelectionHandler {
		public TaggerLibCSharp.wnd_file_panel FilePanel;
		
		public SearchPanelSelectionHandler(TaggerLibCSharp.wnd_file_panel fp) {
			this.FilePanel = fp;
		}
		
		internal void Invoke(object s, System.Windows.Controls.SelectionChangedEventArgs ea) {
			// A null SuggestedTabbles makes the handler return without refreshing; the empty
			// branch lets any other value go on to the refresh.
			if (this.FilePanel.SuggestedTabbles != null) { } else { return; }
			MiscAfterDb2.aggiornaAspettoDeiTabbleNelSideTreeInBaseAllaSituazione(this.FilePanel);
		}
	}

	/// <summary>
	/// Adds a GotFocus delegate to the captured TextBox; use GotFocusUnsubscriber with the same
	/// delegate instance to detach it.
	/// </summary>
	[Serializable]
	internal sealed class GotFocusSubscriber : FSharpFunc<RoutedEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal GotFocusSubscriber(System.Windows.Controls.TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
			this.eventTarget.GotFocus += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Detaches a GotFocus delegate from the captured TextBox; removal matches by delegate
	/// equality.
	/// </summary>
	[Serializable]
	internal sealed class GotFocusUnsubscriber : FSharpFunc<RoutedEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal GotFocusUnsubscriber(System.Windows.Controls.TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
			this.eventTarget.GotFocus -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Wraps a curried F# callback so it can be the target of a RoutedEventHandler; Invoke passes
	/// sender and args together through InvokeFast.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class RoutedEventHandlerAdapter2 {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
		
		public RoutedEventHandlerAdapter2(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			this.callback = callback;
		}
		
		internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1) {
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Shared, stateless factory from a curried callback to a RoutedEventHandler; each call makes a
	/// new adapter and therefore a delegate that is not equal to earlier ones.
	/// </summary>
	[Serializable]
	internal sealed class RoutedEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
		internal static readonly mainSplit3.RoutedEventHandlerFactory3 Instance = new mainSplit3.RoutedEventHandlerFactory3();
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal RoutedEventHandlerFactory3() {
		}
		
		public override System.Windows.RoutedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			return new RoutedEventHandler(new mainSplit3.RoutedEventHandlerAdapter2(callback).Invoke);
		}
	}

	/// <summary>
	/// Routed-event reaction that opens the search option panel of the captured file panel,
	/// whatever the sender and args are.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class ShowSearchOptionHandler {
		public TaggerLibCSharp.wnd_file_panel FilePanel;
		
		public ShowSearchOptionHandler(TaggerLibCSharp.wnd_file_panel fp) {
			this.FilePanel = fp;
		}
		
		internal void Invoke(object s, System.Windows.RoutedEventArgs ea) {
			mainSplit3.showSearchOptionPanel(this.FilePanel);
		}
	}

	/// <summary>
	/// Adds a TextChanged delegate to the captured TextBox; it pairs with TextChangedUnsubscriber,
	/// which needs the same delegate instance.
	/// </summary>
	[Serializable]
	internal sealed class TextChangedSubscriber : FSharpFunc<TextChangedEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal TextChangedSubscriber(System.Windows.Controls.TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Controls.TextChangedEventHandler eventDelegate) {
			this.eventTarget.TextChanged += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Detaches a TextChanged delegate from the captured TextBox; an unknown delegate is ignored.
	/// </summary>
	[Serializable]
	internal sealed class TextChangedUnsubscriber : FSharpFunc<TextChangedEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBox eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal TextChangedUnsubscriber(System.Windows.Controls.TextBox eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Controls.TextChangedEventHandler eventDelegate) {
			this.eventTarget.TextChanged -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Adapter that lets a curried F# callback serve as the target of a TextChangedEventHandler.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class TextChangedHandlerAdapter {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;
		
		public TextChangedHandlerAdapter(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.TextChangedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			this.callback = callback;
		}
		
		internal void Invoke(object delegateArg0, System.Windows.Controls.TextChangedEventArgs delegateArg1) {
			FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Shared factory from a curried callback to a TextChangedEventHandler; each result is a
	/// distinct delegate.
	/// </summary>
	[Serializable]
	internal sealed class TextChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler> {
		internal static readonly mainSplit3.TextChangedHandlerFactory Instance = new mainSplit3.TextChangedHandlerFactory();
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal TextChangedHandlerFactory() {
		}
		
		public override System.Windows.Controls.TextChangedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.TextChangedEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			return new TextChangedEventHandler(new mainSplit3.TextChangedHandlerAdapter(callback).Invoke);
		}
	}

	/// <summary>
	/// Text-change reaction for the search box: it opens the search option panel once the user has
	/// typed real text.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class SearchTextChangedHandler {
		public TaggerLibCSharp.wnd_file_panel FilePanel;
		/// <summary>
		/// Placeholder text; while the search box shows only this text, the option panel stays
		/// closed.
		/// </summary>
		public string defText;
		
		public SearchTextChangedHandler(TaggerLibCSharp.wnd_file_panel fp, string defText) {
			this.FilePanel = fp;
			this.defText = defText;
		}
		
		internal void Invoke(object s, System.Windows.Controls.TextChangedEventArgs ea) {
			// All three conditions must hold. If the global gDisableSearchOptionsPanel flag is
			// set, nothing opens. Text of "   " trims to "" and is skipped. Text equal to defText
			// after trimming is skipped too; a defText with leading or trailing spaces can never
			// match the trimmed text, so it would not block the panel.
			if (!Misc.gDisableSearchOptionsPanel.contents && !string.Equals(this.FilePanel.txt_search.Text.Trim(), "") && !string.Equals(this.FilePanel.txt_search.Text.Trim(), this.defText)) {
				mainSplit3.showSearchOptionPanel(this.FilePanel);
				return;
			}
		}
	}

	/// <summary>
	/// Adds a left-button-down delegate to the captured ucStartNewSearch2 control; it pairs with
	/// MouseLeftButtonDownUnsubscriber, which needs the same delegate.
	/// </summary>
	[Serializable]
	internal sealed class MouseLeftButtonDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TaggerLibCSharp.ucStartNewSearch2 eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal MouseLeftButtonDownSubscriber(TaggerLibCSharp.ucStartNewSearch2 eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate) {
			this.eventTarget.MouseLeftButtonDown += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removes a left-button-down delegate from the captured ucStartNewSearch2 control; removal
	/// matches by delegate equality.
	/// </summary>
	[Serializable]
	internal sealed class MouseLeftButtonDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit> {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TaggerLibCSharp.ucStartNewSearch2 eventTarget;
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal MouseLeftButtonDownUnsubscriber(TaggerLibCSharp.ucStartNewSearch2 eventTarget) {
			this.eventTarget = eventTarget;
		}
		
		public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate) {
			this.eventTarget.MouseLeftButtonDown -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Adapter that lets a curried F# callback serve as the target of a MouseButtonEventHandler;
	/// sender and args go in one InvokeFast call.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class MouseButtonHandlerAdapter2 {
		[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
		
		public MouseButtonHandlerAdapter2(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			this.callback = callback;
		}
		
		internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1) {
			FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Shared factory from a curried callback to a MouseButtonEventHandler; keep the returned
	/// delegate if it must be removed later, because each call makes a new one.
	/// </summary>
	[Serializable]
	internal sealed class MouseButtonHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
		internal static readonly mainSplit3.MouseButtonHandlerFactory2 Instance = new mainSplit3.MouseButtonHandlerFactory2();
		
		[System.Diagnostics.DebuggerNonUserCode]
		internal MouseButtonHandlerFactory2() {
		}
		
		public override System.Windows.Input.MouseButtonEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
			return new MouseButtonEventHandler(new mainSplit3.MouseButtonHandlerAdapter2(callback).Invoke);
		}
	}

}
