using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Tells the user that the program met an error, with the text of the report that is sent.
    /// </summary>
    public partial class wnd_crash : Window
    {
        public wnd_crash()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
