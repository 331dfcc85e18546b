/*
 * Function objects that build asynchronous steps for two jobs: gathering tag assignments for rows
 * returned by a query, and turning items and file paths into typed entries. Most steps are built
 * the same way: a class stores an async computation and a follow-up function, and its Invoke runs
 * the first and passes its result to the second through AsyncPrimitives.Bind. Row handling first
 * runs a termination check, then does per-row collection after Tabbles_decl.bg(); per-id
 * processing likewise starts from Tabbles_decl.bg(). The row and per-id steps read and write the
 * same dictionaries, sets and lists by reference, so they all share those collections. Static
 * predicates and selectors support filtering and grouping, and the path probe checks whether a
 * folder exists before it builds a file entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class sqlServerInterop
{
    internal sealed partial class TagCollectionState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Keeps the id set, the shared list of tag assignments and one DataRow, so that collection
        /// for that row can run later as an async continuation.
        /// </summary>
        internal TagCollectionState(FSharpSet<int> idCtNelDbChePassanoIFiltri, List<sqlServerInterop.tagAndWhoAssignedIt> tagAndWhos, DataRow row)
        {
            this.idCtNelDbChePassanoIFiltri = idCtNelDbChePassanoIFiltri;
            this.tagAndWhos = tagAndWhos;
            this.r = row;
        }

        /// <summary>
        /// The input is ignored. It returns a new async that first runs Tabbles_decl.bg() and then
        /// a CollectTagAssignment step built from the same set, list and row. Nothing runs until
        /// the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg33)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> collect = new CollectTagAssignment(idCtNelDbChePassanoIFiltri, tagAndWhos, r);
            return AsyncPrimitives.MakeAsync<Unit>(new BindTagCollection(background, collect));
        }
    }

    /// <summary>
    /// Sequences two unit-valued async steps: it runs computation inside the given activation
    /// context, then hands its result to binder.
    /// </summary>
    internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind receives the activation, so the binder's async continues in the
        /// same context, with the same cancellation and exception handling.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the per-row async. Every row gets the same termination function, id set and
    /// assignment list, so all rows append to one shared list.
    /// </summary>
    internal sealed class RowTagAsync : FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public FSharpSet<int> idCtNelDbChePassanoIFiltri;
        public List<sqlServerInterop.tagAndWhoAssignedIt> tagAndWhos;

        internal RowTagAsync(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, FSharpSet<int> idCtNelDbChePassanoIFiltri, List<sqlServerInterop.tagAndWhoAssignedIt> tagAndWhos)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.idCtNelDbChePassanoIFiltri = idCtNelDbChePassanoIFiltri;
            this.tagAndWhos = tagAndWhos;
        }

        /// <summary>
        /// The order matters: the termination check comes before any collection, so no tag data is
        /// gathered for a row once that check stops the workflow.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(DataRow r)
        {
            // if the visualizer has been closed, disregard the results of the query, no use to continue.
            FSharpAsync<Unit> check = sqlServerInterop.ApplyDefaultAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> collect = new TagCollectionState(idCtNelDbChePassanoIFiltri, tagAndWhos, r);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep2(check, collect));
        }
    }

    /// <summary>
    /// Key selector that returns the item id (ctId) of a tag assignment. Grouping with it puts
    /// every assignment of one item together.
    /// </summary>
    internal static class TagIdSelector
    {
        internal static int Invoke(sqlServerInterop.tagAndWhoAssignedIt x)
        {
            return x.ctId;
        }
    }

    /// <summary>
    /// Reads the key of a group made by id, so the group can be matched back to its item id.
    /// </summary>
    internal static class GroupKeySelector2
    {
        internal static int Invoke(IGrouping<int, sqlServerInterop.tagAndWhoAssignedIt> x)
        {
            return x.Key;
        }
    }

    internal static class GroupToListSelector
    {
        /// <summary>
        /// Turns one group into an F# list, keeping the order the group enumerates its assignments.
        /// </summary>
        internal static FSharpList<sqlServerInterop.tagAndWhoAssignedIt> Invoke(IGrouping<int, sqlServerInterop.tagAndWhoAssignedIt> x)
        {
            return SeqModule.ToList<sqlServerInterop.tagAndWhoAssignedIt>(x);
        }
    }

    /// <summary>
    /// True only for file entries flagged as directories. Generic and URL entries always give
    /// false.
    /// </summary>
    internal sealed class FileIsDirectoryPredicate : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
    {
        internal FileIsDirectoryPredicate()
        {
        }

        public override bool Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            // Any case that is neither CtGen nor CtUrl is treated as CtFile, and the cast below
            // depends on that.
            if (!(ct is Tabbles_decl.ctInDbFormat.CtGen) && !(ct is Tabbles_decl.ctInDbFormat.CtUrl))
            {
                var file = (Tabbles_decl.ctInDbFormat.CtFile)ct;
                return file.Item.fiIsDir;
            }
            return false;
        }

        /// <summary>
        /// This predicate holds no state, so one shared instance is enough.
        /// </summary>
        internal static readonly FileIsDirectoryPredicate Instance = new FileIsDirectoryPredicate();
    }

    /// <summary>
    /// True for every case that is neither CtGen nor CtFile, which makes it the URL test.
    /// </summary>
    internal sealed class IsUrlPredicate : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
    {
        internal IsUrlPredicate()
        {
        }

        public override bool Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            if (!(ct is Tabbles_decl.ctInDbFormat.CtGen) && !(ct is Tabbles_decl.ctInDbFormat.CtFile))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This predicate holds no state, so one shared instance is reused.
        /// </summary>
        internal static readonly IsUrlPredicate Instance = new IsUrlPredicate();
    }

    /// <summary>
    /// Matches tabbles equal to the captured one.
    /// </summary>
    internal sealed class SameTabblePredicate : FSharpFunc<Tabbles_decl.phTabble, bool>
    {
        public Tabbles_decl.phTabble Tabble;

        internal SameTabblePredicate(Tabbles_decl.phTabble tabble)
        {
            this.Tabble = tabble;
        }

        public override bool Invoke(Tabbles_decl.phTabble ta)
        {
            // The F# generic equality comparer compares by structure, so two separate instances
            // with the same contents match.
            return ta.Equals(Tabble, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    internal sealed partial class CtProcessingState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// State for one item id. The dictionaries and sets come from CtProcessor and are shared by
        /// reference, so every id processed writes into the same collections.
        /// </summary>
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
        public Dictionary<int, FSharpList<sqlServerInterop.tagAndWhoAssignedIt>> tagInfoOfIdCt;
        public Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> ctInfoOfCtLowerThatPassesFilters;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersToOutput;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersInDbLower;
        /// <summary>
        /// The one item id this state handles.
        /// </summary>
        public int idCt;

        internal CtProcessingState(Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag, Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt, Dictionary<int, FSharpList<sqlServerInterop.tagAndWhoAssignedIt>> tagInfoOfIdCt, Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> ctInfoOfCtLowerThatPassesFilters, HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersToOutput, HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersInDbLower, int idCt)
        {
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.commentsOfIdCt = commentsOfIdCt;
            this.tagInfoOfIdCt = tagInfoOfIdCt;
            this.ctInfoOfCtLowerThatPassesFilters = ctInfoOfCtLowerThatPassesFilters;
            this.allCtsThatPassFiltersToOutput = allCtsThatPassFiltersToOutput;
            this.allCtsThatPassFiltersInDbLower = allCtsThatPassFiltersInDbLower;
            this.idCt = idCt;
        }
    }

    /// <summary>
    /// Same bind pattern as AsyncBindStep2: it runs computation, then the binder, inside the
    /// caller's activation.
    /// </summary>
    internal sealed class AsyncBindStep22 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep22(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Holds the lookup tables and output sets for a batch. Each call makes an async for one item
    /// id that closes over these same instances.
    /// </summary>
    internal sealed class CtProcessor : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag;
        public Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble;
        public Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt;
        public Dictionary<int, FSharpList<sqlServerInterop.tagAndWhoAssignedIt>> tagInfoOfIdCt;
        public Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> ctInfoOfCtLowerThatPassesFilters;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersToOutput;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersInDbLower;

        internal CtProcessor(Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, Tabbles_decl.phTabble> tabbleOfIdTag, Dictionary<Tabbles_decl.phTabble, Tabbles_decl.logicalTabbleWithInitData> tabbleWithInitDataOfTabble, Dictionary<int, FSharpList<Tabbles_decl.ctComment>> commentsOfIdCt, Dictionary<int, FSharpList<sqlServerInterop.tagAndWhoAssignedIt>> tagInfoOfIdCt, Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo> ctInfoOfCtLowerThatPassesFilters, HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersToOutput, HashSet<Tabbles_decl.ctInDbFormat> allCtsThatPassFiltersInDbLower)
        {
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.commentsOfIdCt = commentsOfIdCt;
            this.tagInfoOfIdCt = tagInfoOfIdCt;
            this.ctInfoOfCtLowerThatPassesFilters = ctInfoOfCtLowerThatPassesFilters;
            this.allCtsThatPassFiltersToOutput = allCtsThatPassFiltersToOutput;
            this.allCtsThatPassFiltersInDbLower = allCtsThatPassFiltersInDbLower;
        }

        /// <summary>
        /// For example, Invoke(42) returns an async that runs Tabbles_decl.bg() and then a
        /// CtProcessingState whose idCt is 42. Nothing runs until that async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(int idCt)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> process = new CtProcessingState(ctOfIdCtChePassaFiltri, tabbleOfIdTag, tabbleWithInitDataOfTabble, commentsOfIdCt, tagInfoOfIdCt, ctInfoOfCtLowerThatPassesFilters, allCtsThatPassFiltersToOutput, allCtsThatPassFiltersInDbLower, idCt);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep22(background, process));
        }
    }

    /// <summary>
    /// Only the PhysicalSetCase case can return false. Every other case, and a null argument (the
    /// as-cast yields null), counts as visible.
    /// </summary>
    internal static class IsTabbleVisiblePredicate
    {
        internal static bool Invoke(Tabbles_decl.phTabble ta)
        {
            var pts = ta as Tabbles_decl.phTabble.PhysicalSetCase;
            if (pts != null)
            {
                // Inner cases with Tag 0 or 1 are hidden. Any other tag falls through to true.
                switch (pts.Item.Tag)
                {
                    case 0:
                    case 1:
                        return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Captures the content-search flag, so one searcher can be applied to many paths.
    /// </summary>
    internal sealed class WindowsFileSearcher
    {
        public bool searchInFileContent;

        public WindowsFileSearcher(bool searchInFileContent)
        {
            this.searchInFileContent = searchInFileContent;
        }

        /// <summary>
        /// The fourth argument is always true, and the last is always null. Putting the results
        /// into a HashSet drops duplicate paths, using the default ordinal string comparison, which
        /// is case-sensitive.
        /// </summary>
        internal HashSet<string> Invoke(string path)
        {
            return new HashSet<string>(TaggerLibCSharp.WindowsSearchClient.Search(path, searchInFileContent, configFile.gSearchInFilePaths, true, null));
        }
    }

    /// <summary>
    /// An async that completes at once with the stored entry, without doing any work or switching
    /// threads.
    /// </summary>
    internal sealed class SuccessAsyncCt : FSharpFunc<AsyncActivation<Tabbles_decl.ctInDbFormat>, AsyncReturn>
    {
        public Tabbles_decl.ctInDbFormat Ct;

        internal SuccessAsyncCt(Tabbles_decl.ctInDbFormat ct)
        {
            this.Ct = ct;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tabbles_decl.ctInDbFormat> ctxt)
        {
            return AsyncActivation<Tabbles_decl.ctInDbFormat>.Success(ctxt, Ct);
        }
    }

    /// <summary>
    /// Builds a file entry from a path once the directory flag is known. That flag arrives as the
    /// function argument.
    /// </summary>
    internal sealed class CreateFileCtFunc : FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInDbFormat>>
    {
        public Tabbles_decl.userData UserData;
        public string fiPath;

        internal CreateFileCtFunc(Tabbles_decl.userData userData, string fiPath)
        {
            this.UserData = userData;
            this.fiPath = fiPath;
        }

        public override FSharpAsync<Tabbles_decl.ctInDbFormat> Invoke(bool direx)
        {
            // The machine name is taken from the machine running this code when Invoke runs, and
            // the organization comes from the captured user data.
            Tabbles_decl.ctInDbFormat ct = Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(fiPath, Environment.MachineName, UserData.udOrganization, direx));
            return AsyncPrimitives.MakeAsync<Tabbles_decl.ctInDbFormat>(new SuccessAsyncCt(ct));
        }
    }

    /// <summary>
    /// Bridges a bool-producing async to one that yields an entry: it runs computation, then passes
    /// the bool to binder.
    /// </summary>
    internal sealed class AsyncBindCtStep : FSharpFunc<AsyncActivation<Tabbles_decl.ctInDbFormat>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInDbFormat>> binder;

        internal AsyncBindCtStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInDbFormat>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tabbles_decl.ctInDbFormat> ctxt)
        {
            return AsyncPrimitives.Bind<Tabbles_decl.ctInDbFormat, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Turns a path into a file entry: the directory flag is whatever the existence check finds
    /// when this async runs.
    /// </summary>
    internal sealed class ProbeDirectoryAsync : FSharpFunc<Unit, FSharpAsync<Tabbles_decl.ctInDbFormat>>
    {
        public Tabbles_decl.userData UserData;
        public string fiPath;

        internal ProbeDirectoryAsync(Tabbles_decl.userData userData, string fiPath)
        {
            this.UserData = userData;
            this.fiPath = fiPath;
        }

        /// <summary>
        /// The check must finish before the entry is built, because CreateFileCtFunc needs its
        /// bool. A path that does not exist as a folder gets false.
        /// </summary>
        public override FSharpAsync<Tabbles_decl.ctInDbFormat> Invoke(Unit unitVar)
        {
            FSharpAsync<bool> isDirectory = DriveLogger.directoryExists(fiPath);
            FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInDbFormat>> createCt = new CreateFileCtFunc(UserData, fiPath);
            return AsyncPrimitives.MakeAsync<Tabbles_decl.ctInDbFormat>(new AsyncBindCtStep(isDirectory, createCt));
        }
    }

    /// <summary>
    /// Completes immediately with the captured list, which is passed through unchanged.
    /// </summary>
    internal sealed class ListSuccessAsync : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>, AsyncReturn>
    {
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsInWindowsIndex;

        internal ListSuccessAsync(FSharpList<Tabbles_decl.ctInDbFormat> ctsInWindowsIndex)
        {
            this.ctsInWindowsIndex = ctsInWindowsIndex;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpList<Tabbles_decl.ctInDbFormat>>.Success(ctxt, ctsInWindowsIndex);
        }
    }

    /// <summary>
    /// Lifts an already-computed list into an async that yields it unchanged, so it can be used
    /// where an async binder is expected.
    /// </summary>
    internal sealed class ListAsyncWrapper : FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>>>
    {
        internal ListAsyncWrapper()
        {
        }

        public override FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> ctsInWindowsIndex)
        {
            return AsyncPrimitives.MakeAsync<FSharpList<Tabbles_decl.ctInDbFormat>>(new ListSuccessAsync(ctsInWindowsIndex));
        }

        /// <summary>
        /// This wrapper holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly ListAsyncWrapper Instance = new ListAsyncWrapper();
    }
}
