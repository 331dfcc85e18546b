/*
 * Holds three shared, mutable F# reference cells that other code can fill and read through their
 * Contents property. Two start as None, so a reader has to check for Some before invoking; the
 * counter starts at zero.
 */
using System;
using System.Diagnostics;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Misc;
using static Tabbles_decl;

namespace Caching
{
    internal static class PopupHooks
    {
        /// <summary>
        /// The attribute hides each cell from the debugger's variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<int> Counter = new FSharpRef<int>(0);

        /// <summary>
        /// Once filled, the function takes an optional userData and returns an async that yields a
        /// bool.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<FSharpOption<userData>, FSharpAsync<bool>>>> SaveDbBlocking = new FSharpRef<FSharpOption<FSharpFunc<FSharpOption<userData>, FSharpAsync<bool>>>>(FSharpOption<FSharpFunc<FSharpOption<userData>, FSharpAsync<bool>>>.None);

        /// <summary>
        /// The stored function is curried, so a C# caller applies its seven arguments one Invoke at
        /// a time and gets unit at the end.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<FSharpOption<FSharpFunc<string, FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpAsync<Unit>>>, FSharpFunc<popupKind, FSharpFunc<popupColor, FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<phTag>, Unit>>>>>>>>> ShowPopup = new FSharpRef<FSharpOption<FSharpFunc<string, FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpAsync<Unit>>>, FSharpFunc<popupKind, FSharpFunc<popupColor, FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<phTag>, Unit>>>>>>>>>(FSharpOption<FSharpFunc<string, FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpAsync<Unit>>>, FSharpFunc<popupKind, FSharpFunc<popupColor, FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<phTag>, Unit>>>>>>>>.None);
    }
}
