/*
 * Builds, as F# closure objects, the async steps that insert one tabble under each sidebar tree
 * view item found for it. BuildFrontierAsync asks treeItemsOfTabble for a list of (tree view item,
 * path) pairs. ForEachParentAsync then walks that list one pair at a time through
 * ProcessParentTviAsync. For each pair, disp runs first, then ExpandParentAndAddAsync shows the
 * parent's triangle, reads the shared all-tabbles snapshot through critSec, and hands one work
 * item to addOneAkToTreeSidebar. Each Bind* class stores a computation and its continuation for
 * AsyncPrimitives.Bind, so a step starts only after the one before it has completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    /// <summary>
    /// Wraps IEnumerator.MoveNext as an F# function value, so a non-generic enumerator can be
    /// advanced by F# helpers; the class holds no state, so the single shared instance serves every
    /// caller.
    /// </summary>
    [Serializable]
    internal sealed class MoveNextFunc : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal MoveNextFunc()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly MoveNextFunc MoveNextInstance = new MoveNextFunc();
    }

    /// <summary>
    /// Wraps the Current property of a non-generic enumerator as an F# function returning object;
    /// like MoveNextFunc it is stateless and used through one shared instance.
    /// </summary>
    [Serializable]
    internal sealed class CurrentFunc : FSharpFunc<IEnumerator, object>
    {
        [DebuggerNonUserCode]
        internal CurrentFunc()
        {
        }

        public override object Invoke(IEnumerator enumerator)
        {
            return enumerator.Current;
        }

        internal static readonly CurrentFunc CurrentInstance = new CurrentFunc();
    }

    /// <summary>
    /// Async body that completes its activation at once with the stored list, so MakeAsync over it
    /// gives a computation that yields an existing value without further work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnValueAsync : FSharpFunc<AsyncActivation<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> value;

        [DebuggerNonUserCode]
        internal ReturnValueAsync(FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>> ctxt)
        {
            return AsyncActivation<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Deferred step: the frontier is computed when this function is invoked with unit, not when it
    /// is constructed, so the tree is read at the point the surrounding async reaches this step.
    /// </summary>
    [Serializable]
    internal sealed class BuildFrontierAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>>
    {
        public phTabble akCheIlParentDeveAvere;

        /// <summary>
        /// Initial frontier handed to treeItemsOfTabble; the pairs it returns are the parent items
        /// that ForEachParentAsync later visits.
        /// </summary>
        public FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> startFrontier;

        [DebuggerNonUserCode]
        internal BuildFrontierAsync(phTabble akCheIlParentDeveAvere, FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> startFrontier)
        {
            this.akCheIlParentDeveAvere = akCheIlParentDeveAvere;
            this.startFrontier = startFrontier;
        }

        public override FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>> Invoke(Unit _arg23)
        {
            // treeItemsOfTabble is called with the target tag, the starting frontier and an empty accumulator;
            // its result list is returned as an already-completed async value, so no await happens
            // between computing the frontier and handing it on.
            FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> frontier = treeItemsOfTabble(akCheIlParentDeveAvere, startFrontier, FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>.Empty);
            return AsyncPrimitives.MakeAsync(new ReturnValueAsync(frontier));
        }
    }

    /// <summary>
    /// Runs computation to completion, then passes its unit result to binder and continues with the
    /// frontier list that binder's async yields; success and failure both flow through ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindFrontierAsync : FSharpFunc<AsyncActivation<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>> binder;

        [DebuggerNonUserCode]
        internal BindFrontierAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class AddOneAkContext : FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>>>
    {
        /// <summary>
        /// Captured user data, file panel and target tabble, carried inside this closure so that
        /// whichever async step invokes it has them without extra arguments.
        /// </summary>
        public userData uid;

        public wnd_file_panel FilePanel;

        public phTabble akCheIlParentDeveAvere;

        [DebuggerNonUserCode]
        internal AddOneAkContext(userData uid, wnd_file_panel fp, phTabble akCheIlParentDeveAvere)
        {
            this.uid = uid;
            this.FilePanel = fp;
            this.akCheIlParentDeveAvere = akCheIlParentDeveAvere;
        }
    }

    /// <summary>
    /// Returns the builder's Zero, an async that completes with unit and does nothing;
    /// ExpandParentAndAddAsync wraps it in Delay to form maybeCancel.
    /// </summary>
    [Serializable]
    internal sealed class EmptyUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly EmptyUnitAsync EmptyUnitInstance = new EmptyUnitAsync();
    }

    /// <summary>
    /// Reads the global snapshot of all tabbles with their parent and child relations, for use as
    /// the frozen view passed to the sidebar insertion.
    /// </summary>
    [Serializable]
    internal sealed class GetAllTabblesOrFail : FSharpFunc<Unit, suggestedTabblesComputationResult>
    {
        [DebuggerNonUserCode]
        internal GetAllTabblesOrFail()
        {
        }

        public override suggestedTabblesComputationResult Invoke(Unit unitVar0)
        {
            FSharpOption<suggestedTabblesComputationResult> fSharpOption = Misc.gAllTabblesWithTheirParentChildRels;
            // On the C# side a null FSharpOption is None, meaning the snapshot has not been
            // computed yet; in that case the result of fail2 with the message text is returned
            // instead of a value.
            if (fSharpOption != null)
            {
                return fSharpOption.Value;
            }
            return Tabbles_decl.fail2<suggestedTabblesComputationResult>("all tabbles and rels not computed vfmvgk3rr83de");
        }

        /// <summary>
        /// Stateless, so one shared instance is passed to critSec for every parent item.
        /// </summary>
        internal static readonly GetAllTabblesOrFail GetAllTabblesInstance = new GetAllTabblesOrFail();
    }

    /// <summary>
    /// Completes the activation successfully with unit, which F# represents as null when seen from
    /// C#.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitAsync ReturnUnitInstance = new ReturnUnitAsync();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and yields an already-completed unit async;
    /// binding it after addOneAkToTreeSidebar makes the composed step finish exactly when that
    /// call's async finishes.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitComputation()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg28)
        {
            return AsyncPrimitives.MakeAsync(ReturnUnitAsync.ReturnUnitInstance);
        }

        internal static readonly ReturnUnitComputation ReturnUnitComputationInstance = new ReturnUnitComputation();
    }

    /// <summary>
    /// Sequences two unit asyncs: computation runs first, then binder is called with its result and
    /// its async is run next.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that receives the all-tabbles snapshot read under critSec and runs the sidebar
    /// insertion for aksToProcess with it.
    /// </summary>
    [Serializable]
    internal sealed class AddAkToSidebarAndContinue : FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>>
    {
        public userData uid;

        public wnd_file_panel FilePanel;

        /// <summary>
        /// Each entry is a path (the tabble followed by the path to its parent), the parent tree
        /// view item if any, and the label parent used for moving; ExpandParentAndAddAsync builds a
        /// list of exactly one entry.
        /// </summary>
        public FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>, labParentsForMoving>> aksToProcess;

        public bool bringFirstTviIntoView;

        public FSharpAsync<Unit> maybeCancel;

        [DebuggerNonUserCode]
        internal AddAkToSidebarAndContinue(userData uid, wnd_file_panel fp, FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>, labParentsForMoving>> aksToProcess, bool bringFirstTviIntoView, FSharpAsync<Unit> maybeCancel)
        {
            this.uid = uid;
            this.FilePanel = fp;
            this.aksToProcess = aksToProcess;
            this.bringFirstTviIntoView = bringFirstTviIntoView;
            this.maybeCancel = maybeCancel;
        }

        public override FSharpAsync<Unit> Invoke(suggestedTabblesComputationResult allTabblesFreezato)
        {
            // The new item goes in its proper place among its siblings, and the AopAmpiezza case
            // is chosen; note that the argument order here differs from the field order of this
            // class.
            FSharpAsync<Unit> addComputation = mainRec.addOneAkToTreeSidebar(allTabblesFreezato, Misc.whereToInsertNewTreeViewItem.WtiInsertInRightPlace, bringFirstTviIntoView, maybeCancel, FilePanel, Misc.ampiezzaOProfondità.AopAmpiezza, aksToProcess, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = ReturnUnitComputation.ReturnUnitComputationInstance;
            return AsyncPrimitives.MakeAsync(new BindUnitAsync(addComputation, continuation));
        }
    }

    /// <summary>
    /// Runs the critSec read first and feeds the snapshot it yields into AddAkToSidebarAndContinue,
    /// so insertion never starts before the read has produced a value.
    /// </summary>
    [Serializable]
    internal sealed class BindSuggestedTabblesAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<suggestedTabblesComputationResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSuggestedTabblesAsync(FSharpAsync<suggestedTabblesComputationResult> computation, FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step run for one parent item once disp has completed: it prepares the single work item and
    /// starts the snapshot read and insertion.
    /// </summary>
    [Serializable]
    internal sealed class ExpandParentAndAddAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public Misc.bringIntoView bringIntoView2;

        public phTabble Tabble;

        public wnd_file_panel FilePanel;

        public phTag ltagParent;

        public TreeViewItem tviParent;

        /// <summary>
        /// Path leading to tviParent; Tabble is put in front of it to form the path of the new
        /// child item.
        /// </summary>
        public FSharpList<phTabble> pathFromRootToParent;

        [DebuggerNonUserCode]
        internal ExpandParentAndAddAsync(userData uid, Misc.bringIntoView bringIntoView2, phTabble ak, wnd_file_panel fp, phTag ltagParent, TreeViewItem tviParent, FSharpList<phTabble> pathFromRootToParent)
        {
            this.uid = uid;
            this.bringIntoView2 = bringIntoView2;
            this.Tabble = ak;
            this.FilePanel = fp;
            this.ltagParent = ltagParent;
            this.tviParent = tviParent;
            this.pathFromRootToParent = pathFromRootToParent;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg26)
        {
            // The parent is about to gain a child, so its expand triangle is made visible before
            // the insertion is queued.
            Misc.tviSetVisibilityOfTriangle(tviParent, true);
            labParentsForMoving lp = labParentsForMoving.NewLpSingleLab(ltagParent);
            // Example: with Tabble T and pathFromRootToParent [A; B], the only entry is ([T; A;
            // B], Some tviParent, LpSingleLab ltagParent).
            FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>, labParentsForMoving>> aksToProcess = FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>, labParentsForMoving>>.Cons(new Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>, labParentsForMoving>(FSharpList<phTabble>.Cons(Tabble, pathFromRootToParent), FSharpOption<TreeViewItem>.Some(tviParent), lp), FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<TreeViewItem>, labParentsForMoving>>.Empty);
            // Only the bringIntoView case whose Tag is 1 turns scrolling off; any other case, for
            // example Tag 0, gives true and asks for the first inserted item to be brought into
            // view.
            bool bringFirstTviIntoView = bringIntoView2.Tag != 1;
            // maybeCancel is a delayed Zero, so awaiting it just completes with unit.
            FSharpAsync<Unit> maybeCancel = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(EmptyUnitAsync.EmptyUnitInstance);
            // GetAllTabblesOrFail is passed to critSec as a function, so the snapshot is read when
            // critSec calls it, and a missing snapshot surfaces there through fail2.
            FSharpAsync<suggestedTabblesComputationResult> computation = Tabbles_decl.critSec(GetAllTabblesOrFail.GetAllTabblesInstance);
            FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>> binder = new AddAkToSidebarAndContinue(uid, FilePanel, aksToProcess, bringFirstTviIntoView, maybeCancel);
            return AsyncPrimitives.MakeAsync(new BindSuggestedTabblesAsync(computation, binder));
        }
    }

    [Serializable]
    internal sealed class BindDispAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindDispAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Loop body over parent items: unpacks one (tree view item, path) pair, awaits disp, and only
    /// then builds and runs ExpandParentAndAddAsync for that pair.
    /// </summary>
    [Serializable]
    internal sealed class ProcessParentTviAsync : FSharpFunc<Tuple<TreeViewItem, FSharpList<phTabble>>, FSharpAsync<Unit>>
    {
        public userData uid;

        public Misc.bringIntoView bringIntoView2;

        public phTabble Tabble;

        public wnd_file_panel FilePanel;

        public phTag ltagParent;

        [DebuggerNonUserCode]
        internal ProcessParentTviAsync(userData uid, Misc.bringIntoView bringIntoView2, phTabble ak, wnd_file_panel fp, phTag ltagParent)
        {
            this.uid = uid;
            this.bringIntoView2 = bringIntoView2;
            this.Tabble = ak;
            this.FilePanel = fp;
            this.ltagParent = ltagParent;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<TreeViewItem, FSharpList<phTabble>> _arg25)
        {
            TreeViewItem tviParent = _arg25.Item1;
            FSharpList<phTabble> pathFromRootToParent = _arg25.Item2;
            // A fresh disp computation is taken for every pair, and the tree view item is changed
            // only after it completes, so its effect is kept ahead of each UI change.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ExpandParentAndAddAsync(uid, bringIntoView2, Tabble, FilePanel, ltagParent, tviParent, pathFromRootToParent);
            return AsyncPrimitives.MakeAsync(new BindDispAsync(dispatch, binder));
        }
    }

    /// <summary>
    /// Takes the frontier list and runs ProcessParentTviAsync for each pair in list order; an empty
    /// list completes at once and adds nothing.
    /// </summary>
    [Serializable]
    internal sealed class ForEachParentAsync : FSharpFunc<FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>>, FSharpAsync<Unit>>
    {
        public userData uid;

        public Misc.bringIntoView bringIntoView2;

        public phTabble Tabble;

        public wnd_file_panel FilePanel;

        public phTag ltagParent;

        [DebuggerNonUserCode]
        internal ForEachParentAsync(userData uid, Misc.bringIntoView bringIntoView2, phTabble ak, wnd_file_panel fp, phTag ltagParent)
        {
            this.uid = uid;
            this.bringIntoView2 = bringIntoView2;
            this.Tabble = ak;
            this.FilePanel = fp;
            this.ltagParent = ltagParent;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<TreeViewItem, FSharpList<phTabble>>> tvisParentsOfAk)
        {
            // Iterations run one after another: with two parent items, the whole insertion under
            // the first item finishes before disp is awaited for the second.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For(tvisParentsOfAk, new ProcessParentTviAsync(uid, bringIntoView2, Tabble, FilePanel, ltagParent));
        }
    }
}
