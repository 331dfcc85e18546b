/*
 * Builds the notification popups for contents that are already tagged and for one-click tagging,
 * and wraps several tagging steps as deferred F# asyncs. The wrapper methods only hand a helper
 * object to DefaultAsyncBuilder.Delay, so no work happens until the returned async is run. The
 * popup builders work differently: they assemble a list of (caption, async action) pairs and call
 * popup.showPopup3 immediately, then return an empty async. Which optional actions appear is read
 * from the mainSplit1 flags each time a popup is built. The visibility checks and
 * ShowOneClickTaggingPopup read popupBeforeDb.g_visible_popups to see which popups are currently
 * on screen.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

static partial class mainSplit4
{
    /// <summary>
    /// Shows the popup at call time and returns an async that does nothing. Each action list starts
    /// empty or with one entry, and the lists are joined at the end. The message and the no-action
    /// handler depend on whether akStrL holds exactly one tag.
    /// </summary>
    internal static FSharpAsync<Unit> ShowAlreadyAssociatedPopup(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL,
        Tabbles_decl.ctInDbFormat singoloCt, FSharpList<Tabbles_decl.phTag> tabbles,
        FSharpOption<System.Windows.Media.ImageSource> ic, string ctName, Unit unitVar)
    {
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append;
        // The first entry, built from LocateCtAction, is included for every kind of content.
        FSharpAsync<Unit> item =
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LocateCtAction(uid, singoloCt));
        op_Append = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
            new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.addFurtherTabbles2), item), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append2;
        // URLs and generic contents get no locate or open entries. Any other content is cast to
        // CtFile to reach its file record.
        if (!(singoloCt is Tabbles_decl.ctInDbFormat.CtUrl || singoloCt is Tabbles_decl.ctInDbFormat.CtGen))
        {
            Tabbles_decl.fileInDbFormat item2 = ((Tabbles_decl.ctInDbFormat.CtFile)singoloCt).Item;
            if (mainSplit1.gOneClickPopupShowLocateInTabbles)
            {
                // Reassigning item does not change the entry built earlier, because that tuple
                // already holds the previous async value.
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LocateFileContinuation(uid, item2));
                op_Append2 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                    new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.locateInTabbles), item),
                    FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
            }
            else
            {
                op_Append2 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
            }
        }
        else
        {
            op_Append2 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
        }
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append3;
        if (!(singoloCt is Tabbles_decl.ctInDbFormat.CtUrl || singoloCt is Tabbles_decl.ctInDbFormat.CtGen))
        {
            Tabbles_decl.fileInDbFormat item3 = ((Tabbles_decl.ctInDbFormat.CtFile)singoloCt).Item;
            if (mainSplit1.gOneClickPopupShowOpenFile)
            {
                // Directories never get an Open entry, even when the open-file flag is set.
                if (item3.fiIsDir)
                {
                    op_Append3 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
                }
                else
                {
                    item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OpenFileAction(item3));
                    op_Append3 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                        new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.open_), item),
                        FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                }
            }
            else
            {
                op_Append3 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
            }
        }
        else
        {
            op_Append3 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
        }
        // The final order is the first entry, then Open, then Locate. For example, a plain file
        // with both flags set gives three entries in that order. A URL gives only the first entry,
        // and a directory with both flags set gives the first entry and Locate.
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append4 =
            Operators.op_Append(op_Append,
                Operators.op_Append(op_Append3, op_Append2));
        // This is true only for a list of exactly one tag. An empty list has a null tail, so it
        // falls through to the general message, as do lists of two or more tags.
        if (akStrL.TailOrNull != null && akStrL.TailOrNull.TailOrNull == null)
        {
            Tabbles_decl.phTag headOrDefault = akStrL.HeadOrDefault;
            // The placeholders "(F)" and "(T)" in the resource text are replaced with the content
            // name and the single tag's pgName.
            popup.showPopup3(Tabbles_decl.sd(Resource1.infoLong),
                Tabbles_decl.sd(Resource1.already_assoc8_2)
                    .Replace("(F)", ctName).Replace("(T)", headOrDefault.pgName), op_Append4,
                Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal, ic, tabbles, NoActionFunction.NoActionInstance);

            // The popup has already been shown, so the returned async has nothing left to do.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // For zero or several tags only "(F)" is replaced, and NoActionAltFunction is passed
        // instead of NoActionFunction.
        popup.showPopup3(Tabbles_decl.sd(Resource1.infoLong),
            Tabbles_decl.sd(Resource1.already_assoc9_2).Replace("(F)", ctName), op_Append4,
            Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal, ic, tabbles, NoActionAltFunction.NoActionAltInstance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Only wraps FolderTaggingOptions in a delayed async. Nothing runs until the caller starts or
    /// binds the result.
    /// </summary>
    internal static FSharpAsync<Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<System.Windows.Media.ImageSource>, Tuple<string, FSharpAsync<Unit>>>> GetFolderTaggingInfoAsync(
        Tabbles_decl.userData uid, Tabbles_decl.fileInDbFormat folderName)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder
            .Delay<Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<System.Windows.Media.ImageSource>,
                Tuple<string, FSharpAsync<Unit>>>>(new FolderTaggingOptions(uid, folderName));
    }

    /// <summary>
    /// Only defers FolderTaggingStep with all five arguments. The work runs when the returned async
    /// is executed.
    /// </summary>
    internal static FSharpAsync<FSharpList<MiscAfterDb2.folderCatResult>> ProcessFolderCategoriesAsync(Tabbles_decl.userData uid,
        FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<Tabbles_decl.fileInDbFormat> folders,
        FSharpList<MiscAfterDb2.folderCatResult> cartelleProcessateAnnotate,
        FSharpOption<MiscAfterDb2.dct.t> whatToDo)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<MiscAfterDb2.folderCatResult>>(new FolderTaggingStep(uid, akStrL, folders,
            cartelleProcessateAnnotate, whatToDo));
    }

    /// <summary>
    /// Only defers TagCtsAsync2. Calling this method does nothing until the async is run.
    /// </summary>
    public static FSharpAsync<Unit> tagCtsMaybeRecursiveAndCreateRulesAndPopup(Tabbles_decl.userData uid,
        FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.phTag> akStrL)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TagCtsAsync2(uid, cts, akStrL));
    }

    internal static bool AnyPopupVisible(Unit unitVar0)
    {
        // This is true when a popup that groups the one-click taggings is on screen.
        return ListModule.Exists<wnd_popup>(VisiblePopupPredicate.Instance, popupBeforeDb.g_visible_popups);
    }

    /// <summary>
    /// Filter builds the whole matching list and then tests its length. Exists, used above, stops
    /// at the first match.
    /// </summary>
    internal static bool HasVisiblePopups(Unit unitVar0)
    {
        // This is true when any one-click tagging popup, single or grouped, is on screen.
        return ListModule.Filter<wnd_popup>(VisiblePopupFilter.Instance, popupBeforeDb.g_visible_popups).Length > 0;
    }

    /// <summary>
    /// Shows the grouped one-click popup at most once per matching rule. If a visible popup already
    /// matches rar, nothing is shown.
    /// </summary>
    internal static void ShowOneClickTaggingPopup(System.Windows.Media.ImageSource ic, Tabbles_decl.appliedRuleGrouped rar)
    {
        // TailOrNull is null only for an empty F# list. That means no popup in g_visible_popups
        // passed PopupMatchesRuleFilter for this rule.
        if (ListModule.Filter<wnd_popup>(new PopupMatchesRuleFilter(rar), popupBeforeDb.g_visible_popups).TailOrNull == null)
        {
            var words = Tabbles_decl.sd(Resource1.filesTaggedAuto_6r);
            // The popup's single action runs RestoreWindowAsync when clicked. It is delayed, so it
            // does not run while the popup is being built.
            FSharpAsync<Unit> details = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(RestoreWindowAsync.RestoreWindowInstance);
            popup.showPopup3(
                  Tabbles_decl.sd(Resource1.oneClickTagging),
                  words,
                  FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                        new Tuple<string, FSharpAsync<Unit>>(
                              Tabbles_decl.sd(Resource1.clickHereForDetails_2r),
                              details),
                        FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty),
                  Tabbles_decl.popupKind.PkOneClickTaggingGrouped,
                  Misc.popupColor.PopupColorOneClickTagging,
                  FSharpOption<System.Windows.Media.ImageSource>.Some(ic),
                  FSharpList<Tabbles_decl.phTag>.Empty, NoActionStep.Instance);
        }
    }

    /// <summary>
    /// Shows the single-file one-click popup immediately and returns an empty async. The Tag and
    /// Disable entries are always present. Locate in Tabbles, Locate in Explorer, Open, History and
    /// Copy Path are each added only when their mainSplit1 flag is set.
    /// </summary>
    internal static FSharpAsync<Unit> BuildSingleFileCreatedPopup(Tabbles_decl.appliedRuleGrouped arg, Tabbles_decl.userData uid,
        System.Windows.Media.ImageSource ic, string nome, Unit unitVar)
    {
        // The path is read once and shared by the Explorer and clipboard actions.
        string fiPath = arg.argFi.fiPath;
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append;
        // Tag is built first and stays the first entry in every popup.
        FSharpAsync<Unit> item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TagFileAction(arg, uid));
        op_Append = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
            new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.tagVerb2), item),
            FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append2;
        if (mainSplit1.gOneClickPopupShowLocateInTabbles)
        {
            item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LocateAppliedRuleInTabbles(arg, uid));
            op_Append2 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.locateInTabbles), item),
                FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        }
        else
        {
            op_Append2 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
        }
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append3;
        if (mainSplit1.gOneClickPopupShowLocateInExplorer)
        {
            item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LocateInExplorerAction(fiPath));
            op_Append3 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.locateExplorer), item),
                FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        }
        else
        {
            op_Append3 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
        }
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_AppendHistory;
        if (mainSplit1.gOneClickPopupShowHistory)
        {
            item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(ShowHistoryAction.RestoreWindowInstance);
            op_AppendHistory = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.history), item),
                FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        }
        else
        {
            op_AppendHistory = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
        }
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_AppendOpen;
        if (mainSplit1.gOneClickPopupShowOpenFile)
        {
            // A directory gets no Open entry even with the flag set. A file gets
            // OpenAppliedFileAction.
            if (arg.argFi.fiIsDir)
            {
                op_AppendOpen = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
            }
            else
            {
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OpenAppliedFileAction(arg));
                op_AppendOpen = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                    new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.open_), item),
                    FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
            }
        }
        else
        {
            op_AppendOpen = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
        }
        // Disable is built unconditionally and is placed last by the append chain below.
        item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(DisablePopupsAction.DisablePopupsInstance);
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append5 =
            FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.disableThesePopups),
                    item), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append6;
        if (mainSplit1.gOneClickPopupShowCopyToClipboard)
        {
            item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CopyPathAction(fiPath));
            op_Append6 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(Resource1.copypa), item),
                FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        }
        else
        {
            op_Append6 = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty;
        }
        // The order is Tag, Locate in Tabbles, Explorer, Open, History, Copy Path, Disable. For
        // example, with every flag off, a file gets just Tag and Disable. With every flag on, a
        // directory gets six entries, all but Open.
        FSharpList<Tuple<string, FSharpAsync<Unit>>> op_Append7 =
            Operators.op_Append(op_Append,
                Operators.op_Append(op_Append2, Operators.op_Append(op_Append3, Operators.op_Append(op_AppendOpen,
                    Operators.op_Append(op_AppendHistory, Operators.op_Append(op_Append6, op_Append5))))));
        // The popup kind carries arg, so this popup stays linked to its rule. "(F)" in the message
        // is replaced with nome.
        popup.showPopup3(Tabbles_decl.sd(Resource1.oneClickTagging),
            Tabbles_decl.sd(Resource1.fileFCreated)
                .Replace("(F)", nome), op_Append7,
            Tabbles_decl.popupKind.NewPkOneClickTaggingSingle(arg), Misc.popupColor.PopupColorOneClickTagging,
            FSharpOption<System.Windows.Media.ImageSource>.Some(ic),
            FSharpList<Tabbles_decl.phTag>.Empty, NoActionStep.Instance);

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Defers building the file-created popup. The AppliedRuleContext helper receives the same four
    /// values.
    /// </summary>
    internal static FSharpAsync<Unit> ShowFileCreatedAsync(Tabbles_decl.appliedRuleGrouped arg, Tabbles_decl.userData uid,
        System.Windows.Media.ImageSource ic, string nome, Unit unitVar0)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder
            .Delay<Unit>(new AppliedRuleContext(arg, uid, ic, nome));
    }

    /// <summary>
    /// Only wraps AddAppliedRuleStep with arg, osa and suppressPopups. Nothing runs until the async
    /// is executed.
    /// </summary>
    public static FSharpAsync<Unit> showTaggingPopupAux(Tabbles_decl.appliedRuleGrouped arg,
        Misc.onlyShowAddedTags osa, bool suppressPopups)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddAppliedRuleStep(arg, osa, suppressPopups));
    }

    /// <summary>
    /// Maps a content to Some(file record) when it is a directory file, and to None in every other
    /// case.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryFileSelector : FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpOption<Tabbles_decl.fileInDbFormat>>
    {
        /// <summary>
        /// Holds no state, so one shared instance can be reused wherever this mapping is needed.
        /// </summary>
        internal static readonly DirectoryFileSelector Instance = new DirectoryFileSelector();

        internal DirectoryFileSelector()
        {
        }

        public override FSharpOption<Tabbles_decl.fileInDbFormat> Invoke(Tabbles_decl.ctInDbFormat _arg2)
        {
            Tabbles_decl.ctInDbFormat ctInDbFormat = _arg2;
            // Generic contents and anything that is not CtFile, such as URLs, are rejected before
            // the cast below.
            if (ctInDbFormat is Tabbles_decl.ctInDbFormat.CtGen ||
                !(ctInDbFormat is Tabbles_decl.ctInDbFormat.CtFile))
            {
                // Null is how F# represents None for an option, so callers see None here.
                return null;
            }
            Tabbles_decl.fileInDbFormat item = ((Tabbles_decl.ctInDbFormat.CtFile)_arg2).Item;
            if (item.fiIsDir)
            {
                return FSharpOption<Tabbles_decl.fileInDbFormat>.Some(item);
            }
            // Ordinary files give None as well, so only directories pass through.
            return null;
        }
    }

    [Serializable]
    internal sealed partial class CtPredicate : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
    {
        internal CtPredicate()
        {
        }
    }
}
