/*
 * Builds the file panel's heading and header data, and the async steps that refresh the panel's
 * file list and check which run may draw on it. Header path: DisposeThenHeaderAsync awaits the
 * async from Tabbles_decl.disp, then FilePanelHeaderBinder derives a formula key from the address
 * bar and delays BuildFilePanelHeaderAsync, which writes the title and heading and ends with
 * StyleResultAsync yielding the header tuple. Refresh path: RefreshFilePanelAsync prepares the
 * panel and status bar, then chains the draw-right check before AddItemsToPanelAsync.
 * ReadDrawThreadId, IsOtherThreadCheck and BindThreadCheckAsync compare a stored per-panel id with
 * this run's id. Each Bind* class chains one async into a continuation through
 * AsyncPrimitives.Bind.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using Xceed.Wpf.Toolkit;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using PanelHeader = System.Tuple<System.Windows.Style, string, bool, Tabbles_decl.formula_key>;

public static partial class mainSplit3
{
    internal sealed partial class ActiveTabbleMatcher : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
        /// <summary>
        /// True for a folder in the address bar.
        /// </summary>
        public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
        {
            // Only a PhysicalSetCase tab whose set carries the PtsFolder tag matches; every other
            // tab kind yields false without Item being read.
            return at.atdAt.CurrentTab is Tabbles_decl.phTabble.PhysicalSetCase pts && pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder;
        }

        /// <summary>
        /// The matcher holds no state, so one shared instance serves every SeqModule.Exists call.
        /// </summary>
        internal static readonly ActiveTabbleMatcher Instance = new ActiveTabbleMatcher();
    }

    /// <summary>
    /// Async body that completes at once with a header fixed at construction; it is the last step
    /// of the chain BuildFilePanelHeaderAsync returns.
    /// </summary>
    internal sealed class StyleResultAsync : FSharpFunc<AsyncActivation<PanelHeader>, AsyncReturn>
    {
        public PanelHeader value;

        internal StyleResultAsync(PanelHeader value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<PanelHeader> ctxt)
        {
            // Success hands the value straight to the continuation in ctxt; nothing waits here.
            return AsyncActivation<PanelHeader>.Success(ctxt, value);
        }
    }

    internal sealed class BuildFilePanelHeaderAsync : FSharpFunc<Unit, FSharpAsync<PanelHeader>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Search text as typed, stored untrimmed in the header tuple.
        /// </summary>
        public string file_filter_untrimmed;
        /// <summary>
        /// Formula key chosen by FilePanelHeaderBinder, either a single tabble or a combo.
        /// </summary>
        public Tabbles_decl.formula_key fk;

        internal BuildFilePanelHeaderAsync(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, string file_filter_untrimmed, Tabbles_decl.formula_key fk)
        {
            this.fp = fp;
            this.uid = uid;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.fk = fk;
        }

        /// <summary>
        /// All UI changes here happen when the binder invokes this closure. The async it returns
        /// writes the heading of the panel (what it shows and how its files are sorted) into the
        /// label, then yields the header.
        /// </summary>
        public override FSharpAsync<PanelHeader> Invoke(Unit _arg7)
        {
            // Clearing first matters because AddInlineToLabel only appends; without it, a second
            // run would show the old heading followed by the new one.
            fp.lbl_what_files_you_are_viewing.Inlines.Clear();

            string menuTitle = Misc.string_of_formula_for_menu(fk, uid);
            ((System.Windows.Window)fp).Title = menuTitle;
            // The file list's scroll position returns to the top together with the new title.
            fp.svFiles.ScrollToHome();

            // FindResource throws if no resource with this key can be reached from the panel, so
            // the key must exist in the panel's or the application's resources.
            var treeItemStyle = (System.Windows.Style)fp.FindResource("TreeViewItemStyleTreeFpanel");
            // True when any active tabble in fp.ats is a folder; an empty fp.ats gives false.
            bool thereIsAFolderInAtb = SeqModule.Exists<Tabbles_decl.activeTabbleAndData>(ActiveTabbleMatcher.Instance, fp.ats);

            // The tuple holds style, filter text, folder flag and key, in that order. It is built
            // before the heading is written, so it reflects the state at this moment.
            var header = new PanelHeader(treeItemStyle, file_filter_untrimmed, thereIsAFolderInAtb, fk);
            // The two singletons go to inlinesOfFkForFilePanel along with fp, fk and uid; the
            // result is a list of inlines produced asynchronously.
            FSharpAsync<FSharpList<Inline>> inlines = MiscAfterDb2.inlinesOfFkForFilePanel<TaggerLibCSharp.wnd_file_panel, RebuildFilePanelFunc>(fp, FileSortMenuFiller.Instance, RebuildFilePanelFunc.Instance, fk, uid);
            // When the list arrives, each inline is appended to the label in list order; an empty
            // list leaves the label empty.
            FSharpAsync<Unit> heading = DefaultAsyncBuilder.Bind(inlines, FSharpFunc<FSharpList<Inline>, FSharpAsync<Unit>>.FromConverter(l => DefaultAsyncBuilder.For(l, new AddInlineToLabel(fp))));
            // The heading runs first and the prebuilt header is returned after it. An exception
            // while building the inlines propagates, so no header is returned.
            return AsyncPrimitives.MakeAsync<PanelHeader>(new BindHeaderAsync(heading, FSharpFunc<Unit, FSharpAsync<PanelHeader>>.FromConverter(_ => AsyncPrimitives.MakeAsync<PanelHeader>(new StyleResultAsync(header)))));
        }
    }

    /// <summary>
    /// Async body that runs computation and then passes its unit result to binder; here it puts the
    /// heading before the header result.
    /// </summary>
    internal sealed class BindHeaderAsync : FSharpFunc<AsyncActivation<PanelHeader>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<PanelHeader>> binder;

        internal BindHeaderAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<PanelHeader>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<PanelHeader> ctxt)
        {
            return AsyncPrimitives.Bind<PanelHeader, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class FilePanelHeaderBinder : FSharpFunc<Unit, FSharpAsync<PanelHeader>>
    {
        /// <summary>
        /// Panel whose address bar (ats) and search box are read here, and whose heading the
        /// delayed body writes.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        internal FilePanelHeaderBinder(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        /// <summary>
        /// Reads the search text and the address bar, from which the header is built.
        /// </summary>
        public override FSharpAsync<PanelHeader> Invoke(Unit unitVar)
        {
            // Keeps only the current tab of each active tabble, in the order of fp.ats.
            FSharpList<Tabbles_decl.phTabble> aks = ListModule.Map(FSharpFunc<Tabbles_decl.activeTabbleAndData, Tabbles_decl.phTabble>.FromConverter(at => at.atdAt.CurrentTab), fp.ats);
            // The test is true only for a list of exactly one element, because the tail of [a] is
            // the empty list, whose own tail is null. One tab gives FkTabble a; zero tabs give
            // FkCombo []; [a; b] gives FkCombo [a; b].
            Tabbles_decl.formula_key fk = aks.TailOrNull != null && aks.TailOrNull.TailOrNull == null ? Tabbles_decl.formula_key.NewFkTabble(aks.HeadOrDefault) : Tabbles_decl.formula_key.NewFkCombo(aks);
            // The search text is read when the binder runs. The title, heading and scroll changes
            // wait until the delayed async starts.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new BuildFilePanelHeaderAsync(fp, uid, fp.txt_search.Text, fk));
        }
    }

    /// <summary>
    /// Same bind step as BindHeaderAsync; DisposeThenHeaderAsync uses it to run the disp async
    /// before the header binder.
    /// </summary>
    internal sealed class SequenceHeaderAsync : FSharpFunc<AsyncActivation<PanelHeader>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<PanelHeader>> binder;

        internal SequenceHeaderAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<PanelHeader>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<PanelHeader> ctxt)
        {
            return AsyncPrimitives.Bind<PanelHeader, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that first awaits the async from Tabbles_decl.disp, so the address bar and
    /// search text are read only after that async completes.
    /// </summary>
    internal sealed class DisposeThenHeaderAsync : FSharpFunc<Unit, FSharpAsync<PanelHeader>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        internal DisposeThenHeaderAsync(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        public override FSharpAsync<PanelHeader> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            // Each invocation gets a new binder carrying the same panel and user data.
            FSharpFunc<Unit, FSharpAsync<PanelHeader>> next = new FilePanelHeaderBinder(fp, uid);
            return AsyncPrimitives.MakeAsync<PanelHeader>(new SequenceHeaderAsync(dispatch, next));
        }
    }

    /// <summary>
    /// Stateless adapter that exposes mainRec.fillFileSortMenu as an F# function value taking both
    /// arguments in one call.
    /// </summary>
    internal sealed class FileSortMenuFiller : OptimizedClosures.FSharpFunc<ContextMenu, TaggerLibCSharp.wnd_file_panel, Unit>
    {
        internal FileSortMenuFiller()
        {
        }

        public override Unit Invoke(ContextMenu me, TaggerLibCSharp.wnd_file_panel fp)
        {
            mainRec.fillFileSortMenu(me, fp);
            // F# represents unit as null, so null is the unit result.
            return null;
        }

        internal static readonly FileSortMenuFiller Instance = new FileSortMenuFiller();
    }

    /// <summary>
    /// Stateless adapter that forwards its four arguments unchanged to mainSplit3.rebuildFilePanel.
    /// </summary>
    internal sealed class RebuildFilePanelFunc : OptimizedClosures.FSharpFunc<Misc.file_panel_rebuild_option, bool, TaggerLibCSharp.wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>
    {
        internal RebuildFilePanelFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(Misc.file_panel_rebuild_option _ricalc_files2, bool _stampa_perc, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
        {
            return mainSplit3.rebuildFilePanel(_ricalc_files2, _stampa_perc, fp, ctToHighlight);
        }

        internal static readonly RebuildFilePanelFunc Instance = new RebuildFilePanelFunc();
    }

    /// <summary>
    /// Loop body for DefaultAsyncBuilder.For in BuildFilePanelHeaderAsync.
    /// </summary>
    internal sealed class AddInlineToLabel : FSharpFunc<Inline, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;

        internal AddInlineToLabel(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Inline inl)
        {
            // This touches a WPF element, so it must run on the thread that owns the panel.
            fp.lbl_what_files_you_are_viewing.Inlines.Add(inl);
            // Zero is an already completed unit async, so the loop moves to the next inline at
            // once.
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Stateless continuation that discards its unit input and finishes; it closes the add-items
    /// chain.
    /// </summary>
    internal sealed class EmptyUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg16)
        {
            return DefaultAsyncBuilder.Zero();
        }

        internal static readonly EmptyUnitAsync Instance = new EmptyUnitAsync();
    }

    /// <summary>
    /// Unit-to-unit bind step; AddItemsToPanelAsync uses it to run addItems and then
    /// EmptyUnitAsync.
    /// </summary>
    internal sealed class BindUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class AddItemsToPanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        /// <summary>
        /// Passed unchanged to addCtItemsToFp as its first argument.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolderSortedFiltered;

        internal AddItemsToPanelAsync(TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolderSortedFiltered)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolderSortedFiltered = ctsFromFolderSortedFiltered;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg15)
        {
            // Arguments follow addCtItemsToFp's parameter order. DispatcherPriority.Normal fixes
            // the generic argument, and the null fills the parameter at its position.
            FSharpAsync<Unit> addItems = mainRec.addCtItemsToFp<System.Windows.Threading.DispatcherPriority>(
                terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
                FSharpOption<bool>.Some(true),
                fp,
                ctsFromFolderSortedFiltered,
                null,
                ctToHighlight,
                thereIsAFolderInAtb,
                file_filter_untrimmed,
                System.Windows.Threading.DispatcherPriority.Normal,
                uid);
            // Binding to EmptyUnitAsync gives a unit async that completes when addItems does.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync2(addItems, EmptyUnitAsync.Instance));
        }
    }

    /// <summary>
    /// Bind step that RefreshFilePanelAsync uses to run the draw-right check before adding items.
    /// </summary>
    internal sealed class BindAddItemsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAddItemsAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Refresh step: UI preparation runs as soon as it is invoked, then it returns an async that
    /// runs the draw-right check followed by adding items.
    /// </summary>
    internal sealed class RefreshFilePanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        /// <summary>
        /// Id of this run, passed to CheckDrawRightAsync.
        /// </summary>
        public long myUniqueId;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolderSortedFiltered;

        internal RefreshFilePanelAsync(TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolderSortedFiltered)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolderSortedFiltered = ctsFromFolderSortedFiltered;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            // PrepareFilePanel runs immediately when this closure is invoked, not inside the
            // returned async.
            mainSplit3.PrepareFilePanel(fp, ctToHighlight, null);

            // The status text comes from the resource string through Tabbles_decl.sd, and the bar
            // is made visible so the message shows while items are added.
            fp.lblStatusBar.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.displayingFilesInFolder);
            fp.dpStatusBar.Visibility = Visibility.Visible;

            // Items are added only after this async completes without error; an exception skips
            // AddItemsToPanelAsync.
            FSharpAsync<Unit> drawRightCheck = mainSplit3.CheckDrawRightAsync(fp, myUniqueId, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> addItems = new AddItemsToPanelAsync(fp, ctToHighlight, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolderSortedFiltered);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAddItemsAsync(drawRightCheck, addItems));
        }
    }

    /// <summary>
    /// Unit-to-unit bind step with the same shape as BindAddItemsAsync.
    /// </summary>
    internal sealed class BindRefreshAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindRefreshAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Reads the long stored for this panel in the shared Misc.gThreadEntitledToDrawFilePanel
    /// table, which is keyed by panel. The string literal is passed to Misc.itemDicDebug with the
    /// lookup.
    /// </summary>
    internal sealed class ReadDrawThreadId : FSharpFunc<Unit, long>
    {
        public TaggerLibCSharp.wnd_file_panel fp;

        internal ReadDrawThreadId(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override long Invoke(Unit unitVar0)
        {
            return Misc.itemDicDebug<TaggerLibCSharp.wnd_file_panel, long>(Misc.gThreadEntitledToDrawFilePanel, fp, "gh9ifjdhjshsd2");
        }
    }

    /// <summary>
    /// Async body that completes at once with a fixed bool.
    /// </summary>
    internal sealed class BoolResultAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool value;

        internal BoolResultAsync(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Turns the stored id into the answer to whether a run other than this one holds the right.
    /// </summary>
    internal sealed class IsOtherThreadCheck : FSharpFunc<long, FSharpAsync<bool>>
    {
        public long myUniqueId;

        internal IsOtherThreadCheck(long myUniqueId)
        {
            this.myUniqueId = myUniqueId;
        }

        public override FSharpAsync<bool> Invoke(long threadCheHaIlDiritto)
        {
            // With myUniqueId 7, a stored 7 gives false and a stored 8 gives true.
            bool anotherThreadIsEntitled = threadCheHaIlDiritto != myUniqueId;
            return AsyncPrimitives.MakeAsync<bool>(new BoolResultAsync(anotherThreadIsEntitled));
        }
    }

    /// <summary>
    /// Runs an async that yields an id, then passes the id to binder; the bool from binder becomes
    /// the result.
    /// </summary>
    internal sealed class BindThreadCheckAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<long> computation;
        public FSharpFunc<long, FSharpAsync<bool>> binder;

        internal BindThreadCheckAsync(FSharpAsync<long> computation, FSharpFunc<long, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, long>(ctxt, computation, binder);
        }
    }
}
