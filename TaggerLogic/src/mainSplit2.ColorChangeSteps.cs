/*
 * Builds, from F# async closures, the steps of a tag color change: a per-entry step that yields an
 * optional tag, and a notifier that refreshes a global cache and then passes on the changed tags.
 * ColorChangeStep runs IsAkaInCategory for one Misc.AkaEntry and binds the resulting bool into
 * ColorChangedTabbleSelector, which completes with Some of the entry's Tabble when true and None
 * otherwise. ColorChangeNotifier first runs
 * MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni, then hands the changed-tag list,
 * with its stored callback, entry list and uid, to NotifyAksModifiedContinuation. The Bind* and
 * Sequence* classes chain one async into a binder through AsyncPrimitives.Bind, so each binder
 * runs only after the first computation succeeds. The Unit* classes build asyncs that complete at
 * once with unit, each held as a stateless singleton.
 */
using System;

public static partial class mainSplit2 {
    /// <summary>
    /// Activation body that completes the async at once with the option captured in value.
    /// ColorChangedTabbleSelector uses it for the false branch, where value is null, which is how
    /// FSharpOption represents None.
    /// </summary>
    [Serializable]
    internal sealed class TabbleOptionReturn : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>,Microsoft.FSharp.Control.AsyncReturn> {
        /// <summary>
        /// Option given to Success. Null means None here, so whatever consumes this result must
        /// treat null as "no tag" and not as a failure.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble> value;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TabbleOptionReturn(Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble> value) {
            this.value = value;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>> ctxt) {
            // Success passes value to the activation's success continuation; nothing else runs in
            // this body, so there is no awaiting or scheduling.
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Continuation that turns the bool from the category test into this step's result: Some of
    /// Source.Tabble when true, None when false.
    /// </summary>
    [Serializable]
    internal sealed class ColorChangedTabbleSelector : Microsoft.FSharp.Core.FSharpFunc<bool,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>> {
        /// <summary>
        /// Entry whose Tabble is reported. ColorChangeStep passes the same entry it gave to the
        /// category test, so the tag and the test always concern one entry.
        /// </summary>
        public Misc.AkaEntry Source;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ColorChangedTabbleSelector(Misc.AkaEntry Source) {
            this.Source = Source;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>> Invoke(bool colorChanged) {
            Tabbles_decl.phTabble tabble;
            Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble> result;
            // True means the category test passed for Source; only that case produces a tag.
            if (colorChanged) {
                // Source.Tabble is read when the bool arrives, not when the selector was built, so
                // the tag reported is whatever Source holds at that moment.
                tabble = Source.Tabble;
                result = Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>.Some(tabble);
                // The Some branch completes through OptionalTabbleReturn, which receives the
                // option built just above.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>(new mainSplit2.OptionalTabbleReturn(result));
            }
            // Null is FSharpOption's None. For example, colorChanged false sets result to null,
            // and the async returned below completes with None instead of a tag.
            result = null;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>(new mainSplit2.TabbleOptionReturn(result));
        }
    }
    /// <summary>
    /// Activation body for ColorChangeStep. It runs computation (the category test) and feeds its
    /// bool to binder. If computation fails or is cancelled, binder is never called, and the
    /// failure reaches ctxt instead of yielding None.
    /// </summary>
    [Serializable]
    internal sealed class BindColorChangeResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<bool> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<bool,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>> binder;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindColorChangeResult(Microsoft.FSharp.Control.FSharpAsync<bool> computation,Microsoft.FSharp.Core.FSharpFunc<bool,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>> ctxt) {
            // Bind continues on the same activation ctxt, so the option produced by binder's async
            // becomes this async's result with no extra wrapping.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>,bool>(ctxt,computation,binder);
        }
    }
    /// <summary>
    /// Per-entry step that takes unit. It pairs the category test for Source with
    /// ColorChangedTabbleSelector, so its async yields Some(Source.Tabble) when the test returns
    /// true and None when it returns false.
    /// </summary>
    [Serializable]
    internal sealed class ColorChangeStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>> {
        /// <summary>
        /// Category passed as the first argument to IsAkaInCategory; Source is the second.
        /// </summary>
        public Tabbles_decl.categOptWithData CategoryDescriptor;
        public Misc.AkaEntry Source;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ColorChangeStep(Tabbles_decl.categOptWithData CategoryDescriptor,Misc.AkaEntry Source) {
            this.CategoryDescriptor = CategoryDescriptor;
            this.Source = Source;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // IsAkaInCategory is called each time Invoke runs, so every call of this step builds a
            // fresh bool async, rather than reusing one from an earlier call.
            Microsoft.FSharp.Control.FSharpAsync<bool> computation = mainSplit2.IsAkaInCategory(CategoryDescriptor,Source);
            // The selector is given the same Source as the test, keeping the reported tag tied to
            // the tested entry.
            Microsoft.FSharp.Core.FSharpFunc<bool,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>> binder = new mainSplit2.ColorChangedTabbleSelector(Source);
            // Wrapping the bind in MakeAsync means the test and the selection happen only when the
            // returned async is started, not here.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.phTabble>>(new mainSplit2.BindColorChangeResult(computation,binder));
        }
    }
    /// <summary>
    /// Activation body that completes at once with unit; null is the runtime value of F#'s unit. It
    /// holds no state, so one shared Instance serves every use.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessReturn2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitSuccessReturn2() {
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt,null);
        }
        /// <summary>
        /// Assigned once by the static constructor below, before any code can read it.
        /// </summary>
        internal static readonly mainSplit2.UnitSuccessReturn2 Instance;
        static UnitSuccessReturn2() {
            mainSplit2.UnitSuccessReturn2.Instance = new mainSplit2.UnitSuccessReturn2();
        }
    }
    /// <summary>
    /// Has the shape of a binder: given unit, it ignores the argument and returns an async that
    /// completes immediately with unit, ending a chain without adding work.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncProvider2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitAsyncProvider2() {
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg10) {
            // Reuses the shared UnitSuccessReturn2 body rather than allocating one per call.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit2.UnitSuccessReturn2.Instance);
        }
        internal static readonly mainSplit2.UnitAsyncProvider2 Instance;
        static UnitAsyncProvider2() {
            mainSplit2.UnitAsyncProvider2.Instance = new mainSplit2.UnitAsyncProvider2();
        }
    }
    /// <summary>
    /// Runs computation, then the async that binder returns for computation's unit result. The
    /// chain's outcome is whatever binder's async yields; a failure in computation skips binder.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync6 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindUnitAsync6(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt,computation,binder);
        }
    }
    /// <summary>
    /// Same behaviour as UnitSuccessReturn2: completes the activation with unit at once. It is a
    /// separate singleton type with its own Instance.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessReturnB : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitSuccessReturnB() {
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt,null);
        }
        /// <summary>
        /// Set by the static constructor; stateless, so sharing it across concurrent runs is
        /// harmless.
        /// </summary>
        internal static readonly mainSplit2.UnitSuccessReturnB Instance;
        static UnitSuccessReturnB() {
            mainSplit2.UnitSuccessReturnB.Instance = new mainSplit2.UnitSuccessReturnB();
        }
    }
    /// <summary>
    /// Binder returning an async that completes at once with unit through
    /// UnitSuccessReturnB.Instance; its argument is ignored.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncProviderB : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitAsyncProviderB() {
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg11) {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit2.UnitSuccessReturnB.Instance);
        }
        internal static readonly mainSplit2.UnitAsyncProviderB Instance;
        static UnitAsyncProviderB() {
            mainSplit2.UnitAsyncProviderB.Instance = new mainSplit2.UnitAsyncProviderB();
        }
    }
    /// <summary>
    /// Sequences computation and binder with AsyncPrimitives.Bind over unit. Binder runs only after
    /// computation completes successfully.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncB : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindUnitAsyncB(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt,computation,binder);
        }
    }
    /// <summary>
    /// Completes the activation immediately with unit. UnitAsyncProviderC builds its async around
    /// this Instance.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessReturnC : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitSuccessReturnC() {
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt,null);
        }
        internal static readonly mainSplit2.UnitSuccessReturnC Instance;
        static UnitSuccessReturnC() {
            mainSplit2.UnitSuccessReturnC.Instance = new mainSplit2.UnitSuccessReturnC();
        }
    }
    /// <summary>
    /// Binder returning an async that completes at once with unit; ColorChangeUnitStep uses its
    /// Instance to end its chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncProviderC : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitAsyncProviderC() {
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg12) {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit2.UnitSuccessReturnC.Instance);
        }
        internal static readonly mainSplit2.UnitAsyncProviderC Instance;
        static UnitAsyncProviderC() {
            mainSplit2.UnitAsyncProviderC.Instance = new mainSplit2.UnitAsyncProviderC();
        }
    }
    /// <summary>
    /// Bind body used by ColorChangeUnitStep: runs the DelayUnitAsync result first, then the
    /// UnitAsyncProviderC binder.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncC : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindUnitAsyncC(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt,computation,binder);
        }
    }
    /// <summary>
    /// Unit step that runs the async obtained from DelayUnitAsync(null), then finishes through
    /// UnitAsyncProviderC. Its result is unit once that async has completed, and any failure there
    /// propagates unchanged, because the binder never runs in that case.
    /// </summary>
    [Serializable]
    internal sealed class ColorChangeUnitStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ColorChangeUnitStep() {
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // Null is F#'s unit value, so this calls DelayUnitAsync with unit. The call happens
            // when Invoke runs; its async runs only when the result is started.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainSplit2.DelayUnitAsync(null);
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = mainSplit2.UnitAsyncProviderC.Instance;
            // The binder adds no work, so this async's observable effect is that of the
            // computation alone, followed by a unit result.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit2.BindUnitAsyncC(computation,binder));
        }
        /// <summary>
        /// Single shared instance; the step captures nothing, so one object serves all callers.
        /// </summary>
        internal static readonly mainSplit2.ColorChangeUnitStep Instance;
        static ColorChangeUnitStep() {
            mainSplit2.ColorChangeUnitStep.Instance = new mainSplit2.ColorChangeUnitStep();
        }
    }
    /// <summary>
    /// Binder that ignores its argument and returns the same stored async on every call. An F#
    /// async is a recipe and not a cached result, so each run of the returned value repeats
    /// computation2's work.
    /// </summary>
    [Serializable]
    internal sealed class ConstantUnitAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstantUnitAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) {
            this.computation2 = computation2;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
            // The same reference is returned every time; no new async is built per call.
            return computation2;
        }
    }
    /// <summary>
    /// Runs computation1 and then the async that part2 returns. Part2 receives only unit, so
    /// nothing from computation1 reaches it except the fact that computation1 completed.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitAsync3 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SequenceUnitAsync3(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt,computation1,part2);
        }
    }
    [Serializable]
    internal sealed partial class NotifyAksModifiedContinuation<TUid,TInfo> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        /// <summary>
        /// Continuation run after the cache refresh, holding everything ColorChangeNotifier
        /// captured. The callback is curried: applied to a
        /// Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni value, then a list of (tag, optional
        /// TInfo, Misc.bringIntoView) tuples, then a TUid, and it returns the async to run.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Tabbles_decl.phTabble,Microsoft.FSharp.Core.FSharpOption<TInfo>,Misc.bringIntoView>>,Microsoft.FSharp.Core.FSharpFunc<TUid,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        /// <summary>
        /// Entry list captured by ColorChangeNotifier and passed here unchanged.
        /// </summary>
        public Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> ists_non_neg;
        /// <summary>
        /// Value of type TUid, the final argument the callback accepts.
        /// </summary>
        public TUid uid;
        /// <summary>
        /// Tags given to ColorChangeNotifier.Invoke; it is the list that notifier was invoked with,
        /// not one rebuilt here.
        /// </summary>
        public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble> aksCheHannoCambiatoColore;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal NotifyAksModifiedContinuation(Microsoft.FSharp.Core.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Tabbles_decl.phTabble,Microsoft.FSharp.Core.FSharpOption<TInfo>,Misc.bringIntoView>>,Microsoft.FSharp.Core.FSharpFunc<TUid,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>> onAksModifiedInDbUpdateDesktopAndFps,Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> ists_non_neg,TUid uid,Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble> aksCheHannoCambiatoColore) {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.ists_non_neg = ists_non_neg;
            this.uid = uid;
            this.aksCheHannoCambiatoColore = aksCheHannoCambiatoColore;
        }
    }
    /// <summary>
    /// Activation body for ColorChangeNotifier. It runs the cache refresh and then the
    /// continuation. If the refresh fails or is cancelled, the continuation never runs, so its
    /// callback is not reached through this path.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncD : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindUnitAsyncD(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            // Both sides are unit-typed, so Bind only orders the two asyncs; no value passes from
            // the refresh to the continuation.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt,computation,binder);
        }
    }
    /// <summary>
    /// Takes the list of tags whose color changed. It returns an async that first refreshes the
    /// global cache, then runs NotifyAksModifiedContinuation with that list and the stored
    /// callback, entries and uid.
    /// </summary>
    [Serializable]
    internal sealed class ColorChangeNotifier<TUid,TInfo> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        /// <summary>
        /// Callback passed on to NotifyAksModifiedContinuation; this class never applies it itself.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Tabbles_decl.phTabble,Microsoft.FSharp.Core.FSharpOption<TInfo>,Misc.bringIntoView>>,Microsoft.FSharp.Core.FSharpFunc<TUid,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;
        /// <summary>
        /// Entry list passed through to the continuation untouched.
        /// </summary>
        public Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> ists_non_neg;
        /// <summary>
        /// Passed through to the continuation; this class puts no constraint on TUid.
        /// </summary>
        public TUid uid;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ColorChangeNotifier(Microsoft.FSharp.Core.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Tabbles_decl.phTabble,Microsoft.FSharp.Core.FSharpOption<TInfo>,Misc.bringIntoView>>,Microsoft.FSharp.Core.FSharpFunc<TUid,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>> onAksModifiedInDbUpdateDesktopAndFps,Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> ists_non_neg,TUid uid) {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.ists_non_neg = ists_non_neg;
            this.uid = uid;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble> aksCheHannoCambiatoColore) {
            // The refresh is called with the literal label shown, each time Invoke runs. The async
            // it returns is the first thing to run when the result is started, so the continuation
            // always comes after it.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("changeColorToTagsAndPopup");
            // An empty aksCheHannoCambiatoColore list is not filtered out here. It still reaches
            // the continuation, and the refresh above runs in that case too.
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new mainSplit2.NotifyAksModifiedContinuation<TUid,TInfo>(onAksModifiedInDbUpdateDesktopAndFps,ists_non_neg,uid,aksCheHannoCambiatoColore);
            // Nothing in the chain runs until the caller starts the returned async; building it
            // has no effect on the cache.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit2.BindUnitAsyncD(computation1,part2));
        }
    }
    [Serializable]
    internal sealed partial class TabbleListBindStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.AsyncReturn> {
        /// <summary>
        /// Async that yields a list of tags; its result type is the input type that binder expects.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>> computation;
        /// <summary>
        /// Binder taking that tag list and returning a unit async. Its type matches
        /// ColorChangeNotifier, which has exactly this list-to-async-unit shape.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>,Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    }
}
