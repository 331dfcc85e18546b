/// <summary>
/// Values of MiscAfterDb2 that mainRec uses and no file held.
/// </summary>
public static partial class MiscAfterDb2
{
    /// <summary>
    /// Whether the user closed the workspace, computer and favourites roots of the tree beside the
    /// file panels; the roots are drawn closed again when the tree is rebuilt.
    /// </summary>
    public static bool gCollapsedWorkspace { get; set; } = false;

    public static bool gCollapsedComputer { get; set; } = false;

    public static bool gCollapsedFavorites { get; set; } = false;
}
