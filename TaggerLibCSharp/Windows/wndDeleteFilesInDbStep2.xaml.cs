using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Lists the files that a change in the database will touch, and lets the user apply it.
    /// </summary>
    public partial class wndDeleteFilesInDbStep2 : Window
    {
        public wndDeleteFilesInDbStep2()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
