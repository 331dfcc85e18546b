using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One folder of a sync group: its icon, path and computer, and the link that removes it.
    /// </summary>
    public partial class ucFolderInSyncGroup : UserControl
    {
        public ucFolderInSyncGroup()
        {
            InitializeComponent();
        }
    }
}
