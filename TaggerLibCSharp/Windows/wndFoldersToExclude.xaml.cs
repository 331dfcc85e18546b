using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The window of the folders excluded from automatic tagging: Add picks one more.
    /// </summary>
    public partial class wndFoldersToExclude : Window
    {
        public wndFoldersToExclude()
        {
            InitializeComponent();
        }
    }
}
