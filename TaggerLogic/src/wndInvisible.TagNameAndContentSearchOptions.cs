/*
 * Lets WPF check boxes switch two global search settings, searching in tag names and searching in
 * file content, by writing flags on configFile. Subscriber and unsubscriber objects attach or
 * detach a RoutedEventHandler on a given CheckBox's Checked or Unchecked event. Handler factories
 * turn a curried F# callback (sender, then event args) into that RoutedEventHandler. Each starter
 * runs when its event fires: it builds a delayed async computation that passes a flag setter to
 * Tabbles_decl.critSec, binds the result to a step that finishes with unit, and starts it on the
 * calling thread with crash reporting around it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

public static partial class wndInvisible
{
	/// <summary>
	/// Attaches a handler to the Checked event of the CheckBox captured at construction; returns
	/// unit, which is represented as null.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CheckedSubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
	{
		/// <summary>
		/// The CheckBox whose event is changed; it is set once in the constructor and used on every
		/// Invoke.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal CheckedSubscriber2(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			eventTarget.Checked += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Detaches a handler from Checked. WPF delegate removal matches on target and method, so a
	/// handler attached by CheckedSubscriber2 is removed only if this receives that same delegate.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CheckedUnsubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal CheckedUnsubscriber2(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			eventTarget.Checked -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Holds a curried two-argument F# callback so that its bound Invoke method can serve as a
	/// RoutedEventHandler.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class CallbackInvoker
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

		public CallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		/// <summary>
		/// InvokeFast applies sender and args in one call instead of applying them one at a time
		/// through the curried form.
		/// </summary>
		internal void Invoke(object sender, RoutedEventArgs args)
		{
			FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, sender, args);
		}
	}

	/// <summary>
	/// One shared instance turns callbacks into handlers. Each call allocates a new
	/// CallbackInvoker, so two calls with the same callback produce delegates with different
	/// targets. Those delegates do not compare equal for removal, so callers must keep the delegate
	/// they attached.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CallbackHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		internal static readonly CallbackHandlerFactory2 CallbackHandlerFactoryInstance = new CallbackHandlerFactory2();

		[DebuggerNonUserCode]
		internal CallbackHandlerFactory2()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			return new CallbackInvoker(callback).Invoke;
		}
	}

	/// <summary>
	/// Stateless setter, shared through its single instance, that turns tag-name searching on.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class EnableTagNameSearch : FSharpFunc<Unit, Unit>
	{
		internal static readonly EnableTagNameSearch EnableTagNameSearchInstance = new EnableTagNameSearch();

		[DebuggerNonUserCode]
		internal EnableTagNameSearch()
		{
		}

		/// <summary>
		/// Writes the global flag directly; the starter path only calls this through
		/// Tabbles_decl.critSec.
		/// </summary>
		public override Unit Invoke(Unit unitArg)
		{
			configFile.gSearchInTagNames = true;
			return null;
		}
	}

	/// <summary>
	/// Completes an async activation at once with unit, giving the bind a trivial final step.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly AsyncSuccessContinuation AsyncSuccessContinuationInstance = new AsyncSuccessContinuation();

		[DebuggerNonUserCode]
		internal AsyncSuccessContinuation()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
		}
	}

	/// <summary>
	/// Binder that ignores the result of the preceding step and yields the immediate-success
	/// computation, so the whole chain ends with unit.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncSuccessComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly AsyncSuccessComputation AsyncSuccessComputationInstance = new AsyncSuccessComputation();

		[DebuggerNonUserCode]
		internal AsyncSuccessComputation()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitArg)
		{
			return AsyncPrimitives.MakeAsync(AsyncSuccessContinuation.AsyncSuccessContinuationInstance);
		}
	}

	/// <summary>
	/// Async step that runs computation, then passes its result to binder, using the activation
	/// context it is handed.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Builds the async work for the enable case: the critSec-wrapped setter first, then the
	/// unit-returning binder.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class EnableTagSearchAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly EnableTagSearchAsync EnableTagSearchAsyncInstance = new EnableTagSearchAsync();

		[DebuggerNonUserCode]
		internal EnableTagSearchAsync()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The setter is not run here; Tabbles_decl.critSec is given it and returns an async
			// computation, so the flag changes only when the chain is started.
			FSharpAsync<Unit> computation = Tabbles_decl.critSec(EnableTagNameSearch.EnableTagNameSearchInstance);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncSuccessComputation.AsyncSuccessComputationInstance;
			return AsyncPrimitives.MakeAsync(new AsyncBindStep3(computation, binder));
		}
	}

	/// <summary>
	/// Event callback for enabling tag-name search; its signature matches (sender,
	/// RoutedEventArgs).
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal static class EnableTagSearchStarter
	{
		/// <summary>
		/// Delay defers building the chain until start. StartImmediate begins on the calling
		/// thread, usually the UI thread raising Checked, and passing null selects the default
		/// cancellation token. The catch wrapper is meant to report exceptions except cancellation,
		/// so a failure here does not escape into the WPF event dispatch.
		/// </summary>
		internal static void Invoke(object s, RoutedEventArgs ea)
		{
			FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(EnableTagSearchAsync.EnableTagSearchAsyncInstance);
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
		}
	}

	/// <summary>
	/// Same as CheckedSubscriber2, but for the Unchecked event.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class UncheckedSubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal UncheckedSubscriber2(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			eventTarget.Unchecked += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Detaches from Unchecked; the same delegate-identity rule as for Checked applies.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class UncheckedUnsubscriber2 : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal UncheckedUnsubscriber2(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			eventTarget.Unchecked -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Adapts a curried callback to a RoutedEventHandler in the same way as CallbackInvoker.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class CallbackForwarder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

		public CallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object sender, RoutedEventArgs args)
		{
			FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, sender, args);
		}
	}

	/// <summary>
	/// Shared factory that wraps each callback in a new CallbackForwarder, so each call returns a
	/// distinct delegate.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class UncheckedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		internal static readonly UncheckedHandlerFactory UncheckedHandlerFactoryInstance = new UncheckedHandlerFactory();

		[DebuggerNonUserCode]
		internal UncheckedHandlerFactory()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			return new CallbackForwarder(callback).Invoke;
		}
	}

	/// <summary>
	/// Setter that turns tag-name searching off; it is the counterpart of EnableTagNameSearch.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class DisableTagNameSearch : FSharpFunc<Unit, Unit>
	{
		internal static readonly DisableTagNameSearch DisableTagNameSearchInstance = new DisableTagNameSearch();

		[DebuggerNonUserCode]
		internal DisableTagNameSearch()
		{
		}

		public override Unit Invoke(Unit unitArg)
		{
			// Only the tag-name flag changes; the file-content flag is left as it is.
			configFile.gSearchInTagNames = false;
			return null;
		}
	}

	/// <summary>
	/// Final step of the disable chain, completing with unit.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly AsyncUnitContinuation AsyncUnitContinuationInstance = new AsyncUnitContinuation();

		[DebuggerNonUserCode]
		internal AsyncUnitContinuation()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
		}
	}

	/// <summary>
	/// Ignores its unit argument and returns the computation built from AsyncUnitContinuation.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncUnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly AsyncUnitComputation AsyncUnitComputationInstance = new AsyncUnitComputation();

		[DebuggerNonUserCode]
		internal AsyncUnitComputation()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitArg)
		{
			return AsyncPrimitives.MakeAsync(AsyncUnitContinuation.AsyncUnitContinuationInstance);
		}
	}

	/// <summary>
	/// Bind step for the disable chain, with the same shape as AsyncBindStep3.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncBindStepSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindStepSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Builds the disable work: Tabbles_decl.critSec around DisableTagNameSearch, then the
	/// unit-returning binder.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class DisableTagSearchAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly DisableTagSearchAsync DisableTagSearchAsyncInstance = new DisableTagSearchAsync();

		[DebuggerNonUserCode]
		internal DisableTagSearchAsync()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> computation = Tabbles_decl.critSec(DisableTagNameSearch.DisableTagNameSearchInstance);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncUnitComputation.AsyncUnitComputationInstance;
			return AsyncPrimitives.MakeAsync(new AsyncBindStepSecond(computation, binder));
		}
	}

	[Serializable]
	[CompilerGenerated]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal static class DisableTagSearchStarter
	{
		/// <summary>
		/// Event callback for turning tag-name search off. It starts the work in the same way as
		/// EnableTagSearchStarter, so a Checked and an Unchecked event fired one after another each
		/// start their own chain, in the order the events arrive.
		/// </summary>
		internal static void Invoke(object s, RoutedEventArgs ea)
		{
			FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(DisableTagSearchAsync.DisableTagSearchAsyncInstance);
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
		}
	}

	/// <summary>
	/// Attaches to Checked on whichever CheckBox is passed in, separately from CheckedSubscriber2.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CheckedAddHandler : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal CheckedAddHandler(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			eventTarget.Checked += eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Removes a Checked handler; it must receive the delegate that CheckedAddHandler attached.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class CheckedRemoveHandler : FSharpFunc<RoutedEventHandler, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CheckBox eventTarget;

		[DebuggerNonUserCode]
		internal CheckedRemoveHandler(CheckBox eventTarget)
		{
			this.eventTarget = eventTarget;
		}

		public override Unit Invoke(RoutedEventHandler eventDelegate)
		{
			eventTarget.Checked -= eventDelegate;
			return null;
		}
	}

	/// <summary>
	/// Another adapter from a curried callback to a RoutedEventHandler.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class CallbackRelay
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

		public CallbackRelay(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object sender, RoutedEventArgs args)
		{
			FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, sender, args);
		}
	}

	/// <summary>
	/// Shared factory producing a new CallbackRelay-based delegate on each call.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
	{
		internal static readonly RoutedHandlerFactory RoutedHandlerFactoryInstance = new RoutedHandlerFactory();

		[DebuggerNonUserCode]
		internal RoutedHandlerFactory()
		{
		}

		public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
		{
			return new CallbackRelay(callback).Invoke;
		}
	}

	/// <summary>
	/// Setter that turns searching in file content on.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class EnableFileContentSearch : FSharpFunc<Unit, Unit>
	{
		internal static readonly EnableFileContentSearch EnableFileContentSearchInstance = new EnableFileContentSearch();

		[DebuggerNonUserCode]
		internal EnableFileContentSearch()
		{
		}

		public override Unit Invoke(Unit unitArg)
		{
			// Writes a separate flag from the tag-name setting, so the two options are
			// independent.
			configFile.gSearchInFileContent = true;
			return null;
		}
	}

	/// <summary>
	/// Completes the file-content chain with unit.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncEnableFileContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly AsyncEnableFileContinuation AsyncEnableFileContinuationInstance = new AsyncEnableFileContinuation();

		[DebuggerNonUserCode]
		internal AsyncEnableFileContinuation()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
		}
	}

	/// <summary>
	/// Binder that discards the prior result and yields the AsyncEnableFileContinuation
	/// computation.
	/// </summary>
	[Serializable]
	[CompilerGenerated]
	internal sealed class AsyncEnableFileComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly AsyncEnableFileComputation AsyncEnableFileComputationInstance = new AsyncEnableFileComputation();

		[DebuggerNonUserCode]
		internal AsyncEnableFileComputation()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitArg)
		{
			return AsyncPrimitives.MakeAsync(AsyncEnableFileContinuation.AsyncEnableFileContinuationInstance);
		}
	}

	[Serializable]
	[CompilerGenerated]
	internal sealed partial class AsyncBindFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// Async computation to run first in the file-content chain.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		/// <summary>
		/// Function that receives the computation's unit result and returns the next async step.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal AsyncBindFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}
	}
}
