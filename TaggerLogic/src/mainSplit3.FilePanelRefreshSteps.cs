/*
 * Builds a file-panel refresh as a chain of F# async steps. Each step is a closure class that
 * carries the panel and the refresh arguments on to the next step. DelayedSearchAgainStep starts
 * the chain: it clamps the panel's current page, applies or clears a requested highlight, then
 * sequences a delayed RefreshPanelStep. RefreshPanelStep awaits CheckDrawRightAsync with its
 * unique id and hands off to AddCtItemsStep, which turns the folder and suggestion results into
 * the options that mainRec.addCtItemsToFp takes. DisplayPanelStep finishes with Tabbles_decl.disp
 * and then ResetCursors. Each pair of steps is joined by a small class whose Invoke calls
 * AsyncPrimitives.Bind, so a step starts only after the previous computation has completed.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;

public static partial class mainSplit3
{
    /// <summary>
    /// Joins Tabbles_decl.disp to ResetCursors. AsyncPrimitives.Bind runs computation in the given
    /// activation context and, once it completes, passes its unit result to binder, whose async
    /// continues in that same context.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The async from Tabbles_decl.disp, run first when Invoke is called.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// ResetCursors for the same panel, started only after computation completes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal BindComputationStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Last step of the chain. ContinueAddStep invokes it once addCtItemsToFp has completed, and it
    /// keeps only the panel because disp and ResetCursors need nothing else.
    /// </summary>
    [Serializable]
    internal sealed class DisplayPanelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        [System.Diagnostics.DebuggerNonUserCode]
        internal DisplayPanelStep(TaggerLibCSharp.wnd_file_panel FilePanel)
        {
            this.FilePanel = FilePanel;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg41)
        {
            // disp is only built here and does not run until the returned async is started.
            // Binding ResetCursors after it means the cursors are reset after disp completes.
            FSharpAsync<Unit> arg00 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ResetCursors(FilePanel);
            return AsyncPrimitives.MakeAsync(new BindComputationStep2(arg00, binder));
        }
    }

    /// <summary>
    /// Same Bind wrapper as BindComputationStep2, here ordering addCtItemsToFp before
    /// DisplayPanelStep.
    /// </summary>
    [Serializable]
    internal sealed class ContinueAddStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ContinueAddStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Runs after CheckDrawRightAsync completes, through BindAddItemsStep. Its fields are the
    /// refresh arguments passed down unchanged from RefreshPanelStep, except myUniqueId, which is
    /// no longer needed here.
    /// </summary>
    [Serializable]
    internal sealed class AddCtItemsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        /// <summary>
        /// Optional highlight request, forwarded as is to addCtItemsToFp.
        /// </summary>
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;
        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;
        /// <summary>
        /// Already sorted list of cts to add to the panel; the order is kept as given.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1;
        [System.Diagnostics.DebuggerNonUserCode]
        internal AddCtItemsStep(TaggerLibCSharp.wnd_file_panel FilePanel, FSharpOption<Misc.ctToHighlight> ctToHighlight, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1)
        {
            this.FilePanel = FilePanel;
            this.ctToHighlight = ctToHighlight;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.sortedCts1 = sortedCts1;
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg40)
        {
            // actualCall is Some(false) only when ctsFromFolders is the CiSonoSoloCartelleAperte
            // case. Every other case yields None, and null is how F# represents None.
            FSharpOption<bool> arg50_;
            if (ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte)
            {
                arg50_ = FSharpOption<bool>.Some(false);
            }
            else
            {
                arg50_ = null;
            }
            FSharpOption<bool> actualCall = arg50_;
            FSharpOption<sqlServerInterop.suggestedTabblesAndCts1> arg60_;
            // Maps the optional suggestion result onto the option that addCtItemsToFp takes. None
            // stays None (null), and a present result is sorted by its union tag.
            if (suggestedTabblesAndAnnotatedCts != null) {
                FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> matchValue = suggestedTabblesAndAnnotatedCts;
                switch (matchValue.Value.Tag)
                {
                    // Tags 1, 2 and 3 are handled the same way: fail2 gets the same message
                    // string, and its result, typed as the option, becomes arg60_.
                    case 1:
                        {
                            arg60_ = Tabbles_decl.fail2<FSharpOption<sqlServerInterop.suggestedTabblesAndCts1>>("timeout vf98d9ij");
                            break;
                        }
                    case 2:
                        {
                            arg60_ = Tabbles_decl.fail2<FSharpOption<sqlServerInterop.suggestedTabblesAndCts1>>("timeout vf98d9ij");
                            break;
                        }
                    case 3:
                        {
                            arg60_ = Tabbles_decl.fail2<FSharpOption<sqlServerInterop.suggestedTabblesAndCts1>>("timeout vf98d9ij");
                            break;
                        }
                    case 4:
                        {
                            // Tag 4 also goes through fail2, but with a message of its own, so
                            // this case can be told apart from the other three.
                            arg60_ = Tabbles_decl.fail2<FSharpOption<sqlServerInterop.suggestedTabblesAndCts1>>("path too long already managed rkg995i5");
                            break;
                        }
                    // Every remaining tag is read as Rcs2Ok, and its item is wrapped in Some so
                    // the suggested tabbles and cts reach addCtItemsToFp.
                    default:
                        {
                            sqlServerInterop.suggestedTabblesAndCts1 v = ((dbFunctionsWithTransactions.resultComputeSuggestedStep2.Rcs2Ok)matchValue.Value).item;
                            arg60_ = FSharpOption<sqlServerInterop.suggestedTabblesAndCts1>.Some(v);
                            break;
                        }
                }
            }
            else {
                arg60_ = null;
            }
            // Passes the sorted cts, the two mapped options, the highlight request, the folder
            // flag and the untrimmed filter text, with DispatcherPriority.Normal.
            // terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp is handed through unchanged.
            FSharpAsync<Unit> arg00 = mainRec.addCtItemsToFp(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, actualCall, FilePanel, sortedCts1, arg60_, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, System.Windows.Threading.DispatcherPriority.Normal, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DisplayPanelStep(FilePanel);
            // DisplayPanelStep is bound after addCtItemsToFp, so disp and ResetCursors run only
            // once the items have been added.
            return AsyncPrimitives.MakeAsync(new ContinueAddStep(arg00, binder));
        }
    }

    /// <summary>
    /// Bind wrapper that runs CheckDrawRightAsync first and AddCtItemsStep after it completes.
    /// </summary>
    [Serializable]
    internal sealed class BindAddItemsStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal BindAddItemsStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// DelayedSearchAgainStep wraps this step in Delay, so its Invoke, and with it the call to
    /// CheckDrawRightAsync, happens only when the delayed async starts, after the highlight work.
    /// </summary>
    [Serializable]
    internal sealed class RefreshPanelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        /// <summary>
        /// Identifies this refresh when it is passed to CheckDrawRightAsync.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public long myUniqueId;
        /// <summary>
        /// Passed through unchanged to AddCtItemsStep and from there to addCtItemsToFp.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;
        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;
        public FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1;
        [System.Diagnostics.DebuggerNonUserCode]
        internal RefreshPanelStep(TaggerLibCSharp.wnd_file_panel FilePanel, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1)
        {
            this.FilePanel = FilePanel;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.sortedCts1 = sortedCts1;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // CheckDrawRightAsync gets the panel, this refresh's id and null as its third
            // argument. AddCtItemsStep is bound after it, so nothing is added to the panel until
            // it completes.
            FSharpAsync<Unit> arg00_1 = CheckDrawRightAsync(FilePanel, myUniqueId, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new AddCtItemsStep(FilePanel, ctToHighlight, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, sortedCts1);
            return AsyncPrimitives.MakeAsync(new BindAddItemsStep(arg00_1, binder));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the async it was built with. SequenceRefreshStep uses
    /// it as its second half so the delayed refresh starts after computation1.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReturnComputationStep2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequences the highlight work (computation1, possibly Zero) before part2, which yields the
    /// delayed RefreshPanelStep.
    /// </summary>
    [Serializable]
    internal sealed class SequenceRefreshStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        [System.Diagnostics.DebuggerNonUserCode]
        internal SequenceRefreshStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    /// <summary>
    /// Entry step of the chain. It holds every refresh argument and passes all of them unchanged to
    /// RefreshPanelStep, after adjusting the panel's page, selection and preview.
    /// </summary>
    [Serializable]
    internal sealed class DelayedSearchAgainStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        /// <summary>
        /// Hidden from the debugger view; only forwarded to RefreshPanelStep for
        /// CheckDrawRightAsync.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public long myUniqueId;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;
        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;
        public FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1;
        [System.Diagnostics.DebuggerNonUserCode]
        internal DelayedSearchAgainStep(TaggerLibCSharp.wnd_file_panel FilePanel, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders, FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts, FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1)
        {
            this.FilePanel = FilePanel;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.sortedCts1 = sortedCts1;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Resets the page to 0 when its first index would be at or past the end of the list.
            // Example: with curPage 3 and gFilesPerPage returning 50, the first index is 150, so
            // 120 items make the page 0, while 200 items keep page 3. An empty list always gives
            // page 0.
            FilePanel.curPage = FilePanel.curPage * Misc.gFilesPerPage() >= sortedCts1.Length ? 0 : FilePanel.curPage;
            FSharpAsync<Unit> computation1;
            // Three cases. With no request, selection and preview are left as they are and
            // computation1 is Zero. A request with ShowPreview selects and previews its ct. A
            // request without ShowPreview clears the selection and the preview.
            if (ctToHighlight != null) {
                FSharpOption<Misc.ctToHighlight> matchValue = ctToHighlight;
                Misc.ctToHighlight v = matchValue.Value;
                if (v.ShowPreview)
                {
                    // The selection becomes exactly the requested ct, which is also recorded as
                    // last highlighted. attivaPreviewDelFileInBg is called directly while this
                    // step builds its async, and computation1 is Zero, so the chain adds no wait
                    // for it.
                    FilePanel.selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(v.Ct, FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
                    FilePanel.last_highlighted_ct = FSharpOption<Tabbles_decl.ctInDbFormat>.Some(v.Ct);
                    comments.attivaPreviewDelFileInBg(v.Ct, FilePanel);
                    computation1 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else {
                    // The selection is emptied at once. clearPreviewSidePanel runs first, and
                    // HighlightSetter for the requested ct is bound after it through
                    // BindUnitComputationThird.
                    FilePanel.selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
                    FSharpAsync<Unit> computation0_1 = Misc0.clearPreviewSidePanel(FilePanel);
                    FSharpFunc<Unit, FSharpAsync<Unit>> part2_1 = new HighlightSetter(FilePanel, v);
                    computation1 = AsyncPrimitives.MakeAsync(new BindUnitComputationThird(computation0_1, part2_1));
                }
            }
            else {
                computation1 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay keeps RefreshPanelStep from building its steps until computation1 has
            // finished. Without it, CheckDrawRightAsync would be called before the highlight and
            // preview-clearing work is done.
            FSharpAsync<Unit> computation0 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RefreshPanelStep(FilePanel, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders, suggestedTabblesAndAnnotatedCts, sortedCts1));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputationStep2(computation0);
            return AsyncPrimitives.MakeAsync(new SequenceRefreshStep(computation1, part2));
        }
    }

    /// <summary>
    /// Returns its stored async for any unit input, the same shape as ReturnComputationStep2.
    /// </summary>
    [Serializable]
    internal sealed class ConstantSearchAgainStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ConstantSearchAgainStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind wrapper: runs computation1 in the caller's activation context, then calls part2 with
    /// its unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindVisibilityStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        [System.Diagnostics.DebuggerNonUserCode]
        internal BindVisibilityStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    [Serializable]
    internal sealed partial class SearchAgainLabelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same ten refresh fields as DelayedSearchAgainStep, with the same names and
        /// types.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        /// <summary>
        /// Hidden from the debugger view, like myUniqueId in the other steps.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public long myUniqueId;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Tabbles_decl.userData uid;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;
        public FSharpOption<dbFunctionsWithTransactions.resultComputeSuggestedStep2> suggestedTabblesAndAnnotatedCts;
        /// <summary>
        /// Sorted cts, the same list type that DelayedSearchAgainStep uses when it clamps the page.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> sortedCts1;
    }
}
