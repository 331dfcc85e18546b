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
	/// The editing state lives in static refs in Caching.RuleState rather than on the dialog, so
	/// every dialog that reads or writes .contents shares it.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpOption<fileInDbFormat>> currentPath
	{
		get { return Caching.RuleState.abdn; }
	}

	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpList<phTag>> currentLabels
	{
		get { return Caching.RuleState.abdo; }
	}

	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpList<string>> currentPatterns
	{
		get { return Caching.RuleState.abdp; }
	}

	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpList<string>> currentPatternsNeg
	{
		get { return Caching.RuleState.abdq; }
	}

	[CompilationMapping(SourceConstructFlags.Value)]
	public static FSharpRef<FSharpOption<string>> currentPatternEnd
	{
		get { return Caching.RuleState.abdr; }
	}

	internal static void SetDefaultPatternEnd(wndEditRule wed, Unit unitVar0)
	{
		wed.chkPatternEnd.IsChecked = true;
		wed.txtFileNamePatternEnd.IsEnabled = true;
		// Default extensions are written only when the box is empty or whitespace, so text the
		// user already typed is never replaced. Checking the box and enabling the field happen
		// either way.
		if (string.Equals(wed.txtFileNamePatternEnd.Text.Trim(), ""))
		{
			wed.txtFileNamePatternEnd.Text =
				".docx, .doc, .txt, .xls, .xlsx, .pptx, .ppt, .csv, .rtf, .pdf, .epub, .jpg, .mp3, .zip";
		}
	}

	/// <summary>
	/// Any one set part means the rule has a date filter. A year counts when its text is not blank.
	/// A month or day counts when its combo has a selection whose content is not "". Disabled
	/// controls are still read, so values left in them still count.
	/// </summary>
	internal static bool HasDateFilter(wndEditRule wed, Unit unitVar)
	{
		bool obj;
		if (((Selector)wed.cmbFileDateStartMonth).SelectedItem == null)
		{
			obj = false;
		}
		else
		{
			// Each item must be a ComboBoxItem with string content; any other item or content type
			// throws InvalidCastException here.
			obj = !string.Equals((string)((ComboBoxItem)((Selector)wed.cmbFileDateStartMonth).SelectedItem).Content, "");
		}

		bool flag = obj;
		object selectedItem = ((Selector)wed.cmbFileDateEndMonth).SelectedItem;
		bool obj2;
		if (selectedItem == null)
		{
			obj2 = false;
		}
		else
		{
			obj2 = !string.Equals((string)((ComboBoxItem)((Selector)wed.cmbFileDateEndMonth).SelectedItem).Content, "");
		}

		bool flag1 = obj2;
		selectedItem = ((Selector)wed.cmbFileDateStartDay).SelectedItem;
		bool obj3;
		if (selectedItem == null)
		{
			obj3 = false;
		}
		else
		{
			obj3 = !string.Equals((string)((ComboBoxItem)((Selector)wed.cmbFileDateStartDay).SelectedItem).Content, "");
		}

		bool flag2 = obj3;
		selectedItem = ((Selector)wed.cmbFileDateEndDay).SelectedItem;
		bool obj4;
		if (selectedItem == null)
		{
			obj4 = false;
		}
		else
		{
			obj4 = !string.Equals((string)((ComboBoxItem)((Selector)wed.cmbFileDateEndDay).SelectedItem).Content, "");
		}

		bool flag3 = obj4;
		// A start year alone is enough, so the other parts only matter when that box is blank.
		if (string.IsNullOrWhiteSpace(wed.txtFileDateStartYear.Text))
		{
			return !string.IsNullOrWhiteSpace(wed.txtFileDateEndYear.Text) || flag || flag2 || flag1 || flag3;
		}

		return true;
	}

	/// <summary>
	/// The save workflow is only wrapped in Delay here; it runs when the async is started, and
	/// starting it twice runs it twice.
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
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(fSharpFunc);
	}

	/// <summary>
	/// The checks run in a fixed order, and the first failure shows one message and ends the
	/// workflow through Zero, which completes without doing anything. Later errors show only after
	/// that one is corrected and the form is submitted again.
	/// </summary>
	internal static FSharpAsync<Unit> ShowEditValidationAsync(wndEditRule wed , FSharpOption<logicalRule> ruleToEdit, FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, userData uid, bool errMancaIlSottoPatternNeg,
		bool specificatoInsideFileMaNonEstensione,
		bool specificatoInsideFileMaNonEstensioneNeg, bool specificatoInsideFileMaNonEstensioneRegexp, Unit unitVar)
	{
		if (errMancaIlSottoPatternNeg)
		{
			// Only this error also reveals the inline validator next to the negative file-contains
			// field.
			wed.txtValidatorFileContainsNeg.Visibility = Visibility.Visible;
			TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.pleaseChooseOne), Tabbles_decl.sd(Resource1.error), wed, MessageBoxButton.OK, false);
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
		// The three inside-file flags share one message, so the user is not told which of the
		// three patterns caused it.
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
		// Labels count only when "tag the file" is chosen and at least one label is picked. With
		// another option chosen this is always false.
		if (Misc.nullableIsTrue(wed.rbTagTheFile.IsChecked))
		{
			labelsChosen = !ListModule.IsEmpty(currentLabels.contents);
		}
		else
		{
			labelsChosen = false;
		}
		bool requiresFolder;
		// A folder is required only when the folder box is checked and a path is held. An F# None
		// is null, so a checked box with no chosen path gives false.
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
		// The folder check is deferred and its bool result is bound into the next step, so nothing
		// runs until the returned async is started.
		FSharpAsync<bool> fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new editRule.FolderPathValidator(requiresFolder));
		FSharpFunc<bool, FSharpAsync<Unit>> fSharpFunc = new editRule.EditRuleBoolState(wed, ruleToEdit, uiEditRuleWithDialog, uid, labelsChosen, requiresFolder);
		return AsyncPrimitives.MakeAsync(new editRule.AsyncBoolBind(fSharpAsync, fSharpFunc));
	}

	/// <summary>
	/// Filling the dialog is deferred the same way, and the argument counts make F# see this as a
	/// curried function of two arguments.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1 })]
	public static FSharpAsync<Unit> fillEditDialogFromRule(wndEditRule wed, logicalRule ru)
	{
		var fSharpFunc = new editRule.RuleEditorStepFour(wed, ru);
		return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(fSharpFunc);
	}

	/// <summary>
	/// This and the matching detacher add and remove one handler on Checked. Removal only works
	/// when the detacher gets the same delegate instance that was attached.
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
			// F# unit is represented as null.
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

	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class RoutedCallbackInvoker
	{
		/// <summary>
		/// This adapts a curried F# callback to a WPF RoutedEventHandler, and InvokeFast applies
		/// sender and args in one call.
		/// </summary>
		public RoutedCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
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
	internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		[DebuggerNonUserCode]
		internal RoutedHandlerFactory()
		{
		}

		/// <summary>
		/// Every call builds a new delegate, so keep the returned instance if the handler must be
		/// detached later.
		/// </summary>
		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			return new RoutedEventHandler(new editRule.RoutedCallbackInvoker(callback).Invoke);
		}

		/// <summary>
		/// The factory holds no state, so one shared instance serves every caller.
		/// </summary>
		internal static readonly editRule.RoutedHandlerFactory Instance = new editRule.RoutedHandlerFactory();
	}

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

		/// <summary>
		/// This enables all six date controls; DisableDateFiltersHandler must list the same six, or
		/// a toggle will leave some controls stuck.
		/// </summary>
		internal void Invoke(object s, RoutedEventArgs ea)
		{
			this.Dialog.txtFileDateStartYear.IsEnabled = true;
			this.Dialog.txtFileDateEndYear.IsEnabled = true;
			((UIElement)this.Dialog.cmbFileDateStartMonth).IsEnabled = true;
			((UIElement)this.Dialog.cmbFileDateEndMonth).IsEnabled = true;
			((UIElement)this.Dialog.cmbFileDateEndDay).IsEnabled = true;
			((UIElement)this.Dialog.cmbFileDateStartDay).IsEnabled = true;
		}

		public wndEditRule Dialog;
	}

	/// <summary>
	/// This matches CheckedAttacher but for the Unchecked event, so it can be paired with
	/// DisableDateFiltersHandler.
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
			// Controls are only disabled, and their values are not cleared.
			this.Dialog.txtFileDateStartYear.IsEnabled = false;
			this.Dialog.txtFileDateEndYear.IsEnabled = false;
			((UIElement)this.Dialog.cmbFileDateStartMonth).IsEnabled = false;
			((UIElement)this.Dialog.cmbFileDateEndMonth).IsEnabled = false;
			((UIElement)this.Dialog.cmbFileDateEndDay).IsEnabled = false;
			((UIElement)this.Dialog.cmbFileDateStartDay).IsEnabled = false;
		}

		public wndEditRule Dialog;
	}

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

		/// <summary>
		/// This only enables the folder button and the subfolder box. Nothing in this class
		/// disables them again.
		/// </summary>
		internal void Invoke(object s, RoutedEventArgs ea)
		{
			((UIElement)this.Dialog.btnFolder).IsEnabled = true;
			((UIElement)this.Dialog.chkSubfolders).IsEnabled = true;
		}

		public wndEditRule Dialog;
	}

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
}
