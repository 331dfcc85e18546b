/*
 * Holds process-wide state in one static class, set by its static constructor before first use.
 * mainSplit2.timerOpenTvi uses the timer and the pending tree item. The rest are popup, element
 * and icon slots, and data folder and local database names that one flag chooses.
 */
using Microsoft.FSharp.Core;
using System;
using System.Windows.Media.Imaging;

namespace Caching
{
    internal static class SharedState
    {
        internal static bool IsPending;
        /// <summary>
        /// readonly fixes only the Timer reference. Its Enabled state and Elapsed handlers are
        /// still changed from outside, for example by mainSplit2.timerOpenTvi.
        /// </summary>
        internal static readonly System.Timers.Timer ExpandTimer;
        /// <summary>
        /// An FSharpOption None is stored as null, so readers test it with ReferenceEquals(x, null)
        /// and do not read .Value.
        /// </summary>
        internal static FSharpOption<System.Windows.Controls.TreeViewItem> PendingTvi;
        internal static FSharpOption<System.Windows.Controls.Primitives.Popup> OpenPopup;
        internal static int StartTickCount;
        internal static FSharpOption<System.Windows.UIElement> PendingElement;
        internal static BitmapImage CachedIcon1;
        internal static BitmapImage CachedIcon2;
        internal static BitmapImage CachedIcon3;
        internal static BitmapImage CachedIcon4;
        internal static BitmapImage CachedIcon5;
        internal static bool IsAvailable;
        internal static readonly string DataFolderName;
        internal static readonly string LocalDbName;
        internal static readonly string LocalDbInstance;
        internal static int RetryCount;

        static SharedState()
        {
            IsPending = false;
            ExpandTimer = new System.Timers.Timer();
            PendingTvi = null;
            OpenPopup = null;
            // Captured once, when the class is first touched, not when the program starts.
            StartTickCount = Environment.TickCount;
            PendingElement = null;
            CachedIcon1 = null;
            CachedIcon2 = null;
            CachedIcon3 = null;
            CachedIcon4 = null;
            CachedIcon5 = null;
            IsAvailable = true;
            String folderName;
            // The same flag chooses both the folder name and the database name below, so the two
            // always switch together.
            if (!Tabbles_decl.gIsConfid)
            {
                folderName = "tabbles4";
            }
            else
            {
                folderName = "confidential";
            }
            DataFolderName = folderName;
            String dbName;
            if (!Tabbles_decl.gIsConfid)
            {
                dbName = "TabblesLocalDb4";
            }
            else
            {
                dbName = "ConfidentialLocalDb";
            }
            LocalDbName = dbName;
            // Reads mainSplit2.dNomeIstanzaLocalDb during static construction, so that value must
            // already be set when SharedState is first touched.
            LocalDbInstance = "(localdb)\\" + mainSplit2.dNomeIstanzaLocalDb;
        }
    }
}
