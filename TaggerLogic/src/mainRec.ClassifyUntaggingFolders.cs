/*
 * Walks a list of folders one at a time, asking
 * MiscAfterDb2.maybeShowDialogUntagRecursivelyForFolder to untag each folder and sorting the
 * outcome into accumulator lists. ClassifyUntaggingFoldersAsync calls itself on the tail of the
 * list, so folders are handled strictly in order. Each call passes on the five accumulators and
 * the untag preference from one folder to the next. The accumulators come back as one tuple when
 * the list runs out or when a folder yields no result.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using static Tabbles_decl;
using File = Tabbles_decl.fileInDbFormat;
using UntagOutcome = System.Tuple<
    Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>,
    Microsoft.FSharp.Collections.FSharpList<string>,
    Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>,
    Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>,
    Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>>;
using FolderUntagResult = Microsoft.FSharp.Core.FSharpOption<System.Tuple<
    dbFunctionsWithTransactions.untagFolderResult,
    Microsoft.FSharp.Core.FSharpOption<MiscAfterDb2.UntagDialog.preference>>>;

public static partial class mainRec
{
    /// <summary>
    /// The result tuple is ordered differently from the parameters: untagged,
    /// notUntaggedNoPermission, startedUntaggingInBg, decreasedTabbles, notUntaggedNoPermInGeneral.
    /// New entries go on the front of each accumulator, so folders [A, B] both untagged onto an
    /// empty list give [B, A].
    /// </summary>
    public static FSharpAsync<UntagOutcome>
        ClassifyUntaggingFoldersAsync(
            FSharpList<phTag> akStrL,
            Window owner,
            FSharpList<File> folders,
            FSharpList<File> untagged,
            FSharpList<string> notUntaggedNoPermission,
            FSharpList<File> notUntaggedNoPermInGeneral,
            FSharpList<File> startedUntaggingInBg,
            FSharpList<ctInDbFormat> decreasedTabbles,
            FSharpOption<MiscAfterDb2.UntagDialog.preference> whatToDoForThisFolder)
    {
        var async = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // Delay defers the emptiness check and the dialog until the returned async is run, rather
        // than when the method is called.
        return async.Delay(FSharpFunc<Unit, FSharpAsync<UntagOutcome>>.FromConverter(_ =>
        {
            // This is the end of the recursion, and the accumulators are returned as they stand.
            if (folders.IsEmpty)
                return async.Return(
                    Tuple.Create(untagged,
                        notUntaggedNoPermission,
                        startedUntaggingInBg,
                        decreasedTabbles,
                        notUntaggedNoPermInGeneral));

            var folder = folders.Head;
            var rest = folders.Tail;

            // rest.Length is the number of folders still waiting after this one. With three
            // folders the first call passes 2 and the last passes 0.
            return async.Bind(MiscAfterDb2.maybeShowDialogUntagRecursivelyForFolder(folder,
                                                                                    whatToDoForThisFolder,
                                                                                    rest.Length,
                                                                                    akStrL,
                                                                                    owner),
                FSharpFunc<FolderUntagResult, FSharpAsync<UntagOutcome>>.FromConverter(result =>
                {
                    // A None result ends the walk early. The folders in rest go into none of the
                    // lists, and the accumulators built so far are returned.
                    if (result == null)
                        return async.Return(
                            Tuple.Create(untagged,
                                notUntaggedNoPermission,
                                startedUntaggingInBg,
                                decreasedTabbles,
                                notUntaggedNoPermInGeneral));

                    // The preference that comes back replaces whatToDoForThisFolder for every
                    // later folder, so one answer can carry over to the rest.
                    var whatToDoForRest = result.Value.Item2;

                    // When recursive untagging has started in the background, the folder goes into
                    // startedUntaggingInBg and decreasedTabbles is left unchanged.
                    if (result.Value.Item1.IsUfRecTaggingStarted)
                        return ClassifyUntaggingFoldersAsync(akStrL,
                                                             owner,
                                                             rest,
                                                             untagged,
                                                             notUntaggedNoPermission,
                                                             notUntaggedNoPermInGeneral,
                                                             FSharpList<File>.Cons(folder,
                                                                                    startedUntaggingInBg),
                                                             decreasedTabbles,
                                                             whatToDoForRest);

                    // Any result other than recursive-start is cast to UfNonRec, and its item
                    // holds the single-folder outcome.
                    var nonRec = (dbFunctionsWithTransactions.untagFolderResult.UfNonRec)result.Value.Item1;

                    var noPermission = nonRec.item as dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission;
                    // On a permission failure the name of the missing-permission tag is recorded,
                    // not the folder itself.
                    if (noPermission != null)
                        return ClassifyUntaggingFoldersAsync(akStrL,
                                                             owner,
                                                             rest,
                                                             untagged,
                                                             FSharpList<string>.Cons(noPermission._tagForWhichYouDontHavePermission,
                                                                                     notUntaggedNoPermission),
                                                             notUntaggedNoPermInGeneral,
                                                             startedUntaggingInBg,
                                                             decreasedTabbles,
                                                             whatToDoForRest);

                    var ok = nonRec.item as dbFunctionsWithTransactions.untagResultSingleFile.UrOk;
                    // On success the folder is recorded as untagged, and the ctInDbFormat list in
                    // ok.Item is placed ahead of the entries already in decreasedTabbles.
                    if (ok != null)
                        return ClassifyUntaggingFoldersAsync(akStrL,
                                                             owner,
                                                             rest,
                                                             FSharpList<File>.Cons(folder,
                                                                                    untagged),
                                                             notUntaggedNoPermission,
                                                             notUntaggedNoPermInGeneral,
                                                             startedUntaggingInBg,
                                                             ListModule.Append(ok.Item,
                                                                               decreasedTabbles),
                                                             whatToDoForRest);

                    // Any other single-folder outcome files the folder under
                    // notUntaggedNoPermInGeneral.
                    return ClassifyUntaggingFoldersAsync(akStrL,
                                                         owner,
                                                         rest,
                                                         untagged,
                                                         notUntaggedNoPermission,
                                                         FSharpList<File>.Cons(folder,
                                                                                notUntaggedNoPermInGeneral),
                                                         startedUntaggingInBg,
                                                         decreasedTabbles,
                                                         whatToDoForRest);
                }));
        }));
    }
}
