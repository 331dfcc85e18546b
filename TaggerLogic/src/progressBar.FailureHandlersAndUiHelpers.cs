using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class progressBar
{
    /// <summary>
    /// A failure of the work run under executeLongBlockingOperation: logged and shown in the crash
    /// dialog. A cancellation is not a failure and is only logged.
    /// </summary>
    internal static FSharpAsync<Unit> handleBodyException(Exception x)
    {
        return showFailure(x, "progressBar.executeLongBlockingOperation");
    }

    /// <summary>
    /// A failure of the work run under computeInBg, handled as handleBodyException does.
    /// </summary>
    internal static FSharpAsync<Unit> handleBgException(Exception x)
    {
        return showFailure(x, "progressBar.computeInBg");
    }

    private static FSharpAsync<Unit> showFailure(Exception x, string where)
    {
        if (x is OperationCanceledException)
        {
            myLog.logPrint(where + ": operation canceled", null, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        myLog.logPrint(where + ": failed", x, false);
        return Misc.showCrashDialog(x, null, where);
    }
}

public static partial class Misc
{
    private static string g_lang_ = System.Globalization.CultureInfo.CurrentUICulture.Name;

    /// <summary>
    /// The culture name (e.g. "en-US") of the user interface; work moved to a background thread
    /// sets it as that thread's UI culture. It starts as the culture the program started with.
    /// </summary>
    public static string g_lang
    {
        get { return g_lang_; }
        set { g_lang_ = value ?? ""; }
    }

    /// <summary>
    /// Makes owner the owner of w. WPF refuses an owner that has not been shown yet, or that is
    /// w itself; the refusal is logged and w then has no owner.
    /// </summary>
    public static void setOwnerSafe(System.Windows.Window w, System.Windows.Window owner)
    {
        if (w == null || owner == null || ReferenceEquals(w, owner))
        {
            return;
        }
        try
        {
            w.Owner = owner;
        }
        catch (InvalidOperationException e)
        {
            myLog.logPrint("setOwnerSafe: owner not set: " + e.Message, null, false);
        }
    }
}
