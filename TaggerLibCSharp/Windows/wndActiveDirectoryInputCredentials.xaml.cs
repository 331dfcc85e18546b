using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the supervisor enters the domain and credentials used to read Active Directory.
    /// </summary>
    public partial class wndActiveDirectoryInputCredentials : Window
    {
        public wndActiveDirectoryInputCredentials()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
