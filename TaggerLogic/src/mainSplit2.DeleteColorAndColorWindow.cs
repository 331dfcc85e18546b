/*
 * Models a two-case tree node (a TreeView or a TreeViewItem) with structural equality, hashing and
 * printing, and builds the async chain behind a colour-management window. OpenColorWindowStep
 * creates the window, runs ManageColorsStarter through progressBar.computeInBg, and then
 * ColorWindowSetup wires the new, edit and delete buttons and shows the window modally. The delete
 * button starts ComputeColorStep, which reads the selected colour's category and fetches its usage
 * in the background. DeleteColorContinuation then either refuses with a message or deletes the
 * colour and continues with a follow-up step. The AsyncBind* classes each run one computation and
 * pass its result to the next step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainSplit2
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class virtualTreeNode : IEquatable<virtualTreeNode>, IStructuralEquatable
    {
        /// <summary>
        /// The constructor is internal, so cases can only be created inside the assembly, normally
        /// through NewVtnTvi and NewVtnTv.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        internal virtualTreeNode()
        {
        }
        /// <summary>
        /// Union case 0: wraps the item in a TreeViewItemNode, whose readonly field keeps the
        /// reference for equality and hashing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static virtualTreeNode NewVtnTvi(TreeViewItem item)
        {
            return new TreeViewItemNode(item);
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public bool IsVtnTvi
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return ((object)this) is TreeViewItemNode;
            }
        }

        /// <summary>
        /// Union case 1: wraps a whole TreeView in a TreeViewNode.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static virtualTreeNode NewVtnTv(TreeView item)
        {
            return new TreeViewNode(item);
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

        [System.Diagnostics.DebuggerNonUserCode()]
        public bool IsVtnTv
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return ((object)this) is TreeViewNode;
            }
        }

        /// <summary>
        /// Gives 1 for a TreeViewNode and 0 for anything else, matching the case indices on the two
        /// factory methods; Equals compares these values before comparing items.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return ((object)this) is TreeViewNode ? (1) : (0);
            }
        }
        /// <summary>
        /// The DebuggerDisplay attribute on the class calls this to render the node with the F#
        /// structured "%+0.8A" format.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode()]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<virtualTreeNode, string>>(new PrintfFormat<FSharpFunc<virtualTreeNode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<virtualTreeNode, string>>(new PrintfFormat<FSharpFunc<virtualTreeNode, string>, Unit, string, string, virtualTreeNode>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Mixes the case number into the hash so that the two cases differ even when their items
        /// hash alike; the same comparer is applied to the wrapped control.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this == null) return 0;
            int num = 0;
            if (this is TreeViewItemNode)
            {
                TreeViewItemNode itemNode = (TreeViewItemNode)this;
                num = 0;
                // With num = 0 the shift term is (0 << 6) + (0 >> 2) = 0, so the result is the
                // item hash plus the fixed constant.
                num = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TreeViewItem>(comp, (itemNode.item)) + ((num << 6) + (num >> 2)) + unchecked((int)0x9E3779B9);
                return num;
            }
            TreeViewNode treeNode = (TreeViewNode)this;
            num = 1;
            // With num = 1 the shift term is (1 << 6) + (1 >> 2) = 64 + 0 = 64, so a TreeViewNode
            // hashes 64 higher than a TreeViewItemNode with the same item hash.
            num = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TreeView>(comp, (treeNode.item)) + ((num << 6) + (num >> 2)) + unchecked((int)0x9E3779B9);
            return num;
        }

        /// <summary>
        /// Hashes with F#'s generic equality comparer through the comparer overload above.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A non-virtualTreeNode gives false. Otherwise the tags must match first, and because
        /// &amp;&amp; stops on a mismatch, the casts of other only run when other is the same case
        /// as this.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null) return obj == null; else if (!(obj is virtualTreeNode)) return false; else {
                virtualTreeNode other = (virtualTreeNode)obj;
                return ((this is TreeViewNode ? (1) : (0)) == (other is TreeViewNode ? (1) : (0))) && ((this is TreeViewItemNode) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((TreeViewItemNode)this).item, ((TreeViewItemNode)other).item) : LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((TreeViewNode)this).item, ((TreeViewNode)other).item));
            }
        }
        /// <summary>
        /// Same tag-then-item comparison as the comparer overload, but it compares items with F# ER
        /// equality; a null argument gives false.
        /// </summary>
        public bool Equals(virtualTreeNode obj) {
            if (this == null) return obj == null; else if (obj == null) return false; else return ((this is TreeViewNode ? (1) : (0)) == (obj is TreeViewNode ? (1) : (0))) && ((this is TreeViewItemNode) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((TreeViewItemNode)this).item, ((TreeViewItemNode)obj).item) : LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((TreeViewNode)this).item, ((TreeViewNode)obj).item));
        }

        /// <summary>
        /// Any object that is not a virtualTreeNode, including null, gives false; otherwise the
        /// typed Equals decides.
        /// </summary>
        public sealed override bool Equals(object obj)
            {
            return obj is virtualTreeNode && ((IEquatable<virtualTreeNode>)this).Equals((virtualTreeNode)obj);
            }
        [Serializable]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(TreeViewItemNodeDebugView))]
        public partial class TreeViewItemNode : virtualTreeNode
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly TreeViewItem item;
            [System.Diagnostics.DebuggerNonUserCode()]
            internal TreeViewItemNode(TreeViewItem item)
            {
                this.item = item;
            }

        }
    }

    /// <summary>
    /// Lets MakeAsync run computation and then hand its unit result to binder within the same async
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Decides what a delete request does, given the category id cat and the usage triple computed
    /// in the background.
    /// </summary>
    [Serializable]
    internal sealed class DeleteColorContinuation : FSharpFunc<Tuple<int, bool, bool>, FSharpAsync<Unit>>
    {
        public userData uid;

        public wnd_manage_colors ColorWindow;

        public int cat;

        [DebuggerNonUserCode]
        internal DeleteColorContinuation(userData uid, wnd_manage_colors colorWindow, int cat)
        {
            this.uid = uid;
            this.ColorWindow = colorWindow;
            this.cat = cat;
        }

        /// <summary>
        /// The checks run in a fixed order: count, then system flag, then usage. For example (1,
        /// false, true) stops at the first message and never deletes. (3, true, false) stops at the
        /// system message. (3, false, true) asks Yes/No, and (3, false, false) deletes at once.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<int, bool, bool> usage)
        {
            var isSystemColor = usage.Item2;
            var isUsed = usage.Item3;
            var colorCount = usage.Item1;
            MessageBoxResult result;
            FSharpAsync<Unit> deletion;
            FSharpFunc<Unit, FSharpAsync<Unit>> binder;
            // A count of one or less ends the workflow after an OK-only message, with Zero as a
            // do-nothing async.
            if (colorCount <= 1)
            {
                result = TaggerLibCSharp.MessageBox.Show(sd(Resource1.youcannot), sd(Resource1.infoLong), ColorWindow, MessageBoxButton.OK, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                if (isSystemColor)
                {
                    result = TaggerLibCSharp.MessageBox.Show(sd(Resource1.system_color), sd(Resource1.infoLong), ColorWindow, MessageBoxButton.OK, false);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    // A colour still in use is only deleted after the user answers Yes; No returns
                    // an empty async.
                    if (isUsed)
                    {
                        result = TaggerLibCSharp.MessageBox.Show(sd(Resource1.theremust2), sd(Resource1.error), ColorWindow, MessageBoxButton.YesNo, false);
                        if (result == MessageBoxResult.Yes)
                        {
                            // Deletion and the follow-up are built here but only run when the
                            // returned async is awaited by the caller's bind.
                            deletion = dbFunctionsWithTransactions.deleteColorAndReplaceWithGenericColor(cat);
                            binder = new ColorResetWorkflow(uid, ColorWindow);
                            return AsyncPrimitives.MakeAsync(new UnitBindAsync(deletion, binder));
                        }
                        else
                        {
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                    }
                    else
                    {
                        // An unused colour is deleted without a prompt, followed by
                        // ColorResetFollowUp instead of ColorResetWorkflow.
                        deletion = dbFunctionsWithTransactions.deleteColorAndReplaceWithGenericColor(cat);
                        binder = new ColorResetFollowUp(uid, ColorWindow);
                        return AsyncPrimitives.MakeAsync(new AsyncBindUnit(deletion, binder));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the usage computation and passes its (count, system flag, used flag) triple to
    /// DeleteColorContinuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<int, bool, bool>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<int, bool, bool>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindResult(FSharpAsync<Tuple<int, bool, bool>> computation, FSharpFunc<Tuple<int, bool, bool>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Tuple<int, bool, bool>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delete button's workflow. It is run through Delay, so the listbox selection is
    /// read when the workflow starts, not when it is built.
    /// </summary>
    [Serializable]
    internal sealed class ComputeColorStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public wnd_manage_colors ColorWindow;

        [DebuggerNonUserCode]
        internal ComputeColorStep(userData uid, wnd_manage_colors colorWindow)
        {
            this.uid = uid;
            this.ColorWindow = colorWindow;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var selectedItem = ((Selector)ColorWindow.lb).SelectedItem;
            // With nothing selected, the workflow ends without any message or database call.
            if (selectedItem == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Assumes every listbox item is a cat_combo_item_color; any other item type would make
            // this cast throw.
            var cat = ((cat_combo_item_color)selectedItem).cat;
            // Usage is computed through progressBar.computeInBg, and the triple it yields feeds
            // DeleteColorContinuation via AsyncBindResult.
            var computation = progressBar.computeInBg<Tuple<int, bool, bool>>(null, null, new CategoryUsageDelay(uid, cat));
            FSharpFunc<Tuple<int, bool, bool>, FSharpAsync<Unit>> binder = new DeleteColorContinuation(uid, ColorWindow, cat);
            return AsyncPrimitives.MakeAsync(new AsyncBindResult(computation, binder));
        }
    }

    /// <summary>
    /// Holds the user data and window for the delete button's Click handler.
    /// </summary>
    [SpecialName]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StartAsyncHandler
    {
        public userData uid;

        public wnd_manage_colors ColorWindow;

        public StartAsyncHandler(userData uid, wnd_manage_colors colorWindow)
        {
            this.uid = uid;
            this.ColorWindow = colorWindow;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ComputeColorStep(uid, ColorWindow));
            // StartImmediate begins on the calling thread, the UI thread for a Click, so the
            // selection read in ComputeColorStep happens there. Exceptions go through
            // Misc.catchAsyncExcAndShowCrashExceptCanceled, and the null argument means no
            // explicit cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Second step after OpenColorWindowStep: runs once the background starter has finished.
    /// </summary>
    [Serializable]
    internal sealed class ColorWindowSetup : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Window owner;

        public userData uid;

        public wnd_manage_colors ColorWindow;

        [DebuggerNonUserCode]
        internal ColorWindowSetup(Window owner, userData uid, wnd_manage_colors colorWindow)
        {
            this.owner = owner;
            this.uid = uid;
            this.ColorWindow = colorWindow;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Handlers must be attached before ShowDialog, which blocks until the window closes.
            var button = ColorWindow.btn_new;
            button.Click += new RoutedEventHandler(new CreateColorClickHandler(owner, uid, ColorWindow).Invoke);
            button = ColorWindow.btn_edit;
            button.Click += new RoutedEventHandler(new ManageColorsClickHandler(owner, uid, ColorWindow).Invoke);
            button = ColorWindow.btn_delete;
            button.Click += new RoutedEventHandler(new StartAsyncHandler(uid, ColorWindow).Invoke);
            // Both outcomes of the dialog result end the workflow the same way, with an empty
            // async.
            var dialogResult = ColorWindow.ShowDialog();
            if (Misc.nullableIsTrue(dialogResult))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Binds the background starter's unit result to ColorWindowSetup in OpenColorWindowStep.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindVoid : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindVoid(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry step: each call builds a fresh window, so handlers from an earlier run are never
    /// attached twice.
    /// </summary>
    [Serializable]
    internal sealed class OpenColorWindowStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Window owner;

        public userData uid;

        [DebuggerNonUserCode]
        internal OpenColorWindowStep(Window owner, userData uid)
        {
            this.owner = owner;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var w2 = new wnd_manage_colors();
            // The owner is set before any background work, so the window is already owned when it
            // is shown later.
            Misc.setOwnerSafe(w2, owner);
            // ManageColorsStarter runs through progressBar.computeInBg with the new window, and
            // ColorWindowSetup only runs after it completes.
            var computation = progressBar.computeInBg<Unit>(null, null, new ManageColorsStarter(uid, w2));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ColorWindowSetup(owner, uid, w2);
            return AsyncPrimitives.MakeAsync(new AsyncBindVoid(computation, binder));
        }
    }
}
