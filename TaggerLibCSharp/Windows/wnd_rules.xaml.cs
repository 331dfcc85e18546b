using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The list of the user's rules: the user searches them, and picks one to edit or delete.
    /// </summary>
    public partial class wnd_rules : Window
    {
        public wnd_rules()
        {
            InitializeComponent();
        }
    }
}
