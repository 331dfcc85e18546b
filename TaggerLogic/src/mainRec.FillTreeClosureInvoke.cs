/*
 * Supplies the last call of a curried tree-filling closure: once the matching criterion, dialog
 * window, arrange mode, tree item style and dropdown-menu setting arrive, it hands them, after the
 * values captured earlier, to quickFillTreeBg.
 */
using System.Data.Linq;


using System.Windows;
using System.Windows.Controls;


using static Tabbles_decl;
using Db;


using static Misc;
using TaggerLibCSharp;




using  Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

using static Misc.QuickOpenDisableDropDownMenu;

public static partial class mainRec {

internal sealed partial class FillTreeClosure : OptimizedClosures.FSharpFunc<Misc.matching_criterion, System.Windows.Window, arrange_mode_quick_dialog, System.Windows.Style, QuickOpenDisableDropDownMenu, FSharpAsync<Unit>> {

public override FSharpAsync<Unit> Invoke(matching_criterion mc, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm, System.Windows.Style tviStyle, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu) {
// The captured state goes first and the five call arguments follow. The async that quickFillTreeBg
// returns is passed back unchanged.
return mainRec.quickFillTreeBg(ClosureState.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
ClosureState.ccsddt, ClosureState.treeData, ClosureState.uid
, ClosureState.Priority, 
TabbleTree, wp_tabbles, TabbleSelector,

ho_digitato_qualcosa, Pattern, mc, dialog_win, arm,

tviStyle

, disableDropdownMenu
);
}
}





}
