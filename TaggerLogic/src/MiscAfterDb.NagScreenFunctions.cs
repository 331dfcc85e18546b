using System;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// Miscelanea
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// Shows the nag window unless one is already visible; in that case runs contIfNotShown instead.
    /// </summary>
    public static async Task maybeShowNag<TWindow>
      (
        nagTitle nagTitle,
        showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial,
        FSharpFunc<Unit, FSharpAsync<Unit>> contIfNotShown,
        FSharpOption<TWindow> parent,
        string text
      ) where TWindow : Window
    {
        try
        {
            // Moves the rest off the UI thread before the pause and the flag check.
            await nagStep(bg()).ConfigureAwait(false);
            await nagStep(FSharpAsync.Sleep(1000)).ConfigureAwait(false);

            // Lock is so (default) access is unique wrt updates/reads
            var nagVisible = await nagStep(critSec<bool>(FSharpFunc<Unit, bool>.FromConverter(_ =>
                                                      {
                                                      // Swap under the lock: read the old flag and set it
                                                      // in one step, so two callers can't both see false
                                                      // and both open a window.
                                                      var t = gNagVisible;
                                                      gNagVisible = true;
                                                      return t;
                                                      }))).ConfigureAwait(false);
            // True means a reminder is already up, so only the caller's follow-up runs. The flag
            // is not cleared here.
            if (nagVisible)
                await nagStep(contIfNotShown.Invoke(null)).ConfigureAwait(false);
            else
                await nagStep(showNagWindow(nagTitle, showHideBtnBuyAndEnterSerial, parent, text)).ConfigureAwait(false);
        }
        catch (Exception x)
        {
            // Any failure, including from the follow-up or the window itself, goes to the error
            // display instead of propagating.
            await nagStep(showErrorAsync(x)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Runs an F# async as a Task. null leaves task options and cancellation at their defaults.
    /// </summary>
    private static Task<T> nagStep<T>(FSharpAsync<T> computation) =>
        FSharpAsync.StartAsTask(computation, null, null);

    /// <summary>
    /// Whether the nag window offers the buttons to buy a license and to enter a serial.
    /// </summary>
    public sealed class showHideBtnBuyAndEnterSerial : FsStructural<showHideBtnBuyAndEnterSerial>
    {
        private showHideBtnBuyAndEnterSerial(int tag) : base(tag)
        {
        }

        public static showHideBtnBuyAndEnterSerial ShowBtnBuyAndEnterSerial { get; } = new showHideBtnBuyAndEnterSerial(0);
        public static showHideBtnBuyAndEnterSerial HideBtnBuyAndEnterSerial { get; } = new showHideBtnBuyAndEnterSerial(1);
        public bool IsShowBtnBuyAndEnterSerial => _tag == 0;
        public bool IsHideBtnBuyAndEnterSerial => _tag == 1;
    }

    /// <summary>
    /// A license has expired when it has an expiration date and that date is past.
    /// </summary>
    internal static bool licenseExpired(DateTime now, licenseData d)
    {
        return d.ldExpiration != null && d.ldExpiration.Value < now;
    }

    /// <summary>
    /// maybeShowNag as an F# async.
    /// </summary>
    internal static FSharpAsync<Unit> showNagIfNotVisible<TWindow>(nagTitle nagTitle, showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial, FSharpFunc<Unit, FSharpAsync<Unit>> contIfNotShown, FSharpOption<TWindow> parent, string text) where TWindow : Window
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            FSharpAsync.AwaitTask(maybeShowNag(nagTitle, showHideBtnBuyAndEnterSerial, contIfNotShown, parent, text))));
    }

    /// <summary>
    /// Shows the nag window with the given title and text.
    /// </summary>
    internal static FSharpAsync<Unit> showNagWindow<TWindow>(nagTitle nagTitle, showHideBtnBuyAndEnterSerial showHideBtnBuyAndEnterSerial, FSharpOption<TWindow> parent, string text) where TWindow : Window
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new NagDisplayAsync<TWindow>(nagTitle, showHideBtnBuyAndEnterSerial, parent, text));
    }
}
