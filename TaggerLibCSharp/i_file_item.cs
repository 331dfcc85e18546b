using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.FSharp.Core;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The state a file item shows: where the file stands, and how the user is handling it.
    /// </summary>
    public enum ifi_st
    {
        ifi_st_none,
        highlighted,
        selected,
        ifi_st_selected_end,
        ifi_st_tagging,
        ifi_st_tagged,
        ifi_st_db_only,
        ifi_st_absent
    }

    /// <summary>
    /// One file, folder, web link or mail as the file panel shows it.
    /// </summary>
    public interface i_file_item
    {
        Tabbles_decl.ctInDbFormat ifi_ct { get; }

        /// <summary>The element that the panel lays out for this item.</summary>
        FrameworkElement ifi_fwel { get; }

        ifi_st ifi_state { get; set; }

        bool ifi_highlighted { get; set; }

        ImageSource icon { get; set; }

        Image ifi_file_icon { get; }

        TextBlock ifiLblFileName { get; }

        TextBlock ifiLblFilePath { get; }

        TextBlock ifiLblFilePathTitle { get; }

        TextBlock ifiLblTabblesTitle { get; }

        FSharpOption<ucTabbleBall> ifiTabbleBall { get; }

        FSharpOption<Image> ifi_img_enlarge { get; }

        FSharpOption<UIElement> ifi_elemento_mouseover_enlarge { get; }

        popup_file_info ifi_popup_file_info { get; }
    }

    /// <summary>
    /// The box of details that a file item shows on demand.
    /// </summary>
    public class popup_file_info : StackPanel
    {
        public readonly TextBlock lblSize = new TextBlock();
        public readonly TextBlock lblDateModified = new TextBlock();
        public readonly TextBlock lblComputer = new TextBlock();

        public popup_file_info()
        {
            Children.Add(lblSize);
            Children.Add(lblDateModified);
            Children.Add(lblComputer);
        }
    }
}
