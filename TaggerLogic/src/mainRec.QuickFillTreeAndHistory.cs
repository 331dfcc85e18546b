/*
 * Fills the quick dialog's tree and history list, each method returning an F# async for the caller
 * to run. The tree path hands its inputs straight to quickFillTree. The history path first works
 * out which matching tabbles are relevant and rebuilds the list view from them. It then selects
 * and focuses the first relevant row and continues in one of two aux routines, depending on
 * whether any relevant entry was found.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Security;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using System.Windows.Controls.Ribbon;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using static Tabbles_decl;
using TaggerLibCSharp;
using Db;
using static Misc;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class mainRec
    {
    public static FSharpAsync<Unit> quickFillTreeBg(
        Func<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
        che_cosa_sto_digitando_da_tastiera ccsddt,
        suggestedTabblesComputationResult treeData,
        userData uid,
        DispatcherPriority dp,
        TreeView tv,
        WrapPanel wp_tabbles,
        uc_quick_tabble_selector ts,
        bool ho_digitato_qualcosa,
        string pat,
        matching_criterion mc,
        Window dialog_win,
        arrange_mode_quick_dialog arm,
        Style tviStyle,
        QuickOpenDisableDropDownMenu disableDropdownMenu
        )
        {
        // The ccsddt, dp and ts parameters are not used here; true is always passed as
        // quickFillTree's sixth argument, and the arguments go in a different order from this
        // method's own parameters.
        return quickFillTree(dialog_win, arm, disableDropdownMenu, pat, mc, true, tv, tviStyle, treeData, uid, ho_digitato_qualcosa, wp_tabbles, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick);
        }

    public static FSharpAsync<Unit> quickFillHistory(
        Func<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
        DispatcherPriority dp,
        ListView lv_recenti,
        bool devoVedereSoloTabbleNormaliLocali,
        WrapPanel wp_tabbles,
        uc_quick_tabble_selector ts,
        compact_sort cs,
        FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat,
        bool ho_digitato_qualcosa,
        string pat,
        matching_criterion mc,
        Window dialog_win,
        arrange_mode_quick_dialog arm,
        userData uid
        )
        {
        FSharpList<(int, int)> relevantIndexes_In_aks_che_matchano_col_pat = GetRelevantIndexes(aks_che_matchano_col_pat);
        // The relevant branch runs only when the list view yields an item collection and at least
        // one relevant index exists; otherwise the none-relevant continuation runs without
        // touching the list.
        if (get_items(lv_recenti) is var items && items != null && !relevantIndexes_In_aks_che_matchano_col_pat.IsEmpty)
            {
            FSharpList<(int idxOrigInAks, int itemIdx)> directRefToItemsRelevantInQuestionList = getDirectRefsToItemsRelevantInQuestionList(relevantIndexes_In_aks_che_matchano_col_pat);
            // The first pair chooses the row to select and the tabble to continue with, while the
            // remaining pairs go to generateListView as the other entries.
            var (idxOrigInAks, itemIdx) = directRefToItemsRelevantInQuestionList.First();
            var _others = directRefToItemsRelevantInQuestionList.Tail;
            generateListView(ts.localHistory_relevant_pos, items, aks_che_matchano_col_pat, _others, idxOrigInAks, itemIdx, pat, mc, lv_recenti);
            get_SelectedItem(lv_recenti);
            lv_recenti.SelectedIndex = itemIdx;
            lv_recenti.ScrollIntoView(lv_recenti.SelectedItem);
            // ContainerFromIndex returns null when that row has no generated container, in which
            // case the null-conditional skips Focus.
            var row = (ListViewItem)lv_recenti.ItemContainerGenerator.ContainerFromIndex(itemIdx);
            row?.Focus();
            // Passes the chosen matching tabble together with its position in the matching list.
            return quickFillHistoryAux_ifSomeRelevant(dp, devoVedereSoloTabbleNormaliLocali, wp_tabbles, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
                ts, dialog_win, arm, uid, pat, mc, aks_che_matchano_col_pat.ElementAt(idxOrigInAks), idxOrigInAks);
            }
        else
            {
            return quickFillHistoryAux_ifNoneRelevant(dp, wp_tabbles, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
                ts, dialog_win, arm, uid, pat, mc);
            }
        }

    }
