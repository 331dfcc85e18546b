/*
 * Runs the UI flow that deletes, from the organization database, every file record matching a
 * path. When the list of files that would be deleted and a not-supervisor flag arrive, the flow
 * moves to the UI dispatcher. It then rejects a non-supervisor or an empty list with a message;
 * otherwise it closes the first window and opens a second one listing the paths. Clicking that
 * window's apply button disables it and starts an async workflow that runs the delete procedure
 * through sqlServerInterop.ccr_toDel, then reports completion and closes the window. Each class is
 * an F# function object chained with AsyncPrimitives.Bind, capturing the user data, path and
 * windows its step needs.
 */
using System;
using System.Text;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using DeleteResult = System.Tuple<System.Data.Linq.ISingleResult<Db.deleteAllFilesMatchingPathInOrgResult>, int?>;

public static partial class mainRec
{
  /// <summary>
  /// Appends one path per call to a shared StringBuilder and recurses on the rest of the list
  /// through AppendRemainingPathsAsync, so building the text is one async step per path.
  /// </summary>
  internal sealed class RemainingPathsAppender : FSharpFunc<Unit, FSharpAsync<StringBuilder>>
  {
    public StringBuilder stringa_attuale;
    public FSharpList<string> pathsRimasti;

    internal RemainingPathsAppender(StringBuilder stringa_attuale, FSharpList<string> pathsRimasti)
    {
      this.stringa_attuale = stringa_attuale;
      this.pathsRimasti = pathsRimasti;
    }

    public override FSharpAsync<StringBuilder> Invoke(Unit unitVar)
    {
      // The recursion stops at the empty list, yielding an async that completes with the builder
      // as filled so far; an empty input list yields the builder untouched.
      if (pathsRimasti.IsEmpty)
        return AsyncPrimitives.MakeAsync<StringBuilder>(new StringBuilderSuccess(stringa_attuale));

      // AppendLine mutates and returns the same builder, so every step writes into one instance;
      // for ["a"; "b"] the result holds "a", newline, "b", newline.
      return AppendRemainingPathsAsync(stringa_attuale.AppendLine(pathsRimasti.Head), pathsRimasti.Tail);
    }
  }

  /// <summary>
  /// Completes an async activation at once with a delete result that has already been computed.
  /// </summary>
  internal sealed class AsyncDeleteResultSuccess : FSharpFunc<AsyncActivation<DeleteResult>, AsyncReturn>
  {
    public DeleteResult value;

    internal AsyncDeleteResultSuccess(DeleteResult value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<DeleteResult> ctxt)
    {
      return AsyncActivation<DeleteResult>.Success(ctxt, value);
    }
  }

  internal sealed class DeleteFilesComputation : FSharpFunc<Unit, FSharpAsync<DeleteResult>>
  {
    public Tabbles_decl.userData uid;
    public string strPathToDelete;
    public Db.tabblesEntities dd;

    internal DeleteFilesComputation(Tabbles_decl.userData uid, string strPathToDelete, Db.tabblesEntities dd)
    {
      this.uid = uid;
      this.strPathToDelete = strPathToDelete;
      this.dd = dd;
    }

    /// <summary>
    /// The stored procedure runs synchronously inside Invoke, reporting through two ref outputs:
    /// authError goes to Misc.failIfNoAuth before anything is built, and notSupervisor travels on
    /// as Item2 of the returned tuple.
    /// </summary>
    public override FSharpAsync<DeleteResult> Invoke(Unit unitVar)
    {
      int? authError = null;
      int? notSupervisor = null;
      var deleted = dd.deleteAllFilesMatchingPathInOrg(
        Environment.MachineName, strPathToDelete, false, uid.udUserName, uid.udPassword,
        ref authError, ref notSupervisor);
      Misc.failIfNoAuth(authError);
      var result = new DeleteResult(deleted, notSupervisor);
      return AsyncPrimitives.MakeAsync<DeleteResult>(new AsyncDeleteResultSuccess(result));
    }
  }

  internal sealed class DeleteFilesDelayer : FSharpFunc<Db.tabblesEntities, FSharpAsync<DeleteResult>>
  {
    public Tabbles_decl.userData uid;
    public string strPathToDelete;

