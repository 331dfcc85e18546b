using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A colour's name and shade, as the user edits them, with the button that confirms them.
    /// </summary>
    public partial class category_config : UserControl
    {
        public category_config()
        {
            InitializeComponent();
        }
    }
}
