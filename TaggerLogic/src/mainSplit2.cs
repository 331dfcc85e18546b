/*
 * Most methods here build F# async workflows by passing a closure object that holds their
 * arguments to DefaultAsyncBuilder.Delay, so no work runs until the caller starts or binds the
 * returned async. The closure classes do the real work. The file also holds a few synchronous
 * helpers: one picks a label for a quick-open arrange mode, one filters tabbles against what the
 * user is typing, and one validates database names. ComputeCategoryForTabbles chooses a color
 * lookup from the single selected tabble and maps the color to a category tuple. Two exception
 * handlers turn an InvalidOperationException into a workflow that completes with unit and rethrow
 * anything else.
 */
using System;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit2
  {
    /// <summary>
    /// Creates a deferred workflow that runs DeferredCtListAsync with the access-check callback, dp
    /// and the list to sort. Nothing is sorted until the async is started.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<FSharpList<ctInDbFormat>> sortCtsBg<a>(
      FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, a dp,
      FSharpList<ctInDbFormat> cts, userData uid)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
               new DeferredCtListAsync<a>(funThatThrowsIfYouLostAccessToThisFp, dp, cts));

    /// <summary>
    /// All arguments are stored in FileFilterContext. The filter string is passed on untrimmed.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders> calcCtsFromFolders<a>(
      FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, wnd_file_panel fp, a dp,
      userData uid, string file_filter_untrimmed, bool faiIlSortingDeiFile)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FileFilterContext<a>(funThatThrowsIfYouLostAccessToThisFp, fp,
               dp, uid, file_filter_untrimmed, faiIlSortingDeiFile));

    /// <summary>
    /// An AmqFlat mode whose inner tag is 1 gets the recently-linked-to-files label, and any other
    /// flat tag gets recently-used-first. Every non-flat mode maps to the alphabetical label.
    /// </summary>
    public static string string_of_arrange_mode_quick_open(arrange_mode_quick_dialog amq) => amq is arrange_mode_quick_dialog.AmqFlat
        ? ((arrange_mode_quick_dialog.AmqFlat) amq).Item.Tag != 1
            ? sd(Resource1.recently_used_first_3)
            : sd(Resource1.recently_linked_to_files_3)
        : sd(Resource1.alphabetical_r);

    /// <summary>
    /// compare is curried: it takes newEl first, then an element of li, and yields an async int.
    /// InsertPositionComputation does the search starting from curPos.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<int> calcPositionToInsert<a, b>(a newEl,
      FSharpFunc<a, FSharpFunc<b, FSharpAsync<int>>> compare, FSharpList<b> li, int curPos)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new InsertPositionComputation<a, b>(newEl, compare, li, curPos));

    /// <summary>
    /// Any key that is not FkCombo counts as having no matches. A combo has no matches only when no
    /// tabble in its list satisfies FormulaMatchPredicate, so an empty combo list returns true
    /// because Exists over an empty sequence is false.
    /// </summary>
    internal static bool IsFormulaWithoutMatches(formula_key fk)
    {
      if (!(fk is formula_key.FkCombo))
        return true;
      FSharpList<phTabble> tabbles = ((formula_key.FkCombo) fk).Item;
      return !SeqModule.Exists<phTabble>(FormulaMatchPredicate.Instance, tabbles);
    }

    /// <summary>
    /// Takes three curried callbacks for desktop search, file-panel search and combo search. These
    /// go to SearchUnitAsync together with the ItemsControl to fill, the optional file panel and
    /// the user data.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<Unit> fillHistoryMenu<a, b, c>(
      FSharpFunc<FSharpOption<a>,
          FSharpFunc<logicalTabbleWithInitData, FSharpFunc<TabOrigin, FSharpFunc<FSharpOption<b>,
          FSharpFunc<userData, FSharpAsync<Unit>>>>>> activateSearchDesktop, FSharpFunc<phTabble,
      FSharpFunc<TabOrigin,
          FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<c>,
              FSharpFunc<Misc.reset_file_filter,
                  FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp,
      FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel,
          FSharpFunc<userData, FSharpAsync<Unit>>>>>> createComboSearchFp, System.Windows.Controls.ItemsControl cm, FSharpOption<wnd_file_panel> mfp, userData uid)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SearchUnitAsync<a, b, c>(activateSearchDesktop,
               activateSearchFp, createComboSearchFp, cm, mfp, uid));

    /// <summary>
    /// Delays DelayedSortAsync over the sort mode and user.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<Unit> computeOrderedTabblesForQuickFlat(
      compact_sort sm, userData uid)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DelayedSortAsync(sm, uid));

    /// <summary>
    /// For input kinds with tags 1 to 4, the only tabbles accepted are set tabbles whose inner tag
    /// is 0, excluding the user's workspace, computer and favorites tabbles. Every other input kind
    /// accepts every tabble.
    /// </summary>
    public static bool akIsCompatibleWithUsersGoalOfTaggingOrOpening(userData uid, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, phTabble ak)
    {
      switch (ccsddt.Tag)
      {
        case 1:
        case 2:
        case 3:
        case 4:
          // Where tabbles are rejected outright. Any tabble that is not a where case is then cast
          // to the set case.
          if (ak is phTabble.PhysicalWhereCase)
            return false;
          var pts = (phTabble.PhysicalSetCase) ak;
          if (pts.Item.Tag != 0)
            return false;
          // Uses structural F# equality, so a tabble equal in value to one of the three special
          // tabbles is rejected even if it is a different instance.
          return !ak.Equals(uid.udWorkspaceTabble, LanguagePrimitives.GenericEqualityComparer)
                 && !ak.Equals(uid.udComputerTabble, LanguagePrimitives.GenericEqualityComparer)
                 && !ak.Equals(uid.udFavoritesTabble, LanguagePrimitives.GenericEqualityComparer);
        default:
          return true;
      }
    }

    /// <summary>
    /// ComboInitializer gets the palette colors, the window, the tabbles and the current category.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<Unit> rebuild_cat_list_wnd(
      FSharpOption<FSharpList<Db.getColorsInPaletteOfUserSortedResult>> colorsInPaletteOfUser, wnd_change_category wnd, FSharpList<Misc.AkaEntry> ists_non_neg,
      int confidAttuale, categOpt categAttuale)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ComboInitializer(colorsInPaletteOfUser, wnd, ists_non_neg,
               categAttuale));

    /// <summary>
    /// Delays LoadGroupsIntoWindow, which loads the assignable groups for the selected tag into
    /// wnd.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<Unit> rebuildGroupListWhenSingleTagWasSelected(
      FSharpOption<FSharpList<Db.getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabble, phTag tag,
      wnd_change_category wnd) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
        new LoadGroupsIntoWindow(groupsThatUserCanAssignToTabble, tag, wnd));

    /// <summary>
    /// The workspace variant uses LoadGroupsIntoPanelWorkflow with the user's groups.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<Unit> rebuildGroupListWhenWorkspaceWasSelected(FSharpOption<FSharpList<Db.getGroupsOfUserResult>> groupsThatUserCanAssignToTabble, wnd_change_category wnd)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadGroupsIntoPanelWorkflow(groupsThatUserCanAssignToTabble, wnd));

    /// <summary>
    /// The unit argument is ignored. Every call delays the same shared DelayUnitBody instance.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<Unit> DelayUnitAsync(Unit unitVar0)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(DelayUnitBody.Instance);
    }

    /// <summary>
    /// Yields an async bool that SetColorIfAppliable computes from the category data and the tabble
    /// entry.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<bool> IsAkaInCategory(categOptWithData cat_des, Misc.AkaEntry aka) =>
      ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SetColorIfAppliable(cat_des, aka));

    /// <summary>
    /// The generic parameters are declared as b, a, the reverse of changeColorToTagsAndPopup. The
    /// trailing unit argument is not forwarded.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<Unit> RebuildAksAfterDbUpdate<b, a>(
      FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,
          FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, Misc.bringIntoView>>, FSharpFunc<b,
          FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, wnd_change_category wnd,
      FSharpList<Misc.AkaEntry> ists_non_neg, b uid, Unit unitVar0) =>
      ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TabbleUpdateRunner<b, a>(onAksModifiedInDbUpdateDesktopAndFps, wnd,
          ists_non_neg, uid));

    public static global::Microsoft.FSharp.Control.FSharpAsync<Unit> changeColorToTagsAndPopup<a, b>(
      FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni,
          FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, Misc.bringIntoView>>, FSharpFunc<b,
          FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, wnd_change_category wnd,
      FSharpList<Misc.AkaEntry> ists_non_neg, b uid) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
        new DispatchTreeRebuild<a, b>(onAksModifiedInDbUpdateDesktopAndFps, wnd, ists_non_neg, uid));

    /// <summary>
    /// The cast accepts only TalTheseTabbles; any other case throws InvalidCastException. An empty
    /// selection goes through fail2, two or more tabbles yield (Cow_none, Co_none, 0), and a single
    /// tabble may get a color-based category.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<Tuple<categOptWithData, categOpt, int>> ComputeCategoryForTabbles(Misc.tabblesToAlter tabbles, Unit unitVar)
    {
      var selection = ((Misc.tabblesToAlter.TalTheseTabbles) tabbles).item;
      FSharpList<Misc.AkaEntry> aks = selection.Tabbles;
      // In an F# list, the empty list has a null TailOrNull. For [x], TailOrNull is the empty list
      // and its TailOrNull is null, which is how the next check detects two or more items.
      if (aks.TailOrNull == null)
      {
        var failed = fail2<Tuple<categOptWithData, categOpt, int>>("lcls-82_-8a");
        return AsyncPrimitives.MakeAsync(new CategoryTupleSuccessC(failed));
      }
      if (aks.TailOrNull.TailOrNull != null)
        return AsyncPrimitives.MakeAsync(new CategoryResultYield(
          new Tuple<categOptWithData, categOpt, int>(categOptWithData.Cow_none, categOpt.Co_none, 0)));

      phTabble tabble = aks.HeadOrDefault.Tabble;
      var ptw = tabble as phTabble.PhysicalWhereCase;
      if (ptw != null)
      {
        // Tag 1 is the extension-is case. Only an LftFile file type gets a color lookup; other
        // file types fall through to the none result.
        if (ptw.Item.Tag == 1)
        {
          var extensionIs = (physicalTabbleWhere.PtwExtensionIs) ptw.Item;
          var lftFile = extensionIs.Item as logicalFileType.LftFile;
          if (lftFile != null)
          {
            // The color lookup is delayed and then bound to ColorToCategoryMapper, which turns the
            // color into the result tuple.
            var colorLookup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(DeferredColorLookup(lftFile.Item));
            var toCategory = ColorToCategoryMapper;
            return AsyncPrimitives.MakeAsync(new CategoryToColorBind(colorLookup, toCategory));
          }
        }
      }
      else
      {
        var pts = (phTabble.PhysicalSetCase) tabble;
        // Tag 0 is the tag case. The tag's color is fetched and then mapped by TagColorToCategory.
        if (pts.Item.Tag == 0)
        {
          phTag tag = ((physicalTabbleSet.PtsTag) pts.Item).Item;
          var tagColor = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TagColorCall(tag));
          var toCategory = TagColorToCategory.Instance;
          return AsyncPrimitives.MakeAsync(new CategoryBindContinuation(tagColor, toCategory));
        }
      }

      // Reached by where tabbles other than extension-is on LftFile and by non-tag set tabbles.
      return AsyncPrimitives.MakeAsync(new CategoryResultReturn(
        new Tuple<categOptWithData, categOpt, int>(categOptWithData.Cow_none, categOpt.Co_none, 0)));
    }

    /// <summary>
    /// An InvalidOperationException becomes Zero, a workflow that completes with unit. Any other
    /// exception is rethrown through ExceptionDispatchInfo, which keeps its original stack trace.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<Unit> IgnoreInvalidOperation(Exception exn)
    {
      if (exn is InvalidOperationException)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      ExceptionDispatchInfo.Capture(exn).Throw();
      // Never reached because Throw always throws. It exists only because C# requires every path
      // to return a value.
      return null;
    }

    /// <summary>
    /// Behaves the same as IgnoreInvalidOperation.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<Unit> IgnoreInvalidOperationAlt(Exception exn)
    {
      if (exn is InvalidOperationException)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      ExceptionDispatchInfo.Capture(exn).Throw();
      return null;
    }

    /// <summary>
    /// The flag tells TagApplyClosure whether the tag also goes to descendants.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<Unit> ApplyTagAsync(wnd_change_category wnd, phTag tag, bool alsoApplyToDescendants)
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TagApplyClosure(wnd, tag, alsoApplyToDescendants));

    /// <summary>
    /// a must be a WPF Window. The close and cleanup callbacks are stored with the other arguments
    /// in TabblePropertiesDialogWorkflow.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<Unit> showTabblePropertiesDialog<a, b>(Misc.tabblesToAlter tabbles, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpOption<a> mfp2, FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode) where a : System.Windows.Window
        => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TabblePropertiesDialogWorkflow<a, b>(tabbles, close_dialog_if_open, mfp2,
               onAksModifiedInDbUpdateDesktopAndFps, cleanupCode));

    public static bool dbNameIsOk(string dbName) {
      // A null name throws NullReferenceException here.
      char[] chArray = dbName.ToCharArray();
      bool allCharsOk = ArrayModule.ForAll<char>(DbNameCharPredicate.Instance, chArray);
      bool notEmpty = dbName.Length > 0;
      bool firstIsLetter;
      // The first character is read only when the name is non-empty, which avoids an index error
      // on an empty array.
      if (notEmpty)
        firstIsLetter = char.IsLetter(chArray[0]);
      else
        firstIsLetter = false;
      // The result is the AND of all three checks. For "", ForAll is true but notEmpty is false,
      // so it returns false. For "1db", the first character is not a letter, so it returns false.
      return allCharsOk && firstIsLetter ? notEmpty : false;
    }
  }
