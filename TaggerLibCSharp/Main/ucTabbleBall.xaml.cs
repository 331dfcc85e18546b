using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Small coloured ball that stands for a tag, with an optional number on it.
    /// </summary>
    public partial class ucTabbleBall : UserControl
    {
        public ucTabbleBall()
        {
            InitializeComponent();
        }
    }
}
