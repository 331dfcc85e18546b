using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The tasks that run in the background, one ucTaskListItem each.
    /// </summary>
    public partial class wndTasks : Window
    {
        public wndTasks()
        {
            InitializeComponent();
        }
    }
}
