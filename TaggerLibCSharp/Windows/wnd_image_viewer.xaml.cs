using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Shows the picture of a file in full, for the file item ifi of the file panel.
    /// </summary>
    public partial class wnd_image_viewer : Window
    {
        public wnd_image_viewer()
        {
            InitializeComponent();
        }

        /// <summary>The file item whose picture is shown.</summary>
        public i_file_item ifi;
    }
}
