using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Picks a colour with three sliders, red, green and blue, beside a swatch of the colour.
    /// </summary>
    public partial class ucColorPicker : UserControl
    {
        public ucColorPicker()
        {
            InitializeComponent();
        }

        public Color SelectedColor
        {
            get { return Color.FromRgb((byte)sldR.Value, (byte)sldG.Value, (byte)sldB.Value); }
            set
            {
                sldR.Value = value.R;
                sldG.Value = value.G;
                sldB.Value = value.B;
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The sliders are created one after the other, so the first changes come before the
            // swatch and the later sliders exist.
            if (rectPreview != null && sldG != null && sldB != null)
            {
                rectPreview.Fill = new SolidColorBrush(SelectedColor);
            }
        }
    }
}
