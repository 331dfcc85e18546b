using System;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

/// <summary>
/// The closures of mainSplit4 that no file held, written from their callers: the body of
/// tagCtsMaybeRecursiveAndCreateRulesAndPopup, the folder steps it chains, the undo of an
/// automatic tagging and the checks on the popups on screen.
/// </summary>
public static partial class mainSplit4
{
    /// <summary>
    /// True while the one-click tagging popups are turned off ("disable these popups" sets the time
    /// until which they stay off).
    /// </summary>
    [Serializable]
    internal sealed class IsOneClickPopupDisabled : FSharpFunc<Unit, bool>
    {
        internal static readonly IsOneClickPopupDisabled Instance = new IsOneClickPopupDisabled();

        public override bool Invoke(Unit unitVar)
        {
            FSharpOption<DateTime> disabledUntil = mainSplit1.gDisableOneClickPopupsUntil;
            return disabledUntil != null && DateTime.Now <= disabledUntil.Value;
        }
    }

    /// <summary>
    /// A popup that groups the one-click taggings is on screen.
    /// </summary>
    [Serializable]
    internal sealed class VisiblePopupPredicate : FSharpFunc<wnd_popup, bool>
    {
        internal static readonly VisiblePopupPredicate Instance = new VisiblePopupPredicate();

        public override bool Invoke(wnd_popup po) => po.kind != null && po.kind.IsPkOneClickTaggingGrouped;
    }

    /// <summary>
    /// A one-click tagging popup, single or grouped, is on screen.
    /// </summary>
    [Serializable]
    internal sealed class VisiblePopupFilter : FSharpFunc<wnd_popup, bool>
    {
        internal static readonly VisiblePopupFilter Instance = new VisiblePopupFilter();

        public override bool Invoke(wnd_popup po) => po.kind != null && !po.kind.IsPkNormal;
    }

    /// <summary>
    /// The popup is the single one-click tagging popup of this applied rule.
    /// </summary>
    [Serializable]
    internal sealed class PopupMatchesRuleFilter : FSharpFunc<wnd_popup, bool>
    {
        public Tabbles_decl.appliedRuleGrouped rar;

        internal PopupMatchesRuleFilter(Tabbles_decl.appliedRuleGrouped rar)
        {
            this.rar = rar;
        }

        public override bool Invoke(wnd_popup po)
        {
            var single = po.kind as Tabbles_decl.popupKind.PkOneClickTaggingSingle;
            return single != null && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(single.Item, rar);
        }
    }

    /// <summary>
    /// Body of tagCtsMaybeRecursiveAndCreateRulesAndPopup: the files and links are tagged and their
    /// popup shown; then the folders are asked about, tagged and given their rules.
    /// </summary>
    [Serializable]
    internal sealed class TagCtsAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.ctInDbFormat> cts;
        public FSharpList<Tabbles_decl.phTag> akStrL;

