using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where a supervisor enters the e-mail and password of a new user.
    /// </summary>
    public partial class wndCreateUserForSupervisor : Window
    {
        public wndCreateUserForSupervisor()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
