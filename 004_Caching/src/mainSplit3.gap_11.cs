using System;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    /// <summary>
    /// Cut (and, with Mode set to copy, copy) entry of the tag context menu.
    /// </summary>
    internal sealed partial class TabbleMenuContext
    {
        public Misc.clipboardTabbles.copyOrMove Mode = Misc.clipboardTabbles.copyOrMove.ComMove;

        internal void Invoke(object x, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PrepareClipboardAsync(akas, MenuKind, FilePanel, cleanupCode) { Mode = Mode });
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// The close entry is enabled for a tag that stands in the panel's address bar.
    /// </summary>
    internal static bool akaCanBeDeleted_2_(wnd_file_panel fp, Misc.AkaEntry aka)
    {
        return new AkaInPanelPredicate(fp).Invoke(aka);
    }

    /// <summary>
    /// The subtract entry follows the combine entry: the tag is not in the address bar yet and is
    /// not of the kind that combine refuses.
    /// </summary>
    internal static bool akaCanBeDetaggified_2_(wnd_file_panel fp, Misc.AkaEntry aka)
    {
        return new AkaNotActiveInPanel(fp).Invoke(aka) && !PtsTagOneChecker.Instance.Invoke(aka);
    }

    /// <summary>
    /// Close: takes the tags off the panel's address bar.
    /// </summary>
    internal static FSharpAsync<Unit> xwc(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, FSharpOption<wnd_file_panel> mfp2, Unit unitVar)
    {
        return mainSplit2b.remove_tabbles_from_atb(false, ListModule.Map(AkaToTabbleSelector.Instance, akas), mfp2.Value, uid);
    }

    /// <summary>
    /// A paste that fails (the clipboard is busy, a path cannot be read) shows the error.
    /// </summary>
    internal static FSharpAsync<Unit> xwd(Exception x)
    {
        popup.showPopup3(Tabbles_decl.sd(Resource1.error), x.Message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, EmptyAction.EmptyActionInstance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// When the root-disk check fails, the folder wording is used.
    /// </summary>
    internal static FSharpAsync<string> xwh(Exception x)
    {
        return AsyncPrimitives.MakeAsync(new PendingStringAsync(Tabbles_decl.sd(Resource1.displayAllShadowFilesInThisFolder)));
    }

    /// <summary>
    /// When the file name cannot be taken from the path, the whole path is shown.
    /// </summary>
    internal static FSharpAsync<string> xwi(Tabbles_decl.fileInDbFormat file, Exception x)
    {
        return AsyncPrimitives.MakeAsync(new StringAsyncActivation(file.fiPath));
    }
}
