using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The first steps with the program: how to create tags and tag files.
    /// </summary>
    public partial class wndWizard2 : Window
    {
        public wndWizard2()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
