using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Activation by hand, for a computer that cannot reach the activation server: the user sends the request
    /// code and pastes the response he gets back.
    /// </summary>
    public partial class wndActivationManual : Window
    {
        public wndActivationManual()
        {
            InitializeComponent();
        }
    }
}
