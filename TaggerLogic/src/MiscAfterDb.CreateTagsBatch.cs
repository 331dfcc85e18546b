/*
 * Builds, as chained F# async steps, the work that creates a tag from newTagName, adds each parent
 * tag from the batch task to it, and then removes it from its workspace parent. UpdateProgressStep
 * first moves the task's progress bar and then delays CreateTagsBatchStep. CreateTagsBatchStep
 * resets the bar, builds the new tag and wraps it as a tabble. It then runs one ParentTagLoopStep
 * per parent tag, and after that RemoveFromParentStep. Each step captures its values in public
 * fields when it is built, and the Bind steps make every async finish before the next one starts.
 * The iTag counter is a shared FSharpRef, so every step built from the same reference sees the
 * same count.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb
{

internal sealed partial class AddParentTagStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  /// <summary>
  /// Adds the captured parent tag to the new tabble, then passes the addParentResult to
  /// AddParentResultStep together with the same task, counter and count, so that step can act on
  /// the outcome.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // The database call is built here but does not run until the returned async is started.
    FSharpAsync<dbFunctionsWithTransactions.addParentResult> addParent = dbFunctionsWithTransactions.dbAddParentToAkE<Tabbles_decl.userData>(tagPar, tabbleAppenaCreato, uid);
    FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> onResult = new AddParentResultStep(task, iTag, countTagsF, tabbleAppenaCreato, tagPar);
    return AsyncPrimitives.MakeAsync<Unit>(new AddParentBindStep(addParent, onResult));
  }
}

/// <summary>
/// Runs computation to completion and then calls binder with its unit result. Used to run the
/// per-parent pre-step before the parent add.
/// </summary>
[System.Serializable]
internal sealed class BindAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
{
  public FSharpAsync<Unit> computation;
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

  internal BindAsyncStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
/// Loop body that the async For in CreateTagsBatchStep calls once per parent tag, in array order.
/// Each call runs the awaited stopIfCurrentTaskCanceled step before adding the parent.
/// </summary>
[System.Serializable]
internal sealed class ParentTagLoopStep : FSharpFunc<Tabbles_decl.phTag, FSharpAsync<Unit>>
{
  public Tabbles_decl.userData uid;
  public Tabbles_decl.taskCreateTagsInBatch task;
  /// <summary>
  /// Shared mutable counter. It is the same reference that CreateTagsBatchStep created, so every
  /// loop iteration sees the same count.
  /// </summary>
  public FSharpRef<int> iTag;
  /// <summary>
  /// Product of the parent-tag count and the tag-name count. It is passed through unchanged.
  /// </summary>
  public double countTagsF;
  public Tabbles_decl.phTabble tabbleAppenaCreato;

  internal ParentTagLoopStep(Tabbles_decl.userData uid, Tabbles_decl.taskCreateTagsInBatch task, FSharpRef<int> iTag, double countTagsF, Tabbles_decl.phTabble tabbleAppenaCreato)
  {
    this.uid = uid;
    this.task = task;
    this.iTag = iTag;
    this.countTagsF = countTagsF;
    this.tabbleAppenaCreato = tabbleAppenaCreato;
  }

  public override FSharpAsync<Unit> Invoke(Tabbles_decl.phTag tagPar)
  {
    // This step runs and is awaited before each parent is added, so whatever it checks is checked
    // once per parent tag, not once per batch.
    FSharpAsync<Unit> before = MiscAfterDb.stopIfCurrentTaskCanceled(null);
    FSharpFunc<Unit, FSharpAsync<Unit>> addParent = new AddParentTagStep(uid, task, iTag, countTagsF, tabbleAppenaCreato, tagPar);
    return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep2(before, addParent));
  }
}

/// <summary>
/// Ignores the result of the remove-from-parent call and completes at once. The single shared
/// Instance is enough because the handler holds no state.
/// </summary>
[System.Serializable]
internal sealed class EmptyRemoveResultHandler : FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>>
{
  internal EmptyRemoveResultHandler()
  {
  }

  public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultRemoveTabblesFromParent result)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  internal static readonly EmptyRemoveResultHandler Instance = new EmptyRemoveResultHandler();
}

/// <summary>
/// Awaits the remove-from-parent call and then hands its result to the binder, which is always
/// EmptyRemoveResultHandler.Instance here.
/// </summary>
[System.Serializable]
internal sealed class BindRemoveResultStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
{
  public FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation;
  public FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder;

  internal BindRemoveResultStep(FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation, FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder)
  {
    this.computation = computation;
    this.binder = binder;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
  {
    return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultRemoveTabblesFromParent>(ctxt, computation, binder);
  }
}

/// <summary>
/// Stateless no-op continuation, shared through Instance.
/// </summary>
[System.Serializable]
internal sealed class EmptyUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  internal EmptyUnitStep()
  {
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }

  internal static readonly EmptyUnitStep Instance = new EmptyUnitStep();
}

/// <summary>
/// Continuation that ignores its unit input and returns a computation that was built earlier.
/// </summary>
[System.Serializable]
internal sealed class ReturnComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public FSharpAsync<Unit> computation2;

  internal ReturnComputationStep(FSharpAsync<Unit> computation2)
  {
    this.computation2 = computation2;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    return computation2;
  }
}

/// <summary>
/// Runs computation1 and then the async that part2 returns, one after the other.
/// </summary>
[System.Serializable]
internal sealed class SequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
{
  public FSharpAsync<Unit> computation1;
  public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

  internal SequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
  {
    this.computation1 = computation1;
    this.part2 = part2;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
  {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
  }
}

/// <summary>
/// Last stage of CreateTagsBatchStep, run only after the For loop over the parent tags has
/// finished.
/// </summary>
[System.Serializable]
internal sealed class RemoveFromParentStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public Tabbles_decl.userData uid;
  /// <summary>
  /// ud supplies the workspace tag, and uid supplies the user id passed to the database call.
  /// </summary>
  public Tabbles_decl.userData ud;
  public Tabbles_decl.taskCreateTagsInBatch task;
  public Tabbles_decl.phTabble tabbleAppenaCreato;

  internal RemoveFromParentStep(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsInBatch task, Tabbles_decl.phTabble tabbleAppenaCreato)
  {
    this.uid = uid;
    this.ud = ud;
    this.task = task;
    this.tabbleAppenaCreato = tabbleAppenaCreato;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    FSharpAsync<Unit> removal;
    // With no parent tags the removal is skipped and a no-op Zero runs in its place. For example,
    // an empty tcbParentTags array does nothing here.
    if (System.Linq.Enumerable.Any(task.tcbParentTags))
    {
      // Removes the new tabble from ud.udWorkspaceTag. The result is awaited but its value is
      // dropped.
      FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> remove = dbFunctionsWithTransactions.uiRemoveTabbleFromParent(tabbleAppenaCreato, ud.udWorkspaceTag, uid.udUid);
      removal = AsyncPrimitives.MakeAsync<Unit>(new BindRemoveResultStep(remove, EmptyRemoveResultHandler.Instance));
    }
    else
    {
      removal = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // Delayed no-op that ends the sequence after the removal.
    FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyUnitStep.Instance);
    return AsyncPrimitives.MakeAsync<Unit>(new SequenceStep(removal, new ReturnComputationStep(rest)));
  }
}

/// <summary>
/// Returns the delayed removal computation so that it runs after the parent loop.
/// </summary>
[System.Serializable]
internal sealed class ReturnDelayedStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public FSharpAsync<Unit> computation2;

  internal ReturnDelayedStep(FSharpAsync<Unit> computation2)
  {
    this.computation2 = computation2;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    return computation2;
  }
}

/// <summary>
/// Sequences the parent-tag loop before the removal step.
/// </summary>
[System.Serializable]
internal sealed class SequenceWithProgressStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
{
  public FSharpAsync<Unit> computation1;
  public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

  internal SequenceWithProgressStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
  {
    this.computation1 = computation1;
    this.part2 = part2;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
  {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
  }
}

/// <summary>
/// Creates the new tag value from newTagName and the user's id, then adds parents and removes it
/// from the workspace parent. It also resets the progress bar.
/// </summary>
[System.Serializable]
internal sealed class CreateTagsBatchStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public Tabbles_decl.userData uid;
  public Tabbles_decl.userData ud;
  public Tabbles_decl.taskCreateTagsInBatch task;
  public string newTagName;

  internal CreateTagsBatchStep(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsInBatch task, string newTagName)
  {
    this.uid = uid;
    this.ud = ud;
    this.task = task;
    this.newTagName = newTagName;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // Sets the value before the range and leaves the bar determinate at 0.2 on a 0 to 1 scale.
    task.tcbPb.Value = 0.2;
    task.tcbPb.Maximum = 1d;
    task.tcbPb.Minimum = 0d;
    task.tcbPb.IsIndeterminate = false;
    // Fresh counter starting at 0. It is handed to every ParentTagLoopStep and so is shared
    // through the whole loop.
    FSharpRef<int> iTag = new FSharpRef<int>(0);
    // The int product is widened to double. For example, 2 parent tags × 3 tag names gives 6.0,
    // and an empty array on either side gives 0.0.
    double countTagsF = task.tcbParentTags.Length * task.tcbTagNames.Length;
    Tabbles_decl.phTag newTag = new Tabbles_decl.phTag(newTagName, uid.udUid);
    // Wraps the tag as a tag-kind physical tabble set, so the database calls below receive a
    // phTabble.
    Tabbles_decl.phTabble tabbleAppenaCreato = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(newTag));
    // Async For over tcbParentTags. Each iteration is awaited before the next starts, and the loop
    // body is skipped entirely when the array is empty.
    FSharpAsync<Unit> addParents = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tabbles_decl.phTag>(task.tcbParentTags, new ParentTagLoopStep(uid, task, iTag, countTagsF, tabbleAppenaCreato));
    // Delay defers building the removal step until the loop has completed.
    FSharpAsync<Unit> removeFromParent = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveFromParentStep(uid, ud, task, tabbleAppenaCreato));
    return AsyncPrimitives.MakeAsync<Unit>(new SequenceWithProgressStep(addParents, new ReturnDelayedStep(removeFromParent)));
  }
}

/// <summary>
/// Returns the delayed CreateTagsBatchStep so that it starts after the progress update.
/// </summary>
[System.Serializable]
internal sealed class ReturnAfterTagStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public FSharpAsync<Unit> computation2;

  internal ReturnAfterTagStep(FSharpAsync<Unit> computation2)
  {
    this.computation2 = computation2;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    return computation2;
  }
}

/// <summary>
/// Runs the no-op progress step and then the batch creation.
/// </summary>
[System.Serializable]
internal sealed class SequenceAfterProgressStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
{
  public FSharpAsync<Unit> computation1;
  public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

  internal SequenceAfterProgressStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
  {
    this.computation1 = computation1;
    this.part2 = part2;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
  {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
  }
}

/// <summary>
/// Entry step of this chain. It updates the bar from its own counter and count, then runs the
/// delayed batch creation.
/// </summary>
[System.Serializable]
internal sealed class UpdateProgressStep : FSharpFunc<Unit, FSharpAsync<Unit>>
{
  public Tabbles_decl.userData uid;
  public Tabbles_decl.userData ud;
  public Tabbles_decl.taskCreateTagsInBatch task;
  public FSharpRef<int> iTag;
  public double countTagsF;
  public string newTagName;

  internal UpdateProgressStep(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsInBatch task, FSharpRef<int> iTag, double countTagsF, string newTagName)
  {
    this.uid = uid;
    this.ud = ud;
    this.task = task;
    this.iTag = iTag;
    this.countTagsF = countTagsF;
    this.newTagName = newTagName;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar)
  {
    // Skips the update when the count is 0, which also avoids dividing by zero.
    if (countTagsF > 0d)
    {
      // Spreads the range 0.1 to 0.2 evenly over the count. For example, countTagsF 6 and iTag 3
      // give 0.1 + (0.1/6)×3 = 0.15.
      double step = (0.2 - 0.1) / countTagsF;
      double done = iTag.contents;
      task.tcbPb.Value = 0.1 + step * done;
    }
    // No-op placeholder sequenced before the batch creation.
    FSharpAsync<Unit> progress = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    // Delay means CreateTagsBatchStep, and with it its bar reset to 0.2, runs only when this chain
    // is executed.
    FSharpAsync<Unit> createTags = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CreateTagsBatchStep(uid, ud, task, newTagName));
    return AsyncPrimitives.MakeAsync<Unit>(new SequenceAfterProgressStep(progress, new ReturnAfterTagStep(createTags)));
  }
}

/// <summary>
/// Runs computation and then binder, with the same Bind semantics as the other unit steps.
/// </summary>
[System.Serializable]
internal sealed class BindAfterTagStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
{
  public FSharpAsync<Unit> computation;
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

  internal BindAfterTagStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
  {
    this.computation = computation;
    this.binder = binder;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
  {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
}

[System.Serializable]
internal sealed partial class ProgressBoolStep : FSharpFunc<bool, FSharpAsync<Unit>>
{
  /// <summary>
  /// ProgressBoolStep captures the same values as UpdateProgressStep, so it can build the same
  /// chain after receiving a bool.
  /// </summary>
  public Tabbles_decl.userData uid;
  public Tabbles_decl.userData ud;
  public Tabbles_decl.taskCreateTagsInBatch task;
  public FSharpRef<int> iTag;
  public double countTagsF;
  public string newTagName;

  internal ProgressBoolStep(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsInBatch task, FSharpRef<int> iTag, double countTagsF, string newTagName)
  {
    this.uid = uid;
    this.ud = ud;
    this.task = task;
    this.iTag = iTag;
    this.countTagsF = countTagsF;
    this.newTagName = newTagName;
  }
}

} //class
