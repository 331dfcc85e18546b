/*
 * Builds the asynchronous chain that runs one search and yields a suggestedTabblesAndCts1.
 * QueryIndexStep puts a status message on the bar, awaits Tabbles_decl.bg(), then starts a
 * SearchRunner holding the same inputs. SearchRunner may first run PatternFileSearch over each
 * pattern, filling a new string-to-set dictionary. Only after that loop ends does it start
 * PatternFilterComputation, which gets the same dictionary plus all the filter inputs. The Bind
 * classes each sequence one unit async before a continuation, and DelayedComputation turns a
 * prebuilt async into that continuation. Reference-typed inputs such as DataTables, lists and
 * dictionaries are passed along as references.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class sqlServerInterop
{
    internal sealed partial class DelayedComputation : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// Keeps an async that has already been built, so a bind step can use it as its
        /// continuation without building it again.
        /// </summary>
        internal DelayedComputation(FSharpAsync<suggestedTabblesAndCts1> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores the unit result of the step before it and returns the stored async, which the
        /// bind then starts. Calling this more than once returns the same FSharpAsync object each
        /// time.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequences two steps: runs computation1 to completion, then passes its unit result to part2
    /// and continues with the async that part2 returns, all in the same activation context.
    /// </summary>
    internal sealed class BindContinuation2 : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2;

        internal BindContinuation2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Delegates to AsyncPrimitives.Bind, so cancellation and exceptions from computation1 flow
        /// to ctxt's continuations, and part2 is never invoked if computation1 fails or is
        /// cancelled.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Second stage of the chain, run after Tabbles_decl.bg() completes. It decides whether a
    /// pattern search runs and then hands every captured input, plus the search's result
    /// dictionary, to PatternFilterComputation.
    /// </summary>
    internal sealed class SearchRunner : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// Callback passed through unchanged to PatternFilterComputation; this class never invokes
        /// it itself.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public TextBlock fp_lblStatusBar;
        /// <summary>
        /// Together with configFile.gSearchInWindowsIndex this decides whether the per-pattern
        /// search runs. It is also passed to PatternFileSearch and PatternFilterComputation.
        /// </summary>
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
        /// <summary>
        /// Pattern list iterated by the search loop in Invoke. If it is empty the loop completes at
        /// once and adds nothing to the dictionary.
        /// </summary>
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        public FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder;
        public DataTable dtCts;
        public DataTable dtTagsOfCts;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        /// <summary>
        /// This lookup and the ones below are stored as references, so PatternFilterComputation
        /// works on the caller's own dictionaries rather than on snapshots.
        /// </summary>
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
        public Tabbles_decl.userData ud;

        /// <summary>
        /// Only stores each argument; nothing is checked or evaluated until Invoke runs.
        /// </summary>
        internal SearchRunner(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<Tabbles_decl.phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder, DataTable dtCts, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag, Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide, Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg, Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide, Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt, Tabbles_decl.userData ud)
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
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.commentsOfIdCt = commentsOfIdCt;
            this.ud = ud;
        }

        /// <summary>
        /// Returns a cold async. Nothing in the chain starts until the caller runs it, and each
        /// start calls this method again with a new dictionary.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            // A new dictionary is created for each invocation, so results from one run never leak
            // into the next. The same instance goes to both PatternFileSearch and
            // PatternFilterComputation, and that sharing is how the search's output reaches the
            // filter.
            var myCollection = new Dictionary<string, HashSet<string>>();
            FSharpAsync<Unit> indexSearch;
            // The search runs if either the global config switch or the per-search flag is on. For
            // example, gSearchInWindowsIndex false with searchInFileContent true still searches,
            // and only both false skips it.
            if (configFile.gSearchInWindowsIndex || searchInFileContent)
            {
                // DefaultAsyncBuilder.For runs the PatternFileSearch body once per pattern, in
                // list order, each iteration finishing before the next begins.
                indexSearch = ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>(patterns, new PatternFileSearch(searchInFileContent, myCollection));
            }
            else
            {
                // Zero is an async that completes at once with unit, so the bind below treats both
                // branches the same and myCollection simply stays empty.
                indexSearch = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay defers building the filter step until the delayed async is started. Because it
            // is started only after indexSearch finishes, PatternFilterComputation's work never
            // overlaps the pattern loop that writes myCollection.
            FSharpAsync<suggestedTabblesAndCts1> filterComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<suggestedTabblesAndCts1>(new PatternFilterComputation(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtCts, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, commentsOfIdCt, ud, myCollection));
            // Wraps the delayed filter so it can act as the binder that receives indexSearch's
            // unit result.
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> continuation = new DelayedComputation(filterComputation);
            // Runs indexSearch first and then the filter computation, so the result of the whole
            // stage is the filter's suggestedTabblesAndCts1. A failure in the search skips the
            // filter and propagates to the caller.
            return AsyncPrimitives.MakeAsync<suggestedTabblesAndCts1>(new BindContinuation2(indexSearch, continuation));
        }
    }

    /// <summary>
    /// Same sequencing as BindContinuation2. QueryIndexStep uses it to run the Tabbles_decl.bg()
    /// step before SearchRunner is invoked.
    /// </summary>
    internal sealed class BindStep2 : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder;

        internal BindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// The binder receives unit once computation completes and supplies the async that produces
        /// the final result.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry stage. It sets the status message, awaits Tabbles_decl.bg(), and then hands
    /// over to a new SearchRunner.
    /// </summary>
    internal sealed class QueryIndexStep : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// Fields mirror SearchRunner's and are forwarded to it unchanged when Invoke runs.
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
        public DataTable dtCts;
        public DataTable dtTagsOfCts;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
        public Tabbles_decl.userData ud;

        /// <summary>
        /// Only captures arguments; the status text is not touched until Invoke runs.
        /// </summary>
        internal QueryIndexStep(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<Tabbles_decl.phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder, DataTable dtCts, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag, Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide, Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg, Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide, Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt, Tabbles_decl.userData ud)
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
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.commentsOfIdCt = commentsOfIdCt;
            this.ud = ud;
        }

        /// <summary>
        /// Entry of the chain: a status update, then the bg step, then SearchRunner.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            // Runs synchronously when Invoke is called, before any await. A WPF TextBlock may only
            // be changed on the thread that owns it, so this line relies on Invoke being called
            // there and must stay ahead of the bind.
            fp_lblStatusBar.Text = Tabbles_decl.sd(Resource1.queryingTheWindowsSearchIndex);
            // Obtained as a value here; it does not run until the bind below starts it.
            FSharpAsync<Unit> backgroundSwitch = Tabbles_decl.bg();
            // The runner is built now but its Invoke is called only after backgroundSwitch
            // completes, so SearchRunner's dictionary creation and search setup happen after that
            // step.
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> runner = new SearchRunner(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtCts, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, commentsOfIdCt, ud);
            // Chains the bg step into the runner. The async returned here completes with whatever
            // PatternFilterComputation produces.
            return AsyncPrimitives.MakeAsync<suggestedTabblesAndCts1>(new BindStep2(backgroundSwitch, runner));
        }
    }

    /// <summary>
    /// Same sequencing as BindStep2: runs computation, then passes its unit result to binder and
    /// continues with the async that binder returns.
    /// </summary>
    internal sealed class BindNext : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder;

        internal BindNext(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// A failure or cancellation in computation reaches ctxt directly, and binder is then never
        /// called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class SearchState : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// Holds the same set of search inputs as QueryIndexStep and SearchRunner, as public
        /// fields.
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
        public DataTable dtCts;
        public DataTable dtTagsOfCts;
        public DataTable dtAllTabblesIHaveAccessToWithInitData;
        public DataTable dtTabbleIsChildOfTag;
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        /// <summary>
        /// Per-id comment lists, shared by reference like the other lookups above.
        /// </summary>
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
    }
}
