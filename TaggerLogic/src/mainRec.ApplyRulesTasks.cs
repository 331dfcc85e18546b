/*
 * Handles a context-menu click by reading the command stored in the clicked menu item's Tag and
 * returning an F# async workflow that carries it out for the file panel the command names. It also
 * holds the small function objects used to queue an "apply all rules to this folder" task. Each
 * menu case takes one command2 variant, pulls out its payload, and binds a database, clipboard,
 * shell or UI computation to a continuation instance from mainRec. On the task path,
 * ApplyRulesTaskFactory builds the task and ApplyTaskToItem stores it on a ucTaskListItem.
 * ApplyTaskToItem then appends the task to the shared Misc.gFolderCategorizationTasks list inside
 * critSec, signals gAwakeThreadCategorizationTasks, and finally adds the item to the task window's
 * list box.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec {
  internal sealed partial class ContextMenuClickHandler : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Most cases only compose and return a workflow that the caller must run. Some calls happen
    /// right here, while the workflow is being built: show_properties_for_file, showPopup3 and
    /// fail2.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Both casts throw InvalidCastException if sender is not a MenuItem or its Tag does not hold
      // a Misc.command3.
      MenuItem menuItem = (MenuItem)sender;
      Misc.command3 command = (Misc.command3)((FrameworkElement)menuItem).Tag;
      wnd_file_panel panel = command.FilePanel;
      Misc.command2 cmd2 = command.Command;
      switch (cmd2.Tag) {
        case Misc.command2.Tags.C2_displayAllShadowFilesInThisFolder:
        // default shares this branch, so any tag not listed below is cast to
        // C2_displayAllShadowFilesInThisFolder. That cast throws if the command is really some
        // other variant.
        default: {
                Misc.command2.C2_displayAllShadowFilesInThisFolder C2_displayAllShadowFilesInThisFolder = (Misc.command2.C2_displayAllShadowFilesInThisFolder)cmd2;
                Tabbles_decl.fileInDbFormat folder = C2_displayAllShadowFilesInThisFolder.item;
                // A mutable ref cell that starts as the empty list; the progress step below
                // receives it together with the folder.
                FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> listRef = new FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>>(FSharpList<Tabbles_decl.fileInDbFormat>.Empty);
                // Loads every taggable accessible to the user; the resulting list becomes the
                // input of FileFolderProgressStep through Bind.
                FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> p = dbFunctionsWithTransactions.getAllTaggablesAccessibleToUser();
                FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> binder = new mainRec.FileFolderProgressStep(uid, panel, folder, listRef);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<FSharpList<Tabbles_decl.ctInDbFormat>, Unit>(p, binder);
              }
          case Misc.command2.Tags.C2_copy_path_to_clipboard: {
                Misc.command2.C2_copy_path_to_clipboard C2_copy_path_to_clipboard = (Misc.command2.C2_copy_path_to_clipboard)cmd2;
                string text = C2_copy_path_to_clipboard.item;
                // The clipboard write is retried inside setClipboardTextWithRetryText, and its
                // bool outcome is passed on to ClipboardFailurePopup.
                FSharpAsync<bool> computation5 = Misc.setClipboardTextWithRetryText(text);
                FSharpFunc<bool, FSharpAsync<Unit>> binder2 = mainRec.ClipboardFailurePopup.Instance;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<bool, Unit>(computation5, binder2);
              }
          case Misc.command2.Tags.C2_locate_in_explorer: {
                Misc.command2.C2_locate_in_explorer C2_locate_in_explorer = (Misc.command2.C2_locate_in_explorer)cmd2;
                Tabbles_decl.fileInDbFormat fileInDbFormat = C2_locate_in_explorer.item;
                // The single file is wrapped in a one-element list because
                // wrapper_file_inesistenti takes a list. FileListHandler and ShadowFilesDialogFunc
                // are the two continuations it is given.
                FSharpAsync<Unit> computation6 = mainSplit1.wrapper_file_inesistenti(
                  new FSharpOption<wnd_file_panel>(panel),
                  FSharpList<Tabbles_decl.fileInDbFormat>.Cons(fileInDbFormat, FSharpList<Tabbles_decl.fileInDbFormat>.Empty), mainRec.FileListHandler.Instance,
                  mainRec.ShadowFilesDialogFunc.Instance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation6,
                  mainRec.EmptyCompletionAsync.Instance);
              }
          case Misc.command2.Tags.C2_locate_in_tabbles: {
                Misc.command2.C2_locate_in_tabbles C2_locate_in_tabbles = (Misc.command2.C2_locate_in_tabbles)cmd2;
                Tabbles_decl.fileInDbFormat fileInDbFormat2 = C2_locate_in_tabbles.item;
                // Captures uid, the panel and the file, so the continuation can act on this file
                // when wrapper_file_inesistenti hands it the list.
                FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> onExists = new mainRec.LocateExistingFileStep(uid, panel, fileInDbFormat2);
                FSharpAsync<Unit> computation7 = mainSplit1.wrapper_file_inesistenti(
                  new FSharpOption<wnd_file_panel>(panel),
                  FSharpList<Tabbles_decl.fileInDbFormat>.Cons(fileInDbFormat2, FSharpList<Tabbles_decl.fileInDbFormat>.Empty), onExists,
                  mainRec.ShadowFilesDialogHandler.Instance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation7,
                  mainRec.UnitCompletionAsync.Instance);
              }
          case Misc.command2.Tags.C2_open_with_explorer: {
                Misc.command2.C2_open_with_explorer openWithExplorer = (Misc.command2.C2_open_with_explorer)cmd2;
                Tabbles_decl.ctInDbFormat item = openWithExplorer.item;
                Tabbles_decl.ctInDbFormat ctInDbFormat = item;
                // Only CtFile reaches openFileWithExplorer. CtUrl and CtGen each go to fail2 and
                // yield an empty workflow. The cast on the CtFile path treats every other variant
                // as CtFile.
                if (!(ctInDbFormat is Tabbles_decl.ctInDbFormat.CtUrl)) {
                  if (!(ctInDbFormat is Tabbles_decl.ctInDbFormat.CtGen)) {
                    FSharpAsync<Unit> computation8 =
                      mainSplit1.openFileWithExplorer(((Tabbles_decl.ctInDbFormat.CtFile)item).Item);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation8,
                      mainRec.VoidCompletionAsync.Instance);
                  }

                  // fail2 runs at build time, and the workflow returned afterwards does nothing.
                  Tabbles_decl.fail2<Unit>("vf9f3i4kt99go33_g_4.4k");
                  return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                Tabbles_decl.fail2<Unit>("ss8xxlxàEc");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              }
          case Misc.command2.Tags.C2_open_url_in_browser: {
                Misc.command2.C2_open_url_in_browser C2_open_url_in_browser = (Misc.command2.C2_open_url_in_browser)cmd2;
                Tabbles_decl.logicalUrl item2 = C2_open_url_in_browser.item;
                // Delay keeps OpenUrlInBrowser from running until the workflow is started.
                // GuardedAsync then wraps that delayed computation as a new async activation.
                FSharpAsync<Unit> source3 =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.OpenUrlInBrowser(item2));
                return AsyncPrimitives.MakeAsync<Unit>(new mainRec.GuardedAsync(source3));
              }
          case Misc.command2.Tags.C2_open_generic: {
                Misc.command2.C2_open_generic C2_open_generic = (Misc.command2.C2_open_generic)cmd2;
                Tabbles_decl.logicalGeneric item3 = C2_open_generic.item;
                // Same shape as the URL case: the process start is deferred by Delay and wrapped
                // in GuardedAsyncWithHandler.
                FSharpAsync<Unit> source5 = ExtraTopLevelOperators.DefaultAsyncBuilder
                  .Delay<Unit>(new mainRec.StartProcessAction(item3));
                return AsyncPrimitives.MakeAsync<Unit>(new mainRec.GuardedAsyncWithHandler(source5));
              }
          case Misc.command2.Tags.unused_not_impl_v_c_bf_fr_: {
            // This tag has no action; it is reported through fail2, and an empty workflow is
            // returned.
            Tabbles_decl.fail2<Unit>("not impl v_c_bf_fr_");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          case Misc.command2.Tags.C2_special_delete_cts: {
                Misc.command2.C2_special_delete_cts C2_special_delete_cts = (Misc.command2.C2_special_delete_cts)cmd2;
                FSharpList<Tabbles_decl.ctInDbFormat> ctsToDelete = C2_special_delete_cts.item;
                // Passes DoNotUpdateAks along with the panel as an option, so
                // uiDeleteCtsFromDiskAndDb gets both the items to delete and the panel it came
                // from.
                FSharpAsync<Unit> computation9 = MiscAfterDb.uiDeleteCtsFromDiskAndDb(
                    Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, ctsToDelete,
                    new FSharpOption<wnd_file_panel>(panel));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation9,
                  mainRec.EmptyUnitAsync5.Instance);
              }
          case Misc.command2.Tags.C2_cmd_line: {
                Misc.command2.C2_cmd_line C2_cmd_line = (Misc.command2.C2_cmd_line)cmd2;
                // The payload is a pair: Item1 is the command to run and Item2 the selected files.
                FSharpList<Tabbles_decl.fileInDbFormat> selectedFiles = C2_cmd_line.item.Item2;
                Misc.command commandToRun = C2_cmd_line.item.Item1;
                // Sorting runs synchronously and is timed by warnIfTakesTooLong. The sorted list
                // fis is used twice: as the wrapper's input and as the list captured by
                // CommandFilesFactory.
                FSharpList<Tabbles_decl.fileInDbFormat> fis =
                  DriveLogger.warnIfTakesTooLong<FSharpList<Tabbles_decl.fileInDbFormat>>(new mainRec.SortFilesByPath(selectedFiles));
                FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> onExists2 = new mainRec.CommandFilesFactory(commandToRun, fis);
                FSharpAsync<Unit> computation10 = mainSplit1.wrapper_file_inesistenti(
                  new FSharpOption<wnd_file_panel>(panel),
                  fis, onExists2,
                  mainRec.ShowShadowFilesDialog2.Instance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation10,
                  mainRec.SuccessUnitAsync.Instance);
              }
          case Misc.command2.Tags.C2_show_properties_dialog: {
                Misc.command2.C2_show_properties_dialog C2_show_properties_dialog =
                  (Misc.command2.C2_show_properties_dialog)cmd2;
                Tabbles_decl.fileInDbFormat fileInDbFormat3 = C2_show_properties_dialog.item;
                // Opens the properties dialog directly on the path, synchronously, and returns an
                // empty workflow.
                file_properties.show_properties_for_file(fileInDbFormat3.fiPath);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              }
          case Misc.command2.Tags.C2_special_detach_tabbles_from_cts: {
                Misc.command2.C2_special_detach_tabbles_from_cts C2_special_detach_tabbles_from_cts =
                  (Misc.command2.C2_special_detach_tabbles_from_cts)cmd2;
                FSharpList<Tabbles_decl.ctInDbFormat> ctsToDetach = C2_special_detach_tabbles_from_cts.item;
                // Detach and attach call the same function and differ only in the bool: true here,
                // false in the attach case below.
                FSharpAsync<Unit> computation11 = mainRec.uiQuickTagOrUntagCts(ctsToDetach,
                  Misc.whoCalledQuickCategorize.NewWcq_file_panel(panel), true, uid);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation11,
                  mainRec.CompletedUnitAsync.Instance);
              }
          case Misc.command2.Tags.C2_special_attach_tabbles_to_cts: {
                Misc.command2.C2_special_attach_tabbles_to_cts C2_special_attach_tabbles_to_cts =
                  (Misc.command2.C2_special_attach_tabbles_to_cts)cmd2;
                FSharpList<Tabbles_decl.ctInDbFormat> ctsToAttach = C2_special_attach_tabbles_to_cts.item;
                FSharpAsync<Unit> computation12 = mainRec.uiQuickTagOrUntagCts(ctsToAttach,
                  Misc.whoCalledQuickCategorize.NewWcq_file_panel(panel), false, uid);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation12,
                  mainRec.ReadyUnitAsync.Instance);
              }
          case Misc.command2.Tags.C2_enter_dir: {
                Misc.command2.C2_enter_dir C2_enter_dir = (Misc.command2.C2_enter_dir)cmd2;
                Point item4 = C2_enter_dir.item3;
                Tabbles_decl.fileInDbFormat item5 = C2_enter_dir.item1;
                // Unlike the other wrapper calls, this one passes an empty file list. The point
                // (item3) and the file (item1) reach the action only through
                // CreateFileMenuAction's closure.
                FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> onExists3 = mainRec.CreateFileMenuAction<FSharpList<Tabbles_decl.fileInDbFormat>>(uid, panel, item4, item5);
                FSharpAsync<Unit> computation13 = mainSplit1.wrapper_file_inesistenti(new FSharpOption<wnd_file_panel>(panel),
                  FSharpList<Tabbles_decl.fileInDbFormat>.Empty, onExists3, mainRec.ShadowFileDialogAsync.Instance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation13,
                  mainRec.UnitReturnAsync.Instance);
              }
          case Misc.command2.Tags.C2_open_folder_of_file: {
                Misc.command2.C2_open_folder_of_file C2_open_folder_of_file = (Misc.command2.C2_open_folder_of_file)cmd2;
                Tabbles_decl.fileInDbFormat item6 = C2_open_folder_of_file.item;
                // GetDirectoryNameSafe returns an option; None shows up in C# as null, which is
                // what the check below tests.
                FSharpOption<string> directoryNameSafe = Tabbles_decl.GetDirectoryNameSafe(item6.fiPath);
                bool flag = directoryNameSafe != null;
                if (!flag) {
                  // With no parent folder, an error popup with no buttons is shown at build time,
                  // and the workflow ends with Zero.
                  popup.showPopup3(
                    Tabbles_decl.sd(Resource1.infoLong),
                    Tabbles_decl.sd(Resource1.parentFolderDoesNotExist),
                    FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty,
                    Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty,
                    mainRec.NoActionAsync2.Instance);
                  return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                FSharpOption<string> fSharpOption = directoryNameSafe;
                // Value is read only after the null check above has ruled out None.
                string newDir = fSharpOption.Value;
                FSharpAsync<Unit> computation14 =
                  mainSplit2b.enterDirectory(newDir, panel, null, uid);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation14,
                  mainRec.ReturnUnitAsync6.Instance);
              }
          case Misc.command2.Tags.C2_special_rename_ct: {
                Misc.command2.C2_special_rename_ct C2_special_rename_ct = (Misc.command2.C2_special_rename_ct)cmd2;
                Tabbles_decl.ctInDbFormat item9 = C2_special_rename_ct.item;
                FSharpAsync<Unit> computation16 =
                  MiscAfterDb2.uiRenameCt(item9, new FSharpOption<wnd_file_panel>(panel));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(computation16,
                  mainRec.CompleteUnitAsync.Instance);
              }
      }
    }
  }

  [Serializable]
  internal sealed class IsNotDirectoryFilter : FSharpFunc<Tabbles_decl.ctInDbFormat, bool> {
    [DebuggerNonUserCode]
    internal IsNotDirectoryFilter() {
    }

    public override bool Invoke(Tabbles_decl.ctInDbFormat ct) {
      Tabbles_decl.ctInDbFormat candidate = ct;
      return candidate is Tabbles_decl.ctInDbFormat.CtGen ||
        !(candidate is Tabbles_decl.ctInDbFormat.CtFile)
          ? true
          : !((Tabbles_decl.ctInDbFormat.CtFile)ct).Item.fiIsDir;
    }

    /// <summary>
    /// Stateless, so one shared instance serves every caller.
    /// </summary>
    internal static readonly IsNotDirectoryFilter Instance = new IsNotDirectoryFilter();
  }

  [Serializable]
  internal sealed class IsDirectoryFilter : FSharpFunc<Tabbles_decl.ctInDbFormat, bool> {
    [DebuggerNonUserCode]
    internal IsDirectoryFilter() {
    }

    public override bool Invoke(Tabbles_decl.ctInDbFormat ct) {
      Tabbles_decl.ctInDbFormat candidate = ct;
      return candidate is Tabbles_decl.ctInDbFormat.CtGen ||
        !(candidate is Tabbles_decl.ctInDbFormat.CtFile)
          ? false
          : ((Tabbles_decl.ctInDbFormat.CtFile)ct).Item.fiIsDir;
    }

    internal static readonly IsDirectoryFilter Instance = new IsDirectoryFilter();
  }

  [Serializable]
  internal sealed class NoActionAsyncFirst : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal NoActionAsyncFirst() {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return Misc.noActionA();
    }

    internal static readonly NoActionAsyncFirst Instance = new NoActionAsyncFirst();
  }

  [Serializable]
  internal sealed class NoActionAsyncSecond : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal NoActionAsyncSecond() {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return Misc.noActionA();
    }

    internal static readonly NoActionAsyncSecond Instance = new NoActionAsyncSecond();
  }

  [Serializable]
  internal sealed class NoActionAsyncThird : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal NoActionAsyncThird() {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return Misc.noActionA();
    }

    internal static readonly NoActionAsyncThird Instance = new NoActionAsyncThird();
  }

  [Serializable]
  internal sealed class TaskSuccessContinuation : FSharpFunc<AsyncActivation<Tabbles_decl.task>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Tabbles_decl.task value;

    [DebuggerNonUserCode]
    internal TaskSuccessContinuation(Tabbles_decl.task value) {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tabbles_decl.task> ctxt) {
      return AsyncActivation<Tabbles_decl.task>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class ApplyRulesTaskFactory : FSharpFunc<Unit, FSharpAsync<Tabbles_decl.task>> {
    public Tabbles_decl.fileInDbFormat FileEntry;

    public ucTaskListItem newItem;

    [DebuggerNonUserCode]
    internal ApplyRulesTaskFactory(Tabbles_decl.fileInDbFormat fileEntry, ucTaskListItem newItem) {
      this.FileEntry = fileEntry;
      this.newItem = newItem;
    }

    public override FSharpAsync<Tabbles_decl.task> Invoke(Unit unitVar) {
      // fiPath is used twice: as the task's path and as dirName.
      string dirName = FileEntry.fiPath;
      DateTime now = DateTime.Now;
      Tabbles_decl.task task =
          Tabbles_decl.task.NewTaApplyAllRulesToThisFolder(new Tabbles_decl.taskRules(FileEntry.fiPath, FileEntry.fiMachineName, FileEntry.fiOrganization, now,
  dirName, false, true, newItem));
      // MakeAsync over TaskSuccessContinuation yields an already-completed async holding the task.
      return AsyncPrimitives.MakeAsync<Tabbles_decl.task>(new mainRec.TaskSuccessContinuation(task));
    }
  }

  [Serializable]
  internal sealed class EnqueueCategorizationTask2 : FSharpFunc<Unit, Unit> {
    public Tabbles_decl.task newTask;

    [DebuggerNonUserCode]
    internal EnqueueCategorizationTask2(Tabbles_decl.task newTask) {
      this.newTask = newTask;
    }

    public override Unit Invoke(Unit unitVar) {
      // Reassigns the global list. Callers run this inside critSec, as ApplyTaskToItem does, so
      // appends from different threads cannot overwrite each other.
      Misc.gFolderCategorizationTasks = Operators.op_Append<Tabbles_decl.task>(Misc.gFolderCategorizationTasks, FSharpList<Tabbles_decl.task>.Cons(newTask, FSharpList<Tabbles_decl.task>.Empty));
      ((AutoResetEvent)Misc.gAwakeThreadCategorizationTasks).Set();
      // F# represents the unit value as null in C#.
      return null;
    }
  }

  [Serializable]
  internal sealed class AddTaskItemToList : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public ucTaskListItem newItem;

    [DebuggerNonUserCode]
    internal AddTaskItemToList(ucTaskListItem newItem) {
      this.newItem = newItem;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      newItem.progress.IsIndeterminate = true;
      // The index returned by Items.Add is discarded.
      int num = Misc.gWndTasks.lb.Items.Add((object)newItem);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed class BindUnitAsync11 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitAsync11(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class ApplyTaskToItem : FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> {
    public ucTaskListItem newItem;

    [DebuggerNonUserCode]
    internal ApplyTaskToItem(ucTaskListItem newItem) {
      this.newItem = newItem;
    }

    public override FSharpAsync<Unit> Invoke(Tabbles_decl.task newTask) {
      newItem.Task = newTask;
      // stringOfTask gives the text shown for the task in the list.
      newItem.Text = Misc.stringOfTask(newTask);
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new mainRec.EnqueueCategorizationTask2(newTask));
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.AddTaskItemToList(newItem);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, binder);
    }
  }

  [Serializable]
  internal sealed class BindTaskAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tabbles_decl.task> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindTaskAsync(FSharpAsync<Tabbles_decl.task> computation, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class BoolAsyncActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal BoolAsyncActivation() {
    }
  }
}
