using System;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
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

    /// <summary>
    /// Adds the tabbles to the address bar of the panel with a minus: the panel then shows what
    /// does not have them. A panel that shows nothing yet opens the one tabble alone.
    /// </summary>
    public static FSharpAsync<Unit> addTabblesToAddressBarWithMinus<a>(FSharpList<Misc.AkaEntry> akas, wnd_file_panel fp, Tabbles_decl.userData uid,
        FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<a>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp,
        FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp)
    {
        FSharpList<Misc.AkaEntry> negated = ListModule.Map(FSharpFunc<Misc.AkaEntry, Misc.AkaEntry>.FromConverter(aka =>
            new Misc.AkaEntry(Misc.negaAk(aka.Tabble, uid.udUid), aka.CanvasTarget, aka.akaPos, aka.InitData, aka.akaIsCombinable)), akas);
        if (fp.ats.IsEmpty && negated.Length == 1)
        {
            Misc.AkaEntry aka = negated.Head;
            return activateSearchFp.Invoke(aka.Tabble).Invoke(Misc.htwaOfAka(aka, FSharpOption<wnd_file_panel>.Some(fp))).Invoke(true).Invoke(fp).Invoke(null).Invoke(Misc.reset_file_filter.Rf_reset_filter).Invoke(uid).Invoke(aka.InitData);
        }
        return aggiungi_tabbles_all_atb_fp_aka(negated, fp, createComboSearchFp, uid);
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

    /// <summary>
    /// Puts the files among cts on the clipboard of Windows, to be moved (cut) or copied.
    /// </summary>
    public static FSharpAsync<Unit> uiCopyCtsToClipboard(FSharpList<Tabbles_decl.ctInDbFormat> cts, bool move)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ClipboardCopyWorkflow(cts, move));
    }

    /// <summary>
    /// Whether a text dropped or pasted is an internet address: an absolute http, https or ftp
    /// address, or one that starts with "www.".
    /// </summary>
    public static bool testo_è_un_indirizzo_internet(string text)
    {
        string t = text.Trim();
        if (t.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        return Uri.TryCreate(t, UriKind.Absolute, out Uri uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp);
    }

    /// <summary>
    /// Fills a menu with the tags of ct; each tag opens the context menu of that tag.
    /// </summary>
    public static FSharpAsync<Unit> fillMenuWithTabblesOfCt(ContextMenu mi, Tabbles_decl.ctInDbFormat ct, wnd_file_panel fp, Tabbles_decl.userData uid,
        FSharpFunc<Tabbles_decl.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>> fillTabbleContextMenu2)
    {
        FSharpAsync<Tabbles_decl.ctInfo> info = dbFunctionsWithTransactions.getTabblesOfCtIncludingFextensionWithData2("fillMenuWithTabblesOfCt", ct, uid);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(info, FSharpFunc<Tabbles_decl.ctInfo, FSharpAsync<Unit>>.FromConverter(cti =>
        {
            FSharpAsync<Unit> all = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            foreach (Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt tag in cti.ctiTags)
            {
                MenuItem item = new MenuItem();
                item.Header = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, tag.ltiaLt);
                mi.Items.Add(item);
                Misc.AkaEntry aka = new Misc.AkaEntry(tag.ltiaLt, Tabbles_decl.what_canvas_to_put_tabble_into.NewWctpti_file_panel(ct), Misc.ListItemOrigin.AkpOther, tag.ltiaDat, false);
                FSharpAsync<Unit> fill = fillTabbleContextMenu2.Invoke(uid).Invoke(item).Invoke(FSharpList<Misc.AkaEntry>.Cons(aka, FSharpList<Misc.AkaEntry>.Empty)).Invoke(Misc.tabble_menu_kind.Tkm_selected_tabbles).Invoke(FSharpOption<wnd_file_panel>.Some(fp)).Invoke(FSharpFunc<Unit, Unit>.FromConverter(_ => null));
                FSharpAsync<Unit> before = all;
                all = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(before, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => fill));
            }
            return all;
        }));
    }
}
