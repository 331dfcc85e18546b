/*
 * Removes every entry for a given task from the tasks window's list, doing the work only after
 * Tabbles_decl.disp() has completed.
 */
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit1
{
    /// <summary>
    /// A task that ended leaves the tasks window.
    /// </summary>
    public static FSharpAsync<Unit> removeTaskFromWnd(Tabbles_decl.task ta)
    {
        FSharpAsyncBuilder b = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return b.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            ItemCollection items = Misc.gWndTasks.lb.Items;
            // Walking backwards keeps RemoveAt from shifting entries not yet visited, so
            // duplicates all go: with [x, ta, ta], index 2 then index 1 are removed.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                // Entries that are not ucTaskListItem, or have no Task, are skipped.
                ucTaskListItem item = items[i] as ucTaskListItem;
                if (item != null && item.Task != null && item.Task.Equals(ta))
                {
                    items.RemoveAt(i);
                }
            }
            return b.Zero();
        }));
    }
}
