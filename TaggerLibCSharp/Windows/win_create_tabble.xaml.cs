using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user creates a tag: a normal tag with its colour, a tag for a folder, or a tag
    /// for a file type.
    /// </summary>
    public partial class win_create_tabble : Window
    {
        public win_create_tabble()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The create buttons of the tag and folder tabs confirm the dialog; the caller reads the tab
        /// that is selected and its fields.
        /// </summary>
        private void Create_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
