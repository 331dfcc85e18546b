/*
 * Wraps one tabble as a tree or list line that the selection logic can handle through
 * ISelectableTabble. The constructor stores the key, name, target canvas, parent and element data,
 * and shows the name in tbl. Selection lives only in border_item's border brush, so istIsSelected
 * reports whatever brush was last set there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A tabble as a line of a tree or list: its icon (put in border_icon by the logic) and its name.
    /// </summary>
    public partial class ucTabbleTree : UserControl, ISelectableTabble
    {
        public readonly string m_ak_str;
        public readonly Tabbles_decl.phTabble m_ak;
        public readonly Tabbles_decl.initTabbleElementData mInitTabbleElementData;

        public ucTabbleTree(string name, Tabbles_decl.phTabble ak, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.initTabbleElementData dat)
        {
            InitializeComponent();
            m_ak_str = name;
            m_ak = ak;
            ist_wctpti = wctpti;
            istParent = labParent;
            mInitTabbleElementData = dat;
            tbl.Text = name;
        }

        public Tabbles_decl.phTabble ist_ak => m_ak;
        public Tabbles_decl.initTabbleElementData ist_dat => mInitTabbleElementData;
        public UIElement ist_uiel => this;
        public UIElement ist_uiel_for_detecting_right_mouse_click => border_item;
        public Tabbles_decl.what_canvas_to_put_tabble_into ist_wctpti { get; set; }
        public Tabbles_decl.labParentsForMoving istParent { get; }

        public bool istIsSelected
        {
            // This is a reference comparison with the shared Brushes.Orange instance, so any other
            // brush reads as not selected, even an orange one.
            get => border_item.BorderBrush == Brushes.Orange;
            set => border_item.BorderBrush = value ? Brushes.Orange : null;
        }
    }
}
