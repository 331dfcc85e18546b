/*
 * Builds the asynchronous steps that import saved rules one at a time with a shared progress
 * counter, and the final sequence that refreshes caches and announces the finished migration. Each
 * step is a function from unit to an async computation. Each bind class pairs a first computation
 * with the function that receives its result, and hands both to AsyncPrimitives.Bind inside the
 * running activation, so the second part runs only after the first completes. Rule steps share one
 * mutable counter, iRule, and read-only maps keyed by rule id. For each rule, RuleProcessor runs
 * PrepareRuleImport and then imports the rule's tags only when the rule has no paths. The closing
 * chain runs the global cache update, then the supplied panel-and-tree rebuild, then awaits
 * Tabbles_decl.disp(), and then shows the success message, logs and starts a report in the
 * background.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb
{
    internal sealed partial class ProgressRuleStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Advances the shared rule counter first, then awaits Tabbles_decl.disp(), and only
        /// afterwards runs the progress update, so the updater sees a count that already includes
        /// this rule.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // iRule is a shared reference cell, so the increment is visible to every step holding
            // it; if it started at 0, the fourth call leaves contents at 4 before the update runs.
            iRule.contents = iRule.contents + 1;
            var dispatch = Tabbles_decl.disp();
            // The updater gets the same reference cell rather than the current number, so it reads
            // contents at the moment it runs.
            FSharpFunc<Unit, FSharpAsync<Unit>> updateProgress = new MiscAfterDb.RuleProgressUpdater(this.progressBar, iRule, countRulesF);
            // MakeAsync wraps the bind, so nothing here runs until the returned computation is
            // started; calling Invoke alone only builds it.
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BindUnitStep5(dispatch, updateProgress));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored computation, which lets an async that is
    /// already built serve where a continuation function is expected.
    /// </summary>
    internal sealed class ConstantAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ConstantAsync3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequences two unit computations: computation1 runs in the given activation and, when it
    /// succeeds, part2 receives its unit result and supplies the computation that runs next.
    /// </summary>
    internal sealed class BindAsyncStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAsyncStep3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class RuleTagsContinuation : FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Progress state shared with the other rule steps: the bar, the counter cell, and the
        /// total number of rules held as a double.
        /// </summary>
        public ProgressBar progressBar;
        public FSharpRef<int> iRule;
        public double countRulesF;
        /// <summary>
        /// Tags kept for use once the addRuleResult arrives.
        /// </summary>
        public FSharpList<Tabbles_decl.phTag> tags;

        internal RuleTagsContinuation(ProgressBar progressBar, FSharpRef<int> iRule, double countRulesF, FSharpList<Tabbles_decl.phTag> tags)
        {
            this.progressBar = progressBar;
            this.iRule = iRule;
            this.countRulesF = countRulesF;
            this.tags = tags;
        }
    }

    /// <summary>
    /// Works like the unit bind steps, except that the first computation yields an addRuleResult,
    /// which Bind passes to binder to choose the next computation.
    /// </summary>
    internal sealed class AddRuleBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.addRuleResult> computation;
        public FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>> binder;

        internal AddRuleBindStep(FSharpAsync<dbFunctionsWithTransactions.addRuleResult> computation, FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addRuleResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Second half of one rule's import, run after PrepareRuleImport finishes; it holds everything
    /// ImportRuleTags needs, including the map from old to new user ids.
    /// </summary>
    internal sealed class RulePathsCheckStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public FSharpRef<int> iRule;
        public double countRulesF;
        public FSharpMap<int, IEnumerable<Db4.atrule_tag>> atruletagsOfRule;
        public FSharpMap<int, IEnumerable<Db4.atrulePath2>> atrulePathsOfRule;
        public FSharpMap<int, IEnumerable<Db4.atrule_pattern>> atrulePatternsOfRule;
        public FSharpMap<int, IEnumerable<Db4.tag>> tagOfTagId;
        public Db4.atrule Rule;

        internal RulePathsCheckStep(ProgressBar progressBar, Dictionary<int, int> idNewUserOfIdOldUser, FSharpRef<int> iRule, double countRulesF, FSharpMap<int, IEnumerable<Db4.atrule_tag>> atruletagsOfRule, FSharpMap<int, IEnumerable<Db4.atrulePath2>> atrulePathsOfRule, FSharpMap<int, IEnumerable<Db4.atrule_pattern>> atrulePatternsOfRule, FSharpMap<int, IEnumerable<Db4.tag>> tagOfTagId, Db4.atrule rule)
        {
            this.progressBar = progressBar;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.iRule = iRule;
            this.countRulesF = countRulesF;
            this.atruletagsOfRule = atruletagsOfRule;
            this.atrulePathsOfRule = atrulePathsOfRule;
            this.atrulePatternsOfRule = atrulePatternsOfRule;
            this.tagOfTagId = tagOfTagId;
            this.Rule = rule;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // An empty sequence is passed as the default, so a rule id missing from the map and a
            // rule with no path entries end up in the same branch.
            var rulePaths = Misc.itemDefaultMap<int, IEnumerable<Db4.atrulePath2>>(atrulePathsOfRule, Rule.id, SeqModule.Empty<Db4.atrulePath2>());
            // Only rules without paths have their tags imported here; a rule with at least one
            // path falls through to Zero, an async that completes at once and does nothing.
            if (SeqModule.IsEmpty<Db4.atrulePath2>(rulePaths))
            {
                // The trailing null is the unit argument.
                return MiscAfterDb.ImportRuleTags(this.progressBar, idNewUserOfIdOldUser, iRule, countRulesF, atruletagsOfRule, atrulePatternsOfRule, tagOfTagId, Rule, null);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Binds PrepareRuleImport's computation to RulePathsCheckStep, so the path check starts only
    /// after preparation completes.
    /// </summary>
    internal sealed class RuleBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal RuleBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Turns one rule into its import computation; one instance can serve every rule, because all
    /// per-rule data is looked up by rule id and the counter lives in a shared cell.
    /// </summary>
    internal sealed class RuleProcessor : FSharpFunc<Db4.atrule, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public FSharpRef<int> iRule;
        public double countRulesF;
        public FSharpMap<int, IEnumerable<Db4.atrule_tag>> atruletagsOfRule;
        public FSharpMap<int, IEnumerable<Db4.atrulePath2>> atrulePathsOfRule;
        public FSharpMap<int, IEnumerable<Db4.atrule_pattern>> atrulePatternsOfRule;
        public FSharpMap<int, IEnumerable<Db4.tag>> tagOfTagId;

        internal RuleProcessor(ProgressBar progressBar, Dictionary<int, int> idNewUserOfIdOldUser, FSharpRef<int> iRule, double countRulesF, FSharpMap<int, IEnumerable<Db4.atrule_tag>> atruletagsOfRule, FSharpMap<int, IEnumerable<Db4.atrulePath2>> atrulePathsOfRule, FSharpMap<int, IEnumerable<Db4.atrule_pattern>> atrulePatternsOfRule, FSharpMap<int, IEnumerable<Db4.tag>> tagOfTagId)
        {
            this.progressBar = progressBar;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.iRule = iRule;
            this.countRulesF = countRulesF;
            this.atruletagsOfRule = atruletagsOfRule;
            this.atrulePathsOfRule = atrulePathsOfRule;
            this.atrulePatternsOfRule = atrulePatternsOfRule;
            this.tagOfTagId = tagOfTagId;
        }

        public override FSharpAsync<Unit> Invoke(Db4.atrule rule)
        {
            // The preparation and the check step are only combined here; the pair runs when the
            // returned async is started.
            var prepare = MiscAfterDb.PrepareRuleImport(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> checkPaths = new MiscAfterDb.RulePathsCheckStep(this.progressBar, idNewUserOfIdOldUser, iRule, countRulesF, atruletagsOfRule, atrulePathsOfRule, atrulePatternsOfRule, tagOfTagId, rule);
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.RuleBindStep(prepare, checkPaths));
        }
    }

    /// <summary>
    /// Final user-facing step; it holds no state, so the single shared Instance serves every run.
    /// </summary>
    internal sealed class MigrationCompletedNotifier : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal MigrationCompletedNotifier()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The message box has no owner window and offers only an OK button.
            TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.importXmlFinished), Tabbles_decl.sd(TaggerLibCSharp.Resource1.success), (Window)null, MessageBoxButton.OK, false);
            myLog.logPrint("migration from tabbles 3 finished.", null, false);
            // The report is wrapped in Misc.catchAsyncExcAndShowCrashExceptCanceled and started
            // with FSharpAsync.Start without a cancellation token; it is not awaited, so this step
            // does not wait for the report to finish.
            var report = MiscAfterDb.sendNonCrashReportFromWithinTabbles("migration-from-tabbles-4-completed-ok");
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(report), (FSharpOption<System.Threading.CancellationToken>)null);
            // Returns an empty async, so this step ends right after the report has been started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly MiscAfterDb.MigrationCompletedNotifier Instance = new MiscAfterDb.MigrationCompletedNotifier();
    }

    /// <summary>
    /// Binds the Tabbles_decl.disp() computation to the notifier, so the message appears only after
    /// that computation completes.
    /// </summary>
    internal sealed class NotifyBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal NotifyBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Awaits Tabbles_decl.disp() before notifying; it holds no state, hence the shared Instance.
    /// </summary>
    internal sealed class MigrationFinishStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal MigrationFinishStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> notify = MiscAfterDb.MigrationCompletedNotifier.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.NotifyBindStep(dispatch, notify));
        }

        internal static readonly MiscAfterDb.MigrationFinishStep Instance = new MiscAfterDb.MigrationFinishStep();
    }

    /// <summary>
    /// Binds the panel-and-tree rebuild to MigrationFinishStep, so completion is announced only
    /// after the rebuild finishes.
    /// </summary>
    internal sealed class FinishBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal FinishBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Acts as the binder in CacheRebuildBindStep, so the caller's rebuild function is invoked only
    /// after the global cache update has completed.
    /// </summary>
    internal sealed class CacheRebuildStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        internal CacheRebuildStep2(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The function is invoked here, once this step runs, rather than when the closing
            // chain is assembled.
            var rebuild = rebuildAllFilePanelsAndSideTrees_updateCacheBefore.Invoke((Unit)null);
            FSharpFunc<Unit, FSharpAsync<Unit>> finish = MiscAfterDb.MigrationFinishStep.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.FinishBindStep(rebuild, finish));
        }
    }

    /// <summary>
    /// Runs the global cache update and, once it completes, CacheRebuildStep2.
    /// </summary>
    internal sealed class CacheRebuildBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal CacheRebuildBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry to the closing chain: cache update, then rebuild, then the finishing steps, each
    /// starting only after the previous one completes.
    /// </summary>
    internal sealed class CacheUpdateStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

        internal CacheUpdateStep(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // refresh the global cache since the tags have changed
            var updateCache = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("after import database");
            FSharpFunc<Unit, FSharpAsync<Unit>> rebuild = new MiscAfterDb.CacheRebuildStep2(rebuildAllFilePanelsAndSideTrees_updateCacheBefore);
            return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.CacheRebuildBindStep(updateCache, rebuild));
        }
    }

    /// <summary>
    /// The same two-part sequencing, a unit computation followed by the continuation that receives
    /// its result.
    /// </summary>
    internal sealed class CacheUpdateBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal CacheUpdateBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
}
