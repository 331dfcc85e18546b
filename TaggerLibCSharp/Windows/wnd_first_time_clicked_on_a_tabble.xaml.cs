using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Explains, the first time the user clicks a tag, what the click does.
    /// </summary>
    public partial class wnd_first_time_clicked_on_a_tabble : Window
    {
        public wnd_first_time_clicked_on_a_tabble()
        {
            InitializeComponent();
        }
    }
}
