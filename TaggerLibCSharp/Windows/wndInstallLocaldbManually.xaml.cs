using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Tells the user how to install the database engine by hand, when the program could not.
    /// </summary>
    public partial class wndInstallLocaldbManually : Window
    {
        public wndInstallLocaldbManually()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
