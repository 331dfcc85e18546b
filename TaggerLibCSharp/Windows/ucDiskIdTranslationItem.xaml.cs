using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One disk of the imported files: its description, the path prefix the user gives it, and the check of
    /// that prefix.
    /// </summary>
    public partial class ucDiskIdTranslationItem : UserControl
    {
        public ucDiskIdTranslationItem()
        {
            InitializeComponent();
        }

        /// <summary>The id of the disk this entry stands for.</summary>
        public string DiskId;
    }
}
