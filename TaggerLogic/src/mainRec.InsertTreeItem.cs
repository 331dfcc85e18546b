/*
 * Builds the asynchronous steps that wire a new tabble item into a WPF TreeView and place it.
 * ConfigureTreeItem attaches loaded, drag, drop and mouse handlers to the new TreeViewItem and
 * makes the ucTabbleTree control its header. It then returns an async that first runs maybeCanc
 * and then InitItemAsync. InitItemAsync chooses how the item is inserted: beneath a given parent,
 * or at top level by one of two routes picked by the whereToInsert tag. The several Bind classes
 * share one shape, running a unit-returning async before a continuation that yields the
 * TreeViewItem, while TryInsertAsync and ExceptionHandler send insert failures to
 * AddItemToParentOnError.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class ChainedTreeItemAsync : FSharpFunc<AsyncActivation<TreeViewItem>, AsyncReturn>
    {
        /// <summary>
        /// Runs maybeCanc to completion first and only then calls binder with unit to get the async
        /// that yields the TreeViewItem; if maybeCanc faults or is cancelled, binder is never
        /// called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<TreeViewItem> ctxt)
        {
            return AsyncPrimitives.Bind<TreeViewItem, Unit>(ctxt, this.maybeCanc, this.binder);
        }
    }

    /// <summary>
    /// Predicate over tree items that holds when the header control's m_ak equals TabbleHandle. The
    /// argument must be a TreeViewItem whose Header is a ucTabbleTree; any other object makes a
    /// cast throw InvalidCastException, and a null Header gives a NullReferenceException on m_ak.
    /// </summary>
    [Serializable]
    internal sealed class TabbleMatchPredicate2 : FSharpFunc<object, bool>
    {
        public Tabbles_decl.phTabble TabbleHandle;

        [DebuggerNonUserCode]
        internal TabbleMatchPredicate2(Tabbles_decl.phTabble tabbleHandle)
        {
            this.TabbleHandle = tabbleHandle;
        }

        public override bool Invoke(object it)
        {
            TreeViewItem treeViewItem = (TreeViewItem)it;
            ucTabbleTree uctabbleTree = (ucTabbleTree)((HeaderedItemsControl)treeViewItem).Header;
            // F# generic equality is used, so handles of a type with structural equality match on
            // equal contents rather than only on the same reference.
            return uctabbleTree.m_ak.Equals(this.TabbleHandle, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Delays GetEnumerator on a non-generic IEnumerable until invoked; MoveNextFunc2 and
    /// CurrentFunc2 supply the step and read operations for the enumerator it returns.
    /// </summary>
    [Serializable]
    internal sealed class GetEnumeratorFunc : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable inputSequence;

        [DebuggerNonUserCode]
        internal GetEnumeratorFunc(IEnumerable inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        /// <summary>
        /// Each call asks the stored sequence for a new enumerator.
        /// </summary>
        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }

    [Serializable]
    internal sealed class MoveNextFunc2 : FSharpFunc<IEnumerator, bool>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly mainRec.MoveNextFunc2 MoveNextInstance = new mainRec.MoveNextFunc2();

        [DebuggerNonUserCode]
        internal MoveNextFunc2()
        {
        }

        /// <summary>
        /// Advances and reports whether an element is available; an empty collection returns false
        /// on the first call.
        /// </summary>
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    [Serializable]
    internal sealed class CurrentFunc2 : FSharpFunc<IEnumerator, object>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly mainRec.CurrentFunc2 CurrentInstance = new mainRec.CurrentFunc2();

        [DebuggerNonUserCode]
        internal CurrentFunc2()
        {
        }

        /// <summary>
        /// Returns the element at the current position as an untyped object; it is only meaningful
        /// after MoveNext has returned true.
        /// </summary>
        public override object Invoke(IEnumerator enumerator)
        {
            return enumerator.Current;
        }
    }

    /// <summary>
    /// Inserts Item among tviParent's children at posizCorretta and completes with unit. The index
    /// must lie between 0 and the current child count, so with three children 3 appends and 4 makes
    /// Insert throw.
    /// </summary>
    [Serializable]
    internal sealed class InsertItemAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TreeViewItem Item;

        public TreeViewItem tviParent;

        public int posizCorretta;

        [DebuggerNonUserCode]
        internal InsertItemAsync(TreeViewItem item, TreeViewItem tviParent, int posizCorretta)
        {
            this.Item = item;
            this.tviParent = tviParent;
            this.posizCorretta = posizCorretta;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            ((ItemsControl)this.tviParent).Items.Insert(this.posizCorretta, (object)this.Item);
            // The insert has already happened when Invoke runs, not when the returned async runs;
            // Zero merely completes with unit.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Recovery step for a failed insert. It returns Some for each exception it receives, so the
    /// exception counts as handled and the computation continues with the async from
    /// AddItemToParentOnError instead of faulting.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public TreeViewItem Item;

        public TreeViewItem tviParent;

        [DebuggerNonUserCode]
        internal ExceptionHandler(TreeViewItem item, TreeViewItem tviParent)
        {
            this.Item = item;
            this.tviParent = tviParent;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(mainRec.AddItemToParentOnError(this.Item, this.tviParent, x));
        }
    }

    /// <summary>
    /// Runs computation and, if it throws, passes the exception to an ExceptionHandler built from
    /// the same Item and tviParent, so the fallback acts on the item and parent the insert was
    /// working on.
    /// </summary>
    [Serializable]
    internal sealed class TryInsertAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public TreeViewItem Item;

        public TreeViewItem tviParent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryInsertAsync(TreeViewItem item, TreeViewItem tviParent, FSharpAsync<Unit> computation)
        {
            this.Item = item;
            this.tviParent = tviParent;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, new mainRec.ExceptionHandler(this.Item, this.tviParent));
        }
    }

    /// <summary>
    /// Completes the activation with Item at once, with no waiting.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<TreeViewItem>, AsyncReturn>
    {
        public TreeViewItem Item;

        [DebuggerNonUserCode]
        internal SuccessReturn(TreeViewItem item)
        {
            this.Item = item;
        }

        public override AsyncReturn Invoke(AsyncActivation<TreeViewItem> ctxt)
        {
            return AsyncActivation<TreeViewItem>.Success(ctxt, this.Item);
        }
    }

    /// <summary>
    /// Each call produces a new async that yields Item unchanged.
    /// </summary>
    [Serializable]
    internal sealed class MakeItemAsync : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        public TreeViewItem Item;

        [DebuggerNonUserCode]
        internal MakeItemAsync(TreeViewItem item)
        {
            this.Item = item;
        }

        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<TreeViewItem>(new mainRec.SuccessReturn(this.Item));
        }
    }

    /// <summary>
    /// Ignores its unit argument and hands back the async it was built with, so it can follow a
    /// unit step; the stored computation is not started here.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<TreeViewItem> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation2(FSharpAsync<TreeViewItem> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Sequences computation1 before part2: part2 is called only once computation1 has finished
    /// with unit, and its async supplies the final TreeViewItem. InitItemAsync uses it for the
    /// top-level branch that goes to InsertTopLevelAtEnd.
    /// </summary>
    [Serializable]
    internal sealed class BindSequence : FSharpFunc<AsyncActivation<TreeViewItem>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<TreeViewItem>> part2;

        [DebuggerNonUserCode]
        internal BindSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<TreeViewItem>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<TreeViewItem> ctxt)
        {
            return AsyncPrimitives.Bind<TreeViewItem, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed partial class InsertContinuation : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        /// <summary>
        /// State for inserting Item beneath tviParent; InitItemAsync builds this only when a parent
        /// was supplied, and passes the whereToInsert value along.
        /// </summary>
        public Tabbles_decl.phTabble TabbleHandle;

        public Misc.whereToInsertNewTreeViewItem whereToInsert;

        public TreeViewItem Item;

        public TreeViewItem tviParent;

        [DebuggerNonUserCode]
        internal InsertContinuation(Tabbles_decl.phTabble tabbleHandle, Misc.whereToInsertNewTreeViewItem whereToInsert, TreeViewItem item, TreeViewItem tviParent)
        {
            this.TabbleHandle = tabbleHandle;
            this.whereToInsert = whereToInsert;
            this.Item = item;
            this.tviParent = tviParent;
        }
    }

    /// <summary>
    /// Same bind as BindWrapper; InitItemAsync uses it in the parent branch, so maybeCanc finishes
    /// before the insert under the parent begins.
    /// </summary>
    [Serializable]
    internal sealed class BindContinuation : FSharpFunc<AsyncActivation<TreeViewItem>, AsyncReturn>
    {
        public FSharpAsync<Unit> maybeCanc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<TreeViewItem>> binder;

        [DebuggerNonUserCode]
        internal BindContinuation(FSharpAsync<Unit> maybeCanc, FSharpFunc<Unit, FSharpAsync<TreeViewItem>> binder)
        {
            this.maybeCanc = maybeCanc;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<TreeViewItem> ctxt)
        {
            return AsyncPrimitives.Bind<TreeViewItem, Unit>(ctxt, this.maybeCanc, this.binder);
        }
    }

    /// <summary>
    /// Chooses and starts the placement of the new item after ConfigureTreeItem has attached its
    /// handlers.
    /// </summary>
    [Serializable]
    internal sealed class InitItemAsync : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        public FSharpAsync<Unit> maybeCanc;

        public Tabbles_decl.phTabble TabbleHandle;

        public FSharpOption<TreeViewItem> parent;

        public Misc.whereToInsertNewTreeViewItem whereToInsert;

        public IFilePanelExplorer Explorer;

        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal InitItemAsync(FSharpAsync<Unit> maybeCanc, Tabbles_decl.phTabble tabbleHandle, FSharpOption<TreeViewItem> parent, Misc.whereToInsertNewTreeViewItem whereToInsert, IFilePanelExplorer explorer, TreeViewItem treeItem)
        {
            this.maybeCanc = maybeCanc;
            this.TabbleHandle = tabbleHandle;
            this.parent = parent;
            this.whereToInsert = whereToInsert;
            this.Explorer = explorer;
            this.TreeItem = treeItem;
        }

        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar)
        {
            // Holds the continuation for the chosen branch; every branch binds it after maybeCanc,
            // so maybeCanc completes before any insertion starts.
            FSharpFunc<Unit, FSharpAsync<TreeViewItem>> finder;

            // F# represents None as null, so a non-null option means a parent was given; the item
            // then goes beneath it and the two top-level branches below are skipped.
            if (this.parent != null)
            {
                TreeViewItem tviParent = this.parent.Value;
                finder = new mainRec.InsertContinuation(this.TabbleHandle, this.whereToInsert, this.TreeItem, tviParent);
                return AsyncPrimitives.MakeAsync<TreeViewItem>(new mainRec.BindContinuation(this.maybeCanc, finder));
            }

            // With no parent, tag 1 of whereToInsert selects InsertTopLevelInPlace, which also
            // receives TabbleHandle; any other tag falls through to InsertTopLevelAtEnd, which
            // gets only the explorer and item.
            if (this.whereToInsert.Tag == 1)
            {
                finder = new mainRec.InsertTopLevelInPlace(this.TabbleHandle, this.Explorer, this.TreeItem);
                return AsyncPrimitives.MakeAsync<TreeViewItem>(new mainRec.ChainedTreeItemAsync(this.maybeCanc, finder));
            }

            finder = new mainRec.InsertTopLevelAtEnd(this.Explorer, this.TreeItem);
            return AsyncPrimitives.MakeAsync<TreeViewItem>(new mainRec.BindSequence(this.maybeCanc, finder));
        }
    }

    /// <summary>
    /// Runs maybeCanc, then binder. ConfigureTreeItem uses it to await maybeCanc before
    /// InitItemAsync is invoked, and InitItemAsync then binds the same maybeCanc again before
    /// inserting, so that async is run twice.
    /// </summary>
    [Serializable]
    internal sealed class BindWrapper : FSharpFunc<AsyncActivation<TreeViewItem>, AsyncReturn>
    {
        public FSharpAsync<Unit> maybeCanc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<TreeViewItem>> binder;

        [DebuggerNonUserCode]
        internal BindWrapper(FSharpAsync<Unit> maybeCanc, FSharpFunc<Unit, FSharpAsync<TreeViewItem>> binder)
        {
            this.maybeCanc = maybeCanc;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<TreeViewItem> ctxt)
        {
            return AsyncPrimitives.Bind<TreeViewItem, Unit>(ctxt, this.maybeCanc, this.binder);
        }
    }

    /// <summary>
    /// Finishes setting up a new tree item (icon, drag and drop, mouse handlers, header) and then
    /// hands off to InitItemAsync for placement.
    /// </summary>
    [Serializable]
    internal sealed class ConfigureTreeItem : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        public Tabbles_decl.suggestedTabblesComputationResult sugg;

        public FSharpAsync<Unit> maybeCanc;

        public Tabbles_decl.initTabbleElementData InitData;

        public Tabbles_decl.phTabble TabbleHandle;

        public FSharpOption<TreeViewItem> parent;

        public Misc.whereToInsertNewTreeViewItem whereToInsert;

        public Tabbles_decl.userData uid;

        public IFilePanelExplorer Explorer;

        public FrameworkElement ball;

        public TreeViewItem TreeItem;

        public ucTabbleTree ControlKit;

        [DebuggerNonUserCode]
        internal ConfigureTreeItem(Tabbles_decl.suggestedTabblesComputationResult sugg, FSharpAsync<Unit> maybeCanc, Tabbles_decl.initTabbleElementData initData, Tabbles_decl.phTabble tabbleHandle, FSharpOption<TreeViewItem> parent, Misc.whereToInsertNewTreeViewItem whereToInsert, Tabbles_decl.userData uid, IFilePanelExplorer explorer, FrameworkElement ball, TreeViewItem treeItem, ucTabbleTree controlKit)
        {
            this.sugg = sugg;
            this.maybeCanc = maybeCanc;
            this.InitData = initData;
            this.TabbleHandle = tabbleHandle;
            this.parent = parent;
            this.whereToInsert = whereToInsert;
            this.uid = uid;
            this.Explorer = explorer;
            this.ball = ball;
            this.TreeItem = treeItem;
            this.ControlKit = controlKit;
        }

        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar0)
        {
            // Every handler is attached here, before InitItemAsync places the item, so the Loaded
            // handler is already registered when the item joins the tree.
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new mainRec.TreeItemLoadedAdder(this.TreeItem), new mainRec.TreeItemLoadedRemover(this.TreeItem), mainRec.RoutedHandlerFactoryThree.Instance)
                .AddHandler(new RoutedEventHandler(new mainRec.TriangleVisibilityUpdater(this.sugg, this.TabbleHandle, this.Explorer, this.TreeItem).Invoke));
            this.ball.VerticalAlignment = VerticalAlignment.Center;
            // The ball element becomes the icon border's only child; a WPF element may have one
            // visual parent, so ball must not already be attached elsewhere or the assignment
            // throws.
            this.ControlKit.border_icon.Child = this.ball;
            // AllowDrop must be true for the DragEnter, DragLeave and Drop handlers below to
            // receive drag events on this item.
            this.TreeItem.AllowDrop = true;
            RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new mainRec.TreeItemDragEnterAdder(this.TreeItem), new mainRec.TreeItemDragEnterRemover(this.TreeItem), mainRec.DragHandlerFactoryOne.Instance)
                .AddHandler(new DragEventHandler(new mainRec.TabbleDragContext(this.TabbleHandle, this.Explorer, this.TreeItem, this.ControlKit).Invoke));
            RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new mainRec.TreeItemDragLeaveAdder(this.TreeItem), new mainRec.TreeItemDragLeaveRemover(this.TreeItem), mainRec.DragHandlerFactoryTwo.Instance)
                .AddHandler(new DragEventHandler(new mainRec.DragEnterHighlighter(this.Explorer, this.TreeItem, this.ControlKit).Invoke));
            RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new mainRec.TreeItemDropAdder(this.TreeItem), new mainRec.TreeItemDropRemover(this.TreeItem), mainRec.DragEventHandlerFactory.Instance)
                .AddHandler(new DragEventHandler(new mainRec.TreeItemDropHandler(this.TabbleHandle, this.uid, this.Explorer, this.ControlKit).Invoke));
            // Right-click is hooked on the tunnelling preview event of ControlKit, so this handler
            // runs before handlers on elements inside the header control.
            RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new mainRec.AddPreviewRightClickHandler(this.ControlKit), new mainRec.RemovePreviewRightClickHandler(this.ControlKit), mainRec.MouseButtonHandlerFactory.HandlerFactoryInstance)
                .AddHandler(new MouseButtonEventHandler(new mainRec.TreeItemContextMenuHandler(this.InitData, this.TabbleHandle, this.parent, this.uid, this.Explorer, this.TreeItem, this.ControlKit).Invoke));
            Border borderItem = this.ControlKit.border_item;
            // Left button down is caught only on border_item, not on the whole tree item, so
            // clicks elsewhere in the row skip this handler.
            RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new mainRec.AddLeftButtonDownHandler(borderItem), new mainRec.RemoveLeftButtonDownHandler(borderItem), mainRec.MouseButtonHandlerFactory2.Instance)
                .AddHandler(new MouseButtonEventHandler(new mainRec.TreeItemLeftClickHandler(this.Explorer, this.TreeItem, this.ControlKit).Invoke));
            ((HeaderedItemsControl)this.TreeItem).Header = (object)this.ControlKit;
            // The header is set before placement begins; TabbleMatchPredicate2 relies on Header
            // being a ucTabbleTree to recognise the item by its handle.
            FSharpFunc<Unit, FSharpAsync<TreeViewItem>> binder = new mainRec.InitItemAsync(this.maybeCanc, this.TabbleHandle, this.parent, this.whereToInsert, this.Explorer, this.TreeItem);
            return AsyncPrimitives.MakeAsync<TreeViewItem>(new mainRec.BindWrapper(this.maybeCanc, binder));
        }
    }

    /// <summary>
    /// Same shape as ReturnComputation2: returns the stored async as it is, leaving its execution
    /// to whatever binds it.
    /// </summary>
    [Serializable]
    internal sealed class DelayedReturn : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<TreeViewItem> computation2;

        [DebuggerNonUserCode]
        internal DelayedReturn(FSharpAsync<TreeViewItem> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }
}
