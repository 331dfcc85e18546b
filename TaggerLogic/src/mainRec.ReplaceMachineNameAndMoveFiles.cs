/*
 * Runs the two-step flow that changes the machine name of files in the database. A click on the
 * first window's button reads the old and new names and runs a preview query. After a dispatch
 * step, the result is checked: error code 1 shows a not-supervisor message, and an empty list
 * shows a no-match message; both leave the first window open and re-enabled. Otherwise the first
 * window closes and a second, modal window lists the affected paths, and its apply button runs the
 * actual replacement query. Each step is a closure class chained with AsyncPrimitives.Bind, so a
 * step runs only after the previous one yields its value.
 */
using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Db;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec {
  internal sealed partial class BindReplaceResultContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Binds the replacement query to its result handler: the handler receives the query's tuple
    /// only after the query completes, and the async it returns continues on ctxt.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Closure for the final step: it carries the user, both machine names and the confirmation
  /// window from the click handler into the replacement query.
  /// </summary>
  [Serializable]
  internal sealed class ReplaceMachineNameWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public userData uid;
    public string machine_name_old;
    public string machine_name_new;
    public wndDeleteFilesInDbStep2 wnd2;
    [DebuggerNonUserCode]
    internal ReplaceMachineNameWorkflow(userData uid, string machine_name_old, string machine_name_new, wndDeleteFilesInDbStep2 wnd2) {
      this.uid = uid;
      this.machine_name_old = machine_name_old;
      this.machine_name_new = machine_name_new;
      this.wnd2 = wnd2;
    }
    /// <summary>
    /// This runs the replacement through ccr_toDel and then hands its result and the optional int
    /// to ReplaceMachineNameDoneHandler, which is the handler bound to wnd2.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // The names are the trimmed values read when the preview started, passed unchanged along the
      // chain, so the replacement uses exactly the names the preview listed files for.
      FSharpAsync<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>> replaceComputation = sqlServerInterop.ccr_toDel<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>>(new mainRec.ReplaceMachineNameQuery(this.uid, this.machine_name_old, this.machine_name_new));
      FSharpFunc<Tuple<ISingleResult<replaceMachineNameOfAllFilesInOrgResult>, int?>, FSharpAsync<Unit>> resultHandler = new mainRec.ReplaceMachineNameDoneHandler(this.wnd2);
      // MakeAsync only packages the bind; neither the query nor the handler runs until the
      // returned async is started.
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindReplaceResultContinuation(replaceComputation, resultHandler));
    }
  }

  /// <summary>
  /// Click handler for the confirmation window's apply button; it holds the same four values that
  /// the workflow it starts needs.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ReplaceMachineNameClickHandler {
    public userData uid;
    public string machine_name_old;
    public string machine_name_new;
    public wndDeleteFilesInDbStep2 wnd2;
    public ReplaceMachineNameClickHandler(userData uid, string machine_name_old, string machine_name_new, wndDeleteFilesInDbStep2 wnd2) {
      this.uid = uid;
      this.machine_name_old = machine_name_old;
      this.machine_name_new = machine_name_new;
      this.wnd2 = wnd2;
    }
    /// <summary>
    /// Disabling wnd2 first also disables its apply button, so repeated clicks cannot start a
    /// second replacement while the first is pending.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea) {
      ((UIElement) this.wnd2).IsEnabled = false;
      // Delay defers building the workflow body until it is started, so the query object is
      // created at start, not here.
      FSharpAsync<Unit> workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<
        Unit>(new mainRec.ReplaceMachineNameWorkflow(this.uid, this.machine_name_old, this.machine_name_new, this.wnd2));
      // StartImmediate runs the first part synchronously on the clicking thread, and null selects
      // the default cancellation token. Exceptions go through
      // Misc.catchAsyncExcAndShowCrashExceptCanceled, since nothing awaits this async.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(workflow), null);
    }
  }

  /// <summary>
  /// Runs once the path list text is ready: it fills the confirmation window, wires its apply
  /// button and shows the window modally.
  /// </summary>
  [Serializable]
  internal sealed class ShowDeleteFilesWindow : FSharpFunc<StringBuilder, FSharpAsync<Unit>> {
    public userData uid;
    public string machine_name_old;
    public string machine_name_new;
    public wndDeleteFilesInDbStep2 wnd2;
    [DebuggerNonUserCode]
    internal ShowDeleteFilesWindow(userData uid, string machine_name_old, string machine_name_new, wndDeleteFilesInDbStep2 wnd2) {
      this.uid = uid;
      this.machine_name_old = machine_name_old;
      this.machine_name_new = machine_name_new;
      this.wnd2 = wnd2;
    }
    public override FSharpAsync<Unit> Invoke(StringBuilder str) {
      this.wnd2.txt.Text = str.ToString();
      // ConfirmMoveFilesContinuation creates a fresh wnd2 for each use, so the handler is attached
      // to a new button each time.
      Button applyButton = this.wnd2.btn_apply;
      ((System.Windows.Controls.Primitives.ButtonBase) applyButton).Click += new RoutedEventHandler(new mainRec.ReplaceMachineNameClickHandler(
                                                                           this.uid, this.machine_name_old, 
                                                                           this.machine_name_new, this.wnd2)
                                                                           .Invoke);
      ((Window) this.wnd2).ShowDialog();
      // ShowDialog blocks until wnd2 closes, so this step ends only then, returning an empty async
      // that ends the chain.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Bind glue for the listing step: it runs computation and feeds the resulting StringBuilder to
  /// binder within the same activation.
  /// </summary>
  [Serializable]
  internal sealed class BindStringBuilderContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
    public FSharpAsync<StringBuilder> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
    public FSharpFunc<StringBuilder, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindStringBuilderContinuation(FSharpAsync<StringBuilder> computation, FSharpFunc<StringBuilder, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, StringBuilder>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Decision step after the preview: it shows the not-supervisor message, shows the no-match
  /// message, or opens the confirmation window.
  /// </summary>
  [Serializable]
  internal sealed class ConfirmMoveFilesContinuation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public userData uid;
    public wnd_move_file_in_db wnd;
    public string machine_name_old;
    public string machine_name_new;
    /// <summary>
    /// Paths that the preview reports would get the new machine name; this list sizes and fills the
    /// confirmation text.
    /// </summary>
    public FSharpList<string> wouldBeChanged;
    /// <summary>
    /// Error code from the preview; only the value 1 is tested here.
    /// </summary>
    public int? errorNotSuperv;
    [DebuggerNonUserCode]
    internal ConfirmMoveFilesContinuation(userData uid, wnd_move_file_in_db wnd, string machine_name_old, string machine_name_new, 
      FSharpList<string> wouldBeChanged, int? errorNotSuperv) {
      this.uid = uid;
      this.wnd = wnd;
      this.machine_name_old = machine_name_old;
      this.machine_name_new = machine_name_new;
      this.wouldBeChanged = wouldBeChanged;
      this.errorNotSuperv = errorNotSuperv;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // This is tested before the list, so a non-supervisor gets the error even when paths were
      // returned.
      if (Misc.nullEq<int>(this.errorNotSuperv, 1)) {
        TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.youAreNotSupervisor2), Tabbles_decl.sd(Resource1.error), 
                                     (Window) this.wnd, MessageBoxButton.OK, false);
        ((UIElement) this.wnd).IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // When nothing matches, wnd stays open and is re-enabled so that it accepts input again.
      bool noneMatch = Microsoft.FSharp.Collections.SeqModule.IsEmpty<string>(this.wouldBeChanged);
      if (noneMatch) {
        TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.no_files_match), Tabbles_decl.sd(Resource1.infoLong), 
                                     (Window) this.wnd, MessageBoxButton.OK, false);
        ((UIElement) this.wnd).IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // The first window is closed only when there is something to confirm.
      this.wnd.Close();
      wndDeleteFilesInDbStep2 wnd2 = new wndDeleteFilesInDbStep2();
      wnd2.txtfilesThatWillBeDeletedOrMachineNameChanged.Text = 
        Tabbles_decl.sd(Resource1.files_whose_machine_name_will_be_changed);
      ((Window) wnd2).WindowStartupLocation = WindowStartupLocation.CenterScreen;
      // The initial capacity reserves about 100 characters per path, for example 300 for 3 paths.
      // The builder still grows when paths are longer.
      FSharpAsync<StringBuilder> listText =     mainRec.BuildPathStringAsync(new StringBuilder(Microsoft.FSharp.Collections.SeqModule.Length<string>(
                                               this.wouldBeChanged) * 100), this.wouldBeChanged);
      FSharpFunc<StringBuilder, FSharpAsync<Unit>> showWindow = new mainRec.ShowDeleteFilesWindow(this.uid, this.machine_name_old, 
                                                               this.machine_name_new, wnd2);
      // The window is shown only after BuildPathStringAsync has produced the full text.
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindStringBuilderContinuation(listText, showWindow));
    }
  }

  /// <summary>
  /// Bind glue that runs a unit-valued step, then the unit-taking binder.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] 
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] 
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindUnitContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Receives the preview's (paths, error code) tuple and passes both parts on to
  /// ConfirmMoveFilesContinuation.
  /// </summary>
  [Serializable]
  internal sealed class MoveFilesResultHandler : FSharpFunc<Tuple<FSharpList<string>, int?>, FSharpAsync<Unit>> {
    public userData uid;
    public wnd_move_file_in_db wnd;
    public string machine_name_old;
    public string machine_name_new;
    [DebuggerNonUserCode]
    internal MoveFilesResultHandler(userData uid, wnd_move_file_in_db wnd, string machine_name_old, string machine_name_new) {
      this.uid = uid;
      this.wnd = wnd;
      this.machine_name_old = machine_name_old;
      this.machine_name_new = machine_name_new;
    }
    public override FSharpAsync<Unit> Invoke(Tuple<FSharpList<string>, int?> result) {
      FSharpList<string> wouldBeChanged = result.Item1;
      int? errorNotSuperv = result.Item2;
      // The confirm step, which touches windows, runs only after the async from Tabbles_decl.disp
      // completes.
      FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> confirm = new mainRec.ConfirmMoveFilesContinuation(this.uid, this.wnd, this.machine_name_old, 
                                                      this.machine_name_new, wouldBeChanged, errorNotSuperv);
      // MakeAsync defers the whole bind until the caller's chain reaches it.
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitContinuation(dispatch, confirm));
    }
  }

  /// <summary>
  /// Bind glue that hands the preview query's tuple to MoveFilesResultHandler.
  /// </summary>
  [Serializable]
  internal sealed class BindMoveResultContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] 
    public FSharpAsync<Tuple<FSharpList<string>, int?>> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] 
    public FSharpFunc<Tuple<FSharpList<string>, int?>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindMoveResultContinuation(FSharpAsync<Tuple<FSharpList<string>, int?>> computation, 
      FSharpFunc<Tuple<FSharpList<string>, int?>, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Tuple<FSharpList<string>, int?>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Workflow started by the first window's button; it reads the names and runs the preview.
  /// </summary>
  [Serializable]
  internal sealed class MoveFilesWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public userData uid;
    public wnd_move_file_in_db wnd;
    [DebuggerNonUserCode]
    internal MoveFilesWorkflow(userData uid, wnd_move_file_in_db wnd) {
      this.uid = uid;
      this.wnd = wnd;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Trimming makes " pc1 " and "pc1" the same name. The values are read once, here, and stay
      // fixed for the rest of the chain.
      string machine_name_new = this.wnd.txt_new_machine.Text.Trim();
      string machine_name_old = this.wnd.txt_old_machine.Text.Trim();
      // The preview query only reports what would change; the change itself is made later by
      // ReplaceMachineNameWorkflow.
      FSharpAsync<Tuple<FSharpList<string>, int?>> previewComputation = sqlServerInterop.ccr_toDel<Tuple<FSharpList<string>, int?>>(new mainRec.ReplaceMachineNamePreviewQuery(this.uid, machine_name_old, 
        machine_name_new));
      FSharpFunc<Tuple<FSharpList<string>, int?>, FSharpAsync<Unit>> resultHandler = new mainRec.MoveFilesResultHandler(this.uid, 
                                                                                        this.wnd, machine_name_old, 
                                                                                        machine_name_new);
      // The handler sees both the path list and the error code, whatever the query returned.
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindMoveResultContinuation(previewComputation, resultHandler));
    }
  }

  /// <summary>
  /// Click handler for the first window's button; it captures the user and the window.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MoveFilesClickHandler {
    public userData uid;
    public wnd_move_file_in_db wnd;
    public MoveFilesClickHandler(userData uid, wnd_move_file_in_db wnd) {
      this.uid = uid;
      this.wnd = wnd;
    }
    internal void Invoke(object s, RoutedEventArgs ea) {
      // Because of Delay, the text boxes are read when the workflow starts, which StartImmediate
      // does on the clicking thread.
      FSharpAsync<Unit> workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<
        Unit>(new mainRec.MoveFilesWorkflow(this.uid, this.wnd));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(workflow), null);
    }
  }

  /// <summary>
  /// Exposes adding a handler to the button's Click event as a function taking the delegate.
  /// </summary>
  [Serializable]
  internal sealed class AddClickHandlerFunc : FSharpFunc<RoutedEventHandler, Unit> {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] 
    public Button eventTarget;
    [DebuggerNonUserCodeAttribute]
    internal AddClickHandlerFunc(Button eventTarget) {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate) {
      ((System.Windows.Controls.Primitives.ButtonBase) this.eventTarget).Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Counterpart of AddClickHandlerFunc: removal only takes effect for a delegate equal to one that
  /// was added.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClickHandlerFunc : FSharpFunc<RoutedEventHandler, Unit> {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] 
    public Button eventTarget;
    [DebuggerNonUserCodeAttribute]
    internal RemoveClickHandlerFunc(Button eventTarget) {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(RoutedEventHandler eventDelegate) {
      ((System.Windows.Controls.Primitives.ButtonBase) this.eventTarget).Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried function, taking the sender first and then the event args, to the
  /// two-argument shape of RoutedEventHandler.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RoutedEventHandlerCallback {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] 
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public RoutedEventHandlerCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
      this.callback = callback;
    }
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
      // InvokeFast applies both arguments in one call instead of one at a time.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Turns a curried callback into a RoutedEventHandler. It holds no state, so one shared instance
  /// serves every call.
  /// </summary>
  [Serializable]
  internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
    [DebuggerNonUserCodeAttribute]
    internal RoutedEventHandlerFactory() {}
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
      return new RoutedEventHandler(new mainRec.RoutedEventHandlerCallback(callback).Invoke);
    }
    /// <summary>
    /// Created once, by the static constructor.
    /// </summary>
    internal static readonly mainRec.RoutedEventHandlerFactory Instance;
    static RoutedEventHandlerFactory() {
      mainRec.RoutedEventHandlerFactory.Instance = new mainRec.RoutedEventHandlerFactory();
    }
  }

  /// <summary>
  /// Completes an async at once with a preset (paths, error code) tuple, without any waiting.
  /// </summary>
  [Serializable]
  internal sealed class SuccessResultWrapper : FSharpFunc<AsyncActivation<Tuple<FSharpList<string>, int?>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
    public Tuple<FSharpList<string>, int?> value;
    [DebuggerNonUserCode]
    internal SuccessResultWrapper(Tuple<FSharpList<string>, int?> value) {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpList<string>, int?>> ctxt) {
      return AsyncActivation<Tuple<FSharpList<string>, int?>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed partial class LoadPathsWorkflow : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpList<string>, int?>>> {
    /// <summary>
    /// Captured for the workflow body; dd is the tabblesEntities value that DeletePathsStep
    /// receives.
    /// </summary>
    public userData uid;
    public string strPathToDelete;
    public tabblesEntities dd;
    [DebuggerNonUserCode]
    internal LoadPathsWorkflow(userData uid, string strPathToDelete, tabblesEntities dd) {
      this.uid = uid;
      this.strPathToDelete = strPathToDelete;
      this.dd = dd;
    }
  }

  /// <summary>
  /// Given a tabblesEntities value, returns a delayed workflow that carries it along with the user
  /// and path.
  /// </summary>
  [Serializable]
  internal sealed class DeletePathsStep : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<FSharpList<string>, int?>>> {
    public userData uid;
    public string strPathToDelete;
    [DebuggerNonUserCode]
    internal DeletePathsStep(userData uid, string strPathToDelete) {
      this.uid = uid;
      this.strPathToDelete = strPathToDelete;
    }
    /// <summary>
    /// Delay means nothing in LoadPathsWorkflow runs until the returned async is started.
    /// </summary>
    public override FSharpAsync<Tuple<FSharpList<string>, int?>> Invoke(tabblesEntities dd) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<
        Tuple<FSharpList<string>, int?>>(new mainRec.LoadPathsWorkflow(this.uid, this.strPathToDelete, dd));
    }
  }

  /// <summary>
  /// Completes an async at once with the given StringBuilder as its result.
  /// </summary>
  [Serializable]
  internal sealed class StringBuilderSuccess : FSharpFunc<AsyncActivation<StringBuilder>, AsyncReturn> {
    public StringBuilder stringa_attuale;
    [DebuggerNonUserCode]
    internal StringBuilderSuccess(StringBuilder stringa_attuale) {
      this.stringa_attuale = stringa_attuale;
    }
    public override AsyncReturn Invoke(AsyncActivation<StringBuilder> ctxt) {
      return AsyncActivation<StringBuilder>.Success(ctxt, this.stringa_attuale);
    }
  }
}
