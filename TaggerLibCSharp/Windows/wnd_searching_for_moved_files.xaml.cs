using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Tells the user that the program is looking for the files that were moved, while it does.
    /// </summary>
    public partial class wnd_searching_for_moved_files : Window
    {
        public wnd_searching_for_moved_files()
        {
            InitializeComponent();
        }
    }
}
