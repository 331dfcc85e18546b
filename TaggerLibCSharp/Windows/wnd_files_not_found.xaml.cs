using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The files that the database holds but the disk no longer has: the user keeps them, removes them from
    /// the database, or tells where they went.
    /// </summary>
    public partial class wnd_files_not_found : Window
    {
        public wnd_files_not_found()
        {
            InitializeComponent();
        }

        /// <summary>The button of the search for the moved files, under its other name.</summary>
        public Button button_specify_location
        {
            get { return btn_specify_location; }
        }
    }
}
