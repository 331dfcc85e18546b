/*
 * Builds, as F# function objects chained with the F# Async Bind primitives, the asynchronous steps
 * that import the users checked in the Active Directory import window and then refresh the users
 * window. A per-item step first awaits Tabbles_decl.disp() and then runs ImportCheckedUserAsync
 * for one checked list item with the usaEmail flag. ResultListHandler receives the list of
 * per-user results, awaits disp() again, and passes that list to ImportCompletionHandler.
 * ShowImportResultAndRefresh shows a message in the import window, closes that window, clears the
 * users search box, and awaits fillUserListWithFilter. The seven type parameters are only carried
 * and handed on to fillUserListWithFilter, and small adapters connect F# functions to WPF button
 * Click events.
 */
using TaggerLibCSharp;
using System.Windows;
using static Misc;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

//////////////////////////// AD                ||               ///////////////
public static partial class usersDialog
{
    internal sealed partial class CheckListItemImportState : FSharpFunc<Unit, FSharpAsync<FSharpOption<importUserResult>>>
    {
        /// <summary>
        /// Passed unchanged to ImportCheckedUserAsync for this item.
        /// </summary>
        public bool usaEmail;
        /// <summary>
        /// Typed object but cast to ucCheckListItem in Invoke, so any other type throws
        /// InvalidCastException at that point.
        /// </summary>
        public object checkListItem;
        internal CheckListItemImportState(bool usaEmail, object checkListItem)
        {
            this.usaEmail = usaEmail;
            this.checkListItem = checkListItem;
        }

        /// <summary>
        /// Only builds the async: the cast and the disp() call happen now, but no import work is
        /// done until the returned async is started.
        /// </summary>
        public override FSharpAsync<FSharpOption<importUserResult>> Invoke(Unit unitVar)
        {
            ucCheckListItem item = (ucCheckListItem)this.checkListItem;

            // A fresh disp() async is obtained on each Invoke, so each checked item awaits its own
            // one before importing.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();

            // The continuation captures the already cast item and the flag, so it runs with the
            // values fixed when this async was built.
            FSharpFunc<Unit, FSharpAsync<FSharpOption<importUserResult>>> continuation = new ImportCheckedUserAsync(this.usaEmail, item);

            // BindImportOptionResult runs dispatch first and calls the continuation with its unit
            // result only after dispatch completes; the option result of ImportCheckedUserAsync
            // becomes the result of the whole step.
            return AsyncPrimitives.MakeAsync<FSharpOption<importUserResult>>(new BindImportOptionResult(dispatch, continuation));
        }
    }

    /// <summary>
    /// Completes an async at once with a list fixed at construction, the same as returning a ready
    /// value from an async block.
    /// </summary>
    internal sealed class ResultListContinuation : FSharpFunc<AsyncActivation<FSharpList<importUserResult>>, AsyncReturn>
    {
        public FSharpList<importUserResult> res;

        internal ResultListContinuation(FSharpList<importUserResult> res)
        {
            this.res = res;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<importUserResult>> ctxt)
        {
            // Success passes res directly to the activation's continuation, without starting any
            // other work.
            return AsyncActivation<FSharpList<importUserResult>>.Success(ctxt, this.res);
        }
    }

    /// <summary>
    /// Lifts a result list into an async that yields that same list unchanged.
    /// </summary>
    internal sealed class ResultListWrapper : FSharpFunc<FSharpList<importUserResult>, FSharpAsync<FSharpList<importUserResult>>>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly ResultListWrapper Instance = new ResultListWrapper();

        internal ResultListWrapper()
        {
        }

