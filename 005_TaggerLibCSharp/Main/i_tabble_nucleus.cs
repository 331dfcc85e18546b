using System.Windows;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The nucleus of a tabble: the coloured shape (round, folder or disk) that carries its icon.
    /// ucTabbleSide.itn and TabbleControl.tcNucleus hand it out.
    /// </summary>
    public interface i_tabble_nucleus
    {
        FrameworkElement itnFwel { get; }
        Color itnColor { get; set; }
        TileBrush itnBrushIcon { get; set; }
        bool itnSelected { get; set; }
        bool itnHandVisible { get; set; }
    }
}
