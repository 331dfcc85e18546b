using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The groups of users that the supervisor manages: he creates, edits and deletes them, and sees the tags
    /// shared in each.
    /// </summary>
    public partial class wndManageUserGroups : Window
    {
        public wndManageUserGroups()
        {
            InitializeComponent();
        }
    }
}
