/*
 * These classes are hand-built F# closures that chain async workflows for two jobs: adding a
 * user-chosen folder through dbFunctionsWithTransactions.addFolderToWatch, and purging cts from
 * the database. On a click, a delayed browse step starts immediately. If the user confirms the
 * dialog, it runs addFolderToWatch, then sets the shared dirty flag inside Tabbles_decl.critSec,
 * then runs refreshListOfFoldersToExclude, then completes with unit. The purge entry points return
 * delayed workflows, and PurgeCompletion routes their results into Misc's global lists and queue.
 * The only state shared between steps is the captured uid, the FSharpRef<bool> dirty cell and
 * those Misc globals.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

static public partial class MiscAfterDb {

static public partial class foldersToExclude {

/// <summary>
/// Ends a workflow by reporting unit success straight to the activation's continuation. It holds no
/// state, so one shared Instance serves every use.
/// </summary>
internal sealed class SucceedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  internal SucceedUnitAsync() {
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncActivation<Unit>.Success(ctxt, null);
  }
  internal static readonly SucceedUnitAsync Instance = new SucceedUnitAsync();
}

/// <summary>
/// A binder that ignores its unit input and returns an async that succeeds at once. It closes the
/// chain that follows the refresh.
/// </summary>
internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
  internal UnitAsyncFactory() {
  }
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    return AsyncPrimitives.MakeAsync<Unit>(SucceedUnitAsync.Instance);
  }
  internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
}

/// <summary>
/// Runs computation under the caller's activation, then hands its unit result to binder, so
/// binder's async starts only after computation has finished.
/// </summary>
internal sealed class BindAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public FSharpAsync<Unit> computation;
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  internal BindAsyncUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
    this.computation = computation;
    this.binder = binder;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
}

internal sealed class UserDataAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
  public Tabbles_decl.userData uid;
  internal UserDataAsyncStep(Tabbles_decl.userData uid) {
    this.uid = uid;
  }
  /// <summary>
  /// Runs only after the dirty flag has been set, so the refresh sees the flag already updated. The
  /// second argument to refreshListOfFoldersToExclude is passed as null.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    var refresh = refreshListOfFoldersToExclude(uid, null);
    return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncUnit(refresh, UnitAsyncFactory.Instance));
  }
}

internal sealed class ContinueAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public FSharpAsync<Unit> computation;
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  internal ContinueAsyncUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
    this.computation = computation;
    this.binder = binder;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
}

internal sealed class AddFolderResultHandler : FSharpFunc<dbFunctionsWithTransactions.addFolderToWatchRes, FSharpAsync<Unit>> {
  public Tabbles_decl.userData uid;
  public FSharpRef<bool> dirty;
  internal AddFolderResultHandler(Tabbles_decl.userData uid, FSharpRef<bool> dirty) {
    this.uid = uid;
    this.dirty = dirty;
  }
  /// <summary>
  /// The res value is never read, so every result from addFolderToWatch leads to the same two
  /// steps. First the dirty cell is set inside critSec, then UserDataAsyncStep runs.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addFolderToWatchRes res) {
    var setDirty = Tabbles_decl.critSec<Unit>(new SetDirtyFlag(dirty));
    return AsyncPrimitives.MakeAsync<Unit>(new ContinueAsyncUnit(setDirty, new UserDataAsyncStep(uid)));
  }
}

/// <summary>
/// Connects the typed addFolderToWatchRes result to its handler, while the enclosing workflow still
/// yields unit.
/// </summary>
internal sealed class BindFolderWatchAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public FSharpAsync<dbFunctionsWithTransactions.addFolderToWatchRes> computation;
  public FSharpFunc<dbFunctionsWithTransactions.addFolderToWatchRes, FSharpAsync<Unit>> binder;
  internal BindFolderWatchAsync(FSharpAsync<dbFunctionsWithTransactions.addFolderToWatchRes> computation, FSharpFunc<dbFunctionsWithTransactions.addFolderToWatchRes, FSharpAsync<Unit>> binder) {
    this.computation = computation;
    this.binder = binder;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addFolderToWatchRes>(ctxt, computation, binder);
  }
}

internal sealed class BrowseFolderToWatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
  public Tabbles_decl.userData uid;
  public FSharpRef<bool> dirty;
  internal BrowseFolderToWatchAsync(Tabbles_decl.userData uid, FSharpRef<bool> dirty) {
    this.uid = uid;
    this.dirty = dirty;
  }
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
  // The dialog is created and shown when the delayed workflow starts. Under StartImmediate that
  // happens on the thread that handled the click.
  var x0_ = new FolderBrowserDialog();
  
  var x1 = x0_.ShowDialog();
  // Any result other than OK, such as Cancel, falls through to Zero, and the workflow ends without
  // touching the database.
  if (x1 == DialogResult.OK) {
	var dirName = x0_.SelectedPath;
    
	var x = dbFunctionsWithTransactions.addFolderToWatch<int> (uid.udUid, dirName, true);
	
    // addFolderToWatch has already built its async computation, and the Bind here runs it before
    // AddFolderResultHandler receives its result.
    return AsyncPrimitives.MakeAsync<Unit>(new BindFolderWatchAsync(x, new AddFolderResultHandler(uid, dirty)));
	} 
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }
}

internal sealed class FolderBrowseClickHandler {
  public Tabbles_decl.userData uid;
  public FSharpRef<bool> dirty;
  public FolderBrowseClickHandler(Tabbles_decl.userData uid, FSharpRef<bool> dirty) {
    this.uid = uid;
    this.dirty = dirty;
  }
  /// <summary>
  /// The signature matches a WPF routed event handler. Delay keeps the dialog from opening until
  /// the workflow is started. StartImmediate runs the workflow on the calling thread up to its
  /// first asynchronous switch. Exceptions pass through
  /// Misc.catchAsyncExcAndShowCrashExceptCanceled.
  /// </summary>
  internal void Invoke(object s, System.Windows.RoutedEventArgs ea) {
    var onAddFolderButtonDown = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new BrowseFolderToWatchAsync(uid, dirty));
    FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(onAddFolderButtonDown), null);
  }
}

internal sealed class ShowWindowDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
  internal ShowWindowDialogAsync() {
  }
  /// <summary>
  /// win.ShowDialog is modal and blocks this step until the window closes. Only then does the step
  /// return Zero, so the caller's continuation runs after the window is gone.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    win.ShowDialog();
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
  }
  internal static readonly ShowWindowDialogAsync Instance = new ShowWindowDialogAsync();
}

/// <summary>
/// Uses the same bind shape as BindAsyncUnit: computation runs first, then binder receives its unit
/// result.
/// </summary>
internal sealed class SequenceAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public FSharpAsync<Unit> computation;
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  internal SequenceAsyncUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
    this.computation = computation;
    this.binder = binder;
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
}

internal sealed partial class CloseAndActivateState : FSharpFunc<Unit, FSharpAsync<Unit>> {
  /// <summary>
  /// Holds the values this closure captures: an action to close all fps, an action to create or
  /// activate an fp for a user, and the uid that action is given.
  /// </summary>
  public FSharpFunc<Unit, FSharpAsync<Unit>> closeAllFps;
  public FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> createOrActivateFp;
  public Tabbles_decl.userData uid;
  internal CloseAndActivateState(FSharpFunc<Unit, FSharpAsync<Unit>> closeAllFps, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> createOrActivateFp, Tabbles_decl.userData uid) {
    this.closeAllFps = closeAllFps;
    this.createOrActivateFp = createOrActivateFp;
    this.uid = uid;
  }
}

}   

public static partial class purgeCts
{

public static FSharpAsync<Unit> dbPurgeCtsAndDescendants_CAREFUL_deletesOtherPeopleTagging(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks , whyAreWeDeletingTheCtFromTheDb why, FSharpList<Tabbles_decl.ctInDbFormat> cts) {
  // Nothing is deleted when this is called. The returned async runs ExecuteDeleteCtsProc's body
  // each time it is started, so starting it twice repeats the purge.
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExecuteDeleteCtsProc(recalculateSuggestedAndUpdateAks, why, cts));
}

public static FSharpAsync<Unit> dbPurgeCtsWithoutDescendants_CAREFUL_removesTaggingMadeByOthers(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks, whyAreWeDeletingTheCtFromTheDb why , FSharpList<Tabbles_decl.ctInDbFormat> cts) // removes tagging made by others
{
  // Like the method above, the work is delayed until the async is started, here running
  // PurgeCtsStep with the same three arguments.
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PurgeCtsStep(recalculateSuggestedAndUpdateAks, why, cts));
}

internal sealed class CtDebugString : FSharpFunc<Tabbles_decl.ctInDbFormat, string> {
  internal CtDebugString() {
  }
  /// <summary>
  /// Turns one ct into text via Misc.stringOfCtForDebug. The class is stateless, so the single
  /// Instance can be reused as a mapping function.
  /// </summary>
  public override string Invoke(Tabbles_decl.ctInDbFormat ct) {
    return Misc.stringOfCtForDebug(ct);
  }
  internal static readonly CtDebugString Instance = new CtDebugString();
}

internal sealed class AddCtRowsToTable : FSharpFunc<DataTable, Unit> {
  public FSharpList<Tabbles_decl.ctInDbFormat> cts;
  internal AddCtRowsToTable(FSharpList<Tabbles_decl.ctInDbFormat> cts) {
    this.cts = cts;
  }
  public override Unit Invoke(DataTable dt) {
   // The ct columns must exist before rows are added, because each row array from objArrOfCt has
   // to line up with them.
   sqlServerInterop.datatableAddColumnsForCt(dt);

   // The row index follows list order from 0. For three cts, objArrOfCt receives 0, 1 and 2 in
   // turn.
   int i = 0;
   foreach (var ct in ListModule.OfSeq(cts)) {
      dt.Rows.Add(sqlServerInterop.objArrOfCt(i, ct));
      i++;
      }
   return null;
  }
}

internal sealed class IsNoAuthParameter : FSharpFunc<SqlParameter, bool> {
  internal IsNoAuthParameter() {
  }
  public override bool Invoke(SqlParameter pa) {
    // string.Equals compares ordinally and is case-sensitive, so only a parameter named exactly
    // "@noAuth" matches, and "@NoAuth" does not.
    return string.Equals(pa.ParameterName, "@noAuth");
  }
  internal static readonly IsNoAuthParameter Instance = new IsNoAuthParameter();
}

internal sealed class PurgeCompletion : FSharpFunc<Unit, Unit> {
  public Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks;
  public whyAreWeDeletingTheCtFromTheDb why;
  public FSharpList<Tabbles_decl.ctInDbFormat> cts;
  public FSharpList<Tabbles_decl.phTag> tagsOfCts;
  public FSharpList<Tabbles_decl.ctInDbFormat> purgedCts;
  internal PurgeCompletion(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks, whyAreWeDeletingTheCtFromTheDb why, FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.phTag> tagsOfCts, FSharpList<Tabbles_decl.ctInDbFormat> purgedCts) {
    this.recalculateSuggestedAndUpdateAks = recalculateSuggestedAndUpdateAks;
    this.why = why;
    this.cts = cts;
    this.tagsOfCts = tagsOfCts;
    this.purgedCts = purgedCts;
  }
  public override Unit Invoke(Unit unitVar0) {
 // When why.Tag is 1, purgedCts is queued for a tag update, stamped with local time. Any other tag
 // appends cts plus purgedCts to the manual-delete list. For cts [a,b] and purgedCts [b,c], the
 // list [a,b,b,c] goes through ListUtils.removeDuplicates, and the result is appended after the
 // entries already present.
 if (why.Tag == 1) { Misc.gCtsToUpdateInFpanelsBecauseTheyChangedTabbles.Enqueue(new Misc.operationUpdateTagsOfCts(purgedCts, System.DateTime.Now)); } else {Misc.gCtsToDeleteFromFpanelsBecauseDeletedManually = ListModule.Append(Misc.gCtsToDeleteFromFpanelsBecauseDeletedManually, ListUtils.removeDuplicates(ListModule.Append(cts, purgedCts)));
}

// When recalculateSuggestedAndUpdateAks.Tag is 1, nothing is queued. Otherwise tagsOfCts is placed
// ahead of the existing entries in the suggested-area list.
if (recalculateSuggestedAndUpdateAks.Tag == 1) {} else { Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = ListModule.Append(tagsOfCts, Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc); }

return null;
  }
}

internal sealed class CompleteUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  internal CompleteUnitAsync() {
  }
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    // Reports unit success at once; it is the final step of the purge chains.
    return AsyncActivation<Unit>.Success(ctxt, null);
  }
  internal static readonly CompleteUnitAsync Instance = new CompleteUnitAsync();
}

internal sealed class CompleteUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
  internal CompleteUnitAsyncFactory() {
  }
  /// <summary>
  /// Ignores its input and yields an async built from CompleteUnitAsync, for use as the last
  /// binder.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(Unit unitVar) {
    return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitAsync.Instance);
  }
  internal static readonly CompleteUnitAsyncFactory Instance = new CompleteUnitAsyncFactory();
}

internal sealed class BindPurgeAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
  public FSharpAsync<Unit> computation;
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  internal BindPurgeAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
    this.computation = computation;
    this.binder = binder;
  }
  /// <summary>
  /// Runs computation, then passes its unit result to binder within the same activation, so
  /// cancellation and exceptions flow through the caller's context.
  /// </summary>
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }
}
}
}
