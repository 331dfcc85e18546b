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
        internal static readonly string fname_with_path = System.IO.Path.Combine(Misc.g_config_dir, "config.xml");

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gGlobalShortcutAltC = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gGlobalShortcutAltS = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static double gWtSideTreeColumn = 250d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static double gWtPreviewColumn = 250d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static double gHtImagePreviewSidePanelRow = 250d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gPowerFolderIntegration = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gSearchInFilePaths = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gSearchInTagNames = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gSearchInComments = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gSearchInFileContent = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gShowAdvancedSearchOptionsInAltS = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gSearchInWindowsIndex = true;

        /// <summary>
        /// A null FSharpOption is F#'s None, so no frequency is known until the config file is
        /// loaded; check with IsSome before reading Value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<int> gFrequencyRestartFswatcherNetworkDrivesInSeconds = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<int> gFrequencyRestartFswatcherNormalDrivesInSeconds = null;

        /// <summary>
        /// None means the config file has not been read yet, which is different from Some false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<bool> gThisIsFirstBoot = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool gLogFileSystemWatcherEvents = false;

        /// <summary>
        /// Null stands for None, so the connection string and the web API address stay unset until
        /// the config file gives them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<string> gConnectionStringToSqlDirect = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<string> gWebApiAddress = null;

        /// <summary>
        /// None until the config file is written, so a missing time has no DateTime value to read.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<DateTime> gLastTimeIWroteTheConfigFile = null;

        /// <summary>
        /// Without an initializer this starts at 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int RecentCount;
    }
}
