/*
 * Builds an asynchronous workflow that applies a list of logical rules to one file record and
 * reduces the per-rule outcomes to one result. The single-rule step first awaits the abort check
 * and then hands its bool to the rule step. The whole-file step first awaits a content
 * precalculation, then hands the optional text to a continuation that carries the file, the rules,
 * the abort check and the tagging callback. A per-rule result list is tested for an abort and, if
 * there is none, is passed with the file to combineRuleResults. Each Bind holder couples one async
 * with its continuation, and each Success holder ends a workflow with a value fixed at
 * construction.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using fileInDbFormat = Tabbles_decl.fileInDbFormat;
using logicalRule = Tabbles_decl.logicalRule;
using phTag = Tabbles_decl.phTag;
using userData = Tabbles_decl.userData;
using recalculateSuggestedAndUpdateAks = Misc.recalculateSuggestedAndUpdateAks;

public static partial class dbFunctionsWithTransactions
{
    internal sealed partial class AbortCheckBinding :
        FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
    {

        /// <summary>
        /// Keeps the abort-check async and the step that consumes its bool; nothing runs until the
        /// async machinery calls Invoke.
        /// </summary>
        [DebuggerNonUserCode]
        internal AbortCheckBinding(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<applySingleRuleToSingleFileRes>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation on the caller's activation context and passes the resulting bool to
        /// binder. The context carries the continuation, so the rule result reaches whoever awaited
        /// this async.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt)
        {
            return AsyncPrimitives.Bind<applySingleRuleToSingleFileRes, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Deferred body for applying one rule to one file. It holds everything the rule step needs,
    /// and each Invoke with unit builds new async objects from those fields.
    /// </summary>
    [Serializable]
    internal sealed class SingleRuleWorkflow :
        FSharpFunc<Unit, FSharpAsync<applySingleRuleToSingleFileRes>>
    {

        /// <summary>
        /// Curried callback that takes a recalculateSuggestedAndUpdateAks value and then a list of
        /// phTag and returns an async unit. It is forwarded unchanged to the rule step.
        /// </summary>
        public FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;

        public fileInDbFormat FileRecord;

        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        /// <summary>
        /// Optional precalculated file content, forwarded to the rule step as is.
        /// </summary>
        public FSharpOption<string> fileContentPrecalcLower;

        public logicalRule Rule;

        [DebuggerNonUserCode]
        internal SingleRuleWorkflow(FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, FSharpOption<string> fileContentPrecalcLower, logicalRule ru)
        {
            this.afterCtsTagged = afterCtsTagged;
            this.FileRecord = fi;
            this.mustAbort = mustAbort;
            this.fileContentPrecalcLower = fileContentPrecalcLower;
            this.Rule = ru;
        }

        public override FSharpAsync<applySingleRuleToSingleFileRes> Invoke(Unit unitVar)
        {
            // The abort check is requested before the rule step is built. Binding it first means
            // the rule step receives the bool only after the check completes. Unit is passed as
            // null, which is how F# represents the unit value.
            FSharpAsync<bool> computation = mustAbort.Invoke(null);
            FSharpFunc<bool, FSharpAsync<applySingleRuleToSingleFileRes>> binder = new RuleStepAfterAbortCheck(afterCtsTagged, FileRecord, fileContentPrecalcLower, Rule);
            // MakeAsync wraps the binding, so nothing runs until the returned async is started or
            // awaited.
            return AsyncPrimitives.MakeAsync<applySingleRuleToSingleFileRes>(new AbortCheckBinding(computation, binder));
        }
    }

    [Serializable]
    internal sealed class IsAbortedRule :
        FSharpFunc<applySingleRuleToSingleFileRes, bool>
    {

        /// <summary>
        /// Stateless, so one shared instance serves every SeqModule.Exists call without allocating.
        /// </summary>
        internal static readonly IsAbortedRule AbortedRuleTest = new IsAbortedRule();

        [DebuggerNonUserCode]
        internal IsAbortedRule()
        {
        }

        public override bool Invoke(applySingleRuleToSingleFileRes _arg7)
        {
            // Tag 0 is the case that AggregateRuleResults treats as aborted; every other tag gives
            // false.
            switch (_arg7.Tag) {
                case 0:
                    return true;
                default:
                    return false;
            }
        }
    }

    [Serializable]
    internal sealed class AllRulesSuccessReturnA :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        /// <summary>
        /// Returned unchanged by Invoke.
        /// </summary>
        public applyAllRulesToSingleFileRes value;

        [DebuggerNonUserCode]
        internal AllRulesSuccessReturnA(applyAllRulesToSingleFileRes value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            // Completes at once with the stored value through the activation's success
            // continuation, without awaiting anything.
            return AsyncActivation<applyAllRulesToSingleFileRes>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class IsSeventhTagRule :
        FSharpFunc<applySingleRuleToSingleFileRes, bool>
    {

        /// <summary>
        /// Shared stateless predicate that matches only results whose Tag is 7.
        /// </summary>
        internal static readonly IsSeventhTagRule SeventhTagRuleTest = new IsSeventhTagRule();

        [DebuggerNonUserCode]
        internal IsSeventhTagRule()
        {
        }

        public override bool Invoke(applySingleRuleToSingleFileRes _arg8)
        {
            switch (_arg8.Tag) {
                case 7:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Behaves like AllRulesSuccessReturnA: it ends the workflow with the value captured at
    /// construction.
    /// </summary>
    [Serializable]
    internal sealed class AllRulesSuccessReturnB :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public applyAllRulesToSingleFileRes value;

        [DebuggerNonUserCode]
        internal AllRulesSuccessReturnB(applyAllRulesToSingleFileRes value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            // Completes immediately with the captured value through the success continuation.
            return AsyncActivation<applyAllRulesToSingleFileRes>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class IsEighthTagRule :
        FSharpFunc<applySingleRuleToSingleFileRes, bool>
    {

        /// <summary>
        /// Shared stateless predicate that matches only results whose Tag is 8.
        /// </summary>
        internal static readonly IsEighthTagRule EighthTagRuleTest = new IsEighthTagRule();

        [DebuggerNonUserCode]
        internal IsEighthTagRule()
        {
        }

        public override bool Invoke(applySingleRuleToSingleFileRes _arg9)
        {
            switch (_arg9.Tag) {
                case 8:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Same pattern as AllRulesSuccessReturnA: an already-finished async that yields its stored
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class AllRulesSuccessReturnC :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public applyAllRulesToSingleFileRes value;

        [DebuggerNonUserCode]
        internal AllRulesSuccessReturnC(applyAllRulesToSingleFileRes value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            return AsyncActivation<applyAllRulesToSingleFileRes>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same pattern as AllRulesSuccessReturnA: an already-finished async that yields its stored
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class AllRulesSuccessReturnD :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public applyAllRulesToSingleFileRes value;

        [DebuggerNonUserCode]
        internal AllRulesSuccessReturnD(applyAllRulesToSingleFileRes value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            return AsyncActivation<applyAllRulesToSingleFileRes>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same pattern as AllRulesSuccessReturnA: an already-finished async that yields its stored
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class AllRulesSuccessReturnE :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public applyAllRulesToSingleFileRes value;

        [DebuggerNonUserCode]
        internal AllRulesSuccessReturnE(applyAllRulesToSingleFileRes value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            return AsyncActivation<applyAllRulesToSingleFileRes>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same pattern as AllRulesSuccessReturnA: an already-finished async that yields its stored
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class AllRulesSuccessReturnF :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public applyAllRulesToSingleFileRes value;

        [DebuggerNonUserCode]
        internal AllRulesSuccessReturnF(applyAllRulesToSingleFileRes value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            return AsyncActivation<applyAllRulesToSingleFileRes>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Receives the list of per-rule results for FileRecord and reduces it to one
    /// applyAllRulesToSingleFileRes, either directly or through combineRuleResults.
    /// </summary>
    [Serializable]
    internal sealed class AggregateRuleResults :
        FSharpFunc<FSharpList<applySingleRuleToSingleFileRes>, FSharpAsync<applyAllRulesToSingleFileRes>>
    {

        public fileInDbFormat FileRecord;

        [DebuggerNonUserCode]
        internal AggregateRuleResults(fileInDbFormat fi)
        {
            this.FileRecord = fi;
        }

        public override FSharpAsync<applyAllRulesToSingleFileRes> Invoke(FSharpList<applySingleRuleToSingleFileRes> rarL)
        {
            // Abort is tested before any other case, so one aborted rule makes the whole file
            // Aar2Aborted, whatever the other rules returned. For example, a Tag 0 result next to
            // a Tag 7 result still gives Aar2Aborted. An empty list has no Tag 0 entry, so it goes
            // on to combineRuleResults like any other list without an abort.
            if (SeqModule.Exists(IsAbortedRule.AbortedRuleTest, rarL)) {
                // The abort result is wrapped as an already-completed async, so both branches
                // return the same FSharpAsync type.
                applyAllRulesToSingleFileRes value = applyAllRulesToSingleFileRes.Aar2Aborted;
                return AsyncPrimitives.MakeAsync<applyAllRulesToSingleFileRes>(new AllRulesSuccessReturnA(value));
            } else {
                // Without an abort, combineRuleResults gets the file record and the full list,
                // including any Tag 7 or Tag 8 entries.
                return combineRuleResults(FileRecord, rarL, null);
            }
        }
    }

    /// <summary>
    /// Couples the async that produces the per-rule result list with a step, such as
    /// AggregateRuleResults, that turns the list into one whole-file result.
    /// </summary>
    [Serializable]
    internal sealed class BindRuleResultList :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public FSharpAsync<FSharpList<applySingleRuleToSingleFileRes>> computation;

        public FSharpFunc<FSharpList<applySingleRuleToSingleFileRes>, FSharpAsync<applyAllRulesToSingleFileRes>> binder;

        [DebuggerNonUserCode]
        internal BindRuleResultList(FSharpAsync<FSharpList<applySingleRuleToSingleFileRes>> computation, FSharpFunc<FSharpList<applySingleRuleToSingleFileRes>, FSharpAsync<applyAllRulesToSingleFileRes>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            // Runs computation first and passes its list to binder on the same activation context,
            // so cancellation and continuations flow through both steps.
            return AsyncPrimitives.Bind<applyAllRulesToSingleFileRes, FSharpList<applySingleRuleToSingleFileRes>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ContentPrecalcContinuation :
        FSharpFunc<FSharpOption<string>, FSharpAsync<applyAllRulesToSingleFileRes>>
    {

        /// <summary>
        /// Carries the tagging callback, file, abort check and rule list from ApplyAllRulesWorkflow
        /// into the step that runs after the content precalculation has produced its optional text.
        /// </summary>
        public FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;

        public fileInDbFormat FileRecord;

        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        /// <summary>
        /// The same list that was given to ContentPrecalcForRules, so the precalculation and the
        /// rule application work on the same rules.
        /// </summary>
        public FSharpList<logicalRule> rules;

        [DebuggerNonUserCode]
        internal ContentPrecalcContinuation(FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, FSharpList<logicalRule> rules)
        {
            this.afterCtsTagged = afterCtsTagged;
            this.FileRecord = fi;
            this.mustAbort = mustAbort;
            this.rules = rules;
        }
    }

    /// <summary>
    /// Runs the precalculation async first and then the continuation with its result, so the
    /// continuation never starts before the content is ready.
    /// </summary>
    [Serializable]
    internal sealed class BindPrecalcContent :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public FSharpAsync<FSharpOption<string>> computation;

        public FSharpFunc<FSharpOption<string>, FSharpAsync<applyAllRulesToSingleFileRes>> binder;

        [DebuggerNonUserCode]
        internal BindPrecalcContent(FSharpAsync<FSharpOption<string>> computation, FSharpFunc<FSharpOption<string>, FSharpAsync<applyAllRulesToSingleFileRes>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            return AsyncPrimitives.Bind<applyAllRulesToSingleFileRes, FSharpOption<string>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives the rule list and builds the whole-file async for FileRecord: first the content
    /// precalculation, then the continuation.
    /// </summary>
    [Serializable]
    internal sealed class ApplyAllRulesWorkflow :
        FSharpFunc<FSharpList<logicalRule>, FSharpAsync<applyAllRulesToSingleFileRes>>
    {

        public FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;

        public fileInDbFormat FileRecord;

        /// <summary>
        /// Handed only to the content precalculation; the continuation built in Invoke does not
        /// receive it.
        /// </summary>
        public ucTaskListItem task_list_item;

        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        [DebuggerNonUserCode]
        internal ApplyAllRulesWorkflow(FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi, ucTaskListItem task_list_item, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort)
        {
            this.afterCtsTagged = afterCtsTagged;
            this.FileRecord = fi;
            this.task_list_item = task_list_item;
            this.mustAbort = mustAbort;
        }

        public override FSharpAsync<applyAllRulesToSingleFileRes> Invoke(FSharpList<logicalRule> rules)
        {
            // Delay keeps ContentPrecalcForRules from running until the returned async executes.
            // Building this workflow therefore does no work, and each run repeats the
            // precalculation.
            FSharpAsync<FSharpOption<string>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<string>>(new ContentPrecalcForRules(FileRecord, task_list_item, rules));
            // The continuation gets every field except task_list_item, plus the rules, and it
            // receives the precalculated content as its argument.
            FSharpFunc<FSharpOption<string>, FSharpAsync<applyAllRulesToSingleFileRes>> binder = new ContentPrecalcContinuation(afterCtsTagged, FileRecord, mustAbort, rules);
            return AsyncPrimitives.MakeAsync<applyAllRulesToSingleFileRes>(new BindPrecalcContent(computation, binder));
        }
    }

    /// <summary>
    /// Couples an async that yields the rule list with a step, such as ApplyAllRulesWorkflow, that
    /// needs that list.
    /// </summary>
    [Serializable]
    internal sealed class BindRuleList :
        FSharpFunc<AsyncActivation<applyAllRulesToSingleFileRes>, AsyncReturn>
    {

        public FSharpAsync<FSharpList<logicalRule>> computation;

        public FSharpFunc<FSharpList<logicalRule>, FSharpAsync<applyAllRulesToSingleFileRes>> binder;

        [DebuggerNonUserCode]
        internal BindRuleList(FSharpAsync<FSharpList<logicalRule>> computation, FSharpFunc<FSharpList<logicalRule>, FSharpAsync<applyAllRulesToSingleFileRes>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<applyAllRulesToSingleFileRes> ctxt)
        {
            // Binds on the caller's activation, so the rule list reaches binder only after
            // computation has finished.
            return AsyncPrimitives.Bind<applyAllRulesToSingleFileRes, FSharpList<logicalRule>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class UserRuleWorkflow :
        FSharpFunc<Unit, FSharpAsync<applyAllRulesToSingleFileRes>>
    {

        /// <summary>
        /// The first four fields match what ApplyAllRulesWorkflow takes.
        /// </summary>
        public FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;

        public fileInDbFormat FileRecord;

        public ucTaskListItem task_list_item;

        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        /// <summary>
        /// The userData value this workflow was built with.
        /// </summary>
        public userData uid;

        [DebuggerNonUserCode]
        internal UserRuleWorkflow(FSharpFunc<recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi, ucTaskListItem task_list_item, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, userData uid)
        {
            // Every argument is stored as given, with no null checks.
            this.afterCtsTagged = afterCtsTagged;
            this.FileRecord = fi;
            this.task_list_item = task_list_item;
            this.mustAbort = mustAbort;
            this.uid = uid;
        }

    }
}
