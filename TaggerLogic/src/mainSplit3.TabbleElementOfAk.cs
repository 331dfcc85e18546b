using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    /// <summary>
    /// Builds the element that shows a tabble in a file panel or on a canvas, filled with its data.
    /// </summary>
    public static FSharpAsync<TabbleControl> uiCreateTabbleElementOfAk(Tabbles_decl.phTabble ak2, Tabbles_decl.labParentsForMoving labParent, Tabbles_decl.what_canvas_to_put_tabble_into wctpti, bool selected, FSharpOption<wnd_file_panel> mfp, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TabbleInitAsync(ak2, labParent, wctpti, selected, mfp, uid, dat));
    }
}
