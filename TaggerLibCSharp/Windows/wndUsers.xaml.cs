using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The supervisor's dialog of the users: the list of users, and for the selected ones their e-mail,
    /// password, activation key, rights and groups.
    /// </summary>
    public partial class wndUsers : Window
    {
        public wndUsers()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
