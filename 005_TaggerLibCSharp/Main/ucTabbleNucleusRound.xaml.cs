using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Round nucleus of a tag: a coloured disc with the tag's icon and short text.
    /// </summary>
    public partial class ucTabbleNucleusRound : UserControl, i_tabble_nucleus
    {
        private Color color;

        public ucTabbleNucleusRound()
        {
            InitializeComponent();
        }

        public FrameworkElement itnFwel => this;

        public Color itnColor
        {
            get => color;
            set { color = value; ellColor.Fill = new SolidColorBrush(value); }
        }

        public TileBrush itnBrushIcon
        {
            get => ellIcon.Fill as TileBrush;
            set => ellIcon.Fill = value;
        }

        public bool itnSelected
        {
            get => ellSelection.Visibility == Visibility.Visible;
            set => ellSelection.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool itnHandVisible
        {
            get => imgHand.Visibility == Visibility.Visible;
            set => imgHand.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Scales the whole nucleus, layout size included.</summary>
        public ScaleTransform itnLayoutTransformScaleWholeNucleus => scaleWholeNucleus;
    }
}
