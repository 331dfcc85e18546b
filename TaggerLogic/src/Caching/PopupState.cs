/*
 * Static popup state shared across the assembly: queued popups, default duration and a count
 * starting at zero.
 */
using Microsoft.FSharp.Collections;

namespace Caching {
    static class PopupState {
        /// <summary>
        /// FSharpList is immutable, so every change replaces the whole list.
        /// </summary>
        internal static FSharpList<TaggerLibCSharp.wnd_popup> PendingPopups = FSharpList<TaggerLibCSharp.wnd_popup>.Empty;
        internal static popupBeforeDb.PopupDuration DefaultDuration = popupBeforeDb.PopupDuration.DurLong;
        internal static int PopupCount = 0;
    }
}
