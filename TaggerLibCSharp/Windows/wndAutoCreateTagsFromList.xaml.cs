using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user creates many tags at once from a list of names, one a line, with their
    /// colour and their parent tags.
    /// </summary>
    public partial class wndAutoCreateTagsFromList : Window
    {
        public wndAutoCreateTagsFromList()
        {
            InitializeComponent();
        }
    }
}
