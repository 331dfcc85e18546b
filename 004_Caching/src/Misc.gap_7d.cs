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
    /// Wakes the background thread that carries out the queued file panel updates (the thread of
    /// the categorization tasks, which otherwise looks at its queues every few seconds).
    /// </summary>
    public static void wakeUpThreadWhoUpdatesFilePanel()
    {
        gAwakeThreadCategorizationTasks.Set();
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
    /// The item a file panel brings into view when it is rebuilt (aecd), and whether it also
    /// becomes the selection, with its preview shown (aece). Structural equality and ordering as
    /// F# gives a record.
    /// </summary>
    [Serializable]
    public sealed class ctToHighlight : FsStructural<ctToHighlight>
    {
        internal readonly Tabbles_decl.ctInDbFormat aecd_;
        internal readonly bool aece_;

        public ctToHighlight(Tabbles_decl.ctInDbFormat aecd, bool aece) : base(0)
        {
            aecd_ = aecd;
            aece_ = aece;
        }

        public Tabbles_decl.ctInDbFormat aecd => aecd_;
        public bool aece => aece_;
    }

    /// <summary>
    /// The outcome of reading the tags (custom document properties) of an Office file: RgtpOk
    /// with the properties as (name, value) pairs in the file's order, or the reason it could
    /// not be read. Structural equality and ordering as F# gives a union: by case, then fields.
    /// </summary>
    [Serializable]
    public abstract class resultGetTagsFromDocument : FsStructural<resultGetTagsFromDocument>
    {
        public static class Tags
        {
            public const int RgtpOk = 0;
            public const int RgtpCorruptedProbablyWordTempFile = 1;
            public const int RgtpFileNotFound = 2;
            public const int RgtpFailOpenInAnotherApp = 3;
            public const int RgtpUnauthorizedAccessException = 4;
            public const int RgtpFailAccessDenied = 5;
            public const int RgtpFailDsofileDllNotRegistered = 6;
            public const int RtgpPackageCorruptedMainPartMissingProbablyEmptyFile = 7;
            public const int RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby = 8;
            public const int RtgpOtherUnknownError = 9;
            public const int RgtpInvalidFile_IgnoreWithoutPopup = 10;
        }

        private resultGetTagsFromDocument(int tag) : base(tag)
        {
        }

        private sealed class _Nullary : resultGetTagsFromDocument
        {
            internal _Nullary(int tag) : base(tag)
            {
            }
        }

        private static readonly resultGetTagsFromDocument _unique_RgtpCorruptedProbablyWordTempFile = new _Nullary(Tags.RgtpCorruptedProbablyWordTempFile);
        private static readonly resultGetTagsFromDocument _unique_RgtpFileNotFound = new _Nullary(Tags.RgtpFileNotFound);
        private static readonly resultGetTagsFromDocument _unique_RgtpFailOpenInAnotherApp = new _Nullary(Tags.RgtpFailOpenInAnotherApp);
        private static readonly resultGetTagsFromDocument _unique_RgtpUnauthorizedAccessException = new _Nullary(Tags.RgtpUnauthorizedAccessException);
        private static readonly resultGetTagsFromDocument _unique_RgtpFailAccessDenied = new _Nullary(Tags.RgtpFailAccessDenied);
        private static readonly resultGetTagsFromDocument _unique_RgtpFailDsofileDllNotRegistered = new _Nullary(Tags.RgtpFailDsofileDllNotRegistered);

        public static resultGetTagsFromDocument RgtpCorruptedProbablyWordTempFile => _unique_RgtpCorruptedProbablyWordTempFile;
        public static resultGetTagsFromDocument RgtpFileNotFound => _unique_RgtpFileNotFound;
        public static resultGetTagsFromDocument RgtpFailOpenInAnotherApp => _unique_RgtpFailOpenInAnotherApp;
        public static resultGetTagsFromDocument RgtpUnauthorizedAccessException => _unique_RgtpUnauthorizedAccessException;
        public static resultGetTagsFromDocument RgtpFailAccessDenied => _unique_RgtpFailAccessDenied;
        public static resultGetTagsFromDocument RgtpFailDsofileDllNotRegistered => _unique_RgtpFailDsofileDllNotRegistered;

        public static resultGetTagsFromDocument NewRgtpOk(FSharpList<Tuple<string, string>> item) => new RgtpOk(item);
        public static resultGetTagsFromDocument NewRtgpPackageCorruptedMainPartMissingProbablyEmptyFile(string item) => new RtgpPackageCorruptedMainPartMissingProbablyEmptyFile(item);
        public static resultGetTagsFromDocument NewRtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby(string item) => new RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby(item);
        public static resultGetTagsFromDocument NewRtgpOtherUnknownError(Exception item) => new RtgpOtherUnknownError(item);
        public static resultGetTagsFromDocument NewRgtpInvalidFile_IgnoreWithoutPopup(Exception item) => new RgtpInvalidFile_IgnoreWithoutPopup(item);

        public bool IsRgtpOk => Tag == Tags.RgtpOk;
        public bool IsRgtpCorruptedProbablyWordTempFile => Tag == Tags.RgtpCorruptedProbablyWordTempFile;
        public bool IsRgtpFileNotFound => Tag == Tags.RgtpFileNotFound;
        public bool IsRgtpFailOpenInAnotherApp => Tag == Tags.RgtpFailOpenInAnotherApp;
        public bool IsRgtpUnauthorizedAccessException => Tag == Tags.RgtpUnauthorizedAccessException;
        public bool IsRgtpFailAccessDenied => Tag == Tags.RgtpFailAccessDenied;
        public bool IsRgtpFailDsofileDllNotRegistered => Tag == Tags.RgtpFailDsofileDllNotRegistered;
        public bool IsRtgpPackageCorruptedMainPartMissingProbablyEmptyFile => Tag == Tags.RtgpPackageCorruptedMainPartMissingProbablyEmptyFile;
        public bool IsRtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby => Tag == Tags.RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby;
        public bool IsRtgpOtherUnknownError => Tag == Tags.RtgpOtherUnknownError;
        public bool IsRgtpInvalidFile_IgnoreWithoutPopup => Tag == Tags.RgtpInvalidFile_IgnoreWithoutPopup;

        /// <summary>
        /// The custom properties read, as (name, value) pairs.
        /// </summary>
        [Serializable]
        public sealed class RgtpOk : resultGetTagsFromDocument
        {
            internal readonly FSharpList<Tuple<string, string>> item;
            internal RgtpOk(FSharpList<Tuple<string, string>> item) : base(Tags.RgtpOk) { this.item = item; }
            public FSharpList<Tuple<string, string>> Item => item;
        }

        [Serializable]
        public sealed class RtgpPackageCorruptedMainPartMissingProbablyEmptyFile : resultGetTagsFromDocument
        {
            internal readonly string item;
            internal RtgpPackageCorruptedMainPartMissingProbablyEmptyFile(string item) : base(Tags.RtgpPackageCorruptedMainPartMissingProbablyEmptyFile) { this.item = item; }
            public string Item => item;
        }

        [Serializable]
        public sealed class RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby : resultGetTagsFromDocument
        {
            internal readonly string item;
            internal RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby(string item) : base(Tags.RtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby) { this.item = item; }
            public string Item => item;
        }

        [Serializable]
        public sealed class RtgpOtherUnknownError : resultGetTagsFromDocument
        {
            internal readonly Exception item;
            internal RtgpOtherUnknownError(Exception item) : base(Tags.RtgpOtherUnknownError) { this.item = item; }
            public Exception Item => item;
        }

        [Serializable]
        public sealed class RgtpInvalidFile_IgnoreWithoutPopup : resultGetTagsFromDocument
        {
            internal readonly Exception item;
            internal RgtpInvalidFile_IgnoreWithoutPopup(Exception item) : base(Tags.RgtpInvalidFile_IgnoreWithoutPopup) { this.item = item; }
            public Exception Item => item;
        }
    }
}
