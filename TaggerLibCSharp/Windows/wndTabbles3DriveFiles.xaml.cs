using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Lists the imported files of a disk: their names and paths.
    /// </summary>
    public partial class wndTabbles3DriveFiles : Window
    {
        /// <summary>
        /// files holds one object a file, with the properties nomeFile and path.
        /// </summary>
        public wndTabbles3DriveFiles(string diskId, IEnumerable<object> files)
        {
            InitializeComponent();
            Title = diskId;
            lvFiles.ItemsSource = files.ToList();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
