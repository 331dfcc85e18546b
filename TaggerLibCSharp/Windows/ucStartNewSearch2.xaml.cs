using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The note over the file panel that invites the user to start a new search; a click on it starts one.
    /// </summary>
    public partial class ucStartNewSearch2 : UserControl
    {
        public ucStartNewSearch2()
        {
            InitializeComponent();
        }
    }
}
