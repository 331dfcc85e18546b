/*
 * Builds part of a tabble context menu as a chain of F# async steps, where each class is a closure
 * over the menu host, the selected entries and callbacks. UnlinkMenuBuilder adds the unlink and
 * remove-from-parent items, then binds its optional work to a delayed ExpandMenuBuilder. That
 * builder adds the expand-children item and delays FolderMenuBuilder, which adds the folder item
 * and delays SharingMenuBuilder. Each next builder sits inside Delay and starts only after the
 * previous computation completes, so menu items appear in the order the builders run, and the same
 * host ItemsControl is passed down the chain. The Continuation and Bind classes only return a
 * stored computation or bind one computation to the next.
 */
using System;
using System.Windows.Controls;
using TaggerLibCSharp;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using FileMenuFiller = Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_file_panel, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>;

public static partial class mainSplit3
{
    internal sealed partial class FolderMenuBuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Appends a separator and the folder item, prepares the folder submenu work, and then
        /// sequences it before the delayed sharing builder, so sharing items are added only after
        /// the folder step finishes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            ItemsHost.Items.Add(new Separator());

            MenuItem mil_folder = new MenuItem();

            mil_folder.Header = sd(Resource1.folderMenu);
            ItemsHost.Items.Add(mil_folder);

            FSharpAsync<Unit> computation1;
            // True only for a one-element list: for [a] the tail is the empty list, which is
            // non-null but has a null tail. For [] the first test fails, and for [a; b] the tail
            // of the tail is the empty list, so the second test fails.
            if ((akas.TailOrNull != null) && (akas.TailOrNull.TailOrNull == null)) {
                var item = akas.HeadOrDefault;
                // An F# option of None is null at runtime, so this branch means no file panel is
                // available and the folder submenu cannot be filled.
                if (FilePanel == null) {
                    mil_folder.IsEnabled = false;
                    computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else if (item.Tabble is phTabble.PhysicalSetCase pts && pts.Item.Tag == physicalTabbleSet.Tags.PtsFolder) {
                    // The cast is valid because the tag was just checked to be PtsFolder.
                    var folder = ((physicalTabbleSet.PtsFolder)pts.Item).Item;
                    // Wraps the folder's path and machine name as a single file-kind entry, tagged
                    // with the user's organization, so the file context menu filler can treat it
                    // like a selected file.
                    var ct = ctInDbFormat.NewCtFile(new fileInDbFormat(folder.lfPath, folder.lfMachineName, uid.udOrganization, true));
                    // Applies FolderMenuEvent.Instance to the shared filler cell, the folder item
                    // as host, the one-entry list, the panel and the user data, which yields the
                    // work that fills the folder submenu.
                    var fillMenu = FSharpFunc<FSharpRef<FSharpOption<FileMenuFiller>>, ItemsControl>.InvokeFast(
                        FolderMenuEvent.Instance,
                        mainRec.gFillFileContextMenu,
                        (ItemsControl)mil_folder,
                        FSharpList<ctInDbFormat>.Cons(ct, FSharpList<ctInDbFormat>.Empty),
                        FilePanel.Value,
                        uid);
                    // Runs the fill work and then completes with unit, so the sharing step below
                    // waits for it.
                    computation1 = AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(fillMenu, AsyncUnitWithSuccess.Instance));
                }
                else {
                    mil_folder.IsEnabled = false;
                    computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
            else {
                // With zero or several entries the folder item is left enabled but gets no submenu
                // content.
                computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay keeps SharingMenuBuilder from running now; its Invoke is called only when the
            // sequence reaches it.
            var computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SharingMenuBuilder(uid, ItemsHost, akas, FilePanel, cleanupCode, close_dialog_if_open, ists_non_neg));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputation2(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync(computation1, part2));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns the stored computation;
    /// ExpandMenuBuilder uses it to hand over the delayed folder step.
    /// </summary>
    [Serializable]
    internal sealed class FolderMenuContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FolderMenuContinuation(FSharpAsync<Unit> computation2) => this.computation2 = computation2;
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) => computation2;
    }

