/*
 * Builds the dialog that lists files missing from disk, and a download with a progress bar, as F#
 * closure classes that put async workflows together by hand. MissingFilesWindowAsync fills the
 * dialog's list with file paths and wires three buttons: keep closes the window, purge runs
 * FilesNotFoundClickHandler, and specify-location starts SpecifyLocationAsync through
 * FilesNotFoundState. A download starts at DownloadWithProgressFactory, which delays
 * DownloadWithProgressAsync. That binds on Tabbles_decl.bg() and then runs DownloadFileAsync,
 * which hooks progress events, shows a popup, awaits the transfer and logs completion. Each
 * progress event starts its own small workflow that binds on Tabbles_decl.disp() before writing
 * the bar value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using System.Linq;
using Microsoft.FSharp.Core;

static public partial class MiscAfterDb2
{
  internal partial class FilesNotFoundState
  {
    /// <summary>
    /// Stores the missing-file list and the open dialog, so that a later click can hand both to
    /// SpecifyLocationAsync.
    /// </summary>
    public FilesNotFoundState(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> files_not_found_, wnd_files_not_found wnd_)
    {
      files_not_found = files_not_found_;
      wnd = wnd_;
    }

    /// <summary>
    /// Click handler for the specify-location button. Delay makes SpecifyLocationAsync's body run
    /// only when the workflow is started, not when it is built. StartImmediate then runs it on the
    /// clicking thread up to its first asynchronous step. Passing null as the cancellation option
    /// means None, so the default token is used.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      var delayedF = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SpecifyLocationAsync(files_not_found, wnd));

        Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(delayedF), null);
    }
  }

  /// <summary>
  /// Async body that builds the missing-files dialog, wires its buttons and shows it modally before
  /// completing.
  /// </summary>
  internal class MissingFilesWindowAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> files_not_found;
    [System.Diagnostics.DebuggerNonUserCode]
    internal MissingFilesWindowAsync(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> files_not_found_)
    {
      files_not_found = files_not_found_;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      wnd_files_not_found wnd = new wnd_files_not_found();
      // Turns each missing-file record into a path string through GetFilePath, keeping the list's
      // order, so the list box shows paths rather than records.
      var paths = Microsoft.FSharp.Collections.ListModule.Map<Tabbles_decl.fileInDbFormat, string>(GetFilePath.Instance, files_not_found);
      wnd.lb_files.ItemsSource = paths;
      var btn = wnd.btn_keep;

      // CreateEvent pairs an add closure and a remove closure for the button's click event with a
      // factory that turns an F# function into a RoutedEventHandler. AddHandler then attaches
      // CloseWindowHandler, so keep just closes the dialog.
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AttachButtonClick(btn), new DetachButtonClick(btn), RoutedEventHandlerFactory3.Instance).AddHandler(new RoutedEventHandler(new CloseWindowHandler(wnd).Invoke));
      // Reuses btn for the next button. Each CreateEvent call above already captured the previous
      // button in its own closures.
      btn = wnd.btn_purge;

      // The purge button gets the file list and the window, so its handler can act on the same
      // files the dialog shows.
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AttachClickEvent(btn), new DetachClickEvent(btn), RoutedEventHandlerFactory.Instance).AddHandler(new RoutedEventHandler(new FilesNotFoundClickHandler(files_not_found, wnd).Invoke));
      btn = wnd.btn_specify_location;

      // Same pattern for specify-location. FilesNotFoundState holds the list and window until the
      // click arrives.
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickAdder2(btn), new ButtonClickRemover2(btn), RoutedHandlerFactory.RoutedHandlerFactoryInstance).AddHandler(new RoutedEventHandler(new FilesNotFoundState(files_not_found, wnd).Invoke));

      wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
      // ShowDialog blocks in a modal loop, so Invoke returns only after the window closes. Every
      // button handler runs while this call is still on the stack.
      var r = wnd.ShowDialog();
     // Zero is an already-completed unit workflow. All the real work happened synchronously inside
     // Invoke.
     return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Async body that deletes the file at localPath at the moment it is invoked, not when the
  /// workflow finishes.
  /// </summary>
  internal class DeleteLocalFileAsync : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    public string localPath;
    [System.Diagnostics.DebuggerNonUserCode]
    internal DeleteLocalFileAsync(string localPath_)
    {
      localPath = localPath_;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // File.Delete does not throw when the file is already absent. It does throw for an invalid
      // path or when access is denied.
      System.IO.File.Delete(localPath);
     return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Exception filter for TryWith. It claims every exception and replaces it with a completed unit
  /// workflow.
  /// </summary>
  internal class IgnoreExceptionHandler : Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Unit>>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal IgnoreExceptionHandler()
    {
    }

    public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Unit>> Invoke(Exception x)
    {
      // Returning Some marks the exception as handled. The workflow then continues as if the
      // guarded computation had succeeded with unit.
      return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Unit>>.Some(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
    }

    /// <summary>
    /// The handler holds no state, so one shared instance serves every TryWithAsyncWrapper.
    /// </summary>
    internal static readonly IgnoreExceptionHandler Instance = new IgnoreExceptionHandler();
  }

  /// <summary>
  /// Runs the wrapped computation under TryWith with IgnoreExceptionHandler, so any exception it
  /// raises ends quietly with unit instead of reaching the caller.
  /// </summary>
  internal class TryWithAsyncWrapper : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerNonUserCode]
    internal TryWithAsyncWrapper(Microsoft.FSharp.Control.FSharpAsync<Unit> computation_)
    {
      computation = computation_;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Unit>(ctxt, computation, IgnoreExceptionHandler.Instance);
    }
  }

  /// <summary>
  /// Add half of the F# event built in DownloadFileAsync. It subscribes a delegate to this
  /// WebClient's DownloadProgressChanged.
  /// </summary>
  internal class AddDownloadProgressHandler : Microsoft.FSharp.Core.FSharpFunc<System.Net.DownloadProgressChangedEventHandler, Unit>
  {
    public System.Net.WebClient wc;
    [System.Diagnostics.DebuggerNonUserCode]
    internal AddDownloadProgressHandler(System.Net.WebClient wc_)
    {
      wc = wc_;
    }

    public override Unit Invoke(System.Net.DownloadProgressChangedEventHandler eventDelegate)
    {
      wc.DownloadProgressChanged += eventDelegate;
     // Null is the runtime value of F# unit.
     return null;
    }
  }

  /// <summary>
  /// Remove half that matches AddDownloadProgressHandler. It unsubscribes from the same WebClient
  /// instance.
  /// </summary>
  internal class RemoveDownloadProgressHandler : Microsoft.FSharp.Core.FSharpFunc<System.Net.DownloadProgressChangedEventHandler, Unit>
  {
    public System.Net.WebClient wc;
    [System.Diagnostics.DebuggerNonUserCode]
    internal RemoveDownloadProgressHandler(System.Net.WebClient wc_)
    {
      wc = wc_;
    }

    public override Unit Invoke(System.Net.DownloadProgressChangedEventHandler eventDelegate)
    {
      wc.DownloadProgressChanged -= eventDelegate;
     return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# function (sender, then event args) to the two-argument .NET delegate
  /// shape.
  /// </summary>
  internal class ProgressEventForwarder
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<object, FSharpFunc<System.Net.DownloadProgressChangedEventArgs, Unit>> callback;
    public ProgressEventForwarder(Microsoft.FSharp.Core.FSharpFunc<object, FSharpFunc<System.Net.DownloadProgressChangedEventArgs, Unit>> callback_)
    {
      callback = callback_;
    }

    internal void Invoke(object delegateArg0, System.Net.DownloadProgressChangedEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call instead of building the partial application
      // f sender first.
      Microsoft.FSharp.Core.FSharpFunc<object, System.Net.DownloadProgressChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Delegate factory passed to CreateEvent. It wraps an F# handler function in a
  /// DownloadProgressChangedEventHandler through ProgressEventForwarder.
  /// </summary>
  internal class ProgressHandlerFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, FSharpFunc<System.Net.DownloadProgressChangedEventArgs, Unit>>, System.Net.DownloadProgressChangedEventHandler>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ProgressHandlerFactory()
    {
    }

    public override System.Net.DownloadProgressChangedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, FSharpFunc<System.Net.DownloadProgressChangedEventArgs, Unit>> callback)
    {
      return new System.Net.DownloadProgressChangedEventHandler(new ProgressEventForwarder(callback).Invoke);
    }

    internal static readonly ProgressHandlerFactory Instance = new ProgressHandlerFactory();
  }

  /// <summary>
  /// Final step of one progress update: it copies the reported percentage into the bar.
  /// </summary>
  internal class UpdateProgressBarAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    public System.Windows.Controls.ProgressBar pb;
    public System.Net.DownloadProgressChangedEventArgs ea;
    [System.Diagnostics.DebuggerNonUserCode]
    internal UpdateProgressBarAsync(System.Windows.Controls.ProgressBar pb_, System.Net.DownloadProgressChangedEventArgs ea_)
    {
      pb = pb_;
      ea = ea_;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit _arg3)
    {
      // ProgressPercentage runs from 0 to 100, which matches a ProgressBar with its default range.
      // For example, 42 leaves the bar 42% full.
      pb.Value = ea.ProgressPercentage;
     return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Bind closure: it runs computation and then passes its unit result to binder, here disp()
  /// followed by the bar update.
  /// </summary>
  internal class BindProgressUpdate : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindProgressUpdate(Microsoft.FSharp.Control.FSharpAsync<Unit> computation_, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder_)
    {
      computation = computation_;
      binder = binder_;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Builds the workflow for one progress event, capturing that event's args so a later event
  /// cannot change them.
  /// </summary>
  internal class ProgressUpdateAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    public System.Windows.Controls.ProgressBar pb;
    public System.Net.DownloadProgressChangedEventArgs ea;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ProgressUpdateAsync(System.Windows.Controls.ProgressBar pb_, System.Net.DownloadProgressChangedEventArgs ea_)
    {
      pb = pb_;
      ea = ea_;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      var dispA = Tabbles_decl.disp();
      Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> next = new UpdateProgressBarAsync(pb, ea);

      // Order matters: pb.Value is written only after the disp() workflow has completed. Moving
      // the write ahead of the bind would take it out of that sequence.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindProgressUpdate(dispA, next));
    }
  }

  /// <summary>
  /// Subscribed to the WebClient's progress event. Each event starts a new, independent update
  /// workflow, so several may be in flight during one download.
  /// </summary>
  internal class ProgressChangedHandler
  {
    public System.Windows.Controls.ProgressBar pb;
    public ProgressChangedHandler(System.Windows.Controls.ProgressBar pb_)
    {
      pb = pb_;
    }

    internal void Invoke(object s, System.Net.DownloadProgressChangedEventArgs ea)
    {
      var delayedF = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProgressUpdateAsync(pb, ea));

      // The update is wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled and started at once
      // on the thread that raised the event.
      Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(delayedF), null);
    }
  }

  /// <summary>
  /// Continuation that runs once the download task has finished. It only writes a log line.
  /// </summary>
  internal class LogDownloadCompleted : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal LogDownloadCompleted()
    {
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Microsoft.FSharp.Core.Unit _arg4)
    {
      myLog.logPrint("download completed", null, false);
     return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Stateless, so one instance is shared.
    /// </summary>
    internal static readonly LogDownloadCompleted Instance = new LogDownloadCompleted();
  }

  /// <summary>
  /// Bind closure that sequences awaiting the download task and then LogDownloadCompleted.
  /// </summary>
  internal class BindDownloadFile : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindDownloadFile(Microsoft.FSharp.Control.FSharpAsync<Unit> computation_, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder_)
    {
      computation = computation_;
      binder = binder_;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Does the actual transfer: a new WebClient, a progress subscription, a log line, a popup, then
  /// awaiting the file download.
  /// </summary>
  internal class DownloadFileAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    public string urlDownload;
    public string localPath;
    public System.Windows.Controls.ProgressBar pb;
    [System.Diagnostics.DebuggerNonUserCode]
    internal DownloadFileAsync(string urlDownload_, string localPath_, System.Windows.Controls.ProgressBar pb_)
    {
      urlDownload = urlDownload_;
      localPath = localPath_;
      pb = pb_;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Microsoft.FSharp.Core.Unit _arg2)
    {
      // Each download gets its own WebClient, so the progress handler below sees only this
      // transfer's events.
      var wc = new System.Net.WebClient();

      // Subscribes before the download starts so that no early progress event is missed. The
      // handler pushes each percentage into pb.
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Net.DownloadProgressChangedEventHandler, System.Net.DownloadProgressChangedEventArgs>(new AddDownloadProgressHandler(wc), new RemoveDownloadProgressHandler(wc), ProgressHandlerFactory.Instance).AddHandler(new System.Net.DownloadProgressChangedEventHandler(new ProgressChangedHandler(pb).Invoke));
      // The logged message reads "downloading <url> into <localPath>".
      myLog.logPrint(String.Concat(String.Concat(String.Concat(string.Concat("downloading ", urlDownload), " into "), localPath)), null, false);
      // Shows an informational popup to the user before the transfer begins.
      popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort), Tabbles_decl.sd(TaggerLibCSharp.Resource1.downloadingNewVersion3), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
      // DownloadFileTaskAsync starts the transfer as soon as it is called. AwaitTask only waits
      // for it. A malformed urlDownload makes new Uri throw before any transfer starts.
      var dispA = Microsoft.FSharp.Control.FSharpAsync.AwaitTask(wc.DownloadFileTaskAsync(new System.Uri(urlDownload), localPath));
      Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> next = LogDownloadCompleted.Instance;

      // The completion log runs only if the task succeeds. A faulted or canceled task makes
      // AwaitTask raise, and the log step is skipped.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindDownloadFile(dispA, next));
    }
  }

  /// <summary>
  /// Bind closure that runs bg() first and then DownloadFileAsync.
  /// </summary>
  internal class BindDownloadStart : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindDownloadStart(Microsoft.FSharp.Control.FSharpAsync<Unit> computation_, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder_)
    {
      computation = computation_;
      binder = binder_;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Puts Tabbles_decl.bg() ahead of the download, so the WebClient, popup and transfer all start
  /// only after bg() completes.
  /// </summary>
  internal class DownloadWithProgressAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    public string urlDownload;
    public string localPath;
    public System.Windows.Controls.ProgressBar pb;
    [System.Diagnostics.DebuggerNonUserCode]
    internal DownloadWithProgressAsync(string urlDownload_, string localPath_, System.Windows.Controls.ProgressBar pb_)
    {
      urlDownload = urlDownload_;
      localPath = localPath_;
      pb = pb_;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      var dispA = Tabbles_decl.bg();
      Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> next = new DownloadFileAsync(urlDownload, localPath, pb);

      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindDownloadStart(dispA, next));
    }
  }

  /// <summary>
  /// Curried two-argument entry point for a download with a progress bar. The TToken argument is
  /// not read; only pb is passed on.
  /// </summary>
  internal class DownloadWithProgressFactory<TToken> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<TToken, System.Windows.Controls.ProgressBar, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    public string urlDownload;
    public string localPath;
    [System.Diagnostics.DebuggerNonUserCode]
    internal DownloadWithProgressFactory(string urlDownload_, string localPath_)
    {
      urlDownload = urlDownload_;
      localPath = localPath_;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(TToken ct, System.Windows.Controls.ProgressBar pb)
    {
      // Delay means calling Invoke creates no WebClient and starts nothing. Work begins only when
      // the returned async is started.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DownloadWithProgressAsync(urlDownload, localPath, pb));
    }
  }

  /// <summary>
  /// F# unit-to-unit function that does nothing and returns unit.
  /// </summary>
  internal class NoOpUnitFunc : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal NoOpUnitFunc()
    {
    }

    public override Unit Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
     return null;
    }

    /// <summary>
    /// Stateless, so a single shared instance is enough.
    /// </summary>
    internal static readonly NoOpUnitFunc Instance = new NoOpUnitFunc();
  }

  [Serializable]
  internal partial class DownloadTarget : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
  {
    /// <summary>
    /// Local file path, held as a public field in the same way as in DownloadFileAsync and
    /// DeleteLocalFileAsync.
    /// </summary>
    public string localPath;
  }
}
