using System.Windows;
using System.Windows.Media;

namespace Caching
{
    /// <summary>
    /// Program-wide values behind mainSplit1's g-properties: the sizes the user last gave the
    /// quick-link and quick-add-bookmark windows (0 x 0 until then, so the windows keep their own
    /// size), whether the text beside the tabbles shows, and the brush of a drag over the
    /// address bar (set at start-up).
    /// </summary>
    internal static class AppGlobals
    {
        internal static Size gSizeQuickLink = new Size();
        internal static Size gSizeQuickAddBookmark = new Size();
        internal static bool gTextWithTabblesVisible = true;
        internal static Brush gLgbDragEnter = null;
    }
}
