/*
 * Runs the rule editor window. Five static properties expose shared reference cells from
 * Caching.RuleState that hold the folder, tags, positive and negative patterns and extension text
 * chosen while editing. initEditSingleRuleDialog clears those cells, subscribes handlers to the
 * window's check boxes, radio buttons, buttons and text boxes, and, when a rule is given, fills
 * the form through fillEditDialogFromRule. OK runs RuleOkClickHandler, which works out validation
 * flags for ShowEditValidationAsync; that either stops at the first failed check or binds a folder
 * check into EditRuleBoolState, which reads the form and the cells and saves through
 * EditRuleAsync. Because the cells are static, they hold one editing session's state at a time, so
 * the reset must come before any fill.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLogic;
using TaggerLibCSharp;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class editRule
{
	/// <summary>
	/// Folder chosen for the rule, as a reference cell shared through Caching.RuleState; None is
	/// stored as null, which is how ShowEditValidationAsync tests it. FillEditorFromRule writes it,
	/// EditRuleBoolState reads its Value only after that null test.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpOption<fileInDbFormat>> currentPath
	{
		get { return Caching.RuleState.DbFileFormat; }
	}

	/// <summary>
	/// Tags picked for the rule, shared through Caching.RuleState; an empty list makes the "tag the
	/// file" check fail in EditRuleBoolState. FillEditorFromRule and the reset in
	/// initEditSingleRuleDialog overwrite its whole contents.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpList<phTag>> currentLabels
	{
		get { return Caching.RuleState.PendingTags; }
	}

	/// <summary>
	/// Positive name patterns held while editing; EditRuleBoolState passes them on only when
	/// chkPattern is checked, otherwise it sends an empty list.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpList<string>> currentPatterns
	{
		get { return Caching.RuleState.PathList; }
	}

	/// <summary>
	/// Negative patterns held while editing, taken from the Caching.RuleState cell the getter
	/// returns; EditRuleBoolState passes them on only when chkPatternNeg is checked.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpList<string>> currentPatternsNeg
	{
		get { return Caching.RuleState.TagNames; }
	}

	/// <summary>
	/// Extension text held while editing; null (None) counts as no extension, which makes the
	/// look-inside-the-file checks in RuleOkClickHandler fail.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpOption<string>> currentPatternEnd
	{
		get { return Caching.RuleState.CurrentText; }
	}

	/// <summary>
	/// Turns the extension filter on and enables its text box; content searches need an extension,
	/// so this is run when one of them is chosen.
	/// </summary>
	internal static void SetDefaultPatternEnd(wndEditRule wed, Unit unitVar0)
	{
		wed.chkPatternEnd.IsChecked = true;
		wed.txtFileNamePatternEnd.IsEnabled = true;
		// A box that holds only spaces counts as empty and gets the default list, but any text the
		// user typed is kept as it is.
		if (string.Equals(wed.txtFileNamePatternEnd.Text.Trim(), ""))
		{
			wed.txtFileNamePatternEnd.Text =
				".docx, .doc, .txt, .xls, .xlsx, .pptx, .ppt, .csv, .rtf, .pdf, .epub, .jpg, .mp3, .zip";
		}
	}

	/// <summary>
	/// True when any date part of the filter has a value. Each combo box counts only if it has a
	/// selected item whose Content is a non-empty string; the year boxes count when they hold more
	/// than white space.
	/// </summary>
	internal static bool HasDateFilter(wndEditRule wed, Unit unitVar)
	{
		bool obj;
		if (wed.cmbFileDateStartMonth.SelectedItem == null)
		{
			obj = false;
		}
		else
		{
			// The selected item is cast to ComboBoxItem and its Content to string, so the combo
			// boxes must hold ComboBoxItem entries with string content, or the cast throws.
			obj = !string.Equals((string)((ComboBoxItem)wed.cmbFileDateStartMonth.SelectedItem).Content, "");
		}

		bool flag = obj;
		object selectedItem = wed.cmbFileDateEndMonth.SelectedItem;
		bool obj2;
		if (selectedItem == null)
		{
			obj2 = false;
		}
		else
		{
			obj2 = !string.Equals((string)((ComboBoxItem)wed.cmbFileDateEndMonth.SelectedItem).Content, "");
		}

		bool flag1 = obj2;
		selectedItem = wed.cmbFileDateStartDay.SelectedItem;
		bool obj3;
		if (selectedItem == null)
		{
			obj3 = false;
		}
		else
		{
			obj3 = !string.Equals((string)((ComboBoxItem)wed.cmbFileDateStartDay.SelectedItem).Content, "");
		}

		bool flag2 = obj3;
		selectedItem = wed.cmbFileDateEndDay.SelectedItem;
		bool obj4;
		if (selectedItem == null)
		{
			obj4 = false;
		}
		else
		{
			obj4 = !string.Equals((string)((ComboBoxItem)wed.cmbFileDateEndDay.SelectedItem).Content, "");
		}

		bool flag3 = obj4;
		// A start year on its own is enough. Without one, the result is true if the end year or
		// any of the four combo boxes is set. For example, start year blank, end year "2020" gives
		// true; everything blank gives false.
		if (string.IsNullOrWhiteSpace(wed.txtFileDateStartYear.Text))
		{
			return !string.IsNullOrWhiteSpace(wed.txtFileDateEndYear.Text) || flag || flag2 || flag1 || flag3;
		}

		return true;
	}

	/// <summary>
	/// Packs every field of the rule into SaveRuleWorkflow; del carries the rule being edited, null
	/// for a new rule. Callers must start the returned async for the save to happen.
	/// </summary>
	internal static FSharpAsync<Unit> EditRuleAsync(wndEditRule wed, userData uid, FSharpOption<string> ruleNameSpecificato, FSharpList<string> patternSpecificati, FSharpList<string> patternSpecificatiNeg, FSharpOption<rulePath> pathSpecificato, FSharpOption<string> regExpSpecificata,
		FSharpList<phTag> tabbleSpecificati, FSharpOption<string> patternEndSpecificato, FSharpOption<logicalRule> del)
	{
		var fSharpFunc = new editRule.SaveRuleWorkflow(wed,
			uid,
			ruleNameSpecificato,
			patternSpecificati,
			patternSpecificatiNeg,
			pathSpecificato,
			regExpSpecificata,
			tabbleSpecificati,
			patternEndSpecificato,
			del);
		// Delay defers the whole workflow, so no work is done until the async is started.
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(fSharpFunc);
	}

	/// <summary>
	/// Checks the flags in a fixed order and shows only the first failure: missing negative
	/// sub-pattern, then content searches without an extension for the positive, negative and
	/// regular-expression parts. Only when all pass does it go on to the folder and tag checks.
	/// </summary>
	internal static FSharpAsync<Unit> ShowEditValidationAsync(wndEditRule wed , FSharpOption<logicalRule> ruleToEdit, FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, userData uid, bool errMancaIlSottoPatternNeg,
		bool specificatoInsideFileMaNonEstensione,
		bool specificatoInsideFileMaNonEstensioneNeg, bool specificatoInsideFileMaNonEstensioneRegexp, Unit unitVar)
	{
		// For this failure the validator text beside the negative pattern options is also made
		// visible, besides the message box.
		if (errMancaIlSottoPatternNeg)
		{
			wed.txtValidatorFileContainsNeg.Visibility = Visibility.Visible;
			TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.pleaseChooseOne), Tabbles_decl.sd(Resource1.error), wed, MessageBoxButton.OK, false);
			// Zero is an async that completes at once, so a failed check ends the OK click without
			// saving and without closing the window.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		if (specificatoInsideFileMaNonEstensione)
		{
			TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.ifYouLookInsideAFIle), Tabbles_decl.sd(Resource1.error), wed, MessageBoxButton.OK, false);
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		if (specificatoInsideFileMaNonEstensioneNeg)
		{
			TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.ifYouLookInsideAFIle), Tabbles_decl.sd(Resource1.error), wed, MessageBoxButton.OK, false);
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		if (specificatoInsideFileMaNonEstensioneRegexp)
		{
			TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.ifYouLookInsideAFIle), Tabbles_decl.sd(Resource1.error), wed, MessageBoxButton.OK, false);
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		bool labelsChosen;
		// Tags only count when "tag the file" is selected; with the one-click option this stays
		// false, and EditRuleBoolState then saves an empty tag list.
		if (Misc.nullableIsTrue(wed.rbTagTheFile.IsChecked))
		{
			labelsChosen = !ListModule.IsEmpty(currentLabels.contents);
		}
		else
		{
			labelsChosen = false;
		}
		bool requiresFolder;
		// A folder is required only when chkFolder is checked and a folder was actually picked,
		// that is, when currentPath holds Some.
		if (Misc.nullableIsTrue(wed.chkFolder.IsChecked))
		{
			if (currentPath.contents != null)
			{
				requiresFolder = true;
			}
			else
			{
				requiresFolder = false;
			}
		}
		else
		{
			requiresFolder = false;
		}
		// FolderPathValidator yields the bool that the bind step passes to
		// EditRuleBoolState.Invoke as folderIsValid.
		FSharpAsync<bool> fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new editRule.FolderPathValidator(requiresFolder));
		FSharpFunc<bool, FSharpAsync<Unit>> fSharpFunc = new editRule.EditRuleBoolState(wed, ruleToEdit, uiEditRuleWithDialog, uid, labelsChosen, requiresFolder);
		// The folder check runs first; its result then chooses between an error message and the
		// save inside EditRuleBoolState.
		return AsyncPrimitives.MakeAsync(new MiscAfterDb.AsyncBoolBind(fSharpAsync, fSharpFunc));
	}

	/// <summary>
	/// Returns a deferred async that copies the rule into the form when started;
	/// initEditSingleRuleDialog starts it right after it has reset the shared cells.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1 })]
	public static FSharpAsync<Unit> fillEditDialogFromRule(wndEditRule wed, logicalRule ru)
	{
		var fSharpFunc = new editRule.FillEditorFromRule(wed, ru);
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(fSharpFunc);
	}

	/// <summary>
	/// Subscribe function handed to CreateEvent: adding a handler to the resulting event attaches
	/// it to the check box's Checked event.
	/// </summary>
	[Serializable]
	internal sealed class CheckedAttacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal CheckedAttacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked += eventDelegate;
			// null is how the F# unit value is represented, so nothing is returned.
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	[Serializable]
	internal sealed class CheckedDetacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal CheckedDetacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked -= eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	/// <summary>
	/// Holds a curried F# callback and exposes a method with the RoutedEventHandler signature that
	/// calls it with sender and arguments together.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class RoutedCallbackInvoker
	{
		public RoutedCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
		{
			// InvokeFast applies both arguments in one call instead of invoking the curried
			// function twice.
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
	}

	/// <summary>
	/// Turns an F# callback into a RoutedEventHandler; CreateEvent uses it to convert F# handlers
	/// into delegates for the WPF event.
	/// </summary>
	[Serializable]
	internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		[DebuggerNonUserCode]
		internal RoutedHandlerFactory()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			return new RoutedEventHandler(new editRule.RoutedCallbackInvoker(callback).Invoke);
		}

		/// <summary>
		/// One shared instance is enough because the factory keeps no state.
		/// </summary>
		internal static readonly editRule.RoutedHandlerFactory Instance = new editRule.RoutedHandlerFactory();
	}

	/// <summary>
	/// Checking the date box enables all six date fields, the two year boxes and the four day and
	/// month combo boxes.
	/// </summary>
	[Serializable]
	[SpecialName]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class EnableDateFiltersHandler
	{
		public EnableDateFiltersHandler(wndEditRule wed)
		{
			this.Dialog = wed;
		}

		internal void Invoke(object s, RoutedEventArgs ea)
		{
			this.Dialog.txtFileDateStartYear.IsEnabled = true;
			this.Dialog.txtFileDateEndYear.IsEnabled = true;
			this.Dialog.cmbFileDateStartMonth.IsEnabled = true;
			this.Dialog.cmbFileDateEndMonth.IsEnabled = true;
			this.Dialog.cmbFileDateEndDay.IsEnabled = true;
			this.Dialog.cmbFileDateStartDay.IsEnabled = true;
		}

		public wndEditRule Dialog;
	}

	/// <summary>
	/// Like CheckedAttacher but for the Unchecked event, used so that the date box can disable its
	/// fields again.
	/// </summary>
	[Serializable]
	internal sealed class UncheckedAttacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal UncheckedAttacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Unchecked += eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	[Serializable]
	internal sealed class UncheckedDetacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal UncheckedDetacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Unchecked -= eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	/// <summary>
	/// Same adapter as RoutedCallbackInvoker, used with RoutedHandlerFactory2 for the Unchecked
	/// handler of the date box.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class RoutedCallbackInvoker2
	{
		public RoutedCallbackInvoker2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
		{
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
	}

	[Serializable]
	internal sealed class RoutedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		[DebuggerNonUserCode]
		internal RoutedHandlerFactory2()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			return new RoutedEventHandler(new editRule.RoutedCallbackInvoker2(callback).Invoke);
		}

		internal static readonly editRule.RoutedHandlerFactory2 Instance = new editRule.RoutedHandlerFactory2();
	}

	/// <summary>
	/// Unchecking the date box disables the same six fields the enable handler turns on; the values
	/// in them are left in place.
	/// </summary>
	[Serializable]
	[SpecialName]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class DisableDateFiltersHandler
	{
		public DisableDateFiltersHandler(wndEditRule wed)
		{
			this.Dialog = wed;
		}

		internal void Invoke(object s, RoutedEventArgs ea)
		{
			this.Dialog.txtFileDateStartYear.IsEnabled = false;
			this.Dialog.txtFileDateEndYear.IsEnabled = false;
			this.Dialog.cmbFileDateStartMonth.IsEnabled = false;
			this.Dialog.cmbFileDateEndMonth.IsEnabled = false;
			this.Dialog.cmbFileDateEndDay.IsEnabled = false;
			this.Dialog.cmbFileDateStartDay.IsEnabled = false;
		}

		public wndEditRule Dialog;
	}

	/// <summary>
	/// Subscribe function for a Checked event; initEditSingleRuleDialog uses it for chkFolder, not
	/// for the date box.
	/// </summary>
	[Serializable]
	internal sealed class DateFilterCheckedAttacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal DateFilterCheckedAttacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked += eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	[Serializable]
	internal sealed class DateFilterCheckedDetacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal DateFilterCheckedDetacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked -= eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[SpecialName]
	internal sealed class RoutedCallbackInvoker3
	{
		public RoutedCallbackInvoker3(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
		{
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
	}

	[Serializable]
	internal sealed class RoutedHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		[DebuggerNonUserCode]
		internal RoutedHandlerFactory3()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			return new RoutedEventHandler(new editRule.RoutedCallbackInvoker3(callback).Invoke);
		}

		internal static readonly editRule.RoutedHandlerFactory3 Instance = new editRule.RoutedHandlerFactory3();
	}

	/// <summary>
	/// Enables the folder button and the subfolder option when chkFolder is checked; nothing in
	/// this handler disables them again.
	/// </summary>
	[Serializable]
	[SpecialName]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class FolderControlsHandler
	{
		public FolderControlsHandler(wndEditRule wed)
		{
			this.Dialog = wed;
		}

		internal void Invoke(object s, RoutedEventArgs ea)
		{
			this.Dialog.btnFolder.IsEnabled = true;
			this.Dialog.chkSubfolders.IsEnabled = true;
		}

		public wndEditRule Dialog;
	}

	/// <summary>
	/// Subscribe function for a Checked event; initEditSingleRuleDialog attaches it to chkPattern.
	/// </summary>
	[Serializable]
	internal sealed class FolderCheckedAttacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal FolderCheckedAttacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked += eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	[Serializable]
	internal sealed class FolderCheckedDetacher : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerNonUserCode]
		internal FolderCheckedDetacher(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked -= eventDelegate;
			return null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;
	}

	/// <summary>
	/// Same adapter as the other RoutedCallbackInvoker types: it calls a curried F# callback with
	/// the sender and routed event arguments.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[SpecialName]
	internal sealed class RoutedCallbackInvoker4
	{
		public RoutedCallbackInvoker4(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
		{
			FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
	}

	/// <summary>
	/// Wires the rule editor: each option box enables its own fields, the help buttons open their
	/// popups, the folder and tag buttons open their pickers, the pattern boxes keep the current
	/// patterns, and OK checks the form and saves the rule. With a rule to edit, the form is filled
	/// from it.
	/// </summary>
	public static void initEditSingleRuleDialog<a, b, c>(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat, FSharpRef<Size> size_quick_open, wndEditRule wed, FSharpOption<logicalRule> ruleToEdit,
		FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick,
		FSharpFunc<a, FSharpFunc<b, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList,
		FSharpFunc<System.Windows.Input.KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick,
		FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<c>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2,
		FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly,
		FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, userData uid)
	{
		// Content searches are not offered in that form of the product.
		bool sonoTabbles4 = gProdForm.IsPfTabbles;
		// The cells are static and outlive earlier dialogs, so they are cleared before any handler
		// or fill can read them; FillEditorFromRule then writes the folder and tags of the rule
		// being edited.
		currentPath.contents = null;
		currentLabels.contents = FSharpList<phTag>.Empty;
		currentPatterns.contents = FSharpList<string>.Empty;
		currentPatternsNeg.contents = FSharpList<string>.Empty;
		currentPatternEnd.contents = null;
		// Checked enables and Unchecked disables the date fields; they are wired as two separate
		// events on the same check box.
		CheckBox dates = wed.fileDateAndTheFileWas;
		// Each line builds an F# event from a subscribe function, an unsubscribe function and a
		// delegate factory, then AddHandler subscribes the handler to the control's WPF event.
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckedAttacher(dates), new CheckedDetacher(dates), RoutedHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new EnableDateFiltersHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new UncheckedAttacher(dates), new UncheckedDetacher(dates), RoutedHandlerFactory2.Instance).AddHandler(new RoutedEventHandler(new DisableDateFiltersHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new DateFilterCheckedAttacher(wed.chkFolder), new DateFilterCheckedDetacher(wed.chkFolder), RoutedHandlerFactory3.Instance).AddHandler(new RoutedEventHandler(new FolderControlsHandler(wed).Invoke));
		// The product-form flag is passed to the handlers for the positive, negative and
		// regular-expression searches.
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new FolderCheckedAttacher(wed.chkPattern), new FolderCheckedDetacher(wed.chkPattern), CallbackHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new FileSearchControlsUpdater(wed, sonoTabbles4).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxCheckedAdder(wed.chkRegExp), new CheckBoxCheckedRemover(wed.chkRegExp), ForwarderHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new RegExpControlsUpdater(wed, sonoTabbles4).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxUncheckedAdder(wed.chkRegExp), new CheckBoxUncheckedRemover(wed.chkRegExp), DelegateForwarderFactory.Instance).AddHandler(new RoutedEventHandler(new RegExpControlsDisabler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckedHandlerAttacher(wed.chkPatternNeg), new CheckedHandlerDetacher(wed.chkPatternNeg), AltForwarderFactory.Instance).AddHandler(new RoutedEventHandler(new NegatedFileSearchControlsUpdater(wed, sonoTabbles4).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new RadioButtonCheckedAdder(wed.rbTagTheFile), new RadioButtonCheckedRemover(wed.rbTagTheFile), CheckedForwarderFactory.Instance).AddHandler(new RoutedEventHandler(new BtnTargetEnabler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new RadioButtonUncheckedAdder(wed.rbTagTheFile), new RadioButtonUncheckedRemover(wed.rbTagTheFile), UncheckedForwarderFactory.Instance).AddHandler(new RoutedEventHandler(new BtnTargetDisabler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxCheckedHandlerAdder(wed.chkInFilePath), new CheckBoxCheckedHandlerRemover(wed.chkInFilePath), CallbackHandlerFactory2.Instance).AddHandler(new RoutedEventHandler(new InFileNameEnabler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxUncheckedAttacher(wed.chkPatternNeg), new CheckBoxUncheckedDetacher(wed.chkPatternNeg), RoutedCallbackHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new NegativeFiltersDisabler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxUncheckedBinder(wed.chkPatternEnd), new CheckBoxUncheckedUnbinder(wed.chkPatternEnd), RoutedArgsHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new PatternEndDisabler(wed).Invoke));
		// Looking inside the files needs an extension, so each content search sets the default one.
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxCheckedAttacher(wed.chkInFileContentNeg), new CheckBoxCheckedDetacher(wed.chkInFileContentNeg), SenderArgsHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new NegativeFilterResetHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxCheckedBinder(wed.chkInFileContent), new CheckBoxCheckedUnbinder(wed.chkInFileContent), CallbackRoutedHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new FilterResetHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new CheckBoxCheckedSubscriber(wed.chkRegexpInContent), new CheckBoxCheckedUnsubscriber(wed.chkRegexpInContent), RoutedEventTrampolineFactory.Instance).AddHandler(new RoutedEventHandler(new DefaultPatternEndHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickAttacher(wed.btnHelpPatternNeg), new ButtonClickDetacher(wed.btnHelpPatternNeg), RoutedEventInvokerFactory.Instance).AddHandler(new RoutedEventHandler(new OpenNegPatternPopupHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new EventHandlerAttacher(wed.btnHelpFileNameContains), new EventHandlerDetacher(wed.btnHelpFileNameContains), RoutedEventRelayFactory.Instance).AddHandler(new RoutedEventHandler(new OpenFileNameContainsPopupHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ClickSubscriber(wed.btnHelpRegExp), new ClickUnsubscriber(wed.btnHelpRegExp), RoutedEventDispatcherFactory.Instance).AddHandler(new RoutedEventHandler(new OpenRegExpPopupHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ClickBinder(wed.btnHelpFileType), new ClickUnbinder(wed.btnHelpFileType), RoutedEventBridgeFactory.Instance).AddHandler(new RoutedEventHandler(new OpenFileTypePopupHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ClickWiring(wed.btnHelpFolder), new ClickUnwiring(wed.btnHelpFolder), RoutedEventTrampolineFactory2.Instance).AddHandler(new RoutedEventHandler(new OpenFolderPopupHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickSubscriber(wed.btnHelpOneClickTag), new ButtonClickUnsubscriber(wed.btnHelpOneClickTag), RoutedEventConnectorFactory.Instance).AddHandler(new RoutedEventHandler(new OpenOneClickTagPopupHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickBinder(wed.btnHelpTabbles), new ClickHandlerDetacher(wed.btnHelpTabbles), RoutedEventHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new OpenPopupHandler(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ClickHandlerAttacher(wed.btnFolder), new ClickHandlerRemover(wed.btnFolder), RoutedEventHandlerFactoryTwo.Instance).AddHandler(new RoutedEventHandler(new FolderBrowseStarter(wed, uid).Invoke));
		// The tag button opens the quick tag selector; the generic arguments and callbacks given
		// to this method are passed to QuickDialogClickHandler as they are.
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ClickHandlerSubscriber(wed.btnTargetTabble), new ClickHandlerUnsubscriber(wed.btnTargetTabble), RoutedEventHandlerBuilder.Instance).AddHandler(new RoutedEventHandler(new QuickDialogClickHandler<a, b, c>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, computeOrderedTabblesForQuickFlat, size_quick_open, wed, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, uid).Invoke));
		// The three pattern text boxes have their own TextChanged handlers, one each for the name
		// pattern, the negative pattern and the extension text.
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new TextChangedAttacher(wed.txtFileNamePattern), new TextChangedDetacher(wed.txtFileNamePattern), TextChangedHandlerFactory.Instance).AddHandler(new TextChangedEventHandler(new FileNamePatternUpdater(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new TextChangedAttacher2(wed.txtFileNamePatternNeg), new TextChangedDetacher2(wed.txtFileNamePatternNeg), TextChangedHandlerFactory2.Instance).AddHandler(new TextChangedEventHandler(new NegativePatternUpdater(wed).Invoke));
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new TextChangedAttacher3(wed.txtFileNamePatternEnd), new TextChangedDetacher3(wed.txtFileNamePatternEnd), TextChangedHandlerFactory3.Instance).AddHandler(new TextChangedEventHandler(new EndPatternUpdater(wed).Invoke));
		// OK is wired last, after all the option handlers above have been subscribed.
		Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AddClickHandler(wed.btnOk), new DetachClickHandler(wed.btnOk), ToRoutedEventHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new RuleOkClickHandler(wed, ruleToEdit, uiEditRuleWithDialog, uid).Invoke));
		// For a new rule the form keeps its defaults and the cleared cells.
		if (ruleToEdit != null)
		{
			// StartImmediate runs the fill on the calling UI thread up to its first asynchronous
			// wait, so the controls are set right away; the wrapper gets any exception the fill
			// raises.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fillEditDialogFromRule(wed, ruleToEdit.Value)), null);
		}
	}

	/// <summary>
	/// OK in the rule editor: works out which checks fail and hands them to ShowEditValidationAsync,
	/// which shows the first one or saves the rule.
	/// </summary>
	internal sealed class RuleOkClickHandler
	{
		/// <summary>
		/// Values captured when the dialog is set up and handed to ShowEditValidationAsync on every
		/// click.
		/// </summary>
		public wndEditRule wed;
		public FSharpOption<logicalRule> ruleToEdit;
		public FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog;
		public userData uid;

		public RuleOkClickHandler(wndEditRule wed, FSharpOption<logicalRule> ruleToEdit, FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, userData uid)
		{
			this.wed = wed;
			this.ruleToEdit = ruleToEdit;
			this.uiEditRuleWithDialog = uiEditRuleWithDialog;
			this.uid = uid;
		}

		/// <summary>
		/// Reads the form when OK is clicked, so the flags reflect the current state of the options
		/// and the shared cells.
		/// </summary>
		internal void Invoke(object s, RoutedEventArgs ea)
		{
			// An extension only counts when its box is checked and the shared cell holds text; a
			// checked box with no stored value counts as none.
			bool hasExtension = Misc.nullableIsTrue(wed.chkPatternEnd.IsChecked) && currentPatternEnd.contents != null;
			bool patternNeg = Misc.nullableIsTrue(wed.chkPatternNeg.IsChecked);
			// A negative pattern needs at least one place to look: file name, path or content.
			bool errMancaIlSottoPatternNeg = patternNeg && !(Misc.nullableIsTrue(wed.chkInFileNameNeg.IsChecked) || Misc.nullableIsTrue(wed.chkInFilePathNeg.IsChecked) || Misc.nullableIsTrue(wed.chkInFileContentNeg.IsChecked));
			// For example, chkPattern and chkInFileContent checked with chkPatternEnd unchecked
			// makes this true, and the user is told to choose an extension.
			bool insideFile = Misc.nullableIsTrue(wed.chkPattern.IsChecked) && Misc.nullableIsTrue(wed.chkInFileContent.IsChecked) && !hasExtension;
			bool insideFileNeg = patternNeg && Misc.nullableIsTrue(wed.chkInFileContentNeg.IsChecked) && !hasExtension;
			bool insideFileRegexp = Misc.nullableIsTrue(wed.chkRegExp.IsChecked) && Misc.nullableIsTrue(wed.chkRegexpInContent.IsChecked) && !hasExtension;
			// The trailing null is the unit argument of ShowEditValidationAsync.
			FSharpAsync<Unit> validate = ShowEditValidationAsync(wed, ruleToEdit, uiEditRuleWithDialog, uid, errMancaIlSottoPatternNeg, insideFile, insideFileNeg, insideFileRegexp, null);
			// Started on the UI thread, so the message boxes and any later form reads run there.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(validate), null);
		}
	}

	/// <summary>
	/// Runs with the folder check: a folder that was asked for must be valid, and "tag the file"
	/// needs tags; then the rule is read from the form, saved, and the list of rules refreshed.
	/// </summary>
	internal sealed class EditRuleBoolState : FSharpFunc<bool, FSharpAsync<Unit>>
	{
		/// <summary>
		/// labelsChosen and requiresFolder are computed in ShowEditValidationAsync before the
		/// folder check runs, and are not read again from the form.
		/// </summary>
		public wndEditRule wed;
		public FSharpOption<logicalRule> ruleToEdit;
		public FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog;
		public userData uid;
		public bool labelsChosen;
		public bool requiresFolder;

		internal EditRuleBoolState(wndEditRule wed, FSharpOption<logicalRule> ruleToEdit, FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, userData uid, bool labelsChosen, bool requiresFolder)
		{
			this.wed = wed;
			this.ruleToEdit = ruleToEdit;
			this.uiEditRuleWithDialog = uiEditRuleWithDialog;
			this.uid = uid;
			this.labelsChosen = labelsChosen;
			this.requiresFolder = requiresFolder;
		}

		/// <summary>
		/// folderIsValid comes from the folder check bound ahead of this step.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(bool folderIsValid)
		{
			// Any checked folder box fails here when the check reported false, including when no
			// folder was picked at all.
			if (Misc.nullableIsTrue(wed.chkFolder.IsChecked) && !folderIsValid)
			{
				TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.needToSelectAFolder), Tabbles_decl.sd(Resource1.error), wed, MessageBoxButton.OK, false);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// Same message as the missing negative sub-pattern, shown when "tag the file" is
			// selected without tags.
			if (Misc.nullableIsTrue(wed.rbTagTheFile.IsChecked) && !labelsChosen)
			{
				TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.pleaseChooseOne), Tabbles_decl.sd(Resource1.error), wed, MessageBoxButton.OK, false);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// Reuses the name of the rule being edited; a new rule is saved with no name.
			FSharpOption<string> name = ruleToEdit == null ? null : ruleToEdit.Value.ruName;
			// Unchecked pattern boxes save empty lists, even if text is still held in the cells.
			FSharpList<string> patterns = Misc.nullableIsTrue(wed.chkPattern.IsChecked) ? currentPatterns.contents : FSharpList<string>.Empty;
			FSharpList<string> patternsNeg = Misc.nullableIsTrue(wed.chkPatternNeg.IsChecked) ? currentPatternsNeg.contents : FSharpList<string>.Empty;
			FSharpOption<rulePath> path = null;
			// Both conditions are needed; requiresFolder ensures currentPath held Some when it was
			// computed, so Value below has something to read.
			if (requiresFolder && folderIsValid)
			{
				// The path and machine name of the picked folder go into the rule path, together
				// with the subfolder option.
				fileInDbFormat folder = currentPath.contents.Value;
				path = FSharpOption<rulePath>.Some(new rulePath(folder.fiPath, folder.fiMachineName, Misc.nullableIsTrue(wed.chkSubfolders.IsChecked)));
			}
			// A checked regular-expression box with blank text saves no regular expression.
			FSharpOption<string> regExp = Misc.nullableIsTrue(wed.chkRegExp.IsChecked) && !string.IsNullOrWhiteSpace(wed.txtRegExp.Text) ? FSharpOption<string>.Some(wed.txtRegExp.Text) : null;
			// labelsChosen already requires "tag the file", so the one-click option always saves
			// an empty list here.
			FSharpList<phTag> tags = labelsChosen ? currentLabels.contents : FSharpList<phTag>.Empty;
			// With the extension box unchecked, no extension is saved even if the cell still holds
			// text.
			FSharpOption<string> patternEnd = Misc.nullableIsTrue(wed.chkPatternEnd.IsChecked) ? currentPatternEnd.contents : null;
			// ruleToEdit is passed on as the rule being edited, so an existing rule goes through
			// the same save path as a new one.
			FSharpAsync<Unit> save = EditRuleAsync(wed, uid, name, patterns, patternsNeg, path, regExp, tags, patternEnd, ruleToEdit);
			// The save runs first, then the continuation built from CloseEditWindowAndRefresh with
			// the window, the editor callback and the user data.
			return AsyncPrimitives.MakeAsync<Unit>(new BindRefreshRulesStep(save, new CloseEditWindowAndRefresh(wed, uiEditRuleWithDialog, uid)));
		}
	}

	/// <summary>
	/// Shows a stored rule in the editor: its folder, patterns, extension, regular expression,
	/// dates and tags.
	/// </summary>
	internal sealed class FillEditorFromRule : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// The rule whose values are copied into the window.
		/// </summary>
		public wndEditRule wed;
		public logicalRule ru;

		internal FillEditorFromRule(wndEditRule wed, logicalRule ru)
		{
			this.wed = wed;
			this.ru = ru;
		}

		/// <summary>
		/// Copies one pattern group, positive or negative, into its controls; the main box is
		/// checked only when the group has at least one pattern.
		/// </summary>
		private static void showPattern(ruPattern p, CheckBox chk, TextBox txt, CheckBox wholeWord, CheckBox inPath, CheckBox inName, CheckBox inContent)
		{
			// An empty pattern list leaves the box unchecked, but the option boxes below are still
			// set from the stored flags.
			chk.IsChecked = !p.rpnPatterns.IsEmpty;
			// Patterns are shown joined with ", ", for example ["a"; "b"] shows as "a, b".
			txt.Text = string.Join(", ", p.rpnPatterns);
			wholeWord.IsChecked = p.rpnWholeWord;
			inPath.IsChecked = p.rpnSearchInPath;
			inName.IsChecked = p.rpnSearchInName;
			inContent.IsChecked = p.rpnSearchInContent;
		}

		/// <summary>
		/// Selects the combo box item whose string content equals the number; None or a number with
		/// no matching item leaves nothing selected.
		/// </summary>
		private static void selectNumber(ComboBox combo, FSharpOption<int> n)
		{
			// Cleared first so that a value left from earlier does not stay selected when nothing
			// matches.
			combo.SelectedItem = null;
			if (n == null)
			{
				return;
			}
			// Every item is checked and a later match replaces an earlier one; for example Some 7
			// selects the item with content "7".
			foreach (object item in combo.Items)
			{
				ComboBoxItem cbi = item as ComboBoxItem;
				if (cbi != null && string.Equals(cbi.Content as string, n.Value.ToString()))
				{
					combo.SelectedItem = cbi;
				}
			}
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Checking chkFolder raises its Checked handler, which enables the folder button and
			// subfolder option; without a stored path they are left as they were.
			if (ru.ruPath != null)
			{
				rulePath rp = ru.ruPath.Value;
				// Builds the folder entry that EditRuleBoolState reads on save, with the owner of
				// the rule as the owner.
				currentPath.contents = FSharpOption<fileInDbFormat>.Some(new fileInDbFormat(rp.rpPath, rp.rpMachineName, ru.ruIdUserOwner, true));
				wed.chkFolder.IsChecked = true;
				wed.btnFolder.Content = rp.rpPath;
				wed.chkSubfolders.IsChecked = rp.rpSubfolders;
			}
			// The positive and negative groups go to their own controls, so the same helper serves
			// both.
			showPattern(ru.ruPatterns, wed.chkPattern, wed.txtFileNamePattern, wed.chkWholeWord, wed.chkInFilePath, wed.chkInFileName, wed.chkInFileContent);
			showPattern(ru.ruPatternsNeg, wed.chkPatternNeg, wed.txtFileNamePatternNeg, wed.chkWholeWordNeg, wed.chkInFilePathNeg, wed.chkInFileNameNeg, wed.chkInFileContentNeg);
			// Extension and regular expression are set only when present; otherwise their controls
			// keep their state.
			if (ru.ruPatternEnd != null)
			{
				wed.chkPatternEnd.IsChecked = true;
				wed.txtFileNamePatternEnd.Text = ru.ruPatternEnd.Value;
			}
			if (ru.ruRegExp != null)
			{
				wed.chkRegExp.IsChecked = true;
				wed.txtRegExp.Text = ru.ruRegExp.Value;
			}
			// None counts as false, so the content option is cleared for rules without it.
			wed.chkRegexpInContent.IsChecked = ru.ruRegExpInContent != null && ru.ruRegExpInContent.Value;
			// Any date part present turns the date box on, which raises the handler that enables
			// the date fields.
			bool hasDates = ru.ruStartYear != null || ru.ruStartMonth != null || ru.ruStartDay != null || ru.ruEndYear != null || ru.ruEndMonth != null || ru.ruEndDay != null;
			// Setting this to false unchecks the box; WPF raises the Unchecked handler only if it
			// was checked before.
			wed.fileDateAndTheFileWas.IsChecked = hasDates;
			// Day and month are matched by their number's text; the year boxes below take the
			// number as text instead.
			selectNumber(wed.cmbFileDateStartDay, ru.ruStartDay);
			selectNumber(wed.cmbFileDateStartMonth, ru.ruStartMonth);
			selectNumber(wed.cmbFileDateEndDay, ru.ruEndDay);
			selectNumber(wed.cmbFileDateEndMonth, ru.ruEndMonth);
			// A missing year clears the box, so HasDateFilter then treats that year as unset.
			wed.txtFileDateStartYear.Text = ru.ruStartYear == null ? "" : ru.ruStartYear.Value.ToString();
			wed.txtFileDateEndYear.Text = ru.ruEndYear == null ? "" : ru.ruEndYear.Value.ToString();
			// The popup flag picks which radio button is selected; selecting "tag the file" raises
			// its Checked handler.
			if (ru.ruShowPopup)
			{
				wed.rbOneClickTag.IsChecked = true;
			}
			else
			{
				wed.rbTagTheFile.IsChecked = true;
			}
			// Only the tag part of each coloured tag is kept; the colours are not stored in the
			// shared cell.
			FSharpList<phTag> tags = ListModule.Map<logicalTagWithColor, phTag>(FSharpFunc<logicalTagWithColor, phTag>.FromConverter(t => t.ltcLt), ru.ruTags);
			currentLabels.contents = tags;
			// The tag button shows the tag names joined with ", ".
			wed.btnTargetTabble.Content = ListUtils.aggregateStringList(", ", ListModule.Map<phTag, string>(FSharpFunc<phTag, string>.FromConverter(t => t.pgName), tags));
			// All the work is done synchronously, so an async that completes at once is returned.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}
}
