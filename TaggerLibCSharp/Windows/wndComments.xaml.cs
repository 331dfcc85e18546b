using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The comments of a file, in a window of their own.
    /// </summary>
    public partial class wndComments : Window
    {
        public wndComments()
        {
            InitializeComponent();
        }
    }
}
