/*
 * Holds three mutable F# reference cells that store curried asynchronous functions for refreshing
 * tabbles, creating a tabble control and rebuilding a file panel. Each cell starts empty, so some
 * code must assign a function before anyone calls through it. The fields are readonly, so only a
 * cell's contents can change.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Misc;
using static Tabbles_decl;
using TaggerLibCSharp;

namespace Caching
{
    internal static class TabbleOperations
    {
        /// <summary>
        /// Passing null stores None, because F# represents an empty option as null.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>> RefreshTabbles =
            new FSharpRef<FSharpOption<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>(null);

        /// <summary>
        /// The function is curried over seven arguments, and applying all of them yields an async
        /// that produces the TabbleControl.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>> CreateTabbleControl =
            new FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>(null);

        /// <summary>
        /// The last argument is optional, so a rebuild can pass None for ctToHighlight.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>> RebuildFilePanel =
            new FSharpRef<FSharpOption<FSharpFunc<file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>>(null);
    }
}
