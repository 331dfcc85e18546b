using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The groups of folders kept in sync: the supervisor creates, deletes and resyncs groups, and adds folders
    /// to them.
    /// </summary>
    public partial class wndManageSyncGroups : Window
    {
        public wndManageSyncGroups()
        {
            InitializeComponent();
        }
    }
}
