using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The tabble chooser of the quick dialogs: a text box to type a name, the recent tabbles or
    /// the tree of all tabbles, and the tabbles chosen so far. The logic fills and drives it.
    /// </summary>
    public partial class uc_quick_tabble_selector : UserControl
    {
        public uc_quick_tabble_selector()
        {
            InitializeComponent();
        }
    }
}
