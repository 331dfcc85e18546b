/*
 * Shows one file-panel entry in a single column and exposes its parts through i_file_item. Setting
 * ifi_state or ifi_highlighted stores the value and recolours the item at once through ShowState.
 * The two combine: a selected or tagging state overrides the hover highlight. The tag ball,
 * enlarged picture and mouse-over area return null, which F# reads as None.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.FSharp.Core;

namespace TaggerLibCSharp
{
    /// <summary>
    /// A file, folder, web link or mail of the file panel, on one column: its icon, name, path, comment and
    /// details.
    /// </summary>
    public partial class ucFileItemSingleColumn : UserControl, i_file_item
    {
        /// <summary>
        /// The state starts as ifi_st_none, so until one is set the background is transparent, or
        /// AliceBlue when highlighted.
        /// </summary>
        private ifi_st state = ifi_st.ifi_st_none;
        private bool highlighted;

        public ucFileItemSingleColumn(Tabbles_decl.ctInDbFormat ct)
        {
            InitializeComponent();
            ifi_ct = ct;
        }

        public Tabbles_decl.ctInDbFormat ifi_ct { get; private set; }

        public FrameworkElement ifi_fwel
        {
            get { return this; }
        }

        public ifi_st ifi_state
        {
            get { return state; }
            set
            {
                state = value;
                // The item is repainted on each set, even when the value is unchanged, so the
                // colours always match the current state and highlight.
                ShowState();
            }
        }

        public bool ifi_highlighted
        {
            get { return highlighted; }
            set
            {
                highlighted = value;
                ShowState();
            }
        }

        public ImageSource icon
        {
            get { return imgIcon.Source; }
            set { imgIcon.Source = value; }
        }

        public Image ifi_file_icon
        {
            get { return imgIcon; }
        }

        public TextBlock ifiLblFileName
        {
            get { return lblFileName; }
        }

        public TextBlock ifiLblFilePath
        {
            get { return lblFilePath; }
        }

        public TextBlock ifiLblFilePathTitle
        {
            get { return lblFilePathTitle; }
        }

        public TextBlock ifiLblTabblesTitle
        {
            get { return lblTabblesTitle; }
        }

        /// <summary>A single-column item shows no tag ball, no enlarged picture and no mouse-over area: None.</summary>
        public FSharpOption<ucTabbleBall> ifiTabbleBall
        {
            get { return null; }
        }

        public FSharpOption<Image> ifi_img_enlarge
        {
            get { return null; }
        }

        public FSharpOption<UIElement> ifi_elemento_mouseover_enlarge
        {
            get { return null; }
        }

        public popup_file_info ifi_popup_file_info
        {
            get { return popupInfo; }
        }

        /// <summary>Colours the item after its state, and lighter when the mouse is over it.</summary>
        private void ShowState()
        {
            switch (state)
            {
                case ifi_st.selected:
                case ifi_st.ifi_st_selected_end:
                    border.Background = Brushes.LightSkyBlue;
                    break;
                case ifi_st.ifi_st_tagging:
                case ifi_st.ifi_st_tagged:
                    border.Background = Brushes.LightGreen;
                    break;
                default:
                    // With ifi_st_none and highlighted true, the background is AliceBlue. With
                    // state ifi_st.highlighted it is AliceBlue even when highlighted is false. A
                    // selected state never reaches this branch and stays LightSkyBlue.
                    border.Background = highlighted || state == ifi_st.highlighted ? Brushes.AliceBlue : Brushes.Transparent;
                    break;
            }
            // The name colour is set apart from the background, so an absent or database-only item
            // gets a grey name whatever its background. Both of those states fall to the default
            // branch above.
            lblFileName.Foreground = state == ifi_st.ifi_st_absent || state == ifi_st.ifi_st_db_only ? Brushes.Gray : Brushes.Black;
        }
    }
}
