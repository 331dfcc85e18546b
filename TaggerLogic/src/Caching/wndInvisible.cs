/*
 * Holds shared state for a quick-open flow and a hidden window. A constructor stores the async
 * callbacks and user data that a quick-open operation needs. A static class keeps process-wide
 * values: a hidden window instance, a replaceable quick-open handler, a deferred startup workflow,
 * an optional cached handle and a retry counter, each starting empty or zero.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using static Misc;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class wndInvisible
{
    internal sealed partial class QuickOpenState<TOption, TParent, TContinuation>
    {
        /// <summary>
        /// Only stores its arguments and calls none of them. Each curried function ends with a
        /// userData argument and returns an FSharpAsync, which does nothing until it is started.
        /// </summary>
        public QuickOpenState(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TOption>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<FSharpOption<userData>, FSharpAsync<bool>> saveDbBlocking, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<userData, FSharpAsync<Unit>>>>> removeElementForDrive, FSharpFunc<FSharpOption<TParent>, FSharpFunc<FSharpOption<Window>, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles, TContinuation continueAfterQuickOpen, userData uid)
        {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.saveDbBlocking = saveDbBlocking;
            this.removeElementForDrive = removeElementForDrive;
            this.uiQuickOpenTabbles = uiQuickOpenTabbles;
            this.continueAfterQuickOpen = continueAfterQuickOpen;
            this.uid = uid;
        }
    }
}

namespace Caching
{
    internal static class HiddenWindowState
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly wndInvisibleForHwnd HiddenHwndWindow = new wndInvisibleForHwnd();

        /// <summary>
        /// The field is readonly, but the FSharpRef cell is mutable, so the handler is swapped by
        /// assigning its contents. Null is F#'s None, meaning no handler is set yet.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<logicalTabbleWithInitData, FSharpFunc<TabOrigin, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> QuickOpenHandler = new FSharpRef<FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<logicalTabbleWithInitData, FSharpFunc<TabOrigin, FSharpFunc<FSharpOption<ctToHighlight>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>(null);

        /// <summary>
        /// Delay waits to call the refresh function until the workflow runs, so initializing this
        /// field does no refresh work.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpAsync<Unit> DelayedStartup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(wndInvisible.NetworkDrivesRefresh.Instance);

        /// <summary>
        /// Null is F#'s None, meaning no handle is cached yet.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static FSharpOption<IntPtr> CachedHandle = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int RetryCount = 0;
    }
}