        public override FSharpAsync<FSharpList<importUserResult>> Invoke(FSharpList<importUserResult> res)
        {
            return AsyncPrimitives.MakeAsync<FSharpList<importUserResult>>(new ResultListContinuation(res));
        }
    }

    /// <summary>
    /// Runs a list-producing computation and then hands its list to binder, whose async result
    /// becomes the result of the bound step.
    /// </summary>
    internal sealed class BindResultList : FSharpFunc<AsyncActivation<FSharpList<importUserResult>>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<importUserResult>> computation;
        public FSharpFunc<FSharpList<importUserResult>, FSharpAsync<FSharpList<importUserResult>>> binder;

        internal BindResultList(FSharpAsync<FSharpList<importUserResult>> computation, FSharpFunc<FSharpList<importUserResult>, FSharpAsync<FSharpList<importUserResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<importUserResult>> ctxt)
        {
            // Both Bind type arguments are the result list: the first is the final result type,
            // the second the intermediate one passed to binder.
            return AsyncPrimitives.Bind<FSharpList<importUserResult>, FSharpList<importUserResult>>(ctxt, this.computation, this.binder);
        }
    }

    internal sealed partial class ImportUsersFlow : FSharpFunc<Unit, FSharpAsync<FSharpList<importUserResult>>>
    {
        /// <summary>
        /// The import window whose checked items feed the flow.
        /// </summary>
        public wndActiveDirImportUsers wImport;
        public bool usaEmail;

        internal ImportUsersFlow(wndActiveDirImportUsers wImport, bool usaEmail)
        {
            this.wImport = wImport;
            this.usaEmail = usaEmail;
        }
    }

    /// <summary>
    /// Predicate over a single import result, checked by union case tag.
    /// </summary>
    internal sealed class ImportSucceededCheck : FSharpFunc<importUserResult, bool>
    {
        internal static readonly ImportSucceededCheck Instance = new ImportSucceededCheck();

        internal ImportSucceededCheck()
        {
        }

        public override bool Invoke(importUserResult result)
        {
            // True only for tag 3 and false for every other case, so filtering with it keeps
            // results of that one case.
            if (result.Tag == 3)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Final step that completes a unit async with no further work.
    /// </summary>
    internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessReturn Instance = new UnitSuccessReturn();

        internal UnitSuccessReturn()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Unit is represented by null on the .NET side, so null is the unit result here.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Ignores its argument and returns an async that completes at once; used as the last
    /// continuation after the list refill.
    /// </summary>
    internal sealed class UnitAsyncWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncWrapper Instance = new UnitAsyncWrapper();

        internal UnitAsyncWrapper()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessReturn.Instance);
        }
    }

    /// <summary>
    /// Sequences two unit asyncs: computation runs first, then binder receives its unit result.
    /// </summary>
    internal sealed class BindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Last step of the flow: reports the import outcome and rebuilds the users list, carrying the
    /// seven values only to pass them to fillUserListWithFilter.
    /// </summary>
    internal sealed class ShowImportResultAndRefresh<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers wUsers;
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TOpenContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndActiveDirImportUsers wImport;
        /// <summary>
        /// Text shown in the result message box.
        /// </summary>
        public string str;

        internal ShowImportResultAndRefresh(wndUsers wUsers, TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TOpenContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly, wndActiveDirImportUsers wImport, string str)
        {
            this.wUsers = wUsers;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.wImport = wImport;
            this.str = str;
        }

        /// <summary>
        /// Steps run in order: message box, close the import window, clear the search box, then
        /// refill the list asynchronously.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg13)
        {
            // Runs before Close because wImport is the owner of the message box.
            MessageBoxUtils.showWithOwner(this.wImport, this.str, Tabbles_decl.sd(Resource1.importResult));

            this.wImport.Close();

            // Cleared before the refill is built, so the rebuilt list starts from an empty search
            // box.
            this.wUsers.txtSearch.Clear();

            // Only creates the refill async; it runs when the bind below is started.
            FSharpAsync<Unit> fillList = usersDialog.fillUserListWithFilter<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly>(this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, this.wUsers);

            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = UnitAsyncWrapper.Instance;

            // The returned async completes only after the refill finishes and UnitAsyncWrapper
            // returns unit.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnit(fillList, continuation));
        }
    }

    /// <summary>
    /// Same sequencing as BindUnit: computation first, then binder with its unit result.
    /// </summary>
    internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    internal sealed partial class ImportCompletionHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers wUsers;
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TOpenContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndActiveDirImportUsers wImport;
        /// <summary>
        /// The per-user results of the import, handed over by ResultListHandler.
        /// </summary>
        public FSharpList<importUserResult> risultatiDellAggiuntaDegliUtenti;

        internal ImportCompletionHandler(wndUsers wUsers, TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TOpenContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly, wndActiveDirImportUsers wImport, FSharpList<importUserResult> risultatiDellAggiuntaDegliUtenti)
        {
            this.wUsers = wUsers;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.wImport = wImport;
            this.risultatiDellAggiuntaDegliUtenti = risultatiDellAggiuntaDegliUtenti;
        }
    }

    /// <summary>
    /// Sequences disp() before ImportCompletionHandler inside ResultListHandler.
    /// </summary>
    internal sealed class BindUnitFlow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitFlow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Receives the finished list of per-user results and starts the completion step with it.
    /// </summary>
    internal sealed class ResultListHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly> : FSharpFunc<FSharpList<importUserResult>, FSharpAsync<Unit>>
    {
        public wndUsers wUsers;
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TOpenContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndActiveDirImportUsers wImport;

        internal ResultListHandler(wndUsers wUsers, TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TOpenContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly, wndActiveDirImportUsers wImport)
        {
            this.wUsers = wUsers;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.wImport = wImport;
        }

        /// <summary>
        /// Builds a new async each time it is called, capturing the incoming list in a new
        /// ImportCompletionHandler.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<importUserResult> risultatiDellAggiuntaDegliUtenti)
        {
            // Awaited before the completion handler runs, so the handler starts only after this
            // async completes.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();

            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ImportCompletionHandler<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly>(this.wUsers, this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, this.wImport, risultatiDellAggiuntaDegliUtenti);

            // Nothing runs until the returned async is started; then dispatch completes before the
            // handler receives its unit result.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitFlow(dispatch, continuation));
        }
    }

    /// <summary>
    /// Joins the list-producing import phase to the unit-returning completion phase.
    /// </summary>
    internal sealed class BindResultListToUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<importUserResult>> computation;
        public FSharpFunc<FSharpList<importUserResult>, FSharpAsync<Unit>> binder;

        internal BindResultListToUnit(FSharpAsync<FSharpList<importUserResult>> computation, FSharpFunc<FSharpList<importUserResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Type arguments are the final result (Unit) and then the intermediate list passed to
            // binder.
            return AsyncPrimitives.Bind<Unit, FSharpList<importUserResult>>(ctxt, this.computation, this.binder);
        }
    }

    internal sealed partial class ImportFlowState<TComputeOrdered, TSizeQuickOpen, TInitCombo, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateOnTheFly> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers wUsers;
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TOpenContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndActiveDirImportUsers wImport;
        /// <summary>
        /// Selects how each checked user is imported and is passed on to each per-item step.
        /// </summary>
        public bool usaEmail;

        internal ImportFlowState(wndUsers wUsers, TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TOpenContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly, wndActiveDirImportUsers wImport, bool usaEmail)
        {
            this.wUsers = wUsers;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.wImport = wImport;
            this.usaEmail = usaEmail;
        }
    }

    /// <summary>
    /// Subscribes a handler to a button's Click event and returns unit (null).
    /// </summary>
    internal sealed class ButtonClickAdder : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.Button eventTarget;

        internal ButtonClickAdder(System.Windows.Controls.Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            // Removing later requires a delegate equal to this one, the same target and method, as
            // ButtonClickRemover does.
            this.eventTarget.Click += eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Counterpart of ButtonClickAdder; unsubscribing a delegate that was never added does nothing.
    /// </summary>
    internal sealed class ButtonClickRemover : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.Button eventTarget;

        internal ButtonClickRemover(System.Windows.Controls.Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click -= eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# handler and exposes an Invoke method with the RoutedEventHandler
    /// signature, so the handler can be attached to WPF events.
    /// </summary>
    internal sealed class RoutedHandlerAdapter
    {
        public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

        public RoutedHandlerAdapter(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1)
        {
            // InvokeFast passes sender and event args in one call instead of applying the curried
            // function twice.
            FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    internal sealed partial class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
    {
        /// <summary>
        /// Holds no captured state; it maps a curried handler to a RoutedEventHandler.
        /// </summary>
        internal RoutedHandlerFactory()
        {
        }
    }
}
