/*
 * Builds, out of small closure objects, the F# async steps that compute suggested tabbles for a
 * file panel, refresh its side tree, sort its cts, record and draw a highlight and reset cursors.
 * Each FSharpFunc over an AsyncActivation is wrapped by AsyncPrimitives.MakeAsync and runs only
 * when that async is started. When it runs, it either resumes the continuation with a stored value
 * or uses AsyncPrimitives.Bind to run one computation and feed its result to a binder.
 * SuggestionStarter chains a critical-section read of a bool into SuggestionBinder, which picks
 * the suggestion source, and DisplayRefreshStarter chains Tabbles_decl.disp() into
 * AspectRefresher. Everything a step needs, such as the panel, user data and flags, is captured in
 * fields at construction.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
  internal sealed partial class ResultReturner : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>, AsyncReturn>
  {
    /// <summary>
    /// Resumes ctxt successfully with value, so the async completes at once with that stored option
    /// and does no further work.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> ctxt)
    {
      return AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Async body that completes immediately with the option captured at construction, running no
  /// computation when it is started.
  /// </summary>
  [Serializable]
  internal sealed class ValueReturner : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> value;

    [DebuggerNonUserCode]
    internal ValueReturner(FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> ctxt)
    {
      return AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Continuation for SuggestionStarter: it receives the bool read under the critical section and
  /// returns the async that yields the suggestion result, chosen by whether a step-2 result was
  /// supplied and, if so, by its case.
  /// </summary>
  [Serializable]
  internal sealed class SuggestionBinder : FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>>
  {
    public wnd_file_panel fp;

    public Tabbles_decl.userData uid;

    /// <summary>
    /// None means nothing was precomputed; Invoke shows how each case, including None, is handled.
    /// </summary>
    public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

    [DebuggerNonUserCode]
    internal SuggestionBinder(wnd_file_panel fp, Tabbles_decl.userData uid, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts)
    {
      this.fp = fp;
      this.uid = uid;
      this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
    }

    public override FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> Invoke(bool showTagsOfSubord)
    {
      // No precomputed step-2 result, so the whole suggestion is delegated to suggestedTabblesOfFavoritesOrComputer, which is passed
      // the subordinate-tags flag and null.
      if (this.suggestedTabblesAndAnnotatedCts is null)
        return mainSplit3.suggestedTabblesOfFavoritesOrComputer(fp, uid, showTagsOfSubord, null);
      FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts = this.suggestedTabblesAndAnnotatedCts;
      // Only tag 0 (Rcs2Ok, by the cast below) computes suggestions; tags 1 to 3 all take the
      // timeout path, and any other tag takes the path-too-long path.
      switch (suggestedTabblesAndAnnotatedCts.Value.Tag)
      {
        case 0:
          sqlServerInterop.suggestedTabblesAndCts1 rcs2Ok = ((dbFunctionsWithTransactions.resultComputeSuggestedStep2.Rcs2Ok) (object) suggestedTabblesAndAnnotatedCts.Value).item;
          // Recomputes from the panel's current ats, passing false and the SuggestedCalc carried
          // by the Ok case; showTagsOfSubord is not used on this branch.
          FSharpAsync<Tabbles_decl.suggestedTabblesComputationResult> tabblesCalcAll = MiscAfterDb.computeSuggestedTabblesPart2CalcolaOutmost<bool>(FSharpOption<FSharpList<Tabbles_decl.activeTabbleAndData>>.Some(fp.ats), false, rcs2Ok.SuggestedCalc);
          FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>> wrapAsOption = mainSplit3.WrapSuggestedResultAsOption.Instance;
          // The plain result is bound to wrapAsOption so this branch yields the same option type
          // as the failure branches and the suggestedTabblesOfFavoritesOrComputer path.
          return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>(new mainSplit3.BindSuggestedResult(tabblesCalcAll, wrapAsOption));
        case 1:
        case 2:
        case 3:
          // fail2 is called here, when the binder is invoked, not when the returned async later
          // runs; whatever it returns is the value that async resumes with.
          FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> timeoutResult = Tabbles_decl.fail2<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>("timeout fdu8ejiu3n");
          return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>(new mainSplit3.ResumeWithStoredOptionTwo(timeoutResult));
        default:
          // Same eager call as the timeout branch, but its result is wrapped in
          // ResumeWithStoredOptionOne instead.
          FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> pathTooLongResult = Tabbles_decl.fail2<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>("path too long already managed cjri84u8r84j4");
          return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>(new mainSplit3.ResumeWithStoredOptionOne(pathTooLongResult));
      }
    }
  }

  /// <summary>
  /// Async body that, when started, runs computation and hands its bool to binder, continuing ctxt
  /// with binder's result; SuggestionStarter uses it to chain the flag read into SuggestionBinder.
  /// </summary>
  [Serializable]
  internal sealed class BindSuggestionComputation : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>> binder;

    [DebuggerNonUserCode]
    internal BindSuggestionComputation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> ctxt)
    {
      return AsyncPrimitives.Bind<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, bool>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Entry step for the suggestion computation, invoked with unit; its captured flag decides
  /// whether any suggestion work is done at all.
  /// </summary>
  [Serializable]
  internal sealed class SuggestionStarter : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>>
  {
    public wnd_file_panel fp;

    public Tabbles_decl.userData uid;

    public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

    /// <summary>
    /// When true, Invoke skips both the critical section and SuggestionBinder.
    /// </summary>
    public bool soloIlWorkspaceIsOpen;

    [DebuggerNonUserCode]
    internal SuggestionStarter(wnd_file_panel fp, Tabbles_decl.userData uid, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, bool soloIlWorkspaceIsOpen)
    {
      this.fp = fp;
      this.uid = uid;
      this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
      this.soloIlWorkspaceIsOpen = soloIlWorkspaceIsOpen;
    }

    public override FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> Invoke(Unit unitVar)
    {
      if (this.soloIlWorkspaceIsOpen)
      {
        // Misc.gAllTabblesWithTheirParentChildRels is read now, at Invoke time, so a change to it
        // before the returned async runs is not seen.
        FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> gallTabblesWithTheirParentChildRels = Misc.gAllTabblesWithTheirParentChildRels;
        return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>(new mainSplit3.ResumeWithNone(gallTabblesWithTheirParentChildRels));
      }
      else
      {
        FSharpFunc<Unit, bool> action = (FSharpFunc<Unit, bool>) mainSplit3.ShowSubordinateTagsGetter.Instance;
        // The bool from ShowSubordinateTagsGetter is obtained through Tabbles_decl.critSec, and
        // only that bool, together with the captured fields, reaches SuggestionBinder.
        FSharpAsync<bool> computation = Tabbles_decl.critSec<bool>(action);
        FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>> binder = new mainSplit3.SuggestionBinder(fp, uid, suggestedTabblesAndAnnotatedCts);
        return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>>(new mainSplit3.BindSuggestionComputation(computation, binder));
      }
    }
  }

  /// <summary>
  /// Predicate over phTabble values, keyed to one user's three special tags; unlike the other
  /// closures here, it is a plain class with an internal Invoke, not an FSharpFunc.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class SystemTagFilter
  {
    public Tabbles_decl.userData uid;

    public SystemTagFilter(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    internal bool Invoke(Tabbles_decl.phTabble ak)
    {
      Tabbles_decl.phTabble phTabble = ak;
      // Only a PhysicalSetCase holding a PtsTag can pass; any other shape, including other
      // physicalTabbleSet tags, returns false.
      if (phTabble is Tabbles_decl.phTabble.PhysicalSetCase pts && pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsTag)
      {
        Tabbles_decl.phTag phTag = ((Tabbles_decl.physicalTabbleSet.PtsTag) (object) pts.Item).Item;
        // True only when the tag differs from all three of the user's workspace, computer and
        // favorites tags under F# generic equality; for example, a tag equal to udFavoritesTag
        // yields false.
        return !phTag.Equals(this.uid.udWorkspaceTag, LanguagePrimitives.GenericEqualityComparer) && !phTag.Equals(this.uid.udComputerTag, LanguagePrimitives.GenericEqualityComparer) && !phTag.Equals(this.uid.udFavoritesTag, LanguagePrimitives.GenericEqualityComparer);
      }
      return false;
    }
  }

  /// <summary>
  /// Runs after Tabbles_decl.disp() through DisplayRefreshStarter, and in one call either refreshes
  /// the side tree or selects the all-tabbles item, never both.
  /// </summary>
  [Serializable]
  internal sealed class AspectRefresher : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    public bool soloIlWorkspaceIsOpen;

    [DebuggerNonUserCode]
    internal AspectRefresher(wnd_file_panel fp, bool soloIlWorkspaceIsOpen)
    {
      this.fp = fp;
      this.soloIlWorkspaceIsOpen = soloIlWorkspaceIsOpen;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The refresh happens when not in workspace-only mode, or when the all-tabbles item is
      // already selected; only workspace-only mode with that item unselected goes to the selection
      // branch.
      if (!this.soloIlWorkspaceIsOpen || this.fp.tiAllTabbles.IsSelected)
      {
        MiscAfterDb2.aggiornaAspettoDeiTabbleNelSideTreeInBaseAllaSituazione(this.fp);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // On this branch the aspect refresh is not called here; the only effect is the selection.
      this.fp.tiAllTabbles.IsSelected = true;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs computation and then binder, both unit-valued, continuing ctxt; DisplayRefreshStarter
  /// uses it to order disp() before AspectRefresher.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Unit-to-async entry for the side-tree refresh; each invocation builds a fresh AspectRefresher
  /// from the captured panel and flag.
  /// </summary>
  [Serializable]
  internal sealed class DisplayRefreshStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    public bool soloIlWorkspaceIsOpen;

    [DebuggerNonUserCode]
    internal DisplayRefreshStarter(wnd_file_panel fp, bool soloIlWorkspaceIsOpen)
    {
      this.fp = fp;
      this.soloIlWorkspaceIsOpen = soloIlWorkspaceIsOpen;
    }

    /// <summary>
    /// AspectRefresher touches WPF tree items, so it is bound to run only after
    /// Tabbles_decl.disp() completes, not called directly.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) => AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindUnitComputation(Tabbles_decl.disp(), (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit3.AspectRefresher(this.fp, this.soloIlWorkspaceIsOpen)));
  }

  /// <summary>
  /// Completes at once with the captured list; SortCtsContinuation uses it to return cts that are
  /// passed through without sorting.
  /// </summary>
  [Serializable]
  internal sealed class ListReturner : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>, AsyncReturn>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> Cts;

    [DebuggerNonUserCode]
    internal ListReturner(FSharpList<Tabbles_decl.ctInDbFormat> cts) => this.Cts = cts;

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>> ctxt) => AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>.Success(ctxt, this.Cts);
  }

  /// <summary>
  /// Chooses the cts list to show: it either passes the folder cts straight through or sorts
  /// unsortedCts1 in the background.
  /// </summary>
  [Serializable]
  internal sealed class SortCtsContinuation : FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>>
  {
    public wnd_file_panel fp;

    /// <summary>
    /// Handed to sortCtsBg wrapped in Some; this class never calls it itself.
    /// </summary>
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

    public Tabbles_decl.userData uid;

    public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

    public FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1;

    [DebuggerNonUserCode]
    internal SortCtsContinuation(
      wnd_file_panel fp,
      FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
      Tabbles_decl.userData uid,
      dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders,
      FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1)
    {
      this.fp = fp;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
      this.uid = uid;
      this.ctsFromFolders = ctsFromFolders;
      this.unsortedCts1 = unsortedCts1;
    }

    public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(Unit unitVar)
    {
      dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders = this.ctsFromFolders;
      // Only the CiSonoSoloCartelleAperte case returns its own item list unsorted; every other
      // case, _NonCiSonoCartelleAperte included, falls through to sorting unsortedCts1, not the
      // folder list.
      if (!(ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders._NonCiSonoCartelleAperte) && ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte)
      {
        dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte sonoSoloCartelleAperte = (dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte) ctsFromFolders;
        FSharpList<Tabbles_decl.ctInDbFormat> e = sonoSoloCartelleAperte.item;
        return AsyncPrimitives.MakeAsync<FSharpList<Tabbles_decl.ctInDbFormat>>(new mainSplit3.ListReturner(e));
      }
      // The sort uses DispatcherPriority.Normal and the user data captured at construction.
      FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> async = mainSplit2.sortCtsBg<DispatcherPriority>(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>>.Some(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp), this.fp, DispatcherPriority.Normal, this.unsortedCts1, this.uid);
      return async;
    }
  }

  /// <summary>
  /// Unit step that calls highlightCtAfterDraw synchronously for the captured option, passing null
  /// as its third argument, and then completes.
  /// </summary>
  [Serializable]
  internal sealed class HighlightDisplayThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    public FSharpOption<Misc.ctToHighlight> ctToHighlight;

    [DebuggerNonUserCode]
    internal HighlightDisplayThunk(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
    {
      this.fp = fp;
      this.ctToHighlight = ctToHighlight;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      mainSplit3.highlightCtAfterDraw(this.fp, this.ctToHighlight, null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same unit-to-unit bind as BindUnitComputation: when started with ctxt, it runs computation and
  /// then binder.
  /// </summary>
  [Serializable]
  internal sealed class BindDispatchStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindDispatchStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Records the highlight's ct as the panel's last highlighted ct, without drawing anything.
  /// </summary>
  [Serializable]
  internal sealed class HighlightSetter : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    public Misc.ctToHighlight Highlight;

    [DebuggerNonUserCode]
    internal HighlightSetter(wnd_file_panel fp, Misc.ctToHighlight highlight)
    {
      this.fp = fp;
      this.Highlight = highlight;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Overwrites any earlier value, so only the most recent highlight is kept.
      this.fp.last_highlighted_ct = FSharpOption<Tabbles_decl.ctInDbFormat>.Some(this.Highlight.Ct);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Identical in behaviour to BindUnitComputation and BindDispatchStep: it runs computation, then
  /// binder, continuing ctxt.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitComputationThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitComputationThird(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Puts the arrow cursor back on both the panel itself and its active panel.
  /// </summary>
  [Serializable]
  internal sealed class ResetCursors : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    [DebuggerNonUserCode]
    internal ResetCursors(wnd_file_panel fp) => this.fp = fp;

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ((FrameworkElement) this.fp).Cursor = Cursors.Arrow;
      // The active panel is looked up when this step runs, so the cursor is reset on whichever
      // panel Misc.getActivePanel returns at that moment.
      Panel activePanel = Misc.getActivePanel(this.fp);
      ((FrameworkElement) activePanel).Cursor = Cursors.Arrow;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
}
