using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The dialog where the user creates tags named after folders, with their colour and their parent tags.
    /// </summary>
    public partial class wndAutoCreateTags : Window
    {
        public wndAutoCreateTags()
        {
            InitializeComponent();
        }
    }
}
