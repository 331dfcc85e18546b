using System;
using System.Linq;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    /// <summary>
    /// Cut (and, with Mode set to copy, copy) entry of the tag context menu.
    /// </summary>
    internal sealed partial class TabbleMenuContext
    {
        public Misc.clipboardTabbles.copyOrMove Mode = Misc.clipboardTabbles.copyOrMove.ComMove;

        internal void Invoke(object x, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PrepareClipboardAsync(akas, MenuKind, FilePanel, cleanupCode) { Mode = Mode });
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// The close entry is enabled for a tag that stands in the panel's address bar.
    /// </summary>
    internal static bool akaCanBeDeleted_2_(wnd_file_panel fp, Misc.AkaEntry aka)
    {
        return new AkaInPanelPredicate(fp).Invoke(aka);
    }

    /// <summary>
    /// The subtract entry follows the combine entry: the tag is not in the address bar yet and is
    /// not of the kind that combine refuses.
    /// </summary>
    internal static bool akaCanBeDetaggified_2_(wnd_file_panel fp, Misc.AkaEntry aka)
    {
        return new AkaNotActiveInPanel(fp).Invoke(aka) && !PtsTagOneChecker.Instance.Invoke(aka);
    }

    /// <summary>
    /// Close: takes the tags off the panel's address bar.
    /// </summary>
    internal static FSharpAsync<Unit> xwc(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, FSharpOption<wnd_file_panel> mfp2, Unit unitVar)
    {
        return mainSplit2b.remove_tabbles_from_atb(false, ListModule.Map(AkaToTabbleSelector.Instance, akas), mfp2.Value, uid);
    }

    /// <summary>
    /// A paste that fails (the clipboard is busy, a path cannot be read) shows the error.
    /// </summary>
    internal static FSharpAsync<Unit> xwd(Exception x)
    {
        popup.showPopup3(Tabbles_decl.sd(Resource1.error), x.Message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, EmptyAction.EmptyActionInstance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// When the root-disk check fails, the folder wording is used.
    /// </summary>
    internal static FSharpAsync<string> xwh(Exception x)
    {
        return AsyncPrimitives.MakeAsync(new PendingStringAsync(Tabbles_decl.sd(Resource1.displayAllShadowFilesInThisFolder)));
    }

    /// <summary>
    /// When the file name cannot be taken from the path, the whole path is shown.
    /// </summary>
    internal static FSharpAsync<string> xwi(Tabbles_decl.fileInDbFormat file, Exception x)
    {
        return AsyncPrimitives.MakeAsync(new StringAsyncActivation(file.fiPath));
    }

    /// <summary>
    /// Redraws the file panel: the header first, then, when the files are to be read again, the
    /// open folders, the files and tags of the address bar and the suggested tags; otherwise the
    /// items the panel already holds. Each redraw takes a new id, and a redraw that a newer one
    /// has overtaken stops at its next check.
    /// </summary>
    public static FSharpAsync<Unit> rebuildFilePanel(Misc.file_panel_rebuild_option _ricalc_files2, bool _stampa_perc, wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            Tabbles_decl.userData uid = Misc.getUid();
            FSharpAsync<Tuple<System.Windows.Style, string, bool, Tabbles_decl.formula_key>> header = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DisposeThenHeaderAsync(fp, uid));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(header, FSharpFunc<Tuple<System.Windows.Style, string, bool, Tabbles_decl.formula_key>, FSharpAsync<Unit>>.FromConverter(h =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Misc.getNextUniqueId(), FSharpFunc<long, FSharpAsync<Unit>>.FromConverter(myUniqueId =>
                {
                    FSharpAsync<Unit> grant = Tabbles_decl.critSec(FSharpFunc<Unit, Unit>.FromConverter(__ =>
                    {
                        Misc.gThreadEntitledToDrawFilePanel[fp] = myUniqueId;
                        return null;
                    }));
                    FSharpFunc<Unit, FSharpAsync<Unit>> termina = FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ => CheckDrawRightAsync(fp, myUniqueId, null));
                    FSharpAsync<Unit> draw = _ricalc_files2.IsFpr_recalc_files_no
                        ? ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RefreshFilePanelAsync(fp, ctToHighlight, myUniqueId, termina, uid, h.Item3, h.Item2, fp.ctsCached))
                        : ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadCtsFromFoldersStep(fp, ctToHighlight, myUniqueId, termina, uid, h.Item3, h.Item2));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(grant, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ => draw));
                }))));
        }));
    }

    /// <summary>
    /// Ends this redraw of the panel with OperationCanceledException once a newer redraw has
    /// taken the panel.
    /// </summary>
    internal static FSharpAsync<Unit> CheckDrawRightAsync(wnd_file_panel fp, long myUniqueId, Unit unitVar)
    {
        FSharpAsync<bool> overtaken = AsyncPrimitives.MakeAsync(new BindThreadCheckAsync(Tabbles_decl.critSec(new ReadDrawThreadId(fp)), new IsOtherThreadCheck(myUniqueId)));
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(overtaken, FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(anotherThreadIsEntitled =>
        {
            if (anotherThreadIsEntitled)
            {
                throw new OperationCanceledException();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));
    }

    /// <summary>
    /// A redraw that keeps the items selects and previews the item to highlight.
    /// </summary>
    internal static void PrepareFilePanel(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Unit unitVar)
    {
        if (ctToHighlight == null)
        {
            return;
        }
        Misc.ctToHighlight v = ctToHighlight.Value;
        fp.last_highlighted_ct = FSharpOption<Tabbles_decl.ctInDbFormat>.Some(v.aecd);
        if (v.aece)
        {
            fp.selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(v.aecd, FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
            comments.attivaPreviewDelFileInBg(v.aecd, fp);
        }
    }

    /// <summary>
    /// Writes to the log how many items the panel is about to show.
    /// </summary>
    internal static void logFilesToShow<T>(wnd_file_panel fp, FSharpList<T> cts)
    {
        myLog.logPrint("file panel \"" + fp.Title + "\": " + cts.Length + " items to show", null, false);
    }

    /// <summary>
    /// Once drawn, the item to highlight is brought into view and highlighted.
    /// </summary>
    internal static void xwl(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Unit unitVar)
    {
        if (ctToHighlight == null)
        {
            return;
        }
        Tabbles_decl.ctInDbFormat ct = ctToHighlight.Value.aecd;
        foreach (i_file_item ifi in Misc.getActivePanel(fp).Children.OfType<i_file_item>())
        {
            if (ifi.ifi_ct.Equals(ct, LanguagePrimitives.GenericEqualityComparer))
            {
                if (fp.last_highlighted_ifi != null)
                {
                    fp.last_highlighted_ifi.ifi_highlighted = false;
                }
                ifi.ifi_highlighted = true;
                fp.last_highlighted_ifi = ifi;
                fp.last_highlighted_ct = FSharpOption<Tabbles_decl.ctInDbFormat>.Some(ct);
                ifi.ifi_fwel.BringIntoView();
                return;
            }
        }
    }

    /// <summary>
    /// Suggested tags when the database gave none for the panel: those tied to the favourites
    /// or to the computer when that tag alone is open, otherwise none.
    /// </summary>
    internal static FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> xwm(wnd_file_panel fp, Tabbles_decl.userData uid, bool showTagsOfSubord, Unit unitVar)
    {
        Tabbles_decl.phTag single = null;
        if (fp.ats.TailOrNull != null && fp.ats.TailOrNull.TailOrNull == null
            && fp.ats.HeadOrDefault.atdAt.CurrentTab is Tabbles_decl.phTabble.PhysicalSetCase pts
            && pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag tag)
        {
            single = tag.Item;
        }
        if (single != null && single.Equals(uid.udFavoritesTag, LanguagePrimitives.GenericEqualityComparer))
        {
            return AsyncPrimitives.MakeAsync(new BindFavoriteTabbles(dbFunctionsWithTransactions.getTabblesInFav(), new FavoritesSuggestionComputation(fp, uid, showTagsOfSubord)));
        }
        if (single != null && single.Equals(uid.udComputerTag, LanguagePrimitives.GenericEqualityComparer))
        {
            return AsyncPrimitives.MakeAsync(new BindComputerTabbles(dbFunctionsWithTransactions.getTabblesInCompAsync(), new ComputerSuggestionComputation(fp, uid, showTagsOfSubord)));
        }
        return AsyncPrimitives.MakeAsync(new ResultReturner(null));
    }

    /// <summary>
    /// With the suggested tags known: the side tree is updated, then the items to show are taken
    /// from the database answer (or from the open folders) and drawn.
    /// </summary>
    internal static FSharpAsync<Unit> xwn(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, bool soloIlWorkspaceIsOpen, FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> sugg, Unit unitVar)
    {
        fp.SuggestedTabbles = sugg;
        FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1;
        if (suggestedTabblesAndAnnotatedCts != null && suggestedTabblesAndAnnotatedCts.Value is dbFunctionsWithTransactions.resultComputeSuggestedStep2.Rcs2Ok ok)
        {
            unsortedCts1 = SeqModule.ToList(ok.item.stca1AllCts);
        }
        else if (ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte onlyFolders)
        {
            unsortedCts1 = onlyFolders.item;
        }
        else if (ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro foldersAndMore)
        {
            unsortedCts1 = foldersAndMore.item;
        }
        else
        {
            unsortedCts1 = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
        }
        // Whether the user has a tag of his own, beside the workspace, computer and favourites.
        FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> all = Misc.gAllTabblesWithTheirParentChildRels ?? sugg;
        SystemTagFilter ownTag = new SystemTagFilter(uid);
        bool utenteHaCreatoAlmenoUnTag = all != null && all.Value.stcrAllSuggestedNodes2.Any(ownTag.Invoke);
        FSharpAsync<Unit> refresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DisplayRefreshStarter(fp, soloIlWorkspaceIsOpen));
        FSharpFunc<Unit, FSharpAsync<Unit>> next = new UpdateNoFilesTextStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, utenteHaCreatoAlmenoUnTag, unsortedCts1);
        return AsyncPrimitives.MakeAsync(new BindAsyncCall(refresh, next));
    }

    /// <summary>
    /// Only folders are open: their items are drawn at once, before the files and tags come
    /// from the database.
    /// </summary>
    [Serializable]
    internal sealed class OpenFoldersContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public long myUniqueId;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public FSharpList<Tabbles_decl.ctInDbFormat> folderCts;

        internal OpenFoldersContinuation(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, FSharpList<Tabbles_decl.ctInDbFormat> folderCts)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.folderCts = folderCts;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadCtsAndShowTagsStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders.NewCiSonoSoloCartelleAperte(folderCts), null, folderCts));
        }
    }

    /// <summary>
    /// Asks the database for the items and the suggested tags of the address bar, with the
    /// search options of the panel; a path too long for the database is shown and ends the
    /// redraw.
    /// </summary>
    [Serializable]
    internal sealed class AfterReceiveFilesStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public long myUniqueId;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        internal AfterReceiveFilesStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var tags = new System.Collections.Generic.List<Tabbles_decl.phTabble>();
            var tagsNeg = new System.Collections.Generic.List<Tabbles_decl.phTabble>();
            var negExts = new System.Collections.Generic.List<string>();
            var patterns = new System.Collections.Generic.List<string>();
            FSharpOption<string> extName = null;
            bool folderOpen = false, isUrl = false, isTagged = false, isNotUrl = false, isNotTagged = false, isAFolder = false, isNotAFolder = false;
            foreach (Tabbles_decl.activeTabbleAndData at in fp.ats)
            {
                Tabbles_decl.phTabble ak = at.atdAt.CurrentTab;
                if (ak is Tabbles_decl.phTabble.PhysicalSetCase pts)
                {
                    switch (pts.Item.Tag)
                    {
                        case Tabbles_decl.physicalTabbleSet.Tags.PtsTag: tags.Add(ak); break;
                        case Tabbles_decl.physicalTabbleSet.Tags.PtsFolder: folderOpen = true; break;
                        case Tabbles_decl.physicalTabbleSet.Tags.PtsIsUrl: isUrl = true; break;
                        default: isTagged = true; break;
                    }
                }
                else
                {
                    Tabbles_decl.physicalTabbleWhere ptw = ((Tabbles_decl.phTabble.PhysicalWhereCase)ak).Item;
                    switch (ptw)
                    {
                        case Tabbles_decl.physicalTabbleWhere.PtwTaggableNameContains c: patterns.Add(c.Item1); break;
                        case Tabbles_decl.physicalTabbleWhere.PtwExtensionIs e:
                            if (e.Item is Tabbles_decl.logicalFileType.LftFile f) { extName = FSharpOption<string>.Some(f.Item.lfeExt); } else { isAFolder = true; }
                            break;
                        case Tabbles_decl.physicalTabbleWhere.PtwExtensionIsNot e:
                            if (e.Item is Tabbles_decl.logicalFileType.LftFile f2) { negExts.Add(f2.Item.lfeExt); } else { isNotAFolder = true; }
                            break;
                        case Tabbles_decl.physicalTabbleWhere.PtwDoesNotHaveTag d: tagsNeg.Add(Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(d.Item1))); break;
                        case Tabbles_decl.physicalTabbleWhere.PtwIsNotAnUrl _: isNotUrl = true; break;
                        default: isNotTagged = true; break;
                    }
                }
            }
            if (file_filter_untrimmed.Trim() != "")
            {
                patterns.Add(file_filter_untrimmed.Trim());
            }
            FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder =
                ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte onlyFolders ? onlyFolders.item
                : ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro foldersAndMore ? foldersAndMore.item
                : FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
            FSharpAsync<dbFunctionsWithTransactions.computeSuggestedTabblesResult> search = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new dbFunctionsWithTransactions.CriticalSectionSuggestTabbles(
                terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp.lblStatusBar, "rebuildFilePanel", configFile.gSearchInFileContent, false, isNotUrl, false, extName, ListModule.OfSeq(negExts),
                ListModule.OfSeq(tags), ListModule.OfSeq(tagsNeg), ctsFromFolder, folderOpen, isUrl, isTagged, isAFolder, isNotAFolder, isNotTagged,
                ListModule.OfSeq(patterns), FSharpList<string>.Empty));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(search, FSharpFunc<dbFunctionsWithTransactions.computeSuggestedTabblesResult, FSharpAsync<Unit>>.FromConverter(res =>
            {
                if (res is dbFunctionsWithTransactions.computeSuggestedTabblesResult.CsreSomeInputPathTooLong tooLong)
                {
                    fp.dpStatusBar.Visibility = Visibility.Collapsed;
                    popup.showPopup3(Tabbles_decl.sd(Resource1.error), tooLong.item, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, EmptyAction.EmptyActionInstance);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> step2 = FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2>.Some(
                    dbFunctionsWithTransactions.resultComputeSuggestedStep2.NewRcs2Ok(((dbFunctionsWithTransactions.computeSuggestedTabblesResult.CsreOk)res).item));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new WorkspaceLoadState(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, step2));
            }));
        }
    }
}
