using TaggerLibCSharp;

/// <summary>
/// Program-wide values of MiscAfterDb that only the main modules use and no file held.
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// How the text typed in the quick dialog matches the tabbles' names, when opening, tagging
    /// and untagging.
    /// </summary>
    public static Misc.matching_criterion gMcQuickOpen { get; set; } = Misc.matching_criterion.McMultiAllContains;

    public static Misc.matching_criterion gMcQuickTag { get; set; } = Misc.matching_criterion.McMultiAllContains;

    public static Misc.matching_criterion gMcQuickUntag { get; set; } = Misc.matching_criterion.McMultiAllContains;
}
