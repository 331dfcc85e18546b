using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

/// <summary>
/// Members of mainRec that its callers use and no file held.
/// </summary>
public static partial class mainRec
{
    /// <summary>
    /// Opens the Tools menu of a file panel: the options menu of the panel.
    /// </summary>
    public static void openToolsMenu(System.Windows.Controls.MenuItem me, wnd_file_panel fp, Tabbles_decl.userData uid)
    {
        FSharpAsync<Unit> open = mainSplit1.openOptionsMenuFp(me, fp, mainSplit1.CloseAllFpsCallback.Instance, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>.FromConverter(createOrActivateFp), uid);
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(open), null);
    }
}
