/*
 * Builds F# async steps, as closure classes, for attaching imported tag names to a tabble as
 * parent tags, detaching the tabble from the user's workspace tag, and advancing a progress bar.
 * Each handler builds a database computation from dbFunctionsWithTransactions, then wraps it with
 * AsyncPrimitives.MakeAsync in a step class. That step class's Invoke binds the computation to a
 * continuation that logs or drops the result. The Sequence* classes, paired with a Deferred*
 * adapter, run two unit computations one after the other. Progress state lives in an
 * FSharpRef<int> counter and a ProgressBar, both shared by reference between ProgressTickAsync and
 * ProgressBarUpdater.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Windows.Controls;

public static partial class dbImportExport
{
    internal sealed partial class AddParentAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs the stored add-parent computation and passes its addParentResult to the stored
        /// binder. The activation completes with whatever unit async the binder returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addParentResult>(ctxt, computation, binder);
        }
    }

    /// Adds the tag named by the string as a parent of the tabble, unless the name is filtered out.
    internal sealed class AddTagFromStringHandler : FSharpFunc<string, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Used only for the two name tests in Invoke. It decides whether a tag string is skipped,
        /// or is replaced by the favorites tag.
        /// </summary>
        public ImportContext importFilter;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.userData userDetails;
        public Tabbles_decl.phTabble tabble;

        internal AddTagFromStringHandler(ImportContext importFilter, Tabbles_decl.userData uid, Tabbles_decl.userData userDetails, Tabbles_decl.phTabble tabble)
        {
            this.importFilter = importFilter;
            this.uid = uid;
            this.userDetails = userDetails;
            this.tabble = tabble;
        }

        /// <summary>
        /// par is one tag name. The result is a cold async: the parent link it describes is added
        /// only when the returned computation is run, not when Invoke returns.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(string par)
        {
            // Names that pass the second test are skipped entirely. No database call is built for
            // them.
            if (!MatchesSecondTagName(importFilter, par))
            {
                // If par passes the first test, the user's favorites tag is linked in its place.
                // Otherwise a tag is built from the raw name and uid.udUid, so par "photos" gives
                // phTag("photos", uid.udUid).
                Tabbles_decl.phTag parentTag = MatchesFirstTagName(importFilter, par)
                    ? userDetails.udFavoritesTag
                    : new Tabbles_decl.phTag(par, uid.udUid);
                FSharpAsync<dbFunctionsWithTransactions.addParentResult> addParent = dbFunctionsWithTransactions.dbAddParentToAkE<Tabbles_decl.userData>(parentTag, tabble, uid);
                // The addParentResult is handed to LogAddParentFailure, and the step's unit result
                // is whatever that continuation returns.
                FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> onResult = new LogAddParentFailure(tabble, parentTag);
                return AsyncPrimitives.MakeAsync<Unit>(new AddParentAsyncStep(addParent, onResult));
            }
            // Zero is an already-completed unit async. A skipped name can still be sequenced like
            // any other step.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A continuation that discards the outcome of a removal and completes at once. It holds no
    /// state, so one shared Instance serves every use.
    /// </summary>
    internal sealed class IgnoreRemoveResult2 : FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>>
    {
        internal IgnoreRemoveResult2()
        {
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultRemoveTabblesFromParent result)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// A single shared instance is enough because Invoke reads no fields.
        /// </summary>
        internal static readonly IgnoreRemoveResult2 Instance = new IgnoreRemoveResult2();
    }

    internal sealed class RemoveParentAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation;
        public FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder;

        internal RemoveParentAsyncStep(FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation, FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the removal computation, then the binder. If the removal throws, Bind hands the
            // exception to the activation and the binder is not called.
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultRemoveTabblesFromParent>(ctxt, computation, binder);
        }
    }

    /// Removes the tabble from the workspace tag unless the parent access flag is set.
    internal sealed class RemoveTabbleFromParentAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public Tabbles_decl.userData userDetails;
        public FolderData parentAccess;
        public Tabbles_decl.phTabble tabble;

        internal RemoveTabbleFromParentAsync(Tabbles_decl.userData uid, Tabbles_decl.userData userDetails, FolderData parentAccess, Tabbles_decl.phTabble tabble)
        {
            this.uid = uid;
            this.userDetails = userDetails;
            this.parentAccess = parentAccess;
            this.tabble = tabble;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // When the flag is true, the tabble keeps its workspace link and nothing runs. When it
            // is false, the link to userDetails.udWorkspaceTag is removed, and whatever result
            // comes back is dropped.
            if (!parentAccess.Common.inWorkspace)
            {
                FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> remove = dbFunctionsWithTransactions.uiRemoveTabbleFromParent(tabble, userDetails.udWorkspaceTag, uid.udUid);
                FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> onResult = IgnoreRemoveResult2.Instance;
                return AsyncPrimitives.MakeAsync<Unit>(new RemoveParentAsyncStep(remove, onResult));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Turns a ready async into a continuation that ignores its unit argument. This lets
    /// SequenceUnitAsync start computation2 only after computation1 has finished.
    /// </summary>
    internal sealed class DeferredUnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal DeferredUnitComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceUnitAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Binding unit to unit gives strict order: part2 is called only after computation1
            // completes normally.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// Logs why adding a parent tag was ignored.
    internal sealed class AddParentResultLogger : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>>
    {
        public Tabbles_decl.phTabble tabble;
        public Tabbles_decl.phTag tagPar;

        internal AddParentResultLogger(Tabbles_decl.phTabble tabble, Tabbles_decl.phTag tagPar)
        {
            this.tabble = tabble;
            this.tagPar = tagPar;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addParentResult res)
        {
            // Only the three rejection tags below produce a log line. Any other tag value logs
            // nothing.
            switch (res.Tag)
            {
                case dbFunctionsWithTransactions.addParentResult.Tags.ChildDoesNotExist:
                    // The child is named with stringOfAkForTabble using the file-name form. The
                    // two parent cases below log tagPar.pgName.
                    myLog.logPrint(string.Concat("add parent ignored: child does not exist:", Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_fileName, tabble)), null, false);
                    break;
                case dbFunctionsWithTransactions.addParentResult.Tags.ParentDoesNotExist:
                    myLog.logPrint(string.Concat("add parent ignored: parent does not exist:", tagPar.pgName), null, false);
                    break;
                case dbFunctionsWithTransactions.addParentResult.Tags.CannotMoveSharedTags:
                    myLog.logPrint(string.Concat("add parent ignored: cannot move shared tags! ", tagPar.pgName), null, false);
                    break;
            }
            // Every outcome completes normally. A rejected link is only logged, so the steps that
            // follow still run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same binding shape as AddParentAsyncStep. Its binder is the AddParentResultLogger built by
    /// AddTagFromStringWithFavoritesHandler.
    /// </summary>
    internal sealed class AddParentAsyncStepWithLog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation;
        public FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder;

        internal AddParentAsyncStepWithLog(FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation, FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addParentResult>(ctxt, computation, binder);
        }
    }

    /// Adds the tag named by the string as a parent of the tabble and logs ignored additions.
    internal sealed class AddTagFromStringWithFavoritesHandler : FSharpFunc<string, FSharpAsync<Unit>>
    {
        public ImportContext importFilter;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.userData userDetails;
        public Tabbles_decl.phTabble tabble;

        internal AddTagFromStringWithFavoritesHandler(ImportContext importFilter, Tabbles_decl.userData uid, Tabbles_decl.userData userDetails, Tabbles_decl.phTabble tabble)
        {
            this.importFilter = importFilter;
            this.uid = uid;
            this.userDetails = userDetails;
            this.tabble = tabble;
        }

        /// <summary>
        /// Same filtering and favorites substitution as AddTagFromStringHandler. Only the
        /// continuation differs: rejected links are logged through AddParentResultLogger.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(string par)
        {
            if (!MatchesSecondTagName(importFilter, par))
            {
                Tabbles_decl.phTag parentTag = MatchesFirstTagName(importFilter, par)
                    ? userDetails.udFavoritesTag
                    : new Tabbles_decl.phTag(par, uid.udUid);
                FSharpAsync<dbFunctionsWithTransactions.addParentResult> addParent = dbFunctionsWithTransactions.dbAddParentToAkE<Tabbles_decl.userData>(parentTag, tabble, uid);
                FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> onResult = new AddParentResultLogger(tabble, parentTag);
                // The addParentResult from the database step reaches AddParentResultLogger through
                // this step's Bind.
                return AsyncPrimitives.MakeAsync<Unit>(new AddParentAsyncStepWithLog(addParent, onResult));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A second stateless discard continuation for removal results, also shared through one
    /// Instance.
    /// </summary>
    internal sealed class IgnoreRemoveResultSecond : FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>>
    {
        internal IgnoreRemoveResultSecond()
        {
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultRemoveTabblesFromParent result)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly IgnoreRemoveResultSecond Instance = new IgnoreRemoveResultSecond();
    }

    internal sealed class RemoveParentAsyncStepSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation;
        public FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder;

        internal RemoveParentAsyncStepSecond(FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation, FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the removal first, then the discard binder. An exception skips the binder.
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultRemoveTabblesFromParent>(ctxt, computation, binder);
        }
    }

    /// Removes the tabble from the workspace tag unless the tag access flag is set.
    internal sealed class RemoveTabbleFromParentSecondAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public Tabbles_decl.userData userDetails;
        public ComboUsageRecord tagAccess;
        public Tabbles_decl.phTabble tabble;

        internal RemoveTabbleFromParentSecondAsync(Tabbles_decl.userData uid, Tabbles_decl.userData userDetails, ComboUsageRecord tagAccess, Tabbles_decl.phTabble tabble)
        {
            this.uid = uid;
            this.userDetails = userDetails;
            this.tagAccess = tagAccess;
            this.tabble = tabble;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Same rule as RemoveTabbleFromParentAsync, but the flag is read from a
            // ComboUsageRecord. Removal happens only when inWorkspace is false.
            if (!tagAccess.Common.inWorkspace)
            {
                FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> remove = dbFunctionsWithTransactions.uiRemoveTabbleFromParent(tabble, userDetails.udWorkspaceTag, uid.udUid);
                FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> onResult = IgnoreRemoveResultSecond.Instance;
                return AsyncPrimitives.MakeAsync<Unit>(new RemoveParentAsyncStepSecond(remove, onResult));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Adapts a ready unit async into a continuation for SequenceUnitAsyncSecond.
    /// </summary>
    internal sealed class DeferredUnitComputationSecond : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal DeferredUnitComputationSecond(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    internal sealed class SequenceUnitAsyncSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceUnitAsyncSecond(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // part2 starts only after computation1 completes normally.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// Moves the progress bar between 0.09 and 0.2 according to the number of processed tags.
    internal sealed class ProgressBarUpdater : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;
        /// <summary>
        /// A shared, mutable count of processed tags. ProgressTickAsync increments it, and this
        /// class only reads it.
        /// </summary>
        public FSharpRef<int> iTag;
        /// <summary>
        /// The total tag count, held as a double so the step division below is floating point.
        /// </summary>
        public double countTagsF;

        internal ProgressBarUpdater(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
        {
            this.progressBar = progressBar;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // With a total of zero or less, the bar is left unchanged. This avoids dividing by
            // zero.
            if (countTagsF > 0d)
            {
                // Spreads the 0.11 span across the tags. With countTagsF = 10, each tag adds
                // 0.011.
                double step = (0.2 - 0.09) / countTagsF;
                double done = iTag.contents;
                // The counter is read at the moment this runs, so a later value is used if other
                // ticks have already incremented it. With iTag at 5 of 10, the value is 0.09 +
                // 0.011 × 5 = 0.145. The value reaches 0.2 when iTag equals countTagsF.
                progressBar.Value = 0.09 + step * done;
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed class ProgressBarAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ProgressBarAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The updater is bound after the disp() computation, so it runs wherever that
            // computation continues.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// Counts one more tag, then updates the progress bar on the UI thread.
    internal sealed class ProgressTickAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;
        public FSharpRef<int> iTag;
        public double countTagsF;

        internal ProgressTickAsync(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
        {
            this.progressBar = progressBar;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        /// <summary>
        /// Each run counts exactly one tag.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The increment happens on the thread running this tick, before the dispatch step. The
            // bar update that follows then already sees the new count.
            iTag.contents = iTag.contents + 1;
            // WPF lets a ProgressBar be changed only from the thread that owns it. The update
            // therefore comes after this computation rather than running directly here.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> update = new ProgressBarUpdater(progressBar, iTag, countTagsF);
            return AsyncPrimitives.MakeAsync<Unit>(new ProgressBarAsyncStep(dispatch, update));
        }
    }

    /// <summary>
    /// Wraps a ready unit async as a continuation that ignores its argument, for use as a second
    /// step after another unit computation.
    /// </summary>
    internal sealed class DeferredUnitComputationThird : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal DeferredUnitComputationThird(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
}
