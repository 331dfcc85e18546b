using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user picks the tags that a rule applies.
    /// </summary>
    public partial class wndPickTagsForRule : Window, windowWithTabbleSelector
    {
        public wndPickTagsForRule()
        {
            InitializeComponent();
        }

        uc_quick_tabble_selector windowWithTabbleSelector.ts
        {
            get { return ts; }
        }
    }
}
