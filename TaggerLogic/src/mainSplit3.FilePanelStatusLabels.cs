/*
 * Builds the last part of an async chain that, once a sorted list arrives, updates the file
 * panel's status bar and its two search labels in a fixed order. BindSortedCtsStep feeds the list
 * from its computation into SortedCtsHandler, which waits on Tabbles_decl.disp() and then runs
 * StatusBarResetStep. That step collapses the status bar, may queue highlighting, and hands over
 * to SearchAllFilesLabelStep, which hands over to SearchAgainLabelStep. Each next step is wrapped
 * in Delay and bound after the current one, so its UI changes run only after the earlier work
 * completes. The same nine captured values travel from step to step, joined by sortedCts1 once the
 * list is known.
 */
using System;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainSplit3
{
  internal sealed partial class SearchAgainLabelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Stores the values handed on by SearchAllFilesLabelStep so that Invoke can build the
    /// following step with the same arguments, in the same order.
    /// </summary>
    internal SearchAgainLabelStep(wnd_file_panel fp,
                                  FSharpOption<Misc.ctToHighlight> ctToHighlight,
                                  long myUniqueId,
                                  FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
                                  Tabbles_decl.userData uid,
                                  bool thereIsAFolderInAtb,
                                  string file_filter_untrimmed,
                                  dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders,
                                  FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts,
                                  FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1)
    {
      this.FilePanel = fp;
      this.ctToHighlight = ctToHighlight;
      this.myUniqueId = myUniqueId;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
      this.uid = uid;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.file_filter_untrimmed = file_filter_untrimmed;
      this.ctsFromFolders = ctsFromFolders;
      this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
      this.sortedCts1 = sortedCts1;
    }

    /// <summary>
    /// Sets the visibility of the search-again label, then returns a computation that starts
    /// DelayedSearchAgainStep only after an immediately completing step.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The filter is compared untrimmed and exactly. A filter of " " counts as non-empty and
      // shows the label. string.Equals(null, "") is false, so a null filter also shows it.
      if (string.Equals(file_filter_untrimmed, ""))
        (FilePanel.lblSearchAgainInTabbles).Visibility = Visibility.Collapsed;
      else
        (FilePanel.lblSearchAgainInTabbles).Visibility = Visibility.Visible;

      // Zero completes at once with unit. It gives the bind a first computation, because the label
      // change above has already happened synchronously.
      var labelStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay means DelayedSearchAgainStep's Invoke does not run when this line runs. It runs only
      // when the bound chain reaches it.
      var rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new DelayedSearchAgainStep(FilePanel, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, sortedCts1));
      // The label change and this async value are produced when Invoke is called. The delayed rest
      // starts only when the returned async is itself started.
      return AsyncPrimitives.MakeAsync<Unit>(new BindVisibilityStep(labelStep, new ConstantSearchAgainStep(rest)));
    }
  }

  /// <summary>
  /// Adapts an already built async into the unit-taking function that Bind expects as its
  /// continuation. The unit argument is ignored.
  /// </summary>
  [Serializable]
  internal sealed class ConstantComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// The computation returned on every call. The same instance is returned each time, not
    /// rebuilt.
    /// </summary>
    public FSharpAsync<Unit> computation2;

    internal ConstantComputation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Returns the stored async unchanged. Any work it holds starts only when the bind runs it.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Runs computation1 and then part2 within the activation context passed in.
  /// SearchAllFilesLabelStep uses it to order its label step before SearchAgainLabelStep.
  /// </summary>
  [Serializable]
  internal sealed class BindSearchAgainStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindSearchAgainStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// AsyncPrimitives.Bind starts computation1 in ctxt and passes its unit result to part2. part2
    /// runs only if computation1 completes normally, so an exception or cancellation skips the
    /// later steps.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Sets the visibility of the search-all-files label, then chains SearchAgainLabelStep. It takes
  /// the same ten values and passes them on unchanged.
  /// </summary>
  [Serializable]
  internal sealed class SearchAllFilesLabelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;
    public long myUniqueId;
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
    public Tabbles_decl.userData uid;
    public bool thereIsAFolderInAtb;
    public string file_filter_untrimmed;
    public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;
    public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;
    public FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1;

    internal SearchAllFilesLabelStep(wnd_file_panel fp,
                                     FSharpOption<Misc.ctToHighlight> ctToHighlight,
                                     long myUniqueId,
                                     FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
                                     Tabbles_decl.userData uid,
                                     bool thereIsAFolderInAtb,
                                     string file_filter_untrimmed,
                                     dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders,
                                     FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts,
                                     FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1)
    {
      this.fp = fp;
      this.ctToHighlight = ctToHighlight;
      this.myUniqueId = myUniqueId;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
      this.uid = uid;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.file_filter_untrimmed = file_filter_untrimmed;
      this.ctsFromFolders = ctsFromFolders;
      this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
      this.sortedCts1 = sortedCts1;
    }

    /// <summary>
    /// Decides the label's visibility from the panel's ats list and from the filter text, then
    /// returns the chained rest.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Despite its name, this flag becomes true only when ats has exactly one element and that
      // element's current tab is a PhysicalSetCase whose Item.Tag is 3.
      var areThereAtLeastTwoAtsIncludingTag3_6 = false;
      // Read from the panel when Invoke runs, not when the step was constructed.
      var list = fp.ats;
      // For an F# list, TailOrNull is null only on the empty list. So [a] passes, because its tail
      // is empty and that tail's TailOrNull is null. An empty list fails on the first test, and
      // [a; b] fails on the second.
      if (list.TailOrNull != null && list.TailOrNull.TailOrNull == null)
      {
        // The as-cast leaves pts null for any other phTabble case, which then leaves the flag
        // false.
        var pts = list.HeadOrDefault.atdAt.CurrentTab as Tabbles_decl.phTabble.PhysicalSetCase;
        if (pts != null && pts.Item.Tag == 3)
          areThereAtLeastTwoAtsIncludingTag3_6 = true;
      }

      // Either condition collapses the label. It is shown only when the flag is false and the
      // untrimmed filter is not exactly "". A null filter also shows it, as in
      // SearchAgainLabelStep.
      if (areThereAtLeastTwoAtsIncludingTag3_6)
        (fp.lblSearchAllFilesInTabbles).Visibility = Visibility.Collapsed;
      else if (string.Equals(file_filter_untrimmed, ""))
        (fp.lblSearchAllFilesInTabbles).Visibility = Visibility.Collapsed;
      else
        (fp.lblSearchAllFilesInTabbles).Visibility = Visibility.Visible;

      var labelStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay defers building and running SearchAgainLabelStep until the Zero step before it has
      // completed.
      var rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new SearchAgainLabelStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, sortedCts1));
      // ConstantComputation turns the delayed rest into the continuation that BindSearchAgainStep
      // binds after labelStep.
      return AsyncPrimitives.MakeAsync<Unit>(new BindSearchAgainStep(labelStep, new ConstantComputation(rest)));
    }
  }

  /// <summary>
  /// Continuation for BindStatusBarStep. It ignores the unit result of the highlight step and
  /// returns the delayed SearchAllFilesLabelStep computation.
  /// </summary>
  [Serializable]
  internal sealed class ContinueAfterSearchAll : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ContinueAfterSearchAll(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Orders the optional highlight step of StatusBarResetStep before the rest of the label chain.
  /// </summary>
  [Serializable]
  internal sealed class BindStatusBarStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindStatusBarStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // If the highlight computation fails or is cancelled, part2 is never invoked and the search
      // labels are left as they were.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// First UI step after the sorted list is known. It collapses the status bar, runs the optional
  /// highlighting, and then moves on to the label steps.
  /// </summary>
  [Serializable]
  internal sealed class StatusBarResetStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;
    public long myUniqueId;
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
    public Tabbles_decl.userData uid;
    public bool thereIsAFolderInAtb;
    public string file_filter_untrimmed;
    public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;
    public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;
    public FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1;

    internal StatusBarResetStep(wnd_file_panel fp,
                                FSharpOption<Misc.ctToHighlight> ctToHighlight,
                                long myUniqueId,
                                FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
                                Tabbles_decl.userData uid,
                                bool thereIsAFolderInAtb,
                                string file_filter_untrimmed,
                                dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders,
                                FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts,
                                FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1)
    {
      this.fp = fp;
      this.ctToHighlight = ctToHighlight;
      this.myUniqueId = myUniqueId;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
      this.uid = uid;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.file_filter_untrimmed = file_filter_untrimmed;
      this.ctsFromFolders = ctsFromFolders;
      this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
      this.sortedCts1 = sortedCts1;
    }

    /// <summary>
    /// The status bar is collapsed synchronously, before any part of the returned async runs.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg37)
    {
      fp.dpStatusBar.Visibility = Visibility.Collapsed;

      // When highlighting applies, Tabbles_decl.disp() is bound first and HighlightDisplayThunk
      // runs only after it completes. Otherwise Zero keeps the chain's shape with no work.
      FSharpAsync<Unit> highlightStep;
      // Highlighting is skipped only when ctsFromFolders is CiSonoSoloCartelleAperte. Every other
      // case, including NonCiSonoCartelleAperte, queues the highlight work after
      // Tabbles_decl.disp().
      if (ctsFromFolders.IsNonCiSonoCartelleAperte || !ctsFromFolders.IsCiSonoSoloCartelleAperte)
        highlightStep = AsyncPrimitives.MakeAsync<Unit>(new BindDispatchStep(Tabbles_decl.disp(), new HighlightDisplayThunk(fp, ctToHighlight)));
      else
        highlightStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

      // Delay keeps SearchAllFilesLabelStep from running until highlightStep has finished.
      var rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new SearchAllFilesLabelStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, sortedCts1));
      return AsyncPrimitives.MakeAsync<Unit>(new BindStatusBarStep(highlightStep, new ContinueAfterSearchAll(rest)));
    }
  }

  /// <summary>
  /// Binds Tabbles_decl.disp() ahead of StatusBarResetStep for SortedCtsHandler.
  /// </summary>
  [Serializable]
  internal sealed class BindDisplayStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindDisplayStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Receives the sorted list as the continuation of BindSortedCtsStep. It adds that list to the
  /// nine values captured at construction and builds StatusBarResetStep.
  /// </summary>
  [Serializable]
  internal sealed class SortedCtsHandler : FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;
    public long myUniqueId;
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
    public Tabbles_decl.userData uid;
    public bool thereIsAFolderInAtb;
    public string file_filter_untrimmed;
    public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;
    public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

    internal SortedCtsHandler(wnd_file_panel fp,
                              FSharpOption<Misc.ctToHighlight> ctToHighlight,
                              long myUniqueId,
                              FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
                              Tabbles_decl.userData uid,
                              bool thereIsAFolderInAtb,
                              string file_filter_untrimmed,
                              dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders,
                              FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts)
    {
      this.fp = fp;
      this.ctToHighlight = ctToHighlight;
      this.myUniqueId = myUniqueId;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
      this.uid = uid;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.file_filter_untrimmed = file_filter_untrimmed;
      this.ctsFromFolders = ctsFromFolders;
      this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
    }

    /// <summary>
    /// sortedCts1 comes from the bound computation's result, not from a field. This is why this
    /// class has no sortedCts1 field while the later steps do.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1)
    {
      // Tabbles_decl.disp() is bound before StatusBarResetStep, so every visibility change in
      // the chain runs after that computation completes.
      var dispatch = Tabbles_decl.disp();
      // Built eagerly here, but it runs only as the binder after dispatch completes.
      var next = new StatusBarResetStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, sortedCts1);
      return AsyncPrimitives.MakeAsync<Unit>(new BindDisplayStep(dispatch, next));
    }
  }

  /// <summary>
  /// Entry bind of the chain. It runs a computation producing the list and feeds its result to the
  /// binder.
  /// </summary>
  [Serializable]
  internal sealed class BindSortedCtsStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation;
    public FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> binder;

    internal BindSortedCtsStep(FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation,
                               FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // The type arguments say the whole bound async yields unit while its first part yields the
      // list. The binder receives the list only after the computation completes normally.
      return AsyncPrimitives.Bind<Unit, FSharpList<Tabbles_decl.ctInDbFormat>>(ctxt, computation, binder);
    }
  }
}
