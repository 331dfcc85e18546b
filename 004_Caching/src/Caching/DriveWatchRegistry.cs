using System.Collections.Generic;

namespace Caching
{
    internal static class DriveWatchRegistry
    {
        /// <summary>
        /// Readonly fixes only the reference; entries can still change.
        /// </summary>
        internal static readonly Dictionary<string, DriveLogger.connectedDriveInfo> connectedDrives;

        /// <summary>
        /// drive -> filesystemwatcher
        /// </summary>
        internal static readonly Dictionary<string, DriveLogger.fswatcherInfo> driveWatchers;

        internal static int Count;

        /// <summary>
        /// Runs once before first access, so neither dictionary is ever null.
        /// </summary>
        static DriveWatchRegistry()
        {
            connectedDrives = new Dictionary<string, DriveLogger.connectedDriveInfo>();
            driveWatchers = new Dictionary<string, DriveLogger.fswatcherInfo>();
        }
    }
}
