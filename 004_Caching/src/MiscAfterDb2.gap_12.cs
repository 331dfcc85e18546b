using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class MiscAfterDb2
{
    /// <summary>
    /// A message that the Outlook add-in sent through the pipe, handled for the logged-in user.
    /// The quick-open, combo-search and quick-tag functions are what the message may ask for.
    /// </summary>
    public static FSharpAsync<Unit> handleMessageFromOutlookRealTime<a, b, c, d, e>(
        FSharpFunc<FSharpOption<a>, FSharpFunc<FSharpOption<b>, FSharpFunc<FSharpOption<c>, FSharpFunc<FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<d, FSharpFunc<e, FSharpFunc<userData, FSharpAsync<Unit>>>>>, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles,
        FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<FSharpList<System.Tuple<logicalTabbleWithInitData, TabOrigin>>, FSharpFunc<userData, FSharpAsync<Unit>>>> createComboSearchDesktop,
        FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<Misc.whoCalledQuickCategorize, FSharpFunc<bool, FSharpFunc<userData, FSharpAsync<Unit>>>>> uiQuickTagOrUntagCts,
        XDocument xdoc)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            new UserDataElementHandler(Misc.getUid()).Invoke(xdoc.Root)));
    }
}
