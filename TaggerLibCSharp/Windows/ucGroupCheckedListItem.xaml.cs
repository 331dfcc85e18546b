using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One group in the sharing list of a tag: whether the group may read it and whether it may change it.
    /// </summary>
    public partial class ucGroupCheckedListItem : UserControl
    {
        public ucGroupCheckedListItem()
        {
            InitializeComponent();
        }

        /// <summary>The id of the group this entry stands for.</summary>
        public int groupId;

        /// <summary>Whether the user administers this group.</summary>
        public bool admin;

        /// <summary>The group's name, as the entry shows it.</summary>
        public string name
        {
            get { return lblName.Text; }
            set { lblName.Text = value; }
        }
    }
}
