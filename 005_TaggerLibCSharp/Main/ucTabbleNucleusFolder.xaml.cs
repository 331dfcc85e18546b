using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Folder-shaped nucleus, for tabbles that stand for a folder.
    /// </summary>
    public partial class ucTabbleNucleusFolder : UserControl, i_tabble_nucleus
    {
        private Color color;

        public ucTabbleNucleusFolder()
        {
            InitializeComponent();
        }

        public FrameworkElement itnFwel => this;

        public Color itnColor
        {
            get => color;
            set { color = value; pathFolder.Fill = new SolidColorBrush(value); }
        }

        public TileBrush itnBrushIcon
        {
            get => rectIcon.Fill as TileBrush;
            set => rectIcon.Fill = value;
        }

        public bool itnSelected
        {
            get => pathFolder.Stroke != null;
            set => pathFolder.Stroke = value ? Brushes.Orange : null;
        }

        public bool itnHandVisible
        {
            get => imgHand.Visibility == Visibility.Visible;
            set => imgHand.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
