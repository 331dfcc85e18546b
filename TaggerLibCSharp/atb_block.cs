using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TaggerLibCSharp
{
    /// <summary>
    /// One block of a file panel's bar of open tags: the tag, its plus and minus marks, and the arrow
    /// that leads to the next block. The marks' pictures are missing, so they are blank placeholders.
    /// </summary>
    public class atb_block : StackPanel
    {
        public readonly StackPanel sp = new StackPanel { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center };
        public readonly Image img_minus = new Image { Width = 12, Height = 12, VerticalAlignment = VerticalAlignment.Center };
        public readonly Image img_plus = new Image { Width = 12, Height = 12, VerticalAlignment = VerticalAlignment.Center };
        public readonly Path pathRightArrow = new Path
        {
            Data = Geometry.Parse("M 0,0 L 6,5 L 0,10 Z"),
            Fill = Brushes.Gray,
            Margin = new Thickness(4, 0, 4, 0),
            VerticalAlignment = VerticalAlignment.Center
        };

        public atb_block()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(sp);
            Children.Add(img_minus);
            Children.Add(img_plus);
            Children.Add(pathRightArrow);
        }
    }
}
