using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where a supervisor picks tags to create for, or delete from, the users under him.
    /// </summary>
    public partial class wndCreateOrDeleteTabblesForOtherUsers : Window, windowWithTabbleSelector
    {
        public wndCreateOrDeleteTabblesForOtherUsers()
        {
            InitializeComponent();
        }

        uc_quick_tabble_selector windowWithTabbleSelector.ts
        {
            get { return ts; }
        }
    }
}
