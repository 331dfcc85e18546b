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
}
