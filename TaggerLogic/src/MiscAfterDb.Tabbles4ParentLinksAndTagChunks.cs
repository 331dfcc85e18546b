/*
 * Turns each imported parent-link row (tabble_is_child_of_tag2) into an F# async step that links a
 * child tabble under a parent tag and advances a progress bar, with the async plumbing written out
 * as FSharpFunc subclasses. ChildTabbleHandler awaits stopIfCurrentTaskCanceled, then
 * ParentLinkBuilder remaps owner ids, calls dbAddParentToAkE and routes its result to
 * AddParentFailureHandler. After that, TagProgressStep2 bumps the iTag counter, awaits disp() and
 * lets ProgressBarUpdater place the bar between 0.2 and 0.3. The same FSharpRef iTag is passed to
 * every handler, so all rows advance one counter. The remaining classes lift a tagResult
 * computation into an option result and hold the state for one chunk of ctInDbFormat rows.
 */
using Db;
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using System.Windows.Controls;

public static partial class MiscAfterDb
{
    internal sealed partial class AddParentFailureHandler : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Reads tagPar and akChild from the instance, the same pair ParentLinkBuilder passed to
        /// dbAddParentToAkE, so the log names the exact link that was rejected.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addParentResult res)
        {
            // Tags 1 to 3 are rejections that are logged and then skipped, so one bad row never
            // stops the import; every other tag, including 0, completes at once without logging.
            switch (res.Tag)
            {
                case 1:
                    // The child is printed through stringOfAkForTabble in file-name form, because
                    // a child may be a tag, an extension or a folder shortcut and has no single
                    // name field.
                    string message = "add parent ignored: child does not exist:" + Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_fileName, akChild);
                    myLog.logPrint(message, null, false);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case 2:
                    string message2 = "add parent ignored: parent does not exist:" + tagPar.pgName;
                    myLog.logPrint(message2, null, false);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case 3:
                    string message3 = "add parent ignored: cannot move shared tags! " + tagPar.pgName;
                    myLog.logPrint(message3, null, false);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                default:
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Runs the dbAddParentToAkE computation and passes its addParentResult to the binder inside
    /// the caller's activation context, so cancellation and exceptions flow through that same
    /// context.
    /// </summary>
    [Serializable]
    internal sealed class AddParentBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation;
        public FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder;

        internal AddParentBindAsync(FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation, FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addParentResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Maps the shared row counter onto the 0.2 to 0.3 part of the progress bar, the share of the
    /// bar this stage owns.
    /// </summary>
    [Serializable]
    internal sealed class ProgressBarUpdater : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;
        public FSharpRef<int> iTag;
        public double countTagsF;

        internal ProgressBarUpdater(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
        {
            this.progressBar = progressBar;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Guards the division below; with no rows (countTagsF of 0) the bar is left as it is.
            if (0 < countTagsF)
            {
                // Linear step: with countTagsF = 50 and iTag = 25 the value is 0.2 + 0.1 / 50 * 25
                // = 0.25, and iTag = 50 gives 0.3.
                double newValue = 0.2 + (0.3 - 0.2) / countTagsF * iTag.contents;
                ProgressBar progressBar = this.progressBar;
                progressBar.Value = newValue;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Sequences two unit computations: the binder is called only after the first one succeeds.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Runs once per row after its parent link has been attempted, whether it was added, rejected
    /// or skipped.
    /// </summary>
    [Serializable]
    internal sealed class TagProgressStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar progressBar;
        public FSharpRef<int> iTag;
        public double countTagsF;

        internal TagProgressStep2(ProgressBar progressBar, FSharpRef<int> iTag, double countTagsF)
        {
            this.progressBar = progressBar;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The counter is raised before the bar is updated, so after the first row the bar
            // already shows 1 / countTagsF of this stage.
            iTag.contents += 1;
            var computation = Tabbles_decl.disp();
            var part2 = new ProgressBarUpdater(progressBar, iTag, countTagsF);
            // The bar is set only after the computation returned by disp() has finished.
            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindAsync(computation, part2));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored computation, turning a ready async value
    /// into a binder for SequentialBindAsync.
    /// </summary>
    [Serializable]
    internal sealed class ConstantComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ConstantComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the add-parent step to completion before the progress step, so the bar never gets ahead
    /// of the database writes.
    /// </summary>
    [Serializable]
    internal sealed class SequentialBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequentialBindAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Holds everything one row needs: the acting user, the bar, the old-to-new owner id map, the
    /// shared counter and the row itself.
    /// </summary>
    [Serializable]
    internal sealed class ParentLinkBuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public ProgressBar progressBar;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public FSharpRef<int> iTag;
        public double countTagsF;
        public FromTabbles4.tabble_is_child_of_tag2 tc;

        internal ParentLinkBuilder(userData uid, ProgressBar progressBar, Dictionary<int, int> idNewUserOfIdOldUser, FSharpRef<int> iTag, double countTagsF, FromTabbles4.tabble_is_child_of_tag2 tc)
        {
            this.uid = uid;
            this.progressBar = progressBar;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.tc = tc;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // The Dictionary indexer throws KeyNotFoundException when an old owner id has no
            // entry, and that fault surfaces through the async result instead of being skipped.
            phTag tagPar = new phTag(tc.tagParentName, idNewUserOfIdOldUser[tc.tagParentIdOwner]);

            FSharpOption<phTabble> child;
            // The owner fields are tested in a fixed order of tag, extension, folder shortcut, so
            // a row with several owners set is treated as the first match.
            if (tc.tabbleChild.TagIdOwner.HasValue)
            {
                child = FSharpOption<phTabble>.Some(phTabble.NewPts(physicalTabbleSet.NewPtsTag(new phTag(tc.tabbleChild.TagName, idNewUserOfIdOldUser[tc.tabbleChild.TagIdOwner.Value]))));
            }
            else if (tc.tabbleChild.ExtIdOwner.HasValue)
            {
                // An extension child is wrapped as a where-tabble that matches files by extension,
                // not as a set tabble.
                child = FSharpOption<phTabble>.Some(phTabble.NewPtw(physicalTabbleWhere.NewPtwExtensionIs(logicalFileType.NewLftFile(new logicalExt(tc.tabbleChild.ExtExt, idNewUserOfIdOldUser[tc.tabbleChild.ExtIdOwner.Value])))));
            }
            else if (tc.tabbleChild.FshIdOwner.HasValue)
            {
                string machineName = tc.tabbleChild.FshMachineName;
                int idOwner = idNewUserOfIdOldUser[tc.tabbleChild.FshIdOwner.Value];
                child = FSharpOption<phTabble>.Some(phTabble.NewPts(physicalTabbleSet.NewPtsFolder(new logicalFolderShortcut(machineName, tc.tabbleChild.FshPath, idOwner, tc.tabbleChild.FshReadableName))));
            }
            else
            {
                // A row with no owner id yields None; no database call is made, but the progress
                // step below still runs so the counter stays in step with the rows.
                child = null;
            }

            FSharpAsync<Unit> addParent;
            if ((object)child == null)
            {
                addParent = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                phTabble akChild = child.Value;
                // dbAddParentToAkE returns a result instead of throwing for the cases
                // AddParentFailureHandler logs.
                FSharpAsync<dbFunctionsWithTransactions.addParentResult> result = dbFunctionsWithTransactions.dbAddParentToAkE<userData>(tagPar, akChild, uid);
                addParent = AsyncPrimitives.MakeAsync<Unit>(new AddParentBindAsync(result, new AddParentFailureHandler(tagPar, akChild)));
            }

            // Delay keeps TagProgressStep2 from running, and iTag from changing, until the
            // add-parent computation has finished.
            FSharpAsync<Unit> progressStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TagProgressStep2(progressBar, iTag, countTagsF));
            return AsyncPrimitives.MakeAsync<Unit>(new SequentialBindAsync(addParent, new ConstantComputation(progressStep)));
        }
    }

    /// <summary>
    /// Binds the cancellation check to the per-row builder, so a cancelled task never creates the
    /// row's parent tag or child.
    /// </summary>
    [Serializable]
    internal sealed class DelayedBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DelayedBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-row function built once with shared state and invoked for each tabble_is_child_of_tag2
    /// row.
    /// </summary>
    [Serializable]
    internal sealed class ChildTabbleHandler : FSharpFunc<FromTabbles4.tabble_is_child_of_tag2, FSharpAsync<Unit>>
    {
        public userData uid;
        public ProgressBar progressBar;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public FSharpRef<int> iTag;
        public double countTagsF;

        internal ChildTabbleHandler(userData uid, ProgressBar progressBar, Dictionary<int, int> idNewUserOfIdOldUser, FSharpRef<int> iTag, double countTagsF)
        {
            this.uid = uid;
            this.progressBar = progressBar;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
        }

        public override FSharpAsync<Unit> Invoke(FromTabbles4.tabble_is_child_of_tag2 tc)
        {
            // stopIfCurrentTaskCanceled runs before each row's link is built, so whatever it does happens once per row.
            FSharpAsync<Unit> computation = MiscAfterDb.stopIfCurrentTaskCanceled(null);
            // A new builder is created for each row so it captures that row's tc while sharing the
            // same counter and id map.
            var binder = new ParentLinkBuilder(uid, progressBar, idNewUserOfIdOldUser, iTag, countTagsF, tc);
            return AsyncPrimitives.MakeAsync<Unit>(new DelayedBindAsync(computation, binder));
        }
    }

    /// <summary>
    /// Completes at once with a fixed option value, used to lift a plain tagResult into the option
    /// type.
    /// </summary>
    [Serializable]
    internal sealed class OptionSuccessResult : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>, AsyncReturn>
    {
        public FSharpOption<dbFunctionsWithTransactions.tagResult> value;

        internal OptionSuccessResult(FSharpOption<dbFunctionsWithTransactions.tagResult> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>> ctxt)
        {
            return AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class SomeTagResultWrapper : FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>
    {
        /// <summary>
        /// Stateless, so a single shared instance is enough for every use.
        /// </summary>
        internal static readonly SomeTagResultWrapper Instance = new SomeTagResultWrapper();

        internal SomeTagResultWrapper()
        {
        }

        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>> Invoke(dbFunctionsWithTransactions.tagResult res)
        {
            // Every tagResult, whatever its case, becomes Some; None is left to callers that
            // produce no result.
            var someResult = FSharpOption<dbFunctionsWithTransactions.tagResult>.Some(res);
            return AsyncPrimitives.MakeAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>(new OptionSuccessResult(someResult));
        }
    }

    /// <summary>
    /// Runs a tagResult computation and hands its value to a binder that yields an option, usually
    /// SomeTagResultWrapper.
    /// </summary>
    [Serializable]
    internal sealed class TagResultBindAsync : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.tagResult> computation;
        public FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> binder;

        internal TagResultBindAsync(FSharpAsync<dbFunctionsWithTransactions.tagResult> computation, FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<dbFunctionsWithTransactions.tagResult>, dbFunctionsWithTransactions.tagResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same shape as OptionSuccessResult: completes at once with the stored option, which may be
    /// None.
    /// </summary>
    [Serializable]
    internal sealed class OptionValueSuccess : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>, AsyncReturn>
    {
        public FSharpOption<dbFunctionsWithTransactions.tagResult> value;

        internal OptionValueSuccess(FSharpOption<dbFunctionsWithTransactions.tagResult> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>> ctxt)
        {
            return AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed partial class TagChunkBody : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>
    {
        /// <summary>
        /// The user the tagging is performed for.
        /// </summary>
        public userData uid;
        /// <summary>
        /// The imported tag record that carries its taggables.
        /// </summary>
        public FromTabbles4.tagWithItsTaggables tt;
        /// <summary>
        /// The target tag in its new-owner form.
        /// </summary>
        public phTag tag;
        /// <summary>
        /// One slice of ctInDbFormat rows handled as a unit.
        /// </summary>
        public ctInDbFormat[] chunk;

        internal TagChunkBody(userData uid, FromTabbles4.tagWithItsTaggables tt, phTag tag, ctInDbFormat[] chunk)
        {
            this.uid = uid;
            this.tt = tt;
            this.tag = tag;
            this.chunk = chunk;
        }
    }

    /// <summary>
    /// Runs a unit computation first, such as a cancellation check, then the binder that produces
    /// the optional tagResult.
    /// </summary>
    [Serializable]
    internal sealed class TagChunkActivation : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> binder;

        internal TagChunkActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<dbFunctionsWithTransactions.tagResult>, Unit>(ctxt, computation, binder);
        }
    }
}
