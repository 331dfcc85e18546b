/*
 * Builds part of a context menu for a selected list of items as a chain of F# async steps. Each
 * step's Invoke adds to the menu the item that the previous step created. It then makes its own
 * item (rename, delete, properties, or an entry under mAdvanced) and enables or tags that item
 * from the selection. Finally it returns an async that binds an empty Zero to a Delay of the next
 * step's closure, so the next step runs only when that async is run. The steps pass the same
 * target menu, selection, file panel and user data forward through their constructors. The small
 * wrapper classes either hand back a stored computation or bind one computation to a continuation.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Tabbles_decl;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class mainSplit3
{
    internal sealed partial class MenuBuildClosure : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Runs when the delayed async reaches this step; the ordering of Add calls here decides
        /// where items appear inside mAdvanced.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The copy-path item is added before the new item is built; newItem itself is not
            // added here but is passed to DelayedPathMenu, which receives it unadded.
            mAdvanced.Items.Add(mCopyPathToClip);
            MenuItem newItem = new MenuItem();
            // True for exactly one element: for [a] the tail is the empty list, whose own
            // TailOrNull is null; for [] TailOrNull is already null; for [a; b] the tail's tail is
            // the non-null empty list.
            bool isSingle = Selection.TailOrNull != null && Selection.TailOrNull.TailOrNull == null;
            // Only a lone file entry gets a click action; a single URL or other kind, or any
            // multi-item or empty selection, falls to the else branch.
            if (isSingle && Selection.HeadOrDefault is ctInDbFormat.CtFile)
            {
                ctInDbFormat.CtFile ctFile = (ctInDbFormat.CtFile)Selection.HeadOrDefault;
                fileInDbFormat fileItem = ctFile.Item;
                // Subscribes a handler that opens the file info dialog for this panel and file
                // record; the attach and detach closures both target newItem, so the handler fires
                // on that item only.
                RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ShowDiskInfoClickAttacher(newItem), new ShowDiskInfoClickDetacher(newItem), MenuOpenHandlerFactory.Instance)
                    .AddHandler(new RoutedEventHandler(new FileInfoDialogOpener(FilePanel, fileItem).Invoke));
            }
            else
            {
                // The item is still handed on and shown, just greyed out, so the menu layout does
                // not change with the selection.
                newItem.IsEnabled = false;
            }
            // Zero finishes at once; binding it to part2 means the delayed next step runs only
            // when the returned async is started, not during this Invoke.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = DefaultAsyncBuilder.Zero();
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = DefaultAsyncBuilder.Delay(new DelayedPathMenu(mAdvanced, newItem));
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new ReturnComputation3(computation2);
            return AsyncPrimitives.MakeAsync(new AsyncBindContinuation(computation, part2));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the computation it was built with,
    /// letting a ready-made async serve as the second half of a bind.
    /// </summary>
    [Serializable]
    internal sealed class DelayedComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [DebuggerNonUserCode]
        internal DelayedComputation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// When activated, runs computation1 under the given context and continues with the async that
    /// part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class BindStep : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [DebuggerNonUserCode]
        internal BindStep(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class PropertiesMenuClosure : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// State handed on by ItemsMenuAsync: the same menu, selection, panel and user data, plus
        /// PropertiesItem, which that step created but did not add to the menu.
        /// </summary>
        public ItemsControl cmToplevel;
        public FSharpList<ctInDbFormat> Selection;
        public wnd_file_panel FilePanel;
        public userData uid;
        public MenuItem PropertiesItem;

        [DebuggerNonUserCode]
        internal PropertiesMenuClosure(ItemsControl cmToplevel, FSharpList<ctInDbFormat> cts, wnd_file_panel fp, userData uid, MenuItem m2)
        {
            this.cmToplevel = cmToplevel;
            this.Selection = cts;
            this.FilePanel = fp;
            this.uid = uid;
            this.PropertiesItem = m2;
        }
    }

    /// <summary>
    /// Same role as DelayedComputation: returns its stored async whatever unit it is given;
    /// ItemsMenuAsync uses it to resume with the properties step.
    /// </summary>
    [Serializable]
    internal sealed class ResumeComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [DebuggerNonUserCode]
        internal ResumeComputation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind used by ItemsMenuAsync: Zero first, then the continuation's async, under the caller's
    /// activation context.
    /// </summary>
    [Serializable]
    internal sealed class BindFirstStep : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [DebuggerNonUserCode]
        internal BindFirstStep(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Middle step of the chain: places the rename item, builds and adds the delete item, then
    /// builds the properties item for the next step.
    /// </summary>
    [Serializable]
    internal sealed class ItemsMenuAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public ItemsControl cmToplevel;
        public FSharpList<ctInDbFormat> Selection;
        public wnd_file_panel FilePanel;
        public userData uid;
        /// <summary>
        /// The rename item from DelayedMenuBody; it is added first in Invoke so it sits above
        /// delete.
        /// </summary>
        public MenuItem AnchorItem;

        [DebuggerNonUserCode]
        internal ItemsMenuAsync(ItemsControl cmToplevel, FSharpList<ctInDbFormat> cts, wnd_file_panel fp, userData uid, MenuItem m)
        {
            this.cmToplevel = cmToplevel;
            this.Selection = cts;
            this.FilePanel = fp;
            this.uid = uid;
            this.AnchorItem = m;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Adding the anchor before the delete item keeps rename, delete, properties in that
            // order.
            cmToplevel.Items.Add(AnchorItem);
            MenuItem newItem = new MenuItem();
            newItem.Header = sd(Resource1.delete);
            // InputGestureText only shows the key name beside the header; it does not bind the
            // key.
            newItem.InputGestureText = Key.Delete.ToString();
            // The command targets the whole selection, and the item is never disabled here, so
            // delete is offered for any selection size, including empty.
            newItem.Tag = new Misc.command3(FilePanel, Misc.command2.NewC2_special_delete_cts(Selection));
            // Click is wired through the add and remove closures on newItem, with the handler
            // built from the user data alone.
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AddMenuItemClick(newItem), new RemoveMenuItemClick(newItem), CallbackRoutedHandlerFactory.Instance)
                .AddHandler(new RoutedEventHandler(new DeleteHandler(uid).Invoke));
            cmToplevel.Items.Add(newItem);
            MenuItem newItem2 = new MenuItem();
            string text = sd(Resource1.properties);
            newItem2.Header = text;
            // Example: a single file gives true; a single URL, a single CtGen entry, two items, or
            // none give false.
            bool isSingle = Selection.TailOrNull != null && Selection.TailOrNull.TailOrNull == null;
            bool isEnabled = isSingle
                && !(Selection.HeadOrDefault is ctInDbFormat.CtUrl)
                && !(Selection.HeadOrDefault is ctInDbFormat.CtGen);
            newItem2.IsEnabled = isEnabled;
            if (isEnabled)
            {
                // Reached only when isEnabled is true, so the head is a single entry that is
                // neither CtUrl nor CtGen; the cast expects it to be a file.
                ctInDbFormat.CtFile ctFile2 = (ctInDbFormat.CtFile)Selection.HeadOrDefault;
                fileInDbFormat fileItem = ctFile2.Item;
                newItem2.Tag = new Misc.command3(FilePanel, Misc.command2.NewC2_show_properties_dialog(fileItem));
            }
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = DefaultAsyncBuilder.Zero();
            // newItem2 is passed on unadded; the properties step receives it together with the
            // shared state.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = DefaultAsyncBuilder.Delay(new PropertiesMenuClosure(cmToplevel, Selection, FilePanel, uid, newItem2));
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new ResumeComputation(computation2);
            return AsyncPrimitives.MakeAsync(new BindFirstStep(computation, part2));
        }
    }

    /// <summary>
    /// Returns its stored async for any unit argument; DelayedMenuBody uses it as the continuation
    /// leading to ItemsMenuAsync.
    /// </summary>
    [Serializable]
    internal sealed class FinishComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [DebuggerNonUserCode]
        internal FinishComputation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind used by DelayedMenuBody: the empty Zero, then the delayed ItemsMenuAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindSecondStep : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [DebuggerNonUserCode]
        internal BindSecondStep(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// First step shown in the chain: opens the section with a separator and builds the rename item
    /// that ItemsMenuAsync adds.
    /// </summary>
    [Serializable]
    internal sealed class DelayedMenuBody : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public ItemsControl cmToplevel;
        public FSharpList<ctInDbFormat> Selection;
        public wnd_file_panel FilePanel;
        public userData uid;

        [DebuggerNonUserCode]
        internal DelayedMenuBody(ItemsControl cmToplevel, FSharpList<ctInDbFormat> cts, wnd_file_panel fp, userData uid)
        {
            this.cmToplevel = cmToplevel;
            this.Selection = cts;
            this.FilePanel = fp;
            this.uid = uid;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The separator is the only thing this step adds directly; its own item goes to the
            // next step.
            cmToplevel.Items.Add(new Separator());
            MenuItem newItem = new MenuItem();
            string text = sd(Resource1.rename);
            newItem.Header = text;
            // Display text only, like the delete item's gesture text.
            newItem.InputGestureText = "F2";
            bool isSingle = Selection.TailOrNull != null && Selection.TailOrNull.TailOrNull == null;
            // Rename is enabled for exactly one item of any kind, unlike properties, which also
            // excludes URLs and CtGen entries.
            newItem.IsEnabled = isSingle;
            if (isSingle)
            {
                ctInDbFormat head = Selection.HeadOrDefault;
                // The command carries the head entry itself rather than a file record, so any kind
                // of single item can be renamed.
                newItem.Tag = new Misc.command3(FilePanel, Misc.command2.NewC2_special_rename_ct(head));
                // The handler is attached only in the single-item case; a disabled rename item
                // gets no Tag and no click handler.
                RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AddClickSubscriber(newItem), new RemoveClickSubscriber(newItem), RenameEventFactory.Instance)
                    .AddHandler(new RoutedEventHandler(new FileActionClickHandler4(uid).Invoke));
            }
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = DefaultAsyncBuilder.Zero();
            // The rename item travels to ItemsMenuAsync as its anchor, so it is added when the
            // delayed step runs.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = DefaultAsyncBuilder.Delay(new ItemsMenuAsync(cmToplevel, Selection, FilePanel, uid, newItem));
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new FinishComputation(computation2);
            return AsyncPrimitives.MakeAsync(new BindSecondStep(computation, part2));
        }
    }

    /// <summary>
    /// Returns the stored async for any unit argument; same contract as the other
    /// computation-holding wrappers.
    /// </summary>
    [Serializable]
    internal sealed class DelayedAsyncWrapper : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [DebuggerNonUserCode]
        internal DelayedAsyncWrapper(FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Binds computation1 to part2 under the given activation context, the same pattern as the
    /// other bind steps.
    /// </summary>
    [Serializable]
    internal sealed class AsyncStart : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncStart(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class FileMenuBuilder : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Carries the shared menu, selection, panel and user data, plus LeadingItem, an item
        /// handed in by whoever builds this closure.
        /// </summary>
        public ItemsControl cmToplevel;
        public FSharpList<ctInDbFormat> Selection;
        public wnd_file_panel FilePanel;
        public userData uid;
        public MenuItem LeadingItem;

        [DebuggerNonUserCode]
        internal FileMenuBuilder(ItemsControl cmToplevel, FSharpList<ctInDbFormat> cts, wnd_file_panel fp, userData uid, MenuItem m)
        {
            this.cmToplevel = cmToplevel;
            this.Selection = cts;
            this.FilePanel = fp;
            this.uid = uid;
            this.LeadingItem = m;
        }
    }
}
