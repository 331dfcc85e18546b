/*
 * Builds the asynchronous pipeline that yields a suggestedTabblesAndCts1, with each F# async step
 * written as a closure class. PatternFilterComputation optionally runs a loop over patternsNeg
 * that writes into a fresh dictionary. It then starts a delayed SuggestionComputation, which waits
 * for the async from Tabbles_decl.disp() and passes every captured value, including that
 * dictionary, to a FilterFilesState continuation. BindStep and SequencedStep chain one step to the
 * next, and ReturnComputation hands back an async that is already built. The DataTables,
 * dictionaries and TextBlock are passed by reference through every constructor, so a change one
 * step makes to them is visible to later steps. The order matters because the negative-pattern
 * dictionary is read only after the loop has finished.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;


public static partial class sqlServerInterop {

    internal sealed partial class FilterFilesState : FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> {
        /// <summary>
        /// Stores every value the suggestion pipeline needs so the continuation can run later
        /// without reaching back to its caller. The parameter order matches the argument order in
        /// SuggestionComputation.Invoke, and both must change together because many arguments share
        /// a type: swapping two bools or two DataTables would still compile but wire the wrong flag
        /// or table.
        /// </summary>
        internal FilterFilesState(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
            System.Windows.Controls.TextBlock fp_lblStatusBar,
            bool searchInFileContent,
            IEnumerable<Tabbles_decl.phTabble> openTags,
            bool isGen,
            bool isNotUrl, bool isNotGen,
            FSharpOption<string> extName,
            FSharpList<string> negExts,
            bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg,
            FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder,
            System.Data.DataTable dtCts,
            System.Data.DataTable dtTagsOfCts,
            System.Data.DataTable dtAllTabblesIHaveAccessToWithInitData,
            System.Data.DataTable dtTabbleIsChildOfTag,
            Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri,
            Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag,
            Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSide>> dicCtPassesPatternServerSide,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide,
            Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt,
            Tabbles_decl.userData ud,
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower,
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower) {
            // The callback is kept as an unstarted function from unit to async, so nothing runs
            // until the continuation calls it.
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.fp_lblStatusBar = fp_lblStatusBar;
            // All the filter flags below are copied as plain values at construction, so changing
            // them on the creator afterwards does not affect this instance.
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
            // The F# lists are immutable, so sharing them between pipeline stages cannot let one
            // stage alter another's patterns.
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.originalCtsFromFolder = originalCtsFromFolder;
            // These four DataTables are the same instances the caller holds, so rows any stage
            // adds or removes are seen by every other stage holding them.
            this.dtCts = dtCts;
            this.dtTagsOfCts = dtTagsOfCts;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            // Dictionaries are reference types and are shared, not copied, across all closure
            // instances in this chain.
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.commentsOfIdCt = commentsOfIdCt;
            // Unlike the other classes here, the ud argument is stored under the name CurrentUser,
            // so any edit to this class must use that field name.
            this.CurrentUser = ud;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            // This dictionary is the one PatternFilterComputation creates per run and fills
            // through the negative-pattern loop before this object is built.
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
        }
    }

    /// <summary>
    /// One bind step of the async chain: it runs a unit-returning computation, then continues with
    /// the function that produces the suggestion result.
    /// </summary>
    [Serializable]
    internal sealed class BindStep : FSharpFunc<AsyncActivation<sqlServerInterop.suggestedTabblesAndCts1>, AsyncReturn> {
        /// <summary>
        /// Runs first; its unit result is what binder receives.
        /// </summary>
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// Called only after computation completes successfully; the async it returns supplies the
        /// final result of the chain.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> binder;

        /// <summary>
        /// Both parts are stored unstarted, and nothing runs until Invoke receives an activation
        /// context.
        /// </summary>
        internal BindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// The activation context carries the success, exception and cancellation continuations of
        /// the caller.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<sqlServerInterop.suggestedTabblesAndCts1> ctxt) {
            // AsyncPrimitives.Bind starts computation in ctxt, then on success calls binder with
            // its unit result and runs the returned async in the same context, while an exception
            // or cancellation skips binder and goes to ctxt.
            return AsyncPrimitives.Bind<sqlServerInterop.suggestedTabblesAndCts1, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// The delayed body that first awaits Tabbles_decl.disp() and then runs FilterFilesState with
    /// the full captured state.
    /// </summary>
    [Serializable]
    internal sealed class SuggestionComputation : FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> {
        /// <summary>
        /// Function from unit to async unit, forwarded unchanged to FilterFilesState; this class
        /// never calls it.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        /// <summary>
        /// A WPF TextBlock forwarded to later steps; touching it from a non-UI thread would throw,
        /// so whichever step uses it has to marshal to its dispatcher.
        /// </summary>
        public System.Windows.Controls.TextBlock fp_lblStatusBar;
        /// <summary>
        /// Forwarded as is; in PatternFilterComputation the same flag also decides whether the
        /// negative-pattern loop runs at all.
        /// </summary>
        public bool searchInFileContent;
        public IEnumerable<Tabbles_decl.phTabble> openTags;
        public bool isGen;
        public bool isNotUrl;
        public bool isNotGen;
        /// <summary>
        /// An F# option, so None, not null, is the absent case that downstream code should match
        /// on.
        /// </summary>
        public FSharpOption<string> extName;
        public FSharpList<string> negExts;
        public bool isUrlIsOpen;
        public bool isTaggedIsOpen;
        public bool isAFolderIsOpen;
        public bool isNotAFolderIsOpen;
        public bool isNotTaggedIsOpen2;
        /// <summary>
        /// Positive and negative pattern lists travel together, but only patternsNeg was iterated
        /// before this step.
        /// </summary>
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        public FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder;
        public System.Data.DataTable dtCts;
        public System.Data.DataTable dtTagsOfCts;
        public System.Data.DataTable dtAllTabblesIHaveAccessToWithInitData;
        public System.Data.DataTable dtTabbleIsChildOfTag;
        /// <summary>
        /// The dictionaries keyed by int are shared instances passed straight through to
        /// FilterFilesState.
        /// </summary>
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<sqlServerInterop.ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
        public Tabbles_decl.userData ud;
        /// <summary>
        /// Received from the creator of PatternFilterComputation, not built in this chain.
        /// </summary>
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        /// <summary>
        /// Built and filled by PatternFilterComputation.Invoke immediately before this object is
        /// constructed; holds no entries when that loop was skipped or patternsNeg is empty.
        /// </summary>
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;

        /// <summary>
        /// Captures every value FilterFilesState needs; the parameter list mirrors that constructor
        /// one to one.
        /// </summary>
        internal SuggestionComputation(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
            System.Windows.Controls.TextBlock fp_lblStatusBar,
            bool searchInFileContent,
            IEnumerable<Tabbles_decl.phTabble> openTags,
            bool isGen,
            bool isNotUrl, bool isNotGen,
            FSharpOption<string> extName,
            FSharpList<string> negExts,
            bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg,
            FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder,
            System.Data.DataTable dtCts,
            System.Data.DataTable dtTagsOfCts,
            System.Data.DataTable dtAllTabblesIHaveAccessToWithInitData,
            System.Data.DataTable dtTabbleIsChildOfTag,
            Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri,
            Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag,
            Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSide>> dicCtPassesPatternServerSide,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide,
            Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt,
            Tabbles_decl.userData ud,
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower,
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower) {
            // The constructor only copies references and values, with no checks, so a null
            // argument surfaces later in whichever step first uses it.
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
            // Stored here as ud, then passed positionally to the parameter FilterFilesState keeps
            // as CurrentUser.
            this.ud = ud;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
        }

        /// <summary>
        /// Runs each time the enclosing Delay async starts, so disp() and a new FilterFilesState
        /// are created per run rather than once.
        /// </summary>
        public override FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> Invoke(Unit unitVar) {
            // Only builds the async returned by Tabbles_decl.disp(); BindStep is what runs it,
            // ahead of the filtering step.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            // A new continuation that holds the same shared references as this object; the unit it
            // receives from the bind is ignored for data purposes.
            FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> filterFiles =
                new FilterFilesState(
                    terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar,
                    searchInFileContent,
                    openTags,
                    isGen,
                    isNotUrl, isNotGen,
                    extName,
                    negExts,
                    isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2,
                    patterns,
                    patternsNeg,
                    originalCtsFromFolder,
                    dtCts,
                    dtTagsOfCts,
                    dtAllTabblesIHaveAccessToWithInitData,
                    dtTabbleIsChildOfTag,
                    ctOfIdCtChePassaFiltri,
                    tabbleOfIdTag,
                    tabbleWithInitDataOfTabble,
                    dicCtPassesPatternServerSide,
                    dicCtPassesPatternServerSideNeg,
                    dicCtPassesOtherFilterServerSide,
                    commentsOfIdCt,
                    ud,
                    dicFilesCheMatchanoIlPattern_lower,
                    dicFilesCheMatchanoIlPatternNeg_lower);
            // Wraps the bind as an FSharpAsync so the caller's async builder can run it: dispatch
            // first, then the filtering continuation, whose result becomes this async's result.
            return AsyncPrimitives.MakeAsync<sqlServerInterop.suggestedTabblesAndCts1>(new BindStep(dispatch, filterFiles));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and yields an async built in advance, used to run
    /// the suggestion computation after the negative-pattern loop.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> {
        /// <summary>
        /// Built before this object; because it came from Delay, running it again re-runs
        /// SuggestionComputation.Invoke.
        /// </summary>
        public FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> computation2;

        /// <summary>
        /// Stores the async unstarted, and Invoke does not start it either; the Bind that calls
        /// Invoke runs it.
        /// </summary>
        internal ReturnComputation(FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> computation2) {
            this.computation2 = computation2;
        }

        /// <summary>
        /// The same instance is returned on every call, whatever unitVar holds.
        /// </summary>
        public override FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// Performs the same Bind as BindStep, and exists as a separate type for the step after the
    /// negative-pattern loop.
    /// </summary>
    [Serializable]
    internal sealed class SequencedStep : FSharpFunc<AsyncActivation<sqlServerInterop.suggestedTabblesAndCts1>, AsyncReturn> {
        /// <summary>
        /// The negative-pattern loop, or an empty Zero async when that loop is disabled.
        /// </summary>
        public FSharpAsync<Unit> computation1;
        /// <summary>
        /// Receives the unit from computation1 and returns the async to run next.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> part2;

        /// <summary>
        /// Keeps both steps unstarted until Invoke receives an activation context.
        /// </summary>
        internal SequencedStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Runs computation1 to completion first, so part2 and the async it returns see every
        /// dictionary entry computation1 wrote.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<sqlServerInterop.suggestedTabblesAndCts1> ctxt) {
            // An exception from computation1 goes to ctxt and part2 is never called, so no
            // suggestion result is produced for that run.
            return AsyncPrimitives.Bind<sqlServerInterop.suggestedTabblesAndCts1, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Outer step of the chain: it runs the optional negative-pattern loop, then the delayed
    /// suggestion computation, with both sharing a dictionary created per run.
    /// </summary>
    [Serializable]
    internal sealed class PatternFilterComputation : FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> {
        /// <summary>
        /// Fields here match SuggestionComputation except the negative-pattern dictionary, which
        /// Invoke creates rather than receives.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public System.Windows.Controls.TextBlock fp_lblStatusBar;
        /// <summary>
        /// Besides being forwarded, this flag switches the negative-pattern loop on when
        /// configFile.gSearchInWindowsIndex is false.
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
        public FSharpList<string> patterns;
        /// <summary>
        /// Each element drives one iteration of the async For loop in Invoke, in list order.
        /// </summary>
        public FSharpList<string> patternsNeg;
        public FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder;
        public System.Data.DataTable dtCts;
        public System.Data.DataTable dtTagsOfCts;
        public System.Data.DataTable dtAllTabblesIHaveAccessToWithInitData;
        public System.Data.DataTable dtTabbleIsChildOfTag;
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<sqlServerInterop.ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
        public Tabbles_decl.userData ud;
        /// <summary>
        /// The positive-pattern dictionary comes from the caller; only the negative one is made
        /// here.
        /// </summary>
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;

        /// <summary>
        /// Stores the captured values; the constructor reads no static configuration, and
        /// configFile is checked only when Invoke runs.
        /// </summary>
        internal PatternFilterComputation(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
            System.Windows.Controls.TextBlock fp_lblStatusBar,
            bool searchInFileContent,
            IEnumerable<Tabbles_decl.phTabble> openTags,
            bool isGen,
            bool isNotUrl, bool isNotGen,
            FSharpOption<string> extName,
            FSharpList<string> negExts,
            bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg,
            FSharpList<Tabbles_decl.ctInDbFormat> originalCtsFromFolder,
            System.Data.DataTable dtCts,
            System.Data.DataTable dtTagsOfCts,
            System.Data.DataTable dtAllTabblesIHaveAccessToWithInitData,
            System.Data.DataTable dtTabbleIsChildOfTag,
            Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri,
            Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag,
            Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSide>> dicCtPassesPatternServerSide,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg,
            Dictionary<int, FSharpList<sqlServerInterop.ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide,
            Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt,
            Tabbles_decl.userData ud,
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower) {
            // Plain copies with no checks; a null is not detected until a later step reads the
            // field.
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
            // Forwarded positionally until FilterFilesState stores it as CurrentUser.
            this.ud = ud;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
        }

        /// <summary>
        /// Called by the async builder once per run, so every run gets its own dictionary and
        /// re-reads configFile.gSearchInWindowsIndex.
        /// </summary>
        public override FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> Invoke(Unit unitVar) {
            // Created fresh so results from an earlier run never leak into this one; the same
            // instance goes to both the loop and SuggestionComputation.
            var dicFilesCheMatchanoIlPatternNeg_lower = new Dictionary<string, HashSet<string>>();

            // Assigned in both branches, so the later SequencedStep always has a computation to
            // run.
            FSharpAsync<Unit> negPatternSearch;
            // Either the global flag or this run's flag enables the loop; for example, flag false
            // and searchInFileContent true still runs it, while both false skip it and leave the
            // dictionary empty.
            if (configFile.gSearchInWindowsIndex || searchInFileContent) {
                // DefaultAsyncBuilder.For awaits each body before moving to the next pattern, so
                // writes to the dictionary are sequential within this loop.
                negPatternSearch = ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>(
                    patternsNeg,
                    new NegPatternFileSearchStep(searchInFileContent, dicFilesCheMatchanoIlPatternNeg_lower));
            }
            else {
                // Zero completes at once with unit, so the chain proceeds straight to the
                // suggestion step.
                negPatternSearch = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay defers SuggestionComputation.Invoke until this async actually starts, which
            // SequencedStep allows only after negPatternSearch has finished.
            FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> suggestion =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<sqlServerInterop.suggestedTabblesAndCts1>(
                    new SuggestionComputation(
                        terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar,
                        searchInFileContent,
                        openTags,
                        isGen,
                        isNotUrl, isNotGen,
                        extName,
                        negExts,
                        isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2,
                        patterns,
                        patternsNeg,
                        originalCtsFromFolder,
                        dtCts,
                        dtTagsOfCts,
                        dtAllTabblesIHaveAccessToWithInitData,
                        dtTabbleIsChildOfTag,
                        ctOfIdCtChePassaFiltri,
                        tabbleOfIdTag,
                        tabbleWithInitDataOfTabble,
                        dicCtPassesPatternServerSide,
                        dicCtPassesPatternServerSideNeg,
                        dicCtPassesOtherFilterServerSide,
                        commentsOfIdCt,
                        ud,
                        dicFilesCheMatchanoIlPattern_lower,
                        dicFilesCheMatchanoIlPatternNeg_lower));

            // Runs negPatternSearch, then ReturnComputation yields the delayed suggestion, which
            // Bind then runs; its result becomes the result of this Invoke's async.
            return AsyncPrimitives.MakeAsync<sqlServerInterop.suggestedTabblesAndCts1>(
                new SequencedStep(negPatternSearch, new ReturnComputation(suggestion)));
        }
    }

    [Serializable]
    internal sealed partial class DelayedComputation : FSharpFunc<Unit, FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1>> {
        /// <summary>
        /// Holds an async of the suggestion result under the same field name and type that
        /// ReturnComputation uses.
        /// </summary>
        public FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> computation2;
    }
}
