using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Shows the progress of a long operation, with the button that cancels it.
    /// </summary>
    public partial class wnd_progress : Window
    {
        public wnd_progress()
        {
            InitializeComponent();
        }
    }
}
