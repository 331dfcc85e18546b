/*
 * Resets a file panel's search area and then starts its jump list through a chain of F# async
 * steps. ResetSearchPanel hides the start-search control, clears the viewing label, wires the
 * panel's event handlers, clears the preview side panel and then continues with JumpListStartup.
 * JumpListStartup runs the jump-list setup under crash reporting and then continues with
 * AfterCrashCheck. AfterCrashCheck reads a Visibility and shows the panel. The two Bind wrappers
 * pass each step's result to the next, so these steps run in order and only once the returned
 * async is started.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static TaggerLibCSharp.Resource1;
using static Tabbles_decl;
using static Misc;
using static Misc0;
/// <summary>
/// mainSplit3
/// </summary>
public static partial class mainSplit3
{
	internal sealed partial class AfterCrashCheck : FSharpFunc<successOrFailure, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Ignores the successOrFailure outcome, so the panel is shown whether or not the jump-list
		/// step succeeded. The Visibility comes from critSec over OneClickPopupVisibility and is
		/// handed to ShowPanelAsync with the panel, user data and default text.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(successOrFailure _arg4)
		{
			FSharpAsync<Visibility> async = critSec(OneClickPopupVisibility.Instance);
			FSharpFunc<Visibility, FSharpAsync<Unit>> part = new ShowPanelAsync(filePanel, uid, defText);
			return AsyncPrimitives.MakeAsync(new BindVisibility(async, part));
		}
	}

	/// <summary>
	/// Bind step for an async that yields successOrFailure: Invoke passes the activation context,
	/// the computation and the binder to AsyncPrimitives.Bind, so the binder gets the computation's
	/// result only after the computation finishes.
	/// </summary>
	[Serializable]
	internal sealed class BindCrashResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<successOrFailure> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<successOrFailure, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindCrashResult(FSharpAsync<successOrFailure> computation, FSharpFunc<successOrFailure, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Second link of the chain. It carries the panel, user data and default text forward to
	/// AfterCrashCheck.
	/// </summary>
	[Serializable]
	internal sealed class JumpListStartup : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel FilePanel;

		public userData uid;

		public string defText;

		[DebuggerNonUserCode]
		internal JumpListStartup(wnd_file_panel FilePanel, userData uid, string defText)
		{
			this.FilePanel = FilePanel;
			this.uid = uid;
			this.defText = defText;
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg1)
		{
			ucStartNewSearch2 searchControl = FilePanel.UcStartNewSearch;
			// Each Invoke adds one more left-button-down handler to the search control; it never
			// removes one.
			Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new MouseLeftButtonDownSubscriber(searchControl), new MouseLeftButtonDownUnsubscriber(searchControl), MouseButtonHandlerFactory2.Instance).AddHandler(new MouseButtonEventHandler(new PanelClickHandler(FilePanel, uid).Invoke));
			// The jump-list setup runs inside ifCrashSendCrashReportAndStayAlive under the given
			// tag string. Its successOrFailure result is the value bound to AfterCrashCheck.
			FSharpAsync<successOrFailure> async = ifCrashSendCrashReportAndStayAlive("jumplist-d9jd9ej9", DelayedJumpListSetup.Instance);
			FSharpFunc<successOrFailure, FSharpAsync<Unit>> part = new AfterCrashCheck(FilePanel, uid, defText);
			return AsyncPrimitives.MakeAsync(new BindCrashResult(async, part));
		}
	}

	/// <summary>
	/// Same Bind wrapper as BindCrashResult, but for a step that yields Unit.
	/// </summary>
	[Serializable]
	internal sealed class ChainedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal ChainedUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class ResetSearchPanel : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel FilePanel;

		public userData uid;

		[DebuggerNonUserCode]
		internal ResetSearchPanel(wnd_file_panel FilePanel, userData uid)
		{
			this.FilePanel = FilePanel;
			this.uid = uid;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Hides the start-search control and empties the label's inlines before the handlers
			// are attached.
			FilePanel.UcStartNewSearch.Visibility = Visibility.Collapsed;
			FilePanel.lbl_what_files_you_are_viewing.Inlines.Clear();
			TabControl tabControl = FilePanel.tabControlAllTabblesOrCombinable;
			Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<SelectionChangedEventHandler, SelectionChangedEventArgs>(new SelectionChangedSubscriber(tabControl), new SelectionChangedUnsubscriber(tabControl), SelectionChangedHandlerFactory.Instance).AddHandler(new SelectionChangedEventHandler(new SearchPanelSelectionHandler(FilePanel).Invoke));
			TextBox searchBox = FilePanel.txt_search;
			Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new GotFocusSubscriber(searchBox), new GotFocusUnsubscriber(searchBox), RoutedEventHandlerFactory3.Instance).AddHandler(new RoutedEventHandler(new ShowSearchOptionHandler(FilePanel).Invoke));
			// This one string serves as the text passed to SearchTextChangedHandler and as the
			// defText sent down to JumpListStartup and AfterCrashCheck.
			string text = sd(search_tabbles_2);
			searchBox = FilePanel.txt_search;
			Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new TextChangedSubscriber(searchBox), new TextChangedUnsubscriber(searchBox), TextChangedHandlerFactory.Instance).AddHandler(new TextChangedEventHandler(new SearchTextChangedHandler(FilePanel, text).Invoke));
			// The preview side panel is cleared first, and only when that async finishes does
			// JumpListStartup run.
			FSharpAsync<Unit> async = clearPreviewSidePanel(FilePanel);
			FSharpFunc<Unit, FSharpAsync<Unit>> part = new JumpListStartup(FilePanel, uid, text);
			return AsyncPrimitives.MakeAsync(new ChainedUnitAsync(async, part));
		}
	}
}
