using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Tells the user that his licence does not cover this version of the program.
    /// </summary>
    public partial class wndLicenseTooOldForThisVersionOfTabbles : Window
    {
        public wndLicenseTooOldForThisVersionOfTabbles()
        {
            InitializeComponent();
        }
    }
}
