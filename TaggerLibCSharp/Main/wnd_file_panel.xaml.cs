using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The file panel: the open tabbles in the address bar, the tag tree, the files they hold and
    /// the preview of the selected file. The logic fills it and reacts to the user through its
    /// named parts; the fields below hold the state it keeps for the panel.
    /// </summary>
    public partial class wnd_file_panel : Window, IFilePanelExplorer
    {
        /// <summary>The tabbles open in the address bar.</summary>
        public FSharpList<Tabbles_decl.activeTabbleAndData> ats = FSharpList<Tabbles_decl.activeTabbleAndData>.Empty;
        /// <summary>The tabbles selected in the panel.</summary>
        public FSharpList<TabbleSelection> sas = FSharpList<TabbleSelection>.Empty;
        /// <summary>The files selected in the panel.</summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
        /// <summary>The files last shown, before paging.</summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsCached = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
        public FSharpOption<Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>> cachedTabblesOfCtLower;
        public FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> SuggestedTabbles;
        public int curPage;
        public FSharpOption<Tabbles_decl.ctInDbFormat> last_highlighted_ct;
        public i_file_item last_highlighted_ifi;
        public Point old_mouse_pos;
        public bool filePanelBodyIsBeingRedrawn_DoNotUpdateNoFilesHereText;
        /// <summary>Tabble pictures already drawn, by tabble.</summary>
        public readonly Dictionary<Tabbles_decl.phTabble, BitmapSource> bmpCache = new Dictionary<Tabbles_decl.phTabble, BitmapSource>();

        /// <summary>The windows that explain, during a drag, what a drop will do.</summary>
        public readonly wnd_drag_explan wnd_drag_atb = new wnd_drag_explan();
        public readonly wnd_drag_explan wnd_drag_file = new wnd_drag_explan();
        public readonly wnd_drag_explan wnd_drag_file_panel = new wnd_drag_explan();
        public readonly wnd_drag_explan wnd_drag_tabble = new wnd_drag_explan();

        public readonly ucStartNewSearch2 UcStartNewSearch = new ucStartNewSearch2();

        public wnd_file_panel()
        {
            InitializeComponent();
            UcStartNewSearch.Visibility = Visibility.Collapsed;
            borderStartNewSearch.Child = UcStartNewSearch;
            // The drag explanations belong to this panel: they go when it closes.
            Closed += (s, e) =>
            {
                wnd_drag_atb.Close();
                wnd_drag_file.Close();
                wnd_drag_file_panel.Close();
                wnd_drag_tabble.Close();
            };
        }

        public TreeView treeView => tv;

        public FSharpOption<wnd_drag_explan> wndDragTabbleExplan => FSharpOption<wnd_drag_explan>.Some(wnd_drag_tabble);
    }
}
