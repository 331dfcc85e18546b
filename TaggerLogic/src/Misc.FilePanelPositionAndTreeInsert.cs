using System;
using System.Windows;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// The members of Misc that only the main modules use and no file held, written from their
/// callers.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// Where the user last moved a file panel in its normal state (None until then); the next
    /// panels open there.
    /// </summary>
    public static FSharpOption<Point> gPosFp { get; set; } = null;

    /// <summary>
    /// Where a new item goes in a tree of tabbles: after the others, or at its place in the order.
    /// </summary>
    public sealed class whereToInsertNewTreeViewItem : FsStructural<whereToInsertNewTreeViewItem>
    {
        private whereToInsertNewTreeViewItem(int tag) : base(tag)
        {
        }

        public static whereToInsertNewTreeViewItem WtiInsertInTail { get; } = new whereToInsertNewTreeViewItem(0);
        public static whereToInsertNewTreeViewItem WtiInsertInRightPlace { get; } = new whereToInsertNewTreeViewItem(1);
    }
}
