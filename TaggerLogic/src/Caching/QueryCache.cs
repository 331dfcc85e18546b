/*
 * Holds process-wide static references for the tagging logic: a slot for a splash window, two
 * tuples built by Misc.memoizeAsync around database fetchers, and getter, reset and updater
 * functions picked out of tuples by position. Every field is hidden from debugger variable
 * windows. A getter yields an F# async that produces a list; a reset takes unit, and an updater
 * takes the same key type as its getter.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using Microsoft.FSharp.Control;
using System;

namespace Caching
{
    static internal class QueryCache
    {
        /// <summary>
        /// Starts as null until some caller assigns a window.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal TaggerLibCSharp.wndSplash SplashWindow = null;
        /// <summary>
        /// The string is passed to Misc.memoizeAsync as a label with the fetcher; the key is a user
        /// paired with a bool.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly Tuple<FSharpFunc<Tuple<userData, bool>, FSharpAsync<FSharpList<logicalFolderToWatch>>>, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpFunc<Tuple<userData, bool>, Microsoft.FSharp.Core.Unit>> WatchedFolderOperations = Misc.memoizeAsync<string, Tuple<userData, bool>, FSharpList<logicalFolderToWatch>>("getFoldersToWatchOrExcludeFromAutoTagging_cached ", dbFunctionsWithTransactions.FoldersToWatchFetcher.Instance);
        /// <summary>
        /// These three fields read dbFunctionsWithTransactions.FoldersToWatchLookup by position
        /// rather than WatchedFolderOperations; Item3 takes the same key as the getter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly FSharpFunc<Tuple<userData, bool>, Microsoft.FSharp.Core.Unit> WatchedFoldersUpdater = dbFunctionsWithTransactions.FoldersToWatchLookup.Item3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly FSharpFunc<Tuple<userData, bool>, FSharpAsync<FSharpList<logicalFolderToWatch>>> WatchedFoldersGetter = dbFunctionsWithTransactions.FoldersToWatchLookup.Item1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> WatchedFoldersReset = dbFunctionsWithTransactions.FoldersToWatchLookup.Item2;
        /// <summary>
        /// Must stay above the three fields that read its items, because static initializers run in
        /// textual order; placed below them, it would still be null when they read it and type
        /// initialization would fail.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly Tuple<FSharpFunc<userData, FSharpAsync<FSharpList<logicalRule>>>, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpFunc<userData, Microsoft.FSharp.Core.Unit>> UserRuleOperations = Misc.memoizeAsync<string, userData, FSharpList<logicalRule>>("getRulesOfUserCached", dbFunctionsWithTransactions.RulesOfUserFetcher.Instance);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly FSharpFunc<userData, Microsoft.FSharp.Core.Unit> UserRulesUpdater = UserRuleOperations.Item3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly FSharpFunc<userData, FSharpAsync<FSharpList<logicalRule>>> UserRulesGetter = UserRuleOperations.Item1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal readonly FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> UserRulesReset = UserRuleOperations.Item2;
        /// <summary>
        /// Starts at 0 when the class is first initialized.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static internal int Counter;
    }
}
