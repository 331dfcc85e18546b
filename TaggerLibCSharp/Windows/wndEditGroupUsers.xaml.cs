using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The users of a group, one ucGroupUser each, where the supervisor sets who is member and who is
    /// administrator.
    /// </summary>
    public partial class wndEditGroupUsers : Window
    {
        public wndEditGroupUsers()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
