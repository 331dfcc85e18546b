/*
 * Builds the F# async steps of an import that tags items in chunks, imports tags one at a time and
 * reports progress on a WPF ProgressBar. Each class stores its inputs in fields, and its Invoke
 * returns an async that binds one computation to the next with AsyncPrimitives.Bind, so a later
 * step runs only after the earlier one completes. The tag and chunk steps first run the
 * ImportPreflightStep computation and then pass the stored user, tag and chunk data on to the next
 * closure. The progress updaters share an FSharpRef counter across calls; tags fill the bar from
 * 0.3 to 0.9 and rules fill it from 0.9 to 1.0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb
{
  /// <summary>
  /// Async step for tagging one chunk of items with one tag; it holds everything the TagChunkBody
  /// continuation needs, so it can start once the preflight step has finished.
  /// </summary>
  [Serializable]
  internal sealed class TagChunkAsync2 : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>
  {
    public Tabbles_decl.userData uid;

    public Db.FromTabbles4.tagWithItsTaggables tt;

    public Tabbles_decl.phTag tag;

    /// <summary>
    /// Only the items of this one chunk; each chunk gets its own TagChunkAsync2 instance built by
    /// TagChunkStarter.
    /// </summary>
    public Tabbles_decl.ctInDbFormat[] chunk;

    internal TagChunkAsync2(Tabbles_decl.userData uid, Db.FromTabbles4.tagWithItsTaggables tt, Tabbles_decl.phTag tag, Tabbles_decl.ctInDbFormat[] chunk)
    {
      this.uid = uid;
      this.tt = tt;
      this.tag = tag;
      this.chunk = chunk;
    }

    public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>> Invoke(Unit unitVar)
    {
      // The preflight async is requested again for each chunk, so it runs before every chunk's
      // body and not once for the whole tag.
      FSharpAsync<Unit> computation = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
      FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> binder = new MiscAfterDb.TagChunkBody(this.uid, this.tt, this.tag, this.chunk);
      // MakeAsync wraps the pair of preflight computation and body continuation in
      // TagChunkActivation, and the resulting async is what the caller awaits for this chunk's
      // optional tagResult.
      return AsyncPrimitives.MakeAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>(new MiscAfterDb.TagChunkActivation(computation, binder));
    }
  }

  /// <summary>
  /// Curried two-argument function that turns a chunk, given with its position, into a deferred
  /// async for tagging it with the stored user, tag and tag data.
  /// </summary>
  [Serializable]
  internal sealed class TagChunkStarter : OptimizedClosures.FSharpFunc<int, Tabbles_decl.ctInDbFormat[], FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>
  {
    public Tabbles_decl.userData uid;

    public Db.FromTabbles4.tagWithItsTaggables tt;

    public Tabbles_decl.phTag tag;

    internal TagChunkStarter(Tabbles_decl.userData uid, Db.FromTabbles4.tagWithItsTaggables tt, Tabbles_decl.phTag tag)
    {
      this.uid = uid;
      this.tt = tt;
      this.tag = tag;
    }

    public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>> Invoke(int i, Tabbles_decl.ctInDbFormat[] chunk)
    {
      // Delay defers building the chunk async until it is started, so creating one async per chunk
      // does no database work up front.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<dbFunctionsWithTransactions.tagResult>>(new MiscAfterDb.TagChunkAsync2(this.uid, this.tt, this.tag, chunk));
    }
  }

  /// <summary>
  /// Shared function that returns an empty, already finished async; it ends the progress step as a
  /// no-op continuation.
  /// </summary>
  [Serializable]
  internal sealed class ZeroAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Stateless, so one static instance serves every caller.
    /// </summary>
    internal static readonly MiscAfterDb.ZeroAsyncFunc Instance = new MiscAfterDb.ZeroAsyncFunc();

    internal ZeroAsyncFunc()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the async it was built with, which lets a ready
  /// computation serve as the second half of a sequence.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    internal ConstantAsync2(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Activation that runs computation1 and, once it finishes, continues with part2 in the same
  /// async context.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal SequenceUnitAsync2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Continuation run after a tag's results list is available; it advances the shared tag counter
  /// and moves the progress bar within the 0.3 to 0.9 band.
  /// </summary>
  [Serializable]
  internal sealed class TagProgressUpdater : FSharpFunc<FSharpList<dbFunctionsWithTransactions.tagResult>, FSharpAsync<Unit>>
  {
    public ProgressBar progressBar;

    /// <summary>
    /// Shared by reference with the other closures built for this import, so each call raises one
    /// common count and not a private copy.
    /// </summary>
    public FSharpRef<int> iTag;

    /// <summary>
    /// Number of tags as a double, used as the divisor for the progress step.
    /// </summary>
    public double countCtsF;

    internal TagProgressUpdater(ProgressBar progressBar, FSharpRef<int> iTag, double countCtsF)
    {
      this.progressBar = progressBar;
      this.iTag = iTag;
      this.countCtsF = countCtsF;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<dbFunctionsWithTransactions.tagResult> results)
    {
      // The counter goes up before the bar is computed, so the first finished tag already shows
      // progress beyond 0.3.
      this.iTag.contents = this.iTag.contents + 1;
      FSharpAsync<Unit> fSharpAsync;
      // A zero count would divide by zero and give an infinite step, so the bar is left unchanged
      // then; the counter is still raised.
      if (this.countCtsF > 0.0)
      {
        // The 0.6-wide band is split evenly among the tags; for example, with 4 tags the step is
        // 0.15, so after the first tag the bar reads 0.3 + 0.15 = 0.45, and after the fourth it
        // reads 0.9.
        double num = (0.9 - 0.3) / this.countCtsF;
        double num2 = this.iTag.contents;
        double value = 0.3 + num * num2;
        this.progressBar.Value = value;
        fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      FSharpAsync<Unit> computation = fSharpAsync;
      // The delayed empty async becomes the sequence's second half, so the returned async finishes
      // with unit after the bar update.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(MiscAfterDb.ZeroAsyncFunc.Instance);
      FSharpFunc<Unit, FSharpAsync<Unit>> part = new MiscAfterDb.ConstantAsync2(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.SequenceUnitAsync2(computation, part));
    }
  }

  /// <summary>
  /// Activation that waits for the list of tag results and then passes it to binder, the hand-off
  /// point for a progress continuation such as TagProgressUpdater.
  /// </summary>
  [Serializable]
  internal sealed class BindTagResultsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<dbFunctionsWithTransactions.tagResult>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<dbFunctionsWithTransactions.tagResult>, FSharpAsync<Unit>> binder;

    internal BindTagResultsAsync(FSharpAsync<FSharpList<dbFunctionsWithTransactions.tagResult>> computation, FSharpFunc<FSharpList<dbFunctionsWithTransactions.tagResult>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpList<dbFunctionsWithTransactions.tagResult>>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class TagImportContext : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Holds the state for importing one tag: the stored user, the progress bar, id maps and lookup
    /// maps from the enclosing step, plus the tag itself in tt.
    /// </summary>
    public Tabbles_decl.userData uid;

    public ProgressBar progressBar;

    public Dictionary<int, int> idNewUserOfIdOldUser;

    public FSharpMap<int, Db4.file2> fileOfId;

    public FSharpMap<int, Db4.generic2> genOfId;

    public FSharpMap<int, Db4.url> urlOfId;

    /// <summary>
    /// The same counter reference that TagImportStep3 holds, so progress continues across tags and
    /// does not restart for each one.
    /// </summary>
    public FSharpRef<int> iTag;

    public double countCtsF;

    public Db.FromTabbles4.tagWithItsTaggables tt;

    internal TagImportContext(Tabbles_decl.userData uid, ProgressBar progressBar, Dictionary<int, int> idNewUserOfIdOldUser, FSharpMap<int, Db4.file2> fileOfId, FSharpMap<int, Db4.generic2> genOfId, FSharpMap<int, Db4.url> urlOfId, FSharpRef<int> iTag, double countCtsF, Db.FromTabbles4.tagWithItsTaggables tt)
    {
      this.uid = uid;
      this.progressBar = progressBar;
      this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
      this.fileOfId = fileOfId;
      this.genOfId = genOfId;
      this.urlOfId = urlOfId;
      this.iTag = iTag;
      this.countCtsF = countCtsF;
      this.tt = tt;
    }
  }

  /// <summary>
  /// Activation that runs a unit async and then continues with binder; TagImportStep3 uses it to
  /// run the preflight step before the per-tag work.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitAsync5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Per-tag entry point: given one tag with its taggables, it returns an async that first runs the
  /// preflight step and then the import work for that tag.
  /// </summary>
  [Serializable]
  internal sealed class TagImportStep3 : FSharpFunc<Db.FromTabbles4.tagWithItsTaggables, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    public ProgressBar progressBar;

    public Dictionary<int, int> idNewUserOfIdOldUser;

    public FSharpMap<int, Db4.file2> fileOfId;

    public FSharpMap<int, Db4.generic2> genOfId;

    public FSharpMap<int, Db4.url> urlOfId;

    public FSharpRef<int> iTag;

    public double countCtsF;

    internal TagImportStep3(Tabbles_decl.userData uid, ProgressBar progressBar, Dictionary<int, int> idNewUserOfIdOldUser, FSharpMap<int, Db4.file2> fileOfId, FSharpMap<int, Db4.generic2> genOfId, FSharpMap<int, Db4.url> urlOfId, FSharpRef<int> iTag, double countCtsF)
    {
      this.uid = uid;
      this.progressBar = progressBar;
      this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
      this.fileOfId = fileOfId;
      this.genOfId = genOfId;
      this.urlOfId = urlOfId;
      this.iTag = iTag;
      this.countCtsF = countCtsF;
    }

    public override FSharpAsync<Unit> Invoke(Db.FromTabbles4.tagWithItsTaggables tt)
    {
      // Each tag gets a fresh preflight computation, so the preflight runs again before every tag.
      FSharpAsync<Unit> computation = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
      // Copies all stored state, adds the current tag and puts it into a new TagImportContext; the
      // maps and the counter are passed as references, so every tag sees the same objects.
      FSharpFunc<Unit, FSharpAsync<Unit>> func = new MiscAfterDb.TagImportContext(this.uid, this.progressBar, this.idNewUserOfIdOldUser, this.fileOfId, this.genOfId, this.urlOfId, this.iTag, this.countCtsF, tt);
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BindUnitAsync5(computation, func));
    }
  }

  /// <summary>
  /// Key function that returns the id_atrule field of a rule-to-tag record, so records can be
  /// grouped or matched by rule id.
  /// </summary>
  [Serializable]
  internal sealed class AtRuleIdSelector : FSharpFunc<Db4.atrule_tag, int>
  {
    internal static readonly MiscAfterDb.AtRuleIdSelector Instance = new MiscAfterDb.AtRuleIdSelector();

    internal AtRuleIdSelector()
    {
    }

    public override int Invoke(Db4.atrule_tag ta)
    {
      return ta.id_atrule;
    }
  }

  /// <summary>
  /// Key function that returns the rule id of a rule path record.
  /// </summary>
  [Serializable]
  internal sealed class AtRulePathIdSelector : FSharpFunc<Db4.atrulePath2, int>
  {
    internal static readonly MiscAfterDb.AtRulePathIdSelector Instance = new MiscAfterDb.AtRulePathIdSelector();

    internal AtRulePathIdSelector()
    {
    }

    public override int Invoke(Db4.atrulePath2 ta)
    {
      return ta.idAtrule;
    }
  }

  /// <summary>
  /// Key function that returns the id_atrule field of a rule pattern record.
  /// </summary>
  [Serializable]
  internal sealed class AtRulePatternIdSelector : FSharpFunc<Db4.atrule_pattern, int>
  {
    internal static readonly MiscAfterDb.AtRulePatternIdSelector Instance = new MiscAfterDb.AtRulePatternIdSelector();

    internal AtRulePatternIdSelector()
    {
    }

    public override int Invoke(Db4.atrule_pattern ta)
    {
      return ta.id_atrule;
    }
  }

  /// <summary>
  /// Key function that returns a tag's own id.
  /// </summary>
  [Serializable]
  internal sealed class TagGroupKey : FSharpFunc<Db4.tag, int>
  {
    internal static readonly MiscAfterDb.TagGroupKey Instance = new MiscAfterDb.TagGroupKey();

    internal TagGroupKey()
    {
    }

    public override int Invoke(Db4.tag t)
    {
      return t.id;
    }
  }

  /// <summary>
  /// Shared empty async, used as the trailing no-op step of the rule progress update.
  /// </summary>
  [Serializable]
  internal sealed class EmptyAsyncUnit2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly MiscAfterDb.EmptyAsyncUnit2 Instance = new MiscAfterDb.EmptyAsyncUnit2();

    internal EmptyAsyncUnit2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Returns the async it was given and ignores its argument, so a fixed computation can follow in
  /// a sequence.
  /// </summary>
  [Serializable]
  internal sealed class ConstantUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    internal ConstantUnitAsync2(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Activation that sequences two unit asyncs: computation1 first, then part2.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal SequenceUnitAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Moves the progress bar within the last band, 0.9 to 1.0, based on how many rules the shared
  /// counter says are done.
  /// </summary>
  [Serializable]
  internal sealed class RuleProgressUpdater : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ProgressBar progressBar;

    /// <summary>
    /// Only read here; unlike the tag updater, this closure does not raise the counter, so the bar
    /// moves only when the counter changes between calls.
    /// </summary>
    public FSharpRef<int> iRule;

    public double countRulesF;

    internal RuleProgressUpdater(ProgressBar progressBar, FSharpRef<int> iRule, double countRulesF)
    {
      this.progressBar = progressBar;
      this.iRule = iRule;
      this.countRulesF = countRulesF;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> fSharpAsync;
      double num;
      double num2;
      double value;
      FSharpAsync<Unit> computation;
      FSharpFunc<Unit, FSharpAsync<Unit>> part;
      // A rule count of zero skips the update, so no division by zero takes place and the bar
      // stays where the tag phase left it.
      if (this.countRulesF > 0.0)
      {
        // The remaining 0.1 is split among the rules; for example, with 5 rules the step is 0.02,
        // and with iRule at 2 the bar reads 0.9 + 0.04 = 0.94.
        num = (1.0 - 0.9) / this.countRulesF;
        num2 = this.iRule.contents;
        value = 0.9 + num * num2;
        this.progressBar.Value = value;
        fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(MiscAfterDb.EmptyAsyncUnit2.Instance);
      FSharpAsync<Unit> computation22 = computation;
      part = new MiscAfterDb.ConstantUnitAsync2(computation22);
      // The bar value is set while Invoke runs, and the returned async only chains the empty
      // steps, so starting it does no further UI work.
      return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.SequenceUnitAsyncStep(fSharpAsync, part));
    }
  }

  /// <summary>
  /// Activation that runs a unit computation and then its binder, used to chain a rule step after
  /// an earlier one.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class ProgressRuleStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ProgressBar progressBar;

    /// <summary>
    /// Rule counter shared by reference with the other rule progress closures, so they all read the
    /// same count.
    /// </summary>
    public FSharpRef<int> iRule;

    public double countRulesF;

    internal ProgressRuleStep(ProgressBar progressBar, FSharpRef<int> iRule, double countRulesF)
    {
      this.progressBar = progressBar;
      this.iRule = iRule;
      this.countRulesF = countRulesF;
    }
  }
}
