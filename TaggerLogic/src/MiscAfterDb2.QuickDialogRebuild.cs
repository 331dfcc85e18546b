/*
 * Builds, out of hand-written FSharpFunc closure classes, the F# async chain that rebuilds the
 * quick tabble dialog's list and then yields an optional list of phTabble.
 * QuickDialogRebuildClosure runs onTextChangedInQuickDialog_RebuildList on the selector control
 * and window held in shared FSharpRef cells. It then binds to QuickDialogAsyncStarter, which runs
 * Tabbles_decl.disp() and binds to QuickDialogAsyncState, carrying the same refs. The bind-step
 * classes pass a first async and a continuation to AsyncPrimitives.Bind, and MakeAsync wraps them
 * so nothing runs until the resulting async is started. Smaller helpers complete with a stored
 * value, pass a stored computation through, or step an enumerator over a UIElementCollection.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Misc;
using static Tabbles_decl;

public static partial class MiscAfterDb2
{
    /// <summary>
    /// Sequences two unit asyncs: Bind runs computation first, then calls binder with its unit
    /// result and continues with the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs inside an async started by MakeAsync; ctxt carries the continuations that receive
        /// the final result, or an error or cancellation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Completes an async at once with a value fixed at construction, which may be None, without
    /// doing any work of its own.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessTabbleList : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<phTabble>>>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpList<phTabble>> value;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncSuccessTabbleList(FSharpOption<FSharpList<phTabble>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<phTabble>>> ctxt)
        {
            // Success hands the stored value straight to ctxt's success continuation, so the async
            // finishes on the calling thread with that exact value.
            return AsyncActivation<FSharpOption<FSharpList<phTabble>>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Produces an enumerator over a panel's child collection on demand, holding the collection
    /// itself rather than a snapshot.
    /// </summary>
    [Serializable]
    internal sealed class UIElementEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public UIElementCollection inputSequence;

        [System.Diagnostics.DebuggerNonUserCode]
        internal UIElementEnumeratorFactory(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        /// <summary>
        /// Each call asks for a fresh enumerator, so every enumeration starts at the first child
        /// and reflects the collection's contents at that moment.
        /// </summary>
        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Stateless step function that advances an enumerator, so one shared instance serves every
    /// caller.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextFunc : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly EnumeratorMoveNextFunc Instance;

        [System.Diagnostics.DebuggerNonUserCode]
        static EnumeratorMoveNextFunc()
        {
            Instance = new EnumeratorMoveNextFunc();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal EnumeratorMoveNextFunc() { }

        /// <summary>
        /// Returns false once the end is reached, and on the first call for an empty collection.
        /// </summary>
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    /// <summary>
    /// Stateless function that reads the element under an enumerator's cursor, shared through a
    /// single instance.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorCurrentElementFunc : FSharpFunc<IEnumerator, UIElement>
    {
        internal static readonly EnumeratorCurrentElementFunc Instance;

        [System.Diagnostics.DebuggerNonUserCode]
        static EnumeratorCurrentElementFunc()
        {
            Instance = new EnumeratorCurrentElementFunc();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal EnumeratorCurrentElementFunc() { }

        public override UIElement Invoke(IEnumerator enumerator)
        {
            // The cast throws InvalidCastException if the current item is not a UIElement; a null
            // item passes through as null.
            return (UIElement)enumerator.Current;
        }
    }

    /// <summary>
    /// Behaves the same as AsyncSuccessTabbleList: completes with the stored optional list.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessTabbleListResult : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<phTabble>>>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpList<phTabble>> value;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncSuccessTabbleListResult(FSharpOption<FSharpList<phTabble>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<phTabble>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpList<phTabble>>>.Success(ctxt, this.value);
        }
    }

    [Serializable]
    internal sealed partial class QuickDialogAsyncState : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>
    {
        /// <summary>
        /// Owner window captured from the surrounding call.
        /// </summary>
        public Window parent;

        /// <summary>
        /// Reference cells shared with QuickDialogAsyncStarter and QuickDialogRebuildClosure, so a
        /// value written to contents by one closure is seen by the others.
        /// </summary>
        public FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> TabbleSelectorWindow;

        public FSharpRef<Window> DialogWindow;

        /// <summary>
        /// Cell for the dialog's outcome, shared in the same way as the window cells.
        /// </summary>
        public FSharpRef<quick_dialog_result> result;

        [System.Diagnostics.DebuggerNonUserCode]
        internal QuickDialogAsyncState(Window parent, FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> tabbleSelectorWindow, FSharpRef<Window> dialogWindow, FSharpRef<quick_dialog_result> result)
        {
            this.parent = parent;
            this.TabbleSelectorWindow = tabbleSelectorWindow;
            this.DialogWindow = dialogWindow;
            this.result = result;
        }
    }

    /// <summary>
    /// Runs a unit async, then the continuation that produces the optional tabble list; the whole
    /// async completes with the continuation's result.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindTabbleList : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<phTabble>>>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindTabbleList(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<phTabble>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation that runs after the list rebuild: it runs Tabbles_decl.disp() and then moves on
    /// to QuickDialogAsyncState.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogAsyncStarter : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>
    {
        public Window parent;

        public FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> TabbleSelectorWindow;

        public FSharpRef<Window> DialogWindow;

        public FSharpRef<quick_dialog_result> result;

        [System.Diagnostics.DebuggerNonUserCode]
        internal QuickDialogAsyncStarter(Window parent, FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> tabbleSelectorWindow, FSharpRef<Window> dialogWindow, FSharpRef<quick_dialog_result> result)
        {
            this.parent = parent;
            this.TabbleSelectorWindow = tabbleSelectorWindow;
            this.DialogWindow = dialogWindow;
            this.result = result;
        }

        /// <summary>
        /// Invoke only builds the async. The disp() call here returns a computation, and that
        /// computation runs when the bound async is started.
        /// </summary>
        public override FSharpAsync<FSharpOption<FSharpList<phTabble>>> Invoke(Unit _arg7)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            // Passes on the same FSharpRef instances, not copies of their contents, so later
            // writes remain visible along the chain.
            FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> binder = new QuickDialogAsyncState(parent, TabbleSelectorWindow, DialogWindow, result);
            // Order at run time: disp's async completes first, and only then is
            // QuickDialogAsyncState invoked with its unit result.
            return AsyncPrimitives.MakeAsync(new AsyncBindTabbleList(computation, binder));
        }
    }

    /// <summary>
    /// Same shape as AsyncBindTabbleList; QuickDialogRebuildClosure uses it to put the rebuild
    /// ahead of QuickDialogAsyncStarter.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindTabbleListStep : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<phTabble>>>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindTabbleListStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<phTabble>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Entry closure that rebuilds the quick dialog's list and then continues to the starter.
    /// TQuickFill and TRecent are the types of the first two arguments of the rebuild function;
    /// this class passes those values through without inspecting them.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogRebuildClosure<TQuickFill, TRecent> : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>
    {
        public TQuickFill quickFillTreeBg;

        public TRecent riempi_lista_tabble_recenti_per_dialog_bg;

        public Window parent;

        /// <summary>
        /// Curried six-argument rebuild function: the two background values, the selector control,
        /// the dialog window, the arrange mode and the drop-down flag.
        /// </summary>
        public FSharpFunc<TQuickFill, FSharpFunc<TRecent, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;

        public FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> TabbleSelectorWindow;

        public FSharpRef<Window> DialogWindow;

        public FSharpRef<quick_dialog_result> result;

        /// <summary>
        /// Last argument of the rebuild function, fixed when the closure is built.
        /// </summary>
        public QuickOpenDisableDropDownMenu disableDropdownMenu;

        [System.Diagnostics.DebuggerNonUserCode]
        internal QuickDialogRebuildClosure(TQuickFill quickFillTreeBg, TRecent riempi_lista_tabble_recenti_per_dialog_bg, Window parent, FSharpFunc<TQuickFill, FSharpFunc<TRecent, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList, FSharpRef<TaggerLibCSharp.windowWithTabbleSelector> tabbleSelectorWindow, FSharpRef<Window> dialogWindow, FSharpRef<quick_dialog_result> result, QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.parent = parent;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.TabbleSelectorWindow = tabbleSelectorWindow;
            this.DialogWindow = dialogWindow;
            this.result = result;
            this.disableDropdownMenu = disableDropdownMenu;
        }

        /// <summary>
        /// Builds the rebuild-then-continue async. The refs and the global arrange mode are read
        /// when Invoke is called, not when the async later runs.
        /// </summary>
        public override FSharpAsync<FSharpOption<FSharpList<phTabble>>> Invoke(Unit unitVar)
        {
            FSharpFunc<TQuickFill, FSharpFunc<TRecent, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> arg00 = this.onTextChangedInQuickDialog_RebuildList;
            TQuickFill arg10 = this.quickFillTreeBg;
            TRecent arg20 = this.riempi_lista_tabble_recenti_per_dialog_bg;
            // The ref must already hold a window, or dereferencing .ts throws
            // NullReferenceException; ts is the quick selector control passed to the rebuild.
            TaggerLibCSharp.uc_quick_tabble_selector arg30 = this.TabbleSelectorWindow.contents.ts;
            Window arg40 = this.DialogWindow.contents;
            // Global arrange mode read at this moment, so a later change does not affect this
            // rebuild.
            arrange_mode_quick_dialog arg50 = gArrangeModeQuickTag;
            // InvokeFast applies the first five curried arguments in one call, and
            // disableDropdownMenu is applied by a separate Invoke. The result is an async that has
            // not started yet.
            FSharpAsync<Unit> computation = FSharpFunc<TQuickFill, TRecent>.InvokeFast(arg00, arg10, arg20, arg30, arg40, arg50).Invoke(disableDropdownMenu);
            // After the rebuild async completes, the chain runs the starter with the same window
            // refs and result cell.
            FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> binder = new QuickDialogAsyncStarter(parent, TabbleSelectorWindow, DialogWindow, result);
            return AsyncPrimitives.MakeAsync(new AsyncBindTabbleListStep(computation, binder));
        }
    }

    /// <summary>
    /// Lets an existing async serve as a Bind continuation by ignoring the unit argument and
    /// returning the stored computation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncPassThrough : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpList<phTabble>>> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncPassThrough(FSharpAsync<FSharpOption<FSharpList<phTabble>>> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FSharpOption<FSharpList<phTabble>>> Invoke(Unit unitVar0)
        {
            // Returns the same async instance on every call; F# asyncs run only when started, so
            // each start runs it again.
            return this.computation2;
        }
    }

    /// <summary>
    /// Sequences computation1 and then part2, completing with the optional tabble list that part2's
    /// async produces.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindTabbleStep : FSharpFunc<AsyncActivation<FSharpOption<FSharpList<phTabble>>>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindTabbleStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpList<phTabble>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    [Serializable]
    internal sealed partial class QuickOpenDialogInvoker<a, b, c, d> : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpList<phTabble>>>>
    {
        /// <summary>
        /// Captured inputs for opening the quick-open dialog; a and b are handed on to
        /// onTextChangedInQuickDialog_RebuildList as its first two arguments.
        /// </summary>
        public a quickFillTreeBg;

        public b riempi_lista_tabble_recenti_per_dialog_bg;

        public uiChooseTabblesGeneralPurposeWindowType purpose;

        /// <summary>
        /// c is also the final argument type of onTextBoxKeyDownQuick, openTabbleContextMenu2 and
        /// ui_create_tabble_on_the_fly, so uid fits each of them.
        /// </summary>
        public FSharpFunc<compact_sort, FSharpFunc<c, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat;

        /// <summary>
        /// Reference cell holding the quick-open window size, so every holder of the cell shares
        /// the stored value.
        /// </summary>
        public FSharpRef<Size> size_quick_open;

        public Window parent;

        public FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick;

        public FSharpFunc<a, FSharpFunc<b, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;

        public FSharpFunc<KeyEventArgs, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick;

        public FSharpFunc<FSharpList<AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<tabble_menu_kind, FSharpFunc<FSharpOption<d>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<c, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2;

        public FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<c, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly;

        /// <summary>
        /// Value of type c kept for the functions above that take c as their last argument.
        /// </summary>
        public c uid;
    }
}
