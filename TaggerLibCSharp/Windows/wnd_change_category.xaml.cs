using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user changes the colour of tags and the groups they are shared with.
    /// </summary>
    public partial class wnd_change_category : Window
    {
        public wnd_change_category()
        {
            InitializeComponent();
        }
    }
}
