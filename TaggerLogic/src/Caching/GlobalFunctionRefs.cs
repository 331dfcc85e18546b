/*
 * Each field is a readonly FSharpRef, so the reference itself cannot be replaced and only the
 * option inside its cell can change. Every cell holds a curried F# function whose last result is
 * an FSharpAsync, so applying all its arguments only builds a computation that does nothing until
 * it is started.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Windows.Controls;
using static Misc;
using static Tabbles_decl;
using TaggerLibCSharp;

namespace Caching
{
    /// <summary>
    /// The cells behind mainRec's forward handlers: functions of later modules that mainRec calls.
    /// Each starts at None (null) and is filled once at start-up.
    /// </summary>
    internal static class GlobalFunctionRefs
    {
        /// <summary>
        /// The arguments are applied in this order. The tabble_menu_kind chooses between the
        /// selected tabbles, a quick dialog's context and a tabble clicked in a tree, and the file
        /// panel here is optional.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>> FillTabbleContextMenu2 =
            new FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>>(null);

        /// <summary>
        /// Unlike FillTabbleContextMenu2, this one needs a file panel and takes userData last.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> FillFileContextMenu =
            new FSharpRef<FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>(null);

        internal static readonly FSharpRef<FSharpOption<FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>> FilePanelInit =
            new FSharpRef<FSharpOption<FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>(null);

        /// <summary>
        /// Here userData comes first, ahead of the list of items and the list of tags.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>> TagCtsMaybeRecursiveAndCreateRulesAndPopup =
            new FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>>(null);

        internal static readonly FSharpRef<FSharpOption<FSharpFunc<appliedRuleGrouped, FSharpFunc<onlyShowAddedTags, FSharpFunc<bool, FSharpAsync<Unit>>>>>> ShowTaggingPopupAux =
            new FSharpRef<FSharpOption<FSharpFunc<appliedRuleGrouped, FSharpFunc<onlyShowAddedTags, FSharpFunc<bool, FSharpAsync<Unit>>>>>>(null);
    }
}
