using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Members of MiscAfterDb that only the main modules (mainRec, mainSplit3, mainSplit4) use and no
/// file held.
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// Shows the reminder over parent when the bought licence has expired; nothing follows it.
    /// </summary>
    public static FSharpAsync<Unit> maybeShowNag(FSharpOption<Window> parent)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LicenseNagCheck(parent, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero())));
    }
}
