using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A small note that follows the mouse while the user drags, telling what the drop will do.
    /// </summary>
    public partial class wnd_drag_explan : Window
    {
        public wnd_drag_explan()
        {
            InitializeComponent();
        }

        /// <summary>The text of the note.</summary>
        public string text1
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }
    }
}
