using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A notice that pops up at the corner of the screen: its picture, title, text, tags and the
    /// actions it offers. kind tells what it is about.
    /// </summary>
    public partial class wnd_popup : Window
    {
        public wnd_popup()
        {
            InitializeComponent();
        }

        /// <summary>What the popup is about.</summary>
        public Tabbles_decl.popupKind kind;
    }
}
