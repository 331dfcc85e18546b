/*
 * Holds the small function objects that a file item refresh routine is built from: async steps
 * that run one unit computation and then hand control to the next, steps that set an i_file_item's
 * icon, and pieces that hook mouse enter, move and leave events on a UIElement. Each Attach/Detach
 * pair adds or removes a MouseEventHandler. The matching factory wraps a curried F# callback into
 * that delegate through a forwarder. The EnlargeVisibility classes are such callbacks: they call
 * Misc.aggiorna_vis_enlarge for their captured item. Captured values sit in public fields set once
 * by the constructors, and the async step classes keep no state beyond their two parts.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class MiscBeforeDb
{
	/// <summary>
	/// Async step that, when started with an activation context, runs computation1, applies part2
	/// to its unit result and continues with the async that part2 returns. AsyncPrimitives.Bind
	/// threads the same context through both parts, so the second part continues in the context the
	/// first was given.
	/// </summary>
	[Serializable]
	internal sealed class AsyncChainStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		[DebuggerNonUserCode]
		internal AsyncChainStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed partial class FileItemRefreshStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Item whose display data this step carries. The constructor copies all seven arguments
		/// into these fields unchanged, with no null or range checks.
		/// </summary>
		public i_file_item FileItem;

		public ctInDbFormat CtFormat;

		public string readable_name;

		/// <summary>
		/// size and date are F# options: None means no value was supplied, which is distinct from
		/// Some of an empty string.
		/// </summary>
		public FSharpOption<string> size;

		public FSharpOption<string> date;

		/// <summary>
		/// Optional tag list. None differs from Some of an empty list, which is a present but empty
		/// set of tags.
		/// </summary>
		public FSharpOption<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>> mtags;

		public string folder;

		[DebuggerNonUserCode]
		internal FileItemRefreshStep(i_file_item ifi, ctInDbFormat ct1, string readable_name, FSharpOption<string> size, FSharpOption<string> date, FSharpOption<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>> mtags, string folder)
		{
			this.FileItem = ifi;
			this.CtFormat = ct1;
			this.readable_name = readable_name;
			this.size = size;
			this.date = date;
			this.mtags = mtags;
			this.folder = folder;
		}
	}

	/// <summary>
	/// Same shape as AsyncChainStep: Bind runs computation in the given context, then passes its
	/// unit result to binder and continues with the async that binder returns.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Adds the given handler to Element.MouseEnter and returns null, which is how F# unit appears
	/// to C#.
	/// </summary>
	[Serializable]
	internal sealed class MouseEnterAttach : FSharpFunc<MouseEventHandler, Unit>
	{
		public UIElement Element;

		[DebuggerNonUserCode]
		internal MouseEnterAttach(UIElement eme)
		{
			this.Element = eme;
		}

		public override Unit Invoke(MouseEventHandler eventDelegate)
		{
			Element.MouseEnter += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removes a handler from MouseEnter. Removal matches by delegate equality, so it must get the
	/// very MouseEventHandler instance that was attached. A fresh delegate from the factory would
	/// not match and would leave the old handler in place.
	/// </summary>
	[Serializable]
	internal sealed class MouseEnterDetach : FSharpFunc<MouseEventHandler, Unit>
	{
		public UIElement Element;

		[DebuggerNonUserCode]
		internal MouseEnterDetach(UIElement eme)
		{
			this.Element = eme;
		}

		public override Unit Invoke(MouseEventHandler eventDelegate)
		{
			Element.MouseEnter -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Adapts a curried F# callback, taking the sender and then the args, to the two-argument
	/// method shape that MouseEventHandler needs.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class MouseEventForwarder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

		public MouseEventForwarder(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, MouseEventArgs delegateArg1)
		{
			// InvokeFast passes both arguments in one call when the callback is built as a
			// two-argument function, and otherwise applies them one at a time. Either way the unit
			// result is discarded.
			FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	[Serializable]
	internal sealed class MouseEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
	{
		/// <summary>
		/// Shared instance created once by the static constructor. The factory holds no fields, so
		/// one instance serves every call.
		/// </summary>
		internal static readonly MouseEventHandlerFactory Instance;

		[DebuggerNonUserCode]
		static MouseEventHandlerFactory()
		{
			MouseEventHandlerFactory.Instance = new MouseEventHandlerFactory();
		}

		[DebuggerNonUserCode]
		internal MouseEventHandlerFactory()
		{
		}

		public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
		{
			// Each call allocates a new forwarder, so two calls with the same callback give
			// delegates that are not equal and cannot remove each other.
			return new MouseEventHandler(new MiscBeforeDb.MouseEventForwarder(callback).Invoke);
		}
	}

	/// <summary>
	/// Mouse callback capturing one file item. On every event it ignores s and ea and calls
	/// Misc.aggiorna_vis_enlarge with that item.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class EnlargeVisibilityHandler
	{
		public i_file_item FileItem;

		public EnlargeVisibilityHandler(i_file_item ifi)
		{
			this.FileItem = ifi;
		}

		internal void Invoke(object s, MouseEventArgs ea)
		{
			Misc.aggiorna_vis_enlarge(FileItem);
		}
	}

	/// <summary>
	/// Adds the handler to Element.MouseMove and returns null as unit. MouseMove can fire many
	/// times in a row, so the handler runs on each one.
	/// </summary>
	[Serializable]
	internal sealed class MouseMoveAttach : FSharpFunc<MouseEventHandler, Unit>
	{
		public UIElement Element;

		[DebuggerNonUserCode]
		internal MouseMoveAttach(UIElement eme)
		{
			this.Element = eme;
		}

		public override Unit Invoke(MouseEventHandler eventDelegate)
		{
			Element.MouseMove += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removes a MouseMove handler. As with MouseEnterDetach, only the same delegate instance that
	/// was attached is matched.
	/// </summary>
	[Serializable]
	internal sealed class MouseMoveDetach : FSharpFunc<MouseEventHandler, Unit>
	{
		public UIElement Element;

		[DebuggerNonUserCode]
		internal MouseMoveDetach(UIElement eme)
		{
			this.Element = eme;
		}

		public override Unit Invoke(MouseEventHandler eventDelegate)
		{
			Element.MouseMove -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Same forwarding as MouseEventForwarder: it turns the curried callback into the two-argument
	/// delegate target for MouseMove.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class MouseMoveForwarder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

		public MouseMoveForwarder(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, MouseEventArgs delegateArg1)
		{
			FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Stateless singleton like MouseEventHandlerFactory. Every call wraps the callback in a new
	/// MouseMoveForwarder and a new delegate.
	/// </summary>
	[Serializable]
	internal sealed class MouseMoveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
	{
		internal static readonly MouseMoveHandlerFactory Instance;

		[DebuggerNonUserCode]
		static MouseMoveHandlerFactory()
		{
			MouseMoveHandlerFactory.Instance = new MouseMoveHandlerFactory();
		}

		[DebuggerNonUserCode]
		internal MouseMoveHandlerFactory()
		{
		}

		public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
		{
			return new MouseEventHandler(new MiscBeforeDb.MouseMoveForwarder(callback).Invoke);
		}
	}

	/// <summary>
	/// Behaves exactly like EnlargeVisibilityHandler: it ignores the sender and args and calls
	/// Misc.aggiorna_vis_enlarge for the captured item.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class EnlargeVisibilityRelay
	{
		public i_file_item FileItem;

		public EnlargeVisibilityRelay(i_file_item ifi)
		{
			this.FileItem = ifi;
		}

		internal void Invoke(object s, MouseEventArgs ea)
		{
			Misc.aggiorna_vis_enlarge(FileItem);
		}
	}

	/// <summary>
	/// Adds the handler to Element.MouseLeave and returns null as unit.
	/// </summary>
	[Serializable]
	internal sealed class MouseLeaveAttach : FSharpFunc<MouseEventHandler, Unit>
	{
		public UIElement Element;

		[DebuggerNonUserCode]
		internal MouseLeaveAttach(UIElement eme)
		{
			this.Element = eme;
		}

		public override Unit Invoke(MouseEventHandler eventDelegate)
		{
			Element.MouseLeave += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removes a MouseLeave handler, which must be the same delegate instance that was attached.
	/// </summary>
	[Serializable]
	internal sealed class MouseLeaveDetach : FSharpFunc<MouseEventHandler, Unit>
	{
		public UIElement Element;

		[DebuggerNonUserCode]
		internal MouseLeaveDetach(UIElement eme)
		{
			this.Element = eme;
		}

		public override Unit Invoke(MouseEventHandler eventDelegate)
		{
			Element.MouseLeave -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Forwards the two delegate arguments to the curried callback through InvokeFast, as the other
	/// forwarders do.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class MouseLeaveForwarder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

		public MouseLeaveForwarder(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, MouseEventArgs delegateArg1)
		{
			FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	/// <summary>
	/// Stateless singleton that builds a MouseLeaveForwarder and a new delegate for each callback
	/// it is given.
	/// </summary>
	[Serializable]
	internal sealed class MouseLeaveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
	{
		internal static readonly MouseLeaveHandlerFactory Instance;

		[DebuggerNonUserCode]
		static MouseLeaveHandlerFactory()
		{
			MouseLeaveHandlerFactory.Instance = new MouseLeaveHandlerFactory();
		}

		[DebuggerNonUserCode]
		internal MouseLeaveHandlerFactory()
		{
		}

		public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
		{
			return new MouseEventHandler(new MiscBeforeDb.MouseLeaveForwarder(callback).Invoke);
		}
	}

	/// <summary>
	/// Third callback with the same body as EnlargeVisibilityHandler. The event it is attached to
	/// makes no difference to what it does.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.Closure)]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class EnlargeVisibilityWatcher
	{
		public i_file_item FileItem;

		public EnlargeVisibilityWatcher(i_file_item ifi)
		{
			this.FileItem = ifi;
		}

		internal void Invoke(object s, MouseEventArgs ea)
		{
			Misc.aggiorna_vis_enlarge(FileItem);
		}
	}

	/// <summary>
	/// Predicate that is true when ct2 equals the captured ct1. The result comes from
	/// ctInDbFormat's Equals overload that takes an IEqualityComparer, given F#'s generic equality
	/// comparer, so this code does no reference comparison of its own.
	/// </summary>
	[Serializable]
	internal sealed class CtFormatMatcher : FSharpFunc<ctInDbFormat, bool>
	{
		public ctInDbFormat CtFormat;

		[DebuggerNonUserCode]
		internal CtFormatMatcher(ctInDbFormat ct1)
		{
			this.CtFormat = ct1;
		}

		public override bool Invoke(ctInDbFormat ct2)
		{
			return ct2.Equals(CtFormat, LanguagePrimitives.GenericEqualityComparer);
		}
	}

	[Serializable]
	internal sealed partial class TabbleTagsUpdateStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Captured ball control and the tag list paired with it. FSharpList is immutable, so a
		/// caller that later builds a changed list does not alter this field.
		/// </summary>
		public ucTabbleBall TabbleBall;

		public FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> tags;

		[DebuggerNonUserCode]
		internal TabbleTagsUpdateStep(ucTabbleBall tb, FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> tags)
		{
			this.TabbleBall = tb;
			this.tags = tags;
		}
	}

	/// <summary>
	/// Another unit-to-unit bind step, identical in behaviour to AsyncBindStep.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindLoopStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindLoopStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class EmailIconAssigner : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public i_file_item FileItem;

		[DebuggerNonUserCode]
		internal EmailIconAssigner(i_file_item ifi)
		{
			this.FileItem = ifi;
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg10)
		{
			// The icon is assigned when Invoke is called, that is when the preceding bound step
			// finishes, not when the returned async runs. Zero is an async that completes at once
			// with unit.
			ImageSource gIconEmail = Globals.gIconEmail;
			FileItem.icon = gIconEmail;
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Unit-to-unit bind step with the same behaviour as AsyncBindStep.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindResultStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindResultStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class ViewModeIconAssigner : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public i_file_item FileItem;

		[DebuggerNonUserCode]
		internal ViewModeIconAssigner(i_file_item ifi)
		{
			this.FileItem = ifi;
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg11)
		{
			ImageSource viewModeIcon;
			// Tags 1, 2 and 3 of gFileViewMode pick gIconInternetExtraLarge, and any other tag,
			// including 0, picks gIconInternetJumbo. For example, Tag 3 gives the extra-large icon
			// and Tag 4 the jumbo one.
			switch (Misc.gFileViewMode.Tag)
			{
			case 1:
			case 2:
			case 3:
				viewModeIcon = Globals.gIconInternetExtraLarge;
				break;
			default:
				viewModeIcon = Globals.gIconInternetJumbo;
				break;
			}
			ImageSource icon = viewModeIcon;
			// As in EmailIconAssigner, the assignment happens during Invoke, and the async
			// returned is an empty one.
			FileItem.icon = icon;
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Unit-to-unit bind step with the same behaviour as AsyncBindStep.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindCheckStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindCheckStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Binder whose input type matches the result of AsyncIconLoadStep's computation: a pair of an
	/// image and a bool.
	/// </summary>
	[Serializable]
	internal sealed class TupleIconAssigner : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>>
	{
		public i_file_item FileItem;

		[DebuggerNonUserCode]
		internal TupleIconAssigner(i_file_item ifi)
		{
			this.FileItem = ifi;
		}

		public override FSharpAsync<Unit> Invoke(Tuple<ImageSource, bool> _arg12)
		{
			// Only Item1 is used and the bool in Item2 is ignored. The image is stored as it is,
			// so a null image would be set on the item.
			ImageSource item = _arg12.Item1;
			FileItem.icon = item;
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Unlike the other bind steps, the first computation yields an (ImageSource, bool) pair, and
	/// Bind hands that pair to the binder instead of unit.
	/// </summary>
	[Serializable]
	internal sealed class AsyncIconLoadStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Tuple<ImageSource, bool>> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncIconLoadStep(FSharpAsync<Tuple<ImageSource, bool>> computation, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Tuple<ImageSource, bool>>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class FileItemTypeStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Item and format value this step works on. They are plain public fields, with no checks
		/// when they are assigned.
		/// </summary>
		public i_file_item FileItem;

		public ctInDbFormat CtFormat;
	}
}
