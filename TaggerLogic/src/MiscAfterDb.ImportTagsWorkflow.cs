/*
 * Builds an F# async workflow that loops over task.tcbTagNames. For each name it checks
 * stopIfCurrentTaskCanceled, runs a DeleteExistingTagQuery through sqlServerInterop.ccr_toDel,
 * bumps a shared counter and runs UpdateProgressStep through Tabbles_decl.disp. After the loop it
 * refreshes the global cache, rebuilds file panels and side trees, and removes nextTask from the
 * window.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using static Tabbles_decl;

public static partial class MiscAfterDb {

internal static FSharpAsync<Unit> ImportTagsWorkflow(
    FSharpFunc<Unit,FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore,
    Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task,FSharpAsync<Unit>> removeTaskFromWnd,
    userData uid, userData ud, taskCreateTagsInBatch task) 
{ var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
FSharpFunc<Unit,FSharpAsync<Unit>> then(Converter<Unit,FSharpAsync<Unit>> f) {
return FSharpFunc<Unit,FSharpAsync<Unit>>.FromConverter(f); }
// Ref cell so every iteration's lambda increments the same counter of tags processed so far.
FSharpRef<int> iTag = new FSharpRef<int>(0);
// Total as a double, passed alongside iTag to UpdateProgressStep; three names give 3.0.
double countTagsF = task.tcbTagNames.Length;
var computation1 = builder.For<string>(
              task.tcbTagNames,
              FSharpFunc<string,FSharpAsync<Unit>>.FromConverter(newTagName =>
  builder.Bind<Unit, Unit>(
           stopIfCurrentTaskCanceled(null), then(_arg8 =>
  builder.Bind<bool, Unit>(
           sqlServerInterop.ccr_toDel<bool>(
              new DeleteExistingTagQuery(uid, task, newTagName)),
           FSharpFunc<bool,FSharpAsync<Unit>>.FromConverter(_arg10 => { iTag.contents++;
  // The counter is incremented before this step, so the first tag reports iTag equal to 1, not 0.
  return builder.Bind<Unit, Unit>(
           Tabbles_decl.disp(), new UpdateProgressStep(
              uid, ud, task, iTag, countTagsF, 
        newTagName)); }))))));
// Delay keeps these refresh steps from starting until the loop completes and the final Bind
// invokes it.
var computation2 = builder.Delay<Unit>(then(_unitVar =>
      builder.Bind<Unit, Unit>(
         aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni(
                    "after import database"),
      then(_arg17 => builder.Bind<Unit, Unit>(
         rebuildAllFilePanelsAndSideTrees_updateCacheBefore.Invoke(null),
      then(_arg18 => builder.Bind<Unit, Unit>(
         removeTaskFromWnd.Invoke(nextTask),
      then(_arg19 => builder.Return<Unit>(null)))))))));
return builder.Bind<Unit, Unit>(computation1, then(_unt => computation2)); }
}
