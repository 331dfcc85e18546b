/*
 * Builds two chains of F# async steps that carry one set of dialog state from one continuation
 * object to the next. In the longer chain, ExitThenSelectorContinuation first runs the async
 * returned by terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick. DispatchThenSelectorContinuation
 * then runs the async from Tabbles_decl.disp(), and only after both complete does a
 * QuickTabbleContinuation receive control with all sixteen values, kitsInAtb included. In the
 * shorter chain, DispatchThenStateContinuation runs disp() and then hands the same values, minus
 * kitsInAtb, to QuickTabbleStateLite. Each hop is joined by an AsyncBind wrapper that calls
 * AsyncPrimitives.Bind, so a later step starts only when the earlier async finishes. Because state
 * moves only through constructor arguments, a field added to one step must be threaded through
 * every constructor call along its chain.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using System;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Threading;

public static partial class mainRec
{
	/// <summary>
	/// Adapts one bind to the shape MakeAsync expects, a function from an activation context to
	/// AsyncReturn. Invoke hands the stored computation and binder to AsyncPrimitives.Bind. Bind
	/// starts the computation under ctxt, and when it yields unit, passes that unit to binder and
	/// continues with the async binder returns.
	/// </summary>
	[global::System.Serializable]
	internal sealed class AsyncBindFirst : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
	{
		/// <summary>
		/// The async that runs first. DebuggerBrowsable Never keeps this field and binder out of
		/// the debugger's variable views, so they can only be inspected through the object itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
		/// <summary>
		/// Receives the unit result of computation. The async it returns finishes the bind, so the
		/// whole wrapper completes only when that second async completes.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

		/// <summary>
		/// Only stores the two values. Nothing starts until the async machinery calls Invoke with
		/// an activation.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindFirst(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Runs under the caller's activation, so the success, exception and cancellation
		/// continuations of ctxt are reused. Under F# async semantics, if computation throws or is
		/// cancelled, binder is never called and the failure goes straight to ctxt.
		/// </summary>
		public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
		{
			return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Final continuation of the chain: holds the full dialog state, including the kitsInAtb list,
	/// for the redraw routine.
	/// </summary>
	[global::System.Serializable]
	internal sealed partial class QuickTabbleContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
	{
		/// <summary>
		/// Forwarded unchanged from step to step. In ExitThenSelectorContinuation this same
		/// function is invoked with null, the compiled value of unit, to obtain the first async of
		/// the selector chain.
		/// </summary>
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
		public global::Misc.che_cosa_sto_digitando_da_tastiera TypingState;
		public global::Tabbles_decl.suggestedTabblesComputationResult treeData;
		public global::Tabbles_decl.userData uid;
		/// <summary>
		/// DispatcherPriority is a WPF enum, a value type, so each step in the chain holds its own
		/// copy of the value rather than a shared reference.
		/// </summary>
		public global::System.Windows.Threading.DispatcherPriority DispatchPriority;
		/// <summary>
		/// TreeView and Panel are reference types, so this field and wp_tabbles point at the same
		/// control instances the chain was built with. They are not copies.
		/// </summary>
		public global::System.Windows.Controls.TreeView TreeViewControl;
		public global::System.Windows.Controls.Panel wp_tabbles;
		public global::TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
		/// <summary>
		/// A plain bool stored by value. Nothing in this file reads or branches on it; it is only
		/// carried forward.
		/// </summary>
		public bool ho_digitato_qualcosa;
		/// <summary>
		/// No step in this file reads or checks SearchPattern. A null or empty string is carried
		/// forward as it is.
		/// </summary>
		public string SearchPattern;
		public global::Misc.matching_criterion MatchCriterion;
		public global::System.Windows.Window dialog_win;
		public global::Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
		public global::System.Windows.Style tviStyle;
		public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
		/// <summary>
		/// An immutable F# list that only the selector chain carries. QuickTabbleStateLite has no
		/// matching field, so this list does not reach the shorter chain.
		/// </summary>
		public global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.ucTabbleTree> kitsInAtb;

		/// <summary>
		/// Stores each argument in the field of the same role. The fields stay public and are read
		/// directly when a following step is built, so whatever they hold at that moment is what
		/// moves on.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal QuickTabbleContinuation(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, global::Misc.che_cosa_sto_digitando_da_tastiera typingState, global::Tabbles_decl.suggestedTabblesComputationResult treeData, global::Tabbles_decl.userData uid, global::System.Windows.Threading.DispatcherPriority dispatchPriority, global::System.Windows.Controls.TreeView treeViewControl, global::System.Windows.Controls.Panel wp_tabbles, global::TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, bool ho_digitato_qualcosa, string searchPattern, global::Misc.matching_criterion matchCriterion, global::System.Windows.Window dialog_win, global::Tabbles_decl.arrange_mode_quick_dialog arrangeMode, global::System.Windows.Style tviStyle, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.ucTabbleTree> kitsInAtb)
		{
			this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
			this.TypingState = typingState;
			this.treeData = treeData;
			this.uid = uid;
			this.DispatchPriority = dispatchPriority;
			this.TreeViewControl = treeViewControl;
			this.wp_tabbles = wp_tabbles;
			this.TabbleSelector = tabbleSelector;
			this.ho_digitato_qualcosa = ho_digitato_qualcosa;
			this.SearchPattern = searchPattern;
			this.MatchCriterion = matchCriterion;
			this.dialog_win = dialog_win;
			this.ArrangeMode = arrangeMode;
			this.tviStyle = tviStyle;
			this.disableDropdownMenu = disableDropdownMenu;
			this.kitsInAtb = kitsInAtb;
		}
	}

	/// <summary>
	/// Joins the async from disp() to a QuickTabbleContinuation in the selector chain. It is built
	/// in DispatchThenSelectorContinuation.Invoke, and its Bind call makes the final step wait for
	/// disp's async to finish.
	/// </summary>
	[global::System.Serializable]
	internal sealed class AsyncBindSecond : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
	{
		/// <summary>
		/// Holds the async obtained from disp(). It runs when Invoke is called with an activation,
		/// not when this wrapper is constructed.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
		/// <summary>
		/// The QuickTabbleContinuation built one step earlier. Bind calls its Invoke with the unit
		/// result of computation.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

		/// <summary>
		/// Only captures the pair. Construction has no side effects beyond the two assignments.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindSecond(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Passing ctxt through keeps the final step on the same continuation set as the enclosing
		/// async. An exception from disp's async skips the QuickTabbleContinuation entirely.
		/// </summary>
		public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
		{
			return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Middle step of the selector chain. Its Invoke receives unit once the
	/// terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick async has finished, and then queues disp()
	/// before the final step.
	/// </summary>
	[global::System.Serializable]
	internal sealed class DispatchThenSelectorContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
	{
		/// <summary>
		/// The same sixteen fields as QuickTabbleContinuation, in the same order, so Invoke can
		/// forward them one to one without reshaping anything.
		/// </summary>
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
		public global::Misc.che_cosa_sto_digitando_da_tastiera TypingState;
		public global::Tabbles_decl.suggestedTabblesComputationResult treeData;
		public global::Tabbles_decl.userData uid;
		public global::System.Windows.Threading.DispatcherPriority DispatchPriority;
		public global::System.Windows.Controls.TreeView TreeViewControl;
		public global::System.Windows.Controls.Panel wp_tabbles;
		public global::TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
		public bool ho_digitato_qualcosa;
		public string SearchPattern;
		public global::Misc.matching_criterion MatchCriterion;
		public global::System.Windows.Window dialog_win;
		public global::Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
		public global::System.Windows.Style tviStyle;
		public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
		/// <summary>
		/// This list is forwarded to QuickTabbleContinuation but is never read or inspected in this
		/// class.
		/// </summary>
		public global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.ucTabbleTree> kitsInAtb;

		/// <summary>
		/// Takes the values in the order ExitThenSelectorContinuation.Invoke passes them. A
		/// reordering here must be matched at that call site.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal DispatchThenSelectorContinuation(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, global::Misc.che_cosa_sto_digitando_da_tastiera typingState, global::Tabbles_decl.suggestedTabblesComputationResult treeData, global::Tabbles_decl.userData uid, global::System.Windows.Threading.DispatcherPriority dispatchPriority, global::System.Windows.Controls.TreeView treeViewControl, global::System.Windows.Controls.Panel wp_tabbles, global::TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, bool ho_digitato_qualcosa, string searchPattern, global::Misc.matching_criterion matchCriterion, global::System.Windows.Window dialog_win, global::Tabbles_decl.arrange_mode_quick_dialog arrangeMode, global::System.Windows.Style tviStyle, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.ucTabbleTree> kitsInAtb)
		{
			this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
			this.TypingState = typingState;
			this.treeData = treeData;
			this.uid = uid;
			this.DispatchPriority = dispatchPriority;
			this.TreeViewControl = treeViewControl;
			this.wp_tabbles = wp_tabbles;
			this.TabbleSelector = tabbleSelector;
			this.ho_digitato_qualcosa = ho_digitato_qualcosa;
			this.SearchPattern = searchPattern;
			this.MatchCriterion = matchCriterion;
			this.dialog_win = dialog_win;
			this.ArrangeMode = arrangeMode;
			this.tviStyle = tviStyle;
			this.disableDropdownMenu = disableDropdownMenu;
			this.kitsInAtb = kitsInAtb;
		}

		/// <summary>
		/// _arg33 is the unit result of the previous step and is ignored. Its only role is to mark
		/// that the earlier async has completed.
		/// </summary>
		public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg33)
		{
			// disp() is called as soon as this step is reached, to obtain its async value. What
			// that async does runs once AsyncBindSecond's Bind starts it.
			global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> fSharpAsync = global::Tabbles_decl.disp();
			// Builds the final step from this object's current field values. For example, whatever
			// kitsInAtb holds when Invoke runs is the list QuickTabbleContinuation receives.
			global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new global::mainRec.QuickTabbleContinuation(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, TypingState, treeData, uid, DispatchPriority, TreeViewControl, wp_tabbles, TabbleSelector, ho_digitato_qualcosa, SearchPattern, MatchCriterion, dialog_win, ArrangeMode, tviStyle, disableDropdownMenu, kitsInAtb);
			// MakeAsync wraps the bind as an FSharpAsync and returns it to the enclosing Bind,
			// which continues with it. When disp's async yields unit, AsyncBindSecond invokes the
			// QuickTabbleContinuation with that unit.
			return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::mainRec.AsyncBindSecond(fSharpAsync, binder));
		}
	}

	/// <summary>
	/// Joins the async from terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick to
	/// DispatchThenSelectorContinuation. This is the outermost bind of the selector chain as it is
	/// built here.
	/// </summary>
	[global::System.Serializable]
	internal sealed class AsyncBindThird : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
	{
		/// <summary>
		/// Holds the async returned by invoking terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick
		/// with unit. It must complete before any later step runs.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
		/// <summary>
		/// The DispatchThenSelectorContinuation that takes over once computation yields unit.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

		/// <summary>
		/// Captures both references without starting either of them.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindThird(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// If the first async is cancelled or throws, neither disp() nor the final step is reached,
		/// because Bind never calls binder.
		/// </summary>
		public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
		{
			return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// First step of the selector chain as built here. Its Invoke runs the
	/// terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick async and then hands every field to
	/// DispatchThenSelectorContinuation.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ExitThenSelectorContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
	{
		/// <summary>
		/// Unlike the other steps, this class does more than forward this function. Its Invoke
		/// calls it to obtain the first async of the chain.
		/// </summary>
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
		public global::Misc.che_cosa_sto_digitando_da_tastiera TypingState;
		public global::Tabbles_decl.suggestedTabblesComputationResult treeData;
		public global::Tabbles_decl.userData uid;
		public global::System.Windows.Threading.DispatcherPriority DispatchPriority;
		public global::System.Windows.Controls.TreeView TreeViewControl;
		public global::System.Windows.Controls.Panel wp_tabbles;
		public global::TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
		public bool ho_digitato_qualcosa;
		public string SearchPattern;
		public global::Misc.matching_criterion MatchCriterion;
		public global::System.Windows.Window dialog_win;
		public global::Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
		public global::System.Windows.Style tviStyle;
		public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
		/// <summary>
		/// Carried through two more steps before it reaches QuickTabbleContinuation, the first type
		/// in the chain that could use it.
		/// </summary>
		public global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.ucTabbleTree> kitsInAtb;

		/// <summary>
		/// Mirrors the constructors of the two later selector steps. Each parameter lands in the
		/// field with the matching name.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ExitThenSelectorContinuation(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, global::Misc.che_cosa_sto_digitando_da_tastiera typingState, global::Tabbles_decl.suggestedTabblesComputationResult treeData, global::Tabbles_decl.userData uid, global::System.Windows.Threading.DispatcherPriority dispatchPriority, global::System.Windows.Controls.TreeView treeViewControl, global::System.Windows.Controls.Panel wp_tabbles, global::TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, bool ho_digitato_qualcosa, string searchPattern, global::Misc.matching_criterion matchCriterion, global::System.Windows.Window dialog_win, global::Tabbles_decl.arrange_mode_quick_dialog arrangeMode, global::System.Windows.Style tviStyle, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, global::Microsoft.FSharp.Collections.FSharpList<global::TaggerLibCSharp.ucTabbleTree> kitsInAtb)
		{
			this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
			this.TypingState = typingState;
			this.treeData = treeData;
			this.uid = uid;
			this.DispatchPriority = dispatchPriority;
			this.TreeViewControl = treeViewControl;
			this.wp_tabbles = wp_tabbles;
			this.TabbleSelector = tabbleSelector;
			this.ho_digitato_qualcosa = ho_digitato_qualcosa;
			this.SearchPattern = searchPattern;
			this.MatchCriterion = matchCriterion;
			this.dialog_win = dialog_win;
			this.ArrangeMode = arrangeMode;
			this.tviStyle = tviStyle;
			this.disableDropdownMenu = disableDropdownMenu;
			this.kitsInAtb = kitsInAtb;
		}

		/// <summary>
		/// _arg32 is the unit that started this step, and it is not used.
		/// </summary>
		public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg32)
		{
			// Invoke(null) passes F# unit, whose compiled value is null. The function is called
			// right away, but the async it returns is only started by AsyncBindThird's Bind.
			global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> fSharpAsync = this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick.Invoke(null);
			// The next step gets the same function reference along with the rest of the state, so
			// the later steps still hold it even though they do not call it.
			global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new global::mainRec.DispatchThenSelectorContinuation(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.TypingState, this.treeData, this.uid, this.DispatchPriority, this.TreeViewControl, this.wp_tabbles, this.TabbleSelector, this.ho_digitato_qualcosa, this.SearchPattern, this.MatchCriterion, this.dialog_win, this.ArrangeMode, this.tviStyle, this.disableDropdownMenu, this.kitsInAtb);
			// A full run goes like this: the termina async completes, AsyncBindThird calls
			// DispatchThenSelectorContinuation.Invoke, the disp async completes, and
			// AsyncBindSecond calls QuickTabbleContinuation.Invoke. That gives three steps in
			// strict sequence.
			return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::mainRec.AsyncBindThird(fSharpAsync, binder));
		}
	}

	/// <summary>
	/// A further bind wrapper with the same shape. Its Invoke runs computation under ctxt and then
	/// continues with the async that binder returns for the resulting unit.
	/// </summary>
	[global::System.Serializable]
	internal sealed class AsyncBindFourth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
	{
		/// <summary>
		/// The async that must finish first. It is hidden from debugger variable windows like the
		/// matching fields of the other wrappers.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
		/// <summary>
		/// Called with computation's unit result. The async it returns decides when the combined
		/// async completes.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

		/// <summary>
		/// Stores the pair without side effects.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindFourth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Delegates entirely to AsyncPrimitives.Bind, so exceptions and cancellation follow the
		/// usual F# async rules and skip binder.
		/// </summary>
		public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
		{
			return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}

	[global::System.Serializable]
	internal sealed partial class QuickTabbleStateLite : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
	{
		/// <summary>
		/// Final step of the shorter chain. QuickTabbleStateLite holds fifteen fields, the same as
		/// QuickTabbleContinuation minus kitsInAtb, and each one is filled from
		/// DispatchThenStateContinuation.
		/// </summary>
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
		public global::Misc.che_cosa_sto_digitando_da_tastiera TypingState;
		public global::Tabbles_decl.suggestedTabblesComputationResult treeData;
		public global::Tabbles_decl.userData uid;
		public global::System.Windows.Threading.DispatcherPriority DispatchPriority;
		public global::System.Windows.Controls.TreeView TreeViewControl;
		public global::System.Windows.Controls.Panel wp_tabbles;
		public global::TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
		public bool ho_digitato_qualcosa;
		public string SearchPattern;
		public global::Misc.matching_criterion MatchCriterion;
		public global::System.Windows.Window dialog_win;
		public global::Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
		public global::System.Windows.Style tviStyle;
		/// <summary>
		/// The last field of this state object. No list of trees follows it, unlike in the selector
		/// chain.
		/// </summary>
		public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

		/// <summary>
		/// Its parameter order matches the call in DispatchThenStateContinuation.Invoke, which
		/// passes fifteen positional arguments.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal QuickTabbleStateLite(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, global::Misc.che_cosa_sto_digitando_da_tastiera typingState, global::Tabbles_decl.suggestedTabblesComputationResult treeData, global::Tabbles_decl.userData uid, global::System.Windows.Threading.DispatcherPriority dispatchPriority, global::System.Windows.Controls.TreeView treeViewControl, global::System.Windows.Controls.Panel wp_tabbles, global::TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, bool ho_digitato_qualcosa, string searchPattern, global::Misc.matching_criterion matchCriterion, global::System.Windows.Window dialog_win, global::Tabbles_decl.arrange_mode_quick_dialog arrangeMode, global::System.Windows.Style tviStyle, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
		{
			this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
			this.TypingState = typingState;
			this.treeData = treeData;
			this.uid = uid;
			this.DispatchPriority = dispatchPriority;
			this.TreeViewControl = treeViewControl;
			this.wp_tabbles = wp_tabbles;
			this.TabbleSelector = tabbleSelector;
			this.ho_digitato_qualcosa = ho_digitato_qualcosa;
			this.SearchPattern = searchPattern;
			this.MatchCriterion = matchCriterion;
			this.dialog_win = dialog_win;
			this.ArrangeMode = arrangeMode;
			this.tviStyle = tviStyle;
			this.disableDropdownMenu = disableDropdownMenu;
		}
	}

	/// <summary>
	/// Joins the async from disp() to a QuickTabbleStateLite. It is created in
	/// DispatchThenStateContinuation.Invoke.
	/// </summary>
	[global::System.Serializable]
	internal sealed class AsyncBindFifth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
	{
		/// <summary>
		/// The async obtained from disp(). QuickTabbleStateLite waits on it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
		/// <summary>
		/// The QuickTabbleStateLite that Bind invokes with unit once disp's async completes.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

		/// <summary>
		/// Only captures the pair. Work begins when the activation reaches Invoke.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindFifth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Shares ctxt with the caller, so a failure in disp's async propagates there and
		/// QuickTabbleStateLite never runs.
		/// </summary>
		public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
		{
			return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Entry step of the shorter chain as built here. Unlike the selector chain, it does not run
	/// terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick first; it goes straight to disp() and then
	/// to QuickTabbleStateLite.
	/// </summary>
	[global::System.Serializable]
	internal sealed class DispatchThenStateContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
	{
		/// <summary>
		/// Forwarded unchanged to QuickTabbleStateLite. This class never invokes it.
		/// </summary>
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
		public global::Misc.che_cosa_sto_digitando_da_tastiera TypingState;
		public global::Tabbles_decl.suggestedTabblesComputationResult treeData;
		public global::Tabbles_decl.userData uid;
		public global::System.Windows.Threading.DispatcherPriority DispatchPriority;
		public global::System.Windows.Controls.TreeView TreeViewControl;
		public global::System.Windows.Controls.Panel wp_tabbles;
		public global::TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
		public bool ho_digitato_qualcosa;
		public string SearchPattern;
		public global::Misc.matching_criterion MatchCriterion;
		public global::System.Windows.Window dialog_win;
		public global::Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
		public global::System.Windows.Style tviStyle;
		public global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;

		/// <summary>
		/// Takes the same fifteen values QuickTabbleStateLite needs, so they pass straight through
		/// with nothing added or dropped.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal DispatchThenStateContinuation(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, global::Misc.che_cosa_sto_digitando_da_tastiera typingState, global::Tabbles_decl.suggestedTabblesComputationResult treeData, global::Tabbles_decl.userData uid, global::System.Windows.Threading.DispatcherPriority dispatchPriority, global::System.Windows.Controls.TreeView treeViewControl, global::System.Windows.Controls.Panel wp_tabbles, global::TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, bool ho_digitato_qualcosa, string searchPattern, global::Misc.matching_criterion matchCriterion, global::System.Windows.Window dialog_win, global::Tabbles_decl.arrange_mode_quick_dialog arrangeMode, global::System.Windows.Style tviStyle, global::Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
		{
			this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
			this.TypingState = typingState;
			this.treeData = treeData;
			this.uid = uid;
			this.DispatchPriority = dispatchPriority;
			this.TreeViewControl = treeViewControl;
			this.wp_tabbles = wp_tabbles;
			this.TabbleSelector = tabbleSelector;
			this.ho_digitato_qualcosa = ho_digitato_qualcosa;
			this.SearchPattern = searchPattern;
			this.MatchCriterion = matchCriterion;
			this.dialog_win = dialog_win;
			this.ArrangeMode = arrangeMode;
			this.tviStyle = tviStyle;
			this.disableDropdownMenu = disableDropdownMenu;
		}

		/// <summary>
		/// _arg30 is the unit that triggers this step, and it is ignored.
		/// </summary>
		public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg30)
		{
			// disp() is called at once to get its async. That async runs once AsyncBindFifth's
			// Bind starts it.
			global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> fSharpAsync = global::Tabbles_decl.disp();
			// Snapshots the current field values into a new QuickTabbleStateLite. Changes made to
			// this object after this line do not reach the final step.
			global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new global::mainRec.QuickTabbleStateLite(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, TypingState, treeData, uid, DispatchPriority, TreeViewControl, wp_tabbles, TabbleSelector, ho_digitato_qualcosa, SearchPattern, MatchCriterion, dialog_win, ArrangeMode, tviStyle, disableDropdownMenu);
			// The returned async completes only after disp's async and QuickTabbleStateLite's
			// async have both finished, in that order.
			return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::mainRec.AsyncBindFifth(fSharpAsync, binder));
		}
	}

	/// <summary>
	/// A bind wrapper of the same shape as the others. Invoke runs computation first and then
	/// binder's async under the same activation ctxt.
	/// </summary>
	[global::System.Serializable]
	internal sealed class AsyncBindSixth : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
	{
		/// <summary>
		/// The first async of this bind, kept out of the debugger's variable views.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
		/// <summary>
		/// Turns the unit result of computation into the async that follows it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

		/// <summary>
		/// Stores both values. Nothing runs at construction time.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindSixth(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// As with every wrapper in this file, an exception or cancellation in computation goes to
		/// ctxt, and binder is not called.
		/// </summary>
		public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
		{
			return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
		}
	}
}
