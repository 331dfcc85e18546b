using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user writes a rule that tags files automatically: which folder it watches,
    /// which file names, types, contents and dates it matches, and which tags it applies.
    /// </summary>
    public partial class wndEditRule : Window
    {
        public wndEditRule()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
