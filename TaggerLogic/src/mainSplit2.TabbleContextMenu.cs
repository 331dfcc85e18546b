/*
 * Adds one entry per tabble to a WPF context menu, written as F# closure objects that the F# async
 * machinery runs. ContextMenuInitializer holds the shared state: the menu host, container target,
 * file panel, user data, the curried menu-filling function and ct info. SeparatorInsertion
 * receives the tabble's icon element, may add a Separator, and then delays a ContextMenuBuilder.
 * ContextMenuBuilder creates the MenuItem and calls the filling function to populate its submenu.
 * AsyncSequence, AsyncBindContinuation and AsyncBindElement chain these steps with
 * AsyncPrimitives.Bind, EmptyAsyncFactory ends a chain with a completed unit result, and the small
 * predicate classes test which physical case a phTabble is.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using Tg = Tabbles_decl;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using TaggerLibCSharp;

public static partial class mainSplit2
{
    /// <summary>
    /// Event handler that shows an informational popup in the one-click-tagging colour; its two
    /// resource strings pass through Tg.sd, and the sender and event arguments are ignored.
    /// </summary>
    internal static class PopupClickHandler
    {
        internal static void Invoke(object s, EventArgs ea)
        {
            popup.showPopupNoLists(Tg.sd(Resource1.infoShort), Tg.sd(Resource1.wndWizard2BottomPopUp), Tg.popupKind.PkNormal, Misc.popupColor.PopupColorOneClickTagging);
        }
    }

    [Serializable]
    internal sealed partial class FilePanelHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// File panel captured when this closure object is built.
        /// </summary>
        public wnd_file_panel FilePanel;

        internal FilePanelHolder(wnd_file_panel filePanel)
        {
            this.FilePanel = filePanel;
        }
    }

    [Serializable]
    internal sealed class PtsTagFilter : FSharpFunc<Tg.phTabble, bool>
    {
        internal PtsTagFilter()
        {
        }

        /// <summary>
        /// True only for a physical-set tabble whose set is the PtsTag case; every other phTabble
        /// case, and any other set case, gives false.
        /// </summary>
        public override bool Invoke(Tg.phTabble ak)
        {
            Tg.phTabble.PhysicalSetCase pts = ak as Tg.phTabble.PhysicalSetCase;
            return pts != null && pts.Item.Tag == Tg.physicalTabbleSet.Tags.PtsTag;
        }

        /// <summary>
        /// Shared stateless instance, so callers need not allocate a new predicate on each use.
        /// </summary>
        internal static readonly PtsTagFilter Instance = new PtsTagFilter();
    }

    [Serializable]
    internal sealed class PtsFolderFilter : FSharpFunc<Tg.phTabble, bool>
    {
        internal PtsFolderFilter()
        {
        }

        /// <summary>
        /// True only for a physical-set tabble whose set is the PtsFolder case; every other case
        /// gives false.
        /// </summary>
        public override bool Invoke(Tg.phTabble ak)
        {
            Tg.phTabble.PhysicalSetCase pts = ak as Tg.phTabble.PhysicalSetCase;
            return pts != null && pts.Item.Tag == Tg.physicalTabbleSet.Tags.PtsFolder;
        }

        internal static readonly PtsFolderFilter Instance = new PtsFolderFilter();
    }

    [Serializable]
    internal sealed class NoActionAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal NoActionAsyncFunc()
        {
        }

        /// <summary>
        /// Ignores its unit argument and returns Misc.noActionA(), supplying an action that does
        /// nothing where an async callback is required.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAsyncFunc NoActionAsyncInstance = new NoActionAsyncFunc();
    }

    [Serializable]
    internal sealed class TabbleWorkspaceFilter : FSharpFunc<Tg.phTabble, bool>
    {
        public Tg.userData uid;

        internal TabbleWorkspaceFilter(Tg.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Keeps every tabble that is not a physical set and rejects folders. A tag set is kept
        /// only when its tag equals the user's workspace, favorites or computer tag, and any other
        /// set case passes. Example: a PtsTag holding an ordinary user tag matches none of the
        /// three and gives false.
        /// </summary>
        public override bool Invoke(Tg.phTabble tabble)
        {
            Tg.phTabble.PhysicalSetCase pts = tabble as Tg.phTabble.PhysicalSetCase;
            if (pts == null)
            {
                return true;
            }
            switch (pts.Item.Tag)
            {
                case Tg.physicalTabbleSet.Tags.PtsTag:
                    Tg.phTag tag = ((Tg.physicalTabbleSet.PtsTag)pts.Item).Item;
                    // The generic equality comparer gives F# structural equality, so the tags are
                    // compared by value rather than by reference.
                    return tag.Equals(uid.udWorkspaceTag, LanguagePrimitives.GenericEqualityComparer)
                        || tag.Equals(uid.udFavoritesTag, LanguagePrimitives.GenericEqualityComparer)
                        || tag.Equals(uid.udComputerTag, LanguagePrimitives.GenericEqualityComparer);
                case Tg.physicalTabbleSet.Tags.PtsFolder:
                    return false;
                default:
                    return true;
            }
        }
    }

    [Serializable]
    internal sealed class NoActionAsyncFunc2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal NoActionAsyncFunc2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAsyncFunc2 NoActionAsyncInstance2 = new NoActionAsyncFunc2();
    }

    [Serializable]
    internal sealed class UnitIdentity : FSharpFunc<Unit, Unit>
    {
        internal UnitIdentity()
        {
        }

        /// <summary>
        /// Null is the runtime form of F#'s unit value, so this simply passes unit back.
        /// </summary>
        public override Unit Invoke(Unit a)
        {
            return null;
        }

        internal static readonly UnitIdentity UnitIdentityInstance = new UnitIdentity();
    }

    [Serializable]
    internal sealed class AsyncSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncSuccessReturn()
        {
        }

        /// <summary>
        /// Completes the activation at once with unit and does no work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly AsyncSuccessReturn AsyncSuccessInstance = new AsyncSuccessReturn();
    }

    [Serializable]
    internal sealed class EmptyAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsyncFactory()
        {
        }

        /// <summary>
        /// Builds a new async from the success continuation on each call; ContextMenuBuilder binds
        /// to it as the final step after the menu fill.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessReturn.AsyncSuccessInstance);
        }

        internal static readonly EmptyAsyncFactory EmptyAsyncInstance = new EmptyAsyncFactory();
    }

    [Serializable]
    internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation and feeds its unit result to binder, which returns the next async, all
        /// within the same activation context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    //mi - menu item
    [Serializable]
    internal sealed class ContextMenuBuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ItemsControl MenuItems;

        /// <summary>
        /// Container whose tabbles menu the new AkaEntry is placed into.
        /// </summary>
        public Tg.ctInDbFormat ContainerTarget;

        public wnd_file_panel FilePanel;

        public Tg.userData uid;

        public FSharpFunc<Tg.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2;

        public Tg.logicalTabbleWithInitDataAndWhoAssignedIt Tabble;

        public FrameworkElement ball;

        internal ContextMenuBuilder(ItemsControl menuItems, Tg.ctInDbFormat containerTarget, wnd_file_panel filePanel, Tg.userData uid, FSharpFunc<Tg.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2, Tg.logicalTabbleWithInitDataAndWhoAssignedIt tabble, FrameworkElement ball)
        {
            this.MenuItems = menuItems;
            this.ContainerTarget = containerTarget;
            this.FilePanel = filePanel;
            this.uid = uid;
            this.fillTabbleContextMenu2 = fillTabbleContextMenu2;
            this.Tabble = tabble;
            this.ball = ball;
        }

        /// <summary>
        /// Adds the MenuItem with its header and icon as soon as this runs; only filling its
        /// submenu is deferred to the returned async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            MenuItem new_TMi = new MenuItem();
            int ign = MenuItems.Items.Add((object)new_TMi);
            // Uses the file-name form of the name, which applies when the tabble is a folder.
            string akName = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_fileName, Tabble.ltiaLt);
            new_TMi.Header = new TextBlock
            {
                Text = akName
            };
            new_TMi.Icon = ball;
            // Builds a single AkaEntry for the tabble with its init data, targeted at
            // ContainerTarget's tabbles menu, with origin AkpOther and false as the last argument.
            Misc.AkaEntry ak2 = new Misc.AkaEntry(Tabble.ltiaLt, Tg.what_canvas_to_put_tabble_into.NewWctTabblesMenu(ContainerTarget), Misc.ListItemOrigin.AkpOther, Tabble.ltiaDat, false);

            // InvokeFast applies the first five curried arguments in one call: uid, the new item
            // as the host, a one-element entry list, the selected-tabbles kind and
            // Some(FilePanel). The function it returns is then applied to UnitIdentity as the
            // sixth argument, yielding the fill computation.
            FSharpAsync<Unit> fill = FSharpFunc<Tg.userData, ItemsControl>.InvokeFast(fillTabbleContextMenu2, uid, (ItemsControl)new_TMi, FSharpList<Misc.AkaEntry>.Cons(ak2, FSharpList<Misc.AkaEntry>.Empty), Misc.tabble_menu_kind.Tkm_selected_tabbles, FSharpOption<wnd_file_panel>.Some(FilePanel)).Invoke(UnitIdentity.UnitIdentityInstance);
            // Binding fill to EmptyAsyncFactory makes the returned async finish with unit only
            // after the fill has completed.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation(fill, EmptyAsyncFactory.EmptyAsyncInstance));
        }
    }

    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Returns the stored async whatever unit it receives, so a prebuilt computation can
            // serve as a bind continuation.
            return computation2;
        }
    }

    [Serializable]
    internal sealed class AsyncSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Runs computation1 first and then the async that part2 returns, so the two steps run
        /// strictly in order.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class SeparatorInsertion : FSharpFunc<FrameworkElement, FSharpAsync<Unit>>
    {
        public ItemsControl MenuItems;

        public Tg.ctInDbFormat ContainerTarget;

        public wnd_file_panel FilePanel;

        public Tg.userData uid;

        public FSharpFunc<Tg.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2;

        public Tg.ctInfo ctinfo;

        public Tg.logicalTabbleWithInitDataAndWhoAssignedIt Tabble;

        internal SeparatorInsertion(ItemsControl menuItems, Tg.ctInDbFormat containerTarget, wnd_file_panel filePanel, Tg.userData uid, FSharpFunc<Tg.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2, Tg.ctInfo ctinfo, Tg.logicalTabbleWithInitDataAndWhoAssignedIt tabble)
        {
            this.MenuItems = menuItems;
            this.ContainerTarget = containerTarget;
            this.FilePanel = filePanel;
            this.uid = uid;
            this.fillTabbleContextMenu2 = fillTabbleContextMenu2;
            this.ctinfo = ctinfo;
            this.Tabble = tabble;
        }

        /// <summary>
        /// The Separator is added synchronously, before the item, and only when the tabble is a
        /// file-extension where-clause and ctinfo lists more than one tag. Example: with ctiTags of
        /// length 2 a separator precedes the item, while with length 1 none is added.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FrameworkElement ball)
        {
            Tg.phTabble.PhysicalWhereCase ptw = Tabble.ltiaLt as Tg.phTabble.PhysicalWhereCase;
            if (ptw != null && ptw.Item.Tag == Tg.physicalTabbleWhere.Tags.PtwExtensionIs && ctinfo.ctiTags.Length > 1)
            {
                int ign = MenuItems.Items.Add((object)new Separator());
            }
            // Zero completes immediately; it only serves as the first half of the sequence built
            // below.
            FSharpAsync<Unit> sep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            // Delay creates the ContextMenuBuilder's work only when the async runs, so the
            // MenuItem is added after any separator.
            FSharpAsync<Unit> addItem = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ContextMenuBuilder(MenuItems, ContainerTarget, FilePanel, uid, fillTabbleContextMenu2, Tabble, ball));
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequence(sep, new ReturnComputation(addItem)));
        }
    }

    [Serializable]
    internal sealed class AsyncBindElement : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FrameworkElement> computation;

        public FSharpFunc<FrameworkElement, FSharpAsync<Unit>> binder;

        internal AsyncBindElement(FSharpAsync<FrameworkElement> computation, FSharpFunc<FrameworkElement, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs a computation that yields a FrameworkElement and passes that element to binder,
        /// such as a SeparatorInsertion whose Invoke takes it as ball.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FrameworkElement>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ContextMenuInitializer : FSharpFunc<Tg.logicalTabbleWithInitDataAndWhoAssignedIt, FSharpAsync<Unit>>
    {
        /// <summary>
        /// ItemsControl that receives the separators and the per-tabble menu items.
        /// </summary>
        public ItemsControl ItemsHost;

        public Tg.ctInDbFormat ContainerTarget;

        public wnd_file_panel FilePanel;

        public Tg.userData uid;

        /// <summary>
        /// Curried filler taking user data, the host ItemsControl, the entries, the menu kind, an
        /// optional file panel and a unit callback, and giving the async that fills the menu.
        /// </summary>
        public FSharpFunc<Tg.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2;

        /// <summary>
        /// The length of ctiTags in this value decides whether an extension tabble gets a
        /// separator.
        /// </summary>
        public Tg.ctInfo ctinfo;

        /// <summary>
        /// Stores the same values that SeparatorInsertion takes, apart from the tabble, which comes
        /// later as the function argument.
        /// </summary>
        internal ContextMenuInitializer(ItemsControl itemsHost, Tg.ctInDbFormat containerTarget, wnd_file_panel filePanel, Tg.userData uid, FSharpFunc<Tg.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2, Tg.ctInfo ctinfo)
        {
            this.ItemsHost = itemsHost;
            this.ContainerTarget = containerTarget;
            this.FilePanel = filePanel;
            this.uid = uid;
            this.fillTabbleContextMenu2 = fillTabbleContextMenu2;
            this.ctinfo = ctinfo;
        }
    }
}
