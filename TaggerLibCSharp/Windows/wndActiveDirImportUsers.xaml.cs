using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The list of the Active Directory users, one ucCheckListItem each, from which the supervisor checks
    /// those to import.
    /// </summary>
    public partial class wndActiveDirImportUsers : Window
    {
        public wndActiveDirImportUsers()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
