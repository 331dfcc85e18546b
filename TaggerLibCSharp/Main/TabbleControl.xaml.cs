using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A tabble as it stands on a canvas, in the address bar or beside a file: its nucleus with
    /// the name beside it. What the logic sets on it (colour, icon, short text, selection) shows at once.
    /// </summary>
    public partial class TabbleControl : UserControl, ISelectableTabble
    {
        /// <summary>
        /// Owns the nucleus. tcNucleus and tcLblText reach it through here, so it must exist before
        /// they are used.
        /// </summary>
        private readonly ucTabbleSide side;
        private Color color;
        private TileBrush nucl;
        private string textShort;
        private SolidColorBrush shortTextFgBrush;

        public Tabbles_decl.phTabble ak;
        public Tabbles_decl.labParentsForMoving tcLabParent;
        public readonly Tabbles_decl.initTabbleElementData tcInitTabbleElementData;
        public readonly ScaleTransform tcNucleusRenderTransformScale = new ScaleTransform();

        public TabbleControl(i_tabble_nucleus nucleus, Tabbles_decl.phTabble ak, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.initTabbleElementData dat)
        {
            InitializeComponent();
            this.ak = ak;
            ist_wctpti = wctpti;
            tcLabParent = labParent;
            tcInitTabbleElementData = dat;
            side = new ucTabbleSide(nucleus);
            // Scales about the centre, so tcNucleusRenderTransformScale grows the nucleus in place
            // rather than from its corner.
            nucleus.itnFwel.RenderTransformOrigin = new Point(0.5, 0.5);
            nucleus.itnFwel.RenderTransform = tcNucleusRenderTransformScale;
            borderSide.Child = side;
        }

        public i_tabble_nucleus tcNucleus => side.itn;
        public TextBlock tcLblText => side.lblText;
        public FrameworkElement tc_fwel => side;
        public ISelectableTabble tc_ist => this;
        public UIElement uiel => this;
        public UIElement tc_broadest_element_for_detecting_drag_and_double_click => this;

        public Color tcColor
        {
            get => color;
            // Kept here and pushed to the nucleus, which fills its shape with a new brush.
            set { color = value; tcNucleus.itnColor = value; }
        }

        public TileBrush tcNucl
        {
            get => nucl;
            set { nucl = value; tcNucleus.itnBrushIcon = value; }
        }

        /// <summary>The short text inside a round nucleus.</summary>
        public string tcTextShort
        {
            get => textShort;
            set
            {
                textShort = value;
                // Only a round nucleus shows the short text; other nuclei keep the value but show
                // nothing.
                if (tcNucleus is ucTabbleNucleusRound round)
                    round.txtShortText.Text = value;
            }
        }

        public SolidColorBrush tcShortTextFgBrush
        {
            get => shortTextFgBrush;
            set
            {
                shortTextFgBrush = value;
                // As with tcTextShort, only a round nucleus shows this brush.
                if (tcNucleus is ucTabbleNucleusRound round)
                    round.txtShortText.Foreground = value;
            }
        }

        public void tcSetSingleColumnLayout(bool singleColumn)
        {
            side.SetSingleColumnLayout(singleColumn);
        }

        public Tabbles_decl.phTabble ist_ak => ak;
        public Tabbles_decl.initTabbleElementData ist_dat => tcInitTabbleElementData;
        public UIElement ist_uiel => this;
        public UIElement ist_uiel_for_detecting_right_mouse_click => this;
        public Tabbles_decl.what_canvas_to_put_tabble_into ist_wctpti { get; set; }
        public Tabbles_decl.labParentsForMoving istParent => tcLabParent;

        public bool istIsSelected
        {
            // Selection lives in the nucleus, so this reads back whatever the nucleus shows.
            get => tcNucleus.itnSelected;
            set => tcNucleus.itnSelected = value;
        }
    }
}
