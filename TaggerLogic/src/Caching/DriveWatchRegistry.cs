/*
 * Holds process-wide static tables keyed by drive string: connected-drive info, watcher info, and
 * a counter.
 */
using System.Collections.Generic;

namespace Caching
{
    internal static class DriveWatchRegistry
    {
        internal static readonly Dictionary<string, DriveLogger.connectedDriveInfo> ConnectedDrives;

        /// <summary>
        /// drive -> filesystemwatcher
        /// </summary>
        internal static readonly Dictionary<string, DriveLogger.fswatcherInfo> FileSystemWatchers;

        /// <summary>
        /// Starts at zero, and nothing here changes it.
        /// </summary>
        internal static int Count;

        /// <summary>
        /// Runs once before first use, so both tables exist and are empty when callers reach them.
        /// </summary>
        static DriveWatchRegistry()
        {
            ConnectedDrives = new Dictionary<string, DriveLogger.connectedDriveInfo>();
            FileSystemWatchers = new Dictionary<string, DriveLogger.fswatcherInfo>();
        }
    }
}
