using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the supervisor changes, in the database, the computer that files are on, or removes
    /// the files under a path.
    /// </summary>
    public partial class wnd_move_file_in_db : Window
    {
        public wnd_move_file_in_db()
        {
            InitializeComponent();
        }
    }
}
