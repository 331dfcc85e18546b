using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    /// <summary>
    /// A file that is gone leaves the history of the automatic tagging.
    /// </summary>
    internal static void uiRemovePopupAndHistoryForFile(fileInDbFormat fi)
    {
        ItemCollection items = gWndAppliedRules.lbRules.Items;
        for (int i = items.Count - 1; i >= 0; i--)
        {
            ucRuleListItem item = items[i] as ucRuleListItem;
            if (item != null && item.AppliedRule != null && item.AppliedRule.Value.argFi.Equals(fi))
            {
                items.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Runs one task of the tasks window: tagging or untagging a folder, moving a folder with its
    /// children, or taking the files of the shared folder into the database. Each of these takes
    /// the task off the window when it ends, also after an error. The other kinds have no
    /// workflow here: they are logged and taken off the window.
    /// </summary>
    public static FSharpAsync<Unit> processFolderCategorizationTask<a, b>(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, a dp, task ta, FSharpFunc<task, FSharpAsync<Unit>> removeTaskFromWnd, FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, userData uid)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        task.TaTagOrUntagThisFolderWithTheseLabelsRecursively tag = ta as task.TaTagOrUntagThisFolderWithTheseLabelsRecursively;
        if (tag != null)
        {
            return AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(new StartFileTagging(ta, removeTaskFromWnd, uid, tag.Item))));
        }
        task.TaMoveFolderAndChildren move = ta as task.TaMoveFolderAndChildren;
        if (move != null)
        {
            return AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(new MoveAllTasksStep(ta, removeTaskFromWnd, move.Item))));
        }
        task.TaResyncXmlCacheOfDb resync = ta as task.TaResyncXmlCacheOfDb;
        if (resync != null)
        {
            return AsyncPrimitives.MakeAsync(new TryResyncWorkflow(ta, removeTaskFromWnd, builder.Delay(new ResyncWithSharedFolder(ta, removeTaskFromWnd, resync.Item))));
        }
        myLog.logPrint("task not handled: " + Misc.stringOfTask(ta), null, false);
        return removeTaskFromWnd.Invoke(ta);
    }
}
