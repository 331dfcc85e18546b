/*
 * Builds the F# closure objects that pick aliases (AkaEntry) for the file panel's active tabbles.
 * Predicates test whether an alias's Tabble equals the CurrentTab of some entry in filePanel.ats,
 * and helpers step through a UIElementCollection. The main chain starts at
 * DelayAkaForActiveTabbleFunc, which delays PickUnicoAkaWorkflow for one active tabble. That
 * workflow picks the selectable tabble in tabbles_in_atb that matches after makePositive with the
 * user data. DelayAkaBuildFunc then awaits Tabbles_decl.disp(), translates StoredPoint from that
 * tabble's UI element into canvas_anim coordinates, and wraps the point in a new AkaEntry. Each
 * stage is a Delay, Bind or Success closure, so nothing runs until the resulting FSharpAsync is
 * started.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using Point = System.Windows.Point;

using static Tabbles_decl;
using static Misc;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;

public static partial class mainSplit2 {
    /// <summary>
    /// Predicate for one active tabble: true when its atdAt.CurrentTab equals the captured alias's
    /// Tabble. The comparison uses Equals with GenericEqualityComparer, so two distinct phTabble
    /// instances with equal contents match, not only the same reference.
    /// </summary>
    [Serializable]
    internal sealed class AkaTabbleMatchPredicate : FSharpFunc<activeTabbleAndData, bool> {
        [DebuggerNonUserCode]
        internal AkaTabbleMatchPredicate(AkaEntry targetAka) {
            this.targetAka = targetAka;
        }

        public override bool Invoke(activeTabbleAndData at) {
            phTabble a = at.atdAt.CurrentTab;
            phTabble b = targetAka.Tabble;
            return a.Equals(b, GenericEqualityComparer);
        }

        /// <summary>
        /// Alias whose Tabble every call compares against; set once by the constructor.
        /// </summary>
        public AkaEntry targetAka;
    }

    /// <summary>
    /// Alias filter over the panel's active tabbles. filePanel.ats is read on each Invoke, not at
    /// construction, so later changes to the panel's list affect later calls.
    /// </summary>
    [Serializable]
    internal sealed class HasMatchingTabbleFunc : FSharpFunc<AkaEntry, bool> {
        [DebuggerNonUserCode]
        internal HasMatchingTabbleFunc(wnd_file_panel filePanel) {
            this.filePanel = filePanel;
        }

        public override bool Invoke(AkaEntry aka)
        {
            // True as soon as one active tabble's at_ak equals the alias's Tabble. It is false when
            // filePanel.ats is empty.
            return SeqModule.Exists(new AkaTabbleMatchPredicate(aka), filePanel.ats);
        }

        public wnd_file_panel filePanel;
    }

    /// <summary>
    /// Performs the same comparison as AkaTabbleMatchPredicate; HasNoMatchingTabbleFunc builds one
    /// per alias it tests.
    /// </summary>
    [Serializable]
    internal sealed class AkaTabbleEqualityPredicate : FSharpFunc<activeTabbleAndData, bool> {
        [DebuggerNonUserCode]
        internal AkaTabbleEqualityPredicate(AkaEntry targetAka) {
            this.targetAka = targetAka;
        }

        public override bool Invoke(activeTabbleAndData at) {
            phTabble a = at.atdAt.CurrentTab;
            phTabble b = targetAka.Tabble;
            return a.Equals(b, GenericEqualityComparer);
        }

        public AkaEntry targetAka;
    }

    /// <summary>
    /// Exact complement of HasMatchingTabbleFunc: true when no active tabble equals the alias's
    /// Tabble, including when filePanel.ats is empty. Applied to the same aliases and the same ats,
    /// the two filters put every alias in exactly one group.
    /// </summary>
    [Serializable]
    internal sealed class HasNoMatchingTabbleFunc : FSharpFunc<AkaEntry, bool> {
        [DebuggerNonUserCode]
        internal HasNoMatchingTabbleFunc(wnd_file_panel filePanel) {
            this.filePanel = filePanel;
        }

        public override bool Invoke(AkaEntry aka) {
            return !SeqModule.Exists(new AkaTabbleEqualityPredicate(aka), filePanel.ats);
        }

        public wnd_file_panel filePanel;
    }

    /// <summary>
    /// Returns a fresh enumerator of the captured collection on each call, so a sequence built from
    /// this factory can be enumerated more than once. The two singleton closures below advance such
    /// an enumerator and read its current item.
    /// </summary>
    [Serializable]
    internal sealed class UiElementEnumeratorFactory : FSharpFunc<Unit, IEnumerator> {
        [DebuggerNonUserCode]
        internal UiElementEnumeratorFactory(UIElementCollection inputSequence) {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar) {
            return this.inputSequence.GetEnumerator();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public UIElementCollection inputSequence;
    }

    /// <summary>
    /// Advances an enumerator and reports whether an item is available. It captures nothing, so the
    /// shared Instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextFunc : FSharpFunc<IEnumerator, bool> {
        [DebuggerNonUserCode]
        internal EnumeratorMoveNextFunc() {
        }

        public override bool Invoke(IEnumerator enumerator) {
            return enumerator.MoveNext();
        }

        internal static readonly EnumeratorMoveNextFunc Instance = new EnumeratorMoveNextFunc();
    }

    /// <summary>
    /// Reads the enumerator's current item as a UIElement. The cast throws InvalidCastException for
    /// an item of any other type.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorCurrentElementFunc : FSharpFunc<IEnumerator, UIElement> {
        [DebuggerNonUserCode]
        internal EnumeratorCurrentElementFunc() {
        }

        public override UIElement Invoke(IEnumerator enumerator) {
            return (UIElement)enumerator.Current;
        }

        internal static readonly EnumeratorCurrentElementFunc Instance = new EnumeratorCurrentElementFunc();
    }

    /// <summary>
    /// Completes an async continuation with the captured list, the async counterpart of returning a
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class SuccessTabbleListFunc : FSharpFunc<AsyncActivation<FSharpList<ISelectableTabble>>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal SuccessTabbleListFunc(FSharpList<ISelectableTabble> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ISelectableTabble>> ctxt) {
            return AsyncActivation<FSharpList<ISelectableTabble>>.Success(ctxt, this.value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<ISelectableTabble> value;
    }

    [Serializable]
    internal sealed partial class SelectableTabbleListThunk : FSharpFunc<Unit, FSharpAsync<FSharpList<ISelectableTabble>>> {
         /// <summary>
         /// Captures the panel for the step that DelayTabbleListFunc runs after Tabbles_decl.disp()
         /// has completed.
         /// </summary>
         [DebuggerNonUserCode]
        internal SelectableTabbleListThunk(wnd_file_panel filePanel)
        {
            this.filePanel = filePanel;
        }

        public wnd_file_panel filePanel;
    }

    /// <summary>
    /// Runs computation first, then calls binder with its unit result. The list that binder's async
    /// produces completes ctxt, and an exception in either part goes to ctxt instead.
    /// </summary>
    [Serializable]
    internal sealed class BindTabbleListFunc : FSharpFunc<AsyncActivation<FSharpList<ISelectableTabble>>, AsyncReturn> {
         [DebuggerNonUserCode]
        internal BindTabbleListFunc(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<ISelectableTabble>>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ISelectableTabble>> ctxt) {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpList<ISelectableTabble>>> binder;
    }

    /// <summary>
    /// Delayed list workflow: awaits Tabbles_decl.disp(), then runs SelectableTabbleListThunk for
    /// the captured panel.
    /// </summary>
    [Serializable]
    internal sealed class DelayTabbleListFunc : FSharpFunc<Unit, FSharpAsync<FSharpList<ISelectableTabble>>> {
        [DebuggerNonUserCode]
        internal DelayTabbleListFunc(wnd_file_panel filePanel)
        {
            this.filePanel = filePanel;
        }

        public override FSharpAsync<FSharpList<ISelectableTabble>> Invoke(Unit unitVar)
        {
            // disp() is called when Invoke runs, that is when the delayed workflow starts, not
            // when this closure is created.
            FSharpAsync<Unit> a = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<FSharpList<ISelectableTabble>>> b = new SelectableTabbleListThunk(filePanel);
            return AsyncPrimitives.MakeAsync(new BindTabbleListFunc(a, b));
        }

        public wnd_file_panel filePanel;
    }

    /// <summary>
    /// Matches a selectable tabble to the active tabble after passing both through makePositive
    /// with the same user data. Two tabbles that differ before that call still match when
    /// makePositive maps them to equal values.
    /// </summary>
    [Serializable]
    internal sealed class SameUidTabbleFilter : FSharpFunc<ISelectableTabble, bool> {
        [DebuggerNonUserCode]
        internal SameUidTabbleFilter(userData uid, activeTabbleAndData activeTabble) {
            this.uid = uid;
            this.activeTabble = activeTabble;
        }

        public override bool Invoke(ISelectableTabble ist) {
            phTabble a = makePositive(ist.ist_ak, this.uid);
            // The active-tabble side does not depend on ist, yet it is recomputed for every
            // candidate tested.
            phTabble b = makePositive(activeTabble.atdAt.CurrentTab, this.uid);
            return a.Equals(b, GenericEqualityComparer);
        }

        public userData uid;
        public activeTabbleAndData activeTabble;
    }

    /// <summary>
    /// Completes an async continuation with the captured point.
    /// </summary>
    [Serializable]
    internal sealed class SuccessPointFunc : FSharpFunc<AsyncActivation<System.Windows.Point>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal SuccessPointFunc(Point value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<System.Windows.Point> ctxt) {
            return AsyncActivation<System.Windows.Point>.Success(ctxt, this.value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Point value;
    }

    /// <summary>
    /// Runs only after disp() has completed. It converts StoredPoint from the selectable tabble's
    /// own UI element coordinates into coordinates of the panel's canvas_anim, the position later
    /// recorded in the new alias's origin.
    /// </summary>
    [Serializable]
    internal sealed class TabblePointThunk : FSharpFunc<Unit, FSharpAsync<System.Windows.Point>>
    {
        [DebuggerNonUserCode]
        internal TabblePointThunk(wnd_file_panel filePanel, ISelectableTabble selectableTabble)
        {
            this.filePanel = filePanel;
            this.selectableTabble = selectableTabble;
        }

        public override FSharpAsync<System.Windows.Point> Invoke(Unit _arg4)
        {
            // TranslatePoint throws InvalidOperationException when the two elements share no
            // visual ancestor, and it is called on ist_uiel, which PickUnicoAkaWorkflow checks for
            // null first.
            Point value = selectableTabble.ist_uiel.TranslatePoint(StoredPoint, filePanel.canvas_anim);
            return AsyncPrimitives.MakeAsync(new SuccessPointFunc(value));
        }

        public wnd_file_panel filePanel;
        public ISelectableTabble selectableTabble;
    }

    /// <summary>
    /// Same disp-then-continue bind as BindTabbleListFunc, with the continuation producing a Point
    /// instead of a list.
    /// </summary>
    [Serializable]
    internal sealed class BindPointFunc : FSharpFunc<AsyncActivation<System.Windows.Point>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindPointFunc(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<System.Windows.Point>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<System.Windows.Point> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<System.Windows.Point>> binder;
    }

    /// <summary>
    /// Delayed point workflow: awaits Tabbles_decl.disp(), then runs TabblePointThunk, so the
    /// translation happens at the time the async runs, not when the closure is built.
    /// </summary>
    [Serializable]
    internal sealed class DelayTabblePointFunc : FSharpFunc<Unit, FSharpAsync<System.Windows.Point>> {
        [DebuggerNonUserCode]
        internal DelayTabblePointFunc(wnd_file_panel filePanel, ISelectableTabble selectableTabble) {
            this.filePanel = filePanel;
            this.selectableTabble = selectableTabble;
        }

        public override FSharpAsync<System.Windows.Point> Invoke(Unit unitVar) {
            FSharpAsync<Unit> fSharpAsync = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<System.Windows.Point>> func = new TabblePointThunk(filePanel, selectableTabble);
            return AsyncPrimitives.MakeAsync(new BindPointFunc(fSharpAsync, func));
        }

        public wnd_file_panel filePanel;
        public ISelectableTabble selectableTabble;
    }

    /// <summary>
    /// Completes an async continuation with the captured alias.
    /// </summary>
    [Serializable]
    internal sealed class SuccessAkaFunc : FSharpFunc<AsyncActivation<AkaEntry>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal SuccessAkaFunc(AkaEntry value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<AkaEntry> ctxt) {
            return AsyncActivation<AkaEntry>.Success(ctxt, this.value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AkaEntry value;
    }

    /// <summary>
    /// Builds the alias from the translated point. Its first constructor argument is the active
    /// tabble's CurrentTab, the file-panel position becomes its origin, and the remaining data come
    /// from the selectable tabble.
    /// </summary>
    [Serializable]
    internal sealed class AkaFromPointFunc : FSharpFunc<System.Windows.Point, FSharpAsync<AkaEntry>>
    {
        [DebuggerNonUserCode]
        internal AkaFromPointFunc(activeTabbleAndData activeTabble, ISelectableTabble selectableTabble)
        {
            this.activeTabble = activeTabble;
            this.selectableTabble = selectableTabble;
        }

        public override FSharpAsync<AkaEntry> Invoke(Point posFp)
        {
            // The point is stored unchanged: a posFp of (120, 40) becomes
            // ListItemOrigin.NewAkpFilePanel of (120, 40). The final argument is always false
            // here.
            AkaEntry value = new AkaEntry(activeTabble.atdAt.CurrentTab, selectableTabble.ist_wctpti, ListItemOrigin.NewAkpFilePanel(posFp), selectableTabble.ist_dat, false);
            return AsyncPrimitives.MakeAsync(new SuccessAkaFunc(value));
        }

        public activeTabbleAndData activeTabble;
        public ISelectableTabble selectableTabble;
    }

    /// <summary>
    /// Binds the point async to AkaFromPointFunc, so the alias is created from the point the first
    /// async produced.
    /// </summary>
    [Serializable]
    internal sealed class BindAkaFunc : FSharpFunc<AsyncActivation<AkaEntry>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal BindAkaFunc(FSharpAsync<System.Windows.Point> computation, FSharpFunc<System.Windows.Point, FSharpAsync<AkaEntry>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<AkaEntry> ctxt) {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<System.Windows.Point> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Windows.Point, FSharpAsync<AkaEntry>> binder;
    }

    /// <summary>
    /// Chains point, then alias. Because DelayTabblePointFunc is wrapped in Delay, disp() and the
    /// point translation run only when the bound async is started. AkaFromPointFunc then receives
    /// the point as its argument.
    /// </summary>
    [Serializable]
    internal sealed class DelayAkaBuildFunc : FSharpFunc<Unit, FSharpAsync<AkaEntry>>
    {
        [DebuggerNonUserCode]
        internal DelayAkaBuildFunc(wnd_file_panel filePanel, activeTabbleAndData activeTabble, ISelectableTabble selectableTabble)
        {
            this.filePanel = filePanel;
            this.activeTabble = activeTabble;
            this.selectableTabble = selectableTabble;
        }

        public override FSharpAsync<AkaEntry> Invoke(Unit unitVar)
        {
            FSharpAsync<System.Windows.Point> fSharpAsync = DefaultAsyncBuilder.Delay(new DelayTabblePointFunc(filePanel, selectableTabble));
            FSharpFunc<System.Windows.Point, FSharpAsync<AkaEntry>> func = new AkaFromPointFunc(activeTabble, selectableTabble);
            return AsyncPrimitives.MakeAsync(new BindAkaFunc(fSharpAsync, func));
        }

        public wnd_file_panel filePanel;
        public activeTabbleAndData activeTabble;
        public ISelectableTabble selectableTabble;
    }

    /// <summary>
    /// Ignores its unit argument and returns the same prebuilt async on every call. This lets an
    /// already built computation serve as the second half of a Bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAkaComputationFunc : FSharpFunc<Unit, FSharpAsync<AkaEntry>> {
        [DebuggerNonUserCode]
        internal ReturnAkaComputationFunc(FSharpAsync<AkaEntry> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<AkaEntry> Invoke(Unit unitVar0) {
            return this.computation2;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<AkaEntry> computation2;
    }

    /// <summary>
    /// Runs the unit async compution1 to completion, then the async that part2 returns. The alias
    /// it yields completes ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindAkaSequenceFunc : FSharpFunc<AsyncActivation<AkaEntry>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal BindAkaSequenceFunc(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<AkaEntry>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<AkaEntry> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<AkaEntry>> part2;
    }
    /// <summary>
    /// Core of picking one alias. It chooses the single candidate for the active tabble, checks
    /// that the candidate has a UI element, and then delays the point-and-alias chain for that
    /// candidate.
    /// </summary>
    [Serializable]
    internal sealed class PickUnicoAkaWorkflow : FSharpFunc<Unit, FSharpAsync<AkaEntry>>
    {
        [DebuggerNonUserCode]
        internal PickUnicoAkaWorkflow(wnd_file_panel filePanel, userData uid, FSharpList<ISelectableTabble> tabbles_in_atb, activeTabbleAndData activeTabble)
        {
            this.filePanel = filePanel;
            this.uid = uid;
            this.tabbles_in_atb = tabbles_in_atb;
            this.activeTabble = activeTabble;
        }

        public override FSharpAsync<AkaEntry> Invoke(Unit unitVar)
        {
            // pickUnico chooses, from tabbles_in_atb, the element that SameUidTabbleFilter accepts
            // for this active tabble.
            ISelectableTabble a = ListUtils.pickUnico(new SameUidTabbleFilter(uid, activeTabble), tabbles_in_atb);
            FSharpAsync<Unit> e;
            // TabblePointThunk later calls TranslatePoint on ist_uiel, so a candidate without a UI
            // element is reported through fail2 here. This happens while Invoke runs, before any
            // async step is started.
            if (HashCompare.GenericEqualityIntrinsic(a.ist_uiel, null))
            {
                fail2<Unit>("vjf992");
                e = DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Both branches yield an empty unit async, so the only difference between them is
                // the fail2 call.
                e = DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> b = e;
            // The alias build is delayed, so disp(), the point translation and the AkaEntry
            // creation all happen after the check above.
            FSharpAsync<AkaEntry> c = DefaultAsyncBuilder.Delay(new DelayAkaBuildFunc(filePanel, activeTabble, a));
            FSharpFunc<Unit, FSharpAsync<AkaEntry>> d = new ReturnAkaComputationFunc(c);
            return AsyncPrimitives.MakeAsync(new BindAkaSequenceFunc(b, d));
        }

        public wnd_file_panel filePanel;
        public userData uid;
        /// <summary>
        /// Candidates searched by pickUnico; nothing in this workflow modifies the list.
        /// </summary>
        public FSharpList<ISelectableTabble> tabbles_in_atb;
        public activeTabbleAndData activeTabble;
    }

    /// <summary>
    /// Maps one active tabble to a delayed alias workflow. Because of Delay, pickUnico and the UI
    /// element check run only when the returned async starts, and again on each further start.
    /// </summary>
    [Serializable]
    internal sealed class DelayAkaForActiveTabbleFunc : FSharpFunc<activeTabbleAndData, FSharpAsync<AkaEntry>>
    {
        [DebuggerNonUserCode]
        internal DelayAkaForActiveTabbleFunc(wnd_file_panel filePanel, userData uid, FSharpList<ISelectableTabble> tabbles_in_atb)
        {
            this.filePanel = filePanel;
            this.uid = uid;
            this.tabbles_in_atb = tabbles_in_atb;
        }

        public override FSharpAsync<AkaEntry> Invoke(activeTabbleAndData at)
        {
            return DefaultAsyncBuilder.Delay(new PickUnicoAkaWorkflow(filePanel, uid, tabbles_in_atb, at));
        }

        public wnd_file_panel filePanel;
        public userData uid;
        public FSharpList<ISelectableTabble> tabbles_in_atb;
    }

    [Serializable]
    internal sealed partial class ActiveAkasFetcher : FSharpFunc<Unit, FSharpAsync<FSharpList<AkaEntry>>>
    {
        /// <summary>
        /// Captures the same panel, user data and candidate list that DelayAkaForActiveTabbleFunc
        /// takes.
        /// </summary>
        public wnd_file_panel filePanel;
        public userData uid;
        public FSharpList<ISelectableTabble> tabbles_in_atb;
    }
}
