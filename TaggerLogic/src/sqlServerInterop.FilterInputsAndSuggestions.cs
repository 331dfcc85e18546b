/*
 * Builds, from hand-written async closures, the step that turns a list of ctInDbFormat values into
 * a suggestedTabblesAndCts1. BuildSuggestions is the binder that receives the list. It may reset
 * the output set and the suggestion data. Only when no open tags are given does it walk the list
 * one value at a time with ProcessCtFilter, where each value first awaits Tabbles_decl.bg() and
 * then its FileFilterContext step. After that loop, or after an empty Zero step,
 * BuildSuggestedResult wraps the suggestion data with the shared dictionary and hash set. The same
 * collection instances are passed by reference through every closure, so all steps and the final
 * result share one state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Control.AsyncPrimitives;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Tabbles_decl;

public static partial class sqlServerInterop
{
  /// <summary>
  /// Async body that runs computation and then feeds the list it yields to binder, whose async
  /// result becomes the result of the whole step.
  /// </summary>
  [Serializable]
  internal sealed class BindCtListAsync : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
  {
    /// <summary>
    /// Runs first; its list result is the only input binder receives.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<ctInDbFormat>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<FSharpList<ctInDbFormat>>> binder;
    [DebuggerNonUserCode]
    internal BindCtListAsync(FSharpAsync<FSharpList<ctInDbFormat>> computation, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// AsyncPrimitives.Bind starts computation under ctxt and continues with binder's async when
    /// the list arrives, so a failure or cancellation in computation means binder never runs.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Async body that finishes at once with a list fixed at construction, without doing any work.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCtList : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
  {
    public FSharpList<ctInDbFormat> originalCtsFromFolder;
    [DebuggerNonUserCode]
    internal ReturnCtList(FSharpList<ctInDbFormat> originalCtsFromFolder)
    {
      this.originalCtsFromFolder = originalCtsFromFolder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
    {
      // Hands the stored list straight to the continuation in ctxt; if the field holds an empty
      // list, that empty list is the result.
      return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, this.originalCtsFromFolder);
    }
  }

  [Serializable]
  internal sealed partial class FilterInputs : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
  {
    /// <summary>
    /// Arguments for a deferred step that takes unit and yields a list of ctInDbFormat; the
    /// constructor stores each one exactly as given.
    /// </summary>
    public bool searchInFileContent;
    public IEnumerable<phTabble> openTags;
    public bool isTaggedIsOpen;
    public FSharpList<string> patterns;
    public FSharpList<ctInDbFormat> originalCtsFromFolder;
    public userData UserData;
    [DebuggerNonUserCode]
    internal FilterInputs(bool searchInFileContent, IEnumerable<phTabble> openTags, bool isTaggedIsOpen, FSharpList<string> patterns, FSharpList<ctInDbFormat> originalCtsFromFolder, userData userData)
    {
      this.searchInFileContent = searchInFileContent;
      this.openTags = openTags;
      this.isTaggedIsOpen = isTaggedIsOpen;
      this.patterns = patterns;
      this.originalCtsFromFolder = originalCtsFromFolder;
      this.UserData = userData;
    }
  }

  [Serializable]
  internal sealed partial class FileFilterContext : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Filter state for one ctInDbFormat: the same flags, extension values, patterns and shared
    /// collections as ProcessCtFilter, plus ct, the single value this step handles.
    /// </summary>
    public bool isGen;
    public bool isNotUrl;
    public bool isNotGen;
    public FSharpOption<string> extName;
    public FSharpList<string> negExts;
    public bool isUrlIsOpen;
    public bool isAFolderIsOpen;
    public bool isNotAFolderIsOpen;
    public FSharpList<string> patterns;
    public FSharpList<string> patternsNeg;
    public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
    /// <summary>
    /// The three collections below are the instances ProcessCtFilter received, so every per-value
    /// step works on the same objects, not on copies.
    /// </summary>
    public HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
    public Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters;
    public HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput;
    public ctInDbFormat ct;
    [DebuggerNonUserCode]
    internal FileFilterContext(bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, FSharpList<string> patterns, FSharpList<string> patternsNeg, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters, HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput, ctInDbFormat ct)
    {
      this.isGen = isGen;
      this.isNotUrl = isNotUrl;
      this.isNotGen = isNotGen;
      this.extName = extName;
      this.negExts = negExts;
      this.isUrlIsOpen = isUrlIsOpen;
      this.isAFolderIsOpen = isAFolderIsOpen;
      this.isNotAFolderIsOpen = isNotAFolderIsOpen;
      this.patterns = patterns;
      this.patternsNeg = patternsNeg;
      this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
      this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
      this.ctInfoOfCtLowerThatPassesFilters = ctInfoOfCtLowerThatPassesFilters;
      this.allCtsThatPassFiltersToOutput = allCtsThatPassFiltersToOutput;
      this.ct = ct;
    }
  }

  /// <summary>
  /// Same sequencing as BindCtListAsync but for unit steps: the binder starts only after
  /// computation completes.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Bind runs computation, then calls binder with unit and continues with the async it returns.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Loop body for the F# async For in BuildSuggestions; one instance serves the whole list and
  /// carries the flags, patterns and shared collections each value needs.
  /// </summary>
  [Serializable]
  internal sealed class ProcessCtFilter : FSharpFunc<ctInDbFormat, FSharpAsync<Unit>>
  {
    public bool isGen;
    public bool isNotUrl;
    public bool isNotGen;
    public FSharpOption<string> extName;
    public FSharpList<string> negExts;
    public bool isUrlIsOpen;
    public bool isAFolderIsOpen;
    public bool isNotAFolderIsOpen;
    public FSharpList<string> patterns;
    public FSharpList<string> patternsNeg;
    public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
    public HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
    public Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters;
    public HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput;
    [DebuggerNonUserCode]
    internal ProcessCtFilter(bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, FSharpList<string> patterns, FSharpList<string> patternsNeg, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters, HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput)
    {
      this.isGen = isGen;
      this.isNotUrl = isNotUrl;
      this.isNotGen = isNotGen;
      this.extName = extName;
      this.negExts = negExts;
      this.isUrlIsOpen = isUrlIsOpen;
      this.isAFolderIsOpen = isAFolderIsOpen;
      this.isNotAFolderIsOpen = isNotAFolderIsOpen;
      this.patterns = patterns;
      this.patternsNeg = patternsNeg;
      this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
      this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
      this.ctInfoOfCtLowerThatPassesFilters = ctInfoOfCtLowerThatPassesFilters;
      this.allCtsThatPassFiltersToOutput = allCtsThatPassFiltersToOutput;
    }

    /// <summary>
    /// Each candidate item first runs Tabbles_decl.bg() and only then its filter step.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(ctInDbFormat ct)
    {
      // bg() is called when the loop reaches this value, and its async is awaited before the
      // filter step starts, so for a list of three values the order is bg, filter, bg, filter, bg,
      // filter.
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      // A new FileFilterContext is built for every value, so ct is never shared between
      // iterations, while the collections passed in are the same instances each time.
      FSharpFunc<Unit, FSharpAsync<Unit>> filterStep = new FileFilterContext(this.isGen, this.isNotUrl, this.isNotGen, this.extName, this.negExts, this.isUrlIsOpen, this.isAFolderIsOpen, this.isNotAFolderIsOpen, this.patterns, this.patternsNeg, this.dicFilesCheMatchanoIlPattern_lower, this.allCtsInDbEvenIfTheyDontPassFilters, this.ctInfoOfCtLowerThatPassesFilters, this.allCtsThatPassFiltersToOutput, ct);
      // MakeAsync only wraps the Bind closure; neither bg's async nor the filter step runs until
      // the loop starts this async.
      return MakeAsync(new BindUnitAsync(background, filterStep));
    }
  }

  /// <summary>
  /// Async body that ends a step with a suggestedTabblesAndCts1 that has already been built.
  /// </summary>
  [Serializable]
  internal sealed class ReturnSuggested : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public suggestedTabblesAndCts1 value;
    [DebuggerNonUserCode]
    internal ReturnSuggested(suggestedTabblesAndCts1 value)
    {
      this.value = value;
    }

    /// <summary>
    /// Passes the stored value to the success continuation of ctxt without further work.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
    {
      return AsyncActivation<suggestedTabblesAndCts1>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Deferred final step that packs the suggestion data and the shared collections into one
  /// suggestedTabblesAndCts1.
  /// </summary>
  [Serializable]
  internal sealed class BuildSuggestedResult : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
  {
    public Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters;
    public HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput;
    public suggestedTabblesCalculationOutputIntermediate suggested;
    [DebuggerNonUserCode]
    internal BuildSuggestedResult(Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters, HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput, suggestedTabblesCalculationOutputIntermediate suggested)
    {
      this.ctInfoOfCtLowerThatPassesFilters = ctInfoOfCtLowerThatPassesFilters;
      this.allCtsThatPassFiltersToOutput = allCtsThatPassFiltersToOutput;
      this.suggested = suggested;
    }

    /// <summary>
    /// Runs only when the delayed async is started, so the value is built after the loop that
    /// precedes it has completed.
    /// </summary>
    public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
    {
      // The dictionary and set go in as the same references the filter steps used.
      suggestedTabblesAndCts1 value = new suggestedTabblesAndCts1(this.suggested, this.ctInfoOfCtLowerThatPassesFilters, this.allCtsThatPassFiltersToOutput);
      return MakeAsync(new ReturnSuggested(value));
    }
  }

  /// <summary>
  /// Continuation that ignores its unit argument and returns the same prebuilt async object on
  /// every call.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<suggestedTabblesAndCts1> computation2;
    [DebuggerNonUserCode]
    internal ReturnComputation2(FSharpAsync<suggestedTabblesAndCts1> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs a unit step first and then the step that yields the suggestion result, so the result step
  /// never starts before the first one completes.
  /// </summary>
  [Serializable]
  internal sealed class BindSuggestedResult : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2;
    [DebuggerNonUserCode]
    internal BindSuggestedResult(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Bind gives part2 the unit from computation1 and takes the result of the async part2 returns
    /// as the final result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Binder that receives the list of ctInDbFormat produced by the preceding step and returns the
  /// async that filters it and builds the suggestion result.
  /// </summary>
  [Serializable]
  internal sealed class BuildSuggestions : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<suggestedTabblesAndCts1>>
  {
    public IEnumerable<phTabble> openTags;
    public bool isGen;
    public bool isNotUrl;
    public bool isNotGen;
    public FSharpOption<string> extName;
    public FSharpList<string> negExts;
    public bool isUrlIsOpen;
    public bool isAFolderIsOpen;
    public bool isNotAFolderIsOpen;
    /// <summary>
    /// When true, the output set is emptied and the suggestion data is replaced by a copy with two
    /// empty sets before any filtering.
    /// </summary>
    public bool isNotTaggedIsOpen2;
    public FSharpList<string> patterns;
    public FSharpList<string> patternsNeg;
    public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
    public HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
    public suggestedTabblesCalculationOutputIntermediate suggested;
    public Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters;
    public HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput;
    [DebuggerNonUserCode]
    internal BuildSuggestions(IEnumerable<phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, suggestedTabblesCalculationOutputIntermediate suggested, Dictionary<ctInDbFormat, ctInfo> ctInfoOfCtLowerThatPassesFilters, HashSet<ctInDbFormat> allCtsThatPassFiltersToOutput)
    {
      this.openTags = openTags;
      this.isGen = isGen;
      this.isNotUrl = isNotUrl;
      this.isNotGen = isNotGen;
      this.extName = extName;
      this.negExts = negExts;
      this.isUrlIsOpen = isUrlIsOpen;
      this.isAFolderIsOpen = isAFolderIsOpen;
      this.isNotAFolderIsOpen = isNotAFolderIsOpen;
      this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
      this.patterns = patterns;
      this.patternsNeg = patternsNeg;
      this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
      this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
      this.suggested = suggested;
      this.ctInfoOfCtLowerThatPassesFilters = ctInfoOfCtLowerThatPassesFilters;
      this.allCtsThatPassFiltersToOutput = allCtsThatPassFiltersToOutput;
    }

    /// <summary>
    /// The flag handling and the choice of branch happen as soon as Invoke is called; only the
    /// per-value loop and the building of the result are deferred into the returned async.
    /// </summary>
    public override FSharpAsync<suggestedTabblesAndCts1> Invoke(FSharpList<ctInDbFormat> ctChePotrebberoEssereNonNelDbEVannoAggiuntiAlFilePanelSePassanoIFiltri)
    {
      if (this.isNotTaggedIsOpen2)
      {
        // Runs right away rather than inside the async, so the shared set is already empty before
        // any filter step can add to it.
        this.allCtsThatPassFiltersToOutput.Clear();
      }
      // If the flag is set, this is a new intermediate whose fifth and sixth parts, the
      // logicalTabbleWithInitData set and the phTabble set, are new empty sets, with every other
      // part taken from suggested; if not, it is suggested itself.
      suggestedTabblesCalculationOutputIntermediate _ = (this.isNotTaggedIsOpen2 ? new suggestedTabblesCalculationOutputIntermediate(this.suggested.LogicalChildrenMap, this.suggested.PhChildren, this.suggested.PhParents, this.suggested.LogicalParents, new HashSet<logicalTabbleWithInitData>(), new HashSet<phTabble>(), this.suggested.PhTabblesInWs, this.suggested.PhInitData) : suggested);

      // The list is filtered only when openTags has no elements; with one or more open tags no
      // value in the list is examined.
      if (SeqModule.IsEmpty(this.openTags))
      {
        FSharpAsyncBuilder computation3 = DefaultAsyncBuilder;
        FSharpFunc<ctInDbFormat, FSharpAsync<Unit>> body = new ProcessCtFilter(this.isGen, this.isNotUrl, this.isNotGen, this.extName, this.negExts, this.isUrlIsOpen, this.isAFolderIsOpen, this.isNotAFolderIsOpen, this.patterns, this.patternsNeg, this.dicFilesCheMatchanoIlPattern_lower, this.allCtsInDbEvenIfTheyDontPassFilters, this.ctInfoOfCtLowerThatPassesFilters, this.allCtsThatPassFiltersToOutput);
        FSharpAsync<Unit> computation;
        // The default async builder's For awaits the body for each list element in order, one at a
        // time; an empty list completes at once without running any step.
        computation = computation3.For(ctChePotrebberoEssereNonNelDbEVannoAggiuntiAlFilePanelSePassanoIFiltri, body);
        FSharpAsync<Unit> computation1 = computation;
        // Delay ensures BuildSuggestedResult is invoked only after the loop, so the result is
        // built from the collections once every value has been handled.
        FSharpAsync<suggestedTabblesAndCts1> computation2 = DefaultAsyncBuilder.Delay<suggestedTabblesAndCts1>(new BuildSuggestedResult(this.ctInfoOfCtLowerThatPassesFilters, this.allCtsThatPassFiltersToOutput, _));
        FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2 = new ReturnComputation2(computation2);
        // Loop first, then the delayed result, joined by BindSuggestedResult and wrapped as one
        // async.
        return MakeAsync(new BindSuggestedResult(computation1, part2));
      }
      // Open tags present: the list is ignored and no value is filtered.
      FSharpAsyncBuilder computation30 = DefaultAsyncBuilder;
      // The result still uses the shared collections and the possibly reset suggestion data, but
      // no filter step runs first, so they hold only what they held before, or an empty output set
      // if the flag cleared it.
      FSharpAsync<suggestedTabblesAndCts1> computation4 = computation30.Delay<suggestedTabblesAndCts1>(new BuildSuggestedResult(this.ctInfoOfCtLowerThatPassesFilters, this.allCtsThatPassFiltersToOutput, _));
      FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part20 = new ReturnComputation2(computation4);
      // Zero is a unit async that completes at once, which keeps this branch in the same
      // bind-then-result shape as the other.
      return MakeAsync(new BindSuggestedResult(computation30.Zero(), part20));
    }
  }

  /// <summary>
  /// Outer sequencing step: awaits the async that produces the list, then passes it to a binder
  /// such as BuildSuggestions to get the suggestion result.
  /// </summary>
  [Serializable]
  internal sealed class BindCtListToSuggestions : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<ctInDbFormat>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<suggestedTabblesAndCts1>> binder;
    [DebuggerNonUserCode]
    internal BindCtListToSuggestions(FSharpAsync<FSharpList<ctInDbFormat>> computation, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<suggestedTabblesAndCts1>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
    {
      // Bind continues with binder only after the list computation succeeds; the async binder
      // returns becomes the result delivered to ctxt.
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }
}
