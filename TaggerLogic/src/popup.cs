using System;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// Shows the program's notification popups through the window that the user interface registers
/// in retry.showPopup2; before it is registered the text goes to the log.
/// </summary>
public static class popup
{
    private static readonly FSharpFunc<Unit, FSharpAsync<Unit>> noAction =
        FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());

    /// <summary>
    /// Shows a popup with a title, a text, buttons (label and action), its kind and colour, an
    /// optional image and the tags it is about. onClick is what clicking the popup itself does;
    /// the popup window registered in retry.showPopup2 takes no such action, so it is not
    /// offered there (every caller passes an action that does nothing).
    /// </summary>
    public static void showPopup3(string title, string text, FSharpList<Tuple<string, FSharpAsync<Unit>>> actions, popupKind kind, Misc.popupColor color, FSharpOption<ImageSource> image, FSharpList<phTag> tags, FSharpFunc<Unit, FSharpAsync<Unit>> onClick)
    {
        FSharpOption<FSharpFunc<string, FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpAsync<Unit>>>, FSharpFunc<popupKind, FSharpFunc<Misc.popupColor, FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<phTag>, Unit>>>>>>>> show = retry.showPopup2.contents;
        if (show == null)
        {
            myLog.logPrint("popup: " + title + ": " + text, null, false);
            return;
        }
        show.Value.Invoke(title).Invoke(text).Invoke(actions).Invoke(kind).Invoke(color).Invoke(image).Invoke(tags);
    }

    public static void showPopup(string title, string text, FSharpList<Tuple<string, FSharpAsync<Unit>>> actions)
    {
        showPopup3(title, text, actions, popupKind.PkNormal, Misc.popupColor.PopupColorNormal, null, FSharpList<phTag>.Empty, noAction);
    }

    public static void showPopupNoLists(string title, string text, popupKind kind, Misc.popupColor color)
    {
        showPopup3(title, text, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, kind, color, null, FSharpList<phTag>.Empty, noAction);
    }
}

/// <summary>
/// How long a popup stays on screen.
/// </summary>
public static partial class popupBeforeDb
{
    public sealed class PopupDuration
    {
        public static PopupDuration DurLong { get; } = new PopupDuration();
    }
}
