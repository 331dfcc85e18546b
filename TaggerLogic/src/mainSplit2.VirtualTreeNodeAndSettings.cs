using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;

/// <summary>
/// The functions over virtualTreeNode (a tree item or the tree itself) that mainRec uses to move
/// through the quick dialog's tree; no file held them.
/// </summary>
public static partial class mainSplit2
{
    /// <summary>
    /// The node an element of the tree stands for: an item, the tree itself, or None for anything
    /// else (such as the parent of the tree).
    /// </summary>
    public static FSharpOption<virtualTreeNode> createVirtualTreeNode(DependencyObject d)
    {
        if (d is TreeViewItem tvi)
        {
            return FSharpOption<virtualTreeNode>.Some(virtualTreeNode.NewVtnTvi(tvi));
        }
        if (d is TreeView tv)
        {
            return FSharpOption<virtualTreeNode>.Some(virtualTreeNode.NewVtnTv(tv));
        }
        return null;
    }

    public static DependencyObject vtnGetParent(virtualTreeNode vtn) =>
        vtn is virtualTreeNode.TreeViewItemNode item ? item.Item.Parent : ((virtualTreeNode.TreeViewNode)vtn).Item.Parent;

    public static ItemCollection vtnGetItems(virtualTreeNode vtn) =>
        vtn is virtualTreeNode.TreeViewItemNode item ? item.Item.Items : ((virtualTreeNode.TreeViewNode)vtn).Item.Items;

    /// <summary>
    /// The item of a node; the tree itself has none.
    /// </summary>
    public static TreeViewItem vtnExtractTvi(virtualTreeNode vtn) =>
        vtn is virtualTreeNode.TreeViewItemNode item ? item.Item : Tabbles_decl.fail2<TreeViewItem>("vtnExtractTvi: the tree itself");

    /// <summary>
    /// Whether the dialog that creates a tabble hides the file-name pattern that would make a rule
    /// (set from the saved settings).
    /// </summary>
    public static bool gHideFileNamePatternToCreateRule { get; set; } = false;

    /// <summary>
    /// A panel is never opened on nothing: with no tabble to show it shows the user's workspace.
    /// </summary>
    public static Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.activeTabbleAndData> seNecessarioAggiungiAskUsedODesktop(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.activeTabbleAndData> ats, Tabbles_decl.userData uid)
    {
        if (!ats.IsEmpty)
        {
            return ats;
        }
        Tabbles_decl.initTabbleElementData dat = new Tabbles_decl.initTabbleElementData("--unused-fi9kf4if4r", FSharpOption<string>.Some("--ws"), false, true, uid.udColorGeneric, false, FSharpOption<string>.Some(uid.udUserName), false, null);
        Tabbles_decl.active_tabble ws = new Tabbles_decl.active_tabble(uid.udWorkspaceTabble, Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none));
        return Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.activeTabbleAndData>.Cons(new Tabbles_decl.activeTabbleAndData(ws, dat), Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.activeTabbleAndData>.Empty);
    }

    /// <summary>
    /// What a new file panel does once it is on screen: it comes to the front.
    /// </summary>
    public static Microsoft.FSharp.Control.FSharpAsync<Unit> filePanelInitAfterShow(TaggerLibCSharp.wnd_file_panel fp) =>
        Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>.FromConverter(_ =>
        {
            fp.Activate();
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));

    /// <summary>
    /// True until the quick tag window has been placed once (centred in the work area); later it
    /// opens where the user left it.
    /// </summary>
    public static bool gQuickTagWindowNeverPlaced { get; set; } = true;
}
