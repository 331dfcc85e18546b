/*
 * Builds the saved-search menu: each (formula key, history data) pair becomes a MenuItem whose
 * header is the formula as text and whose click starts an asynchronous search.
 * FormulaMenuItemFactory stores the pair in the item's Tag, and FormulaMenuItemIconLoader later
 * reads that Tag back to choose an icon, so the loader works only on items the factory made.
 * Single-tabble formulas get an icon that is computed asynchronously and set when it is ready,
 * while other formulas get a fixed combine image. The small function objects hold captured state,
 * chain async steps by binding one result into the next, or step through a non-generic enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

public static partial class mainSplit2
{
    internal sealed partial class SearchClickState<TDesktopParent, TDesktopExtra, TPanelExtra>
    {
        /// <summary>
        /// Click handler that ignores the sender and forwards the routed event args, together with
        /// the captured search functions and this item's own history data.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay means none of the search work runs while the computation is built; it starts
            // only on the next line.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay((FSharpFunc<Unit, FSharpAsync<Unit>>)new SearchClickClosure<TDesktopParent, TDesktopExtra, TPanelExtra>(activateSearchDesktop, activateSearchFp, createComboSearchFp, FilePanelOption, uid, HistoryData, ea));
            // StartImmediate runs the computation on the calling thread until its first
            // asynchronous wait. The wrapper reports an exception as a crash unless it is a
            // cancellation, so a cancelled search ends quietly.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Turns one (formula key, history data) pair into a menu item and appends it to MenuContainer.
    /// When applied to each pair in turn, the items appear in the order the pairs are supplied.
    /// </summary>
    [Serializable]
    internal sealed class FormulaMenuItemFactory<a, b, c> : FSharpFunc<Tuple<Tabbles_decl.formula_key, Misc.historyData>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried function that activates the search on the desktop. It is passed unchanged to
        /// every item's click state, as are the two functions below.
        /// </summary>
        public FSharpFunc<FSharpOption<a>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<b>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop;

        public FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<c>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp;

        public FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp;

        /// <summary>
        /// Items control that receives the new items; it must be non-null before Invoke is called.
        /// </summary>
        public ItemsControl MenuContainer;

        /// <summary>
        /// Optional file panel, forwarded so the clicked search can use a panel when one is
        /// present.
        /// </summary>
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanelOption;

        /// <summary>
        /// User data used both to render the header text and to run the search.
        /// </summary>
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal FormulaMenuItemFactory(FSharpFunc<FSharpOption<a>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<b>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop, FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<c>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp, FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp, ItemsControl cm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid)
        {
            this.activateSearchDesktop = activateSearchDesktop;
            this.activateSearchFp = activateSearchFp;
            this.createComboSearchFp = createComboSearchFp;
            this.MenuContainer = cm;
            this.FilePanelOption = mfp;
            this.uid = uid;
        }

        /// <summary>
        /// All side effects happen during this call, not when the returned async runs. By the time
        /// Invoke returns, the item already exists and has been added to the menu.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<Tabbles_decl.formula_key, Misc.historyData> _arg2)
        {
            Misc.historyData item = _arg2.Item2;

            Tabbles_decl.formula_key item2 = _arg2.Item1;
            MenuItem menuItem = new MenuItem();
            // The Tag holds the pair so FormulaMenuItemIconLoader can recover the formula. Storing
            // anything else here makes that loader's cast throw.
            menuItem.Tag = new Tuple<Tabbles_decl.formula_key, Misc.historyData>(item2, item);
            string header = Misc.string_of_formula_for_menu(item2, this.uid);
            // The click is hooked through add/remove closures. Each item gets its own
            // SearchClickState, so clicking it searches with that item's history data and no
            // other.
            menuItem.Header = header;
            ((IDelegateEvent<RoutedEventHandler>)RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>
            ((FSharpFunc<RoutedEventHandler, Unit>)new MenuItemClickAttacher(menuItem), (FSharpFunc<RoutedEventHandler, Unit>)new MenuItemClickDetacher(menuItem), (FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>)RoutedEventHandlerFactory3.Instance)).AddHandler(new RoutedEventHandler(new SearchClickState<a, b, c>(activateSearchDesktop, activateSearchFp, createComboSearchFp, FilePanelOption, uid, item).Invoke));
            // Add appends to the end of the list; the returned index is not used.
            int index = this.MenuContainer.Items.Add(menuItem);
            // The returned computation does nothing, because the item was already built and added
            // above.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Wraps a non-generic IEnumerable as a function that yields a new enumerator on each call.
    /// This lets the sequence be walked again from its start, with EnumeratorMoveNext and
    /// EnumeratorCurrent stepping it.
    /// </summary>
    [Serializable]
    internal sealed class EnumerableEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable inputSequence;

        [DebuggerNonUserCode]
        internal EnumerableEnumeratorFactory(IEnumerable inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        /// <summary>
        /// Each call asks the sequence for a new enumerator, so callers never share iteration
        /// state.
        /// </summary>
        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }

    [Serializable]
    internal sealed class EnumeratorMoveNext : FSharpFunc<IEnumerator, bool>
    {
        /// <summary>
        /// One shared instance is enough because the class has no state.
        /// </summary>
        internal static readonly EnumeratorMoveNext Instance = new EnumeratorMoveNext();

        [DebuggerNonUserCode]
        internal EnumeratorMoveNext()
        {
        }

        /// <summary>
        /// Returns false once the enumerator is past the last element, which ends the walk.
        /// </summary>
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    [Serializable]
    internal sealed class EnumeratorCurrent : FSharpFunc<IEnumerator, object>
    {
        internal static readonly EnumeratorCurrent Instance = new EnumeratorCurrent();

        [DebuggerNonUserCode]
        internal EnumeratorCurrent()
        {
        }

        /// <summary>
        /// Current is meaningful only after MoveNext has returned true.
        /// </summary>
        public override object Invoke(IEnumerator enumerator)
        {
            return enumerator.Current;
        }
    }

    /// <summary>
    /// Continuation that puts a finished element into the icon slot of a captured menu item.
    /// </summary>
    [Serializable]
    internal sealed class MenuItemIconSetter : FSharpFunc<FrameworkElement, FSharpAsync<Unit>>
    {
        public MenuItem MenuItem;

        [DebuggerNonUserCode]
        internal MenuItemIconSetter(MenuItem it)
        {
            this.MenuItem = it;
        }

        public override FSharpAsync<Unit> Invoke(FrameworkElement ball)
        {
            // Overwrites any icon the item already had.
            this.MenuItem.Icon = ball;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async step that runs computation and feeds its FrameworkElement result to binder, whose
    /// async then becomes the rest of the work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFrameworkElement : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FrameworkElement> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FrameworkElement, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindFrameworkElement(FSharpAsync<FrameworkElement> computation, FSharpFunc<FrameworkElement, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind calls binder only if computation completes; an exception or cancellation in
            // computation skips it.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Chooses and sets the icon for a menu item made by FormulaMenuItemFactory.
    /// </summary>
    [Serializable]
    internal sealed class FormulaMenuItemIconLoader : FSharpFunc<MenuItem, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal FormulaMenuItemIconLoader(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(MenuItem it)
        {
            // A Tag of any other type throws InvalidCastException here, and a null Tag fails on
            // the next line.
            Tuple<Tabbles_decl.formula_key, Misc.historyData> tuple = (Tuple<Tabbles_decl.formula_key, Misc.historyData>)it.Tag;
            Misc.historyData item = tuple.Item2;
            Tabbles_decl.formulaWithData formula = item.Formula;
            // Only a single-tabble formula (FkdTabble) gets a rendered icon; every other formula
            // falls through to the combine image.
            if (formula is Tabbles_decl.formulaWithData.FkdTabble)
            {
                Tabbles_decl.formulaWithData.FkdTabble fkdTabble = (Tabbles_decl.formulaWithData.FkdTabble)formula;
                Tabbles_decl.logicalTabbleWithInitData item2 = fkdTabble.Item;

                // Builds the tabble's visual from its logical tabble and init data. Because this
                // is asynchronous, the icon appears only after it completes.
                FSharpAsync<FrameworkElement> computation = uiCreateTabbleNucleusForLowMemoryOfAk(item2.ltiLt, this.uid, item2.ltiDat);
                FSharpFunc<FrameworkElement, FSharpAsync<Unit>> binder = new MenuItemIconSetter(it);
                // Nothing is computed until the caller runs the returned async, so the icon is set
                // only if it is run.
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new AsyncBindFrameworkElement(computation, binder));
            }

            // Fallback path, which sets its icon synchronously before returning an empty async.
            Image image = new Image();
            image.Source = mainSplit2.g_bi_combine;
            // A width of 16 keeps the icon small in the menu row. With WPF's default Uniform
            // stretch, the height follows the image's aspect ratio.
            image.Width = 16.0;
            it.Icon = image;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed partial class MenuPopulateAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the target control, user data and formula pairs that are used to fill the menu.
        /// </summary>
        public ItemsControl MenuContainer;

        public Tabbles_decl.userData uid;

        /// <summary>
        /// Pairs of formula key and history data, in the same shape FormulaMenuItemFactory and the
        /// Tag expect.
        /// </summary>
        public FSharpList<Tuple<Tabbles_decl.formula_key, Misc.historyData>> FormulaKeys;

        [DebuggerNonUserCode]
        internal MenuPopulateAsync(ItemsControl cm, Tabbles_decl.userData uid, FSharpList<Tuple<Tabbles_decl.formula_key, Misc.historyData>> fks)
        {
            this.MenuContainer = cm;
            this.uid = uid;
            this.FormulaKeys = fks;
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns a stored computation, letting a fixed
    /// second step follow a first one in AsyncSequence2.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Every call returns the same instance, so running the result twice runs the work
            // twice.
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then calls part2 and runs whatever it returns; paired with ConstantAsync
    /// this gives "first a, then b".
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequence2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequence2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // part2 is never called if computation1 fails or is cancelled.
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed partial class SearchDictionaryClosure<a, b, c> : FSharpFunc<Dictionary<Tabbles_decl.formula_key, Misc.historyData>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Items control for the menu; the fields below capture the same search functions, file
        /// panel and user data as FormulaMenuItemFactory.
        /// </summary>
        public ItemsControl MenuContainer;

        public FSharpFunc<FSharpOption<a>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<b>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop;

        public FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<c>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp;

        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanelOption;

        public Tabbles_decl.userData uid;

        public FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp;

        /// <summary>
        /// The cm and mfp arguments become MenuContainer and FilePanelOption.
        /// </summary>
        [DebuggerNonUserCode]
        internal SearchDictionaryClosure(FSharpFunc<FSharpOption<a>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<b>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop, FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<c>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp, FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp, ItemsControl cm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp, Tabbles_decl.userData uid)
        {
            this.activateSearchDesktop = activateSearchDesktop;
            this.activateSearchFp = activateSearchFp;
            this.createComboSearchFp = createComboSearchFp;
            this.MenuContainer = cm;
            this.FilePanelOption = mfp;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Async step that runs an async producing a formula-key-to-history dictionary and passes that
    /// dictionary to binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindDictionary : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Dictionary<Tabbles_decl.formula_key, Misc.historyData>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Dictionary<Tabbles_decl.formula_key, Misc.historyData>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindDictionary(FSharpAsync<Dictionary<Tabbles_decl.formula_key, Misc.historyData>> computation, FSharpFunc<Dictionary<Tabbles_decl.formula_key, Misc.historyData>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // As with the other binds, binder is skipped if the dictionary computation throws or
            // is cancelled.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class SearchUnitAsync<a, b, c> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Items control for the menu; this class captures the same state as
        /// SearchDictionaryClosure.
        /// </summary>
        public ItemsControl MenuContainer;

        public FSharpFunc<FSharpOption<a>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<b>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop;

        public FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<c>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp;

        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanelOption;

        public Tabbles_decl.userData uid;

        public FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp;
    }
}
