using System.Windows;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The reminder window shown to users without a licence; the logic decides when it may close.
    /// </summary>
    public partial class NagScreenWindow : Window
    {
        public NagScreenWindow()
        {
            InitializeComponent();
        }
    }
}
