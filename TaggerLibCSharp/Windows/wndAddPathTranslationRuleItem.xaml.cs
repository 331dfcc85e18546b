using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the supervisor adds a folder, on a computer, to a sync group.
    /// </summary>
    public partial class wndAddPathTranslationRuleItem : Window
    {
        public wndAddPathTranslationRuleItem()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
