using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TaggerLibCSharp
{
    /// <summary>
    /// An entry of a list of colours: a swatch with the colour's name, standing for colour cat.
    /// </summary>
    public class cat_combo_item_color : StackPanel
    {
        public int cat;
        public readonly Rectangle rect = new Rectangle { Width = 16, Height = 16, Margin = new Thickness(2) };
        public readonly TextBlock lbl = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };

        public cat_combo_item_color()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(rect);
            Children.Add(lbl);
        }
    }

    /// <summary>
    /// An entry of a list of colours where "no colour" can be chosen too.
    /// </summary>
    public class cat_combo_item_color_option : StackPanel
    {
        public Tabbles_decl.categOptWithData cat;
        public readonly Rectangle rect = new Rectangle { Width = 16, Height = 16, Margin = new Thickness(2) };
        public readonly TextBlock lbl = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };

        public cat_combo_item_color_option()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(rect);
            Children.Add(lbl);
        }
    }
}
