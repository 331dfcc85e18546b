/*
 * Gives the rest of the program one static entry point for several concerns. Settings properties
 * read and write Caching.GlobalSettings directly, and timing wrappers log how long a call took.
 * Directory and file walks, Explorer events and size-and-date calculation are returned as delayed
 * async computations, and matching handlers turn specific exceptions into fallback async results
 * while rethrowing all others. Ordering and hashing are defined for file-system-watcher events,
 * and search terms are highlighted inside a WPF TextBlock as underlined bold runs.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TaggerApi;

using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class MiscBeforeDb
{
    /// <summary>
    /// Reads and writes go straight to Caching.GlobalSettings.ShowThumbnails, so this property
    /// holds no state of its own and any change is visible to all code that reads GlobalSettings.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static bool gShowThumbnails
    {
        get
        {
            return Caching.GlobalSettings.ShowThumbnails;
        }
        set
        {
            Caching.GlobalSettings.ShowThumbnails = value;
        }
    }

    /// <summary>
    /// FSharpList is immutable, so changing the plugin set means building a new list and assigning
    /// it here; the setter stores it in Caching.GlobalSettings.Plugins.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<TaggerApi.IPlugin> gPlugins
    {
        get
        {
            return Caching.GlobalSettings.Plugins;
        }
        set
        {
            Caching.GlobalSettings.Plugins = value;
        }
    }

    /// <summary>
    /// Forwards to Caching.GlobalSettings.LogOverlayHandlerEvents with no caching here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static bool gLogOverlayHandlerEvents
    {
        get
        {
            return Caching.GlobalSettings.LogOverlayHandlerEvents;
        }
        set
        {
            Caching.GlobalSettings.LogOverlayHandlerEvents = value;
        }
    }

    /// <summary>
    /// Forwards to Caching.GlobalSettings.UseImageMagickInViewer with no caching here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static bool gUseImageMagickInViewer
    {
        get
        {
            return Caching.GlobalSettings.UseImageMagickInViewer;
        }
        set
        {
            Caching.GlobalSettings.UseImageMagickInViewer = value;
        }
    }

        /// <summary>
        /// Runs f exactly once and measures wall-clock time with DateTime.Now before and after. For
        /// example, a call to "foo" that takes 1.5 seconds logs "SPROC foo: duration: seconds 1.5".
        /// There is no try/finally, so if f throws, nothing is logged and the exception propagates.
        /// Convert.ToString uses the current culture, so the decimal separator can differ between
        /// machines.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static a wrapStoredProcToPrintDuration<a>(string functionName, FSharpFunc<Unit, a> f)
    {
        DateTime dt0 = DateTime.Now;
        a res = f.Invoke((Unit)null);
        DateTime dt1 = DateTime.Now;
        TimeSpan dt = dt1.Subtract(dt0);
        myLog.logPrint(("SPROC " + ((functionName + ": duration: seconds ") + Convert.ToString(dt.TotalSeconds))), null, false);
        return res;
    }

    /// <summary>
    /// Returns a delayed async, so neither f nor any work in DelayedStoredProcTimer runs until the
    /// returned computation is started. Building the value has no side effects, and each start of
    /// the computation runs it again.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpAsync<a> wrapStoredProcToPrintDurationAsync<a>(string functionName, FSharpFunc<Unit, FSharpAsync<a>> f)
    {
        return DefaultAsyncBuilder.Delay<a>(((FSharpFunc<Unit, FSharpAsync<a>>)(new DelayedStoredProcTimer<a>(functionName, f))));
    }

    /// <summary>
    /// Only wraps the work in a delayed async; the callbacks and the ctsToDo pairs are handed to
    /// CtsToDoTraversal, and nothing is touched until the computation is started.
    /// </summary>
    internal static FSharpAsync<Unit> TraverseCtsToDoAsync(FSharpFunc<string, FSharpAsync<Unit>> funForEachDir, FSharpFunc<string, FSharpAsync<Unit>> funForEachFile, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, FSharpList<Tuple<string, bool>> ctsToDo)
    {
        return DefaultAsyncBuilder.Delay(((FSharpFunc<Unit, FSharpAsync<Unit>>)(new CtsToDoTraversal(funForEachDir, funForEachFile, mustAbort, ctsToDo))));
    }

    /// <summary>
    /// Handler for an async try-with. Only Misc.UserAbortedGetFilesRecursive is turned into a
    /// normal result, Misc.iterCtsResult.IcrUserAborted; every other exception is rethrown.
    /// </summary>
    internal static FSharpAsync<Misc.iterCtsResult> HandleUserAborted(Exception _arg8)
    {
        Misc.UserAbortedGetFilesRecursive abortException = (_arg8 as Misc.UserAbortedGetFilesRecursive);
        if (abortException != null)
        {
            Misc.iterCtsResult choiceTemp = Misc.iterCtsResult.IcrUserAborted;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Misc.iterCtsResult>, AsyncReturn>)(new UserAbortedResult(choiceTemp))));
        }
        else
        {
            // ExceptionDispatchInfo keeps the original stack trace of the rethrown exception. The
            // following return is never reached; C# only needs it because Throw is not known to
            // end the method.
            ExceptionDispatchInfo.Capture(_arg8).Throw();
            return null;
        }
    }

    /// <summary>
    /// Delayed like the other traversal wrappers: cts and the three callbacks are captured by
    /// CtsRecursiveTraversal, and the walk starts only when the async is run.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
    public static FSharpAsync<Misc.iterCtsResult> iterCtsRecursively(FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpFunc<string, FSharpAsync<Unit>> funForEachDir, FSharpFunc<string, FSharpAsync<Unit>> funForEachFile, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort)
    {
        return DefaultAsyncBuilder.Delay(((FSharpFunc<Unit, FSharpAsync<Misc.iterCtsResult>>)(new CtsRecursiveTraversal(cts, funForEachDir, funForEachFile, mustAbort))));
    }

    /// <summary>
    /// Orders two events of the same case, and obj is cast without a check, so it must be the same
    /// case as this. Created events compare item1 with ordinal comparison and then the item2 date.
    /// Renamed events compare item1, then item2, then the item3 date. The result is the raw
    /// CompareOrdinal difference rather than -1 or 1; for example "A" vs "a" gives a negative
    /// value.
    /// </summary>
    internal static int CompareFileSystemEvents(fileSystemWatcherEvent @this, fileSystemWatcherEvent obj, Unit unitVar)
    {
        if ((@this is fileSystemWatcherEvent.FsweCreated) == true)
        {
            fileSystemWatcherEvent.FsweCreated createdThis = ((fileSystemWatcherEvent.FsweCreated)@this);
            fileSystemWatcherEvent.FsweCreated createdObj = ((fileSystemWatcherEvent.FsweCreated)obj);
            int i = string.CompareOrdinal(createdThis.item1, createdObj.item1);
            int j;
            int k;
            DateTime dt1;
            DateTime dt2;
            if (i < 0)
            {
                j = i;
            }
            else
            {
                if (i > 0)
                {
                    k = i;
                }
                else
                {
                    dt1 = createdThis.item2;
                    dt2 = createdObj.item2;
                    k = DateTime.Compare(dt1, dt2);
                }
                j = k;
            }

            return j;
        }
        else
        {
            fileSystemWatcherEvent.FsweRenamed renamedThis = ((fileSystemWatcherEvent.FsweRenamed)@this);
            fileSystemWatcherEvent.FsweRenamed renamedObj = ((fileSystemWatcherEvent.FsweRenamed)obj);
            int i = string.CompareOrdinal(renamedThis.item1, renamedObj.item1);
            if (i < 0)
            {
                return i;
            }
            if (i > 0)
            {
                return i;
            }
            int j = string.CompareOrdinal(renamedThis.item2, renamedObj.item2);
            if (j < 0)
            {
                return j;
            }
            if (j > 0)
            {
                return j;
            }
            return DateTime.Compare(renamedThis.item3, renamedObj.item3);
        }
    }

    /// <summary>
    /// Orders events of any mix of cases. FsweRenamed gets tag 1 and every other event gets tag 0;
    /// events with tag 0 are then treated as FsweCreated. Events with equal tags fall through to
    /// field-by-field comparison in the same order as CompareFileSystemEvents.
    /// </summary>
    internal static int CompareFileSystemEventsByKind(fileSystemWatcherEvent @this, fileSystemWatcherEvent objTemp, Unit unitVar)
    {
        int thisTag;
        int objTag;
        int k;
        if ((@this is fileSystemWatcherEvent.FsweRenamed) == true)
        {
            k = 1;
        }
        else
        {
            k = 0;
        }
        thisTag = k;
        int l;
        if ((objTemp is fileSystemWatcherEvent.FsweRenamed) == true)
        {
            l = 1;
        }
        else
        {
            l = 0;
        }
        objTag = l;
        int i;
        if (thisTag == objTag)
        {
            fileSystemWatcherEvent.FsweCreated createdThis;
            fileSystemWatcherEvent.FsweRenamed renamedThis;
            fileSystemWatcherEvent.FsweCreated createdObj;
            fileSystemWatcherEvent.FsweRenamed renamedObj;
            string objItem1;
            DateTime objDate;
            string thisItem1;
            string otherItem1;
            int compareVal;
            DateTime thisDate;
            DateTime otherDate;
            string thisItem2;
            string otherItem2;
            // Created case: item1 is compared ordinally first, and the dates decide only when the
            // names are equal, so "a.txt" at noon sorts before "b.txt" at any time.
            if ((@this is fileSystemWatcherEvent.FsweCreated) == true)
            {
                createdThis = ((fileSystemWatcherEvent.FsweCreated)@this);
                createdObj = ((fileSystemWatcherEvent.FsweCreated)objTemp);
                objItem1 = createdObj.item1;
                objDate = createdObj.item2;
                thisItem1 = createdThis.item1;
                otherItem1 = objItem1;
                compareVal = string.CompareOrdinal(thisItem1, otherItem1);
                int createdResult;
                if (compareVal < 0)
                {
                    createdResult = compareVal;
                }
                else
                {
                    int dateResult;
                    if (compareVal > 0)
                    {
                        dateResult = compareVal;
                    }
                    else
                    {
                        thisDate = createdThis.item2;
                        otherDate = objDate;
                        dateResult = DateTime.Compare(thisDate, otherDate);
                    }
                    createdResult = dateResult;
                }
                i = createdResult;
            }
            else
            {
                renamedThis = ((fileSystemWatcherEvent.FsweRenamed)@this);
                renamedObj = ((fileSystemWatcherEvent.FsweRenamed)objTemp);
                objItem1 = renamedObj.item1;
                string objItem2 = renamedObj.item2;
                objDate = renamedObj.item3;
                thisItem1 = renamedThis.item1;
                otherItem1 = objItem1;
                // Renamed case: the chain is item1, then item2, then the item3 date; each later
                // field is reached only when every earlier one compared equal.
                compareVal = string.CompareOrdinal(thisItem1, otherItem1);
                int renamedResult;
                if (compareVal < 0)
                {
                    renamedResult = compareVal;
                }
                else
                {
                    int nameResult;
                    if (compareVal > 0)
                    {
                        nameResult = compareVal;
                    }
                    else
                    {
                        thisItem2 = renamedThis.item2;
                        otherItem2 = objItem2;
                        int compareSecond;
                        compareSecond = string.CompareOrdinal(thisItem2, otherItem2);
                        int secondResult;
                        if (compareSecond < 0)
                        {
                            secondResult = compareSecond;
                        }
                        else
                        {
                            int dateResult;
                            if (compareSecond > 0)
                            {
                                dateResult = compareSecond;
                            }
                            else
                            {
                                thisDate = renamedThis.item3;
                                otherDate = objDate;
                                dateResult = DateTime.Compare(thisDate, otherDate);
                            }
                            secondResult = dateResult;
                        }
                        nameResult = secondResult;
                    }
                    renamedResult = nameResult;
                }
                i = renamedResult;
            }
        }
        else
        {
            // Different cases are ordered by tag alone, so a Created event always sorts before a
            // Renamed one: Created (0) against Renamed (1) gives -1, and the reverse gives 1.
            i = thisTag - objTag;
        }

        return i;
    }

    /// <summary>
    /// Combines field hashes with the step h = c + (field + (h &lt;&lt; 6) + (h &gt;&gt; 2)), using
    /// the same constant c for every field. Created events start from 0 and mix the item2 date and
    /// then item1. Renamed events start from 1 and mix item3, item2 and item1 in that order. Null
    /// strings contribute 0. Dates are hashed through comp, but strings use their own GetHashCode.
    /// Events that compare equal have equal fields and therefore equal hashes.
    /// </summary>
    internal static int HashFileSystemEvent(IEqualityComparer comp, fileSystemWatcherEvent @this, Unit unitVar)
    {
        int num1;
        fileSystemWatcherEvent.FsweCreated created;
        fileSystemWatcherEvent.FsweRenamed renamed;
        string name;
        string newName;
        if ((@this is fileSystemWatcherEvent.FsweCreated) == true)
        {
            created = ((fileSystemWatcherEvent.FsweCreated)@this);
            num1 = 0;
            int dateHash;
            dateHash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, created.item2);
            int itemHash;
            int num2;
            name = created.item1;
            num2 = -1640531527;
            // The date hash is mixed first; starting from num1 = 0 this step gives c + dateHash,
            // because both shifts of 0 are 0.
            num1 = (num2 + ((dateHash + ((num1 << 6) + (num1 >> 2)))));
            int stringHash;
            if (name == null)
            {
                stringHash = 0;
            }
            else
            {
                stringHash = name.GetHashCode();
            }

            itemHash = stringHash;
            num1 = (num2 + ((itemHash + ((num1 << 6) + (num1 >> 2)))));
            return num1;
        }
        else
        {
            renamed = ((fileSystemWatcherEvent.FsweRenamed)@this);
            // Seeding with 1 instead of 0 makes a Renamed event start its hash from a different
            // value than a Created one.
            num1 = 1;
            int dateHash;
            dateHash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, renamed.item3);
            int itemHash;
            int num2;
            newName = renamed.item2;
            num2 = -1640531527;
            num1 = (num2 + ((dateHash + ((num1 << 6) + (num1 >> 2)))));
            int stringHash;
            if (newName == null)
            {
                stringHash = 0;
            }
            else
            {
                stringHash = newName.GetHashCode();
            }

            itemHash = stringHash;
            num1 = (num2 + ((itemHash + ((num1 << 6) + (num1 >> 2)))));
            int firstHash;
            string oldName;
            oldName = renamed.item1;
            if (oldName == null)
            {
                firstHash = 0;
            }
            else
            {
                firstHash = oldName.GetHashCode();
            }

            num1 = (num2 + ((firstHash + ((num1 << 6) + (num1 >> 2)))));
            return num1;
        }
    }

    /// <summary>
    /// Getter only: callers receive the single Queue held by Caching.GlobalSettings and enqueue or
    /// dequeue on it in place. Queue&lt;T&gt; does no locking of its own, so any code using it from
    /// more than one thread must coordinate access.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static Queue<fileSystemWatcherEvent> gFileSystemWatcherEventQueue
    {
        get
        {
            return Caching.GlobalSettings.FileSystemWatcherEventQueue;
        }
    }

    /// <summary>
    /// Like gPlugins, this is an immutable FSharpList; adding or removing an entry means assigning
    /// a new list through the setter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<renameRecent> gFilesRenamedRecently
    {
        get
        {
            return Caching.GlobalSettings.FilesRenamedRecently;
        }
        set
        {
            Caching.GlobalSettings.FilesRenamedRecently = value;
        }
    }

    /// <summary>
    /// Adds a fixed prefix so that Explorer parse errors can be found in the log among other
    /// messages.
    /// </summary>
    internal static void LogExplorerParseError(string str)
    {
        myLog.logPrint(("explorer integration system: parse error: " + str), null, false);
    }

    /// <summary>
    /// Delayed: the XDocument is only captured by ExplorerFileOperation here, and it is not read
    /// until the returned async is started.
    /// </summary>
    public static FSharpAsync<Unit> handleFileOperationFromExplorerRealTime(System.Xml.Linq.XDocument xdoc)
    {
        return DefaultAsyncBuilder.Delay<Unit>(((FSharpFunc<Unit, FSharpAsync<Unit>>)(new ExplorerFileOperation(xdoc))));
    }

    /// <summary>
    /// Only IOException, including its subclasses, is handled here; any other exception is rethrown
    /// with its original stack trace.
    /// </summary>
    internal static FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> HandleIoExceptionForDate(Exception _arg5)
    {
        IOException @exception = (_arg5 as IOException);
        if (exception != null)
        {
            // Each handled error first awaits Tabbles_decl.disp() and then runs the
            // continuation that produces the result pair.
            FSharpAsync<Unit> fileDisposeHandle = Tabbles_decl.disp();
            // The continuation is a shared singleton instance, so no new closure is allocated for
            // each handled error.
            FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> k_res = MiscBeforeDb.EmptyPairAsync2.Instance;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)(new BindUnitPairAsync(fileDisposeHandle, k_res))));
        }
        else
        {
            ExceptionDispatchInfo.Capture(_arg5).Throw();
            return null;
        }
    }

    /// <summary>
    /// Handles only DirectoryNotFoundException and UnauthorizedAccessException, each with its own
    /// continuation; any other IOException is rethrown. The two types are unrelated, so the order
    /// of the checks does not change the outcome.
    /// </summary>
    internal static FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> HandleDirectoryAccessError(Exception _arg7)
    {
        if ((_arg7 is DirectoryNotFoundException) == true)
        {
            FSharpAsync<Unit> fileDisposeHandle_1 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> k_res_1 = MiscBeforeDb.DirectoryNotFoundHandler.Instance;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)(new BindThen(fileDisposeHandle_1, k_res_1))));
        }
        else if ((_arg7 is UnauthorizedAccessException) == true)
        {
            FSharpAsync<Unit> fileDisposeHandle_2 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> k_res_2 = MiscBeforeDb.GenericDirectoryErrorHandler.Instance;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)(new BindThenCopy(fileDisposeHandle_2, k_res_2))));
        }
        else
        {
            ExceptionDispatchInfo.Capture(_arg7).Throw();
            return null;
        }
    }

    /// <summary>
    /// Same shape as HandleIoExceptionForDate, with its own continuation object: any IOException is
    /// absorbed, and everything else is rethrown.
    /// </summary>
    internal static FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> HandleIoExceptionForSize(Exception _arg14)
    {
        IOException @exception_1 = (_arg14 as IOException);
        if (exception_1 != null)
        {
            FSharpAsync<Unit> fileDisposeHandle = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> k_res = MiscBeforeDb.EmptyPairComputation.Instance;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)(new BindPairContinuation(fileDisposeHandle, k_res))));
        }
        else
        {
            ExceptionDispatchInfo.Capture(_arg14).Throw();
            return null;
        }
    }

    /// <summary>
    /// Handles only FileNotFoundException and UnauthorizedAccessException, each followed by its own
    /// continuation after disp(); every other exception is rethrown unchanged.
    /// </summary>
    internal static FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> HandleFileAccessError(Exception _arg16)
    {
        if ((_arg16 is FileNotFoundException) == true)
        {
            FSharpAsync<Unit> fileDisposeHandle_1 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> k_res_1 = MiscBeforeDb.EmptyPairResult.Instance;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)(new BindUnitContinuation(fileDisposeHandle_1, k_res_1))));
        }
        else if ((_arg16 is UnauthorizedAccessException) == true)
        {
            FSharpAsync<Unit> fileDisposeHandle_2 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> k_res_2 = MiscBeforeDb.EmptyPairFallback.Instance;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)(new BindUnitPairContinuation(fileDisposeHandle_2, k_res_2))));
        }
        else
        {
            ExceptionDispatchInfo.Capture(_arg16).Throw();
            return null;
        }
    }

    /// <summary>
    /// fi is used only for the log message. The path is written in quotes before disp() is awaited,
    /// so the failing path is logged even though no exception escapes.
    /// </summary>
    internal static FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> HandleNotSupportedFileInfo(Tabbles_decl.fileInDbFormat fi, Exception _arg19)
    {
        NotSupportedException @exception_2 = (_arg19 as NotSupportedException);
        if (exception_2 != null)
        {
            myLog.logPrint((" >>> ERROR: could not get date and size of file path: \"" + (fi.fiPath + "\"")), null, false);
            FSharpAsync<Unit> fileDisposeHandle = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> k_res = MiscBeforeDb.NotSupportedFileInfoHandler.Instance;
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)(new NotSupportedFileInfoFallback(fileDisposeHandle, k_res))));
        }
        else
        {
            ExceptionDispatchInfo.Capture(_arg19).Throw();
            return null;
        }
    }

    /// <summary>
    /// Delayed: now and ct are captured by CtsSizeAndDateCalculator, and the work starts when the
    /// async is run. Its result type, a pair of optional strings, matches the fallback results of
    /// the exception handlers above.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> ctCalcSizeAndDate(DateTime now, Tabbles_decl.ctInDbFormat ct)
    {
        return DefaultAsyncBuilder.Delay(((FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>)(new CtsSizeAndDateCalculator(now, ct))));
    }

    /// <summary>
    /// Walks restPairs, a list of (start, length) positions in the original text. lenStrDone counts
    /// the characters already emitted, and strTodo holds the rest of the text. Each pair emits a
    /// plain Run for the text before the match and an underlined bold Run for the match. Pairs must
    /// be sorted by start, and start + length must fit the text, or Substring throws. An empty list
    /// is detected when TailOrNull is null, and the remaining text is then appended as plain text.
    /// </summary>
    internal static void AppendHighlightedRuns(TextBlock tbl, int lenStrDone, string strTodo, FSharpList<Tuple<int, int>> restPairs)
    {
        while (true)
        {
            FSharpList<Tuple<int, int>> directMatch = restPairs;
            if (directMatch.TailOrNull != null)
            {
                // diff converts the absolute start into an offset within strTodo. For example,
                // with text "hello world", pair (6,5) and lenStrDone 0, diff is 6, str0 is "hello
                // " and str2 is "world".
                int start = restPairs.HeadOrDefault.Item1;
                int diff = start - lenStrDone;
                var rh = restPairs.TailOrNull;
                int len = restPairs.HeadOrDefault.Item2;

                // if number is negative, index to Substring method is out of boundaries.
                if (diff >= 0)
                {
                    string str0 = strTodo.Substring(0, diff);
                    string str2 = strTodo.Substring(diff, len);
                    string rem = strTodo.Substring(str0.Length + len, strTodo.Length - (str0.Length + len));

                    Run runA = new Run();
                    runA.Text = str0;
                    Underline runB = new Underline();
                    {
                        Bold runC = new Bold();
                        Run runD = new Run();
                        runD.Text = str2;
                        runC.Inlines.Add(runD);
                        runB.Inlines.Add(runC);
                    }

                    tbl.Inlines.Add(runA);
                    tbl.Inlines.Add(runB);

                    strTodo = rem;
                    // After the pair (6,5) in "hello world", lenStrDone becomes 11 and rem is "".
                    // A following pair (8,2) then gets diff -3 and is dropped, so matches that
                    // overlap an earlier one are skipped.
                    lenStrDone = lenStrDone + str0.Length + str2.Length;
                    restPairs = rh;
                }
                else
                {
                    // A skipped pair emits nothing; the loop moves to the next pair with strTodo
                    // and lenStrDone unchanged.
                    restPairs = rh;
                }
            }
            else
            {
                // This Run is added even when strTodo is empty, as after a match that ends the
                // text.
                Run runA = new Run();
                runA.Text = strTodo;
                tbl.Inlines.Add(runA); 

                return;
            }
        }
    }

    [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
    public static void setBoldTextInTextblockIfPresent(TextBlock tbl, FSharpOption<string> stringaCheCerco, Misc.matching_criterion crit)
    {
        // The text is read before Inlines.Clear, because clearing the inlines also empties what
        // TextBlock.Text returns.
        string origText = tbl.Text;
        tbl.Inlines.Clear();
        // A missing search string (None is null here) restores the original text as one plain Run.
        if (stringaCheCerco == null)
        {
            tbl.Inlines.Add(new Run(origText));
            return;
        }
        FSharpOption<string> directMatch = stringaCheCerco;
        string strTodo = directMatch.Value;
        FSharpFunc<string, bool> predicate = MiscBeforeDb.SearchTermFilter.Instance;

        // The search string is split on spaces and commas, and each piece is trimmed. For example,
        // "foo, bar" yields "foo", "" and "bar" before SearchTermFilter decides which pieces are
        // kept.
        string[] arr = Microsoft.FSharp.Collections.ArrayModule.Filter(predicate, strTodo.Split(new char[] { ' ', ',' }).Select(x => x.Trim()).ToArray<string>());

        // When no term survives the filter, the text is restored unchanged rather than passed to
        // highlighting with an empty term list.
        if (Microsoft.FSharp.Collections.ArrayModule.IsEmpty(arr))
        {
            tbl.Inlines.Add(new Run(origText));
            return;
        }
        HighlightSearchTermsInTextblock(tbl, crit, origText, arr, null);
    }

    /// <summary>
    /// Returns the Instance held by IgnoreResultHandler&lt;a&gt;, so callers get that object rather
    /// than a new closure on each call.
    /// </summary>
    internal static FSharpFunc<a, Unit> GetIgnoreResultHandler<a>()
    {
        return MiscBeforeDb.IgnoreResultHandler<a>.Instance;
    }

    /// <summary>
    /// Only captures pattern, text and format in a HighlightTextBlockFunc; nothing is applied until
    /// the returned function is invoked with a TextBlock.
    /// </summary>
    internal static FSharpFunc<TextBlock, TextBlock> CreateHighlightFunc(string pattern, string text, FSharpFunc<Run, Unit> format)
    {
        return (new HighlightTextBlockFunc(pattern, text, format));
    }
}
