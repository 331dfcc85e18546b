/*
 * Holds process-wide mutable state for a user and group selection dialog as static fields that any
 * code in the assembly can read or write. F# reference cells let the fields stay readonly while
 * their contents change. A cached TextChanged delegate sends text edits to ObjectExtensions.ibh,
 * which raises the IsBusy flag.
 */
using Microsoft.FSharp.Core;
using System.Collections.Generic;
using System.Threading;

namespace Caching
{
    static class UserDialogState
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<CancellationTokenSource> PendingCancellation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly HashSet<TaggerLibCSharp.ucGroupUser> SelectedUsers = new HashSet<TaggerLibCSharp.ucGroupUser>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Core.FSharpRef<FSharpOption<string>> SelectedGroupName = new Microsoft.FSharp.Core.FSharpRef<FSharpOption<string>>(null);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Core.FSharpRef<bool> IsBusy = new Microsoft.FSharp.Core.FSharpRef<bool>(false);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Core.FSharpRef<FSharpOption<string>> FilterText = new Microsoft.FSharp.Core.FSharpRef<FSharpOption<string>>(null);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Windows.Controls.TextChangedEventHandler TextChangedHandler = new System.Windows.Controls.TextChangedEventHandler(ObjectExtensions.ibh);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int Counter = default(int);
    }

    internal static class ObjectExtensions
    {
        /// <summary>
        /// handlerTextChangedLicenza: an edit of the activation key marks the license as changed
        /// and not yet applied, so closing the dialog can warn about it.
        /// </summary>
        internal static void ibh(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Sets the shared flag on every text change; nothing here resets it to false.
            UserDialogState.IsBusy.contents = true;
        }
    }
}
