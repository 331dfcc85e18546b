// Stands in for Xceed.Wpf.Toolkit.WatermarkTextBox (Extended WPF Toolkit), which no registry serves:
// a TextBox that shows its Watermark, greyed, while it holds no text.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit;

public class WatermarkTextBox : TextBox
{
    public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
        "Watermark", typeof(object), typeof(WatermarkTextBox),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, (d, e) => ((WatermarkTextBox)d).adorner?.InvalidateVisual()));

    private WatermarkAdorner adorner;

    public WatermarkTextBox()
    {
        Loaded += (s, e) =>
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null && adorner == null)
            {
                adorner = new WatermarkAdorner(this);
                layer.Add(adorner);
            }
        };
    }

    public object Watermark
    {
        get { return GetValue(WatermarkProperty); }
        set { SetValue(WatermarkProperty, value); }
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);
        adorner?.InvalidateVisual();
    }

    private sealed class WatermarkAdorner : Adorner
    {
        private readonly WatermarkTextBox box;

        internal WatermarkAdorner(WatermarkTextBox box) : base(box)
        {
            this.box = box;
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (box.Watermark == null || !string.IsNullOrEmpty(box.Text))
                return;
            FormattedText text = new FormattedText(box.Watermark.ToString(), CultureInfo.CurrentUICulture, box.FlowDirection,
                new Typeface(box.FontFamily, box.FontStyle, box.FontWeight, box.FontStretch), box.FontSize, Brushes.Gray,
                VisualTreeHelper.GetDpi(box).PixelsPerDip);
            double left = box.BorderThickness.Left + box.Padding.Left + 2;
            dc.DrawText(text, new Point(left, (box.ActualHeight - text.Height) / 2));
        }
    }
}
