using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A tag's name as a file item or a tag dialog shows it, which the user can click, select and
    /// drop onto.
    /// </summary>
    public class tabble_text_for_file_item : ContentControl, ISelectableTabble
    {
        public readonly Border border_click = new Border { CornerRadius = new CornerRadius(3), Background = Brushes.Transparent };
        public readonly Grid gr = new Grid();
        public readonly TextBlock lbl = new TextBlock { Margin = new Thickness(3, 1, 3, 1), VerticalAlignment = VerticalAlignment.Center };
        public bool m_selected;

        public tabble_text_for_file_item(Tabbles_decl.phTabble ak, bool selected, Tabbles_decl.what_canvas_to_put_tabble_into wctpti,
            Color color, Tabbles_decl.labParentsForMoving parent, Tabbles_decl.initTabbleElementData dat)
        {
            ist_ak = ak;
            m_selected = selected;
            istIsSelected = selected;
            ist_wctpti = wctpti;
            istParent = parent;
            ist_dat = dat;
            lbl.Foreground = new SolidColorBrush(color);
            // Column 0 is left for the tag's ball, which the caller adds to gr.
            gr.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            gr.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(lbl, 1);
            gr.Children.Add(lbl);
            border_click.Child = gr;
            Content = border_click;
            AllowDrop = true;
        }

        public Tabbles_decl.phTabble ist_ak { get; }

        public Tabbles_decl.what_canvas_to_put_tabble_into ist_wctpti { get; set; }

        public Tabbles_decl.initTabbleElementData ist_dat { get; }

        public Tabbles_decl.labParentsForMoving istParent { get; }

        public UIElement ist_uiel => this;

        public UIElement ist_uiel_for_detecting_right_mouse_click => border_click;

        private bool isSelected;

        /// <summary>
        /// Whether the tag shows as selected; setting it also takes away the tint the pointer gave it.
        /// </summary>
        public bool istIsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                border_click.Background = value ? Brushes.LightSteelBlue : Brushes.Transparent;
            }
        }
    }
}
