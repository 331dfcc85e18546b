using Microsoft.FSharp.Collections;
using TaggerLibCSharp;

public static partial class popupBeforeDb
{
    /// <summary>
    /// The popups on screen, most recent first.
    /// </summary>
    public static FSharpList<wnd_popup> g_visible_popups { get; set; } = FSharpList<wnd_popup>.Empty;
}
