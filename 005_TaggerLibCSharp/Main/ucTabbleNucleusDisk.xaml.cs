using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Disk-shaped nucleus, for tabbles that stand for a drive.
    /// </summary>
    public partial class ucTabbleNucleusDisk : UserControl, i_tabble_nucleus
    {
        private Color color;

        public ucTabbleNucleusDisk()
        {
            InitializeComponent();
        }

        public FrameworkElement itnFwel => this;

        public Color itnColor
        {
            get => color;
            set { color = value; rectDisk.Fill = new SolidColorBrush(value); }
        }

        public TileBrush itnBrushIcon
        {
            get => rectIcon.Fill as TileBrush;
            set => rectIcon.Fill = value;
        }

        public bool itnSelected
        {
            get => rectDisk.Stroke != null;
            set => rectDisk.Stroke = value ? Brushes.Orange : null;
        }

        public bool itnHandVisible
        {
            get => imgHand.Visibility == Visibility.Visible;
            set => imgHand.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