    /// <summary>
    /// Binds computation1 to part2 inside the async machinery, so part2 runs only when computation1
    /// succeeds.
    /// </summary>
    [Serializable]
    internal sealed class FolderMenuBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FolderMenuBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }

    /// <summary>
    /// Closure for the expand-children step; it holds everything the later folder and sharing steps
    /// need, because it forwards these values to FolderMenuBuilder.
    /// </summary>
    [Serializable]
    internal sealed class ExpandMenuBuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public ItemsControl cm;
        public FSharpList<Misc.AkaEntry> akas;
        public Misc.tabble_menu_kind MenuKind;
        public FSharpOption<wnd_file_panel> mfp2;
        public FSharpFunc<Unit, Unit> cleanupCode;
        public FSharpFunc<Unit, Unit> close_dialog_if_open;
        public FSharpList<Misc.AkaEntry> ists_non_neg;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpandMenuBuilder(userData uid, ItemsControl cm, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind MenuKind, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg)
        {
            this.uid = uid;
            this.cm = cm;
            this.akas = akas;
            this.MenuKind = MenuKind;
            this.mfp2 = mfp2;
            this.cleanupCode = cleanupCode;
            this.close_dialog_if_open = close_dialog_if_open;
            this.ists_non_neg = ists_non_neg;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            cm.Items.Add(new Separator());

            MenuItem mil_expandChildren = new MenuItem();

            mil_expandChildren.Header = sd(Resource1.expandChildren);
            cm.Items.Add(mil_expandChildren);

            FSharpAsync<Unit> computation1;
            // Quick-dialog and selected-set menus have no tree node to expand, so the item is
            // shown disabled there.
            switch (MenuKind) {
                case Misc.tabble_menu_kind.Tkm_quick_dialog _:
                case Misc.tabble_menu_kind._Tkm_selected_sytador _:
                    mil_expandChildren.IsEnabled = false;
                    computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
                default:
                    // Every other kind is taken to be a click on a tree tabble; the cast throws
                    // InvalidCastException for any kind that is not Tkm_clickedTabbleInTree.
                    var t = (Misc.tabble_menu_kind.Tkm_clickedTabbleInTree)MenuKind;
                    var item = t.item.Item2;
                    // The item is enabled only while the clicked node is expanded.
                    mil_expandChildren.IsEnabled = item.IsExpanded;

                    // The click handler captures cleanupCode and the node, so it acts on this node
                    // even after the menu is rebuilt.
                    mil_expandChildren.AddHandler(
                        MenuItem.ClickEvent, new RoutedEventHandler(
                            new TreeExpandClickHandler(cleanupCode, item).Invoke));
                    // No async work is needed here because the handler is wired synchronously.
                    computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
            }
            // The folder step is delayed so that its items come after this one.
            var computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FolderMenuBuilder(uid, cm, akas, mfp2, cleanupCode, close_dialog_if_open, ists_non_neg));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new FolderMenuContinuation(computation2);
            // Binds the (empty) expand step to the folder step; the folder step runs once the
            // expand step has completed.
            return AsyncPrimitives.MakeAsync<Unit>(new FolderMenuBind(computation1, part2));
        }
    }

    /// <summary>
    /// Continuation that returns the stored computation; UnlinkMenuBuilder uses it to hand over the
    /// delayed expand step.
    /// </summary>
    [Serializable]
    internal sealed class ExpandMenuContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpandMenuContinuation(FSharpAsync<Unit> computation2) => this.computation2 = computation2;
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) => computation2;
    }

    /// <summary>
    /// Binds the unlink step's work to the expand-step continuation, so expand items are added only
    /// after that work completes.
    /// </summary>
    [Serializable]
    internal sealed class ExpandMenuBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpandMenuBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }

    /// <summary>
    /// First step of this chain: it adds the host item, the unlink item and the remove-from-parent
    /// item, then passes control to ExpandMenuBuilder.
    /// </summary>
    [Serializable]
    internal sealed class UnlinkMenuBuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public ItemsControl cm;
        public FSharpList<Misc.AkaEntry> akas;
        public Misc.tabble_menu_kind tkm;
        public FSharpOption<wnd_file_panel> mfp2;
        public FSharpFunc<Unit, Unit> cleanupCode;
        public FSharpFunc<Unit, Unit> close_dialog_if_open;
        public FSharpList<Misc.AkaEntry> ists_non_neg;
        /// <summary>
        /// A menu item created by the caller; it is added before all other items of this step.
        /// </summary>
        public MenuItem MenuItemHost;

        [System.Diagnostics.DebuggerNonUserCode]
        internal UnlinkMenuBuilder(userData uid, ItemsControl cm, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpList<Misc.AkaEntry> ists_non_neg, MenuItem MenuItemHost)
        {
            this.uid = uid;
            this.cm = cm;
            this.akas = akas;
            this.tkm = tkm;
            this.mfp2 = mfp2;
            this.cleanupCode = cleanupCode;
            this.close_dialog_if_open = close_dialog_if_open;
            this.ists_non_neg = ists_non_neg;
            this.MenuItemHost = MenuItemHost;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {

            cm.Items.Add(MenuItemHost);
            MenuItem mil_unlink = new MenuItem();
            string L__1;

            // The label depends on the one selected entry's target. A file-panel URL, a generic
            // object, a directory and a plain file each get their own text. With zero or several
            // entries, or with another target, the plain file label is used.
            if ((akas.TailOrNull != null) && (akas.TailOrNull.TailOrNull == null)) {
                var x8x = akas.HeadOrDefault.CanvasTarget;
                if (x8x.Tag == what_canvas_to_put_tabble_into.Tags.Wctpti_file_panel) {
                    var ct = ((what_canvas_to_put_tabble_into.Wctpti_file_panel)x8x).Item;
                    if (ct is ctInDbFormat.CtUrl) {
                        L__1 = sd(Resource1.unlink_this_ta_url_3);
                    }
                    else if (ct is ctInDbFormat.CtGen) {
                        L__1 = sd(Resource1.remove_tabble_from_this_object2);
                    }
                    else if (((ctInDbFormat.CtFile)ct).Item.fiIsDir) {
                        // Reached only for a CtFile, because CtUrl and CtGen were handled above;
                        // otherwise the cast throws.
                        L__1 = sd(Resource1.unlink_this_ta_dir_3);
                    }
                    else {
                        L__1 = sd(Resource1.unlink_this_ta_4);
                    }
                }
                else {
                    L__1 = sd(Resource1.unlink_this_ta_4);
                }
            }
            else {
                L__1 = sd(Resource1.unlink_this_ta_4);
            }
            var expr__16 = L__1;

            bool L__3;

            // Unlink is enabled only for exactly one entry whose target is the file panel or the
            // tabbles menu and whose tabble is a physical tag set; every other case disables it.
            if ((akas.TailOrNull != null) && (akas.TailOrNull.TailOrNull == null)) {
                var x9x = akas.HeadOrDefault;
                switch (x9x.CanvasTarget.Tag) {
                    case what_canvas_to_put_tabble_into.Tags.Wctpti_file_panel:
                    case what_canvas_to_put_tabble_into.Tags.WctTabblesMenu:

                        if (x9x.Tabble is phTabble.PhysicalSetCase pts && pts.Item.Tag == physicalTabbleSet.Tags.PtsTag) {
                            L__3 = true;
                        }
                        else {
                            L__3 = false;
                        }

                        break;
                    default:
                        L__3 = false;

                        break;
                }
            }
            else {
                L__3 = false;
            }
            var expr__21 = L__3;

            mil_unlink.Header = expr__16;
            mil_unlink.IsEnabled = expr__21;
            // The handler is attached even when the item is disabled; WPF does not raise Click for
            // a disabled MenuItem.
            mil_unlink.AddHandler(
                MenuItem.ClickEvent, new RoutedEventHandler(
                    new TabbleMenuClickStarter(uid, akas, tkm, mfp2, cleanupCode).Invoke));
            cm.Items.Add(mil_unlink);

            // Added to the menu before its header and state are set, so that BuildUnlinkItems can
            // fill it in place.
            var mil_removeFromParentSic = new MenuItem();
            cm.Items.Add(mil_removeFromParentSic);

            FSharpAsync<Unit> computation1;
            // Quick-dialog and selected-set menus have no parent to remove from, so the item gets
            // a fixed label and is disabled.
            switch (tkm) {
                case Misc.tabble_menu_kind._Tkm_selected_sytador _:
                case Misc.tabble_menu_kind.Tkm_quick_dialog _:
                    mil_removeFromParentSic.Header = sd(Resource1.removeTabbleFromParentSic2);
                    mil_removeFromParentSic.IsEnabled = false;
                    computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    break;
                default:
                    // For tree clicks BuildUnlinkItems gets the item to fill, and the returned
                    // async becomes this step's work, which the expand step then waits for.
                    computation1 = mainSplit3.BuildUnlinkItems(uid, akas, tkm, cleanupCode, mil_removeFromParentSic, null);
                    break;
            }

            // The expand step is delayed so that it runs only after computation1 completes.
            var computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExpandMenuBuilder(uid, cm, akas, tkm, mfp2, cleanupCode, close_dialog_if_open, ists_non_neg));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ExpandMenuContinuation(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new ExpandMenuBind(computation1, part2));
        }
    }

    /// <summary>
    /// Continuation that ignores its input and returns the stored computation, like the other
    /// Continuation classes.
    /// </summary>
    [Serializable]
    internal sealed class UnlinkMenuContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal UnlinkMenuContinuation(FSharpAsync<Unit> computation2) => this.computation2 = computation2;
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) => computation2;
    }

    /// <summary>
    /// Binds computation1 to part2 through AsyncPrimitives.Bind, so part2 starts only after
    /// computation1 succeeds.
    /// </summary>
    [Serializable]
    internal sealed class UnlinkMenuBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal UnlinkMenuBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
}
