using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The nucleus of a tabble: the coloured shape (round, folder or disk) that carries its icon.
    /// ucTabbleSide.itn and TabbleControl.tcNucleus hand it out.
    /// </summary>
    public interface i_tabble_nucleus
    {
        FrameworkElement itnFwel { get; }
        Color itnColor { get; set; }
        TileBrush itnBrushIcon { get; set; }
        bool itnSelected { get; set; }
        bool itnHandVisible { get; set; }
    }

    /// <summary>
    /// A nucleus drawn by one shape that takes the colour (and, selected, an orange border), a shape
    /// that shows the icon and the hand that marks a shared tabble. Each nucleus hands its parts over
    /// after InitializeComponent.
    /// </summary>
    public class ucTabbleNucleusBase : UserControl, i_tabble_nucleus
    {
        private Color color;
        private Shape shape;
        private Shape icon;
        private UIElement hand;

        protected void nucleusParts(Shape shape, Shape icon, UIElement hand)
        {
            this.shape = shape;
            this.icon = icon;
            this.hand = hand;
        }

        public FrameworkElement itnFwel => this;

        public Color itnColor
        {
            get => color;
            set { color = value; shape.Fill = new SolidColorBrush(value); }
        }

        public TileBrush itnBrushIcon
        {
            get => icon.Fill as TileBrush;
            set => icon.Fill = value;
        }

        public virtual bool itnSelected
        {
            get => shape.Stroke != null;
            set => shape.Stroke = value ? Brushes.Orange : null;
        }

        public bool itnHandVisible
        {
            get => hand.Visibility == Visibility.Visible;
            set => hand.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
