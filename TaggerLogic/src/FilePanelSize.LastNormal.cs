using System.Windows;

namespace App
{
    /// <summary>
    /// The size the user last gave a file panel in its normal state (0 x 0 until then, so the
    /// first panel keeps the size of its markup); the next panels open with it.
    /// </summary>
    internal static class FilePanelSize
    {
        internal static Size LastNormal = new Size();
    }
}
