using System;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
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
    /// Runs one task of the tasks window, each kind by its own workflow: tagging or untagging a
    /// folder, moving a folder with its children, taking the files of the shared folder into the
    /// database, creating tags in batch, creating tags from folder names, importing an exported
    /// database, applying the rules to a folder. Each takes the task off the window when it ends,
    /// also after an error. A cancel asked for an earlier task is cleared first, so it stops
    /// nothing here. The kinds that nothing queues and that have no workflow in the build (the
    /// migrations, the resync of files) are logged and taken off.
    /// </summary>
    public static FSharpAsync<Unit> processFolderCategorizationTask<a, b>(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, a dp, task ta, FSharpFunc<task, FSharpAsync<Unit>> removeTaskFromWnd, FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, userData uid)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        FSharpFunc<Unit, FSharpAsync<Unit>> rebuild = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
        FSharpAsync<Unit> work;
        if (ta is task.TaTagOrUntagThisFolderWithTheseLabelsRecursively tag)
        {
            work = AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(new StartFileTagging(ta, removeTaskFromWnd, uid, tag.Item))));
        }
        else if (ta is task.TaMoveFolderAndChildren move)
        {
            work = AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(new MoveAllTasksStep(ta, removeTaskFromWnd, move.Item))));
        }
        else if (ta is task.TaResyncXmlCacheOfDb resync)
        {
            work = AsyncPrimitives.MakeAsync(new TryResyncWorkflow(ta, removeTaskFromWnd, builder.Delay(new ResyncWithSharedFolder(ta, removeTaskFromWnd, resync.Item))));
        }
        else if (ta is task.TaCreateTagsInBatch batch)
        {
            work = AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => ImportTagsWorkflow(rebuild, ta, removeTaskFromWnd, uid, uid, batch.Item)))));
        }
        else if (ta is task.TaCreateTagsWithFolderNamesAndThenTag folders)
        {
            work = AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(new CreateTagsForFolders(rebuild, ta, removeTaskFromWnd, uid, uid, folders.Item))));
        }
        else if (ta is task.TaImportOldDb import)
        {
            work = AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(new ImportXmlStartStep(rebuild, ta, removeTaskFromWnd, import.Item2, import.Item1))));
        }
        else if (ta is task.TaApplyAllRulesToThisFolder rules)
        {
            work = AsyncPrimitives.MakeAsync(new TryWithRemoveTask(ta, removeTaskFromWnd, builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => applyRulesToFolder(applyRulesToSingleFileAndShowPopup, uid, rules.Item, ta, removeTaskFromWnd)))));
        }
        else
        {
            myLog.logPrint("task not handled: " + Misc.stringOfTask(ta), null, false);
            work = removeTaskFromWnd.Invoke(ta);
        }
        return builder.Bind(Tabbles_decl.critSec(ClearCancelFlag.Instance), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => work));
    }

    /// <summary>
    /// Applies the rules to the task's path and to everything under it: each folder through
    /// FolderRulesStarter, each file through FileRulesWithTimingStarter (which shows the
    /// progress window once the task has run 1.3 s). A cancel stops the walk; then the task leaves
    /// the window. A path that is neither a file nor a folder has nothing to apply to.
    /// </summary>
    private static FSharpAsync<Unit> applyRulesToFolder<b>(FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> apply, userData uid, taskRules tr, task ta, FSharpFunc<task, FSharpAsync<Unit>> removeTaskFromWnd)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        FSharpFunc<Unit, FSharpAsync<bool>> mustAbort = DelayedBoolAsync.Instance;
        DateTime taskStartTime = DateTime.Now;
        FSharpAsync<Unit> walk = builder.Bind(DriveLogger.directoryExists(tr.trPath), FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(isDir =>
            builder.Bind(AsyncPrimitives.MakeAsync(new CtResolveBindStep { computation = DriveLogger.fileExists(tr.trPath), binder = new TaskPathCtResolver(tr, isDir) }), FSharpFunc<FSharpOption<ctInDbFormat>, FSharpAsync<Unit>>.FromConverter(ct =>
                ct == null ? builder.Zero() : builder.Bind(MiscBeforeDb.iterCtsRecursively(FSharpList<ctInDbFormat>.Cons(ct.Value, FSharpList<ctInDbFormat>.Empty), new FolderRulesStarter<b>(apply, uid, uid, tr, mustAbort), new FileRulesWithTimingStarter<b>(apply, uid, uid, taskStartTime, tr, mustAbort), mustAbort), FSharpFunc<Misc.iterCtsResult, FSharpAsync<Unit>>.FromConverter(_ => builder.Zero()))))));
        return builder.Bind(walk, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => removeTaskFromWnd.Invoke(ta)));
    }
}
