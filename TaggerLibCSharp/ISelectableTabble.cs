using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A tag shown on screen that the user can select, drag or right-click: a tag control, or a
    /// tag's label under a file.
    /// </summary>
    public interface ISelectableTabble
    {
        Tabbles_decl.phTabble ist_ak { get; }

        Tabbles_decl.what_canvas_to_put_tabble_into ist_wctpti { get; set; }

        Tabbles_decl.initTabbleElementData ist_dat { get; }

        Tabbles_decl.labParentsForMoving istParent { get; }

        /// <summary>The element that stands for the tag on screen.</summary>
        UIElement ist_uiel { get; }

        /// <summary>The part of the tag over which a right click opens its menu.</summary>
        UIElement ist_uiel_for_detecting_right_mouse_click { get; }

        bool istIsSelected { get; set; }
    }
}
