/*
 * Chains of F# async closures, written out by hand, drive two computations through nested Bind
 * steps. DisposeThenBuildFileList awaits Tabbles_decl.disp(). FileListBuilder then writes the
 * status bar text, awaits Tabbles_decl.bg() and continues with TablesLoadStarter, passing the
 * filter arguments and DataTable array through unchanged. BuildTabbleLookup awaits bg(), fills an
 * idTag-to-tabble Dictionary from every row of the first DataTable, awaits bg() again and hands
 * that dictionary, both tables and the directly associated tabbles to
 * computeSuggestedTabblesOfTabblesDirectlyAssociatedToCts. Calling the outer Invoke only builds an
 * FSharpAsync, and each binder's Invoke runs only after the computation bound before it has
 * completed.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class sqlServerInterop {

    internal sealed partial class FileListBuilder : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> {
        /// <summary>
        /// Keeps the filter arguments so Invoke can forward them to TablesLoadStarter; of these,
        /// Invoke reads only fp_lblStatusBar itself.
        /// </summary>
        internal FileListBuilder(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<Tabbles_decl.phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder, DataTable[] dataTables) {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.searchInFileContent = searchInFileContent;
            this.openTags = openTags;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.originalCtsFromFolder = originalCtsFromFolder;
            this.DataTables = dataTables;
        }

        /// <summary>
        /// The status text is written before bg() is awaited, so it runs on the thread this
        /// continuation is on. A WPF TextBlock may be written only from its owning thread, which is
        /// why DisposeThenBuildFileList awaits disp() before invoking this.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar) {
            fp_lblStatusBar.Text = Tabbles_decl.sd(Resource1.buildingFileList);
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            // Only the binder object is built here; TablesLoadStarter.Invoke is called by Bind
            // after bg() completes, not now.
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> loadTables = new TablesLoadStarter(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, DataTables);
            // Wrapping the bind step in MakeAsync defers both bg() and the binder until the
            // returned async is run.
            return AsyncPrimitives.MakeAsync<suggestedTabblesAndCts1>(new AsyncBindStepBase(toBackground, loadTables));
        }
    }

    /// <summary>
    /// One Bind step of the file-list chain: it runs a Unit computation and then continues with the
    /// binder's async, whose result becomes the result of this step.
    /// </summary>
    internal sealed class AsyncBindStep4 : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder;

        internal AsyncBindStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt) {
            // Bind starts computation with ctxt's continuation; when it succeeds, binder is
            // applied to its Unit and the resulting async completes ctxt, while failure or
            // cancellation of computation skips the binder.
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step of the file-list chain: it first awaits disp() and only then lets FileListBuilder
    /// touch the status bar and start loading.
    /// </summary>
    internal sealed class DisposeThenBuildFileList : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> {
        /// <summary>
        /// Each public field mirrors one constructor argument and is passed unchanged to
        /// FileListBuilder.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public TextBlock fp_lblStatusBar;
        public bool searchInFileContent;
        public IEnumerable<Tabbles_decl.phTabble> openTags;
        public bool isGen;
        public bool isNotUrl;
        public bool isNotGen;
        public FSharpOption<string> extName;
        public FSharpList<string> negExts;
        public bool isUrlIsOpen;
        public bool isTaggedIsOpen;
        public bool isAFolderIsOpen;
        public bool isNotAFolderIsOpen;
        public bool isNotTaggedIsOpen2;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        public FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder;
        public DataTable[] DataTables;

        internal DisposeThenBuildFileList(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<Tabbles_decl.phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder, DataTable[] dataTables) {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.searchInFileContent = searchInFileContent;
            this.openTags = openTags;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.originalCtsFromFolder = originalCtsFromFolder;
            this.DataTables = dataTables;
        }

        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar) {
            // disp() is awaited first so that the TextBlock write in FileListBuilder.Invoke
            // happens after it.
            FSharpAsync<Unit> toDispatcher = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> buildFileList = new FileListBuilder(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, DataTables);
            // Nothing runs until the returned async is started; FileListBuilder is only
            // constructed at this point.
            return AsyncPrimitives.MakeAsync<suggestedTabblesAndCts1>(new AsyncBindStep4(toDispatcher, buildFileList));
        }
    }

    /// <summary>
    /// Loop body run once per DataRow by the async For in TabbleLookupBuilder; its only effect is
    /// adding entries to the shared tabbleOfIdTag dictionary.
    /// </summary>
    internal sealed class TagIdRowHandler : FSharpFunc<DataRow, FSharpAsync<Unit>> {
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;

        internal TagIdRowHandler(Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag) {
            this.tabbleOfIdTag = tabbleOfIdTag;
        }

        public override FSharpAsync<Unit> Invoke(DataRow r) {
            // Rows with a null idTag are skipped, because the (int) cast below would throw on
            // DBNull.
            if (r.IsNull("idTag")) {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The cast unboxes the column value and succeeds only when it is an Int32; any other
            // stored type throws InvalidCastException.
            int idTag = (int)r["idTag"];
            // A None option is represented as null in F#, so the null test below means the row
            // could not be turned into tabble init data and is skipped.
            FSharpOption<Tabbles_decl.logicalTabbleWithInitData> tabbleInitData = sqlServerInterop.tabbleInitDataOfDataRow(r);
            if (tabbleInitData == null) {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            Tabbles_decl.logicalTabbleWithInitData loTaInitData = tabbleInitData.Value;
            // The indexer overwrites existing keys, so a duplicate idTag keeps the tabble of the
            // last matching row. For rows with idTag 5, null and 7 where row 7 yields None, the
            // dictionary ends as {5 → that row's ltiLt}.
            tabbleOfIdTag[idTag] = loTaInitData.ltiLt;
            // Zero() is the completed Unit async, so each row finishes at once and the For loop
            // moves to the next row.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Final step of the suggestion chain: it completes the activation immediately with a value
    /// that was already computed.
    /// </summary>
    internal sealed class ResultReturner : FSharpFunc<AsyncActivation<suggestedTabblesCalculationOutputIntermediate>, AsyncReturn> {
        public suggestedTabblesCalculationOutputIntermediate suggested;

        internal ResultReturner(suggestedTabblesCalculationOutputIntermediate suggested) {
            this.suggested = suggested;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesCalculationOutputIntermediate> ctxt) {
            return AsyncActivation<suggestedTabblesCalculationOutputIntermediate>.Success(ctxt, suggested);
        }
    }

    /// <summary>
    /// Binder that runs after bg() in ComputeSuggestionsAsync. It does the suggestion computation
    /// synchronously inside Invoke, so the work happens on the thread that continuation runs on.
    /// </summary>
    internal sealed class SuggestionComputer : FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> {
        public FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;

        internal SuggestionComputer(FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag) {
            this.tabblesDirectlyAssociatedToSomeCt = tabblesDirectlyAssociatedToSomeCt;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            this.tabbleOfIdTag = tabbleOfIdTag;
        }

        public override FSharpAsync<suggestedTabblesCalculationOutputIntermediate> Invoke(Unit unitVar) {
            // tabbleOfIdTag must already be filled here; this holds because TabbleLookupBuilder
            // runs the row loop before this Invoke is reached.
            suggestedTabblesCalculationOutputIntermediate suggested = sqlServerInterop.computeSuggestedTabblesOfTabblesDirectlyAssociatedToCts(tabblesDirectlyAssociatedToSomeCt, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, tabbleOfIdTag);
            return AsyncPrimitives.MakeAsync<suggestedTabblesCalculationOutputIntermediate>(new ResultReturner(suggested));
        }
    }

    /// <summary>
    /// Bind step pairing the bg() await with SuggestionComputer; it has the same semantics as the
    /// other bind steps in this class.
    /// </summary>
    internal sealed class AsyncBindSuggestion : FSharpFunc<AsyncActivation<suggestedTabblesCalculationOutputIntermediate>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> binder;

        internal AsyncBindSuggestion(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesCalculationOutputIntermediate> ctxt) {
            return AsyncPrimitives.Bind<suggestedTabblesCalculationOutputIntermediate, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body that awaits bg() once more and then computes the suggestions from the captured
    /// tables and dictionary.
    /// </summary>
    internal sealed class ComputeSuggestionsAsync : FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> {
        public FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;

        internal ComputeSuggestionsAsync(FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag) {
            this.tabblesDirectlyAssociatedToSomeCt = tabblesDirectlyAssociatedToSomeCt;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            this.tabbleOfIdTag = tabbleOfIdTag;
        }

        public override FSharpAsync<suggestedTabblesCalculationOutputIntermediate> Invoke(Unit unitVar) {
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> compute = new SuggestionComputer(tabblesDirectlyAssociatedToSomeCt, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, tabbleOfIdTag);
            // Only the bind is assembled here; bg() and SuggestionComputer run when the async is
            // started.
            return AsyncPrimitives.MakeAsync<suggestedTabblesCalculationOutputIntermediate>(new AsyncBindSuggestion(toBackground, compute));
        }
    }

    /// <summary>
    /// Binder that discards its Unit argument and returns an async built in advance, so sequencing
    /// the two parts needs no extra allocation per call.
    /// </summary>
    internal sealed class ReturnAsyncStep : FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> {
        public FSharpAsync<suggestedTabblesCalculationOutputIntermediate> computation2;

        internal ReturnAsyncStep(FSharpAsync<suggestedTabblesCalculationOutputIntermediate> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<suggestedTabblesCalculationOutputIntermediate> Invoke(Unit unitVar) {
            return computation2;
        }
    }

    /// <summary>
    /// Bind step running the row-processing loop to completion before handing control to part2.
    /// </summary>
    internal sealed class SequencedAsyncBind : FSharpFunc<AsyncActivation<suggestedTabblesCalculationOutputIntermediate>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> part2;

        internal SequencedAsyncBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesCalculationOutputIntermediate> ctxt) {
            // If any row handler throws, computation1 fails and part2 never runs, so no
            // suggestions are computed from a partly filled dictionary.
            return AsyncPrimitives.Bind<suggestedTabblesCalculationOutputIntermediate, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Binder that runs after the first bg() await in BuildTabbleLookup. It splits the table array,
    /// builds the idTag lookup and sequences the suggestion computation after it.
    /// </summary>
    internal sealed class TabbleLookupBuilder : FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> {
        public FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt;
        public DataTable[] DataTables;

        internal TabbleLookupBuilder(FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt, DataTable[] dataTables) {
            this.tabblesDirectlyAssociatedToSomeCt = tabblesDirectlyAssociatedToSomeCt;
            this.DataTables = dataTables;
        }

        public override FSharpAsync<suggestedTabblesCalculationOutputIntermediate> Invoke(Unit unitVar) {
            // The array must hold at least two tables, the tabble rows with init data first and
            // the child-of-tag rows second; a shorter array throws IndexOutOfRangeException.
            DataTable dtAllTabblesIHaveAccessToWithInitData = DataTables[0];
            DataTable dtTabbleIsChildOfTag = DataTables[1];
            // The dictionary is shared by reference between the row loop, which fills it, and the
            // suggestion computation, which reads it; it starts empty on each Invoke.
            Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag = new Dictionary<int, Tabbles_decl.phTabble>();
            // For builds an async that runs TagIdRowHandler on each row in table order, one after
            // another; an empty table leaves the dictionary empty.
            FSharpAsync<Unit> preprocessInitialDataFromDb = ExtraTopLevelOperators.DefaultAsyncBuilder.For<DataRow>(dtAllTabblesIHaveAccessToWithInitData.AsEnumerable(), new TagIdRowHandler(tabbleOfIdTag));
            // Delay keeps ComputeSuggestionsAsync.Invoke from running now, while the dictionary is
            // still empty; it is invoked only when computation2 itself is run.
            FSharpAsync<suggestedTabblesCalculationOutputIntermediate> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<suggestedTabblesCalculationOutputIntermediate>(new ComputeSuggestionsAsync(tabblesDirectlyAssociatedToSomeCt, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, tabbleOfIdTag));
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> returnComputation2 = new ReturnAsyncStep(computation2);
            // The loop is bound first and computation2 second, which is the order the shared
            // dictionary depends on.
            return AsyncPrimitives.MakeAsync<suggestedTabblesCalculationOutputIntermediate>(new SequencedAsyncBind(preprocessInitialDataFromDb, returnComputation2));
        }
    }

    /// <summary>
    /// Bind step pairing the first bg() await with TabbleLookupBuilder, with the same semantics as
    /// the other bind steps here.
    /// </summary>
    internal sealed class AsyncBindLookup : FSharpFunc<AsyncActivation<suggestedTabblesCalculationOutputIntermediate>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> binder;

        internal AsyncBindLookup(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesCalculationOutputIntermediate> ctxt) {
            return AsyncPrimitives.Bind<suggestedTabblesCalculationOutputIntermediate, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step of the suggestion chain: it awaits bg() before any table is read, so the row loop
    /// and, after a second bg(), the computation run only in those continuations.
    /// </summary>
    internal sealed class BuildTabbleLookup : FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> {
        public FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt;
        public DataTable[] DataTables;

        internal BuildTabbleLookup(FSharpList<Tabbles_decl.phTabble> tabblesDirectlyAssociatedToSomeCt, DataTable[] dataTables) {
            this.tabblesDirectlyAssociatedToSomeCt = tabblesDirectlyAssociatedToSomeCt;
            this.DataTables = dataTables;
        }

        public override FSharpAsync<suggestedTabblesCalculationOutputIntermediate> Invoke(Unit unitVar) {
            // Calling this Invoke does no table work; TabbleLookupBuilder is constructed but runs
            // only after bg() completes.
            FSharpAsync<Unit> toBackground = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesCalculationOutputIntermediate>> buildLookup = new TabbleLookupBuilder(tabblesDirectlyAssociatedToSomeCt, DataTables);
            return AsyncPrimitives.MakeAsync<suggestedTabblesCalculationOutputIntermediate>(new AsyncBindLookup(toBackground, buildLookup));
        }
    }
}
