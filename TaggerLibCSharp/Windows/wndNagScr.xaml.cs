using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Reminds the user that his copy is not registered, or that its licence is broken; the title says which.
    /// </summary>
    public partial class wndNagScr : Window
    {
        public wndNagScr()
        {
            InitializeComponent();
        }

        /// <summary>The title the window shows.</summary>
        public string title
        {
            get { return lblTitle.Text; }
            set
            {
                lblTitle.Text = value;
                Title = value;
            }
        }
    }
}
