/*
 * Adapts F# function values to WPF Button.Click handlers and builds the F# async steps that act on
 * the items selected in MiscAfterDb.gWndAppliedRules.lbRules. A click routed through
 * ClickStartAsyncHandler delays a workflow that, once started, reads the list's SelectedItems,
 * resolves each entry's applied rule and awaits mainRec.locateFileInTabblesNewWin for each one in
 * turn. A second chain maps a selected index to an async that asks DriveLogger.directoryExists
 * about the rule's path and returns Some CtFile record carrying that answer. QuickTagCtsAsync
 * hands a non-empty list of such records to mainRec.uiQuickTagOrUntagCts. Several stateless
 * singletons complete at once with unit, so a bound result can be discarded and the chain ends
 * with unit.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Takes a handler delegate and unsubscribes it from eventTarget's Click; removal matches by
    /// delegate equality (same target object and method), so nothing happens if no equal delegate
    /// is subscribed.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickRemover(Button eventTarget) { this.eventTarget = eventTarget; }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click -= eventDelegate;
            // F# represents unit as null, so null is the normal result here, not a failure.
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback that takes the sender and then the event args, and exposes it
    /// through a two-argument method that can back a RoutedEventHandler.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClickCallbackAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ClickCallbackAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) { this.callback = callback; }

        /// <summary>
        /// InvokeFast applies both arguments in one call instead of first building the partly
        /// applied function.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) { FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1); }
    }

    /// <summary>
    /// Turns a curried callback into a RoutedEventHandler. Each call wraps the callback in a new
    /// ClickCallbackAdapter, so two calls with the same callback give delegates with different
    /// targets, and removing one requires the exact delegate that was added.
    /// </summary>
    [Serializable]
    internal sealed class ClickHandlerMaker : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal ClickHandlerMaker() { }

        /// <summary>
        /// Set once by the static constructor; the type has no state, so one instance serves every
        /// caller.
        /// </summary>
        internal static readonly ClickHandlerMaker Instance;

        static ClickHandlerMaker() { Instance = new ClickHandlerMaker(); }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return (RoutedEventHandler)new RoutedEventHandler(new ClickCallbackAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Async body that does no work and signals success with unit at once on the continuation it is
    /// given.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncSuccess() { }

        internal static readonly UnitAsyncSuccess Instance;

        static UnitAsyncSuccess() { Instance = new UnitAsyncSuccess(); }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) { return AsyncActivation<Unit>.Success(ctxt, (Unit)null); }
    }

    /// <summary>
    /// Ignores its unit argument and returns the completed no-op async; LocateSelectedFileAsync
    /// binds it after the locate call, so that step simply ends with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncStarter() { }

        internal static readonly UnitAsyncStarter Instance;

        static UnitAsyncStarter() { Instance = new UnitAsyncStarter(); }

        public override FSharpAsync<Unit> Invoke(Unit _arg147) { return AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.UnitAsyncSuccess.Instance); }
    }

    /// <summary>
    /// Async body that runs computation and, once it completes, passes its unit result to binder,
    /// whose async gives the final result.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-index step of the locate loop. It reads item i of selItems only when invoked, so the
    /// list is consulted as each step runs rather than copied up front.
    /// </summary>
    [Serializable]
    internal sealed class LocateSelectedFileAsync : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public userData uid;

        public IList selItems;

        [DebuggerNonUserCode]
        internal LocateSelectedFileAsync(userData uid, IList selItems) { this.uid = uid; this.selItems = selItems; }

        public override FSharpAsync<Unit> Invoke(int i)
        {
            // The cast throws InvalidCastException if the selected entry is not a ucRuleListItem.
            ucRuleListItem lbItem = (ucRuleListItem)this.selItems[i];
            FSharpOption<appliedRuleGrouped> appliedRule = lbItem.AppliedRule;
            // An F# None option is null, so a missing AppliedRule goes to fail2 with a fixed code
            // string instead of being dereferenced.
            appliedRuleGrouped ar = appliedRule != null
                ? appliedRule.Value
                : fail2<appliedRuleGrouped>("vdedf44gfrf9u38jfixc");
            // Locates the rule's argFi for uid; binding it to UnitAsyncStarter means the step
            // finishes only after this call completes.
            FSharpAsync<Unit> part002345 = mainRec.locateFileInTabblesNewWin(ar.argFi, uid);
            return AsyncPrimitives.MakeAsync<Unit>(
                new BindUnitComputation(part002345, Tabbles_logic.UnitAsyncStarter.Instance));
        }
    }

    [Serializable]
    internal sealed class ForEachSelectedItemAsync : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal ForEachSelectedItemAsync(userData uid) { this.uid = uid; }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Read inside Invoke, which Delay postpones until the workflow starts, so this is the
            // selection current at start time.
            System.Collections.IList selItems = MiscAfterDb.gWndAppliedRules.lbRules.SelectedItems;
            // Builds indices from 0 to Count-1 with step 1. With 3 selected items this gives [0;
            // 1; 2]; with none, the range 0..-1 is empty and the loop does nothing.
            FSharpList<int> indexList = SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, (((ICollection)selItems).Count - 1))));
            // For awaits each index's async before it starts the next, so files are located one
            // after another in selection order.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(indexList, (FSharpFunc<int, FSharpAsync<Unit>>)new LocateSelectedFileAsync(this.uid, selItems));
        }
    }

    /// <summary>
    /// Click handler body that captures uid and starts the locate workflow over the current
    /// selection.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClickStartAsyncHandler
    {
        public userData uid;

        public ClickStartAsyncHandler(userData uid) { this.uid = uid; }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay keeps the selection read out of this line; it runs when the computation
            // starts.
            FSharpAsync<Unit> comp = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new ForEachSelectedItemAsync(this.uid));
            // StartImmediate runs on the calling thread until the first asynchronous wait. The
            // null argument is an absent cancellation token, so the default token applies, and the
            // workflow is wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled before it
            // starts.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(comp), null);
        }
    }

    /// <summary>
    /// Subscribes the given delegate to eventTarget's Click; to undo it, give ButtonClickDetacher2
    /// the same button and an equal delegate.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickAttacher2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickAttacher2(Button eventTarget) { this.eventTarget = eventTarget; }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes the given delegate from eventTarget's Click; nothing happens if no equal
    /// delegate is subscribed.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickDetacher2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickDetacher2(Button eventTarget) { this.eventTarget = eventTarget; }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same role as ClickCallbackAdapter: exposes a curried sender-then-args callback as a
    /// two-argument method for a RoutedEventHandler.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClickCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ClickCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) { this.callback = callback; }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) { FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1); }
    }

    /// <summary>
    /// Singleton that wraps each callback in a new ClickCallbackInvoker and returns a
    /// RoutedEventHandler over its Invoke, so repeated calls give distinct delegates.
    /// </summary>
    [Serializable]
    internal sealed class ClickHandlerBuilder : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal ClickHandlerBuilder() { }

        internal static readonly ClickHandlerBuilder Instance;

        static ClickHandlerBuilder() { Instance = new ClickHandlerBuilder(); }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return (RoutedEventHandler)new RoutedEventHandler(new ClickCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Async body that completes at once with the stored option; it returns a result already built
    /// inside a bound chain.
    /// </summary>
    [Serializable]
    internal sealed class CompletedOptionAsync : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ctInDbFormat> value;

        [DebuggerNonUserCode]
        internal CompletedOptionAsync(FSharpOption<ctInDbFormat> value) { this.value = value; }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<ctInDbFormat>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Continuation after the directory check; diresi is the boolean that the check produced.
    /// </summary>
    [Serializable]
    internal sealed class CreateCtFileAsync : FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>>
    {
        public appliedRuleGrouped ar;

        [DebuggerNonUserCode]
        internal CreateCtFileAsync(appliedRuleGrouped ar) { this.ar = ar; }

        public override FSharpAsync<FSharpOption<ctInDbFormat>> Invoke(bool diresi)
        {
            // Copies path, machine name and organization from the rule's argFi and adds diresi as
            // the fourth field. For example, a path for which the check returned true gives a
            // CtFile whose last argument is true.
            ctInDbFormat r = ctInDbFormat.NewCtFile(new fileInDbFormat(ar.argFi.fiPath, ar.argFi.fiMachineName, ar.argFi.fiOrganization, diresi));
            // This step always returns Some and never None.
            var part002349 = FSharpOption<ctInDbFormat>.Some((ctInDbFormat)r);
            return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>
                ((FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>)(object)
                  (new CompletedOptionAsync(part002349)));
        }
    }

    /// <summary>
    /// Runs the boolean computation and hands its result to binder, whose option-valued async
    /// becomes this body's result.
    /// </summary>
    [Serializable]
    internal sealed class BindDirectoryCheckAsync : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> binder;

        [DebuggerNonUserCode]
        internal BindDirectoryCheckAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ctInDbFormat>, bool>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Delayed body for one selected index: it resolves the item's applied rule, then checks its
    /// path and builds the record.
    /// </summary>
    [Serializable]
    internal sealed class ProcessSelectedRuleAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<ctInDbFormat>>>
    {
        public IList selItems;

        public int i;

        [DebuggerNonUserCode]
        internal ProcessSelectedRuleAsync(IList selItems, int i) { this.selItems = selItems; this.i = i; }

        public override FSharpAsync<FSharpOption<ctInDbFormat>> Invoke(Unit unitVar)
        {
            // Throws InvalidCastException if the entry at index i is not a ucRuleListItem.
            ucRuleListItem lbItem = (ucRuleListItem)this.selItems[this.i];
            FSharpOption<appliedRuleGrouped> appliedRule = lbItem.AppliedRule;
            // A null option here is None, so a rule-less item goes to fail2 with its own fixed
            // code string.
            appliedRuleGrouped ar = appliedRule != null
                ? appliedRule.Value
                : fail2<appliedRuleGrouped>("vd23343edf44gfrf9u38jfixc");
            // Chains DriveLogger.directoryExists on the rule's fiPath into CreateCtFileAsync, so
            // the record is built only after the check completes.
            return
              AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>
              (new BindDirectoryCheckAsync(DriveLogger.directoryExists(ar.argFi.fiPath),
               (FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>>)new CreateCtFileAsync(ar)));
        }
    }

    /// <summary>
    /// Maps an index to a delayed async. Nothing is read from selItems until the returned async is
    /// started, so only creating the async for each index has no effect.
    /// </summary>
    [Serializable]
    internal sealed class ProcessSelectedItemAsync : FSharpFunc<int, FSharpAsync<FSharpOption<ctInDbFormat>>>
    {
        public IList selItems;

        [DebuggerNonUserCode]
        internal ProcessSelectedItemAsync(IList selItems) { this.selItems = selItems; }

        public override FSharpAsync<FSharpOption<ctInDbFormat>> Invoke(int i)
        {
            // Each call builds a new ProcessSelectedRuleAsync bound to this index, so different
            // indices share no state beyond selItems.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<ctInDbFormat>>((FSharpFunc<Unit, FSharpAsync<FSharpOption<ctInDbFormat>>>)new ProcessSelectedRuleAsync(this.selItems, i));
        }
    }

    /// <summary>
    /// Same behaviour as UnitAsyncSuccess: completes with unit at once.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncSuccessReturn() { }

        internal static readonly UnitAsyncSuccessReturn Instance;

        static UnitAsyncSuccessReturn() { Instance = new UnitAsyncSuccessReturn(); }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) { return AsyncActivation<Unit>.Success(ctxt, (Unit)null); }
    }

    /// <summary>
    /// Binder that discards its unit input and returns the no-op async above; QuickTagCtsAsync uses
    /// it to end its chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncStarterFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncStarterFactory() { }

        internal static readonly UnitAsyncStarterFactory Instance;

        static UnitAsyncStarterFactory() { Instance = new UnitAsyncStarterFactory(); }

        public override FSharpAsync<Unit> Invoke(Unit _arg150) { return AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.UnitAsyncSuccessReturn.Instance);}
    }

    /// <summary>
    /// Runs a unit computation, then binder, and completes with the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Final step: takes the built records and quick-tags them for uid unless the list is empty.
    /// </summary>
    [Serializable]
    internal sealed class QuickTagCtsAsync : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal QuickTagCtsAsync(userData uid) { this.uid = uid; }

        public override FSharpAsync<Unit> Invoke(FSharpList<ctInDbFormat> cts)
        {
            // An empty F# list is the only list whose TailOrNull is null, so this is the empty
            // test. With zero records, no quick-tag call is made.
            if (cts.TailOrNull == null)
            {
                // Zero is the builder's completed no-op async.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Passes all records in one call, with WcqAppliedRulesDialog as the caller value and
            // false for the flag.
            FSharpAsync<Unit> part002354 = mainRec.uiQuickTagOrUntagCts(cts, Misc.whoCalledQuickCategorize.WcqAppliedRulesDialog, false, this.uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(part002354, UnitAsyncStarterFactory.Instance));
        }
    }

    [Serializable]
    internal sealed partial class QuickTagCtsBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Async expected to produce the list of records.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<ctInDbFormat>> computation;

        /// <summary>
        /// Continuation that takes that list; its type matches QuickTagCtsAsync.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> binder;
    }
}
