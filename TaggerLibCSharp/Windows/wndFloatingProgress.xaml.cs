using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A small window that floats over the others while folders are being tagged in the background.
    /// </summary>
    public partial class wndFloatingProgress : Window
    {
        public wndFloatingProgress()
        {
            InitializeComponent();
        }
    }
}
