/*
 * Exposes database operations for tagging and untagging items, tagging emails, auto-tagging rules,
 * colors, tabbles and watched folders as F# async computations. Each public method packs its
 * arguments into a workflow object and hands it to DefaultAsyncBuilder.Delay, so no database work
 * happens until the returned async is run, and running it again runs the workflow again. The one
 * eager step is the empty-list check in tagCtsInDbAndQueueForAddingMetadata. MapTagEmailException
 * turns error number 8152 into a tagEmailResult value and rethrows anything else. The
 * watched-folder cache properties read their functions from Caching.QueryCache rather than
 * building their own.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.ExceptionServices;
using static Tabbles_decl;

public static partial class dbFunctionsWithTransactions
{
  /// <summary>
  /// Builds a deferred tagging of cts with akStrLMayNotExist; debugCaller and the skipTags choice
  /// travel with the workflow, and nothing touches the database until the async is started.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.tagResult> dbTagCtsWithoutDescendants<a>(string debugCaller, dbFunctionsWithTransactions.skipTags skipTagsForWhichYouDontHavePermission, a uid, FSharpList<ctInDbFormat> cts, FSharpList<phTag> akStrLMayNotExist)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.tagResult>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.tagResult>>) new dbFunctionsWithTransactions.TagCtsWithoutDescendantsWorkflow(debugCaller, skipTagsForWhichYouDontHavePermission, cts, akStrLMayNotExist));
  }

  /// <summary>
  /// Defers copying tags from ctsSource to ctsDest; both lists go to CopyTagsWorkflow in that
  /// order, so swapping the arguments reverses the direction of the copy.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.tagResult> copyTagsFromCtsToCts(FSharpList<ctInDbFormat> ctsSource, FSharpList<ctInDbFormat> ctsDest)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.tagResult>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.tagResult>>) new dbFunctionsWithTransactions.CopyTagsWorkflow(ctsSource, ctsDest));
  }

  /// <summary>
  /// Maps an exception raised while tagging an email to a result: error number 8152, carried either
  /// by a SqlException's Number or by retry.FakeSqlExceptionDebug's Data0, becomes
  /// ENotTagged_filePathTooLongForDb wrapped in an async; any other exception, including a
  /// SqlException with a different number, is rethrown.
  /// </summary>
  internal static FSharpAsync<dbFunctionsWithTransactions.tagEmailResult> MapTagEmailException(Exception _arg3)
  {
    SqlException sqlException;
    dbFunctionsWithTransactions.tagEmailResult res;
    if (_arg3 is SqlException)
    {
      sqlException = (SqlException)_arg3;
      // Only number 8152 becomes a result; a SqlException with, say, Number 2627 skips this
      // branch, cannot match the FakeSqlExceptionDebug test below because SqlException is sealed,
      // and reaches the rethrow.
      if (sqlException.Number == 8152)
              {
        sqlException = (SqlException)_arg3;
        res = dbFunctionsWithTransactions.tagEmailResult.ENotTagged_filePathTooLongForDb;
        // The result goes through MakeAsync with a result object, so the method's return type
        // stays FSharpAsync and the value is produced when that async runs.
        return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.tagEmailResult>((FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.tagEmailResult>, AsyncReturn>)new dbFunctionsWithTransactions.SqlExceptionTagTooLongResult(res));
      }
    }
    // Same mapping for retry.FakeSqlExceptionDebug, whose error number sits in Data0, so code that
    // raises it gets the same result as a real SqlException with number 8152.
    if (_arg3 is retry.FakeSqlExceptionDebug)
          {
      retry.FakeSqlExceptionDebug fakeSqlExceptionDebug = (retry.FakeSqlExceptionDebug) _arg3;
      if (fakeSqlExceptionDebug.Data0 == 8152)
              {
        res = dbFunctionsWithTransactions.tagEmailResult.ENotTagged_filePathTooLongForDb;
        return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.tagEmailResult>((FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.tagEmailResult>, AsyncReturn>)new dbFunctionsWithTransactions.FakeSqlExceptionTagTooLongResult(res));
      }
    }
    // ExceptionDispatchInfo keeps the original stack trace when rethrowing, which a plain throw of
    // _arg3 would replace.
    ExceptionDispatchInfo.Capture(_arg3).Throw();
    // Throw always throws, so this null is never returned; the line exists only because every code
    // path must return a value.
    return (FSharpAsync<dbFunctionsWithTransactions.tagEmailResult>) null;
  }

  /// <summary>
  /// Defers tagging one email, identified by emailCommandLine and emailSubj, with exactly
  /// tags_couldBeCreated; the workflow receives all three arguments unchanged.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.tagEmailResult> dbTagEmailExactlyWithTheseTags(string emailCommandLine, string emailSubj, FSharpList<tagWithColor> tags_couldBeCreated)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.tagEmailResult>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.tagEmailResult>>) new dbFunctionsWithTransactions.TagEmailExactlyWithTheseTagsWorkflow(emailCommandLine, emailSubj, tags_couldBeCreated));
  }

  [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.tagResult> tagCtsInDbAndQueueForAddingMetadata(string debugStr, FSharpList<ctInDbFormat> cts, FSharpList<phTag> tags)
  {
    // An F# list has a null tail only when it is empty, so this tests for no cts; it runs at call
    // time, before Delay, so an empty list reaches fail2 when the method is called rather than
    // when the async runs.
    if (cts.TailOrNull == null)
          Tabbles_decl.fail2<Unit>("tagCtsInDbAndQueueForAddingMetadata : cts empty");
    // With at least one ct, the tagging and the metadata queuing are both deferred into
    // TagCtsAndQueueMetadataWorkflow.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.tagResult>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.tagResult>>) new dbFunctionsWithTransactions.TagCtsAndQueueMetadataWorkflow(debugStr, cts, tags));
  }

  /// <summary>
  /// Defers loading the logical tabbles visible to the user except the workspace; includeSubords,
  /// sort and toplevel go to VisibleLogicalTabblesWorkflow, and each element of the resulting list
  /// is an option.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
  public static FSharpAsync<FSharpList<FSharpOption<logicalTabbleWithInitData>>> getLogicalTabblesVisibleToUserExceptWorkspaceWithInitData<a>(bool includeSubords, a uid, dbFunctionsWithTransactions.sortMode sort, bool toplevel)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<FSharpOption<logicalTabbleWithInitData>>>((FSharpFunc<Unit, FSharpAsync<FSharpList<FSharpOption<logicalTabbleWithInitData>>>>) new dbFunctionsWithTransactions.VisibleLogicalTabblesWorkflow(includeSubords, sort, toplevel));
  }

  /// <summary>
  /// Defers adding a rule on a path; onSubfolders, the path, the machine name and the tags are
  /// handed to AddRuleOnPathWorkflow, which is generic in the path and machine-name types and
  /// yields one logicalRule.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
  public static FSharpAsync<logicalRule> addRuleOnPath2<a, b, c>(bool onSubfolders, a pathInDbFormat, b machineName, FSharpList<phTag> tags, c uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<logicalRule>((FSharpFunc<Unit, FSharpAsync<logicalRule>>) new dbFunctionsWithTransactions.AddRuleOnPathWorkflow<a, b>(onSubfolders, pathInDbFormat, machineName, tags));
  }

  /// <summary>
  /// Defers adding a rule for a single tag on a file-name pattern; the workflow is generic in the
  /// pattern's type, and its result is a list of logicalRule rather than a single one.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
  public static FSharpAsync<FSharpList<logicalRule>> addRuleOnFileNamePattern<a, b>(a pattern, b uid, phTag tag)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<logicalRule>>((FSharpFunc<Unit, FSharpAsync<FSharpList<logicalRule>>>) new dbFunctionsWithTransactions.AddRuleOnFilePatternWorkflow<a>(pattern, tag));
  }

  /// <summary>
  /// Defers removing tagsToRemove from cts; the result type untagResultSingleFile is shared with
  /// untagCtsInDbAndQueueForRemovingMetadata below.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> dbUntagCtsWithoutDescendants(FSharpList<phTag> tagsToRemove, FSharpList<ctInDbFormat> cts)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.untagResultSingleFile>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile>>) new dbFunctionsWithTransactions.UntagCtsWithoutDescendantsWorkflow(tagsToRemove, cts));
  }

  /// <summary>
  /// Removal counterpart of tagCtsInDbAndQueueForAddingMetadata, but with tags before cts and no
  /// empty-list check at call time.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> untagCtsInDbAndQueueForRemovingMetadata(FSharpList<phTag> tags, FSharpList<ctInDbFormat> cts)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.untagResultSingleFile>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile>>) new dbFunctionsWithTransactions.UntagCtsAndQueueMetadataWorkflow(tags, cts));
  }

  /// <summary>
  /// Defers deleting lr through DeleteLogicalRuleWorkflow; the async yields unit.
  /// </summary>
  public static FSharpAsync<Unit> deleteLogicalRule(logicalRule lr)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new dbFunctionsWithTransactions.DeleteLogicalRuleWorkflow(lr));
  }

  /// <summary>
  /// Defers adding a rule from 25 arguments forwarded unchanged and in the same order to
  /// AddRuleWorkflow; when adding or reordering a parameter, change the workflow's constructor in
  /// step, because neighbouring parameters share types (the bool flags, the option int date parts)
  /// and a swap would still compile.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.addRuleResult> dbAddRule(FSharpOption<string> name, FSharpOption<bool> regexpInContent, FSharpOption<rulePath> path, FSharpOption<string> regexp, FSharpList<phTag> tags, IEnumerable<string> patterns, FSharpOption<string> patternEnd, IEnumerable<string> patternsNeg, bool showPopup, int idUserOwner, bool pattern_match_whole_word, bool patternSearchInFilePath, bool patternSearchInFileName, bool patternSearchInFileContent, bool pattern_neg_match_whole_word, bool patternNegSearchInFilePath, bool patternNegSearchInFileName, bool patternNegSearchInFileContent, FSharpOption<int> startDay, FSharpOption<int> startMonth, FSharpOption<int> startYear, FSharpOption<int> endDay, FSharpOption<int> endMonth, FSharpOption<int> endYear, FSharpOption<logicalRule> ruleToDel)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.addRuleResult>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.addRuleResult>>) new dbFunctionsWithTransactions.AddRuleWorkflow(name, regexpInContent, path, regexp, tags, patterns, patternEnd, patternsNeg, showPopup, idUserOwner, pattern_match_whole_word, patternSearchInFilePath, patternSearchInFileName, patternSearchInFileContent, pattern_neg_match_whole_word, patternNegSearchInFilePath, patternNegSearchInFileName, patternNegSearchInFileContent, startDay, startMonth, startYear, endDay, endMonth, endYear, ruleToDel));
  }

  /// <summary>
  /// Defers checking whether ctu is indirectly in the server tabbles aksServer, passing why along;
  /// the result is an AsyncPayload.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.AsyncPayload> ctuIsInAksIndirectlyServer(Misc.whyIsTheCtBeingUpdated why, Misc.ctUnknown ctu, FSharpList<phTabble> aksServer)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.AsyncPayload>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.AsyncPayload>>) new dbFunctionsWithTransactions.CtuIsInAksWorkflow(why, ctu, aksServer));
  }

  /// <summary>
  /// Defers looking up the urls that share url and owner with the given url.
  /// </summary>
  public static FSharpAsync<FSharpList<string>> urlsWithSameUrlAndOwner(string url)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<string>>((FSharpFunc<Unit, FSharpAsync<FSharpList<string>>>) new dbFunctionsWithTransactions.UrlsWithSameUrlAndOwnerWorkflow(url));
  }

  /// <summary>
  /// Defers creating a color from red, green and blue bytes, each 0 to 255, and an optional name.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
  public static FSharpAsync<Unit> createColor(byte r, byte g, byte b, FSharpOption<string> name)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new dbFunctionsWithTransactions.CreateColorWorkflow(r, g, b, name));
  }

  /// <summary>
  /// Same arguments as createColor plus idColor, deferred into SetColorDataWorkflow to change that
  /// existing color.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
  public static FSharpAsync<Unit> setColorData(int idColor, byte r, byte g, byte b, FSharpOption<string> name)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new dbFunctionsWithTransactions.SetColorDataWorkflow(idColor, r, g, b, name));
  }

  /// <summary>
  /// Defers counting the colors of uid.
  /// </summary>
  public static FSharpAsync<int> getColorCountOfUser(int uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>((FSharpFunc<Unit, FSharpAsync<int>>) new dbFunctionsWithTransactions.ColorCountOfUserWorkflow(uid));
  }

  /// <summary>
  /// Defers checking whether color idcol is in use; it builds its own workflow, so running it does
  /// not delete or change anything.
  /// </summary>
  public static FSharpAsync<bool> colorIsUsed(int idcol)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>((FSharpFunc<Unit, FSharpAsync<bool>>) new dbFunctionsWithTransactions.ColorIsUsedWorkflow(idcol));
  }

  /// <summary>
  /// Deferred into DeleteColorWorkflow with only the color id.
  /// </summary>
  public static FSharpAsync<Unit> deleteColorAndReplaceWithGenericColor(int idcol)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new dbFunctionsWithTransactions.DeleteColorWorkflow(idcol));
  }

  /// <summary>
  /// Defers creating a tabble from ak_des; idColor is a nullable int, confidLevel an option and
  /// parent its placement, all passed to CreateTabbleWorkflow.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.createTabbleRes> dbCreateTabble4(logiTabble ak_des, int? idColor, FSharpOption<int> confidLevel, dbFunctionsWithTransactions.parent parent)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.createTabbleRes>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.createTabbleRes>>) new dbFunctionsWithTransactions.CreateTabbleWorkflow(ak_des, idColor, confidLevel, parent));
  }

  /// <summary>
  /// Defers finding the tabble for confidLevel; the option result lets the workflow report that
  /// none exists.
  /// </summary>
  public static FSharpAsync<FSharpOption<phTabble>> dbGetTagOfConfidLevel(int confidLevel)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<phTabble>>((FSharpFunc<Unit, FSharpAsync<FSharpOption<phTabble>>>) new dbFunctionsWithTransactions.TagOfConfidLevelWorkflow(confidLevel));
  }

  /// <summary>
  /// Unlike the others, passes the shared LastColorUsedHolder.Instance instead of a new workflow,
  /// as the query takes no arguments; each run of the returned async invokes that same instance.
  /// </summary>
  public static FSharpAsync<FSharpOption<int>> getLastColorUsedForNewTabble()
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<int>>((FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>>) dbFunctionsWithTransactions.LastColorUsedHolder.Instance);
  }

  /// <summary>
  /// Uncached query that builds a new FoldersToWatchWorkflow on every call; exclude chooses between
  /// the two folder lists.
  /// </summary>
  public static FSharpAsync<FSharpList<logicalFolderToWatch>> getFoldersToWatchOrExcludeFromAutoTagging_SLOW2(userData uid, bool exclude)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<logicalFolderToWatch>>((FSharpFunc<Unit, FSharpAsync<FSharpList<logicalFolderToWatch>>>) new dbFunctionsWithTransactions.FoldersToWatchWorkflow(uid, exclude));
  }

  /// <summary>
  /// Groups three functions from Caching.QueryCache: a getter from a (userData, bool) key to the
  /// async folder list, a reset taking unit, and an updater taking the same key.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Tuple<FSharpFunc<Tuple<userData, bool>, FSharpAsync<FSharpList<logicalFolderToWatch>>>, FSharpFunc<Unit, Unit>, FSharpFunc<Tuple<userData, bool>, Unit>> FoldersToWatchLookup
  {
    get
    {
      return Caching.QueryCache.WatchedFolderOperations;
    }
  }

  /// <summary>
  /// Returns the QueryCache updater, a function taking a (userData, bool) key and returning unit.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static FSharpFunc<Tuple<userData, bool>, Unit> removeItemFromCacheFoldersToWatch
  {
    get
    {
      return Caching.QueryCache.WatchedFoldersUpdater;
    }
  }

  /// <summary>
  /// Function held in Caching.QueryCache with the same key and result types as
  /// getFoldersToWatchOrExcludeFromAutoTagging_SLOW2; callers pass userData and the bool as one
  /// tuple.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static FSharpFunc<Tuple<userData, bool>, FSharpAsync<FSharpList<logicalFolderToWatch>>> getFoldersToWatchOrExcludeFromAutoTagging_cached
  {
    get
    {
      return Caching.QueryCache.WatchedFoldersGetter;
    }
  }

  /// <summary>
  /// Reset function from Caching.QueryCache; it takes unit and no key.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static FSharpFunc<Unit, Unit> clearCacheFoldersToWatchOrExcludeFromAutoTagging
  {
    get
    {
      return Caching.QueryCache.WatchedFoldersReset;
    }
  }

  /// <summary>
  /// Defers deleting lft through DeleteFolderToWatchWorkflow.
  /// </summary>
  public static FSharpAsync<Unit> deleteFolderToWatchOrExclude(logicalFolderToWatch lft)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new dbFunctionsWithTransactions.DeleteFolderToWatchWorkflow(lft));
  }

  /// <summary>
  /// Defers adding a folder; fullLocalPath and exclude go to AddFolderToWatchWorkflow, whose
  /// addFolderToWatchRes carries the outcome.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.addFolderToWatchRes> addFolderToWatch<a>(a uid, string fullLocalPath, bool exclude)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.addFolderToWatchRes>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.addFolderToWatchRes>>) new dbFunctionsWithTransactions.AddFolderToWatchWorkflow(fullLocalPath, exclude));
  }

  /// <summary>
  /// Defers reading the parent tags of ak.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpAsync<FSharpList<phTag>> getTagsParentOfTabble2<a>(phTabble ak, a uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<phTag>>((FSharpFunc<Unit, FSharpAsync<FSharpList<phTag>>>) new dbFunctionsWithTransactions.TagsParentOfTabbleWorkflow(ak));
  }

  /// <summary>
  /// Unlike getTagsParentOfTabble2, this hands uid to its workflow, which is generic in uid's type.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpAsync<FSharpList<phTabble>> getLogicalTabblesParentsOfLogicalTabble2<a>(phTabble ak, a uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<phTabble>>((FSharpFunc<Unit, FSharpAsync<FSharpList<phTabble>>>) new dbFunctionsWithTransactions.LogicalTabblesParentsWorkflow<a>(ak, uid));
  }

  /// <summary>
  /// Defers gathering, for ak, the onAksModifiedInDbUpdateDesktopAndFpsData value.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpAsync<dbFunctionsWithTransactions.onAksModifiedInDbUpdateDesktopAndFpsData> onAksModifiedInDbUpdateDesktopAndFpsGetData<a>(phTabble ak, a uid)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.onAksModifiedInDbUpdateDesktopAndFpsData>((FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.onAksModifiedInDbUpdateDesktopAndFpsData>>) new dbFunctionsWithTransactions.OnAksModifiedWorkflow(ak));
  }

  /// <summary>
  /// Defers checking whether ak exists in the database.
  /// </summary>
  public static FSharpAsync<bool> tabbleIsInDb(phTabble ak)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>((FSharpFunc<Unit, FSharpAsync<bool>>) new dbFunctionsWithTransactions.TabbleIsInDbWorkflow(ak));
  }
}
