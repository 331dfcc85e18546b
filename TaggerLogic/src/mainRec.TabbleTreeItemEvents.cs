/*
 * Builds the event wiring for nodes of a tabble tree view. It has adapters that add or remove a
 * delegate on a TreeViewItem's Collapsed, Loaded, DragEnter, DragLeave and Drop events, and
 * factories that turn curried F# callbacks into WPF RoutedEventHandler and DragEventHandler
 * delegates through small forwarder objects. It also has the handler bodies that do the work. Two
 * handlers keep the global collapsed flags in MiscAfterDb2 for the workspace, computer and
 * favorites tabbles in step with the tree: one sets a flag at once and the other clears it inside
 * an async computation. TriangleVisibilityUpdater and DragEnterHighlighter adjust a node's expand
 * triangle, the tree's scale and its border background, using the node, tabble, panel and tree
 * they captured when they were constructed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    /// <summary>
    /// Adapts a curried F# callback to the two-argument (sender, RoutedEventArgs) shape that a
    /// RoutedEventHandler delegate needs.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedForwarderOne
    {
        /// <summary>
        /// The curried function to call; it takes the sender first and then the event args.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedForwarderOne(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Its signature matches RoutedEventHandler, so a bound reference to this method can become
        /// that delegate.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call instead of building the partial
            // function for the sender first.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns an F# callback into a RoutedEventHandler by wrapping it in a fresh RoutedForwarderOne,
    /// so each call yields a distinct delegate.
    /// </summary>
    [Serializable]
    internal sealed class HandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal HandlerFactory2()
        {
        }

        /// <summary>
        /// Each call makes a new forwarder and delegate. A delegate removed later with -= must
        /// therefore be the same instance that was added, not a second result of this method.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedForwarderOne(callback).Invoke);
        }

        /// <summary>
        /// The factory holds no fields, so one shared instance serves every caller.
        /// </summary>
        internal static readonly HandlerFactory2 Instance = new HandlerFactory2();
    }

    /// <summary>
    /// Async body that clears the collapsed flag belonging to one of the three special tabbles. It
    /// is built lazily by Delay and runs only when the computation starts.
    /// </summary>
    [Serializable]
    internal sealed class CollapsedStateClearAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Tabble of the tree node whose event started this computation; it is compared against the
        /// user's workspace, computer and favorites tabbles.
        /// </summary>
        public phTabble TargetTabble;

        /// <summary>
        /// User data holding the three special tabbles used for the comparison.
        /// </summary>
        public userData uid;

        /// <summary>
        /// Event args of the triggering event, kept so the computation can mark them handled.
        /// </summary>
        public RoutedEventArgs RoutedArgs;

        [DebuggerNonUserCode]
        internal CollapsedStateClearAsync(phTabble ak, userData uid, RoutedEventArgs ea)
        {
            this.TargetTabble = ak;
            this.uid = uid;
            this.RoutedArgs = ea;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Marking the event handled stops it routing further, for example to parent
            // TreeViewItems. StartImmediate runs this synchronous prefix on the raising thread, so
            // the flag is set before the event moves on.
            RoutedArgs.Handled = true;
            phTabble a = uid.udWorkspaceTabble;
            // The checks run in a fixed order (workspace, then computer, then favorites) and only
            // the first match changes a flag. A tabble that equals none of the three leaves every
            // flag as it is.
            if (TargetTabble.Equals(a, LanguagePrimitives.GenericEqualityComparer))
            {
                MiscAfterDb2.gCollapsedWorkspace = false;
                // Zero is an already-finished async with no result, so the computation ends here
                // without waiting on anything.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            a = uid.udComputerTabble;
            if (TargetTabble.Equals(a, LanguagePrimitives.GenericEqualityComparer))
            {
                MiscAfterDb2.gCollapsedComputer = false;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            a = uid.udFavoritesTabble;
            // This branch is reached only when the tabble matched neither workspace nor computer;
            // if it is not favorites either, there is nothing to clear.
            if (!TargetTabble.Equals(a, LanguagePrimitives.GenericEqualityComparer))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            MiscAfterDb2.gCollapsedFavorites = false;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Event handler that starts the async flag-clearing computation for one tabble node.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemClickHandler
    {
        public phTabble TargetTabble;

        public userData uid;

        /// <summary>
        /// Handler with the RoutedEventHandler signature. Its sender is not used.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers building the body until the computation starts, so the event args
            // captured here are read inside it.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CollapsedStateClearAsync(TargetTabble, uid, ea));
            // StartImmediate begins on the current thread, which is what lets the body mark the
            // event handled in time. A null cancellation token means the default one is used. The
            // computation is first passed through Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }

        public ItemClickHandler(phTabble ak, userData uid)
        {
            this.TargetTabble = ak;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Attaches a delegate to the item's Collapsed event. ItemDeselectHandler removes it again.
    /// </summary>
    [Serializable]
    internal sealed class ItemSelectHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal ItemSelectHandler(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        /// <summary>
        /// Returns null, which is how F# Unit is represented at run time.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            TreeItem.Collapsed += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a delegate from the same item's Collapsed event. It has an effect only when given
    /// the very delegate instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class ItemDeselectHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal ItemDeselectHandler(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            TreeItem.Collapsed -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Forwarder of the same shape as RoutedForwarderOne, paired with SecondaryHandlerFactory.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedForwarderTwo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedForwarderTwo(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Signature matches RoutedEventHandler so this bound method can back the delegate.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Produces a RoutedEventHandler over a new RoutedForwarderTwo for each callback it receives.
    /// </summary>
    [Serializable]
    internal sealed class SecondaryHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal SecondaryHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedForwarderTwo(callback).Invoke);
        }

        /// <summary>
        /// Shared, field-free instance.
        /// </summary>
        internal static readonly SecondaryHandlerFactory Instance = new SecondaryHandlerFactory();
    }

    /// <summary>
    /// Synchronous counterpart of CollapsedStateClearAsync: it sets, rather than clears, the
    /// collapsed flag of the workspace, computer or favorites tabble.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemSecondaryHandler
    {
        public phTabble TargetTabble;

        public userData uid;

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Handled is set first, so even a tabble that matches none of the three still stops
            // the event from routing further.
            ea.Handled = true;
            // Same ordered checks as the async version; the first match sets its flag and returns,
            // and no match changes nothing.
            phTabble a = uid.udWorkspaceTabble;
            if (TargetTabble.Equals(a, LanguagePrimitives.GenericEqualityComparer))
            {
                MiscAfterDb2.gCollapsedWorkspace = true;
                return;
            }

            a = uid.udComputerTabble;
            if (TargetTabble.Equals(a, LanguagePrimitives.GenericEqualityComparer))
            {
                MiscAfterDb2.gCollapsedComputer = true;
                return;
            }

            a = uid.udFavoritesTabble;
            if (TargetTabble.Equals(a, LanguagePrimitives.GenericEqualityComparer))
            {
                MiscAfterDb2.gCollapsedFavorites = true;
                return;
            }
        }

        public ItemSecondaryHandler(phTabble ak, userData uid)
        {
            this.TargetTabble = ak;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Attaches a delegate to the item's Loaded event.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemLoadedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemLoadedAdder(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            TreeItem.Loaded += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a delegate from the item's Loaded event.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemLoadedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemLoadedRemover(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            TreeItem.Loaded -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Forwarder paired with RoutedHandlerFactoryThree, with the same two-argument adaptation as
    /// the other routed forwarders.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedForwarderThree
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedForwarderThree(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a RoutedEventHandler over a new RoutedForwarderThree.
    /// </summary>
    [Serializable]
    internal sealed class RoutedHandlerFactoryThree : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedHandlerFactoryThree()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedForwarderThree(callback).Invoke);
        }

        internal static readonly RoutedHandlerFactoryThree Instance = new RoutedHandlerFactoryThree();
    }

    /// <summary>
    /// Handler that sets the node's expand triangle from the suggested-children data and hides the
    /// arrow path when the pointer is not over the tree.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TriangleVisibilityUpdater
    {
        /// <summary>
        /// Suggestion result whose stcrChildrenOf2 is looked up for TargetTabble.
        /// </summary>
        public suggestedTabblesComputationResult sugg;

        public phTabble TargetTabble;

        /// <summary>
        /// Panel whose treeView's IsMouseOver decides whether the arrow stays visible.
        /// </summary>
        public IFilePanelExplorer FilePanel;

        public TreeViewItem TreeItem;

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // FindName looks up the "Expander" part in the item's applied template and returns
            // null if no part has that name. The cast requires a part that is found to be a
            // ToggleButton.
            ToggleButton toggleButton_qq23
                = (ToggleButton)TreeItem.Template.FindName("Expander", TreeItem);

            // The triangle is shown when the collection that Misc.itemDefault returns for
            // TargetTabble from stcrChildrenOf2 has any element. An empty HashSet is passed as
            // that call's last argument.
            Misc.tviSetVisibilityOfTriangle(TreeItem, Misc.itemDefault(sugg.stcrChildrenOf2, TargetTabble, new HashSet<phTabble>()).Any());

            // While the mouse is over the tree the arrow opacity is left untouched. Otherwise,
            // when the expander exists, its "ExpandPath" shape is made fully transparent.
            if (FilePanel.treeView.IsMouseOver)
            {

            }
            else if (toggleButton_qq23 != null)
            {
                ((Path)toggleButton_qq23.Template.FindName("ExpandPath", toggleButton_qq23)).Opacity = 0.0;
            }
        }

        public TriangleVisibilityUpdater(suggestedTabblesComputationResult sugg, phTabble ak, IFilePanelExplorer fp, TreeViewItem tvi)
        {
            this.sugg = sugg;
            this.TargetTabble = ak;
            this.FilePanel = fp;
            this.TreeItem = tvi;
        }
    }

    /// <summary>
    /// Attaches a delegate to the item's DragEnter event.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemDragEnterAdder : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemDragEnterAdder(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            TreeItem.DragEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a delegate from the item's DragEnter event.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemDragEnterRemover : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemDragEnterRemover(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            TreeItem.DragEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# drag callback to the (sender, DragEventArgs) shape of DragEventHandler.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DragForwarderOne
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback;

        public DragForwarderOne(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, DragEventArgs delegateArg1)
        {
            // Applies sender and drag args in one InvokeFast call.
            FSharpFunc<object, DragEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a DragEventHandler over a new DragForwarderOne for each callback.
    /// </summary>
    [Serializable]
    internal sealed class DragHandlerFactoryOne : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
    {
        [DebuggerNonUserCode]
        internal DragHandlerFactoryOne()
        {
        }

        public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            return new DragEventHandler(new DragForwarderOne(callback).Invoke);
        }

        internal static readonly DragHandlerFactoryOne Instance = new DragHandlerFactoryOne();
    }

    /// <summary>
    /// Predicate on akAndParent entries that is true for every entry whose Tabble is not
    /// TargetTabble, so filtering with it drops the entries for that tabble.
    /// </summary>
    [Serializable]
    internal sealed class ExcludesTabblePredicate : FSharpFunc<akAndParent, bool>
    {
        public phTabble TargetTabble;

        [DebuggerNonUserCode]
        internal ExcludesTabblePredicate(phTabble ak)
        {
            this.TargetTabble = ak;
        }

        public override bool Invoke(akAndParent akp)
        {
            phTabble apAk = akp.Tabble;
            // F# generic equality is used, so the result follows phTabble's own equality rather
            // than reference identity.
            return !apAk.Equals(TargetTabble, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// This holds what the drag handlers for one node need.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class TabbleDragContext
    {
        /// <summary>
        /// Tabble that the node represents.
        /// </summary>
        public phTabble TargetTabble;

        /// <summary>
        /// File panel explorer the drag handlers for this node work against.
        /// </summary>
        public IFilePanelExplorer FilePanel;

        public TreeViewItem TreeItem;

        /// <summary>
        /// Tree control that holds the node's scale transform and border.
        /// </summary>
        public ucTabbleTree TabbleTree;

        public TabbleDragContext(phTabble ak, IFilePanelExplorer fp, TreeViewItem tvi, ucTabbleTree kit)
        {
            this.TargetTabble = ak;
            this.FilePanel = fp;
            this.TreeItem = tvi;
            this.TabbleTree = kit;
        }
    }

    /// <summary>
    /// Attaches a delegate to the item's DragLeave event.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemDragLeaveAdder : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemDragLeaveAdder(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            TreeItem.DragLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a delegate from the item's DragLeave event.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemDragLeaveRemover : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemDragLeaveRemover(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            TreeItem.DragLeave -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Drag forwarder paired with DragHandlerFactoryTwo.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DragForwarderTwo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback;

        public DragForwarderTwo(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, DragEventArgs delegateArg1)
        {
            FSharpFunc<object, DragEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a DragEventHandler over a new DragForwarderTwo.
    /// </summary>
    [Serializable]
    internal sealed class DragHandlerFactoryTwo : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
    {
        [DebuggerNonUserCode]
        internal DragHandlerFactoryTwo()
        {
        }

        public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            return new DragEventHandler(new DragForwarderTwo(callback).Invoke);
        }

        internal static readonly DragHandlerFactoryTwo Instance = new DragHandlerFactoryTwo();
    }

    /// <summary>
    /// Drag handler that hides the drag hint window, drops this node as the stored item to open,
    /// and resets the tree's scale and border background.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DragEnterHighlighter
    {
        public IFilePanelExplorer FilePanel;

        public TreeViewItem TreeItem;

        public ucTabbleTree TabbleTree;

        /// <summary>
        /// The args are cast to RoutedEventArgs only to reach Handled, which stops the drag event
        /// from routing on to ancestor elements.
        /// </summary>
        internal void Invoke(object s, DragEventArgs ea)
        {
            ((RoutedEventArgs)ea).Handled = true;

            // An F# option of None is null at run time, so the null test means "no hint window
            // exists".
            FSharpOption<wnd_drag_explan> dragHint = FilePanel.wndDragTabbleExplan;
            if (dragHint != null)
            {
                (dragHint.Value as System.Windows.Window).Hide();
            }

            FSharpOption<TreeViewItem> itemToOpen = mainSplit2.timerOpenTvi.tvi;
            if (itemToOpen != null)
            {
                // The stored item is cleared only when it is this node, so a pending entry for
                // another node is kept.
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(itemToOpen.Value, TreeItem))
                {
                    mainSplit2.timerOpenTvi.tvi = null;
                }
            }

            // 0.15 seconds is how long the scale takes to return.
            Duration duration = new Duration(TimeSpan.FromSeconds(0.15));

            // With From, To and By all unset, a WPF DoubleAnimation runs from the current animated
            // value back to the property's base value, so it undoes an earlier scale animation
            // rather than setting a new size.
            var anim = new DoubleAnimation();
            anim.Duration = duration;

            // X and Y use the same animation object so both axes return in step.
            TabbleTree.renderTransformScale.BeginAnimation(ScaleTransform.ScaleXProperty, anim);
            TabbleTree.renderTransformScale.BeginAnimation(ScaleTransform.ScaleYProperty, anim);

            // Alpha 0 makes the brush fully transparent whatever its RGB values are, so the border
            // background effectively disappears.
            SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(0, 200, 200, 200));
            // Freezing makes the brush immutable, which lets WPF skip tracking it for changes.
            scb.Freeze();
            TabbleTree.border_item.Background = scb;
        }

        public DragEnterHighlighter(IFilePanelExplorer fp, TreeViewItem tvi, ucTabbleTree kit)
        {
            this.FilePanel = fp;
            this.TreeItem = tvi;
            this.TabbleTree = kit;
        }
    }

    /// <summary>
    /// Attaches a delegate to the item's Drop event.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemDropAdder : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemDropAdder(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            TreeItem.Drop += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a delegate from the item's Drop event; only the same delegate instance that was
    /// added is removed.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemDropRemover : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeViewItem TreeItem;

        [DebuggerNonUserCode]
        internal TreeItemDropRemover(TreeViewItem tvi)
        {
            this.TreeItem = tvi;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            TreeItem.Drop -= eventDelegate;
            return null;
        }
    }
}
