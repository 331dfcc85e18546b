using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The files that rules have just tagged, one ucRuleListItem each, from which the user may undo or
    /// locate them.
    /// </summary>
    public partial class wndAppliedRules : Window
    {
        public wndAppliedRules()
        {
            InitializeComponent();
        }
    }
}
