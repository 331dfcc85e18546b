/*
 * Builds, as a chain of F# function objects, the asynchronous steps that compute suggested
 * tabbles, with each object holding the filter settings it must hand to the next step.
 * CriticalSectionSuggestTabbles first gets a bool from Tabbles_decl.critSec and binds it into
 * SuggestTabblesWebOrLocal as includeSubord. When a web API address is configured, that class runs
 * ComputeSuggestedTabblesState with its own HttpClient and disposes the client in a finally step;
 * otherwise it calls computeSuggestedTabblesAndCtsOfOpenTabbles_Web4_versioneDiSopra.
 * ExecStoredProcWithRetry runs the computeSuggestedTabblesAndCtsOfOpenTabbles stored procedure and
 * binds its result to ComputeSuggestedTabblesContinuation, which turns out-parameters and tables
 * into a computeSuggestedTabblesResult. The small AsyncBind, AsyncReturnValue and
 * AsyncTryWithHandler classes are the bind, return and try-with steps, and no work starts until
 * the returned FSharpAsync is run.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Net.Http;
using System.Windows.Controls;

public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Continuation bound after the stored procedure finishes: it reads the procedure's
    /// out-parameters and either stops with a path-too-long result or goes on to build suggestions
    /// from the returned tables, using the filter state captured in its fields.
    /// </summary>
    [Serializable]
    internal sealed class ComputeSuggestedTabblesContinuation : FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<computeSuggestedTabblesResult>>
    {
        /// <summary>
        /// Forwarded unchanged to suggestedTabblesAndCtsOfDataTables4 and never invoked by this
        /// class.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto;
        /// <summary>
        /// Status-bar TextBlock handed on to suggestedTabblesAndCtsOfDataTables4; this class does
        /// not write to it itself.
        /// </summary>
        public TextBlock fp_lblStatusBar;
        /// <summary>
        /// This flag and the fields after it are copied in from ExecStoredProcWithRetry and
        /// forwarded as they are. The call in Invoke passes them in a different order from the
        /// constructor (tags comes right after searchInsideFiles), so when adding a field, check
        /// its position against the callee's signature.
        /// </summary>
        public bool searchInsideFiles;
        public bool isGen;
        public bool isNotUrl;
        public bool isNotGen;
        public FSharpOption<string> extName; // if not passed all exts are filtered
        public FSharpList<string> negExts; // here there are all exts negated for isNotWithExt filter only
        public FSharpList<Tabbles_decl.phTabble> tags; // someone of them already folderWithExt filtered
        /// <summary>
        /// Passed as the second-to-last argument of suggestedTabblesAndCtsOfDataTables4, just
        /// before the result tables.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder;
        public bool isUrlIsOpen;
        public bool isTaggedIsOpen;
        public bool isAFolderIsOpen;
        public bool isNotAFolderIsOpen;
        public bool isNotTaggedIsOpen2;
        /// <summary>
        /// Positive and negated pattern lists, forwarded together right before ctsFromFolder.
        /// </summary>
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;

        /// <summary>
        /// Stores each argument in the field of the same name; there is no validation or copying,
        /// so the lists are shared with the caller.
        /// </summary>
        internal ComputeSuggestedTabblesContinuation(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto,
            TextBlock fp_lblStatusBar,
            bool searchInsideFiles,
            bool isGen,
            bool isNotUrl,
            bool isNotGen,
            FSharpOption<string> extName,
            FSharpList<string> negExts,
            FSharpList<Tabbles_decl.phTabble> tags,
            FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder,
            bool isUrlIsOpen,
            bool isTaggedIsOpen,
            bool isAFolderIsOpen,
            bool isNotAFolderIsOpen,
            bool isNotTaggedIsOpen2,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg)
        {
            this.terminaSeNonHaiPiuDiritto = terminaSeNonHaiPiuDiritto;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.searchInsideFiles = searchInsideFiles;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.tags = tags;
            this.ctsFromFolder = ctsFromFolder;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
        }

        /// <summary>
        /// Runs when the stored-procedure computation completes. If the error out-parameter equals
        /// 1, it returns at once with the path-too-long case. Any other value builds the
        /// suggestions from res.tables and wraps them as an ok result.
        /// </summary>
        public override FSharpAsync<computeSuggestedTabblesResult> Invoke(sqlServerInterop.storedProcResult res)
        {
            // ListUtils.pickUnico selects from res.outParams the parameter matched by
            // IsErrorParameter; the rest of the method depends on that parameter being present.
            SqlParameter valSent = ListUtils.pickUnico<SqlParameter>(IsErrorParameter.Instance, res.outParams);
            // The boxed value is unboxed as int, so the procedure must return an int here. Only
            // the value 1 takes the early exit; for example 0 falls through to the table
            // processing below.
            if ((int)valSent.Value == 1)
            {
                // The second out-parameter, chosen by IsErrorPathTooLongParameter, holds the text
                // that becomes the payload of CsreSomeInputPathTooLong.
                SqlParameter pathTooLongSent = ListUtils.pickUnico<SqlParameter>(IsErrorPathTooLongParameter.Instance, res.outParams);
                computeSuggestedTabblesResult res2 = computeSuggestedTabblesResult.NewCsreSomeInputPathTooLong((string)pathTooLongSent.Value);
                // Returns without doing further work: AsyncReturnValue completes the continuation
                // straight away with res2, and the tables are not read.
                return AsyncPrimitives.MakeAsync<computeSuggestedTabblesResult>(new AsyncReturnValue(res2));
            }

            // Builds, but does not start, the async that turns the returned data tables into
            // suggested tabbles and cts, filtered by the captured flags, extensions, tags and
            // patterns.
            FSharpAsync<sqlServerInterop.suggestedTabblesAndCts1> mySugg = sqlServerInterop.suggestedTabblesAndCtsOfDataTables4(
                terminaSeNonHaiPiuDiritto, fp_lblStatusBar, searchInsideFiles,
                tags, isGen, isNotUrl, isNotGen, extName, negExts, isUrlIsOpen, isTaggedIsOpen,
                isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2,
                patterns, patternsNeg, ctsFromFolder, res.tables);
            // Binds that async to WrapOkResult, so a successful computation reaches the caller as
            // the ok case of computeSuggestedTabblesResult.
            return AsyncPrimitives.MakeAsync<computeSuggestedTabblesResult>(new BindSuggestedTabbles(mySugg, WrapOkResult.Instance));
        }
    }

    /// <summary>
    /// Bind step: when activated, runs computation and feeds its storedProcResult to binder,
    /// continuing under the same activation context.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStoredProc : FSharpFunc<AsyncActivation<computeSuggestedTabblesResult>, AsyncReturn>
    {
        /// <summary>
        /// Stored-procedure async created in ExecStoredProcWithRetry.Invoke.
        /// </summary>
        public FSharpAsync<sqlServerInterop.storedProcResult> computation;
        /// <summary>
        /// Normally a ComputeSuggestedTabblesContinuation holding the filter state.
        /// </summary>
        public FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<computeSuggestedTabblesResult>> binder;

        internal AsyncBindStoredProc(
            FSharpAsync<sqlServerInterop.storedProcResult> computation,
            FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<computeSuggestedTabblesResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<computeSuggestedTabblesResult> ctxt)
        {
            // AsyncPrimitives.Bind makes sure binder sees the result only after computation
            // succeeds; an exception or cancellation in computation goes to ctxt without calling
            // binder.
            return AsyncPrimitives.Bind<computeSuggestedTabblesResult, sqlServerInterop.storedProcResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed step that, each time it is invoked, builds the stored-procedure call and its
    /// continuation. Because this happens inside Invoke, each run of the resulting async gets a
    /// fresh call object.
    /// </summary>
    [Serializable]
    internal sealed class ExecStoredProcWithRetry : FSharpFunc<Unit, FSharpAsync<computeSuggestedTabblesResult>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto;
        public TextBlock fp_lblStatusBar;
        /// <summary>
        /// Caller label passed to execStoredProcWithRetryDebugInfo for diagnostics. It is not
        /// forwarded to the continuation.
        /// </summary>
        public string debugInfoCaller;
        public bool searchInsideFiles;
        public bool isGen;
        public bool isNotUrl;
        public bool isNotGen;
        public FSharpOption<string> extName;
        public FSharpList<string> negExts;
        public FSharpList<Tabbles_decl.phTabble> tags;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder;
        public bool isUrlIsOpen;
        public bool isTaggedIsOpen;
        public bool isAFolderIsOpen;
        public bool isNotAFolderIsOpen;
        public bool isNotTaggedIsOpen2;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        /// <summary>
        /// Stored-procedure parameters. Only this class holds them, because the continuation
        /// receives the procedure's output instead.
        /// </summary>
        public FSharpList<sqlServerInterop.param> pars;

        internal ExecStoredProcWithRetry(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto,
            TextBlock fp_lblStatusBar,
            string debugInfoCaller,
            bool searchInsideFiles,
            bool isGen,
            bool isNotUrl,
            bool isNotGen,
            FSharpOption<string> extName,
            FSharpList<string> negExts,
            FSharpList<Tabbles_decl.phTabble> tags,
            FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder,
            bool isUrlIsOpen,
            bool isTaggedIsOpen,
            bool isAFolderIsOpen,
            bool isNotAFolderIsOpen,
            bool isNotTaggedIsOpen2,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg,
            FSharpList<sqlServerInterop.param> pars)
        {
            this.terminaSeNonHaiPiuDiritto = terminaSeNonHaiPiuDiritto;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.debugInfoCaller = debugInfoCaller;
            this.searchInsideFiles = searchInsideFiles;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.tags = tags;
            this.ctsFromFolder = ctsFromFolder;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.pars = pars;
        }

        /// <summary>
        /// Combines the procedure call and ComputeSuggestedTabblesContinuation into one async of
        /// computeSuggestedTabblesResult.
        /// </summary>
        public override FSharpAsync<computeSuggestedTabblesResult> Invoke(Unit unitVar)
        {
            // Names the procedure computeSuggestedTabblesAndCtsOfOpenTabbles and passes
            // IsSqlTimeoutException as the exception predicate, wrapped in Some, while the second
            // argument is left null. This call only builds the async, so nothing reaches the
            // database here.
            FSharpAsync<sqlServerInterop.storedProcResult> computation = sqlServerInterop.execStoredProcWithRetryDebugInfo(
                FSharpOption<FSharpFunc<Exception, bool>>.Some(IsSqlTimeoutException.Instance),
                null,
                debugInfoCaller,
                "computeSuggestedTabblesAndCtsOfOpenTabbles",
                pars);
            // Passes the filter state along, except debugInfoCaller and pars, which have already
            // been used above.
            FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<computeSuggestedTabblesResult>> func1 = new ComputeSuggestedTabblesContinuation(
                terminaSeNonHaiPiuDiritto, fp_lblStatusBar, searchInsideFiles, isGen, isNotUrl, isNotGen, extName, negExts, tags,
                ctsFromFolder, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen, isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg);
            // AsyncBindStoredProc chains the two steps, so the continuation runs only after the
            // procedure returns.
            return AsyncPrimitives.MakeAsync<computeSuggestedTabblesResult>(new AsyncBindStoredProc(computation, func1));
        }
    }

    /// <summary>
    /// Return step that completes the activation successfully with a value that was already
    /// computed, without doing any asynchronous work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncReturnValue : FSharpFunc<AsyncActivation<computeSuggestedTabblesResult>, AsyncReturn>
    {
        public computeSuggestedTabblesResult value;

        internal AsyncReturnValue(computeSuggestedTabblesResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<computeSuggestedTabblesResult> ctxt)
        {
            // Success hands value to ctxt's success continuation. It is used for the early
            // path-too-long exit in ComputeSuggestedTabblesContinuation.
            return AsyncActivation<computeSuggestedTabblesResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Exception filter for the try-with step. It maps every exception to Some, so each exception
    /// is handled by suggestedTabblesOfException and none is passed on to the caller.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<computeSuggestedTabblesResult>>>
    {
        internal ExceptionToOption()
        {
        }

        public override FSharpOption<FSharpAsync<computeSuggestedTabblesResult>> Invoke(Exception x)
        {
            // Because the result is never None, an exception always becomes the async result that
            // suggestedTabblesOfException produces for it.
            return FSharpOption<FSharpAsync<computeSuggestedTabblesResult>>.Some(suggestedTabblesOfException(x));
        }

        /// <summary>
        /// Shared stateless instance; the class has no fields, so one object serves every use.
        /// </summary>
        internal static readonly ExceptionToOption Instance = new ExceptionToOption();
    }

    /// <summary>
    /// Try-with step that runs computation and, if it throws, continues with the handler's
    /// replacement async instead of failing.
    /// </summary>
    [Serializable]
    internal sealed class AsyncTryWithHandler : FSharpFunc<AsyncActivation<computeSuggestedTabblesResult>, AsyncReturn>
    {
        public FSharpAsync<computeSuggestedTabblesResult> computation;

        internal AsyncTryWithHandler(FSharpAsync<computeSuggestedTabblesResult> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<computeSuggestedTabblesResult> ctxt)
        {
            // ExceptionToOption decides how each exception is handled; since it always returns
            // Some, the activation always ends with a computeSuggestedTabblesResult rather than an
            // exception.
            return AsyncPrimitives.TryWith<computeSuggestedTabblesResult>(ctxt, computation, ExceptionToOption.Instance);
        }
    }

    /// <summary>
    /// Continuation that receives includeSubord from the critical-section read and picks the
    /// web-API path or the other path based on configFile.gWebApiAddress.
    /// </summary>
    [Serializable]
    internal sealed class SuggestTabblesWebOrLocal : FSharpFunc<bool, FSharpAsync<computeSuggestedTabblesResult>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto;
        public TextBlock fp_lblStatusBar;
        public string debugInfoCaller;
        public bool searchInsideFiles;
        public bool isGen;
        public bool isNotUrl;
        public bool isNotGen;
        public FSharpOption<string> extName;
        public FSharpList<string> negExts;
        public FSharpList<Tabbles_decl.phTabble> tags;
        public FSharpList<Tabbles_decl.phTabble> tagsNeg; // negated tags
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder;
        /// <summary>
        /// Forwarded on both branches. This class and CriticalSectionSuggestTabbles also carry
        /// tagsNeg and this flag, which the stored-procedure classes above do not have.
        /// </summary>
        public bool folderShortcutIsOpenOnClient;
        public bool isUrlIsOpen;
        public bool isTaggedIsOpen;
        public bool isAFolderIsOpen;
        public bool isNotAFolderIsOpen;
        public bool isNotTaggedIsOpen2;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;

        internal SuggestTabblesWebOrLocal(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto,
            TextBlock fp_lblStatusBar,
            string debugInfoCaller,
            bool searchInsideFiles,
            bool isGen,
            bool isNotUrl,
            bool isNotGen,
            FSharpOption<string> extName,
            FSharpList<string> negExts,
            FSharpList<Tabbles_decl.phTabble> tags,
            FSharpList<Tabbles_decl.phTabble> tagsNeg,
            FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder,
            bool folderShortcutIsOpenOnClient,
            bool isUrlIsOpen,
            bool isTaggedIsOpen,
            bool isAFolderIsOpen,
            bool isNotAFolderIsOpen,
            bool isNotTaggedIsOpen2,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg)
        {
            this.terminaSeNonHaiPiuDiritto = terminaSeNonHaiPiuDiritto;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.debugInfoCaller = debugInfoCaller;
            this.searchInsideFiles = searchInsideFiles;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.tags = tags;
            this.tagsNeg = tagsNeg;
            this.ctsFromFolder = ctsFromFolder;
            this.folderShortcutIsOpenOnClient = folderShortcutIsOpenOnClient;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
        }

        /// <summary>
        /// includeSubord is the bool produced by the critical-section computation in
        /// CriticalSectionSuggestTabbles.
        /// </summary>
        public override FSharpAsync<computeSuggestedTabblesResult> Invoke(bool includeSubord)
        {
            // The user data is read once per run and passed to either branch, so both use the same
            // uid.
            Tabbles_decl.userData uid = Misc.getUid();
            FSharpOption<string> clientdata = configFile.gWebApiAddress;
            // A null FSharpOption is None, so a missing address selects the fallback call at the
            // end of this method.
            if (clientdata != null)
            {
                string webAPIAddress = clientdata.Value;
                // A new client is made on every run of the web branch and is owned by this run,
                // which disposes it in the finally step below.
                HttpClient client = new HttpClient();

                // Delay defers the work in ComputeSuggestedTabblesState until the async is
                // started, so constructing it here sends no request.
                FSharpAsync<computeSuggestedTabblesResult> logic = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<computeSuggestedTabblesResult>(
                    new ComputeSuggestedTabblesState(
                        terminaSeNonHaiPiuDiritto, fp_lblStatusBar, searchInsideFiles, isGen, isNotUrl, isNotGen, extName, negExts, tags,
                        tagsNeg, ctsFromFolder, folderShortcutIsOpenOnClient, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen,
                        isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, includeSubord, uid, webAPIAddress, client));
                // Disposal is registered separately so that it runs after logic ends, whether
                // logic succeeds, fails or is cancelled.
                FSharpFunc<Unit, Unit> disposeClient = new DisposeClient(client);
                // TryFinallyWithCompensation runs logic and then disposeClient, so the client
                // outlives every request that logic makes.
                return AsyncPrimitives.MakeAsync<computeSuggestedTabblesResult>(new TryFinallyWithCompensation(logic, disposeClient));
            }

            // Fallback when no web address is configured. It gets the same arguments as the web
            // branch, with null as the last argument in place of an address and client.
            return computeSuggestedTabblesAndCtsOfOpenTabbles_Web4_versioneDiSopra(
                terminaSeNonHaiPiuDiritto, fp_lblStatusBar, debugInfoCaller, searchInsideFiles, isGen, isNotUrl, isNotGen, extName, negExts, tags,
                tagsNeg, ctsFromFolder, folderShortcutIsOpenOnClient, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen,
                isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg, includeSubord, uid, null);
        }
    }

    /// <summary>
    /// Bind step for the bool from the critical section: when activated, it runs computation and
    /// passes its result to binder, normally a SuggestTabblesWebOrLocal.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindCriticalSection : FSharpFunc<AsyncActivation<computeSuggestedTabblesResult>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<computeSuggestedTabblesResult>> binder;

        internal AsyncBindCriticalSection(
            FSharpAsync<bool> computation,
            FSharpFunc<bool, FSharpAsync<computeSuggestedTabblesResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<computeSuggestedTabblesResult> ctxt)
        {
            // As in AsyncBindStoredProc, binder runs only after a successful computation, and a
            // failure goes to ctxt.
            return AsyncPrimitives.Bind<computeSuggestedTabblesResult, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Outer delayed step: it reads a setting through Tabbles_decl.critSec, then continues with
    /// SuggestTabblesWebOrLocal using all the captured arguments.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionSuggestTabbles : FSharpFunc<Unit, FSharpAsync<computeSuggestedTabblesResult>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto;
        public TextBlock fp_lblStatusBar;
        public string debugInfoCaller;
        public bool searchInsideFiles;
        public bool isGen;
        public bool isNotUrl;
        public bool isNotGen;
        public FSharpOption<string> extName;
        public FSharpList<string> negExts;
        public FSharpList<Tabbles_decl.phTabble> tags;
        public FSharpList<Tabbles_decl.phTabble> tagsNeg;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder;
        public bool folderShortcutIsOpenOnClient;
        public bool isUrlIsOpen;
        public bool isTaggedIsOpen;
        public bool isAFolderIsOpen;
        public bool isNotAFolderIsOpen;
        public bool isNotTaggedIsOpen2;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;

        internal CriticalSectionSuggestTabbles(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuDiritto,
            TextBlock fp_lblStatusBar,
            string debugInfoCaller,
            bool searchInsideFiles,
            bool isGen,
            bool isNotUrl,
            bool isNotGen,
            FSharpOption<string> extName,
            FSharpList<string> negExts,
            FSharpList<Tabbles_decl.phTabble> tags,
            FSharpList<Tabbles_decl.phTabble> tagsNeg,
            FSharpList<Tabbles_decl.ctInDbFormat> ctsFromFolder,
            bool folderShortcutIsOpenOnClient,
            bool isUrlIsOpen,
            bool isTaggedIsOpen,
            bool isAFolderIsOpen,
            bool isNotAFolderIsOpen,
            bool isNotTaggedIsOpen2,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg)
        {
            this.terminaSeNonHaiPiuDiritto = terminaSeNonHaiPiuDiritto;
            this.fp_lblStatusBar = fp_lblStatusBar;
            this.debugInfoCaller = debugInfoCaller;
            this.searchInsideFiles = searchInsideFiles;
            this.isGen = isGen;
            this.isNotUrl = isNotUrl;
            this.isNotGen = isNotGen;
            this.extName = extName;
            this.negExts = negExts;
            this.tags = tags;
            this.tagsNeg = tagsNeg;
            this.ctsFromFolder = ctsFromFolder;
            this.folderShortcutIsOpenOnClient = folderShortcutIsOpenOnClient;
            this.isUrlIsOpen = isUrlIsOpen;
            this.isTaggedIsOpen = isTaggedIsOpen;
            this.isAFolderIsOpen = isAFolderIsOpen;
            this.isNotAFolderIsOpen = isNotAFolderIsOpen;
            this.isNotTaggedIsOpen2 = isNotTaggedIsOpen2;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
        }

        /// <summary>
        /// The read and the suggestion work are sequenced, so the work always sees the bool value
        /// that the read produced.
        /// </summary>
        public override FSharpAsync<computeSuggestedTabblesResult> Invoke(Unit unitVar)
        {
            // critSec wraps ShowSubordinateTagsGetter in an async, and its result becomes
            // includeSubord.
            FSharpAsync<bool> includeSubord = Tabbles_decl.critSec<bool>(ShowSubordinateTagsGetter.Instance);
            // Copies every captured argument into the next step; the list here must match
            // SuggestTabblesWebOrLocal's constructor order.
            FSharpFunc<bool, FSharpAsync<computeSuggestedTabblesResult>> logic = new SuggestTabblesWebOrLocal(
                terminaSeNonHaiPiuDiritto, fp_lblStatusBar, debugInfoCaller, searchInsideFiles, isGen, isNotUrl, isNotGen, extName, negExts, tags,
                tagsNeg, ctsFromFolder, folderShortcutIsOpenOnClient, isUrlIsOpen, isTaggedIsOpen, isAFolderIsOpen,
                isNotAFolderIsOpen, isNotTaggedIsOpen2, patterns, patternsNeg);
            // AsyncBindCriticalSection runs the read first and the chosen branch second within a
            // single async.
            return AsyncPrimitives.MakeAsync<computeSuggestedTabblesResult>(new AsyncBindCriticalSection(includeSubord, logic));
        }
    }

    [Serializable]
    public partial class resultComputeSuggestedStep2 : IEquatable<resultComputeSuggestedStep2>, IStructuralEquatable
    {
        /// <summary>
        /// Integer case tag, readonly and so fixed once the object is constructed.
        /// </summary>
        internal readonly int _tag;
    }
}
