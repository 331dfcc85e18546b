using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Shows the users with their activation keys, as text the supervisor can copy.
    /// </summary>
    public partial class wndSummarizeUsersAndActivationKeys : Window
    {
        public wndSummarizeUsersAndActivationKeys()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
