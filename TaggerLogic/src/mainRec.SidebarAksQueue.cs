/*
 * Processes a queue of sidebar tree entries as a chain of F# async steps, with each step written
 * as a closure class. StartQueueProcessing awaits Tabbles_decl.bg() and then runs
 * AksQueueProcessor. AksQueueProcessor takes the head entry, splits its path into the current
 * tabble and the remaining path, and awaits maybeCancel before PathCheckStep. PathCheckStep skips
 * an entry whose tabble occurs again in its remaining path; otherwise it runs TabbleInsertWorkflow
 * and passes the optional tree item to ParentItemHandler. ParentItemHandler either continues the
 * queue through mainRec.addOneAkToTreeSidebar or scrolls to the item and starts
 * ExpandStateCapture.
 */
using System;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class ExpandStateCapture : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures what expanding one placed item needs: the item itself, its tabble, the path
        /// above it, the queue entries still waiting, and the shared settings every step passes on.
        /// </summary>
        internal ExpandStateCapture(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato,
                                    FSharpAsync<Unit> maybeCancel,
                                    IFilePanelExplorer filePanel,
                                    Misc.ampiezzaOProfondità traversalMode,
                                    Tabbles_decl.userData uid,
                                    FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest,
                                    FSharpList<Tabbles_decl.phTabble> path,
                                    Tabbles_decl.phTabble tabble,
                                    TreeViewItem treeItem)
        {
            this.allTabblesFreezato = allTabblesFreezato;
            this.maybeCancel = maybeCancel;
            this.FilePanel = filePanel;
            this.TraversalMode = traversalMode;
            this.uid = uid;
            this.rest = rest;
            this.path = path;
            this.Tabble = tabble;
            this.TreeItem = treeItem;
        }

        /// <summary>
        /// Wraps ExpandSpecialTagsWorkflow so that maybeCancel is awaited before it runs. The queue
        /// tail (rest) goes to that workflow, and nothing in this method continues the queue
        /// itself.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpFunc<Unit, FSharpAsync<Unit>> expand = new ExpandSpecialTagsWorkflow(allTabblesFreezato, maybeCancel, FilePanel, TraversalMode, uid, rest, path, Tabble, TreeItem);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCancelAsync(maybeCancel, expand));
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns the async it was built with. It lets a
    /// Zero step be followed by the delayed expansion.
    /// </summary>
    internal sealed class DelayedComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Returned unchanged on every call, so repeated calls give the same async instance rather
        /// than a new one.
        /// </summary>
        public FSharpAsync<Unit> computation2;

        internal DelayedComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Activation body for an F# async bind: runs computation1, then passes its unit result to
    /// part2.
    /// </summary>
    internal sealed class BindComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindComputation2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Bind runs computation1 under the caller's activation context, so the cancellation and
        /// error continuations of ctxt also apply to part2.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation after TabbleInsertWorkflow. It receives the optional tree item for the current
    /// tabble and decides whether to expand that item or move on in the queue.
    /// </summary>
    internal sealed class ParentItemHandler : FSharpFunc<FSharpOption<TreeViewItem>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        /// <summary>
        /// When true, the item is scrolled into view. The queue continuations started from this
        /// file pass false, so later entries are not scrolled to by them.
        /// </summary>
        public bool bringNextIntoView;
        public FSharpAsync<Unit> maybeCancel;
        public IFilePanelExplorer filePanel;
        public Misc.ampiezzaOProfondità breadthOrDepth;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Queue entries after the current one. Each entry is a path of tabbles, an optional parent
        /// tree item and a labParentsForMoving value.
        /// </summary>
        public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest;
        /// <summary>
        /// Path of the current entry without its head, which is held separately as currentTabble.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> path;
        public Tabbles_decl.phTabble currentTabble;

        internal ParentItemHandler(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato,
                                   bool bringNextIntoView,
                                   FSharpAsync<Unit> maybeCancel,
                                   IFilePanelExplorer filePanel,
                                   Misc.ampiezzaOProfondità breadthOrDepth,
                                   Tabbles_decl.userData uid,
                                   FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest,
                                   FSharpList<Tabbles_decl.phTabble> path,
                                   Tabbles_decl.phTabble currentTabble)
        {
            this.allTabblesFreezato = allTabblesFreezato;
            this.bringNextIntoView = bringNextIntoView;
            this.maybeCancel = maybeCancel;
            this.filePanel = filePanel;
            this.breadthOrDepth = breadthOrDepth;
            this.uid = uid;
            this.rest = rest;
            this.path = path;
            this.currentTabble = currentTabble;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<TreeViewItem> tvi)
        {
            // An F# None option is null at runtime. With no item, this entry is dropped and the
            // remaining queue is processed, appended at the tail with scrolling off.
            if (tvi == null)
            {
                FSharpAsync<Unit> addRest = mainRec.addOneAkToTreeSidebar(allTabblesFreezato, Misc.whereToInsertNewTreeViewItem.WtiInsertInTail, false, maybeCancel, filePanel, breadthOrDepth, rest, uid);
                // The unit result of that continuation goes to UnitAsyncFactory7 to finish this
                // step.
                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync7(addRest, UnitAsyncFactory7.Instance));
            }

            TreeViewItem item = tvi.Value;
            // Scrolling happens here, before the expansion is even built, so it is not delayed by
            // the expansion work.
            if (bringNextIntoView)
                item.BringIntoView();
            // Zero followed by a bind to DelayedComputation keeps the order of an F# do block
            // followed by further code. Nothing runs first, then the delayed expansion starts.
            FSharpAsync<Unit> first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Delay means ExpandStateCapture.Invoke builds its workflow only when the bind starts
            // it, not while this handler runs.
            FSharpAsync<Unit> expand = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExpandStateCapture(allTabblesFreezato, maybeCancel, filePanel, breadthOrDepth, uid, rest, path, currentTabble, item));
            return AsyncPrimitives.MakeAsync<Unit>(new BindComputation2(first, new DelayedComputation(expand)));
        }
    }

    /// <summary>
    /// Binds the async that yields the optional tree item to its handler, under the caller's
    /// activation context.
    /// </summary>
    internal sealed class BindOptionalItem : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<TreeViewItem>> computation;
        public FSharpFunc<FSharpOption<TreeViewItem>, FSharpAsync<Unit>> binder;

        internal BindOptionalItem(FSharpAsync<FSharpOption<TreeViewItem>> computation, FSharpFunc<FSharpOption<TreeViewItem>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The handler receives whatever option the computation produced, including None.
            return AsyncPrimitives.Bind<Unit, FSharpOption<TreeViewItem>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Handles one queue entry after maybeCancel: either skips the entry or places its tabble under
    /// tviParent and then handles the resulting item.
    /// </summary>
    internal sealed class PathCheckStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        public bool bringNextIntoView;
        public FSharpAsync<Unit> maybeCancel;
        public IFilePanelExplorer filePanel;
        public Misc.ampiezzaOProfondità breadthOrDepth;
        public Tabbles_decl.userData uid;
        public FSharpOption<TreeViewItem> tviParent;
        public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest;
        public FSharpList<Tabbles_decl.phTabble> path;
        /// <summary>
        /// Given only to TabbleInsertWorkflow; ParentItemHandler does not receive it.
        /// </summary>
        public Tabbles_decl.labParentsForMoving labParent;
        /// <summary>
        /// Head of the entry's path, the tabble this step works on.
        /// </summary>
        public Tabbles_decl.phTabble currentTabble;

        internal PathCheckStep(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato,
                               bool bringNextIntoView,
                               FSharpAsync<Unit> maybeCancel,
                               IFilePanelExplorer filePanel,
                               Misc.ampiezzaOProfondità breadthOrDepth,
                               Tabbles_decl.userData uid,
                               FSharpOption<TreeViewItem> tviParent,
                               FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest,
                               FSharpList<Tabbles_decl.phTabble> path,
                               Tabbles_decl.labParentsForMoving labParent,
                               Tabbles_decl.phTabble currentTabble)
        {
            this.allTabblesFreezato = allTabblesFreezato;
            this.bringNextIntoView = bringNextIntoView;
            this.maybeCancel = maybeCancel;
            this.filePanel = filePanel;
            this.breadthOrDepth = breadthOrDepth;
            this.uid = uid;
            this.tviParent = tviParent;
            this.rest = rest;
            this.path = path;
            this.labParent = labParent;
            this.currentTabble = currentTabble;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg372)
        {
            // An entry whose tabble occurs again in its remaining path is skipped. For path [A; B;
            // A], currentTabble is A and the remaining path [B; A] contains A, so no item is
            // placed. Matching is whatever TabbleEqualityPredicate2 decides.
            if (SeqModule.Exists<Tabbles_decl.phTabble>(new TabbleEqualityPredicate2(currentTabble), path))
            {
                // A skipped entry still continues with the queue tail, appended at the tail with
                // scrolling off, and its result is passed to EmptyAsyncFactory4.
                FSharpAsync<Unit> addRest = mainRec.addOneAkToTreeSidebar(allTabblesFreezato, Misc.whereToInsertNewTreeViewItem.WtiInsertInTail, false, maybeCancel, filePanel, breadthOrDepth, rest, uid);
                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAction(addRest, EmptyAsyncFactory4.Instance));
            }

            // Delay holds TabbleInsertWorkflow back until BindOptionalItem starts it. Its optional
            // tree item becomes the input of ParentItemHandler.
            FSharpAsync<FSharpOption<TreeViewItem>> findItem = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<TreeViewItem>>(new TabbleInsertWorkflow(allTabblesFreezato, maybeCancel, filePanel, uid, tviParent, path, labParent, currentTabble));
            FSharpFunc<FSharpOption<TreeViewItem>, FSharpAsync<Unit>> handler = new ParentItemHandler(allTabblesFreezato, bringNextIntoView, maybeCancel, filePanel, breadthOrDepth, uid, rest, path, currentTabble);
            return AsyncPrimitives.MakeAsync<Unit>(new BindOptionalItem(findItem, handler));
        }
    }

    /// <summary>
    /// Runs maybeCancel, then the given step under the same context, so each queue entry is handled
    /// only after maybeCancel completes.
    /// </summary>
    internal sealed class BindCancelStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> maybeCancel;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindCancelStep2(FSharpAsync<Unit> maybeCancel, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.maybeCancel = maybeCancel;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, maybeCancel, binder);
        }
    }

    internal sealed class AksQueueProcessor : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        public bool bringNextIntoView;
        public FSharpAsync<Unit> maybeCancel;
        public IFilePanelExplorer filePanel;
        public Misc.ampiezzaOProfondità breadthOrDepth;
        public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> aksToProcess;
        public Tabbles_decl.userData uid;

        internal AksQueueProcessor(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato,
                                   bool bringNextIntoView,
                                   FSharpAsync<Unit> maybeCancel,
                                   IFilePanelExplorer filePanel,
                                   Misc.ampiezzaOProfondità breadthOrDepth,
                                   FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> aksToProcess,
                                   Tabbles_decl.userData uid)
        {
            this.allTabblesFreezato = allTabblesFreezato;
            this.bringNextIntoView = bringNextIntoView;
            this.maybeCancel = maybeCancel;
            this.filePanel = filePanel;
            this.breadthOrDepth = breadthOrDepth;
            this.aksToProcess = aksToProcess;
            this.uid = uid;
        }

        /// <summary>
        /// Handles one entry per call. The queue tail travels through the closures and returns
        /// through addOneAkToTreeSidebar, so the queue is worked through by recursion rather than a
        /// loop.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg371)
        {
            // TailOrNull is null only for the empty F# list, so an empty queue finishes at once
            // with Zero.
            if (aksToProcess.TailOrNull == null)
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Each entry is (path, optional parent item, labParentsForMoving). The head of the
            // path is the tabble to place, and its tail is the remaining path checked for repeats.
            var head = aksToProcess.HeadOrDefault;
            FSharpList<Tabbles_decl.phTabble> path = head.Item1;
            // An entry with an empty path names no tabble. fail2 is called with its code; if it
            // returns, the step ends with Zero and the remaining entries are not processed.
            if (path.TailOrNull == null)
            {
                Tabbles_decl.fail2<Unit>("vvf9fos_s");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Example: queue [([A; B], p, l); e2] gives currentTabble A, path [B], tviParent p,
            // labParent l and rest [e2].
            FSharpFunc<Unit, FSharpAsync<Unit>> step = new PathCheckStep(allTabblesFreezato, bringNextIntoView, maybeCancel, filePanel, breadthOrDepth, uid,
                                                                        head.Item2, aksToProcess.TailOrNull, path.TailOrNull, head.Item3, path.HeadOrDefault);
            // maybeCancel is awaited once per entry, before the repeat check.
            return AsyncPrimitives.MakeAsync<Unit>(new BindCancelStep2(maybeCancel, step));
        }
    }

    /// <summary>
    /// Runs computation, then passes its unit result to binder, under the caller's context.
    /// </summary>
    internal sealed class BindThenContinue : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindThenContinue(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry step of the chain: it awaits bg() and only then starts working through the queue.
    /// </summary>
    internal sealed class StartQueueProcessing : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        public bool bringNextIntoView;
        public FSharpAsync<Unit> maybeCancel;
        public IFilePanelExplorer filePanel;
        public Misc.ampiezzaOProfondità breadthOrDepth;
        public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> aksToProcess;
        public Tabbles_decl.userData uid;

        internal StartQueueProcessing(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato,
                                      bool bringNextIntoView,
                                      FSharpAsync<Unit> maybeCancel,
                                      IFilePanelExplorer filePanel,
                                      Misc.ampiezzaOProfondità breadthOrDepth,
                                      FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> aksToProcess,
                                      Tabbles_decl.userData uid)
        {
            this.allTabblesFreezato = allTabblesFreezato;
            this.bringNextIntoView = bringNextIntoView;
            this.maybeCancel = maybeCancel;
            this.filePanel = filePanel;
            this.breadthOrDepth = breadthOrDepth;
            this.aksToProcess = aksToProcess;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The bg() async is awaited before the first entry, so queue processing begins only
            // after it completes.
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> processor = new AksQueueProcessor(allTabblesFreezato, bringNextIntoView, maybeCancel, filePanel, breadthOrDepth, aksToProcess, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindThenContinue(background, processor));
        }
    }

    /// <summary>
    /// Activation body that completes at once with the unit value.
    /// </summary>
    internal sealed class SuccessActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SuccessActivation2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Null is the runtime value of F# unit, not a missing result.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly SuccessActivation2 Instance = new SuccessActivation2();
    }

    /// <summary>
    /// Ignores its unit argument and returns a new async that succeeds immediately, built on the
    /// shared SuccessActivation2 instance.
    /// </summary>
    internal sealed class EmptyAsyncFactory6 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsyncFactory6()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg381)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessActivation2.Instance);
        }

        /// <summary>
        /// Stateless factory; a single instance covers every call.
        /// </summary>
        internal static readonly EmptyAsyncFactory6 Instance = new EmptyAsyncFactory6();
    }
}
