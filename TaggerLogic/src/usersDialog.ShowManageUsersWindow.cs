using System.Collections.Generic;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

/// <summary>
/// Members of usersDialog that only the main modules (mainRec, mainSplit3, mainSplit4) use and no
/// file held.
/// </summary>
public static partial class usersDialog
{
    /// <summary>
    /// Opens the window that manages the users, with the helpers of the dialog that chooses tags;
    /// callback runs when the window closes.
    /// </summary>
    public static FSharpAsync<Unit> showManageUsersWindow<a, b, c, d, e, f, g, h, i, j>(a quickFillTreeBg, b riempi_lista_tabble_recenti_per_dialog_bg, FSharpFunc<a, FSharpFunc<b, FSharpFunc<Misc.uiChooseTabblesGeneralPurposeWindowType, FSharpFunc<c, FSharpFunc<d, FSharpFunc<wndUsers, FSharpFunc<e, FSharpFunc<f, FSharpFunc<g, FSharpFunc<h, FSharpFunc<i, FSharpFunc<Tabbles_decl.userData, FSharpAsync<FSharpOption<j>>>>>>>>>>>>>> uiChooseTabblesGeneralPurpose, c computeOrderedTabblesForQuickFlat, d size_quick_open, e initComboArrangeQuick, f onTextChangedInQuickDialog_RebuildList, g onTextBoxKeyDownQuick, h openTabbleContextMenu2, i ui_create_tabble_on_the_fly, Window owner, FSharpFunc<Unit, Unit> callback)
        where j : IEnumerable<Tabbles_decl.phTabble>
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new UserDialogState<a, b, c, d, e, f, g, h, i, j>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurpose, computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2, ui_create_tabble_on_the_fly, owner, callback));
    }
}
