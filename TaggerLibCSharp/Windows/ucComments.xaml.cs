using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The comments of a file: the file's name and icon, its comments, and the box where the user adds one.
    /// </summary>
    public partial class ucComments : UserControl
    {
        public ucComments()
        {
            InitializeComponent();
        }
    }
}
