/*
 * Builds, as F# async closures, the color-management workflows of the wnd_manage_colors window. A
 * button click (ManageColorsClickHandler) starts a delayed workflow that reads the category
 * selected in w2.lb, loads its color data through progressBar.computeInBg and hands the result to
 * ManageColorDialogFlow. A second chain, entered through CategoryUsageDelay, queries the user's
 * color count, then colorIsSpecial and colorIsUsed for one category, and yields all three as a
 * single tuple. ColorResetWorkflow and ColorResetFollowUp run color_editing_bottom_panel and then
 * complete with unit. The remaining small classes adapt Button.Click to F# functions and supply
 * the Bind steps and unit results these chains are built from.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
    internal sealed partial class ColorBindState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs the stored computation in the caller's activation context and feeds its result to
        /// the stored binder; the binder's async then completes that same context, so success,
        /// exception and cancellation all leave through ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delayed workflow started by ManageColorsClickHandler; it keeps the owner window,
    /// user data and manage-colors window so the dialog flow can be built after the color load
    /// finishes.
    /// </summary>
    [Serializable]
    internal sealed class ColorManagerAsyncWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Owner window, handed unchanged to ManageColorDialogFlow.
        /// </summary>
        public Window owner;

        public Tabbles_decl.userData uid;

        public wnd_manage_colors w2;

        [DebuggerNonUserCode]
        internal ColorManagerAsyncWorkflow(Window owner, Tabbles_decl.userData uid, wnd_manage_colors w2)
        {
            this.owner = owner;
            this.uid = uid;
            this.w2 = w2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // With no selection nothing is edited. The category id is read once here, so a
            // selection change during the background load does not affect this run.
            if (w2.lb.SelectedItem == null)
            {
                // Zero is an async that completes at once with unit, so a click without a
                // selection ends the workflow with no load and no dialog.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The cast expects each item in w2.lb to be a cat_combo_item_color; another item type
            // throws InvalidCastException, which surfaces as a failure of this async.
            int cat = ((cat_combo_item_color)w2.lb.SelectedItem).cat;
            // The load runs through progressBar.computeInBg, with ColorLoadWithToken carrying the
            // captured cat; its (Color, optional string) result is consumed only by the binder
            // below.
            FSharpAsync<Tuple<Color, FSharpOption<string>>> computation = progressBar.computeInBg<Tuple<Color, FSharpOption<string>>>(null, null, new ColorLoadWithToken(cat));
            // ManageColorDialogFlow receives the same cat as the load, so the dialog works on the
            // category whose color was fetched even if the selection has moved meanwhile.
            FSharpFunc<Tuple<Color, FSharpOption<string>>, FSharpAsync<Unit>> binder = new ManageColorDialogFlow(owner, uid, w2, cat);
            // Nothing runs yet: MakeAsync only wraps the bind step, and the load starts when the
            // caller executes the returned async.
            return AsyncPrimitives.MakeAsync<Unit>(new ColorBindState(computation, binder));
        }
    }

    /// <summary>
    /// Closure behind a click handler; its Invoke has the RoutedEventHandler signature, and each
    /// click starts a fresh workflow from the captured owner, uid and w2.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class ManageColorsClickHandler
    {
        public Window owner;

        public Tabbles_decl.userData uid;

        public wnd_manage_colors w2;

        public ManageColorsClickHandler(Window owner, Tabbles_decl.userData uid, wnd_manage_colors w2)
        {
            this.owner = owner;
            this.uid = uid;
            this.w2 = w2;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay postpones building the workflow until it is started, so the selection in w2.lb
            // is read at click time rather than when this handler was created.
            FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColorManagerAsyncWorkflow(owner, uid, w2));
            // StartImmediate begins on the calling thread, so the selection check and the start of
            // the background load happen there before the first asynchronous wait; the Misc
            // wrapper is applied first, and the null option means no explicit cancellation token
            // is passed.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    /// <summary>
    /// Adds a handler to eventTarget.Click; together with ButtonClickDetacher it forms an
    /// add/remove pair over one button's Click event.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickAttacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            // null is the runtime value of F# unit.
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from eventTarget.Click; delegate removal matches by equality, so only a
    /// delegate equal to an attached one is removed, and otherwise the event stays unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickDetacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Bridges a curried F# callback (sender first, then event args) to a method with the
    /// RoutedEventHandler shape.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class RoutedEventAdapter
    {
        /// <summary>
        /// Curried callback applied on every raised event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast passes both arguments in one call when the callback is a two-argument
            // closure and otherwise applies them one at a time; the unit result is discarded.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter from a curried callback to a RoutedEventHandler, shared through
    /// Instance.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly RoutedEventHandlerFactory2 Instance;

        [DebuggerNonUserCode]
        static RoutedEventHandlerFactory2()
        {
            Instance = new RoutedEventHandlerFactory2();
        }

        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory2()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Each call creates a new adapter, so two calls with the same callback yield delegates
            // with different targets that are not equal; detaching needs the very delegate that
            // was attached.
            return new RoutedEventHandler(new RoutedEventAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Final step of the usage chain: completes the activation with the tuple built by
    /// UsageStatusBuilder, doing no further asynchronous work.
    /// </summary>
    [Serializable]
    internal sealed class UsageStatusSuccess : FSharpFunc<AsyncActivation<Tuple<int, bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<int, bool, bool> value;

        [DebuggerNonUserCode]
        internal UsageStatusSuccess(Tuple<int, bool, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, bool, bool>> ctxt)
        {
            return AsyncActivation<Tuple<int, bool, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation that receives the bool from colorIsUsed and assembles the chain's result tuple.
    /// </summary>
    [Serializable]
    internal sealed class UsageStatusBuilder : FSharpFunc<bool, FSharpAsync<Tuple<int, bool, bool>>>
    {
        /// <summary>
        /// Color count from getColorCountOfUser, carried forward from the earlier step.
        /// </summary>
        public int count;

        /// <summary>
        /// Result of colorIsSpecial, computed in CategoryUsageCheck before colorIsUsed runs.
        /// </summary>
        public bool la_cat_è_speciale;

        [DebuggerNonUserCode]
        internal UsageStatusBuilder(int count, bool la_cat_è_speciale)
        {
            this.count = count;
            this.la_cat_è_speciale = la_cat_è_speciale;
        }

        public override FSharpAsync<Tuple<int, bool, bool>> Invoke(bool la_cat_è_non_vuota)
        {
            // Tuple order is (count, la_cat_è_speciale, la_cat_è_non_vuota): a count of 5, a
            // special flag of false and a colorIsUsed result of true give (5, false, true).
            Tuple<int, bool, bool> value = new Tuple<int, bool, bool>(count, la_cat_è_speciale, la_cat_è_non_vuota);
            return AsyncPrimitives.MakeAsync<Tuple<int, bool, bool>>(new UsageStatusSuccess(value));
        }
    }

    /// <summary>
    /// Bind step that runs colorIsUsed and passes its bool to UsageStatusBuilder.
    /// </summary>
    [Serializable]
    internal sealed class UsageFlagBind : FSharpFunc<AsyncActivation<Tuple<int, bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Tuple<int, bool, bool>>> binder;

        [DebuggerNonUserCode]
        internal UsageFlagBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<int, bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation run once the color count is known; it adds the special and used checks for cat.
    /// </summary>
    [Serializable]
    internal sealed class CategoryUsageCheck : FSharpFunc<int, FSharpAsync<Tuple<int, bool, bool>>>
    {
        public Tabbles_decl.userData uid;

        public int cat;

        [DebuggerNonUserCode]
        internal CategoryUsageCheck(Tabbles_decl.userData uid, int cat)
        {
            this.uid = uid;
            this.cat = cat;
        }

        public override FSharpAsync<Tuple<int, bool, bool>> Invoke(int count)
        {
            // colorIsSpecial is a plain call, so it runs synchronously on whichever thread resumes
            // the chain after getColorCountOfUser, and before colorIsUsed starts.
            bool la_cat_è_speciale = dbFunctionsWithTransactions.colorIsSpecial(cat, uid);
            // colorIsUsed takes only cat, while colorIsSpecial also takes uid.
            FSharpAsync<bool> computation = dbFunctionsWithTransactions.colorIsUsed(cat);
            FSharpFunc<bool, FSharpAsync<Tuple<int, bool, bool>>> binder = new UsageStatusBuilder(count, la_cat_è_speciale);
            return AsyncPrimitives.MakeAsync<Tuple<int, bool, bool>>(new UsageFlagBind(computation, binder));
        }
    }

    /// <summary>
    /// Bind step joining getColorCountOfUser to CategoryUsageCheck.
    /// </summary>
    [Serializable]
    internal sealed class ColorCountBind : FSharpFunc<AsyncActivation<Tuple<int, bool, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<int> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpAsync<Tuple<int, bool, bool>>> binder;

        [DebuggerNonUserCode]
        internal ColorCountBind(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Tuple<int, bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body of the usage chain; the queries run strictly in order: the user's color count,
    /// then colorIsSpecial, then colorIsUsed.
    /// </summary>
    [Serializable]
    internal sealed class ColorCountQuery : FSharpFunc<Unit, FSharpAsync<Tuple<int, bool, bool>>>
    {
        public Tabbles_decl.userData uid;

        public int cat;

        [DebuggerNonUserCode]
        internal ColorCountQuery(Tabbles_decl.userData uid, int cat)
        {
            this.uid = uid;
            this.cat = cat;
        }

        public override FSharpAsync<Tuple<int, bool, bool>> Invoke(Unit unitVar)
        {
            // The count is keyed by uid.udUid only, so it does not depend on cat.
            FSharpAsync<int> computation = dbFunctionsWithTransactions.getColorCountOfUser(uid.udUid);
            FSharpFunc<int, FSharpAsync<Tuple<int, bool, bool>>> binder = new CategoryUsageCheck(uid, cat);
            return AsyncPrimitives.MakeAsync<Tuple<int, bool, bool>>(new ColorCountBind(computation, binder));
        }
    }

    /// <summary>
    /// Entry point of the usage chain, shaped as a function from a cancellation token to an async.
    /// </summary>
    [Serializable]
    internal sealed class CategoryUsageDelay : FSharpFunc<CancellationToken, FSharpAsync<Tuple<int, bool, bool>>>
    {
        public Tabbles_decl.userData uid;

        public int cat;

        [DebuggerNonUserCode]
        internal CategoryUsageDelay(Tabbles_decl.userData uid, int cat)
        {
            this.uid = uid;
            this.cat = cat;
        }

        public override FSharpAsync<Tuple<int, bool, bool>> Invoke(CancellationToken _arg3)
        {
            // The token argument is not used; Delay keeps every query from starting until the
            // returned async is run, and the same uid and cat are passed down to each later step.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColorCountQuery(uid, cat));
        }
    }

    /// <summary>
    /// Completes an activation with unit at once; reached through UnitAsyncProvider at the end of
    /// ColorResetWorkflow.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccess Instance;

        [DebuggerNonUserCode]
        static UnitSuccess()
        {
            Instance = new UnitSuccess();
        }

        [DebuggerNonUserCode]
        internal UnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async succeeding immediately with unit, so
    /// binding to it ends a workflow once the previous async finishes.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncProvider Instance;

        [DebuggerNonUserCode]
        static UnitAsyncProvider()
        {
            Instance = new UnitAsyncProvider();
        }

        [DebuggerNonUserCode]
        internal UnitAsyncProvider()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccess.Instance);
        }
    }

    /// <summary>
    /// Runs the panel async and then UnitAsyncProvider in one activation; if the panel async fails
    /// or is cancelled, the binder is never reached.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Workflow body that refreshes the color editing panel for uid and w2 and then completes.
    /// </summary>
    [Serializable]
    internal sealed class ColorResetWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public wnd_manage_colors w2;

        [DebuggerNonUserCode]
        internal ColorResetWorkflow(Tabbles_decl.userData uid, wnd_manage_colors w2)
        {
            this.uid = uid;
            this.w2 = w2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg13)
        {
            // color_editing_bottom_panel is called as soon as Invoke runs, but the async it
            // returns executes only inside the Bind below; null is passed as its third argument.
            FSharpAsync<Unit> computation = color_editing_bottom_panel(uid, w2, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncProvider.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindContinuation(computation, binder));
        }
    }

    /// <summary>
    /// Unit-to-Unit bind step: runs computation, then the async returned by binder, in the caller's
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Completes an activation with unit immediately; UnitDelayedProvider hands it out wrapped as
    /// an async.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessResult Instance;

        [DebuggerNonUserCode]
        static UnitSuccessResult()
        {
            Instance = new UnitSuccessResult();
        }

        [DebuggerNonUserCode]
        internal UnitSuccessResult()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Shared binder that turns the unit from the previous step into an already-completed async,
    /// ending ColorResetFollowUp's chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitDelayedProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitDelayedProvider Instance;

        [DebuggerNonUserCode]
        static UnitDelayedProvider()
        {
            Instance = new UnitDelayedProvider();
        }

        [DebuggerNonUserCode]
        internal UnitDelayedProvider()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg16)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessResult.Instance);
        }
    }

    /// <summary>
    /// Bind step used by ColorResetFollowUp: the panel async first, then UnitDelayedProvider.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Same sequence as ColorResetWorkflow with its own bind and completion closures: refresh the
    /// panel for uid and w2 with null as third argument, then finish with unit.
    /// </summary>
    [Serializable]
    internal sealed class ColorResetFollowUp : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public wnd_manage_colors w2;

        [DebuggerNonUserCode]
        internal ColorResetFollowUp(Tabbles_decl.userData uid, wnd_manage_colors w2)
        {
            this.uid = uid;
            this.w2 = w2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg15)
        {
            // As in ColorResetWorkflow, the panel call happens eagerly in Invoke, while its async
            // runs only when the bind step executes.
            FSharpAsync<Unit> computation = color_editing_bottom_panel(uid, w2, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitDelayedProvider.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep(computation, binder));
        }
    }
}
