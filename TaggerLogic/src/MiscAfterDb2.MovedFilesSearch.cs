/*
 * Builds the asynchronous steps that walk a directory tree for the entries in files_not_found and
 * record matches, plus small adapters between F# functions and WPF button Click events.
 * DelayedSearchAsync wraps a RecursiveFileScanner in a delayed async guarded by TryWithAsync, so
 * scanner setup and the walk run only when the async is started, and any exception goes to
 * HandleCategorizingCrash. The scanner hands the root directory, two string callbacks and two
 * continue checks to the supplied iterFilesInDirRecursively function. The found dictionary, the
 * cancel flag and the progress window are shared among those callbacks. EnqueueMovedPairs
 * publishes matched pairs into two globals in Misc.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.ListModule;
using static Tabbles_decl;
using TaggerLibCSharp;
using Microsoft.FSharp.Control;

public static partial class MiscAfterDb2
{
    internal sealed partial class RecursiveFileScanner : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public wnd_searching_for_moved_files progressWin;
      /// <summary>
      /// A mutable F# reference cell rather than a bool, so a value written into it after
      /// construction is still seen by the callback built from it.
      /// </summary>
      public FSharpRef<bool> cancelPressed;
      /// <summary>
      /// Shared by reference with the per-file handler and the continue check, so entries added
      /// during the walk are visible to both.
      /// </summary>
      public Dictionary<fileInDbFormat, fileInDbFormat> found;
      public userData UserData;
      /// <summary>
      /// Curried walker: it takes the start directories, two string-to-async callbacks, a
      /// synchronous unit-to-bool check and an asynchronous unit-to-bool check, and returns the
      /// async that performs the walk.
      /// </summary>
      public FSharpFunc<             FSharpList<DirectoryInfo>             , FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<Unit, bool>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>>>>> iterFilesInDirRecursively;
      public DirectoryInfo Directory;
      public FSharpList<fileInDbFormat> files_not_found;
      [DebuggerNonUserCode]
      internal RecursiveFileScanner(FSharpList<fileInDbFormat> files_not_found, FSharpFunc<
            FSharpList<DirectoryInfo>
            , FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<Unit, bool>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>>>>> iterFilesInDirRecursively, userData ud, DirectoryInfo di, wnd_searching_for_moved_files progressWin, FSharpRef<bool> cancelPressed, Dictionary<fileInDbFormat, fileInDbFormat> found) {
        this.files_not_found = files_not_found;
        this.iterFilesInDirRecursively = iterFilesInDirRecursively;
        this.UserData = ud;
        this.Directory = di;
        this.progressWin = progressWin;
        this.cancelPressed = cancelPressed;
        this.found = found;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        FSharpFunc<string, FSharpAsync<Unit>> on_dir = new FileFoundHandler(progressWin);
        FSharpFunc<string, FSharpAsync<Unit>> on_file = new MissingFileCheckHandler(files_not_found, UserData, progressWin, found);
        FSharpFunc<Unit, bool> continueps = new AllFilesFoundCheck(files_not_found, found);
        FSharpFunc<Unit, FSharpAsync<bool>> continuep = new CancelFlagDelay(cancelPressed);
        // InvokeFast applies all five curried arguments in one call. The start list holds only
        // Directory, so the walk has a single root. Argument order must match the walker's
        // signature: the on_dir callback comes before on_file, and the synchronous check before
        // the async one.
        FSharpAsync<Unit> search = FSharpFunc<FSharpList<DirectoryInfo>, FSharpFunc<string, FSharpAsync<Unit>>>.InvokeFast<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<Unit, bool>, FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>(iterFilesInDirRecursively, FSharpList<DirectoryInfo>.Cons(Directory, FSharpList<DirectoryInfo>.Empty), on_dir, on_file, continueps, continuep);
        FSharpFunc<Unit, FSharpAsync<Unit>> fail = new FadeProgressAsync(progressWin);
          // The walk is not started here. Both it and the FadeProgressAsync continuation are
          // packed into a ScanBindActivation and run only when the returned async is executed.
          return AsyncPrimitives.MakeAsync(new ScanBindActivation(search, fail));
      }
    }

    [Serializable]
    internal sealed class ReturnUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerNonUserCode]
      internal ReturnUnitAsync3() {
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
      }
      internal static readonly ReturnUnitAsync3 Instance = new ReturnUnitAsync3();
    }

    [Serializable]
    internal sealed class ReturnCompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
      [DebuggerNonUserCode]
      internal ReturnCompletedAsync() {
      }
      public override FSharpAsync<Unit> Invoke(Unit _arg6) {
        return AsyncPrimitives.MakeAsync(ReturnUnitAsync3.Instance);
      }
      internal static readonly ReturnCompletedAsync Instance = new ReturnCompletedAsync();
    }

    [Serializable]
    internal sealed class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
      }
    }

    [Serializable]
    internal sealed class ExceptionToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
      [DebuggerNonUserCode]
      internal ExceptionToOption() {
      }
      public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
        return FSharpOption<FSharpAsync<Unit>>.Some(MiscAfterDb2.HandleCategorizingCrash(x));
      }
      internal static readonly ExceptionToOption Instance = new ExceptionToOption();
    }

    [Serializable]
    internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerNonUserCode]
      internal TryWithAsync(FSharpAsync<Unit> computation) {
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.TryWith(ctxt, computation, ExceptionToOption.Instance);
      }
    }

    [Serializable]
    internal sealed class DelayedSearchAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
  public Microsoft.FSharp.Collections.FSharpList<fileInDbFormat> files_not_found;
  public FSharpFunc<
      FSharpList<DirectoryInfo>
      , FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<Unit, bool>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>>>>> iterFilesInDirRecursively;
  public Tabbles_decl.userData UserData;
  public DirectoryInfo Directory;
  public wnd_searching_for_moved_files progressWin;
  public FSharpRef<bool> cancelPressed;
  public Dictionary<fileInDbFormat, fileInDbFormat> found;
      [DebuggerNonUserCode]
      internal DelayedSearchAsync(FSharpList<fileInDbFormat> files_not_found, FSharpFunc<
      FSharpList<DirectoryInfo>
      , FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<Unit, bool>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>>>>> iterFilesInDirRecursively, userData ud, DirectoryInfo di, wnd_searching_for_moved_files progressWin, FSharpRef<bool> cancelPressed, Dictionary<fileInDbFormat, fileInDbFormat> found) {
        this.files_not_found = files_not_found;
        this.iterFilesInDirRecursively = iterFilesInDirRecursively;
        this.UserData = ud;
        this.Directory = di;
        this.progressWin = progressWin;
        this.cancelPressed = cancelPressed;
        this.found = found;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // Delay means the scanner's Invoke, including handler construction and the call into
            // iterFilesInDirRecursively, runs inside the TryWith below. An exception thrown while
            // setting up the search is therefore handled too, not only one thrown during the walk.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RecursiveFileScanner(files_not_found, iterFilesInDirRecursively, UserData, Directory, progressWin, cancelPressed, found));
            return AsyncPrimitives.MakeAsync(new TryWithAsync(computation));
      }
    }

    [Serializable]
    internal sealed class EnqueueMovedPairs : FSharpFunc<Unit, Unit> {
      public FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> stuff;
      [DebuggerNonUserCode]
      internal EnqueueMovedPairs(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> stuff) {
        this.stuff = stuff;
      }
      public override Unit Invoke(Unit unitVar0) {
        // The list is enqueued as a single element, not pair by pair.
        Misc.gToplevelFilesOrDirsThatWereMovedInFileSystemButNotYetInDb.Enqueue(stuff);
          FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> a = stuff;
          FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> tailOrNull = a.TailOrNull;
          // Walks the list node by node. TailOrNull is null only on the empty terminator, so every
          // cons cell is visited and an empty list does no iterations. For example, [(a,x);(b,y)]
          // runs twice, and the global list gains b in front of a, since each item is prepended.
          while (tailOrNull != null)
          {
              FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> t = a;
              Tuple<fileInDbFormat, fileInDbFormat> tuple = t.HeadOrDefault;
              fileInDbFormat item = tuple.Item1;
              // Only Item1 of each pair is recorded here; Item2 is not used by this loop.
              Misc.gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent = FSharpList<fileInDbFormat>.Cons(item, Misc.gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent);
              
              FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> t2 = a;
              a = t2.TailOrNull;
              tailOrNull = a != null ? a.TailOrNull : default;
          }
          return null;
      }
    }

    [Serializable]
    internal sealed partial class FilesNotFoundWindowState : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public FSharpList<fileInDbFormat> files_not_found;
      public Window wnd;
      public Dictionary<fileInDbFormat, fileInDbFormat> found;
      [DebuggerNonUserCode]
      internal FilesNotFoundWindowState(FSharpList<fileInDbFormat> files_not_found, Window wnd, 
        Dictionary<fileInDbFormat, fileInDbFormat> found)
          {
        this.files_not_found = files_not_found;
        this.wnd = wnd;
        this.found = found;
      }
    }

    [Serializable]
    internal sealed class BindChainedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindChainedAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
      }
    }

    [Serializable]
    internal sealed partial class MovedFileSearchState : FSharpFunc<Unit, FSharpAsync<Unit>> {
  public Microsoft.FSharp.Collections.FSharpList<fileInDbFormat> files_not_found;
  public FSharpFunc<
      FSharpList<DirectoryInfo>
      , FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<Unit, bool>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>>>>> iterFilesInDirRecursively;
  public Window wnd;
      [DebuggerNonUserCode]
      internal MovedFileSearchState(FSharpList<fileInDbFormat> files_not_found, FSharpFunc<
      FSharpList<DirectoryInfo>
      , FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<Unit, bool>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>>>>> iterFilesInDirRecursively, Window wnd) {
        this.files_not_found = files_not_found;
        this.iterFilesInDirRecursively = iterFilesInDirRecursively;
        this.wnd = wnd;
      }
    }

    [Serializable]
    internal sealed class GetFilePath : FSharpFunc<fileInDbFormat, string> {
      [DebuggerNonUserCode]
      internal GetFilePath() {
      }
      public override string Invoke(fileInDbFormat fi) {
        return fi.fiPath;
      }
      internal static readonly GetFilePath Instance = new GetFilePath();
    }

    [Serializable]
    internal sealed class AttachButtonClick : FSharpFunc<RoutedEventHandler, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Button eventTarget;
      [DebuggerNonUserCode]
      internal AttachButtonClick(Button eventTarget) {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class DetachButtonClick : FSharpFunc<RoutedEventHandler, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Button eventTarget;
      [DebuggerNonUserCode]
      internal DetachButtonClick(Button eventTarget) {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click -= eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class RoutedEventCallback {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
      public RoutedEventCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        this.callback = callback;
      }
      internal void Invoke(object sender, RoutedEventArgs e) {
        // InvokeFast passes sender and e in one call instead of applying them one at a time.
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, e);
      }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
      [DebuggerNonUserCode]
      internal RoutedEventHandlerFactory3() {
      }
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        return new RoutedEventHandler(new RoutedEventCallback(callback).Invoke);
      }
      internal static readonly RoutedEventHandlerFactory3 Instance = new RoutedEventHandlerFactory3();
    }

    [Serializable]
    internal sealed class CloseWindowHandler {
      public wnd_files_not_found wnd;
      public CloseWindowHandler(wnd_files_not_found wnd) {
        this.wnd = wnd;
      }
      internal void Invoke(object s, RoutedEventArgs ea) {
        wnd.Close();
      }
    }

    [Serializable]
    internal sealed class AttachClickEvent : FSharpFunc<RoutedEventHandler, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Button eventTarget;
      [DebuggerNonUserCode]
      internal AttachClickEvent(Button eventTarget) {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class DetachClickEvent : FSharpFunc<RoutedEventHandler, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Button eventTarget;
      [DebuggerNonUserCode]
      internal DetachClickEvent(Button eventTarget) {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click -= eventDelegate;
        return null;
      }
    }


}
