using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

/// <summary>
/// Values and functions of mainSplit1 that mainSplit4 uses and no file held, written from their
/// callers.
/// </summary>
public static partial class mainSplit1
{
    /// <summary>
    /// Which optional buttons the one-click tagging popups offer: locate in the program, locate in
    /// Explorer, open, history and copy path. All of them are on.
    /// </summary>
    public static bool gOneClickPopupShowLocateInTabbles { get; set; } = true;

    public static bool gOneClickPopupShowLocateInExplorer { get; set; } = true;

    public static bool gOneClickPopupShowOpenFile { get; set; } = true;

    public static bool gOneClickPopupShowHistory { get; set; } = true;

    public static bool gOneClickPopupShowCopyToClipboard { get; set; } = true;

    /// <summary>
    /// Puts the applied rule on top of the applied-rules window: always when the popups also show
    /// rules that added nothing, otherwise only when the rule added tags (AddedTagsRefresh).
    /// </summary>
    public static FSharpAsync<Unit> addAppliedRuleToWndIfAppropriate(Tabbles_decl.appliedRuleGrouped ar, Misc.onlyShowAddedTags osa) =>
        DefaultAsyncBuilder.Delay<Unit>(new AddedTagsRefresh(ar, osa));
}
