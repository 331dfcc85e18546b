using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The box where the user types what to search for in all his files.
    /// </summary>
    public partial class wndGlobalSearch : Window
    {
        public wndGlobalSearch()
        {
            InitializeComponent();
        }
    }
}
