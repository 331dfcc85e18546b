using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user gives a file, or a bookmark, a new name.
    /// </summary>
    public partial class wnd_rename_file : Window
    {
        public wnd_rename_file()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