    internal DeleteFilesDelayer(Tabbles_decl.userData uid, string strPathToDelete)
    {
      this.uid = uid;
      this.strPathToDelete = strPathToDelete;
    }

    /// <summary>
    /// Delay defers the procedure call until the async actually runs, using the context that
    /// ccr_toDel passes in.
    /// </summary>
    public override FSharpAsync<DeleteResult> Invoke(Db.tabblesEntities dd)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<DeleteResult>(
        new DeleteFilesComputation(uid, strPathToDelete, dd));
    }
  }

  internal sealed class DeleteCompletionHandler : FSharpFunc<DeleteResult, FSharpAsync<Unit>>
  {
    public wndDeleteFilesInDbStep2 wnd2;

    internal DeleteCompletionHandler(wndDeleteFilesInDbStep2 wnd2)
    {
      this.wnd2 = wnd2;
    }

    /// <summary>
    /// The delete result is not read here; the step shows the completed message with wnd2 as owner,
    /// then closes wnd2.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(DeleteResult result)
    {
      TaggerLibCSharp.MessageBox.Show(
        Tabbles_decl.sd(Resource1.completed),
        Tabbles_decl.sd(Resource1.infoLong),
        wnd2, MessageBoxButton.OK, false);
      wnd2.Close();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs the delete computation and feeds its result to the completion handler within the caller's
  /// activation.
  /// </summary>
  internal sealed class DeleteFilesBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<DeleteResult> computation;
    public FSharpFunc<DeleteResult, FSharpAsync<Unit>> binder;

    internal DeleteFilesBinder(FSharpAsync<DeleteResult> computation, FSharpFunc<DeleteResult, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, DeleteResult>(ctxt, computation, binder);
    }
  }

  internal sealed class DeleteFilesWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public string strPathToDelete;
    public wndDeleteFilesInDbStep2 wnd2;

    internal DeleteFilesWorkflow(Tabbles_decl.userData uid, string strPathToDelete, wndDeleteFilesInDbStep2 wnd2)
    {
      this.uid = uid;
      this.strPathToDelete = strPathToDelete;
      this.wnd2 = wnd2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // ccr_toDel supplies the database context to the delayer, and the completion handler is then
      // bound after the deletion.
      var deletion = sqlServerInterop.ccr_toDel<DeleteResult>(new DeleteFilesDelayer(uid, strPathToDelete));
      var onCompleted = new DeleteCompletionHandler(wnd2);
      return AsyncPrimitives.MakeAsync<Unit>(new DeleteFilesBinder(deletion, onCompleted));
    }
  }

  internal sealed class DeleteClickHandler
  {
    public Tabbles_decl.userData uid;
    public string strPathToDelete;
    public wndDeleteFilesInDbStep2 wnd2;

    public DeleteClickHandler(Tabbles_decl.userData uid, string strPathToDelete, wndDeleteFilesInDbStep2 wnd2)
    {
      this.uid = uid;
      this.strPathToDelete = strPathToDelete;
      this.wnd2 = wnd2;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // Disabling the window blocks further clicks and edits while the deletion runs, and it is
      // not re-enabled because the completion handler closes it.
      wnd2.IsEnabled = false;
      var workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new DeleteFilesWorkflow(uid, strPathToDelete, wnd2));
      // StartImmediate begins the workflow on the clicking thread with no cancellation token, and
      // the wrapper reports any exception except cancellation.
      FSharpAsync.StartImmediate(
        Misc.catchAsyncExcAndShowCrashExceptCanceled(workflow),
        FSharpOption<System.Threading.CancellationToken>.None);
    }
  }

  internal sealed class ShowFilesListStep : FSharpFunc<StringBuilder, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public string strPathToDelete;
    public wndDeleteFilesInDbStep2 wnd2;

    internal ShowFilesListStep(Tabbles_decl.userData uid, string strPathToDelete, wndDeleteFilesInDbStep2 wnd2)
    {
      this.uid = uid;
      this.strPathToDelete = strPathToDelete;
      this.wnd2 = wnd2;
    }

    public override FSharpAsync<Unit> Invoke(StringBuilder str)
    {
      wnd2.txt.Text = str.ToString();
      // Each call attaches a new handler, but wnd2 is a fresh window every time the confirmation
      // step runs.
      wnd2.btn_apply.Click += new DeleteClickHandler(uid, strPathToDelete, wnd2).Invoke;
      // ShowDialog blocks until wnd2 closes, so the unit result is returned only after the user
      // finishes with the list.
      wnd2.ShowDialog();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Builds the path-list text and hands the finished builder to the step that shows it.
  /// </summary>
  internal sealed class BindStringBuilderStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<StringBuilder> computation;
    public FSharpFunc<StringBuilder, FSharpAsync<Unit>> binder;

    internal BindStringBuilderStep(FSharpAsync<StringBuilder> computation, FSharpFunc<StringBuilder, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, StringBuilder>(ctxt, computation, binder);
    }
  }

  internal sealed class DeleteConfirmationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public wnd_move_file_in_db wnd;
    public string strPathToDelete;
    public FSharpList<string> wouldBeDel;
    public int? errorNotSuperv;

    internal DeleteConfirmationStep(Tabbles_decl.userData uid, wnd_move_file_in_db wnd, string strPathToDelete, FSharpList<string> wouldBeDel, int? errorNotSuperv)
    {
      this.uid = uid;
      this.wnd = wnd;
      this.strPathToDelete = strPathToDelete;
      this.wouldBeDel = wouldBeDel;
      this.errorNotSuperv = errorNotSuperv;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The supervisor error is checked first, so a non-supervisor sees that message even when the
      // list is empty.
      if (Misc.nullEq<int>(errorNotSuperv, 1))
      {
        TaggerLibCSharp.MessageBox.Show(
          Tabbles_decl.sd(Resource1.youAreNotSupervisor2),
          Tabbles_decl.sd(Resource1.error),
          wnd, MessageBoxButton.OK, false);
        // On both early exits the first window stays open and is re-enabled, and no second window
        // is created.
        wnd.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      if (SeqModule.IsEmpty<string>(wouldBeDel))
      {
        TaggerLibCSharp.MessageBox.Show(
          Tabbles_decl.sd(Resource1.no_files_match),
          Tabbles_decl.sd(Resource1.infoLong),
          wnd, MessageBoxButton.OK, false);
        wnd.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      // From here the first window is gone and the flow continues only in wnd2.
      wnd.Close();
      var wnd2 = new wndDeleteFilesInDbStep2();
      wnd2.txtfilesThatWillBeDeletedOrMachineNameChanged.Text = Tabbles_decl.sd(Resource1.filesThatWillBeDeleted);
      wnd2.WindowStartupLocation = WindowStartupLocation.CenterScreen;
      // Capacity is pre-sized at 100 characters per path, e.g. 3 paths reserve 300; longer text
      // simply grows the builder.
      var filesList = AppendRemainingPathsAsync(new StringBuilder(SeqModule.Length<string>(wouldBeDel) * 100), wouldBeDel);
      var showList = new ShowFilesListStep(uid, strPathToDelete, wnd2);
      return AsyncPrimitives.MakeAsync<Unit>(new BindStringBuilderStep(filesList, showList));
    }
  }

  internal sealed class BindUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Receives the would-be-deleted paths with the not-supervisor code and starts the UI part of the
  /// flow.
  /// </summary>
  internal sealed class FilesListLoadedHandler : FSharpFunc<Tuple<FSharpList<string>, int?>, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public wnd_move_file_in_db wnd;
    public string strPathToDelete;

    internal FilesListLoadedHandler(Tabbles_decl.userData uid, wnd_move_file_in_db wnd, string strPathToDelete)
    {
      this.uid = uid;
      this.wnd = wnd;
      this.strPathToDelete = strPathToDelete;
    }

    public override FSharpAsync<Unit> Invoke(Tuple<FSharpList<string>, int?> loaded)
    {
      var wouldBeDel = loaded.Item1;
      var errorNotSuperv = loaded.Item2;
      // Tabbles_decl.disp() is bound first so the confirmation step, which shows message boxes and
      // opens windows, runs after that switch.
      var toUiThread = Tabbles_decl.disp();
      var confirm = new DeleteConfirmationStep(uid, wnd, strPathToDelete, wouldBeDel, errorNotSuperv);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep2(toUiThread, confirm));
    }
  }
}
