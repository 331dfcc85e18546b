/*
 * Builds the asynchronous steps that insert a tabble's item into the side panel tree and then
 * expand it. Each class is a function object that either carries captured state or wraps one async
 * step. Small success continuations produce a value at once, and the bind classes run one
 * computation and feed its result to the next. The workflow classes put these pieces together.
 * TabbleInsertWorkflow yields Some of the created TreeViewItem, or a result built on None when the
 * tabble has no init data. ExpandSpecialTagsWorkflow sets the expansion of the favorites, computer
 * and workspace items from global collapsed flags, then chains the delayed expansion step held by
 * ExpandTabbleAsync.
 */
using System;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    /// <summary>
    /// Async body that completes at once with the stored option; TviToSomeAsync uses it to lift an
    /// item that already exists into the option result type.
    /// </summary>
    internal sealed class SomeTviContinuation : FSharpFunc<AsyncActivation<FSharpOption<TreeViewItem>>, AsyncReturn>
    {
        /// <summary>
        /// The option handed to the continuation on every Invoke; it is set once, at construction.
        /// </summary>
        public FSharpOption<TreeViewItem> value;

        internal SomeTviContinuation(FSharpOption<TreeViewItem> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TreeViewItem>> ctxt)
        {
            // Success passes the value straight to the activation's continuation, so the workflow
            // resumes without suspending.
            return AsyncActivation<FSharpOption<TreeViewItem>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Binder used after item creation. It turns the created TreeViewItem into an async yielding
    /// Some(item), so both branches of TabbleInsertWorkflow share the result type
    /// FSharpOption&lt;TreeViewItem&gt;.
    /// </summary>
    internal sealed class TviToSomeAsync : FSharpFunc<TreeViewItem, FSharpAsync<FSharpOption<TreeViewItem>>>
    {
        internal TviToSomeAsync()
        {
        }

        public override FSharpAsync<FSharpOption<TreeViewItem>> Invoke(TreeViewItem tvi)
        {
            FSharpOption<TreeViewItem> someTvi = FSharpOption<TreeViewItem>.Some(tvi);
            return AsyncPrimitives.MakeAsync<FSharpOption<TreeViewItem>>(new SomeTviContinuation(someTvi));
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly TviToSomeAsync Instance = new TviToSomeAsync();
    }

    /// <summary>
    /// Async body that runs computation and, on success, passes its TreeViewItem to binder; the
    /// binder's async then supplies this workflow's result.
    /// </summary>
    internal sealed class BindTviAsync : FSharpFunc<AsyncActivation<FSharpOption<TreeViewItem>>, AsyncReturn>
    {
        public FSharpAsync<TreeViewItem> computation;
        public FSharpFunc<TreeViewItem, FSharpAsync<FSharpOption<TreeViewItem>>> binder;

        internal BindTviAsync(FSharpAsync<TreeViewItem> computation, FSharpFunc<TreeViewItem, FSharpAsync<FSharpOption<TreeViewItem>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TreeViewItem>> ctxt)
        {
            // Under F# async semantics, if computation fails or is cancelled, binder is never
            // called and the failure flows to ctxt.
            return AsyncPrimitives.Bind<FSharpOption<TreeViewItem>, TreeViewItem>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body of the insert workflow; the fields hold everything it needs to build one side
    /// panel item for Tabble.
    /// </summary>
    internal sealed class TabbleInsertWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<TreeViewItem>>>
    {
        /// <summary>
        /// Snapshot of suggested tabbles; its stcrInitDataOfTabble dictionary decides whether an
        /// item can be built at all.
        /// </summary>
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        public FSharpAsync<Unit> maybeCancel;
        public TaggerLibCSharp.IFilePanelExplorer FilePanel;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Parent tree item for the new item, passed unchanged to the creation call.
        /// </summary>
        public FSharpOption<TreeViewItem> tviParent;
        public FSharpList<Tabbles_decl.phTabble> path;
        public Tabbles_decl.labParentsForMoving labParent;
        public Tabbles_decl.phTabble Tabble;

        internal TabbleInsertWorkflow(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato, FSharpAsync<Unit> maybeCancel, TaggerLibCSharp.IFilePanelExplorer filePanel, Tabbles_decl.userData uid, FSharpOption<TreeViewItem> tviParent, FSharpList<Tabbles_decl.phTabble> path, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.phTabble tabble)
        {
            this.allTabblesFreezato = allTabblesFreezato;
            this.maybeCancel = maybeCancel;
            this.FilePanel = filePanel;
            this.uid = uid;
            this.tviParent = tviParent;
            this.path = path;
            this.labParent = labParent;
            this.Tabble = tabble;
        }

        public override FSharpAsync<FSharpOption<TreeViewItem>> Invoke(Unit unitVar)
        {
            // Guard that makes the lookup below unable to miss. Example: if Tabble has no entry in
            // stcrInitDataOfTabble, no item is created and the result is built on None.
            if (!allTabblesFreezato.stcrInitDataOfTabble.ContainsKey(Tabble))
            {
                // An F# None option is represented at runtime as null.
                FSharpOption<TreeViewItem> none = null;
                return AsyncPrimitives.MakeAsync<FSharpOption<TreeViewItem>>(new OptionalTreeItemSuccess(none));
            }
            // Keyed read of the init data, reached only after the ContainsKey check above
            // confirmed the key.
            Tabbles_decl.initTabbleElementData initData = Misc.itemDicDebug<Tabbles_decl.phTabble, Tabbles_decl.initTabbleElementData>(allTabblesFreezato.stcrInitDataOfTabble, Tabble, "69igtrjkdhjsgs_2_dopoWorkaround");
            // Requests creation of the item and its addition to the side panel, positioned by
            // WtiInsertInRightPlace; the generic argument is the type of path.
            FSharpAsync<TreeViewItem> createTvi = mainRec.uiCreateTviForSidePanelAndAddItToSidePanel<FSharpList<Tabbles_decl.phTabble>>(allTabblesFreezato, maybeCancel, initData, Tabble, path, tviParent, labParent, Misc.whereToInsertNewTreeViewItem.WtiInsertInRightPlace, uid, FilePanel);
            FSharpFunc<TreeViewItem, FSharpAsync<FSharpOption<TreeViewItem>>> toSome = TviToSomeAsync.Instance;
            // Chains creation and wrapping: the created item is bound into TviToSomeAsync, so a
            // successful run yields Some(item).
            return AsyncPrimitives.MakeAsync<FSharpOption<TreeViewItem>>(new BindTviAsync(createTvi, toSome));
        }
    }

    /// <summary>
    /// Async body that completes immediately with unit; UnitAsyncFactory7 returns it as an empty
    /// step.
    /// </summary>
    internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal UnitSuccessContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The runtime value of F# unit is null.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly UnitSuccessContinuation Instance = new UnitSuccessContinuation();
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns an async finishing at once, serving as a
    /// no-op continuation.
    /// </summary>
    internal sealed class UnitAsyncFactory7 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncFactory7()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessContinuation.Instance);
        }

        internal static readonly UnitAsyncFactory7 Instance = new UnitAsyncFactory7();
    }

    /// <summary>
    /// Sequences two unit steps: runs computation, then calls binder with its unit result.
    /// </summary>
    internal sealed class BindUnitAsync7 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync7(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Two-argument comparer for phTabble values; it returns Misc.atom_comparison_by_name's result
    /// unchanged.
    /// </summary>
    internal sealed class PhTabbleNameComparer : OptimizedClosures.FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.phTabble, int>
    {
        internal PhTabbleNameComparer()
        {
        }

        public override int Invoke(Tabbles_decl.phTabble f1, Tabbles_decl.phTabble f2)
        {
            return Misc.atom_comparison_by_name(f1, f2);
        }

        /// <summary>
        /// Stateless, so a single shared instance is enough.
        /// </summary>
        internal static readonly PhTabbleNameComparer Instance = new PhTabbleNameComparer();
    }

    /// <summary>
    /// Another immediate unit success, paired with EmptyAsyncFactory5; it behaves like
    /// UnitSuccessContinuation.
    /// </summary>
    internal sealed class EmptySuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal EmptySuccessContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly EmptySuccessContinuation Instance = new EmptySuccessContinuation();
    }

    /// <summary>
    /// No-op binder returning an async that completes at once, like UnitAsyncFactory7.
    /// </summary>
    internal sealed class EmptyAsyncFactory5 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsyncFactory5()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(EmptySuccessContinuation.Instance);
        }

        internal static readonly EmptyAsyncFactory5 Instance = new EmptyAsyncFactory5();
    }

    /// <summary>
    /// Unit-to-unit bind: runs computation, then binder, like BindUnitAsync7.
    /// </summary>
    internal sealed class BindUnitAsyncPart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsyncPart(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class ExpandTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// State captured for the expansion step that ExpandSpecialTagsWorkflow wraps in Delay; its
        /// fields mirror that workflow's, which passes all of them through unchanged.
        /// </summary>
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        public FSharpAsync<Unit> maybeCancel;
        public TaggerLibCSharp.IFilePanelExplorer FilePanel;
        /// <summary>
        /// Passed through untouched from the caller.
        /// </summary>
        public Misc.ampiezzaOProfondità TraversalMode;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// List of triples, each a tabble path, an optional parent tree item and a
        /// labParentsForMoving value, carried along with the current tabble.
        /// </summary>
        public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest;
        public FSharpList<Tabbles_decl.phTabble> path;
        public Tabbles_decl.phTabble Tabble;
        /// <summary>
        /// Item shown for Tabble; ExpandSpecialTagsWorkflow may already have set its IsExpanded
        /// before this step runs.
        /// </summary>
        public TreeViewItem TreeItem;

        internal ExpandTabbleAsync(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato, FSharpAsync<Unit> maybeCancel, TaggerLibCSharp.IFilePanelExplorer filePanel, Misc.ampiezzaOProfondità traversalMode, Tabbles_decl.userData uid, FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest, FSharpList<Tabbles_decl.phTabble> path, Tabbles_decl.phTabble tabble, TreeViewItem treeItem)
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
    }

    /// <summary>
    /// Binder that ignores its unit input and returns the stored computation, so an async built
    /// earlier can serve as the second half of a bind.
    /// </summary>
    internal sealed class ReturnComputation7 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation7(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then calls part2 with its unit result; a failure in computation1 skips
    /// part2.
    /// </summary>
    internal sealed class SequenceUnitAsync4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceUnitAsync4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Body run when the expansion workflow starts: adjusts the item's expansion for special tags,
    /// then hands on to the delayed ExpandTabbleAsync step with the same captured state.
    /// </summary>
    internal sealed class ExpandSpecialTagsWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        public FSharpAsync<Unit> maybeCancel;
        public TaggerLibCSharp.IFilePanelExplorer FilePanel;
        public Misc.ampiezzaOProfondità TraversalMode;
        public Tabbles_decl.userData uid;
        public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest;
        public FSharpList<Tabbles_decl.phTabble> path;
        public Tabbles_decl.phTabble Tabble;
        public TreeViewItem TreeItem;

        internal ExpandSpecialTagsWorkflow(Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato, FSharpAsync<Unit> maybeCancel, TaggerLibCSharp.IFilePanelExplorer filePanel, Misc.ampiezzaOProfondità traversalMode, Tabbles_decl.userData uid, FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest, FSharpList<Tabbles_decl.phTabble> path, Tabbles_decl.phTabble tabble, TreeViewItem treeItem)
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

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Only a physical set holding a PtsTag can be a special tag; any other tabble goes
            // straight to expansion with IsExpanded untouched.
            var ptsTabble = Tabble as Tabbles_decl.phTabble.PhysicalSetCase;
            var ptsTag = ptsTabble == null ? null : ptsTabble.Item as Tabbles_decl.physicalTabbleSet.PtsTag;
            if (ptsTag != null)
            {
                Tabbles_decl.phTag tag = ptsTag.Item;
                // F# structural equality against the user's special tags. The checks run in order
                // and the first match wins, so a tag equal to several gets only the favorites
                // flag. Example: the favorites tag with gCollapsedFavorites true sets IsExpanded
                // to false.
                if (tag.Equals(uid.udFavoritesTag, LanguagePrimitives.GenericEqualityComparer))
                {
                    // TreeViewItem is a WPF control, so this assignment has to run on the thread
                    // that owns the item.
                    TreeItem.IsExpanded = !MiscAfterDb2.gCollapsedFavorites;
                }
                else if (tag.Equals(uid.udComputerTag, LanguagePrimitives.GenericEqualityComparer))
                {
                    TreeItem.IsExpanded = !MiscAfterDb2.gCollapsedComputer;
                }
                else if (tag.Equals(uid.udWorkspaceTag, LanguagePrimitives.GenericEqualityComparer))
                {
                    TreeItem.IsExpanded = !MiscAfterDb2.gCollapsedWorkspace;
                }
            }
            // Zero completes with unit, so binding it first starts the chain without doing any
            // work.
            FSharpAsync<Unit> expandStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay defers ExpandTabbleAsync's body until the chain reaches it, which is after the
            // IsExpanded assignments above.
            FSharpAsync<Unit> delayedExpand = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExpandTabbleAsync(allTabblesFreezato, maybeCancel, FilePanel, TraversalMode, uid, rest, path, Tabble, TreeItem));
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnComputation7(delayedExpand);
            // Runs expandStep, then, through ReturnComputation7, continues with delayedExpand.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitAsync4(expandStep, next));
        }
    }

    /// <summary>
    /// Async body that runs maybeCancel first and calls binder only if it succeeds; a failure or
    /// cancellation in maybeCancel stops the chain before binder.
    /// </summary>
    internal sealed class BindCancelAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> maybeCancel;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindCancelAsync(FSharpAsync<Unit> maybeCancel, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.maybeCancel = maybeCancel;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, maybeCancel, binder);
        }
    }

    internal sealed partial class ExpandStateCapture : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured state matching ExpandTabbleAsync's fields, for another expansion step built
        /// from the same values.
        /// </summary>
        public Tabbles_decl.suggestedTabblesComputationResult allTabblesFreezato;
        public FSharpAsync<Unit> maybeCancel;
        public TaggerLibCSharp.IFilePanelExplorer FilePanel;
        public Misc.ampiezzaOProfondità TraversalMode;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Triples of tabble path, optional parent tree item and labParentsForMoving, carried with
        /// the current tabble.
        /// </summary>
        public FSharpList<Tuple<FSharpList<Tabbles_decl.phTabble>, FSharpOption<TreeViewItem>, Tabbles_decl.labParentsForMoving>> rest;
        public FSharpList<Tabbles_decl.phTabble> path;
        public Tabbles_decl.phTabble Tabble;
        /// <summary>
        /// Tree item belonging to Tabble, kept so the step can act on it.
        /// </summary>
        public TreeViewItem TreeItem;
    }
}
