/*
 * Holds process-wide static state for the watcher code: a handle-to-string map, a mutable counter
 * and an F# async loop, each set up once by the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Caching
{
    internal static class WatcherState
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Dictionary<IntPtr, string> DriveLetterOfClosedHandle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> WatchLoop;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;

        static WatcherState()
        {
            DriveLetterOfClosedHandle = new Dictionary<IntPtr, string>();
            // Delay defers the body, so nothing runs until the workflow is started, and each start
            // runs it afresh.
            WatchLoop = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(fsWatcher.WatchLoopAsync.Instance);
        }
    }
}
