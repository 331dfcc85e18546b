/*
 * These classes are F# function objects that link asynchronous database steps into a chain. When a
 * tag has been created, TagCreatedHandler checks for cancellation, and CreateTagThenAddParentStep
 * then links the tag to a tabble and passes the outcome to AddParentResultHandler.
 * AddRuleOnPathStep adds a folder-path rule for one tag. ClearRulesCacheAndWrap then clears the
 * rules cache and yields the new rule. OpenRulesDialogStep opens the rules dialog on a rule, and
 * EnqueueCategorizationTask queues a task and wakes the thread that processes these tasks. The
 * shared counter iTag is passed by reference through these steps, so each step reads and updates
 * the same value.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using RulesDialogFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.logicalRule>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>;
using RuleResult = System.Tuple<bool, Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.logicalRule>>;


public static partial class MiscAfterDb {

  /// <summary>
  /// Runs the add-parent computation inside the caller's async activation and feeds its
  /// addParentResult to binder. Because it goes through AsyncPrimitives.Bind, cancellation and
  /// exceptions from either part travel through ctxt.
  /// </summary>
  [Serializable]
  internal sealed class AddParentBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation;
    public FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder;

    internal AddParentBindStep(FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation, FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addParentResult>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Holds the state that TagCreatedHandler captures. iTag is an FSharpRef, so every step built
  /// from it shares one counter instead of a copy.
  /// </summary>
  [Serializable]
  internal sealed class CreateTagThenAddParentStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public userData uid;
    public taskCreateTagsWithFolderNamesAndThenTagFolders task;
    public FSharpRef<int> iTag;
    public double countTagsF;
    public phTabble tabbleAppenaCreato;
    public phTag tagPar;

    internal CreateTagThenAddParentStep(userData uid, taskCreateTagsWithFolderNamesAndThenTagFolders task, FSharpRef<int> iTag, double countTagsF, phTabble tabbleAppenaCreato, phTag tagPar) {
      this.uid = uid;
      this.task = task;
      this.iTag = iTag;
      this.countTagsF = countTagsF;
      this.tabbleAppenaCreato = tabbleAppenaCreato;
      this.tagPar = tagPar;
    }

    /// <summary>
    /// Only builds the computations: dbAddParentToAkE does nothing until the returned async is
    /// started. Its result then goes to AddParentResultHandler with the same captured state.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      var addParentDo = dbFunctionsWithTransactions.dbAddParentToAkE<userData>(tagPar, tabbleAppenaCreato, uid);
      var afterAddParent = new AddParentResultHandler(task, iTag, countTagsF, tabbleAppenaCreato, tagPar);
      return AsyncPrimitives.MakeAsync<Unit>(new AddParentBindStep(addParentDo, afterAddParent));
    }
  }

  /// <summary>
  /// Runs a unit-returning computation and then continues with binder. TagCreatedHandler uses it to
  /// put the cancellation check before the add-parent step.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal UnitBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Continuation that receives the tag just created, named tagPar. It carries the task, counter
  /// and tabble forward.
  /// </summary>
  [Serializable]
  internal sealed class TagCreatedHandler : FSharpFunc<phTag, FSharpAsync<Unit>> {
    public userData uid;
    public taskCreateTagsWithFolderNamesAndThenTagFolders task;
    public FSharpRef<int> iTag;
    public double countTagsF;
    public phTabble tabbleAppenaCreato;

    internal TagCreatedHandler(userData uid, taskCreateTagsWithFolderNamesAndThenTagFolders task, FSharpRef<int> iTag, double countTagsF, phTabble tabbleAppenaCreato) {
      this.uid = uid;
      this.task = task;
      this.iTag = iTag;
      this.countTagsF = countTagsF;
      this.tabbleAppenaCreato = tabbleAppenaCreato;
    }

    public override FSharpAsync<Unit> Invoke(phTag tagPar) {
      // The cancellation check comes first, so a canceled task stops before any parent link is
      // written. The null argument is the F# unit value.
      var prelude = stopIfCurrentTaskCanceled(null);
      // tagPar is captured here, so the add-parent step uses exactly the tag this handler
      // received.
      var addParentStep = new CreateTagThenAddParentStep(uid, task, iTag, countTagsF, tabbleAppenaCreato, tagPar);
      return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep3(prelude, addParentStep));
    }
  }

  /// <summary>
  /// Continuation that discards the result of a remove-from-parent call and finishes with unit. It
  /// keeps no state, so one shared Instance serves every caller.
  /// </summary>
  [Serializable]
  internal sealed class IgnoreRemoveResult : FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> {
    internal IgnoreRemoveResult() {
    }

    public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultRemoveTabblesFromParent result) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly IgnoreRemoveResult Instance = new IgnoreRemoveResult();
  }

  /// <summary>
  /// Runs a remove-tabbles-from-parent computation and passes its result to binder, usually
  /// IgnoreRemoveResult.Instance.
  /// </summary>
  [Serializable]
  internal sealed class RemoveTabblesBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation;
    public FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder;

    internal RemoveTabblesBindStep(FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation, FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultRemoveTabblesFromParent>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Completes the activation at once with a value that was computed in advance, without any
  /// further asynchronous work.
  /// </summary>
  [Serializable]
  internal sealed class SuccessTupleReturn : FSharpFunc<AsyncActivation<RuleResult>, AsyncReturn> {
    public RuleResult value;

    internal SuccessTupleReturn(RuleResult value) {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<RuleResult> ctxt) {
      return AsyncActivation<RuleResult>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class ClearRulesCacheAndWrap : FSharpFunc<logicalRule, FSharpAsync<RuleResult>> {
    internal ClearRulesCacheAndWrap() {
    }

    /// <summary>
    /// The cache is cleared only after the rule has been added, so later reads can load the new
    /// rule and not stale entries.
    /// </summary>
    public override FSharpAsync<RuleResult> Invoke(logicalRule idNewRule) {
      dbFunctionsWithTransactions.clearRulesCache.Invoke(null);
      // The result pairs false with Some of the new rule. Callers receive that rule as the second
      // element.
      var res = new RuleResult(false, FSharpOption<logicalRule>.Some(idNewRule));
      return AsyncPrimitives.MakeAsync<RuleResult>(new SuccessTupleReturn(res));
    }

    internal static readonly ClearRulesCacheAndWrap Instance = new ClearRulesCacheAndWrap();
  }

  /// <summary>
  /// Runs the rule-adding computation and binds the logicalRule it yields to a continuation that
  /// returns the (bool, rule option) tuple.
  /// </summary>
  [Serializable]
  internal sealed class RuleResultBindStep : FSharpFunc<AsyncActivation<RuleResult>, AsyncReturn> {
    public FSharpAsync<logicalRule> computation;
    public FSharpFunc<logicalRule, FSharpAsync<RuleResult>> binder;

    internal RuleResultBindStep(FSharpAsync<logicalRule> computation, FSharpFunc<logicalRule, FSharpAsync<RuleResult>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<RuleResult> ctxt) {
      return AsyncPrimitives.Bind<RuleResult, logicalRule>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class AddRuleOnPathStep : FSharpFunc<Unit, FSharpAsync<RuleResult>> {
    public userData uid;
    public string folderPath;
    public phTag tagAppenaCreato;

    internal AddRuleOnPathStep(userData uid, string folderPath, phTag tagAppenaCreato) {
      this.uid = uid;
      this.folderPath = folderPath;
      this.tagAppenaCreato = tagAppenaCreato;
    }

    /// <summary>
    /// The rule gets a one-element tag list holding only the newly created tag. Its path is tied to
    /// this machine's name and to the user's udUid, with true as the first flag.
    /// </summary>
    public override FSharpAsync<RuleResult> Invoke(Unit unitVar) {
      var tags4Rule = FSharpList<phTag>.Cons(tagAppenaCreato, FSharpList<phTag>.Empty);
      var ruleAddedF = dbFunctionsWithTransactions.addRuleOnPath2<string, string, int>(true, folderPath, Environment.MachineName, tags4Rule, uid.udUid);
      // Binding to ClearRulesCacheAndWrap.Instance means the cache clear happens only after
      // addRuleOnPath2 has produced the rule.
      return AsyncPrimitives.MakeAsync<RuleResult>(new RuleResultBindStep(ruleAddedF, ClearRulesCacheAndWrap.Instance));
    }
  }

  [Serializable]
  internal sealed class CallRefInvoker : FSharpFunc<FSharpRef<FSharpOption<RulesDialogFunc>>, RulesDialogFunc> {
    internal CallRefInvoker() {
    }

    /// <summary>
    /// Reads the dialog function kept in an FSharpRef option through MiscBeforeDb.callRef. The
    /// function is therefore looked up each time this runs, not when the closure is built.
    /// </summary>
    public override RulesDialogFunc Invoke(FSharpRef<FSharpOption<RulesDialogFunc>> mf) {
      return MiscBeforeDb.callRef<RulesDialogFunc>(mf);
    }

    internal static readonly CallRefInvoker Instance = new CallRefInvoker();
  }

  /// <summary>
  /// Completes the activation immediately with unit. It is shared through Instance.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    internal CompletedUnit() {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompletedUnit Instance = new CompletedUnit();
  }

  [Serializable]
  internal sealed class CompletedAsyncUnit : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal CompletedAsyncUnit() {
    }

    /// <summary>
    /// Wraps CompletedUnit as an async, so a bind chain can end with a step that does nothing.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedUnit.Instance);
    }

    internal static readonly CompletedAsyncUnit Instance = new CompletedAsyncUnit();
  }

  /// <summary>
  /// Sequences two unit computations: computation runs first, then binder.
  /// </summary>
  [Serializable]
  internal sealed class UnitSequenceBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal UnitSequenceBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class OpenRulesDialogStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public userData uid;
    public logicalRule newRule;

    internal OpenRulesDialogStep(userData uid, logicalRule newRule) {
      this.uid = uid;
      this.newRule = newRule;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // The rules dialog function is curried. It takes the rule to show, as Some newRule, and then
      // the user, and yields an async that opens the dialog.
      var openDialog = CallRefInvoker.Instance
        .Invoke(guiOpenRulesDialog)
        .Invoke(FSharpOption<logicalRule>.Some(newRule))
        .Invoke(uid);
      // Binding to CompletedAsyncUnit makes this step complete with unit once the dialog's async
      // finishes.
      return AsyncPrimitives.MakeAsync<Unit>(new UnitSequenceBindStep(openDialog, CompletedAsyncUnit.Instance));
    }
  }

  [Serializable]
  internal sealed class NoActionStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal NoActionStep() {
    }

    /// <summary>
    /// Delegates to Misc.noActionA. It is used where the chain needs a step that does nothing.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit x) {
      return Misc.noActionA();
    }

    internal static readonly NoActionStep Instance = new NoActionStep();
  }

  /// <summary>
  /// Puts a task on the global folder-categorization queue and signals the worker. It takes and
  /// returns unit.
  /// </summary>
  [Serializable]
  internal sealed class EnqueueCategorizationTask : FSharpFunc<Unit, Unit> {
    public Tabbles_decl.task newTask;

    internal EnqueueCategorizationTask(Tabbles_decl.task newTask) {
      this.newTask = newTask;
    }

    public override Unit Invoke(Unit unitVar0) {
      // op_Append builds a new list with newTask at the end and replaces the global one. Existing
      // tasks therefore keep the order in which they were queued.
      Misc.gFolderCategorizationTasks = Operators.op_Append(Misc.gFolderCategorizationTasks, FSharpList<Tabbles_decl.task>.Cons(newTask, FSharpList<Tabbles_decl.task>.Empty));
      // The event is set only after the list has been replaced, so a thread woken by it finds the
      // new task already present.
      Misc.gAwakeThreadCategorizationTasks.Set();

      return null;
    }
  }

  /// <summary>
  /// Continuation that ignores its unit input and returns an empty async. It is shared through
  /// Instance.
  /// </summary>
  [Serializable]
  internal sealed class IgnoreUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal IgnoreUnitStep() {
    }

    public override FSharpAsync<Unit> Invoke(Unit x) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly IgnoreUnitStep Instance = new IgnoreUnitStep();
  }
}
