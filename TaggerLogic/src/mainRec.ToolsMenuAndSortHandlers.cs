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

    /// <summary>
    /// The Tools menu's entry that creates tags from a list: each click opens a new dialog over
    /// fp (CreateTagsDialogOpener).
    /// </summary>
    internal sealed partial class CreateTagsDialogState
    {
        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            FSharpAsync<Unit> open = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CreateTagsDialogOpener(fp, uid));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(open), null);
        }
    }

    /// <summary>
    /// The sort entries of the file panel, like SortBySizeHandler: the order (by name, or by
    /// similarity) is set for every panel, fp goes back to its first page and is drawn again.
    /// </summary>
    internal class SortAlphabeticalHandler
    {
        public wnd_file_panel fp;
        public MiscAfterDb2.file_sort_mode mode;

        public SortAlphabeticalHandler(wnd_file_panel fp) : this(fp, MiscAfterDb2.file_sort_mode.Fsm_name)
        {
        }

        internal SortAlphabeticalHandler(wnd_file_panel fp, MiscAfterDb2.file_sort_mode mode)
        {
            this.fp = fp;
            this.mode = mode;
        }

        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            MiscAfterDb2.g_file_sort_mode = mode;
            fp.curPage = 0;
            FSharpAsync<Unit> a = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>(PanelRebuildFunc.Instance, mainSplit2b.gRebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_yes, false, fp, null);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }
    }

    internal sealed class SortBySimilarityHandler : SortAlphabeticalHandler
    {
        public SortBySimilarityHandler(wnd_file_panel fp) : base(fp, MiscAfterDb2.file_sort_mode.Fsm_similarity)
        {
        }
    }
}
