using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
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
    internal static FSharpAsync<Unit> removeAkasFromAddressBar(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, FSharpOption<wnd_file_panel> mfp2, Unit unitVar)
    {
        return mainSplit2b.remove_tabbles_from_atb(false, ListModule.Map(AkaToTabbleSelector.Instance, akas), mfp2.Value, uid);
    }

    /// <summary>
    /// A paste that fails (the clipboard is busy, a path cannot be read) shows the error.
    /// </summary>
    internal static FSharpAsync<Unit> showPasteError(Exception x)
    {
        popup.showPopup3(Tabbles_decl.sd(Resource1.error), x.Message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, EmptyAction.EmptyActionInstance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// When the root-disk check fails, the folder wording is used.
    /// </summary>
    internal static FSharpAsync<string> folderShadowFilesLabel(Exception x)
    {
        return AsyncPrimitives.MakeAsync(new PendingStringAsync(Tabbles_decl.sd(Resource1.displayAllShadowFilesInThisFolder)));
    }

    /// <summary>
    /// When the file name cannot be taken from the path, the whole path is shown.
    /// </summary>
    internal static FSharpAsync<string> pathWhenNoFileName(Tabbles_decl.fileInDbFormat file, Exception x)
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
        fp.last_highlighted_ct = FSharpOption<Tabbles_decl.ctInDbFormat>.Some(v.Ct);
        if (v.ShowPreview)
        {
            fp.selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(v.Ct, FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
            comments.attivaPreviewDelFileInBg(v.Ct, fp);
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
    internal static void highlightCtAfterDraw(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Unit unitVar)
    {
        if (ctToHighlight == null)
        {
            return;
        }
        Tabbles_decl.ctInDbFormat ct = ctToHighlight.Value.Ct;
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
    internal static FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> suggestedTabblesOfFavoritesOrComputer(wnd_file_panel fp, Tabbles_decl.userData uid, bool showTagsOfSubord, Unit unitVar)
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
    internal static FSharpAsync<Unit> drawItemsWithSuggestions(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, bool soloIlWorkspaceIsOpen, FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> sugg, Unit unitVar)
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
    internal sealed class OpenFoldersContinuation : AsyncThen<Unit>
    {
        internal OpenFoldersContinuation(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, FSharpList<Tabbles_decl.ctInDbFormat> folderCts)
            : base(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadCtsAndShowTagsStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, new dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte(folderCts), null, folderCts)))
        {
        }
    }

    /// <summary>
    /// Asks the database for the items and the suggested tags of the address bar, with the
    /// search options of the panel; a path too long for the database is shown and ends the
    /// redraw.
    /// </summary>
    internal sealed class AfterReceiveFilesStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        private readonly Func<Unit, FSharpAsync<Unit>> run;

        internal AfterReceiveFilesStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders)
        {
            run = unitVar =>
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
            };
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) => run(unitVar);
    }

    /// <summary>
    /// Keys of the file panel beside Ctrl+N and Delete: Backspace goes up to the parent folder,
    /// Alt+T opens the dialog that opens tags, Alt+Y moves to the search box, Ctrl+C and Ctrl+X
    /// copy and cut the selected tags, the arrow keys move the selection among the items and
    /// Enter opens the selected item. Enter in the search box searches: the panel is rebuilt, which
    /// reads the box. Other keys typed into a text box are left to it.
    /// </summary>
    internal static FSharpAsync<Unit> xxc(wnd_file_panel fp, Tabbles_decl.userData uid, System.Windows.Input.KeyEventArgs kea, System.Windows.Input.KeyGesture keyGesture, System.Windows.Input.KeyGesture keyGesture3, System.Windows.Input.KeyGesture keyGesture4, Unit unitVar)
    {
        if (kea.OriginalSource == fp.txt_search && kea.Key == System.Windows.Input.Key.Return)
        {
            kea.Handled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FilePanelRebuildStep(fp));
        }
        if (kea.OriginalSource is System.Windows.Controls.TextBox)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        if (keyGesture3.Matches(null, kea))
        {
            kea.Handled = true;
            return mainRec.go_to_parent_dir(fp, uid, ActivateSearchFunc.Instance);
        }
        if (keyGesture4.Matches(null, kea))
        {
            kea.Handled = true;
            return mainRec.uiQuickOpenTabbles(null, FSharpOption<Window>.Some(fp), FSharpOption<wnd_file_panel>.Some(fp), ContinueAfterQuickOpenFunc.Instance, Misc.QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu, uid);
        }
        if (keyGesture.Matches(null, kea))
        {
            kea.Handled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FocusSearchBox(fp));
        }
        if (!fp.sas.IsEmpty && new System.Windows.Input.KeyGesture(System.Windows.Input.Key.C, System.Windows.Input.ModifierKeys.Control).Matches(null, kea))
        {
            kea.Handled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FilePanelContext(fp));
        }
        if (!fp.sas.IsEmpty && new System.Windows.Input.KeyGesture(System.Windows.Input.Key.X, System.Windows.Input.ModifierKeys.Control).Matches(null, kea))
        {
            kea.Handled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FilePanelClosure(fp));
        }
        System.Windows.Controls.UIElementCollection items = Misc.getActivePanel(fp).Children;
        int selected = -1;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] is i_file_item ifi && new FileSelectionExistsFirst(fp).Invoke(ifi))
            {
                selected = i;
                break;
            }
        }
        switch (kea.Key)
        {
            case System.Windows.Input.Key.Left:
            case System.Windows.Input.Key.Up:
            case System.Windows.Input.Key.Right:
            case System.Windows.Input.Key.Down:
                if (items.Count == 0)
                {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                kea.Handled = true;
                int step = kea.Key == System.Windows.Input.Key.Left || kea.Key == System.Windows.Input.Key.Up ? -1 : 1;
                int next = selected < 0 ? 0 : Math.Max(0, Math.Min(items.Count - 1, selected + step));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PanelIndexStep(fp, next));
            case System.Windows.Input.Key.Enter:
                if (selected < 0)
                {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                kea.Handled = true;
                return mainSplit2b.doubleClickedIfi((i_file_item)items[selected], fp, null, ShowShadowFilesDialog.ShowShadowDialogFn, uid);
            default:
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A click on a tag of the side tree that has no children opens that tag in the panel.
    /// </summary>
    internal static FSharpAsync<Unit> openChildlessTreeTag(wnd_file_panel fp, Tabbles_decl.userData uid, ISelectableTabble ist_cliccato, Unit unitVar)
    {
        return mainRec.activateSearchFp(ist_cliccato.ist_ak, Tabbles_decl.TabOrigin.NewHtwa_from_file_panel(Tabbles_decl.htwagf.Htwagf_none), true, fp, null, Misc.reset_file_filter.Rf_reset_filter, uid, ist_cliccato.ist_dat);
    }

    /// <summary>
    /// The remove-from-parent entry of a tag clicked in a tree: enabled for one tag shown under
    /// a parent tag, which the click then detaches it from.
    /// </summary>
    internal static FSharpAsync<Unit> BuildUnlinkItems(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpFunc<Unit, Unit> cleanupCode, System.Windows.Controls.MenuItem mil_removeFromParentSic, Unit unitVar)
    {
        mil_removeFromParentSic.Header = Tabbles_decl.sd(Resource1.removeTabbleFromParentSic2);
        if (tkm is Misc.tabble_menu_kind.Tkm_clickedTabbleInTree inTree && inTree.item.Item1 != null
            && akas.TailOrNull != null && akas.TailOrNull.TailOrNull == null)
        {
            mil_removeFromParentSic.IsEnabled = true;
            mil_removeFromParentSic.Click += new RoutedEventHandler(new RemoveFromParentClickStarter(uid, cleanupCode, inTree.item.Item1.Value, akas.HeadOrDefault).Invoke);
        }
        else
        {
            mil_removeFromParentSic.IsEnabled = false;
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Fills the context menu of the tags in akas.
    /// </summary>
    public static FSharpAsync<Unit> fillTabbleContextMenu2(Tabbles_decl.userData uid, System.Windows.Controls.ItemsControl cm, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MenuItemState(uid, cm, akas, tkm, mfp2, cleanupCode));
    }

    /// <summary>
    /// First part of the tag menu: the open entry.
    /// </summary>
    internal sealed partial class MenuItemState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            string count = akas.Length.ToString();
            FSharpList<Misc.AkaEntry> ists_non_neg = ListModule.Filter(FSharpFunc<Misc.AkaEntry, bool>.FromConverter(aka => !(aka.Tabble is Tabbles_decl.phTabble.PhysicalWhereCase ptw && ptw.Item is Tabbles_decl.physicalTabbleWhere.PtwDoesNotHaveTag)), akas);
            Misc.tabble_menu_kind tkm = MenuKind;
            FSharpFunc<Unit, Unit> close_dialog_if_open = FSharpFunc<Unit, Unit>.FromConverter(_ =>
            {
                closeQuickDialogOfMenu(tkm, null);
                return null;
            });
            // What a double click on the tag does, which its menu entry shows in bold.
            Misc.cosaSuccederebbeAlDoppioClickSulTabble cosa;
            if (MenuKind.IsTkm_quick_dialog)
            {
                cosa = Misc.cosaSuccederebbeAlDoppioClickSulTabble.CsaOpen;
            }
            else if (FilePanel != null && akas.TailOrNull != null && akas.TailOrNull.TailOrNull == null)
            {
                cosa = new AkaInPanelPredicate(FilePanel.Value).Invoke(akas.HeadOrDefault) ? Misc.cosaSuccederebbeAlDoppioClickSulTabble.CsaClose : Misc.cosaSuccederebbeAlDoppioClickSulTabble.CsaCombine;
            }
            else
            {
                cosa = Misc.cosaSuccederebbeAlDoppioClickSulTabble.CsaUndefined;
            }
            MenuItem m_enter = new MenuItem();
            if (cosa.Tag == 0)
            {
                TextBlock bold = new TextBlock();
                bold.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(Tabbles_decl.sd(Resource1.open_))));
                m_enter.Header = bold;
            }
            else
            {
                m_enter.Header = Tabbles_decl.sd(Resource1.open_);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EnableAndWireMenu(uid, ItemsHost, akas, MenuKind, FilePanel, cleanupCode, close_dialog_if_open, count, cosa, m_enter, ists_non_neg, !ists_non_neg.IsEmpty));
        }
    }

    /// <summary>
    /// Fills the context menu of the files, folders and links in cts.
    /// </summary>
    public static FSharpAsync<Unit> fillFileContextMenu(System.Windows.Controls.ItemsControl cmToplevel, FSharpList<Tabbles_decl.ctInDbFormat> cts, wnd_file_panel fp, Tabbles_decl.userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            // With nothing selected this is the menu of the panel itself (openFilePanelContextMenu):
            // it starts with the new folder entry, which makes a folder in the folder open in the
            // panel (none when no folder is open).
            if (cts.IsEmpty)
            {
                MenuItem miNewFolder = new MenuItem { Header = "New folder" };
                miNewFolder.Click += (s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(mainSplit1.createNewFolderInCurrentLocationIfPossible(fp, uid)), null);
                cmToplevel.Items.Add(miNewFolder);
                cmToplevel.Items.Add(new Separator());
            }
            // The open entry, in bold, opens one item as its kind asks: a folder is entered in
            // the panel, a file opened, a link shown in the browser.
            MenuItem miCom = new MenuItem();
            TextBlock header = new TextBlock();
            header.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(Tabbles_decl.sd(Resource1.open_))));
            miCom.Header = header;
            if (cts.TailOrNull != null && cts.TailOrNull.TailOrNull == null)
            {
                Tabbles_decl.ctInDbFormat ct = cts.HeadOrDefault;
                Misc.command2 cmd;
                if (ct is Tabbles_decl.ctInDbFormat.CtUrl url)
                {
                    cmd = new Misc.command2.C2_open_url_in_browser(url.Item);
                }
                else if (ct is Tabbles_decl.ctInDbFormat.CtGen gen)
                {
                    cmd = new Misc.command2.C2_open_generic(gen.Item);
                }
                else if (((Tabbles_decl.ctInDbFormat.CtFile)ct).Item.fiIsDir)
                {
                    cmd = new Misc.command2.C2_enter_dir(((Tabbles_decl.ctInDbFormat.CtFile)ct).Item, false, Mouse.GetPosition(fp));
                }
                else
                {
                    cmd = new Misc.command2.C2_open_with_explorer(ct);
                }
                miCom.Tag = new Misc.command3(fp, cmd);
                miCom.Click += new RoutedEventHandler(new FileActionClickHandler2(uid).Invoke);
            }
            else
            {
                miCom.IsEnabled = false;
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocateExplorerMenuBuilder(cmToplevel, cts, fp, uid, miCom));
        }));
    }

    internal sealed partial class ExplorerMenuState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LocateExplorerMenuBuilder(cmToplevel, cts, fp, uid, miCom));
        }
    }

    /// <summary>
    /// Last part of the file menu: the properties entry, then a submenu with the path of the
    /// item, the files of the folder that are no longer on disk and the disk that holds it.
    /// </summary>
    internal sealed partial class PropertiesMenuClosure
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            cmToplevel.Items.Add(PropertiesItem);
            if (PropertiesItem.IsEnabled)
            {
                PropertiesItem.Click += new RoutedEventHandler(new FileActionMenuHandler(uid).Invoke);
            }
            MenuItem mAdvanced = new MenuItem();
            mAdvanced.Header = "Advanced";
            cmToplevel.Items.Add(mAdvanced);
            MenuItem mCopyPathToClip = new MenuItem();
            mCopyPathToClip.Header = Tabbles_decl.sd(Resource1.copypa);
            bool singleFile = Selection.TailOrNull != null && Selection.TailOrNull.TailOrNull == null && Selection.HeadOrDefault is Tabbles_decl.ctInDbFormat.CtFile;
            mCopyPathToClip.IsEnabled = singleFile;
            FSharpAsync<Unit> shadowEntry = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            if (singleFile)
            {
                Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)Selection.HeadOrDefault).Item;
                mCopyPathToClip.Tag = new Misc.command3(FilePanel, new Misc.command2.C2_copy_path_to_clipboard(file.fiPath));
                mCopyPathToClip.Click += new RoutedEventHandler(new FileActionClickRunner(uid).Invoke);
                if (file.fiIsDir)
                {
                    MenuItem mShadow = new MenuItem();
                    mShadow.Tag = new Misc.command3(FilePanel, new Misc.command2.C2_displayAllShadowFilesInThisFolder(file));
                    mShadow.Click += new RoutedEventHandler(new FileActionClickRunnerSecond(uid).Invoke);
                    shadowEntry = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SingleTagLabelBuilder(Selection)), FSharpFunc<string, FSharpAsync<Unit>>.FromConverter(label =>
                    {
                        mShadow.Header = label;
                        mAdvanced.Items.Add(mShadow);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }));
                }
            }
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MenuBuildClosure(Selection, FilePanel, mAdvanced, mCopyPathToClip));
            return AsyncPrimitives.MakeAsync(new BindStep(shadowEntry, new DelayedComputation(rest)));
        }
    }

    /// <summary>
    /// Readies a new file panel: its search options, tree, labels and event handlers.
    /// </summary>
    public static FSharpAsync<Unit> file_panel_init(wnd_file_panel fp, Tabbles_decl.userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ResetSearchPanel(fp, uid));
    }

    /// <summary>
    /// Opens the panel of the search options under the search box.
    /// </summary>
    internal static void showSearchOptionPanel(wnd_file_panel fp)
    {
        fp.borderSearchOptions.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// First stage of building the element of a tabble: the nucleus that fits the tabble, in a
    /// new TabbleControl; the parent it is shown under is set by the second stage.
    /// </summary>
    [Serializable]
    internal sealed class CreateTabbleControlAsync : FSharpFunc<Unit, FSharpAsync<TabbleControl>>
    {
        public Tabbles_decl.phTabble Tabble;
        public Tabbles_decl.what_canvas_to_put_tabble_into TargetCanvas;
        public bool selected;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.initTabbleElementData InitData;

        internal CreateTabbleControlAsync(Tabbles_decl.phTabble ak2, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, bool selected, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            this.Tabble = ak2;
            this.TargetCanvas = wctpti;
            this.selected = selected;
            this.uid = uid;
            this.InitData = dat;
        }

        public override FSharpAsync<TabbleControl> Invoke(Unit unitVar)
        {
            Tabbles_decl.phTabble ak = Tabble;
            Tabbles_decl.what_canvas_to_put_tabble_into wctpti = TargetCanvas;
            Tabbles_decl.initTabbleElementData dat = InitData;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(mainSplit2.uiCreateTabbleNucleusForLowMemoryOfAk(ak, uid, dat), FSharpFunc<FrameworkElement, FSharpAsync<TabbleControl>>.FromConverter(nucleus =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new TabbleControl((i_tabble_nucleus)nucleus, ak, wctpti, Tabbles_decl.labParentsForMoving.LpNotAvailable, dat))));
        }
    }

    /// <summary>
    /// After the database changed under a panel: its side tree, then its items, are read again.
    /// </summary>
    internal static FSharpAsync<Unit> refreshFilePanelAfterDbChange(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.ctInDbFormat> cts, wnd_file_panel fp)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SidePanelRebuildStep(fp));
    }

    /// <summary>
    /// A file panel that closes leaves the list of the open panels and the record of which
    /// redraw may draw on it.
    /// </summary>
    [Serializable]
    internal sealed class FilePanelClosingWork : FSharpFunc<Unit, Unit>
    {
        public wnd_file_panel fp;

        internal FilePanelClosingWork(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(Unit unitVar)
        {
            Misc.g_fps = ListModule.Filter(new mainSplit2b.IsOtherFilePanel(fp), Misc.g_fps);
            Misc.gThreadEntitledToDrawFilePanel.Remove(fp);
            return null;
        }
    }

    /// <summary>
    /// Nothing follows the closing work.
    /// </summary>
    internal static class ClosingContinuation { internal static readonly UnitAsyncFactory Instance = UnitAsyncFactory.Instance; }
}