        internal TagCtsAsync2(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.phTag> akStrL)
        {
            this.uid = uid;
            this.cts = cts;
            this.akStrL = akStrL;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<Tabbles_decl.ctInDbFormat> ctsFileSingoli = ListModule.Filter(CtPredicate.NotDirectoryFilterInstance, cts);
            FSharpList<Tabbles_decl.fileInDbFormat> cartelle = ListModule.Choose(DirectoryFileSelector.Instance, cts);
            FSharpAsync<dbFunctionsWithTransactions.tagResult> tagging = DefaultAsyncBuilder.Delay(new TagCtsAsync(akStrL, ctsFileSingoli));
            FSharpAsync<Unit> files = DefaultAsyncBuilder.Bind(tagging, FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<Unit>>.FromConverter(res => TagCtsResult(uid, akStrL, ctsFileSingoli, res)));
            return DefaultAsyncBuilder.Combine(files, DefaultAsyncBuilder.Delay(new FolderScanState(uid, akStrL, cartelle)));
        }
    }

    /// <summary>
    /// What tagging the files gave: on success the suggested tags and the panels learn of it and
    /// the popup follows; otherwise a popup says why nothing was tagged.
    /// </summary>
    internal static FSharpAsync<Unit> TagCtsResult(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<Tabbles_decl.ctInDbFormat> ctsFileSingoli, dbFunctionsWithTransactions.tagResult res)
    {
        switch (res.Tag)
        {
            case dbFunctionsWithTransactions.tagResult.Tags.Tagged:
                var tagged = (dbFunctionsWithTransactions.tagResult.Tagged)res;
                FSharpAsync<Unit> after = MiscAfterDb.afterCtsTagged(Misc.recalculateSuggestedAndUpdateAks.RecalculateSuggestedAndUpdateAks_Slow, tagged.tagsThatExistedInDb);
                FSharpFunc<Unit, FSharpAsync<Unit>> popups = new TagCtsMaybeRecursiveContinuation(uid, akStrL, ctsFileSingoli, tagged.ctsWhichIncreasedTheirTags);
                return AsyncPrimitives.MakeAsync(new BindUnitActivation(after, popups));
            case dbFunctionsWithTransactions.tagResult.Tags.NotTagged_TagWithoutPermission:
                string tagName = ((dbFunctionsWithTransactions.tagResult.NotTagged_TagWithoutPermission)res).Item;
                ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneInsufficientPermissions2).Replace("{T}", tagName));
                break;
            case dbFunctionsWithTransactions.tagResult.Tags.NotTagged_DriveForbidden:
                ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneDriveForbidden));
                break;
            case dbFunctionsWithTransactions.tagResult.Tags.NotTagged_filePathTooLongForDb:
                string path = ((dbFunctionsWithTransactions.tagResult.NotTagged_filePathTooLongForDb)res).item;
                ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneFilePathTooLong) + " " + path);
                break;
            case dbFunctionsWithTransactions.tagResult.Tags.NotTagged_urlTooLong:
                ShowError(Tabbles_decl.sd(Resource1.UrlTooLong));
                break;
            default:
                ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneYouDontHavePermissionToTagFiles));
                break;
        }
        return DefaultAsyncBuilder.Zero();
    }

    internal static void ShowError(string text)
    {
        popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), text, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
    }

    /// <summary>
    /// The folders part: when folders were given, every file panel drops its selection, then the
    /// user is asked how to tag each folder.
    /// </summary>
    internal sealed partial class FolderScanState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (cartelle.IsEmpty)
            {
                return DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<FSharpList<wnd_file_panel>> fps = Tabbles_decl.critSec(GetFilePanelsFunc.GetFilePanelsInstance);
            return AsyncPrimitives.MakeAsync(new AsyncBindPanels(fps, new PanelIterationStart(uid, akStrL, cartelle)));
        }
    }

    /// <summary>
    /// Tags the answered folders in the order they were asked about, each as its answer says, and
    /// pairs each with the outcome.
    /// </summary>
    internal static FSharpAsync<FSharpList<Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately>>> TagFoldersAsync(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<MiscAfterDb2.folderCatResult> ccs)
    {
        if (ccs.IsEmpty)
        {
            return DefaultAsyncBuilder.Return(FSharpList<Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately>>.Empty);
        }
        MiscAfterDb2.folderCatResult cc = ccs.Head;
        return DefaultAsyncBuilder.Bind(mainRec.tagSingleFolderOrScheduleForTagging(uid, cc.choice, cc.folder, akStrL), FSharpFunc<MiscAfterDb2.increasedTabblesImmediately, FSharpAsync<FSharpList<Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately>>>>.FromConverter(iti =>
            DefaultAsyncBuilder.Bind(TagFoldersAsync(uid, akStrL, ccs.Tail), FSharpFunc<FSharpList<Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately>>, FSharpAsync<FSharpList<Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately>>>>.FromConverter(rest =>
                DefaultAsyncBuilder.Return(FSharpList<Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately>>.Cons(Tuple.Create(cc, iti), rest))))));
    }

    /// <summary>
    /// The answers for the folders: the folders are tagged; a refusal other than a missing
    /// permission on a tag is told at once; then the permission check and the popup of the
    /// folders follow.
    /// </summary>
    internal sealed partial class FolderResultsContinuation
    {
        public override FSharpAsync<Unit> Invoke(FSharpList<MiscAfterDb2.folderCatResult> cartelleProcessateAnnotate)
        {
            FSharpList<MiscAfterDb2.folderCatResult> asked = ListModule.Reverse(cartelleProcessateAnnotate);
            return DefaultAsyncBuilder.Bind(TagFoldersAsync(uid, akStrL, asked), FSharpFunc<FSharpList<Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately>>, FSharpAsync<Unit>>.FromConverter(results =>
            {
                FSharpList<string> existsFolderWithPermissionError = FSharpList<string>.Empty;
                FSharpList<Tabbles_decl.fileInDbFormat> foldersWhichIncreasedTheirTabblesImmediately = FSharpList<Tabbles_decl.fileInDbFormat>.Empty;
                FSharpList<MiscAfterDb2.folderCatResult> done = FSharpList<MiscAfterDb2.folderCatResult>.Empty;
                foreach (Tuple<MiscAfterDb2.folderCatResult, MiscAfterDb2.increasedTabblesImmediately> r in ListModule.Reverse(results))
                {
                    MiscAfterDb2.increasedTabblesImmediately iti = r.Item2;
                    switch (iti.Tag)
                    {
                        case 0:
                            foldersWhichIncreasedTheirTabblesImmediately = FSharpList<Tabbles_decl.fileInDbFormat>.Cons(r.Item1.folder, foldersWhichIncreasedTheirTabblesImmediately);
                            done = FSharpList<MiscAfterDb2.folderCatResult>.Cons(r.Item1, done);
                            break;
                        case 3:
                            ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneYouDontHavePermissionToTagFiles));
                            break;
                        case 4:
                            existsFolderWithPermissionError = FSharpList<string>.Cons(((MiscAfterDb2.increasedTabblesImmediately.ItiNoBecauseNoPermission)iti).item.Item2, existsFolderWithPermissionError);
                            break;
                        case 5:
                            ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneFilePathTooLong) + " " + ((MiscAfterDb2.increasedTabblesImmediately.ItiNoBecausePathTooLongForDb)iti).item);
                            break;
                        case 6:
                            ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneDriveForbidden));
                            break;
                        default:
                            done = FSharpList<MiscAfterDb2.folderCatResult>.Cons(r.Item1, done);
                            break;
                    }
                }
                FSharpAsync<Unit> check = DefaultAsyncBuilder.Delay(new FolderCheckState(uid, akStrL, cartelleProcessateAnnotate, existsFolderWithPermissionError));
                FSharpAsync<Unit> popups = DefaultAsyncBuilder.Delay(new FolderProcessingState(uid, akStrL, done, existsFolderWithPermissionError, foldersWhichIncreasedTheirTabblesImmediately));
                return AsyncPrimitives.MakeAsync(new AsyncSequenceUnitAfterStep(check, new AsyncConstantUnitAfterStep(popups)));
            }));
        }
    }

    /// <summary>
    /// Tells which tags the user may not put on the folders.
    /// </summary>
    internal sealed partial class FolderCheckState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (!existsFolderWithPermissionError.IsEmpty)
            {
                string tags = ListUtils.aggregateStringList(", ", ListModule.Distinct(existsFolderWithPermissionError));
                ShowError(Tabbles_decl.sd(Resource1.taggingNotDoneInsufficientPermissions2).Replace("{T}", tags));
            }
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The popup of a single tagged folder: one for a folder that got its tags at once (and the
    /// rule for the files added later), another for a folder whose tagging was queued or whose
    /// rule only was made. Nothing is shown for several folders, nor after a permission error.
    /// </summary>
    internal sealed partial class FolderProcessingState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (!existsFolderWithPermissionError.IsEmpty)
            {
                return DefaultAsyncBuilder.Zero();
            }
            if (foldersWhichIncreasedTheirTabblesImmediately.Length == 1)
            {
                Tabbles_decl.fileInDbFormat folderName = foldersWhichIncreasedTheirTabblesImmediately.Head;
                return AsyncPrimitives.MakeAsync(new AsyncBindStep2(GetFolderTaggingInfoAsync(uid, folderName), new FolderPopupCallback(akStrL, folderName)));
            }
            if (foldersWhichIncreasedTheirTabblesImmediately.IsEmpty && cartelleProcessateAnnotate.Length == 1)
            {
                Tabbles_decl.fileInDbFormat folderName = cartelleProcessateAnnotate.Head.folder;
                return AsyncPrimitives.MakeAsync(new AsyncBindPopupResult(GetFolderTaggingInfoAsync(uid, folderName), new ShowFolderPopupContinuation(akStrL, folderName)));
            }
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// "Undo" of the one-click tagging popup: the tags the rule added are taken off the file again.
    /// </summary>
    internal sealed partial class PendingUntagState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<Tabbles_decl.phTag> ltagsAdded = ListModule.Map(FSharpFunc<Tabbles_decl.logicalTagWithColor, Tabbles_decl.phTag>.FromConverter(t => t.ltcLt), arg.argAddedSytador);
            FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> untag = dbFunctionsWithTransactions.untagCtsInDbAndQueueForRemovingMetadata(ltagsAdded, FSharpList<Tabbles_decl.ctInDbFormat>.Cons(Tabbles_decl.ctInDbFormat.NewCtFile(arg.argFi), FSharpList<Tabbles_decl.ctInDbFormat>.Empty));
            return AsyncPrimitives.MakeAsync(new BindUntagResult(untag, new UntagResultHandler(nome, tabblesStr, ltagsAdded)));
        }
    }
}
