/*
 * Runs a modal dialog that turns a pasted list of names into one batch tag-creation task.
 * CreateTagsDialogOpener builds the window, sets its owner and fills the colour combo, then
 * CreateTagsDialogAsync wires the buttons and the manage-colours label and shows the window. On
 * OK, SerialsSubmitHandler splits and trims the text and starts CreateTagsBatchAsync. That picks a
 * colour category, closes the window, adds a progress item to the tasks window and appends the
 * task to the global queue. One ref cell of parent tags is created per dialog and handed to both
 * the parent-tag handler and the OK handler; it is read only when OK runs.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;

public static partial class mainRec
{
  internal sealed partial class ColorComboRebuildThenRun : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ColorComboRebuildThenRun(TaggerLibCSharp.wndAutoCreateTagsFromList winCreate)
    {
      this.winCreate = winCreate;
    }

    /// <summary>
    /// Runs after the manage-colours window finishes. It refills this dialog's category combo so
    /// the list shows the current colours, then continues with UnitAsyncFactory8.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      FSharpAsync<Unit> computation = mainSplit2b.rebuild_color_combos(this.winCreate.cmb_normal_category);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.UnitAsyncFactory8.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindUnit(computation, binder));
    }
  }

  /// <summary>
  /// Joins two async steps into one activation: the computation runs first, and the binder is
  /// called only after it completes.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindFirst2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindFirst2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // AsyncPrimitives.Bind runs the computation in the caller's activation and passes its unit
      // result to the binder, so cancellation and exceptions flow through both steps.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [global::System.Serializable]
  internal sealed class ShowManageColorsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShowManageColorsAsync(Tabbles_decl.userData uid, TaggerLibCSharp.wndAutoCreateTagsFromList winCreate)
    {
      this.uid = uid;
      this.winCreate = winCreate;
    }

    /// <summary>
    /// The order matters: the colour window must finish before the combo is rebuilt, or the rebuild
    /// would miss colours added or changed there.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = mainSplit2.show_manage_color_window(this.winCreate, this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.ColorComboRebuildThenRun(this.winCreate);
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindFirst2(computation, binder));
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ManageColorsClickHandler
  {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;

    /// <summary>
    /// Holds the user data and dialog for the left-click handler on the manage-colours text block.
    /// </summary>
    public ManageColorsClickHandler(Tabbles_decl.userData uid, TaggerLibCSharp.wndAutoCreateTagsFromList winCreate)
    {
      this.uid = uid;
      this.winCreate = winCreate;
    }

    internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
    {
      // Delay defers building ShowManageColorsAsync's work until the async starts. StartImmediate
      // then begins it on the clicking (UI) thread, which the window calls inside it need.
      FSharpAsync<Unit> computationTemplate = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.ShowManageColorsAsync(this.uid, this.winCreate));
      // Errors from the flow go to Misc.catchAsyncExcAndShowCrashExceptCanceled, not back into the
      // WPF event dispatch.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computationTemplate), null);
    }
  }

  /// <summary>
  /// Attaches a RoutedEventHandler to the OK button's Click. It is paired with
  /// ButtonClickUnsubscriber4 so RuntimeHelpers.CreateEvent can add and remove handlers.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ButtonClickSubscriber4 : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ButtonClickSubscriber4(System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click += eventDelegate;
      // Null is how the unit value is returned from an FSharpFunc.
      return null;
    }
  }

  /// <summary>
  /// Detaches a handler from the same button's Click; the counterpart used by CreateEvent's
  /// RemoveHandler.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ButtonClickUnsubscriber4 : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ButtonClickUnsubscriber4(System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click -= eventDelegate;
      return null;
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RoutedEventAdapter2
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

    public RoutedEventAdapter2(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// Turns the curried callback into WPF's two-argument delegate shape. InvokeFast passes sender
    /// and args in one call, without building the partially applied function.
    /// </summary>
    internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  [global::System.Serializable]
  internal sealed class RoutedEventHandlerFactory11 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
  {
    /// <summary>
    /// The factory has no state, so one shared instance serves every event created here.
    /// </summary>
    internal static readonly mainRec.RoutedEventHandlerFactory11 FactoryInstance = new mainRec.RoutedEventHandlerFactory11();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RoutedEventHandlerFactory11()
    {
    }

    /// <summary>
    /// Each call wraps the callback in its own adapter, so every handler gets its own delegate
    /// instance.
    /// </summary>
    public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      return new System.Windows.RoutedEventHandler(new mainRec.RoutedEventAdapter2(callback).Invoke);
    }
  }

  /// <summary>
  /// Used by ListModule.Map to strip surrounding whitespace from each pasted line. Split never
  /// yields null entries, so Trim always has a string.
  /// </summary>
  [global::System.Serializable]
  internal sealed class StringTrimmer : FSharpFunc<string, string>
  {
    internal static readonly mainRec.StringTrimmer TrimInstance = new mainRec.StringTrimmer();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StringTrimmer()
    {
    }

    public override string Invoke(string tn)
    {
      return tn.Trim();
    }
  }

  /// <summary>
  /// Adds one task to the global categorization queue and wakes the thread that waits on it. In
  /// this file it runs only through Tabbles_decl.critSec, called from CreateTagsBatchAsync.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EnqueueCategorizationTask : FSharpFunc<Unit, Unit>
  {
    public Tabbles_decl.task newTask;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EnqueueCategorizationTask(Tabbles_decl.task newTask)
    {
      this.newTask = newTask;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Appending to the end keeps tasks in FIFO order. The list is immutable, so the global is
      // replaced with a new list, not changed in place.
      Misc.gFolderCategorizationTasks = Operators.op_Append<Tabbles_decl.task>(Misc.gFolderCategorizationTasks, FSharpList<Tabbles_decl.task>.Cons(this.newTask, FSharpList<Tabbles_decl.task>.Empty));
      // Setting the wait handle releases the waiting thread; the bool result is not used.
      var signaled = ((System.Threading.EventWaitHandle)Misc.gAwakeThreadCategorizationTasks).Set();
      return null;
    }
  }

  /// <summary>
  /// Finishes the batch flow. Zero is an async that completes at once with unit.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EmptyAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.EmptyAsync2 EmptyInstance = new mainRec.EmptyAsync2();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EmptyAsync2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same bind shape as AsyncBindFirst2; here it runs the enqueue under critSec and then the empty
  /// ending.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindSecond3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindSecond3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [global::System.Serializable]
  internal sealed class CreateTagsBatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;

    /// <summary>
    /// The ref cell is kept rather than its contents, so the parents are read only when the task is
    /// built.
    /// </summary>
    public FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti;

    /// <summary>
    /// The names arrive already split on newlines and trimmed by SerialsSubmitHandler.
    /// </summary>
    public FSharpList<string> tagNames;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CreateTagsBatchAsync(Tabbles_decl.userData uid, TaggerLibCSharp.wndAutoCreateTagsFromList winCreate, FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti, FSharpList<string> tagNames)
    {
      this.uid = uid;
      this.winCreate = winCreate;
      this.padriScelti = padriScelti;
      this.tagNames = tagNames;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      Tabbles_decl.task newTask;
      int selectedCategory;
      // With nothing selected in the category combo, the user's generic colour id is used. Any
      // selected item is cast to cat_combo_item_color, so the combo must hold only that type.
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<object>(((System.Windows.Controls.Primitives.Selector)this.winCreate.cmb_normal_category).SelectedItem, null))
      {
        selectedCategory = this.uid.udIdColorGeneric;
      }
      else
      {
        selectedCategory = ((TaggerLibCSharp.cat_combo_item_color)((System.Windows.Controls.Primitives.Selector)this.winCreate.cmb_normal_category).SelectedItem).cat;
      }
      var categoryToAssign = selectedCategory;
      ((System.Windows.Window)this.winCreate).Close();
      TaggerLibCSharp.ucTaskListItem item = new TaggerLibCSharp.ucTaskListItem();
      // padriScelti.contents is read at this moment. The list is immutable, so later changes to
      // the ref cell do not reach this task. The item's progress bar goes into the task so the
      // task can report progress on it.
      newTask = Tabbles_decl.task.NewTaCreateTagsInBatch(new Tabbles_decl.taskCreateTagsInBatch(this.tagNames, this.padriScelti.contents, categoryToAssign, item.progress));
      item.Task = newTask;
      item.Text = Misc.stringOfTask(newTask);
      // Indeterminate until the task reports real progress.
      item.progress.IsIndeterminate = true;
      // Adds the item to the tasks window list. This runs on the UI thread because the async was
      // started with StartImmediate from the OK click. The returned index is not used.
      var itemIndex = ((System.Windows.Controls.ItemsControl)Misc.gWndTasks.lb).Items.Add(item);
      // The global queue is changed only inside critSec. The binder then ends the chain with an
      // empty async.
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new mainRec.EnqueueCategorizationTask(newTask));
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.EmptyAsync2.EmptyInstance;
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindSecond3(computation, binder));
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class SerialsSubmitHandler
  {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;

    public FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti;

    public SerialsSubmitHandler(Tabbles_decl.userData uid, TaggerLibCSharp.wndAutoCreateTagsFromList winCreate, FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti)
    {
      this.uid = uid;
      this.winCreate = winCreate;
      this.padriScelti = padriScelti;
    }

    /// <summary>
    /// OK click handler. It turns the text box into a list of names and starts the batch creation
    /// on the UI thread.
    /// </summary>
    internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
    {
      FSharpList<string> tagNames;
      string[] separators = new string[1] {Environment.NewLine};
      // Splits on Environment.NewLine and drops empty entries. For example, "a\r\n\r\n b " gives
      // ["a", " b "], which trimming turns into ["a", "b"].
      tagNames = SeqModule.ToList<string>(this.winCreate.txtSerials.Text.Split(separators, StringSplitOptions.RemoveEmptyEntries));
      FSharpList<string> trimmedTagNames = ListModule.Map<string, string>(mainRec.StringTrimmer.TrimInstance, tagNames);
      // Delay makes CreateTagsBatchAsync read the combo and close the window only when
      // StartImmediate runs it, which happens right away on this thread.
      FSharpAsync<Unit> computationTemplate = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.CreateTagsBatchAsync(this.uid, this.winCreate, this.padriScelti, trimmedTagNames));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computationTemplate), null);
    }
  }

  [global::System.Serializable]
  internal sealed class CreateTagsDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CreateTagsDialogAsync(Tabbles_decl.userData uid, TaggerLibCSharp.wndAutoCreateTagsFromList winCreate)
    {
      this.uid = uid;
      this.winCreate = winCreate;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitArg)
    {
      // Starts empty, so the task gets an empty parent list if nothing stores parents before OK.
      // The same cell goes to both the parent-tag and OK handlers.
      FSharpRef<FSharpList<Tabbles_decl.phTag>> ricPadriScelti = new FSharpRef<FSharpList<Tabbles_decl.phTag>>(FSharpList<Tabbles_decl.phTag>.Empty);
      System.Windows.Controls.Button button = this.winCreate.btnParentTag;
      // Every handler must be attached before ShowDialog, because ShowDialog blocks until the
      // window closes.
      RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(new mainRec.ButtonClickAdder3(button), new mainRec.ButtonClickRemover3(button), mainRec.ButtonHandlerFactory.Instance).AddHandler(new System.Windows.RoutedEventHandler(new mainRec.ChooseTabblesClickHandler(this.uid, this.winCreate, ricPadriScelti).Invoke));
      button = this.winCreate.btnCancel;
      RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(new mainRec.ButtonClickSubscriber3(button), new mainRec.ButtonClickUnsubscriber3(button), mainRec.RoutedEventHandlerFactory10.Instance).AddHandler(new System.Windows.RoutedEventHandler(new mainRec.WindowCloseHandler(this.winCreate).Invoke));
      System.Windows.Controls.TextBlock textBlock = this.winCreate.lbl_manage_colors_normal;
      // Clicking the manage-colours text block opens the colour window and then refills this
      // dialog's combo.
      RuntimeHelpers.CreateEvent<System.Windows.Input.MouseButtonEventHandler, System.Windows.Input.MouseButtonEventArgs>(new mainRec.MouseLeftDownSubscriber(textBlock), new mainRec.MouseLeftDownUnsubscriber(textBlock), mainRec.MouseButtonEventHandlerFactory3.Instance).AddHandler(new System.Windows.Input.MouseButtonEventHandler(new mainRec.ManageColorsClickHandler(this.uid, this.winCreate).Invoke));
      button = this.winCreate.btnOk;
      // OK is the only handler here that starts the batch task.
      RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(new mainRec.ButtonClickSubscriber4(button), new mainRec.ButtonClickUnsubscriber4(button), mainRec.RoutedEventHandlerFactory11.FactoryInstance).AddHandler(new System.Windows.RoutedEventHandler(new mainRec.SerialsSubmitHandler(this.uid, this.winCreate, ricPadriScelti).Invoke));
      // Blocks this async step until the window closes, whether by OK, cancel or other means. The
      // dialog result is not used.
      bool? val = ((System.Windows.Window)this.winCreate).ShowDialog();
      // Nothing follows the dialog; any work was already started from the OK handler.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same bind shape again: rebuild the combo first, then run CreateTagsDialogAsync.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindThird3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindThird3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [global::System.Serializable]
  internal sealed class CreateTagsDialogOpener : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wnd_file_panel fp;

    public Tabbles_decl.userData uid;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CreateTagsDialogOpener(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
    {
      this.fp = fp;
      this.uid = uid;
    }

    /// <summary>
    /// Each call creates a new window, so handlers are added to a fresh window and never pile up on
    /// an old one.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      TaggerLibCSharp.wndAutoCreateTagsFromList winCreate = new TaggerLibCSharp.wndAutoCreateTagsFromList();
      // The owner is set before the window is shown modally.
      Misc.setOwnerSafe(winCreate, this.fp);
      // The combo is filled before the binder runs, so the dialog opens with its categories
      // already present.
      FSharpAsync<Unit> computation = mainSplit2b.rebuild_color_combos(winCreate.cmb_normal_category);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.CreateTagsDialogAsync(this.uid, winCreate);
      return AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindThird3(computation, binder));
    }
  }

  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class CreateTagsDialogState
  {
    /// <summary>
    /// Holds the file panel and user data passed to the constructor.
    /// </summary>
    public TaggerLibCSharp.wnd_file_panel fp;

    public Tabbles_decl.userData uid;

    public CreateTagsDialogState(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
    {
      this.fp = fp;
      this.uid = uid;
    }
  }
}
