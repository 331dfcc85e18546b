using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A window that is never shown, whose handle the program uses to receive messages from Windows.
    /// </summary>
    public partial class wndInvisibleForHwnd : Window
    {
        public wndInvisibleForHwnd()
        {
            InitializeComponent();
        }
    }
}
