/*
 * Wraps several dialog and menu operations as F# function values so they can be passed as
 * arguments. Each factory takes a first group of arguments and returns a handler that stores them.
 * The handler's Invoke takes the rest and forwards all of them, in order, to one mainRec method.
 * EditSingleRuleClickHandler opens a blank rule editor, hands it the shared factory instances,
 * locks most of its controls, and sets gHideFileNamePatternToCreateRule only while the modal
 * dialog is open. The remaining classes attach or detach left-button handlers on a TextBlock,
 * adapt curried F# callbacks to WPF delegates, and build trivial async computations.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;
using static Tabbles_decl;
using static Misc;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using static Tabbles_logic;
using Microsoft.FSharp.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

public static partial class Tabbles_logic
{
	internal sealed partial class QuickKeyDownFactory : OptimizedClosures.FSharpFunc<KeyEventArgs, uc_quick_tabble_selector, bool, bool, Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>
	{
		/// <summary>
		/// Takes the first five arguments (key event, selector, the two allow flags and the window)
		/// and only returns a handler that stores them; no key handling runs until the other four
		/// arguments reach the handler.
		/// </summary>
		[DebuggerNonUserCode]
		public override FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(KeyEventArgs ea, uc_quick_tabble_selector ts, bool allow_folder_tabbles, bool allow_extension_tabbles, Window wnd)
		{
			return new QuickKeyDownHandler(this, ea, ts, allow_folder_tabbles, allow_extension_tabbles, wnd);
		}

		/// <summary>
		/// The factory has no fields, so one shared instance is enough; it is what
		/// initEditSingleRuleDialog receives below.
		/// </summary>
		internal static readonly QuickKeyDownFactory Instance = new QuickKeyDownFactory();
	}

	[Serializable]
	internal sealed class QuickKeyDownHandler : OptimizedClosures.FSharpFunc<FSharpAsync<Unit>, arrange_mode_quick_dialog, FSharpFunc<Unit, Unit>, userData, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public QuickKeyDownFactory factory;

		public KeyEventArgs ea;

		public uc_quick_tabble_selector ts;

		public bool allow_folder_tabbles;

		public bool allow_extension_tabbles;

		public Window wnd;

		[DebuggerNonUserCode]
		internal QuickKeyDownHandler(QuickKeyDownFactory factory, KeyEventArgs ea, uc_quick_tabble_selector ts, bool allow_folder_tabbles, bool allow_extension_tabbles, Window wnd)
		{
			this.factory = factory;
			this.ea = ea;
			this.ts = ts;
			this.allow_folder_tabbles = allow_folder_tabbles;
			this.allow_extension_tabbles = allow_extension_tabbles;
			this.wnd = wnd;
		}

		/// <summary>
		/// Joins the five stored values with these four and calls onTextBoxKeyDownQuick with all
		/// nine in one call. The result is an F# async, which does nothing until the caller starts
		/// it.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(FSharpAsync<Unit> closeDialogAndExecuteMainAction, arrange_mode_quick_dialog arm, FSharpFunc<Unit, Unit> on_esc_pressed, userData uid)
		{
			return mainRec.onTextBoxKeyDownQuick(ea, ts, allow_folder_tabbles, allow_extension_tabbles, wnd, closeDialogAndExecuteMainAction, arm, on_esc_pressed, uid);
		}
	}

	[Serializable]
	internal sealed class TabbleMenuFactory : OptimizedClosures.FSharpFunc<FSharpList<AkaEntry>, FSharpOption<Button>, tabble_menu_kind, FSharpOption<wnd_file_panel>, FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>
	{
		[DebuggerNonUserCode]
		internal TabbleMenuFactory()
		{
		}

		/// <summary>
		/// Uses the same two-step pattern: these five arguments are stored now, and userData is
		/// supplied later through TabbleMenuHandler.Invoke.
		/// </summary>
		[DebuggerNonUserCode]
		public override FSharpFunc<userData, FSharpAsync<Unit>> Invoke(FSharpList<AkaEntry> akas, FSharpOption<Button> plac_target, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp, FSharpFunc<Unit, Unit> cleanupCode)
		{
			return new TabbleMenuHandler(this, akas, plac_target, tkm, mfp, cleanupCode);
		}

		internal static readonly TabbleMenuFactory Instance = new TabbleMenuFactory();
	}

	[Serializable]
	internal sealed class TabbleMenuHandler : FSharpFunc<userData, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TabbleMenuFactory factory;

		public FSharpList<AkaEntry> akas;

		public FSharpOption<Button> plac_target;

		public tabble_menu_kind tkm;

		public FSharpOption<wnd_file_panel> mfp;

		public FSharpFunc<Unit, Unit> cleanupCode;

		[DebuggerNonUserCode]
		internal TabbleMenuHandler(TabbleMenuFactory factory, FSharpList<AkaEntry> akas, FSharpOption<Button> plac_target, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp, FSharpFunc<Unit, Unit> cleanupCode)
		{
			this.factory = factory;
			this.akas = akas;
			this.plac_target = plac_target;
			this.tkm = tkm;
			this.mfp = mfp;
			this.cleanupCode = cleanupCode;
		}

		public override FSharpAsync<Unit> Invoke(userData uid)
		{
			// Passes the five stored values plus uid to openTabbleContextMenu2; the menu opens
			// only when the returned async runs.
			return mainRec.openTabbleContextMenu2(akas, plac_target, tkm, mfp, cleanupCode, uid);
		}
	}

	[Serializable]
	internal sealed class QuickCreateFactory : OptimizedClosures.FSharpFunc<bool, FSharpOption<string>, uc_quick_tabble_selector, Window, arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>
	{
		[DebuggerNonUserCode]
		internal QuickCreateFactory()
		{
		}

		/// <summary>
		/// Stores the creation options (pattern hiding, optional prefilled name, selector, owning
		/// window, arrange mode) until a userData arrives.
		/// </summary>
		[DebuggerNonUserCode]
		public override FSharpFunc<userData, FSharpAsync<Unit>> Invoke(bool hideFileNamePattern, FSharpOption<string> prefillName, uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm)
		{
			return new QuickCreateHandler(this, hideFileNamePattern, prefillName, ts, dialog_win, arm);
		}

		internal static readonly QuickCreateFactory Instance = new QuickCreateFactory();
	}

	[Serializable]
	internal sealed class QuickCreateHandler : FSharpFunc<userData, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public QuickCreateFactory factory;

		public bool hideFileNamePattern;

		public FSharpOption<string> prefillName;

		public uc_quick_tabble_selector ts;

		public Window dialog_win;

		public arrange_mode_quick_dialog arm;

		[DebuggerNonUserCode]
		internal QuickCreateHandler(QuickCreateFactory factory, bool hideFileNamePattern, FSharpOption<string> prefillName, uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm)
		{
			this.factory = factory;
			this.hideFileNamePattern = hideFileNamePattern;
			this.prefillName = prefillName;
			this.ts = ts;
			this.dialog_win = dialog_win;
			this.arm = arm;
		}

		public override FSharpAsync<Unit> Invoke(userData uid)
		{
			// Forwards the stored options and uid to ui_create_tabble_on_the_fly; the argument
			// order must match that method.
			return mainRec.ui_create_tabble_on_the_fly(hideFileNamePattern, prefillName, ts, dialog_win, arm, uid);
		}
	}

	[Serializable]
	internal sealed class EditRuleInvoker : OptimizedClosures.FSharpFunc<logicalRule, userData, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal EditRuleInvoker()
		{
		}

		/// <summary>
		/// Receives both arguments in one call and stores nothing, so the shared Instance serves
		/// every use.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(logicalRule ru, userData uid)
		{
			return mainRec.uiEditRuleWithDialog(ru, uid);
		}

		internal static readonly EditRuleInvoker Instance = new EditRuleInvoker();
	}

	/// <summary>
	/// Holds the userData that a mouse-button click needs to open a new, empty single-rule editor.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class EditSingleRuleClickHandler
	{
		public userData uid;

		public EditSingleRuleClickHandler(userData uid)
		{
			this.uid = uid;
		}

		internal void Invoke(object s, MouseButtonEventArgs ea)
		{
			// A new window is built on each click, with its owner set to the rules window so it
			// stays tied to that window.
			wndEditRule wndEditRule = new wndEditRule();
			Misc.setOwnerSafe((Window)wndEditRule, Globals.gWndRules);
			// Blanks the folder label and target-button text, so the dialog starts empty whatever
			// the window's markup defines.
			wndEditRule.lblFolder.Text = "";
			((ContentControl)wndEditRule.btnTargetTabble).Content = "";
			// Supplies the shared stateless factory instances, the quick-open size and uid, so the
			// dialog can build quick-selector, menu, creation and rule-edit actions when the user
			// needs them. The arguments are positional and must follow the parameter order of
			// initEditSingleRuleDialog.
			editRule.initEditSingleRuleDialog<
				FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>,
				FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>>,
				wnd_file_panel>(mainRec.QuickFillState.Instance, mainRec.RecentTabbleListBuilder.Instance, mainSplit3.ComputeOrderedTabblesClosure.ComputeOrderedTabblesInstance, Misc.g_size_quick_open, wndEditRule, null, mainSplit3.InitComboArrangeQuickClosure.InitComboArrangeQuickInstance, mainSplit3.QuickDialogHost.QuickDialogFactoryInstance, QuickKeyDownFactory.Instance, TabbleMenuFactory.Instance, QuickCreateFactory.Instance, EditRuleInvoker.Instance, uid);
			// These checkbox and IsEnabled settings run after the initialization call, so they
			// override whatever state it left. Folder, pattern, content, date, regex, whole-word
			// and target controls end up unchecked or disabled.
			wndEditRule.chkFolder.IsChecked = false;
			wndEditRule.chkPattern.IsChecked = false;
			wndEditRule.chkPatternNeg.IsChecked = false;
			((UIElement)wndEditRule.btnFolder).IsEnabled = false;
			((UIElement)wndEditRule.txtFileNamePattern).IsEnabled = false;
			((UIElement)wndEditRule.txtFileNamePatternNeg).IsEnabled = false;
			((UIElement)wndEditRule.txtFileNamePatternEnd).IsEnabled = false;
			((UIElement)wndEditRule.txtRegExp).IsEnabled = false;
			((UIElement)wndEditRule.chkSubfolders).IsEnabled = false;
			((UIElement)wndEditRule.btnTargetTabble).IsEnabled = false;
			((UIElement)wndEditRule.chkInFileContent).IsEnabled = false;
			((UIElement)wndEditRule.chkInFilePath).IsEnabled = false;
			((UIElement)wndEditRule.chkInFileName).IsEnabled = false;
			((UIElement)wndEditRule.chkInFileContentNeg).IsEnabled = false;
			((UIElement)wndEditRule.chkInFilePathNeg).IsEnabled = false;
			((UIElement)wndEditRule.chkInFileNameNeg).IsEnabled = false;
			((UIElement)wndEditRule.chkRegexpInContent).IsEnabled = false;
			((UIElement)wndEditRule.cmbFileDateStartMonth).IsEnabled = false;
			((UIElement)wndEditRule.cmbFileDateEndMonth).IsEnabled = false;
			((UIElement)wndEditRule.cmbFileDateEndDay).IsEnabled = false;
			((UIElement)wndEditRule.cmbFileDateStartDay).IsEnabled = false;
			((UIElement)wndEditRule.txtFileDateStartYear).IsEnabled = false;
			((UIElement)wndEditRule.txtFileDateEndYear).IsEnabled = false;
			((UIElement)wndEditRule.chkWholeWord).IsEnabled = false;
			((UIElement)wndEditRule.chkWholeWordNeg).IsEnabled = false;
			// Set just before the modal dialog and cleared just after it, so code that reads this
			// flag sees true only while this editor is open.
			mainSplit2.gHideFileNamePatternToCreateRule = true;
			// ShowDialog blocks here until the window closes, which keeps the flag reset below
			// from running early.
			bool? dialogResult = ((Window)wndEditRule).ShowDialog();
			mainSplit2.gHideFileNamePatternToCreateRule = false;
		}
	}

	/// <summary>
	/// Bound to one TextBlock. Each Invoke subscribes the given delegate to its
	/// MouseLeftButtonDown. It returns null because that is how F# represents unit at runtime.
	/// </summary>
	[Serializable]
	internal sealed class AddLeftButtonHandlerSetter : FSharpFunc<MouseButtonEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBlock eventTarget;

		[DebuggerNonUserCode]
		internal AddLeftButtonHandlerSetter(TextBlock eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(MouseButtonEventHandler eventDelegate)
		{
			eventTarget.MouseLeftButtonDown += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Unsubscribing only works with a delegate equal to the one that was added, meaning the same
	/// target object and method. Otherwise the -= does nothing and the handler stays attached.
	/// </summary>
	[Serializable]
	internal sealed class RemoveLeftButtonHandlerSetter : FSharpFunc<MouseButtonEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TextBlock eventTarget;

		[DebuggerNonUserCode]
		internal RemoveLeftButtonHandlerSetter(TextBlock eventTarget)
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
	/// Adapts a curried F# callback (sender, then event args) to the two-argument shape that
	/// MouseButtonEventHandler needs.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class MouseButtonCallbackWrapper
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

		public MouseButtonCallbackWrapper(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
		{
			// InvokeFast applies both arguments in one step when the callback supports it, instead
			// of first building a partly applied function.
			FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
		}
	}

	[Serializable]
	internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
	{
		[DebuggerNonUserCode]
		internal MouseButtonHandlerFactory()
		{
		}

		/// <summary>
		/// Each call creates a new wrapper object. Two calls with the same callback therefore give
		/// unequal delegates, so a later removal must reuse the delegate this call returned.
		/// </summary>
		public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
		{
			return new MouseButtonEventHandler(new MouseButtonCallbackWrapper(callback).Invoke);
		}

		internal static readonly MouseButtonHandlerFactory Instance = new MouseButtonHandlerFactory();
	}

	/// <summary>
	/// As an async body, it completes at once with the unit result and does no work.
	/// </summary>
	[Serializable]
	internal sealed class SuccessAsyncReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerNonUserCode]
		internal SuccessAsyncReturn()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		/// <summary>
		/// Has no state, so one instance is shared by every async that UnitAsyncFactory builds.
		/// </summary>
		internal static readonly SuccessAsyncReturn Instance = new SuccessAsyncReturn();
	}

	[Serializable]
	internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal UnitAsyncFactory()
		{
		}

		/// <summary>
		/// Ignores its argument and returns an async that succeeds immediately. It serves wherever
		/// a Unit -&gt; Async&lt;unit&gt; continuation must do nothing.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unit)
		{
			return AsyncPrimitives.MakeAsync(SuccessAsyncReturn.Instance);
		}

		internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
	}

	/// <summary>
	/// Runs computation first. Its unit result then goes to binder, and execution continues with
	/// the async that binder returns, all on the same activation context.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Bind chains within ctxt, so cancellation and exceptions from either step reach the
			// same continuations.
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class EditSelectedRuleAction : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// The user data stored at construction, which this action uses when it is run.
		/// </summary>
		public userData uid;

		[DebuggerNonUserCode]
		internal EditSelectedRuleAction(userData uid)
		{
			this.uid = uid;
		}
	}
}
