/*
 * Wires the rules window's clicks and events to F# async workflows built from small function
 * objects. A click handler starts a workflow on the calling thread. The workflow reads the rules
 * selected in the rules listbox and runs an action on each one in turn, then clears caches and
 * refills the listbox. Stages are chained with AsyncPrimitives.Bind: the first computation runs to
 * completion, then a continuation is called with its result to produce the next async, so a stage
 * never starts early. Other classes attach or detach handlers on a TextBlock's left-button-down
 * event or a wndTasks Closing event, and turn curried F# callbacks into WPF delegates. Shared
 * state lives in globals such as Globals.gWndRules and rulesDialog.gLastDeletedRules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
  internal sealed partial class AsyncSequenceState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Only stores the first computation and its continuation. Nothing runs until Invoke is called
    /// with an activation context.
    /// </summary>
    [DebuggerNonUserCode]
    internal AsyncSequenceState(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Runs computation1 under ctxt, then calls part2 with its unit result and continues with the
    /// async part2 returns. Under FSharp.Core Bind semantics, an exception or cancellation in
    /// computation1 skips part2.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  [Serializable]
  internal sealed class ProcessSelectedRules : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Passed on unchanged to the step that runs after every selected rule has been handled.
    /// </summary>
    public userData uid;

    [DebuggerNonUserCode]
    internal ProcessSelectedRules(userData uid) => this.uid = uid;

    /// <summary>
    /// Runs when the delayed workflow starts, so the selection is read at start time rather than
    /// when the closure was built.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Reads WPF listbox state, so this must run on the UI thread; StartImmediate in
      // SelectedRulesClickHandler begins on the clicking thread.
      IList selectedItems = (IList) Globals.gWndRules.lbRules.SelectedItems;
      // With nothing selected, an information box owned by the rules window is shown and a no-op
      // async is returned, so no rule is processed and nothing is refreshed.
      if (selectedItems.Count == 0)
      {
        MessageBoxUtils.showWithOwner((Window) Globals.gWndRules, sd(Resource1.noRuleSelected), sd(Resource1.infoLong));
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Builds the inclusive index range 0..Count-1; for example, three selected items give [0; 1;
      // 2]. The empty case has already returned, so the range is never empty here.
      FSharpList<int> mappedIndexes = SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, selectedItems.Count - 1)));
      // Maps every index to a logicalRule through RuleAtIndexGetter over the captured selection.
      // The list is built eagerly, so later selection changes do not alter which rules are used.
      FSharpList<logicalRule> lruars = ListModule.Map<int, logicalRule>((FSharpFunc<int, logicalRule>) new RuleAtIndexGetter(selectedItems), mappedIndexes);
      // Runs DeleteRuleAction.Instance on each rule in list order, starting the next only after
      // the previous async finishes.
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<logicalRule>((IEnumerable<logicalRule>) lruars, Tabbles_logic.DeleteRuleAction.Instance);
      // Delay postpones building the ClearCacheAndRefresh workflow until the loop has finished;
      // that workflow receives the same rule list.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new ClearCacheAndRefresh(this.uid, lruars));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = (FSharpFunc<Unit, FSharpAsync<Unit>>) new ComputationReturner(computation2);
      // Sequences the per-rule loop first and the follow-up second, using the binder that returns
      // computation2.
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AsyncSequenceState(computation1, part2));
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  internal sealed class SelectedRulesClickHandler
  {
    public userData uid;

    public SelectedRulesClickHandler(userData uid) => this.uid = uid;

    /// <summary>
    /// Builds a fresh workflow per click and wraps it with
    /// Misc.catchAsyncExcAndShowCrashExceptCanceled. StartImmediate then runs it synchronously on
    /// this thread up to its first asynchronous wait. No cancellation token is supplied, so the
    /// default one is used.
    /// </summary>
    internal void Invoke(object s, MouseButtonEventArgs ea)
    {
      FSharpAsync<Unit> asyncTask = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new Tabbles_logic.ProcessSelectedRules(this.uid));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(asyncTask), (FSharpOption<CancellationToken>) null);
    }
  }

  [Serializable]
  internal sealed class AddLeftClickHandler : FSharpFunc<MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal AddLeftClickHandler(TextBlock eventTarget) => this.eventTarget = eventTarget;

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      // Detaching later through RemoveLeftClickHandler needs this same delegate instance, because
      // delegate removal matches on target and method.
      this.eventTarget.MouseLeftButtonDown += eventDelegate;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed class RemoveLeftClickHandler : FSharpFunc<MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal RemoveLeftClickHandler(TextBlock eventTarget) => this.eventTarget = eventTarget;

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      // Removes the delegate only if an equal one was added earlier; otherwise the event is left
      // unchanged.
      this.eventTarget.MouseLeftButtonDown -= eventDelegate;
      return (Unit) null;
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  internal sealed class MouseEventForwarder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

    public MouseEventForwarder(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) => this.callback = callback;

    internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
    {
      // InvokeFast supplies both arguments in one call. If the callback is an optimized
      // two-argument closure, no intermediate function is built; otherwise the arguments are
      // applied one at a time.
      FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed class MouseEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
  {
    [DebuggerNonUserCode]
    internal MouseEventHandlerFactory()
    {
    }

    public override MouseButtonEventHandler Invoke(
      FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
    {
      // Each call creates a new forwarder, so two calls with the same callback yield delegates
      // that are not equal. Keep the returned delegate if it must be detached later.
      return new MouseButtonEventHandler(new Tabbles_logic.MouseEventForwarder(callback).Invoke);
    }

    /// <summary>
    /// Stateless, so a single shared instance serves every caller.
    /// </summary>
    internal static readonly MouseEventHandlerFactory Instance = new MouseEventHandlerFactory();
  }

  [Serializable]
  internal sealed class ClearLastDeletedRules : FSharpFunc<Unit, Unit>
  {
    [DebuggerNonUserCode]
    internal ClearLastDeletedRules()
    {
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Replaces the global last-deleted list with an empty list. It is reached through critSec in
      // ClearCacheAndRefresh2.
      rulesDialog.gLastDeletedRules = FSharpList<logicalRule>.Empty;
      return (Unit) null;
    }

    internal static readonly ClearLastDeletedRules Instance = new ClearLastDeletedRules();
  }

  [Serializable]
  internal sealed class EditRuleWithDialog : 
    OptimizedClosures.FSharpFunc<logicalRule, userData, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal EditRuleWithDialog()
    {
    }

    /// <summary>
    /// Two-argument closure, so fillListboxWithRules can invoke it with a rule and user data in one
    /// call.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(logicalRule ru, userData uid)
    {
      return mainRec.uiEditRuleWithDialog(ru, uid);
    }

    internal static readonly EditRuleWithDialog Instance = new EditRuleWithDialog();
  }

  [Serializable]
  internal sealed class ReturnUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitAsync()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Completes at once with unit through the activation's success path.
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();
  }

  [Serializable]
  internal sealed class CompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal CompletedAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // An async that does no work and returns unit. It is used as the binder after the listbox
      // fill, so the chain finishes when the fill finishes.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) Tabbles_logic.ReturnUnitAsync.Instance);
    }

    internal static readonly CompletedAsync Instance = new CompletedAsync();
  }

  [Serializable]
  internal sealed class BindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Binds the fill computation to its binder, which here is always CompletedAsync.Instance.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class RefreshRulesListbox : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;

    [DebuggerNonUserCode]
    internal RefreshRulesListbox(userData uid) => this.uid = uid;

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Refills the rules listbox, passing the edit closure and the user data along.
      FSharpAsync<Unit> computation = rulesDialog.fillListboxWithRules(Tabbles_logic.EditRuleWithDialog.Instance, this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = Tabbles_logic.CompletedAsync.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindStep(computation, binder));
    }
  }

  [Serializable]
  internal sealed class RulesListBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal RulesListBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs the critSec step first, then asks binder for the listbox refresh.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class ClearCacheAndRefresh2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public userData uid;

    [DebuggerNonUserCode]
    internal ClearCacheAndRefresh2(userData uid) => this.uid = uid;

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Runs synchronously as soon as this delayed body starts, before either async step below.
      dbFunctionsWithTransactions.clearRulesCache.Invoke((Unit) null);
      FSharpAsync<Unit> computation1 = critSec<Unit>((FSharpFunc<Unit, Unit>) Tabbles_logic.ClearLastDeletedRules.Instance);
      FSharpFunc<Unit, FSharpAsync<Unit>> computation2 = (FSharpFunc<Unit, FSharpAsync<Unit>>) new RefreshRulesListbox(this.uid);
      // Order is fixed: clear the last-deleted list, then refill the listbox.
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.RulesListBindStep(computation1, computation2));
    }
  }

  [Serializable]
  internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnComputation(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    /// <summary>
    /// Ignores its argument and always returns the same prebuilt computation.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  [Serializable]
  internal sealed class SequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  [Serializable]
  internal sealed class AddRuleResultHandler : FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>>
  {
    public userData uid;

    [DebuggerNonUserCode]
    internal AddRuleResultHandler(userData uid) => this.uid = uid;

    public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addRuleResult res)
    {
      FSharpAsync<Unit> computation1;
      // Tag 0 reports failure through fail2 with a fixed message and then yields a no-op. Tag 2
      // and every other tag only yield a no-op. If no exception is raised, the refresh below
      // follows whichever branch was taken.
      switch (res.Tag)
      {
        case 0:
          fail2<Unit>("ArrCannotCreateRuleSomeTagDoesNotExistAnymore ffv9uj8in3j2nj3");
          computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        case 2:
          computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        default:
          computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
      }
      // Delayed, so the cache clearing inside ClearCacheAndRefresh2 happens only after the branch
      // step completes.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new Tabbles_logic.ClearCacheAndRefresh2(this.uid));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = (FSharpFunc<Unit, FSharpAsync<Unit>>) new ReturnComputation(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.SequenceStep(computation1, part2));
    }
  }

  [Serializable]
  internal sealed class AddRuleBindStep : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<dbFunctionsWithTransactions.addRuleResult> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AddRuleBindStep(
      FSharpAsync<dbFunctionsWithTransactions.addRuleResult> computation,
      FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Binds an async producing addRuleResult to a binder such as AddRuleResultHandler, which
      // receives that result and returns the rest of the workflow.
      return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addRuleResult>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class RefreshDelay : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// User data handed to the workflow started by DelayedClickHandler.
    /// </summary>
    public userData uid;

    [DebuggerNonUserCode]
    internal RefreshDelay(userData uid) => this.uid = uid;
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  internal sealed class DelayedClickHandler
  {
    public userData uid;

    public DelayedClickHandler(userData uid) => this.uid = uid;

    internal void Invoke(object s, MouseButtonEventArgs ea)
    {
      // Follows the same start pattern as SelectedRulesClickHandler, but runs RefreshDelay: a new
      // workflow per click, exceptions routed through the Misc wrapper, and execution beginning on
      // the clicking thread.
      FSharpAsync<Unit> asyncTask = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new Tabbles_logic.RefreshDelay(this.uid));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(asyncTask), (FSharpOption<CancellationToken>) null);
    }
  }

  [Serializable]
  internal sealed class AddClosingHandler : 
    FSharpFunc<CancelEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public wndTasks eventTarget;

    [DebuggerNonUserCode]
    internal AddClosingHandler(wndTasks eventTarget) => this.eventTarget = eventTarget;

    public override Unit Invoke(CancelEventHandler eventDelegate)
    {
      // Closing passes CancelEventArgs, so a subscribed handler can set Cancel to keep the window
      // open.
      this.eventTarget.Closing += eventDelegate;
      return (Unit) null;
    }
  }
}
