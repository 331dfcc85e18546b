using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user saves a web address as a bookmark: its name, its address and the tags to
    /// give it, picked in the tag selector.
    /// </summary>
    public partial class wnd_create_bookmark : Window
    {
        public wnd_create_bookmark()
        {
            InitializeComponent();
        }
    }
}
