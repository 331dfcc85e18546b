using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user creates or edits a colour.
    /// </summary>
    public partial class wnd_category_edit : Window
    {
        public wnd_category_edit()
        {
            InitializeComponent();
        }
    }
}
