/*
 * Builds and wires the quick tabble-picking dialog, used either for rule tags or for creating
 * tabbles for other users. It also supplies small F# async steps for the Outlook integration:
 * logging tag-email outcomes and moving an email entry's command line in the database. The dialog
 * invoker stores its collaborators when constructed, and Invoke creates a window and attaches
 * handlers that share the window, selector and result references. The entry move runs
 * EntryIdChangeDelay, then EntryIdChangeAsync, which awaits Tabbles_decl.bg() before
 * MoveGenericEntryOp calls moveGeneric. The remaining bind classes each run one computation and
 * hand its result to a binder.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using static dbFunctionsWithTransactions;
using static Misc;
using static Tabbles_decl;

public static partial class MiscAfterDb2
{
	internal sealed partial class QuickOpenDialogInvoker<a, b, c, d> : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>
	{
		/// <summary>
		/// Only stores collaborators; nothing is built here, and each later Invoke call builds a
		/// fresh window, so one instance can open the dialog repeatedly.
		/// </summary>
		[DebuggerNonUserCode]
		internal QuickOpenDialogInvoker(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurposeWindowType purpose, FSharpFunc<compact_sort, FSharpFunc<c, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat, FSharpRef<Size> size_quick_open, Window parent, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick, FSharpFunc<a, FSharpFunc<b, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<d>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2, FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<c, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly, c uid)
		{
			this.quickFillTreeBg = quickFillTreeBg;
			this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
			this.purpose = purpose;
			this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
			this.size_quick_open = size_quick_open;
			this.parent = parent;
			this.initComboArrangeQuick = initComboArrangeQuick;
			this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
			this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
			this.openTabbleContextMenu2 = openTabbleContextMenu2;
			this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
			this.uid = uid;
		}

		/// <summary>
		/// Window construction and handler wiring happen synchronously when Invoke is called, not
		/// when the returned async starts, and WPF objects belong to the thread that created them,
		/// so Invoke must run on the UI thread. The returned async first runs any flat-order
		/// preparation, then shows the dialog through QuickDialogRebuildClosure, yielding an
		/// optional list of phTabble.
		/// </summary>
		public override FSharpAsync<FSharpOption<FSharpList<phTabble>>> Invoke(Unit unitVar)
		{
			// Both refs hold the same window object under different types: selectorWindow reaches
			// the ts selector control, window the plain Window members. The handlers below capture
			// these refs, so both must be filled before any handler is attached.
			FSharpRef<windowWithTabbleSelector> selectorWindow = new FSharpRef<windowWithTabbleSelector>(null);
			FSharpRef<Window> window = new FSharpRef<Window>(null);
			// Tag 1 selects the rule-tag picker and any other tag the other-users window; the same
			// test below picks the typing kind, keeping window and kind paired.
			if (purpose.Tag != 1)
			{
				wndCreateOrDeleteTabblesForOtherUsers otherUsersWindow = new wndCreateOrDeleteTabblesForOtherUsers();
				selectorWindow.contents = otherUsersWindow;
				window.contents = otherUsersWindow;
			}
			else
			{
				wndPickTagsForRule ruleWindow = new wndPickTagsForRule();
				selectorWindow.contents = ruleWindow;
				window.contents = ruleWindow;
			}
			// Starts at the remembered size; the size-changed handler attached next receives the
			// same size_quick_open ref.
			window.contents.Width = size_quick_open.contents.Width;
			window.contents.Height = size_quick_open.contents.Height;
			selectorWindow.contents.ts.lbl_btn_ok.Text = sd(Resource1.open_);
			RuntimeHelpers.CreateEvent<SizeChangedEventHandler, SizeChangedEventArgs>(new SizeChangedAttacher(window), new SizeChangedDetacher(window), SizeChangedHandlerFactory.Instance).AddHandler(new SizeChangedEventHandler(new WindowSizeTracker(size_quick_open, window).Invoke));
			selectorWindow.contents.ts.tv_cats.Visibility = Visibility.Hidden;
			che_cosa_sto_digitando_da_tastiera typingKind;
			if (purpose.Tag != 1)
			{
				typingKind = che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToCreateForSubUsers;
			}
			else
			{
				typingKind = che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToBeAppliedByRule;
			}
			// The arrange combo is initialised with the selector, typing kind and window before
			// the text-changed handler is attached.
			FSharpFunc<uc_quick_tabble_selector, che_cosa_sto_digitando_da_tastiera>.InvokeFast<Window, Unit>(initComboArrangeQuick, selectorWindow.contents.ts, typingKind, window.contents);
			TextBox queryBox = selectorWindow.contents.ts.txt_tabble;
			RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new TextChangedAttacher(queryBox), new TextChangedDetacher(queryBox), TextChangedHandlerFactory.Instance).AddHandler(new TextChangedEventHandler(new QuickTextChangedHandler<a, b>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, onTextChangedInQuickDialog_RebuildList, selectorWindow, window, typingKind).Invoke));
			// Starts as Qdr_canceled, so a close that never sets it reports the dialog as
			// canceled; the key-down handler, OK handler and rebuild closure all share this ref.
			FSharpRef<quick_dialog_result> dialogResult = new FSharpRef<quick_dialog_result>(quick_dialog_result.Qdr_canceled);
			FSharpFunc<Unit, Unit> closeDialog = new QuickDialogCloser(window);
			// The handler hangs on the window and receives both closeDialog and dialogResult, so a
			// keyboard action can set the result and close the dialog itself.
			RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(new KeyHandlerAttacher(window), new KeyHandlerDetacher(window), KeyHandlerFactory.Instance).AddHandler(new KeyEventHandler(new QuickKeyDownHandler<c>(onTextBoxKeyDownQuick, uid, selectorWindow, window, dialogResult, closeDialog).Invoke));
			Button button = selectorWindow.contents.ts.btn_ok;
			RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new OkClickAttacher(button), new OkClickDetacher(button), OkClickHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new OkClickHandler(window, dialogResult).Invoke));
			button = selectorWindow.contents.ts.btn_menu;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new MenuMouseAttacher(button), new MenuMouseDetacher(button), MenuMouseHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new MenuMouseHandler<c, d>(openTabbleContextMenu2, uid, selectorWindow, window).Invoke));
			TextBlock createNewLabel = selectorWindow.contents.ts.lblCreateNew;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new CreateNewMouseAttacher(createNewLabel), new CreateNewMouseDetacher(createNewLabel), CreateNewMouseHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new CreateNewMouseHandler<c>(ui_create_tabble_on_the_fly, uid, selectorWindow, window).Invoke));
			// Stored in shared static state before the async is returned, so it reflects the most
			// recent Invoke even if an earlier dialog is still open.
			QuickDialogSettings.gCcs = FSharpOption<che_cosa_sto_digitando_da_tastiera>.Some(typingKind);
			QuickOpenDisableDropDownMenu dropDownMenu = QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu;
			FSharpAsync<Unit> prepareTabbles;
			// The arrange mode is read once, at Invoke time; changing gArrangeModeQuickTag
			// afterwards does not alter this dialog's preparation.
			arrange_mode_quick_dialog arrangeMode = gArrangeModeQuickTag;
			// Only AmqFlat needs preparation: its compact_sort and uid go to
			// computeOrderedTabblesForQuickFlat, followed by FlatOrderContinuation. Every other
			// mode uses an empty Zero step.
			if (arrangeMode is arrange_mode_quick_dialog.AmqFlat)
			{
				arrange_mode_quick_dialog.AmqFlat flatMode = (arrange_mode_quick_dialog.AmqFlat)arrangeMode;
				FSharpAsync<Unit> computeOrder = FSharpFunc<compact_sort, c>.InvokeFast<FSharpAsync<Unit>>(computeOrderedTabblesForQuickFlat, flatMode.Item, uid);
				prepareTabbles = AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitStep(computeOrder, FlatOrderContinuation.Instance));
			}
			else
			{
				prepareTabbles = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// Delay defers building the show-and-rebuild computation until prepareTabbles has
			// finished; dropDownMenu is always Qod_enableDropdownMenu on this path.
			FSharpAsync<FSharpOption<FSharpList<phTabble>>> showDialog = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpList<phTabble>>>(new QuickDialogRebuildClosure<a, b>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, parent, onTextChangedInQuickDialog_RebuildList, selectorWindow, window, dialogResult, dropDownMenu));
			FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> continuation = new AsyncPassThrough(showDialog);
			// Sequences the two steps: prepareTabbles runs to completion, then AsyncPassThrough
			// discards its unit result and continues with showDialog.
			return AsyncPrimitives.MakeAsync<FSharpOption<FSharpList<phTabble>>>(new AsyncBindTabbleStep(prepareTabbles, continuation));
		}
	}

	[Serializable]
	internal sealed class TagEmailResultLogger : FSharpFunc<tagEmailResult, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal TagEmailResultLogger()
		{
		}

		/// <summary>
		/// Maps each outcome to one log line and finishes with an empty async. Tag 1 means missing
		/// tagging permissions and tag 2 a file path too long for the database; tag 0, or any other
		/// tag, falls to the default and logs success.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(tagEmailResult res)
		{
			switch (res.Tag)
			{
			default:
				myLog.logPrint("outlook-integration: tagged email with given tags.", null, false);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			case 1:
				myLog.logPrint("outlook-integration: failed tagging requested from outlook: you do not have tagging permissions", null, false);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			case 2:
				myLog.logPrint("outlook-integration: failed tagging requested from outlook: file path too long for db.", null, false);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		/// <summary>
		/// Holds no state, so one shared instance serves every caller.
		/// </summary>
		internal static readonly TagEmailResultLogger Instance = new TagEmailResultLogger();
	}

	[Serializable]
	internal sealed class TagEmailBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<tagEmailResult> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<tagEmailResult, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal TagEmailBindContinuation(FSharpAsync<tagEmailResult> computation, FSharpFunc<tagEmailResult, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Runs computation in the caller's activation context, then passes its tagEmailResult to
		/// binder, for example TagEmailResultLogger.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, tagEmailResult>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class UserDataElementHandler : FSharpFunc<XElement, FSharpAsync<Unit>>
	{
		/// <summary>
		/// User data captured when the handler is created; each XElement it later handles is
		/// processed against this same user.
		/// </summary>
		public userData ud;

		[DebuggerNonUserCode]
		internal UserDataElementHandler(userData ud)
		{
			this.ud = ud;
		}
	}

	[Serializable]
	internal sealed class MoveGenericEntryOp : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Supplies udUid, the user id passed to moveGeneric.
		/// </summary>
		public userData ud;

		public string oldCmdLine;

		public string newCmdLine;

		/// <summary>
		/// Database context on which the move is executed.
		/// </summary>
		public tabblesEntities dd;

		[DebuggerNonUserCode]
		internal MoveGenericEntryOp(userData ud, string oldCmdLine, string newCmdLine, tabblesEntities dd)
		{
			this.ud = ud;
			this.oldCmdLine = oldCmdLine;
			this.newCmdLine = newCmdLine;
			this.dd = dd;
		}

		/// <summary>
		/// Calls dd.moveGeneric synchronously inside the async body, passing udUid wrapped as a
		/// nullable int, then completes with an empty async. The database call therefore runs on
		/// whichever thread executes this step, which follows the Tabbles_decl.bg() step that
		/// EntryIdChangeAsync places before it.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit _arg4)
		{
			int num = dd.moveGeneric(oldCmdLine, newCmdLine, new int?(ud.udUid));
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	[Serializable]
	internal sealed class UnitAsyncBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal UnitAsyncBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Runs computation, then feeds its unit result to binder in the same activation context.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class EntryIdChangeAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public userData ud;

		public string oldCmdLine;

		public string newCmdLine;

		public tabblesEntities dd;

		[DebuggerNonUserCode]
		internal EntryIdChangeAsync(userData ud, string oldCmdLine, string newCmdLine, tabblesEntities dd)
		{
			this.ud = ud;
			this.oldCmdLine = oldCmdLine;
			this.newCmdLine = newCmdLine;
			this.dd = dd;
		}

		/// <summary>
		/// Tabbles_decl.bg() completes before the move runs, and a new MoveGenericEntryOp is
		/// created each time this body runs, so repeated starts do not share state.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> computation = Tabbles_decl.bg();
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MoveGenericEntryOp(ud, oldCmdLine, newCmdLine, dd);
			return AsyncPrimitives.MakeAsync<Unit>(new UnitAsyncBind(computation, binder));
		}
	}

	[Serializable]
	internal sealed class EntryIdChangeDelay : FSharpFunc<tabblesEntities, FSharpAsync<Unit>>
	{
		public userData ud;

		public string oldCmdLine;

		public string newCmdLine;

		[DebuggerNonUserCode]
		internal EntryIdChangeDelay(userData ud, string oldCmdLine, string newCmdLine)
		{
			this.ud = ud;
			this.oldCmdLine = oldCmdLine;
			this.newCmdLine = newCmdLine;
		}

		/// <summary>
		/// Because of Delay, nothing runs, not even bg(), until the returned async is started;
		/// starting it twice repeats the same move with the same dd and command lines.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(tabblesEntities dd)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new EntryIdChangeAsync(ud, oldCmdLine, newCmdLine, dd));
		}
	}

	[Serializable]
	internal sealed class EntryIdChangeLogger : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public string oldCmdLine;

		public string newCmdLine;

		[DebuggerNonUserCode]
		internal EntryIdChangeLogger(string oldCmdLine, string newCmdLine)
		{
			this.oldCmdLine = oldCmdLine;
			this.newCmdLine = newCmdLine;
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg5)
		{
			// Builds the message from both lines; for example, old "x" and new "y" give
			// "outlook-integration: changed email entry-id in db: old: x, new = y".
			myLog.logPrint(string.Concat("outlook-integration: changed email entry-id in db: old: ", oldCmdLine, ", new = ", newCmdLine), null, false);
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}
}
