/*
 * These classes run one async filtering step over rows already loaded from the database.
 * TablesLoadStarter takes eight DataTables in a fixed order and creates fresh lookup collections.
 * It loops over the rows of one table with DataRowHandler, and only after that loop finishes does
 * it start a deferred FilterStateWithCtPasses computation that receives the same collections. The
 * AsyncBindStep classes and the thunk classes chain those two computations in sequence.
 * FilterState and FileListBuilder hold the same query options, with other sets of tables and
 * collections.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using static Tabbles_decl;

public static partial class sqlServerInterop
{
    internal sealed partial class FilterState : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// FilterState carries the query options and loaded tables. Where FilterStateWithCtPasses
        /// has the raw negative-pattern table and a flat list, FilterState has a per-id dictionary
        /// of pattern lists and a list of negative-pattern entries.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public TextBlock fp_lblStatusBar;
        public bool searchInFileContent;
        public IEnumerable<phTabble> openTags;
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
        public FSharpList<ctInDbFormat> originalCtsFromFolder;
        /// <summary>
        /// Every DataTable is held by reference, so any change made through this object is seen by
        /// every other holder of the same table.
        /// </summary>
        public DataTable dtCts;
        public DataTable dtTagsOfCts;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        public DataTable dtComments;
        public DataTable dtCtPassesOtherFilterServerSide;
        /// <summary>
        /// Both dictionaries are keyed by int ids. A duplicate key passed to Add on either one
        /// throws, while the indexer overwrites silently.
        /// </summary>
        public Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, phTabble> tabbleOfIdTag;
        public Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        /// <summary>
        /// This groups pattern entries under an int key. FilterStateWithCtPasses keeps the same
        /// kind of entries as a flat List instead.
        /// </summary>
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public List<ctPassesPatternServerSideNeg> ctpassesListNeg;

        /// <summary>
        /// The constructor stores each argument unchanged, with no null checks and no copying. The
        /// lists, dictionaries and tables are therefore shared with whoever built this object.
        /// </summary>
        internal FilterState(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<phTabble> openTags,
            bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts,
            bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
            FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<ctInDbFormat> originalCtsFromFolder,
            DataTable dtCts, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag,
            DataTable dtComments, DataTable dtCtPassesOtherFilterServerSide,
            Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, phTabble> tabbleOfIdTag,
            Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble,
            Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide,
            List<ctPassesPatternServerSideNeg> ctpassesListNeg)
        {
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
            this.dtCts = dtCts;
            this.dtTagsOfCts = dtTagsOfCts;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            this.dtComments = dtComments;
            this.dtCtPassesOtherFilterServerSide = dtCtPassesOtherFilterServerSide;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.ctpassesListNeg = ctpassesListNeg;
        }
    }

    /// <summary>
    /// This closure ignores its unit argument and hands back a computation that was built
    /// beforehand. It can serve as the continuation of a Bind whose first step yields unit.
    /// </summary>
    internal sealed class ResultComputationThunk : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// The same instance is returned on every Invoke, so the computation is built only once,
        /// however often the closure is called.
        /// </summary>
        public FSharpAsync<suggestedTabblesAndCts1> computation2;

        internal ResultComputationThunk(FSharpAsync<suggestedTabblesAndCts1> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// The unit value carries no data. Returning the stored computation does not start it: it
        /// runs only when the enclosing async runs it.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// This is the body of an async that runs computation1 and then continues with part2. It has
    /// the same shape as AsyncBindStepAlt and AsyncBindStepBase.
    /// </summary>
    internal sealed class AsyncBindStep3 : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2;

        internal AsyncBindStep3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            // Bind starts computation1 under the caller's activation, and only after it completes
            // with unit does it call part2 and continue with the async that part2 returns. If
            // computation1 fails or is cancelled, part2 is never called and the failure reaches
            // ctxt.
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class FilterStateWithCtPasses : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// This state is built by TablesLoadStarter.Invoke before the row loop has run. Its
        /// Delay-wrapped work therefore starts only after the loop has finished with ctpassesList.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public TextBlock fp_lblStatusBar;
        public bool searchInFileContent;
        public IEnumerable<phTabble> openTags;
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
        public FSharpList<ctInDbFormat> originalCtsFromFolder;
        public DataTable dtCts;
        public DataTable dtTagsOfCts;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        public DataTable dtComments;
        /// <summary>
        /// The negative-pattern table is kept here as raw rows. Unlike the positive-pattern table,
        /// it is not turned into a list before this step starts.
        /// </summary>
        public DataTable dtCtPassesPatternServerSideNeg;
        public DataTable dtCtPassesOtherFilterServerSide;
        public Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, phTabble> tabbleOfIdTag;
        public Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        /// <summary>
        /// This is the same List instance that TablesLoadStarter.Invoke passes to DataRowHandler,
        /// so whatever the loop leaves in it is what this step sees.
        /// </summary>
        public List<ctPassesPatternServerSide> ctpassesList;

        /// <summary>
        /// The constructor stores its arguments as they are. The dictionaries arrive empty from
        /// TablesLoadStarter.Invoke, and ctpassesList is shared rather than copied.
        /// </summary>
        internal FilterStateWithCtPasses(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<phTabble> openTags,
            bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts,
            bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
            FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<ctInDbFormat> originalCtsFromFolder,
            DataTable dtCts, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag,
            DataTable dtComments, DataTable dtCtPassesPatternServerSideNeg, DataTable dtCtPassesOtherFilterServerSide,
            Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, phTabble> tabbleOfIdTag,
            Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble,
            List<ctPassesPatternServerSide> ctpassesList)
        {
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
            this.dtCts = dtCts;
            this.dtTagsOfCts = dtTagsOfCts;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            this.dtComments = dtComments;
            this.dtCtPassesPatternServerSideNeg = dtCtPassesPatternServerSideNeg;
            this.dtCtPassesOtherFilterServerSide = dtCtPassesOtherFilterServerSide;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.ctpassesList = ctpassesList;
        }
    }

    /// <summary>
    /// This closure works like ResultComputationThunk. TablesLoadStarter uses it as the
    /// continuation after the row loop and passes it the Delay-wrapped FilterStateWithCtPasses
    /// computation.
    /// </summary>
    internal sealed class DelayedResultThunk : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        public FSharpAsync<suggestedTabblesAndCts1> computation2;

        internal DelayedResultThunk(FSharpAsync<suggestedTabblesAndCts1> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// The unit result of the row loop is discarded. Only the loop's side effects on the shared
        /// collections matter to the next step.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// TablesLoadStarter passes this to MakeAsync so that the row loop (computation1) completes
    /// before part2 is asked for the filtering computation.
    /// </summary>
    internal sealed class AsyncBindStepAlt : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2;

        internal AsyncBindStepAlt(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// This closure receives the query options and the array of loaded tables. When invoked, it
    /// builds the async that processes the positive-pattern rows and then runs the filtering step.
    /// </summary>
    internal sealed class TablesLoadStarter : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public TextBlock fp_lblStatusBar;
        public bool searchInFileContent;
        public IEnumerable<phTabble> openTags;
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
        public FSharpList<ctInDbFormat> originalCtsFromFolder;
        /// <summary>
        /// The array is read by position: 0 holds ct rows, 1 tags of cts, 2 accessible tabbles with
        /// init data, 3 child-of-tag links, 4 comments, 5 positive-pattern matches, 6
        /// negative-pattern matches and 7 other server-side filter results.
        /// </summary>
        public DataTable[] dts;

        internal TablesLoadStarter(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<phTabble> openTags,
            bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts,
            bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
            FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<ctInDbFormat> originalCtsFromFolder,
            DataTable[] dts)
        {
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
            this.dts = dts;
        }

        /// <summary>
        /// Invoke only builds the computation and returns it. No rows are read until the returned
        /// async is started.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            // All eight indexes are read first, so an array with fewer than eight tables throws
            // IndexOutOfRangeException here, before any async is built. Any entries past index 7
            // are ignored.
            var dtCts = dts[0];
            var dtTagsOfCts = dts[1];
            var dtAllTabbles = dts[2];
            var dtTabbleIsChildOfTag = dts[3];
            var dtComments = dts[4];
            // Table 5 is consumed only by the row loop below and is not passed on to
            // FilterStateWithCtPasses. Its contents reach that step only through ctpassesList.
            var dtCtPassesPatternServerSide = dts[5];
            var dtCtPassesPatternServerSideNeg = dts[6];
            var dtCtPassesOtherFilterServerSide = dts[7];

            // The collections are created when Invoke is called, not when the async runs. The loop
            // and the later step both hold these exact instances.
            var ctOfIdCtChePassaFiltri = new Dictionary<int, ctInDbFormat>();
            var tabbleOfIdTag = new Dictionary<int, phTabble>();
            var tabbleWithInitDataOfTabble = new Dictionary<phTabble, logicalTabbleWithInitData>();
            var ctpassesList = new List<ctPassesPatternServerSide>();

            // For enumerates the table's rows one at a time inside the async and runs
            // DataRowHandler on each row in order. With zero rows, the loop completes at once and
            // ctpassesList stays as created.
            FSharpAsync<Unit> lambda = ExtraTopLevelOperators.DefaultAsyncBuilder.For<DataRow>(
                dtCtPassesPatternServerSide.AsEnumerable(),
                new DataRowHandler(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, ctpassesList));

            // Delay defers FilterStateWithCtPasses.Invoke until this computation is started.
            // Constructing it here is safe even though ctpassesList has not been filled yet.
            FSharpAsync<suggestedTabblesAndCts1> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<suggestedTabblesAndCts1>(
                new FilterStateWithCtPasses(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags,
                    isGen, isNotUrl, isNotGen, extName, negExts,
                    isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2,
                    patterns, patternsNeg, originalCtsFromFolder,
                    dtCts, dtTagsOfCts, dtAllTabbles, dtTabbleIsChildOfTag, dtComments,
                    dtCtPassesPatternServerSideNeg, dtCtPassesOtherFilterServerSide,
                    ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, ctpassesList));

            // Through the thunk, the continuation ignores the loop's unit result and always yields
            // the one prebuilt computation2.
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> afterRows = new DelayedResultThunk(computation2);
            // MakeAsync wraps the bind step into an async. Running it performs the row loop, then
            // computation2, and yields computation2's suggestedTabblesAndCts1 as the overall
            // result.
            return AsyncPrimitives.MakeAsync<suggestedTabblesAndCts1>(new AsyncBindStepAlt(lambda, afterRows));
        }
    }

    /// <summary>
    /// This bind step has the same behaviour as AsyncBindStep3 and AsyncBindStepAlt: it runs
    /// computation and, once that completes with unit, continues with the async that binder
    /// returns.
    /// </summary>
    internal sealed class AsyncBindStepBase : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder;

        internal AsyncBindStepBase(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class FileListBuilder : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// FileListBuilder holds the same option fields as TablesLoadStarter, and it too takes an
        /// unsplit DataTable array rather than individual tables.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public TextBlock fp_lblStatusBar;
        public bool searchInFileContent;
        public IEnumerable<phTabble> openTags;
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
        public FSharpList<ctInDbFormat> originalCtsFromFolder;
        /// <summary>
        /// DataTables plays the role of TablesLoadStarter.dts. The shown code does not fix its
        /// length or order.
        /// </summary>
        public DataTable[] DataTables;
    }
}
