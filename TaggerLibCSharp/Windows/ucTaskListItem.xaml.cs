using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One task of the task list: what it does and its progress.
    /// </summary>
    public partial class ucTaskListItem : UserControl
    {
        public ucTaskListItem()
        {
            InitializeComponent();
        }

        /// <summary>The task this entry stands for.</summary>
        public Tabbles_decl.task Task;

        /// <summary>What the task does, as the entry shows it.</summary>
        public string Text
        {
            get { return lbl.Text; }
            set { lbl.Text = value; }
        }
    }
}
