using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The user's colours for tags: he creates, edits and deletes them.
    /// </summary>
    public partial class wnd_manage_colors : Window
    {
        public wnd_manage_colors()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
