/*
 * Builds the async chain that refreshes a file panel once its items are loaded. Each class is an
 * F# function object whose Invoke either returns the next async step or runs one, and each carries
 * the same panel, user data, filter text and load results forward in its fields.
 * UpdateNoFilesTextStep sets the no-files text and logs the items. It then continues through
 * ContinueWithComputation into a delayed PanelUpdateContext, which stores the items on the panel
 * and delays LoadCtsAndShowTagsStep so the items are sorted and passed to SortedCtsHandler.
 * WorkspaceLoadState separately checks whether fp.ats holds only the workspace tag, runs
 * SuggestionStarter, and gives its option result to SuggestionResultHandler. BindAsyncStep,
 * BindAsyncSequence, BindAsyncCall and BindSuggestionResult each hand one computation and one
 * continuation to AsyncPrimitives.Bind, so every later step starts only after the earlier one has
 * finished.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using TaggerLibCSharp;
using System.Windows;

public static partial class mainSplit3
{
    /// <summary>
    /// Last step of the panel-update path: sorts the loaded items and shows them with their tags.
    /// Every field is set once by the constructor and only read by Invoke.
    /// </summary>
    [Serializable]
    internal sealed class LoadCtsAndShowTagsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The panel being filled. The same instance goes to both the sort and the handler built in
        /// Invoke.
        /// </summary>
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        /// <summary>
        /// Hidden from debugger variable windows. Of the two steps built in Invoke, only
        /// SortedCtsHandler receives it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long myUniqueId;

        /// <summary>
        /// This class never calls it. It is passed on unchanged to both SortCtsContinuation and
        /// SortedCtsHandler.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        /// <summary>
        /// The sort does not receive this flag; only SortedCtsHandler does.
        /// </summary>
        public bool thereIsAFolderInAtb;

        /// <summary>
        /// Kept exactly as received. No trimming happens in these classes, and only
        /// SortedCtsHandler gets it.
        /// </summary>
        public string file_filter_untrimmed;

        /// <summary>
        /// Passed to both the sort and the handler, so both can react to which case of the load
        /// result applies.
        /// </summary>
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

        /// <summary>
        /// The items in load order. Only SortCtsContinuation reads them, and what comes out of it
        /// takes their place downstream.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1;

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this constructor, which does nothing
        /// but store its arguments.
        /// </summary>
        [DebuggerNonUserCode]
        internal LoadCtsAndShowTagsStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.unsortedCts1 = unsortedCts1;
        }

        /// <summary>
        /// Building the two steps has no side effects. Nothing is sorted or drawn until the caller
        /// starts the returned async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay keeps SortCtsContinuation from running when this step is built. It runs only once the bind
            // below starts the computation. Its result, the sorted item list, becomes the input of
            // sortedCtsHandler.
            FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> sortedCtsComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Tabbles_decl.ctInDbFormat>>(new mainSplit3.SortCtsContinuation(fp, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, ctsFromFolders, unsortedCts1));
            // The handler receives the sorted list instead of unsortedCts1, which is why
            // unsortedCts1 is not passed to it. The suggestion option is passed here and not to
            // SortCtsContinuation, so it is only used after sorting.
            FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<Unit>> sortedCtsHandler = new mainSplit3.SortedCtsHandler(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts);

            // MakeAsync turns BindSortedCtsStep, a function over the activation context, into an
            // FSharpAsync that the caller can bind or start.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindSortedCtsStep(sortedCtsComputation, sortedCtsHandler));
        }
    }

    /// <summary>
    /// A continuation that ignores its unit argument and returns the async it was built with. This
    /// lets a finished computation stand where Bind expects a function.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation5 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation5(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Each call returns the stored instance itself, not a newly built computation.
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and, once it finishes with unit, calls part2 and runs the async that part2
    /// returns. An instance becomes an FSharpAsync through AsyncPrimitives.MakeAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Passing ctxt lets the caller's continuations and cancellation state carry through
            // both parts, so the two run as one computation.
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Works the same way as BindAsyncStep. UpdateNoFilesTextStep uses this class to place its
    /// empty first part ahead of the panel update.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// First step after the items are loaded. It updates the no-files text, logs the items unless
    /// only open folders were found, and then moves on to PanelUpdateContext.
    /// </summary>
    [Serializable]
    internal sealed class UpdateNoFilesTextStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        /// <summary>
        /// Its case decides whether logFilesToShow runs. It is also passed on to
        /// PanelUpdateContext.
        /// </summary>
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

        /// <summary>
        /// Only Misc.updateNoFilesHereText reads this flag. PanelUpdateContext and the later steps
        /// are not given it.
        /// </summary>
        public bool utenteHaCreatoAlmenoUnTag;

        /// <summary>
        /// The unsorted item list. It is wrapped in Some for the no-files text and also handed,
        /// unchanged, to PanelUpdateContext.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1;

        [DebuggerNonUserCode]
        internal UpdateNoFilesTextStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, bool utenteHaCreatoAlmenoUnTag, FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.utenteHaCreatoAlmenoUnTag = utenteHaCreatoAlmenoUnTag;
            this.unsortedCts1 = unsortedCts1;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg35)
        {
            // Runs synchronously while Invoke is still building the chain. The text therefore
            // changes even if the returned async is never started.
            Misc.updateNoFilesHereText(this.utenteHaCreatoAlmenoUnTag, this.fp, FSharpOption<FSharpList<Tabbles_decl.ctInDbFormat>>.Some(this.unsortedCts1), file_filter_untrimmed, this.uid);

            FSharpAsync<Unit> tmp_result;

            // Both branches end in the same empty async. The only difference is that logFilesToShow runs on
            // the unsorted items unless ctsFromFolders is the CiSonoSoloCartelleAperte case. That
            // call happens synchronously here, before the continuation below is bound.
            if (ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte)
            {
                tmp_result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                mainSplit3.logFilesToShow<Tabbles_decl.ctInDbFormat>(fp, unsortedCts1);

                tmp_result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // part1 completes at once, so part2 follows immediately once the returned async is
            // started.
            FSharpAsync<Unit> part1 = tmp_result;

            // Delay postpones PanelUpdateContext.Invoke, so its writes to fp happen only when the
            // chain runs, not while this step is being built.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.PanelUpdateContext(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, unsortedCts1));
            // The unit that part1 produces is dropped here, and computation2 becomes the rest of
            // the chain.
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainSplit3.ContinueWithComputation(computation2);

            return AsyncPrimitives.MakeAsync(new mainSplit3.BindAsyncSequence(part1, part2));
        }
    }

    /// <summary>
    /// A constant continuation built the same way as ReturnComputation5: whatever unit it receives,
    /// it returns its prebuilt async.
    /// </summary>
    [Serializable]
    internal sealed class ContinueWithComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ContinueWithComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Stores the loaded items on the panel, and the per-item tag dictionary when there is one,
    /// then continues into LoadCtsAndShowTagsStep.
    /// </summary>
    [Serializable]
    internal sealed class PanelUpdateContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

        /// <summary>
        /// The unsorted list. It is cached on the panel exactly as loaded, before any sorting
        /// happens.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1;

        [DebuggerNonUserCode]
        internal PanelUpdateContext(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, FSharpList<Tabbles_decl.ctInDbFormat> unsortedCts1)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.unsortedCts1 = unsortedCts1;
        }

        /// <summary>
        /// ctsCached is set on every run, so a later run replaces the list left by an earlier one.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The items and their tags are kept on the panel, for the redraws that do not load
            // them again and for the commands that work on every item.
            fp.ctsCached = unsortedCts1;
            // Only a Some holding Rcs2Ok updates cachedTabblesOfCtLower. With None or any other
            // case, the panel keeps whatever dictionary it already had.
            if (suggestedTabblesAndAnnotatedCts != null && suggestedTabblesAndAnnotatedCts.Value is dbFunctionsWithTransactions.resultComputeSuggestedStep2.Rcs2Ok ok)
            {
                // The dictionary from the Rcs2Ok result is stored as given, wrapped in Some.
                fp.cachedTabblesOfCtLower = FSharpOption<System.Collections.Generic.Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>>.Some(ok.item.stca1TabblesOfCtLower);
            }
            // Delay makes LoadCtsAndShowTagsStep.Invoke, and with it the sort, run only after both
            // cache writes above.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.LoadCtsAndShowTagsStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, unsortedCts1));
        }
    }

    /// <summary>
    /// Receives the optional result of the suggestion computation and decides whether display goes
    /// ahead. soloIlWorkspaceIsOpen is passed through unchanged to drawItemsWithSuggestions.
    /// </summary>
    [Serializable]
    internal sealed class SuggestionResultHandler : FSharpFunc<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        /// <summary>
        /// Unlike the matching fields in the other classes, this one is not hidden from the
        /// debugger. It goes straight to drawItemsWithSuggestions.
        /// </summary>
        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

        /// <summary>
        /// WorkspaceLoadState computes this before the suggestion computation starts, and gives
        /// SuggestionStarter the same value.
        /// </summary>
        public bool soloIlWorkspaceIsOpen;

        [DebuggerNonUserCode]
        internal SuggestionResultHandler(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, bool soloIlWorkspaceIsOpen)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.soloIlWorkspaceIsOpen = soloIlWorkspaceIsOpen;
        }

        /// <summary>
        /// An F# option of None arrives here as null, so this test is the None case. Without a
        /// suggestion result, the step finishes as an empty async and nothing further is shown.
        /// Only a Some value goes on to drawItemsWithSuggestions, with null passed as its final argument.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<Tabbles_decl.suggestedTabblesComputationResult> sugg)
        {
            if (sugg == null
                    )
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The option is passed still wrapped, not unpacked to its inner value, together with
            // every field this handler holds.
            return mainSplit3.drawItemsWithSuggestions(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, soloIlWorkspaceIsOpen, sugg, null);
        }
    }

    /// <summary>
    /// Does the same binding as BindAsyncStep, with the continuation named binder.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncCall : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncCall(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Runs the suggestion computation and gives its option result, None included, to the binder.
    /// Among these Bind classes, only this one passes a value other than unit between its two
    /// parts.
    /// </summary>
    [Serializable]
    internal sealed class BindSuggestionResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The async that produces the suggestion option. Bind starts it only when this function is
        /// invoked with an activation context.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSuggestionResult(FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> computation, FSharpFunc<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class WorkspaceLoadState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Entry closure of the suggestion path. It holds the same load results as the other steps,
        /// but no item list.
        /// </summary>
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;

        [DebuggerNonUserCode]
        internal WorkspaceLoadState(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
        }

        /// <summary>
        /// F# gives TailOrNull a null value only on the empty list. The first two tests therefore
        /// mean fp.ats has exactly one entry. With [w], the tail is the empty list, whose
        /// TailOrNull is null, so the test is true. With [w; x], the tail's TailOrNull is not null,
        /// so it is false. With [], the first test already fails. The single head must then be a
        /// PhysicalSetCase holding a PtsTag equal to uid.udWorkspaceTag under generic equality.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // With the workspace alone in the address bar, every tag is shown instead of the
            // suggested ones.
            bool soloIlWorkspaceIsOpen = fp.ats.TailOrNull != null && fp.ats.TailOrNull.TailOrNull == null
                && fp.ats.HeadOrDefault.atdAt.CurrentTab is Tabbles_decl.phTabble.PhysicalSetCase pts
                && pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag tag
                && tag.Item.Equals(uid.udWorkspaceTag, LanguagePrimitives.GenericEqualityComparer);
            // Delay defers SuggestionStarter until the returned async runs. It gets the suggestion
            // option from the load and the workspace flag computed above.
            FSharpAsync<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>> sugg = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit3.SuggestionStarter(fp, uid, suggestedTabblesAndAnnotatedCts, soloIlWorkspaceIsOpen));
            // The handler receives the same flag, so the suggestion computation and the drawing
            // both agree on the workspace-only case.
            FSharpFunc<FSharpOption<Tabbles_decl.suggestedTabblesComputationResult>, FSharpAsync<Unit>> handler = new mainSplit3.SuggestionResultHandler(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, soloIlWorkspaceIsOpen);
            // Nothing has run yet when Invoke returns. The suggestion computation and the drawing
            // happen only when the caller starts this async.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindSuggestionResult(sugg, handler));
        }
    }
}
