using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user chooses the language of the program.
    /// </summary>
    public partial class wnd_set_language : Window
    {
        public wnd_set_language()
        {
            InitializeComponent();
        }
    }
}
