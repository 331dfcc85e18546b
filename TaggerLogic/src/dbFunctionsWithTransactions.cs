/*
 * Gives the application's database calls their transaction handling, query helpers and async entry
 * points. execInTransaction runs a function inside a TransactionScope. Most public methods return
 * an F# async that wraps a dedicated computation object in DefaultAsyncBuilder.Delay, so no
 * database work starts until the caller runs the async. The other helpers are plain functions: a
 * breadth-first text search over the tabble tree, owner-id lookup per tabble case, translation of
 * a stored procedure's output flags into a removal result, and mapping of one SQL error to a
 * tagging result.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Transactions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Holds no state of its own: reads and writes go straight to Caching.QueryCache.SplashWindow,
    /// so both names always see the same window.
    /// </summary>
    public static TaggerLibCSharp.wndSplash gSplashScreen
    {
        get { return Caching.QueryCache.SplashWindow; }
        set { Caching.QueryCache.SplashWindow = value; }
    }

    public static T execInTransaction<T>(FSharpFunc<Unit, T> f)
    {
        using (var scope = new TransactionScope())
        {
            // F# represents unit as null, so passing null is how a unit-taking FSharpFunc is
            // called from C#.
            T result = f.Invoke(null);
            // Complete is reached only if f returns normally; if f throws, the scope is disposed
            // without it and the ambient transaction rolls back instead of committing.
            scope.Complete();
            return result;
        }
    }

    public static FSharpAsync<T> execInTransactionAsync<T>(FSharpFunc<Unit, FSharpAsync<T>> f)
    {
        // Delay defers construction of the work, so each time the returned async is run the
        // computation object builds a fresh run rather than reusing an earlier result.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<T>(new ExecInTransactionAsyncComputation<T>(f));
    }

    public static FSharpOption<T> exactlyOneOrNone<T>(IQueryable<T> x)
    {
        // The whole query is materialized, so every matching row is fetched before the count is
        // checked.
        List<T> items = x.ToList();
        if (items.Count == 0)
        {
            // A null FSharpOption is F# None: zero rows give None, one row gives Some(row), and
            // two or more throw MoreThanOne.
            return null;
        }
        if (items.Count > 1)
        {
            throw new MoreThanOne();
        }
        return FSharpOption<T>.Some(items[0]);
    }

    public static FSharpOption<Tabbles_decl.phTabble> tabbleMatchesTextFilterRec<T>(
        Tabbles_decl.suggestedTabblesComputationResult treeData,
        string pat,
        Misc.matching_criterion mc,
        FSharpList<Tabbles_decl.phTabble> frontier,
        FSharpList<Tabbles_decl.phTabble> visited,
        T uid)
    {
        // frontier is used as a FIFO queue, so the search is breadth-first and the first match
        // found is one of the closest to the starting tabbles; null (None) is returned only when
        // the queue empties.
        while (!frontier.IsEmpty)
        {
            Tabbles_decl.phTabble current = frontier.Head;
            if (Misc.tabbleMatchesTextFilterLeafInQuickDialog(current, pat, mc))
            {
                return FSharpOption<Tabbles_decl.phTabble>.Some(current);
            }

            FSharpList<Tabbles_decl.phTabble> children = FSharpList<Tabbles_decl.phTabble>.Empty;
            // Only tag sets are expanded; every other tabble is tested as a leaf and adds nothing
            // to the queue.
            if (current is Tabbles_decl.phTabble.PhysicalSetCase tabbleSet && tabbleSet.Item.IsPtsTag)
            {
                // Tabbles with no entry in stcrChildrenOf2 get an empty set as default, so they
                // contribute no children instead of failing.
                HashSet<Tabbles_decl.phTabble> childSet =
                    Misc.itemDefault<Tabbles_decl.phTabble, HashSet<Tabbles_decl.phTabble>>(
                        treeData.stcrChildrenOf2, current, new HashSet<Tabbles_decl.phTabble>());
                children = ListModule.Filter<Tabbles_decl.phTabble>(
                    new VisitedFilter(visited),
                    SeqModule.ToList<Tabbles_decl.phTabble>(childSet));
            }

            // Appending children after the tail is what keeps the order breadth-first; it copies
            // the remaining frontier on each step.
            frontier = ListModule.Append(frontier.Tail, children);
            // current is recorded only after its children were filtered, so the filter sees the
            // tabbles visited before it.
            visited = FSharpList<Tabbles_decl.phTabble>.Cons(current, visited);
        }
        return null;
    }

    public static FSharpAsync<AsyncPayload> ctuIsInAkDirectlyClient<T>(Misc.ctUnknown ctu, Tabbles_decl.phTabble ak, T uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AsyncPayload>(new ContextTableStarter(ctu, ak));
    }

    /// <summary>
    /// Resolves the owning user id by matching the union case. For example, a
    /// PtwTaggableNameContains tabble returns its second field, while an extension filter delegates
    /// to ownerOfFileType.
    /// </summary>
    public static int getOwnerOfLogicalTabble(Tabbles_decl.phTabble lt)
    {
        if (lt is Tabbles_decl.phTabble.PhysicalWhereCase where)
        {
            switch (where.Item)
            {
                case Tabbles_decl.physicalTabbleWhere.PtwTaggableNameContains nameContains:
                    return nameContains.Item2;
                case Tabbles_decl.physicalTabbleWhere.PtwExtensionIs extensionIs:
                    return ownerOfFileType(extensionIs.Item);
                case Tabbles_decl.physicalTabbleWhere.PtwExtensionIsNot extensionIsNot:
                    return ownerOfFileType(extensionIsNot.Item);
                case Tabbles_decl.physicalTabbleWhere.PtwDoesNotHaveTag doesNotHaveTag:
                    return doesNotHaveTag.Item2;
                case Tabbles_decl.physicalTabbleWhere.PtwIsNotAnUrl isNotAnUrl:
                    return isNotAnUrl.Item;
                case Tabbles_decl.physicalTabbleWhere.PtwIsNotTagged isNotTagged:
                    return isNotTagged.Item;
            }
        }
        else if (lt is Tabbles_decl.phTabble.PhysicalSetCase tabbleSet)
        {
            switch (tabbleSet.Item)
            {
                case Tabbles_decl.physicalTabbleSet.PtsTag tag:
                    return tag.Item.pgIdOwner;
                case Tabbles_decl.physicalTabbleSet.PtsFolder folder:
                    return folder.Item.lfIdUserOwner;
                case Tabbles_decl.physicalTabbleSet.PtsIsUrl isUrl:
                    return isUrl.Item;
                case Tabbles_decl.physicalTabbleSet.PtsIsTagged isTagged:
                    return isTagged.Item;
            }
        }
        // Reached by any case not matched above, so adding a new tabble case without a branch here
        // makes this method throw.
        throw new ArgumentOutOfRangeException(nameof(lt));
    }

    private static int ownerOfFileType(Tabbles_decl.logicalFileType fileType)
    {
        if (fileType is Tabbles_decl.logicalFileType.LftFolder folder)
        {
            // Folder file types carry the owner id directly.
            return folder.Item;
        }
        // Any non-folder value is cast to LftFile, which throws InvalidCastException if
        // logicalFileType has another case.
        return ((Tabbles_decl.logicalFileType.LftFile)fileType).Item.lfeIdUserOwner;
    }

    public static FSharpAsync<FSharpList<Tabbles_decl.logicalTabbleWithInitData>> uiInitOrUpdateTabbleElementGetData(bool includeTagsOfSubord, string caller, FSharpList<Tabbles_decl.phTabble> aks)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Tabbles_decl.logicalTabbleWithInitData>>(
            new UiInitTabbleDataComputation(includeTagsOfSubord, caller, aks));
    }

    public static FSharpAsync<Unit> updateOpenTimeOfTabble(Tabbles_decl.phTabble ak)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UpdateOpenTimeComputation(ak));
    }

    public static FSharpAsync<Unit> update_usage_of_formula<T>(Tabbles_decl.formula_key fk, T uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UpdateFormulaUsageComputation(fk));
    }

    public static FSharpAsync<FSharpList<Tabbles_decl.phTag>> getTagsOfCtsMerged(string debugInfoCaller, FSharpList<Tabbles_decl.ctInDbFormat> cts)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Tabbles_decl.phTag>>(
            new GetTagsOfCtsComputation(debugInfoCaller, cts));
    }

    public static FSharpAsync<int> uiSetNetworkDrivesOrgLevel(string[] letters)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>(new SetNetworkDrivesComputation(letters));
    }

    /// <summary>
    /// Turns the stored procedure's output parameters into a user-facing result. Each flag must
    /// appear exactly once in res.outParams, and the casts assume both values are non-null
    /// booleans.
    /// </summary>
    internal static FSharpAsync<resultRemoveTabblesFromParent> ResolveRemoveFromParent(Tabbles_decl.phTabble tabbleChild, Tabbles_decl.phTag tagParent, sqlServerInterop.storedProcResult res, Unit unitVar)
    {
        // Both flags are read and cast before either is examined, so a missing or non-boolean
        // movedToDesktop value fails even when removed is false.
        SqlParameter removedParam = ListUtils.pickUnico<SqlParameter>(RemovedParamFilter.Instance, res.outParams);
        bool removed = (bool)removedParam.Value;
        SqlParameter movedToDesktopParam = ListUtils.pickUnico<SqlParameter>(MovedToDesktopParamFilter.Instance, res.outParams);
        bool movedToDesktop = (bool)movedToDesktopParam.Value;

        if (!removed)
        {
            // A false removed flag takes priority: the result is the "workspace is the only
            // parent" outcome, whatever movedToDesktop says.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(
                resultRemoveTabblesFromParent.RrtNotDoneWorkspaceIsTheOnlyParent);
        }

        if (movedToDesktop)
        {
            string childName = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, tabbleChild);
            Tabbles_decl.userData user = Misc.getUid();
            string parentName;
            // The parent is compared structurally with the user's three special tags so those show
            // a localized resource name; any other tag shows its stored pgName.
            if (user.udWorkspaceTag.Equals(tagParent, LanguagePrimitives.GenericEqualityComparer))
            {
                parentName = Tabbles_decl.sd(TaggerLibCSharp.Resource1.workspace2);
            }
            else if (user.udComputerTag.Equals(tagParent, LanguagePrimitives.GenericEqualityComparer))
            {
                parentName = Tabbles_decl.sd(TaggerLibCSharp.Resource1.computer);
            }
            else if (user.udFavoritesTag.Equals(tagParent, LanguagePrimitives.GenericEqualityComparer))
            {
                parentName = Tabbles_decl.sd(TaggerLibCSharp.Resource1.favorites);
            }
            else
            {
                parentName = tagParent.pgName;
            }

            // {T} is replaced before {T2}; since "{T}" is not a substring of "{T2}", the parent
            // placeholder survives the first replacement.
            string message = Tabbles_decl.sd(TaggerLibCSharp.Resource1.movedToDesktop_3)
                .Replace("{T}", childName)
                .Replace("{T2}", parentName);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(
                resultRemoveTabblesFromParent.NewRrtDone(FSharpOption<string>.Some(message)));
        }

        // Removed without a move to the desktop: done, with None as the message.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(resultRemoveTabblesFromParent.NewRrtDone(null));
    }

    public static FSharpAsync<resultRemoveTabblesFromParent> uiRemoveTabbleFromParent(Tabbles_decl.phTabble tabbleChild, Tabbles_decl.phTag tagParent, int uid)
    {
        // uid is not forwarded; the computation object receives only the child and the parent tag.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<resultRemoveTabblesFromParent>(
            new UiRemoveTabbleComputation(tabbleChild, tagParent));
    }

    public static FSharpAsync<Tuple<bool?, bool?, int?, int?>> dbRenameTag(Tabbles_decl.phTag lt, string newName)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool?, bool?, int?, int?>>(
            new RenameTagComputation(lt, newName));
    }

    public static FSharpAsync<Unit> dbSaveThumbSettings(bool thumbEnabled, string folder)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SaveThumbSettingsComputation(thumbEnabled, folder));
    }

    public static FSharpAsync<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> getColorsOrderedForDialog(int uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Db.getColorsInPaletteOfUserSortedResult>>(
            new ColorsOrderedComputation(uid));
    }

    public static FSharpAsync<System.Windows.Media.Color> getColorOfLogicalTag(Tabbles_decl.phTag lt)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Media.Color>(new TagColorComputation(lt));
    }

    public static FSharpAsync<System.Windows.Media.Color> getColorOfLogicalExt(Tabbles_decl.logicalExt le)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Media.Color>(new ExtColorComputation(le));
    }

    public static FSharpAsync<bool> setColorOfLogicalTabbleIfAppliable(Tabbles_decl.phTabble lf, int colId)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new SetTabbleColorComputation(lf, colId));
    }

    public static FSharpAsync<Unit> setConfidLevelOfLogicalTabbleIfAppliable(Tabbles_decl.phTabble lf, int confidLevel)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SetConfidLevelComputation(lf, confidLevel));
    }

    /// <summary>
    /// Continues a tagging operation after its stored procedure ran, passing the procedure result
    /// and the related collections to ContAfterTagCtsComputation when the async runs.
    /// </summary>
    public static FSharpAsync<tagResult> contAfterTagCtsNonRecursive(
        sqlServerInterop.storedProcResult l,
        IEnumerable<Tabbles_decl.ctInDbFormat> ctsWhichIncreasedTheirTags,
        IEnumerable<Tabbles_decl.phTabble> existingTags,
        FSharpList<Tabbles_decl.ctInDbFormat> cts)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<tagResult>(
            new ContAfterTagCtsComputation(l, ctsWhichIncreasedTheirTags, existingTags, cts));
    }

    internal static FSharpAsync<tagResult> HandleTagCtsException(Exception ex)
    {
        // SQL Server error 8152 is "string or binary data would be truncated"; it is reported as a
        // URL that is too long rather than as a failure.
        if (ex is SqlException sqlException && sqlException.Number == 8152)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(tagResult.NotTagged_urlTooLong);
        }
        // Capture(ex).Throw() rethrows with the original stack trace intact; the following return
        // is never reached and exists only because the compiler requires every path to return.
        ExceptionDispatchInfo.Capture(ex).Throw();
        return null;
    }
}
