using System;
using System.Windows;
using Microsoft.FSharp.Core;

namespace Caching
{
    /// <summary>
    /// Process-wide state of MiscAfterDb2: the last check for a new version, the sort of the file
    /// panels, the state of the mouse buttons in the file panels, and the size of the picture
    /// viewer.
    /// </summary>
    internal static class GlobalState
    {
        internal static FSharpOption<DateTime> lastCheckForNewVersion = null;
        internal static MiscAfterDb2.file_sort_mode fileSortMode = MiscAfterDb2.file_sort_mode.Fsm_name;
        internal static MiscAfterDb2.right_mouse_button_state_fp RightMouseButtonStateFp = MiscAfterDb2.right_mouse_button_state_fp.Rmbfp_released;
        internal static MiscAfterDb2.left_mouse_button_state_fp LeftMouseButtonStateFp = MiscAfterDb2.left_mouse_button_state_fp.Lmf_released;
        internal static Size SizePicViewer = new Size(800.0, 600.0);
        internal static WindowState PicViewerWindowState = WindowState.Normal;
    }
}
