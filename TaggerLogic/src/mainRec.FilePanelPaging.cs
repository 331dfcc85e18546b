/*
 * Pages the file panel's item list and adds a next-page button, as a chain of F# async closures.
 * PageSliceLoader cuts the sorted list down to the slice for fp.curPage, decides whether a
 * next-page button is needed, and stores that in a ref cell. PageLoadContinuation awaits the
 * access-check computation and builds the page's items by one of three routes chosen by
 * onlyAFolderIsOpen. It then runs DelayedNextPageButton, which clears the panel's redraw flag and,
 * when the ref is true, adds a button whose click advances curPage and starts a panel rebuild. The
 * small bind and sequence classes only hand a computation and its continuation to
 * AsyncPrimitives.Bind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Misc;
using static Tabbles_decl;
using static sqlServerInterop;

public static partial class mainRec
{
    internal sealed partial class PageNextClickHandler
    {
        public PageNextClickHandler(wnd_file_panel fp, FSharpOption<ctToHighlight> ctToHighlight)
        {
            this.FilePanel = fp;
            this.ctToHighlight = ctToHighlight;
        }

        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            // The page number is advanced before the rebuild is started. PageSliceLoader skips
            // fp.curPage times gFilesPerPage() items, so with 50 per page, going from page 0 to
            // page 1 moves the slice start from item 0 to item 50.
            FilePanel.curPage = FilePanel.curPage + 1;
            // InvokeFast calls the function stored in the gRebuildFilePanel ref with four curried
            // arguments: the recalc-files option, true, the panel and the highlight option. The
            // async it returns is wrapped by catchAsyncExcAndShowCrashExceptCanceled and started
            // on the current thread by StartImmediate. The trailing null is an absent
            // cancellation-token option.
            FSharpAsync.StartImmediate(
                Misc.catchAsyncExcAndShowCrashExceptCanceled(
                    Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Misc.file_panel_rebuild_option, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<wnd_file_panel, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<ctToHighlight>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, wnd_file_panel, FSharpOption<ctToHighlight>, FSharpAsync<Unit>>(
                        mainRec.RebuildFilePanelRefCaller.Instance,
                        mainSplit2b.gRebuildFilePanel,
                        Misc.file_panel_rebuild_option.Fpr_recalc_files_yes,
                        true,
                        FilePanel,
                        ctToHighlight
                    )
                ),
                null
            );
        }
    }

    /// <summary>
    /// Async step that creates the next-page button and appends it to the panel returned by
    /// getActivePanel. All of its work happens synchronously inside Invoke.
    /// </summary>
    [Serializable]
    internal sealed class NextPageButtonBuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<ctToHighlight> ctToHighlight;

        [DebuggerNonUserCode]
        internal NextPageButtonBuilder(wnd_file_panel fp, FSharpOption<ctToHighlight> ctToHighlight)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg342)
        {
            var btn_next_page = new Button
                { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8) };

            // In view modes whose tag is 0 or 1 the width is fixed at 211 - 2 * 8 = 195, which is
            // 211 less the 8-unit margin on both sides. Tags 2 and 3, and any other tag, leave
            // Width unset, so the layout sizes the button.
            switch (gFileViewMode.Tag)
            {
                case 0:
                case 1:
                {
                    btn_next_page.Width = 211 - (2 * 8);
                    break;
                }
                case 2:
                case 3:
                    break;
            }

            btn_next_page.Padding = new Thickness(8);

            btn_next_page.Content = sd(Resource1.gotoNextPage);

            // Each button gets its own handler instance, built from this step's fp and
            // ctToHighlight.
            btn_next_page.Click += new PageNextClickHandler(fp, ctToHighlight).Invoke;

            var bottomPanel = getActivePanel(fp);
            var indx = bottomPanel.Children.Add(btn_next_page);
            // The button has already been added by this point, so the step returns an async that
            // completes at once.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation inside the given activation and then passes its unit result to binder.
    /// DelayedNextPageButton uses it so that disp() is awaited before the button is built.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep9 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindStep9(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, binder);
        }
    }

    /// <summary>
    /// Final step of a page load, run after the page's items have been built.
    /// </summary>
    [Serializable]
    internal sealed class DelayedNextPageButton : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public FSharpOption<ctToHighlight> ctToHighlight;
        public FSharpRef<bool> showNextPageBtn;

        [DebuggerNonUserCode]
        internal DelayedNextPageButton(wnd_file_panel fp, FSharpOption<ctToHighlight> ctToHighlight, FSharpRef<bool> showNextPageBtn)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.showNextPageBtn = showNextPageBtn;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The redraw flag is cleared on every run, whether or not a button follows.
            fp.filePanelBodyIsBeingRedrawn_DoNotUpdateNoFilesHereText = false;

            // PageSliceLoader sets this ref before the continuation chain is built, and nothing in
            // this chain changes it afterwards.
            if (showNextPageBtn.contents)
            {
                var dispatch = disp();
                var buildButton = new NextPageButtonBuilder(fp, ctToHighlight);
                // The button builder is bound after disp(), so the button is created only once
                // that computation has finished.
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep9(dispatch, buildButton));
            }

            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored async, which turns an already built
    /// computation into a continuation for AsyncSequenceStep4. PageLoadContinuation creates that
    /// async with Delay, so DelayedNextPageButton's body runs only when the sequence reaches it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation6 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
        [DebuggerNonUserCode]
        internal ReturnComputation6(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            var continuationResult = this.computation2;
            return continuationResult;
        }
    }

    /// <summary>
    /// Sequences two unit asyncs: computation1 runs first, then part2 is invoked with its result
    /// and the async it returns runs next.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        [DebuggerNonUserCode]
        internal AsyncSequenceStep4(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, part2);
        }
    }

    /// <summary>
    /// Continuation that runs after the access-check computation. It carries the page slice and the
    /// showNextPageBtn ref from PageSliceLoader and builds the page's items before the button step.
    /// </summary>
    [Serializable]
    internal sealed class PageLoadContinuation<d> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;
        public FSharpOption<bool> onlyAFolderIsOpen;
        public wnd_file_panel fp;
        public FSharpOption<suggestedTabblesAndCts1> suggestedTabblesAndAnnotatedCts;
        public FSharpOption<ctToHighlight> ctToHighlight;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public d dp;
        public userData uid;
        public FSharpRef<bool> showNextPageBtn;
        public FSharpList<ctInDbFormat> sortedCtsPerCuiCreareUIelements;

        [DebuggerNonUserCode]
        internal PageLoadContinuation(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, FSharpOption<bool> onlyAFolderIsOpen, wnd_file_panel fp, FSharpOption<suggestedTabblesAndCts1> suggestedTabblesAndAnnotatedCts, FSharpOption<ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, d dp, userData uid, FSharpRef<bool> showNextPageBtn, FSharpList<ctInDbFormat> sortedCtsPerCuiCreareUIelements)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.onlyAFolderIsOpen = onlyAFolderIsOpen;
            this.fp = fp;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.showNextPageBtn = showNextPageBtn;
            this.sortedCtsPerCuiCreareUIelements = sortedCtsPerCuiCreareUIelements;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg328)
        {
            FSharpAsync<Unit> firstInstruction;

            // Three routes. Some true builds the slice's items with no dictionary. Some false
            // awaits bg() and then hands the slice to ForEachCtStep. None builds items with the
            // suggested tabbles dictionary, or builds nothing when there are no suggestions.
            if (onlyAFolderIsOpen != null)
            {
                var only_a_folder_is_open = onlyAFolderIsOpen.Value;
                if (only_a_folder_is_open)
                {
                    // The null argument is the F# None, so BuildCtItemsForPanel gets no dictionary
                    // of ctInfo in this route.
                    var bind_1 = BuildCtItemsForPanel<d, Dictionary<ctInDbFormat, ctInfo>>(funThatThrowsIfYouLostAccessToThisFp, fp, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, sortedCtsPerCuiCreareUIelements, (FSharpOption<Dictionary<ctInDbFormat, ctInfo>>) null);

                    var continuation =
                        DefaultPageLoader.Instance;

                    firstInstruction = AsyncPrimitives.MakeAsync<Unit>(new DefaultPageAsync(bind_1, continuation));
                }
                else
                {
                    // This route passes no ctToHighlight into ForEachCtStep. bg() is bound first
                    // through BindCancelStep2, so ForEachCtStep runs only after it completes.
                    var bg = Tabbles_decl.bg();
                    var continuation = new ForEachCtStep<d>(funThatThrowsIfYouLostAccessToThisFp, fp, suggestedTabblesAndAnnotatedCts, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, sortedCtsPerCuiCreareUIelements);
                    firstInstruction = AsyncPrimitives.MakeAsync<Unit>(new BindCancelStep2(bg, continuation));
                }
            }
            else
            {
                if (suggestedTabblesAndAnnotatedCts != null)
                {
                    var fs_suggestedTabblesAndCtsList = suggestedTabblesAndAnnotatedCts.Value;
                    var sug = fs_suggestedTabblesAndCtsList.stca1TabblesOfCtLower;
                    // The suggestions' stca1TabblesOfCtLower dictionary is passed as Some, unlike
                    // the folder route, which passes None.
                    var bind_1 = BuildCtItemsForPanel<d, Dictionary<ctInDbFormat, ctInfo>>(funThatThrowsIfYouLostAccessToThisFp, fp, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, sortedCtsPerCuiCreareUIelements, FSharpOption<Dictionary<ctInDbFormat, ctInfo>>.Some(sug));
                    var continuation =
                        DefaultPageLoader.Instance;
                    firstInstruction = AsyncPrimitives.MakeAsync<Unit>(new DefaultPageAsync(bind_1, continuation));
                }
                else
                {
                    // With no folder flag and no suggestions, no items are built, but the button
                    // step below still runs.
                    firstInstruction = DefaultAsyncBuilder.Zero();
                }
            }

            var computation = firstInstruction;
            // The button step is appended after whichever route was chosen, so the redraw flag is
            // cleared only after the item-building async has finished.
            var computation2 = DefaultAsyncBuilder.Delay<Unit>(new DelayedNextPageButton(fp, ctToHighlight, showNextPageBtn));
            var continuation2 = new ReturnComputation6(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep4(computation, continuation2));
        }
    }

    /// <summary>
    /// Binds the access-check computation to PageLoadContinuation, so it runs before any
    /// item-building step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindPageLoad : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindPageLoad(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, binder);
        }
    }

    /// <summary>
    /// Entry step for loading one page. It computes the slice and the next-page decision, then
    /// chains the access check and PageLoadContinuation.
    /// </summary>
    [Serializable]
    internal sealed class PageSliceLoader<d> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;
        public FSharpOption<bool> onlyAFolderIsOpen;
        public wnd_file_panel fp;
        public FSharpList<ctInDbFormat> sortedCts1;
        public FSharpOption<suggestedTabblesAndCts1> suggestedTabblesAndAnnotatedCts;
        public FSharpOption<ctToHighlight> ctToHighlight;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public d dp;
        public userData uid;

        [DebuggerNonUserCode]
        internal PageSliceLoader(
            FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp,
            FSharpOption<bool> onlyAFolderIsOpen,
            wnd_file_panel fp,
            FSharpList<ctInDbFormat> sortedCts1,
            FSharpOption<suggestedTabblesAndCts1> suggestedTabblesAndAnnotatedCts,
            FSharpOption<ctToHighlight> ctToHighlight,
            bool thereIsAFolderInAtb,
            string file_filter_untrimmed,
            d dp,
            userData uid)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.onlyAFolderIsOpen = onlyAFolderIsOpen;
            this.fp = fp;
            this.sortedCts1 = sortedCts1;
            this.suggestedTabblesAndAnnotatedCts = suggestedTabblesAndAnnotatedCts;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg327)
        {
            // The ref starts false, and every branch below assigns it before PageLoadContinuation
            // receives it.
            var showNextPageBtn = new Microsoft.FSharp.Core.FSharpRef<bool>(false);

            // Drops every item on earlier pages. For example, with 100 per page and curPage 2, the
            // first 200 items are skipped.
            var sortedCtsPerCuiCreareUIelements
                = ListUtils.skip_n_elements(((fp.curPage) * (gFilesPerPage())), sortedCts1);

            // The count is strictly greater than one page only when more items exist past this
            // page. For example, 350 items with 100 per page at page 2 leave 150 after the skip,
            // which is more than 100, so the slice is cut to 100. Exactly 100 left means no
            // button.
            if ((sortedCtsPerCuiCreareUIelements.Length) > (gFilesPerPage()))
            {
                bool showNextPage;

                // When onlyAFolderIsOpen is Some false, the slice is still cut to one page but no
                // button is shown. None and Some true both show it.
                if (onlyAFolderIsOpen != null)
                    showNextPage = onlyAFolderIsOpen.Value;
                else
                    showNextPage = true;

                sortedCtsPerCuiCreareUIelements = ListUtils.first_n_elements(gFilesPerPage(), sortedCtsPerCuiCreareUIelements);
                showNextPageBtn.contents = showNextPage;
            }
            else
            {
                showNextPageBtn.contents = false;
            }

            // With no folder flag, CtInDbPredicate filters the list after it has been cut to one
            // page, so a page can hold fewer than gFilesPerPage() items.
            if (onlyAFolderIsOpen == null)
                sortedCtsPerCuiCreareUIelements = Microsoft.FSharp.Collections.ListModule.Filter(CtInDbPredicate.Instance, sortedCtsPerCuiCreareUIelements);

            // The access-check function is invoked with null as its unit argument. Its async is
            // bound first, so it runs before any items are built.
            var bind_1 = funThatThrowsIfYouLostAccessToThisFp.Invoke(null);
            var continuation
                = new PageLoadContinuation<
                    d
                >(funThatThrowsIfYouLostAccessToThisFp, onlyAFolderIsOpen, fp, suggestedTabblesAndAnnotatedCts, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, showNextPageBtn, sortedCtsPerCuiCreareUIelements);

            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindPageLoad(bind_1, continuation));
        }
    }
    /// <summary>
    /// Generic bind step with the same shape as the others: it runs computation in the activation
    /// and then passes its unit result to binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, binder);
        }
    }
}
