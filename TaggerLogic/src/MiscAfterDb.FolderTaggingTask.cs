/*
 * Builds the steps that run after a folder's tag has been created. The steps are nested F# async
 * closures: optionally detach the new tabble from its parent, ask for a tagging rule on the folder
 * path, tell the user the outcome, then queue a job that tags the folder.
 * RemoveTabbleFromParentAsync is the outermost step. Each step's Invoke returns an FSharpAsync
 * whose continuation builds the next step, and small bind wrappers link them by running one
 * computation and passing its result to a binder. The steps share no state beyond the values
 * copied into each closure's fields, so the nesting alone fixes the order.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Linq;

public static partial class MiscAfterDb
{
  /// <summary>
  /// Runs computation inside the given activation and, when it completes, passes its unit result to
  /// binder. MakeAsync wraps an instance as an FSharpAsync. TagFolderTaskAsync uses it to discard
  /// the result of the enqueue step.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class TagFolderTaskAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.phTag tagAppenaCreato;
    public Tabbles_decl.fileInDbFormat fiFolder;

    internal TagFolderTaskAsync(Tabbles_decl.phTag tagAppenaCreato, Tabbles_decl.fileInDbFormat fiFolder)
    {
      this.tagAppenaCreato = tagAppenaCreato;
      this.fiFolder = fiFolder;
    }

    /// <summary>
    /// Builds a task-list row and a recursive tag-folder task for the one new tag, shows the row,
    /// and returns an async that enqueues the task. It runs as the continuation of disp() in
    /// CreateFolderEntryAsync.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg36)
    {
      var ucTaskListItemLocal = new TaggerLibCSharp.ucTaskListItem();
      // The task carries a one-element tag list, the folder, the current time and the new row's
      // progress bar, so progress is reported on the row added below. The two booleans and the two
      // empty strings are passed as they stand.
      var task = Tabbles_decl.task.NewTaTagOrUntagThisFolderWithTheseLabelsRecursively(
           new Tabbles_decl.taskTagFolder(
               FSharpList<Tabbles_decl.phTag>.Cons(tagAppenaCreato, FSharpList<Tabbles_decl.phTag>.Empty),
               fiFolder,
               DateTime.Now,
               ucTaskListItemLocal.progress,
               true,
               "",
               "",
               true
           )
      );

      // Task and Text are set before the row is added to gWndTasks.lb, so the row shows its
      // description as soon as it appears. The progress bar is made indeterminate because no item
      // count is known at this point.
      ucTaskListItemLocal.Task = task;
      ucTaskListItemLocal.Text = Misc.stringOfTask(task);
      ucTaskListItemLocal.progress.IsIndeterminate = true;
      var _dummy = Misc.gWndTasks.lb.Items.Add(ucTaskListItemLocal);

      // The task goes to EnqueueCategorizationTask wrapped by critSec, and IgnoreUnitStep drops
      // its unit result. Nothing is enqueued until the returned async is run.
      FSharpAsync<Unit> runTask = Tabbles_decl.critSec<Unit>(new EnqueueCategorizationTask(task));
      FSharpFunc<Unit, FSharpAsync<Unit>> ignoreResult = IgnoreUnitStep.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync3(runTask, ignoreResult));
    }
  }

  /// <summary>
  /// Same bind shape as BindUnitAsync3. CreateFolderEntryAsync uses it to run disp() first and
  /// TagFolderTaskAsync after it.
  /// </summary>
  [Serializable]
  internal sealed class BindStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindStepAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class CreateFolderEntryAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData ud;
    public string folderPath;
    public Tabbles_decl.phTag tagAppenaCreato;

    internal CreateFolderEntryAsync(Tabbles_decl.userData ud, string folderPath, Tabbles_decl.phTag tagAppenaCreato)
    {
      this.ud = ud;
      this.folderPath = folderPath;
      this.tagAppenaCreato = tagAppenaCreato;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The folder record is built from the path, the local machine name and ud's organization.
      // Because this step is delayed, the record is only created when the chain reaches it.
      var fiFolder = new Tabbles_decl.fileInDbFormat(folderPath, Environment.MachineName, ud.udOrganization, true);
      FSharpAsync<Unit> toUiThread = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> tagFolder = new TagFolderTaskAsync(tagAppenaCreato, fiFolder);
      // disp() runs first, and TagFolderTaskAsync is only its continuation, so the list-box work
      // in that step happens after disp() has completed.
      return AsyncPrimitives.MakeAsync<Unit>(new BindStepAsync(toUiThread, tagFolder));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the stored computation, which turns "first step
  /// finished" into "now run this next computation".
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ReturnComputationAsync(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequences the notification branch chosen in ApplyRuleChoiceAsync with the delayed
  /// folder-tagging step.
  /// </summary>
  [Serializable]
  internal sealed class ChainUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal ChainUnitAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
  /// Receives the result of the rule step. Item1 tells whether a rule already existed, and Item2
  /// holds the newly created rule, if any.
  /// </summary>
  [Serializable]
  internal sealed class ApplyRuleChoiceAsync : FSharpFunc<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public Tabbles_decl.userData ud;
    public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;
    public string folderPath;
    public Tabbles_decl.phTag tagAppenaCreato;

    internal ApplyRuleChoiceAsync(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, string folderPath, Tabbles_decl.phTag tagAppenaCreato)
    {
      this.uid = uid;
      this.ud = ud;
      this.task = task;
      this.folderPath = folderPath;
      this.tagAppenaCreato = tagAppenaCreato;
    }

    public override FSharpAsync<Unit> Invoke(Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>> _arg34)
    {
      FSharpOption<Tabbles_decl.logicalRule> createdRule = _arg34.Item2;
      bool ruleAlreadyExists = _arg34.Item1;
      FSharpAsync<Unit> notifyStep;

      // An existing rule takes precedence: only the plain info popup is shown, even if Item2 also
      // holds a rule.
      if (ruleAlreadyExists)
      {
        popup.showPopup(
          Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong),
          Tabbles_decl.sd(TaggerLibCSharp.Resource1.ruleAlreadyExists),
          FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        notifyStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else if (createdRule != null && task.tctFolders.Length == 1)
      {
        // Reached only when no rule existed, Item2 is Some (F# represents None as null, hence the
        // null check) and the task has exactly one folder. With two or more folders, or no created
        // rule, no popup is shown.
        Tabbles_decl.logicalRule rule = createdRule.Value;
        // Delay means the rules dialog is opened only when the Edit button's async is run, not
        // when the popup is built.
        FSharpAsync<Unit> editRule = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OpenRulesDialogStep(uid, rule));
        var buttons = FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
          new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(TaggerLibCSharp.Resource1.editRule2), editRule),
          FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        // The "(F)" placeholder in the resource text is replaced with the folder path. For
        // example, with path C:\Docs, every "(F)" in the message reads C:\Docs.
        string message = Tabbles_decl.sd(TaggerLibCSharp.Resource1.newTaggingRulesCreated_2).Replace("(F)", folderPath);
        popup.showPopup3(
          Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong),
          message,
          buttons,
          Tabbles_decl.popupKind.PkNormal,
          Misc.popupColor.PopupColorNormal,
          null,
          FSharpList<Tabbles_decl.phTag>.Empty,
          NoActionStep.Instance);
        notifyStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        // All three branches yield Zero. The popups are shown while this binder runs, and the
        // chain does not wait for the user to respond before tagging the folder.
        notifyStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      // Folder tagging follows whichever branch ran. It is delayed so the folder record and the
      // task row are only created when the chain reaches this step.
      FSharpAsync<Unit> tagFolder = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CreateFolderEntryAsync(ud, folderPath, tagAppenaCreato));
      FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnComputationAsync(tagFolder);
      return AsyncPrimitives.MakeAsync<Unit>(new ChainUnitAsync(notifyStep, next));
    }
  }

  /// <summary>
  /// Works like the unit binds, but the first computation yields the (exists, rule) tuple, and the
  /// binder turns that tuple into the rest of the unit-typed chain.
  /// </summary>
  [Serializable]
  internal sealed class BindRuleChoiceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>> computation;
    public FSharpFunc<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>, FSharpAsync<Unit>> binder;

    internal BindRuleChoiceAsync(FSharpAsync<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>> computation, FSharpFunc<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class CheckRuleAndApplyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public Tabbles_decl.userData ud;
    public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;
    public string folderPath;
    public Tabbles_decl.phTag tagAppenaCreato;

    internal CheckRuleAndApplyAsync(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, string folderPath, Tabbles_decl.phTag tagAppenaCreato)
    {
      this.uid = uid;
      this.ud = ud;
      this.task = task;
      this.folderPath = folderPath;
      this.tagAppenaCreato = tagAppenaCreato;
    }

    /// <summary>
    /// Runs AddRuleOnPathStep for the folder path and the new tag, delayed so it starts only when
    /// this async runs. Its tuple is then passed to ApplyRuleChoiceAsync, which receives the same
    /// captured values.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>> addRule =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>>(new AddRuleOnPathStep(uid, folderPath, tagAppenaCreato));
      FSharpFunc<Tuple<bool, FSharpOption<Tabbles_decl.logicalRule>>, FSharpAsync<Unit>> applyChoice =
        new ApplyRuleChoiceAsync(uid, ud, task, folderPath, tagAppenaCreato);
      return AsyncPrimitives.MakeAsync<Unit>(new BindRuleChoiceAsync(addRule, applyChoice));
    }
  }

  /// <summary>
  /// Same shape as ReturnComputationAsync. RemoveTabbleFromParentAsync uses it to continue with the
  /// delayed rule check once the removal step is done.
  /// </summary>
  [Serializable]
  internal sealed class ReturnDelayedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ReturnDelayedAsync(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequences the optional parent removal with the rule check inside RemoveTabbleFromParentAsync.
  /// </summary>
  [Serializable]
  internal sealed class ChainStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal ChainStepAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
  /// Outermost step of the chain. It holds every value the later steps need, including the new
  /// tabble, which is used only here.
  /// </summary>
  [Serializable]
  internal sealed class RemoveTabbleFromParentAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public Tabbles_decl.userData ud;
    public Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task;
    public string folderPath;
    public Tabbles_decl.phTag tagAppenaCreato;
    public Tabbles_decl.phTabble tabbleAppenaCreato;

    internal RemoveTabbleFromParentAsync(Tabbles_decl.userData uid, Tabbles_decl.userData ud, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders task, string folderPath, Tabbles_decl.phTag tagAppenaCreato, Tabbles_decl.phTabble tabbleAppenaCreato)
    {
      this.uid = uid;
      this.ud = ud;
      this.task = task;
      this.folderPath = folderPath;
      this.tagAppenaCreato = tagAppenaCreato;
      this.tabbleAppenaCreato = tabbleAppenaCreato;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> removeStep;
      // The new tabble is detached from its parent only when the task lists at least one parent
      // tag. Otherwise Zero stands in, so the chain has the same shape in both cases.
      if (task.tctParentTags.Any())
      {
        // The removal is called with ud's workspace tag and uid's udUid, and IgnoreRemoveResult
        // discards whatever result it returns.
        FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> remove =
          dbFunctionsWithTransactions.uiRemoveTabbleFromParent(tabbleAppenaCreato, ud.udWorkspaceTag, uid.udUid);
        FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> ignoreResult = IgnoreRemoveResult.Instance;
        removeStep = AsyncPrimitives.MakeAsync<Unit>(new RemoveTabblesBindStep(remove, ignoreResult));
      }
      else
      {
        removeStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      // The rule check follows the removal step in both branches and only starts after that step
      // completes.
      FSharpAsync<Unit> checkRule = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CheckRuleAndApplyAsync(uid, ud, task, folderPath, tagAppenaCreato));
      FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnDelayedAsync(checkRule);
      return AsyncPrimitives.MakeAsync<Unit>(new ChainStepAsync(removeStep, next));
    }
  }

  /// <summary>
  /// Same shape as ReturnComputationAsync: it ignores its unit argument and yields the stored
  /// computation as the next step.
  /// </summary>
  [Serializable]
  internal sealed class ReturnNextAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ReturnNextAsync(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  [Serializable]
  internal sealed partial class AsyncBindUnitPair : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Holds the same two fields as ChainStepAsync: a first unit computation and the continuation
    /// that receives its result.
    /// </summary>
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
  }
}
