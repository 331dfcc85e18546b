using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where a supervisor gives activation keys to many users at once, one key a line.
    /// </summary>
    public partial class wndActivateUsersBatch : Window
    {
        public wndActivateUsersBatch()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
