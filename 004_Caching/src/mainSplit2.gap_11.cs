using System.Windows.Controls;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

/// <summary>
/// The member of mainSplit2 that only the main modules call and no file held, written from its
/// callers.
/// </summary>
public static partial class mainSplit2
{
    /// <summary>
    /// After a tabble left the chosen ones of a quick dialog, shows again as available every tabble
    /// of its tree and of its recent list that is no longer chosen; the chosen ones stay dimmed.
    /// </summary>
    public static void wnd_riattiva_gli_item_che_lo_richiedono(uc_quick_tabble_selector ts)
    {
        foreach (object item in ts.tv_cats.Items)
        {
            if (item is TreeViewItem tvi)
            {
                riattivaAlbero(ts, tvi);
            }
        }
        foreach (object item in ts.lv_recent_tabbles.Items)
        {
            if (item is ucTabbleTree kit)
            {
                riattiva(ts, kit);
            }
        }
    }

    /// <summary>
    /// Follows the state of a file panel window: while it is minimized, the floating
    /// drag-explanation windows that belong to it are hidden.
    /// </summary>
    public static void onWindowStateChangedFp(wnd_file_panel fp)
    {
        if (fp.WindowState == System.Windows.WindowState.Minimized)
        {
            fp.wnd_drag_atb.Hide();
            fp.wnd_drag_file.Hide();
            fp.wnd_drag_file_panel.Hide();
            fp.wnd_drag_tabble.Hide();
        }
    }

    private static void riattivaAlbero(uc_quick_tabble_selector ts, TreeViewItem tvi)
    {
        if (tvi.Header is ucTabbleTree kit)
        {
            riattiva(ts, kit);
        }
        foreach (object child in tvi.Items)
        {
            if (child is TreeViewItem tviChild)
            {
                riattivaAlbero(ts, tviChild);
            }
        }
    }

    private static void riattiva(uc_quick_tabble_selector ts, ucTabbleTree kit)
    {
        foreach (object chosen in ts.wp_tabbles.Children)
        {
            if (chosen is ucTabbleTree chosenKit && chosenKit.m_ak.Equals(kit.m_ak))
            {
                kit.Opacity = 0.5;
                return;
            }
        }
        kit.Opacity = 1.0;
    }
}
