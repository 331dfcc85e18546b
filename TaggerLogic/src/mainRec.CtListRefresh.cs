/*
 * Builds F# async workflows, written as closure classes, that refresh the ct entries of a file
 * panel. CtListRefreshWorkflow turns each ct of a sorted list into a delayed async through
 * IndexedCtRefreshMapper and AddCtToFilePanelArgs. It runs that list through Misc.execTasks and
 * throws away the unit results. CtFileItemUpdateStep updates one ct's file item: it looks up the
 * ct's tabbles in the suggested-cts dictionary, uses an empty ctInfo when the ct is not there, and
 * passes them to MiscBeforeDb.updateOrInitIfiBg. The other classes are small reusable pieces: bind
 * activations that join a computation to its continuation, singleton continuations that finish
 * with unit, and enumerator helpers over a UIElementCollection. The same captured state (panel,
 * filter text, folder flag, dp, uid) is copied by value from one closure to the next down the
 * chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class mainRec
{
    internal sealed partial class AddCtToFilePanelArgs<TDp, TTabblesOfCt> : FSharpFunc<Unit, FSharpAsync<Unit>>
        where TTabblesOfCt : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        /// <summary>
        /// First awaits the async returned by Tabbles_decl.bg(), then runs CheckFilePanelThenAddCt,
        /// so the panel check and the ct insertion happen only after that step has finished.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            // The continuation gets every captured field plus this instance's own ct, so each ct
            // of the list gets its own continuation object.
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new CheckFilePanelThenAddCt<TDp, TTabblesOfCt>(funThatThrowsIfYouLostAccessToThisFp, fp, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, aTabblesOfCtLower, ct);
            // MakeAsync wraps the bind step into an FSharpAsync; nothing runs until the caller
            // starts or binds the result.
            return AsyncPrimitives.MakeAsync<Unit>(new ChainedUnitBindStep(background, next));
        }
    }

    /// <summary>
    /// Two-argument (index, ct) closure used by ListModule.MapIndexed; it builds one refresh async
    /// per ct.
    /// </summary>
    [Serializable]
    internal sealed class IndexedCtRefreshMapper<TDp, TDict> : OptimizedClosures.FSharpFunc<int, Tabbles_decl.ctInDbFormat, FSharpAsync<Unit>>
        where TDict : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        /// <summary>
        /// Passed unchanged down the chain to CheckFilePanelThenAddCt, which receives it as its
        /// first argument.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public TDp dp;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Optional dictionary from ct to ctInfo; it is forwarded as is and may be None (null in
        /// compiled F#).
        /// </summary>
        public FSharpOption<TDict> aTabblesOfCtLower;

        internal IndexedCtRefreshMapper(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, TDp dp, Tabbles_decl.userData uid, FSharpOption<TDict> aTabblesOfCtLower)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.aTabblesOfCtLower = aTabblesOfCtLower;
        }

        /// <summary>
        /// The index argument is ignored, so the list position has no effect on the work done for a
        /// ct.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(int indice, Tabbles_decl.ctInDbFormat ct)
        {
            // Delay postpones building AddCtToFilePanelArgs' workflow until the async is run, so
            // mapping a long list only allocates closures and does no work yet.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddCtToFilePanelArgs<TDp, TDict>(funThatThrowsIfYouLostAccessToThisFp, fp, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, aTabblesOfCtLower, ct));
        }
    }

    /// <summary>
    /// Stateless continuation shared through Instance; it ignores the list of unit results produced
    /// by execTasks.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncContinuation : FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>>
    {
        internal static readonly EmptyAsyncContinuation Instance = new EmptyAsyncContinuation();

        internal EmptyAsyncContinuation()
        {
        }

        /// <summary>
        /// Returns the builder's Zero, i.e. an async that completes with unit at once, so the whole
        /// refresh yields unit and not a list.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Unit> results)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Activation that binds a list-returning computation to a continuation taking that list; it is
    /// used only to chain execTasks to EmptyAsyncContinuation.
    /// </summary>
    [Serializable]
    internal sealed class ListBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Unit>> computation;
        public FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder;

        internal ListBindActivation(FSharpAsync<FSharpList<Unit>> computation, FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation within ctxt and hands its result to binder; errors and cancellation
            // follow the context's own handlers.
            return AsyncPrimitives.Bind<Unit, FSharpList<Unit>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Top-level refresh closure: one instance holds everything needed to process the whole sorted
    /// ct list.
    /// </summary>
    [Serializable]
    internal sealed class CtListRefreshWorkflow<TDp, TDict> : FSharpFunc<Unit, FSharpAsync<Unit>>
        where TDict : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp;
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public TDp dp;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// The cts to process, in the order given; this order decides the order in which tasks
        /// appear in the list given to execTasks. An empty list gives an empty task list.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> sortedCtsPerCuiCreareUIelements;
        public FSharpOption<TDict> aTabblesOfCtLower;

        internal CtListRefreshWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> funThatThrowsIfYouLostAccessToThisFp, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb, string file_filter_untrimmed, TDp dp, Tabbles_decl.userData uid, FSharpList<Tabbles_decl.ctInDbFormat> sortedCtsPerCuiCreareUIelements, FSharpOption<TDict> aTabblesOfCtLower)
        {
            this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.sortedCtsPerCuiCreareUIelements = sortedCtsPerCuiCreareUIelements;
            this.aTabblesOfCtLower = aTabblesOfCtLower;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // MapIndexed passes (index, ct) to the mapper for each element. For a three-element
            // list this makes three delayed asyncs, each still unstarted.
            FSharpList<FSharpAsync<Unit>> tasks = ListModule.MapIndexed<Tabbles_decl.ctInDbFormat, FSharpAsync<Unit>>(
                new IndexedCtRefreshMapper<TDp, TDict>(funThatThrowsIfYouLostAccessToThisFp, fp, ctToHighlight, thereIsAFolderInAtb, file_filter_untrimmed, dp, uid, aTabblesOfCtLower),
                sortedCtsPerCuiCreareUIelements);
            // How the tasks are scheduled and run is left to Misc.execTasks; this method only
            // receives one FSharpList of unit results back.
            FSharpAsync<FSharpList<Unit>> recordThatCuiHaveChanged = Misc.execTasks<Unit>(tasks);
            // The continuation drops the results, because each task already did its work as a side
            // effect.
            FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> next = EmptyAsyncContinuation.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new ListBindActivation(recordThatCuiHaveChanged, next));
        }
    }

    /// <summary>
    /// Singleton activation that ends the async successfully right away.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessReturnContinuation Instance = new SuccessReturnContinuation();

        internal SuccessReturnContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Unit is represented as null in compiled F#, so passing null here completes with ().
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Factory for an async that does nothing and returns unit; it is the same as F# "async {
    /// return () }".
    /// </summary>
    [Serializable]
    internal sealed class DefaultPageLoader : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly DefaultPageLoader Instance = new DefaultPageLoader();

        internal DefaultPageLoader()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessReturnContinuation.Instance);
        }
    }

    /// <summary>
    /// Bind activation linking a unit computation to a unit continuation; it has the same shape as
    /// RefreshBindActivation and UnitBindContinuation2.
    /// </summary>
    [Serializable]
    internal sealed class DefaultPageAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DefaultPageAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Part of a sequence over a UIElementCollection: this closure creates a fresh enumerator each
    /// time the sequence is iterated.
    /// </summary>
    [Serializable]
    internal sealed class UiElementEnumeratorFactory2 : FSharpFunc<Unit, IEnumerator>
    {
        public UIElementCollection inputSequence;

        internal UiElementEnumeratorFactory2(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Step function of that sequence: it advances the enumerator and reports whether an element is
    /// available.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextFunc : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly EnumeratorMoveNextFunc Instance = new EnumeratorMoveNextFunc();

        internal EnumeratorMoveNextFunc()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    /// <summary>
    /// Reads the element at the current enumerator position.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorCurrentElementFunc : FSharpFunc<IEnumerator, UIElement>
    {
        internal static readonly EnumeratorCurrentElementFunc Instance = new EnumeratorCurrentElementFunc();

        internal EnumeratorCurrentElementFunc()
        {
        }

        public override UIElement Invoke(IEnumerator enumerator)
        {
            // The non-generic enumerator returns object, so a cast is needed; a child that is not
            // a UIElement would throw InvalidCastException here.
            return (UIElement)enumerator.Current;
        }
    }

    [Serializable]
    internal sealed partial class FileItemLookup : FSharpFunc<Unit, FSharpOption<TaggerLibCSharp.i_file_item>>
    {
        /// <summary>
        /// Captured panel and ct for a closure whose result is an optional i_file_item.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.ctInDbFormat ctl;

        internal FileItemLookup(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.ctInDbFormat ctl)
        {
            this.fp = fp;
            this.ctl = ctl;
        }
    }

    /// <summary>
    /// Adapter that lets Misc.stringOfCtForDebug be passed as an F# function value, here to
    /// itemDicWithDebugInfo.
    /// </summary>
    [Serializable]
    internal sealed class CtDebugStringFunc : FSharpFunc<Tabbles_decl.ctInDbFormat, string>
    {
        internal static readonly CtDebugStringFunc Instance = new CtDebugStringFunc();

        internal CtDebugStringFunc()
        {
        }

        public override string Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            return Misc.stringOfCtForDebug(ct);
        }
    }

    /// <summary>
    /// Four-argument closure that wraps mainSplit2b.createTextTabbles so updateOrInitIfiBg can call
    /// it as a function value.
    /// </summary>
    [Serializable]
    internal sealed class TextTabblesCreatorFunc : OptimizedClosures.FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.ctInDbFormat, Tabbles_decl.userData, FSharpList<TaggerLibCSharp.ISelectableTabble>>
    {
        internal static readonly TextTabblesCreatorFunc Instance = new TextTabblesCreatorFunc();

        internal TextTabblesCreatorFunc()
        {
        }

        public override FSharpList<TaggerLibCSharp.ISelectableTabble> Invoke(FSharpList<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt> aksDaMet, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.ctInDbFormat ct0, Tabbles_decl.userData uid)
        {
            return mainSplit2b.createTextTabbles(aksDaMet, fp, ct0, uid);
        }
    }

    /// <summary>
    /// Same behavior as SuccessReturnContinuation: it completes at once with unit (null).
    /// </summary>
    [Serializable]
    internal sealed class SuccessUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessUnitContinuation Instance = new SuccessUnitContinuation();

        internal SuccessUnitContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Gives the trailing "return ()" that follows the file-item update.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory6 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory6 Instance = new UnitAsyncFactory6();

        internal UnitAsyncFactory6()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitContinuation.Instance);
        }
    }

    /// <summary>
    /// Binds the file-item update to UnitAsyncFactory6 so the step ends only after the update
    /// finishes.
    /// </summary>
    [Serializable]
    internal sealed class RefreshBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal RefreshBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-ct step that applies the looked-up tabbles to a file item, if one was found.
    /// </summary>
    [Serializable]
    internal sealed class CtFileItemUpdateStep<TDp> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public TDp dp;
        public Tabbles_decl.userData uid;
        public sqlServerInterop.suggestedTabblesAndCts1 suggestedCts;
        public Tabbles_decl.ctInDbFormat ct;
        /// <summary>
        /// Key used for the dictionary lookup; it is kept apart from ct, which is the value passed
        /// to updateOrInitIfiBg.
        /// </summary>
        public Tabbles_decl.ctInDbFormat ctToLoad;
        /// <summary>
        /// Result of an earlier lookup; None (null) means no file item exists for this ct in the
        /// panel.
        /// </summary>
        public FSharpOption<TaggerLibCSharp.i_file_item> fileItemOption;

        internal CtFileItemUpdateStep(TaggerLibCSharp.wnd_file_panel fp, bool thereIsAFolderInAtb, string file_filter_untrimmed, TDp dp, Tabbles_decl.userData uid, sqlServerInterop.suggestedTabblesAndCts1 suggestedCts, Tabbles_decl.ctInDbFormat ct, Tabbles_decl.ctInDbFormat ctToLoad, FSharpOption<TaggerLibCSharp.i_file_item> fileItemOption)
        {
            this.fp = fp;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.dp = dp;
            this.uid = uid;
            this.suggestedCts = suggestedCts;
            this.ct = ct;
            this.ctToLoad = ctToLoad;
            this.fileItemOption = fileItemOption;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // With no file item there is nothing to update, so an async that completes at once is
            // returned.
            if (fileItemOption == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            TaggerLibCSharp.i_file_item fileItem = fileItemOption.Value;
            Tabbles_decl.ctInfo ctInfo1;
            // Checking ContainsKey first means the lookup below runs only for a key that is
            // present; a missing ct takes the empty fallback and raises nothing.
            if (suggestedCts.stca1TabblesOfCtLower.ContainsKey(ctToLoad))
            {
                // The debug formatter is passed so that itemDicWithDebugInfo can describe the ct
                // in terms of Misc.stringOfCtForDebug.
                ctInfo1 = Misc.itemDicWithDebugInfo<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>(suggestedCts.stca1TabblesOfCtLower, ctToLoad, CtDebugStringFunc.Instance);
            }
            else
            {
                // A ct with no suggestions gets empty tabbles and empty comments, so the item is
                // still refreshed, with an empty tabble set.
                ctInfo1 = new Tabbles_decl.ctInfo(FSharpList<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>.Empty, FSharpList<Tabbles_decl.ctComment>.Empty);
            }
            // Wraps the info in the UseTheseTabbles case, which supplies the tabbles directly to
            // updateOrInitIfiBg.
            var tabblesC = MiscBeforeDb.tabblesOfCt.NewTocUseTheseTabbles(ctInfo1);
            // Builds the async that updates or initializes the file item for ct in panel fp; the
            // filter text and folder flag go through unchanged.
            FSharpAsync<Unit> update = MiscBeforeDb.updateOrInitIfiBg<TDp>(tabblesC, thereIsAFolderInAtb, file_filter_untrimmed, fileItem, ct, fp, dp, uid, TextTabblesCreatorFunc.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> next = UnitAsyncFactory6.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new RefreshBindActivation(update, next));
        }
    }

    /// <summary>
    /// Another unit-to-unit bind activation, with the same behavior as RefreshBindActivation.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitBindContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CtTabblesPreparationStep<TDp> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        public bool thereIsAFolderInAtb;
        public string file_filter_untrimmed;
        public TDp DataProvider;
        public Tabbles_decl.userData uid;
        public sqlServerInterop.suggestedTabblesAndCts1 SuggestedCts;
        public Tabbles_decl.ctInDbFormat CtItem;

        /// <summary>
        /// Constructor parameters are stored under different field names: fp becomes FilePanel, dp
        /// becomes DataProvider, suggestedCts becomes SuggestedCts and ct becomes CtItem.
        /// </summary>
        internal CtTabblesPreparationStep(TaggerLibCSharp.wnd_file_panel fp, bool thereIsAFolderInAtb, string file_filter_untrimmed, TDp dp, Tabbles_decl.userData uid, sqlServerInterop.suggestedTabblesAndCts1 suggestedCts, Tabbles_decl.ctInDbFormat ct)
        {
            this.FilePanel = fp;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.DataProvider = dp;
            this.uid = uid;
            this.SuggestedCts = suggestedCts;
            this.CtItem = ct;
        }
    }
}
