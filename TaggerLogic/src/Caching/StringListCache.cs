/*
 * Shared static state: a concurrent map from integer keys to F# string lists, plus an integer
 * counter.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using Microsoft.FSharp.Collections;

namespace Caching
{
    internal static partial class StringListCache
    {
        /// <summary>
        /// Hidden from debugger variable displays.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ConcurrentDictionary<int, FSharpList<string>> ListsByKey;

        /// <summary>
        /// Writable static field, also hidden from the debugger.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Revision;
    }
}
