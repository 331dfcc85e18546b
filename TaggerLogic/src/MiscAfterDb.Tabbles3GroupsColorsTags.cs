/*
 * Runs part of an import of an exported database as a chain of asynchronous steps, each an
 * FSharpFunc that builds the next FSharpAsync when invoked. The order is fixed by nesting.
 * GroupUserImportStep loops over res.groupsAndUsers, then ColorImportStep loops over res.colors
 * while filling a fresh old-to-new color index map. RebuildTagsStep then awaits Tabbles_decl.bg(),
 * and TagImportStep2 imports the tags with that map before handing over to ImportFextensionsStep.
 * Each step passes the same captured callbacks, task, user data, progress bar, export result and
 * dictionaries to the next, so later steps share the same dictionary instances; the small bind and
 * return classes only join a first computation to its delayed continuation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb
{
    /// <summary>
    /// Last step built in this file: the tag import runs first, then ImportFextensionsStep, both
    /// working with the color map filled by ColorImportStep.
    /// </summary>
    [Serializable]
    internal sealed class TagImportStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// These three callbacks and nextTask are not called in this class; they are only passed on
        /// to ImportFextensionsStep.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        /// <summary>
        /// Only res.tagsWithTaggables is read here; the whole record still goes on to the next
        /// step.
        /// </summary>
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        /// <summary>
        /// Old-to-new color index map, filled by the color loop in ColorImportStep before this step
        /// runs, so the tag import sees every entry that loop added.
        /// </summary>
        public Dictionary<int, int> colIndexOfOldIndex;

        /// <summary>
        /// Stores each argument as is, without null checks or copies, so the dictionaries stay
        /// shared with the steps before and after.
        /// </summary>
        [DebuggerNonUserCode]
        internal TagImportStep2(
            FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask,
            FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd,
            Tabbles_decl.userData uid,
            ProgressBar progressBar,
            Db.FromTabbles3.ReturnValueExportDb res,
            Dictionary<string, string> pathOfDiskId,
            Dictionary<int, int> idNewUserOfIdOldUser,
            Dictionary<int, int> colIndexOfOldIndex)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
        }

        /// <summary>
        /// The tag import computation is obtained first and then bound to the extension step, so
        /// ImportFextensionsStep starts only after the tag import completes without error.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // importa_tags_ counts the tags itself and moves the bar as it goes.
            FSharpAsync<Unit> computation = importa_tags_(uid, progressBar, colIndexOfOldIndex, ListModule.OfSeq(res.tagsWithTaggables));
            // Delay keeps ImportFextensionsStep.Invoke from running until the bind reaches it,
            // that is, after the tags are in.
            FSharpAsync<Unit> computation1 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new ImportFextensionsStep(
                        rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
                        nextTask,
                        removeTaskFromWnd,
                        uid,
                        progressBar,
                        res,
                        pathOfDiskId,
                        idNewUserOfIdOldUser,
                        colIndexOfOldIndex));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ComputationThunkD(computation1);
            // MakeAsync turns the activation function into an FSharpAsync; BindFinalStep receives
            // the tag computation and the continuation that follows it.
            return AsyncPrimitives.MakeAsync<Unit>(new BindFinalStep(computation, part2));
        }
    }

    /// <summary>
    /// Activation function that starts computation in the given context and then calls binder with
    /// its unit result; RebuildTagsStep uses it to put the Tabbles_decl.bg() computation before the
    /// tag import.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncActivation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If computation fails or is cancelled, binder is never invoked and the failure goes
            // to ctxt's continuations, so the rest of the chain is skipped.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step between the color loop and the tag import: it awaits Tabbles_decl.bg() and only then
    /// builds the tag import.
    /// </summary>
    [Serializable]
    internal sealed class RebuildTagsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public Dictionary<int, int> colIndexOfOldIndex;

        [DebuggerNonUserCode]
        internal RebuildTagsStep(
            FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask,
            FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd,
            Tabbles_decl.userData uid,
            ProgressBar progressBar,
            Db.FromTabbles3.ReturnValueExportDb res,
            Dictionary<string, string> pathOfDiskId,
            Dictionary<int, int> idNewUserOfIdOldUser,
            Dictionary<int, int> colIndexOfOldIndex)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.colIndexOfOldIndex = colIndexOfOldIndex;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Tabbles_decl.bg() is called every time Invoke runs, before the tag step is even
            // constructed.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            // All nine values, including the color map, are passed through unchanged.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder =
                new TagImportStep2(
                    rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
                    nextTask,
                    removeTaskFromWnd,
                    uid,
                    progressBar,
                    res,
                    pathOfDiskId,
                    idNewUserOfIdOldUser,
                    colIndexOfOldIndex);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncActivation2(computation, binder));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the delayed computation it was
    /// given; ColorImportStep uses it to move on to RebuildTagsStep once the color loop ends.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation7 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation7(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// The stored computation is a Delay, so each time the returned value is started the
        /// wrapped step is invoked afresh.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Joins the color loop to the step after it: Bind starts computation1 in ctxt and hands its
    /// unit result to part2 only on success.
    /// </summary>
    [Serializable]
    internal sealed class ColorBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal ColorBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Builds the color index map and then hands it to the tag part of the chain.
    /// </summary>
    [Serializable]
    internal sealed class ColorImportStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;
        public Dictionary<int, int> idNewUserOfIdOldUser;

        [DebuggerNonUserCode]
        internal ColorImportStep(
            FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask,
            FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd,
            Tabbles_decl.userData uid,
            ProgressBar progressBar,
            Db.FromTabbles3.ReturnValueExportDb res,
            Dictionary<string, string> pathOfDiskId,
            Dictionary<int, int> idNewUserOfIdOldUser)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }

        /// <summary>
        /// A new, empty map is made on each Invoke, so repeated runs never share mappings.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The same instance goes to the loop body and to RebuildTagsStep, which is how the tag
            // import sees the indices the loop records; if res.colors is empty the body never runs
            // and the tag import gets an empty map.
            var colIndexOfOldIndex = new Dictionary<int, int>();
            // For runs the body once per color in sequence order, finishing each before the next.
            FSharpAsync<Unit> computation =
                ExtraTopLevelOperators.DefaultAsyncBuilder.For<Db3.color>(
                    res.colors,
                    new ColorIndexMappingStep(colIndexOfOldIndex));
            // Constructing RebuildTagsStep here only captures the dictionary reference; Delay
            // defers its Invoke until after the loop, so the map is complete by then.
            FSharpAsync<Unit> computation1 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new RebuildTagsStep(
                        rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
                        nextTask,
                        removeTaskFromWnd,
                        uid,
                        progressBar,
                        res,
                        pathOfDiskId,
                        idNewUserOfIdOldUser,
                        colIndexOfOldIndex));
            // The delayed computation is wrapped so it can serve as the unit continuation of the
            // bind below.
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputation7(computation1);
            // Color loop first, then part2; a failure in the loop stops the chain before the tag
            // step.
            return AsyncPrimitives.MakeAsync<Unit>(new ColorBindStep(computation, part2));
        }
    }

    /// <summary>
    /// Continuation used by GroupUserImportStep to reach the ColorImportStep computation once the
    /// group loop is done; it discards its unit argument.
    /// </summary>
    [Serializable]
    internal sealed class ReturnColorComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnColorComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the group loop as computation1 and only then calls part2 with its unit result.
    /// </summary>
    [Serializable]
    internal sealed class GroupBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal GroupBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Loops over res.groupsAndUsers and then continues with the color step.
    /// </summary>
    [Serializable]
    internal sealed class GroupUserImportStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;
        /// <summary>
        /// Not read in these classes; each step only passes it on to the next.
        /// </summary>
        public Dictionary<int, int> idNewUserOfIdOldUser;

        [DebuggerNonUserCode]
        internal GroupUserImportStep(
            FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask,
            FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd,
            Tabbles_decl.userData uid,
            ProgressBar progressBar,
            Db.FromTabbles3.ReturnValueExportDb res,
            Dictionary<string, string> pathOfDiskId,
            Dictionary<int, int> idNewUserOfIdOldUser)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // GroupMembershipStep gets only uid; the loop body receives neither the dictionaries
            // nor the progress bar.
            FSharpAsync<Unit> computation =
                ExtraTopLevelOperators.DefaultAsyncBuilder.For<Db.FromTabbles3.groupAndUsers>(
                    res.groupsAndUsers,
                    new GroupMembershipStep(uid));
            // Delay makes ColorImportStep.Invoke, and with it the creation of the color map,
            // happen only after every group entry is processed.
            FSharpAsync<Unit> computation1 =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new ColorImportStep(
                        rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
                        nextTask,
                        removeTaskFromWnd,
                        uid,
                        progressBar,
                        res,
                        pathOfDiskId,
                        idNewUserOfIdOldUser));
            // Wrapped so the delayed color computation can follow the group loop as a unit
            // continuation.
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnColorComputation(computation1);
            // Group loop first, then the colors, tags and extensions in turn, all inside the one
            // async returned here.
            return AsyncPrimitives.MakeAsync<Unit>(new GroupBindStep(computation, part2));
        }
    }

    /// <summary>
    /// Continuation of the same shape as the other return classes: discards its unit argument and
    /// returns the stored computation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTagComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnTagComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind activation with the same shape as GroupBindStep and ColorBindStep: computation1 runs
    /// first and part2 receives its unit result.
    /// </summary>
    [Serializable]
    internal sealed class TagBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal TagBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class ImportContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured values with the same names and types as the first seven fields of every step in
        /// this file.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.userData uid;
        public ProgressBar progressBar;
        public Db.FromTabbles3.ReturnValueExportDb res;
        public Dictionary<string, string> pathOfDiskId;

        /// <summary>
        /// Stores each argument as is, without checks or copies.
        /// </summary>
        [DebuggerNonUserCode]
        internal ImportContext(
            FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
            Tabbles_decl.task nextTask,
            FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd,
            Tabbles_decl.userData uid,
            ProgressBar progressBar,
            Db.FromTabbles3.ReturnValueExportDb res,
            Dictionary<string, string> pathOfDiskId)
        {
            this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.uid = uid;
            this.progressBar = progressBar;
            this.res = res;
            this.pathOfDiskId = pathOfDiskId;
        }
    }
}
