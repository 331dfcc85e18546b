using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One user of a group: whether he is a member and whether he administers the group.
    /// </summary>
    public partial class ucGroupUser : UserControl
    {
        public ucGroupUser()
        {
            InitializeComponent();
        }

        /// <summary>The id of the user this entry stands for.</summary>
        public int idUser;
    }
}
