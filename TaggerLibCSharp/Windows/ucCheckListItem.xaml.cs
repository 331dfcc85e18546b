using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One entry of a checked list: a check box and its text. The caller keeps its data in Tag.
    /// </summary>
    public partial class ucCheckListItem : UserControl
    {
        public ucCheckListItem()
        {
            InitializeComponent();
        }
    }
}
