namespace TaggerLibCSharp
{
    /// <summary>
    /// The optional extra of a drop of tags on a file panel; every caller passes none.
    /// </summary>
    public sealed class t_pts_null_gifcol
    {
    }
}
