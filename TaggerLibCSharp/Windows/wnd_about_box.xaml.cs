/*
 * Builds the about window from its markup in the constructor, and closes the window when
 * Close_Click handles a routed event.
 */
using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The program's version and registration.
    /// </summary>
    public partial class wnd_about_box : Window
    {
        public wnd_about_box()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
