using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user enters the serial number of his licence.
    /// </summary>
    public partial class wnd_register : Window
    {
        public wnd_register()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
