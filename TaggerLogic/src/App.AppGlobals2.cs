using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

namespace App
{
    /// <summary>
    /// Program-wide state behind Misc's g-properties: each property reads and writes the field of
    /// the same name here, so every module shares one value.
    /// </summary>
    internal static class AppGlobals2
    {
        /// <summary>
        /// Ids under which the global hotkeys (Alt+C, Alt+S, Alt+H) are registered with Windows;
        /// the WM_HOTKEY message carries them back.
        /// </summary>
        internal static readonly int gIdHotKeyTabblesAltC = 9001;
        internal static readonly int gIdHotKeyTabblesAltS = 9002;
        internal static readonly int gIdHotKeyTabblesAltH = 9003;

        internal static readonly Color colorOfPleaseWaitTextInQuickDialog = Color.FromRgb((byte)128, (byte)128, (byte)128);
        internal static readonly Color color_tabble_evidenziato = Color.FromArgb((byte)255, (byte)232, (byte)247, (byte)255);

        internal static Misc.smooth_scroll_state g_smooth_scroll_state = Misc.smooth_scroll_state.SssNone;

        /// <summary>
        /// None until the quick dialog has computed its flat list.
        /// </summary>
        internal static FSharpOption<FSharpList<logicalTabbleWithInitData>> quickDialogTabblesForFlatView = null;

        internal static System.Threading.Thread threadWhichListensForFilesMovedWithExplorer = null;
        internal static arrange_mode_quick_dialog arrangeModeQuickOpen = arrange_mode_quick_dialog.Amq_tree;
        internal static arrange_mode_quick_dialog arrangeModeQuickTag = arrange_mode_quick_dialog.Amq_tree;
        internal static readonly FSharpRef<Size> sizeQuickOpen = new FSharpRef<Size>(new Size(600.0, 450.0));

        internal static readonly SolidColorBrush black = new SolidColorBrush(Colors.Black);
        internal static readonly SolidColorBrush blue = new SolidColorBrush(Color.FromRgb((byte)0, (byte)102, (byte)204));
        internal static readonly SolidColorBrush blue2 = new SolidColorBrush(Color.FromRgb((byte)51, (byte)153, (byte)255));
        internal static readonly SolidColorBrush blueLight = new SolidColorBrush(Color.FromRgb((byte)232, (byte)247, (byte)255));
        internal static readonly BrushConverter colorBrushConverter = new BrushConverter();
        internal static readonly BrushConverter themeBrushConverter = new BrushConverter();

        internal static bool disableDbSavingDueToError = false;
        internal static TaggerLibCSharp.wnd_add_or_combine_tabbles wndQuickTag = null;
        internal static System.Windows.Forms.NotifyIcon trayIcon = null;
        internal static bool thereAreTaggingChangesNotYetTransmitted = false;
        internal static FSharpOption<DateTime> lastTimeSentEmailNeverCrash = null;
    }
}
