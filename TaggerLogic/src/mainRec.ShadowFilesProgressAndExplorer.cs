/*
 * These function objects from the F# core library build the asynchronous steps of a file tagging
 * UI. The steps run checks on a folder behind a progress bar and then open a dialog for files not
 * found, report a clipboard failure, show a file in Windows Explorer, open a URL in the browser
 * and turn an exception into an error popup. Each class derives from FSharpFunc and overrides
 * Invoke. The continuation classes store a computation and a binder and hand both to
 * AsyncPrimitives.Bind, so the computation's result becomes the binder's argument. Classes with no
 * fields expose one static Instance that every caller reuses.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;

public static partial class mainRec
{
  /// <summary>
  /// Runs the progress-bar operation built in FileFolderProgressStep and passes its tuple result, a
  /// bool and an optional unit, to the binder.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ProgressBindContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// The operation that runs first. Nothing inside it starts until Invoke is called with an
    /// activation.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>> computation;
    /// <summary>
    /// Receives the computation's tuple and returns the async that runs next. In
    /// FileFolderProgressStep this is a ShowShadowFilesDialog.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ProgressBindContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// AsyncPrimitives.Bind starts the computation within ctxt and calls the binder with its result
    /// on success. Exceptions and cancellation go to the continuations carried by ctxt and not to
    /// the binder.
    /// </summary>
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Receives the list of ctInDbFormat values for one folder and returns an async. That async first
  /// runs the checks behind a progress bar and then shows the shadow-files dialog.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FileFolderProgressStep : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// User data passed on to RunAllChecksFactory.
    /// </summary>
    public Tabbles_decl.userData uid;
    /// <summary>
    /// File panel window. It is given to the progress bar as its optional owner window argument.
    /// </summary>
    public wnd_file_panel fp;
    /// <summary>
    /// The folder entry being processed, passed on to RunAllChecksFactory.
    /// </summary>
    public Tabbles_decl.fileInDbFormat fol;
    /// <summary>
    /// One mutable reference cell that both RunAllChecksFactory and ShowShadowFilesDialog receive.
    /// The list held in it is therefore shared between the check step and the dialog step that
    /// follows it.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> shadowFilesInFolder;

    [DebuggerNonUserCode]
    internal FileFolderProgressStep(global::Tabbles_decl.userData uid, global::TaggerLibCSharp.wnd_file_panel fp, global::Tabbles_decl.fileInDbFormat fol, global::Microsoft.FSharp.Core.FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> shadowFilesInFolder)
    {
      this.uid = uid;
      this.fp = fp;
      this.fol = fol;
      this.shadowFilesInFolder = shadowFilesInFolder;
    }

    /// <summary>
    /// Invoke only assembles the workflow. Nothing runs until the returned async is started, and
    /// each call builds a new factory and a new binder around the same reference cell.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> cts)
    {
      // The factory is a curried function that takes a CancellationToken, then a ProgressBar, and
      // yields the async work for these cts.
      FSharpFunc<CancellationToken, FSharpFunc<ProgressBar, FSharpAsync<Unit>>> a = (FSharpFunc<CancellationToken, FSharpFunc<ProgressBar, FSharpAsync<Unit>>>) new mainRec.RunAllChecksFactory(this.uid, this.fol, this.shadowFilesInFolder, cts);
      // The list length is converted to double and wrapped in Some. For example, a list of 12
      // items gives Some(12.0) and an empty list gives Some(0.0).
      double length = (double) cts.Length;
      FSharpOption<double> some1 = FSharpOption<double>.Some(length);
      // The panel is wrapped as an FSharpOption<Window>. This compiles only because wnd_file_panel
      // is a Window.
      global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Window> some2 = global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Window>.Some(this.fp);
      // Two shared unit-to-unit functions. The first one is wrapped in Some, and the second is
      // passed bare as the fourth argument.
      FSharpFunc<Unit, Unit> unitVar = mainRec.NullUnitFunc.Instance;
      FSharpFunc<Unit, Unit> returnNullUnit = mainRec.ReturnNullUnit.Instance;
      // The null first argument is how F# represents None for an option parameter. The result is
      // an async yielding a bool with an optional unit.
      FSharpAsync<global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>> computation = global::progressBar.executeLongBlockingOperation<global::Microsoft.FSharp.Core.Unit>(null, some1, a, returnNullUnit, global::Microsoft.FSharp.Core.FSharpOption<FSharpFunc<Unit, Unit>>.Some(unitVar), some2);
      // The binder is built here so it captures the same reference cell the checks received.
      FSharpFunc<global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = (FSharpFunc<global::System.Tuple<bool, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>) new mainRec.ShowShadowFilesDialog(this.shadowFilesInFolder);
      // MakeAsync wraps the continuation into an FSharpAsync. Only when the async is started does
      // ProgressBindContinuation run the progress operation and then the dialog.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>) new mainRec.ProgressBindContinuation(computation, binder));
    }
  }

  /// <summary>
  /// Runs an async that produces a list of ctInDbFormat values and passes that list to the binder,
  /// for example a FileFolderProgressStep.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindCtListContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindCtListContinuation(global::Microsoft.FSharp.Control.FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation, global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same Bind pattern as ProgressBindContinuation, typed for a list result.
    /// </summary>
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, FSharpList<Tabbles_decl.ctInDbFormat>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Returns Misc.noActionA() for any unit argument. ClipboardFailurePopup passes its shared
  /// Instance as the popup's last argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class NoOpAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NoOpAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return global::Misc.noActionA();
    }

    internal static readonly mainRec.NoOpAsync Instance = new mainRec.NoOpAsync();
  }

  /// <summary>
  /// Binder for a bool result. True ends quietly, and false shows an error popup saying the Windows
  /// clipboard is not working.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ClipboardFailurePopup : global::Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ClipboardFailurePopup()
    {
    }

    public override FSharpAsync<Unit> Invoke(bool success)
    {
      // On success no popup is shown and the returned async completes at once with unit.
      if (success)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // The popup is shown while Invoke runs, which is when the bound bool arrives, not when the
      // returned async is started. It uses localized strings through Tabbles_decl.sd, an empty
      // list of string/async pairs, None for the option argument and an empty tag list.
      global::popup.showPopup3(Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.error), Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.yourWindowsClipboardIsNotWorkingAtThisTime), FSharpList<global::System.Tuple<string, FSharpAsync<Unit>>>.Empty, global::Tabbles_decl.popupKind.PkNormal, global::Misc.popupColor.PopupColorError, null, FSharpList<global::Tabbles_decl.phTag>.Empty, mainRec.NoOpAsync.Instance);
      // Both branches return the same completed async, so the caller continues the same way
      // whether or not the popup appeared.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly mainRec.ClipboardFailurePopup Instance = new mainRec.ClipboardFailurePopup();
  }

  /// <summary>
  /// Runs an async that yields a bool and passes the bool to the binder. ClipboardFailurePopup
  /// matches this binder type.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindBoolContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<bool> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindBoolContinuation(global::Microsoft.FSharp.Control.FSharpAsync<bool> computation, global::Microsoft.FSharp.Core.FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same Bind pattern as the other continuations, typed for a bool result.
    /// </summary>
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, bool>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Opens Windows Explorer with the first file of the captured sequence selected.
  /// </summary>
  [global::System.Serializable]
  internal sealed class OpenInExplorer : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Sequence of files. Only its first element is used.
    /// </summary>
    public IEnumerable<global::Tabbles_decl.fileInDbFormat> files;

    [DebuggerNonUserCode]
    internal OpenInExplorer(global::System.Collections.Generic.IEnumerable<global::Tabbles_decl.fileInDbFormat> files)
    {
      this.files = files;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // SeqModule.Head takes the first element and throws if the sequence is empty.
      global::Tabbles_decl.fileInDbFormat fileInDbFormat = SeqModule.Head<global::Tabbles_decl.fileInDbFormat>(this.files);
      // A null path becomes an empty string, and any double quotes are removed so the path cannot
      // end the quoted argument early. For example, C:\a\b.txt gives explorer
      // /select,"C:\a\b.txt".
      string command = "explorer /select,\"" + (fileInDbFormat.fiPath ?? "").Replace("\"", "") + "\"";
      // Interaction.Shell starts the process in a normal focused window and returns without
      // waiting for it.
      int num = Interaction.Shell(command, AppWinStyle.NormalFocus);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Adapter that forwards a file list to mainRec.ProcessFiles and returns its async unchanged.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FileListHandler : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FileListHandler()
    {
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> arg00)
    {
      return global::mainRec.ProcessFiles(arg00);
    }

    internal static readonly mainRec.FileListHandler Instance = new mainRec.FileListHandler();
  }

  /// <summary>
  /// Passes the list of files not found to
  /// MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles. ShadowFilesDialogHandler makes the
  /// same call.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ShadowFilesDialogFunc : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShadowFilesDialogFunc()
    {
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found)
    {
      return global::MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found);
    }

    internal static readonly mainRec.ShadowFilesDialogFunc Instance = new mainRec.ShadowFilesDialogFunc();
  }

  /// <summary>
  /// Async body that does no work. It reports success with unit straight to the activation it is
  /// given.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EmptyCompletion : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EmptyCompletion()
    {
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      // In F#, a null Unit stands for the unit value ().
      return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainRec.EmptyCompletion Instance = new mainRec.EmptyCompletion();
  }

  /// <summary>
  /// Ignores its argument and returns an async that completes at once. Each call makes a new
  /// wrapper around the shared EmptyCompletion.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EmptyCompletionAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EmptyCompletionAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg431)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>) mainRec.EmptyCompletion.Instance);
    }

    internal static readonly mainRec.EmptyCompletionAsync Instance = new mainRec.EmptyCompletionAsync();
  }

  /// <summary>
  /// Runs one unit async and then starts the binder with its unit result, giving two steps in
  /// sequence.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ChainUnitAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ChainUnitAsync(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// If the first computation fails or is cancelled, the binder is not called.
    /// </summary>
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Binder that ignores the incoming file list and runs locateFileInTabblesExistingWin with the
  /// captured file, panel and user data.
  /// </summary>
  [global::System.Serializable]
  internal sealed class LocateExistingFileStep : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public wnd_file_panel fp;
    public Tabbles_decl.fileInDbFormat file;

    [DebuggerNonUserCode]
    internal LocateExistingFileStep(Tabbles_decl.userData uid, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.fileInDbFormat file)
    {
      this.uid = uid;
      this.fp = fp;
      this.file = file;
    }

    /// <summary>
    /// The files argument is not read. The result depends only on the three captured fields.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files)
    {
      return global::mainRec.locateFileInTabblesExistingWin(this.file, this.fp, this.uid);
    }
  }

  /// <summary>
  /// Same call as ShadowFilesDialogFunc. It passes the files not found to the dialog that displays
  /// and resolves them.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ShadowFilesDialogHandler : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ShadowFilesDialogHandler()
    {
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found)
    {
      return global::MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found);
    }

    internal static readonly mainRec.ShadowFilesDialogHandler Instance = new mainRec.ShadowFilesDialogHandler();
  }

  /// <summary>
  /// Completes the given activation immediately with unit. It behaves the same as EmptyCompletion
  /// and VoidCompletion.
  /// </summary>
  [global::System.Serializable]
  internal sealed class UnitCompletion : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnitCompletion()
    {
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainRec.UnitCompletion Instance = new mainRec.UnitCompletion();
  }

  /// <summary>
  /// Returns a fresh async wrapping the shared UnitCompletion, so starting it finishes at once with
  /// no work.
  /// </summary>
  [global::System.Serializable]
  internal sealed class UnitCompletionAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnitCompletionAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg432)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>) mainRec.UnitCompletion.Instance);
    }

    internal static readonly mainRec.UnitCompletionAsync Instance = new mainRec.UnitCompletionAsync();
  }

  /// <summary>
  /// Sequences two unit asyncs through AsyncPrimitives.Bind, in the same way as ChainUnitAsync.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ChainUnitAsyncAlt : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ChainUnitAsyncAlt(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Reports success with unit on the activation it is given and does nothing else.
  /// </summary>
  [global::System.Serializable]
  internal sealed class VoidCompletion : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal VoidCompletion()
    {
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainRec.VoidCompletion Instance = new mainRec.VoidCompletion();
  }

  /// <summary>
  /// Wraps VoidCompletion into an async that completes immediately. The unit argument is ignored.
  /// </summary>
  [global::System.Serializable]
  internal sealed class VoidCompletionAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal VoidCompletionAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg433)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>) mainRec.VoidCompletion.Instance);
    }

    internal static readonly mainRec.VoidCompletionAsync Instance = new mainRec.VoidCompletionAsync();
  }

  /// <summary>
  /// Another unit-to-unit sequencing step. The computation runs first, and its unit result starts
  /// the binder.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ChainUnitAsyncSecond : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ChainUnitAsyncSecond(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Opens the captured logical URL. It uses the default browser when one is found and otherwise
  /// falls back to Tabbles_decl.openUrlInBrowserSafe.
  /// </summary>
  [global::System.Serializable]
  internal sealed class OpenUrlInBrowser : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// URL wrapper. Only its luUrl string is read.
    /// </summary>
    public Tabbles_decl.logicalUrl LogicalUrl;

    [DebuggerNonUserCode]
    internal OpenUrlInBrowser(Tabbles_decl.logicalUrl u)
    {
      this.LogicalUrl = u;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The browser lookup returns an F# option, where null means None.
      FSharpOption<string> defaultBrowser = global::TaggerLibCSharp.CDefaultBrowser.getDefaultBrowser();
      FSharpOption<Exception> fsharpOption;
      // A non-null option means a browser was found, so it is launched directly.
      if (defaultBrowser != null)
      {
        FSharpOption<string> fsharpOption1 = defaultBrowser;
        // The browser value is used as given, followed by the quoted URL. A null URL becomes
        // empty, and any quote is encoded as %22. For example, browser B and URL a"b give B
        // "a%22b".
        string str = fsharpOption1.Value + " \"" + (this.LogicalUrl.luUrl ?? "").Replace("\"", "%22") + "\"";
        // Shell starts the browser in a normal focused window and does not wait for it to exit.
        int num = Interaction.Shell(str, AppWinStyle.NormalFocus);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Fallback path when no default browser is found. The URL is handed unchanged to
      // Tabbles_decl.openUrlInBrowserSafe.
      fsharpOption = global::Tabbles_decl.openUrlInBrowserSafe(this.LogicalUrl.luUrl);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Returns Misc.noActionA() for any unit argument, in the same way as NoOpAsync.
  /// </summary>
  [global::System.Serializable]
  internal sealed class NoOpAsyncAlt : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NoOpAsyncAlt()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return global::Misc.noActionA();
    }

    internal static readonly mainRec.NoOpAsyncAlt Instance = new mainRec.NoOpAsyncAlt();
  }

  [global::System.Serializable]
  internal sealed partial class DefaultErrorHandler : global::Microsoft.FSharp.Core.FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    /// <summary>
    /// Exception handler with no state. It maps an exception to an optional async.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DefaultErrorHandler()
    {
    }

    /// <summary>
    /// Always returns Some wrapping the async from HandleWin32ErrorPopup, so no exception passed
    /// here gets a None result.
    /// </summary>
    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
    {
      return global::Microsoft.FSharp.Core.FSharpOption<FSharpAsync<Unit>>.Some(global::mainRec.HandleWin32ErrorPopup(x));
    }
  }
}
