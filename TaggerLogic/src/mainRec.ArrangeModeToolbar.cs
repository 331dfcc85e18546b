/*
 * Connects the quick tabble selector's radio buttons and menu items to F# async work, and shows
 * the about box. ArrangeModeQuickDialogAsync reads which of three sort buttons is checked. It
 * stores the resulting arrange mode in one of two Misc globals, chosen by the keyboard-state tag,
 * and returns an async that later runs a rebuild step with that mode. The attacher/detacher pairs
 * add and remove a RoutedEventHandler on a RadioButton's Checked event or a MenuItem's Click
 * event, and the four factories turn a curried F# callback into such a handler through a bridge
 * object. The ToolbarClickHandler classes start RunQuickDialogKeyboardUpdate on the calling
 * thread, and AboutBoxHandler builds a modal about window whose registration line comes from the
 * user's license case.
 */
using System;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
	/// <summary>
	/// F# function from unit to async that captures the selector, keyboard state and window.
	/// Reading the buttons and writing the global happen when Invoke is called, not when the
	/// returned async runs; only the rebuild step is deferred.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ArrangeModeQuickDialogAsync : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
	{
		/// <summary>
		/// Supplies the three sort toggle buttons read in Invoke, and is handed on to
		/// FlatOrderedTabblesStep.
		/// </summary>
		public global::TaggerLibCSharp.uc_quick_tabble_selector Selector;

		public global::Misc.che_cosa_sto_digitando_da_tastiera KeyboardState;

		/// <summary>
		/// Not used in Invoke except to pass it unchanged to FlatOrderedTabblesStep.
		/// </summary>
		public global::System.Windows.Window dialog_win;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ArrangeModeQuickDialogAsync(global::TaggerLibCSharp.uc_quick_tabble_selector ts, global::Misc.che_cosa_sto_digitando_da_tastiera ccs, global::System.Windows.Window dialog_win)
		{
			this.Selector = ts;
			this.KeyboardState = ccs;
			this.dialog_win = dialog_win;
		}

		public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The buttons are tested in a fixed order: name, then recent-added, then recent-open.
			// If more than one reported checked, the earliest in that order decides the mode.
			global::Tabbles_decl.arrange_mode_quick_dialog checkedMode;
			if (global::Misc.nullableIsTrue(this.Selector.btnSortByName.IsChecked))
			{
				// Name sorting maps to the tree arrangement. The other two buttons map to a flat
				// arrangement with a sort key.
				checkedMode = global::Tabbles_decl.arrange_mode_quick_dialog.Amq_tree;
			}
			else if (global::Misc.nullableIsTrue(this.Selector.btnSortByRecentAddedToFiles.IsChecked))
			{
				// Flat list ordered by the compact_sort case for recently added links.
				checkedMode = global::Tabbles_decl.arrange_mode_quick_dialog.NewAmqFlat(global::Tabbles_decl.compact_sort.Cs_recent_link);
			}
			else if (global::Misc.nullableIsTrue(this.Selector.btnSortByRecentOpen.IsChecked))
			{
				checkedMode = global::Tabbles_decl.arrange_mode_quick_dialog.NewAmqFlat(global::Tabbles_decl.compact_sort.Cs_recent_usage);
			}
			else
			{
				// When none of the three buttons reports checked, the mode comes from fail2 with a
				// marker message instead of from a button.
				checkedMode = global::Tabbles_decl.fail2<global::Tabbles_decl.arrange_mode_quick_dialog>("nothing checked r49uir84");
			}
			global::Tabbles_decl.arrange_mode_quick_dialog mode = checkedMode;
			global::Microsoft.FSharp.Control.FSharpAsync<Unit> first;
			// Tags 1, 2, 3 and 4 all store the mode in gArrangeModeQuickTag, and every other tag,
			// for example 0, stores it in gArrangeModeQuickOpen. The two globals therefore
			// remember separate modes. Every branch also sets first to Zero, an async that
			// finishes with unit and does nothing else.
			switch (this.KeyboardState.Tag)
			{
				case 1:
				case 3:
					Misc.gArrangeModeQuickTag = mode;
					first = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
					break;
				case 2:
					Misc.gArrangeModeQuickTag = mode;
					first = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
					break;
				case 4:
					Misc.gArrangeModeQuickTag = mode;
					first = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
					break;
				default:
					// Only path that writes gArrangeModeQuickOpen; it also catches any tag value
					// outside 1 to 4.
					Misc.gArrangeModeQuickOpen = mode;
					first = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
					break;
			}
			// Delay postpones building the FlatOrderedTabblesStep computation until the async
			// actually runs, and hands it the same mode that was just stored in the global.
			global::Microsoft.FSharp.Control.FSharpAsync<Unit> rebuild = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.FlatOrderedTabblesStep(this.Selector, this.dialog_win, mode));
			global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> continuation = new mainRec.ContinueWithSecondComputation(rebuild);
			// Wraps first and the continuation holding the delayed rebuild into one async. Nothing
			// in it runs until the caller starts the result.
			return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new mainRec.SequenceAsyncSecondStep(first, continuation));
		}
	}

	/// <summary>
	/// Adds a handler to a RadioButton's Checked event, paired with RadioCheckedDetacher for
	/// removal. Removal only takes effect for a delegate equal to the one added, meaning the same
	/// method on the same target object.
	/// </summary>
	[global::System.Serializable]
	internal sealed class RadioCheckedAttacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Windows.Controls.RadioButton eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal RadioCheckedAttacher(global::System.Windows.Controls.RadioButton eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked += eventDelegate;
			// F# represents the unit value as null, so this is the unit result.
			return null;
		}
	}

	/// <summary>
	/// Removes a handler from the Checked event of the RadioButton captured at construction.
	/// Passing a delegate that was never added changes nothing.
	/// </summary>
	[global::System.Serializable]
	internal sealed class RadioCheckedDetacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Windows.Controls.RadioButton eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal RadioCheckedDetacher(global::System.Windows.Controls.RadioButton eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Holds a curried callback that takes the sender and then the event args. Its Invoke has the
	/// RoutedEventHandler signature, so it can back a WPF delegate.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class RoutedEventCallbackBridge
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback;

		public RoutedEventCallbackBridge(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, global::System.Windows.RoutedEventArgs delegateArg1)
		{
			// InvokeFast applies both arguments in one call instead of building the intermediate
			// one-argument function. The unit result is discarded.
			FSharpFunc<object, global::System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	[global::System.Serializable]
	internal sealed class RoutedEventHandlerFactory9 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>>, global::System.Windows.RoutedEventHandler>
	{
		/// <summary>
		/// Single shared instance; the factory has no fields, so one object serves every call.
		/// </summary>
		internal static readonly mainRec.RoutedEventHandlerFactory9 Instance = new mainRec.RoutedEventHandlerFactory9();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal RoutedEventHandlerFactory9()
		{
		}

		public override global::System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			// Creates a new bridge on each call. Two calls with the same callback therefore give
			// delegates with different targets, and those delegates do not compare equal. A
			// detacher must receive the exact handler instance that was attached.
			return new global::System.Windows.RoutedEventHandler(new mainRec.RoutedEventCallbackBridge(callback).Invoke);
		}
	}

	/// <summary>
	/// Click-style handler that captures the same selector, keyboard state and window as
	/// ArrangeModeQuickDialogAsync. It ignores its sender and args.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class ToolbarClickHandler
	{
		public global::TaggerLibCSharp.uc_quick_tabble_selector Selector;

		public global::Misc.che_cosa_sto_digitando_da_tastiera KeyboardState;

		public global::System.Windows.Window dialog_win;

		public ToolbarClickHandler(global::TaggerLibCSharp.uc_quick_tabble_selector ts, global::Misc.che_cosa_sto_digitando_da_tastiera ccs, global::System.Windows.Window dialog_win)
		{
			this.Selector = ts;
			this.KeyboardState = ccs;
			this.dialog_win = dialog_win;
		}

		internal void Invoke(object s, global::System.Windows.RoutedEventArgs ea)
		{
			// Builds the async from the captured triple, passing null as the final argument.
			global::Microsoft.FSharp.Control.FSharpAsync<Unit> fSharpAsync = mainRec.RunQuickDialogKeyboardUpdate(this.Selector, this.KeyboardState, this.dialog_win, null);
			// StartImmediate runs the computation on the calling thread up to its first
			// asynchronous wait, so the work begins before this handler returns. The computation
			// is first wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled, and the null
			// cancellation argument is the F# None, so the default token applies.
			global::Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fSharpAsync), null);
		}
	}

	/// <summary>
	/// Same add-to-Checked behaviour as RadioCheckedAttacher, kept as a separate class for another
	/// RadioButton binding.
	/// </summary>
	[global::System.Serializable]
	internal sealed class SortRadioCheckedAttacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Windows.Controls.RadioButton eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal SortRadioCheckedAttacher(global::System.Windows.Controls.RadioButton eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removal counterpart of SortRadioCheckedAttacher on the Checked event.
	/// </summary>
	[global::System.Serializable]
	internal sealed class SortRadioCheckedDetacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Windows.Controls.RadioButton eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal SortRadioCheckedDetacher(global::System.Windows.Controls.RadioButton eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Same curried-callback bridge as RoutedEventCallbackBridge, created by
	/// RoutedEventHandlerFactoryTwo.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class RoutedEventCallbackBridgeTwo
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback;

		public RoutedEventCallbackBridgeTwo(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, global::System.Windows.RoutedEventArgs delegateArg1)
		{
			FSharpFunc<object, global::System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Stateless factory shared through Instance. Each call wraps a callback in a new
	/// RoutedEventCallbackBridgeTwo.
	/// </summary>
	[global::System.Serializable]
	internal sealed class RoutedEventHandlerFactoryTwo : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>>, global::System.Windows.RoutedEventHandler>
	{
		internal static readonly mainRec.RoutedEventHandlerFactoryTwo Instance = new mainRec.RoutedEventHandlerFactoryTwo();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal RoutedEventHandlerFactoryTwo()
		{
		}

		public override global::System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			return new global::System.Windows.RoutedEventHandler(new mainRec.RoutedEventCallbackBridgeTwo(callback).Invoke);
		}
	}

	/// <summary>
	/// Same behaviour as ToolbarClickHandler: it starts RunQuickDialogKeyboardUpdate with the
	/// captured triple.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class ToolbarClickHandlerTwo
	{
		public global::TaggerLibCSharp.uc_quick_tabble_selector Selector;

		public global::Misc.che_cosa_sto_digitando_da_tastiera KeyboardState;

		public global::System.Windows.Window dialog_win;

		public ToolbarClickHandlerTwo(global::TaggerLibCSharp.uc_quick_tabble_selector ts, global::Misc.che_cosa_sto_digitando_da_tastiera ccs, global::System.Windows.Window dialog_win)
		{
			this.Selector = ts;
			this.KeyboardState = ccs;
			this.dialog_win = dialog_win;
		}

		internal void Invoke(object s, global::System.Windows.RoutedEventArgs ea)
		{
			global::Microsoft.FSharp.Control.FSharpAsync<Unit> fSharpAsync = mainRec.RunQuickDialogKeyboardUpdate(this.Selector, this.KeyboardState, this.dialog_win, null);
			global::Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fSharpAsync), null);
		}
	}

	/// <summary>
	/// Third Checked-event attacher with the same behaviour, paired with ModeRadioCheckedDetacher.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ModeRadioCheckedAttacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Windows.Controls.RadioButton eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ModeRadioCheckedAttacher(global::System.Windows.Controls.RadioButton eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removal counterpart of ModeRadioCheckedAttacher.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ModeRadioCheckedDetacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Windows.Controls.RadioButton eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ModeRadioCheckedDetacher(global::System.Windows.Controls.RadioButton eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.eventTarget.Checked -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Curried-callback bridge created by RoutedEventHandlerFactoryThree.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class RoutedEventCallbackBridgeThree
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback;

		public RoutedEventCallbackBridgeThree(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, global::System.Windows.RoutedEventArgs delegateArg1)
		{
			FSharpFunc<object, global::System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Stateless factory producing handlers backed by RoutedEventCallbackBridgeThree.
	/// </summary>
	[global::System.Serializable]
	internal sealed class RoutedEventHandlerFactoryThree : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>>, global::System.Windows.RoutedEventHandler>
	{
		internal static readonly mainRec.RoutedEventHandlerFactoryThree Instance = new mainRec.RoutedEventHandlerFactoryThree();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal RoutedEventHandlerFactoryThree()
		{
		}

		public override global::System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			return new global::System.Windows.RoutedEventHandler(new mainRec.RoutedEventCallbackBridgeThree(callback).Invoke);
		}
	}

	/// <summary>
	/// Same behaviour as ToolbarClickHandler, as a separate type for the third binding.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class ToolbarClickHandlerThree
	{
		public global::TaggerLibCSharp.uc_quick_tabble_selector Selector;

		public global::Misc.che_cosa_sto_digitando_da_tastiera KeyboardState;

		public global::System.Windows.Window dialog_win;

		public ToolbarClickHandlerThree(global::TaggerLibCSharp.uc_quick_tabble_selector ts, global::Misc.che_cosa_sto_digitando_da_tastiera ccs, global::System.Windows.Window dialog_win)
		{
			this.Selector = ts;
			this.KeyboardState = ccs;
			this.dialog_win = dialog_win;
		}

		internal void Invoke(object s, global::System.Windows.RoutedEventArgs ea)
		{
			global::Microsoft.FSharp.Control.FSharpAsync<Unit> fSharpAsync = mainRec.RunQuickDialogKeyboardUpdate(this.Selector, this.KeyboardState, this.dialog_win, null);
			global::Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fSharpAsync), null);
		}
	}

	/// <summary>
	/// Adds a handler to a MenuItem's Click event rather than to a RadioButton's Checked event.
	/// </summary>
	[global::System.Serializable]
	internal sealed class MenuItemClickAttacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		public global::System.Windows.Controls.MenuItem TargetMenuItem;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal MenuItemClickAttacher(global::System.Windows.Controls.MenuItem mi)
		{
			this.TargetMenuItem = mi;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.TargetMenuItem.Click += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removal counterpart of MenuItemClickAttacher. The delegate passed must equal the one that
	/// was added.
	/// </summary>
	[global::System.Serializable]
	internal sealed class MenuItemClickDetacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		public global::System.Windows.Controls.MenuItem TargetMenuItem;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal MenuItemClickDetacher(global::System.Windows.Controls.MenuItem mi)
		{
			this.TargetMenuItem = mi;
		}

		public override Unit Invoke(global::System.Windows.RoutedEventHandler eventDelegate)
		{
			this.TargetMenuItem.Click -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Curried-callback bridge created by RoutedEventHandlerFactoryFour.
	/// </summary>
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class RoutedEventCallbackBridgeFour
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback;

		public RoutedEventCallbackBridgeFour(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, global::System.Windows.RoutedEventArgs delegateArg1)
		{
			FSharpFunc<object, global::System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Stateless factory producing handlers backed by RoutedEventCallbackBridgeFour.
	/// </summary>
	[global::System.Serializable]
	internal sealed class RoutedEventHandlerFactoryFour : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>>, global::System.Windows.RoutedEventHandler>
	{
		internal static readonly mainRec.RoutedEventHandlerFactoryFour Instance = new mainRec.RoutedEventHandlerFactoryFour();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal RoutedEventHandlerFactoryFour()
		{
		}

		public override global::System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.Windows.RoutedEventArgs, Unit>> callback)
		{
			return new global::System.Windows.RoutedEventHandler(new mainRec.RoutedEventCallbackBridgeFour(callback).Invoke);
		}
	}

	/// <summary>
	/// Predicate used with Seq.exists. It is true when a candidate string equals the captured
	/// license's ldSerial.
	/// </summary>
	[global::System.Serializable]
	internal sealed class LicenseSerialMatcher : global::Microsoft.FSharp.Core.FSharpFunc<string, bool>
	{
		public global::Tabbles_decl.licenseData License;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal LicenseSerialMatcher(global::Tabbles_decl.licenseData s)
		{
			this.License = s;
		}

		public override bool Invoke(string h)
		{
			// Static string.Equals compares ordinally: two nulls count as equal, and null against
			// a non-null string does not.
			return string.Equals(h, this.License.ldSerial);
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal static class AboutBoxHandler
	{
		/// <summary>
		/// Static because nothing is captured; s and ea are ignored. It blocks in ShowDialog until
		/// the about window closes.
		/// </summary>
		internal static void Invoke(object s, global::System.Windows.RoutedEventArgs ea)
		{
			global::TaggerLibCSharp.wnd_about_box wnd_about_box = new global::TaggerLibCSharp.wnd_about_box();
			global::System.Windows.Controls.TextBlock textBlock = wnd_about_box.lbl_version;
			string text = myLog.code_version();
			// The label is the localized version resource followed directly by code_version's
			// text, with no separator added here.
			textBlock.Text = Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.version) + text;
			global::Tabbles_decl.userData uid = Misc.getUid();
			global::Tabbles_decl.tabbles_version_you_have_bought udLicense = uid.udLicense;
			string registration;
			// Groups license tags into registration texts: 0 and 13 give the free text, 1, 6 and
			// 10 give corporate, 2, 7 and 11 give business, 3 and 9 give student, and 5, 8 and 12
			// give basic. Any other tag goes to the default branch.
			switch (udLicense.Tag)
			{
				case 0:
				case 13:
					registration = Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.freeVersion_2);
					break;
				case 1:
				case 6:
				case 10:
					registration = Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.reg_corporate);
					break;
				case 2:
				case 7:
				case 11:
					registration = Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.reg_business);
					break;
				case 3:
				case 9:
					registration = Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.reg_student);
					break;
				case 5:
				case 8:
				case 12:
					registration = Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.reg_basic);
					break;
				default:
				{
					// The default branch treats the license as the home case and reads its
					// licenseData.
					global::Tabbles_decl.licenseData licenseData = ((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4)udLicense).Item;
					// If any entry of hardcodedSerialGaotdHomeNoCloud equals the license's
					// ldSerial, the small-groups text is used. Otherwise the home text is used.
					registration = (global::Microsoft.FSharp.Collections.SeqModule.Exists<string>(new mainRec.LicenseSerialMatcher(licenseData), Tabbles_decl.hardcodedSerialGaotdHomeNoCloud) ? Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.registeredAsSmallGroups) : Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.reg_home));
					break;
				}
			}
			udLicense = uid.udLicense;
			string expiration;
			// The same tag also picks the expiration part. Tags 0 and 13 give an empty string, so
			// the label then shows only the registration text.
			switch (udLicense.Tag)
			{
				case 0:
				case 13:
					expiration = "";
					break;
				case 1:
					// Each licensed case passes its own Item to FormatLicenseExpiration. For
					// example, tag 9 yields the student registration text plus the expiration
					// formatted from that case's Item.
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4)udLicense).Item);
					break;
				case 2:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4)udLicense).Item);
					break;
				case 3:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4)udLicense).Item);
					break;
				case 5:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4)udLicense).Item);
					break;
				case 6:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5)udLicense).Item);
					break;
				case 7:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5)udLicense).Item);
					break;
				case 8:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5)udLicense).Item);
					break;
				case 9:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5)udLicense).Item);
					break;
				case 10:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate)udLicense).Item);
					break;
				case 11:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Cv_business)udLicense).Item);
					break;
				case 12:
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Cv_basic)udLicense).Item);
					break;
				default:
					// Default mirrors the registration switch and formats the expiration from the
					// home case's Item.
					expiration = mainRec.FormatLicenseExpiration(((global::Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4)udLicense).Item);
					break;
			}
			// The two parts are joined with no separator; tag 0 shows the free-version text alone.
			wnd_about_box.lbl_reg_info.Text = registration + expiration;
			// Set before ShowDialog, because the startup location is applied when the window is
			// first shown.
			wnd_about_box.WindowStartupLocation = global::System.Windows.WindowStartupLocation.CenterScreen;
			wnd_about_box.ShowDialog();
		}
	}

	[global::System.Serializable]
	internal sealed partial class MenuClickAttacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.RoutedEventHandler, Unit>
	{
		/// <summary>
		/// MenuItem given to the constructor.
		/// </summary>
		public global::System.Windows.Controls.MenuItem Menu;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal MenuClickAttacher(global::System.Windows.Controls.MenuItem mi)
		{
			this.Menu = mi;
		}
	}
}
