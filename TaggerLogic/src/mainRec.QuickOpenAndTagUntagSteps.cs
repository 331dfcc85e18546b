/*
 * Closures that build F# async workflows for a quick-open tabble dialog and for tag and untag
 * operations, plus small helpers for walking UI element collections and reading a tag out of a
 * physical tabble. BackgroundLoadStep2 runs bg(), then QuickOpenStep. QuickOpenStep runs the
 * terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick async, then hands the same dialog state to
 * DispatchThenStateContinuation. The *BindStep and *RebindStep classes pair an async with a
 * continuation and bind them once started in an activation context. The stateless factories return
 * asyncs that finish at once with unit, and each is shared through one static instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Dbg = System.Diagnostics.Trace;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Windows.Controls;
using TaggerLibCSharp;
using System.Windows.Threading;
using static Tabbles_decl;
using static MiscBeforeDb;
using static Misc;

public static partial class mainRec
{
    [global::System.Serializable]
    internal sealed class QuickOpenStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Invoke calls this function to get the first async to run, and also passes it on to the
        /// continuation; every other field is only forwarded, in declaration order, to the next
        /// step.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public che_cosa_sto_digitando_da_tastiera ccsddt;

        public suggestedTabblesComputationResult treeData;

        public userData uid;

        public DispatcherPriority dp;

        public TreeView tv;

        public Panel wp_tabbles;

        public uc_quick_tabble_selector ts;

        public bool ho_digitato_qualcosa;

        public string pat;

        public matching_criterion mc;

        public Window dialog_win;

        public arrange_mode_quick_dialog arm;

        public Style tviStyle;

        public QuickOpenDisableDropDownMenu disableDropdownMenu;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal QuickOpenStep(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp, TreeView tv, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat, matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, Style tviStyle, QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.ccsddt = ccsddt;
            this.treeData = treeData;
            this.uid = uid;
            this.dp = dp;
            this.tv = tv;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
            this.mc = mc;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.tviStyle = tviStyle;
            this.disableDropdownMenu = disableDropdownMenu;
        }

        /// <summary>
        /// The unit argument is ignored; each call builds a new composed async instead of reusing a
        /// previous one.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Compiled F# code represents the unit value as null, so this is the ordinary way to
            // apply a unit-taking function.
            FSharpAsync<Unit> computation = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick.Invoke(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DispatchThenStateContinuation(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat, mc, dialog_win, arm, tviStyle, disableDropdownMenu);
            // Composition order is fixed: the check's async runs to completion before the binder
            // is given its unit result.
            return AsyncPrimitives.MakeAsync(new AsyncBindSixth(computation, binder));
        }
    }

    [global::System.Serializable]
    internal sealed class ComputationBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ComputationBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation within ctxt; on success the binder receives the unit result
            // and its async continues in the same context, while exceptions and cancellation flow
            // through ctxt without reaching the binder.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [global::System.Serializable]
    internal sealed class BackgroundLoadStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Same field set and order as QuickOpenStep, because all of it is handed to that step
        /// unchanged.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

        public che_cosa_sto_digitando_da_tastiera ccsddt;

        public suggestedTabblesComputationResult treeData;

        public userData uid;

        public DispatcherPriority dp;

        public TreeView tv;

        public Panel wp_tabbles;

        public uc_quick_tabble_selector ts;

        public bool ho_digitato_qualcosa;

        public string pat;

        public matching_criterion mc;

        public Window dialog_win;

        public arrange_mode_quick_dialog arm;

        public Style tviStyle;

        public QuickOpenDisableDropDownMenu disableDropdownMenu;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BackgroundLoadStep2(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp, TreeView tv, Panel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat, matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, Style tviStyle, QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.ccsddt = ccsddt;
            this.treeData = treeData;
            this.uid = uid;
            this.dp = dp;
            this.tv = tv;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
            this.mc = mc;
            this.dialog_win = dialog_win;
            this.arm = arm;
            this.tviStyle = tviStyle;
            this.disableDropdownMenu = disableDropdownMenu;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // bg() is called on every Invoke, so each run of the composed async gets its own
            // background computation.
            FSharpAsync<Unit> computation = bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new QuickOpenStep(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat, mc, dialog_win, arm, tviStyle, disableDropdownMenu);
            // Wraps bg() and the following QuickOpenStep into one async, so a caller starts the
            // whole chain through a single value.
            return AsyncPrimitives.MakeAsync(new ComputationBindStep(computation, binder));
        }
    }

    [global::System.Serializable]
    internal sealed class UIElementEnumeratorFactory3 : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public UIElementCollection inputSequence;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UIElementEnumeratorFactory3(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            // Returns a new enumerator on each call, so walking the sequence again starts at the
            // first child.
            return inputSequence.GetEnumerator();
        }
    }

    [global::System.Serializable]
    internal sealed class EnumeratorMoveNextFunc2 : FSharpFunc<IEnumerator, bool>
    {
        /// <summary>
        /// The function keeps no state, so one shared instance serves every enumeration.
        /// </summary>
        internal static readonly EnumeratorMoveNextFunc2 MoveNextInstance = new EnumeratorMoveNextFunc2();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumeratorMoveNextFunc2()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            // Returns false once the last element has been passed, which ends the walk.
            return enumerator.MoveNext();
        }
    }

    [global::System.Serializable]
    internal sealed class CurrentElementSelector : FSharpFunc<IEnumerator, UIElement>
    {
        internal static readonly CurrentElementSelector CurrentElementInstance = new CurrentElementSelector();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CurrentElementSelector()
        {
        }

        public override UIElement Invoke(IEnumerator enumerator)
        {
            // Current is typed as object; the cast restores the UIElement type that the collection
            // stores.
            return (UIElement)enumerator.Current;
        }
    }

    [global::System.Serializable]
    internal sealed class PhysicalTabbleTagExtractor : FSharpFunc<phTabble, phTag>
    {
        internal static readonly PhysicalTabbleTagExtractor TagExtractorInstance = new PhysicalTabbleTagExtractor();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PhysicalTabbleTagExtractor()
        {
        }

        public override phTag Invoke(phTabble tabble)
        {
            // The first test picks the PhysicalSetCase union case, and only then is the inner
            // physicalTabbleSet inspected.
            if ((object)tabble is phTabble.PhysicalSetCase)
            {
                phTabble.PhysicalSetCase pts = (phTabble.PhysicalSetCase)(object)tabble;
                // Example: a PhysicalSetCase whose item is PtsTag t returns t; a PhysicalSetCase
                // holding any other physicalTabbleSet case, or any other phTabble case, goes on to
                // fail2.
                if (pts.Item.Tag == physicalTabbleSet.Tags.PtsTag)
                {
                    phTag tag = ((physicalTabbleSet.PtsTag)(object)pts.Item).Item;
                    return tag;
                }
            }

            // Non-tag input reaches fail2 with a fixed message code, and its phTag-typed result is
            // returned as is.
            return fail2<phTag>("Lcmck8q1 sù");
        }
    }

    [global::System.Serializable]
    internal sealed class CallRefFunc : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>>, FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>
    {
        internal static readonly CallRefFunc CallRefInstance = new CallRefFunc();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CallRefFunc()
        {
        }

        public override FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>> mf)
        {
            // Whatever callRef yields for the cell is returned directly; a caller then supplies
            // userData, the ctInDbFormat list and the phTag list, in that order, to get the async.
            return callRef(mf);
        }
    }

    [global::System.Serializable]
    internal sealed class ImmediateSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly ImmediateSuccess ImmediateSuccessInstance = new ImmediateSuccess();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ImmediateSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Success is handed to the context's success continuation with null, which is the unit
            // value in compiled F#.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [global::System.Serializable]
    internal sealed class ImmediateAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ImmediateAsyncFactory ImmediateAsyncFactoryInstance = new ImmediateAsyncFactory();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ImmediateAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The same stateless ImmediateSuccess instance is reused for every async this factory
            // makes.
            return AsyncPrimitives.MakeAsync(ImmediateSuccess.ImmediateSuccessInstance);
        }
    }

    [global::System.Serializable]
    internal sealed class TagBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TagBindStep(FSharpAsync<Unit> tag, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.tag = tag;
            this.binder = binder;
        }

        /// <summary>
        /// binder runs only after the tag async succeeds, so any work it does comes after that
        /// operation is done.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, tag, binder);
        }
    }

    [global::System.Serializable]
    internal sealed class SuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessStep SuccessStepInstance = new SuccessStep();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SuccessStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [global::System.Serializable]
    internal sealed class SuccessAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly SuccessAsyncFactory SuccessAsyncFactoryInstance = new SuccessAsyncFactory();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SuccessAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Wrapping the shared SuccessStep gives an async with no work and no captured state.
            return AsyncPrimitives.MakeAsync(SuccessStep.SuccessStepInstance);
        }
    }

    [global::System.Serializable]
    internal sealed class UntagBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> untag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UntagBindStep(FSharpAsync<Unit> untag, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.untag = untag;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If untag fails or is cancelled, binder is skipped and the outcome goes to ctxt's
            // handlers.
            return AsyncPrimitives.Bind(ctxt, untag, binder);
        }
    }

    [global::System.Serializable]
    internal sealed class EndStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly EndStep EndStepInstance = new EndStep();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EndStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [global::System.Serializable]
    internal sealed class EndAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EndAsyncFactory EndAsyncFactoryInstance = new EndAsyncFactory();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EndAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each call makes a new async around the single EndStep instance.
            return AsyncPrimitives.MakeAsync(EndStep.EndStepInstance);
        }
    }

    [global::System.Serializable]
    internal sealed class UntagRebindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> untag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UntagRebindStep(FSharpAsync<Unit> untag, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.untag = untag;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The binder gets unit, so any needed data must already be captured inside it.
            return AsyncPrimitives.Bind(ctxt, untag, binder);
        }
    }

    [global::System.Serializable]
    internal sealed class ReturnStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly ReturnStep ReturnStepInstance = new ReturnStep();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [global::System.Serializable]
    internal sealed class ReturnAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnAsyncFactory ReturnAsyncFactoryInstance = new ReturnAsyncFactory();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reuses the shared ReturnStep, since completing with unit needs no per-call state.
            return AsyncPrimitives.MakeAsync(ReturnStep.ReturnStepInstance);
        }
    }

    [global::System.Serializable]
    internal sealed class TagRebindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TagRebindStep(FSharpAsync<Unit> tag, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.tag = tag;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Errors from tag skip binder and travel through ctxt.
            return AsyncPrimitives.Bind(ctxt, tag, binder);
        }
    }

    [global::System.Serializable]
    internal sealed partial class BringExplorerOnTopAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Takes no arguments and captures no values, so every instance behaves the same.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BringExplorerOnTopAction()
        {
        }
    }
}
