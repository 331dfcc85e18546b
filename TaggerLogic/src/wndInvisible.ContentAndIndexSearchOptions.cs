/*
 * Handles the options that switch search in file contents and search in the Windows index on or
 * off, by writing the static flags configFile.gSearchInFileContent and
 * configFile.gSearchInWindowsIndex. Each flag write is a Unit-to-Unit function passed to
 * Tabbles_decl.critSec, and the async it returns is bound to a continuation: either one that
 * finishes at once with unit, or AsyncEnableFileComputation when content search is enabled. The
 * static starter handlers delay building that async until it starts, pass it through
 * Misc.catchAsyncExcAndShowCrashExceptCanceled and run it with FSharpAsync.StartImmediate on the
 * calling thread. The remaining classes are add, remove and handler-creation functions for a
 * CheckBox's Unchecked event and for RadioButton Checked events, each turning a curried F#
 * callback of sender and args into a RoutedEventHandler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;


public static partial class wndInvisible
{
  // Runs the critical-section step, then continues with the binder.
  internal sealed partial class AsyncBindFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Called by the async machinery with the activation context when the async built by
    /// CriticalSectionStart runs; it does no work of its own beyond chaining the two steps.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Bind starts computation with this context and, once it succeeds with unit, calls binder to
      // get the async that follows; a failure or cancellation of computation goes to ctxt without
      // calling binder.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  // Turns on the search in file contents inside the critical section.
  [Serializable]
  internal sealed class CriticalSectionStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal CriticalSectionStart()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The EnableFileContentSearch step is handed to Tabbles_decl.critSec, and the async it
      // returns becomes the first half of the bind.
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(EnableFileContentSearch.EnableFileContentSearchInstance);
      // Continuation that runs after the wrapped step completes with unit.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncEnableFileComputation.AsyncEnableFileComputationInstance;
      // MakeAsync wraps the bind closure as an FSharpAsync; a fresh AsyncBindFirst is built on
      // each Invoke, so the shared Instance keeps no per-run state.
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindFirst(computation, binder));
    }

    /// <summary>
    /// The type has no fields, so one instance serves every call; CriticalAsyncStarter passes it to
    /// Delay.
    /// </summary>
    internal static readonly CriticalSectionStart Instance = new CriticalSectionStart();
  }

  // Event handler: enables the search in file contents.
  internal static class CriticalAsyncStarter
  {
    /// <summary>
    /// The signature matches RoutedEventHandler, so this method can be attached to a control event;
    /// s and ea are ignored.
    /// </summary>
    internal static void Invoke(object s, RoutedEventArgs ea)
    {
      // Delay defers the call to CriticalSectionStart.Invoke until the async starts, so the
      // critSec async is built anew for each run.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(CriticalSectionStart.Instance);
      // StartImmediate runs on the current thread until the first asynchronous wait and returns
      // unit, leaving no result through which a failure could be observed. For that reason the
      // computation is first wrapped with Misc.catchAsyncExcAndShowCrashExceptCanceled.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Add-handler function bound to one CheckBox: it attaches the given RoutedEventHandler to that
  /// CheckBox's Unchecked event and returns null, the compiled form of F# unit.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxUncheckedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
  {
    /// <summary>
    /// The CheckBox whose Unchecked event is changed; it is set once, by the constructor.
    /// </summary>
    public CheckBox eventTarget;

    internal CheckBoxUncheckedSubscriber(CheckBox eventTarget)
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
  /// Counterpart of CheckBoxUncheckedSubscriber. Removal matches by delegate equality (same target
  /// object and method), so it needs the very delegate that was added, not one newly made from the
  /// same callback.
  /// </summary>
  [Serializable]
  internal sealed class CheckBoxUncheckedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
  {
    public CheckBox eventTarget;

    internal CheckBoxUncheckedUnsubscriber(CheckBox eventTarget)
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
  /// Holds a curried F# callback and exposes it as a method with the (sender, args) shape that
  /// RoutedEventHandler needs.
  /// </summary>
  [Serializable]
  internal sealed class CallbackInvoker2
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CallbackInvoker2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, RoutedEventArgs args)
    {
      // InvokeFast applies both arguments in one call when callback is an optimized two-argument
      // closure; otherwise it applies sender and then args. The unit result is dropped.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Converts a curried F# function of sender and args into a RoutedEventHandler. Together with the
  /// subscriber and unsubscriber above, it forms an add, remove and create set for
  /// CheckBox.Unchecked.
  /// </summary>
  [Serializable]
  internal sealed class RoutedEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal RoutedEventHandlerFactory3()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      // Each call makes a new invoker, so two calls with the same callback give delegates that are
      // not equal.
      return new RoutedEventHandler(new CallbackInvoker2(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory3 Instance = new RoutedEventHandlerFactory3();
  }

  /// <summary>
  /// Unit-to-Unit step that clears the content-search flag; CriticalSectionAsync2 runs it through
  /// critSec.
  /// </summary>
  [Serializable]
  internal sealed class DisableFileContentSearch : FSharpFunc<Unit, Unit>
  {
    internal DisableFileContentSearch()
    {
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Only sets the shared static field; this step does nothing else with the change.
      configFile.gSearchInFileContent = false;
      return null;
    }

    internal static readonly DisableFileContentSearch Instance = new DisableFileContentSearch();
  }

  /// <summary>
  /// Async body that completes at once by calling the success continuation with unit, without
  /// scheduling any work.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsyncReturn2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal CompletedAsyncReturn2()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Success hands null, the unit value, to the continuation held by ctxt.
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompletedAsyncReturn2 Instance = new CompletedAsyncReturn2();
  }

  /// <summary>
  /// Binder for CriticalSectionAsync2: it ignores the unit result of the flag write and returns an
  /// async that finishes at once, so the bound computation ends right after the critSec step.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal AsyncUnitFactory2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncReturn2.Instance);
    }

    internal static readonly AsyncUnitFactory2 Instance = new AsyncUnitFactory2();
  }

  /// <summary>
  /// Bind closure for the async that disables content search; it has the same shape as
  /// AsyncBindFirst.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// The async that runs first: the critSec-wrapped flag write.
    /// </summary>
    public FSharpAsync<Unit> computation;
    /// <summary>
    /// Called with the unit result of computation to give the async that follows it.
    /// </summary>
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncBindSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  // Turns off the search in file contents inside the critical section.
  [Serializable]
  internal sealed class CriticalSectionAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal CriticalSectionAsync2()
    {
    }

    /// <summary>
    /// Builds, on each call, a bind of critSec(DisableFileContentSearch) followed by the
    /// AsyncUnitFactory2 continuation, which completes at once.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(DisableFileContentSearch.Instance);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncUnitFactory2.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindSecond(computation, binder));
    }

    internal static readonly CriticalSectionAsync2 Instance = new CriticalSectionAsync2();
  }

  // Event handler: disables the search in file contents.
  internal static class GuardedAsyncStarter
  {
    /// <summary>
    /// Same pattern as CriticalAsyncStarter, but the delayed body is CriticalSectionAsync2, so
    /// running it clears gSearchInFileContent; s and ea are ignored.
    /// </summary>
    internal static void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(CriticalSectionAsync2.Instance);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Add-handler function for a RadioButton's Checked event; it returns null for unit.
  /// </summary>
  [Serializable]
  internal sealed class RadioCheckedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
  {
    public RadioButton eventTarget;

    internal RadioCheckedSubscriber(RadioButton eventTarget)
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
  /// Remove-handler counterpart; only a delegate equal to one added earlier is detached, and
  /// otherwise the event is left unchanged.
  /// </summary>
  [Serializable]
  internal sealed class RadioCheckedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
  {
    public RadioButton eventTarget;

    internal RadioCheckedUnsubscriber(RadioButton eventTarget)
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
  /// Same adapter as CallbackInvoker2; EventHandlerFactory creates it.
  /// </summary>
  [Serializable]
  internal sealed class EventCallbackInvoker
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public EventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Turns a curried sender-and-args callback into a RoutedEventHandler, and pairs with
  /// RadioCheckedSubscriber and RadioCheckedUnsubscriber.
  /// </summary>
  [Serializable]
  internal sealed class EventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal EventHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      // A new EventCallbackInvoker is made on each call, so the returned delegate must be kept if
      // it is to be removed later.
      return new RoutedEventHandler(new EventCallbackInvoker(callback).Invoke);
    }

    internal static readonly EventHandlerFactory Instance = new EventHandlerFactory();
  }

  /// <summary>
  /// Unit-to-Unit step that clears configFile.gSearchInWindowsIndex; IndexCriticalSectionAsync runs
  /// it through critSec.
  /// </summary>
  [Serializable]
  internal sealed class DisableIndexSearch : FSharpFunc<Unit, Unit>
  {
    internal DisableIndexSearch()
    {
    }

    public override Unit Invoke(Unit unitVar0)
    {
      configFile.gSearchInWindowsIndex = false;
      return null;
    }

    internal static readonly DisableIndexSearch Instance = new DisableIndexSearch();
  }

  /// <summary>
  /// Completes the activation with unit at once; it is the tail of the async that disables index
  /// search.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsyncSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal CompletedAsyncSignal()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompletedAsyncSignal Instance = new CompletedAsyncSignal();
  }

  /// <summary>
  /// Binder that discards the unit result and returns an async built from CompletedAsyncSignal,
  /// which completes at once; it adds no delay and no work.
  /// </summary>
  [Serializable]
  internal sealed class DelayedAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal DelayedAsyncFactory()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncSignal.Instance);
    }

    internal static readonly DelayedAsyncFactory Instance = new DelayedAsyncFactory();
  }

  /// <summary>
  /// Bind closure for the async that disables index search: it runs computation, then binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncBindThird(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // When computation succeeds, binder is called and its async continues with the same ctxt.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  // Turns off the search in the Windows index inside the critical section.
  [Serializable]
  internal sealed class IndexCriticalSectionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal IndexCriticalSectionAsync()
    {
    }

    /// <summary>
    /// Builds, for each start, a bind of critSec(DisableIndexSearch) followed by
    /// DelayedAsyncFactory.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(DisableIndexSearch.Instance);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = DelayedAsyncFactory.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindThird(computation, binder));
    }

    internal static readonly IndexCriticalSectionAsync Instance = new IndexCriticalSectionAsync();
  }

  // Event handler: disables the search in the Windows index.
  internal static class IndexAsyncStarter
  {
    /// <summary>
    /// Delay defers IndexCriticalSectionAsync, so nothing runs until StartImmediate; the index flag
    /// is then cleared through critSec.
    /// </summary>
    internal static void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(IndexCriticalSectionAsync.Instance);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Another add-handler for RadioButton.Checked, with the same body as RadioCheckedSubscriber but
  /// bound to whichever RadioButton it is built with.
  /// </summary>
  [Serializable]
  internal sealed class RadioCheckedAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    public RadioButton eventTarget;

    internal RadioCheckedAdder(RadioButton eventTarget)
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
  /// Detaches a handler from the Checked event of the RadioButton held in eventTarget, again
  /// matching by delegate equality.
  /// </summary>
  [Serializable]
  internal sealed class RadioCheckedRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    public RadioButton eventTarget;

    internal RadioCheckedRemover(RadioButton eventTarget)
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
  /// A third copy of the curried-callback adapter; ActionHandlerFactory creates it.
  /// </summary>
  [Serializable]
  internal sealed class ActionCallbackInvoker
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public ActionCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Create-handler function that pairs with RadioCheckedAdder and RadioCheckedRemover.
  /// </summary>
  [Serializable]
  internal sealed class ActionHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal ActionHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new ActionCallbackInvoker(callback).Invoke);
    }

    internal static readonly ActionHandlerFactory Instance = new ActionHandlerFactory();
  }

  /// <summary>
  /// Unit-to-Unit step that sets configFile.gSearchInWindowsIndex to true, undoing
  /// DisableIndexSearch; it returns null for unit.
  /// </summary>
  [Serializable]
  internal sealed class EnableIndexSearch : FSharpFunc<Unit, Unit>
  {
    internal EnableIndexSearch()
    {
    }

    public override Unit Invoke(Unit unitVar0)
    {
      configFile.gSearchInWindowsIndex = true;
      return null;
    }

    internal static readonly EnableIndexSearch Instance = new EnableIndexSearch();
  }
}
