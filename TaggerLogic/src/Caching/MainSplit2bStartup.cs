/*
 * Each field is a readonly FSharpRef, so the reference is fixed and only the option in its cell
 * changes. Every cell holds a curried F# function whose final step returns an FSharpAsync, so
 * supplying the arguments only builds work that runs once the computation is started.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Caching
{
    /// <summary>
    /// The functions that mainSplit2b calls but later modules define: the start-up fills these
    /// cells (None until then).
    /// </summary>
    internal static class MainSplit2bStartup
    {
        /// <summary>
        /// The arguments are the items as ctInDbFormat, then the tabbles as phTabble, then
        /// userData.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> onCtsDroppedOnAtomsOrViceVersa =
            new FSharpRef<FSharpOption<FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>(null);

        /// <summary>
        /// Takes the values that tabble_text_for_file_item's constructor keeps (phTabble,
        /// labParentsForMoving, what_canvas_to_put_tabble_into, initTabbleElementData), plus a
        /// bool, an optional file panel and userData, and yields a TabbleControl.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>> uiCreateTabbleElementOfAk =
            new FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>>(null);

        internal static readonly FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>> rebuildFilePanel =
            new FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>(null);
    }
}
