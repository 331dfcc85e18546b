using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Shows the paths that the imported files of a disk get from the prefix the user gave, and checks whether
    /// they exist.
    /// </summary>
    public partial class wndFilesWithGivenDiskId : Window
    {
        public wndFilesWithGivenDiskId()
        {
            InitializeComponent();
        }
    }
}
