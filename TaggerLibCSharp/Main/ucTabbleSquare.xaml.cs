using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Small coloured square that stands for a file-type tabble.
    /// </summary>
    public partial class ucTabbleSquare : UserControl
    {
        public ucTabbleSquare()
        {
            InitializeComponent();
        }
    }
}
