/*
 * Builds, as hand-written F# async closures, the stage of file filtering that loops over every row
 * of the content table and then passes the results on. FilterFilesAsync.Invoke creates an empty
 * HashSet and a start time, loops over dtCts with ProcessCtRow, and binds that loop through
 * BindActivation and ConstantAsyncStep to a delayed TimedFilterCompletion. TimedFilterCompletion
 * runs only after the loop ends: it logs how long the loop took, snapshots the keys of
 * ctOfIdCtChePassaFiltri into an immutable set, and chains disp() with FilterFilesStep. The
 * HashSet and ctOfIdCtChePassaFiltri are shared state, handed to the loop and then read by the
 * completion, so the bind order must be kept.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using static Tabbles_decl;
using System.Globalization;

public static partial class sqlServerInterop
{
    /// <summary>
    /// Second half of the filtering stage: an F# function from unit to async that FilterFilesAsync
    /// wraps in Delay, so its Invoke runs only when the async is started, after the row loop has
    /// finished.
    /// </summary>
    [Serializable]
    internal sealed class TimedFilterCompletion : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// Not called here; it is passed unchanged to FilterFilesStep together with the rest of the
        /// filter settings.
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

        public DataTable dtTagsOfCts;

        public DataTable dtAllTabblesIHaveAccessToWithInitData;

        public DataTable dtTabbleIsChildOfTag;

        /// <summary>
        /// The same dictionary instance that FilterFilesAsync gave to ProcessCtRow, so by the time
        /// Invoke runs it holds whatever the row loop left in it; Invoke reads only its keys.
        /// </summary>
        public Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri;

        public Dictionary<int, phTabble> tabbleOfIdTag;

        public Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble;

        public Dictionary<int, FSharpList<ctComment>> commentsOfIdCt;

        public userData CurrentUser;

        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;

        /// <summary>
        /// The same HashSet that FilterFilesAsync created empty and passed to ProcessCtRow; it
        /// reaches FilterFilesStep as the last argument but one, in place of a separate set of all
        /// rows.
        /// </summary>
        public HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;

        /// <summary>
        /// Time taken just before the row loop was built, so Invoke can measure the loop's
        /// duration.
        /// </summary>
        public DateTime t0;

        /// <summary>
        /// Copies every argument into its field with no checks, so null arguments are stored as
        /// given and only fail later where a step uses them.
        /// </summary>
        [DebuggerNonUserCode]
        internal TimedFilterCompletion(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<ctInDbFormat> originalCtsFromFolder, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, phTabble> tabbleOfIdTag, Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<ctComment>> commentsOfIdCt, userData currentUser, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, DateTime t0)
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
            this.dtTagsOfCts = dtTagsOfCts;
            this.dtAllTabblesIHaveAccessToWithInitData = dtAllTabblesIHaveAccessToWithInitData;
            this.dtTabbleIsChildOfTag = dtTabbleIsChildOfTag;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.commentsOfIdCt = commentsOfIdCt;
            this.CurrentUser = currentUser;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
            this.t0 = t0;
        }

        /// <summary>
        /// Runs after the row loop, logs the elapsed time, and then returns a new async that first
        /// runs disp() and then FilterFilesStep, which produces the final suggestedTabblesAndCts1.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar)
        {
            DateTime now = DateTime.Now;
            // Example: with t0 at 10:00:00.000 and now at 10:00:02.500, TotalSeconds is 2.5; a
            // negative value is possible if the system clock moves back during the loop.
            double elapsedSeconds = now.Subtract(t0).TotalSeconds;
            // InvariantCulture keeps the decimal separator a dot, so the log reads "2.5" on every
            // locale rather than "2,5".
            myLog.logPrint("seconds to filter files: " + elapsedSeconds.ToString(CultureInfo.InvariantCulture), null, false);
            FSharpSet<int> idCtChePassaFiltri;
            // FSharpSet copies the keys into an immutable sorted set, so later changes to
            // ctOfIdCtChePassaFiltri are not seen by FilterFilesStep; keys are already unique, so
            // no ids collapse.
            idCtChePassaFiltri = new FSharpSet<int>(ctOfIdCtChePassaFiltri.Keys);
            
            // Built before FilterFilesStep so that SequenceAsync receives both the async to run
            // first and the function that yields the rest of the work.
            FSharpAsync<Unit> item = Tabbles_decl.disp();
            // FilterFilesStep gets both the live dictionary and the frozen id set; t0 is not
            // passed on, so later timings must take their own start time.
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> item2 = 
                new sqlServerInterop.FilterFilesStep(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, commentsOfIdCt, CurrentUser, dicFilesCheMatchanoIlPattern_lower, allCtsInDbEvenIfTheyDontPassFilters, idCtChePassaFiltri);
            // MakeAsync turns the SequenceAsync activation function into an FSharpAsync; nothing
            // runs until the caller starts or binds it.
            return AsyncPrimitives.MakeAsync<suggestedTabblesAndCts1>(new sqlServerInterop.SequenceAsync(item, item2));
        }
    }

    /// <summary>
    /// Adapts an already-built async to the unit-to-async function shape that AsyncPrimitives.Bind
    /// needs as a binder.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsyncStep : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// Set once in the constructor and returned unchanged by every Invoke call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<suggestedTabblesAndCts1> computation2;

        [DebuggerNonUserCode]
        internal ConstantAsyncStep(FSharpAsync<suggestedTabblesAndCts1> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores the unit argument and returns the same async instance each time; because
        /// FilterFilesAsync passes a Delay here, the work inside runs only when the instance is
        /// started.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Activation function that runs computation1 and, once it completes with unit, continues into
    /// the async returned by part2, using the caller's continuations.
    /// </summary>
    [Serializable]
    internal sealed class BindActivation : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        /// <summary>
        /// In FilterFilesAsync this is the For loop over the rows; it must finish before part2 is
        /// called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        /// <summary>
        /// Called with the unit result of computation1; any exception or cancellation from
        /// computation1 goes to the context instead and part2 is never called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2;

        [DebuggerNonUserCode]
        internal BindActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Bind keeps the success, exception and cancellation continuations of ctxt, so failures in
        /// either half reach the original caller.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// First half of the filtering stage: loops over every content row, then continues into
    /// TimedFilterCompletion, with the same shared collections passed to both halves.
    /// </summary>
    [Serializable]
    internal sealed class FilterFilesAsync : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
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
        /// The only field that is looped over directly; each DataRow is handed in turn to
        /// ProcessCtRow.
        /// </summary>
        public DataTable dtCts;

        public DataTable dtTagsOfCts;

        public DataTable dtAllTabblesIHaveAccessToWithInitData;

        public DataTable dtTabbleIsChildOfTag;

        public Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri;

        public Dictionary<int, phTabble> tabbleOfIdTag;

        public Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble;

        /// <summary>
        /// This dictionary and the next two are passed only to ProcessCtRow and are not forwarded
        /// to TimedFilterCompletion.
        /// </summary>
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;

        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;

        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;

        public Dictionary<int, FSharpList<ctComment>> commentsOfIdCt;

        public userData CurrentUser;

        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;

        /// <summary>
        /// Used only by ProcessCtRow; the positive pattern dictionary above it is also forwarded to
        /// the completion step.
        /// </summary>
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;

        /// <summary>
        /// Copies each argument into its field with no validation; the collections are stored by
        /// reference, so the caller and the later steps all share the same instances.
        /// </summary>
        [DebuggerNonUserCode]
        internal FilterFilesAsync(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, TextBlock fp_lblStatusBar, bool searchInFileContent, IEnumerable<phTabble> openTags, bool isGen, bool isNotUrl, bool isNotGen, FSharpOption<string> extName, FSharpList<string> negExts, bool isUrlIsOpen, bool isTaggedIsOpen, bool isAFolderIsOpen, bool isNotAFolderIsOpen, bool isNotTaggedIsOpen2, FSharpList<string> patterns, FSharpList<string> patternsNeg, FSharpList<ctInDbFormat> originalCtsFromFolder, DataTable dtCts, DataTable dtTagsOfCts, DataTable dtAllTabblesIHaveAccessToWithInitData, DataTable dtTabbleIsChildOfTag, Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, phTabble> tabbleOfIdTag, Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide, Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg, Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide, Dictionary<int, FSharpList<ctComment>> commentsOfIdCt, userData currentUser, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower)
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
            this.CurrentUser = currentUser;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
        }

        /// <summary>
        /// Builds the loop and the completion step without running them; the returned async runs
        /// the loop first and then the completion when it is started.
        /// </summary>
        public override FSharpAsync<suggestedTabblesAndCts1> Invoke(Unit _arg25)
        {
            // Starts empty on every Invoke, so each run of this filtering stage has its own set,
            // shared only between its own loop and its own completion.
            HashSet<ctInDbFormat> hashSet = new HashSet<ctInDbFormat>();
            // Captured before the loop is built; TimedFilterCompletion subtracts it from the time
            // at which it runs to log the loop's duration.
            DateTime t = DateTime.Now;
            // The async For runs ProcessCtRow once per row in the table's order, one row at a
            // time, and each row's async finishes before the next row starts; an empty table gives
            // a loop that completes at once.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<DataRow>(dtCts.AsEnumerable(), new sqlServerInterop.ProcessCtRow(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, searchInFileContent, patterns, patternsNeg, ctOfIdCtChePassaFiltri, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, dicFilesCheMatchanoIlPattern_lower, dicFilesCheMatchanoIlPatternNeg_lower, hashSet));
            // Delay is needed so TimedFilterCompletion.Invoke runs after the loop rather than now;
            // called directly, it would log about zero seconds and snapshot the dictionary keys
            // before any row was handled.
            FSharpAsync<suggestedTabblesAndCts1> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<suggestedTabblesAndCts1>(new sqlServerInterop.TimedFilterCompletion(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, fp_lblStatusBar, searchInFileContent, openTags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, originalCtsFromFolder, dtTagsOfCts, dtAllTabblesIHaveAccessToWithInitData, dtTabbleIsChildOfTag, ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, commentsOfIdCt, CurrentUser, dicFilesCheMatchanoIlPattern_lower, hashSet, t));
            // Wraps the delayed completion so it can serve as Bind's binder; the loop's unit
            // result is passed to it and ignored.
            FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> item = new sqlServerInterop.ConstantAsyncStep(computation2);
            // Binds the row loop to the completion step so they run in strict sequence: the loop's
            // unit result is discarded and the delayed completion produces the final
            // suggestedTabblesAndCts1.
            return AsyncPrimitives.MakeAsync<suggestedTabblesAndCts1>(new sqlServerInterop.BindActivation(computation, item));
        }
    }

    /// <summary>
    /// Same bind as BindActivation: runs computation, then continues into the async that binder
    /// returns, with the same continuation handling.
    /// </summary>
    [Serializable]
    internal sealed class BindContinuation : FSharpFunc<AsyncActivation<suggestedTabblesAndCts1>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder;

        [DebuggerNonUserCode]
        internal BindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Result type and flow match BindActivation.Invoke, so either class can sequence a unit
        /// async before a step that yields suggestedTabblesAndCts1.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<suggestedTabblesAndCts1> ctxt)
        {
            return AsyncPrimitives.Bind<suggestedTabblesAndCts1, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class FilterFilesState : FSharpFunc<Unit, FSharpAsync<suggestedTabblesAndCts1>>
    {
        /// <summary>
        /// Holds the same set of values as FilterFilesAsync's fields, including dtCts and the
        /// server-side pattern dictionaries, as one unit-to-async function type.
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
        public Dictionary<int, ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, phTabble> tabbleOfIdTag;
        public Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<int, FSharpList<ctComment>> commentsOfIdCt;
        public userData CurrentUser;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;
    }
}
