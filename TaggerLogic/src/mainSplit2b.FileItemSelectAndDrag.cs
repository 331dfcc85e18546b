/*
 * Adapts curried F# functions into WPF mouse handlers and records what a mouse press on a file
 * item means in the file panel. The handler factories wrap a function that takes a sender and then
 * event args in an object whose Invoke matches the WPF delegate signature. FileItemStateSetter
 * raises an item to highlighted unless it is selected. StartFileItemDragBody and
 * FinishFileItemDragBody read the pointer position relative to the panel and pass
 * Tabbles_decl.critSec an action that overwrites the shared g_left_mouse_button_state_fp with a
 * pending-press state. Each builds an async that runs that critSec result and then a step that
 * only completes with unit.
 */
#pragma warning disable 1185

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using System.Windows.Input;
using TaggerLibCSharp;
using static Tabbles_decl;
using static MiscAfterDb2;

public static partial class mainSplit2b
{
	/// <summary>
	/// Holds a curried F# function that takes the sender first and then the MouseEventArgs. Invoke
	/// has the (object, MouseEventArgs) shape that a MouseEventHandler can be bound to.
	/// </summary>
	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal sealed class MouseEventCallback
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback;

		public MouseEventCallback(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, System.Windows.Input.MouseEventArgs delegateArg1)
		{
			// InvokeFast applies both arguments in one call when the function supports two at
			// once, and otherwise applies them one at a time. The unit result is dropped.
			FSharpFunc<object, System.Windows.Input.MouseEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// An F# function value that turns a curried callback into a MouseEventHandler. It holds no
	/// state, so the single Instance serves every caller.
	/// </summary>
	[Serializable]
	internal sealed class MouseEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>>, System.Windows.Input.MouseEventHandler>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal MouseEventHandlerFactory2()
		{
		}

		public override System.Windows.Input.MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
		{
			// Each call makes a new wrapper and a new delegate. Converting the same callback twice
			// gives two delegates that do not compare equal, so a handler can only be removed by
			// keeping the delegate returned here.
			return new System.Windows.Input.MouseEventHandler(new MouseEventCallback(callback).Invoke);
		}

		internal static readonly MouseEventHandlerFactory2 Instance = new MouseEventHandlerFactory2();
	}

	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal sealed class FileItemStateSetter
	{
		public i_file_item File;

		public FileItemStateSetter(i_file_item ifi)
		{
			this.File = ifi;
		}

		/// <summary>
		/// Both arguments are ignored, so this handler reacts the same way whichever element raised
		/// the event.
		/// </summary>
		internal void Invoke(object s, System.Windows.Input.MouseEventArgs ea)
		{
			// Selection takes precedence over hover: a selected item keeps its selected state
			// instead of dropping to highlighted.
			if (File.ifi_state == ifi_st.selected)
			{
				return;
			}

			// Reached for every state except selected, including an item that is already
			// highlighted.
			File.ifi_state = ifi_st.highlighted;
		}
	}

	/// <summary>
	/// Adds a handler to the MouseLeftButtonDown event of the element it holds.
	/// LeftButtonDownUnsubscriber below removes one, so the two form an add/remove pair bound to
	/// the same element.
	/// </summary>
	[Serializable]
	internal sealed class LeftButtonDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FrameworkElement eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal LeftButtonDownSubscriber(FrameworkElement eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(MouseButtonEventHandler eventDelegate)
		{
			eventTarget.MouseLeftButtonDown += eventDelegate;
			// F# unit is represented as null, so null is the unit result.
			return null;
		}
	}

	[Serializable]
	internal sealed class LeftButtonDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FrameworkElement eventTarget;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal LeftButtonDownUnsubscriber(FrameworkElement eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(MouseButtonEventHandler eventDelegate)
		{
			// Removal matches delegates by equality, so it needs the delegate instance that was
			// added. Removing a delegate that is not attached leaves the handlers unchanged.
			eventTarget.MouseLeftButtonDown -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Same adapter as MouseEventCallback, but for MouseButtonEventArgs and the
	/// MouseButtonEventHandler shape.
	/// </summary>
	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal sealed class MouseButtonEventCallback
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;

		public MouseButtonEventCallback(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
		{
			FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	[Serializable]
	internal sealed class MouseButtonEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal MouseButtonEventHandlerFactory()
		{
		}

		public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
		{
			// As with the plain mouse factory, each call creates a distinct delegate. Keep the
			// returned delegate if it must be removed later.
			return new MouseButtonEventHandler(new MouseButtonEventCallback(callback).Invoke);
		}

		internal static readonly MouseButtonEventHandlerFactory Instance = new MouseButtonEventHandlerFactory();
	}

	/// <summary>
	/// An F# function value that hands the list of files not found to
	/// showDialogWhichDisplaysAndSolvesShadowFiles and returns the async that call yields. An empty
	/// list is passed on unchanged.
	/// </summary>
	[Serializable]
	internal sealed class ShadowFilesDialogFunc : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ShadowFilesDialogFunc()
		{
		}

		public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> files_not_found)
		{
			return showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found);
		}

		internal static readonly ShadowFilesDialogFunc Instance = new ShadowFilesDialogFunc();
	}

