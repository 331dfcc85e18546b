/*
 * Builds the F# async closures that apply tagging rules to a selection of items and decide whether
 * to show a tagging popup afterwards. CtsGroupHandler checks the selection and, if it passes,
 * iterates it with CtInDbFormatHandler. That handler sends directory items through a task pipeline
 * and other file items through applyRulesToSingleFileAndShowPopup. CreatedPopupCheck produces a
 * bool that TaggingPopupHandler reads to skip the popup for a file matched against
 * gFilesRenamedRecently. The remaining small classes are reusable async steps that return a fixed
 * value or chain one computation into a binder.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

using CtInDbFormat = Tabbles_decl.ctInDbFormat;
using TaggingPopupFunc = Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.appliedRuleGrouped, Microsoft.FSharp.Core.FSharpFunc<Misc.onlyShowAddedTags, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>;
using TaggingPopupRef = Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.appliedRuleGrouped, Microsoft.FSharp.Core.FSharpFunc<Misc.onlyShowAddedTags, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>;

public static partial class mainRec
{
    internal sealed partial class BoolAsyncActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        /// <summary>
        /// Completes the activation at once with false, so an async built on this step yields false
        /// without doing any work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly BoolAsyncActivation ReturnFalseInstance = new BoolAsyncActivation();
    }

    [Serializable]
    internal sealed class UnitToFalseAsyncFunc : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal UnitToFalseAsyncFunc()
        {
        }

        /// <summary>
        /// Each call wraps the shared false-returning step in a new async value. The step itself is
        /// not rebuilt.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<bool>(BoolAsyncActivation.ReturnFalseInstance);
        }

        internal static readonly UnitToFalseAsyncFunc UnitToFalseAsyncInstance = new UnitToFalseAsyncFunc();
    }

    [Serializable]
    internal sealed class DelayedFalseAsyncFunc : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal DelayedFalseAsyncFunc()
        {
        }

        /// <summary>
        /// Delay makes the false-returning async get built only when the result runs, not when this
        /// closure is invoked. This closure is passed to applyRulesToSingleFileAndShowPopup below.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(UnitToFalseAsyncFunc.UnitToFalseAsyncInstance);
        }

        internal static readonly DelayedFalseAsyncFunc DelayedFalseAsyncInstance = new DelayedFalseAsyncFunc();
    }

    [Serializable]
    internal sealed class UnitToZeroAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitToZeroAsyncFunc()
        {
        }

        /// <summary>
        /// Zero is the async builder's empty result. It finishes with unit and has no effects, so a
        /// binder can end a chain with nothing more to do.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly UnitToZeroAsyncFunc UnitToZeroAsyncInstance = new UnitToZeroAsyncFunc();
    }

    [Serializable]
    internal sealed class BindUnitComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitComputation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind runs computation on the given activation context, then passes its unit result to
        /// binder and continues with the async that binder returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CtInDbFormatHandler : FSharpFunc<CtInDbFormat, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal CtInDbFormatHandler(userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Handles one selected item for the For loop in CtsGroupHandler. Any case other than
        /// CtFile yields an empty async and is skipped.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(CtInDbFormat ct)
        {
            CtInDbFormat ctInDbFormat = ct;
            // Only the CtFile case gets past this test, so the cast below cannot fail.
            if (ctInDbFormat is Tabbles_decl.ctInDbFormat.CtGen || !(ctInDbFormat is Tabbles_decl.ctInDbFormat.CtFile))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            var item = ((Tabbles_decl.ctInDbFormat.CtFile)(object)ct).Item;
            // A directory goes through a task pipeline instead of the single-file rule path.
            if (item.fiIsDir)
            {
                // The same ucTaskListItem instance is passed to both the task factory and the
                // binder, so both steps work on the same task-list entry. It must be created
                // before either closure is built.
                TaggerLibCSharp.ucTaskListItem taskSoFar_out = new TaggerLibCSharp.ucTaskListItem();
                // Delay defers building the task until the bound computation actually runs.
                FSharpAsync<Tabbles_decl.task> taskComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ApplyRulesTaskFactory(item, taskSoFar_out));
                FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> taskBinder = new ApplyTaskToItem(taskSoFar_out);
                return AsyncPrimitives.MakeAsync<Unit>(new BindTaskAsync(taskComputation, taskBinder));
            }
            // For a plain file, the popup call lists only added tags (OnlyShowAddedTagsYes) and
            // passes false for its bool argument. The delayed false-returning closure is supplied
            // as the popup-skip check, so this path never skips the popup for a recent rename.
            FSharpAsync<Unit> applyRules = mainRec.applyRulesToSingleFileAndShowPopup(null, item, null, Misc.onlyShowAddedTags.OnlyShowAddedTagsYes, false, DelayedFalseAsyncFunc.DelayedFalseAsyncInstance, uid);
            // Binding to the Zero closure discards the result and ends the chain with unit.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitComputation2(applyRules, UnitToZeroAsyncFunc.UnitToZeroAsyncInstance));
        }
    }

    [Serializable]
    internal sealed class CtsGroupHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<CtInDbFormat> cts;

        public userData uid;

        [DebuggerNonUserCode]
        internal CtsGroupHandler(FSharpList<CtInDbFormat> cts, userData uid)
        {
            this.cts = cts;
            this.uid = uid;
        }

        /// <summary>
        /// Checks the selection in a fixed order and stops at the first failure, showing one error
        /// popup and returning an empty async. Only a selection that passes all three checks is
        /// processed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // An F# list has a null TailOrNull only when it is empty, so this test means nothing
            // is selected.
            var ctsEmpty = cts.TailOrNull == null;
            bool exists1 = ListModule.Exists(IsNotDirectoryFilter.Instance, cts);
            FSharpList<bool> source = ListModule.Map(IsDirectoryFilter.Instance, cts);
            // Map keeps the list length, so this is true whenever more than one item is selected,
            // whatever IsDirectoryFilter returns. With three selected items, source.Length is 3
            // and the test is true.
            bool exists2 = source.Length > 1;
            // Empty comes first, so the later checks are only reached for a non-empty list.
            if (ctsEmpty)
            {
                popup.showPopup3(sd(TaggerLibCSharp.Resource1.error), sd(TaggerLibCSharp.Resource1.needToSelectAFolder),
                    FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorError, null,
                    FSharpList<phTag>.Empty, NoActionAsyncFirst.Instance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Any item that satisfies IsNotDirectoryFilter rejects the whole selection, with the
            // same message as the empty case.
            if (exists1)
            {
                popup.showPopup3(sd(TaggerLibCSharp.Resource1.error), sd(TaggerLibCSharp.Resource1.needToSelectAFolder), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<phTag>.Empty, NoActionAsyncSecond.Instance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // This is reached only when every item passed the previous filter, so here it rejects
            // a selection of more than one item with the onlyAutoTagOneFolder message.
            if (exists2)
            {
                popup.showPopup3(sd(TaggerLibCSharp.Resource1.error), sd(TaggerLibCSharp.Resource1.onlyAutoTagOneFolder), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<phTag>.Empty, NoActionAsyncThird.Instance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // At this point the list holds exactly one item. For still runs the handler over the
            // whole list, sequencing one async per item.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For(cts, new CtInDbFormatHandler(uid));
        }
    }

    [Serializable]
    internal sealed class AfterCtsTaggedFunc : OptimizedClosures.FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpList<phTag>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AfterCtsTaggedFunc()
        {
        }

        /// <summary>
        /// Takes both arguments in one call, using the optimized two-argument closure base, and
        /// forwards them unchanged to afterCtsTagged.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Misc.recalculateSuggestedAndUpdateAks recalcSuggested,
            FSharpList<phTag> existingTags)
        {
            return MiscAfterDb.afterCtsTagged(recalcSuggested, existingTags);
        }

        internal static readonly AfterCtsTaggedFunc AfterCtsTaggedInstance = new AfterCtsTaggedFunc();
    }

    [Serializable]
    internal sealed class ReturnFalseActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnFalseActivation()
        {
        }

        /// <summary>
        /// Same behaviour as BoolAsyncActivation: the activation succeeds immediately with false.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly ReturnFalseActivation ReturnFalseActivationInstance = new ReturnFalseActivation();
    }

    [Serializable]
    internal sealed class RecentRenameMatcher : FSharpFunc<MiscBeforeDb.renameRecent, bool>
    {
        public DateTime dateCreated;

        public string newCreatedPath;

        [DebuggerNonUserCode]
        internal RecentRenameMatcher(DateTime dateCreated, string newCreatedPath)
        {
            this.dateCreated = dateCreated;
            this.newCreatedPath = newCreatedPath;
        }

        /// <summary>
        /// Matches a rename record when its new path equals newCreatedPath exactly, using ordinal
        /// comparison, and the rename happened strictly less than 4 seconds before dateCreated.
        /// </summary>
        public override bool Invoke(MiscBeforeDb.renameRecent rr)
        {
            if (!string.Equals(rr.NewPath, newCreatedPath))
            {
                return false;
            }
            // This is the creation time minus the rename time. If a rename at time t is followed
            // by a creation at t plus 2.5 seconds, the value is 2.5 and the record matches.
            double totalSeconds = dateCreated.Subtract(rr.RenameTime).TotalSeconds;
            // Both bounds are exclusive. A difference of exactly 4, exactly 0, or any negative
            // value (a creation before the rename) does not match.
            if (totalSeconds < 4)
            {
                return totalSeconds > 0;
            }
            return false;
        }
    }

    [Serializable]
    internal sealed class RecentRenameExistsCheck : FSharpFunc<Unit, bool>
    {
        public DateTime dateCreated;

        public string newCreatedPath;

        [DebuggerNonUserCode]
        internal RecentRenameExistsCheck(DateTime dateCreated, string newCreatedPath)
        {
            this.dateCreated = dateCreated;
            this.newCreatedPath = newCreatedPath;
        }

        /// <summary>
        /// Reads the shared global list of recent renames at call time, so its result depends on
        /// when it runs. It is invoked through critSec by CreatedPopupCheck.
        /// </summary>
        public override bool Invoke(Unit unitVar)
        {
            FSharpList<MiscBeforeDb.renameRecent> renamedRecently = MiscBeforeDb.gFilesRenamedRecently;
            return SeqModule.Exists(new RecentRenameMatcher(dateCreated, newCreatedPath), renamedRecently);
        }
    }

    [Serializable]
    internal sealed class CreatedPopupCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpOption<DateTime> dateCreated;

        public appliedRuleGrouped arg;

        [DebuggerNonUserCode]
        internal CreatedPopupCheck(FSharpOption<DateTime> dateCreated, appliedRuleGrouped arg)
        {
            this.dateCreated = dateCreated;
            this.arg = arg;
        }

        /// <summary>
        /// An F# None option is represented as null, so the rename lookup runs only when a creation
        /// time is known. Otherwise the result is false and the popup is not skipped.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            if (dateCreated != null)
            {
                DateTime value = dateCreated.Value;
                string path = arg.argFi.fiPath;
                // The check runs through critSec, which turns the synchronous lookup into the
                // async bool that is returned.
                return critSec(new RecentRenameExistsCheck(value, path));
            }
            return AsyncPrimitives.MakeAsync<bool>(ReturnFalseActivation.ReturnFalseActivationInstance);
        }
    }

    [Serializable]
    internal sealed class ApplyRuleRefCall : FSharpFunc<TaggingPopupRef, TaggingPopupFunc>
    {
        [DebuggerNonUserCode]
        internal ApplyRuleRefCall()
        {
        }

        /// <summary>
        /// Takes the function currently held in the given reference cell through callRef. Reading
        /// it on each call picks up whatever function the cell holds at that moment.
        /// </summary>
        public override TaggingPopupFunc Invoke(TaggingPopupRef mf)
        {
            return MiscBeforeDb.callRef(mf);
        }

        internal static readonly ApplyRuleRefCall ApplyRuleRefInstance = new ApplyRuleRefCall();
    }

    [Serializable]
    internal sealed class ReturnUnitActivation4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitActivation4()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // F# represents a unit value as null, so this completes the activation with unit.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitActivation4 ReturnUnitActivationInstance = new ReturnUnitActivation4();
    }

    [Serializable]
    internal sealed class UnitToUnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitToUnitAsyncFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation4.ReturnUnitActivationInstance);
        }

        internal static readonly UnitToUnitAsyncFunc UnitToUnitAsyncInstance = new UnitToUnitAsyncFunc();
    }

    [Serializable]
    internal sealed class BindUnitAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class TaggingPopupHandler : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public Misc.onlyShowAddedTags osa;

        public bool suppressPopups;

        public appliedRuleGrouped arg;

        [DebuggerNonUserCode]
        internal TaggingPopupHandler(Misc.onlyShowAddedTags osa, bool suppressPopups, appliedRuleGrouped arg)
        {
            this.osa = osa;
            this.suppressPopups = suppressPopups;
            this.arg = arg;
        }

        /// <summary>
        /// A true argument means the newly created file matched a recent rename, so the popup is
        /// skipped and the path is only logged.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool popupMustBeSkippedBecauseFileCreatedWasDeletedOneMomentBefore)
        {
            if (!popupMustBeSkippedBecauseFileCreatedWasDeletedOneMomentBefore)
            {
                // InvokeFast applies four arguments in turn. The reference cell
                // gShowTaggingPopupAux yields the popup function, which is then given arg, osa and
                // suppressPopups to produce the popup async.
                FSharpAsync<Unit> computation = FSharpFunc<TaggingPopupRef, appliedRuleGrouped>.InvokeFast(ApplyRuleRefCall.ApplyRuleRefInstance, mainRec.gShowTaggingPopupAux, arg, osa, suppressPopups);
                // The trailing unit step only completes the chain. The popup computation's result
                // is not otherwise used.
                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsyncStep(computation, UnitToUnitAsyncFunc.UnitToUnitAsyncInstance));
            }
            myLog.logPrint("Skipped popup because the new created file existed one moment ago: " + arg.argFi.fiPath, null, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class BindBoolComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindBoolComputation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs the bool computation and feeds its result to binder, so a check such as
        /// CreatedPopupCheck can decide which async runs next.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class PopupCheckHandler : FSharpFunc<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes,
        FSharpAsync<Unit>>
    {
        /// <summary>
        /// Creation time of the file. None means no rename lookup is done and the popup is not
        /// skipped.
        /// </summary>
        public FSharpOption<DateTime> dateCreated;

        /// <summary>
        /// Set from the constructor's osa parameter despite the different name.
        /// </summary>
        public Misc.onlyShowAddedTags ShowAddedOnly;

        /// <summary>
        /// Stored so it can be handed on to the popup function together with the display mode.
        /// </summary>
        public bool suppressPopups;

        [DebuggerNonUserCode]
        internal PopupCheckHandler(FSharpOption<DateTime> dateCreated, Misc.onlyShowAddedTags osa, bool suppressPopups)
        {
            this.dateCreated = dateCreated;
            this.ShowAddedOnly = osa;
            this.suppressPopups = suppressPopups;
        }
    }
}
