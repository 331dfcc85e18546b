using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// What reading the custom properties of an Office file gives, and the extension test its
/// callers use; no file of the module held them.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// True when the path ends with the extension (given with its dot, e.g. ".docx"), whatever
    /// the case of the letters.
    /// </summary>
    public static bool extensionOfPathIs(string path, string extensionWithDot)
    {
        if (path == null || extensionWithDot == null)
        {
            return false;
        }
        string ext;
        try
        {
            ext = Path.GetExtension(path);
        }
        catch (ArgumentException)
        {
            // A path with characters Windows does not allow still has an extension to compare.
            int dot = path.LastIndexOf('.');
            ext = dot < 0 ? "" : path.Substring(dot);
        }
        return string.Equals(ext, extensionWithDot, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The items whose tags changed, for the thread that updates the file panels to show
    /// again; it is woken with wakeUpThreadWhoUpdatesFilePanel after an enqueue.
    /// </summary>
    public static ConcurrentQueue<operationUpdateTagsOfCts> gCtsToUpdateInFpanelsBecauseTheyChangedTabbles { get; } = new ConcurrentQueue<operationUpdateTagsOfCts>();

    /// <summary>
    /// Wakes the background thread that carries out the queued file panel updates (it otherwise
    /// looks at its queues every few seconds).
    /// </summary>
    public static void wakeUpThreadWhoUpdatesFilePanel()
    {
        gAwakeThreadWhoUpdatesFilePanel.Set();
    }

    /// <summary>
    /// Milliseconds a computation may take before asyncShowProgressAndResizeWindow puts up its
    /// progress window; quicker ones show none.
    /// </summary>
    internal const int progressWindowDelayMs = 400;

    /// <summary>
    /// Runs the computation; when it takes longer than progressWindowDelayMs, a progress window
    /// with the message, sized to its content and centred on owner (on the screen when there is
    /// none), stays up until it ends. The window has no cancel button; it closes when the
    /// computation returns or fails.
    /// </summary>
    public static FSharpAsync<T> asyncShowProgressAndResizeWindow<T>(string message, Window owner, FSharpAsync<T> computation)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ =>
        {
            System.Windows.Threading.Dispatcher dispatcher = owner != null ? owner.Dispatcher
                : (Application.Current != null ? Application.Current.Dispatcher : null);
            object gate = new object();
            bool finished = false;
            TaggerLibCSharp.wnd_progress w = null;
            if (dispatcher != null)
            {
                System.Threading.Tasks.Task.Delay(progressWindowDelayMs).ContinueWith(t =>
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        lock (gate)
                        {
                            if (finished)
                            {
                                return;
                            }
                            w = new TaggerLibCSharp.wnd_progress();
                        }
                        w.lblMessage.Text = message;
                        w.pb.IsIndeterminate = true;
                        w.btn_cancel1.Visibility = Visibility.Collapsed;
                        w.SizeToContent = SizeToContent.WidthAndHeight;
                        if (owner != null && owner.IsVisible)
                        {
                            setOwnerSafe(w, owner);
                            w.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        }
                        else
                        {
                            w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        }
                        w.Show();
                    })));
            }
            return builder.TryFinally(computation, FSharpFunc<Unit, Unit>.FromConverter(__ =>
            {
                TaggerLibCSharp.wnd_progress shown;
                lock (gate)
                {
                    finished = true;
                    shown = w;
                }
                if (shown != null)
                {
                    shown.Dispatcher.BeginInvoke(new Action(() => shown.Close()));
                }
                return null;
            }));
        }));
    }

    /// <summary>
    /// The item a file panel brings into view when it is rebuilt (Ct), and whether it also
    /// becomes the selection, with its preview shown (ShowPreview).
    /// </summary>
    [Serializable]
    public sealed class ctToHighlight
    {
        public ctToHighlight(Tabbles_decl.ctInDbFormat Ct, bool ShowPreview)
        {
            this.Ct = Ct;
            this.ShowPreview = ShowPreview;
        }

        public Tabbles_decl.ctInDbFormat Ct { get; }
        public bool ShowPreview { get; }
    }

    /// <summary>
    /// The outcome of reading the tags (custom document properties) of an Office file: RgtpOk
    /// with the properties as (name, value) pairs in the file's order, or the reason it could
    /// not be read (tags 1 to 10).
    /// </summary>
    [Serializable]
    public abstract class resultGetTagsFromDocument : FsStructural<resultGetTagsFromDocument>
    {
        private resultGetTagsFromDocument(int tag) : base(tag)
        {
        }

        private sealed class _Nullary : resultGetTagsFromDocument
        {
            internal _Nullary(int tag) : base(tag)
            {
            }
        }

        public static resultGetTagsFromDocument RgtpCorruptedProbablyWordTempFile { get; } = new _Nullary(1);
        public static resultGetTagsFromDocument RgtpFileNotFound { get; } = new _Nullary(2);
        public static resultGetTagsFromDocument RgtpFailOpenInAnotherApp { get; } = new _Nullary(3);
        public static resultGetTagsFromDocument RgtpUnauthorizedAccessException { get; } = new _Nullary(4);
        public static resultGetTagsFromDocument RgtpFailAccessDenied { get; } = new _Nullary(5);
        public static resultGetTagsFromDocument RgtpFailDsofileDllNotRegistered { get; } = new _Nullary(6);

        public static resultGetTagsFromDocument NewRgtpOk(FSharpList<Tuple<string, string>> item) => new RgtpOk(item);
        public static resultGetTagsFromDocument NewRtgpPackageCorruptedMainPartMissingProbablyEmptyFile(string item) => new RtgpPackageCorruptedMainPartMissingProbablyEmptyFile(item);
        public static resultGetTagsFromDocument NewRtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby(string item) => new RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby(item);
        public static resultGetTagsFromDocument NewRtgpOtherUnknownError(Exception item) => new RtgpOtherUnknownError(item);
        public static resultGetTagsFromDocument NewRgtpInvalidFile_IgnoreWithoutPopup(Exception item) => new RgtpInvalidFile_IgnoreWithoutPopup(item);

        public bool IsRgtpFileNotFound => Tag == 2;
        public bool IsRgtpFailOpenInAnotherApp => Tag == 3;
        public bool IsRgtpUnauthorizedAccessException => Tag == 4;
        public bool IsRtgpOtherUnknownError => Tag == 9;

        /// <summary>
        /// The custom properties read, as (name, value) pairs.
        /// </summary>
        [Serializable]
        public sealed class RgtpOk : resultGetTagsFromDocument
        {
            internal readonly FSharpList<Tuple<string, string>> item;
            internal RgtpOk(FSharpList<Tuple<string, string>> item) : base(0) { this.item = item; }
        }

        [Serializable]
        public sealed class RtgpPackageCorruptedMainPartMissingProbablyEmptyFile : resultGetTagsFromDocument
        {
            internal readonly string item;
            internal RtgpPackageCorruptedMainPartMissingProbablyEmptyFile(string item) : base(7) { this.item = item; }
        }

        [Serializable]
        public sealed class RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby : resultGetTagsFromDocument
        {
            internal readonly string item;
            internal RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby(string item) : base(8) { this.item = item; }
        }

        [Serializable]
        public sealed class RtgpOtherUnknownError : resultGetTagsFromDocument
        {
            internal readonly Exception item;
            internal RtgpOtherUnknownError(Exception item) : base(9) { this.item = item; }
        }

        [Serializable]
        public sealed class RgtpInvalidFile_IgnoreWithoutPopup : resultGetTagsFromDocument
        {
            internal readonly Exception item;
            internal RgtpInvalidFile_IgnoreWithoutPopup(Exception item) : base(10) { this.item = item; }
        }
    }
}
