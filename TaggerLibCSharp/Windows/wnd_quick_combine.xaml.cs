using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The quick dialog where the user types the names of tags to open them together.
    /// </summary>
    public partial class wnd_quick_combine : Window
    {
        public wnd_quick_combine()
        {
            InitializeComponent();
        }
    }
}
