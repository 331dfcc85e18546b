using System;
using Microsoft.FSharp.Core;

namespace Caching
{
    internal static class ConfigValues
    {
        /// <summary>
        /// Fixed once, when the class is first used; changing Misc.g_config_dir after that does not
        /// move the file.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly string ConfigFilePath = System.IO.Path.Combine(Misc.g_config_dir, "config.xml");

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool UseSavedLayout = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool ShowToolbar = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static double DefaultWidth = 250d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static double DefaultHeight = 250d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static double DefaultPadding = 250d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool ReloadOnChange = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool AutoSave = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool ShowHints = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool CheckUpdates = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool ShowPreview = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool StartMinimized = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool RememberWindowState = true;

        /// <summary>
        /// A null FSharpOption is F#'s None, so no left position is stored until one is set; check
        /// with IsSome before reading Value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<int> WindowLeft = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<int> WindowTop = null;

        /// <summary>
        /// None means no maximised state is recorded, which is different from Some false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<bool> IsMaximized = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool UseProxy = false;

        /// <summary>
        /// Null stands for None, so host and user stay unset while UseProxy is false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<string> ProxyHost = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<string> ProxyUser = null;

        /// <summary>
        /// None until a time is assigned, so a missing sync time has no DateTime value to read.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<DateTime> LastSyncTime = null;

        /// <summary>
        /// Without an initializer this starts at 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int RecentCount;
    }
}
