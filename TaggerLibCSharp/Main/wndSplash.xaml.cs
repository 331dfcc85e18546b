using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The splash screen shown while the program starts; txt tells which step is running.
    /// </summary>
    public partial class wndSplash : Window
    {
        public wndSplash()
        {
            InitializeComponent();
        }
    }
}
