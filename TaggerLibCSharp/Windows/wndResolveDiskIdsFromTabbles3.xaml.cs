using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Asks, for each disk that the imported files were on, the path prefix where the disk stands now; one
    /// ucDiskIdTranslationItem a disk.
    /// </summary>
    public partial class wndResolveDiskIdsFromTabbles3 : Window
    {
        public wndResolveDiskIdsFromTabbles3()
        {
            InitializeComponent();
        }
    }
}
