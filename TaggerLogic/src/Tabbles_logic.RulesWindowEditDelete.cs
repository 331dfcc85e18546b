/*
 * Handles editing and deleting rules in the rules window, written as F# closure objects and
 * hand-built async steps. A left click calls EditRuleClickHandler, which starts
 * EditSelectedRuleAction on the current thread; it checks the listbox selection and opens the edit
 * dialog for the one selected rule. Deletion is built from chained Bind steps: DeleteRuleAction
 * runs the database delete. ClearCacheAndRefresh clears the rules cache, moves to the background
 * and then runs DeleteRulesCriticalSection, which records the deleted rules through critSec and
 * refills the listbox. MouseDownSubscriber, MouseDownUnsubscriber and MouseHandlerFactory attach
 * curried F# callbacks to a TextBlock's MouseLeftButtonDown event.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal sealed partial class EditSelectedRuleAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Reads the selection each time it runs. It shows a message and returns an empty async for
      /// zero or for several selected rules, so the dialog opens only when exactly one rule is
      /// selected.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        IList si_l = Globals.gWndRules.lbRules.SelectedItems;
        if (si_l.Count == 0)
        {
          MessageBoxUtils.showWithOwner(Globals.gWndRules, sd(TaggerLibCSharp.Resource1.noRuleSelected), sd(TaggerLibCSharp.Resource1.infoLong));
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        if (si_l.Count > 1)
        {
          MessageBoxUtils.showWithOwner(Globals.gWndRules, sd(TaggerLibCSharp.Resource1.editOneRule), sd(TaggerLibCSharp.Resource1.infoLong));
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        var si = si_l[0];
        // Every selected item must be a ucRuleListItem, or this cast throws InvalidCastException.
        var uiitem = (ucRuleListItem)si;
        var ru_o = uiitem.Rule;
        // Rule is an F# option, and null is None, so an item without a rule ends in fail2 instead
        // of a null dereference.
        var ru = (ru_o != null) ? ru_o.Value : fail2<logicalRule>("vfvf98j3euinj3f");
        var part1 = mainRec.uiEditRuleWithDialog(ru, uid);
        // Wraps the dialog's async in a bind step, so the click's result is whatever that dialog
        // computation produces.
        return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindComputation(part1, UnitAsyncFactory.Instance));
      }
    }

    [Serializable]
    internal sealed class EditRuleClickHandler
    {
      /// <summary>
      /// The user data passed to each EditSelectedRuleAction this handler creates.
      /// </summary>
      public userData uid;

      public EditRuleClickHandler(userData uid)
      {
        this.uid = uid;
      }

      internal void Invoke(object s, MouseButtonEventArgs ea)
      {
        // Delay stops the selection check from running while the computation is being built, so it
        // reads the selection at click time. StartImmediate runs it on the calling UI thread up to
        // its first asynchronous point, and the null argument means no cancellation token.
        var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new EditSelectedRuleAction(uid));
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
      }
    }

    [Serializable]
    internal sealed class MouseDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
      /// <summary>
      /// The TextBlock whose MouseLeftButtonDown event this object changes.
      /// </summary>
      public TextBlock eventTarget;

      internal MouseDownSubscriber(TextBlock eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      /// <summary>
      /// Returns null because F# represents unit as null.
      /// </summary>
      public override Unit Invoke(MouseButtonEventHandler eventDelegate)
      {
        eventTarget.MouseLeftButtonDown += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class MouseDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
      public TextBlock eventTarget;

      internal MouseDownUnsubscriber(TextBlock eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(MouseButtonEventHandler eventDelegate)
      {
        // Removal matches delegates by target and method, so it only works with the same delegate
        // instance that was added; a different delegate leaves the event unchanged.
        eventTarget.MouseLeftButtonDown -= eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class WrappedMouseHandler
    {
      /// <summary>
      /// A curried F# function that takes the sender first and the event args second.
      /// </summary>
      public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

      public WrappedMouseHandler(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object sender, MouseButtonEventArgs evArgs)
      {
        // InvokeFast applies both arguments in one call instead of building a partial application
        // for the sender.
        FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, evArgs);
      }
    }

    [Serializable]
    internal sealed class MouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
      internal static readonly MouseHandlerFactory Instance = new MouseHandlerFactory();

      internal MouseHandlerFactory()
      {
      }

      public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
      {
        // Each call makes a new wrapper object, so two delegates built from the same callback are
        // not equal and cannot unsubscribe each other.
        return new MouseButtonEventHandler(new WrappedMouseHandler(callback).Invoke);
      }
    }

    [Serializable]
    internal sealed class RuleAtIndexGetter : FSharpFunc<int, logicalRule>
    {
      /// <summary>
      /// Holds the list reference, not a copy, so any changes made to the list after construction
      /// are seen at lookup.
      /// </summary>
      public IList RuleItems;

      internal RuleAtIndexGetter(IList ruleItems)
      {
        this.RuleItems = ruleItems;
      }

      /// <summary>
      /// The index must be in range for RuleItems. A non-ucRuleListItem entry throws on the cast,
      /// and an item whose Rule is None goes to fail2.
      /// </summary>
      public override logicalRule Invoke(int i)
      {
        var uiitem = (ucRuleListItem)RuleItems[i];
        var ru_o = uiitem.Rule;
        return (ru_o != null) ? ru_o.Value : fail2<logicalRule>("h665vfvf98jsdds3euinj3f");
      }
    }

    [Serializable]
    internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      internal static readonly ReturnUnitActivation Instance = new ReturnUnitActivation();

      internal ReturnUnitActivation()
      {
      }

      /// <summary>
      /// Completes the activation's continuation with unit (null) and does no other work.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }
    }

    [Serializable]
    internal sealed class ReturnUnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal static readonly ReturnUnitComputation Instance = new ReturnUnitComputation();

      internal ReturnUnitComputation()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg134)
      {
        // Builds an async that finishes with unit at once; the bind steps use it as the last
        // binder so the chain's result is unit.
        return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation.Instance);
      }
    }

    [Serializable]
    internal sealed class BindAsyncStep1 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      internal BindAsyncStep1(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // Runs the stored computation in the given activation context and passes its unit result
        // to binder.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }

    [Serializable]
    internal sealed class DeleteRuleAction : FSharpFunc<logicalRule, FSharpAsync<Unit>>
    {
      internal static readonly DeleteRuleAction Instance = new DeleteRuleAction();

      internal DeleteRuleAction()
      {
      }

      public override FSharpAsync<Unit> Invoke(logicalRule ru)
      {
        var deletion = dbFunctionsWithTransactions.deleteLogicalRule(ru);
        // Chains the database deletion with a unit return. Failures from deleteLogicalRule pass
        // through this bind without being handled here.
        return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep1(deletion, ReturnUnitComputation.Instance));
      }
    }

    [Serializable]
    internal sealed class SetLastDeletedRules : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// The rules that SetLastDeletedRules publishes when it is invoked.
      /// </summary>
      public FSharpList<logicalRule> deletedRules;

      internal SetLastDeletedRules(FSharpList<logicalRule> deletedRules)
      {
        this.deletedRules = deletedRules;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        // Overwrites the global list of last deleted rules with this whole list, so the earlier
        // value is lost.
        rulesDialog.gLastDeletedRules = deletedRules;
        return null;
      }
    }

    [Serializable]
    internal sealed class EditRuleWithDialogFunc : OptimizedClosures.FSharpFunc<logicalRule, userData, FSharpAsync<Unit>>
    {
      internal static readonly EditRuleWithDialogFunc Instance = new EditRuleWithDialogFunc();

      internal EditRuleWithDialogFunc()
      {
      }

      public override FSharpAsync<Unit> Invoke(logicalRule ru, userData uid)
      {
        // Lets callers apply both arguments in one call to uiEditRuleWithDialog through the
        // OptimizedClosures two-argument form.
        return mainRec.uiEditRuleWithDialog(ru, uid);
      }
    }

    [Serializable]
    internal sealed class ReturnUnitActivationAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      internal static readonly ReturnUnitActivationAlt Instance = new ReturnUnitActivationAlt();

      internal ReturnUnitActivationAlt()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // Same as ReturnUnitActivation: completes the continuation with unit.
        return AsyncActivation<Unit>.Success(ctxt, null);
      }
    }

    [Serializable]
    internal sealed class ReturnUnitComputationAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal static readonly ReturnUnitComputationAlt Instance = new ReturnUnitComputationAlt();

      internal ReturnUnitComputationAlt()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg137)
      {
        // Same as ReturnUnitComputation; it is used as the final binder after the listbox refill.
        return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivationAlt.Instance);
      }
    }

    [Serializable]
    internal sealed class BindAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      internal BindAsyncStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // Same bind as BindAsyncStep1, used here to run the listbox fill and then return unit.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }

    [Serializable]
    internal sealed class FillRulesListboxAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Passed to fillListboxWithRules when the list is rebuilt.
      /// </summary>
      public userData uid;

      internal FillRulesListboxAction(userData uid)
      {
        this.uid = uid;
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg136)
      {
        // Passes the two-argument edit function along with uid to the listbox refill.
        var fill = rulesDialog.fillListboxWithRules(EditRuleWithDialogFunc.Instance, uid);
        return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep2(fill, ReturnUnitComputationAlt.Instance));
      }
    }

    [Serializable]
    internal sealed class BindAsyncStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      internal BindAsyncStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed class DeleteRulesCriticalSection : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public userData uid;
      public FSharpList<logicalRule> deletedRules;

      internal DeleteRulesCriticalSection(userData uid, FSharpList<logicalRule> deletedRules)
      {
        this.uid = uid;
        this.deletedRules = deletedRules;
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg135)
      {
        // The global write runs through critSec, and FillRulesListboxAction is bound after it, so
        // the listbox refills only after gLastDeletedRules is set.
        var part3 = critSec<Unit>(new SetLastDeletedRules(deletedRules));
        return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep3(part3, new FillRulesListboxAction(uid)));
      }
    }

    [Serializable]
    internal sealed class BindAsyncStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      internal BindAsyncStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // Same bind as the other steps: runs bg() first, then DeleteRulesCriticalSection.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }

    [Serializable]
    internal sealed class ClearCacheAndRefresh : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public userData uid;
      public FSharpList<logicalRule> deletedRules;

      internal ClearCacheAndRefresh(userData uid, FSharpList<logicalRule> deletedRules)
      {
        this.uid = uid;
        this.deletedRules = deletedRules;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Clears the cache synchronously on the caller's thread, before the switch to the
        // background; null is the unit argument.
        dbFunctionsWithTransactions.clearRulesCache.Invoke(null);
        var toBackground = bg();
        // The resulting order is cache cleared, move to background, gLastDeletedRules set inside
        // critSec, listbox refilled, then unit returned.
        return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep4(toBackground, new DeleteRulesCriticalSection(uid, deletedRules)));
      }
    }

    [Serializable]
    internal sealed class ComputationReturner : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpAsync<Unit> computation2;

      internal ComputationReturner(FSharpAsync<Unit> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar0)
      {
        // Ignores its unit argument and returns the stored computation, which makes it a binder
        // that runs computation2 next.
        return computation2;
      }
    }

    [Serializable]
    internal sealed partial class AsyncSequenceState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      /// <summary>
      /// Stores an async and a unit-to-async function, the same pair the BindAsyncStep classes
      /// hold.
      /// </summary>
      public FSharpAsync<Unit> computation1;
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }
}
