using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The quick dialog where the user tags or untags the selected files: the tags they already have, and
    /// the tag selector for more.
    /// </summary>
    public partial class wnd_add_or_combine_tabbles : Window
    {
        public wnd_add_or_combine_tabbles()
        {
            InitializeComponent();
        }
    }
}
