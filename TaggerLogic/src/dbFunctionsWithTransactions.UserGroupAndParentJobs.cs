/*
 * Builds F# async workflows for user data, group membership, tag sharing, tag parent links, path
 * translation rules and file tagging queries. Most public methods only capture their arguments in
 * a workflow object and pass it to the default async builder's Delay, so nothing runs until the
 * caller starts the returned async, and each start runs that workflow again. CreateUserDataAsync
 * turns an already fetched user row into a userData value wrapped in an option.
 * MapExceptionToAuthResult maps some exceptions to authResult values and rethrows the rest.
 * GetFlagsHashCode and GetOptionalFlagState read the optional bool flags of flagsSetUserData.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.ExceptionServices;
using static Tabbles_decl;

public static partial class dbFunctionsWithTransactions
{
  /// <summary>
  /// Builds the userData only from the fields of r plus uname and pwd, as given, with no database
  /// access of its own.
  /// </summary>
  internal static FSharpAsync<Microsoft.FSharp.Core.FSharpOption<userData>> CreateUserDataAsync(
    string uname,
    string pwd,
    getFixedUserDataResult r,
    Unit unitVar)
  {
    // The three phTags each pair a tag name from r with r.uid, and each instance is used twice:
    // once inside a tabble and once as a bare tag argument.
    phTag phTag1 = new phTag(r.wsTagName, r.uid);
    phTag phTag2 = new phTag(r.favTagName, r.uid);
    phTag phTag3 = new phTag(r.compTagName, r.uid);
    // Fallback edition for a null key or a key that does not parse: Tv_free when gProdForm is
    // PfTabbles, otherwise Cv_free.
    tabbles_version_you_have_bought version = !(Tabbles_decl.gProdForm is prodForm.PfTabbles) ? tabbles_version_you_have_bought.Cv_free : tabbles_version_you_have_bought.Tv_free;
    tabbles_version_you_have_bought versionYouHaveBought;
    // string.Equals with null is true only for a null key, so any non-null key, whatever its
    // content, goes to serial_parse.
    if (!string.Equals(r.activation_key, null))
    {
      serial_parse_result serialParseResult = Tabbles_decl.serial_parse(r.activation_key);
      // Only an Spr_good result supplies the bought version; any other parse result falls back to
      // the free edition above, so a key that is present but rejected still gives a free edition.
      versionYouHaveBought = serialParseResult is serial_parse_result.Spr_good good ? good.Item : version;
    }
    else
      versionYouHaveBought = version;
    // The constructor is positional, so order matters: the three tabbles follow the ws, fav, comp
    // order, but the bare tags that follow are passed as ws, comp, fav, and moving lines here
    // would swap the favourite and comp tags. The activation key data is Some only for a non-null
    // key; the null cast is how F# None is written from C#.
    userData result1 = new userData(r.uid,
                                    phTabble.NewPts(physicalTabbleSet.NewPtsTag(phTag1)),
                                    phTabble.NewPts(physicalTabbleSet.NewPtsTag(phTag2)),
                                    phTabble.NewPts(physicalTabbleSet.NewPtsTag(phTag3)),
                                    new color(r.colGenR, r.colGenG, r.colGenB, null),
                                    phTag1,
                                    phTag3,
                                    phTag2,
                                    r.colGenId,
                                    r.colCompId,
                                    r.organization,
                                    uname,
                                    pwd,
                                    !string.Equals(r.activation_key, null) ?
                                        FSharpOption<dataThatOnlyExistWithActivationKeySpecified>.Some(new dataThatOnlyExistWithActivationKeySpecified(r.activation_key, r.windows_username)) :
                                        (FSharpOption<dataThatOnlyExistWithActivationKeySpecified>) null,
                                    versionYouHaveBought,
                                    Tabbles_decl.ifNull1<bool>(false, r.special_overlay_is_enabled),
                                    r.is_super_user,
                                    Misc.optionOfNullable<int>(r.dbVersion),
                                    Misc.nullableIsTrue(r.thumbnailCacheActive),
                                    Misc.optionOfObj<string>(r.thumbnailCacheFolder),
                                    Misc.optionOfObj<string>(r.nameTagConfid0),
                                    Misc.optionOfObj<string>(r.nameTagConfid1),
                                    Misc.optionOfObj<string>(r.nameTagConfid2),
                                    Misc.optionOfObj<string>(r.nameTagConfid3),
                                    Misc.optionOfObj<string>(r.sharedFileDataFolder),
                                    Misc.optionOfNullable<int>(r.idOwnerTagConfid0),
                                    Misc.optionOfNullable<int>(r.idOwnerTagConfid1),
                                    Misc.optionOfNullable<int>(r.idOwnerTagConfid2),
                                    Misc.optionOfNullable<int>(r.idOwnerTagConfid3));
    // This method never yields None; the option is always Some here.
    FSharpOption<userData> result2 = FSharpOption<userData>.Some(result1);
    // The value is built eagerly when this method is called, not when the async runs; MakeAsync
    // only wraps the stored result.
    return AsyncPrimitives.MakeAsync<FSharpOption<userData>>(new dbFunctionsWithTransactions.ReturnUserDataComputation(result2));
  }

  /// <summary>
  /// CompilationArgumentCounts with one entry per parameter shows F# callers three curried
  /// arguments; dd, uname and pwd are captured by UserDataCoreWorkflow and used only when the async
  /// starts.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<Microsoft.FSharp.Core.FSharpOption<userData>> getUserDataOfUserIdCore_(
    tabblesEntities dd,
    string uname,
    string pwd)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpOption<userData>>(new dbFunctionsWithTransactions.UserDataCoreWorkflow(dd, uname, pwd));
  }

  /// <summary>
  /// Same shape as getUserDataOfUserIdCore_ but without the context argument; the workflow receives
  /// only the credentials.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1})]
  public static FSharpAsync<Microsoft.FSharp.Core.FSharpOption<userData>> getUserDataOfUserIdRetryForever2(
    string uname,
    string pwd)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpOption<userData>>(new dbFunctionsWithTransactions.UserDataRetryForeverWorkflow(uname, pwd));
  }

  /// <summary>
  /// Each tuple in listGroups carries a group id and two flags; because of Delay, neither the
  /// sequence nor the tag is read in this method.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<dbFunctionsWithTransactions.shareTagResult> shareTabbleWithGroups(
    bool alsoShareDescendentTagsOwnedByYou,
    IEnumerable<System.Tuple<int, bool, bool>> listGroups,
    phTag ta)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.shareTagResult>(new dbFunctionsWithTransactions.ShareTabbleWithGroupsWorkflow(alsoShareDescendentTagsOwnedByYou, listGroups, ta));
  }

  /// <summary>
  /// Turns known exceptions into an authResult async. Anything not matched below, including a
  /// SqlException with another number, is rethrown.
  /// </summary>
  internal static FSharpAsync<dbFunctionsWithTransactions.authResult> MapExceptionToAuthResult(
    Exception ex)
  {
    if (ex is OverflowException)
    {
      dbFunctionsWithTransactions.authResult authResult = dbFunctionsWithTransactions.authResult.ArErrorOverflowExceptionLocalDb;
      return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.authResult>(new dbFunctionsWithTransactions.ReturnCachedAuthResult(authResult));
    }
    // Only two SQL error numbers are recognised. Both give ArTryingToConnectToTabbles3Db, and any
    // other number leaves this block and reaches the rethrow at the end.
    if (ex is SqlException sqlException)
    {
      if (sqlException.Number == 8144)
      {
        dbFunctionsWithTransactions.authResult authResult = dbFunctionsWithTransactions.authResult.ArTryingToConnectToTabbles3Db;
        return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.authResult>(new dbFunctionsWithTransactions.ReturnStoredAuthResult(authResult));
      }
      if (sqlException.Number == 349)
      {
        dbFunctionsWithTransactions.authResult authResult = dbFunctionsWithTransactions.authResult.ArTryingToConnectToTabbles3Db;
        return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.authResult>(new dbFunctionsWithTransactions.ReturnRetriedAuthResult(authResult));
      }
    }
    else if (ex is retry.FakeSqlExceptionDebug fakeSqlException)
    {
      // FakeSqlExceptionDebug is matched only when Data0 is 349, which gives the same result as a
      // real SqlException with that number; other Data0 values are rethrown.
      if (fakeSqlException.Data0 == 349)
      {
        dbFunctionsWithTransactions.authResult authResult1 = dbFunctionsWithTransactions.authResult.ArTryingToConnectToTabbles3Db;
        return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.authResult>(new dbFunctionsWithTransactions.ReturnDefaultAuthResult(authResult1));
      }
    }
    else if (ex is NullReferenceException)
    {
      // A NullReferenceException gets no authResult case of its own; the value handed on is
      // whatever fail2 returns for this message.
      dbFunctionsWithTransactions.authResult authResult2 = fail2<dbFunctionsWithTransactions.authResult>("beccato NullReferenceException  jdkfjdkjf");
      return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.authResult>(new dbFunctionsWithTransactions.ReturnFallbackAuthResult(authResult2));
    }
    // Rethrowing through ExceptionDispatchInfo keeps the original stack trace, which a plain throw
    // of ex would replace.
    ExceptionDispatchInfo.Capture(ex).Throw();
    // Never reached because Throw does not return; the return only satisfies the compiler.
    return null;
  }

  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<dbFunctionsWithTransactions.authResult> dbGetUserIdOfNameAndPwd_timeoutBreve(
    string tabblesUsernameEmail,
    string tabblesUserPwd,
    tabblesMode tabblesMode)
  {
    // All three arguments go into DelayLookupUserId; no lookup happens until the returned async is
    // started.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.authResult>(new dbFunctionsWithTransactions.DelayLookupUserId(tabblesUsernameEmail, tabblesUserPwd, tabblesMode));
  }

  /// <summary>
  /// TUser and TPwd let the caller choose the credential types, and both lists of pairs are handed
  /// to the workflow unchanged.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1, 1})]
  public static FSharpAsync<Unit> dbAutoCreatePathTranslationRules<TUser, TPwd>(
    IEnumerable<LetteraEUnc> coppie,
    IEnumerable<UncAndPathOnServer> coppieServer,
    TUser tabblesUsernameEmail,
    TPwd tabblesUserPwd)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new dbFunctionsWithTransactions.AutoCreatePathTranslationRulesWorkflow<TUser, TPwd>(coppie, coppieServer, tabblesUsernameEmail, tabblesUserPwd));
  }

  public static FSharpAsync<dbFunctionsWithTransactions.shareAllTagsResult> shareAllYourTags(
    IEnumerable<System.Tuple<int, bool, bool>> listGroups)
  {
    // Only listGroups is captured; it has the same tuple shape as in shareTabbleWithGroups.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.shareAllTagsResult>(new dbFunctionsWithTransactions.ShareAllYourTagsWorkflow(listGroups));
  }

  /// <summary>
  /// Each tuple in users pairs a user id with two flags, and idGroup and users go to
  /// SetUsersOfGroupWorkflow.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<bool> setUsersOfGroup(
    int idGroup,
    IEnumerable<System.Tuple<int, bool, bool>> users,
    int uid)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new dbFunctionsWithTransactions.SetUsersOfGroupWorkflow(idGroup, users));
  }

  /// <summary>
  /// Same as setUsersOfGroup, but the group and each user are identified by name strings instead of
  /// int ids.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<bool> setUsersOfGroupByName(
    string groupName,
    IEnumerable<System.Tuple<string, bool, bool>> users,
    int uid)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new dbFunctionsWithTransactions.SetUsersOfGroupByNameWorkflow(groupName, users));
  }

  public static FSharpAsync<Microsoft.FSharp.Core.FSharpOption<string>> dbDeleteFolderWatchingThisPath_folderStaysInCache(
    fileInDbFormat lf)
  {
    // The optional string result comes entirely from the workflow; this method only defers it.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpOption<string>>(new dbFunctionsWithTransactions.DeleteFolderWatchingPathWorkflow(lf));
  }

  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<bool> dbUpdateNameOfDiskOrCreateNewFshortcut(
    string name,
    string machineName,
    string path)
  {
    // name, machineName and path are captured in RunDeferredAsync and read only when the async
    // starts.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new dbFunctionsWithTransactions.RunDeferredAsync(name, machineName, path));
  }

  [CompilationArgumentCounts(new int[] {1, 1})]
  public static FSharpAsync<bool> si_può_eliminare(phTabble ak, Tabbles_decl.userData uid)
  {
    // Unlike the other entry points, the delayed workflow is passed through Misc0.tryFinallyDisp,
    // and callers receive that wrapped async.
    return Misc0.tryFinallyDisp<bool>(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new dbFunctionsWithTransactions.TableUserRunner(ak, uid)));
  }

  /// <summary>
  /// Each path is a list of tabbles, so fr and pathsFound are lists of paths; both are handed to
  /// the recursive workflow together with uid.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<FSharpList<FSharpList<phTabble>>> getAllPathsFromAkToDesktopRec(
    FSharpList<FSharpList<phTabble>> fr,
    FSharpList<FSharpList<phTabble>> pathsFound,
    Tabbles_decl.userData uid)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<FSharpList<phTabble>>>(new dbFunctionsWithTransactions.AllPathsToDesktopRecWorkflow(fr, pathsFound, uid));
  }

  /// <summary>
  /// Starting point of the path search, which captures only ak.
  /// </summary>
  public static FSharpAsync<FSharpList<FSharpList<phTabble>>> getAllPathsFromAkToDesktop(
    phTabble ak)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<FSharpList<phTabble>>>(new dbFunctionsWithTransactions.AllPathsToDesktopWorkflow(ak));
  }

  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<dbFunctionsWithTransactions.removeParentsResult> dbRemoveParentsOfAk<TUid>(
    FSharpList<phTag> parents,
    phTabble ak,
    TUid uid)
  {
    // The workflow receives only parents and ak.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.removeParentsResult>(new dbFunctionsWithTransactions.RemoveParentsOfAkWorkflow(parents, ak));
  }

  [CompilationArgumentCounts(new int[] {1, 1, 1})]
  public static FSharpAsync<dbFunctionsWithTransactions.addParentResult> dbAddParentToAkE<TUid>(
    phTag ltagParentDest,
    phTabble ak,
    TUid uid)
  {
    // The workflow receives only the destination parent tag and ak.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.addParentResult>(new dbFunctionsWithTransactions.AddParentToAkWorkflow(ltagParentDest, ak));
  }

  public static FSharpAsync<dbFunctionsWithTransactions.resultGetUserInfoForSupervisor> dbGetUserInfoForSupervisor(FSharpList<string> usernames)
  {
    // usernames is captured as an F# list and read only when the async runs.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.resultGetUserInfoForSupervisor>(new dbFunctionsWithTransactions.UserInfoForSupervisorWorkflow(usernames));
  }

  /// <summary>
  /// comp is passed to every field hash, so the supplied IEqualityComparer decides how each option
  /// is hashed.
  /// </summary>
  internal static int GetFlagsHashCode(
    IEqualityComparer comp,
    dbFunctionsWithTransactions.flagsSetUserData @this,
    Unit unitVar)
  {
    // Worked first step: with hash 0, both shifts give 0, so the result is -1640531527 plus the
    // hash of canMoveSharedTags.
    int hash = 0;
    // Combines the eight optional flags in reverse order, the last (canMoveSharedTags) first and the first (canCreateTags) last, so two
    // values with the same flags in different positions hash differently. Each step adds the
    // golden-ratio constant -1640531527 (0x9E3779B9 as a signed int) to the field hash plus the
    // shifted running hash. Overflow wraps silently because the code is unchecked. Changing the
    // order or the constant changes every hash, so anything that stores these hashes or compares
    // them across builds would no longer match.
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.canMoveSharedTags) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.isSupervisor) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.canUntagFiles) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.canTagFiles) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.canShareTags) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.canRenameTags) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.canDeleteTags) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.canCreateTags) + ((hash << 6) + (hash >> 2)));
    return hash;
  }

  /// <summary>
  /// Three-way code for an optional flag: None, which F# represents as null, gives 2, Some true
  /// gives 1 and Some false gives 0. For example, an unset canTagFiles yields 2, which is never
  /// confused with false.
  /// </summary>
  internal static int GetOptionalFlagState(FSharpOption<bool> f)
  {
    if (f == null)
      return 2;
    return f.Value ? 1 : 0;
  }

  /// <summary>
  /// Each of the nine parameters is its own curried argument for F# callers. The three group
  /// sequences have independent generic types, and every value, including both password options,
  /// goes to SetUserDataComputation unchanged.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1, 1, 1, 1, 1, 1, 1, 1})]
  public static FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> dbSetUserDataInBatch<TAdminGroup, TMemberGroup, TRemovedGroup>(
    FSharpList<string> usernames,
    dbFunctionsWithTransactions.flagsSetUserData flags,
    IEnumerable<TAdminGroup> groupsToAddAsAdmin,
    IEnumerable<TMemberGroup> groupsToAddAsMember,
    IEnumerable<TRemovedGroup> groupsToRemove,
    Microsoft.FSharp.Core.FSharpOption<string> newPwd,
    Microsoft.FSharp.Core.FSharpOption<byte[]> newPwdAlreadyHashed,
    Microsoft.FSharp.Core.FSharpOption<string> newUserNameEmail,
    Microsoft.FSharp.Core.FSharpOption<string> newActivationKey)
  {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.resultSetUserDataInBatch>(new dbFunctionsWithTransactions.SetUserDataComputation<TAdminGroup, TMemberGroup, TRemovedGroup>(usernames, flags, groupsToAddAsAdmin, groupsToAddAsMember, groupsToRemove, newPwd, newPwdAlreadyHashed, newUserNameEmail, newActivationKey));
  }

  public static FSharpAsync<dbFunctionsWithTransactions.resultDeactivateForUsers> dbDeactivateTabblesForUsersSubordinate(
    FSharpList<string> usernames)
  {
    // Returns the async of deactivateTabblesForUsers directly, with no Delay of its own, so
    // anything that call does before returning happens when this method is called.
    return dbFunctionsWithTransactions.deactivateTabblesForUsers(usernames);
  }

  public static FSharpAsync<FSharpList<Misc.logicalFileWithTagInfo>> dbFilesAreTaggedForUserGeneric2(
    FSharpList<fileInDbFormat> files)
  {
    // Passes straight through to filesAreTaggedForUser with no Delay of its own.
    return dbFunctionsWithTransactions.filesAreTaggedForUser(files);
  }

  public static FSharpAsync<FSharpList<Misc.logicalFileWithTagInfoAllTogether>> dbFilesAreTaggedForUserConfidentialAllTogether(
    FSharpList<fileInDbFormat> files)
  {
    // An F# list is empty exactly when TailOrNull is null, so an empty list goes to fail2 before
    // any workflow is built.
    if (files.TailOrNull == null)
      fail2<Unit>("list of files empty dbFilesAreTaggedForUserConfidentialAllTogether");
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Misc.logicalFileWithTagInfoAllTogether>>(new dbFunctionsWithTransactions.FilesAreTaggedConfidentialWorkflow(files));
  }

  internal static FSharpAsync<dbFunctionsWithTransactions.removeParentsResult> RemoveParentFromAk(
    phTag ltagParentDest,
    Tabbles_decl.userData uid,
    Tabbles_decl.akAndParent akChild,
    Unit unitVar0)
  {
    // Captures the parent tag, the user and the akAndParent pair, and returns removeParentsResult
    // like dbRemoveParentsOfAk.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.removeParentsResult>(new dbFunctionsWithTransactions.RemoveParentFromAkWorkflow(ltagParentDest, uid, akChild));
  }

  internal static FSharpAsync<FSharpList<phTabble>> GetCurrentParentsAsync(
    FSharpList<phTabble> curParents,
    Unit unitVar0)
  {
    // curParents is passed as given to CurrentParentsWorkflow and read only when the async starts.
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<phTabble>>(new dbFunctionsWithTransactions.CurrentParentsWorkflow(curParents));
  }
}
