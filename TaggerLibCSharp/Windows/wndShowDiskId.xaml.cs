using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Shows where a file is recorded: its computer, organization and path.
    /// </summary>
    public partial class wndShowDiskId : Window
    {
        public wndShowDiskId()
        {
            InitializeComponent();
        }
    }
}
