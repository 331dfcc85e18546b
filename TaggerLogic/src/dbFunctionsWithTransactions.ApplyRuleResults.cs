/*
 * Turns the outcome of tagging one file under one logical rule into an
 * applySingleRuleToSingleFileRes, as a chain of F# async steps. BindTagResult runs a computation
 * that yields a tagResult and passes that result to a binder of TagResultDispatcher's type.
 * TagResultDispatcher either returns a fixed "not applied" result at once, or runs the
 * afterCtsTagged callback and then moves on to ApplyRuleContinuation. The Return*Result classes
 * finish an async activation with a value captured when they were built. The Bind* classes run one
 * computation and feed its result to a binder inside the same activation.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using static Tabbles_decl;

public static partial class dbFunctionsWithTransactions
{
  /// <summary>
  /// Async body that completes with the value stored at construction; TagResultDispatcher uses it
  /// for the general "no permission to tag" outcome.
  /// </summary>
  [Serializable]
  internal sealed class ReturnNoTagPermissionResult : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public applySingleRuleToSingleFileRes value;

    [DebuggerNonUserCode]
    internal ReturnNoTagPermissionResult(applySingleRuleToSingleFileRes value) => this.value = value;

    /// <summary>
    /// Reports success straight to the activation's continuation, so this async does no work and
    /// never suspends.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncActivation<applySingleRuleToSingleFileRes>.Success(ctxt, value);
  }

  /// <summary>
  /// Same constant-return body; TagResultDispatcher uses it for the tagging-from-forbidden-drive
  /// outcome.
  /// </summary>
  [Serializable]
  internal sealed class ReturnForbiddenDriveResult : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public applySingleRuleToSingleFileRes value;

    [DebuggerNonUserCode]
    internal ReturnForbiddenDriveResult(applySingleRuleToSingleFileRes value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncActivation<applySingleRuleToSingleFileRes>.Success(ctxt, value);
  }

  /// <summary>
  /// Constant-return body; TagResultDispatcher uses it for path-too-long results built from the
  /// path carried in the tagResult.
  /// </summary>
  [Serializable]
  internal sealed class ReturnPathTooLongResult : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public applySingleRuleToSingleFileRes value;

    [DebuggerNonUserCode]
    internal ReturnPathTooLongResult(applySingleRuleToSingleFileRes value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncActivation<applySingleRuleToSingleFileRes>.Success(ctxt, value);
  }

  /// <summary>
  /// Constant-return body; TagResultDispatcher uses it when a named tag may not be used, with that
  /// tag name inside the result.
  /// </summary>
  [Serializable]
  internal sealed class ReturnPermissionDeniedResult : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public applySingleRuleToSingleFileRes value;

    [DebuggerNonUserCode]
    internal ReturnPermissionDeniedResult(applySingleRuleToSingleFileRes value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncActivation<applySingleRuleToSingleFileRes>.Success(ctxt, value);
  }

  /// <summary>
  /// Constant-return body; TagResultDispatcher's default branch uses it for any tagResult case it
  /// does not handle explicitly.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredResultA : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public applySingleRuleToSingleFileRes value;

    [DebuggerNonUserCode]
    internal ReturnStoredResultA(applySingleRuleToSingleFileRes value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncActivation<applySingleRuleToSingleFileRes>.Success(ctxt, value);
  }

  /// <summary>
  /// Predicate over logicalTagWithColor values that picks out entries for one given tag.
  /// </summary>
  [Serializable]
  internal sealed class LogicalTagMatcher : FSharpFunc<logicalTagWithColor, bool>
  {
    public phTag LogicalTag;

    [DebuggerNonUserCode]
    internal LogicalTagMatcher(phTag lt) => this.LogicalTag = lt;

    /// <summary>
    /// Compares only the ltcLt part with F# generic structural equality, so the colour plays no
    /// part in the match.
    /// </summary>
    public override bool Invoke(logicalTagWithColor rut) => rut.ltcLt.Equals((object) LogicalTag, LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Constant-return body with the same behaviour as the other Return classes: it completes
  /// immediately with its stored value.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredResultB : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public applySingleRuleToSingleFileRes value;

    [DebuggerNonUserCode]
    internal ReturnStoredResultB(applySingleRuleToSingleFileRes value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncActivation<applySingleRuleToSingleFileRes>.Success(ctxt, value);
  }

  [Serializable]
  internal sealed partial class ApplyRuleContinuation : FSharpFunc<Unit, FSharpAsync<applySingleRuleToSingleFileRes>>
  {
    /// <summary>
    /// The file, the rule and the tags reported as already existing in the database when tagging
    /// succeeded; these are what ApplyRuleContinuation carries to the next step.
    /// </summary>
    public fileInDbFormat FileInDb;
    public logicalRule LogicalRule;
    public FSharpList<phTag> existingLogicalTags;

    [DebuggerNonUserCode]
    internal ApplyRuleContinuation(fileInDbFormat fi, logicalRule ru, FSharpList<phTag> existingLogicalTags)
    {
      this.FileInDb = fi;
      this.LogicalRule = ru;
      this.existingLogicalTags = existingLogicalTags;
    }
  }

  /// <summary>
  /// Sequencing step: when it is started it runs computation, and once that finishes it calls
  /// binder with the unit result.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncContinuation : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<applySingleRuleToSingleFileRes>> binder;

    [DebuggerNonUserCode]
    internal BindAsyncContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<applySingleRuleToSingleFileRes>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// AsyncPrimitives.Bind keeps the same activation, so cancellation and exceptions from either
    /// side flow to the caller's continuations.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncPrimitives.Bind<applySingleRuleToSingleFileRes, Unit>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Maps each tagResult case to the async result of applying the rule. Only the Tagged case does
  /// further work; every other handled case is answered at once.
  /// </summary>
  [Serializable]
  internal sealed class TagResultDispatcher : FSharpFunc<tagResult, FSharpAsync<applySingleRuleToSingleFileRes>>
  {
    /// <summary>
    /// Curried callback: it takes whether to update the aks, then the list of existing tags, and
    /// returns the post-tagging async work.
    /// </summary>
    public FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;
    public fileInDbFormat FileInDb;
    public logicalRule LogicalRule;

    [DebuggerNonUserCode]
    internal TagResultDispatcher(FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi, logicalRule ru)
    {
      this.afterCtsTagged = afterCtsTagged;
      this.FileInDb = fi;
      this.LogicalRule = ru;
    }

    public override FSharpAsync<applySingleRuleToSingleFileRes> Invoke(tagResult res)
    {
      // The case numbers follow the order of tagResult's union cases: 0 Tagged, 1 tag without
      // permission, 2 no permission to tag at all, 3 forbidden drive, 4 path too long.
      switch (res.Tag)
      {
        case 0:
        {
          FSharpList<phTag> tagsThatExistedInDb = ((tagResult.Tagged) res)._tagsThatExistedInDb;
          // InvokeFast applies both curried arguments in one call. DoNotUpdateAks is always passed
          // here, so this path never asks for an aks update.
          FSharpAsync<Unit> afterTagged = FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpList<phTag>>.InvokeFast<FSharpAsync<Unit>>(afterCtsTagged, Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, tagsThatExistedInDb);
          // The same tagsThatExistedInDb list goes both to the callback and to the continuation,
          // so the two steps see the same tags.
          FSharpFunc<Unit, FSharpAsync<applySingleRuleToSingleFileRes>> continuation = new ApplyRuleContinuation(FileInDb, LogicalRule, tagsThatExistedInDb);
          // The post-tagging work must finish before the continuation runs, because
          // BindAsyncContinuation runs afterTagged first and only then calls the continuation.
          return AsyncPrimitives.MakeAsync<applySingleRuleToSingleFileRes>(new BindAsyncContinuation(afterTagged, continuation));
        }
        case 1:
        {
          // The case carries the name of the tag that was refused, and that name is copied into
          // the result.
          string tagName = ((tagResult.NotTagged_TagWithoutPermission) res).item;
          applySingleRuleToSingleFileRes result = applySingleRuleToSingleFileRes.NewAsrRuleNotAppliedPermission(tagName);
          return AsyncPrimitives.MakeAsync<applySingleRuleToSingleFileRes>(new ReturnPermissionDeniedResult(result));
        }
        // Cases 2 and 3 carry no data, so their results are the union's shared singleton values
        // and not freshly built ones.
        case 2:
          return AsyncPrimitives.MakeAsync<applySingleRuleToSingleFileRes>(new ReturnNoTagPermissionResult(applySingleRuleToSingleFileRes.AsrRuleNotAppliedBecauseYouDoNotHavePermissionToTagInGeneral));
        case 3:
          return AsyncPrimitives.MakeAsync<applySingleRuleToSingleFileRes>(new ReturnForbiddenDriveResult(applySingleRuleToSingleFileRes.AsrRuleNotAppliedBecauseTaggingFromForbiddenDrive));
        case 4:
        {
          // The path that was too long is passed on as is, for example to name the file in a
          // report.
          string path = ((tagResult.NotTagged_filePathTooLongForDb) res).item;
          applySingleRuleToSingleFileRes result = applySingleRuleToSingleFileRes.NewAsrRuleNotAppliedPathTooLongForDb(path);
          return AsyncPrimitives.MakeAsync<applySingleRuleToSingleFileRes>(new ReturnPathTooLongResult(result));
        }
        // Any Tag value outside 0 to 4 falls here. It is reported as path-too-long with the
        // literal text "(url)" in place of a real path.
        default:
          return AsyncPrimitives.MakeAsync<applySingleRuleToSingleFileRes>(new ReturnStoredResultA(applySingleRuleToSingleFileRes.NewAsrRuleNotAppliedPathTooLongForDb("(url)")));
      }
    }
  }

  /// <summary>
  /// Sequencing step for the tagging computation: when started, it runs computation and gives the
  /// resulting tagResult to binder, for example a TagResultDispatcher.
  /// </summary>
  [Serializable]
  internal sealed class BindTagResult : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<tagResult> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<tagResult, FSharpAsync<applySingleRuleToSingleFileRes>> binder;

    [DebuggerNonUserCode]
    internal BindTagResult(FSharpAsync<tagResult> computation, FSharpFunc<tagResult, FSharpAsync<applySingleRuleToSingleFileRes>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same-activation bind as in BindAsyncContinuation, so the binder's async result becomes the
    /// result of this step.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncPrimitives.Bind<applySingleRuleToSingleFileRes, tagResult>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Another constant-return body, which completes immediately with its stored
  /// applySingleRuleToSingleFileRes.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredResultC : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public applySingleRuleToSingleFileRes value;

    [DebuggerNonUserCode]
    internal ReturnStoredResultC(applySingleRuleToSingleFileRes value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncActivation<applySingleRuleToSingleFileRes>.Success(ctxt, value);
  }

  [Serializable]
  internal sealed partial class BoolRuleContinuation : FSharpFunc<bool, FSharpAsync<applySingleRuleToSingleFileRes>>
  {
    /// <summary>
    /// Holds the same three values as TagResultDispatcher, so a bool outcome can lead on to the
    /// same tagging and callback path.
    /// </summary>
    public FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;
    public fileInDbFormat FileInDb;
    public logicalRule LogicalRule;

    [DebuggerNonUserCode]
    internal BoolRuleContinuation(FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, fileInDbFormat fi, logicalRule ru)
    {
      this.afterCtsTagged = afterCtsTagged;
      this.FileInDb = fi;
      this.LogicalRule = ru;
    }
  }

  /// <summary>
  /// Sequencing step for a bool computation: when started, it runs computation and passes the bool
  /// it yields to binder within the caller's activation.
  /// </summary>
  [Serializable]
  internal sealed class BindBoolResult : FSharpFunc<AsyncActivation<applySingleRuleToSingleFileRes>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<applySingleRuleToSingleFileRes>> binder;

    [DebuggerNonUserCode]
    internal BindBoolResult(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<applySingleRuleToSingleFileRes>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Uses the same Bind primitive as the other sequencing steps, so the binder's async result
    /// becomes this step's result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<applySingleRuleToSingleFileRes> ctxt) => AsyncPrimitives.Bind<applySingleRuleToSingleFileRes, bool>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed partial class PrecalcContinuation : FSharpFunc<Unit, FSharpAsync<applySingleRuleToSingleFileRes>>
  {
    public FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged;
    /// <summary>
    /// An optional precomputed, lower-cased form of the file's content; None means no precomputed
    /// text was supplied.
    /// </summary>
    public FSharpOption<string> fileContentPrecalcLower;
    public fileInDbFormat FileInDb;
    public logicalRule LogicalRule;

    [DebuggerNonUserCode]
    internal PrecalcContinuation(FSharpFunc<Misc.recalculateSuggestedAndUpdateAks, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>> afterCtsTagged, FSharpOption<string> fileContentPrecalcLower, fileInDbFormat fi, logicalRule ru)
    {
      this.afterCtsTagged = afterCtsTagged;
      this.fileContentPrecalcLower = fileContentPrecalcLower;
      this.FileInDb = fi;
      this.LogicalRule = ru;
    }
  }
}