	/// <summary>
	/// An async body that reports success with unit (null) to its continuation straight away. No
	/// work or waiting happens.
	/// </summary>
	[Serializable]
	internal sealed class CompleteUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal CompleteUnitAsync()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitAsync Instance = new CompleteUnitAsync();
	}

	/// <summary>
	/// Ignores its unit argument and returns a new async built on CompleteUnitAsync, which finishes
	/// at once with unit.
	/// </summary>
	[Serializable]
	internal sealed class UnitAsyncFactory3 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal UnitAsyncFactory3()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitAsync.Instance);
		}

		internal static readonly UnitAsyncFactory3 Instance = new UnitAsyncFactory3();
	}

	/// <summary>
	/// An async body holding a computation and a binder. When it runs, Bind executes the
	/// computation, feeds its unit result to binder, and continues with the async the binder
	/// returns. Cancellation and exceptions flow through ctxt.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindUnit2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Captures a file item and a panel-relative point. Invoking it records a press that may start
	/// drawing a file and tabble selection.
	/// </summary>
	[Serializable]
	internal sealed class PressSelectFileAction : FSharpFunc<Unit, Unit>
	{
		public i_file_item File;

		public Point pos_fp;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PressSelectFileAction(i_file_item ifi, Point pos_fp)
		{
			this.File = ifi;
			this.pos_fp = pos_fp;
		}

		public override Unit Invoke(Unit unitVar0)
		{
			// Overwrites the shared left-button state as a whole. The stored case keeps pos_fp
			// together with a value naming File as the item to select or deselect, for later code
			// that reads this state.
			g_left_mouse_button_state_fp = left_mouse_button_state_fp.NewLmf_pressed_maybe_drawing_file_and_tabble_sel(pos_fp, what_to_do_if_i_dont_draw_file_selection.NewWtdfs_select_or_deselect_file(File));
			return null;
		}
	}

	/// <summary>
	/// Finishes an async immediately with unit. It is the completion step of the bind built in
	/// StartFileItemDragBody.
	/// </summary>
	[Serializable]
	internal sealed class CompleteUnitAsyncSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal CompleteUnitAsyncSecond()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitAsyncSecond Instance = new CompleteUnitAsyncSecond();
	}

	/// <summary>
	/// Stateless binder: whatever unit it receives, it returns a fresh async that completes at
	/// once.
	/// </summary>
	[Serializable]
	internal sealed class UnitAsyncFactorySecond : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal UnitAsyncFactorySecond()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitAsyncSecond.Instance);
		}

		internal static readonly UnitAsyncFactorySecond Instance = new UnitAsyncFactorySecond();
	}

	/// <summary>
	/// Runs the critSec computation from StartFileItemDragBody and then continues with the async
	/// from UnitAsyncFactorySecond.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindUnitSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindUnitSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// An async-producing function that captures the panel, the pressed file item and the button
	/// event args. Invoking it sets up the "maybe drawing a selection" press state.
	/// </summary>
	[Serializable]
	internal sealed class StartFileItemDragBody : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel Panel;

		public i_file_item File;

		public System.Windows.Input.MouseButtonEventArgs EventArgs;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal StartFileItemDragBody(wnd_file_panel fp, i_file_item ifi, System.Windows.Input.MouseButtonEventArgs ea)
		{
			this.Panel = fp;
			this.File = ifi;
			this.EventArgs = ea;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The position is taken relative to Panel, not to the item. For example, a pointer 30
			// px right of and 12 px below the panel's top-left corner gives (30, 12), whichever
			// item was pressed.
			Point pos_fp2 = EventArgs.GetPosition(Panel);
			FSharpFunc<Unit, Unit> setState = new PressSelectFileAction(File, pos_fp2);
			// critSec receives the state update as a unit-to-unit function and yields an async for
			// it.
			FSharpAsync<Unit> computation = Tabbles_decl.critSec(setState);
			FSharpFunc<Unit, FSharpAsync<Unit>> binderFunction = UnitAsyncFactorySecond.Instance;
			// Running the returned async first runs the critSec async and then the binder's async,
			// which completes immediately. The overall result is unit.
			return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitSecond(computation, binderFunction));
		}
	}

	/// <summary>
	/// Captures a file item and a panel-relative point. Invoking it records a press that may turn
	/// into dragging that file.
	/// </summary>
	[Serializable]
	internal sealed class DragFileAction : FSharpFunc<Unit, Unit>
	{
		public i_file_item File;

		public Point pos_fp;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal DragFileAction(i_file_item ifi, Point pos_fp)
		{
			this.File = ifi;
			this.pos_fp = pos_fp;
		}

		public override Unit Invoke(Unit unitVar0)
		{
			// File is stored twice: as the item that may be dragged, and inside the fallback value
			// naming it as the file to select or deselect. The tuple keeps the item, position and
			// fallback together in one state value.
			g_left_mouse_button_state_fp = left_mouse_button_state_fp.NewLmf_pressed_maybe_dragging_file(new Tuple<i_file_item, Point, what_to_do_if_i_dont_drag_file2>(File, pos_fp, what_to_do_if_i_dont_drag_file2.NewWtdf_select_or_deselect_file(File)));
			return null;
		}
	}

	/// <summary>
	/// Immediate unit completion for the bind built in FinishFileItemDragBody.
	/// </summary>
	[Serializable]
	internal sealed class CompleteUnitAsyncThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal CompleteUnitAsyncThird()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitAsyncThird Instance = new CompleteUnitAsyncThird();
	}

	[Serializable]
	internal sealed class UnitAsyncFactoryThird : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal UnitAsyncFactoryThird()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitAsyncThird.Instance);
		}

		internal static readonly UnitAsyncFactoryThird Instance = new UnitAsyncFactoryThird();
	}

	/// <summary>
	/// Runs the critSec computation from FinishFileItemDragBody and then the immediately completing
	/// async from UnitAsyncFactoryThird.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindUnitThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindUnitThird(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Has the same shape as StartFileItemDragBody: same captured values, same panel-relative
	/// position, same critSec-then-bind sequence. It differs only in writing the "maybe dragging
	/// file" state through DragFileAction.
	/// </summary>
	[Serializable]
	internal sealed class FinishFileItemDragBody : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel Panel;

		public i_file_item File;

		public System.Windows.Input.MouseButtonEventArgs EventArgs;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal FinishFileItemDragBody(wnd_file_panel fp, i_file_item ifi, System.Windows.Input.MouseButtonEventArgs ea)
		{
			this.Panel = fp;
			this.File = ifi;
			this.EventArgs = ea;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Same coordinate rule as the start body. A point 30 px right and 12 px down inside
			// the panel is stored as (30, 12).
			Point pos_fp2 = EventArgs.GetPosition(Panel);
			FSharpFunc<Unit, Unit> setState = new DragFileAction(File, pos_fp2);
			FSharpAsync<Unit> computation = Tabbles_decl.critSec(setState);
			FSharpFunc<Unit, FSharpAsync<Unit>> binderFunction = UnitAsyncFactoryThird.Instance;
			return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnitThird(computation, binderFunction));
		}
	}

	/// <summary>
	/// Another body that reports unit success to its continuation at once, with no other effect.
	/// </summary>
	[Serializable]
	internal sealed class CompleteUnitAsyncFourth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal CompleteUnitAsyncFourth()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitAsyncFourth Instance = new CompleteUnitAsyncFourth();
	}

	[Serializable]
	internal sealed class UnitAsyncFactoryFourth : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal UnitAsyncFactoryFourth()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitAsyncFourth.Instance);
		}

		internal static readonly UnitAsyncFactoryFourth Instance = new UnitAsyncFactoryFourth();
	}

	/// <summary>
	/// Generic unit bind: runs computation, passes its unit result to binder, and continues with
	/// the async the binder returns.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindUnitFourth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal AsyncBindUnitFourth(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Completes immediately with unit. Like the other completion bodies, it keeps no state, so one
	/// shared Instance is enough.
	/// </summary>
	[Serializable]
	internal sealed class CompleteUnitAsyncFifth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal CompleteUnitAsyncFifth()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitAsyncFifth Instance = new CompleteUnitAsyncFifth();
	}

	[Serializable]
	internal sealed partial class UnitAsyncFactoryFifth : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Holds no fields, so creating this factory captures nothing from its surroundings.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal UnitAsyncFactoryFifth()
		{
		}
	}
}
